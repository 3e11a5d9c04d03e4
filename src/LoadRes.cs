/*
 * Builds and tears down the main UI screens under UISystemManager.uiManager's root: login, role
 * selection, the battle manager, the scene and a large loading overlay. Each comes from a prefab
 * path set in the inspector. The login and role-selection instances are remembered so they can be
 * destroyed together when the battle manager loads. The static isLoadingComplete flag is raised
 * once the login screen or the scene has been created.
 */
using UnityEngine;
using System.Collections;

public class LoadRes : MonoBehaviour
{
    [SerializeField]
    private string LoginPath;
    [SerializeField]
    private string ChooseRolePath;
    [SerializeField]
    private string BattleManagerPath;
    [SerializeField]
    private string BigLoadingPath;
    [SerializeField]
    private string ScencePath;

    /// <summary>
    /// Static and shared: LoadLogin and LoadScencManager set it to true, and nothing here resets it
    /// to false.
    /// </summary>
    public static bool isLoadingComplete = false;

    Transform m_tranLogin = null;
    Transform m_tranChooseRole = null;

    public void LoadLogin()
    {
        if (LoginPath == null)
        {
            Debug.LogError("Login is null");
            return;
        }
        // Removes every other UI child except the kept overlays before the login screen is added.
        DestryChooseRole();
        DestryMain();
        GameObject o = Resources.Load(LoginPath) as GameObject;
        GameObject t = Instantiate(o) as GameObject;
        t.name = o.name;
        // Assigning parent keeps the world position and scale, so the next two lines reset them
        // relative to the UI root.
        t.transform.parent = UISystemManager.uiManager.transform;
        t.transform.localPosition = Vector3.zero;
        t.transform.localScale = Vector3.one;
        m_tranLogin = t.transform;
        isLoadingComplete = true;
    }
    public IEnumerator LoadChooseRole()
    {
        if (ChooseRolePath == null)
        {
            Debug.LogError("ChooseRole is null");
            yield break;
        }
        // Returns early if a child with this name already exists, so repeated calls do not stack
        // role-selection screens.
        if (UISystemManager.uiManager.transform.FindChild("ChooseRole"))
        {
            yield break;
        }
        // Waits for UpdateSystem to finish loading before GetLoadResult reads the asset.
        yield return StartCoroutine(UpdateSystem.Load(ChooseRolePath, true));

        GameObject o = UpdateSystem.GetLoadResult(ChooseRolePath) as GameObject;
        GameObject o1 = Instantiate(o) as GameObject;
        o1.transform.parent = UISystemManager.uiManager.transform;
        o1.transform.localPosition = Vector3.zero;
        o1.transform.localScale = Vector3.one;
        o1.name = o.name;
        m_tranChooseRole = o1.transform;
    }
    public bool LoadMain()
    {
        LoadBattleManager();
        return true;
    }
    private void LoadBattleManager()
    {
        // Removes the login and role-selection screens before the battle manager appears.
        ClearLoginAndChooseRole();
        GameObject o = Resources.Load(BattleManagerPath) as GameObject;
        if (o == null)
        {
            Debug.LogError("path is error   :" + BattleManagerPath);
            return;
        }
        // Unlike the screens, the battle manager is not parented under the UI root.
        GameObject o1 = Instantiate(o) as GameObject;
        o1.name = o.name;
        // Once the battle manager exists, requests the main data and the login data.
        _System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
        _System.netWorld.SendQuestionScenceInfo("User.loginData", false, true);
    }
    //加载场景
    public IEnumerator LoadScencManager()
    {
        // Loads the asset named Scence from the Building/ folder. It is instantiated only when
        // _System.scence is still null, so an existing scene is not duplicated.
        yield return StartCoroutine(BeginnersguideManager.Load("Building/", "Scence"));
        if (_System.scence == null)
        {
            GameObject o_ = BeginnersguideManager.loadList["Scence"];
            if (o_ != null)
            {
                GameObject oo_ = Instantiate(o_) as GameObject;
                oo_.name = o_.name;
            }

        }
        isLoadingComplete = true;
    }
    public void SetLoading()
    {
        Transform t = UISystemManager.uiManager.transform;
        // The overlay is kept to a single instance, detected by the child name BigLoading.
        if (t.FindChild("BigLoading"))
        {
            return;
        }
        GameObject o = Resources.Load(BigLoadingPath) as GameObject;
        if (o == null)
        {
            Debug.LogError("path is null" + BigLoadingPath);
            return;
        }
        GameObject o1 = Instantiate(o) as GameObject;
        o1.name = o.name;
        o1.transform.parent = t;
        o1.transform.localPosition = new Vector3(0, 0, -560);
        o1.transform.localScale = Vector3.one;

        // InitInfo is called on the BigLoading component only after the object has been placed.
        o1.GetComponent<BigLoading>().InitInfo();
        o = null;
    }
    //销毁登录窗口
    public void DestryLogin()
    {
        if (m_tranLogin !=null)
        {
          
            UISystemManager.uiManager.DestroyResources(m_tranLogin.gameObject);
            UISystemManager.uiManager.ReleaseAsset();
        }
    }
    public void DestryChooseRole()
    {
    }

    private void ClearLoginAndChooseRole()
    {
        // Each reference is also set to null, so a later call does nothing for screens that are
        // already gone.
        if (m_tranLogin != null)
        {
            Destroy(m_tranLogin.gameObject);
            m_tranLogin = null;
        }
        if (m_tranChooseRole != null)
        {
            Destroy(m_tranChooseRole.gameObject);
            m_tranChooseRole = null;
        }
        UISystemManager.uiManager.ReleaseAsset();
    }

    public void DestryMain()
    {
        Transform t = UISystemManager.uiManager.transform;
        // Children are gathered first and destroyed afterwards; the four overlay objects named
        // below are kept.
        System.Collections.Generic.List<GameObject> allobj = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            Transform _t = t.GetChild(i);
            if (_t.name != "Announcement" && _t.name != "ClickEffect" && _t.name != "UISwitchLoading" && _t.name != "BigLoading")
            {
                allobj.Add(_t.gameObject);
            }
        }
        foreach (GameObject o in allobj)
        {
            Destroy(o);
        }
        allobj = null;
        // After the screens are destroyed, frees assets that no remaining object references.
        Resources.UnloadUnusedAssets();
    }
}
