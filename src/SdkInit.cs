/*
 * Runs the game's startup login. It posts the client version and channel id to a version server,
 * parses the reply, and then starts the login for the active channel: a saved-account panel, the
 * guan HTTP login, or a call into the Android SDK object. The static Make…JsonString helpers turn
 * channel SDK reply strings into JSON login parameters. For the guan channel, GuanFastGame posts
 * credentials, and the reply handler stores the server list, account and key in static fields and
 * sets m_initComplete. The GuanLoading coroutine polls that flag once a second, then loads the
 * Game or Update scene depending on whether the local MD5 matches the one from the version reply.
 */
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

public class SdkInit : MonoBehaviour
{
    /// <summary>
    /// Statistics milestones that SendClientRecord sends to the Android SDK as their integer value,
    /// spaced five apart, so LoginEnd is sent as 20.
    /// </summary>
    public enum RecordStep {
        Startup = 0,
        UpdateBegin = 5,
        UpdateEnd = 10,
        BeforeLogin = 15,
        LoginEnd = 20,
        ChooseServerBegin = 25,
        ChooseServerEnd = 30
    }

    public enum LoginStatus {
        Begin = 0,
        VersionCheck = 1,
        SdkLogin = 2,
        SdkLoginEnd = 3
    }

    /// <summary>
    /// Channel ids. CheckVersion posts the integer value as platformId, so renumbering a member
    /// changes what the version server receives. The numbers are not contiguous: they skip 68–69,
    /// 72–100, 103–104 and 121–199, and None is 204, which is below end.
    /// </summary>
    public enum LoginType {
        selsaren = 0,
        uc = 1,
        downjoy = 2,
        v91 = 3,
        ggg = 4,
        mi = 5,
        ld = 6,
        cw = 7,
        egame = 8,
        cmge = 9,
        obsalia = 10,
        guan = 11,
        anzhi = 12,
        jifeng = 13,
        duoku = 14,
        wandoujia = 15,
        baoruan = 16,
        pp = 17,
        huawei = 18,
        lenovo = 19,
        v91ios = 20,
        suishouwan = 21,
        fl_nduo = 22,
        fl_muzhiwang = 23,
        fl_ONEKILOCHI = 24,
        fl_MEIZU = 25,
        fl_SANXIANG = 26,
        fl_SHIZI = 27,
        fl_JINLI = 28,
        fl_GOOGLE = 29,
        fl_ZTE = 30,
        fl_ONEFIVE = 31,
        fl_ONESEVENSY = 32,
        fl_PIPA = 33,
        fl_P9P9 = 34,
        fl_youyi = 35,
        fl_jinshan = 36,
        fl_oupeng = 37,
        fl_shouyouzhijia = 38,
        fl_sikai = 39,
        fl_yunyou = 40,
        fl_sougou = 41,
        MBG = 42,
        caixun = 43,
        suishouwan_1 = 44,
        fl_htc = 45,
        fl_zzky = 46,
        fl_yxg = 47,
        fl_kxsy = 48,
        fl_djcs = 49,
        fl_anfeng = 50,
        fl_cpa1 = 51,
        fl_cpa2 = 52,
        fl_cpa3 = 53,
        fl_cpa4 = 54,
        fl_cpa5 = 55,
        fl_cpa6 = 56,
        fl_aoyou = 57,
        fl_dahan = 58,
        fl_cpa7 = 59,
        fl_cpa8 = 60,
        fl_cpa9 = 61,
        fl_cpa10 = 62,
        fl_cpa11 = 63,
        fl_cpa12 = 64,
        fl_cpa13 = 65,
        delixin = 66,
        fl_cpa14 = 67,
        fl_resverse = 70,
        v360 = 71,
        k3wan = 101,
        k3wanIOS = 102,
        ppIOS = 105,
        resverse_200 = 200,
        fanti = 201,
        fanti_ios = 202,
        twofunfun = 203,
        mutillang_android = 205,
        mutillang_ios = 206,
        end = 207,
        // Later channels take free numbers below 207: SplashHandle indexes its 207 splash lists by
        // the channel number.
        ggg1 = 106,
        tencent = 107,
        applediy = 108,
        redtduiy = 109,
        dj37wan = 110,
        dynesty = 111,
        hiapk = 112,
        xunmg = 113,
        backoo = 114,
        fun41 = 115,
        appchina = 116,
        favorgo = 117,
        downjoy_roysdk = 118,
        velnevia_fantaiwufen = 119,
        velnevia_fantaiduli = 120,
        None = 204
    }

	/// <summary>
	/// Version-check reply read by ParseVerifyRespon. JsonMapper fills these fields by matching
	/// JSON keys to field names, so renaming a field stops that key from being read.
	/// </summary>
	public class VesionCheckRespon
	{
		public int errorCode;
		public string errorDesc;
		public string downLoadLink;
		public string md5;
	}
	
    public class _ErrorData
    {
        public int errorCode;
        public string errorMessage;
    }

    public class _LoginData
    {
        public string userAccount;
        public string loginKey;
        public string customData;
    }

    public class _LoginDataCustom
    {
        public string userAccount;
        public string loginKey;
        public string customData;
    }

    /// <summary>
    /// One entry of the server list that a successful login reply stores in g_serverList.
    /// </summary>
    public class _ServerData
    {
        public int serverId;
        public string serverName;
        public string serverIp;
        public int serverPort;
        public int condition;
        public int isNew;
		public string description;
		public string zoneName; //区服名字
    }

    /// <summary>
    /// Login reply parsed in GuanWaitForServerListAndLoadLevel. success 1 means loginData and
    /// serverList are filled; any other value makes the handler show errorData's message.
    /// </summary>
    public class VerifyResponse
    {
        public int success;
        public _ErrorData errorData;
        public _LoginData loginData;
        public int lastLogin;
        public _ServerData[] serverList;
    }

    /// <summary>
    /// Same shape as VerifyResponse; only the type of loginData differs.
    /// </summary>
    public class VerifyResponseCustom
    {
        public int success;
        public _ErrorData errorData;
        public _LoginDataCustom loginData;
        public int lastLogin;
        public _ServerData[] serverList;
    }

    /// <summary>
    /// Handle to the Java-side SDK object. CallAndroidSdkObjFun skips its call while this is null,
    /// but loading() calls it directly.
    /// </summary>
    public static AndroidJavaObject g_sdkObject = null;

	/// <summary>
	/// Endpoints for login, version check, news, orders, accounts and payments. Within SdkInit,
	/// only g_VerifyServer (GuanWaitForServerListAndLoadLevel) and g_verificationServer
	/// (CheckVersion) are posted to.
	/// </summary>
	public static string g_VerifyServer = "https://203.0.113.92:8090/selsaren_login_global/clientLogin"; //登录server
    public static string g_verificationServer = "https://203.0.113.92:8090/selsaren_login_global/GetGameVersion";//验证server
    public static string g_noticeServer = "https://203.0.113.92:8090/selsaren_login_global/GetGameNews";//公告server
    public static string g_createOrderUrl = "https://203.0.113.92:8090/selsaren_login_global/CreatePayOrder";//订单创建server
    public static string g_SelsarenAccountUrl = "https://203.0.113.92:8090/selsaren_login_global/VelneViaRegister";//创建正式账户url
    public static string g_BindingUrl = "https://203.0.113.92:8090/selsaren_login_global/VelneViaTouristsLogin";//绑定正式账户url
    public static string g_iapPayRequest = "https://203.0.113.92:8090/selsaren_payResponse_global/SetPayOrderTw";//IAP server 充值地址
    public static string g_iapGetProduct = "https://203.0.113.92:8090/selsaren_payResponse_global/SelectProductColumn";//获取产品列表
    public static string g_iapReceiptUrl = "https://203.0.113.92:8090/selsaren_payResponse_global/ValidateIosRecharge";//苹果充值地址

    public static string g_createuserUrl = "https://203.0.113.111/mobile_sdk/register.php";//fb创建正式账户
    public static string g_GetUidUrl = "https://203.0.113.111/mobile_sdk/officiallogin.php";//fb通过游客uid取得正式uid
    public static string g_FacebookuidUrl = "https://203.0.113.111/mobile_sdk/login.php";//fb通过facebook uid取得正式账户uid

    public static string g_twofunfunCreate = "https://192.168.2.15:8090/selsaren_login_tw/TwoFunFunRegister";//创建正式账户
    public static string g_twofunfunLogin = "https://192.168.2.15:8090/selsaren_login_tw/clientLogin";//twofunfun登陆地址
    public static string g_twofunfunRecharge = "https://192.168.2.15:8090/selsaren_payResponse_tw/SetTwoFunFun";//twofunfun充值地址

    public static string g_downserver = "http://s1.login.example:8090/selsaren_login_tw/GetAddress"; //twofunfun sdk验证fb登陆地址

    public static string g_updateServer = "https://cdn.example/Update_Andfanti";
    /// <summary>
    /// Filled from a successful login reply, together with g_userName, g_lastLogin and g_loginKey.
    /// </summary>
    public static _ServerData[] g_serverList = null;

    public static string g_userName = string.Empty;
    public static string g_password = string.Empty;
    public static string g_loginKey = string.Empty;
    /// <summary>
    /// Stays -1 until a successful login reply sets it.
    /// </summary>
    public static int g_lastLogin = -1;
    public static int g_serverChoosed = -1;
    /// <summary>
    /// Replaced whole by the comma-separated string passed to OnResponseGetPhoneInfo.
    /// </summary>
    public static string g_phoneInfo = "null,null,null,null";
    /// <summary>
    /// Set when GuanFastGame sends a quick-game request because no account is saved. It makes the
    /// reply handler split the login key and save the returned credentials.
    /// </summary>
    public static bool m_isFastGame = false;

    //feiliu判断
    public static bool g_obsaliaLogin = false;
    /// <summary>
    /// Seconds of loading ticks left before loading() or GuanLoading may start or finish the login.
    /// Each tick subtracts one, so the default 2 triggers on the second tick.
    /// </summary>
    [SerializeField]
    private int m_loadingTime=2;
    public string m_md5=string.Empty;
    public string errorCode = "errorCode";
    public string errorDesc = "errorDesc";
    public string downLoadLink = "downLoadLink";
    /// <summary>
    /// Client version sent both with the version check and with the login post.
    /// </summary>
    public static string version = "12";
    //登录的sdk
    public static LoginType g_loginType = LoginType.selsaren;
    /// <summary>
    /// Set to 100 by GuanFastGame.
    /// </summary>
    public static int g_loginChanel = 100;
	public static int g_chanelType = 0; //servertype
	public static string g_loginInfo = string.Empty; //userId
    //是否从sdk里面的退出按钮进来
    public static bool g_externalLogin = false;

    [SerializeField]
    private string serverLost;
    [SerializeField]
    private Transform popTranfrom;
    [SerializeField]
    private UITexture m_bg;
    private bool m_needInit;

    /// <summary>
    /// Posts the version and the channel id (guan sends platformId 11). When the request finishes,
    /// it only stores the WWW in m_verVerifyRespon; ParseVerifyRespon does the decoding and picks
    /// the next step.
    /// </summary>
    System.Collections.IEnumerator CheckVersion()
    {
        m_needCheckVersion = true;
        WWWForm form = new WWWForm();
        form.AddField("version", version);
        form.AddField("platformId", (int)g_loginType);
        WWW ver = new WWW(g_verificationServer, form);
        yield return ver;
        m_verVerifyRespon = ver;
    }

    /// <summary>
    /// Starts the login for the current channel once the version is accepted. The selsaren channel
    /// reveals the account panel by enabling the tween on loginUI's parent, and does nothing at all
    /// if that tween is missing. guan runs its own HTTP login, and every other channel asks the
    /// Android SDK to log in.
    /// </summary>
    private void SdkLogin()
    {
        switch (g_loginType)
        {
            case LoginType.selsaren:

                TweenPosition t = loginUI.parent.GetComponent<TweenPosition>();
                if (t != null)
                {
                    t.enabled = true;
                    GetSaveAccount();
                }
                break;
            case LoginType.guan:
                GuanFastGame();
                break;
            default:
                CallAndroidSdkObjFun("login");
                break;
        }
    }

    [SerializeField]
    private Transform loginUI;
    /// <summary>
    /// Shows the saved-account panel only when both saved strings are non-empty. PlayerPrefs
    /// returns an empty string for a missing key, so a first run leaves the NoAccount panel in
    /// place.
    /// </summary>
    void GetSaveAccount()
    {
        if (loginUI != null)
        {
            string m_account = PlayerPrefs.GetString("userAccount");
            string m_passworld = PlayerPrefs.GetString("password");

            if (m_account != string.Empty && m_passworld != string.Empty)
            {
                if (loginUI.FindChild("NoAccount") != null)
                {
                    Destroy(loginUI.FindChild("NoAccount").gameObject);
                }
                // The new panel is parented under loginUI and reset to zero local position and
                // unit scale, so it sits at loginUI's origin whatever the prefab's own transform
                // is.
                UnityEngine.Object obj = Resources.Load("UI/Login/HaveAccountSdk");
                GameObject haveAccount = Instantiate(obj) as GameObject;
                haveAccount.transform.parent = loginUI;
                haveAccount.transform.localPosition = Vector3.zero;
                haveAccount.transform.localScale = Vector3.one;
                Transform TarObj = haveAccount.transform;
                obj = null;
                if (TarObj != null)
                {
                    // Looks up passworld under loginUI, not under the new panel, and throws if
                    // that child or its UIInput is missing.
                    loginUI.FindChild("passworld").GetComponent<UIInput>().label.text = m_passworld;
                    Transform tarObj = TarObj.FindChild("fastGame");
                    if (tarObj != null)
                    {
                        // Hands this component to the fastGame button's SdkClick through
                        // m_SdkInit.
                        tarObj.GetComponent<SdkClick>().m_SdkInit = this;
                    }
                }

            }
        }
    }

    //loading动画
    public string colon = string.Empty;
    public string message = string.Empty;
    [SerializeField]
    private UILabel m_labelLoadingPoint;
    [SerializeField]
    private UISprite m_spriteLoading;
    private int m_loadingPoint;
    /// <summary>
    /// One-second animation tick that starts itself again as a new coroutine every time, so it
    /// never stops on its own. The dot count cycles 0, 1, 2, 3 and back to 0, because the counter
    /// is reset only after it passes 3.
    /// </summary>
    public IEnumerator loading()
    {
        if (m_loadingPoint > 3)
        {
            m_loadingPoint = 0;
        }
        string showStr = new string('.', m_loadingPoint);
        m_labelLoadingPoint.text = showStr;
        yield return new WaitForSeconds(1);
        m_loadingPoint++;

        // When the countdown reaches zero and no login has started, the downjoy, cw, egame, cmge
        // and obsalia channels call into the SDK once. m_isLogining blocks repeats on later ticks,
        // and cw keeps waiting until OnInitComplete has fired.
        m_loadingTime--;
		if(m_loadingTime<=0 && m_isLogining==false)
		{
			switch(g_loginType)
			{
				case LoginType.downjoy:
				{
					m_isLogining = true;
					// Calls g_sdkObject directly rather than through CallAndroidSdkObjFun, so a
					// null SDK object throws here.
					g_sdkObject.Call("DownjoyLogin");
					m_spriteLoading.enabled = false;
					break;
				}
				case LoginType.cw:
				{
					if(m_initComplete)
					{
						m_isLogining = true;
						g_sdkObject.Call("login");
						m_spriteLoading.enabled = false;
					}
					break;
				}
				case LoginType.egame:
				case LoginType.cmge:
				case LoginType.obsalia:
				{
					m_isLogining = true;
					g_sdkObject.Call("login");
					m_spriteLoading.enabled = false;
					break;
				}
				default:
					break;
			}
		}
        
        StartCoroutine(loading());
    }
    [SerializeField]
    private UILabel m_Account;
    [SerializeField]
    private UILabel m_Password;
    /// <summary>
    /// Starts the scene switch; GuanLoading calls this once the guan login has completed.
    /// </summary>
    public void OnLoginSuccess()
    {
        StartCoroutine(LoadLevel());
    }

    private static byte[] g_code = new byte[] { 0x00, 0x00 };
    /// <summary>
    /// Undoes a byte change on a Base64 payload. After decoding, only the first and last bytes are
    /// bitwise-complemented and reduced by the matching g_code entry, then all bytes are read as
    /// UTF-8. With a one-byte payload both steps hit the same byte, and an empty payload throws on
    /// the index.
    /// </summary>
    public static string decodeByBase64(string encodeString)
    {
        byte[] b = Convert.FromBase64String(encodeString);
        b[0] = (byte)(~b[0] - g_code[0]);
        b[b.Length - 1] = (byte)(~b[b.Length - 1] - g_code[1]);
        string decodeResult = System.Text.Encoding.UTF8.GetString(b);

        return decodeResult;
    }


	private bool m_needCheckVersion = true;
	WWW m_verVerifyRespon;
	/// <summary>
	/// Turns the stored version reply into the next step. It returns false only when the request
	/// itself failed, after showing an error box whose confirm runs OnCancelResponse. Every parsed
	/// reply returns true, including unknown error codes, which are only logged.
	/// </summary>
	private bool ParseVerifyRespon(WWW ver)
	{
		if (ver.error != null)
		{
			MessageBox(transform, "連接版本伺服器失敗！", "OnCancelResponse");
			ver = null;
			return false;
		}
		
		VesionCheckRespon vcr = JsonMapper.ToObject<VesionCheckRespon>(ver.text);
		// Stored before the branch so that LoadLevel can later compare the server's MD5 with the
		// local one.
		m_md5=vcr.md5;
		
		switch (vcr.errorCode)
		{
			//version ok
			case 1:
                SdkLogin();
				break;
				
			//updated
			case 2:
				// Update branch: ClickTip receives the description and download link through
				// static fields, and the tip is built under this object's parent. The Des label is
				// set from this component's message field.
				ClickTip.tipType = TipType.update;
				ClickTip.message = vcr.errorDesc;
				GameObject tipGO = Resources.Load("UI/TipOne") as GameObject;
				GameObject tipObj = Instantiate(tipGO) as GameObject;
				tipObj.transform.parent = transform.parent;
				tipObj.transform.localScale = Vector3.one;
				tipObj.transform.localPosition = Vector3.zero;
				ClickTip.OpenURL = vcr.downLoadLink;
				Transform des = tipObj.transform.FindChild("GameObject");
				if (des != null)
				{
					des.FindChild("Des").GetComponent<UILabel>().text = message;
				}
				break;
				
			default :
				Debug.Log(ver.text);
				break;
		}
		
		ver = null;
		return true;
	}
    /// <summary>
    /// MessageBox and the exit confirmation name this method as a string callback, so renaming it
    /// means updating those strings too. It logs out through SDKSender.
    /// </summary>
    public void OnCancelResponse()
    {
        Debug.Log("in");
        SDKSender.SDKLogout();
    }
    public void OnYes()
    {

    }

    /// <summary>
    /// Escape on the v91 channel hands exiting to the SDK. On every other channel it opens a
    /// confirmation, naming OnCancelResponse and the empty OnYes as string callbacks.
    /// </summary>
    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (g_loginType == LoginType.v91)
            {
                CallAndroidSdkObjFun("exitGame");
            }
            else
            {
                UIManager.ConfirmMessageBox(transform, "確定要退出游戲嗎？", "OnCancelResponse", "OnYes");
            }
        }
    }

    /// <summary>
    /// Clones the shared prefab under parent and gives the clone the prefab's name instead of the
    /// "(Clone)" suffix, then puts it on layer 8. The prefab's local scale and position are copied
    /// after parenting, because setting the parent keeps the world placement. The label text and
    /// the confirm callback, a method name paired with parent, are set last.
    /// </summary>
    public static void MessageBox(Transform parent, string text, string callback)
    {
        UnityEngine.Object obj = Resources.Load("UI/Common/MessageBox");
        GameObject goMsgBox = Instantiate(((GameObject)obj).transform.gameObject) as GameObject;
        goMsgBox.name = obj.name;
        goMsgBox.transform.parent = parent;
        goMsgBox.layer = 8;
        goMsgBox.transform.localScale = ((GameObject)obj).transform.localScale;
        goMsgBox.transform.localPosition = ((GameObject)obj).transform.localPosition;
        goMsgBox.transform.FindChild("Label").GetComponent<UILabel>().text = text;

        goMsgBox.GetComponent<MessageBox>().SetConfirmEventHandler(parent, callback);
        obj = null;
    }

    bool m_isLoginSucc = false;
    /// <summary>
    /// The string argument is ignored. This only raises m_initComplete, which gates the cw login in
    /// loading() and the finish check in GuanLoading.
    /// </summary>
    public void OnInitComplete(string param)
    {
        m_initComplete = true;
    }
    bool m_isLogining = false;
    bool m_initComplete = false;
    public void OnResponseGetPhoneInfo(string param)
    {
        g_phoneInfo = param;
    }

    /// <summary>
    /// Forwards the call to the Java object by method name with the given arguments. While
    /// g_sdkObject is null the call is dropped silently.
    /// </summary>
    public static void CallAndroidSdkObjFun(string methodName, params object[] args)
    {
        if (g_sdkObject != null)
        {
            g_sdkObject.Call(methodName, args);
        }		
    }

    /// <summary>
    /// Sends the step as its integer, for example ChooseServerEnd as 30.
    /// </summary>
    public static void SendClientRecord(SdkInit.RecordStep step)
    {
        CallAndroidSdkObjFun("sendStatisticsInfo", (int)step);
    }

    /// <summary>
    /// Same dot animation as loading(), but it stops starting itself once four things hold: the
    /// countdown is over, no SDK login is running, init is complete, and the channel is guan; it
    /// then loads the next scene. Until GuanWaitForServerListAndLoadLevel sets m_initComplete it
    /// keeps ticking, and after a failed request it ticks indefinitely.
    /// </summary>
    public IEnumerator GuanLoading()
    {
        if (m_loadingPoint > 3)
        {
            m_loadingPoint = 0;
        }
        string showStr = new string('.', m_loadingPoint);
        m_labelLoadingPoint.text = showStr;
        yield return new WaitForSeconds(1);
        m_loadingPoint++;

        m_loadingTime--;
        if (m_loadingTime <= 0 && m_isLogining == false && m_initComplete == true && g_loginType == LoginType.guan)
        {
            OnLoginSuccess();      
        }
        else
        {
            StartCoroutine(GuanLoading());
        }
    }
    /// <summary>
    /// Sets channel 100, starts the wait loop, then posts a login. With no saved account it asks
    /// for a quick game with an empty name and password; otherwise it sends the saved name with an
    /// MD5 of the password and time.
    /// </summary>
    public void GuanFastGame()
    {
        g_loginChanel = 100;
        StartCoroutine(GuanLoading());
        string m_account = PlayerPrefs.GetString("userAccount");
        string m_passworld = PlayerPrefs.GetString("password");
        Debug.Log(m_account);
        if (m_account == null || m_account.Length == 0 || m_passworld == null || m_passworld.Length == 0) //快速登陆
        {
            m_isFastGame = true;

            SdkJsonParam.SelsarenLoginParam p = new SdkJsonParam.SelsarenLoginParam();
            p.userName = string.Empty;
            p.isQuickGame = 1;
            p.time = (int)(System.DateTime.UtcNow.ToFileTimeUtc() / 1000L);
            p.password = string.Empty;
            string jsonP = JsonMapper.ToJson(p);

            WWWForm form1 = new WWWForm();
            form1.AddField("loginChannel", 0);
            form1.AddField("loginParams", jsonP);

            StartCoroutine(GuanWaitForServerListAndLoadLevel(form1));
        }
        else
        {
            SdkJsonParam.SelsarenLoginParam p = new SdkJsonParam.SelsarenLoginParam();
            p.userName = m_account;
            p.isQuickGame = 0;
            p.time = (int)(System.DateTime.UtcNow.ToFileTimeUtc() / 1000L);
            // The hash input is the trimmed saved password followed by the decimal p.time, so
            // "abc" with time 123 hashes "abc123". p.time goes in the same JSON, so whoever checks
            // the hash has the same suffix.
            p.password = md5(m_passworld.Trim() + p.time.ToString());
            string jsonP = JsonMapper.ToJson(p);
            WWWForm form1 = new WWWForm();
            form1.AddField("loginChannel", 0);
            form1.AddField("loginParams", jsonP);

            StartCoroutine(GuanWaitForServerListAndLoadLevel(form1));
        }

        
    }

    /// <summary>
    /// Adds the version to the form and posts it to the login endpoint. On success it copies the
    /// server list, account and last login into statics, then sets m_initComplete. A network error
    /// and a success value other than 1 both show a box wired to OnCancelResponse.
    /// </summary>
    private IEnumerator GuanWaitForServerListAndLoadLevel(WWWForm form)
    {
        form.AddField("version", version);
        WWW www = new WWW(g_VerifyServer, form);

        yield return www;

        if (www.error != null)
        {    
            Debug.Log(www.error);
            MessageBox(transform, "獲取伺服器清單失敗！", "OnCancelResponse");
        }
        else
        {
            VerifyResponse vr = JsonMapper.ToObject<VerifyResponse>(www.text);

            if (vr.success == 1)
            {
                g_serverList = vr.serverList;
                g_userName = vr.loginData.userAccount;
                g_lastLogin = vr.lastLogin;
                Debug.Log("g_lastLogin=" + g_lastLogin);
                Transform save_list = transform.FindChild("account_list");
                Debug.Log(g_loginType);
                if (m_isFastGame == true)
                {
                    // In a quick-game key, the text after ",pid=" is the encoded password. For
                    // "K,pid=P", j is 1, the password is decoded from "P", and the key kept is
                    // "K". The account and password are saved, so the next start takes the
                    // saved-account branch.
                    int j = vr.loginData.loginKey.IndexOf(",pid=");
                    string str_pwd = vr.loginData.loginKey.Substring(j + 5);

                    str_pwd = decodeByBase64(str_pwd);
                    PlayerPrefs.SetString("userAccount", g_userName);
                    PlayerPrefs.SetString("password", str_pwd);

                    g_loginKey = vr.loginData.loginKey.Substring(0, j);

                }
                else
                {
                    g_loginKey = vr.loginData.loginKey;
                }

                m_initComplete = true;
            }
            else
            {
                MessageBox(transform, vr.errorData.errorMessage, "OnCancelResponse");
            }
        }
    }

    private IEnumerator SelsarenFastGameCoroutine()
    {
        yield break;
    }
    /// <summary>
    /// Hashes the string's bytes under Encoding.Default and returns the 16-byte digest as 32
    /// uppercase hex digits. BitConverter writes the digest as "0A-1B-…", and the dashes are
    /// stripped.
    /// </summary>
    public static string md5(string ConvertString)
    {


        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        string bRes = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)));
        bRes = bRes.Replace("-", string.Empty);
        return bRes;
    }
    /// <summary>
    /// Each Make…JsonString builds one channel's login parameter object from the SDK's reply string
    /// and serialises it with JsonMapper. Single-value channels use the whole string; the rest
    /// split on commas and read the fields by position, so a reply with too few fields throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string MakeUcJsonString(string param)
    {
        SdkJsonParam.UcLoginParam p = new SdkJsonParam.UcLoginParam();
        p.sid = param;

        string result = JsonMapper.ToJson(p);
        return result;
    }

    /// <summary>
    /// "12345,tok" gives velneViaId "12345" and token "tok". The id is also parsed to int into
    /// FanTiCreateAndLogin.MyVelneViaId, which throws if it is not numeric.
    /// </summary>
    public static string MakeVelneviaJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.VelneviaLoginParam p = new SdkJsonParam.VelneviaLoginParam();
        p.velneViaId = infos[0];
		FanTiCreateAndLogin.MyVelneViaId = Convert.ToInt32(infos[0]);
        p.token = infos[1];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string Make91JsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.V91LoginParam p = new SdkJsonParam.V91LoginParam();
        p.sessionId = infos[0];
        p.uin = infos[1];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeDownjoyJsonString(string param)
    {
        SdkJsonParam.DcnLoginParam p = new SdkJsonParam.DcnLoginParam();

        string[] infos = param.Split(',');
        p.mid = infos[0];
        p.token = infos[1];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeMiJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.MiLoginParam p = new SdkJsonParam.MiLoginParam();
        p.session = infos[0];
        p.uid = infos[1];
        string result = JsonMapper.ToJson(p);

        return result;
    }

    public static string MakeAnZhiJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.AnZhiLoginParam p = new SdkJsonParam.AnZhiLoginParam();
        p.userAccount = infos[0];
        p.time = infos[1];
        p.sign = infos[2];
        string result = JsonMapper.ToJson(p);

        return result;
    }

    public static string MakegggJsonString(string param)
    {
        SdkJsonParam.GGGLoginParam p = new SdkJsonParam.GGGLoginParam();
        p.sid = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }
    /// <summary>
    /// Also raises g_obsaliaLogin, so building this string marks the session as that channel.
    /// </summary>
    public static string MakeObsaLiaJsonString(string param)
    {
        g_obsaliaLogin = true;
        string[] infos = param.Split(',');
        SdkJsonParam.ObsaliaLoginParam p = new SdkJsonParam.ObsaliaLoginParam();
        p.uuid = infos[0];
        p.sign = infos[1];
        p.timestamp = infos[2];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeEgameJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.EgameLoginParam p = new SdkJsonParam.EgameLoginParam();
        p.userAccount = infos[0];
        p.time = infos[1];
        p.sign = infos[2];
        string result = JsonMapper.ToJson(p);

        return result;
    }

    public static string MakeBaoRuanJsonString(string param)
    {
        SdkJsonParam.BaoRuanLoginParam p = new SdkJsonParam.BaoRuanLoginParam();
        p.token = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeDuokuJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.DuoKuSdkLoginParam p = new SdkJsonParam.DuoKuSdkLoginParam();
        p.sessionid=infos[0];
        p.uid=infos[1];
        string result = JsonMapper.ToJson(p);

        return result;
    }

    public static string MakeJiFengJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.JiFengLoginParams p = new SdkJsonParam.JiFengLoginParams();
        p.uid = infos[0];
        p.token = infos[1];
        string result = JsonMapper.ToJson(p);

        return result;
    }

    public static string MakeWandoujiaJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.WanDouJiaSdkLoginParam p = new SdkJsonParam.WanDouJiaSdkLoginParam();
        p.uid = infos[0];
        p.token = infos[1];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeLenovoSdkJsonString(string param)
    {
        SdkJsonParam.LenovoLoginParam p = new SdkJsonParam.LenovoLoginParam();
        p.st = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }
    public static string MakesuishouwanSdkJsonString(string param)
    {
        SdkJsonParam.SuishouwanLoginParam p = new SdkJsonParam.SuishouwanLoginParam();
        p.id = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }
    /// <summary>
    /// Reads five positional fields in order: openId, ip, port, timestamp, sign.
    /// </summary>
    public static string MakeChangwanSdkJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.CwLoginParam p = new SdkJsonParam.CwLoginParam();
        p.openId = infos[0]; p.ip = infos[1]; p.port = infos[2]; p.timestamp = infos[3]; p.sign = infos[4];

        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeCaiXunSdkJsonString(string param)
    {
        SdkJsonParam.CaiXuLoginParam p = new SdkJsonParam.CaiXuLoginParam();
        p.sid = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakeMBGSdkJsonString(string param)
    {
        SdkJsonParam.MBGLoginParam p = new SdkJsonParam.MBGLoginParam();
        p.uid = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string Make360SdkJsonString(string param)
    {
        SdkJsonParam.qihu360Param p = new SdkJsonParam.qihu360Param();
        p.uid = param;
        string result = JsonMapper.ToJson(p);
        return result;
    }

    /// <summary>
    /// Reads only the first comma-separated field; anything after it is ignored.
    /// </summary>
    public static string Make3kWanSdkJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.K3WanLoginParam p = new SdkJsonParam.K3WanLoginParam();
        p.authorization_code = infos[0];
        string result = JsonMapper.ToJson(p);
        return result;
    }
    public static string Make3kWanIOSSdkJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.K3WanIOSLoginParam p = new SdkJsonParam.K3WanIOSLoginParam();
        p.uuid = infos[0];
        p.sign = infos[1];
        p.timestamp = infos[2];

        string result = JsonMapper.ToJson(p);
        return result;
    }

    public static string MakePPIOSSdkJsonString(string param)
    {
        string[] infos = param.Split(',');
        SdkJsonParam.PPIOSLoginParam p = new SdkJsonParam.PPIOSLoginParam();
        p.token = infos[0];
        p.uid = infos[1];
        string result = JsonMapper.ToJson(p);
        return result;
    }

    /// <summary>
    /// Picks the next scene by passing m_md5 from the version reply to
    /// UpdateHandle.checkLocalMd5Match: a match loads Game, anything else loads Update.
    /// </summary>
    private IEnumerator LoadLevel()
    {
        if (UpdateHandle.checkLocalMd5Match(m_md5))
        {
            AsyncOperation syn = Application.LoadLevelAsync("Game");
            yield return syn;
        }
        else//MD5 is unmatch, let's update first!
        {
            AsyncOperation syn = Application.LoadLevelAsync("Update");
            yield return syn;
        }
    }

    [SerializeField]
    private LoginType m_loginType;
}
