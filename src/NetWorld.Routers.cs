/*
 * These NetWorld routers take a server reply, given as a command name such as
 * "Legion.createLegion" and its SmartFox ISFSObject payload, and send it to the code that handles
 * it. Each Set*Msg method covers one module prefix and switches on the full command string. The
 * payload goes to a NetWorld handler, to a UI component found under UISystemManager.uiManager, or
 * to the SetBattle coroutine. A command a switch does not list falls through and does nothing. The
 * camp team war and hero quest parts also choose a screen from numeric stage or state fields, load
 * that prefab only when it is not already a child of uiManager, record it in uiManager.deleTran
 * and then pass it the data. Static flags such as Hero_Challenge_FinalReward.haveresult carry
 * state from one reply to a later one.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// Handles Blacksmith replies: equipment strengthening, casting, fengmo and bless, attribute
    /// reset, jade compounding and mounting, and awakening. Most cases forward the whole payload to
    /// a NetWorld handler.
    /// </summary>
    void SetBlacksmithMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Blacksmith.getToolList":
                GettoolList(result);
                break;
            case "Blacksmith.getHeroList":
                Set_SBF_hero_equip(result);
                break;
            case "Blacksmith.strengthen":
                Set_strengthen(result);
                break;
            // confirmStrengthen and oneKeyStrengthen share one handler, which tells them apart by
            // its second argument: 1 for a confirmed single strengthen, 2 for one-key strengthen.
            case "Blacksmith.confirmStrengthen":
                Set_strengeh_equip(result, 1);
                break;
            case "Blacksmith.oneKeyStrengthen":
                Set_strengeh_equip(result, 2);
                break;
            case "Blacksmith.castMetal":
                Set_castMetalinfo(result);
                break;
            case "Blacksmith.confirmCastMetal":
                Set_confirmCast(result);
                break;
            case "Blacksmith.getEquipmentFengmoStatus":
                Set_FMInfo(result);
                break;
            case "Blacksmith.confirmFengmo":
                Set_FM_return(result);
                break;
            case "Blacksmith.replaceBless":
                Set_FM_zhufu(result);
                break;
            case "Blacksmith.getStrengthenInfo":
               SetNQHStrengInfo(result);
               break;
            case "Blacksmith.strengthenEquipment":
                SetQHResult(result);
               break;
            case "Blacksmith.chooseAttr":
                SetChooseValueResult(result);
                break;
            case "Blacksmith.getResetAttrInfo":
                SetNQHRestUI(result);
                break;
            // ResetNQH takes no payload, so the content of the reset reply is ignored and only its
            // arrival triggers the reset.
            case "Blacksmith.resetAttrInfo":
                ResetNQH();
               break;
            // The jade cases skip NetWorld handlers and call the blacksmith UI (sbfUI) and its
            // sub-panels directly. They depend on uiManager.sbfUI being set when these replies
            // arrive.
            case "Blacksmith.compoundJade":
                UISystemManager.uiManager.sbfUI.hc_ui().show_msg(result);
                break;
            case "Blacksmith.confirmCompoundJade":
                UISystemManager.uiManager.sbfUI.set_newjewel_list(result);
                break;
            case "Blacksmith.mountJade":
                UISystemManager.uiManager.sbfUI.xq_ui().set_warm(result);
                break;
            case "Blacksmith.getAwakenInfo":
                OnResponseBlacksmithgetAwakenInfo(result);
                break;
            case "Blacksmith.awakenEquipment":
                OnResponseBlacksmithAwakenEquipment(result);
                break;
        }

    }

    /// <summary>
    /// Handles Dungeons replies: levy, stronghold pages and battles, hero dungeons, master fights,
    /// feast army results, sweeps and ration purchase.
    /// </summary>
    void SetDungeonsMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Dungeons.getLevyRequest":
                SetDuplicateLevyRequest(result);
                break;
            case "Dungeons.getDungeonsPage":
                SetDuplicate(result);
                break;
            case "Dungeons.getStrongHoldPage":
                SetDupStrongHoldPage(result);
                break;
            case "Dungeons.putLevyRequest":
                SetputLevyRequest(result);
                break;
            // Stronghold attacks are played through the SetBattle coroutine, so the battle runs
            // over several frames and this method returns before it ends.
            case "Dungeons.attackStrongHold":
                StartCoroutine(SetBattle(result));
                break;
            case "Dungeons.attackHeroDungeons":
                Set_Dungeons_attackHeroDungeons(result);
                break;
            case "Dungeons.attackHeroDungeonsBatch":
                OnResponseDungeonsAttackHeroDungeonsBatch(result);
                break;
            case "Dungeons.getMasterInfo":
                OnResponseDungeonsGetMasterInfo(result);
                break;
            case "Dungeons.attackMaster":
                OnResponseDungeonsAttackMaster(result);
                break;
            case "Dungeons.checkHaveOwnCity":
                OnResponseDungeonsCheckHaveOwnCity(result);
                break;
            case "Dungeons.showFeastArmyResult":
                showFeastArmyResult(result);
                break;
            case "Dungeons.getFeastArmyResult":
                getFeastArmyResult(result);
                break;
            case "Dungeons.getHeroDungeonsPage":
                OnResponseDungeonsGetHeroDungeonsPage(result);
                break;
            // get_full_reward receives no payload, so the score reward reply serves only as a
            // signal.
            case "Dungeons.getScoreReward":
                get_full_reward();
                break;
            case "Dungeons.getStrongHoldClearPage":
                Set_con_battle(result);
                break;
            // Single and batch sweeps (clear) of a stronghold go to separate handlers,
            // Set_SaoDang_Once and Set_SaoDang_All.
            case "Dungeons.clearStrongHoldOnce":
               Set_SaoDang_Once(result);
                break;
            case "Dungeons.clearStrongHoldBatch":
               Set_SaoDang_All(result);
                break;
            case "Dungeons.buyRationInfo":
               SetBuyRation(result);
               break;
        }
    }

    /// <summary>
    /// Handles Legion replies: membership and applications, officer changes, notices, offerings,
    /// money tree, god tree and logs. Each case forwards the payload unchanged.
    /// </summary>
    void SetLegionMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Legion.isInLegion":
                SetAtmyGroup(result);
                break;
            case "Legion.getLegionInfoList":
                SetgetLegionInfoList(result);
                break;
            case "Legion.getMyLegionApplyList":
                SetMyLegionApplyList(result);
                break;
            case "Legion.sendLegionApply":
                SetsendLegionApply(result);
                break;
            case "Legion.cancelLegionApply":
                SetcancelLegionApply(result);
                break;
            case "Legion.createLegion":
                SetCreateLegion(result);
                break;
            case "Legion.getMyLegionInfo":
                SetgetMyLegionInfo(result);
                break;
            case "Legion.getLegionMemberList":
                SetgetLegionMemberList(result);
                break;
            // Toggling auto-approve shares the apply-list handler, so the reply to that toggle is
            // read as an apply list and redraws it.
            case "Legion.selectAutoApproveApply":
            case "Legion.getLegionApplyList":
                SetgetLegionApplyList(result);
                break;
            case "Legion.dismissLegion":
                SetDismissLegion(result);
                break;
            case "Legion.modifyLegionNotice":
                SetModifyLegionNotice(result);
                break;
            case "Legion.riseMemberToDeputy":
                SetRiseMemberToDeputy(result);
                break;
            case "Legion.kickoutLegionMember":
                SetKickoutLegionMember(result);
                break;
            case "Legion.demotionDeputyToMember":
                SetDemotionDeputyToMember(result);
                break;
            case "Legion.approveLegionMemberApply":
                SetApproveLegionMemberApply(result);
                break;
            case "Legion.refuseLegionMemberApply":
                SetRefuseLegionMemberApply(result);
                break;
            case "Legion.exitLegion":
                SetExitLegion(result);
                break;
            case "Legion.getLegionOfferingGodInfo":
                SetOfferingGodInfo(result);
                break;
            case "Legion.offeringGod":
                SetofferingGod(result);
                break;
            case "Legion.callWarlord":
                SetcallWarlord(result);
                break;
            case "Legion.getLegionMoneyTreeDataList":
                SetWaveMoney(result);
                break;
            case "Legion.joinMoneyTree":
                SetjoinMoneyTree(result);
                break;
            case "Legion.accelerateLegionMoneyTreeCooldownTime":
                SetCooldownTime(result);
                break;
            case "Legion.getLegionLogList":
                SetLegionLogList(result);
                break;
            case "Legion.transferLegionLeader":
                SetTransferLegionLeader(result);
                break;
            case "Legion.getLegionGodTreeInfo":
                SetGodTreeInfo(result);
                break;
            case "Legion.waterLegionGodTreeFruit":
                SetWaterGodtree(result);
                break;
            case "Legion.getLegionGodTreeFruitReward":
                GetFruit(result);
                break;
        }
    }

    /// <summary>
    /// Handles arena (Challenge) replies: rankings, extra attempts and their cost, daily and
    /// win-streak rewards, records, and battles or replays.
    /// </summary>
    void SetChallengeMsg(string msg,ISFSObject result)
    {
        switch (msg)
        {
            // cancelColdDown falls through to the ranking handler, so the reply to cancelling the
            // cooldown is read as ranking info.
            case "Challenge.cancelColdDown":
            case "Challenge.getChallengeRanking":
                set_rankinginfo(result);
                break;
            case "Challenge.getAddChangeCost":
                set_queren_yuanbao(result);
                break;
            case "Challenge.addChallengeCount":
                set_addtimes(result);
                break;
            case "Challenge.getDailyReward":
                set_reward(result);
                break;
            case "Challenge.getHeroRanking":
                set_topinfo(result);
                break;
            // A live challenge and a recorded replay (getFightReplay) both run through the same
            // SetBattle coroutine.
            case "Challenge.challenge":
                StartCoroutine(SetBattle(result));
                break;
            case "Challenge.getChallengeRecord":
                set_record(result);
                break;
            case "Challenge.getFightReplay":
                StartCoroutine(SetBattle(result));
                break;
            case "Challenge.challengeActRule":
                // Transform.FindChild finds a child of uiManager by name. The activity rule panel
                // gets the data only when that child exists; when it does not, a debug message is
                // logged and the reply is dropped.
                Transform challengeActTra = UISystemManager.uiManager.transform.FindChild("Rank_activity_UI");
                if (challengeActTra == null)
                {
                    Debug.Log("找不到擂臺活動界面");
                }
                else
                {
                    challengeActTra.GetComponent<Rank_Activity>().Set_info(result);
                }
               break;
            case "Challenge.getKeepWinRewards":
                // Only the "rewCount" integer goes to the ranking UI; the rest of the payload is
                // not read.
                UISystemManager.uiManager.rankingUI.set_con_reward(result.GetInt("rewCount"));
                break;
        }
    }

    /// <summary>
    /// Treasure hunt (XunBao) replies: the info page, the final reward and a single hunt, each sent
    /// to its own handler.
    /// </summary>
    void SetXunBaoMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "XunBao.showXunbao":
                Set_xunbao_info(result);
                break;
            case "XunBao.getFinalReward":
                set_finalreward(result);
                break;
            case "XunBao.xunbao":
                set_xunbao(result);
                break;
        }
    }

    /// <summary>
    /// Chat replies: a sent message, private chat info and the chat friend list.
    /// </summary>
    void SetChatMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
                case "Chat.chat":
                    get_chat_re(result);
                    break;
                case "Chat.getPrivateChatInfo":
                    OnChatGetPrivateChatInfo(result);
                    break;
                case "Chat.getChatFriendList":
                    set_chatfriendlist(result);
                    break;
                
        }
    }


    /// <summary>
    /// Handles Relay replies: caravans, friend receiving, rewards, the smart-earn market and mount
    /// upgrades and shapes.
    /// </summary>
    void SetRelayMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Relay.showCaravan":
                OnRelayShowCaravanResponse(result);
                break;
            case "Relay.recruitCaravan":
                OnRelayRecruitCaravanResponse(result);
                break;
            case "Relay.sendCaravan":
                OnRelaySendCaravanResponse(result);
                break;
            case "Relay.showReceiveFriend":
                OnRelayShowReceiveFriend(result);
                break;
            case "Relay.getRewards":
                OnRelayGetReward(result);
                break;
            case "Relay.receiveFriend":
               OnRelayReceiveFriendResponse(result);
               break;
            case "Relay.getSmartEarnPage":
               OnRelayGetSmartEarnPageResponse(result);
               break;
            case "Relay.smartEarnBuy":
                OnRelaySmartEarnBuyResponse(result);
                break;
            // A sell reply uses the buy handler, so buy and sell results are shown the same way.
            case "Relay.smartEarnSell":
                OnRelaySmartEarnBuyResponse(result);
                break;
            case "Relay.smartEarnBid":
                OnRelaySmartEarnBidResponse(result);
                break;
            case "Relay.smartEarnGetBackCoin":
                OnRelaySmartEarnGetBackCoin(result);
                break;
            case "Relay.smartEarnGetBackGoods":
                OnRelaySmartEarnGetBackGoods(result);
                break;
            case "Relay.smartEarnGetBidInfo":
                OnRelaySmartEarnGetBidInfo(result);
               break;
            case "Relay.getMountInfo":
                OnRelayGetMountInfo(result);
                break;
            case "Relay.upgradeMount":
                OnRelayUpgradeMount(result);
                break;
            case "Relay.getMountShape":
                OnRelayGetMountShape(result);
                break;
            case "Relay.changeMountShape":
                OnRelayChangeMountShape(result);
                break;
        }
    }

    /// <summary>
    /// Task replies: the task list, active missions, lottery draws and the final lottery reward.
    /// The daily task list goes straight to a UI panel.
    /// </summary>
    void SetTaskMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Task.getTaskList":
                SetTask(result);
               break;
            case "Task.getActiviteTaskList":
               SetActiveMission(result);
               break;
            case "Task.getLotteryReward":
               getDrawNum(result);
               break;
            case "Task.getFinalLotteryReward":
               GetDrawReward(result);
               break;
            case "Task.getDailyTaskList":
               // Hands the daily task data to the DayTaskManager on the "_DayTask" child of
               // uiManager.
               UISystemManager.uiManager.transform.FindChild("_DayTask").GetComponent<DayTaskManager>().SetInfo(result);
               break;
        }
  }

    /// <summary>
    /// Handles Tool (inventory item) replies: listing, selling, using and compounding items, hero
    /// recipes and relay mounts.
    /// </summary>
    void SetToolMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Tool.getList":
               OnToolGetListResponse(result);
               break;
            case "Tool.sell":
               OnToolSellResponse(result);
               break;
            case "Tool.useTool":
               OnToolUseResponse(result);
               break;
            // The server command names here are spelled "comppound". They have to match the server
            // strings exactly, so they must not be corrected here alone.
            case "Tool.comppoundHeroCipe":
               OnToolGetCompoundHeroInfoResponse(result);
               break;
            case "Tool.getComppoundHeroCipe":
               Tool_getComppoundHeroCipe(result);
                break;
            case "Tool.getCompoundInfo":
                OnToolGetCompoundInfoResponse(result);
                break;
            case "Tool.compoundTool":
                OnToolCompoundToolResponse(result);
                break;
            // Compounding a relay mount comes in under the Tool prefix, not Relay, and is handled
            // by OnCompoundZQ.
            case "Tool.comppoundRelayMount":
                OnCompoundZQ(result);
                break;
        }
    }

    /// <summary>
    /// Handles Friend replies: lists, requests (single and batch), recommendations, deletion, chat,
    /// visits, hero comparison and option info. Each case forwards to an OnFriend handler.
    /// </summary>
    void SetFriendMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Friend.getFriendList":
                //receive friend info
                OnFriendGetFriendList(result);
                break;
            case "Friend.getRequestList":
                //get request
                OnFriendGetRequestList(result);
                break;
            case "Friend.sendAddRequest":
                OnFriendSendAddRequest(result);
                break;
            case "Friend.applyRequestBatch":
                OnFriendApplyRequestBatch(result);
                break;
            case "Friend.sendRequestBatch":
                OnFriendSendRequestBatch(result);
                break;
            case "Friend.getRecommendList":
                OnFriendGetRecommendList(result);
                break;
            case "Friend.deleteFriend":
                OnFriendDeleteFriend(result);
                break;
            case "Friend.chatToUser":
                OnFriendChatToUser(result);
                break;
            case "Friend.visitFriend":
                OnFriendVisitFriend(result);
                break;
            case "Friend.compareHero":
                OnFriendCompareHero(result);
                break;
            case "Friend.getOptionInfo":
                OnFriendGetOptionInfo(result);
                break;
            case "Friend.clearRequest":
                OnFriendClearRequest(result);
                break;
            case "Friend.approveAddRequest":
                OnFriendApproveAddRequest(result);
                break;
        }
    }
    

    /// <summary>
    /// Handles Email replies for the mail friend list, sent and received lists, reading, deleting,
    /// attached items and sending.
    /// </summary>
    void SetEmailMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Email.getFriendList":
                OnEmailGetFirendList(result);
                break;
            case "Email.getMailListSend":
                OnEmailGetMailListSend(result);
                break;
            case "Email.readMail":
                OnEmailReadMail(result);
                break;
            case "Email.deleteMail":
                OnEmailDeleteMail(result);
                break;
            case "Email.getMailListReceive":
                OnEmailGetMailListReceive(result);
                break;
            case "Email.getMailTool":
                OnEmailGetMailTool(result);
                break;
            case "Email.sendMail":
                OnEmailSendMail(result);
                break;
        }
    }

    /// <summary>
    /// Handles LegionWar replies. Some are handled inline, where the server reply itself confirms
    /// the action, so its payload is not read.
    /// </summary>
    private void SetLegionWarMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "LegionWar.getLegionWarState":
                OnResponseGetLegionWarState(result);
                break;
            case "LegionWar.getLegionWarPersonalRanking":
                OnResponseGetLegionWarPersonalRanking(result);
                break;
            case "LegionWar.getLegionWarLegionRanking":
                OnResponseGetLegionWarLegionRanking(result);
                break;
            // A successful enrollment shows a localized toast, plays the joinbattle sound and
            // tells the Signup_UI child of armyWar that signup succeeded. That child has to exist
            // when this reply arrives.
            case "LegionWar.applyLegionWarEnroll":
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_war_text_signup_success"), 1);
                _System.music_manager.Play_effect(music_name.joinbattle, 1.0f, music_name.none);
                UISystemManager.uiManager.armyWar.transform.FindChild("Signup_UI").GetComponent<ArmywarSignupUI>().OnSignupSuccess();
                break;
            // Updating role data only shows a localized success toast; the payload is ignored.
            case "LegionWar.updateLegionWarUserRoleData":
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_war_text_update_success"), 1);
                break;
            case "LegionWar.getLegionWarList":
                OnResponseGetLegionWarList(result);
                break;
            case "LegionWar.chooseLegionWarRival":
                OnResponseChooseLegionWarRival(result);
                break;
            case "LegionWar.getLegionWarFightingData":
                OnResponseLegionWarGetFightData(result);
                break;
            case "LegionWar.getLegionWarResult":
                OnResponseGetLegionWarResult(result);
                break;
            // The enroll info goes to armyWar.ViewTypeRequest rather than to a NetWorld handler.
            case "LegionWar.getLegionWarEnrollInfo":
                UISystemManager.uiManager.armyWar.ViewTypeRequest(result);
                break;

        }
    }

    /// <summary>
    /// Handles WorldBoss replies. Most go straight to the worldBoss or worldBossTip UI components
    /// on uiManager.
    /// </summary>
    private void SetWorldBossMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "WorldBoss.getWorldBossInfo":
                UISystemManager.uiManager.worldBoss.SetgetWorldBossInfo(result);
               break;
            case "WorldBoss.useMyWorldBossAdditional":
                UISystemManager.uiManager.worldBoss.SetuseMyWorldBossAdditional(result);
               break;
            case "WorldBoss.challageWorldBoss":
               // The static ScenceManager.isClickBossBattle flag is cleared as soon as the
               // challenge reply arrives, before the result is processed.
               ScenceManager.isClickBossBattle = false;
               SetchallageWorldBoss(result);
               break;
            case "WorldBoss.getWorldBossDeadRewardInfo":
               UISystemManager.uiManager.worldBoss.SetgetWorldBossDeadRewardInfo(result);
               break;
            // The reply to picking up the dead-boss reward is received and handled with no action.
            case "WorldBoss.pickupWorldBossDeadReward":
               break;
            case "WorldBoss.getWorldBossActivityIntro":
               UISystemManager.uiManager.worldBossTip.SetgetWorldBossActivityIntro(result);
               break;
            case "WorldBoss.getWorldBossState":
                UISystemManager.uiManager.worldBossTip.SetgetWorldBossState(result);
                break;
            case "WorldBoss.autoChallageWorldBoss":
                auto_boss(result);
                break;
        }
    }

    /// <summary>
    /// Handles Activities replies: the activity list, recharge rebates, the dungeon reward intro,
    /// consume rewards and the dragon temple.
    /// </summary>
    void SetActivitiesMsg(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Activities.getActivitiesList":
                UISystemManager.uiManager.activity.set_activity(result);
                break;
            case "Activities.getRechargeActivityInfo"://请求招财猫信息
                Set_RebateInfo(result);
                break;
            case "Activities.getRechargeActivityReward"://返回领取招财猫
                Update_RebateInfo(result);
                break;
            case "Activities.getDungeonRewardActivityIntro"://小怪攻略活动
                SetXiaoGui(result);
                break;
            case "Activities.getConsumeActivityInfo":
                Set_RechargeMode(result);
                break;
            case "Activities.getConsumeActivityReward":
                Update_RechargeModeInfo(result);
                break;
            // Loading the dragon temple and refreshing it both feed Set_DragonPalace, so a refresh
            // redraws the same view from the new payload.
            case "Activities.getDragonTemple":
                Set_DragonPalace(result);
                break;
            case "Activities.seekDragonTemple":
                Set_SingelSeek(result);
                break;
            case "Activities.getRefreshDragonTemple":
                Set_DragonPalace(result);
                break;
        }
    }

    /// <summary>
    /// Handles ActivityOpen replies: recharge, recruit-hero and upgrade-level gifts, CD key rewards
    /// and the first-recharge check before paying.
    /// </summary>
    private void Set_OpenActivity(string msg, ISFSObject result)
    {
        switch(msg)
        {
            case "ActivityOpen.getActivityOpenRechargeInfo":
                // When the Recharge_present panel is not open, the method returns early and the
                // reply is dropped. Nothing follows the switch, so returning here has the same
                // effect as break.
                if (UISystemManager.uiManager.transform.FindChild("Recharge_present") == null)
                {
                    return;
                }
                Recharge_presentManager recharge_PresentManager = UISystemManager.uiManager.transform.FindChild("Recharge_present").GetComponent<Recharge_presentManager>();
                recharge_PresentManager.Set_Present(result);
                break;
            case "ActivityOpen.getActivityOpenRechargeReward":
                StartCoroutine(Open_activity(result));
                break;
            case "ActivityOpen.getActivityOpenRecruitHeroInfo":
                if (UISystemManager.uiManager.transform.FindChild("General_present") == null)
                {
                    return;
                }
                General_presentManager general_PresentManager=UISystemManager.uiManager.transform.FindChild("General_present").GetComponent<General_presentManager>();
                general_PresentManager.SetInfo(result);
                break;
            // "isSuccess" picks the toast style: 1 when the reward was granted, 2 when it was not.
            // The server's "tips" text is shown either way.
            case "ActivityOpen.getActivityOpenRecruitHeroReward":
                bool isSuccess=result.GetBool("isSuccess");
                string tip=result.GetUtfString("tips");
                if(isSuccess)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
                }
                else
                {
                    UISystemManager.uiManager.Load_Tx_Warming(tip, 2);
                }
                break;
            case "ActivityOpen.getActivityOpenUpgradeLevelInfo":
                if (UISystemManager.uiManager.transform.FindChild("Upgrade_present") == null)
                {
                    return;
                }
                Upgrade_presentManager upgrade_PresentManager=UISystemManager.uiManager.transform.FindChild("Upgrade_present").GetComponent<Upgrade_presentManager>();
                upgrade_PresentManager.Set_Present(result);
                break;
            case "ActivityOpen.getActivityOpenUpgradeLevelReward":
                StartCoroutine(Upgrade_activity(result));
                break;
            // The CD key reply follows the same rule as the recruit-hero reward: the success flag
            // selects toast style 1 or 2 for the server tip.
            case "ActivityOpen.getActivityOpenCdKeyReward":
                bool isSuccess2=result.GetBool("isSuccess");
                string tip2=result.GetUtfString("tips");
                if(isSuccess2)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(tip2, 1);
                }
                else
                {
                    UISystemManager.uiManager.Load_Tx_Warming(tip2, 2);
                }
                break;
            // Decides whether to start payment now or show the first-pay tip. For example,
            // isFirst=true with g_chooseRmb=1000 pays 1000 at once; isFirst=true with any other
            // amount opens the first-pay tips instead; isFirst=false always pays the chosen
            // amount.
            case "ActivityOpen.checkFirstRecharge":
                bool isFirst=result.GetBool("isFirst");
                if (isFirst == false || PayManager.g_chooseRmb == 1000)//不是首冲或者直接购买月卡
                {
                    PayManager.Pay(PayManager.g_chooseRmb);
                }
                else
                {
                    UIManager.OpenFirstPayTips();
                }
                break;
        }
    }

    /// <summary>
    /// Only "Ranking.getRanking" is handled; it fills the common rank list.
    /// </summary>
    void Set_Common_Rank(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Ranking.getRanking":
                UISystemManager.uiManager.Common_rank.Get_list(result);
                break;
        }
    }

    /// <summary>
    /// Handles camp team war (QXZL) replies: the info page, enrolling, updating role data, battles,
    /// stage-one support and stage-two flowers.
    /// </summary>
    void Set_CampTeamWar(string msg,ISFSObject result)
    {
        switch(msg)
        {
            case "CampTeamWar.getCampTeamWarInfo":
                Set_UI(result);
                break;
            case "CampTeamWar.applyCampTeamWarEnroll":
                Set_Join(result);
                break;
            case "CampTeamWar.updateMyCampTeamWarUserRoleData":
                Set_Update_atrbility(result);
                break;
            // The battle is played only when "battlemsg" has at least one entry. Before it starts,
            // jump_ui is set to "qxzl", which the UI reads after the battle.
            case "CampTeamWar.getCampTeamWarFightingData":
                ISFSObject battleResult = result.GetSFSObject("battlemsg");
                if (battleResult.Size() > 0)
                {
                    UISystemManager.uiManager.jump_ui = "qxzl";
                    StartCoroutine(SetBattle(result));
                }
                break;
            // On a successful support, the stage-one result is sent to the QXZL_Audition_Over
            // panel, which has to already be a child of uiManager.
            case "CampTeamWar.supportCampTeamWarStageOnePlayer":
                if(result.GetBool("isSuccess"))
                {
                    ISFSObject auditionData=result.GetSFSObject("stageOneResult");
                    UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over").
                    GetComponent<QXZL_Audition_Over>().Set_ui(auditionData);
                }
                break;
            // Giving a flower in stage two returns the full war info, so it re-runs Set_UI to
            // choose and refresh the screen.
            case "CampTeamWar.giveFlowerCampTeamWarStageTwo":
                Set_UI(result);
                break;
        }
    }
    /// <summary>
    /// Turns "isIn", "campTeamWarNowStage" and "campTeamWarState" into one of four screen keys,
    /// then shows that screen. For example, stage 1 with state 2 gives "haixuan_open", and stage 2
    /// with state 4 gives "haixuan_join". A player who is not in always gets "haixuan_join". Any
    /// other stage or state leaves str empty, and no screen is shown.
    /// </summary>
    private void Set_UI(ISFSObject result)
    {
        int nowstage=result.GetInt("campTeamWarNowStage");//当前显示阶段阶段
        int state=result.GetInt("campTeamWarState");//当前显示阶段状态
        UIManager _ui = UISystemManager.uiManager;
        string str = string.Empty;
        bool isin = result.GetBool("isIn");
        if (isin)
        {
            switch(nowstage)
            {
                case 1:
                    switch(state)
                    {
                        case 0:str = "haixuan_join";
                            break;
                        case 1:
                        case 2:
                        case 3:
                            str = "haixuan_open";
                            break;
                        case 4:
                            str = "haixuan_end";
                            break;
                    }
                    break;
                case 2:
                    switch(state)
                    {
                        case 0:
                            str = "haixuan_end";
                            break;
                        case 1:
                        case 2:
                        case 3:
                            str = "juezhan_open";
                            break;
                        case 4:
                            str = "haixuan_join";
                            break;
                    }
                    break;
            }
        }
        else
        {
            str = "haixuan_join";
        }
        // The join screen is rebuilt every time: the current UI is deleted and QXZL_Join is
        // loaded. The other three screens are loaded only when missing, so a repeat reply
        // refreshes the panel already open. Each case stores the panel in deleTran so the next
        // DeleteObJ can remove it.
        switch(str)
        {
            case "haixuan_join":
                _ui.DeleteObJ();
                UIManager.isClickScreen = false;
                _ui.GetLoadUI(_ui.transform, "QXZL_Join", false);
                ISFSObject rule = result.GetSFSObject("intro");
                Transform join = _ui.transform.FindChild("QXZL_Join");
                _ui.deleTran = join;
                join.GetComponent<QXZL_Join>().Set_info(rule);
                break;
            case "haixuan_open":
                ISFSObject battleData_one = result.GetSFSObject("stageOneBattle");
                if (_ui.transform.FindChild("QXZL_Audition") == null)
                {
                    _ui.DeleteObJ();
                    UIManager.isClickScreen = false;
                    // The scene camera is turned off before the full-screen QXZL panel is loaded.
                    _System.Instance.SetScenceCamera(false, false);
                    _ui.GetLoadUI("QXZL", _ui.transform, "QXZL_Audition", false);
                }
                Transform ts=_ui.transform.FindChild("QXZL_Audition");
                _ui.deleTran = ts;
                ts.GetComponent<QXZL_Audition>().Set_ui(battleData_one);
                break;
            case "haixuan_end":
                ISFSObject over_data = result.GetSFSObject("stageOneResult");
                if (_ui.transform.FindChild("QXZL_Audition_Over") == null)
                {
                    _ui.DeleteObJ();
                    UIManager.isClickScreen = false;
                    _System.Instance.SetScenceCamera(false, false);
                    _ui.GetLoadUI("QXZL", _ui.transform, "QXZL_Audition_Over", false);
                }
                Transform ts2=_ui.transform.FindChild("QXZL_Audition_Over");
                _ui.deleTran = ts2;
                ts2.GetComponent<QXZL_Audition_Over>().Set_ui(over_data);
                break;
            case "juezhan_open":
                ISFSObject finalData = result.GetSFSObject("stageTwoBattle");
                if (_ui.transform.FindChild("QXZL_Final") == null)
                {
                    _ui.DeleteObJ();
                    UIManager.isClickScreen = false;
                    _System.Instance.SetScenceCamera(false, false);
                    _ui.GetLoadUI("QXZL", _ui.transform, "QXZL_Final", false);
                }
                Transform ts3=_ui.transform.FindChild("QXZL_Final");
                _ui.deleTran = ts3;
                ts3.GetComponent<QXZL_Final>().Set_ui(finalData);
                break;
        }
    }

    /// <summary>
    /// Enrollment succeeded: the button on the open QXZL_Join panel is switched with
    /// Change_btn(true), the joinbattle sound plays and the server tip is shown as a success toast.
    /// </summary>
    private void Set_Join(ISFSObject result)
    {
        UISystemManager.uiManager.transform.FindChild("QXZL_Join").GetComponent<QXZL_Join>().Change_btn(true);
        string tip = result.GetUtfString("tips");
        _System.music_manager.Play_effect(music_name.joinbattle, 1.0f, music_name.none);
        UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
    }

    /// <summary>
    /// Shows the server's tip for a role data update as a success toast.
    /// </summary>
    private void Set_Update_atrbility(ISFSObject result)
    {
        string tip = result.GetUtfString("tips");
        UISystemManager.uiManager.Load_Tx_Warming(tip, 1);
    }

    /// <summary>
    /// Handles HeroQuest replies. getMainData, getBuff and getReward all return main data, so they
    /// share Set_HeroMainUI, which picks the screen from the "state" field.
    /// </summary>
    void Set_HeroQuest(string msg,ISFSObject result)
    {
        switch(msg)
        {
            case "HeroQuest.getMainData":
            case "HeroQuest.getBuff":
            case "HeroQuest.getReward":
                Set_HeroMainUI(result);
                break;
            case "HeroQuest.startNewChallenge":
                Set_hero_challengestage(result);
                break;
            case "HeroQuest.challenge":
                Set_hero_battle(result);
                break;
            case "HeroQuest.getRanking":
                set_hero_rank(result);
                break;
            case "HeroQuest.challengeWithoutFightRecord":
                Set_OutBattle(result);
                break;
        }
    }

    /// <summary>
    /// "state" picks the screen: 1 is the main Hero_Challenge panel, 2 the stage panel, 3 the
    /// reward panel and 4 the buff panel. In every case, if an earlier lost battle stored a result
    /// in Hero_Challenge_FinalReward.haveresult, the final reward window then opens on top.
    /// </summary>
    private void Set_HeroMainUI(ISFSObject result)
    {
        int state = result.GetInt("state");
        UIManager _ui = UISystemManager.uiManager;
        switch(state)
        {
            case 1:
                // The main panel is loaded and filled only when it is absent, so a state 1 reply
                // while it is already open changes nothing. The switch loading indicator is
                // stopped only on this path.
                if (_ui.transform.FindChild("Hero_Challenge") == null)
                {
                    _ui.jump_ui = "hero_challenge";
                    _ui.DeleteObJ();
                    _ui.GetLoadUI(_ui.transform, "Hero_Challenge", false);
                    Transform ts=_ui.transform.FindChild("Hero_Challenge");
                    _ui.deleTran = ts;
                    ts.GetComponent<Hero_Challenge>().Set_ui(result);
                    UISwitchLoading.StopLoading();
                }
                break;
            case 2:
                Set_hero_challengestage(result);
                break;
            case 3:
                Set_herochallenge_reward(result);
                break;
            case 4:
                Set_herochallenge_buff(result);
                break;
        }
        if(Hero_Challenge_FinalReward.haveresult)
        {
            _ui.GetLoadWondows("Hero_Challenge/Hero_Challenge_FinalReward", 0, 0);
        }
    }

    /// <summary>
    /// The stage panel is reused when it is already open and loaded from the Hero_Challenge folder
    /// when it is not. Unlike the reward and buff panels, Set_ui is called every time, so repeat
    /// replies refresh it.
    /// </summary>
    private void Set_hero_challengestage(ISFSObject result)
    {
        UIManager ui = UISystemManager.uiManager;
        Transform ts = ui.transform.FindChild("Hero_ChallengeStage");
        if (ts == null)
        {
            ui.DeleteObJ();
            ui.jump_ui = "hero_challenge";
            ui.GetLoadUI("Hero_Challenge",ui.transform, "Hero_ChallengeStage",true);
            ts = ui.transform.FindChild("Hero_ChallengeStage");
            ui.deleTran = ts;
        }
        ts.GetComponent<Hero_ChallengeStage>().Set_ui(result);
    }

    /// <summary>
    /// A lost battle stores "failData" in static fields of Hero_Challenge_FinalReward for
    /// Set_HeroMainUI to show later. The battle coroutine starts only when "battlemsg" is not
    /// empty.
    /// </summary>
    private void Set_hero_battle(ISFSObject result)
    {
        bool battleStatus=result.GetBool("battleResult");
        if(!battleStatus)
        {
            Hero_Challenge_FinalReward.result = result.GetSFSObject("failData");
            Hero_Challenge_FinalReward.haveresult = true;
        }
        ISFSObject backData = result.GetSFSObject("battlemsg");
        if (backData.Size() > 0)
        {
            StartCoroutine(SetBattle(result));
        }
    }

    /// <summary>
    /// Resolves a challenge without a battle replay, then refreshes the main screen from
    /// "s_nextMainData" through Set_HeroMainUI.
    /// </summary>
    private void Set_OutBattle(ISFSObject result)
    {
        bool battleStatus=result.GetBool("battleResult");
        if(battleStatus)
        {
            int star=result.GetInt("s_getStar");
            // The star count from "s_getStar" becomes a string (star+"") to fill the localized win
            // text.
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hero_quest_text_win",star+""), 1);
        }
        else
        {
            // A loss stores the fail data, opens the final reward window and shows the loss toast
            // in style 2.
            Hero_Challenge_FinalReward.result = result.GetSFSObject("failData");
            Hero_Challenge_FinalReward.haveresult = true;
            UISystemManager.uiManager.GetLoadWondows("Hero_Challenge/Hero_Challenge_FinalReward", 0, 0);
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hero_quest_text_loose"), 2);
        }
        ISFSObject MainData = result.GetSFSObject("s_nextMainData");
        Set_HeroMainUI(MainData);
    }

    /// <summary>
    /// The reward panel gets data only when it is newly loaded; if it is already open, the reply
    /// leaves it unchanged.
    /// </summary>
    private void Set_herochallenge_reward(ISFSObject result)
    {
        UIManager ui = UISystemManager.uiManager;
        if (ui.transform.FindChild("Hero_ChallengeReward") == null)
        {
            ui.DeleteObJ();
            ui.jump_ui = "hero_challenge";
            ui.GetLoadUI("Hero_Challenge",ui.transform, "Hero_ChallengeReward",true);
            Transform ts=ui.transform.FindChild("Hero_ChallengeReward");
            ui.deleTran = ts;
            ts.GetComponent<Hero_ChallengeReward>().Set_ui(result);
        }
    }

    /// <summary>
    /// Same rule as the reward panel: the buff panel is loaded and filled only when no
    /// Hero_ChallengeBuff child exists yet.
    /// </summary>
    private void Set_herochallenge_buff(ISFSObject result)
    {
        UIManager ui = UISystemManager.uiManager;
        if (ui.transform.FindChild("Hero_ChallengeBuff") == null)
        {
            ui.DeleteObJ();
            ui.jump_ui = "hero_challenge";
            ui.GetLoadUI("Hero_Challenge",ui.transform, "Hero_ChallengeBuff",true);
            Transform ts=ui.transform.FindChild("Hero_ChallengeBuff");
            ui.deleTran = ts;
            ts.GetComponent<Hero_ChallengeBuff>().Set_ui(result);
        }
    }
}
