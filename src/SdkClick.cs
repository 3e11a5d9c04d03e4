/*
 * Click handler for login-screen buttons: the ButtonType set in the inspector picks an Android SDK
 * call through SdkInit.CallAndroidSdkObjFun or a SendMessage of a Selsaren login method to komin's
 * GameObject. It also holds the UC re-login and ggg sign-out callbacks.
 */
using UnityEngine;

public class SdkClick : MonoBehaviour {
    public enum ButtonType
    {
        none,
        uc_user_center,
        selsaren_start_game,
        selsaren_fast_start,
        v91_user_center,
        ggg_user_center,
        v91IOS_user_center,
        v91_18183,
        v91_user_feedback,
        ppIos,
    }

    public ButtonType m_LoginType;
    public SdkInit m_SdkInit;

    private void OnClick()
    {
        // none, v91IOS_user_center and ppIos fall to the default case and do nothing.
        switch (m_LoginType)
        {
            case ButtonType.uc_user_center:
            case ButtonType.v91_user_center:
            case ButtonType.ggg_user_center:
                SdkInit.CallAndroidSdkObjFun("enterGameCenter");
                break;

            case ButtonType.selsaren_start_game:
                komin.SendMessage("SelsarenStartGame");
                break;

            case ButtonType.selsaren_fast_start:
                komin.SendMessage("SelsarenFastGame");
                break;
                
			case ButtonType.v91_18183:
                SdkInit.CallAndroidSdkObjFun("enter18183");
                break;

            case ButtonType.v91_user_feedback:
                SdkInit.CallAndroidSdkObjFun("enterFeedBack");
                break;

            default:
                {
                
                }
                break;
        }
    }

    /// <summary>
    /// Drops the SmartFox connection, sets channel and channel type to 1, keeps param as login info
    /// and loads the UC_ReLogin scene.
    /// </summary>
    public void OnUcSdkLoginCallBack(string param)
    {
        _System.netWorld.smartFox.KillConnection();
        SdkInit.g_loginChanel = 1;
        SdkInit.g_chanelType = 1;
        SdkInit.g_loginInfo = param;
        Application.LoadLevel("UC_ReLogin");
    }

    public void OnGGGSdkSignout(string param)
    {
        Application.Quit();
    }

    /// <summary>
    /// SendMessage through this transform calls the named method on every MonoBehaviour of its
    /// GameObject, such as an attached LoginHandle.
    /// </summary>
    [SerializeField]
    private Transform komin;
}
