/*
 * Drives a Unity screen that shows one hero's equipped items and raises an item's enhancement
 * level by sending requests over SmartFox and drawing the result objects that come back.
 * get_equip_info picks a filled slot from 1 to 4, shows its model and name, and asks the server
 * for its status. Set_info draws a full status object: level, stat text, cost, two progress bars
 * and the eight level balls. Reset_info and set_zhufu take later results and either call Set_info
 * when a refresh object is present or splice new numbers onto the text Set_info wrote. Set_info
 * must therefore have run first. choose_type, equip_id, now_level, valueAdd and blessAdd are the
 * state these handlers share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class FMManager : MonoBehaviour
{
	/// <summary>
	/// Stat kinds an item can raise. get_eqment_info reads one server key per member and
	/// type_tostring turns each into its display name.
	/// </summary>
	private enum equip_fm_type
	{
		life,
		attack,
		defense,
		power,
		command,
		intelligence,
		hitrate,
		critrate,
		dodgerate,
		fight,
		fight_speed
	}

	/// <summary>
	/// SetStart sets this to the chosen list index, which is 0 there.
	/// </summary>
	public int hero_id = -1;

	/// <summary>
	/// myToolId of the item on screen; -1 means none, and the methods that send requests send
	/// nothing while it is -1.
	/// </summary>
	public int equip_id = -1;

	[SerializeField]
	private UILabel level;

	[SerializeField]
	private UILabel name;

	[SerializeField]
	private UILabel value;

	[SerializeField]
	private Transform stone;

	[SerializeField]
	private UILabel stone_num;

	[SerializeField]
	private UILabel stone_cost;

	[SerializeField]
	private UISprite stone_light;

	[SerializeField]
	private UISprite stone_icon;

	[SerializeField]
	private Transform gold_cost;

	[SerializeField]
	private UILabel gold;

	[SerializeField]
	private Transform assets_cost;

	[SerializeField]
	private UILabel assets;

	[SerializeField]
	private UISlider percent_bar;

	[SerializeField]
	private UILabel percent;

	[SerializeField]
	private UISlider zf_percent_bar;

	[SerializeField]
	private UILabel zf_percent;

	[SerializeField]
	private Transform zhufu_tran;

	[SerializeField]
	private UITexture equipmodshadow;

	[SerializeField]
	private UITexture equipmod;

	/// <summary>
	/// One sprite per level; Set_info indexes entries 0 to 7, so eight are needed.
	/// </summary>
	[SerializeField]
	private UISprite[] balls;

	/// <summary>
	/// Stat shown when choose_type is 1; equipment, jewelry and ring serve slots 2, 3 and 4 the
	/// same way.
	/// </summary>
	[SerializeField]
	private equip_fm_type weapon;

	[SerializeField]
	private equip_fm_type equipment;

	[SerializeField]
	private equip_fm_type jewelry;

	[SerializeField]
	private equip_fm_type ring;

	[SerializeField]
	public Transform mes_box;

	/// <summary>
	/// Scratch map that each call to now_value_string or fm_value_string overwrites.
	/// </summary>
	private Dictionary<equip_fm_type, double> fm_value = new Dictionary<equip_fm_type, double>();

	/// <summary>
	/// Hero equipment stored by get_equip_info; equipments is read by slot number 1 to 4, and
	/// next_equip, prey_equip and Set_info read it later.
	/// </summary>
	private heroequip have_equip;

	/// <summary>
	/// Slot number 1 to 4 of the shown item, or 0 before any slot is chosen; it selects which stat
	/// field is displayed.
	/// </summary>
	private int choose_type;

	private int equip_count;

	/// <summary>
	/// Level from the last Set_info; level 1 hides zhufu_tran, and level - 1 indexes
	/// pre_level_value.
	/// </summary>
	public int now_level;

	private int test_count;

	/// <summary>
	/// currentPerc as a whole percent, cut toward zero: 0.995 gives 99, so only a full 1.0 reaches
	/// 100.
	/// </summary>
	private int test_percent;

	/// <summary>
	/// Gold price remembered for the gold prompt in FM_cost when no stones are held.
	/// </summary>
	private int fm_cost;

	private int fengmo_stone_count;

	/// <summary>
	/// Set true only when the bless value is above the current value; set_zhufu_panel shows
	/// blessAdd only while it is true.
	/// </summary>
	private bool can_bless;

	public bool onekey_fm;

	/// <summary>
	/// Stat text with the bless amount, shown as the "after" value in the bless panel.
	/// </summary>
	private string blessAdd = string.Empty;

	/// <summary>
	/// Copy of value.text, shown as the "before" value in the bless panel.
	/// </summary>
	private string valueAdd = string.Empty;

	[SerializeField]
	private Transform onekey_fm_p;

	[SerializeField]
	private Transform onekey_fm_btn;

	[SerializeField]
	private Transform FmWarmP;

	[SerializeField]
	private Transform change_equipment;

	[SerializeField]
	private float rotate_speed;

	[SerializeField]
	private Vector3 rotate_type;

	/// <summary>
	/// One colored line per level 1 to 8, stored at index level - 1 by the two value-string
	/// builders.
	/// </summary>
	public string[] pre_level_value = new string[8];

	private bool feng;

	/// <summary>
	/// Resources folder prefix joined with the item's tu_name to load the model texture.
	/// </summary>
	private string Path = "UI/fm_equip/";

	/// <summary>
	/// 1, 2 or 3 as chosen in SetOneKeyType; FM_cost branches on it and OneKey_FM sends it as
	/// fengmoType.
	/// </summary>
	private int onekeyType = 1;

	[SerializeField]
	private UILabel skillpoint;

	[SerializeField]
	private Transform zhufu_panel;

	private static Dictionary<string, int> zm;

	/// <summary>
	/// Shows the one-key panel and button only when the VIP flag allows it, otherwise hides the
	/// button.
	/// </summary>
	private void Awake()
	{
		if (GameDate.vippower.onekey_fm)
		{
			UISystemManager.uiManager.set_enable(onekey_fm_p, enable: true, sweep: true);
			onekey_fm_btn.gameObject.SetActiveRecursively(state: true);
		}
		else
		{
			onekey_fm_btn.gameObject.SetActiveRecursively(state: false);
		}
	}

	private void Start()
	{
		if (UISystemManager.uiManager.sbfUI.get_hero_list().Count == 0)
		{
		}
	}

	/// <summary>
	/// Fills the head list, loads the equipment of the hero at index 0 and marks the first head
	/// under Panel as chosen.
	/// </summary>
	public void SetStart()
	{
		SetHeroCount(UISystemManager.uiManager.sbfUI.get_hero_list());
		int index = 0;
		heroequip heroequip = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(index);
		hero_id = index;
		get_equip_info(heroequip);
		Transform transform = base.transform.FindChild("General_UI");
		transform.GetComponent<WJ_head_List>().Set_Head_Choose(transform.FindChild("Panel").GetChild(0));
	}

	/// <summary>
	/// Needs a child named General_UI carrying WJ_head_List; without it only a warning is logged.
	/// </summary>
	public void SetHeroCount(Dictionary<int, CHero> _list)
	{
		Transform transform = base.transform.FindChild("General_UI");
		if (transform == null)
		{
			Debug.LogWarning("asdfsadfasfsadfasdfsadf");
		}
		else
		{
			transform.GetComponent<WJ_head_List>().Set_head_List(_list);
		}
	}

	/// <summary>
	/// Handles a bless result. A refreshData object means a full redraw through Set_info. Otherwise
	/// the bars and the stat number are updated in place and can_bless is cleared.
	/// </summary>
	public void set_zhufu(ISFSObject result)
	{
		close_zhufu();
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_fengmo_get_bless_success"), 1);
		if (result.ContainsKey("refreshData"))
		{
			ISFSObject sFSObject = result.GetSFSObject("refreshData");
			Set_info(sFSObject);
			return;
		}
		can_bless = false;
		// The value bar text uses the raw product, with no cut to two decimals.
		float @float = result.GetFloat("currentPerc");
		percent_bar.sliderValue = @float;
		percent.text = MutliLanguage.GetText("fengmo_wanmei_bar_text", string.Empty + @float * 100f);
		float float2 = result.GetFloat("currentBless");
		string text = (float2 * 100f).ToString();
		// Cuts the percentage to at most two digits after the point. For example 0.123456 becomes
		// "12.3456", which is cut to "12.34". A text with no "." is kept whole.
		int num = text.IndexOf(".") + 3;
		if (num > 2 && text.Length > num)
		{
			text = text.Remove(num);
		}
		zf_percent.text = MutliLanguage.GetText("fengmo_bless_bar_text", text);
		zf_percent_bar.sliderValue = float2;
		if (now_level == 1)
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: false, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: true, sweep: false);
		}
		ISFSObject sFSObject2 = result.GetSFSObject("currentAdd");
		// Keeps everything up to and including the last "+" and swaps in the new number. For
		// example "X [00CC00]25[00aeef]+8" becomes "X [00CC00]25[00aeef]+11". With no "+", the
		// index is 0 and the whole text is replaced.
		int num2 = value.text.LastIndexOf("+") + 1;
		value.text = value.text.Substring(0, num2) + now_value_string(sFSObject2, now_level);
		valueAdd = value.text;
		test_percent = (int)(@float * 100f);
	}

	/// <summary>
	/// Handles an enhancement result. Money is refreshed first. When upgrade is true, the effect
	/// plays and Set_info redraws for the new level. Otherwise the stat and bless texts are
	/// spliced, bars and costs are updated, and a success or failure message shows.
	/// </summary>
	public void Reset_info(ISFSObject result)
	{
		UISystemManager.uiManager.sbfUI.set_money();
		bool @bool = result.GetBool("upgrade");
		if (@bool)
		{
			ISFSObject sFSObject = result.GetSFSObject("refreshData");
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_jj");
			_System.music_manager.Play_effect(music_name.littlegood);
			Set_info(sFSObject);
			return;
		}
		ISFSObject sFSObject2 = result.GetSFSObject("currentAdd");
		ISFSObject sFSObject3 = result.GetSFSObject("blessAdd");
		int num = value.text.LastIndexOf("+") + 1;
		value.text = value.text.Substring(0, num) + now_value_string(sFSObject2, now_level);
		valueAdd = value.text;
		// Same splice on blessAdd; if blessAdd was cleared to empty, the index is 0 and it becomes
		// just the number.
		num = blessAdd.LastIndexOf("+") + 1;
		blessAdd = blessAdd.Substring(0, num) + now_value_string(sFSObject3, now_level, bless: true);
		float @float = result.GetFloat("currentPerc");
		percent_bar.sliderValue = @float;
		percent.text = MutliLanguage.GetText("fengmo_wanmei_bar_text", string.Empty + @float * 100f);
		float float2 = result.GetFloat("currentBless");
		// Bless is offered only when it would raise the value; equal values do not qualify.
		if (float2 > @float)
		{
			can_bless = true;
		}
		else
		{
			can_bless = false;
		}
		zf_percent_bar.sliderValue = float2;
		string text = (float2 * 100f).ToString();
		// Same two-decimal cut as in set_zhufu.
		int num2 = text.IndexOf(".") + 3;
		if (num2 > 2 && text.Length > num2)
		{
			text = text.Remove(num2);
		}
		zf_percent.text = MutliLanguage.GetText("fengmo_bless_bar_text", text);
		if (now_level == 1)
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: false, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: true, sweep: false);
		}
		test_percent = (int)(@float * 100f);
		// A full bar plays the level-up effect and sound instead of the success or failure
		// message.
		if (test_percent == 100)
		{
			UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_jj");
			_System.music_manager.Play_effect(music_name.littlegood);
		}
		else
		{
			bool bool2 = result.GetBool("fengmoResult");
			if (bool2)
			{
				UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_fm");
				if (!result.GetBool("oneKey"))
				{
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_fengmo_success"), 1);
				}
				else
				{
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_onekey_fengmo_success"), 1);
				}
			}
			else
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_fengmo_failed"), 2);
			}
		}
		// With stones held, the stone icon and count show and gold is hidden. With none, the stone
		// box stays but its icon and count are hidden, and the gold price shows and is stored in
		// fm_cost for FM_cost.
		int @int = result.GetInt("stoneCount");
		fengmo_stone_count = @int;
		if (@int > 0)
		{
			UISystemManager.uiManager.set_enable(stone, enable: true, sweep: false);
			string utfString = result.GetUtfString("stoneIndexName");
			// toolinfo is keyed by stoneIndexName, so the key must exist there.
			Tools tools = _System.dateBase.toolinfo[utfString];
			stone_icon.spriteName = tools.tu_name;
			stone_num.text = @int.ToString();
			stone_cost.text = result.GetUtfString("stoneName");
			UISystemManager.uiManager.set_enable(gold_cost, enable: false, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(stone, enable: true, sweep: false);
			stone_icon.enabled = false;
			stone_num.text = string.Empty;
			stone_cost.text = result.GetUtfString("stoneName");
			UISystemManager.uiManager.set_enable(gold_cost, enable: true, sweep: false);
			int int2 = result.GetInt("costGold");
			fm_cost = int2;
			gold.text = int2 + MutliLanguage.GetText("fengmo_text_cost_gold_buy_stone_hint");
		}
	}

	/// <summary>
	/// Draws the full status of the shown item: level line, skill hint, stat text with earlier
	/// levels, costs, both bars and the eight level balls.
	/// </summary>
	public void Set_info(ISFSObject result)
	{
		int @int = result.GetInt("currentLevel");
		Debug.Log("newlevel" + @int);
		// Hint value from the player level. Below 50 it works out to level - 5, so 30 gives 105 -
		// 30 = 75, then 100 - 75 = 25. From 50 on it is 100 - (55 - 2 × (level - 50)): 50 gives 45
		// and 60 gives 65. From 78 on it would pass 100 and is capped.
		int player_level = _System.gamedate.GetMainDate().level;
		int num = 105;
		if (player_level < 50)
		{
			num -= player_level;
			num = 100 - num;
		}
		else
		{
			num = 55 - (player_level - 50) * 2;
			num = 100 - num;
		}
		if (num > 100)
		{
			num = 100;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("color", "[00aeef]");
		dictionary.Add("needValue", string.Empty + num);
		skillpoint.text = MutliLanguage.GetText("fengmo_ring_first_round_skill_hint", dictionary);
		now_level = @int;
		level.text = "[00CC00]" + MutliLanguage.GetText("fengmo_level_desc", @int.ToString()) + ":";
		ISFSObject sFSObject = result.GetSFSObject("currentAdd");
		ISFSObject sFSObject2 = result.GetSFSObject("blessAdd");
		// One entry per earlier level; fm_value_string reads the first level - 1 of them.
		ISFSArray sFSArray = result.GetSFSArray("preFengmoValue");
		value.text = fm_value_string(sFSObject, sFSArray, @int);
		valueAdd = value.text;
		blessAdd = fm_value_string(sFSObject2, sFSArray, @int, bless: true);
		int @int2 = result.GetInt("stoneCount");
		fengmo_stone_count = @int2;
		if (@int2 > 0)
		{
			UISystemManager.uiManager.set_enable(stone, enable: true, sweep: false);
			string utfString = result.GetUtfString("stoneIndexName");
			Tools tools = _System.dateBase.toolinfo[utfString];
			stone_icon.spriteName = tools.tu_name;
			stone_num.text = @int2.ToString();
			stone_cost.text = result.GetUtfString("stoneName");
			UISystemManager.uiManager.set_enable(gold_cost, enable: false, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(stone, enable: true, sweep: false);
			stone_icon.enabled = false;
			stone_num.text = string.Empty;
			stone_cost.text = result.GetUtfString("stoneName");
			UISystemManager.uiManager.set_enable(gold_cost, enable: true, sweep: false);
			int costGold = result.GetInt("costGold");
			fm_cost = costGold;
			gold.text = costGold + MutliLanguage.GetText("fengmo_text_cost_gold_buy_stone_hint");
		}
		if (now_level == 1)
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: false, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(zhufu_tran, enable: true, sweep: false);
		}
		int int3 = result.GetInt("assestCost");
		assets.text = int3.ToString();
		float @float = result.GetFloat("currentPerc");
		percent_bar.sliderValue = @float;
		percent.text = MutliLanguage.GetText("fengmo_wanmei_bar_text", string.Empty + @float * 100f);
		float float2 = result.GetFloat("currentBless");
		if (float2 > @float)
		{
			can_bless = true;
		}
		else
		{
			can_bless = false;
		}
		zf_percent_bar.sliderValue = float2;
		string text = (float2 * 100f).ToString();
		int num2 = text.IndexOf(".") + 3;
		if (num2 > 2 && text.Length > num2)
		{
			text = text.Remove(num2);
		}
		zf_percent.text = MutliLanguage.GetText("fengmo_bless_bar_text", text);
		test_percent = (int)(@float * 100f);
		// The item's quality decides how many balls are open. For example quality 3 opens 4.
		CitemInfo citemInfo = have_equip.equipments[choose_type];
		int quality = citemInfo.quality;
		int num3 = quality_to_open(quality);
		// Stops the endless rotate loops from the last draw, and any mes_time timer. Without it,
		// every redraw would add more loops and speed the balls up.
		StopAllCoroutines();
		if (@int > 0)
		{
			// Balls for reached levels use the bright sprite and the perfect click type.
			for (int i = 0; i < @int; i++)
			{
				balls[i].spriteName = "icon_ball" + (i + 1);
				balls[i].color = new Color(1f, 1f, 1f, 1f);
				balls[i].enabled = true;
				balls[i].transform.GetComponent<BoxCollider>().enabled = true;
				balls[i].transform.GetComponent<fmclick>().type = fm_type.perfect;
				StartCoroutine(rotate(balls[i].transform));
			}
		}
		// Adds a second loop to the current level's ball, so it turns twice per tick, and puts the
		// stone light on it. currentLevel must be at least 1 here.
		StartCoroutine(rotate(balls[@int - 1].transform));
		stone_light.transform.localPosition = balls[@int - 1].transform.localPosition;
		stone_light.enabled = true;
		if (num3 > @int)
		{
			// Balls past the current level but within the open count use the dark "_an" sprite and
			// the open type.
			for (int j = @int; j < num3; j++)
			{
				balls[j].color = new Color(1f, 1f, 1f, 1f);
				balls[j].spriteName = "icon_ball" + (j + 1) + "_an";
				balls[j].enabled = true;
				balls[j].transform.GetComponent<BoxCollider>().enabled = true;
				balls[j].transform.GetComponent<fmclick>().type = fm_type.open;
				StartCoroutine(rotate(balls[j].transform));
			}
		}
		if (num3 >= 8)
		{
			return;
		}
		// The remaining balls up to 8 turn fully transparent but stay clickable with the close
		// type. For example, quality 3 at level 2 gives balls 0–1 perfect, 2–3 open and 4–7 close.
		for (int k = num3 + 1; k < 9; k++)
		{
			balls[k - 1].color = new Color(0f, 0f, 0f, 0f);
			balls[k - 1].enabled = true;
			balls[k - 1].transform.GetComponent<BoxCollider>().enabled = true;
			balls[k - 1].transform.GetComponent<fmclick>().type = fm_type.close;
		}
	}

	/// <summary>
	/// Blanks the texts and bars and hides the cost, stone and bless parts; can_bless and the two
	/// saved texts are reset so the bless panel shows nothing stale.
	/// </summary>
	public void Clear_info()
	{
		name.text = string.Empty;
		level.text = string.Empty;
		value.text = string.Empty;
		UISystemManager.uiManager.set_enable(stone, enable: false, sweep: false);
		UISystemManager.uiManager.set_enable(gold_cost, enable: false, sweep: false);
		UISystemManager.uiManager.set_enable(zhufu_tran, enable: false, sweep: false);
		percent_bar.sliderValue = 0f;
		percent.text = string.Empty;
		zf_percent_bar.sliderValue = 0f;
		zf_percent.text = string.Empty;
		assets.text = string.Empty;
		skillpoint.text = string.Empty;
		blessAdd = string.Empty;
		valueAdd = string.Empty;
		skillpoint.enabled = false;
		can_bless = false;
	}

	/// <summary>
	/// Number of open level balls per item quality: 1→1, 2→2, 3→4, 4→6, 5→8. Any other quality
	/// gives 0.
	/// </summary>
	private int quality_to_open(int quality)
	{
		int result = 0;
		switch (quality)
		{
		case 1:
			result = 1;
			break;
		case 2:
			result = 2;
			break;
		case 3:
			result = 4;
			break;
		case 4:
			result = 6;
			break;
		case 5:
			result = 8;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns only the chosen stat's number, cut to an integer, for the splices in set_zhufu and
	/// Reset_info. Unless bless is set, it also rewrites that level's line in pre_level_value.
	/// choose_type outside 1 to 4 falls back to life.
	/// </summary>
	private string now_value_string(ISFSObject now_value, int level, bool bless = false)
	{
		string result = string.Empty;
		equip_fm_type equip_fm_type = equip_fm_type.life;
		switch (choose_type)
		{
		case 1:
			equip_fm_type = weapon;
			break;
		case 2:
			equip_fm_type = equipment;
			break;
		case 3:
			equip_fm_type = jewelry;
			break;
		case 4:
			equip_fm_type = ring;
			break;
		}
		string text = type_tostring(equip_fm_type);
		fm_value = get_eqment_info(now_value);
		foreach (equip_fm_type key in fm_value.Keys)
		{
			if (key != equip_fm_type)
			{
				continue;
			}
			string quali_Color = _System.pubElemt.GetQuali_Color(level_to_quality(level));
			if (!bless)
			{
				pre_level_value[level - 1] = quali_Color + MutliLanguage.GetText("fengmo_level_desc2", level.ToString()) + text + "+" + (int)fm_value[key];
			}
			// The cast cuts toward zero, so 35.9 shows as 35.
			result = ((int)fm_value[key]).ToString();
			break;
		}
		return result;
	}

	/// <summary>
	/// Builds the whole stat line: name, the sum of all earlier levels in green, then "+" and the
	/// current level's amount in blue. For example, at level 3 with earlier amounts 10 and 15 and a
	/// current 8, it gives "&lt;name&gt; [00CC00]25[00aeef]+8". Level 1 gives
	/// "&lt;name&gt;[00aeef]+8". The line always ends in "+number", which the splices rely on.
	/// </summary>
	private string fm_value_string(ISFSObject now_value, ISFSArray pre_values, int level, bool bless = false)
	{
		string result = string.Empty;
		equip_fm_type equip_fm_type = equip_fm_type.life;
		switch (choose_type)
		{
		case 1:
			equip_fm_type = weapon;
			break;
		case 2:
			equip_fm_type = equipment;
			break;
		case 3:
			equip_fm_type = jewelry;
			break;
		case 4:
			equip_fm_type = ring;
			break;
		}
		// Compares stat values, so the skill hint shows for any slot whose stat equals the one set
		// for ring.
		if (equip_fm_type == ring)
		{
			skillpoint.enabled = true;
		}
		else
		{
			skillpoint.enabled = false;
		}
		string text = type_tostring(equip_fm_type);
		fm_value = get_eqment_info(now_value);
		double num = 0.0;
		foreach (equip_fm_type key in fm_value.Keys)
		{
			if (key != equip_fm_type)
			{
				continue;
			}
			num = fm_value[key];
			string quali_Color = _System.pubElemt.GetQuali_Color(level_to_quality(level));
			if (!bless)
			{
				pre_level_value[level - 1] = quali_Color + MutliLanguage.GetText("fengmo_level_desc2", level.ToString()) + text + "+" + (int)fm_value[key];
			}
			break;
		}
		double num2 = 0.0;
		// Rewrites the line of each earlier level and adds up their amounts as doubles; the sum is
		// cut to an integer only at the end.
		for (int i = 0; i < level - 1; i++)
		{
			ISFSObject sFSObject = pre_values.GetSFSObject(i);
			Dictionary<equip_fm_type, double> dictionary = new Dictionary<equip_fm_type, double>();
			dictionary = get_eqment_info(sFSObject);
			foreach (equip_fm_type key2 in dictionary.Keys)
			{
				if (key2 != equip_fm_type)
				{
					continue;
				}
				string quali_Color2 = _System.pubElemt.GetQuali_Color(level_to_quality(i + 1));
				pre_level_value[i] = quali_Color2 + MutliLanguage.GetText("fengmo_level_desc2", (i + 1).ToString()) + text + "+" + (int)dictionary[key2];
				num2 += dictionary[key2];
				break;
			}
		}
		if (level > 1)
		{
			result = text + " [00CC00]" + (int)num2 + "[00aeef]+" + (int)num;
		}
		else
		{
			result = text + "[00aeef]+" + (int)num;
		}
		return result;
	}

	/// <summary>
	/// Quality used to color each level's line: 1→1, 2→2, 3–4→3, 5–6→4, 7–8→5, and anything else 0.
	/// </summary>
	private int level_to_quality(int _level)
	{
		int result = 0;
		switch (_level)
		{
		case 1:
			result = 1;
			break;
		case 2:
			result = 2;
			break;
		case 3:
			result = 3;
			break;
		case 4:
			result = 3;
			break;
		case 5:
			result = 4;
			break;
		case 6:
			result = 4;
			break;
		case 7:
			result = 5;
			break;
		case 8:
			result = 5;
			break;
		}
		return result;
	}

	/// <summary>
	/// Hides the model until a result arrives, picks and shows the first filled slot, then shows
	/// the change button only when more than one slot is filled. A status request is sent for
	/// equip_id, which choose_eq leaves unchanged when every slot is empty.
	/// </summary>
	public void get_equip_info(heroequip h)
	{
		UISystemManager.uiManager.set_enable(equipmod.transform.parent, enable: false, sweep: false);
		choose_eq(h);
		get_equip_count(h);
		if (equip_count > 1)
		{
			UISystemManager.uiManager.set_enable(change_equipment, enable: true, sweep: false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(change_equipment, enable: false, sweep: false);
		}
		have_equip = h;
		if (equip_id != -1)
		{
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("myToolId", equip_id);
			_System.netWorld.Sendqestion("Blacksmith.getEquipmentFengmoStatus", sFSObject);
		}
	}

	/// <summary>
	/// Counts filled slots 1 to 4; index 0 is not looked at.
	/// </summary>
	public void get_equip_count(heroequip h)
	{
		equip_count = 0;
		if (h.equipments[1] != null)
		{
			equip_count++;
		}
		if (h.equipments[2] != null)
		{
			equip_count++;
		}
		if (h.equipments[3] != null)
		{
			equip_count++;
		}
		if (h.equipments[4] != null)
		{
			equip_count++;
		}
	}

	/// <summary>
	/// Picks the lowest filled slot, in the order 1, 2, 3, 4. It shows that slot's model texture
	/// and its quality-colored name, and stores choose_type and equip_id.
	/// </summary>
	public void choose_eq(heroequip h)
	{
		int num = 0;
		if (h.equipments[1] != null)
		{
			num = 1;
		}
		else if (h.equipments[2] != null)
		{
			num = 2;
		}
		else if (h.equipments[3] != null)
		{
			num = 3;
		}
		else if (h.equipments[4] != null)
		{
			num = 4;
		}
		if (num == 0)
		{
			return;
		}
		choose_type = num;
		CitemInfo citemInfo = h.equipments[num];
		equip_id = citemInfo.myToolId;
		// tu_name serves both as the texture name under Path here and as a sprite name for stone
		// icons.
		Tools tools = _System.dateBase.toolinfo[citemInfo.toolIndexName];
		Debug.Log(Path + tools.tu_name);
		equipmod.material.mainTexture = Resources.Load(Path + tools.tu_name) as Texture2D;
		equipmod.enabled = true;
		equipmodshadow.enabled = true;
		string quali_Color = _System.pubElemt.GetQuali_Color(citemInfo.quality);
		name.text = quali_Color + citemInfo.name;
	}

	/// <summary>
	/// Every member gets an entry, so lookups by key in the value builders always find one; a null
	/// sub-object counts as 0.
	/// </summary>
	private Dictionary<equip_fm_type, double> get_eqment_info(ISFSObject effect)
	{
		Dictionary<equip_fm_type, double> dictionary = new Dictionary<equip_fm_type, double>();
		dictionary.Add(equip_fm_type.life, getnum_percent(effect.GetSFSObject("hitPoint")));
		dictionary.Add(equip_fm_type.attack, getnum_percent(effect.GetSFSObject("attack")));
		dictionary.Add(equip_fm_type.defense, getnum_percent(effect.GetSFSObject("defense")));
		dictionary.Add(equip_fm_type.power, getnum_percent(effect.GetSFSObject("power")));
		dictionary.Add(equip_fm_type.command, getnum_percent(effect.GetSFSObject("command")));
		dictionary.Add(equip_fm_type.intelligence, getnum_percent(effect.GetSFSObject("intelligence")));
		dictionary.Add(equip_fm_type.hitrate, getnum_percent(effect.GetSFSObject("hitRate")));
		dictionary.Add(equip_fm_type.critrate, getnum_percent(effect.GetSFSObject("critRate")));
		dictionary.Add(equip_fm_type.dodgerate, getnum_percent(effect.GetSFSObject("dodgeRate")));
		dictionary.Add(equip_fm_type.fight, getnum_percent(effect.GetSFSObject("fight")));
		dictionary.Add(equip_fm_type.fight_speed, getnum_percent(effect.GetSFSObject("fight_speed")));
		return dictionary;
	}

	/// <summary>
	/// "number" wins when it is non-zero; "percent" is used only when number is 0; both zero gives
	/// 0.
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

	private string type_tostring(equip_fm_type type)
	{
		string result = string.Empty;
		switch (type)
		{
		case equip_fm_type.life:
			result = MutliLanguage.getEffectValueNameTwoWord("hitPoint");
			break;
		case equip_fm_type.attack:
			result = MutliLanguage.getEffectValueNameTwoWord("attack");
			break;
		case equip_fm_type.defense:
			result = MutliLanguage.getEffectValueNameTwoWord("defense");
			break;
		case equip_fm_type.power:
			result = MutliLanguage.getEffectValueNameTwoWord("power");
			break;
		case equip_fm_type.command:
			result = MutliLanguage.getEffectValueNameTwoWord("command");
			break;
		case equip_fm_type.intelligence:
			result = MutliLanguage.getEffectValueNameTwoWord("intelligence");
			break;
		case equip_fm_type.hitrate:
			result = MutliLanguage.getEffectValueNameTwoWord("hitRate");
			break;
		case equip_fm_type.critrate:
			result = MutliLanguage.getEffectValueNameTwoWord("critRate");
			break;
		case equip_fm_type.dodgerate:
			result = MutliLanguage.getEffectValueNameTwoWord("dodgeRate");
			break;
		case equip_fm_type.fight:
			result = MutliLanguage.getEffectValueNameTwoWord("fight");
			break;
		case equip_fm_type.fight_speed:
			result = MutliLanguage.getEffectValueNameTwoWord("fight_speed");
			break;
		}
		return result;
	}

	/// <summary>
	/// Every 0.1 s turns the ball by rotate_speed degrees about z, then starts a fresh copy of
	/// itself. It runs until StopAllCoroutines, so a speed of 3 gives 30 degrees per second.
	/// </summary>
	private IEnumerator rotate(Transform tran)
	{
		yield return new WaitForSeconds(0.1f);
		tran.Rotate(Vector3.forward, rotate_speed);
		StartCoroutine(rotate(tran));
	}

	/// <summary>
	/// Started by name so that StopCoroutine by name can cancel it. Calling again restarts the
	/// 2-second timer that hides mes_box instead of adding a second one.
	/// </summary>
	private void Set_mes_time()
	{
		StopCoroutine("mes_time");
		StartCoroutine("mes_time");
	}

	private IEnumerator mes_time()
	{
		yield return new WaitForSeconds(2f);
		UISystemManager.uiManager.set_enable(mes_box, enable: false, sweep: false);
	}

	private void WarmFm()
	{
		// The confirm box is given "OneKey_FM" for both of its name arguments.
		UISystemManager.uiManager.WarmMessageBox(base.transform, "OneKey_FM", "OneKey_FM", MutliLanguage.GetText("fengmo_onekey_hint"), 35);
	}

	/// <summary>
	/// A hidden model is treated as no item worn. Types 2 and 3 ask for confirmation through
	/// OneKey_FM. Type 1 sends at once when stones are held, and otherwise shows a gold prompt with
	/// fm_cost that names FM_Effect.
	/// </summary>
	private void FM_cost()
	{
		if (!equipmod.enabled)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_error_hint_please_wear_equipment"), 2);
			return;
		}
		switch (onekeyType)
		{
		case 2:
			UISystemManager.uiManager.WarmMessageBox(base.transform, "OneKey_FM", "OneKey_FM", MutliLanguage.GetText("fengmo_onekey_10_hint") + "\n[ff2222]" + MutliLanguage.GetText("use_materials_tip"), 28);
			break;
		case 3:
			UISystemManager.uiManager.WarmMessageBox(base.transform, "OneKey_FM", "OneKey_FM", MutliLanguage.GetText("fengmo_onekey_hint") + "\n[ff2222]" + MutliLanguage.GetText("use_materials_tip"), 28);
			break;
		default:
			if (fengmo_stone_count == 0)
			{
				UISystemManager.uiManager.GoldUseMessageBox(base.transform, "fm_cost", fm_cost, "FM_Effect", MutliLanguage.GetText("fengmo_use_gold_buy_stone_hint", stone_cost.text), 35);
			}
			else
			{
				FM_Effect();
			}
			break;
		}
	}

	/// <summary>
	/// Single enhancement request, sent without a fengmoType.
	/// </summary>
	private void FM_Effect()
	{
		if (equip_id != -1)
		{
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("myToolId", equip_id);
			_System.netWorld.Sendqestion("Blacksmith.confirmFengmo", sFSObject);
		}
	}

	/// <summary>
	/// Same request as FM_Effect plus the one-key type.
	/// </summary>
	private void OneKey_FM()
	{
		if (equip_id != -1)
		{
			SFSObject sFSObject = new SFSObject();
			sFSObject.PutInt("myToolId", equip_id);
			sFSObject.PutInt("fengmoType", onekeyType);
			_System.netWorld.Sendqestion("Blacksmith.confirmFengmo", sFSObject);
		}
	}

	/// <summary>
	/// Steps to the next filled slot, wrapping around: i % 4 maps 0 to slot 4, so slots cycle 1, 2,
	/// 3, 4, 1. For example, from slot 4 with slot 1 empty: i = 5 gives 1, which is empty, then i =
	/// 6 gives 2, which is filled. Once i passes 20 the search gives up. The screen then shows the
	/// new item and asks for its status.
	/// </summary>
	private void next_equip()
	{
		if (equip_count < 2)
		{
			return;
		}
		UISystemManager.uiManager.set_enable(equipmod.transform.parent, enable: false, sweep: false);
		int i = choose_type + 1;
		int num = 0;
		while (i % 4 < 4)
		{
			num = i % 4;
			if (num == 0)
			{
				num = 4;
			}
			if (have_equip.equipments[num] != null)
			{
				break;
			}
			if (i > 20)
			{
				Debug.Log("死循環了");
				return;
			}
			i++;
		}
		CitemInfo citemInfo = have_equip.equipments[num];
		choose_type = num;
		equip_id = citemInfo.myToolId;
		Tools tools = _System.dateBase.toolinfo[citemInfo.toolIndexName];
		equipmod.material.mainTexture = Resources.Load(Path + tools.tu_name) as Texture2D;
		equipmod.enabled = true;
		equipmodshadow.enabled = true;
		string quali_Color = _System.pubElemt.GetQuali_Color(citemInfo.quality);
		name.text = quali_Color + citemInfo.name;
		SFSObject sFSObject = new SFSObject();
		sFSObject.PutInt("myToolId", equip_id);
		_System.netWorld.Sendqestion("Blacksmith.getEquipmentFengmoStatus", sFSObject);
	}

	private void prey_equip()
	{
		if (equip_count < 2)
		{
			return;
		}
		UISystemManager.uiManager.set_enable(equipmod.transform.parent, enable: false, sweep: false);
		// Adding 23, which is 3 more than a multiple of 4, starts one slot back while keeping i
		// positive as it counts down. For example, from slot 1: i = 24 gives 4, then 23 gives 3.
		int i = choose_type + 23;
		int num = 0;
		while (i % 4 < 4)
		{
			num = i % 4;
			if (num == 0)
			{
				num = 4;
			}
			if (have_equip.equipments[num] != null)
			{
				break;
			}
			if (i < 0)
			{
				Debug.Log("死循環了");
				return;
			}
			i--;
		}
		CitemInfo citemInfo = have_equip.equipments[num];
		choose_type = num;
		equip_id = citemInfo.myToolId;
		Tools tools = _System.dateBase.toolinfo[citemInfo.toolIndexName];
		equipmod.material.mainTexture = Resources.Load(Path + tools.tu_name) as Texture2D;
		equipmod.enabled = true;
		equipmodshadow.enabled = true;
		string quali_Color = _System.pubElemt.GetQuali_Color(citemInfo.quality);
		name.text = quali_Color + citemInfo.name;
		SFSObject sFSObject = new SFSObject();
		sFSObject.PutInt("myToolId", equip_id);
		_System.netWorld.Sendqestion("Blacksmith.getEquipmentFengmoStatus", sFSObject);
	}

	/// <summary>
	/// Copies the before text and the bless bar into the bless panel. The after text is blessAdd
	/// only when can_bless is set, otherwise an error text. The panel is then shown.
	/// </summary>
	private void set_zhufu_panel()
	{
		zhufu_panel.FindChild("before_value").GetComponent<UILabel>().text = valueAdd;
		zhufu_panel.FindChild("zf_pencent").GetComponent<UISlider>().sliderValue = zf_percent_bar.sliderValue;
		if (can_bless)
		{
			zhufu_panel.FindChild("after_value").GetComponent<UILabel>().text = blessAdd;
		}
		else
		{
			zhufu_panel.FindChild("after_value").GetComponent<UILabel>().text = MutliLanguage.GetText("fengmo_text_use_bless_error");
		}
		zhufu_panel.FindChild("zf_pencent").FindChild("value").GetComponent<UILabel>().text = zf_percent.text;
		UISystemManager.uiManager.set_enable(zhufu_panel, enable: true, sweep: true);
	}

	private void close_zhufu()
	{
		UISystemManager.uiManager.set_enable(zhufu_panel, enable: false, sweep: true);
	}

	/// <summary>
	/// Maps a button name to onekeyType and a label suffix, then closes the type picker. An unknown
	/// name keeps the old type but shows the base label with an empty line.
	/// </summary>
	public void SetOneKeyType(string type)
	{
		string text = MutliLanguage.GetText("fengmo_text_onekey_btn_type_string");
		string text2 = string.Empty;
		switch (type)
		{
		case "once_btn":
			onekeyType = 1;
			text += "（x1）";
			text2 = "——————";
			break;
		case "ten_btn":
			onekeyType = 2;
			text += "（x10）";
			text2 = "———————";
			break;
		case "max_btn":
			onekeyType = 3;
			text += "（max）";
			text2 = "———————";
			break;
		}
		onekey_fm_p.FindChild("type").GetComponent<UILabel>().text = text;
		onekey_fm_p.FindChild("line").GetComponent<UILabel>().text = text2;
		UISystemManager.uiManager.set_enable(FmWarmP, enable: false, sweep: true);
	}

	/// <summary>
	/// Opens the picker whose buttons lead to SetOneKeyType.
	/// </summary>
	private void OneKeyWarmShow()
	{
		UISystemManager.uiManager.set_enable(FmWarmP, enable: true, sweep: true);
	}
}
