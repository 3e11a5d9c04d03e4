/*
 * Static bridge that calls named Java methods on the current Unity Android activity for login,
 * logout, velneviaPay with user, role and server ids, share, friend invite, game center and device
 * language; SDKAppraise instead opens the GameDate link. Every Java call goes through getJni.
 */
using UnityEngine;

public class SDKSender : MonoBehaviour
{
    private static AndroidJavaObject jni = null;

    void Start()
    {

    }

    /// <summary>
    /// On first use attaches the calling thread to the JVM, reads UnityPlayer.currentActivity and
    /// caches it in the static field for every later call.
    /// </summary>
    private static AndroidJavaObject getJni()
    {
        if (jni == null)
        {
            AndroidJNI.AttachCurrentThread();
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jni = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return jni;
    }

    public static void SDKLogin()
	{
        getJni().Call("login");
    }

    public static void SDKIAB(int userId, int userRoleId, int serverId)
    {
        Debug.Log("call iab");
        getJni().Call("velneviaPay", userId, userRoleId, serverId);
    }

    public static void SDKLogout()
    {
        Debug.Log("call sdkLogout");
        getJni().Call("logout");
    }

    public static void SDKAppraise()
    {
        Application.OpenURL(GameDate.androidAppraiseLink);
    }

    public static void SDKShare(string message, string imageUrl)
    {
        getJni().Call("share", message, imageUrl);
    }

    public static void SDKInviteFriend(string message)
    {
        getJni().Call("inviteFriend", message);
    }

    public static void SDKEnterGameCenter()
    {
        getJni().Call("enterGameCenter");
    }

    public static void SDKGetDeviceLanguage()
    {
        getJni().Call("getDeviceLanguageCode");
    }
}
