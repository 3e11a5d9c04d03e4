/*
 * Fills a panel of hero head slots from a dictionary of GodHero entries, one slot per entry in
 * dictionary enumeration order, then highlights the first slot. Start must run before anything
 * else, since it caches the panel and its first child, which is the template for extra slots.
 * Set_head_List starts a coroutine that waits one fixed update after each clone and after each
 * filled slot. Reset_List blanks slot 0, removes the other slots and rebuilds five clones of slot
 * 0. Set_Head_Choose tracks the single highlighted slot through choose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GodHeroHeadList : MonoBehaviour
{
	public Transform list_panel;

	public Transform copy;

	/// <summary>
	/// The currently highlighted slot, or null when none is highlighted.
	/// </summary>
	public Transform choose;

	private void Start()
	{
		this.list_panel = base.transform.FindChild("Panel");
		this.copy = this.list_panel.GetChild(0);
	}

	public void Set_head_List(Dictionary<int, GodHero> _list)
	{
		base.StartCoroutine(this.Set_head(_list));
	}

	private IEnumerator Set_head(Dictionary<int, GodHero> _list)
	{
		int list_count = _list.Count;
		Debug.Log(_list.Count);
		// An empty dictionary leaves every slot untouched, including the highlight.
		if (list_count == 0)
		{
			yield break;
		}
		string[] col_ = _System.Instance.GetComponent<PublicElement>().GetCol();
		// Up to six entries go into slots already under the panel. Reset_List leaves exactly six
		// (slot 0 plus five clones), so this branch assumes that many exist.
		if (list_count < 7)
		{
			int i = 0;
			using (System.Collections.Generic.Dictionary<int, GodHero>.ValueCollection.Enumerator enumerator = _list.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GodHero tbg_book = enumerator.Current;
					Transform Rolehead = this.list_panel.GetChild(i);
					UISprite head = Rolehead.FindChild("head").FindChild("head").GetComponent<UISprite>();
					UISprite inwar = Rolehead.FindChild("inwar").GetComponent<UISprite>();
					UISprite no_man = Rolehead.FindChild("no_man").GetComponent<UISprite>();
					UILabel level = Rolehead.FindChild("level").GetComponent<UILabel>();
					UILabel name = Rolehead.FindChild("name").GetComponent<UILabel>();
					UISprite xian = Rolehead.FindChild("xian").GetComponent<UISprite>();
					ShenJiangclick c = Rolehead.GetComponent<ShenJiangclick>();
					if (c != null)
					{
						c.heroId = tbg_book.id;
					}
					head.spriteName = tbg_book.icon;
					head.enabled = true;
					// Only switched on here. Slots made by Reset_List start with it off because
					// their clones copy the blanked slot 0.
					if (tbg_book.inWar)
					{
						inwar.enabled = true;
					}
					no_man.enabled = false;
					xian.enabled = true;
					level.text = "Lv" + tbg_book.level;
					level.enabled = true;
					string _col = "[dd23ff]";
					// Id 0 is the player's own lord. Its name is replaced, and its head sprite
					// comes from the main data's avatar id instead of the entry's icon.
					if (tbg_book.id == 0)
					{
						tbg_book.name = "主公";
						head.spriteName = _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);
					}
					name.text = _col + tbg_book.name;
					name.enabled = true;
					i++;
					yield return new WaitForFixedUpdate();
				}
			}
		}
		else
		{
			// Adds enough clones for one slot per entry, assuming six slots already exist: 9
			// entries gives 3 clones and 9 slots.
			int wjhead_num = list_count - 6;
			int i2 = 0;
			for (i2 = 0; i2 < wjhead_num; i2++)
			{
				GameObject go = UnityEngine.Object.Instantiate(this.copy.gameObject) as GameObject;
				go.layer = 8;
				go.transform.parent = this.list_panel;
				go.transform.localScale = this.copy.localScale;
				go.transform.localPosition = this.copy.localPosition;
				go.transform.name = this.copy.name;
				yield return new WaitForFixedUpdate();
			}
			i2 = 0;
			using (Dictionary<int, GodHero>.ValueCollection.Enumerator enumerator2 = _list.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					GodHero tbg_book = enumerator2.Current;
					Transform Rolehead = this.list_panel.GetChild(i2);
					UISprite head = Rolehead.FindChild("head").FindChild("head").GetComponent<UISprite>();
					UISprite inwar = Rolehead.FindChild("inwar").GetComponent<UISprite>();
					UISprite no_man = Rolehead.FindChild("no_man").GetComponent<UISprite>();
					UILabel level = Rolehead.FindChild("level").GetComponent<UILabel>();
					UILabel name = Rolehead.FindChild("name").GetComponent<UILabel>();
					UISprite xian = Rolehead.FindChild("xian").GetComponent<UISprite>();
					ShenJiangclick c = Rolehead.GetComponent<ShenJiangclick>();
					if (c != null)
					{
						c.heroId = tbg_book.id;
					}
					head.spriteName = tbg_book.icon;
					head.enabled = true;
					if (tbg_book.inWar)
					{
						inwar.enabled = true;
					}
					no_man.enabled = false;
					xian.enabled = true;
					level.text = "Lv" + tbg_book.level;
					level.enabled = true;
					string _col = "[dd23ff]";
					if (tbg_book.id == 0)
					{
						tbg_book.name = MutliLanguage.GetText("hero_name_own");
						head.spriteName = _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);
					}
					name.text = _col + tbg_book.name;
					name.enabled = true;
					i2++;
					yield return new WaitForFixedUpdate();
				}
			}
			// Only this branch repositions the grid, since only it adds children.
			this.list_panel.GetComponent<UIGrid>().Reposition();
		}
		// Child 0 holds the first enumerated entry, so it gets the highlight.
		this.Set_Head_Choose(this.list_panel.GetChild(0));
		yield break;
	}

	public void Set_Head_Choose(Transform tran)
	{
		// Reselecting the highlighted slot does nothing, so the sprite swap only runs on a change.
		if (tran == this.choose)
		{
			return;
		}
		tran.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose1";
		if (this.choose != null)
		{
			this.choose.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose0";
		}
		this.choose = tran;
	}

	public void Reset_List()
	{
		// Counted before any child is detached, so the loop below sees the original children.
		int mark = this.list_panel.GetChildCount();
		Transform Rolehead = this.list_panel.GetChild(0);
		UISprite head = Rolehead.FindChild("head").FindChild("head").GetComponent<UISprite>();
		UISprite inwar = Rolehead.FindChild("inwar").GetComponent<UISprite>();
		UISprite no_man = Rolehead.FindChild("no_man").GetComponent<UISprite>();
		UILabel level = Rolehead.FindChild("level").GetComponent<UILabel>();
		UILabel name = Rolehead.FindChild("name").GetComponent<UILabel>();
		UISprite xian = Rolehead.FindChild("xian").GetComponent<UISprite>();
		head.enabled = false;
		inwar.enabled = false;
		no_man.enabled = true;
		xian.enabled = false;
		level.text = string.Empty;
		name.text = string.Empty;
		// Cleared on slot 0 before cloning so no clone inherits the highlight. choose is dropped
		// so the next Set_Head_Choose does not touch a removed slot.
		Rolehead.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "head_choose0";
		this.choose = null;
		// Destroy runs at frame end, so old slots are detached first and the new clones follow
		// slot 0 at once.
		for (int i = mark - 1; i >= 1; i--)
		{
			Transform old = this.list_panel.GetChild(i);
			old.parent = null;
			UnityEngine.Object.Destroy(old.gameObject);
		}
		for (int j = 0; j < 5; j++)
		{
			GameObject go = UnityEngine.Object.Instantiate(Rolehead.gameObject) as GameObject;
			go.layer = 8;
			go.transform.parent = this.list_panel;
			go.transform.localScale = Rolehead.localScale;
			go.transform.localPosition = Rolehead.localPosition;
		}
		this.list_panel.GetComponent<UIGrid>().Reposition();
	}
}
