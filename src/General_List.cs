using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The owned heroes on the formation page (BuZhen_UI). Each item is named after its hero id and
/// carries a BuZhenClick, so a hero can be dragged onto a formation slot; "inwar" marks heroes
/// that are in the formation. Existing items are reused, more are cloned from the first.
/// </summary>
public class General_List : MonoBehaviour
{
	public void InitHaveRoleInfo(Dictionary<int, CHero> heros, int[] pos)
	{
		string[] colors = _System.pubElemt.GetCol();
		int n = 0;
		foreach (CHero hero in heros.Values)
		{
			Transform item = UISystemManager.ListItem(transform, n);
			item.name = hero.id.ToString();
			string head = hero.id == 0 ? _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId) : hero.head;
			BuZhenClick click = item.GetComponent<BuZhenClick>();
			click.SetListType(BuZhenManager.ListType.genera);
			click.RoleId = hero.id;
			click.Tex = head;
			item.FindChild("head").GetComponent<UISprite>().spriteName = head;
			item.FindChild("name").GetComponent<UILabel>().text = colors[hero.quality - 1] + (hero.id == 0 ? MutliLanguage.GetText("hero_name_own") : hero.name);
			item.FindChild("level").GetComponent<UILabel>().text = "Lv" + hero.level;
			item.FindChild("inwar").GetComponent<UISprite>().enabled = System.Array.IndexOf(pos, hero.id) >= 0;
			n++;
		}
		// Items left over from a longer list go; the template stays.
		UISystemManager.EndList(transform, n);
		GetComponent<UIGrid>().Reposition();
	}
}
