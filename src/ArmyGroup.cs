/// <summary>
/// Turns legion (army group) server replies, given as SmartFox ISFSObject data, into plain data
/// objects and forwards them to one of two child panels. The NoArmyGroup panel lists legions to
/// join and the player's pending applications; the MyArmyGroup panel shows the joined legion, its
/// members, log, audits, offerings and money tree. Both panels are found by name under the
/// transform cached in Start, so Start must run before any handler that reaches a panel. The
/// private SetArmyGroup(bool) swaps which panel is loaded and asks the server for that panel's
/// data. Parsed results are also kept in public fields such as ApplyLegionId, cg, all_cg, list,
/// myLegionInfo and Tips.
/// </summary>
public class ArmyGroup : UnityEngine.MonoBehaviour {
	
	//data
	public System.Collections.Generic.List<int> ApplyLegionId;
	/// <summary>
	/// Set by SetMyArmyGroupInfo from the reply's legionExitCooldownHour value.
	/// </summary>
	public int cooldown_time; //冷却时间
	/// <summary>
	/// Set by SetgetLegionInfoList from the reply's createRequireAssets value.
	/// </summary>
	public long out_assets; // 离开军团消耗财富
	/// <summary>
	/// Set by SetgetLegionInfoList from legionExitCooldownLeaveTime.
	/// </summary>
	public int my_cooldown_time;  // 剩余冷却
	/// <summary>
	/// Rebuilt on each SetMyArmyGroupInfo call, with one entry per element of upgradeTips.
	/// </summary>
	public System.Collections.Generic.List< string > Tips; //升级提示
	/// <summary>
	/// Replaced by a new object on each SetMyArmyGroupInfo call, never updated field by field.
	/// </summary>
	public CgetMyLegionInfo myLegionInfo;
	
	/// <summary>
	/// Cached in Start. GetChild dereferences it, so a handler that reaches a panel before Start
	/// has run throws a NullReferenceException.
	/// </summary>
	private UnityEngine.Transform onself;
	/// <summary>
	/// Child object name, used both to find the panel (GetChild) and as the name given to GetLoadUI
	/// when the panel is loaded.
	/// </summary>
	public string noArmyGroup; //没加入军团UI名
	/// <summary>
	/// Child object name for the joined-legion panel, used the same way as noArmyGroup.
	/// </summary>
	public string myArmyGroup; //我的军团名
	/// <summary>
	/// Texts are resolved once, when the component is constructed. Index 0 is used by
	/// SetofferingGod, 1 by SetcallWarlord, 2 by SetModifyLegionNotice and 3 by
	/// SetTransferLegionLeader.
	/// </summary>
	private string[] FloatingWord = new string[4]{MutliLanguage.GetText("legion_offergod_text_shangxiang_success"),
												  MutliLanguage.GetText("legion_offergod_text_call_god_success"),
		                                          MutliLanguage.GetText("legion_offergod_text_merge_notice_success"),
												  MutliLanguage.GetText("legion_offergod_text_zhuanrang_success")};

	/// <summary>
	/// Subset of all_cg whose country name matches the player's country (see can_in_army); only
	/// this list reaches the join panel.
	/// </summary>
	public System.Collections.Generic.List<CgetLegionInfoList> cg = new System.Collections.Generic.List<CgetLegionInfoList>();
	/// <summary>
	/// Every legion from the last list reply, unfiltered.
	/// </summary>
	public System.Collections.Generic.List<CgetLegionInfoList> all_cg = new System.Collections.Generic.List<CgetLegionInfoList>();

	/// <summary>
	/// The player's own pending applications, refilled by SetMyLegionApplyList.
	/// </summary>
	public System.Collections.Generic.List<CgetMyLegionApplyList> list = new System.Collections.Generic.List<CgetMyLegionApplyList>();
	
	/// <summary>
	/// Reads isInLegion and passes it to the private overload, which loads the matching panel and
	/// requests its data.
	/// </summary>
	public void SetArmyGroup(Sfs2X.Entities.Data.ISFSObject _result)
	{
		SetArmyGroup(_result.GetBool("isInLegion"));
	}
	/// <summary>
	/// Rebuilds the joinable-legion lists from scratch. Earlier results are cleared even if this
	/// reply turns out to be incomplete.
	/// </summary>
	public void SetgetLegionInfoList(Sfs2X.Entities.Data.ISFSObject _result)
	{
		cg.Clear ();
		all_cg.Clear ();
		// A new list replaces any ids SetsendLegionApply added, so the server's userApplyLegionId
		// becomes the only source.
		ApplyLegionId = new System.Collections.Generic.List< int >();
		
		out_assets = _result.GetLong ("createRequireAssets");
		my_cooldown_time = _result.GetInt ("legionExitCooldownLeaveTime");
		Sfs2X.Entities.Data.ISFSArray array_ = _result.GetSFSArray ("userApplyLegionId");
		
		// Without userApplyLegionId the method stops here, leaving cg and all_cg empty and the
		// join panel unrefreshed.
		if(array_==null)
			return;
		for(int k = 0;k<array_.Count;k++)
		{
			ApplyLegionId.Add(array_.GetInt (k));
		}

		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("list");
		int a = 1;
		// Each element is cast to SFSObject, the concrete type, rather than to the ISFSObject
		// interface used elsewhere.
		foreach (Sfs2X.Entities.Data.SFSObject o in array) 
		{
			CgetLegionInfoList single = new CgetLegionInfoList();
			single.rankId = o.GetInt ("rankId");
			single.legionId=o.GetInt ("legionId");
			single.legionName =o.GetUtfString ("legionName");
			single.legionLevel=o.GetInt ("legionLevel");
			single.ownMemberCount=o.GetInt ("ownMemberCount");
			single.maxMemberCount=o.GetInt ("maxMemberCount");
			single.contryName=o.GetUtfString("contryName");
			single.leaderUserRoleName = o.GetUtfString("leaderUserRoleName");
			// Every entry is kept in all_cg, whatever its country.
			all_cg.Add(single);
			// Example: with contryId 2 the player's country text is comm_country_wei, so only
			// entries whose contryName equals that localized text are added to cg.
			if(can_in_army(single.contryName))
			{
				cg.Add(single);
			}
		}
		
		// Calls the CgetLegionInfoList overload, so the panel shows only the filtered list.
		SetArmyGroupList(cg);
	}
	
	public void SetSearchList(Sfs2X.Entities.Data.ISFSObject result)
	{
		SetSearchArmyList(result);
	}
	
	/// <summary>
	/// On success, records the legion id locally and marks that row as applied. A failed reply does
	/// nothing and shows no message.
	/// </summary>
	public void SetsendLegionApply(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(_result.GetBool ("isSuccess"))
		{
			ApplyLegionId.Add(_result.GetInt("paramLegionId"));
			SetApplyJoinType(_result.GetInt("paramLegionId"));
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_text_apply_success"),1);
		}
	}
	
	/// <summary>
	/// Refills the player's pending applications. If the list key is missing, list stays cleared
	/// and the panel keeps its old rows.
	/// </summary>
	public void SetMyLegionApplyList(Sfs2X.Entities.Data.ISFSObject _result)
	{
		list.Clear();
		
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("list");
		
		if(array==null)
			return;
		
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) 
		{
			CgetMyLegionApplyList single = new CgetMyLegionApplyList();
			single.numId = o.GetInt ("numId");
			single.legionApplyId = o.GetInt("legionApplyId");
			single.legionLevel = o.GetInt ("legionLevel");
			single.leaveTime = o.GetInt ("leaveTime");
			single.legionName = o.GetUtfString ("legionName");
			single.leaderUserRoleName = o.GetUtfString("leaderUserRoleName");
			list.Add(single);
		}
		// Overload resolution picks the CgetMyLegionApplyList version by argument type.
		SetArmyGroupList(list);
	}
	
	/// <summary>
	/// On success, removes the cancelled application, keyed by paramLegionApplyId, from the join
	/// panel.
	/// </summary>
	public void SetcancelLegionApply(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(_result.GetBool ("isSuccess"))
			DeleteArmy(_result.GetInt ("paramLegionApplyId"));
	}
	
	/// <summary>
	/// Parses the joined-legion summary, stores it, pushes it to the panel, then applies the
	/// player's member level as permissions.
	/// </summary>
	public void SetMyArmyGroupInfo(Sfs2X.Entities.Data.ISFSObject _result)
	{
		CgetMyLegionInfo single = new CgetMyLegionInfo ();
		single.legionId = _result.GetInt("legionId");
		single.legionName = _result.GetUtfString("legionName");
		single.legionLevel = _result.GetInt("legionLevel");
		single.rankId = _result.GetInt("rankId");
		single.legionNotice = _result.GetUtfString("legionNotice");
		
		single.ownMemberCount = _result.GetInt("ownMemberCount");
		single.maxMemberCount = _result.GetInt("maxMemberCount");
		
		single.experience = _result.GetInt("experience");
		single.maxExperience = _result.GetInt("maxExperience");
		
		single.memberLevel = _result.GetInt("memberLevel");
		// Read now but stored into cooldown_time only after parsing finishes.
		int time = _result.GetInt("legionExitCooldownHour");
		
		single.canOffer = _result.GetBool ("canOffer");
		single.canJoinMoney = _result.GetBool("canJoinMoney");
		single.canSignWar = _result.GetBool("canSignWar");
		single.hadApply = _result.GetBool("hadApply");
		single.hadtree = _result.GetBool("hadTree");
		single.canJoinResourceWar=_result.GetBool("canApplyResourceWar");
		single.ResourceWarOpen=_result.GetBool("isOpenResourceWar");
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("upgradeTips");
		int count = array.Count;
		string tip = string.Empty;
		// Joins the tips with a newline between entries and none at the end. For example, [A, B,
		// C] gives "A\nB\nC", and an empty array gives an empty string.
		for(int i = 0;i<count;i++)
		{
			if (i > 0) 
			{
				tip += "\n";
			}			
			tip += array.GetUtfString( i );
		}
		single.levelupTip = tip;
		
		// legionTreeCloseDesc is optional; without it the tip is an empty string, never null.
		if(_result.ContainsKey("legionTreeCloseDesc"))
		{
			single.closegodtreeTip = _result.GetUtfString("legionTreeCloseDesc");
		}
		else
		{
			single.closegodtreeTip = string.Empty;
		}
		
		// legionFarmCloseDesc follows the same optional-key rule.
		if(_result.ContainsKey("legionFarmCloseDesc"))
		{
			single.closefarmTip = _result.GetUtfString("legionFarmCloseDesc");
		}
		else
		{
			single.closefarmTip = string.Empty;
		}
		
		myLegionInfo = single;
		cooldown_time = time;

		// Reads the same upgradeTips array again so Tips holds each tip as its own item, alongside
		// the joined levelupTip.
		Sfs2X.Entities.Data.ISFSArray array1 = _result.GetSFSArray ("upgradeTips");
		Tips = new System.Collections.Generic.List< string >();
		foreach(string tt in array1)
		{
			Tips.Add(tt);
		}
		
		// The parsed info is sent first and the member level second, each through its own panel
		// lookup.
		SetMyArmyGroupInfo(single);
		SetMemberAuthority(single.memberLevel);//设置军团成员权限
	}
	
	/// <summary>
	/// Parses the member roster. The caller's own member level is passed along with it.
	/// </summary>
	public void SetLegionMemberList(Sfs2X.Entities.Data.ISFSObject _result)
	{
		//只需要list、curUserRoleLegionMemberLevel
		System.Collections.Generic.List< CgetLegionMemberList > list = new System.Collections.Generic.List< CgetLegionMemberList >();
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("list");
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) {		
			CgetLegionMemberList single = new CgetLegionMemberList ();
			single.legionMemberId = o.GetInt ("legionMemberId");
			single.legionId = o.GetInt ("legionId");
			single.userRoleLevel = o.GetInt ("userRoleLevel");
			single.rankId = o.GetInt ("rankId");
			single.contribution = o.GetInt ("contribution");
			single.legionMemberLevel = o.GetInt ("legionMemberLevel");
			single.userRoleName = o.GetUtfString ("userRoleName");
			single.jobName = o.GetUtfString ("jobName");
			single.lastLoginTime = o.GetUtfString ("lastLoginTime");
			single.isOnline = o.GetBool ("isOnline");
			list.Add (single);
		}
		// SetMemberList ignores an empty roster, so an empty reply leaves the previous rows on
		// screen.
		SetMemberList(list, _result.GetInt("curUserRoleLegionMemberLevel"));
	}
	
	/// <summary>
	/// Builds the legion log. Inserting at index 0 reverses the server order: [L1, L2, L3] becomes
	/// [L3, L2, L1].
	/// </summary>
	public void SetLegionLogList(Sfs2X.Entities.Data.ISFSObject _result)
	{
		System.Collections.Generic.List< CgetLegionLogList > list = new System.Collections.Generic.List< CgetLegionLogList >();
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("list");
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) 
		{
			CgetLegionLogList single;
			single = new CgetLegionLogList ();
			single.content = o.GetUtfString ("content");
			single.showTime = o.GetUtfString ("showTime");
			list.Insert(0,single);	// 倒序
		}
		
		SetLogList(list);
	}
	
	/// <summary>
	/// Parses applications to the player's legion together with the auto-approve switch state.
	/// </summary>
	public void SetgetLegionApplyList(Sfs2X.Entities.Data.ISFSObject _result)
	{
		System.Collections.Generic.List< CgetLegionApplyList > list = new System.Collections.Generic.List< CgetLegionApplyList >();
		
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray ("list");
		int id = _result.GetInt("curUserRoleLegionMemberLevel");
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) 
		{
			CgetLegionApplyList single;
			single = new CgetLegionApplyList ();
			single.leaveTime = o.GetInt ("leaveTime");
			single.legionApplyId = o.GetInt ("legionApplyId");
			single.rankId = o.GetInt ("rankId");
			single.userRoleLevel = o.GetInt ("userRoleLevel");
			single.userRoleName = o.GetUtfString ("userRoleName");
			list.Add (single);
		}
		
		bool auto_show=_result.GetBool("autoApproveApplyIsShow");
		bool auto_s=_result.GetBool("autoApproveApplyIsSelected");
		// SetAuditList returns early for an empty list, but the auto-approve state below is still
		// applied.
		SetAuditList(list, id,auto_show,auto_s);
		
		// The path is the fixed child name MyArmyGroup and then AuditUI; only the AuditUI result
		// is checked for null.
		UnityEngine.Transform audit_trans=base.transform.FindChild("MyArmyGroup").FindChild("AuditUI");
		if(audit_trans!=null)
		{
			AuditUI au=audit_trans.GetComponent<AuditUI>();
			au.Set_auto(auto_show,auto_s);
		}

	}
	
	/// <summary>
	/// On success, closing is done by invoking the Panel/Close button's UIClick handler, so the
	/// normal close path runs. Failure is only logged.
	/// </summary>
	public void SetDismissLegion(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if (_result.GetBool ("isSuccess")) 
		{	
			UnityEngine.Transform trans = base.transform.FindChild("Panel").FindChild("Close");
			trans.GetComponent<UIClick>().OnClick();
		}
		else
		{
			UnityEngine.Debug.Log("isSuccess=false");
		}
	}
	
	/// <summary>
	/// On success, shows floating text 2 and writes the echoed paramNotice into the panel's
	/// announcement.
	/// </summary>
	public void SetModifyLegionNotice(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetFloatingWord(FloatingWord[2]);
		SetAnnouncement(_result.GetUtfString("paramNotice"));
	}
	
	/// <summary>
	/// On success, destroys the no-legion panel and switches to the joined-legion panel, which also
	/// requests getMyLegionInfo. If that panel is not found, nothing changes.
	/// </summary>
	public void SetCreateLegion(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if (_result.GetBool ("isSuccess")) 
		{
			UnityEngine.Transform tr = GetChild (noArmyGroup);
			
			if (tr != null) 
			{
				UISystemManager.uiManager.DestroyResources(tr.gameObject);
				SetArmyGroup (true);
			}
		}
	}
	
	/// <summary>
	/// Approve and refuse lead to the same UI step: the application row with paramLegionApplyId is
	/// resolved.
	/// </summary>
	public void SetApproveLegionMemberApply(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetAuditResult(_result.GetInt("paramLegionApplyId"));
	}
	
	/// <summary>
	/// Same handling as approval; only the server action differs.
	/// </summary>
	public void SetRefuseLegionMemberApply(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetAuditResult(_result.GetInt("paramLegionApplyId"));
	}
	
	/// <summary>
	/// Each member-change reply maps to one MembersType value (Ascension, delete, down) applied to
	/// paramLegionMemberId.
	/// </summary>
	public void SetRiseMemberToDeputy(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetMemberType(MembersUI.MembersType.Ascension, _result.GetInt("paramLegionMemberId"));
	}
	
	public void SetKickoutLegionMember(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetMemberType(MembersUI.MembersType.delete, _result.GetInt("paramLegionMemberId"));
	}
	
	public void SetDemotionDeputyToMember(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetMemberType(MembersUI.MembersType.down, _result.GetInt("paramLegionMemberId"));
	}
	
	/// <summary>
	/// On success, only the floating text is shown; no roster or info refresh is requested here.
	/// </summary>
	public void SetTransferLegionLeader(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetFloatingWord(FloatingWord[3]);
	}
	
	/// <summary>
	/// On success, removes the joined-legion panel, then loads the no-legion panel and requests the
	/// legion list.
	/// </summary>
	public void SetExitLegion(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		UISystemManager.uiManager.DestroyResources (GetChild (myArmyGroup).gameObject);
		SetArmyGroup (false);

	}
	
	/// <summary>
	/// Parses the offering options and the offering and call-warlord counters into one COfferingGod
	/// for the panel.
	/// </summary>
	public void SetOfferingGodInfo(Sfs2X.Entities.Data.ISFSObject _result)
	{
		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray("list");
		COfferingGod list = new COfferingGod();
		list.god = new System.Collections.Generic.List< SGodInfo >();
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) 
		{
			SGodInfo single;
			single = new SGodInfo ();
			single.money = o.GetInt ("money");
			single.type = o.GetInt ("type");
			single.name = o.GetUtfString ("name");
			single.moneyType = o.GetInt ("moneyType");
			single.reputation = o.GetInt ("reputation");
			single.tipsMoney = o.GetUtfString ("tipsMoney");
			single.tipsReputation = o.GetUtfString ("tipsReputation");
			list.god.Add (single);
		}
		list.offeringGodUsedCount = _result.GetInt("offeringGodUsedCount");
		list.offeringGodUseMaxCount = _result.GetInt("offeringGodUseMaxCount");
		list.offeringGodCooldownLeaveTime = _result.GetInt("offeringGodCooldownLeaveTime");
		list.offeringGodLastUsedType = _result.GetInt("offeringGodLastUsedType");
		list.callWarlordUsedCount = _result.GetInt("callWarlordUsedCount");
		list.callWarlordUseMaxCount = _result.GetInt("callWarlordUseMaxCount");
		list.callWarlordIsEffect = _result.GetBool("callWarlordIsEffect");
		list.callWarlordEffectLeaveTime = _result.GetInt("callWarlordEffectLeaveTime");
		list.callWarlordTipsTitle = _result.GetUtfString("callWarlordTipsTitle");
		list.callWarlordTipsContent = _result.GetUtfString("callWarlordTipsContent");
		list.callWarlordRewardAssets = _result.GetInt("callWarlordRewardAssets");
		list.callWarlordRewardReputation = _result.GetInt("callWarlordRewardReputation");			
		// autoOfferType is optional and defaults to 0.
		if (_result.ContainsKey ("autoOfferType"))
		{			
			list.autoOfferType = _result.GetInt ("autoOfferType");
		} 
		else
		{
			list.autoOfferType = 0;
		}			
		SetOfferingGodInfo(list);
	}
	
	/// <summary>
	/// On success, shows floating text 0 and passes the updated use count, cooldown and last type
	/// to the panel.
	/// </summary>
	public void SetofferingGod(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetFloatingWord(FloatingWord[0]);
		int a = _result.GetInt("offeringGodUsedCount");
		int b = _result.GetInt("offeringGodCooldownLeaveTime");
		int c = _result.GetInt("offeringGodLastUsedType");
		SetofferingGod(a,b,c);
	}
	
	/// <summary>
	/// On success, shows floating text 1. The private overload then refreshes by requesting
	/// Legion.getLegionOfferingGodInfo once the panel is found.
	/// </summary>
	public void SetcallWarlord(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetFloatingWord(FloatingWord[1]);
		int a = _result.GetInt("callWarlordUsedCount");
		int b = _result.GetInt("callWarlordEffectLeaveTime");
		string c = _result.GetUtfString("callWarlordTipsTitle");
		string d = _result.GetUtfString("callWarlordTipsContent");
		SetcallWarlord(a,b,c,d);
	}
	
	/// <summary>
	/// Parses money-tree participants and counters. _iseffect is passed through unchanged to the
	/// panel.
	/// </summary>
	public void SetWaveMoney(Sfs2X.Entities.Data.ISFSObject _result, bool _iseffect)
	{

		Sfs2X.Entities.Data.ISFSArray array = _result.GetSFSArray("list");
		CWaveMoney list = new CWaveMoney();
		list.info = new System.Collections.Generic.List< WaveMoneyHeroInfo >();
		foreach (Sfs2X.Entities.Data.ISFSObject o in array ) 
		{
			WaveMoneyHeroInfo single;
			single = new WaveMoneyHeroInfo ();
			single.userid = o.GetInt ("userId");
			single.userRoleId = o.GetInt ("userRoleId");
			single.avataId = o.GetUtfString ("avataId");
			single.userRoleName = o.GetUtfString ("userRoleName");
			list.info.Add (single);
		}
		list.joinMoneyTreeCount = _result.GetInt("joinMoneyTreeCount");
		list.joinMoneyTreeMaxCount = _result.GetInt("joinMoneyTreeMaxCount");
		list.cooldownLeaveTime = _result.GetInt("cooldownLeaveTime");
		SetWaveMoney(list, _iseffect);
	}
	
	/// <summary>
	/// The money-tree data sits nested under legionMoneyTreeDataList and goes through the same
	/// parser with _iseffect set to true.
	/// </summary>
	public void SetjoinMoneyTree(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		
		SetWaveMoney(_result.GetSFSObject ("legionMoneyTreeDataList"),true);
	}
	
	/// <summary>
	/// On success, tells the panel to update its time display; nothing is read from the reply.
	/// </summary>
	public void SetCooldownTime(Sfs2X.Entities.Data.ISFSObject _result)
	{
		if(! _result.GetBool ("isSuccess"))
			return;
		SetTime ();
	}

	/// <summary>
	/// Shows the text through the shared UI manager's Load_Tx_Warming, always with the argument 1.
	/// </summary>
	private void SetFloatingWord(string _word)
	{
		UISystemManager.uiManager.Load_Tx_Warming (_word, 1);
	}
	// Use this for initialization
	void Start () 
	{
		// Must run before any handler reaches GetChild.
		onself = this.transform;
		// Resets the shared static selection on ArmyImplicitClick to -1 each time this component
		// starts.
		ArmyImplicitClick.chooseID = -1;
	}
	
	/// <summary>
	/// Looks up a child of onself by name and returns null when none matches.
	/// </summary>
	public UnityEngine.Transform GetChild(string _childName)
	{
		return onself.FindChild (_childName);
	}
	
	/// <summary>
	/// Logs and returns null when the panel is missing. It also returns null, without logging, when
	/// the object has no NoArmyGroup component; callers check for null either way.
	/// </summary>
	private NoArmyGroup GetNoArmyGroup()
	{
		UnityEngine.Transform noA = GetChild(noArmyGroup);
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
			return null;
		}

		return noA.GetComponent<NoArmyGroup>();
	}
	
	/// <summary>
	/// Overload for the joinable-legion list. The overload at the CgetMyLegionApplyList signature
	/// handles pending applications through the same SetJoinList name.
	/// </summary>
	private void SetArmyGroupList(System.Collections.Generic.List< CgetLegionInfoList > _list)
	{
		NoArmyGroup noA = GetNoArmyGroup();
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
			return;
		}
		
		noA.SetJoinList(_list);
	}
	
	private void SetSearchArmyList(Sfs2X.Entities.Data.ISFSObject result)
	{
		NoArmyGroup noA = GetNoArmyGroup();
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
			return;
		}
		
		noA.GetSearchResurt(result);
	}
	
	private void SetArmyGroupList(System.Collections.Generic.List<CgetMyLegionApplyList> _list)
	{
		NoArmyGroup noA = GetNoArmyGroup();
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetArmyGroup()/noA is null");
			return;
		}
		
		noA.SetJoinList(_list);
	}
	
	private void DeleteArmy(int _id)
	{
		NoArmyGroup noA = GetNoArmyGroup();
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/DeleteArmy()/noA is null");
			return;
		}
		
		noA.DeleteArmy(_id);
	}
	
	private void SetApplyJoinType(int _id)
	{
		NoArmyGroup noA = GetNoArmyGroup();
		if(noA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetApplyJoinType()/noA is null");
			return;
		}
		
		noA.SetApplyJoinType(_id);
	}
	
	/// <summary>
	/// Public counterpart to GetNoArmyGroup for the joined-legion panel, with the same null rules.
	/// </summary>
	public MyArmyGroup GetMyArmyGroup()
	{
		UnityEngine.Transform myA = GetChild(myArmyGroup);
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMemberAuthority()/myA is null");
			return null;
		}

		return myA.GetComponent<MyArmyGroup>();
	}
	
	private void SetMyArmyGroupInfo(CgetMyLegionInfo _info)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMyArmyGroupInfo()/myA is null");
			return;
		}
		
		myA.SetMyArmyGroupInfo(_info);
	}
	
	private void SetAnnouncement(string _des)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMyArmyGroupInfo()/myA is null");
			return;
		}
		
		myA.SetAnnouncement(_des);
	}
	
	private void SetMemberAuthority(int _job)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMemberAuthority()/myA is null");
			return;
		}
		
		myA.SetMemberAuthority(_job);
	}
	
	/// <summary>
	/// An empty roster is ignored before the panel lookup, so the panel keeps its previous rows.
	/// </summary>
	private void SetMemberList(System.Collections.Generic.List< CgetLegionMemberList > _list, int _RoleLegionMemberLevel)
	{
		if(_list.Count <= 0)
		{
			return;
		}

		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMemberList()/m is null");
			return;
		}
		
		myA.SetMemberList(_list, _RoleLegionMemberLevel);
		
	}
	
	private void SetMemberType(MembersUI.MembersType _type,int _id)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetMemberList()/m is null");
			return;
		}
		
		myA.SetMemberType (_type,_id);
	}
	
	/// <summary>
	/// An empty log is ignored in the same way.
	/// </summary>
	private void SetLogList(System.Collections.Generic.List< CgetLegionLogList > _list)
	{			
		if(_list.Count <= 0)
			return;
		
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetLogList()/m is null");
			return;
		}
		
		myA.SetLogList(_list);
	}
	
	/// <summary>
	/// An empty application list is ignored, so old audit rows stay visible.
	/// </summary>
	private void SetAuditList(System.Collections.Generic.List< CgetLegionApplyList > _list, int _curUserRoleLegionMemberLevel, bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
	{
		if( _list.Count <= 0 )
		{
			return;
		}
		
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetAuditList()/ m is null");
			return;
		}
		
		myA.SetAuditList(_list,_curUserRoleLegionMemberLevel, autoApproveApplyIsShow, autoApproveApplyIsSelected);
	}
	
	private void SetAuditResult(int _id)
	{	
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetAuditResult()/ m is null");
			return;
		}
		
		myA.SetAuditResult(_id);		
	}
	
	/// <summary>
	/// Loads the "ArmyGroup" UI under onself with the panel name for the chosen state, then asks
	/// the server for that panel's data: Legion.getMyLegionInfo when in a legion,
	/// Legion.getLegionInfoList otherwise.
	/// </summary>
	private void SetArmyGroup(bool isHaveArmy)
	{		
		if (isHaveArmy)
		{
			UISystemManager.uiManager.GetLoadUI ("ArmyGroup", onself, myArmyGroup, false);
			_System.netWorld.SendQuestionScenceInfo ("Legion.getMyLegionInfo", false, true);
		}
		else
		{			
			UISystemManager.uiManager.GetLoadUI ("ArmyGroup", onself, noArmyGroup, false);
			_System.netWorld.SendQuestionScenceInfo ("Legion.getLegionInfoList", false, true);
		}
	}
	
	private void SetOfferingGodInfo(COfferingGod _god)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetOfferingGodInfo()/ m is null");
			return;
		}
		myA.SetOfferingGodInfo(_god);

	}
	
	private void SetofferingGod(int offeringGodUsedCount, int offeringGodCooldownLeaveTime, int offeringGodLastUsedType)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetofferingGod()/ m is null");
			return;
		}
		myA.SetofferingGod(offeringGodUsedCount,offeringGodCooldownLeaveTime, offeringGodLastUsedType);

	}

	/// <summary>
	/// Only checks that the panel exists and requests the offering info again; the panel is updated
	/// when that reply arrives.
	/// </summary>
	private void SetcallWarlord(int callWarlordUsedCount, int callWarlordEffectLeaveTime, string callWarlordTipsTitle, string callWarlordTipsContent)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if(myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetofferingGod()/ m is null");
			return;
		}
		_System.netWorld.SendQuestionScenceInfo ("Legion.getLegionOfferingGodInfo", false, true);
	}
	
	private void SetWaveMoney(CWaveMoney wave, bool _iseffect)
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if( myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetWaveMoney()/ m is null");
			return;
		}
		myA.SetWaveMoney (wave,_iseffect);
	}
	
	private void SetTime()
	{
		MyArmyGroup myA = GetMyArmyGroup();
		if( myA == null)
		{
			UnityEngine.Debug.LogError("ArmyGroup/SetWaveMoney()/ m is null");
			return;
		}
		myA.SetTime ();
	}
	
	/// <summary>
	/// Maps the player's contryId to a localized country name and compares it with the legion's
	/// country text by exact string equality.
	/// </summary>
	private bool can_in_army(string country)
	{
		int id = _System.gamedate.GetMainDate().contryId;
		bool can_army=false;
		string des=string.Empty;
		// Only 1 and 2 have their own branch; any other id, including 0, falls through to
		// comm_country_wu.
		if((id == 1) )
		{
			des = MutliLanguage.GetText("comm_country_shu");
		}
		else if((id == 2))
		{
			des = MutliLanguage.GetText("comm_country_wei");
		}
		else
		{
			des = MutliLanguage.GetText("comm_country_wu");
		}
		
		if(country == des)
		{
			can_army=true;
		}
		return can_army;
	}

}
