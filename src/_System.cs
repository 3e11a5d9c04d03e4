using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Sits on the Game level's "_System" object with the game services. Awake publishes them through
/// static fields; the instance switches the town and battle cameras and keeps the lucky tree
/// cooldown.
/// </summary>
public class _System : MonoBehaviour
{
    public static _System Instance;
    public static NetWorld netWorld;
    public static LoadRes loadRes;
    public static GameDate gamedate;
    public static DataBase dateBase;
    public static PublicElement pubElemt;
    public static Music_Manager music_manager;
    public static ChatDate chatDate;
    /// <summary>
    /// The town scene: the "Scence" object's ScenceManager, whichever of LoadRes.LoadScencManager and
    /// NetWorld.LoadCity made it; cleared when a battle replaces the town.
    /// </summary>
    public static ScenceManager scence
    {
        get { return ScenceManager.Instation; }
        set { ScenceManager.Instation = value; }
    }
    /// <summary>
    /// True while the texts use the default (Chinese) layout, false for a language with a texture
    /// suffix such as English.
    /// </summary>
    public static bool LanguageNomalType = true;

    static BattlerManager s_battle;

    /// <summary>
    /// The UI root's UIManager.
    /// </summary>
    public static UIManager uiManager
    {
        get { return UISystemManager.uiManager; }
    }

    /// <summary>
    /// The battle manager made from LoadRes's battle prefab; found once it exists.
    /// </summary>
    public static BattlerManager battle
    {
        get
        {
            if (s_battle == null)
            {
                s_battle = FindObjectOfType(typeof(BattlerManager)) as BattlerManager;
            }
            return s_battle;
        }
    }

    [SerializeField]
    private Camera battlerCamera;
    [SerializeField]
    private Camera scenceCamera;

    /// <summary>
    /// Number of the running lucky tree cooldown; a new cooldown makes older ones void.
    /// </summary>
    int luckyTreeTimer;
    /// <summary>
    /// The cooldown ran out and the tree info has not been asked for since.
    /// </summary>
    bool luckyTreeReady;

    void Awake()
    {
        Instance = this;
        netWorld = GetComponent<NetWorld>();
        loadRes = GetComponent<LoadRes>();
        gamedate = GetComponent<GameDate>();
        dateBase = GetComponent<DataBase>();
        pubElemt = GetComponent<PublicElement>();
        music_manager = GetComponent<Music_Manager>();
        chatDate = GetComponent<ChatDate>();
    }

    /// <summary>
    /// The camera that draws battles and role previews: the inspector value, else the camera on
    /// the battle's "Camera2D" child.
    /// </summary>
    public Camera BattlerCamera
    {
        get
        {
            if (battlerCamera == null && battle != null)
            {
                battlerCamera = battle.transform.FindChild("Camera2D").GetComponent<Camera>();
            }
            return battlerCamera;
        }
    }

    /// <summary>
    /// The town camera; null while no town is loaded.
    /// </summary>
    public Camera ScenceCamera
    {
        get { return scenceCamera; }
        set { scenceCamera = value; }
    }

    public void SetBattleCamera(bool show)
    {
        Camera cam = BattlerCamera;
        if (cam != null)
        {
            cam.enabled = show;
        }
    }

    /// <summary>
    /// Hides or shows the battle camera around a dialog while the previewed model stays in place.
    /// </summary>
    public void SetBattleCameraNotDestroy(bool show)
    {
        SetBattleCamera(show);
    }

    public void SetScenceCamera(bool show)
    {
        if (scenceCamera != null)
        {
            scenceCamera.enabled = show;
        }
    }

    /// <summary>
    /// Also sets whether taps and drags reach the town.
    /// </summary>
    public void SetScenceCamera(bool show, bool clickScreen)
    {
        SetScenceCamera(show);
        UIManager.isClickScreen = clickScreen;
    }

    /// <summary>
    /// Starts the lucky tree cooldown: when it runs out, the tree info is asked for again.
    /// </summary>
    public void ScenceLuckyTree(int seconds)
    {
        luckyTreeReady = false;
        StartCoroutine(LuckyTreeColdDown(++luckyTreeTimer, seconds));
    }

    IEnumerator LuckyTreeColdDown(int timer, int seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (timer != luckyTreeTimer)
        {
            yield break;
        }
        luckyTreeReady = true;
        CheckSenceLuckyTreeColdDown();
    }

    /// <summary>
    /// Asks for the own lucky tree again once its cooldown has run out, as soon as the player is
    /// back on the main screen of the own town.
    /// </summary>
    public void CheckSenceLuckyTreeColdDown()
    {
        if (!luckyTreeReady || NetWorld.OneType != 0 || scence == null || uiManager.transform.FindChild("Main_UI") == null)
        {
            return;
        }
        luckyTreeReady = false;
        netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo", false, true);
    }

    public static void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Unix time in seconds, the clock of the server's end times.
    /// </summary>
    public static int GetCurrentTime()
    {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// The next time the clock shows hour:minute:second (today, or tomorrow once passed), written
    /// for DateTime.Parse.
    /// </summary>
    public static string GetNextRestTime(int hour, int minute, int second)
    {
        DateTime now = DateTime.Now;
        DateTime next = new DateTime(now.Year, now.Month, now.Day, hour, minute, second);
        if (next <= now)
        {
            next = next.AddDays(1);
        }
        return next.ToString();
    }

    /// <summary>
    /// suffix is the language's texture suffix; the default layout has none.
    /// </summary>
    public static void SetNomaltype(string suffix)
    {
        LanguageNomalType = suffix == string.Empty;
    }
}
