/*
 * Takes server responses as ISFSObject payloads and hands each one to a UI panel reached through
 * UISystemManager.uiManager, grouped by feature: relay caravan and reception, SmartEarn, mounts,
 * tasks, bag, friends, mail, country choice, legion war, dungeons, sweeping, and world and legion
 * bosses. Many handlers only forward the payload, but several send a follow-up request through
 * SendQuestionScenceInfo or Sendqestion, so a response can trigger a fresh fetch of the same view.
 * Handlers find optional panels by child name with FindChild and drop or cut short their work when
 * that panel is not open. Static fields such as SaoDang.perusetime, SaoDang.saodang_last,
 * DupHeroManager.choosenum and ScenceManager.isClickBossBattle are read or written here.
 * uiManager.jump_ui is set before a battle is started through the SetBattle coroutine.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Requests;
using Sfs2X.Util;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Match;

/// <summary>
/// 逻辑系统的接口，所有对服务器的请求，都需要通过NetWorld来发给服务器
/// </summary>
public partial class NetWorld : MonoBehaviour
{
    

    #region 车队
    void OnRelaySendCaravanResponse(ISFSObject result)
    {
        // The payload is not read; the caravan view is simply requested again with
        // "Relay.showCaravan".
        SendQuestionScenceInfo("Relay.showCaravan", false, true);
    }
    #endregion

    #region 接待系统
    void OnRelayShowReceiveFriend(ISFSObject result)
    {
        // No null check is made here, so yzUI must already exist when this response arrives.
        UISystemManager.uiManager.yzUI.SetJiedaiInfoFromSfs(result);
    }

    void OnRelayGetReward(ISFSObject result) 
    {
        // The whole response goes unparsed to the ShangduiUI component on the transform that
        // getShangduiTransfrom returns.
        UISystemManager.uiManager.yzUI.getShangduiTransfrom().GetComponent<ShangduiUI>().ShowSendingGetRewardTips(result);
    }

    void OnRelayReceiveFriendResponse(ISFSObject result)
    {
        // The order is: show the receive tip, request a fresh receive-friend list, then refresh
        // the money display. All three steps run whatever the response holds.
        UISystemManager.uiManager.yzUI.getJiedatTransfrom().GetComponent<JiedaiUI>().ShowRecvTips();
        _System.netWorld.SendQuestionScenceInfo("Relay.showReceiveFriend", false, true);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    #endregion

    #region SmartEarn
    void OnRelayGetSmartEarnPageResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseGetSmartEarnPage(result);
    }
    void OnRelaySmartEarnBuyResponse(ISFSObject result)
    {
        // Buy, bid and get-back-coin each call resetmoney after the panel update. Get-back-goods
        // below does not.
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnBuy(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    void OnRelaySmartEarnBidResponse(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnBid(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    void OnRelaySmartEarnGetBackCoin(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnGetBackCoin(result);
        UISystemManager.uiManager.yzUI.resetmoney();
    }
    void OnRelaySmartEarnGetBackGoods(ISFSObject result)
    {
        UISystemManager.uiManager.yzUI.OnResponseSmartEarnGetBackGoods(result);
    }
    void OnRelaySmartEarnGetBidInfo(ISFSObject result)
    {
        // A bid notification must pass yzUI, then "EasyEarn_UI", then "EasyEarnIng_UI". If any
        // link is missing, the notification is dropped, so only an open bidding sub-panel is
        // updated.
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform yzUI = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI");
            if (yzUI != null)
            {
                Transform yzIngUI = yzUI.FindChild("EasyEarnIng_UI");
                if (yzIngUI != null)
                {
                    yzIngUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyUpdateNewBid(result);
                }
            }
        }
    }
    #endregion SmartEarn

    #region 坐骑
    void OnRelayGetMountInfo(ISFSObject result)
    {
        // Mount responses reach only the RideUI on a "Ride_UI" child of yzUI. Without that child
        // they are discarded.
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform yzUI = UISystemManager.uiManager.yzUI.transform.FindChild("Ride_UI");
            if (yzUI != null)
            {
                yzUI.GetComponent<RideUI>().OnResponseGetMountInfo(result);
            }
        }
    }
    void OnRelayUpgradeMount(ISFSObject result)
    {
        if (UISystemManager.uiManager.yzUI != null)
        {
            // Money is refreshed before the Ride_UI lookup, so an upgrade updates the money
            // display even when the ride panel is closed.
            UISystemManager.uiManager.yzUI.resetmoney();
            Transform yzUI = UISystemManager.uiManager.yzUI.transform.FindChild("Ride_UI");
            if (yzUI != null)
            {
                yzUI.GetComponent<RideUI>().OnResponseUpgradeMount(result);
            }
        }
    }
    void OnRelayChangeMountShape(ISFSObject result)
    {
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform yzUI = UISystemManager.uiManager.yzUI.transform.FindChild("Ride_UI");
            if (yzUI != null)
            {
                yzUI.GetComponent<RideUI>().OnResponseChangeMountShape(result);
            }
        }
    }
    void OnRelayGetMountShape(ISFSObject result)
    {
        if (UISystemManager.uiManager.yzUI != null)
        {
            Transform yzUI = UISystemManager.uiManager.yzUI.transform.FindChild("Ride_UI");
            if (yzUI != null)
            {
                // The shape-list response is routed to OnResponseChooseShow, not to a method named
                // after this handler.
                yzUI.GetComponent<RideUI>().OnResponseChooseShow(result);
            }
        }
    }
    #endregion 坐骑

    #region 任务系统
    void SetTask(ISFSObject result)
    {
        UISystemManager.uiManager.taskUI.GetTask(result);
    }
    #endregion
    #region 活动任务
    private void SetActiveMission(ISFSObject result) 
    {
        UISystemManager.uiManager.ActiveMissionUI.SetInfo(result);
    }
    void getDrawNum(ISFSObject result)
    {
        // The index and the count are delivered by Unity SendMessage, which finds "GetDrawNum" and
        // "SetDrawTime" by name at runtime. Renaming those receiver methods therefore breaks
        // delivery without a compile error.
        int id = result.GetInt("lotteryIndex");
        UISystemManager.uiManager.ActiveMissionUI.SendMessage("GetDrawNum", id);
        int count = result.GetInt("lotteryCount");
        UISystemManager.uiManager.ActiveMissionUI.SendMessage("SetDrawTime", count);

    }
    void GetDrawReward(ISFSObject result)
    {
        string tips = result.GetUtfString("tips");
        // The server supplies the tip text ready to show, and it is displayed unchanged.
        UISystemManager.uiManager.Load_Tx_Warming(tips, 1);        
    }
    #endregion
    #region 背包系统
    void OnToolGetListResponse(ISFSObject result)
    {
        //先把读取回来的背包数据存下
        UISystemManager.uiManager.bagUI.SetDataFromSfs(result);
        // 更新背包界面
        UISystemManager.uiManager.bagUI.UpdateShowData();
    }

    void OnToolSellResponse(ISFSObject result)
    {
        // The payload is ignored; the bag only learns that the sale finished.
        UISystemManager.uiManager.bagUI.OnDoneSell();
    }

    void OnToolUseResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnDoneUse(result);
    }

    void OnToolGetCompoundInfoResponse(ISFSObject result) 
    {
        UISystemManager.uiManager.bagUI.OnGetCompoundInfoResponse(result);
    }

    void OnToolGetCompoundHeroInfoResponse(ISFSObject result)
    {
        UISystemManager.uiManager.bagUI.OnToolGetCompoundHeroInfoResponse(result);
    }
    void Tool_getComppoundHeroCipe(ISFSObject result)
    {
        // The method name is kept exactly as spelled in bagUI, so the two names must stay in step.
        UISystemManager.uiManager.bagUI.Tool_getComppoundHeroCipe(result);
    }
    void OnToolCompoundToolResponse(ISFSObject result) 
    {
        UISystemManager.uiManager.bagUI.OnCompoundToolResponse(result);
    }
    void OnCompoundZQ(ISFSObject result)
    {
        // The "msg" tip is shown first. The same response then goes through the bag's normal
        // tool-compound handling, exactly as in OnToolCompoundToolResponse.
        string message = result.GetUtfString("msg");
        UISystemManager.uiManager.Load_Tx_Warming(message, 1);
        UISystemManager.uiManager.bagUI.OnCompoundToolResponse(result);
    }
    #endregion
    #region 好友系统
    void OnFriendGetFriendList(ISFSObject result)
    {
        // 更新好友界面
        UISystemManager.uiManager.friendUI.SetFriendList(result);
        // Each list handler follows three steps: store the list, rebuild the shown list, then pass
        // the same result to UpdateCurrentData. Unlike the delete and add handlers, there is no
        // check that friendUI exists.
        UISystemManager.uiManager.friendUI.UpdateShowList();
        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
    }
    void OnFriendDeleteFriend(ISFSObject result)
    {
        // A UnityEngine.Object in a condition is false both for null and for a destroyed object,
        // so a closed friend panel skips the update.
        if (UISystemManager.uiManager.friendUI)
        {
            UISystemManager.uiManager.friendUI.DeleteItem();
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }
    void OnFriendSendAddRequest(ISFSObject result)
    {
        string message = result.GetUtfString("msg");
        if (UISystemManager.uiManager.friendUI)
        {
            // The message box is parented to the friend panel and gets the string "RereshList"
            // spelled exactly as here. A null or empty msg is still passed through in this
            // handler.
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, message, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }
    void OnFriendApplyRequestBatch(ISFSObject result)
    {
        string message = result.GetUtfString("msg");
        // In the batch handlers, a null or empty msg skips both the message box and
        // UpdateCurrentData, so the friend panel is left unchanged.
        if (UISystemManager.uiManager.friendUI && message != null && message.Length > 0)
        {
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, message, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }
    void OnFriendSendRequestBatch(ISFSObject result)
    {
        string message = result.GetUtfString("msg");
        if (UISystemManager.uiManager.friendUI && message != null && message.Length > 0)
        {
            UISystemManager.uiManager.MessageBox(UISystemManager.uiManager.friendUI.transform, message, "RereshList");
            UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        }
    }
    void OnFriendApproveAddRequest(ISFSObject result)
    {

    }
    void OnFriendGetRequestList(ISFSObject result) 
    {
        // 更新好友界面
        UISystemManager.uiManager.friendUI.SetRequestList(result);
        UISystemManager.uiManager.friendUI.UpdateShowList();
        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
        
        
    }
    void OnFriendGetRecommendList(ISFSObject result)
    {
        // 更新好友界面
        UISystemManager.uiManager.friendUI.SetRecommendList(result);
        UISystemManager.uiManager.friendUI.UpdateShowList();
        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
    }

    void OnFriendChatToUser(ISFSObject result)
    {
        Debug.Log("OnFriendChatToUser");
        // 更新好友界面
        UISystemManager.uiManager.friendUI.OnResponseChatToUser(result);
    }

    void OnFriendVisitFriend(ISFSObject result)
    {
        // With no scene loaded, the city is first built from this same response. With a scene
        // already loaded, only the visit panel is filled.
        if (_System.scence == null)
            LoadCity(result);

        UISystemManager.uiManager.visitUI.SetDataFromSfs(result);
        UISystemManager.uiManager.visitUI.UpdateData();
    }

    void OnFriendCompareHero(ISFSObject result)
    {
        // The shown role model is destroyed and the battle camera switched off before the
        // comparison panel is filled. This way the compare view does not draw over a live model.
        _System.battle.showRole.DestroyShoeRoleMod();
        _System.Instance.SetBattleCamera(false);
        UISystemManager.uiManager.visitCompareUI.SetDataFromSfs(result);
        UISystemManager.uiManager.visitCompareUI.UpdateShowData();
    }

    void OnFriendGetOptionInfo(ISFSObject result)
    {
        // The option box is built only if uiManager.OptionBoxSaveData was stored before the
        // request. That saved data supplies the parent transform.
        if (UISystemManager.uiManager.OptionBoxSaveData != null)
        {
            OptionBoxCommon.SaveData OptionBoxSaveData = UISystemManager.uiManager.OptionBoxSaveData;
            GameObject uiPrefabRes = Resources.Load("UI/Common/Option_Box_Common") as GameObject;
            GameObject uiPrefab = GameObject.Instantiate(uiPrefabRes.transform.gameObject) as GameObject;
            // Renaming to the prefab name removes the "(Clone)" suffix that Instantiate adds, so
            // later lookups by name find the box.
            uiPrefab.name = uiPrefabRes.name;
            uiPrefab.transform.parent = OptionBoxSaveData.parent;//设置父
            // Setting transform.parent keeps the world transform, so the prefab's local scale and
            // position are copied again to place the box inside its new parent.
            uiPrefab.transform.localScale = uiPrefabRes.transform.localScale;
            uiPrefab.transform.localPosition = uiPrefabRes.transform.localPosition;
            bool isFriend = result.GetBool("isFriend");//得到是不是好友
            // A friend gets the friend option set; anyone else gets the show set.
            OptionBoxCommon.OptionType isThisOptionType = isFriend ? OptionBoxCommon.OptionType.friend : OptionBoxCommon.OptionType.show;
            uiPrefab.transform.GetComponent<OptionBoxCommon>().SetData(OptionBoxSaveData, isThisOptionType);
            uiPrefab.transform.GetComponent<OptionBoxCommon>().UpdateData();
            uiPrefabRes = null;
            // The layer is set last, after SetData and UpdateData, so the whole box ends up on
            // GameLayer.Tip.
            UISystemManager.uiManager.setlayer(uiPrefab.transform, GameLayer.Tip); 
        }
    }
    void OnFriendClearRequest(ISFSObject result)
    {
        // 更新好友界面
        UISystemManager.uiManager.friendUI.ClearRequestList();
        UISystemManager.uiManager.friendUI.UpdateShowList();
        UISystemManager.uiManager.friendUI.UpdateCurrentData(result);
    }
    #endregion
    #region 邮件系统
    void OnEmailGetFirendList(ISFSObject result)
    {
        // 更新邮件界面
        UISystemManager.uiManager.mailUI.SetFriendList(result);
    }

    void OnEmailGetMailListReceive(ISFSObject result)
    {
        // 更新邮件界面
        UISystemManager.uiManager.mailUI.InboxSetList(result);
    }
    void OnEmailGetMailListSend(ISFSObject result)
    {
        // 更新邮件界面
        UISystemManager.uiManager.mailUI.SetOutboxList(result);
    }
    void OnEmailReadMail(ISFSObject result)
    {
        // 更新邮件界面
        UISystemManager.uiManager.mailUI.SetContentData(result);
    }
    void OnEmailDeleteMail(ISFSObject result)
    {
        // Delete, attachment collection and send each ignore the payload and only report success
        // to mailUI.
        UISystemManager.uiManager.mailUI.OnDeleteItemSuccess();
    }
    void OnEmailGetMailTool(ISFSObject result)
    {
        UISystemManager.uiManager.mailUI.InboxUIOnGetAttachmentSuccess();
    }
    void OnEmailSendMail(ISFSObject result) 
    {
        UISystemManager.uiManager.mailUI.OnSendMailSucc();
    }
    #endregion
    #region 添加2周防是白名单国家

    void set_country(ISFSObject _result) 
    {
        // A false or missing success flag only logs; nothing else changes.
        Debug.Log(_result.GetBool("isSuccess"));
        if (_result.GetBool("isSuccess")) 
        {
            //获取玩家主城的国家信息
           UISystemManager.uiManager.mainInfo.set_contry(_System.gamedate.GetMainDate().contryId);
            UISystemManager.uiManager.transform.FindChild("GuideDES").SendMessage("goto_strong");
            // Money is refreshed only while "Main_UI" is a child of the UI root.
            if (UISystemManager.uiManager.transform.FindChild("Main_UI") != null) { UISystemManager.uiManager.mainInfo.update_money(); }
           
        }
                
            
    }

    #endregion


   #region 军团战

    void OnResponseGetLegionWarState(ISFSObject result)
    {

        int state = result.GetInt("legionWarState");
        Debug.Log(result.GetInt("legionWarState"));

        // The whole response, including legionWarState, is handled by armyWar.
        UISystemManager.uiManager.armyWar.HandleGetRegionWarStateRequest(result);
    }
    void OnResponseGetLegionWarLegionRanking(ISFSObject result)
    {
        UISystemManager.uiManager.armyWar.HandleGetArmyListRequest(result);
    }

    void OnResponseGetLegionWarPersonalRanking(ISFSObject result)
    {
        
        UISystemManager.uiManager.armyWar.HandleGetPersonalListRequest(result);
    }

    void OnResponseGetLegionWarList(ISFSObject result)
    {
        // HandleChoosingRequest runs synchronously between the two SetLoading calls, so both calls
        // happen in the same frame around it.
        SetLoading(true);
        UISystemManager.uiManager.armyWar.HandleChoosingRequest(result);
        SetLoading(false);
    }

    void OnResponseChooseLegionWarRival(ISFSObject result)
    {
    }

    void OnResponseLegionWarGetFightData(ISFSObject result)
    {
        ISFSObject battleresult = result.GetSFSObject("battlemsg");
        // A non-empty battlemsg means a fight took place. jump_ui is set to "legionwar" before the
        // coroutine starts, and SetBattle receives the full result, not just battlemsg. An empty
        // battlemsg means there is no fight, so the war state is requested again.
        if (battleresult.Size() > 0)
        {
            UISystemManager.uiManager.jump_ui = "legionwar";
            StartCoroutine(SetBattle(result));
        }
        else {
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", false, true);
        }
    }

    void OnResponseGetLegionWarResult(ISFSObject result)
    {
        UISystemManager.uiManager.armyWar.HandleGetLegionWarResult(result);
    }


    void OnResponseLegionWarRequest(ISFSObject result)
    {

        string msgType = result.GetUtfString("msgType");
        
        // msgType selects the kind of push message. Every case except "sendData" clears the
        // loading state first, and unknown types are ignored.
        switch (msgType)
        {
            case "sendData":
                Transform armyWarUI = UISystemManager.uiManager.transform.FindChild("Armywar");
                if (armyWarUI == null)
                {
                }
                else
                {
                    // The attack and defend numbers reach the Waring_UI panel only if "Armywar" is
                    // under the UI root, armyWar is set, and its "Waring_UI" child exists.
                    int attack = result.GetInt("attack");
                    int defend = result.GetInt("defend");
                    if (UISystemManager.uiManager.armyWar != null)
                    {
                        Transform Waring_UI = UISystemManager.uiManager.armyWar.transform.FindChild("Waring_UI");
                        if (Waring_UI != null)
                        {
                            Waring_UI.GetComponent<ArmywarWaringUI>().OnResponseChooseChangeNotify(attack, defend);
                        }
                    }
                }
                break;
            case "battleResult":
                _System.netWorld.SetLoading(false);
                Transform armyWarUI1 = UISystemManager.uiManager.transform.FindChild("Armywar");
                if (armyWarUI1 != null)
                {
                    UISystemManager.uiManager.armyWar.HandleBattleResultRequest(result);
                }

                break;
            case "battleSelect":
                _System.netWorld.SetLoading(false);
                Transform armyWarUI2 = UISystemManager.uiManager.transform.FindChild("Armywar");
                if (armyWarUI2 != null)
                {
                    // "Waring_UI" takes precedence. When it is open, the choose list is fetched
                    // again. Only when it is absent and "Signup_UI" is open is the war state
                    // requested.
                    if (armyWarUI2.FindChild("Waring_UI") != null)
                    {
                        armyWarUI2.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().GetChooseList();
                    }
                    else if (armyWarUI2.FindChild("Signup_UI") != null)
                    {
                        SendQuestionScenceInfo("LegionWar.getLegionWarState", false, true);
                    }
                }
                break;
            case "battleClose":
                _System.netWorld.SetLoading(false);
                if (UISystemManager.uiManager.transform.FindChild("Armywar"))
                {
                    UISystemManager.uiManager.armyWar.HandleBattleCloseRequest(result);
                }
                break;
            case "battleOpen":
                _System.netWorld.SetLoading(false);
                Transform armyWarUI3 = UISystemManager.uiManager.transform.FindChild("Armywar");
                if (armyWarUI3 != null)
                {
                    if (armyWarUI3.FindChild("Waring_UI") != null)
                    {
                        armyWarUI3.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().GetChooseList();
                    }
                    else if (armyWarUI3.FindChild("Signup_UI") != null)
                    {
                        SendQuestionScenceInfo("LegionWar.getLegionWarState", false, true);
                    }
                }
                else
                {
                    // When Armywar is not open, a single ArmywarTips pop-up is created. During a
                    // battle its confirm button is hidden recursively, and the cancel button is
                    // moved to local (-10.3, -60, 0) so it sits alone.
                    if (BattlerUI.inbattle)
                    {
                        Transform tipsWarUI = UIManager.CreateAssestUnique("UI/Armywar/ArmywarTips", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI);
                        tipsWarUI.FindChild("Confirm_Btn").gameObject.SetActiveRecursively(false);
                        tipsWarUI.FindChild("Cancel_Btn").localPosition = new Vector3(-10.3f, -60f, 0f);
                    }
                    else
                    {
                        Transform tipsWarUI = UIManager.CreateAssestUnique("UI/Armywar/ArmywarTips", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI);
                    }
                }
                break;
            default:
                break;
        }
    }

    void OnResponseDungeonsGetMasterInfo(ISFSObject result) 
    {
        UISystemManager.uiManager.duplicate.SetInnerCityMasterInfo(result);
    }

    void Set_Dungeons_attackHeroDungeons(ISFSObject result) 
    {
        // The battle coroutine starts first. A nextDifficultyLevel of -1 keeps the current
        // choosenum, and any other value replaces it; for example, 3 sets DupHeroManager.choosenum
        // to 3.
        StartCoroutine(SetBattle(result));
        int choosenum = result.GetInt("nextDifficultyLevel");
        if (choosenum != -1) { DupHeroManager.choosenum = choosenum; }
    }

    void OnResponseDungeonsAttackHeroDungeonsBatch(ISFSObject result) 
    {
        string[] message = result.GetUtfStringArray("msgs");

        // The opened difficulty level is applied before the tips and kill marks, so the items
        // being marked already reflect the new level.
        UISystemManager.uiManager.heroDungeons.SetOpend(result.GetInt("openedDifficultyLevel"));

        int[] kills = result.GetIntArray("kills");

        if (message != null) 
        {
            StartCoroutine(DelayShowTips(message));
        }

        if (kills != null) 
        {
            // Each killed id is set to status 2; for example, kills [4, 7] become SetItemStatus(4,
            // 2) and SetItemStatus(7, 2).
            foreach (int chang in kills) 
            {
                UISystemManager.uiManager.heroDungeons.SetItemStatus(chang, 2);
                
            }
        }
        // The "fail" key is optional. When it is present, the dungeon item with that id is clicked
        // programmatically.
        if (result.ContainsKey("fail")) 
        {
            UISystemManager.uiManager.heroDungeons.ClickItem(result.GetInt("fail"));
        }

    }


    IEnumerator DelayShowTips(string[] msgs) 
    {
        Debug.Log(msgs.Length);
            if(msgs==null)
                yield break;
        // The first tip appears after 1.5 s and each later one 0.5 s after the previous one, so
        // three tips show at 1.5, 2.0 and 2.5 s. The coroutine stops early if this MonoBehaviour
        // is destroyed or its GameObject is deactivated.
        yield return new WaitForSeconds(1.5f);

        foreach(string msg in msgs)
        {
            UISystemManager.uiManager.Load_Tx_Warming(msg, 1);
            yield return new WaitForSeconds(0.5f);
        }
    }

    void OnResponseDungeonsAttackMaster(ISFSObject result) 
    {
        // The attack loading screen is shown before the battle coroutine starts.
        UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.transform, "Loading_atk", false);

        StartCoroutine(SetBattle(result));
    }


    void OnResponseDungeonsCheckHaveOwnCity(ISFSObject result) 
    {
        bool isOwn = result.GetBool("isOwn");


        // A player who owns a city gets confirm box type 2. Otherwise the view is cleared, jump_ui
        // is set to "fuben", and the attack on the clicked city is sent again at once with
        // giveupOwn true.
        if (isOwn)
        {
            UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity").GetComponent<InnerCity>().ShowConfirmBox(2);
        }
        else 
        {
            _System.battle.showRole.DestroyShoeRoleMod();
            _System.Instance.SetBattleCamera(false);
            UISystemManager.uiManager.jump_ui = "fuben";
            UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.transform, "Loading_atk", false);
            Sfs2X.Entities.Data.ISFSObject data = new Sfs2X.Entities.Data.SFSObject();
            data.PutInt("mainId", Duplicate.ClickChengID);
            data.PutBool("giveupOwn", true);
            _System.netWorld.Sendqestion("Dungeons.attackMaster",data);
        }

    }

    void showFeastArmyResult(ISFSObject result)
    {
        // The window is loaded, then looked up again by name. If the lookup fails, the result is
        // logged and discarded.
        UISystemManager.uiManager.GetLoadWondows("Activity/FeastArmy_UI", 0f, 0f);

        Transform FeastUI = UISystemManager.uiManager.transform.FindChild("FeastArmy_UI");
        if (FeastUI == null)
        {
            Debug.Log("找不到犒賞三軍界面");
            return;
        }
        FeastUI.GetComponent<Activity_Part_Manager>().SetFeast(result);
    }

    void getFeastArmyResult(ISFSObject result)
    {
        int ration = result.GetInt("ration");
        // The ration amount becomes the argument of the localized "gaoshang_text_get_junliang"
        // text.
        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("gaoshang_text_get_junliang", ration.ToString()), 1);
    }

    void OnResponseDungeonsGetHeroDungeonsPage(ISFSObject result) 
    {
        UISystemManager.uiManager.heroDungeons.transform.GetComponent<DupHeroManager>().SetDataFromSfs(result);
    }

    /// <summary>
    /// 设置掃蕩界面
    /// </summary>
    /// <param name="result">Result.</param>
    void Set_con_battle(ISFSObject result)
    {
        // Sweep data is applied only while a "SaoDang" child exists; otherwise it is logged and
        // dropped.
        if (UISystemManager.uiManager.transform.FindChild("SaoDang") == null)
        {
            Debug.Log("找不到掃蕩界面");
            return;
        }
        UISystemManager.uiManager.SaoDang.SetInfo(result);

    }
    /// <summary>
    /// 设置单次掃蕩
    /// </summary>
    /// <param name="result">Result.</param>
    void Set_SaoDang_Once(ISFSObject result)
    {
        // The current count is the key for the next Add, so keys run 0, 1, 2… as results are
        // stored.
        int k = UISystemManager.uiManager.saodang_list.Count;
        if (result.ContainsKey("perUseTime"))
        {
            int inttimes = result.GetInt("perUseTime");
            // The static per-use time is updated, and the change announced, only when the server
            // value differs.
            if (inttimes != SaoDang.perusetime)
            {
                SaoDang.perusetime = inttimes;
                UISystemManager.uiManager.SetChange_SaodangTimes();
            }
        }
        // When saodang_last is set, this one result is not stored and the flag is cleared, so the
        // next result is stored again.
        if (!SaoDang.saodang_last)
        {
            UISystemManager.uiManager.saodang_list.Add(k, result);
        }
        else
        {
            SaoDang.saodang_last = false;
        }
        // With the sweep panel closed, only the main money display is refreshed. The result stays
        // stored in saodang_list.
        if (UISystemManager.uiManager.transform.FindChild("SaoDang") == null)
        {
            if (UISystemManager.uiManager.transform.FindChild("Main_UI") != null)
            {
                UISystemManager.uiManager.mainInfo.update_money();
            }
            return;
        }
        // The panel is driven from here only when sao_count is 0. In that case one ration is taken
        // off the local _ration before SaoDang_Once shows the result.
        if (UISystemManager.uiManager.SaoDang.sao_count == 0)
        {
            UISystemManager.uiManager.SaoDang._ration--;
            UISystemManager.uiManager.SaoDang.SaoDang_Once(result);
        }

    }
    /// <summary>
    /// 设置掃蕩
    /// </summary>
    /// <param name="result">Result.</param>
    void Set_SaoDang_All(ISFSObject result)
    {
        // time_can_go is cleared before the panel check, so it is reset even when the sweep panel
        // is missing.
        SaoDang.time_can_go = false;
        if (UISystemManager.uiManager.transform.FindChild("SaoDang") == null)
        {
            Debug.Log("找不到掃蕩界面");
            return;
        }
        // set_quickly is called before SaoDangAll gets the results.
        UISystemManager.uiManager.SaoDang.set_quickly();
            UISystemManager.uiManager.SaoDang.SaoDangAll(result);

    }
    void get_full_reward()
    {

        (UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity")).GetComponent<InnerCity>().close_full_reward();
    }

    #endregion 


    #region 世界BOSS

    void OnResponseworldBossRequest(ISFSObject result)
    {
        // While a boss battle has been clicked, world boss pushes are dropped completely.
        if (ScenceManager.isClickBossBattle)
        {
            return;
        }
        Transform UIRoot = UISystemManager.uiManager.transform;

        // Because && binds tighter than ||, this reads: the own boss is shown on Main_UI, or the
        // visited friend's boss is shown on Visit_UI. In both cases no "BattlerUI" may be open.
        if (_System.gamedate.isShowBoss() && UIRoot.FindChild("Main_UI") != null && UIRoot.FindChild("BattlerUI") == null || _System.gamedate.isShowBoss(ScenceManager.accessfrienduserID, ScenceManager.accessfriendroleID) && UIRoot.FindChild("Visit_UI") != null && UIRoot.FindChild("BattlerUI") == null)
        {
            string msgType = result.GetUtfString("msgType");
            switch (msgType)
            {
                case "activityOpen":
                    // On open, the boss info is requested with rankType 0.
                    ISFSObject outData = new SFSObject();
                    outData.PutInt("rankType", 0);
                    Sendqestion("WorldBoss.getWorldBossInfo", outData);
                    break;
                case "activityUpdate":
                    UISystemManager.uiManager.worldBoss.GetBossInfo();
                    break;
                case "activityClose":
                    SendQuestionScenceInfo("WorldBoss.getWorldBossDeadRewardInfo", false, true);
                    break;
            }
        }
    }
    #endregion 世界BOSS

    #region 军团BOSS
    void OnResponselegionBossRequest(ISFSObject result)
    {
        // The same click guard is used here, but later steps do not check which panels are open.
        // Open and close pop-ups appear on any screen.
        if (ScenceManager.isClickBossBattle)
        {
            return;
        }
        Transform UIRoot = UISystemManager.uiManager.transform;
        string tips = result.GetUtfString("tips");
        string actionType = result.GetUtfString("msgType");
        switch (actionType)
        {
            case "activityOpen":
                Transform popUps = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
                PopUps popUpsScript = popUps.GetComponent<PopUps>();
                // Open and close pop-ups differ only in the button text key and the ActionType
                // passed to InitInfo. Both show the server's tips text.
                popUpsScript.InitInfo(MutliLanguage.GetText("windos_label_i_know"), "chance", tips, PopUps.EnType.singleType, PopUps.EnScence.Scenc, PopUps.ActionType.activityOpen);
                break;
            case "activityUpdate":
                // The legion boss info is fetched again only while "ArmyBossInfo" is open.
                if (UIRoot.FindChild("ArmyBossInfo"))
                {
                    SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", false, true);
                }
                break;
            case "activityClose":
                Transform popUp = UISystemManager.uiManager.GetComponent<PopUpsManager>().InstancePopUps();
                PopUps popUpScript = popUp.GetComponent<PopUps>();
                popUpScript.InitInfo(MutliLanguage.GetText("comm_btn_confirm"), "chance", tips, PopUps.EnType.singleType, PopUps.EnScence.Scenc, PopUps.ActionType.activityClose);
                break;
        }
    }
    #endregion 军团BOSS
}
