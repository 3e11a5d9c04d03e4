using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recruit page (Choose_general_UI): the list of recruitable heroes, the chosen hero's details and
/// its requirements. The buy button recruits the chosen hero.
/// </summary>
public class ChooseGeneralUI : MonoBehaviour
{
	[SerializeField]
	private UILabel heroName;
	[SerializeField]
	private UILabel heroDes;
	[SerializeField]
	private UILabel requireLevel;
	[SerializeField]
	private UILabel requireReputation;
	[SerializeField]
	private UILabel requireJianghun;

	private int chooseId = -1;

	public int GetChooseID()
	{
		return chooseId;
	}

	/// <summary>
	/// Shows the chosen hero.
	/// </summary>
	public void SetValue(CHero hero)
	{
		if (hero == null)
			return;
		chooseId = hero.id;
		heroName.text = _System.pubElemt.GetCol()[hero.quality - 1] + hero.name;
		heroDes.text = hero.des;
		requireLevel.text = hero.requireLevel.ToString();
		requireReputation.text = hero.requireReputation.ToString();
		requireJianghun.text = hero.requireJianghun.ToString();
	}

	/// <summary>
	/// Sent by DJTManeger with the recruit list: one head per hero in the ChooseGeneral_list
	/// ("Panel" holds the heads; they are reused, more are cloned from the first), then the first
	/// head is chosen.
	/// </summary>
	void SetChooseList(Dictionary<int, CHero> list)
	{
		Transform panel = GetComponentInChildren<ChooseGeneral_list>().transform.FindChild("Panel");
		Transform copy = panel.GetChild(0);
		// An empty list hides the last head and the details, so nothing is left to recruit.
		copy.gameObject.SetActive(list.Count > 0);
		transform.FindChild("info").gameObject.SetActive(list.Count > 0);
		copy.GetComponent<DJTClick>().SetId(-1);
		string[] colors = _System.pubElemt.GetCol();
		int n = 0;
		foreach (CHero hero in list.Values)
		{
			Transform item = UISystemManager.ListItem(panel, n);
			item.GetComponent<DJTClick>().SetId(hero.id);
			UISprite head = item.FindChild("head").FindChild("head").GetComponent<UISprite>();
			head.spriteName = hero.head;
			head.enabled = true;
			item.FindChild("name").GetComponent<UILabel>().text = colors[hero.quality - 1] + hero.name;
			item.FindChild("level").GetComponent<UILabel>().text = "Lv" + hero.level;
			n++;
		}
		UISystemManager.EndList(panel, n);
		panel.GetComponent<UIGrid>().Reposition();
		chooseId = -1;
		if (n > 0)
			copy.GetComponent<DJTClick>().OnClick();
	}
}
