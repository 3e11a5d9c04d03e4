/*
 * Shows one hero's attributes for a refining action and sends the request for it to the server.
 * SetValue fills name, exp, quality, weapon, the three attribute values with their bars and the
 * soul cost. It then either clears the change labels or shows a pending change, which flips the
 * visible buttons through ShowType. Hero lists come from DJTManeger through UpdateRoleDate,
 * optionally refresh the head list, and trigger a click on the first slot. Gold_case sends the
 * chosen hero id and the refining type as "hero.lianHun".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class LianHun : MonoBehaviour
{
	/// <summary>
	/// Name of the child holding the WJ_head_List used by SetHeroCount.
	/// </summary>
	[SerializeField]
	private string general_list;

	public UILabel name;

	public UILabel level;

	public UILabel brain_curValue;

	public UILabel brain_maxValue;

	public UILabel brain_changValue;

	public UILabel lead_curValue;

	public UILabel lead_maxValue;

	public UILabel lead_changValue;

	public UILabel strengh_curValue;

	public UILabel strengh_maxValue;

	public UILabel strengh_changValue;

	public UISprite strength_light;

	public UISprite intelligence_light;

	public Transform baochi;

	public Transform tihuan;

	public Transform lianhun;

	public UISlider ins;

	public UISlider com;

	public UISlider power;

	public UILabel show_jianghun;

	public UISprite weaponicon;

	/// <summary>
	/// Id of the hero last shown by SetValue. It is -1 until a hero is shown, and Gold_case sends
	/// it as is.
	/// </summary>
	public int chooseId = -1;

	private TypeYuanWu LiHuntype = TypeYuanWu.WuHun;

	/// <summary>
	/// Ids of heroes for which SetChangValue has shown a change, with no duplicates.
	/// </summary>
	private ArrayList LiHunID = new ArrayList();

	private ArrayList list = new ArrayList();

	public Transform gold_pay;

	public UILabel free_cost;

	/// <summary>
	/// Count passed to set_free_cost. Above zero hides the gold price and shows the free-use text.
	/// </summary>
	public int free_time;

	private void Start()
	{
		this.set_free_cost(DJTManeger.free_cost);
	}

	public void set_free_cost(int times)
	{
		this.free_time = times;
		if (times > 0)
		{
			UISystemManager.uiManager.set_enable(this.gold_pay, false, false);
			this.free_cost.text = "[00CC00]" + MutliLanguage.GetText("common_function_free_time", times.ToString());
			this.free_cost.enabled = true;
		}
		else
		{
			UISystemManager.uiManager.set_enable(this.gold_pay, true, false);
			this.free_cost.text = string.Empty;
			this.free_cost.enabled = false;
		}
	}

	private void SetList(Dictionary<int, CHero> _list)
	{
		this.list.Clear();
		foreach (CHero current in _list.Values)
		{
			this.list.Add(current);
		}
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
		// The list is rebuilt from _list just above, so this is the first value in the
		// dictionary's enumeration order.
		CHero chero = this.list[0] as CHero;
		if (!_list.ContainsKey(chero.id))
		{
			return;
		}
		// Clicking the first slot of the head list is how the first hero gets shown. This path
		// uses the literal child name, not general_list.
		base.transform.FindChild("general_list").FindChild("Panel").GetChild(0).GetComponent<DJTClick>().OnClick();
	}

	private void SetHeroCount(Dictionary<int, CHero> _list)
	{
		Transform transform = base.transform.FindChild(this.general_list);
		if (transform == null)
		{
			return;
		}
		transform.GetComponent<WJ_head_List>().Set_head_List(_list);
	}

	public void SetValue(CHero _hero)
	{
		// Type 2 lights the strength marker; every other type lights the intelligence marker.
		if (_hero._type == 2)
		{
			this.strength_light.enabled = true;
			this.intelligence_light.enabled = false;
		}
		else
		{
			this.strength_light.enabled = false;
			this.intelligence_light.enabled = true;
		}
		string quali_Color = _System.pubElemt.GetQuali_Color(_hero.quality);
		// Id 0 is the player's own character, whose name comes from the main data rather than the
		// hero entry.
		if (_hero.id != 0)
		{
			this.name.text = string.Concat(new object[]
			{
				quali_Color,
				_hero.name,
				"(",
				MutliLanguage.GetText("foster_text_foster_pinjie", _hero.fosterPinJie.ToString()),
				")"
			});
		}
		else
		{
			this.name.text = string.Concat(new object[]
			{
				quali_Color,
				_System.gamedate.GetMainDate().userRoleName,
				"(",
				MutliLanguage.GetText("foster_text_foster_pinjie", _hero.fosterPinJie.ToString()),
				")"
			});
		}
		Transform parent = this.level.transform.parent;
		this.weaponicon.spriteName = WeaponsInfo.Change_WeaponTypeToIcon(_hero.weaponType);
		this.weaponicon.enabled = true;
		UILabel expLabel = parent.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		expLabel.text = string.Concat(new object[]
		{
			"EXP",
			_hero.exp,
			"/",
			_hero.maxexp
		});
		// At main level 100 or higher the exp bar is shown empty while the text still shows exp
		// over maxexp.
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
		this.brain_curValue.text = _hero.intelligence.ToString();
		this.brain_maxValue.text = _hero.maxIntelligence.ToString();
		this.lead_curValue.text = _hero.command.ToString();
		this.lead_maxValue.text = _hero.maxCommand.ToString();
		this.strengh_curValue.text = _hero.power.ToString();
		this.strengh_maxValue.text = _hero.maxPower.ToString();
		this.show_jianghun.text = this.GetPay(_hero.level).ToString();
		this.chooseId = _hero.id;
		// A changPower of -100 means no pending change: the change labels are cleared and only the
		// refine button shows. Any other value shows the change along with the keep and replace
		// buttons.
		if (_hero.changPower != -100)
		{
			this.SetChangValue(_hero.changPower, _hero.changCommand, _hero.changIntelligence, _hero.id);
		}
		else
		{
			this.SetChangValue();
		}
		this.set_free_cost(DJTManeger.free_cost);
		this.SetShowBar(_hero);
	}

	private void SetShowBar(CHero _hero)
	{
		// Each bar is current over max, e.g. 30 of 60 gives 0.5.
		this.ins.sliderValue = ((float)_hero.intelligence / (float)_hero.maxIntelligence);
		this.com.sliderValue = ((float)_hero.command / (float)_hero.maxCommand);
		this.power.sliderValue = ((float)_hero.power / (float)_hero.maxPower);
	}

	/// <summary>
	/// True enables the refine button's collider, background and label and disables those of baochi
	/// and tihuan. False does the reverse, so only one side can be clicked.
	/// </summary>
	public void ShowType(bool isLianhun)
	{
		this.lianhun.GetComponent<BoxCollider>().enabled = isLianhun;
		this.lianhun.FindChild("Background").GetComponent<UISlicedSprite>().enabled = isLianhun;
		this.lianhun.FindChild("Label").GetComponent<UILabel>().enabled = isLianhun;
		this.baochi.GetComponent<BoxCollider>().enabled = !isLianhun;
		this.baochi.FindChild("Background").GetComponent<UISlicedSprite>().enabled = !isLianhun;
		this.baochi.FindChild("Label").GetComponent<UILabel>().enabled = !isLianhun;
		this.tihuan.GetComponent<BoxCollider>().enabled = !isLianhun;
		this.tihuan.FindChild("Background").GetComponent<UISlicedSprite>().enabled = !isLianhun;
		this.tihuan.FindChild("Label").GetComponent<UILabel>().enabled = !isLianhun;
	}

	private void SetChangValue()
	{
		this.brain_changValue.text = string.Empty;
		this.lead_changValue.text = string.Empty;
		this.strengh_changValue.text = string.Empty;
		this.ShowType(true);
	}

	public void SetChangValue(int _power, int _command, int _intel, int _id)
	{
		string text = string.Empty;
		string[] array = _System.pubElemt.GetCol();
		// Non-negative values get a plus sign before a green tag, e.g. 5 shows as "+[00CC00]5".
		// Negative values get a red tag and keep their own minus sign, e.g. -3 shows as
		// "[ff2222]-3".
		if (_intel >= 0)
		{
			text = "+[00CC00]";
		}
		else
		{
			text = "[ff2222]";
		}
		this.brain_changValue.text = text + _intel;
		if (_command >= 0)
		{
			text = "+[00CC00]";
		}
		else
		{
			text = "[ff2222]";
		}
		this.lead_changValue.text = text + _command;
		if (_power >= 0)
		{
			text = "+[00CC00]";
		}
		else
		{
			text = "[ff2222]";
		}
		this.strengh_changValue.text = text + _power;
		if (!this.LiHunID.Contains(_id))
		{
			this.LiHunID.Add(_id);
		}
		this.ShowType(false);
	}

	public int GetChooseId()
	{
		return this.chooseId;
	}

	public TypeYuanWu GetLiHunType()
	{
		return this.LiHuntype;
	}

	public void SetLiHunType(TypeYuanWu _type)
	{
		this.LiHuntype = _type;
	}

	public void UpdateRoleDate(bool isRe)
	{
		DJTManeger component = base.transform.parent.GetComponent<DJTManeger>();
		this.SetHaveHeroList(component.GetHaveHeroList(), isRe);
	}

	private int GetPay(int _level)
	{
		// Level squared times 0.15 plus 5, truncated: level 10 gives 20, and level 7 gives 12.35,
		// so 12.
		return (int)((double)(_level * _level) * 0.15 + 5.0);
	}

	public void Gold_case()
	{
		// Both values are read at send time, so SetValue and SetLiHunType must run first for the
		// request to carry the intended hero and type.
		SFSObject sFSObject = new SFSObject();
		sFSObject.PutInt("heroId", this.GetChooseId());
		sFSObject.PutInt("type", (int)this.GetLiHunType());
		_System.netWorld.Sendqestion("hero.lianHun", sFSObject, false);
	}
}
