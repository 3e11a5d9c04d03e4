/*
 * Runs the launch splash for an Android build. It reaches the Unity activity, shows a
 * channel-specific sequence of background images, sets the language, checks the client version
 * with a server and then hands over to login. Start uses m_type to decide how the flow begins.
 * SetStatus(VersionCheck) starts both the image chain and the device-language request. The
 * language reply starts VarifyVersion, and errorCode 1 sets m_checkVersionComplete. After the last
 * image, ShowBgFlash waits for that flag and then switches to SdkLogin. LoginComplete ends the
 * splash by hiding the background.
 */
using System.Collections;
using UnityEngine;

public class SplashHandle: MonoBehaviour 
{    
    /// <summary>
    /// Set in the inspector. multilanguage takes the login type from the inspector, while normal
    /// and obsalia get it from the channel callback.
    /// </summary>
    public enum Type{
        normal,
        obsalia,
        multilanguage,
    }

    [SerializeField]
    SdkInit.LoginType m_loginType;

    [SerializeField]
    UILabel m_labelLoadingPoint;

    #region SplashTextures
    [SerializeField]
    UITexture m_bg;

    [SerializeField]
    LoginHandle loginHandle = null;

    [SerializeField]
    //设置初始界面，语言切换
    Type m_type;

    bool m_checkVersionComplete;
    /// <summary>
    /// Position in the current channel's image list. ShowNextBackground advances it, and nothing
    /// here resets it.
    /// </summary>
    int m_curBgShowIndex;
    //确定登录类型
    public static FanTiLoginType loginType;
    //初始化闪屏，背景图片
    string[][] m_loadingTextures = new string[207][];
    
    /// <summary>
    /// Each listed channel gets its own images in display order. A channel with two entries shows
    /// them 1.5 seconds apart before the version result is awaited.
    /// </summary>
    public SplashHandle()
    {
            m_loadingTextures[(int)SdkInit.LoginType.tencent] = new string[]{"prinorel","downjoy"};
            m_loadingTextures[(int)SdkInit.LoginType.applediy] = new string[]{"prinorel","uc"};
            m_loadingTextures[(int)SdkInit.LoginType.v91] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.redtduiy] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.dj37wan] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.dynesty] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.hiapk] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.xunmg] = new string[]{"egame","prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.backoo] = new string[]{"changwan","prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.fun41] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.appchina] = new string[]{"duoku","prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.favorgo] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.downjoy_roysdk] = new string[]{"prinorel"};
            m_loadingTextures[(int)SdkInit.LoginType.velnevia_fantaiwufen] = new string[]{"velnevia"};
            m_loadingTextures[(int)SdkInit.LoginType.velnevia_fantaiduli] = new string[]{"velnevia"};
        //补齐空白索引
        for (int i = 0; i < m_loadingTextures.Length; i++) {
            if (m_loadingTextures[i] == null) {
                m_loadingTextures[i] = new string[]{"prinorel"};
            }
        }
    }
    #endregion
    public static string UserName = string.Empty;
    public static string PassWord = string.Empty;
    public static string UserId = string.Empty;
    #region MonoBehaviour

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        //初始化SDK特定组件
        InitSdkCompoent();

        // Only normal and multilanguage start the version check here; obsalia waits for the
        // Android side to report the channel through OnSdkGetLoginType, which then starts it.
        switch (m_type) {
            case Type.normal:
            {
                SetStatus(SdkInit.LoginStatus.VersionCheck);
                SdkInit.CallAndroidSdkObjFun("UnityReadClientChannel");
                break;
            }
            case Type.obsalia:
            {
                //无参数执行
                SdkInit.CallAndroidSdkObjFun("UnityReadClientChannel");
                break;
            }
            case Type.multilanguage:
            {
                Debug.Log(m_loginType);
                // Here the inspector value becomes the global login type without any callback.
                SdkInit.g_loginType = m_loginType;
                SetStatus(SdkInit.LoginStatus.VersionCheck);
                break;
            }
        }
    }

    /// <summary>
    /// The parameter is the channel number as decimal text. Convert.ToInt32 throws on non-numeric
    /// text, and any number is cast to the enum even when no member has that value. The normal type
    /// is skipped because Start already entered VersionCheck.
    /// </summary>
    public void OnSdkGetLoginType(string param)
    {
        //转换登录类型
        SdkInit.g_loginType = (SdkInit.LoginType)System.Convert.ToInt32(param);
        m_loginType = SdkInit.g_loginType;
        if (Type.normal != m_type) {
            SetStatus(SdkInit.LoginStatus.VersionCheck);
        }
    }

    /// <summary>
    /// Stores the current Android activity in SdkInit.g_sdkObject and then requests phone info.
    /// Start calls this before any other SDK call.
    /// </summary>
    void InitSdkCompoent()
    {

        //将主线程附加到虚拟机
        AndroidJNI.AttachCurrentThread();
        AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //获取静态变量 currentActivity
        SdkInit.g_sdkObject = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        SdkInit.CallAndroidSdkObjFun("getPhoneInfo");

    }
    //状态切换
    void SetStatus(SdkInit.LoginStatus status)
    {
        switch(status) {
            //登录状态开始
            case SdkInit.LoginStatus.Begin:
                SetTips(string.Empty);
            break;
            case SdkInit.LoginStatus.VersionCheck:
                SetTips(string.Empty);
                // The first image appears immediately, and ShowBgFlash brings each later one 1.5
                // seconds apart.
                ShowNextBackground();

                
                GetSystemLanguage();

           break;
            //登录
            case SdkInit.LoginStatus.SdkLogin:
                // Without a LoginHandle, the splash loads the Update scene directly and skips
                // login.
                if (null != loginHandle) {
                    SetTips("Loading...");
                    loginHandle.Login();
                }
                else {
                    StartCoroutine(LoadToUpdate());
                }
           break;
            //登录结束
            case SdkInit.LoginStatus.SdkLoginEnd:
                m_bg.enabled = false;
                SetTips("Loading...");
           break;
        }
    }
    
    //检查版本
    void BeginVarifyVersion()
    {
        StartCoroutine(VarifyVersion());
    }

    public IEnumerator VarifyVersion()
    {
        // With no login type set, nothing is sent and m_checkVersionComplete stays false, so
        // ShowBgFlash keeps waiting.
        if (SdkInit.LoginType.None == SdkInit.g_loginType)
        {
            yield break;
        }
        // Posts the client version, the numeric channel and the current language name as form
        // fields to SdkInit.g_verificationServer.
        WWWForm f = new WWWForm();
		f.AddField("version", SdkInit.version);
		f.AddField("platformId", (int)SdkInit.g_loginType);
        f.AddField("language", MutliLanguage.GetCurrentLanguageName());
		WWW ver = new WWW(SdkInit.g_verificationServer, f);

        yield return ver;
    
        // A network error shows a message box and leaves m_checkVersionComplete false, so the
        // splash does not proceed to login.
        if (null != ver.error)
        {
             Debug.Log("varify version fail: " + ver.error);
             SdkInit.MessageBox(transform, MutliLanguage.GetText("login_check_version_failed"), "OnCancelResponse");
             ver = null;
             yield break;
        }
        
        Debug.Log("sdf");
        SdkInit.VesionCheckRespon vr = LitJson.JsonMapper.ToObject<SdkInit.VesionCheckRespon>(ver.text);
        // Only errorCode 1 lets the splash continue. Code 2 opens the TipOne prefab as an update
        // prompt and sets ClickTip.OpenURL to vr.downLoadLink. Any other code shows the raw
        // response text.
        switch (vr.errorCode)
        {
            case 1:
                m_checkVersionComplete = true;
                break;
            case 2:
                ClickTip.tipType = TipType.update;

                ClickTip.message = vr.errorDesc;

		        GameObject go = Resources.Load("UI/TipOne") as GameObject;
                GameObject goo = UnityEngine.Object.Instantiate(go) as GameObject;
		        // The tip becomes a sibling of the splash, with unit scale and the prefab's own
		        // local position.
		        goo.transform.parent = transform.parent;
		        goo.transform.localScale = Vector3.one;
		        goo.transform.localPosition = go.transform.localPosition;
                ClickTip.OpenURL = vr.downLoadLink;
                Transform trans = goo.transform.FindChild("GameObject");
                if (trans != null) {
                    trans.FindChild("Des").GetComponent<UILabel>().text 
                    = MutliLanguage.GetText("comm_new_version_available");
                
                }
                                
            break;
            default:
                Debug.Log(ver.text);
                SdkInit.MessageBox(transform, ver.text, "OnCancelResponse");
                break;
        }
        ver = null;
        yield break;
    }

    IEnumerator LoadToUpdate()
    {
        //切换到更新界面
        AsyncOperation syn = Application.LoadLevelAsync("Update");
        yield return syn;
    }

    void SetTips(string tips)
    {
        if (null != m_labelLoadingPoint) {
            m_labelLoadingPoint.text = tips;
        }
    }

    bool ShowNextBackground()
    {


        // Reads the login type at the moment of the call; the table covers indexes 0 to 206.
        string[] textures = m_loadingTextures[(int)SdkInit.g_loginType];


        if (null == textures ||
            m_curBgShowIndex >= textures.Length ||
            null == m_bg) {
            return false;
        }
        //创建无贴图材质
        Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
        //加载sdk资源图片贴图
        mat.mainTexture = Resources.Load("SDK/background/" + textures[m_curBgShowIndex]) as Texture;
        m_bg.material = mat;
        //设置贴图大小为原始
        m_bg.MakePixelPerfect();

        m_curBgShowIndex += 1;
        StartCoroutine(ShowBgFlash());
        return true;
    }
    /// <summary>
    /// With two images, the second shows at 1.5 seconds and the list runs out at 3 seconds. From
    /// then on, the flag is polled once per physics step.
    /// </summary>
    IEnumerator ShowBgFlash()
    {
        yield return new WaitForSeconds(1.5f);

        if(!ShowNextBackground())
        {
            while (!m_checkVersionComplete)
            {
                yield return new WaitForFixedUpdate();
            }

            SetStatus(SdkInit.LoginStatus.SdkLogin);
        }
    }
    
    /// <summary>
    /// Hides the splash background and shows the loading tip once login has finished.
    /// </summary>
    public void LoginComplete()
    {
        SetStatus(SdkInit.LoginStatus.SdkLoginEnd);
    }

    void LateUpdate()
    {
        // On the v91 login type, the back key calls the SDK exitGame. Every other type shows a
        // confirmation box that names OnCancelResponse and OnYes as its reply handlers.
        if (Input.GetKeyUp(KeyCode.Escape)) {//返回
            if (SdkInit.LoginType.v91 == SdkInit.g_loginType) {//91的Android Sdk退出
                SdkInit.CallAndroidSdkObjFun("exitGame");
            }
            else {
                UIManager.ConfirmMessageBox(transform, MutliLanguage.GetText("comm_exitgame"), "OnCancelResponse", "OnYes");
            }
        }
    }

    //Android功能函数
    public void OnInitComplete(string param)
    {
         Debug.Log("OnInitComplete !");
        // Only records in LoginHandle.g_sdkInitComplete that SDK setup has finished.
        LoginHandle.g_sdkInitComplete = true;

    }

    /// <summary>
    /// Stores the given credentials in the static UserName and PassWord fields and does nothing
    /// else.
    /// </summary>
    void KingLogin(string username, string password)
    {
        UserName = username;
        PassWord = password;
    }

    /// <summary>
    /// The id is stored before FaceBookLogin is called, so it is already set when that call runs.
    /// </summary>
    public static void FaceBookLogin(string userid)
    {
        FanTiCreateAndLogin.facebookuserid=userid;
        FanTiCreateAndLogin.FaceBookLogin();
    }
    #endregion

    /// <summary>
    /// Applies the language and reloads this object's LanguageManager dictionary before starting
    /// the version check. As a result, the check sends the new language name and its message texts
    /// use that language.
    /// </summary>
    public void OnGetDeviceLanguageCodeComplete(string lan)
    {
        Debug.Log("OnGetDeviceLanguageCodeComplete " + lan);
        MutliLanguage.setCurrentLanguage(lan);
        transform.GetComponent<LanguageManager>().SetLanguageDictionary();
        LoginHandle.g_langInitComplete = true;
        BeginVarifyVersion();
    }

    /// <summary>
    /// Only sends the request. The version check starts from OnGetDeviceLanguageCodeComplete, not
    /// from here.
    /// </summary>
    void GetSystemLanguage()
    {
        Debug.Log("GetSystemLanguage!");
        
        SDKSender.SDKGetDeviceLanguage();
        
    }


}
