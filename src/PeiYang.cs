/*
 * Displays a hero's fostering state and the server's response to a fostering action. SetValue
 * fills name, weapon, exp and quality from the hero. SetInfo fills rank, stars, exp progress, cost
 * text, crit description and the current and next attribute bonuses from a server object.
 * Return_Info handles an action result: it shows the experience gained, opens a crit window for
 * crit types 1 and 2, then passes the nested "newData" to SetInfo. Hero lists from DJTManeger go
 * through UpdateRoleDate, optionally refresh the head list, and click its first slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class PeiYang : MonoBehaviour
{
	[SerializeField]
	private UILabel name;

	[SerializeField]
	private UILabel level;

	[SerializeField]
	private UILabel now_level;

	[SerializeField]
	private UILabel now_star;

	[SerializeField]
	private UILabel now_exp;

	[SerializeField]
	private UILabel max_exp;

	[SerializeField]
	private Transform attribute;

	[SerializeField]
	private UILabel atk;

	[SerializeField]
	private UILabel def;

	[SerializeField]
	private UILabel life;

	[SerializeField]
	private UILabel speed;

	[SerializeField]
	private UILabel next_atk;

	[SerializeField]
	private UILabel next_def;

	[SerializeField]
	private UILabel next_life;

	[SerializeField]
	private UILabel next_speed;

	[SerializeField]
	private UILabel cost_exp;

	[SerializeField]
	private UILabel crit_tx;

	[SerializeField]
	private UISlider exp_bar;

	[SerializeField]
	private Transform star;

	[SerializeField]
	private Transform next_att;

	[SerializeField]
	private UILabel next_tx;

	[SerializeField]
	private UISprite weapon_icon;

	public int peiyang_id;

	private ArrayList list = new ArrayList();

	/// <summary>
	/// Star count currently drawn. Starting at -1 makes the first SetInfo always redraw.
	/// </summary>
	private int _star = -1;

	public void SetValue(CHero _hero)
	{
		Debug.Log(_hero.name);
		string quali_Color = _System.pubElemt.GetQuali_Color(_hero.quality);
		this.name.text = quali_Color + _hero.name;
		Transform parent = this.level.transform.parent;
		this.weapon_icon.spriteName = WeaponsInfo.Change_WeaponTypeToIcon(_hero.weaponType);
		this.weapon_icon.enabled = true;
		UILabel expLabel = parent.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		expLabel.text = string.Concat(new object[]
		{
			"EXP",
			_hero.exp,
			"/",
			_hero.maxexp
		});
		// At main level 100 or higher the exp bar is shown empty.
		if (_System.gamedate.GetMainDate().level < 100)
		{
			expLabel.transform.parent.GetComponent<UISlider>().sliderValue = ((float)_hero.exp / (float)_hero.maxexp);
		}
		else
		{
			expLabel.transform.parent.GetComponent<UISlider>().sliderValue = 0f;
		}
		UISprite qualityIcon = parent.FindChild("quality").GetComponent<UISprite>();
		qualityIcon.spriteName = UISystemManager.uiManager.djtUI.set_quality_icon(_hero.quality);
		qualityIcon.enabled = true;
	}

	public void SetInfo(ISFSObject result)
	{
		UISystemManager.uiManager.djtUI.resetmoney();
		this.now_level.text = "[ff3380]" + MutliLanguage.GetText("foster_text_foster_pinjie", result.GetInt("currentPinjie").ToString());
		int currentStar = result.GetInt("currentStar");
		// Stars are only redrawn when the count changes. Each redraw clears all nine and lights
		// the first currentStar of them, e.g. 4 lights children 0 to 3.
		if (currentStar != this._star)
		{
			this.clear_star();
			for (int i = 0; i < currentStar; i++)
			{
				this.star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = true;
			}
			this._star = currentStar;
		}
		this.now_star.text = "[c4730a]" + this._star;
		int currentExp = result.GetInt("currentExperience");
		this.now_exp.text = currentExp.ToString();
		int maxExp = result.GetInt("maxExperience");
		this.max_exp.text = maxExp.ToString();
		// Fill is current over max experience, e.g. 250 of 1000 gives 0.25.
		this.exp_bar.sliderValue = ((float)currentExp / (float)maxExp);
		int cost = result.GetInt("cost");
		int addExp = result.GetInt("addExperience");
		// Named placeholders for the localized text: cost goes in as assets and the added
		// experience as experience.
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("assets", cost.ToString());
		dictionary.Add("experience", addExp.ToString());
		this.cost_exp.text = MutliLanguage.GetText("foster_text_use_assets_hint", dictionary);
		int critType1 = result.GetInt("critType1");
		int critType2 = result.GetInt("critType2");
		dictionary = new Dictionary<string, string>();
		dictionary.Add("param1", critType1.ToString());
		dictionary.Add("param2", critType2.ToString());
		this.crit_tx.text = MutliLanguage.GetText("foster_text_desc", dictionary);
		this.Set_attribute(result);
	}

	/// <summary>
	/// Expects star to have at least nine children, each with a "front" sprite.
	/// </summary>
	private void clear_star()
	{
		for (int i = 0; i < 9; i++)
		{
			this.star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = false;
		}
	}

	private void Set_attribute(ISFSObject result)
	{
		ISFSObject currentEffect = result.GetSFSObject("currentEffectValue");
		ISFSObject nextEffect = result.GetSFSObject("nextEffectValue");
		// Speed is an int read straight from result. The other three come from the nested effect
		// objects through getnum_percent and are truncated to int.
		this.speed.text = "+" + result.GetInt("currentFirstAttack");
		this.life.text = "+" + ((int)this.getnum_percent(currentEffect.GetSFSObject("hitPoint")));
		this.atk.text = "+" + ((int)this.getnum_percent(currentEffect.GetSFSObject("attack")));
		this.def.text = "+" + ((int)this.getnum_percent(currentEffect.GetSFSObject("defense")));
		string utfString = result.GetUtfString("maxHint");
		// A null maxHint means another level exists, so the next-level values show. A hint string
		// hides them and shows the hint instead.
		if (utfString == null)
		{
			UISystemManager.uiManager.set_enable(this.next_att, true, false);
			this.next_tx.enabled = false;
			this.next_life.text = "+" + ((int)this.getnum_percent(nextEffect.GetSFSObject("hitPoint")));
			this.next_atk.text = "+" + ((int)this.getnum_percent(nextEffect.GetSFSObject("attack")));
			this.next_def.text = "+" + ((int)this.getnum_percent(nextEffect.GetSFSObject("defense")));
			this.next_speed.text = "+" + result.GetInt("nextFirstAttack");
		}
		else
		{
			UISystemManager.uiManager.set_enable(this.next_att, false, false);
			this.next_tx.text = utfString;
			this.next_tx.enabled = true;
		}
	}

	/// <summary>
	/// Returns number when nonzero, else percent when nonzero, else 0; a null object also gives 0.
	/// E.g. number 0 and percent 12.5 give 12.5, shown as "+12".
	/// </summary>
	private double getnum_percent(ISFSObject o)
	{
		if (o == null)
		{
			return 0.0;
		}
		if (o.GetDouble("number") != 0.0)
		{
			return o.GetDouble("number");
		}
		if (o.GetDouble("percent") != 0.0)
		{
			return o.GetDouble("percent");
		}
		return 0.0;
	}

	public void Return_Info(ISFSObject result)
	{
		int addExp = result.GetInt("addExperience");
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("foster_text_foster_get_experience", addExp.ToString()), 1);
		int critType = result.GetInt("critType");
		// Types 1 and 2 each open their own window, and type 2 also plays a sound. Any other value
		// opens none.
		switch (critType)
		{
		case 1:
			UISystemManager.uiManager.GetLoadWondows("DJT/critType1", 0f, 0f);
			break;
		case 2:
			UISystemManager.uiManager.GetLoadWondows("DJT/critType2", 0f, 0f);
			_System.music_manager.Play_effect(music_name.littlegood, 1f, music_name.none);
			break;
		}
		// The refreshed state arrives nested under newData and redraws the whole panel.
		ISFSObject sFSObject = result.GetSFSObject("newData");
		this.SetInfo(sFSObject);
	}

	public void SetHaveHeroList(Dictionary<int, CHero> _list, bool isRe)
	{
		if (_list.Count <= 0)
		{
			return;
		}
		this.SetList(_list);
		if (isRe)
		{
			this.SetHeroCount(_list);
		}
		// First hero in the rebuilt list. Its id must be a key of _list for the first slot to be
		// clicked.
		CHero chero = this.list[0] as CHero;
		if (!_list.ContainsKey(chero.id))
		{
			return;
		}
		this.transform.FindChild("general_list").FindChild("Panel").GetChild(0).GetComponent<DJTClick>().OnClick();
	}

	private void SetHeroCount(Dictionary<int, CHero> _list)
	{
		Transform transform = this.transform.FindChild("general_list");
		if (transform == null)
		{
			return;
		}
		transform.GetComponent<WJ_head_List>().Set_head_List(_list);
	}

	private void SetList(Dictionary<int, CHero> _list)
	{
		this.list.Clear();
		foreach (CHero current in _list.Values)
		{
			this.list.Add(current);
		}
	}

	public void UpdateRoleDate(bool isRe)
	{
		DJTManeger component = this.transform.parent.GetComponent<DJTManeger>();
		this.SetHaveHeroList(component.GetHaveHeroList(), isRe);
	}
}
