/*
 * Drives account login: Start picks per-channel flags, then Login either starts the platform SDK
 * login or, for the ggg1 channel, loads the Selsaren account scene. On SDK success the raw payload
 * is turned into a channel-specific JSON string and posted, with channel, language and version, to
 * the verify server by one shared coroutine that the Selsaren methods also use. The reply is
 * parsed with LitJson into one of two response shapes; on success the server list, user name, last
 * login and login key are stored in SdkInit statics and the Game scene loads. Most login state is
 * shared through static fields on SdkInit.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class LoginHandle : MonoBehaviour {
    public UpdateHandle updateHandle;
    public SplashHandle splashHandle;

    /// <summary>
    /// Set by OnInitComplete; SdkLogin waits on it only when m_needSdkInit is true. Being static,
    /// it keeps its value across instances and scene loads.
    /// </summary>
    public static bool g_sdkInitComplete = false;
    
    /// <summary>
    /// True by default; InitSDkInfo clears it for the v91 and ppIOS channels.
    /// </summary>
    private bool m_needCheckVersion = true;
    public bool NeedCheckVersion
    {
        get
        {
            return m_needCheckVersion;
        }
        set
        {
            m_needCheckVersion = value;
        }
    }
	
    [SerializeField]
    private UILabel m_Account;
    [SerializeField]
    private UILabel m_Password;

    /// <summary>
    /// Set only for the cw channel; it makes SdkLogin also wait for g_sdkInitComplete.
    /// </summary>
    private bool m_needSdkInit;
    /// <summary>
    /// Set for the two mutillang channels by InitSDkInfo.
    /// </summary>
    private bool m_needLanguageInit;
    public static bool g_langInitComplete;
    /// <summary>
    /// Set at the end of Start; SdkLogin polls it so a login begun early never reads m_needSdkInit
    /// before InitSDkInfo has set it.
    /// </summary>
    private bool m_localInitComplete;

	/// <summary>
	/// Order matters: the channel flags must be set before m_localInitComplete releases SdkLogin.
	/// </summary>
	void Start () {
        SdkInit.g_externalLogin = true;
        InitSDkInfo();
        m_localInitComplete = true;
	}

    /// <summary>
    /// Maps SdkInit.g_loginType to flags: v91 and ppIOS skip the version check, cw waits for the
    /// SDK init callback, both mutillang channels need language init, and every other channel keeps
    /// the defaults.
    /// </summary>
    private void InitSDkInfo()
    {
        switch (SdkInit.g_loginType)
        {
            case SdkInit.LoginType.v91:
                {
                    m_needCheckVersion = false;
                }
                break;

            case SdkInit.LoginType.cw:
                m_needSdkInit = true;
                break;

            case SdkInit.LoginType.ppIOS:
                {
                    m_needCheckVersion = false;
                }
                break;

            case SdkInit.LoginType.mutillang_android:
            case SdkInit.LoginType.mutillang_ios:
                m_needLanguageInit = true;
                break;

            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Each handle is notified only if it was assigned in the inspector.
    /// </summary>
    private void NotifySdkLoginSuccess()
    {
        if (updateHandle != null)
        {
            updateHandle.OnLoginSuccess();
        }

        if (splashHandle != null)
        {
            splashHandle.LoginComplete();
        }
    }
       
    /// <summary>
    /// Records the LoginEnd step and notifies handles, then picks the SdkInit builder for the
    /// channel; anzhi and huawei share one builder, as do both suishouwan types and both mutillang
    /// types, and any unlisted channel falls back to MakeObsaLiaJsonString. Both the raw param and
    /// the built JSON go on to ServerLogin.
    /// </summary>
    public void OnSdkLoginSuccess(string param)
    {
        SdkInit.SendClientRecord(SdkInit.RecordStep.LoginEnd);
        NotifySdkLoginSuccess();
        string jsonString = string.Empty;

        switch (SdkInit.g_loginType)
        {
            case SdkInit.LoginType.uc:
                jsonString = SdkInit.MakeUcJsonString(param);
                break;
            case SdkInit.LoginType.v91:
                jsonString = SdkInit.Make91JsonString(param);
                break;
            case SdkInit.LoginType.downjoy:
                jsonString = SdkInit.MakeDownjoyJsonString(param);
                break;
            case SdkInit.LoginType.mi:
                jsonString = SdkInit.MakeMiJsonString(param);
                break;
            case SdkInit.LoginType.anzhi:
            case SdkInit.LoginType.huawei:
                jsonString = SdkInit.MakeAnZhiJsonString(param);
                break;
            case SdkInit.LoginType.ggg:
                jsonString = SdkInit.MakegggJsonString(param);
                break;
            case SdkInit.LoginType.egame:
                jsonString = SdkInit.MakeEgameJsonString(param);
                break;
			case SdkInit.LoginType.baoruan:
                jsonString = SdkInit.MakeBaoRuanJsonString(param);
                break;
			case SdkInit.LoginType.duoku:
                jsonString = SdkInit.MakeDuokuJsonString(param);
                break;
			case SdkInit.LoginType.jifeng:
                jsonString = SdkInit.MakeJiFengJsonString(param);
                break;
            case SdkInit.LoginType.wandoujia:
                jsonString = SdkInit.MakeWandoujiaJsonString(param);
                break;
            case SdkInit.LoginType.lenovo:
                jsonString = SdkInit.MakeLenovoSdkJsonString(param);
                break;
            case SdkInit.LoginType.suishouwan:
            case SdkInit.LoginType.suishouwan_1:
                jsonString = SdkInit.MakesuishouwanSdkJsonString(param);
                break;
            case SdkInit.LoginType.cw:
                jsonString = SdkInit.MakeChangwanSdkJsonString(param);
				break;
			case SdkInit.LoginType.caixun:
				jsonString = SdkInit.MakeCaiXunSdkJsonString(param);
				break;
			case SdkInit.LoginType.MBG:
                jsonString = SdkInit.MakeMBGSdkJsonString(param);
				break;
			case SdkInit.LoginType.v360:
				jsonString = SdkInit.Make360SdkJsonString (param);
				break;
            case SdkInit.LoginType.k3wan:
                jsonString = SdkInit.Make3kWanSdkJsonString(param);
                break;
            case SdkInit.LoginType.k3wanIOS:
                jsonString = SdkInit.Make3kWanIOSSdkJsonString(param);
                break;
            case SdkInit.LoginType.ppIOS:
                jsonString = SdkInit.MakePPIOSSdkJsonString(param);
                break;
            case SdkInit.LoginType.mutillang_android:
                jsonString = SdkInit.MakeVelneviaJsonString(param);
                break;
            case SdkInit.LoginType.mutillang_ios:
                jsonString = SdkInit.MakeVelneviaJsonString(param);
                break;
            default:
                jsonString = SdkInit.MakeObsaLiaJsonString(param);
                break;
        }

        ServerLogin(param, jsonString);
    }

    /// <summary>
    /// Stores the channel as its integer enum value and the raw param in SdkInit, then posts
    /// loginChannel, loginParams and the current language name; the version field is added inside
    /// the coroutine.
    /// </summary>
    private void ServerLogin(string param, string jsonString)
    {
        Debug.Log("login");
        SdkInit.g_loginChanel = (int)SdkInit.g_loginType;
        SdkInit.g_loginInfo = param;
        //开始登录
        WWWForm form = new WWWForm();
        form.AddField("loginChannel", SdkInit.g_loginChanel);
        form.AddField("loginParams", jsonString);
        form.AddField("language", MutliLanguage.GetCurrentLanguageName());
        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }

    /// <summary>
    /// Entry for a caller that has already built its form; only the version field is appended
    /// before posting.
    /// </summary>
    public void FanTiLoginSucess(WWWForm form)
    {
        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }

    // Wait for server list and load into Game by IEnumerator
    IEnumerator WaitForServerListAndLoadLevel(WWWForm form)
    {

        // Set again here because FanTiLoginSucess and the Selsaren methods reach this coroutine
        // without passing through ServerLogin.
        SdkInit.g_loginChanel = (int)SdkInit.g_loginType;
        form.AddField("version", SdkInit.version);
        // Yielding on the WWW resumes this coroutine once the post to g_VerifyServer has finished.
        WWW www = new WWW(SdkInit.g_VerifyServer, form);
        yield return www;
        
		// A transport error shows a dialog whose callback is OnCancelResponse and ends without
		// touching saved credentials.
		if (www.error != null) {
            Debug.Log(www.error);
            SdkInit.MessageBox(transform, "獲取伺服器清單失敗！","OnCancelResponse");
            yield break;
        }

        bool loginSuccess = false;
        // A plain substring test chooses the parser: any reply whose text contains customData
        // anywhere is read as VerifyResponseCustom.
        if (!www.text.Contains("customData"))
        {
            loginSuccess = LoginWithoutCustomData(www.text);
        }
        else
        {
            loginSuccess = LoginWithCustomData(www.text);
        }

        if (loginSuccess)
        {
            StartCoroutine(LoadIntoGame());
        }
        else
        {
            // A rejected login removes the password and userAccount prefs that the fast-game path
            // saves on success.
            PlayerPrefs.DeleteKey("password");
            PlayerPrefs.DeleteKey("userAccount");
            yield break;
        }
    }

    /// <summary>
    /// Only success equal to 1 counts as a login; any other value shows the server's error message
    /// and returns false, with the k3wan channel routing the dialog callback to Login and all
    /// others to OnCancelResponse.
    /// </summary>
    private bool LoginWithoutCustomData(string jsonString)
    {
        SdkInit.VerifyResponse response = JsonMapper.ToObject<SdkInit.VerifyResponse>(jsonString);

        if (response.success == 1)
        {
            SdkInit.g_serverList = response.serverList;
            SdkInit.g_userName = response.loginData.userAccount;
            SdkInit.g_lastLogin = response.lastLogin;
            Debug.Log(SdkInit.g_lastLogin);
            Transform account_list = transform.FindChild("account_list");
			Debug.Log(SdkInit.g_loginType);
			// In TwoFunFun mode customData is still read here and converted with Convert.ToInt32.
			if (FanTiCreateAndLogin.TwoFunFun)
			{
				Debug.Log(response.loginData.customData);
				FanTiCreateAndLogin.MyTwoFunFunId = Convert.ToInt32(response.loginData.customData);
			}
            //pid is logined by me,logkey is logined by ggg server
            if (SdkInit.m_isFastGame)
            {
                if (SdkInit.g_loginType == SdkInit.LoginType.ggg1 && account_list != null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(SdkInit.g_userName);
                }
                // Fast-game keys have the form key,pid=value: for "abc,pid=QQ" index is 3, the
                // skip of 5 matches the length of ",pid=", "QQ" goes through decodeByBase64 and is
                // saved as the password pref, and "abc" becomes the login key.
                int index = response.loginData.loginKey.IndexOf(",pid=");
                string pid = response.loginData.loginKey.Substring(index + 5);
                pid = SdkInit.decodeByBase64(pid);
                PlayerPrefs.SetString("userAccount", SdkInit.g_userName);
                PlayerPrefs.SetString("password", pid);
                SdkInit.g_loginKey = response.loginData.loginKey.Substring(0, index);
            } 
            else
            {
                // Outside fast game the ggg1 account list gets save_account(true) and the whole
                // key is kept unchanged.
                if (SdkInit.g_loginType == SdkInit.LoginType.ggg1 && account_list != null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(true);
                }
                SdkInit.g_loginKey = response.loginData.loginKey;
            }
            return true;
        }
        else
        {
            Debug.Log("Server Login fail: " + response.errorData.errorMessage);
            if (SdkInit.g_loginType == SdkInit.LoginType.k3wan)
            {
                SdkInit.MessageBox(transform, response.errorData.errorMessage, "Login");
            }
            else
            {
                SdkInit.MessageBox(transform, response.errorData.errorMessage, "OnCancelResponse");
            }

            return false;
        }
    }

    /// <summary>
    /// Same flow as LoginWithoutCustomData for the VerifyResponseCustom shape, except that outside
    /// TwoFunFun mode customData is passed to the Android SDK object through setCustomData.
    /// </summary>
    private bool LoginWithCustomData(string jsonString)
    {
        SdkInit.VerifyResponseCustom response = JsonMapper.ToObject<SdkInit.VerifyResponseCustom>(jsonString);
        if (response.success == 1)
        {
            SdkInit.g_serverList = response.serverList;
            SdkInit.g_userName = response.loginData.userAccount;
            SdkInit.g_lastLogin = response.lastLogin;
			if (FanTiCreateAndLogin.TwoFunFun)
			{
				Debug.Log(response.loginData.customData);
				FanTiCreateAndLogin.MyTwoFunFunId = Convert.ToInt32(response.loginData.customData);
			}
			else
			{
				SdkInit.CallAndroidSdkObjFun("setCustomData", response.loginData.customData);
			}
            
            Transform account_list = transform.FindChild("account_list");
			Debug.Log(SdkInit.g_loginType);
            //pid is logined by me,logkey is logined by ggg server
            if (SdkInit.m_isFastGame)
            {
                if (SdkInit.g_loginType == SdkInit.LoginType.ggg1 && account_list != null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(SdkInit.g_userName);
                }
                int index = response.loginData.loginKey.IndexOf(",pid=");
                string pid = response.loginData.loginKey.Substring(index + 5);
                pid = SdkInit.decodeByBase64(pid);
                PlayerPrefs.SetString("userAccount", SdkInit.g_userName);
                PlayerPrefs.SetString("password", pid);
                SdkInit.g_loginKey = response.loginData.loginKey.Substring(0, index);
            } 
            else
            {
                if (SdkInit.g_loginType == SdkInit.LoginType.ggg1 && account_list != null)
                {
                    transform.FindChild("account_list").GetComponent<accountlist>().save_account(true);
                }
                SdkInit.g_loginKey = response.loginData.loginKey;
            }
            return true;
        }
        else
        {
            Debug.Log("Server Login fail: " + response.errorData.errorMessage);
            if (SdkInit.g_loginType == SdkInit.LoginType.k3wan)
            {
                SdkInit.MessageBox(transform, response.errorData.errorMessage, "Login");
            }
            else
            {
                SdkInit.MessageBox(transform, response.errorData.errorMessage, "OnCancelResponse");
            }
            
            return false;
        }
    }

    /// <summary>
    /// ggg1 marks login done on updateHandle and loads the Selsaren scene for in-game account
    /// entry; every other channel goes through SdkLogin.
    /// </summary>
    public void Login()
    {
        if (SdkInit.g_loginType == SdkInit.LoginType.ggg1)
        {
            updateHandle.OnLoginSuccess();
            StartCoroutine(LoadIntoSelsaren());
        }
        else
        {
            StartCoroutine(SdkLogin());
        }
    }

    /// <summary>
    /// Polls once per fixed-update step until Start has finished and, when the channel needs it,
    /// until OnInitComplete has fired, then asks the Android activity to log in via SDKSender.
    /// </summary>
    private IEnumerator SdkLogin()
    {
        while (!m_localInitComplete)
        {
            yield return new WaitForFixedUpdate();
        }

        if (m_needSdkInit)
        {
            while (!g_sdkInitComplete)
            {
                yield return new WaitForFixedUpdate();
            }
        }

        SDKSender.SDKLogin();
    }

    /// <summary>
    /// Cancelling the SDK login exits the application through _System.Exit.
    /// </summary>
    public void OnSdkLoginCancel(string param)
    {
        _System.Exit();
    }

    public void OnSdkLoginFail(string param)
    {
        SdkInit.MessageBox(transform, param, "OnCancelResponse");
    }

    public void OnInitComplete(string param)
    {
        Debug.Log("OnInitComplete !");
        g_sdkInitComplete = true;
    }

    /// <summary>
    /// Dialog callback: only on the object named CreateUser does it hide the FanTiCreateAndLogin
    /// loading indicator.
    /// </summary>
    public void OnCancelResponse()
    {
        if (transform.name == "CreateUser")
        {
            transform.GetComponent<FanTiCreateAndLogin>().loading.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Sets UpdateHandle.update_fin first; if a notice is showing it only clears notice_on and
    /// stays in this scene, otherwise it loads Game asynchronously.
    /// </summary>
    IEnumerator LoadIntoGame()
    {
        UpdateHandle.update_fin = true;
        if (NoticeManager.notice_on)
        {
            NoticeManager.notice_on = false;
            yield break;
        }
        AsyncOperation syn = Application.LoadLevelAsync("Game");
        yield return syn;
    }

    IEnumerator LoadIntoSelsaren()
    {
        AsyncOperation syn = Application.LoadLevelAsync("Selsaren");
        yield return syn;
    }

    /// <summary>
    /// Time is the UTC file-time tick count divided by 1000 and cast to int; the password is
    /// md5-hashed over the trimmed password followed by that number, and the same time is sent
    /// beside the hash. The channel is sent as 0.
    /// </summary>
    public void SelsarenStartGame()
    {
        SdkJsonParam.SelsarenLoginParam loginParam = new SdkJsonParam.SelsarenLoginParam();
        loginParam.isQuickGame = 0;
        loginParam.time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000);
        loginParam.userName = m_Account.text.Trim();
        loginParam.password = SdkInit.md5(m_Password.text.Trim() + loginParam.time);
        string jsonString = JsonMapper.ToJson(loginParam);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsonString);

        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }

    /// <summary>
    /// Like SelsarenStartGame but takes account and password as arguments and sends the trimmed
    /// password without hashing; both default to empty strings.
    /// </summary>
    public void SelsarenFanTiStartGame(string _account = "", string _password = "")
    {
        SdkJsonParam.SelsarenLoginParam loginParam = new SdkJsonParam.SelsarenLoginParam();
        loginParam.isQuickGame = 0;
        loginParam.time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000);
        loginParam.userName = _account.Trim();
        loginParam.password = _password.Trim();
        string jsonString = JsonMapper.ToJson(loginParam);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsonString);

        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }

    /// <summary>
    /// Sets SdkInit.m_isFastGame before posting so the reply handlers take the ,pid= branch and
    /// save the returned credentials; name and password are sent empty with isQuickGame 1.
    /// </summary>
    public void SelsarenFastGame()
    {
		SdkInit.m_isFastGame = true;
        SdkJsonParam.SelsarenLoginParam loginParam = new SdkJsonParam.SelsarenLoginParam();
        loginParam.userName = string.Empty;
        loginParam.isQuickGame = 1;
        loginParam.time = (int)(DateTime.UtcNow.ToFileTimeUtc() / 1000);
        loginParam.password = string.Empty;
        string jsonString = JsonMapper.ToJson(loginParam);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        form.AddField("loginParams", jsonString);

        StartCoroutine(WaitForServerListAndLoadLevel(form));
    }
}
