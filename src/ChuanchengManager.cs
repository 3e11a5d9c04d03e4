/*
 * Fills a two-sided hero comparison panel. SetBeforeDate shows the source hero's stats and the
 * silver and gold costs. SetafterDate shows the target hero's current stats beside the values from
 * a chuanchengDate, each coloured by comparison with the current value. Both sides place a role
 * model through djtUI.ShowRoleMod at fixed positions, and after_id remembers which target model is
 * on screen. SetafterDateNull empties the target side, Reset_UI empties both, and the type field
 * picks the confirmation text that load_warm_ui shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChuanchengManager : MonoBehaviour
{
	public UILabel af_name;

	public UILabel af_level;
	public UILabel af_level_;

	public UILabel af_atk;
	public UILabel af_atk_;

	public UILabel af_ins;
	public UILabel af_ins_;

	public UILabel af_def;
	public UILabel af_def_;

	public UILabel af_com;
	public UILabel af_com_;

	public UILabel af_lift;
	public UILabel af_lift_;
	public UILabel af_power;
	public UILabel af_power_;
	
	public UILabel be_name;
	
	public UILabel be_level;
	
	public UILabel be_atk;
	
	public UILabel be_ins;
	
	public UILabel be_def;
	
	public UILabel be_com;
	
	public UILabel be_lift;
	public UILabel be_power;

	public UILabel show_yinbi;
	
	public UILabel show_yuanbao;
	
	public UILabel assets1;
	public UILabel assets2;
	public UILabel gold1;
	public UILabel gold2;

	/// <summary>
	/// Both start at -1 for no selection and this class sets them back to -1 only in Reset_UI;
	/// ChuanchengUI reads beforeID to leave that hero out of the role list.
	/// </summary>
	public int beforeID=-1;
	public int afterID=-1;

	/// <summary>
	/// Read by ChuanchengUI to decide whether the role list offers source or target heroes.
	/// </summary>
	public TypeBeforeAf typeBA;

	/// <summary>
	/// Selects the text in get_chuanchengwarm: Monery gives the normal confirmation text, any other
	/// value the gold one.
	/// </summary>
	public TypeYuanWu type = TypeYuanWu.Monery;
	
	/// <summary>
	/// Prefab cloned by load_warm_ui; it must contain a child named warm carrying a UILabel.
	/// </summary>
	public Transform chuancheng_warm;

	/// <summary>
	/// Hero id of the role model shown on the target side, -1 when none; SetafterDate compares
	/// against it so the same model is not rebuilt.
	/// </summary>
	private int after_id = -1;
	void Awake () 
	{
		// Looks the cost labels up by child name, replacing whatever was assigned in the
		// Inspector; if Panel/choose_pay is missing, FindChild returns null and the next call
		// throws.
		Transform Consume = transform.FindChild("Panel").FindChild("choose_pay");
		assets1 = Consume.FindChild("assets01").GetComponent<UILabel>();
		assets2 = Consume.FindChild("assets02").GetComponent<UILabel>();

		gold1 = Consume.FindChild("gold1").GetComponent<UILabel>();
		gold2 = Consume.FindChild("gold2").GetComponent<UILabel>();
	}
	/// <summary>
	/// Shows the target hero on the right side, with the values from _date printed in a second
	/// column next to the enabled next label.
	/// </summary>
	public void SetafterDate(CHero _hero,chuanchengDate _date)
	{
		heroequip _head = UISystemManager.uiManager.djtUI.getchoosec_heroequip(_hero.id);
		Vector3 af_pos = new Vector3(13.8f, -26.22f, 0f);
		// Three cases. If a different model is already shown, it is destroyed by id and then the
		// new one is shown. If nothing is shown yet (after_id -1), the new model is simply shown.
		// If the same hero is chosen again, the model is left as is.
		if (_head.heroid != after_id && after_id != -1) {
			_System.battle.showRole.DestroyShoeRoleMod (after_id);
			UISystemManager.uiManager.djtUI.ShowRoleMod (_head, af_pos, false);
		} else if (_head.heroid != after_id) {
			UISystemManager.uiManager.djtUI.ShowRoleMod(_head,af_pos,false);		
		}
		after_id = _head.heroid;
		string[] qualityCol = _System.Instance.GetComponent<PublicElement>().GetCol();
		// GetCol is indexed from zero while quality starts at 1, so quality 1 takes qualityCol[0];
		// a quality of 0 would index -1 and throw.
		string quality = qualityCol[_head.quality-1];
		af_name.text = quality+_hero.name;

		Transform after = af_name.transform.parent;
		// Hides the empty-slot placeholder (background, num1 and choose); SetafterDateNull turns
		// the same four back on.
		after.FindChild("choose_bg").GetComponent<UISlicedSprite>().enabled = false;
		after.FindChild("after").FindChild("Background").GetComponent<UISlicedSprite>().enabled = false;
		after.FindChild("num1").GetComponent<UILabel>().enabled= false;
		after.FindChild("choose").GetComponent<UILabel>().enabled = false;
		
		UISprite qua = (after.FindChild("qaulity")).GetComponent<UISprite>();
		qua.spriteName = UISystemManager.uiManager.djtUI.set_quality_icon(_hero.quality);
		qua.enabled = true;
	
		UISprite we = (after.FindChild ("weaponicon")).GetComponent<UISprite>();
		we.spriteName = WeaponsInfo.Change_WeaponTypeToIcon(_hero.weaponType);
		we.enabled = true;

		UILabel exp = after.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		exp.text = "EXP"+_hero.exp+"/"+_hero.maxexp;
		// Both operands are cast to float so the slider gets a fraction, e.g. 30/120 gives 0.25
		// where integer division would give 0.
		exp.transform.parent.GetComponent<UISlider>().sliderValue = (float)_hero.exp/(float)_hero.maxexp;

		af_level.text = "Lv"+_hero.level;
		af_atk.text = _hero.attack.ToString();
		af_ins.text = _hero.intelligence.ToString();
		af_def.text = _hero.defense.ToString();
		af_com.text = _hero.command.ToString();
		af_lift.text = _hero.hitPoint.ToString();
		af_power.text = _hero.power.ToString();

		
		
		UISprite insl = af_ins.transform.parent.FindChild("light").GetComponent<UISprite>();
		UISprite pwl = af_power.transform.parent.FindChild("light").GetComponent<UISprite>();
		Debug.Log (_hero._type);
		// A _type of 2 lights the power row and any other type the intelligence row, so exactly
		// one light is on afterwards.
		if(_hero._type == 2)
		{
			insl.enabled = false;
			pwl.enabled = true;
		}
		else
		{
			pwl.enabled = false;
			insl.enabled = true;

		}

		af_level_.transform.parent.FindChild("next").GetComponent<UILabel>().enabled=true;
		af_level_.text = "Lv"+_date.level;
		string col = string.Empty;
		// Red when the current value is higher than the _date value, green when lower or equal.
		// For example, attack 120 against 100 prints [ff2222]100, while 100 against 100 prints
		// green. The same test repeats for each stat below.
		if(_hero.attack>_date.attack)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_atk_.text = col+_date.attack.ToString();

		if(_hero.intelligence>_date.intelligence)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_ins_.text = col+_date.intelligence.ToString();

		if(_hero.defense>_date.defense)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_def_.text = col+_date.defense.ToString();
		
		if(_hero.command>_date.command)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_com_.text = col+_date.command.ToString();
		
		if(_hero.hitPoint>_date.hitPoint)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_lift_.text = col+_date.hitPoint.ToString();
		
		if(_hero.power>_date.power)
		{
			col = "[ff2222]";
		}
		else
		{
			col = "[00CC00]";
		}
		af_power_.text = col+_date.power.ToString();
		

		// Refreshes the currency display through djtUI once the panel is filled.
		UISystemManager.uiManager.djtUI.resetmoney();
	}

	/// <summary>
	/// Returns the target side to the empty-slot state and clears after_id, so the next
	/// SetafterDate shows its model without a by-id destroy.
	/// </summary>
	public void SetafterDateNull()
	{
		// Called without an id, unlike the by-id call in SetafterDate.
		_System.battle.showRole.DestroyShoeRoleMod ();
		af_name.text = string.Empty;
		Transform after = af_name.transform.parent;
		after.FindChild("choose_bg").GetComponent<UISlicedSprite>().enabled = true;
		after.FindChild("after").FindChild("Background").GetComponent<UISlicedSprite>().enabled = true;
		after.FindChild("num1").GetComponent<UILabel>().enabled= true;
		after.FindChild("choose").GetComponent<UILabel>().enabled = true;
		
		UISprite qua = (after.FindChild("qaulity")).GetComponent<UISprite>();
		qua.enabled = false;
		UISprite we = (after.FindChild ("weaponicon")).GetComponent<UISprite>();
		we.enabled = false;
		
		UILabel exp = after.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		exp.text = string.Empty;
		exp.transform.parent.GetComponent<UISlider>().sliderValue = 0;
		
		af_level.text = string.Empty;

		af_atk.text = string.Empty;
		
		af_ins.text = string.Empty;
		
		af_def.text = string.Empty;
		
		af_com.text = string.Empty;
		
		af_lift.text = string.Empty;
		af_power.text = string.Empty;

		af_level_.text = string.Empty;
		
		af_level_.transform.parent.FindChild("next").GetComponent<UILabel>().enabled=false;
		

		af_atk_.text = string.Empty;
		
		af_ins_.text = string.Empty;

		af_def_.text = string.Empty;

		af_com_.text = string.Empty;
		
		af_lift_.text = string.Empty;
		
		af_power_.text = string.Empty;

		after_id = -1;
		UISprite insl = af_ins.transform.parent.FindChild("light").GetComponent<UISprite>();
		UISprite pwl = af_power.transform.parent.FindChild("light").GetComponent<UISprite>();
		insl.enabled = false;
		pwl.enabled = false;
	}

	/// <summary>
	/// Fills the source side. Unlike SetafterDate it keeps no model id, so ShowRoleMod runs on
	/// every call; it also prices the operation from the hero's level.
	/// </summary>
	public void SetBeforeDate(CHero _hero)
	{
		heroequip _head = UISystemManager.uiManager.djtUI.getchoosec_heroequip(_hero.id);
		Vector3 be_pos = new Vector3(-365.6f, -26.22f, 0f);
		UISystemManager.uiManager.djtUI.ShowRoleMod(_head,be_pos,false);
		string[] qualityCol = _System.Instance.GetComponent<PublicElement>().GetCol();
		string quality = qualityCol[_head.quality-1];
		be_name.text = quality+_hero.name;
		Transform before = be_name.transform.parent;
		before.FindChild("choose_bg").GetComponent<UISlicedSprite>().enabled = false;
		before.FindChild("before").FindChild("Background").GetComponent<UISlicedSprite>().enabled = false;
		before.FindChild("num1").GetComponent<UILabel>().enabled= false;
		before.FindChild("choose").GetComponent<UILabel>().enabled = false;
		UISprite qua = (before.FindChild("qaulity")).GetComponent<UISprite>();
		qua.spriteName = UISystemManager.uiManager.djtUI.set_quality_icon(_hero.quality);
		qua.enabled = true;
		
		UISprite we = (before.FindChild ("weaponicon")).GetComponent<UISprite>();
		we.spriteName = WeaponsInfo.Change_WeaponTypeToIcon(_hero.weaponType);
		we.enabled = true;
		
		UILabel exp = before.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		exp.text = "EXP"+_hero.exp+"/"+_hero.maxexp;
		exp.transform.parent.GetComponent<UISlider>().sliderValue = (float)_hero.exp/(float)_hero.maxexp;
		be_level.text = "Lv"+_hero.level;
		be_atk.text = _hero.attack.ToString();
		be_ins.text = _hero.intelligence.ToString();
		be_def.text = _hero.defense.ToString();
		be_com.text = _hero.command.ToString();
		be_lift.text = _hero.hitPoint.ToString();
		be_power.text = _hero.power.ToString();
	
		UISprite insl = be_ins.transform.parent.FindChild("light").GetComponent<UISprite>();
		UISprite pwl = be_power.transform.parent.FindChild("light").GetComponent<UISprite>();
		Debug.Log (_hero._type);
		if(_hero._type == 2)
		{
			insl.enabled = false;
			pwl.enabled = true;
		}
		else
		{
			pwl.enabled = false;
			insl.enabled = true;
			
		}
		// Both costs come from GetPay; a level-10 hero shows 7500 silver and 80 gold.
		show_yinbi.text = GetPay(_hero.level,TypeYuanWu.Monery).ToString();
		
		show_yuanbao.text = GetPay(_hero.level,TypeYuanWu.YuanBao).ToString();
		
		// The first labels are emptied and the second ones get the localized description texts,
		// the same state Reset_UI restores.
		assets1.text = string.Empty;
		assets2.text = MutliLanguage.GetText("chuancheng_label_desc1");
		
		gold1.text = string.Empty;
		
		gold2.text = MutliLanguage.GetText("chuancheng_label_desc2");
	}

	/// <summary>
	/// Linear cost by level: Monery is 350 per level plus 4000, YuanBao is 5 per level plus 30.
	/// Level 20 gives 11000 and 130, and any other type returns 0.
	/// </summary>
	private int GetPay(int _level,TypeYuanWu _type)
	{
		int temp = 0;
		switch(_type)
		{
		case TypeYuanWu.Monery:
		{
			temp = _level*350+4000;
			break;
		}
			
		case TypeYuanWu.YuanBao:
		{
			temp = _level*5 + 30;
			break;
		}
			
		}
		return temp;
	}

	/// <summary>
	/// Clones the confirmation prefab under this object at the local origin with unit scale, then
	/// fills its warm label.
	/// </summary>
	public void load_warm_ui()
	{
		GameObject go = Instantiate(chuancheng_warm.gameObject) as GameObject;
		Transform trans = go.transform;
		trans.parent = transform;
		trans.localPosition = new Vector3(0f,0f,0f);
		trans.localScale = new Vector3(1f,1f,1f);
		UILabel label = trans.FindChild("warm").GetComponent<UILabel>();
		label.text = get_chuanchengwarm();
	}
	
	
	/// <summary>
	/// Builds the text from the name labels as displayed, so name1 and name2 include the quality
	/// colour prefixes; the dictionary also carries color set to [00aeef]. The two branches differ
	/// only in the text key.
	/// </summary>
	public string get_chuanchengwarm()
	{
		Dictionary<string,string> dict = new Dictionary<string,string>();
		string str = string.Empty;
		if(type==TypeYuanWu.Monery)
		{
			dict.Add("name1",be_name.text);
			dict.Add("name2",af_name.text);
			dict.Add("color","[00aeef]");
			str = MutliLanguage.GetText("chuancheng_text_confirm_normal",dict);
		}
		else
		{
			dict.Add("name1",be_name.text);
			dict.Add("name2",af_name.text);
			dict.Add("color","[00aeef]");
			str = MutliLanguage.GetText("chuancheng_text_confirm_gold",dict);
		}
		return str;
	}


	/// <summary>
	/// Empties the target side via SetafterDateNull, then the source side by hand with the same
	/// steps. Finally it turns off all four highlight lights and resets beforeID and afterID to -1.
	/// </summary>
	public void Reset_UI()
	{
		SetafterDateNull();
		be_name.text = string.Empty;
		Transform before = be_name.transform.parent;
		before.FindChild("choose_bg").GetComponent<UISlicedSprite>().enabled = true;
		before.FindChild("before").FindChild("Background").GetComponent<UISlicedSprite>().enabled = true;
		before.FindChild("num1").GetComponent<UILabel>().enabled= true;
		before.FindChild("choose").GetComponent<UILabel>().enabled = true;
		UISprite qua = (before.FindChild("qaulity")).GetComponent<UISprite>();
		qua.enabled = false;
		UISprite we = (before.FindChild ("weaponicon")).GetComponent<UISprite>();
		we.enabled = false;
		
		UILabel exp = before.FindChild("exp").FindChild("exp").GetComponent<UILabel>();
		exp.text = string.Empty;
		exp.transform.parent.GetComponent<UISlider>().sliderValue = 0;
		be_level.text = string.Empty;
		be_atk.text = string.Empty;
		be_ins.text = string.Empty;
		be_def.text = string.Empty;
		be_com.text = string.Empty;
		be_lift.text = string.Empty;
		be_power.text = string.Empty;
		
		show_yinbi.text = string.Empty;
		show_yuanbao.text = string.Empty;
		
		assets2.text = MutliLanguage.GetText("chuancheng_label_desc1");

		assets1.text = string.Empty;

		gold2.text = MutliLanguage.GetText("chuancheng_label_desc2");

		gold1.text = string.Empty;

		// The target lights were already turned off by SetafterDateNull; they are switched off
		// again here alongside the source ones.
		UISprite insl = af_ins.transform.parent.FindChild("light").GetComponent<UISprite>();
		UISprite pwl = af_power.transform.parent.FindChild("light").GetComponent<UISprite>();
		insl.enabled = false;
		pwl.enabled = false;
		
		UISprite insl1 = be_ins.transform.parent.FindChild("light").GetComponent<UISprite>();
		UISprite pwl1 = be_power.transform.parent.FindChild("light").GetComponent<UISprite>();
		insl1.enabled = false;
		pwl1.enabled = false;
		
		beforeID = -1;
		afterID =-1;
	}
}
