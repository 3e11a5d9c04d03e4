using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

/// <summary>
/// Main city HUD (Main_UI): the player's name, level, VIP, experience, country and money, the
/// tool bar buttons of the features opened so far, and the event icons and offers the main data
/// reply switches on. Values come from GameDate's main data.
/// </summary>
public class Main_Info : MonoBehaviour
{
	/// <summary>
	/// True while the first-recharge offer is open; the recharge buttons then show it first.
	/// </summary>
	public static bool firstpayed;
	/// <summary>
	/// Opened tool bar features (BuildingManager keys such as "bag", "heroSoul").
	/// </summary>
	public static ArrayList strTool = new ArrayList();
	/// <summary>
	/// Side of the folding tool bar, set by its arrow button.
	/// </summary>
	public static bool tool_bar_type;
	/// <summary>
	/// Number of event icons shown; the town ignores taps over them.
	/// </summary>
	public static int activity_icon_cout;
	/// <summary>
	/// True once today's reward for inviting a friend is taken.
	/// </summary>
	public static bool gettodyAddFriendReward;

	// Tool bar button for each feature key in strTool.
	static readonly string[] toolKeys = { "heroSoul", "bag", "chat", "friend", "legion", "mail", "treasure" };
	static readonly string[] toolButtons = { "findHero", "bag", "chat", "friend", "legion", "mail", "treasure" };

	public Transform Star_Present;
	public Transform vip_money;

	public string fbInviteFriendMessage = string.Empty;
	public string fbFansLink = string.Empty;
	public string fbOriginalLink = string.Empty;

	public string[] drugMsgs = new string[0];
	public int[] drugTimes = new int[0];

	void Awake()
	{
		Star_Present = transform.FindChild("star_present");
		vip_money = transform.FindChild("vip_money");
	}

	#region player values
	/// <summary>
	/// Fills the HUD from the main data: values, country and task marker. The tool bar follows the
	/// opened features when BuildingManager has built them. The player's own world boss, while it
	/// is up, stands in the town.
	/// </summary>
	public void SetMainData()
	{
		update_value();
		Set_newTask();
		if (_System.gamedate.isShowBoss())
			_System.scence.StartCoroutine(_System.scence.InitBoss());
	}

	/// <summary>
	/// Name, level, VIP, head, experience, country and money.
	/// </summary>
	public void update_value()
	{
		CMainData md = _System.gamedate.GetMainDate();
		transform.FindChild("head/name").GetComponent<UILabel>().text = md.userRoleName;
		transform.FindChild("head/level").GetComponent<UILabel>().text = "Lv" + md.level;
		transform.FindChild("head/vip").GetComponent<UILabel>().text = "VIP" + md.vipLevel;
		transform.FindChild("head/icon").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(md.avataId);
		transform.FindChild("head/exp/exp").GetComponent<UILabel>().text = md.curExperience + "/" + md.maxExperience;
		transform.FindChild("head/exp").GetComponent<UISlider>().sliderValue = md.maxExperience > 0 ? (float)md.curExperience / md.maxExperience : 0f;
		set_contry(md.contryId);
		update_money();
	}

	public void update_money()
	{
		CMainData md = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(transform.FindChild("money/assets").GetComponent<UILabel>(), md.assets);
		_System.gamedate.SetMoney(transform.FindChild("money/gold").GetComponent<UILabel>(), md.gold);
		_System.gamedate.SetMoney(transform.FindChild("money/reputation").GetComponent<UILabel>(), md.reputation);
		_System.gamedate.SetMoney(transform.FindChild("money/jianghun").GetComponent<UILabel>(), md.jianghun);
	}

	/// <summary>
	/// Country flag: 1 Shu, 2 Wei, 3 Wu; none before a country is chosen.
	/// </summary>
	public void set_contry(int _id)
	{
		UISprite flag = transform.FindChild("head/country").GetComponent<UISprite>();
		switch (_id)
		{
			case 1:
				flag.spriteName = "icon_country_su";
				break;
			case 2:
				flag.spriteName = "icon_country_wei";
				break;
			case 3:
				flag.spriteName = "icon_country_wu";
				break;
		}
		flag.enabled = _id >= 1 && _id <= 3;
	}
	#endregion

	#region tool bar and markers
	/// <summary>
	/// Shows the tool bar buttons of the opened features; the casino appears once the forced guide
	/// is over.
	/// </summary>
	public void SetShowMainUI()
	{
		for (int i = 0; i < toolKeys.Length; i++)
			transform.FindChild("tool/tool_h/" + toolButtons[i]).gameObject.SetActiveRecursively(strTool.Contains(toolKeys[i]));
		transform.FindChild("Gambling").gameObject.SetActiveRecursively(!StrongGuidanceManager.isStrongGuide);
	}

	/// <summary>
	/// The task button's marker shows while the player has new tasks.
	/// </summary>
	public void Set_newTask()
	{
		transform.FindChild("tool/tool_s/task/new").GetComponent<UISprite>().enabled = _System.gamedate.GetMainDate().userOwnTaskNum > 0;
	}

	/// <summary>
	/// Marks the "mail" or "friend" button as having something new.
	/// </summary>
	public void new_mes(string _name)
	{
		transform.FindChild("tool/tool_h/" + _name + "/new").GetComponent<UISprite>().enabled = true;
	}

	/// <summary>
	/// Shows or hides the one-key pick-up button of the lucky tree.
	/// </summary>
	public void set_onekey_get(bool _show)
	{
		UISystemManager.uiManager.set_enable(transform.FindChild("onekey_get"), _show, true);
	}

	/// <summary>
	/// Opens or closes the money explanation; the town takes no taps while it is open.
	/// </summary>
	public void Set_man_instruct(bool _show)
	{
		UISystemManager.uiManager.set_enable(transform.FindChild("main_instruct"), _show, true);
		UIManager.isClickScreen = !_show;
	}

	/// <summary>
	/// After a recharge the first-recharge offer is gone.
	/// </summary>
	public void Change_Pay()
	{
		firstpayed = false;
		transform.FindChild("firstpay").gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The forced guide is over and its caller has loaded the weak guide: the weak guide goes to the
	/// step the main data holds, as GameDate does when it loads one, the tool bar shows the opened
	/// features and the casino, and the lucky tree the town skipped during the forced guide is asked
	/// for (UIManager.NoviceProcessEnd).
	/// </summary>
	public void StartWeakGuide()
	{
		WeakGuide.Setsteps(_System.gamedate.GetMainDate().newbieGuideWeakStageId);
		SetShowMainUI();
		UISystemManager.uiManager.NoviceProcessEnd();
	}

	/// <summary>
	/// The new-activity hint's book has flown to the tool bar (WeakClick.Change, just before the
	/// hint closes): the activity book button shows.
	/// </summary>
	public void Show_NewActive()
	{
		transform.FindChild("tool/tool_s/freshman_book").gameObject.SetActiveRecursively(true);
	}
	#endregion

	#region events and offers
	/// <summary>
	/// Reads the main data reply's event flags: the event icons shown in activity_List
	/// ("activityIcons", icon ids), the first recharge, seven-day, rating and VIP treasure offers,
	/// the invite reward, the Facebook texts and the drug buffs. A key that is absent leaves its
	/// state as it was.
	/// </summary>
	public IEnumerator Set_Main_Activitys(ISFSObject _result)
	{
		if (_result.ContainsKey("activityIcons"))
		{
			int[] icons = _result.GetIntArray("activityIcons");
			Transform list = transform.FindChild("activity_List");
			int count = 0;
			for (int i = 0; i < list.childCount; i++)
			{
				Transform icon = list.GetChild(i);
				bool show = System.Array.IndexOf(icons, System.Convert.ToInt32(icon.name)) >= 0;
				icon.gameObject.SetActiveRecursively(show);
				if (show)
					count++;
			}
			activity_icon_cout = count;
		}
		if (_result.ContainsKey("isFirstRecharge"))
		{
			firstpayed = _result.GetBool("isFirstRecharge");
			transform.FindChild("firstpay").gameObject.SetActiveRecursively(firstpayed);
		}
		if (_result.ContainsKey("isShowSevenDay"))
			transform.FindChild("seven_present").gameObject.SetActiveRecursively(_result.GetBool("isShowSevenDay"));
		if (_result.ContainsKey("isShowAppraise"))
			Star_Present.gameObject.SetActiveRecursively(_result.GetBool("isShowAppraise"));
		if (_result.ContainsKey("isHaveVipLoginTreasure"))
			UISystemManager.uiManager.set_enable(vip_money, _result.GetBool("isHaveVipLoginTreasure"), true);
		// The VIP login treasure window opens by itself once a run, on the first offer.
		if (_result.ContainsKey("isHaveVipLoginTreasure") && _result.GetBool("isHaveVipLoginTreasure") && !VipLogin_UI.shown)
			UISystemManager.uiManager.GetLoadWondows("VipLogin_UI", 0, 0);
		if (_result.ContainsKey("isGetTodayAddFriendReward"))
			gettodyAddFriendReward = _result.GetBool("isGetTodayAddFriendReward");
		if (_result.ContainsKey("fbInviteFriendMessage"))
			fbInviteFriendMessage = _result.GetUtfString("fbInviteFriendMessage");
		if (_result.ContainsKey("fbFansLink"))
			fbFansLink = _result.GetUtfString("fbFansLink");
		if (_result.ContainsKey("fbOriginalLink"))
			fbOriginalLink = _result.GetUtfString("fbOriginalLink");
		if (_result.ContainsKey("drugBuffList"))
		{
			ISFSArray drugs = _result.GetSFSArray("drugBuffList");
			drugMsgs = new string[drugs.Count];
			drugTimes = new int[drugs.Count];
			for (int i = 0; i < drugs.Count; i++)
			{
				ISFSObject drug = drugs.GetSFSObject(i);
				drugMsgs[i] = drug.GetUtfString("msg");
				drugTimes[i] = drug.GetInt("time");
			}
			transform.FindChild("Drug").gameObject.SetActiveRecursively(drugs.Count > 0);
		}
		yield break;
	}
	#endregion
}
