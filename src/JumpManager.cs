/*
 * Turns a jump_type into a screen change. Set_JumpUI starts the loading screen and clears battle
 * state when coming from a battle. It then either only sends a server request, or loads a UI
 * prefab under this object through LoadUI or JumpToUI, selects a tab and sends the data request
 * for that tab. CheckIfOpen and CheckBuildingIfOpen decide, for new players, whether a target is
 * unlocked, using the building lists in GameDate.g_openedBuilding. The static jump_to bypasses all
 * of this and goes straight to the UI manager's jump_to_ui.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 该脚本用于处理每次跳转时的操作，当跳转时还设置跳转时是否播放声音
/// </summary>
public class JumpManager :MonoBehaviour
{
	private UIManager m;//主要用于跳转时调用UI管理脚本里面的跳转到UI函数
	
	void Start()
	{
		m=UISystemManager.uiManager;//在跳转的时候，当地图启动的时候，取得UI管理脚本UIManager.cs的实例
	}
	
	
    /// <summary>
    /// 这个是核心，专门控制所有按钮点击后跳转过的界面，是个静态方法，只要调用它，里面带入参数就完事了，调用跳转函数
    /// </summary>
    /// <param name="type">Type.</param>
    public static void jump_to(int type)
    {
        // The int is cast without a range check, so a value matching no member still passes
        // through as a jump_type.
        jump_type j_type = (jump_type)type;
        UISystemManager.uiManager.jump_to_ui(j_type,jump_from.None);
    }
	
	
	//每次跳转设置界面时，处理声音枚举函数
	public void Set_JumpUI(jump_type type,jump_from from=0)
	{
		// Not yielded here, so the switch below runs in the same frame the loading screen is
		// started.
		UISwitchLoading.StartLoading();
		// Only jumps that come from a battle stop its music and clear its data; ClearBattleRoutine
		// is started by name and keeps running after this method returns.
		if(from == jump_from.Battle)
		{
			StartCoroutine("ClearBattleRoutine");
		}
		// Types not listed here get no screen change; only the loading start and any battle
		// cleanup above happen.
		switch(type)
		{
			
		case jump_type.GD_FL://发送跳转到宫殿主页界面//发送新增的跳转到宫殿界面时需要新增的数据
			// The palace home screen is reached by request only; no prefab is loaded here.
			_System.netWorld.SendQuestionScenceInfo("Palace.getPalacePage",false,true);
			break;
		case jump_type.GD_WJ:
			gd_wj();//发送跳转到武将界面时需要新增的数据
			break;
		case jump_type.GD_BZ:
			gd_bz();//发送跳转到布阵界面时需要新增的数据
			break;
		case jump_type.GD_XX:
			gd_xx();//发送跳转到星宿界面时需要新增的数据
			break;
		case jump_type.SBF_QH:
			sbf_qh();//发送跳转到锻造坊界面时需要新增的数据
			break;
		case jump_type.YST_XQ://发送跳转到玉石堂界面时需要新增的数据
			yst_xq();
			break;
		case jump_type.LT:
			_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking",false,true);
			break;
		case jump_type.FB:
			_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage",true,true);
			break;
		case jump_type.FB_GGZJ:
			// A chosen difficulty is sent explicitly, e.g. choosenum 3 sends difficultyLevel 3
			// through Sendqestion; zero falls back to the plain request with no parameters.
			if(DupHeroManager.choosenum!=0)
			{
				var dataObj=	new Sfs2X.Entities.Data.SFSObject();
				dataObj.PutInt("difficultyLevel",DupHeroManager.choosenum);
				_System.netWorld.Sendqestion("Dungeons.getHeroDungeonsPage",dataObj,false);
			}else
			{
				_System.netWorld.SendQuestionScenceInfo("Dungeons.getHeroDungeonsPage",false,true);
			}
			
			break;
		case jump_type.FB_YXSL:
			_System.netWorld.SendQuestionScenceInfo("HeroQuest.getMainData",false,true);
			break;
		case jump_type.ATV_WBOSS:
			_System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro",false,true);//发送世界BOSS界面初加载时间
			break;
		case jump_type.ATW_LBOSS:
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState",false,true);
			break;
		case jump_type.ATV_QXZL:
			_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo",false,true);
			break;
		case jump_type.ATV_SCYD:
			yz_scyd();//发送仙币不足跳转过来的信息
			break;
		case jump_type.JT:
		case jump_type.JT_JS:
		case jump_type.JT_YQ:
			// The three legion types share one membership request; which of them was asked for is
			// not passed on.
			_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion",false,true);
			break;
		case jump_type.ZCS:
			// Both friend-visit IDs are zeroed before the lucky tree request is sent.
			ScenceManager.accessfriendroleID=0;
			ScenceManager.accessfrienduserID=0;
			_System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeMainInfo",false,true);
			break;
		case jump_type.YZ://发送跳转到驿站界面时需要新增的数据
			_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan",false,true);
			break;
		// These types use the local JumpToUI overload, which loads a screen and picks a tab.
		case jump_type.SBF_FM:
		case jump_type.SBF_ZZ:
		case jump_type.DJT_LH:
		case jump_type.DJT_PY:
		case jump_type.DJT_CC:
		case jump_type.YZ_JD:
			JumpToUI(type);
			break;
		case jump_type.TASK://发送跳转到任务界面时需要新增的数据
			to_task();
			break;
		case jump_type.MAIN:
			_System.netWorld.SendQuestionScenceInfo("User.mainData",true,true);
			break;
		case jump_type.VIP://发送跳转到VIP界面时需要新增数据
			to_vip();
			break;
        case jump_type.VipShop://发送跳转到vip商店界面时需要新增数据
			to_vipshop();
			break;
		case jump_type.XB://发送跳转到寻宝界面时需要新增的数据
			to_xb();
			break;
		case jump_type.YST_DK:
			yst_dk();
			break;
		case jump_type.YST_HC:
			yst_hc();
			break;
		case jump_type.HYD:
			_System.netWorld.SendQuestionScenceInfo("Task.getActiviteTaskList",true,true);
			break;
		case jump_type.XJ_XJ:
			// xunjiang opens the same screen for all three types and uses the type only to pick
			// the tab.
			xunjiang(jump_type.XJ_XJ);
			break;
		case jump_type.XJ_SJ:
			xunjiang(jump_type.XJ_SJ);
			break;
		case jump_type.XJ_HH:
			xunjiang(jump_type.XJ_HH);
			break;
		}
	}
	
	
	/// <summary>
	/// 寻将
	/// </summary>
	void xunjiang(jump_type type)
	{
		UIManager uiManager=UISystemManager.uiManager;
		// The current screen is removed before SearchHero is loaded, and deleTran is then set to
		// the new screen, as LoadUI and JumpToUI do for theirs.
		uiManager.DeleteObJ();
		uiManager.GetLoadUI(uiManager.transform,"SearchHero",true);
		uiManager.deleTran =uiManager.searchheroUI.transform;
		_System.Instance.SetScenceCamera(false,false);
		NetWorld.OneType=1;

		// XJ_XJ matches no case and keeps the screen's default tab; the other two click their
		// section and select tab 1 or 2 when a TabManager_h is present.
		switch(type)
		{
		case jump_type.XJ_SJ:
			UISystemManager.uiManager.searchheroUI.Click_HeroEvolution();
			if(UISystemManager.uiManager.searchheroUI.GetComponent<TabManager_h>())
			{
				UISystemManager.uiManager.searchheroUI.GetComponent<TabManager_h>().set_first(1);
			}
			break;
		case jump_type.XJ_HH:
			UISystemManager.uiManager.searchheroUI.Click_Combain();
			if(UISystemManager.uiManager.searchheroUI.GetComponent<TabManager_h>())
			{
				UISystemManager.uiManager.searchheroUI.GetComponent<TabManager_h>().set_first(2);
			}
			break;
		}
	}
	
	//清除战斗的协程
	IEnumerator ClearBattleRoutine()
	{
		// Waits until the loading screen has started, so the music change and the cleanup come
		// after it.
		yield return UISwitchLoading.StartLoading();
		_System.music_manager.Stop();
		_System.music_manager.Play(music_name.main,1);
		// Resetting inbattle after clearing means a second run of this routine finds nothing to
		// clear.
		if(BattlerUI.inbattle)
		{
			_System.battle.actionInfo.ClearAllBattleInfo();
			BattlerUI.inbattle = false;
		}
	}
	
	//跳到武将界面
	private void gd_wj()
	{
        // JumpToUI has no yield return, so StartCoroutine runs it to the end before the request on
        // the next line is sent; the screen is always loaded first.
        StartCoroutine(JumpToUI("Ground", "General_UI"));
        _System.netWorld.SendQuestionScenceInfo("Palace.getHeroPage", false, true);
	}
	
	/// <summary>
	/// 发送游历界面
	/// </summary>
	private void yz_scyd()
	{
		// Only loads the YZ screen; JumpToUI selects tab 2 and swaps SmartEarn for EasyEarn_UI,
		// and no request is sent.
		StartCoroutine(JumpToUI("YZ", "SmartEarn"));
	}
	
	//跳到玉石堂洗髓界面//发送“玉石堂”对应上界面跳转中“玉石洗髓”的请求
	private void yst_xq()
	{
		StartCoroutine(JumpToUI("YST","XQ_UI"));
        _System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", true, true);
	}
	/// <summary>
	/// 加载打开装备
	/// </summary>
	private void yst_dk()
	{
		
		// Set before JumpToUI starts loading, so the value is already in place for that load.
		UISwitchLoading.g_bNotCloseOnce=2;
		StartCoroutine(JumpToUI("YST","DK_UI"));
		_System.netWorld.SendQuestionScenceInfo("Jade.getHeroList", false, true);
	}
	/// <summary>
	/// 加载宝物核心
	/// </summary>
	private void yst_hc()
	{
		UISwitchLoading.g_bNotCloseOnce=2;
		// No request here: the HC_UI branch of JumpToUI sends Jade.getHeroList itself.
		StartCoroutine(JumpToUI("YST","HC_UI"));
	}
	

	/// <summary>
	/// 发送到武将布阵界面
	/// </summary>
	private void gd_bz()
	{
        StartCoroutine(JumpToUI("Ground", "BuZhen_UI"));
        _System.netWorld.SendQuestionScenceInfo("Palace.getFormationPage", false, true);
	}

    /// <summary>
    /// 打开星宿界面
    /// </summary>
    private void gd_xx()
    {
        // No request is sent for this screen; the XingXiu_UI branch of JumpToUI stops the loading
        // screen instead.
        StartCoroutine(JumpToUI("Ground", "XingXiu_UI"));
    }

    /// <summary>
    /// 打开强化界面
    /// </summary>
    private void sbf_qh()
    {
        StartCoroutine(JumpToUI("SBF", "NQH_UI"));
        _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false, true);
    }
	
	//发送跳转到任务界面
	void to_task()
	{
        _System.netWorld.SendQuestionScenceInfo("Task.getTaskList", true, true);
	}
	
	//发送跳转到VIP界面
	void to_vip()
	{
        _System.netWorld.SendQuestionScenceInfo("User.getUserVipPrivilegeInfo", true, true);
	}

    //发送跳转到vip商店界面
    void to_vipshop()
    {
        // Asks for the first page of shop items, passed as the int parameter page = 1.
        var dataObj = new Sfs2X.Entities.Data.SFSObject();
        dataObj.PutInt("page", 1);
        _System.netWorld.Sendqestion("VipShop.getShopItems", dataObj, true);
    }
	
	//发送跳转到寻宝界面
	void to_xb()
	{
        _System.netWorld.SendQuestionScenceInfo("XunBao.showXunbao", true, true);
	}

    /// <summary>
    /// 传入UI名字，进行跳转
    /// </summary>
    public IEnumerator JumpToUI(string _name, string sub_name)
    {
        // Removes the current screen, loads _name as a child of this object and records it in
        // deleTran; sub_name then picks the tab and the sub screen.
        UISwitchLoading.StartLoading();
        UISystemManager.uiManager.DeleteObJ();
        UISystemManager.uiManager.GetLoadUI(transform, _name,false);
        UISystemManager.uiManager.deleTran = transform.FindChild(_name);
        switch (_name)
        {
            case "Ground":
                // Maps the sub screen to a Ground tab: General_UI 1, BuZhen_UI 2, XingXiu_UI 3;
                // any other name leaves tab 0.
                int gd_tap_type = 0;
                switch (sub_name)
                {
                    case "BuZhen_UI":
                        gd_tap_type = 2;
                        break;

                    case "General_UI":
                        gd_tap_type = 1;
                        break;
                    case "XingXiu_UI":
                        UISwitchLoading.StopLoading();
                        gd_tap_type = 3;
                        break;
                }

                if (UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>())
                {
                    UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>().set_first(gd_tap_type);
                }
                else
                {
                    Debug.Log("找不到標簽");
                }
                // After this break, control reaches the final GetLoadUI, which loads sub_name
                // inside the Ground screen.
                UISystemManager.uiManager.gdUI.DeleteObject();
                break;

            case "YST":
                // Each YST branch that finds a TabManager_h clicks its section, sets the tab
                // (DK_UI 0, XQ_UI 1, HC_UI 2) and ends with yield break, so the final GetLoadUI is
                // skipped; without the component it falls through to that load with sub_name.
                if (sub_name == "XQ_UI")
                {
                    if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>())
                    {
                        UISystemManager.uiManager.ystUI.Click_XQ();
                        UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(1);
                        yield break;
                    }
                    else
                    {
                        Debug.Log("找不到標簽");
                    }
                }
                else if (sub_name == "DK_UI")
                {
                    // Unlike the other two branches, a missing TabManager_h here is not logged.
                    if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>())
                    {
                        UISystemManager.uiManager.ystUI.Click_DK();
                        UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(0);
                        yield break;
                    }
                }
                else if (sub_name == "HC_UI")
                {
					
					 _System.netWorld.SendQuestionScenceInfo("Jade.getHeroList",false , true);
					
                    if (UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>())
                    {
                        UISystemManager.uiManager.ystUI.Click_HC();
                        UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>().set_first(2);
                        yield break;
                    }
                    else
                    {
                        Debug.Log("找不到標簽");
                    }
                }
                break;
            case "YZ":
				// SmartEarn selects tab 2 and is renamed to EasyEarn_UI, which the final GetLoadUI
				// then loads; other YZ sub names pass through unchanged.
				if(sub_name=="SmartEarn")
				{
					UISystemManager.uiManager.yzUI.GetComponent<TabManager_h>().set_first(2);
					sub_name="EasyEarn_UI";
				}
                break;
        }
        // Reached by Ground, by YZ, by YST branches that did not yield break, and by any other
        // _name.
        UISystemManager.uiManager.GetLoadUI(_name, transform.FindChild(_name), sub_name,false);
    } 


	
    /// <summary>
    /// Shared first step of the jump_type overload of JumpToUI: the same removal, load and deleTran
    /// update as the coroutine, plus switching the scene camera off, but without choosing a tab.
    /// </summary>
    public void LoadUI(string uiName)
    {
        UISwitchLoading.StartLoading();
        UISystemManager.uiManager.DeleteObJ();
        UISystemManager.uiManager.GetLoadUI(transform, uiName, false);
        UISystemManager.uiManager.deleTran = transform.FindChild(uiName);
        _System.Instance.SetScenceCamera(false,false);
    }
	
	public void JumpToUI(jump_type type)
	{

		switch(type)
		{
		// Each case loads its screen, then, except DJT_LH, selects a tab and loads the named sub
		// screen, and finally sends its data request; DJT_CC sends two.
		case jump_type.YZ_JD:
			LoadUI("YZ");
			UISystemManager.uiManager.yzUI.GetComponent<TabManager_h>().set_first(1);
			UISystemManager.uiManager.GetLoadUI("YZ", transform.FindChild("YZ"), "Jiedai_UI",false);
			_System.netWorld.SendQuestionScenceInfo("Relay.showReceiveFriend",false,true);
			break;
		case jump_type.DJT_LH:
			LoadUI("DJT");
			// DJT_LH only loads DJT, so the screen opens on its own default tab.
			_System.netWorld.SendQuestionScenceInfo("hero.getHeroList",false,true);
			break;
		case jump_type.DJT_PY:
			LoadUI("DJT");
			UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(3);
			UISystemManager.uiManager.GetLoadUI("DJT", transform.FindChild("DJT"), "PeiYang_UI",false);
			UISystemManager.uiManager.djtUI.DeleteObject();
			_System.netWorld.SendQuestionScenceInfo("hero.getHeroList",false,true);
			break;
		case jump_type.DJT_CC:
			LoadUI("DJT");
			UISystemManager.uiManager.djtUI.GetComponent<TabManager_h>().set_first(2);
			UISystemManager.uiManager.GetLoadUI("DJT", transform.FindChild("DJT"), "Chuancheng_UI",false);
			UISystemManager.uiManager.djtUI.DeleteObject();
			_System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList",false,true);
			_System.netWorld.SendQuestionScenceInfo("hero.getHeroList",false,true);
			break;
		case jump_type.SBF_FM:
			LoadUI("SBF");
			UISystemManager.uiManager.sbfUI.GetComponent<TabManager_h>().set_first(1);
			UISystemManager.uiManager.sbfUI.DeleteObject();
			UISystemManager.uiManager.GetLoadUI("SBF", transform.FindChild("SBF"), "FM_UI",false);
			_System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList",false,true);
			break;
		case jump_type.SBF_ZZ:
			LoadUI("SBF");
			UISystemManager.uiManager.sbfUI.GetComponent<TabManager_h>().set_first(2);
			UISystemManager.uiManager.sbfUI.DeleteObject();
			UISystemManager.uiManager.GetLoadUI("SBF", transform.FindChild("SBF"), "ZZ_UI",false);
			_System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList",false,true);
			break;
		// Types not handled here do nothing, not even start the loading screen, because LoadUI is
		// only called inside the cases.
		default:
			break;
		}
	}
	
	static bool CheckBuildingIfOpen(string root,string sub)
	{
		// With no building data yet, every check passes.
		if(GameDate.g_openedBuilding==null)
		{
			return true;
		}
		var nowOpen=GameDate.g_openedBuilding.GetSFSObject("nowStageOpenBuilding");
		var open=GameDate.g_openedBuilding.GetSFSObject("openBuilding");
		// Buildings opened earlier are checked first, then those opened at the current stage; a
		// match in either returns true.
		if(open!=null && open.ContainsKey(root))	//判断过去的开启项里是否有此根目录
		{
			var subroot=open.GetSFSArray(root);
			if(subroot!=null)
			{
				// An empty sub only needs the root key with a non-null array. Otherwise the array
				// must hold sub exactly, e.g. ("blacksmith","blacksmith_fengMo") passes when the
				// blacksmith array in openBuilding contains "blacksmith_fengMo".
				if(sub==string.Empty)	//没有子目录说明这个开启项已经打开
				{
					return true;
				}
				else for (int i = 0; i < subroot.Size(); i++)	//有子目录就判断子寻找子目录里有没有相同目录
				{
					if(sub==subroot.GetUtfString(i))
					{
						return true;
					}
				}
			}
		}
		// A root present in openBuilding whose array lacks sub still gets this second chance.
		if(nowOpen!=null && nowOpen.ContainsKey(root))	//在判断今天的开启项里是否有此根目录
		{
			var subroot=nowOpen.GetSFSArray(root);
			if(subroot!=null)
			{
				if(sub==string.Empty)	//没有子目录说明这个开启项已经打开
				{
					return true;
				}
				else for (int i = 0; i < subroot.Size(); i++)	//有子目录就判断子寻找子目录里有没有相同目录
				{
					if(sub==subroot.GetUtfString(i))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	public static bool CheckIfOpen(jump_type type)
	{
		// Only new players are gated; for others every type, listed or not, counts as open.
		if(GameDate.isNewPlay==false)
		{
			return true;
		}
		// For new players, types without a case, such as MAIN or VIP, fall through to false.
		switch(type)
		{
		case jump_type.GD_BZ:
			return CheckBuildingIfOpen("palace","palace_formation");
		
		case jump_type.SBF_QH:
			return CheckBuildingIfOpen("blacksmith","blacksmith_main");
		case jump_type.SBF_FM:
			return CheckBuildingIfOpen("blacksmith","blacksmith_fengMo");
		case jump_type.SBF_ZZ:
			return CheckBuildingIfOpen("blacksmith","blacksmith_castMetal");
			
		case jump_type.DJT_PY:
			return CheckBuildingIfOpen("hero","hero_foster");
		case jump_type.DJT_LH:
			return CheckBuildingIfOpen("hero","hero_lianhun");
			
		case jump_type.YST_XQ:
			// An empty sub means the building only has to appear in one of the open lists.
			return CheckBuildingIfOpen("jade",string.Empty);
			
		case jump_type.YZ:
			return CheckBuildingIfOpen("relay",string.Empty);
			
		case jump_type.JT:
		case jump_type.JT_JS:
		case jump_type.JT_YQ:
			return CheckBuildingIfOpen("legion",string.Empty);
		case jump_type.ZCS:
			return CheckBuildingIfOpen("luckyTree",string.Empty);
		case jump_type.LT:
			return CheckBuildingIfOpen("challenge",string.Empty);
			
		case jump_type.FB:
			return CheckBuildingIfOpen("dungeons", string.Empty);
		case jump_type.FB_GGZJ:
			return CheckBuildingIfOpen("heroDungeons", string.Empty);
		case jump_type.FB_YXSL:
			return CheckBuildingIfOpen("heroQuest", string.Empty);
			
		}
		return false;
	}
}
