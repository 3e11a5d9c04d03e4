/*
 * Drives the legion boss panel. Server replies arrive as ISFSObject and the Set… handlers copy
 * them into the ArmyBoss model. SetArmyBossUIInfo then redraws the labels, restarts the one-second
 * countdown coroutines and rebuilds the damage ranking. ClickEvent turns button names into
 * warnings, gold prompts or server requests, and the server's replies come back through the
 * handlers. The static flags MyArmyGroup.autoArmyboss and UIManager.legiondboss_lock are shared
 * with other classes and decide whether a manual challenge is allowed. SetgetLegionBossInfo must
 * run before the support handlers, because it is the only place that creates ArmyBoss.addittional.
 */
using UnityEngine;
using System.Collections;

public class ArmyBossInfo : MonoBehaviour {

	[SerializeField] private UILabel CoolTime;
	[SerializeField] private UILabel effectEx;
	[SerializeField] private UILabel experience;
	[SerializeField] private UILabel num;
	[SerializeField] private UILabel prestige;
	[SerializeField] private UILabel Countdown;
	[SerializeField] private UISprite expand;
	[SerializeField] private Transform DamgeRank;
	[SerializeField] private UIDragPanelContents Dragnum;
	[SerializeField] private UILabel damge;
	[SerializeField] private UILabel BossName;
	[SerializeField] private UILabel percentage;
	[SerializeField] private Transform CoolTimeIcon;
	[SerializeField] private UILabel auto;
	[SerializeField] private UILabel bossIntro;
	[SerializeField] private UISprite auto_atk;
	[SerializeField] private Transform autoboss;
	[SerializeField] private UISprite gou;
	private bool isUpdateTime = false;

	public int hh = 10;
	public CArmyBossInfo ArmyBoss = new CArmyBossInfo();

	/// <summary>
	/// Shows or hides the whole auto-boss subtree once on load, following the VIP flag in
	/// GameDate.vippower.
	/// </summary>
	void Awake(){

		if(GameDate.vippower.vip_boss){
			Set_autoboss(true);
		}else{
			Set_autoboss(false);
		}


	}

	private void Set_autoboss(bool type){
		autoboss.gameObject.SetActiveRecursively (type);
	}

	void StartTest()
	{
		ArmyBoss.baseHitPoint = 10000;

		ArmyBoss.hurtRankList = new HurtRank[hh]; 
		for (int i = 0; i < hh; i++) {
			ArmyBoss.hurtRankList[i] = new HurtRank();
			ArmyBoss.hurtRankList[i].damage = (100-i)*10;
			ArmyBoss.hurtRankList[i].rankId = i;
			ArmyBoss.hurtRankList[i].userRoleName = UnityEngine.Random.Range(0,100)+"sssss";
		}

		StartCoroutine (SetDamgeRank ());
	}
	
	void Update(){
		if(Input.GetKeyUp(KeyCode.A)){

		}
	}

	/// <summary>
	/// Sets the check mark and the static MyArmyGroup.autoArmyboss flag together; while that flag
	/// is true, the Battle button in ClickEvent refuses a manual challenge.
	/// </summary>
	public void Set_AtuoBoss(bool type){
		gou.enabled = type;
		MyArmyGroup.autoArmyboss = type;
	}

	/// <summary>
	/// Copies a full boss-info reply into ArmyBoss and redraws the panel; keys read with plain
	/// getters are expected in every reply, while autoChallenge, additional and hurtRankList are
	/// optional.
	/// </summary>
	public void SetgetLegionBossInfo(Sfs2X.Entities.Data.ISFSObject result)
	{
		ArmyBoss.bossId = result.GetInt ("bossId");
		ArmyBoss.bossName = result.GetUtfString ("bossName");
		ArmyBoss.state = result.GetInt ("state");
		ArmyBoss.hitPoint = result.GetLong ("hitPoint");
		ArmyBoss.bossLevel = result.GetInt ("bossLevel");
		ArmyBoss.baseHitPoint = result.GetLong ("baseHitPoint");
		ArmyBoss.bossIntro = result.GetUtfString ("bossIntro");

		if (result.ContainsKey ("autoChallenge")) {
			Set_AtuoBoss (result.GetBool ("autoChallenge"));
				}
		
		// The ranking array is replaced only when the reply carries one; otherwise the previous
		// list stays and is redrawn.
		Sfs2X.Entities.Data.ISFSArray hurtrankarray = result.GetSFSArray ("hurtRankList");
		if (hurtrankarray != null) {
			int hc = hurtrankarray.Count;
			ArmyBoss.hurtRankList = new HurtRank[hc];
			for (int i = 0; i < hc; i++) {
				ArmyBoss.hurtRankList[i] = new HurtRank();
				ArmyBoss.hurtRankList[i].damage = hurtrankarray.GetSFSObject(i).GetLong("damage");
				ArmyBoss.hurtRankList[i].rankId = hurtrankarray.GetSFSObject(i).GetInt("randId");
				ArmyBoss.hurtRankList[i].userRoleName = hurtrankarray.GetSFSObject(i).GetUtfString("userRoleName");
			}
		}
		
		Sfs2X.Entities.Data.ISFSObject additional = result.GetSFSObject ("additional");
		// A fresh Addittional is created on each reply, so fields absent from this reply fall back
		// to their defaults instead of keeping earlier values.
		ArmyBoss.addittional = new Addittional ();
		if (additional != null) {
			if(additional.ContainsKey("costGold")){
				ArmyBoss.addittional.costGold = additional.GetInt ("costGold");
			}
			ArmyBoss.addittional.maxUseCount = additional.GetInt ("maxUseCount");
			if(additional.ContainsKey("costJianghun")){
				ArmyBoss.addittional.costJianghun = additional.GetInt ("costJianghun");
			}
			ArmyBoss.addittional.useCount = additional.GetInt ("useCount");
			if(additional.ContainsKey("effectTips")){
				ArmyBoss.addittional.effectTips = additional.GetUtfString ("effectTips");
				}
		}
		ArmyBoss.myDamage = result.GetLong ("myDamage");
		ArmyBoss.challageCooldownLeaveTime = result.GetInt ("challageCooldownLeaveTime");
		ArmyBoss.battleTotalExperience = result.GetInt ("battleTotalExperience");
		ArmyBoss.activityLeaveTime = result.GetInt ("activityLeaveTime");
		ArmyBoss.battleTotalReputation = result.GetInt ("battleTotalReputation");
		ArmyBoss.challageCooldownCostGold = result.GetInt ("challageCooldownCostGold");
		ArmyBoss.autoChallageCostGold = result.GetInt ("autoChallageCostGold");
		auto.text = MutliLanguage.GetText ("legion_boss_label_auto_fight_when_called");
		// Shows the auto-attack indicator while the shared auto-attack lock is set.
		if (UIManager.legiondboss_lock) {
			auto_atk.enabled = true;
		}
		
		SetArmyBossUIInfo ();
	}

	/// <summary>
	/// Applies the reply to a support purchase onto the existing ArmyBoss.addittional, which
	/// SetgetLegionBossInfo must have created, and refreshes only the support text and cost; a
	/// failed reply changes nothing.
	/// </summary>
	public void SetuseMyLegionBossAdditional(Sfs2X.Entities.Data.ISFSObject result)
	{
		if (!result.GetBool ("isSuccess")) {
			return;
		}
			if(result.ContainsKey("costGold")){
				ArmyBoss.addittional.costGold = result.GetInt ("costGold");
			}
			ArmyBoss.addittional.maxUseCount = result.GetInt ("maxUseCount");
			if(result.ContainsKey("costJianghun")){
				ArmyBoss.addittional.costJianghun = result.GetInt ("costJianghun");
			}
			ArmyBoss.addittional.useCount = result.GetInt ("useCount");
			if(result.ContainsKey("effectTips")){
				ArmyBoss.addittional.effectTips = result.GetUtfString ("effectTips");
			}
		SetSupport ();
	}

	/// <summary>
	/// On success the cooldown becomes zero, and a running countdown chain then decrements it to -1
	/// on its next tick, clears the label and disables the icon within about a second; with
	/// auto-attack locked on, the next automatic challenge is requested at once.
	/// </summary>
	public void SetaccelerateLegionBossChallageCooldownTime(Sfs2X.Entities.Data.ISFSObject result)
	{
		if (!result.GetBool ("isSuccess")) {
			return;
		}
		ArmyBoss.challageCooldownLeaveTime = 0;
		if(UIManager.legiondboss_lock){
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss", false, true);
		}

	}

	/// <summary>
	/// Support is allowed while uses remain: 2 of 3 used returns true, 3 of 3 returns false.
	/// </summary>
	public bool isCanSupport()
	{
		if (ArmyBoss.addittional.useCount >= ArmyBoss.addittional.maxUseCount) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each call draws one tick, waits a second, decrements and starts a fresh copy of itself, so
	/// the countdown is a chain of coroutines that only StopAllCoroutines or reaching zero ends;
	/// minutes and seconds are not zero-padded, so 125 seconds shows as 2:5.
	/// </summary>
	IEnumerator SetchallageCooldownLeaveTime()
	{
		CoolTime.text = MutliLanguage.GetText("legion_boss_textip4") + "  " + (ArmyBoss.challageCooldownLeaveTime/60).ToString() + ":" + (ArmyBoss.challageCooldownLeaveTime%60).ToString();
		yield return new WaitForSeconds (1);
		ArmyBoss.challageCooldownLeaveTime--;
		// At zero the icon's collider and sprite are disabled so the CoolTime button stops
		// responding.
		if (ArmyBoss.challageCooldownLeaveTime <= 0) {
			CoolTime.text = string.Empty;
			CoolTimeIcon.GetComponent<BoxCollider>().enabled = false;
			CoolTimeIcon.GetChild(0).GetComponent<UISlicedSprite>().enabled = false;
			yield break;
		}
		StartCoroutine (SetchallageCooldownLeaveTime ());
	}

	/// <summary>
	/// Redraws every label from ArmyBoss; percentages divide by baseHitPoint as floats, so myDamage
	/// 2500 of 10000 shows "2500(25.00%)" and hitPoint 2500 shows "(25.00%)" as remaining health.
	/// </summary>
	private void SetArmyBossUIInfo()
	{
			SetSupport ();
			damge.text = ArmyBoss.myDamage.ToString()  + "(" + ((float)ArmyBoss.myDamage/ (float)ArmyBoss.baseHitPoint * 100).ToString("F2") + "%)";
			BossName.text = "Lv." + ArmyBoss.bossLevel.ToString() + " " +  ArmyBoss.bossName;
			experience.text = MutliLanguage.GetText("legion_boss_textip1") + ArmyBoss.battleTotalExperience.ToString();
			prestige.text = MutliLanguage.GetText("legion_boss_textip2") + ArmyBoss.battleTotalReputation.ToString();
			percentage.text = "(" + ((float)ArmyBoss.hitPoint / (float)ArmyBoss.baseHitPoint * 100).ToString("F2") + "%)";
			bossIntro.text = ArmyBoss.bossIntro;
		// Stops any countdown chain or ranking rebuild left from an earlier reply; without it two
		// chains would each decrement the same counter and the clock would run twice as fast.
		StopAllCoroutines ();
		// The label is cleared and the icon's collider and sprite re-enabled before the chain
		// starts, undoing what the chain does when it reaches zero.
		if (ArmyBoss.challageCooldownLeaveTime > 0) {
			CoolTime.text = string.Empty;
			CoolTimeIcon.GetComponent<BoxCollider>().enabled = true;
			CoolTimeIcon.GetChild(0).GetComponent<UISlicedSprite>().enabled = true;
			StartCoroutine ("SetchallageCooldownLeaveTime");
				}
			if (ArmyBoss.activityLeaveTime > 0) {
				StartCoroutine ("SetactivityLeaveTime");
			}
			if (ArmyBoss.hurtRankList != null) {
				StartCoroutine (SetDamgeRank ());
			}


		switch (ArmyBoss.state) {
		case 1:

			break;
		case 2: //活动完结

			break;
		case 3: //boss死亡

			// State 3 opens a single-button popup with the activityClose action; states 1 and 2
			// leave the panel as drawn.
			Transform ok_go = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
			PopUps ok_script = ok_go.GetComponent<PopUps>();
			ok_script.InitInfo(MutliLanguage.GetText("sure_tip"),"chance",MutliLanguage.GetText("legion_boss_textip9"),PopUps.EnType.singleType , PopUps.EnScence.Scenc,PopUps.ActionType.activityClose);


			break;
		}

	}

	/// <summary>
	/// A costJianghun of -1 marks a gold price, so the gold icon and costGold are shown; any other
	/// value shows the jianghun icon and that cost, under a header such as "(1/3):" with effectTips
	/// on the next line.
	/// </summary>
	void SetSupport()
	{
		effectEx.text = MutliLanguage.GetText("legion_boss_text_external_effect") + "(" + ArmyBoss.addittional.useCount.ToString() + "/" + ArmyBoss.addittional.maxUseCount.ToString() + "):\n"+ ArmyBoss.addittional.effectTips.ToString() ;
		if (ArmyBoss.addittional.costJianghun == -1) {
			expand.spriteName = "gold";
			num.text = ArmyBoss.addittional.costGold.ToString();
				}else{
			expand.spriteName = "jianghun";
			num.text = ArmyBoss.addittional.costJianghun.ToString();
				}
	}
	
	/// <summary>
	/// Same one-second chain as the cooldown countdown, here for the activity time; at zero the
	/// label is cleared and the chain ends.
	/// </summary>
	IEnumerator SetactivityLeaveTime()
	{
		Countdown.text = (ArmyBoss.activityLeaveTime / 60).ToString() + ":" + (ArmyBoss.activityLeaveTime % 60).ToString();
		yield return new WaitForSeconds (1);
		ArmyBoss.activityLeaveTime--;
		if (ArmyBoss.activityLeaveTime <= 0) {
			Countdown.text = string.Empty;
			yield break;
		}
		StartCoroutine (SetactivityLeaveTime ());
	}

	/// <summary>
	/// When the child count already matches the list length, the existing rows are relabelled in
	/// place; otherwise all rows are destroyed and rebuilt from the Dragnum template. Ranks 1 to 3
	/// each get their own NGUI color tag, and every later rank shares one.
	/// </summary>
	IEnumerator SetDamgeRank()
	{
		int count = DamgeRank.GetChildCount ();
		string _color = string.Empty;
		if (count == ArmyBoss.hurtRankList.Length) {
			for (int i = 0; i < count; i++) {
				Transform child = DamgeRank.GetChild(i);
							UILabel uName = child.transform.FindChild("name").GetComponent<UILabel>();
							UILabel uDamge = child.transform.FindChild("damge").GetComponent<UILabel>();
							switch (i) {
							case 0:
									_color = "[dd23ff]";
									break;
							case 1:
									_color = "[239fff]";
									break;
							case 2:
									_color = "[2eff42]";
									break;
							default:
									_color = "[c0c0c0]";
									break;
							}
							uName.text = _color + (i + 1) + "." + ArmyBoss.hurtRankList [i].userRoleName;
							uDamge.text = _color + ArmyBoss.hurtRankList [i].damage + "(" + (((float)ArmyBoss.hurtRankList [i].damage / (float)ArmyBoss.baseHitPoint) * 100).ToString("F2") + "%)";
					}
						yield break;
				}

		// Yielding the bool waits one frame, by which time Unity's deferred Destroy has removed
		// the old rows, so the new rows go into an empty parent.
		yield return isDeleteChild (count);

		// Each new row sits 30 units below the previous one, starting one step below the template:
		// a template at y 0 gives rows at -30, -60, -90.
		Vector3 pos = Dragnum.transform.localPosition;
		for (int i = 0; i < ArmyBoss.hurtRankList.Length; i++) {
				GameObject child = Instantiate(Dragnum.transform.gameObject) as GameObject;
				child.transform.parent = DamgeRank;
				child.transform.localScale = Vector3.one;
				pos.y += -30;
				child.transform.localPosition = pos;
				child.name = i.ToString();
				UILabel uName = child.transform.FindChild("name").GetComponent<UILabel>();
				UILabel uDamge = child.transform.FindChild("damge").GetComponent<UILabel>();
				switch (i) {
				case 0:
						_color = "[dd23ff]";
						break;
				case 1:
						_color = "[239fff]";
						break;
				case 2:
						_color = "[2eff42]";
						break;
				default:
						_color = "[c0c0c0]";
						break;
				}
				uName.text =_color + (i+1) + "." + ArmyBoss.hurtRankList[i].userRoleName;
				uDamge.text = _color +  ArmyBoss.hurtRankList[i].damage + "(" + (((float)ArmyBoss.hurtRankList[i].damage / (float)ArmyBoss.baseHitPoint) * 100).ToString("F2") + "%)";
				
		}

	}



	/// <summary>
	/// Destroy is deferred, so indexing children by i stays valid while the loop runs; the true
	/// result exists only so the call can be yielded.
	/// </summary>
	private bool isDeleteChild(int count)
	{
		for (int i = 0; i < count; i++) {
			Destroy(DamgeRank.GetChild(i).gameObject);
				}
		return true;
	}

	/// <summary>
	/// Named as a string in the CoolTime gold prompt and not called directly in this class; with
	/// under 50 gold it warns and sends nothing.
	/// </summary>
	void SendCoolTime(){
		if(_System.gamedate.GetMainDate().gold<50){
			UISystemManager.uiManager.Warm_Less_gold();
			return;
				}
		_System.netWorld.SendQuestionScenceInfo ("LegionBoss.accelerateLegionBossChallageCooldownTime", false, true);
	}
	
	/// <summary>
	/// Gold-paid path for support, named in the Support prompt; with less gold than costGold it
	/// shows a warning and sends nothing.
	/// </summary>
	void SendSupport(){
		if( _System.gamedate.GetMainDate().gold<ArmyBoss.addittional.costGold){
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText ("legion_boss_textip9"),1);
			return;
				}
		_System.netWorld.SendQuestionScenceInfo ("LegionBoss.useMyLegionBossAdditional", false, true);
	}

	void ClickEvent(string _name)
	{
		switch (_name) {
		case "Battle":
                // 玩家设置为自动战斗
				if(MyArmyGroup.autoArmyboss){
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText ("legion_boss_text_open_error_already_offline"), 2);
					break;
				}
                // 玩家开启自动攻击Boss
				if(UIManager.legiondboss_lock){
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText ("legion_boss_text_open_error_already_auto_fight"), 2);
				}else{
					// A manual challenge needs both flags off and no cooldown left;
					// isClickBossBattle is set just before the request.
					if (ArmyBoss.challageCooldownLeaveTime > 0) {
						UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_boss_textip5"), 2);
						return;
				}
				ScenceManager.isClickBossBattle = true;
				_System.netWorld.SendQuestionScenceInfo ("LegionBoss.challageLegionBoss", true, true);
				}
			break;
		case "Close":
			_System.netWorld.SendQuestionScenceInfo ("Legion.isInLegion", true, true);
			break;
		case "CoolTime":
			if (ArmyBoss.challageCooldownLeaveTime <= 0)
				return;
			// The prompt text shows seconds left times challageCooldownCostGold, so 90 seconds at
			// 2 reads 180.
			UISystemManager.uiManager.GoldUseMessageBox (this.transform, "ArmyBossCollTime", 50, "SendCoolTime", MutliLanguage.GetText ("legion_boss_textip6", (ArmyBoss.challageCooldownLeaveTime * ArmyBoss.challageCooldownCostGold).ToString ()), false);
			break;
		case "Support":
			if(!isCanSupport()){
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText ("legion_boss_textip7"), 2);
				return;
					}
			// When the support is priced in gold (costJianghun -1) or jianghun is short, a gold
			// prompt is shown and SendSupport pays with gold instead.
			if(ArmyBoss.addittional.costJianghun == -1 || _System.gamedate.GetMainDate().jianghun < ArmyBoss.addittional.costJianghun){
				UISystemManager.uiManager.GoldUseMessageBox (this.transform, "ArmyBossSupport", 50, "SendSupport", MutliLanguage.GetText ("legion_boss_textip8"), false);
				return;
			}
			_System.netWorld.SendQuestionScenceInfo ("LegionBoss.useMyLegionBossAdditional", false, true);
			break;
		}
	}


}

/// <summary>
/// Plain data holder for one boss-info reply; SetgetLegionBossInfo fills it and the countdown
/// coroutines decrement challageCooldownLeaveTime and activityLeaveTime in place.
/// </summary>
public class CArmyBossInfo{
	public int bossId; // Boss ID
	public string bossName; //Boss名称
	public int state;// 状态：1开始 2结束 3死亡
	public long hitPoint; //Boss剩余血量
	public long baseHitPoint;// Boss最大血量
	public int bossLevel; //Boss等级
	public string bossIntro; //Boss简介
	public HurtRank[] hurtRankList; // 伤害排行榜
	public Addittional addittional; // 额外
	public long myDamage; //我对Boss造成的伤害
	public int challageCooldownLeaveTime; // 挑战boss的冷却剩余时间
	public int activityLeaveTime; // 活动剩余时间
	public int battleTotalExperience; // 本次活动可以获得的总经验
	public int battleTotalReputation; //本次活动可以获得的总声望
	public int challageCooldownCostGold;	//清零冷却的花费
	public int autoChallageCostGold;	//自动挑战的花费
}
