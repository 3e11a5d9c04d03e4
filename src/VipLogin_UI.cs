using UnityEngine;

/// <summary>
/// VIP login treasure window; shows the server's message about the treasure.
/// </summary>
public class VipLogin_UI : MonoBehaviour
{
	[SerializeField]
	private UILabel info;

	public void SetInfo(string msg)
	{
		info.text = msg;
	}
}
