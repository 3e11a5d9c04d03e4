/*
 * Receives SDK callbacks as string-parameter methods: login success goes to
 * SplashHandle.FaceBookLogin, cancel exits the app, failure shows dialogs, invite success asks for
 * the invite reward, and share success shows a toast.
 */
using UnityEngine;

public class SDKReceiver : MonoBehaviour {
	void Start () {
        
	}

    public void OnSdkLoginSuccess(string param)
    {
        Debug.Log("face book sdk login call back " + param);

        SplashHandle.FaceBookLogin(param);
    }
		
    public void OnSdkLoginCancel(string param)
    {
        _System.Exit();
    }

    /// <summary>
    /// Opens two dialogs, the SDK's own text and then a fixed message, and hides the loading
    /// indicator when on CreateUser.
    /// </summary>
    public void OnSdkLoginFail(string param)
    {
        SdkInit.MessageBox(transform, param, "OnCancelResponse");
        if (transform.name == "CreateUser")
        {
            transform.GetComponent<FanTiCreateAndLogin>().loading.SetActiveRecursively(false);
        }
        SdkInit.MessageBox(transform, "登入失敗,請重試", "OnCancelResponse");
		
    }

	public void OnSdkInviteSuccess(string param) {
		// The reward request is sent only while Main_Info.gettodyAddFriendReward is false.
		if (!Main_Info.gettodyAddFriendReward)
		{
			_System.netWorld.SendQuestionScenceInfo("User.getInviteRew", false, true);
		}
    }

    public void OnSdkShareSuccess(string param)
    {
        UISystemManager.uiManager.Load_Tx_Warming("分享成功",1);
    }
}
