/*
 * Runs a hero recruiting screen. Start asks the server for recruit info, and SetUI turns a reply
 * into cost icons, progress bars and the recommended hero ids. A click sets findtype through
 * SetFindType and then calls FindMod, which either shows a gold confirmation box that calls
 * SendFind back by name, or calls SendFind directly. Findmoth stores the recruit reply and replays
 * two tweens. SetFindHeroResult later reads that stored reply to refresh the UI and show new
 * heroes or soul items, so Findmoth must run first. DestroyList clears the item row.
 */
using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Entities.Data;

public class FindHeroManager : MonoBehaviour {


	[SerializeField]
	Transform commonfind;
	[SerializeField]
	UISlider commonbar;
	[SerializeField]
	Transform superfind;
	[SerializeField]
	UISlider sperbar;
	[SerializeField]
	UISprite find10;
	[SerializeField]
	UISprite find20;
	[SerializeField]
	Transform getp;
	[SerializeField]
	Transform copy;
	/// <summary>
	/// Set only by SetFindType, as 0, 1 or 2. It is sent as advanceType and scales the gold prompt
	/// in FindMod.
	/// </summary>
	int findtype = 0;
	/// <summary>
	/// Server usedType for the common find. A value of 1 shows the item cost, and any other value
	/// shows the jianghun cost.
	/// </summary>
	int commoncost=1;
	/// <summary>
	/// Server usedType for the super find. SetUI shows reputation for 1 and gold otherwise, but
	/// FindMod prompts for gold only when this is exactly 2.
	/// </summary>
	int supercost=1;
	/// <summary>
	/// Base gold per find. The prompt shows 15, or 75 with findtype 1, or 150 with findtype 2.
	/// </summary>
	int gold_cost=15;
	/// <summary>
	/// SendFind sends recruitType 2 only when this equals "SuperFind", and 1 for any other value.
	/// </summary>
	string findname="CommonFind";
	[SerializeField]
	Transform longtou;
	/// <summary>
	/// Base scale of the soulbg backdrop. SetSoulList adds extra width per column and extra height
	/// per row.
	/// </summary>
	Vector3 zhoupos=new Vector3(215,139,1);
	/// <summary>
	/// When set, a common find sends advanceType 1 whatever findtype holds.
	/// </summary>
	public bool commonBath = false; // 是否是批量招将（v1.4）
	public static bool newhero=false;//检查是否获得新英雄

	// Use this for initialization
	void Start ()
	{
		// The fire effect starts hidden and its sprite enabled, so SetUI only needs to toggle the
		// GameObject.
		superfind.FindChild ("fire").gameObject.SetActiveRecursively (false);
		superfind.FindChild ("fire").GetComponent<UISprite> ().enabled = true;
		if(GameDate.isNewPlay){
			// 新手引导关卡，无批量招将按钮
			superfind.FindChild ("BatchFind").gameObject.SetActiveRecursively (false);
			commonfind.FindChild ("BatchFind").gameObject.SetActiveRecursively (false);
		}

		_System.netWorld.SendQuestionScenceInfo ("HeroSoul.getHeroSoulRecruitInfo",false,true);

	}

	public void SetUI(ISFSObject result)
	{
		
		ISFSObject recansforhero=result.GetSFSObject("recommandHeros");
		
		// Stored in the order rec_1, rec_2, rec_3 as a static array shared with HotestHeroManager.
		int[] re={recansforhero.GetInt("rec_1"),recansforhero.GetInt("rec_2"),recansforhero.GetInt("rec_3")};
		HotestHeroManager.hotestheros=re;

		ISFSObject common=result.GetSFSObject("common");
		commoncost = common.GetInt ("usedType");
		ISFSObject advance=result.GetSFSObject("advance");
		int commontime=common.GetInt("usedCount");
		int commonmaxtime = common.GetInt ("maxUsedCount");
		Transform cost=commonfind.FindChild ("cost");
		UISprite jianghun=cost.FindChild ("jianghun").GetComponent<UISprite>();
		UILabel jianghuncost=cost.FindChild ("assetscost").GetComponent<UILabel>();
		UISprite zhaoxianling=cost.FindChild ("zhaoxianling").GetComponent<UISprite>();
		UILabel zhaoxiancost=cost.FindChild ("itemcost").GetComponent<UILabel>();
		if (commoncost == 1)
		{
			int zhaoxiancoust=common.GetInt("costZhaoxianling");
			zhaoxiancost.text = "x"+ zhaoxiancoust;
			jianghun.enabled=false;
			jianghuncost.enabled=false;
			zhaoxianling.enabled=true;
			zhaoxiancost.enabled=true;
		}
		else
		{
			int jianghuncoust=common.GetInt("costJianghun");
			jianghuncost.text="x"+jianghuncoust;
			jianghun.enabled=true;
			jianghuncost.enabled=true;
			zhaoxianling.enabled=false;
			zhaoxiancost.enabled=false;
		}
		// A float cast keeps the fraction, so 3 of 10 gives a slider value of 0.3 and the label
		// "3/10".
		commonbar.sliderValue=(float)commontime/commonmaxtime;
		commonbar.transform.FindChild ("times").GetComponent<UILabel> ().text = commontime + "/" + (commonmaxtime);

		int currenttime=advance.GetInt("buffCount");
		int neadtime=advance.GetInt("buffNeedCount");
		supercost=advance.GetInt("usedType");
		cost=superfind.FindChild ("cost");
		UISprite gold=cost.FindChild ("gold").GetComponent<UISprite>();
		UILabel goldcost=cost.FindChild ("goldcost").GetComponent<UILabel>();
		UISprite grog=cost.FindChild ("reputation").GetComponent<UISprite>();
		UILabel grogcost=cost.FindChild ("reputationcost").GetComponent<UILabel>();
		if (supercost == 1)
		{
			int grognum=advance.GetInt("costReputation");
			grogcost.text="x"+grognum;
			grog.enabled=true;
			grogcost.enabled=true;
			gold.enabled=false;
			goldcost.enabled=false;
		}
		else
		{
			int goldnum=advance.GetInt("costGold");
			goldcost.text="x"+goldnum;
			grog.enabled=false;
			grogcost.enabled=false;
			gold.enabled=true;
			goldcost.enabled=true;
		}
		sperbar.sliderValue=(float)currenttime/neadtime;
		sperbar.transform.FindChild ("times").GetComponent<UILabel> ().text = currenttime + "/" + neadtime;

		// The fire shows only when the count exactly equals the need, so a count above the need
		// also hides it.
		if (currenttime != neadtime){
			superfind.FindChild ("fire").gameObject.SetActiveRecursively (false);
		}else{
			superfind.FindChild ("fire").gameObject.SetActiveRecursively (true);
		}
	}

	public void SetFindType(int type)
	{
		switch (type) {
		case 1:
			find10.enabled=true;
			find20.enabled=false;
			findtype=1;
			break;
		case 2:
			find10.enabled=false;
			find20.enabled=true;
			findtype=2;
			break;
		default:
			find10.enabled=false;
			find20.enabled=false;
			findtype=0;
			break;
		}
	}

	public void FindMod(string _findname)
	{
		findname = _findname;
		// The confirmation box gets this transform and the method name "SendFind" so it can call
		// SendFind after the player accepts.
		if (supercost == 2 && _findname == "SuperFind"){
			if (findtype == 1) {
				UISystemManager.uiManager.GoldUseMessageBox (transform, "findhero", gold_cost * 5, "SendFind", MutliLanguage.GetText ("search_hero_use_gold_hint"), 32);
			} else if (findtype == 2) {
				UISystemManager.uiManager.GoldUseMessageBox (transform, "findhero", gold_cost * 10, "SendFind", MutliLanguage.GetText ("search_hero_use_gold_hint"), 32);
			} else {
				UISystemManager.uiManager.GoldUseMessageBox (transform, "findhero", gold_cost , "SendFind", MutliLanguage.GetText ("search_hero_use_gold_hint"), 32);
			}
		} else {
			SendFind ();
		}
	}

	void SendFind ()
	{
		// Enables the "null" child of longtou before the request. ErrorMsg and SetFindHeroResult
		// disable it again.
		UISystemManager.uiManager.set_enable (longtou.FindChild ("null"), true, true);
		
		int recruitType = 1;
		
		if (findname == "SuperFind")
		{
			recruitType = 2;
		}
		
		ISFSObject sfo = new SFSObject ();
		sfo.PutInt ("recruitType", recruitType);
		// A batch common find always sends advanceType 1, overriding findtype.
		if (findname == "CommonFind" && commonBath)	// v1.4 招将可用1次改10次
		{
			sfo.PutInt ("advanceType", 1);
		}
		else
		{
			sfo.PutInt ("advanceType", findtype);
		}
		
		_System.netWorld.Sendqestion ("HeroSoul.recruitHeroSoul", sfo, false);

	}
	ISFSObject result;
	public void Findmoth(ISFSObject _result)
	{
		// Kept for SetFindHeroResult, which reads it after the animation.
		result = _result;
		newhero = false;

		TweenPosition kou = longtou.FindChild ("kou").GetComponent<TweenPosition> ();
		TweenPosition ball = longtou.FindChild ("ball").GetComponent<TweenPosition> ();
		// Snaps the ball to its start position, then toggles both tweens off, resets them and
		// turns them on again, so they play from the beginning.
		ball.transform.localPosition = ball.from;
		kou.enabled = false;
		ball.enabled = false;
		kou.Reset ();
		ball.Reset ();
		kou.enabled = true;
		ball.enabled = true;
	}

	public void ErrorMsg(string tx)
	{
		Debug.Log ("in");
		UISystemManager.uiManager.Load_Tx_Warming (tx, 2);
		UISystemManager.uiManager.set_enable (longtou.FindChild ("null"), false, true);
	}

	void Find()
	{
		TweenPosition kou = longtou.FindChild ("kou").GetComponent<TweenPosition> ();
		TweenPosition ball = longtou.FindChild ("ball").GetComponent<TweenPosition> ();
		ball.transform.localPosition = ball.from;
		kou.transform.localPosition = kou.from;
		// Moves both tweens to their start positions without replaying them, then loads the effect
		// window.
		UISystemManager.uiManager.GetLoadWondows ("Effect_UI/Effect_xj",0,0);
	}


	public void SetFindHeroResult()
	{
		UISystemManager.uiManager.set_enable (longtou.FindChild ("null"), false, true);
		UISystemManager.uiManager.searchheroUI.resetmoney ();
		// The recruit reply is fed back through SetUI, so it must carry the recommandHeros, common
		// and advance objects as well as resultMsg.
		SetUI (result);//处理最新协议
		ISFSObject resultmsg = result.GetSFSObject ("resultMsg");

		//没抽到将，全部转换成魂魄；或者是获得重复将领
		ISFSArray herolist = resultmsg.GetSFSArray ("hero");
		Debug.Log (herolist.Count);
		if (herolist.Count > 0) 
		{
			// The whole hero array goes to New_Hero as a static list, and ShowNextHero steps
			// through it.
			New_Hero.sfsList = herolist;
			
			New_Hero.ShowNextHero();
		}
		else
		{
			// 抽到没获得新将，播放莞尔一笑声音
			_System.music_manager.Play_effect(music_name.littlegood, 1f, music_name.none);
		}

		ISFSArray soullist = resultmsg.GetSFSArray ("soul");
		Debug.Log (soullist.Count);
		if (soullist.Count > 0) {
			SetSoulList (soullist);
		} 
	}

	public void SetSoulList(ISFSArray soullist)
	{
		int num = soullist.Count;
		// Resets x to 0 before the grid is filled, and recenters it after the loop.
		getp.localPosition = new Vector3 (0,getp.localPosition.y, 0);
		for (int i = 0; i < num; i++) {
			// Each soul entry clones the copy template under getp, with unit scale, and fills in
			// its head sprite, quality frame and count.
			GameObject copying=Instantiate(copy.gameObject)as GameObject;
			Transform getminicute=copying.transform;
			getminicute.parent = getp;
			getminicute.localScale = Vector3.one;
			ISFSObject soul = soullist.GetSFSObject (i);
			string id = soul.GetUtfString ("toolIndexName");
			int count = soul.GetInt ("toolCount");
			Tools tool = _System.dateBase.toolinfo[id];
			UISprite head=(getminicute.FindChild("head")).GetComponent<UISprite>();
			UILabel num1=(getminicute.FindChild ("num")).GetComponent<UILabel>();
			UISprite pinzi=(getminicute.FindChild ("soul")).GetComponent<UISprite>();
			head.spriteName = tool.tu_name;
			pinzi.spriteName = "soul" + tool.quality;
			num1.text=count.ToString();
		}
		// Caps the row at 6 columns. With 8 souls, width is 6, x becomes -250, and soulbg scales
		// to (715, 229, 2), because (8-1)/6 is 1 in integer division and adds one 90-unit row.
		int width = num;
		if (width > 6) {
			width = 6;
		}
		getp.localPosition = new Vector3 (-50*(width-1),getp.localPosition.y, 0);
		getp.parent.FindChild ("soulbg").localScale = zhoupos + new Vector3 ((width - 1) * 100, (num - 1) / 6 * 90, 1);
		getp.GetComponent<UIGrid> ().Reposition ();
		UISystemManager.uiManager.set_enable (getp.parent, true, true);
	}

	public void DestroyList()
	{
		int count = getp.childCount;
		// Counts down from childCount to 1, so each current child of getp is destroyed before the
		// panel is hidden.
		for (int i = count; i > 0; i--) {
			Destroy(getp.GetChild(i-1).gameObject);
		}
		UISystemManager.uiManager.set_enable (getp.parent, false, true);
	}
}
