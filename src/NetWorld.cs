/*
 * Manages the game's SmartFox client connection and turns server replies into UI and game-state
 * updates. Awake opens the connection unless an external login is in use, and FixedUpdate pumps
 * queued SmartFox events so that the registered handlers run the sequence of connect, login, UDP
 * keep-alive and scene loading. Each extension response goes through OnExtensionResponse, which
 * records timing, advances the loading bar, and then either shows a server message and resets
 * pending-request state, or routes the reply onward. A "commandRequest" reply goes through
 * SystemMessage and HandleMsg, while other push commands go straight to their handlers. HandleMsg
 * splits the request name at its first dot and hands the full name to a per-module handler, and
 * that handler switches on the full name to update panels it finds by child name under the UI
 * manager. Several flags (serverIp, isLinkServer, ingame) are static, so they are shared by every
 * instance and reachable from other classes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 客户端消息
/// </summary>
public partial class NetWorld : MonoBehaviour
{
    /// <summary>
    /// Must be set before StartLink, because both the TCP connect and the later InitUDP call read
    /// it.
    /// </summary>
    public static string serverIp;
    /// <summary>
    /// The same port is used for the TCP connection and for UDP initialisation.
    /// </summary>
    public static int serverPort=9933;
    /// <summary>
    /// Set to true only by a successful CONNECTION callback and to false when that callback reports
    /// failure.
    /// </summary>
    public static bool isLinkServer; //是否连接到了服务器

    /// <summary>
    /// OnExtensionResponse declares a local variable also named cmd, which hides this field inside
    /// that method.
    /// </summary>
    [SerializeField]
    private string cmd = null;
    [SerializeField]
    private string param = null;
    [SerializeField]
    private string comRequst = null;//命令返回
    /// <summary>
    /// Null until StartLink runs; FixedUpdate and the keep-alive loop both check for null before
    /// using it.
    /// </summary>
    public Sfs2X.SmartFox smartFox = null;
    public static int OneType=0;    //1 进入游戏的第一个返回类型  6 状态类型
    [SerializeField]
    private string strutl = null;
    /// <summary>
    /// Set to true by SystemMessage when the first "commandRequest" reply is handled; until then
    /// OnExtensionResponse drops every other push command.
    /// </summary>
    public static bool ingame;  //是否进入游戏
    public bool debug = true;
    public bool haveTo = true;  //是否有信息需要处理
    /// <summary>
    /// Sent twice at login: once as the LoginRequest zone and again as "zn" in the hand-built
    /// message content.
    /// </summary>
    public static string zone = "Selsaren";
    MyActionInfo.CBattlerRoleInfo attackInfo;
    MyActionInfo.CBattlerRoleInfo defendInfo;              //防御方属性
    List<Sfs2X.Entities.Data.SFSObject> battle = new List<Sfs2X.Entities.Data.SFSObject>();
    private Dictionary<int, int> BattleRound = new Dictionary<int, int>();
    private List<Dictionary<string, Sfs2X.Entities.Data.SFSObject>> Msglist = new List<Dictionary<string, Sfs2X.Entities.Data.SFSObject>>();    //返回信息压栈
    private Dictionary<string, bool> MsgParams = new Dictionary<string, bool>();   //对信息返回专门的设置  如(无提示信息等)

    public static bool msgSock = false; //是否有消息在阻塞

    /// <summary>
    /// Kept as a field so OnUdpInit can tell whether an earlier keep-alive loop is still running.
    /// </summary>
    private System.Threading.Thread udpKeepThread;

    /// <summary>
    /// When an external login is active, no connection is opened here, and StartLink has to be
    /// called by other code before any server traffic can happen.
    /// </summary>
    private void Awake()
    {
        //外部登陆就Unity就不建立连接
        if (!SdkInit.g_externalLogin)
        {
            StartLink();
        }
    }

    #region 与服务器连接之间

    private void FixedUpdate()
    {
        // Listener callbacks are dispatched from ProcessEvents, so every handler in this class
        // runs on Unity's main thread, at most once per fixed physics step.
        if (smartFox != null)
        {
            smartFox.ProcessEvents();
        }
    }

    /// <summary>
    /// 开始一个连接
    /// </summary>
    public void StartLink()
    {
        Debug.Log("in StartLink!");
        // Keeps the player loop, and with it FixedUpdate's event pumping, running while the
        // application is unfocused.
        Application.runInBackground = true;
        Debug.Log("create smartfox object end!");
        smartFox = new Sfs2X.SmartFox();
        // Every listener is registered before Connect so that the CONNECTION result, and
        // everything that follows from it, has a handler when it arrives.
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION, OnConnection);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN, OnLogin);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN_ERROR, OnloginError);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION_LOST, OnConnectionLost);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.UDP_INIT, OnUdpInit);
        smartFox.Connect(serverIp, serverPort);
    }

    /// <summary>
    /// Receives the result of the InitUDP call made in OnLogin.
    /// </summary>
    public void OnUdpInit(Sfs2X.Core.BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            Debug.Log("udp init success!");
            // The keep-alive loop runs on a single background thread that exits once smartFox is
            // no longer connected; a new one is started only if none is still running.
            if (udpKeepThread == null || !udpKeepThread.IsAlive)
            {
                // IsBackground lets the application quit even while this thread is sleeping
                // between pings.
                udpKeepThread = new System.Threading.Thread(new System.Threading.ThreadStart(UdpKeepThreadHandle));
                udpKeepThread.IsBackground = true;
                udpKeepThread.Start();
            }
        }else
        {
            Debug.Log("udp init fail!");
        }
    }

    //发送UDP包，保持与服务器短连接
    public void UdpKeepThreadHandle()
    {
        while (smartFox != null && smartFox.IsConnected)
        {
            smartFox.Send(new Sfs2X.Requests.ExtensionRequest("udp", new Sfs2X.Entities.Data.SFSObject(), null, true));
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(45));
        }
    }

    /// <summary>
    /// Writes the "message" parameter of a SmartFox event to the Unity log.
    /// </summary>
    public void OnLogDebug(Sfs2X.Core.BaseEvent evt)
    {
        Debug.Log((string)evt.Params["message"]);
    }

    /// <summary>
    /// On success, the connection is published through SmartFoxConnection.Connection and
    /// isLinkServer is set. Without an external login the login UI is loaded; with one, a login
    /// message is sent immediately using the SDK user name and login key. On failure, the server's
    /// error text is replaced by a localized message before it is shown.
    /// </summary>
    public void OnConnection(Sfs2X.Core.BaseEvent evt)
    {
        bool success = (bool)evt.Params["success"];
        string error = (string)evt.Params["error"];
        Debug.Log("On Connection callback got: " + success + " (error : <" + error + ">)");
        if (success)
        {
            SmartFoxConnection.Connection = smartFox;
            isLinkServer = true;
            if (!SdkInit.g_externalLogin)
            {
                Debug.Log("SdkInit.g_externalLogin is false!");
                _System.loadRes.LoadLogin();
            }
            else
            {
                //调用登陆
                Debug.Log("connect success, login!");
                // These parameters reach the server under key "p" of the message built below: the
                // quick-game flag, SDK login key, chosen server id and current language name.
                Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
                sfsObject.PutBool("isQuickGame", false);
                sfsObject.PutUtfString("loginKey", SdkInit.g_loginKey);
                sfsObject.PutInt("chooseServerId", SdkInit.g_serverChoosed);
                sfsObject.PutUtfString("userLang", MutliLanguage.GetCurrentLanguageName());
                // Only the Selsaren_Liubei game type adds "versionIdentify"; other builds log in
                // without that key.
                if (FanTiCreateAndLogin.GameType == FanTiGameType.Selsaren_Liubei)
                {
                    sfsObject.PutUtfString("versionIdentify", "2");
                }
                // The LoginRequest is used only to supply the message id, encryption flag and
                // target controller. Its content is rebuilt by hand with the keys zn, un, pw and p
                // and sent directly through BitSwarm instead of smartFox.Send.
                Sfs2X.Requests.LoginRequest loginRequest = new Sfs2X.Requests.LoginRequest(SdkInit.g_userName, string.Empty, zone, sfsObject);
                Sfs2X.Entities.Data.ISFSObject content = new Sfs2X.Entities.Data.SFSObject();
                content.PutUtfString("zn", zone);
                content.PutUtfString("un", SdkInit.g_userName);
                // The password is always empty; the login key inside "p" is what identifies the
                // user.
                content.PutUtfString("pw", string.Empty);
                content.PutSFSObject("p", sfsObject);
                Sfs2X.Bitswarm.IMessage temMessage = loginRequest.Message;
                Sfs2X.Bitswarm.IMessage iMessage = new Sfs2X.Bitswarm.Message();
                iMessage.Id = temMessage.Id;
                iMessage.IsEncrypted = temMessage.IsEncrypted;
                iMessage.TargetController = temMessage.TargetController;
                iMessage.Content = content;
                smartFox.BitSwarm.Send(iMessage);
            }
        }
        else
        {
            isLinkServer = false;
            // The error string from the event is overwritten, so the user always sees the
            // localized "connect_server_failed_2" text.
            error = MutliLanguage.GetText("connect_server_failed_2");
            SeverMessage(error);
        }
    }

    /// <summary>
    /// Starts UDP on the same server and port, destroys the login UI, then reads the login result.
    /// When "success" is false nothing further happens here and no scene is loaded.
    /// </summary>
    public void OnLogin(Sfs2X.Core.BaseEvent evt)
    {
        smartFox.InitUDP(serverIp, serverPort);
        _System.loadRes.DestryMain();
        Sfs2X.Entities.Data.SFSObject enoug = (Sfs2X.Entities.Data.SFSObject)evt.Params["data"];
        // On success, an existing role goes straight to the main scene; otherwise the intro
        // story is loaded, whose go button opens the role creation screen.
        if (enoug.GetBool("success"))
        {
			string mac = enoug.GetUtfString("userAccount");
            LoadIntoGame(enoug.GetBool("isExistUserRole"));
        }
    }

    /// <summary>
    /// 加载进入游戏
    /// </summary>
    /// <param name="isExistRole">是否存在角色信息</param>
    public void LoadIntoGame(bool isExistRole)
    {
        if (isExistRole)
        {
            StartCoroutine(ExistRoleRoutine());
        }
        else
        {
            UISwitchLoading.StartLoading();
            StartCoroutine(LoadStory());
        }
    }

    /// <summary>
    /// Waits until UpdateSystem has finished loading "UI/Story", then instantiates it under the UI
    /// manager at the parent's origin and unit scale.
    /// </summary>
    IEnumerator LoadStory() //开始剧情
    {
        UISystemManager.uiManager.SetCamera("Story");
        yield return StartCoroutine(UpdateSystem.Load("UI/Story", true));
        GameObject resObj = UpdateSystem.GetLoadResult("UI/Story") as GameObject;
        GameObject obj = GameObject.Instantiate(resObj) as GameObject;
        // Renaming drops Unity's "(Clone)" suffix, so the object can later be found by its prefab
        // name.
        obj.name = resObj.name;
        obj.transform.parent = UISystemManager.uiManager.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 加载存在角色
    /// </summary>
    IEnumerator ExistRoleRoutine()
    {
        _System.loadRes.LoadMain();
        StartCoroutine(_System.loadRes.LoadScencManager());
        yield break;
    }


    /// <summary>
    /// Shows the server's "errorMessage" text exactly as received.
    /// </summary>
    private void OnloginError(Sfs2X.Core.BaseEvent evt)
    {
        SeverMessage((string)evt.Params["errorMessage"]);

    }
    #endregion 与服务器连接之间

    #region 发送信息 接收信息

    #region 接收信息

    /// <summary>
    /// 获取服务器消息
    /// </summary>
    public void OnExtensionResponse(Sfs2X.Core.BaseEvent evt)
    {
        //取出事件传递过来的参数，键对应服务器发过来的数据，值就是键名对应的内容
        string cmd = (string)evt.Params["cmd"];
        Sfs2X.Entities.Data.SFSObject dataObject = (Sfs2X.Entities.Data.SFSObject)evt.Params["params"];
    
        string requestCmd = dataObject.GetUtfString("cmd");//命令返回
        // Only replies that carry a request name close the Monitor timing for that request and
        // step the loading bar; pure push messages skip this.
        if (requestCmd != null&&requestCmd.Length>0)
        {
            Monitor.RecvEnd(requestCmd);  //网络通信结束
            Monitor.SetServerUseTime(requestCmd, dataObject.GetLong("sysUseTime"));
            UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().NextBar();
        }
      
        // Role-creation replies stop here, so their messages are never shown and they are never
        // dispatched.
        if (requestCmd == "User.createUserRoleInfo" || requestCmd == "User.createUserRole")
        {
            return;
        }

        string message = dataObject.GetUtfString("responseMsg");
        int responseMsgType = dataObject.GetInt("responseMsgType");
        // Type 3 is shown through Load_Tx_Warming, closes every loading indicator, and clears the
        // stored request list and attack loading, so the request counts as failed.
        if (responseMsgType==3)
        {
            UISystemManager.uiManager.Load_Tx_Warming(message, 2);   //返回信息   //msgtype  //默认为3:警报    1为一般提示中间显示     2底部显示
            SetLoading(false, false);
            UISwitchLoading.StopLoading();
            ClearDicMsgList();
            DeleteLoadAtk();
        }else if (message != string.Empty && message != null)
        {
            SeverMessage(message);   //返回信息   
            _System.music_manager.Play_effect(music_name.wrong, 1, music_name.none);
            SetLoading(false, false);
            ClearDicMsgList();
            DeleteLoadAtk();
        }
        else
        {
            //请求战斗信息
            if (cmd == "commandRequest")
            {
                StartCoroutine(SystemMessage(dataObject));  //请求战斗信息  //请求刷新(不显示NGUI)
            }
            else if (ingame)
            {
                // Before ingame becomes true these push commands are dropped; for example, a
                // "chatRequest" that arrives before the first command reply is never shown.
                // Unknown command names fall through the switch and are ignored.
                switch (cmd)
                {
                    case "chatRequest":
                        ChatMessageAccept(dataObject);   //聊天信息处理
                        break;
                    case "notifyRequest":   //接收推送消息
                        SeverDeliveryNotice(dataObject);
                        break;
                    case "legionWarRequest":  //军团战消息处理
                        OnResponseLegionWarRequest(dataObject);
                        break;
                    case "legionResourceWarRequest":  //军团资源战消息处理
                        OnResponseResourceWarRequest(dataObject);
                        break;
                    case "worldBossRequest":  //世界boss消息处理
                        OnResponseworldBossRequest(dataObject);
                        break;
                    case "legionBossRequest":  //军团boss消息处理
                        OnResponselegionBossRequest(dataObject);
                        break;
                    case "campTeamWarRequest":  //阵营战消息处理
                        campTeamWarRequest(dataObject);
                        break;
                    case "tipsRequest":  //提示消息处理
                        // Started by name, so it can be stopped with StopCoroutine("tipsRequest");
                        // this form of the call passes dataObject as the single argument.
                        StartCoroutine("tipsRequest", dataObject);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 请求处理消息
    /// </summary>
    /// <param name="dataObject"></param>
    IEnumerator SystemMessage(Sfs2X.Entities.Data.SFSObject dataObject)
    {
        Sfs2X.Entities.Data.ISFSObject result = dataObject.GetSFSObject("result");
        int keys = result.GetKeys().Length;   //返回消息中键集合
        string msgType = dataObject.GetUtfString("cmd"); //返回消息的类型
        Sfs2X.Entities.Data.ISFSObject updataInfo = dataObject.GetSFSObject("update");  //行为影响到的数据
        _System.gamedate.SetMainDate(updataInfo);

        ingame = true;     //进入了游戏

        UISystemManager.uiManager.GetCurLoadUI(msgType, false);
        Monitor.LoadUIEnd(msgType);  //加载UI界面结束

        UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().OverBar();
        HandleMsg(msgType, result);
        UISystemManager.uiManager.m_uiSwitchLoading.GetComponent<UISwitchLoading>().bar.sliderValue = 1;
        
        Monitor.HandleEnd(msgType);   //处理该结果结束
        SetLoading(false, false);
        UISwitchLoading.StopBigLoading();
        ReMoveDicMsg(msgType);
        yield break;
    }

    /// <summary>
    /// 处理消息(返回 是否)
    /// </summary>
    /// <param name="msgType">消息类型</param>
    bool HandleMsg(string msgType, Sfs2X.Entities.Data.ISFSObject result)
    {
        // Request names without a dot, such as "mainData", are logged as errors and never
        // dispatched.
        if (msgType.IndexOf(".") == -1)
        {
            Debug.LogError("msg structure is error");
            return false;
        }
        // Only the part before the first dot selects the handler. For example,
        // "Palace.saveFormation" gives "Palace" and goes to SetPalaceMsg, which then matches the
        // full string. The match is case-sensitive, so both "hero" and "Hero" are listed. An
        // unknown prefix matches no case and still returns true.
        switch (msgType.Substring(0, msgType.IndexOf(".")))
        {
            case "User":  //十二宫
                SetUserMsg(msgType, result);
                break;
            case "LuckyTree": //聚宝盆
                SetLuckyTreeMsg(msgType, result);
                break;
            case "hero":   //转生 招募英雄
            case "Hero":   //因为培养翻译成Hero
                SetheroMsg(msgType, result);
                break;
            case "Battle":
                SetBattleMsg(msgType, result);
                break;
            case "Palace": //十二宫信息 布阵 强化
                SetPalaceMsg(msgType, result);
                break;
            case "Blacksmith": //铸造
                SetBlacksmithMsg(msgType, result);
                break;
            case "Dungeons": //副本
                SetDungeonsMsg(msgType, result);
                break;
            case "Legion": //军团
                SetLegionMsg(msgType, result);
                break;
            case "Challenge": //挑战boss
                SetChallengeMsg(msgType, result);
                break;
            case "XunBao": //寻宝
                SetXunBaoMsg(msgType, result);
                break;
            case "Chat": //聊天
                SetChatMsg(msgType, result);
                break;
            case "Relay": //中继
                SetRelayMsg(msgType, result);
                break;
            case "Task": //任务
                SetTaskMsg(msgType, result);
                break;
            case "Tool": //道具
                SetToolMsg(msgType, result);
                break;
            case "Friend": //好友
                SetFriendMsg(msgType, result);
                break;
            case "Email": //邮件
                SetEmailMsg(msgType, result);
                break;
            case "LegionWar": //军团战
                SetLegionWarMsg(msgType, result);
                break;
            case "LegionResourceWar": //军团资源战
                SetLegionResourceWarMsg(msgType, result);
                break;
            case "WorldBoss": //世界Boss
                SetWorldBossMsg(msgType, result);
                break;
            case "Activities": //活动
                SetActivitiesMsg(msgType, result);
                break;
            case "LegionBoss": //军团Boss
                SetLegionBoss(msgType, result);
                break;
            case "ActivityOpen": //开服活动
                Set_OpenActivity(msgType, result);
                break;
            case "Ranking": //各种排行榜
                Set_Common_Rank(msgType, result);
                break;
            case "CampTeamWar": //阵营战
                Set_CampTeamWar(msgType, result);
                break;
            case "HeroQuest": //小冒险
                Set_HeroQuest(msgType, result);
                break;
            case "EliteQuest": //大冒险
                Set_ElitQuest(msgType, result);
                break;
            case "BeastQuest": //猛兽寻宝
                Set_MonsterQuest(msgType, result);
                break;
            case "Jade": //雨时晴
                Set_YST(msgType, result);
                break;
            case "VipShop": //VIP商店
                Set_VipShop(msgType, result);
                break;
            case "Auto": //自动开启的活动
                Set_Auto(msgType, result);
                break;
            case "HeroSoul": //将魂
                Set_HeroSoul(msgType, result);
                break;
            case "LuckyWheel": //幸运转
                Set_LuckyWheel(msgType, result);
                break;
            case "GodHero": //神武（同时招募武将和神武功能）,神兽碎片合成神兽
                SetGodHero(msgType, result);
                break;
            case "ArtifactSoul": //兵魂、神兵
                SetShenBing(msgType, result);
                break;
            case "LegionFarm": //军团农场
                SetLegionFarm(msgType, result);
                break;
            case "GodVessel": //神兽
                SetGodVesselRequest(msgType, result);
                break;
            case "Info": //数据请求（查看别人信息返回都经过这里）
                SetInfoRequest(msgType, result);
                break;
            case "FiremountainWar": //火焰山
                SetFireHill(msgType, result);
                break;
        }
        return true;
    }

    /// <summary>
    /// 角色数据返回
    /// </summary>
    void SetUserMsg(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        switch (msg)
        {
            case "User.mainData":
                //第一次进入游戏
                if (_System.scence == null)
                {
                    LoadCity(result);
                }

                // Without the Main_UI panel the method returns before setting main data,
                // activities or the lucky tree cooldown.
                if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
                {
                    Debug.Log("找不到主界面");
                    return;
                }

                UISystemManager.uiManager.mainInfo.SetMainData();  //设置主界面信息
                StartCoroutine(UISystemManager.uiManager.mainInfo.Set_Main_Activitys(result));  //设置主界面活动的bool值
                _System.Instance.CheckSenceLuckyTreeColdDown();
                break;

            case "User.setUserRoleContry":
                set_country(result);
                break;
            case "User.loginData":
                set_login_reward(result);
                break;

            case "User.getKeepLoginReward":
                set_get_keepreward(result);
                break;

            case "User.getFirstSevenDayInfo":
                set_sevenday_sp(result);
                break;

            case "User.getVipLoginTreasureInfo":
                Set_VipLogin(result);
                break;
            case "User.getVipLoginTreasureReward":
                GetVipLogin(result);
                break;
            case "User.getUserVipPrivilegeInfo":
                Set_VipUI(result);
                break;
            case "User.getUserRoleContryInfo":
                // The result is used only when ContryInfoType is 2 and the GuideDES panel exists;
                // otherwise it is discarded.
                if (UIManager.ContryInfoType == 2)
                {
                    Transform temUi1 = UISystemManager.uiManager.transform.FindChild("GuideDES");
                    if (temUi1!=null)
                    {
                        temUi1.GetComponent<GuideDESManager>().set_choose_present(result);
                    }
                }
                break;

            case "User.getAppraiseRewInfo":  //获取评星信息
                if (UISystemManager.uiManager.transform.FindChild("Star_Present"))
                {
                    UISystemManager.uiManager.transform.FindChild("Star_Present").GetComponent<Star_Present>().SetInfo(result);
                }
                break;
            // Both reward replies only refresh the money display; the result itself is not read.
            case "User.getInviteRew":
            case "User.getAppraiseRew":  //领取评星奖励
                UISystemManager.uiManager.mainInfo.update_money();
                break;
        }
    }

    /// <summary>
    /// 设置查看信息的回调
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="result"></param>
    void SetInfoRequest(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        Debug.LogWarning("Info");
        switch (msg)
        {
            case "Info.getUserInfo":
                SetGetUserInfo(result);
                break;
        }
    }

    /// <summary>
    /// Every field is optional. A missing key leaves the previous GameDate value in place, and the
    /// first three keys log when they are absent.
    /// </summary>
    void SetGetUserInfo(Sfs2X.Entities.Data.ISFSObject result)
    {
        if (result.ContainsKey("showGuangyi"))
        {
            GameDate.showHalo = result.GetBool("showGuangyi");
        }
        else
        {
            Debug.Log("数据没有光环显示字段");
        }
        if (result.ContainsKey("showConstelWing"))
        {
            GameDate.showConstelWing = result.GetBool("showConstelWing");
        }
        else
        {
            Debug.Log("数据没有翅膀显示字段");
        }
        if (result.ContainsKey("clientWingType"))
        {
            GameDate.wingType = result.GetInt("clientWingType");
        }
        else
        {
            Debug.Log("数据没有翅膀字段");
        }

        if (result.ContainsKey("sagaQualityOpen"))
        {
            GameDate.saga_Quality_open = result.GetBool("sagaQualityOpen");
        }
    }

    /// <summary>
    /// 火焰山
    /// </summary>
    void SetFireHill(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        switch (msg)
        {
            case "FiremountainWar.getFiremoutainWarInfo":
                SetFireHillInfo(result);
                break;
            case "FiremountainWar.challenge":
                SetFireHillBattle(result);
                break;
        }
    }

    /// <summary>
    /// The result is applied only when the FireHillFight panel is open; otherwise it is dropped
    /// after a log line.
    /// </summary>
    void SetFireHillInfo(Sfs2X.Entities.Data.ISFSObject result)
    {
        Transform uiFireHillFight = UISystemManager.uiManager.transform.FindChild("FireHillFight");
        if (uiFireHillFight==null)
        {
            Debug.Log("找不到火焰山");
            return;
        }
        uiFireHillFight.GetComponent<FireHillFightManager>().SetHeroInfo(result);
    }

    /// <summary>
    /// 设置战斗
    /// </summary>
    void SetFireHillBattle(Sfs2X.Entities.Data.ISFSObject result)
    {
        Transform uiFireHillFight = UISystemManager.uiManager.transform.FindChild("FireHillFight");
        if (uiFireHillFight == null)
        {
            Debug.Log("找不到火焰山");
        }
        else
        {
            GameObject.Destroy(uiFireHillFight.gameObject);
        }

        Sfs2X.Entities.Data.ISFSObject obj = result.GetSFSObject("battlemsg");
        if (obj.Size() > 0)
        {
            UISystemManager.uiManager.jump_ui = "huoyanshan";
            StartCoroutine(SetBattle(result));
        }
    }

    /// <summary>
    /// 玩家聚宝盆信息
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="result"></param>
    void SetLuckyTreeMsg(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        // The player's own tree and another player's tree use separate methods. The drop-reward
        // and tree-info replies go to the scene's resource manager, so they need a loaded scene.
        switch (msg)
        {
            case "LuckyTree.getLuckyTreeMainInfo":
                UISystemManager.uiManager.lucktree.SetOneselfLuckTree(result);
                break;
            case "LuckyTree.getLuckyTreeMainInfoOther":
                UISystemManager.uiManager.lucktree.SetotherLuckTree(result);
                break;
            case "LuckyTree.waterTree":
                UISystemManager.uiManager.lucktree.SetwaterTree(result);
                break;
            case "LuckyTree.OneKeyWaterTree":
                UISystemManager.uiManager.lucktree.Set_waterAll(result);
                break;
            case "LuckyTree.getRuyiguo":
                UISystemManager.uiManager.lucktree.SetgetRuyiguo(result);
                break;
            case "LuckyTree.getDropDownReward":
                _System.scence.Resoure.SetGetDropDownReward(result);
                break;
            case "LuckyTree.getLuckyTreeInfo":
                _System.scence.Resoure.SetGetLuckyTreeInfo(result);
                break;
            case "LuckyTree.oneKeyPickUp":
                set_onkey_get(result);
                break;
        }
    }

    /// <summary>
    /// If "pickUp" is false a notice is shown, but the UI refresh below still runs. Main_UI is
    /// checked before Visit_UI, so only one of them is updated.
    /// </summary>
    void set_onkey_get(Sfs2X.Entities.Data.ISFSObject result)
    {
        if (!result.GetBool("pickUp"))
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("lucky_tree_text_all_have_been_pick"), 1);
        }

        if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
        {
            UISystemManager.uiManager.mainInfo.set_onekey_get(false);
            UISystemManager.uiManager.mainInfo.update_money();
        }
        else if(UISystemManager.uiManager.transform.FindChild("Visit_UI"))
        {
            UISystemManager.uiManager.visitUI.set_onekey_get(false);
        }

        // Dropped scene items are cleared in every case, including when nothing was picked up.
        ScenceManager.Instation.Resoure.DestroyAllitem();
    }

    void SetheroMsg(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        // These request names mix "hero." and "Hero." prefixes; each case label has to match the
        // server's exact capitalisation.
        switch (msg)
        {
            case "hero.getHeroList": //业者宝具接口
                SethaveHeroList(result);
                break;
            case "hero.lianHun":  //业者宝具 炼魂
                SetHeroLianHun(result);
                break;
            case "hero.recruitHero":  //业者宝具 招募
                SetHero(result);
                break;
            case "Hero.getRecruitHeroList":  //业者宝具 招募界面刷新
                SetHeroList(result);
                break;
            case "hero.conFirmLianHun":  //业者宝具 炼魂替换
                SetHeroLiHunTiHuan(result);
                break;
            case "hero.heritage":
                SetChuanchengDate(result);
                break;
            case "hero.confirmHeritage":
                SetRoleDate(result);
                break;
            case "Hero.getHeroFosterInfo":
                Set_PeiYang(result);
                break;
            case "Hero.fosterHero":
                Set_NextPeiyang(result);
                break;
        }
    }

    void SetBattleMsg(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        // "Battle.test" and "Battle.show" both play the battle through SetBattle.
        // "Battle.getHeader" passes an empty string as its second argument.
        switch (msg)
        {
            case "Battle.getHeader":  //人物头像
                StartCoroutine(SetBattlerInfo(result,string.Empty));
                break;
            case "Battle.test":  //战斗过程
                StartCoroutine(SetBattle(result));
                break;
            case "Battle.show":  //战斗过程
                Debug.Log("in");
                StartCoroutine(SetBattle(result));
                break;
        }

    }

    void SetPalaceMsg(string msg, Sfs2X.Entities.Data.ISFSObject result)
    {
        switch (msg)
        {
            // "Palace.getPostionPage" and "Palace.getUpgradeReply" share SetPostion, so both
            // replies update the same view.
            case "Palace.getFormationPage": //布阵信息
                SetBuZhenInfo(result);
                break;
            case "Palace.saveFormation": //布阵返回
                SetSaveFormation(result);
                break;
            case"Palace.getPalacePage": //十二宫返回
                SetGDMainData(result);
                break;
            case"Palace.getSalaryReply": //领取俸禄
                SetLingqu(result);
                break;
            case"Palace.getForceReplyBatch": //强化
                SetQZ(result);
                break;
            case"Palace.getPostionPage": //官衔奖励
                SetPostion(result);
                break;
            case"Palace.getUpgradeReply": //升级可领取的奖励
                SetPostion(result);
                break;
            case"Palace.getHeroPage":   //武将信息
                SetWJHeroList(result);
                break;
            case "Palace.changeEquip":  //更换武将装备
                Set_change_equip(result);
                break;
            case "Palace.getConstellationInfo":  //星宿主界面数据
                Set_XingXiu(result);
                break;
            case "Palace.upgradeConstellation":  //星宿升级
                Set_UpGradeXingxiu(result);
                break;
            case "Palace.switchWing":  //设置星宿幻化
                Set_Huanhua(result);
                break;
            case "Palace.challengeConstellation":  //星宿挑战
                Set_xingxiuFight(result);
                break;
            case "Palace.setShowWing":  //设置翅膀显示
                Set_HaloWingShow(result);
                break;
        }
    }
    #endregion

    #endregion
}
