using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picker of the god hero to be swallowed: one "head" item (ShenJiangclick with the hero id) for
/// every god hero but the one being trained. Items are reused, more are cloned from the first.
/// </summary>
public class EatSkillRoleList : MonoBehaviour
{
	public void SetList(Dictionary<int, GodHero> list, int nowGodId)
	{
		Transform copy = transform.GetChild(0);
		int n = 0;
		foreach (GodHero hero in list.Values)
		{
			if (hero.id == nowGodId)
				continue;
			Transform item = UISystemManager.ListItem(transform, n);
			item.gameObject.SetActiveRecursively(true);
			item.name = "head";
			item.GetComponent<ShenJiangclick>().heroId = hero.id;
			item.GetComponent<UISprite>().spriteName = hero.icon;
			item.FindChild("name").GetComponent<UILabel>().text = "[dd23ff]" + hero.name + "[-] Lv" + hero.level;
			n++;
		}
		// With no hero to pick, the template is hidden.
		if (n == 0)
			copy.gameObject.SetActiveRecursively(false);
		UISystemManager.EndList(transform, n);
		GetComponent<UIGrid>().Reposition();
	}
}
