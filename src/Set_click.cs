/*
 * Handles a settings button by matching its GameObject name. Each open/close pair sets a static
 * runtime flag or volume and saves it in PlayerPrefs, while "Signout" and "UserCenter" forward to
 * SDK calls. A name that matches no case does nothing. ReturnLogin.Awake also calls this method to
 * apply saved settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Set_click : MonoBehaviour {
    private static Dictionary<string, int> ti;

    public void OnClick()
    {
        switch (transform.name)
        {
            case "GroOpen":
                CameraMove.isOpenSensor = true;
                // The sensor key is prefixed with SdkInit.g_userName, so it is stored per user,
                // unlike the music, sound and chat keys.
                PlayerPrefs.SetInt(SdkInit.g_userName + "isOpenSensor", 1);
                break;
            case "GroClose":
                CameraMove.isOpenSensor = false;
                PlayerPrefs.SetInt(SdkInit.g_userName + "isOpenSensor", 0);
                break;
            case "MusicOpen":
                Music_Manager.music_volume = 1f;
                // The music cases also set the audio volume on ReturnLogin's music_camera, found
                // on this button's grandparent, so the button has to sit two levels below that
                // panel.
                this.transform.parent.parent.GetComponent<ReturnLogin>().music_camera.audio.volume = 1;
                PlayerPrefs.SetFloat("music_volue", 1f);
                break;
            case "MusicClose":
                Music_Manager.music_volume = 0f;
                this.transform.parent.parent.GetComponent<ReturnLogin>().music_camera.audio.volume = 0;
                PlayerPrefs.SetFloat("music_volue", 0f);
                break;
            case "SoundOpen":
                Music_Manager.sound_volume = 1f;
                PlayerPrefs.SetFloat("sound_volue", 1f);
                break;
            case "SoundClose":
                Music_Manager.sound_volume = 0f;
                PlayerPrefs.SetFloat("sound_volue", 0f);
                break;
            case "ChatOpen":
                PlayerPrefs.SetInt("ChatOpen", 1);
                AnnouncementManager.chatOpen = true;
                break;
            case "ChatClose":
                PlayerPrefs.SetInt("ChatOpen", 0);
                AnnouncementManager.chatOpen = false;
                break;
            case "Signout":
                SdkInit.CallAndroidSdkObjFun("logout");
                break;
            case "UserCenter":
                SDKSender.SDKEnterGameCenter();
                break;
        }
    }
}
