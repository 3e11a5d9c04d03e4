using UnityEngine;

/// <summary>
/// The window opened by tapping a player's name in chat; it holds that player's link and shows
/// the name.
/// </summary>
public class make_friend : MonoBehaviour
{
	[SerializeField]
	private UILabel nameLabel;
	public name_link info;

	public void setinfo(name_link link)
	{
		info = link;
		nameLabel.text = link.sender_info.name;
	}
}
