/*
 * Drives the login screen's account flows. On Awake it restores saved credentials, records the
 * serialized login channel in SdkInit and the static TwoFunFun flag, and animates a logo fill.
 * Account creation, password login, Facebook uid lookup and visitor sign-up each post a WWWForm
 * and parse the JSON reply with ParseReply, showing SdkInit.MessageBox on failure. On success each
 * builds loginParams with LoginParamsJson and passes the form to LoginHandle.FanTiLoginSucess on
 * the same GameObject. TwoFunFun picks the endpoint and parameter shape, and ids, the uid string
 * and the login type sit in static fields that FantiClick also reads and changes.
 */
using UnityEngine;
using System.Collections;

using System.Security.Cryptography;
using System.Text;
using LitJson;
using System;

public class FanTiCreateAndLogin : MonoBehaviour
{
    [SerializeField]
    UILabel account;

    [SerializeField]
    UILabel password;

    [SerializeField]
    public GameObject loading;
    /// <summary>
    /// Numeric id parsed from a uid reply; stays -1 until GetUID, RequestFaceBookUid or a
    /// FantiClick binding sets it.
    /// </summary>
    public static int MyVelneViaId = -1;
    /// <summary>
    /// -1 until a TwoFunFun binding reply supplies an id.
    /// </summary>
    public static int MyTwoFunFunId = -1;

    [SerializeField]
    SdkInit.LoginType loginType;

    [SerializeField]
    GameObject visitorLogin;

    /// <summary>
    /// SetLoginType must run before any button calls Login or CreateUser, because those branch on
    /// TwoFunFun. SetGameType is copied into the static GameType so other scripts can read it.
    /// </summary>
    void Awake()
    {
        LoadSavingInfo();
        SetLoginType();
        StartCoroutine("LogoFill");
        GameType = SetGameType;
    }
    [SerializeField]
    UnityEngine.Transform LogionLogo;
    
    [SerializeField]
    UIFilledSprite FillIcon;

    /// <summary>
    /// Each pass waits for the end of the frame, adds 0.02 and starts a new copy of itself instead
    /// of looping, so an empty sprite fills in about 50 frames. Once fillAmount reaches 1 it waits
    /// one second and destroys the logo object.
    /// </summary>
    IEnumerator LogoFill()
    {
        if(FillIcon.fillAmount >=1)
        {
            yield return new WaitForSeconds(1f);
            Destroy(LogionLogo.gameObject);
            yield break;
        }
        yield return new WaitForEndOfFrame();
        FillIcon.fillAmount += 0.02f;
        StartCoroutine(LogoFill());
    }
    /// <summary>
    /// Publishes the channel to SdkInit.g_loginType, which FantiClick reads. TwoFunFun is static
    /// and starts false, and this method only ever sets it to true.
    /// </summary>
    void SetLoginType()
    {
        SdkInit.g_loginType = loginType;
        if(loginType == SdkInit.LoginType.twofunfun)
        { 
            TwoFunFun = true;     
        }
    }
    public static FanTiLoginType FanTilogintype;
    public static bool TwoFunFun = false;
    /// <summary>
    /// Uid text from the last successful uid reply; ApplyForSelsarenAccount sends it.
    /// </summary>
    public static string myuid = string.Empty;
    /// <summary>
    /// RequestFaceBookUid posts this as its account field, so it must be filled before that request
    /// starts.
    /// </summary>
    public static string facebookuserid = string.Empty;
    public static FanTiGameType GameType;

    public FanTiGameType SetGameType;
    /// <summary>
    /// A saved regular account takes priority: the visitor button is hidden and both labels are
    /// prefilled. Only when no regular account exists but a visitor one does is the visitor button
    /// relabelled. That case expects a child named Visiterlogin with a UILabel beneath it.
    /// </summary>
    void LoadSavingInfo()
    {
        if (PlayerPrefs.HasKey("FanTiUserAccount"))
        {
            visitorLogin.SetActiveRecursively(false);
            Debug.Log(PlayerPrefs.GetString("FanTiUserAccount"));
            account.text = PlayerPrefs.GetString("FanTiUserAccount");
            password.text = PlayerPrefs.GetString("FanTiUserPassWord");
        }
        else if(PlayerPrefs.HasKey("FanTiVisiterUser"))
        {
           transform.FindChild("Visiterlogin").GetComponentInChildren<UILabel>().text = "繼續體驗";
        }
    }
    /// <summary>
    /// The reply parsed as T; null when it is empty or not JSON, as after a failed request.
    /// </summary>
    public static T ParseReply<T>(string text) where T : class
    {
        try
        {
            return JsonMapper.ToObject<T>(text);
        }
        catch (Exception)
        {
            return null;
        }
    }
#region king登入    

    public void CreateUser(string _account, string _password)
    {
        if(TwoFunFun)
        {
            StartCoroutine(CreatingtwofunfunUser(_account, _password));
            return;
        }
        StartCoroutine(CreatingUser(_account, _password));
    }

    /// <summary>
    /// Posts type 1 with the email and password to the TwoFunFun endpoint; FantiClick's binding
    /// posts type 0 to the same URL. Only an isSucess of exactly "0" counts as failure; any other
    /// value, even null, chains into TwoFunfunLogin with the same credentials.
    /// </summary>
    public IEnumerator CreatingtwofunfunUser(string _account, string _password)
    {
        loading.SetActiveRecursively(true);

        WWWForm form = new WWWForm();
        form.AddField("loginChannel",(int)loginType);
        form.AddField("email",_account);
        form.AddField("userPassWord", _password);
        form.AddField("type", 1);
        WWW www = new WWW(SdkInit.g_twofunfunCreate, form);
        yield return www;

        Debug.Log(www.text);

        BindingInfo UserLog = new BindingInfo();
        UserLog = ParseReply<BindingInfo>(www.text.Trim());
          loading.SetActiveRecursively(false);
        if (UserLog == null || UserLog.isSucess == "0")
        {
            SdkInit.MessageBox(transform, UserLog == null ? www.error : UserLog.msg, "close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        StartCoroutine(TwoFunfunLogin(_account, _password));

    }

    /// <summary>
    /// It never yields before yield break, so it finishes on its first step. The loginParams have
    /// the form {"type":"1","email":…,"userPassWord":…}, with type as a string. Credentials are
    /// saved to PlayerPrefs before the hand-off to LoginHandle.
    /// </summary>
    public IEnumerator TwoFunfunLogin(string _account, string _password)
    {
        Debug.Log(_account);
        WWWForm f  = new WWWForm();
        f.AddField("loginChannel", (int)loginType);
        f.AddField("version", SdkInit.version);
        f.AddField("loginParams", LoginParamsJson("1", "email", _account, "userPassWord", _password));
        PlayerPrefs.SetString("FanTiUserAccount",_account);
        PlayerPrefs.SetString("FanTiUserPassWord",_password);
        transform.GetComponent<LoginHandle>().FanTiLoginSucess(f);
        yield break;
    }


    /// <summary>
    /// Success is any parsed reply whose is_success is not "0". GetUID then runs with type 1, so it
    /// uses these arguments rather than the label texts. The overlay stays on across that chain.
    /// </summary>
    public IEnumerator CreatingUser(string _account, string _password)
    {
        loading.SetActiveRecursively(true);

        WWWForm form = new WWWForm();
        form.AddField("username", _account);
        form.AddField("password", _password);
        WWW www = new WWW(SdkInit.g_createuserUrl, form);
        yield return www;

        Debug.Log(www.text);

        CreateUserLog UserLog = new CreateUserLog();
        UserLog = ParseReply<CreateUserLog>(www.text.Trim());

        if (UserLog == null || UserLog.is_success == "0")
        {
            SdkInit.MessageBox(transform, UserLog == null ? www.error : UserLog.msg, "close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        StartCoroutine(GetUID(1,_account,_password));

    }
    /// <summary>
    /// The hint texts shown in empty fields count as empty input. The overlay is switched on before
    /// the branch, so both paths start with it visible.
    /// </summary>
    public void Login()
    {
        if(account.text == string.Empty || account.text == "請輸入電子信箱" || account.text == "請輸入帳號" )
        {
            SdkInit.MessageBox(transform, "請輸入帳號！", "close");
            return;
        }
        if (password.text == string.Empty || password.text == "請輸入6位以上密碼")
        {
            SdkInit.MessageBox(transform, "請輸入密碼！", "close");
            return;
        }
        	loading.SetActiveRecursively(true);
        if(TwoFunFun)
        {
             StartCoroutine(TwoFunfunLogin(account.text, password.text));
             return;
        }
       
        StartCoroutine(GetUID());
    }
    /// <summary>
    /// Type 0 reads credentials from the labels (the Login path); any other value uses the
    /// arguments (CreatingUser passes 1). On success the uid goes into MyVelneViaId as an int and
    /// into myuid as text, and ApplyForSelsarenAccount continues the login.
    /// </summary>
    public IEnumerator GetUID(int type = 0, string _account = "", string _password = "")
    {
        WWWForm form = new WWWForm();
        if (type == 0)
        {
            form.AddField("username", account.text);
            form.AddField("password", password.text);
        }
        else
        {
            form.AddField("username", _account);
            form.AddField("password", _password);
        }
        WWW www = new WWW(SdkInit.g_GetUidUrl, form);
        yield return www;

        Debug.Log(www.text);
        UidLog Uid_Log = new UidLog();
        Uid_Log = ParseReply<UidLog>(www.text.Trim());
        if (Uid_Log == null)
        {
            // When there is no transport error, the raw reply text is shown instead.
            SdkInit.MessageBox(transform, string.IsNullOrEmpty(www.error) ? www.text : www.error, "close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        Debug.Log("uid=" + Uid_Log.uid);
        if (Uid_Log.is_success == "0")
        {
            SdkInit.MessageBox(transform, Uid_Log.msg, "close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        // Example: a uid of "1052" becomes 1052; a null uid becomes 0.
        MyVelneViaId = Convert.ToInt32(Uid_Log.uid);
        Debug.Log("uid=" + MyVelneViaId);

        if (type == 0)
        {
            PlayerPrefs.SetString("FanTiUserAccount", account.text);
            PlayerPrefs.SetString("FanTiUserPassWord", password.text);
        }
        else
        {
            PlayerPrefs.SetString("FanTiUserAccount", _account);
            PlayerPrefs.SetString("FanTiUserPassWord", _password);    
            // The creation path also fills the labels, so the screen shows the new account.
            account.text = _account;
            password.text = _password;
        }
        // Must be assigned before the call below, which reads it.
        myuid = Uid_Log.uid;
        ApplyForSelsarenAccount();

    }
    
#endregion
#region facebook登入
    /// <summary>
    /// Sets the login type in every scene, but forwards to RequestFaceBookUid on the object named
    /// CreateUser only when the loaded scene is FaceLogin.
    /// </summary>
    public static void FaceBookLogin()
    {
        FanTilogintype = FanTiLoginType.FaceBook;
        if (Application.loadedLevelName == "FaceLogin")
        {
            Debug.Log("FanTilogintype");
            GameObject.Find("CreateUser").SendMessage("RequestFaceBookUid");
        }
    }
    public IEnumerator RequestFaceBookUid()
    {
        loading.SetActiveRecursively(true);

        WWWForm form = new WWWForm();
        form.AddField("account", facebookuserid);
        WWW www = new WWW(SdkInit.g_FacebookuidUrl, form);
        yield return www;

        UidLog uid_log = new UidLog();
        uid_log = ParseReply<UidLog>(www.text.Trim());

        if (uid_log == null || uid_log.is_success == "0")
        {
            SdkInit.MessageBox(transform, uid_log == null ? www.error : uid_log.msg, "close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        Debug.Log(uid_log.uid);
        FanTiCreateAndLogin.MyVelneViaId = Convert.ToInt32(uid_log.uid);
        FanTiCreateAndLogin.myuid = uid_log.uid;
        ApplyForSelsarenAccount();
    }
#endregion
    /// <summary>
    /// With myuid "1052" the loginParams are {"type":1,"uid":"1052"}, with type as a JSON number;
    /// loginChannel is sent as a decimal string.
    /// </summary>
    void ApplyForSelsarenAccount()
    {
        WWWForm f = new WWWForm();
        f.AddField("loginChannel",((int)loginType).ToString());
        string loginParams = LoginParamsJson(1, "uid", myuid);
        f.AddField("loginParams", loginParams);

        Debug.Log(loginParams);
        transform.GetComponent<LoginHandle>().FanTiLoginSucess(f);
    }

    /// <summary>
    /// An int type is written as a JSON number and a string type as a JSON string; any other object
    /// fails the cast. Fields are name, value pairs: an unpaired trailing name is dropped and a
    /// null value becomes "". Example: (0, "uid", null) gives {"type":0,"uid":""}.
    /// </summary>
    static string LoginParamsJson(object type, params string[] fields)
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        writer.WritePropertyName("type");
        if (type is int) writer.Write((int)type); else writer.Write((string)type);
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            writer.WritePropertyName(fields[i]);
            writer.Write(fields[i + 1] ?? string.Empty);
        }
        writer.WriteObjectEnd();
        return writer.ToString();
    }
#region 遊客登入
    /// <summary>
    /// Shows no overlay itself; FantiClick.VisitorGame turns it on before calling this.
    /// </summary>
    public void FastPlay()
    {
        StartCoroutine(ApplyForVisitorSelsarenAccount());
    }
    /// <summary>
    /// Asks the server for a new visitor account, saves it and logs in with it at once. Unlike the
    /// other replies, this one is parsed without Trim.
    /// </summary>
    public IEnumerator ApplyForVisitorSelsarenAccount()
    {
     

        WWWForm form = new WWWForm();
        form.AddField("loginChannel", ((int)loginType).ToString());
         Debug.Log("send");
        WWW www = new WWW(SdkInit.g_SelsarenAccountUrl, form);
        yield return www;
            
        Debug.Log(www.text);

        SelsarenAccount komaccount = new SelsarenAccount();
        komaccount = ParseReply<SelsarenAccount>(www.text);

        if(komaccount == null || komaccount.isSucess == "0")
        {
            SdkInit.MessageBox(transform,komaccount == null ? www.error : komaccount.msg,"close");
            loading.SetActiveRecursively(false);
            yield break;
        }
        PlayerPrefs.SetString("FanTiVisiterUser", komaccount.userAccount);
        PlayerPrefs.SetString("FanTiVisiterPassWord", komaccount.password);



        form = new WWWForm();
        
 
        form.AddField("loginChannel", ((int)loginType).ToString());
        string jason = string.Empty;
        // The plain channel gets a numeric type 0, an empty uid and the issued account. TwoFunFun
        // gets a string type "0" with userAccount and passWord. FantiClick.VisitorGame builds the
        // same two shapes from the saved values.
        if(!TwoFunFun)
        {
            jason = LoginParamsJson(0, "uid", string.Empty, "selsarenUserName", komaccount.userAccount, "selsarenPassWord", komaccount.password);
        }
        else
        { 
            jason = LoginParamsJson("0", "userAccount", komaccount.userAccount, "passWord", komaccount.password);
        }
        form.AddField("loginParams",jason );
        Debug.Log(komaccount.userAccount);
        transform.GetComponent<LoginHandle>().FanTiLoginSucess(form);
    }


    /// <summary>
    /// JsonMapper fills these fields by matching their names to the reply's JSON keys.
    /// </summary>
    public class SelsarenAccount
    {
        public string  userAccount;
        public string msg;
        public string isSucess;
        public string password;
    }

#endregion
    /// <summary>
    /// Removes the direct child named MessageBox.
    /// </summary>
    public void OnCancelResponse()
    {
        Destroy(transform.FindChild("MessageBox").gameObject);
    }

    public class CreateUserLog
    {
        public string ret;
        public string is_success;
        public string msg;

    }
    /// <summary>
    /// The uid arrives as text; callers convert it with Convert.ToInt32.
    /// </summary>
    public class UidLog
    {
        public string uid;
        public string is_success;
        public string msg;
    }
    public class BindingInfo
    {
        public string isSucess;
        public string msg;
        public string uid;
        public string password;
    }
}
