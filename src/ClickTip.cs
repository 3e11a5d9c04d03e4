/*
 * Handles the buttons of a tip popup by object name, using static fields the caller sets before
 * opening it: tipType, message, o and OpenURL. OK acts on the type, Chance clears the shared
 * state, and most paths then destroy the popup's grandparent.
 */
using UnityEngine;

public class ClickTip : MonoBehaviour
{
    public static string message = string.Empty;
    public static TipType tipType = TipType.none;
    public static string OpenURL;
    public TipType type;


    static public Sfs2X.Entities.Data.SFSObject o;

    // Use this for initialization
    void Start()
    {
        // Copied once at Start, so later changes to the static tipType do not affect a popup that
        // is already open.
        type = tipType;
    }

    public void OnClick()
    {

        switch (transform.name)
        {
            case "OK":
                SetOk();
                break;
            case "Chance":
                SetChance();
                break;
            case "lost1":
                // Returns early, so only the parent is destroyed rather than the grandparent used
                // by the other cases.
                UnityEngine.Object.Destroy(transform.parent.gameObject);
                return;
            case "lost2":
                Application.Quit();
                break;
            case "XingxiuFight":
                UISystemManager.uiManager.gdUI.get_xingxiu().DianXingFight();
                break;

            default:
                break;
        }
        UnityEngine.Object.Destroy(transform.parent.parent.gameObject);
    }
    void SetOk()
    {
        switch (type)
        {
            case TipType.exit:
                if (SdkInit.g_loginType == SdkInit.LoginType.ggg)
                {
                    SdkInit.CallAndroidSdkObjFun("exit");
                }
                _System.Exit();
                break;
            case TipType.message:
                // An empty message returns here and skips the reset of message, o and tipType
                // below.
                if (message == string.Empty) return;
                // The message is sent as the request on its own, or together with o when a
                // parameter object was set.
                if (o == null)
                {
                    _System.netWorld.SendQuestionScenceInfo(message);
                }
                else
                {
                    _System.netWorld.Sendqestion(message, o);
                }
                message = string.Empty;
                o = null;
                break;
            case TipType.tip:
                break;
            case TipType.Login:
                break;
            case TipType.update:
                Application.Quit();
                // Quit is called first and the URL is opened after it.
                Application.OpenURL(OpenURL);
                break;
            default:
                break;
        }
        tipType = TipType.none;
    }
    void SetChance()
    {
        if (message == "outgame")
        {
            UIManager.isClickScreen = true;
        }
        message = string.Empty;
        o = null;
        tipType = TipType.none;
    }
}
