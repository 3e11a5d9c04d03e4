/*
 * Builds the selectable hero list for the transfer screen. Awake loads the item prefab from
 * Resources and GetHeroList filters the owned heroes by side. InitRoleDate then clones one item
 * per hero into the Panel child and lets its UIGrid lay them out. On the target side only heroes
 * no higher in level than the chosen source hero are offered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChuanchengRoleList : MonoBehaviour 
{
	/// <summary>
	/// Resources path of the list item prefab.
	/// </summary>
	[SerializeField]
	private string path;

	private Transform role;

	/// <summary>
	/// level, name and head are child names inside the item prefab; head names both the clickable
	/// holder and the sprite nested under it with the same name.
	/// </summary>
	[SerializeField]
	private string level;

	[SerializeField]
	private string name;

	[SerializeField]
	private string head;

	/// <summary>
	/// Must run before InitRoleDate, which returns early while role is null.
	/// </summary>
	void Awake () 
	{
		GameObject go = Resources.Load(path) as GameObject;
		role = go.transform;

	}

	private ArrayList GetHeroList(Dictionary<int,CHero> _hero,int _id,TypeBeforeAf _type)
	{
		ArrayList list = new ArrayList();
	
		switch(_type)
		{
		case TypeBeforeAf.be:
		{
			// Source side: every hero except id 0 and the one passed in.
			foreach(CHero hero in _hero.Values)
			{
				if(hero.id == 0|| hero.id == _id)
					continue;
				list.Add(hero);
			}
			break;
		}
		            
		case TypeBeforeAf.af:
		{
			// Target side: level stays 0 if no hero has _id, leaving only heroes of level 0 or
			// below.
			int level = 0;
			foreach(CHero hero in _hero.Values)
			{
				if(hero.id == _id)
					level = hero.level;
					
			}
			foreach(CHero hero in _hero.Values)
			{
				if(hero.id == _id)
					continue;

				// Equal levels pass, so a level-15 source offers every other hero of level 15 or
				// lower except id 0.
				if((level >= hero.level)&&(hero.id!=0))
					list.Add(hero);
				
			}
			break;
		}
		}
	
		return list;
	}

	private void SetChooseHero(int _id)
	{
	
	}

	public void InitRoleDate(Dictionary<int,CHero> _hero,int _id,TypeBeforeAf _type)
	{
		// The title is set before the early returns, so it changes even when no items are built.
		if (_type == TypeBeforeAf.af) {
			transform.parent.FindChild("Panel").FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("chuancheng_text_choose_jichengzhe");
		} else {
			transform.parent.FindChild("Panel").FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("chuancheng_choose_title");
		}
		if(role==null)
			return ;
		int num = _hero.Count;
		if(num==0)
			return ;
		string[] qualityCol = _System.Instance.GetComponent<PublicElement>().GetCol();
		
		ArrayList list = GetHeroList(_hero,_id,_type);
		if(list.Count==0)
			return ;
		 Transform panel = transform.FindChild("Panel");
		 Vector3 vec = role.localPosition;
		// Two columns at most. For 5 heroes col is 2 and row is 5/2+5%2 = 3, with the index check
		// skipping the sixth slot; a single hero gives col 1 and row 1.
		int col = list.Count>2?2:list.Count;
		int row = list.Count/col+list.Count%col;
	
		for(int i=0;i<row;++i)
		{
			for(int j=0;j<col;++j)
			{
				int index = i*col+j;
				if(index<list.Count)
				{
				
					GameObject go = Instantiate(role.gameObject) as GameObject;
					go.transform.parent = panel;
					go.transform.localScale = role.localScale;
					go.transform.name = role.name;
					go.transform.localPosition = role.localPosition;
					CHero hero = list[index] as CHero;
				
					Transform trans = go.transform;
			
					UISprite headSp = trans.FindChild(head).FindChild(head).GetComponent<UISprite>();
					headSp.spriteName = hero.head;
					headSp.enabled = true;

					UILabel lv = trans.FindChild(level).GetComponent<UILabel>();
				
					lv.text = "Lv"+hero.level;
			
					UILabel na = trans.FindChild(name).GetComponent<UILabel>();
					string quality = qualityCol[hero.quality-1];
					na.text = quality+hero.name;

					// The click component on the head holder gets the hero id.
					DJTClick click =  trans.FindChild(head).GetComponent<DJTClick>();
					click.SetId(hero.id);

					UISprite btn = trans.FindChild("inwar").GetComponent<UISprite>();
					if(hero.inWar)
					{
						btn.enabled = true;
					}
					else
					{
						btn.enabled = false;
					}
					
					// Every clone goes on layer 11; UIGrid.Reposition below then arranges the
					// children, replacing the prefab position copied above.
					go.layer = 11;
				}
			}
		}

		transform.FindChild("Panel").GetComponent<UIGrid>().Reposition();
	}
}
