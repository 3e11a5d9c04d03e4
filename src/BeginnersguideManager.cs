/*
 * Loads guide prefabs from Resources. LoadGuide instantiates one from the Guide folder under a
 * given parent and then removes the UI manager's BigLoading child. The Load coroutine caches
 * prefabs by name in the shared loadList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeginnersguideManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one cache serves every instance. It is keyed by name only, so the same name under
    /// two paths keeps whichever loaded first.
    /// </summary>
    public static Dictionary<string, GameObject> loadList = new Dictionary<string , GameObject>();

    #region 预制体加载

    /// <summary>
    /// 设置新手指引类型
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    public void SetBeginnersGuide(eBeginnerType _type, int _count)
    {
        switch (_type)
        {

        }
    }
    /// <summary>
    /// 预制体指引
    /// </summary>
    /// <param name="_receive"></param>
    /// <param name="_name"></param>
    public static void LoadGuide(GameObject _receive, string _name)
    {
        string url  = "Guide/" + _name;
        Instation(_receive, Resources.Load(url) as GameObject);  
    }
    /// <summary>
    /// 添加预制体
    /// </summary>
    /// <param name="_receice"></param>
    /// <param name="_init"></param>
    private static void Instation(GameObject _receice, GameObject _init)
    {
        GameObject o_ = Instantiate(_init) as GameObject;
        o_.transform.parent = _receice.transform;
        // Copied after parenting so the copy keeps the prefab's own local position and scale
        // whatever the parent's transform is; copying the name drops the (Clone) suffix Unity
        // adds.
        o_.transform.localPosition = _init.transform.localPosition;
        o_.transform.localScale = _init.transform.localScale;
        o_.name = _init.name;

        // Runs after every placement, so placing a guide also clears any BigLoading overlay; when
        // there is none, nothing happens.
        Transform t_ = UISystemManager.uiManager.transform.FindChild("BigLoading");
        if( t_ != null)
        {
            Destroy(t_.gameObject);
        }
    }
    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="_path">路径</param>
    /// <param name="_name">名字</param>
    /// <returns></returns>
    public static IEnumerator Load(string _path , string _name)
    {
        yield return new WaitForFixedUpdate();
        if (loadList.ContainsKey(_name))
        {
            yield break;
        }

        // Reached only for a name not yet cached; a missing resource adds nothing.
        GameObject o_ = Resources.Load(_path + _name) as GameObject;
        if (o_ == null)
        {
            yield break;
        }

        loadList.Add(_name, o_);
    }
    #endregion
}
