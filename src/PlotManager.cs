/*
 * Plays an opening story in stages, each NextSkip call showing one stage and advancing steps.
 * Stages 0 and 1 load a background and a world picture (story2, then story1), slide the world
 * picture up, and schedule the next stage after a wait. Stage 2 types text into the through label
 * and reveals its button after 2 seconds, and stage 3 loads the role choice and destroys this
 * object. TextureList and TextureListShow give each picture name its target and effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class PlotManager : MonoBehaviour 
{
    public enum eSteps
    {
        /// <summary>
        /// NextSkip increments past steps3 too, so calls after stage 3 match no case.
        /// </summary>
        steps0 , steps1 , steps2 , steps3, 
    } 
    [SerializeField]
    private GameObject skip;
    [SerializeField]
    private GameObject through;
    [SerializeField]
    private GameObject world;
    [SerializeField]
    private GameObject bg;
    private eSteps steps = eSteps.steps0;
    public string strTrrough;

    #region 跳过隐藏文本
    enum effectType
    {
        _none , _effectY , _world
    }
    Dictionary<string, GameObject> TextureList = new Dictionary<string, GameObject>();
    Dictionary<string, effectType> TextureListShow = new Dictionary<string, effectType>();


    private Dictionary<string , GameObject> assetbundleList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Reused each stage; stage 2 reads strList[0], which stage 1 left as story1-1.
    /// </summary>
    private string[] strList = new string[2];
    private Vector3 MoveFromPos = new Vector3(0 , -300 , 1);
    private Vector3 MoveToPos = Vector3.zero;
    #endregion

    void Start()
    {
        // Filled before NextSkip because LoadTexture indexes both maps; Add throws on a duplicate
        // key.
        TextureList.Add("story1-1", bg);
        TextureList.Add("story1-2", world);
        TextureList.Add("story2-1", bg);
        TextureList.Add("story2-2", world);
        TextureListShow.Add("story1-1", effectType._none);
        TextureListShow.Add("story1-2", effectType._effectY);
        TextureListShow.Add("story2-1", effectType._none);
        TextureListShow.Add("story2-2", effectType._effectY);
        NextSkip();
        UISwitchLoading.StopLoading();
    }
    #region 故事
    private void NextSkip()
    {
        // Only a coroutine started by name can be stopped by name, which is why Jump is started
        // with a string.
        StopCoroutine("Jump");
        Debug.Log(steps);
        switch(steps)
        {
            case eSteps.steps0:
                strList[0] = "story2-1";
                strList[1] = "story2-2";
                for( int i = 0; i < strList.Length; i++)
                {
                    StartCoroutine(LoadTexture(TextureList[strList[i]], strList[i], TextureListShow[strList[i]]));
                }
                SetActive(bg, true, skip, true, through, false, world, true);
                StartCoroutine("Jump", 5f);
                break;
            case eSteps.steps1:
                // Resets the world picture before reuse so the slide starts again from below.
                SetWorldPos(MoveFromPos);
                strList[0] = "story1-1";
                strList[1] = "story1-2";
                for (int i = 0; i < strList.Length; i++)
                {
                    StartCoroutine(LoadTexture(TextureList[strList[i]], strList[i], TextureListShow[strList[i]]));
                }
                SetActive(bg, true, skip, true, through, false, world, true);
                StartCoroutine("Jump", 5f);
                break;
            case eSteps.steps2:
                StartCoroutine(LoadTexture(through.transform.FindChild("Label").gameObject, strList[0], effectType._world));
                // Turns through on, then hides its Trough child; Jump_t shows it again 2 seconds
                // later.
                SetActive(bg, true, skip, false, through, true, world, false, through.transform.FindChild("Trough").gameObject, false);
                StartCoroutine("Jump_t");
                break;
            case eSteps.steps3:
                StartCoroutine(Through());
                break;
        }
        steps++;
    }
    /// <summary>
    /// 跳过按钮
    /// </summary>
    /// <param name="_time">等待时间</param>
    /// <returns></returns>
    private IEnumerator Jump(float _time)
    {
        yield return new WaitForSeconds(5f);
        // With the 5 passed by NextSkip, 5-5 >= 0 holds and the second wait is given 5-10 = -5.
        yield return new WaitForSeconds(_time-5f >= 0 ?_time-10f : 0);
        NextSkip();
    }

    private IEnumerator Jump_t()
    {
        yield return new WaitForSeconds(2f);
        through.SetActiveRecursively(true);
        yield return new WaitForSeconds(5f);
        NextSkip();
    }

    private IEnumerator Through()
    {
        // The loading indicator stays up until LoadChooseRole finishes; only then is this object
        // destroyed.
        _System.netWorld.SetLoading(true, false);
        yield return StartCoroutine(_System.loadRes.LoadChooseRole());
        _System.netWorld.SetLoading(false, false);
        Destroy(transform.gameObject);
    }
    /// <summary>
    /// 设置prefab 状态
    /// </summary>
    private void SetActive(GameObject _bg,bool _isbg,GameObject _skip,bool _isskip,GameObject _through, bool _isthrough,GameObject _world, bool _isworld)
    {
        _bg.SetActiveRecursively(_isbg);
        _skip.SetActiveRecursively(_isskip);
        _through.SetActiveRecursively(_isthrough);
        _world.SetActiveRecursively(_isworld);
    }

    private void SetActive(GameObject _bg, bool _isbg, GameObject _skip, bool _isskip, GameObject _through, bool _isthrough, GameObject _world, bool _isworld,GameObject _btnThrough,bool _isbtn)
    {
        _bg.SetActiveRecursively(_isbg);
        _skip.SetActiveRecursively(_isskip);
        _through.SetActiveRecursively(_isthrough);
        _world.SetActiveRecursively(_isworld);
        _btnThrough.SetActiveRecursively(_isbtn);
    }

    private IEnumerator LoadTexture(GameObject _receive, string _name, effectType _type)
    {
        // assetbundleList records names already set up, so texture setup runs once per name while
        // the effect below runs on every call.
        if (!assetbundleList.ContainsKey(_name))
        {
            string url = "Texture/" + _name;
            assetbundleList.Add(_name, Resources.Load(url) as GameObject);

            UITexture tex_ = _receive.GetComponent<UITexture>();

            if (tex_ == null)
            {
                // Without a UITexture the coroutine ends here, skipping the effect.
                Debug.LogError("_receive gameobject  component<UITexture>() is null");
                yield break;
            }

            Texture textureInfo = Resources.Load(url) as Texture;
            tex_.material.mainTexture = textureInfo;
            // Scale is set to the texture's pixel size: a 1024 by 512 image gives localScale
            // (1024,512,1).
            SetWorldScale(_receive, new Vector3(textureInfo.width, textureInfo.height, 1));
        }
        switch (_type)
        {
            case effectType._effectY:
                CShowUI effect_ = new CShowUI();
                effect_.showEffectPositionY(_receive, 2, MoveFromPos, MoveToPos); 
                break;
            case effectType._world:
                CShowUI world_ = new CShowUI();
                world_.showTypeWriteEffect(_receive, 20); 
                break;
        } 
    }

    #endregion
     

    private void SetWorldScale(GameObject _receive, Vector3 _scale)
    {
        _receive.transform.localScale = _scale;
    }

    private void SetWorldPos(Vector3 _pos)
    {
        world.transform.localPosition = _pos;
        TweenPosition to_ = world.GetComponent<TweenPosition>();
        if (to_ != null)
        {
            // DestroyImmediate removes the tween at once, so the GetComponent in LoadTexture,
            // which runs before its first yield in the same call, adds a fresh one.
            DestroyImmediate(to_ , true);
        }

    }

    private void RemoveAssetBundle( string _key)
    {
        // An absent key is ignored; removing a name lets LoadTexture set that picture up again.
        if (!assetbundleList.ContainsKey(_key))
            return;

        assetbundleList.Remove(_key);
    }
}
