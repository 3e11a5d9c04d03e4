/*
 * Handles clicks for the login screen buttons. OnClick switches on the clicked GameObject's own
 * name, so one component serves many buttons and each button's place in the hierarchy matters.
 * Creation and login go to FanTiCreateAndLogin. Visitor play either replays the saved visitor
 * account straight to LoginHandle or asks FanTiCreateAndLogin for a new one. Binding turns the
 * visitor account into a regular one by posting both sets of credentials, then replaces the saved
 * visitor keys and sets the static login type to King.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
public class FantiClick : MonoBehaviour 
{

	[SerializeField]
	FanTiCreateAndLogin FCAL;

	[SerializeField]
	UILabel binding_account;

	[SerializeField]
	UILabel binding_password;

	[SerializeField]
	Transform binding_loading;

	/// <summary>
	/// A name matching no case does nothing.
	/// </summary>
	void OnClick()
	{
		string name = transform.name;
		switch(name)
		{
		case "create":
            if(FanTiCreateAndLogin.TwoFunFun)
            {
                UIManager.CreateAssestUnique("UI/Create2funfunPanel", "Create2funfunPanel", transform.parent, GameLayer.UI);
            }
            else
            {
                UIManager.CreateAssestUnique("UI/CreatePanel", "CreatePanel", transform.parent, GameLayer.UI);
            }
			break;
		case "login":
			FCAL.Login();
			break;
		case "surecreate":
			SureCreate();
			break;
		// Destroys the parent, the whole panel holding this button, and re-enables screen clicks
		// that the binding flows turn off.
		case "close":
			UIManager.isClickScreen = true;
			Destroy(transform.parent.gameObject);
			break;
		case "Visiterlogin":
			VisitorGame();
			break;
		case "binding":
			BindingEvent();
			break;
		case "facebook":
			SDKSender.SDKLogin();
			break;
		}
	}

	void SureCreate()
	{
		// Reads siblings named account, password and passwordsure, each with a child Label.
		string _account = transform.parent.FindChild("account").FindChild("Label").GetComponent<UILabel>().text;
		string _password = transform.parent.FindChild("password").FindChild("Label").GetComponent<UILabel>().text;
		string _passwordsure = transform.parent.FindChild("passwordsure").FindChild("Label").GetComponent<UILabel>().text;
		if(_account == string.Empty || _account == "請輸入電子信箱" || _account == "請輸入帳號")
		{
			SdkInit.MessageBox(transform.parent, "請輸入帳號！", "close");
			return;
		}
		if(_password == string.Empty || _password == "請輸入6位以上密碼")
		{
			SdkInit.MessageBox(transform.parent, "請輸入密碼！", "close");
			return;
		}
		// Hint texts count as empty here too.
		if(_passwordsure ==string.Empty || _passwordsure == "請再次輸入密碼")
		{
			SdkInit.MessageBox(transform.parent, "請再次輸入密碼！", "close");
			return;
		}
		// Passwords are compared only after both pass the empty checks.
		if(_password != _passwordsure)
		{
			SdkInit.MessageBox(transform.parent, "兩次輸入的密碼不一致！", "close");
			return;
		}
        // Walks two levels up, so this button must sit in a panel placed directly under the
        // FanTiCreateAndLogin object.
        transform.parent.parent.GetComponent<FanTiCreateAndLogin>().CreateUser(_account, _password);
	}

	/// <summary>
	/// Takes the overlay and LoginHandle from the parent, while FCAL is a serialized reference.
	/// When a visitor account is already saved, the form is built here with no network request.
	/// </summary>
	void VisitorGame()
	{
		FanTiCreateAndLogin.FanTilogintype = FanTiLoginType.Visitor;
        transform.parent.GetComponent<FanTiCreateAndLogin>().loading.SetActiveRecursively(true);
		if(PlayerPrefs.HasKey("FanTiVisiterUser"))
		{  
            Debug.Log("in");
            Debug.Log(PlayerPrefs.GetString("FanTiVisiterUser"));
			WWWForm f = new WWWForm();
			f.AddField("loginChannel", (int)SdkInit.g_loginType);
            string jason= string.Empty;
            if(!FanTiCreateAndLogin.TwoFunFun)
            {     
                jason = LoginParamsJson(0, "uid", string.Empty, "selsarenUserName", PlayerPrefs.GetString("FanTiVisiterUser"), "selsarenPassWord", PlayerPrefs.GetString("FanTiVisiterPassWord"));

            }
            else
            {
                  jason = LoginParamsJson("0", "userAccount", PlayerPrefs.GetString("FanTiVisiterUser"), "passWord", PlayerPrefs.GetString("FanTiVisiterPassWord"));
            }
             Debug.Log(PlayerPrefs.GetString("FanTiVisiterUser"));
            f.AddField("loginParams",jason);
			transform.parent.GetComponent<LoginHandle>().FanTiLoginSucess(f);
		}
		else
		{
			FCAL.FastPlay();
		}


	}

	/// <summary>
	/// Same builder as in FanTiCreateAndLogin: an int type becomes a JSON number, a string type a
	/// JSON string. Name, value pairs follow; nulls become "" and an unpaired trailing name is
	/// dropped.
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
	void BindingEvent()
	{
		if(binding_account.text == string.Empty || binding_account.text == "請輸入電子信箱" || binding_account.text == "請輸入帳號")
		{
			SdkInit.MessageBox(transform.parent, "請輸入帳號！", "close");
			return;
		}
		if(binding_password.text == string.Empty || binding_password.text == "請輸入6位以上密碼")
		{
			SdkInit.MessageBox(transform.parent, "請輸入密碼！", "close");
			return;
		}
        Debug.Log(binding_account.text);
        if (!FanTiCreateAndLogin.TwoFunFun)
        {
            StartCoroutine(Binding(binding_account.text, binding_password.text));
        }
        else
        {
            StartCoroutine(TwoFunFunBinding(binding_account.text, binding_password.text));
        }
	}

	/// <summary>
	/// Only a visitor session may bind; any other login type shows a warning before any request.
	/// </summary>
	IEnumerator Binding(string _account,string _password)
	{
        if(FanTiCreateAndLogin.FanTilogintype != FanTiLoginType.Visitor)
        {
            UISystemManager.uiManager.Load_Tx_Warming("非遊客用戶操作出錯", 2);
            yield break;
        }
        // Every exit after this point sets isClickScreen back to true and hides the overlay (the
        // success path instead destroys the panel).
        UISystemManager.uiManager.set_enable(binding_loading, true,true);
		UIManager.isClickScreen = false;
		WWWForm form = new WWWForm();
		form.AddField("username", _account);
		form.AddField("password", _password);
		form.AddField("selsarenUserName", PlayerPrefs.GetString("FanTiVisiterUser"));
		form.AddField("selsarenPassWord", PlayerPrefs.GetString("FanTiVisiterPassWord"));
		WWW www = new WWW(SdkInit.g_BindingUrl, form);
		yield return www;

		BindingInfo bindinfo = null;
		int bindUid = 0;
		Debug.Log(www.text);
		// JSON parsing and the uid conversion run only when the request had no error. A transport
		// error or any exception inside leaves bindinfo null, and the coroutine hides the overlay
		// without a message.
		try
		{
			if (string.IsNullOrEmpty(www.error))
			{
				bindinfo = JsonMapper.ToObject<BindingInfo>(www.text.Trim());
				if (bindinfo != null && bindinfo.isSucess != "0")
					bindUid = Convert.ToInt32(bindinfo.uid);
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			bindinfo = null;
		}
		if (bindinfo == null)
		{
			UISystemManager.uiManager.set_enable(binding_loading, false,true);
			UIManager.isClickScreen = true;
			yield break;
		}
		if (bindinfo.isSucess == "0")
		{
			SdkInit.MessageBox(transform.parent, bindinfo.msg, "close");
			UISystemManager.uiManager.set_enable(binding_loading, false,true);
            UIManager.isClickScreen = true ;
			yield break;
		}
		Debug.Log("uid=" + bindinfo.uid);
		FanTiCreateAndLogin.MyVelneViaId = bindUid;
		Debug.Log("uid=" + FanTiCreateAndLogin.MyVelneViaId);

		PlayerPrefs.SetString("FanTiUserAccount", _account);
		// Saves the password the server returns, not the typed one. The visitor keys are deleted
		// so VisitorGame no longer replays that account.
		PlayerPrefs.SetString("FanTiUserPassWord", bindinfo.password);
		PlayerPrefs.DeleteKey("FanTiVisiterUser");
		PlayerPrefs.DeleteKey("FanTiVisiterPassWord");
		PlayerPrefs.Save();

		FanTiCreateAndLogin.FanTilogintype = FanTiLoginType.King;
		UIManager.isClickScreen = true;
		UISystemManager.uiManager.Load_Tx_Warming("綁定成功", 1);
		Destroy(transform.parent.gameObject);
	}

    IEnumerator TwoFunFunBinding(string _account, string _password)
    {
        if (FanTiCreateAndLogin.FanTilogintype != FanTiLoginType.Visitor)
        {
            UISystemManager.uiManager.Load_Tx_Warming("非遊客用戶操作出錯", 2);
            yield break;
        }
        UISystemManager.uiManager.set_enable(binding_loading, true, true);
        UIManager.isClickScreen = false;
        WWWForm form = new WWWForm();
        form.AddField("loginChannel", (int)SdkInit.g_loginType);
        form.AddField("email", _account);
        form.AddField("userPassWord", _password);
        form.AddField("userAccount", PlayerPrefs.GetString("FanTiVisiterUser"));
        form.AddField("password", PlayerPrefs.GetString("FanTiVisiterPassWord"));
        form.AddField("type", 0); 
        WWW www = new WWW(SdkInit.g_twofunfunCreate, form);
        yield return www;

        BindingInfo bindinfo = new BindingInfo();
        Debug.Log(www.text);
        bindinfo = FanTiCreateAndLogin.ParseReply<BindingInfo>(www.text.Trim());
        if (bindinfo == null || bindinfo.isSucess == "0")
        {
            SdkInit.MessageBox(transform.parent, bindinfo == null ? www.error : bindinfo.msg, "close");
            UISystemManager.uiManager.set_enable(binding_loading, false, true);
            UIManager.isClickScreen = true;
            yield break;
        }
        Debug.Log("uid=" + bindinfo.uid);
        FanTiCreateAndLogin.MyTwoFunFunId = Convert.ToInt32(bindinfo.uid);

        PlayerPrefs.SetString("FanTiUserAccount", _account);
        PlayerPrefs.SetString("FanTiUserPassWord", bindinfo.password);
        PlayerPrefs.DeleteKey("FanTiVisiterUser");
        PlayerPrefs.DeleteKey("FanTiVisiterPassWord");
        PlayerPrefs.Save();

        FanTiCreateAndLogin.FanTilogintype = FanTiLoginType.King;
        UIManager.isClickScreen = true;
        UISystemManager.uiManager.Load_Tx_Warming("綁定成功", 1);
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Both binding coroutines here parse into this class; it has the same fields as
    /// FanTiCreateAndLogin.BindingInfo.
    /// </summary>
    public class BindingInfo
    {
        public string isSucess;
        public string msg;
        public string uid;
        public string password;
    }
}
