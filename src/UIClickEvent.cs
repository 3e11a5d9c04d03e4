/*
 * Dispatches UI button clicks to per-screen handlers. OnClick picks a handler from the type field
 * and passes it the clicked GameObject's name. Each handler matches that name against fixed,
 * case-sensitive strings, then opens or closes panels, switches tabs or sends server requests
 * through _System.netWorld. Handlers find their panel by climbing a fixed number of parents with
 * GetTransfomParent, so each button must sit at the expected depth in its hierarchy. Most close
 * buttons end in ClickClose. Shared state lives in statics and in singletons such as
 * UISystemManager.uiManager, whose jump_ui string records where to return after a battle or
 * sub-screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class UIClickEvent : MonoBehaviour
{
#region 枚举
    /// <summary>
    /// Each value selects one handler in OnClick; the value set on a button decides which group of
    /// names its GameObject name is matched against.
    /// </summary>
    public enum UIClickType
    {
        bag,
        djt,
        friend,
        gd,
        main,
        ranking,
        chat,
        battler,
        yz,
        sbf,
        xb,
        army,
        task,
        daytask,
        xsbd,
        update
    }
#endregion

    /// <summary>
    /// Set per button instance; OnClick switches on it.
    /// </summary>
    public UIClickType type;
    /// <summary>
    /// Static, so one flag is shared by every click component: the main-screen "close" button plays
    /// its closing animation only while this is true.
    /// </summary>
    private static bool gift_type;
    /// <summary>
    /// Name of the child whose sprite alpha GetCheck reads to decide whether a tab is already
    /// selected.
    /// </summary>
    public string checkmark = "Checkmark";


    /// <summary>
    /// Entry point for a button click. The GameObject's name, not a label, is the key each handler
    /// switches on. Two buttons with the same name and type therefore behave identically.
    /// </summary>
    public void OnClick()
    {
        // Stored in a static, so it holds the time of the latest click across all instances.
        clickTime = Time.time;
        switch (type)
        {
            case UIClickType.bag: ClickBagEvent(this.transform.name); break;
            case UIClickType.djt: ClickDJTEvent(this.transform.name); break;
            case UIClickType.main: ClickMainEvent(this.transform.name); break;
            case UIClickType.friend: ClickFriendEvent(this.transform.name); break;
            case UIClickType.gd: ClickGlEvent(this.transform.name); break;
            case UIClickType.ranking: ClickRankingEvent(this.transform.name); break;
            case UIClickType.chat: ClickChatEvent(this.transform.name); break;
            // The battle handler yields while loading, so it must run as a coroutine on this
            // component; destroying the component's object stops it midway.
            case UIClickType.battler: StartCoroutine(ClickBattler(this.transform.name)); break;
            case UIClickType.yz: ClickYZEvent(this.transform.name); break;
            case UIClickType.sbf: ClickSBFEvent(this.transform.name); break;
            case UIClickType.xb: ClickXBEvent(this.transform.name); break;
            case UIClickType.army: ClickArmy(this.transform.name); break;
            case UIClickType.task: ClickTask(this.transform.name); break;
            case UIClickType.daytask: ClickDayTask(this.transform.name); break;
            case UIClickType.xsbd: ClickXSBD(this.transform.name); break;
            case UIClickType.update: ClickUpdate(this.transform.name); break;
            default: break;
        }
    }

    #region 背包界面处理
    /// <summary>
    /// Bag screen: the close button is a direct child of the panel, and the tab buttons reload the
    /// bag list for one tool category.
    /// </summary>
    void ClickBagEvent(string name)
    {
        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
            case "Switch_Btn_Equip":
                // GetCheck is true unless the tab's Checkmark sprite is fully transparent, so
                // clicking the already-selected tab returns without re-requesting the list.
                if (GetCheck())
                    return;//特殊处理
                BagManager.GetBagList(BagManager.ToolType.equitment);
                break;
            case "Switch_Btn_Tool":
                if (GetCheck())
                    return;
                BagManager.GetBagList(BagManager.ToolType.tool);
                break;
            case "Switch_Btn_Material":
                if (GetCheck())
                    return;
                BagManager.GetBagList(BagManager.ToolType.material);
                break;
            case "Switch_Btn_Jewl":
                if (GetCheck())
                    return;
                BagManager.GetBagList(BagManager.ToolType.jewel);
                break;
        }
    }
    #endregion
    #region 大将堂处理
    /// <summary>
    /// Great-general hall: the close button sits two levels below the panel, and every other button
    /// is a tab whose name is also the name of the sub-panel to load.
    /// </summary>
    private void ClickDJTEvent(string name)
    {
        switch (name)
        {
            case "Close":
                // The hall is told to close its display before the generic close runs.
                UISystemManager.uiManager.djtUI.close_show(true);
                Transform tran_close = GetTransfomParent(transform, 2);
                ClickClose(tran_close);
                break;
            default:
                if (GetCheck())
                    return;//特殊处理
                // Tab buttons sit three levels below the container that receives the new
                // sub-panel; the old content is deleted first so only one sub-panel is present.
                Transform tran_foo = GetTransfomParent(transform, 3);
                UISystemManager.uiManager.djtUI.DeleteObject();
                UISystemManager.uiManager.GetLoadUI(tran_foo.name, tran_foo, name);
                break;
        }
    }
    #endregion

    #region 主界面处理
    /// <summary>
    /// Main screen: most buttons either send a named server request, whose reply is expected to
    /// open the matching screen, or load a UI directly through the UI manager.
    /// </summary>
    private void ClickMainEvent(string name)
    {
        UIManager uimanager = UISystemManager.uiManager;
        switch (name)
        {
            case "event":
                break;
            case "gift":
                break;
            case "task":
                _System.netWorld.SendQuestionScenceInfo("Task.getTaskList");
                break;
            case "day_task":
                _System.netWorld.SendQuestionScenceInfo("Task.getDailyTaskList");
                break;
            case "mail":
                UISystemManager.uiManager.CreateUIName("Mail");
                break;
            case "Seting":
                // Loads the settings window from "Login/Set" at offset 0,0.
                uimanager.GetLoadWondows("Login/Set", 0f, 0f);
                NetWorld.OneType = 1;
                break;
            case "close_set":
                // The parent must carry a ReturnLogin component, whose SetCloseSet coroutine
                // handles closing the settings panel.
                StartCoroutine(transform.parent.GetComponent<ReturnLogin>().SetCloseSet());
                break;
            case "chat":
                // The current screen is removed before the chat UI loads, and deleTran records the
                // new chat transform for later removal. The scene camera is turned off while the
                // full-screen UI is open.
                uimanager.DeleteObJ();
                uimanager.GetLoadUI(uimanager.transform, "_Chat");
                uimanager.deleTran = uimanager.chatUI.transform;
                _System.Instance.SetScenceCamera(false);
                NetWorld.OneType = 1;
                break;
            //赌场
            case "Gambling":
                // Same sequence as chat: clear, load, remember the transform for deletion, disable
                // the scene camera.
                uimanager.DeleteObJ();
                uimanager.GetLoadUI(uimanager.transform, "Gambling");
                uimanager.deleTran = uimanager.GamblingUI.transform;
                _System.Instance.SetScenceCamera(false);
                NetWorld.OneType = 1;
                break;
            case "treasure":
                _System.netWorld.SendQuestionScenceInfo("XunBao.showXunbao");
                break;
            case "findHero":
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_XJ, jump_from.None);
                break;
            case "legion":
                _System.netWorld.SendQuestionScenceInfo("Legion.isInLegion");
                break;
            case "close":
                Debug.Log(gift_type);
                // The flag is cleared before the coroutine starts, so a second click during the
                // 0.9 second animation does nothing.
                if(gift_type)
                {
                    gift_type = false;
                    StartCoroutine(Windows_Close(0.9f));
                }
                break;
            case "Prepaid":
                break;
            case "freshman_book":
                _System.netWorld.SendQuestionScenceInfo("Task.getActiviteTaskList");
                // Any world-boss info panel under the UI root is destroyed so it does not stay
                // over the newcomer-guide screen.
                if (UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI"))
                    Destroy(UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI").gameObject);
                NetWorld.OneType = 1;
                _System.Instance.SetScenceCamera(false);
                break;
                case "friend":
                _System.netWorld.SendQuestionScenceInfo("Friend.getFriendList");
                break;
            // "_Task" and "_Achievements" fall through to "bag", so all three names open the Bag
            // UI.
            case "_Task":
            case "_Achievements":
            case "bag":
                UISystemManager.uiManager.CreateUIName("Bag");
                break;
            case "rotate":
                // Expects a "Scence" object with a child "Camera" carrying CameraMove; if either
                // is missing, Find or FindChild returns null and the next call throws.
                GameObject shenJiangCam = GameObject.Find("Scence");
                CameraMove foo = shenJiangCam.transform.FindChild("Camera").GetComponent<CameraMove>();
                foo.StartMove();
                break;
            case "head":
                break;
            case "pay":
                ClickPayEvent();
                break;
            case "activity_enter":
                // Requests the activity list with a type parameter of 1, sent as an SFSObject.
                Sfs2X.Entities.Data.SFSObject param = new Sfs2X.Entities.Data.SFSObject();
                param.PutInt("type",1);
                _System.netWorld.Sendqestion("Activities.getActivitiesList",param);
                break;
            case "Commom_Rank":
                // Ranking request built the same way as the activity request, with type 1.
                Sfs2X.Entities.Data.SFSObject param1 = new Sfs2X.Entities.Data.SFSObject();
                param1.PutInt("type", 1);
                _System.netWorld.Sendqestion("Ranking.getRanking",param1);
                break;
        }
    }

    /// <summary>
    /// Static so other code can start payment without a click component. On the multi-language
    /// Android and iOS login types, payment goes to the SDK with the current user id, role id and
    /// chosen server. Every other login type gets the Pay prefab instantiated under the UI root.
    /// </summary>
    public static void ClickPayEvent()
    {
        if (SdkInit.g_loginType == SdkInit.LoginType.mutillang_android || SdkInit.g_loginType == SdkInit.LoginType.mutillang_ios)
        {
            //处理充值
            SDKSender.SDKIAB(_System.gamedate.GetMainDate().userId, _System.gamedate.GetMainDate().userRoleId, SdkInit.g_serverChoosed);
        }
        else
        {
            // CreateAssestUnique is passed an empty name here; the Pay prefab is placed on the UI
            // layer under the UI manager's transform.
            UIManager.CreateAssestUnique("UI/Common/Pay", "", UISystemManager.uiManager.transform, GameLayer.UI);
        }
    }
    /// <summary>
    /// Maps each reward button name to its reward window prefab, which is loaded at offset 0,0.
    /// </summary>
    private void ClickgiftEvent(string name)
    {
        switch (name)
        {
            case "DL":
                UISystemManager.uiManager.GetLoadWondows("_Reward_DL", 0f, 0f);
                break;
            case "HY":
                UISystemManager.uiManager.GetLoadWondows("_Reward_HY", 0f, 0f);
                break;
            case "ZX":
                UISystemManager.uiManager.GetLoadWondows("_Reward_ZX", 0f, 0f);
                break;
        }
    }
    #endregion
    #region 好友界面处理
    /// <summary>
    /// Friend screen: tab buttons sit two levels below the container that gets the new list panel,
    /// and each tab clears the old children before loading.
    /// </summary>
    private void ClickFriendEvent(string name)
    {
        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
            case "Switch_Btn_Friend":
                Transform tran_Friend = GetTransfomParent(transform, 2);
                Debug.Log(tran_Friend.name);
                UISystemManager.uiManager.friendUI.DeleteChild();
                // Friend, recommend and request tabs share the "List_UI" panel; only the server
                // request that fills it differs.
                UISystemManager.uiManager.GetLoadUI(tran_Friend.name, tran_Friend, "List_UI");
                _System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", false);
                break;
            case "Switch_Btn_Invite":
                Transform tran_invite = GetTransfomParent(transform, 2);
                Debug.Log(tran_invite.name);
                UISystemManager.uiManager.friendUI.DeleteChild();
                UISystemManager.uiManager.GetLoadUI(tran_invite.name, tran_invite, "Invite_UI");
                // The invite tab loads its own panel and sets the list type to unknown without
                // contacting the server.
                UISystemManager.uiManager.friendUI.SetListType(FriendManager.List_Type.unknown);
                break;
            case "Switch_Btn_Recommend":
                Transform tran_recommend = GetTransfomParent(transform, 2);
                Debug.Log(tran_recommend.name);
                UISystemManager.uiManager.friendUI.DeleteChild();
                UISystemManager.uiManager.GetLoadUI(tran_recommend.name, tran_recommend, "List_UI");
                _System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
                break;
            case "Switch_Btn_Request":
                Transform tran_Request = GetTransfomParent(transform, 2);
                Debug.Log(tran_Request.name);
                UISystemManager.uiManager.friendUI.DeleteChild();
                UISystemManager.uiManager.GetLoadUI(tran_Request.name, tran_Request, "List_UI");
                _System.netWorld.SendQuestionScenceInfo("Friend.getRequestList", false);
                break;
            case "NoFrindTips":
                // SendMessage calls a method of that name on the friend UI's GameObject; nothing
                // happens if no component defines it, since SendMessage is called without a
                // required receiver.
                UISystemManager.uiManager.friendUI.SendMessage("NoFrindTips");
                break;
            case "ClearRequest":
                _System.netWorld.SendQuestionScenceInfo("Friend.clearRequest", false);
                break;
            case "ApplyRequestBatch":
                _System.netWorld.SendQuestionScenceInfo("Friend.applyRequestBatch", false);
                break;
            case "SendRequestBatch":
                UISystemManager.uiManager.friendUI.SendMessage("SendRequestBatch");
                break;
            case "GetOthersBtn":
                _System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
                break;
        }
    }
    #endregion
    #region 挑战界面处理
    /// <summary>
    /// Challenge screen close: if jump_ui is "ranking", the marker is consumed and the challenge
    /// ranking is requested again instead of returning to the main screen.
    /// </summary>
    private void ClickGlEvent(string name)
    {
        switch (name)
        {
            case "close":
                UISystemManager.uiManager.gdUI.close_show();
                if (UISystemManager.uiManager.jump_ui == "ranking")
                {
                    UISystemManager.uiManager.jump_ui = string.Empty;
                    _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
                }
                else
                {
                    Transform tran_close = GetTransfomParent(transform, 1);
                    // The panel root is two levels above the button here, one step from
                    // GetTransfomParent and one more from .parent.
                    ClickClose(tran_close.parent);
                }
                break;
        }
    }
    #endregion

    #region 挑战界面处理
    /// <summary>
    /// Blacksmith screen: "close" follows the same ranking-return rule as the challenge screen. Any
    /// other name is a tab whose name doubles as the sub-panel to load.
    /// </summary>
    private void ClickSBFEvent(string name)
    {
        switch (name)
        {
            case "close":
                if (UISystemManager.uiManager.jump_ui == "ranking")
                {
                    UISystemManager.uiManager.jump_ui = string.Empty;
                    _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
                }
                else
                {
                    Transform tran_close = GetTransfomParent(transform, 1);
                    ClickClose(tran_close.parent);
                }
                break;
            default:
                // The SBFManager on the grandparent decides through LoadObject whether the tab may
                // load; when it returns false, nothing below runs.
                Transform tran_foo = GetTransfomParent(transform, 2);
                SBFManager foo = tran_foo.GetComponent<SBFManager>();
                if (foo.LoadObject(name))
                {
                    switch (name)
                    {
                        case "QH_UI":
                            _System.netWorld.SendQuestionScenceInfo("Blacksmith.getHeroList", false);
                            foo.change_choose(name);
                            break;
                        case "ZZ_UI":
                            foo.change_choose(name);
                            break;
                        case "HC_UI":
                        // The jewel-related tabs ask for jewel tools and turn on the loading
                        // indicator before the panel is swapped.
                        case "XQ_UI":
                            UISystemManager.uiManager.sbfUI.Sendtooltype("TOOL_TYPE_JEWEL");
                            foo.change_choose(name);
                            _System.netWorld.SetLoading(true, false);
                            break;
                    }
                    UISystemManager.uiManager.sbfUI.DeleteObject();
                    UISystemManager.uiManager.GetLoadUI(tran_foo.name, tran_foo, name);
                }
                break;
        }
    }
    #endregion
    #region 印章界面处理
    /// <summary>
    /// Treasure-hunt screen: "close" returns to the main screen, and "black" destroys only the
    /// immediate popup parent.
    /// </summary>
    private void ClickXBEvent(string name)
    {

        float gold = _System.gamedate.GetMainDate().gold;
        switch (name)
        {
            case "close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close.parent);
                break;
			case "black":
			UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
			break;
        }
    }
    #endregion
    #region 排行榜界面处理
    /// <summary>
    /// Ranking screen: loads info windows by resource path, toggles the toolbar, and guards the
    /// "plus" purchase with the ranking UI's can_plus flag.
    /// </summary>
    void ClickRankingEvent(string name)
    {

        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
            case "explain":
                UISystemManager.uiManager.GetLoadWondows("_Ranking/shuoming");
                break;
            case "gift":
                break;
            case "record":
                UISystemManager.uiManager.GetLoadWondows("_Ranking/recordscense");
                break;
            case "top":
                UISystemManager.uiManager.GetLoadWondows("_Ranking/topscense");
                break;
            case "back":
                // toolbar_InOut ignores clicks while the toolbar tween is still running.
                StartCoroutine(toolbar_InOut(0.1f));
                break;
            case "plus":
                if (UISystemManager.uiManager.rankingUI.can_plus)
                {
                    UISystemManager.uiManager.GetLoadWondows("_Ranking/queren");
                }
                else
                {
                    // When no more challenges can be added, a localized warning is shown instead
                    // of the confirm window.
                    UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("challenge_text_error_you_have_challenge_max"), 2);
                }
                break;
            case "back_rank":
                // Destroys the button's parent directly with Destroy, not through the UI manager.
                Destroy(transform.parent.gameObject);
                break;
				case "BZ":
				{
					break;
				}
        }
    }
    #endregion
    #region 聊天界面处理

    /// <summary>
    /// Chat screen: the handler handles sending, closing, the channel chooser and switching between
    /// the world, legion and private channels.
    /// </summary>
    private void ClickChatEvent(string name)
    {

        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
            case "Send":
                Transform tran_send = GetTransfomParent(transform, 1);
                // The ChatManager must be on the button's parent, or GetComponent returns null and
                // send_chat throws.
                tran_send.GetComponent<ChatManager>().send_chat();
                break;
            case "sure":
                UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
                break;
            case "ChatChannelChoose":
                Transform tran_Channel = GetTransfomParent(transform, 1);
                // Toggles the channel chooser: it is loaded when absent and destroyed when
                // present, so two clicks return to the starting state.
                Transform bg = tran_Channel.FindChild("ChannelChooseBG");
                if(bg==null)
                {
                UISystemManager.uiManager.GetLoadUI(tran_Channel.name, tran_Channel, "ChannelChooseBG");
                }
                else
                {
                    UISystemManager.uiManager.DestroyResources(bg.gameObject);
                }
                break;
            case "black":
			UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
                break;
            default:
                // A local copy of the current channel; each branch acts only when the clicked
                // channel differs, so re-clicking the active tab does nothing.
                Chat_Type type = UISystemManager.uiManager.chatUI._ChatType;
                switch (name)
                {
                    case "world":
                        if (type != Chat_Type.world)
                        {
                            type = Chat_Type.world;
                            UISystemManager.uiManager.chatUI.Set_chattype(type, transform.parent, name);
                        }
                        break;
                    case "legion":
                        if (type != Chat_Type.legion)
                        {
                            type = Chat_Type.legion;
                            // Switching to legion or private chat resets that channel's unread
                            // counter and clears its new-message markers. Switching to world chat
                            // has no counter to reset here.
                            _System.chatDate.legion_new_num = 0;
                            UISystemManager.uiManager.chatUI.Set_chattype(type, transform.parent, name);
                            UISystemManager.uiManager.chatUI.delete_new_chat(Chat_Type.legion);
                        }
                        break;
                    case "private":
                        if (type != Chat_Type.Private)
                        {
                            type = Chat_Type.Private;
                            _System.chatDate.private_new_num = 0;
                            UISystemManager.uiManager.chatUI.Set_chattype(type, transform.parent, name);
                            UISystemManager.uiManager.chatUI.delete_new_chat(Chat_Type.Private);
                        }
                        break;
                }
                break;
        }
    }
    #endregion
    #region 裕章界面处理

    /// <summary>
    /// Seal screen: only "Close" acts, with the panel root two levels above the button.
    /// </summary>
    private void ClickYZEvent(string name)
    {
        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 2);
                ClickClose(tran_close);
                break;
            case "Sell":
                break;
            case "Draw_1":
                break;
            case "Draw_10":
                break;
        }
    }
    #endregion
    #region 战斗界面处理

    /// <summary>
    /// Battle screen handler, run as a coroutine so the "OK" branch can wait for loading and for
    /// battle cleanup before routing.
    /// </summary>
    public IEnumerator ClickBattler(string _name)
    {
        switch (_name)
        {
            case "Close":
                // Closing is ignored until a battle reward exists; when it does, playback stops
                // and the battle UI runs its end sequence.
                if (_System.battle.battleReward == null)
                    break;
                _System.battle.battle.isPlayBattle = false;
                UISystemManager.uiManager.battlerUI.BattleEnd();
                break;
            case "head_left":
            case "head_right":
                // The portrait triggers the special-general action only when its sprite is
                // "jianying" and that feature is not already open.
                if (GetComponent<UISprite>().spriteName == "jianying" && GameDate.isOpenSJ == false)
                {
                    Debug.Log(GameDate.isOpenSJ);
                    UISystemManager.uiManager.battlerUI.ClickShenJiang();
                }
                break;
            case "SpeedUp":
                UISystemManager.uiManager.battlerUI.ClickSpeedUp();
                break;
            case "replay":
                _System.battle.StartCoroutine(_System.battle.SetPlayBack(transform.parent));
                break;
            // Leaves battle. Order matters: drop the share button, show the big loading screen,
            // switch to main music, clear all battle data, free resources and mark the player out
            // of battle. Only then does the jump_ui branch request the screen the battle was
            // launched from.
            case "OK":
                UIManager ui = UISystemManager.uiManager;
                if (UISystemManager.uiManager.transform.FindChild("share_btn") != null)
                    Destroy(UISystemManager.uiManager.transform.FindChild("share_btn").gameObject);
                yield return UISwitchLoading.StartBigLoading();
                _System.music_manager.Stop();
                _System.music_manager.Play(music_name.main, 1f);
                yield return _System.battle.actionInfo.ClearAllBattleInfo();
                UpdateSystem.DestroyResource();
                BattlerUI.inbattle = false;
                switch (ui.jump_ui)
                {
                    case "ranking":
                        ui.jump_ui = string.Empty;
                        _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", false);
                        break;
                    case "fuben":
                        ui.jump_ui = string.Empty;
                        ui.InstrRecordTransform();
                        break;
                    case "heroDungeons_out":
                        ui.jump_ui = string.Empty;
                        // A saved difficulty level of 0 means none was chosen, so the page is
                        // requested without the difficultyLevel parameter.
                        if (DupHeroManager.choosenum != 0)
                        {
                            Sfs2X.Entities.Data.SFSObject param = new Sfs2X.Entities.Data.SFSObject();
                            param.PutInt("difficultyLevel", DupHeroManager.choosenum);
                            _System.netWorld.Sendqestion("Dungeons.getHeroDungeonsPage", param);
                        }
                        else
                        {
                            _System.netWorld.SendQuestionScenceInfo("Dungeons.getHeroDungeonsPage");
                        }
                        break;
                    case "huoyanshan":
                        ui.jump_ui = string.Empty;
                        _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage");
                        UIManager.CreateAssestUnique("UI/Duplicate/FireHillFight", "FireHillFight", UISystemManager.uiManager.transform, GameLayer.UI);
                        break;
                    case "legionwar":
                        ui.jump_ui = string.Empty;
                        _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", false);
                        break;
                    case "legionResourceWar":
                        ui.jump_ui= string.Empty;
                        _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", false);
                        break;
                    case "challageWorld":
                        ui.jump_ui = string.Empty;
                        // Returns to the player's own base when no friend was being visited or the
                        // boss is shown. Otherwise it revisits the friend and removes the boss
                        // from the scene. Either way, world boss info is requested afterwards.
                        if (ScenceManager.accessfriendroleID == 0 ||_System.gamedate.isShowBoss())
                        {
                            _System.netWorld.SendQuestionScenceInfo("User.mainData", false);
                        }
                        else
                        {
                            Sfs2X.Entities.Data.SFSObject param=new Sfs2X.Entities.Data.SFSObject();
                            param.PutInt("friendRoleId",ScenceManager.accessfriendroleID);
                            param.PutInt("friendUserId",ScenceManager.accessfrienduserID);
                            _System.netWorld.Sendqestion("Friend.visitFriend",param, false);
                            if(_System.scence != null)
                                _System.scence.DestroyBoss();
                        }
                        _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossInfo", false);
                        break;
                    // This and the quest branches below leave jump_ui unchanged, unlike the
                    // branches above.
                    case "qxzl":
                        _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo");
                        break;
                    case "hero_challenge":
                        // Sets UISwitchLoading.g_bNotCloseOnce to 2 before the hero-quest request
                        // and before the star-lodge jump.
                        UISwitchLoading.g_bNotCloseOnce = 2;
                        UISwitchLoading.StartLoading();
                        _System.netWorld.SendQuestionScenceInfo("HeroQuest.getMainData", false);
                        break;
                    case "elite_challenge":
                        _System.netWorld.SendQuestionScenceInfo("EliteQuest.getMainData", false);
                        break;
                    case "monster_challenge":
                        _System.netWorld.SendQuestionScenceInfo("BeastQuest.getMainData", false);
                        break;
                    case "xingxiu":
                        UISwitchLoading.g_bNotCloseOnce = 2;
                        UISystemManager.uiManager.jump_to_ui(jump_type.GD_XX, jump_from.None);
                        break;
                    case "challageLegion":
                        ui.jump_ui = string.Empty;
                        _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", false);
                        break;
                }
                // A pending level-up is shown 0.2 seconds in and the flag cleared, so it appears
                // once after the destination screen is requested.
                if (_System.gamedate.level_up)
                {
                    ui.load_level_up(0.2f);
                    _System.gamedate.level_up = false;
                }
                UISystemManager.uiManager.re_warm();
                // The result panel, the button's parent, is destroyed last; this also ends the
                // coroutine, since it runs on a component under that panel.
                Destroy(transform.parent.gameObject);
                break;
            case "Playback":
                UISystemManager.uiManager.battlerUI.set_round(1);
                StartCoroutine(_System.battle.SetPlayBack(transform.parent));
                break;
            case "NoviceType":
                UISystemManager.uiManager.battlerUI.SetNoviceType();
                break;
            default:
                // Buff icons are named with a shared prefix plus a number. The suffix must be a
                // decimal integer, or Convert.ToInt32 throws before the description is shown.
                if (_name.StartsWith(BattlerUI.g_buffPreStr))
                {
                    //点击的自定义按钮，可以进行气泡操作
                    int pos = System.Convert.ToInt32(_name.Substring(BattlerUI.g_buffPreStr.Length));
                    UISystemManager.uiManager.battlerUI.ShowBuffDescribtion(transform);
                }
                break;
        }
    }
    #endregion
    #region 军情界面处理
    /// <summary>
    /// Army-info screen: "Close" goes straight to the main screen.
    /// </summary>
    void ClickArmy(string _name)
    {
        switch (_name)
        {
            case "Close":
                GoToMainUI();
                break;
        }
    }
    #endregion	

    #region 任务主界面处理
    /// <summary>
    /// Task screen: "black" shows any pending level-up, refreshes the task tip and tells the
    /// grandparent to run its "destroy" method.
    /// </summary>
    void ClickTask(string name)
    {
        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
            case "black":
                if(_System.gamedate.level_up)
                {
                    UISystemManager.uiManager.load_level_up(0.2f);
                    _System.gamedate.level_up = false;
                }
               _System.gamedate.SetTaskTip();
                transform.parent.parent.SendMessage("destroy");
                break;
        }
    }
    #endregion
    #region 日常任务界面处理
    /// <summary>
    /// Daily task screen: only "Close" acts, with the panel root one level above the button.
    /// </summary>
    void ClickDayTask(string name)
    {
        switch (name)
        {
            case "Close":
                Transform tran_close = GetTransfomParent(transform, 1);
                ClickClose(tran_close);
                break;
        }
    }
    #endregion

    #region 新手必读界面处理
    /// <summary>
    /// Newcomer guide: the panel root is the grandparent, reached directly rather than through
    /// GetTransfomParent.
    /// </summary>
    void ClickXSBD(string name)
    {
        switch (name)
        {
            case "close":
                Transform tran_close = transform.parent.parent;
                ClickClose(tran_close);
                break;
        }
    }
    #endregion
    #region 更新名界面处理
    /// <summary>
    /// Update prompt: confirming starts the update through the UpdateHandle on the grandparent,
    /// then removes the prompt.
    /// </summary>
    void ClickUpdate(string name)
    {
        switch (name)
        {
            case "ConfirmBtn":
                transform.parent.parent.GetComponent<UpdateHandle>().BeginUpdate();
                Destroy(transform.parent.gameObject);
                break;
        }
    }
    #endregion
    /// <summary>
    /// Returns to the main screen by asking the server for the main data; the reply is expected to
    /// rebuild the main UI.
    /// </summary>
    void GoToMainUI()
    {
        _System.netWorld.SendQuestionScenceInfo("User.mainData");
    }


    void ClickComToOriginal(Transform _tran)
    {

    }

    /// <summary>
    /// Shared close path: requests the main data, then clears the network layer's pending message
    /// list. The transform argument is not read in this body.
    /// </summary>
    public void ClickClose(Transform _tran)
    {
        GoToMainUI();
        _System.netWorld.ClearDicMsgList();
    }

    /// <summary>
    /// Returns false only when the Checkmark child exists and its sprite alpha is exactly 0. A
    /// missing child or any nonzero alpha gives true. Example: alpha 0 gives false, so the caller
    /// goes on and switches tabs; alpha 1 gives true, so the caller returns.
    /// </summary>
    bool GetCheck()
    {
        Transform tran_foo = transform.FindChild(checkmark);
        if (tran_foo != null)
        {
            float Scale = tran_foo.GetComponent<UISprite>().alpha;
            if (Scale == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Plays the parent's TweenPosition in ping-pong for the given wait, sets it back to Once, then
    /// destroys the grandparent through the UI manager.
    /// </summary>
    IEnumerator Windows_Close(float wait)
    {
        TweenPosition tween = transform.parent.gameObject.GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.style = UITweener.Style.PingPong;
        yield return new WaitForSeconds(wait);
        tween.style = UITweener.Style.Once;
        UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
    }

    /// <summary>
    /// Hides the "black" sprite, then animates position and scale of the sibling named "_" plus
    /// name in ping-pong. After the wait it sets both back to Once and destroys the parent. Both
    /// tween components must exist on that sibling.
    /// </summary>
    IEnumerator Windows_In(float wait, string name)
    {
        transform.parent.transform.FindChild("black").GetComponent<UISprite>().enabled = false;
        TweenPosition tween = transform.parent.transform.FindChild("_" + name).gameObject.GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.style = UITweener.Style.PingPong;
        TweenScale scale = transform.parent.transform.FindChild("_" + name).gameObject.GetComponent<TweenScale>();
        scale.enabled = true;
        scale.style = UITweener.Style.PingPong;
        yield return new WaitForSeconds(wait);
        tween.style = UITweener.Style.Once;
        scale.style = UITweener.Style.Once;
        UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
    }

    /// <summary>
    /// Runs the transform's TweenPosition in ping-pong for 0.2 seconds, then sets it to Once and
    /// disables it.
    /// </summary>
    IEnumerator Back_UI(float wait, Transform _tran)
    {
        TweenPosition tween = _tran.GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.style = UITweener.Style.PingPong;
        yield return new WaitForSeconds(0.2f);
        tween.style = UITweener.Style.Once;
        tween.enabled = false;
    }

    /// <summary>
    /// Returns the text before the first "(", or null when there is none. Example: "Hero(Clone)"
    /// gives "Hero", and "(x" gives an empty string.
    /// </summary>
    string GetName(string _name)
    {
        int index = _name.IndexOf("(");
        if (index == -1)
        {
            return null;
        }
        _name = _name.Substring(0, index);;
        return _name;
    }

    /// <summary>
    /// Slides the "tool" sibling in or out. The early exit while the tween is enabled stops
    /// overlapping animations.
    /// </summary>
    IEnumerator toolbar_InOut(float wait)
    {
        TweenPosition tween = transform.parent.FindChild("tool").GetComponent<TweenPosition>();
        if (tween.enabled)
            yield break;
        tween.enabled = true;
        tween.style = UITweener.Style.PingPong;
        yield return new WaitForSeconds(wait);
        tween.style = UITweener.Style.Once;
        // After the slide, the button's x scale is negated to mirror it, so the same button points
        // the other way for the next toggle.
        Vector3 pos = transform.localScale;
        transform.localScale = new Vector3(-pos.x, pos.y, pos.z);
    }

    /// <summary>
    /// True when the parent has a child found by FindChild under that name, otherwise false.
    /// </summary>
    bool isHaveObj(Transform parent,string _childName)
    {
        Transform chile = parent.FindChild(_childName);
        if(chile == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Raises the fill by 0.08 per step, after each wait, while the fill is below 0.836, restarting
    /// itself for the next step. Example: starting at 0.5 it goes 0.58, 0.66, 0.74, 0.82, 0.90,
    /// then stops, so it can finish above 0.836.
    /// </summary>
    IEnumerator change_to(UIFilledSprite bg, float wait)
    {
        yield return new WaitForSeconds(wait);
        if(bg.fillAmount < 0.836f)
        {
            bg.fillAmount += 0.08f;
            StartCoroutine(change_to(bg, wait));
        }
    }

    /// <summary>
    /// Climbs 1, 2 or 3 parents; any other count returns the transform itself. A missing ancestor
    /// makes the .parent chain throw.
    /// </summary>
    Transform GetTransfomParent(Transform _tran, int count)
    {
        Transform tran = _tran;
        switch (count)
        {
            case 1: 
                tran = _tran.parent;
                break;
            case 2: 
                tran = _tran.parent.parent;
                break;
            case 3: 
                tran = _tran.parent.parent.parent;
                break;
        }
        return tran;
    }
    /// <summary>
    /// Static, so every click component shares one value; OnClick overwrites it on each click.
    /// </summary>
    static float clickTime=0;
}
