/*
 * Runs a step-by-step guide that points a shared arrow at controls in open windows, using
 * localized tip texts that Awake loads. NextStrongGuide runs the step held in the static _type,
 * usually by starting a FindTransform coroutine, and then increments _type. FindTransform retries
 * about every 1.5 s until the window child exists, places the arrow through SetShowArrow and sets
 * the static isSet. WeakTipShow looks at the step just run (_type - 1) against which windows are
 * open, then advances the guide or toggles the arrow. A second, int-driven step in weakType drives
 * SetWeakGuide and the new-building panel helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeakGuide : MonoBehaviour
{
    /// <summary>
    /// Awake replaces both arrays with arrays of the same lengths (38 and 13). strDes is indexed by
    /// eWeakType values and strBuilding by eBuildingName values.
    /// </summary>
    public string[] strDes = new string[38];
    public string[] strBuilding = new string[13];

    private enum eStrDesType
    {
        eViewTask,
        eClickGo,
        eHuaTuo,
        eAttackHuaTuo,
        eMakeFriends,
        eSendFriend
    }

    /// <summary>
    /// Guide steps that _type walks in order through the increment at the end of NextStrongGuide;
    /// their integer values also index strDes.
    /// </summary>
    private enum eWeakType
    {
        eWeak_0,
        eWeak_1,
        eWeak_2,
        eWeak_3,
        eWeak_4,
        eWeak_5,
        eWeak_6,
        eWeak_7,
        eWeak_8,
        eWeak_9,
        eWeak_10,
        eWeak_11,
        eWeak_12,
        eWeak_13,
        eWeak_14,
        eWeak_15,
        eWeak_16,
        eWeak_17,
        eWeak_18,
        eWeak_19,
    }

    private void Awake()
    {
        // Entry i holds the text for key weak_tip i, so strDes[(int)eWeakType.eWeak_3] yields the
        // weak_tip3 text.
        strDes = new string[] {MutliLanguage.GetText("weak_tip0"),
                               MutliLanguage.GetText("weak_tip1"),
                               MutliLanguage.GetText("weak_tip2"),
                               MutliLanguage.GetText("weak_tip3"),
                               MutliLanguage.GetText("weak_tip4"),
                               MutliLanguage.GetText("weak_tip5"),
                               MutliLanguage.GetText("weak_tip6"),
                               MutliLanguage.GetText("weak_tip7"),
                               MutliLanguage.GetText("weak_tip8"),
                               MutliLanguage.GetText("weak_tip9"),
                               MutliLanguage.GetText("weak_tip10"),
                               MutliLanguage.GetText("weak_tip11"),
                               MutliLanguage.GetText("weak_tip12"),
                               MutliLanguage.GetText("weak_tip13"),
                               MutliLanguage.GetText("weak_tip14"),
                               MutliLanguage.GetText("weak_tip15"),
                               MutliLanguage.GetText("weak_tip16"),
                               MutliLanguage.GetText("weak_tip17"),
                               MutliLanguage.GetText("weak_tip18"),
                               MutliLanguage.GetText("weak_tip19"),
                               MutliLanguage.GetText("weak_tip20"),
                               MutliLanguage.GetText("weak_tip21"),
                               MutliLanguage.GetText("weak_tip22"),
                               MutliLanguage.GetText("weak_tip23"),
                               MutliLanguage.GetText("weak_tip24"),
                               MutliLanguage.GetText("weak_tip25"),
                               MutliLanguage.GetText("weak_tip26"),
                               MutliLanguage.GetText("weak_tip27"),
                               MutliLanguage.GetText("weak_tip28"),
                               MutliLanguage.GetText("weak_tip29"),
                               MutliLanguage.GetText("weak_tip30"),
                               MutliLanguage.GetText("weak_tip31"),
                               MutliLanguage.GetText("weak_tip32"),
                               MutliLanguage.GetText("weak_tip33"),
                               MutliLanguage.GetText("weak_tip34"),
                               MutliLanguage.GetText("weak_tip35"),
                               MutliLanguage.GetText("weak_tip36"),
                               MutliLanguage.GetText("weak_tip37")};
        // The first four slots are empty so that slot i matches key weak_building_tx i; building
        // enum values 0 to 3 therefore get no localized text in SetNewBuildingInfo.
        strBuilding = new string[]{string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    string.Empty,
                                    MutliLanguage.GetText("weak_building_tx4"),
                                    MutliLanguage.GetText("weak_building_tx5"),
                                    MutliLanguage.GetText("weak_building_tx6"),
                                    MutliLanguage.GetText("weak_building_tx7"),
                                    MutliLanguage.GetText("weak_building_tx8"),
                                    MutliLanguage.GetText("weak_building_tx9"),
                                    MutliLanguage.GetText("weak_building_tx10"),
                                    MutliLanguage.GetText("weak_building_tx11"),
                                    MutliLanguage.GetText("weak_building_tx12")};
    }

	public static bool isWeakGuide = false;                 //引导标识
    /// <summary>
    /// Mirrors the panel state written by SetNewBuildingEnable, so other code can read it without
    /// an instance.
    /// </summary>
    public static bool isShowNewBuilding = false;           //新建筑标识

    public GameObject arrow;                                //箭头
    [SerializeField]
    private GameObject newbuilding;                          //新建筑

    /// <summary>
    /// Start captures the local position and rotation of Scence/CameraPos; reset_cam writes the
    /// position back to that node but the rotation to ScenceManager's camera.
    /// </summary>
    private Vector3 cam_pos0;
    private Quaternion cam_pos1;
    [SerializeField]
    private Vector3[] BuildScencePos;

    /// <summary>
    /// Set once FindTransform has placed the arrow and cleared at the start of each search;
    /// WeakTipShow returns early while it is false.
    /// </summary>
    private bool isFindTransform = false;                    //是否寻找到
    /// <summary>
    /// FindObject stops retrying once Time.time minus CurFindTime exceeds this many seconds.
    /// </summary>
    private float MaxFindTime = 3;                           //最大寻找时间
    private float CurFindTime = 0;                           //当前寻找时间
    
    /// <summary>
    /// Static slots: index 0 holds the arrow and index 1 the new-building panel, filled in Start,
    /// so static helpers such as SetGuideObjShow and Setsteps reach them without an instance; the
    /// last instance to run Start overwrites them.
    /// </summary>
    private static GameObject[] GuideObj = new GameObject[2];   //主界面箭头
    /// <summary>
    /// NextStrongGuide acts on this value and then increments it, so after a call it names the
    /// following step.
    /// </summary>
    private static eWeakType _type = eWeakType.eWeak_0;         //步骤标识 

    /// <summary>
    /// FindObject reads this with the indexer, which throws KeyNotFoundException when _count has no
    /// entry.
    /// </summary>
    private static Dictionary<int, eWeakType> eWeakTypeList = new Dictionary<int, eWeakType>();

    private static bool isReset = false;
    private static bool isCanFindMainUI = false;
    private static int count = 0;

    /// <summary>
    /// Step for the building guide, set from an int by Setsteps and switched on in SetWeakGuide and
    /// SetNewBuildButton; it is a separate enum from _type.
    /// </summary>
    public static eWeakGuideType weakType = eWeakGuideType.eWeak_0;

    /// <summary>
    /// Waits 0.5 s per pass and re-resolves the target until it is non-null, then jumps the guide
    /// to the step mapped from _count and runs it. Only "MainInfo" is resolved, so any other name
    /// keeps _o null and retries until the time check ends it.
    /// </summary>
    private IEnumerator FindObject(UnityEngine.Object _o, int _count, string _Name)
    {
        yield return new WaitForSeconds(0.5f);

        if (Time.time - CurFindTime > MaxFindTime)
        {
            yield break;
        }

        if(_o == null)
        {
            switch(_Name)
            {
            case "MainInfo":
                _o = UISystemManager.uiManager.mainInfo;
                break;
            }
            // Each retry is a new coroutine rather than a loop, so both the wait and the time
            // check run again on every pass.
            StartCoroutine(FindObject(_o, _count, _Name));
        }
        else
        {
            // Writing _type before the call makes NextStrongGuide run the mapped step instead of
            // the next one in order.
            _type = eWeakTypeList[_count];
            isReset = true;
            if (isReset)
            {
                NextStrongGuide();
                isReset = false;
            }
            yield break;
        }
    }

    /// <summary>
    /// Static latch meaning an arrow is placed for the current step. FindTransform sets it,
    /// NextStrongGuide clears it, and SetWeakGuide and FindTransform return early while it holds.
    /// </summary>
    private static bool isSet = false;

    /// <summary>
    /// Needs a Scence/CameraPos object in the scene. Both guide objects start hidden until a step
    /// shows them.
    /// </summary>
    void Start () 
    {
        cam_pos0 = GameObject.Find("Scence/CameraPos").transform.localPosition;
        cam_pos1 = GameObject.Find("Scence/CameraPos").transform.localRotation;

        GuideObj[0] = arrow;
        GuideObj[1] = newbuilding;
        for (int i = 0; i < GuideObj.Length; i++)
        {
            SetActive(GuideObj[i], false);
        }

	}

    /// <summary>
    /// Null slots are skipped inside SetActive, so this also works before Start has filled the
    /// array.
    /// </summary>
    public static void SetGuideObjShow(bool _show)
    {
        for (int i = 0; i < GuideObj.Length; i++)
        {
            SetActive(GuideObj[i], _show);
        }
    }

    /// <summary>
    /// Moves the building guide to step _count: hides the arrow, destroys any FengmoGuide or
    /// LianhunGuide sibling of it, then casts the int. The cast does no range check, so an int
    /// outside eWeakGuideType is stored as it is.
    /// </summary>
    public static void Setsteps(int _count)
    {
        SetActive(GuideObj[0], false);

        // The slot can be null before Start fills it; SetActive above already tolerates that case.
        if (GuideObj[0] != null)
        {
            Transform tf = GuideObj[0].transform.parent.FindChild("FengmoGuide");
            if (tf != null)
            {
                Destroy(tf.gameObject);
            }

            Transform tf2 = GuideObj[0].transform.parent.FindChild("LianhunGuide");
            if (tf2 != null)
            {
                Destroy(tf2.gameObject);
            }
        }

        weakType = (eWeakGuideType)_count;
    }

    /// <summary>
    /// Restores the anchor position but applies the saved rotation to the scene camera rather than
    /// to the anchor, then clears CameraMove.isOpenSensor.
    /// </summary>
    private void reset_cam()
    {
        Transform tr = GameObject.Find("Scence/CameraPos").transform;
        tr.localPosition = cam_pos0;
        ScenceManager.Instation._camera.transform.localRotation = cam_pos1;
        CameraMove.isOpenSensor = false;
    }

    /// <summary>
    /// Clears isSet so the new step's search may place the arrow, and most cases start such a
    /// search. The increment at the end runs on every path, so steps without a case (0, 5, 11 and
    /// up) and the empty cases (4, 10) only advance.
    /// </summary>
    private void NextStrongGuide()
    {
        Debug.Log(_type);
        isSet = false;
        switch (_type)
        {
            case eWeakType.eWeak_1:         //主界面
                // The request and the search do not wait on each other: FindTransform keeps
                // retrying until taskUI exists, so either may finish first.
                _System.netWorld.SendQuestionScenceInfo("Task.getTaskList",true,true);
                // The flags show GuideObj[0] (the arrow) and hide GuideObj[1] (the new-building
                // panel) once the target is found.
                StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI", "goon", arrow.transform, eArrowType.right, strDes[(int)eWeakType.eWeak_1],GuideObj,new bool[]{true,false}));
                break;
            case eWeakType.eWeak_2:         //任务界面
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "duplicateBG/Panel/List/1", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_2], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_3:
                // Needs the Duplicate window and its list entry 1 to exist, because the FindChild
                // and GetComponent results are used without checks; the search then targets
                // InnerCity/Attack.
                UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/List/1").GetComponent<DuplicateClick>().OnClick();
                StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "InnerCity/Attack", arrow.transform, eArrowType.right, strDes[(int)eWeakType.eWeak_3], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_4:
                
                break;
            case eWeakType.eWeak_6:         //主界面
                _System.netWorld.SendQuestionScenceInfo("Task.getTaskList",true,true);
                // Step 6 reuses step 1's target and text, so the user passes through the task
                // window a second time.
                StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI", "goon", arrow.transform, eArrowType.right, strDes[(int)eWeakType.eWeak_1], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_7:
                // Steps 7 to 9 all show strDes[4] and differ only in the friend-window child they
                // look for; for NoFrindTips, FindTransform adds a -100 vertical offset.
                StartCoroutine(FindTransform(UISystemManager.uiManager.friendUI, "Friend", "List_UI/NoFrindTips", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_4], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_8:
                StartCoroutine(FindTransform(UISystemManager.uiManager.friendUI, "Friend", "List_UI/List", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_4], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_9:
                StartCoroutine(FindTransform(UISystemManager.uiManager.friendUI, "Friend", "List_UI/Option_Box_Request(Clone)/Btn_Add_Friend", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_4], GuideObj, new bool[] { true, false }));
                break;
            case eWeakType.eWeak_10:
                break;
        }
        // Past eWeak_19 the increment gives an int with no named member, which no switch here
        // matches.
        _type++;
    }

    /// <summary>
    /// 寻找UI并设置箭头
    /// </summary>
    /// <param name="_transfrom">寻找对象</param>
    /// <param name="_transformName">对象名称</param>
    /// <param name="_path">末端对象路径</param>
    /// <param name="_arrow">箭头对象</param>
    /// <param name="_type">箭头指向类型</param>
    /// <param name="_text">文字说明</param>
    /// <param name="_obj">箭头附属对象</param>
    /// <param name="_show">箭头附属对象是否显示</param>
    /// <returns></returns>
    private IEnumerator FindTransform(UnityEngine.Object _transfrom, string _transformName, string _path, Transform _arrow, eArrowType _type, string _text, GameObject[] _obj, bool[] _show)
    {
        Debug.Log("find start:" + _transformName);

        // Each attempt starts with this one-second wait, and a failed attempt adds 0.5 s, so
        // retries come about every 1.5 s.
        yield return new WaitForSeconds(1f);

        // isSet is static and is cleared only when the guide advances a step, so after an arrow
        // placement every later search for the same step stops right away.
        if (isSet)
            yield break;
        // isNull follows t_ in every case, so an unknown _transformName leaves both unset and the
        // search keeps retrying until isSet is set elsewhere.
        Transform t_ = null;                            
        bool isNull = true;                                 //是否为空
        isFindTransform = false;                            //是否寻找到
        // Zero selects the four-argument SetShowArrow; any other value goes to the overload that
        // shifts y.
        float posY_ = 0;
        // For known names the passed _transfrom is overwritten from UISystemManager on each
        // attempt, so a window that opens after the search started is still found.
        switch (_transformName)
        {
            case "mainInfo":
                _transfrom = UISystemManager.uiManager.mainInfo;
                if(_transfrom != null)
                {
                    t_ = UISystemManager.uiManager.mainInfo.transform.FindChild(_path);
                    if (t_ != null) 
                        isNull = false;
                }
                break;
            case "taskUI":
                _transfrom = UISystemManager.uiManager.taskUI;
                if (_transfrom != null)
                {
                    t_ = UISystemManager.uiManager.taskUI.transform.FindChild(_path);
                    if (t_ != null) 
                        isNull = false;
                }
                break;
            case "Duplicate":
                _transfrom = UISystemManager.uiManager.duplicate;
                if (_transfrom != null)
                {
                    t_ = UISystemManager.uiManager.duplicate.transform.FindChild(_path);
                    if (t_ != null)
                    {
                        isNull = false; 
                        Debug.Log("find start:" + t_.name);
                    }
                }
                break;
            case "Friend":
                _transfrom = UISystemManager.uiManager.friendUI;
                if (_transfrom != null)
                {
                    t_ = UISystemManager.uiManager.friendUI.transform.FindChild(_path);
                    if (t_ != null)
                    {
                        // Only NoFrindTips gets an offset: -100 lowers the arrow by 100 units in
                        // its parent's local space.
                        switch (t_.name)
                        {
                            case "NoFrindTips":
                                posY_ = -100;
                                break;
                        }
                        isNull = false; 
                    }
                }
                break;
        }

        // The next attempt is a fresh coroutine with the same arguments; isNull is true whenever
        // t_ is null, so the retry always starts.
        if (t_ == null)
        {
            yield return new WaitForSeconds(0.5f);
            Debug.Log("find start:" + _transformName);
            if (isNull)
                StartCoroutine(FindTransform(_transfrom, _transformName, _path, _arrow, _type, _text, _obj, _show));
        }
        else
        {
            Debug.Log("Arrow set com");
            // _show must be at least as long as _obj; every call in this class passes two of each.
            if (_obj != null)
            {
                for (int i = 0; i < _obj.Length; i++)
                {
                    SetActive(_obj[i], _show[i]);
                }
            }
            if (posY_ == 0)
                SetShowArrow(_arrow, t_.position, _type, _text);
            else
                SetShowArrow(_arrow, t_.position, _type, _text, posY_);
            isFindTransform = true;
            // The static latch makes other pending searches for this step stop at their isSet
            // check, for example the several that SetWeakGuide can start together.
            isSet = true;
            yield break;
        }

    }

    /// <summary>
    /// 设置箭头指向
    /// </summary>
    /// <param name="_arrow"></param>
    /// <param name="_pos"></param>
    /// <param name="_type"></param>
    /// <param name="_text"></param>
    public void SetShowArrow(Transform _arrow, Vector3 _pos, eArrowType _type, string _text)
    {
        // Puts the arrow on the target's world position, then works in local space to flatten z
        // and shift 130 units sideways: left adds to x, right subtracts. If the arrow lands at
        // local x 200, left gives 330 and right gives 70.
        _arrow.position = _pos;
        Vector3 vArrow = _arrow.localPosition;
        vArrow.z = 0;
        switch (_type)
        {
            case eArrowType.left:
                vArrow.x += 130;
                break;
            case eArrowType.right:
                vArrow.x -= 130;
                break;
        }
        _arrow.localPosition = vArrow;
        Debug.Log(vArrow + "==" + _pos);
        // The arrow must have children named arrow and Label, since both FindChild results are
        // used without checks.
        SetArrowDir(_arrow.FindChild("arrow"), _type);
        SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
    }

    /// <summary>
    /// Same as the four-argument overload, except _posY is added to local y before the sideways
    /// shift; with -100 the arrow ends 100 units lower.
    /// </summary>
    public void SetShowArrow(Transform _arrow, Vector3 _pos, eArrowType _type, string _text,float _posY)
    {
        _arrow.position = _pos;
        Vector3 vArrow = _arrow.localPosition;
        vArrow.z = 0;
        vArrow.y += _posY;
        switch (_type)
        {
            case eArrowType.left:
                vArrow.x += 130;
                break;
            case eArrowType.right:
                vArrow.x -= 130;
                break;
        }
        _arrow.localPosition = vArrow;
        SetArrowDir(_arrow.FindChild("arrow"), _type);
        SetShowArrowText(_arrow.FindChild("Label").gameObject, _text);
    }

    /// <summary>
    /// Adds a UILabel when the Label object has none, so the text always has a component to go to.
    /// </summary>
    private void SetShowArrowText(GameObject _label, string _text)
    {
        UILabel uiLabel = _label.GetComponent<UILabel>();
        if(uiLabel == null)
        {
            uiLabel = _label.AddComponent<UILabel>(); 
        }
        uiLabel.text = _text;
    }

    /// <summary>
    /// Flips the sprite through the sign of its local x scale, negative for left and positive for
    /// right, keeping the magnitude; because of Abs, repeated calls give the same result. The
    /// sibling Label moves to x 22.5 for left or -17 for right.
    /// </summary>
    private void SetArrowDir(Transform _arrow,eArrowType _type)
    {
        Vector3 v = _arrow.localScale;
        switch(_type)
		{
        case eArrowType.left:
            v.x = -Mathf.Abs(v.x);
            _arrow.parent.FindChild("Label").localPosition = new Vector3(22.5f, 0, -1);
			break;
		case eArrowType.right:
            v.x = Mathf.Abs(v.x);
            _arrow.parent.FindChild("Label").localPosition = new Vector3(-17, 0, -1);
			break;
		}
        _arrow.localScale = v;

        // Reads the tween from the arrow field, not from _arrow, and resets it to run from the
        // arrow's current local position to 20 units further along x. It must run after the
        // position is set, which every caller here does first.
        TweenPosition tweenPosition = arrow.GetComponent<TweenPosition>();
            tweenPosition.from = arrow.transform.localPosition;
            Vector3 toPosition = arrow.transform.localPosition;
            toPosition.x += 20;
            tweenPosition.to = toPosition;

    }

    /// <summary>
    /// Null-tolerant wrapper used for all toggling of the guide objects; SetActiveRecursively
    /// changes the object and all its children.
    /// </summary>
    private static void SetActive(GameObject _o, bool _show)
    {
        Debug.Log("call SetActive::" + _show + "   ");
        if (_o == null)
            return;
        _o.SetActiveRecursively(_show);
    }

    /// <summary>
    /// Compares the step last run with which windows are open: if the user has reached the next
    /// screen it calls NextStrongGuide, otherwise it shows or hides the arrow. It does nothing
    /// while isFindTransform is false, which is the case from the start of a search until the arrow
    /// is placed.
    /// </summary>
    private void WeakTipShow()
    {

        if (!isFindTransform)
            return;

        // Example: after step 2 ran, _type is eWeak_3, so the eWeak_2 case applies.
        switch (_type - 1)
        {
            case eWeakType.eWeak_0:
                // Opening the task window starts step 1; if the main screen is gone, the arrow is
                // hidden instead.
                if (UISystemManager.uiManager.taskUI != null)
                {
                    NextStrongGuide();
                    return;
                }
                else if (UISystemManager.uiManager.mainInfo == null)
                {
                    SetActive(arrow, false);
                    break;
                }
                break;
            case eWeakType.eWeak_1:
                // SetTaskUIInfo sets the arrow from the task id first; the guide then advances if
                // the Duplicate window is open.
                SetTaskUIInfo();

                if (UISystemManager.uiManager.duplicate != null)
                {
                    NextStrongGuide();
                    return;
                }
                break;
            case eWeakType.eWeak_2:
                if (UISystemManager.uiManager.duplicate == null)
                {
                    SetActive(arrow, false);
                }
                else
                {
                    SetActive(arrow, true);
                    if (UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity") != null)
                    {
                        NextStrongGuide();
                        return;
                    }
                }
                break;
            case eWeakType.eWeak_3:
                // Step 3 reacts only while InnerCity.ChengID is 1; any other value leaves the
                // arrow unchanged.
                if (InnerCity.ChengID != 1)
                {
                    return;
                }
                // Looked up through UIManager's own transform. If InnerCity is gone, _type is set
                // back to eWeak_2, so the next NextStrongGuide reruns step 2 and points at the
                // list entry again.
                Transform tf_duplicate =  UISystemManager.uiManager.transform.FindChild("Duplicate/InnerCity");
                if (tf_duplicate==null)
                {
                    _type = eWeakType.eWeak_2;
                    NextStrongGuide();
                    return;
                }
                // The arrow stays visible only while ChooseID is 7; once battlerUI exists, the
                // guide moves on to step 4.
                if (InnerCity.ChooseID == 7)
                {
                    if (UISystemManager.uiManager.battlerUI != null)
                    {
                        NextStrongGuide();
                        // Step 4 starts no search, so the arrow is hidden right after advancing.
                        SetActive(arrow, false);
                        return;
                    }
                    else
                        SetActive(arrow, true);
                }
                else
                {
                    SetActive(arrow, false);
                }
                break;
            case eWeakType.eWeak_4:
                
                SetActive(arrow, false);
                break;
            case eWeakType.eWeak_5:
                if (UISystemManager.uiManager.taskUI != null)
                {
                    NextStrongGuide();
                    return;
                }
                else if (UISystemManager.uiManager.mainInfo == null)
                {
                    SetActive(arrow, false);
                    break;
                }
                break;
            case eWeakType.eWeak_6:
                SetTaskUIInfo();

                if (UISystemManager.uiManager.friendUI != null)
                {
                    NextStrongGuide();
                    return;
                }
                break;
            case eWeakType.eWeak_7:
                if (UISystemManager.uiManager.friendUI == null)
                {
                    SetActive(arrow, false);
                    break;
                }
                Transform tf_friend = UISystemManager.uiManager.friendUI.transform.FindChild("List_UI/NoFrindTips");
                if (tf_friend == null)
                {
                    SetActive(arrow, false);
                    Transform tf_List = UISystemManager.uiManager.friendUI.transform.FindChild("List_UI/List");

                    // tf_List is used without a check, so List_UI/List must exist whenever
                    // NoFrindTips is absent; a list with children starts step 8.
                    if (tf_List.GetChildCount() > 0)
                    {
                        NextStrongGuide();
                        return;
                    }
                }
                else
                {
                    SetActive(arrow, true);
                }
                break;
            case eWeakType.eWeak_8:
                if (UISystemManager.uiManager.friendUI == null)
                {
                    SetActive(arrow, false);
                    break;
                }
                Transform List_ = UISystemManager.uiManager.friendUI.transform.FindChild("List_UI/List");
                if (List_ == null)
                {
                    SetActive(arrow, false);
                }
                else
                {
                    SetActive(arrow, true);
                    // When the Option_Box_Request(Clone) child appears, step 9 starts and points
                    // at its Btn_Add_Friend.
                    Transform tf_friends = UISystemManager.uiManager.friendUI.transform.FindChild("List_UI/Option_Box_Request(Clone)");
                    if (tf_friends != null)
                    {
                        NextStrongGuide();
                    }
                }
                break;
                
        }
    }

    void LateUpdate()
    {

    }

    /// <summary>
    /// Shows the arrow only while the _Task child's TaskManager has taskid 0 and hides it for any
    /// other id. Nothing changes if _Task is absent, but when present it must carry a TaskManager.
    /// </summary>
    private void SetTaskUIInfo()
    {
        Transform tf_Task = UISystemManager.uiManager.transform.FindChild("_Task");
        if (tf_Task != null)
        {
            if (tf_Task.GetComponent<TaskManager>().taskid != 0)
            {
                SetActive(arrow, false);
            }
            else
            {
                SetActive(arrow, true);
            }
        }
    }

    /// <summary>
    /// Uses the same arrow rule as step 3 in WeakTipShow but never advances the guide. The
    /// FindChild result is compared with false through UnityEngine.Object's bool conversion, so a
    /// missing InnerCity returns early.
    /// </summary>
    private void SetDuplicateCity()
    {
        if (UISystemManager.uiManager.duplicate == null)
            return;
        if (UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity") == false)
            return;
        if (InnerCity.ChooseID == 7)
        {
            SetActive(arrow, true);
        }
        else
        {
            SetActive(arrow, false);
        }
    }

    /// <summary>
    /// For building step eWeak_0, starts one search for each open window (main, task, duplicate).
    /// All of them wait a second first; whichever places the arrow first sets isSet, and the rest
    /// stop at their isSet check.
    /// </summary>
    private void SetWeakGuide()
    {
        Debug.LogError(weakType);
        if (isSet)
            return;
        UIManager uiManager = UISystemManager.uiManager;
        switch (weakType)
        {
            case eWeakGuideType.eWeak_0:
                    if (uiManager.mainInfo != null)
                    {
                        Debug.LogError("main");
                        StartCoroutine(FindTransform(UISystemManager.uiManager.mainInfo, "mainInfo", "tool/tool_s/task", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_0], GuideObj, new bool[] { true, false }));
                    }
                    if (uiManager.taskUI != null)
                    {
                        Debug.LogError("task");
                        StartCoroutine(FindTransform(UISystemManager.uiManager.taskUI, "taskUI", "goon", arrow.transform, eArrowType.right, strDes[(int)eWeakType.eWeak_1], GuideObj, new bool[] { true, false }));
                    }
                    if (uiManager.duplicate != null)
                    {
                        // With InnerCity open inside Duplicate, the target is its Attack button;
                        // otherwise it is list entry 1.
                        if (UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity"))
                        {
                            StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "InnerCity/Attack", arrow.transform, eArrowType.right, strDes[(int)eWeakType.eWeak_3], GuideObj, new bool[] { true, false }));
                        }
                        else
                        {
                            StartCoroutine(FindTransform(UISystemManager.uiManager.duplicate, "Duplicate", "duplicateBG/Panel/List/1", arrow.transform, eArrowType.left, strDes[(int)eWeakType.eWeak_2], GuideObj, new bool[] { true, false }));
                        }
                    }
                break;
        }

        // Runs before any started search has finished its first wait, so on a fresh call isSet is
        // still false here and the arrow stays hidden until a search shows it.
        if (!isSet)
            SetActive(arrow, false);
    }

    private void SetMainUIArrow()
    {
        if (UISystemManager.uiManager.mainInfo == null)
            return;
        switch(weakType)
        {
            case eWeakGuideType.eWeak_0:
                    if (UISystemManager.uiManager.mainInfo.transform.FindChild("tool/tool_s/task"))
                    {}
                break;
        }
    }

    /// <summary>
    /// Unlike SetArrow, uses _pos directly as the local position, with no world-to-local step and
    /// no 130-unit shift; it then sets direction and text and shows the arrow.
    /// </summary>
    public void SetArrowBuild(Vector3 _pos,string _text,eArrowType _type)
    {
        arrow.transform.localPosition = _pos;
        SetArrowDir(arrow.transform.FindChild("arrow"), _type);
        SetShowArrowText(arrow.transform.FindChild("Label").gameObject,_text);
        SetArrowEnable(true);
    }

    /// <summary>
    /// Works like SetShowArrow on the own arrow field, with the same 130-unit sideways shift, and
    /// additionally shows the arrow.
    /// </summary>
    public void SetArrow(Vector3 _pos,string _text,eArrowType _type)
    {
        arrow.transform.position = _pos;
        Vector3 vArrow = arrow.transform.localPosition;
        vArrow.z = 0;
        switch (_type)
        {
            case eArrowType.left:
                vArrow.x += 130;
                break;
            case eArrowType.right:
                vArrow.x -= 130;
                break;
        }
        arrow.transform.localPosition = vArrow;
        SetArrowDir(arrow.transform.FindChild("arrow"), _type);
        SetShowArrowText(arrow.transform.FindChild("Label").gameObject,_text);
        SetArrowEnable(true);
    }

    /// <summary>
    /// Adds _offetY to local y before the sideways shift, as the five-argument SetShowArrow does.
    /// </summary>
    public void SetArrow(Vector3 _pos, string _text, eArrowType _type,float _offetY)
    {
        arrow.transform.position = _pos;
        Vector3 vArrow = arrow.transform.localPosition;
        vArrow.z = 0;
        vArrow.y += _offetY;
        switch (_type)
        {
            case eArrowType.left:
                vArrow.x += 130;
                break;
            case eArrowType.right:
                vArrow.x -= 130;
                break;
        }
        arrow.transform.localPosition = vArrow;
        SetArrowDir(arrow.transform.FindChild("arrow"), _type);
        SetShowArrowText(arrow.transform.FindChild("Label").gameObject, _text);
        SetArrowEnable(true);
    }

    public void SetArrowEnable(bool _isShow)
    {
        arrow.SetActiveRecursively(_isShow);
    }

    /// <summary>
    /// Keeps three values in step: the panel's active state, ScenceManager.isClickScenceBuilding
    /// set to the opposite, and the static isShowNewBuilding.
    /// </summary>
    public void SetNewBuildingEnable(bool _isShow)
    {
        newbuilding.SetActiveRecursively(_isShow);
        ScenceManager.isClickScenceBuilding = !_isShow;
        isShowNewBuilding = _isShow;
    }

    /// <summary>
    /// Needs Awake to have filled strBuilding; enum values 0 to 3 pass one of the empty entries to
    /// the title coroutine.
    /// </summary>
    public void SetNewBuildingInfo(eBuildingName _buildName)
    {
        StartCoroutine(newbuilding.GetComponent<NewBuildingTitle>().SetInform(strBuilding[(int)_buildName], _buildName));
    }

    /// <summary>
    /// Goes through SetArrow, so the arrow is placed beside the panel's Button child and shown.
    /// </summary>
    public void SetArrowNewBuilding(string _text, eArrowType _type)
    {
        SetArrow(newbuilding.transform.FindChild("Button").position, _text, _type);
    }

    /// <summary>
    /// Closes the new-building panel and sets UIManager.isClickScreen. For steps that have a case
    /// it hides the arrow, and some of them first start loading the matching scene building; steps
    /// without a case leave the arrow as it is.
    /// </summary>
    private void SetNewBuildButton()
    {
        UIManager.isClickScreen = true;
        SetNewBuildingEnable(false);
        Debug.Log((int)weakType);
        switch (weakType)
        {
            case eWeakGuideType.eWeak_2:
                StartCoroutine(ScenceManager.Building.LoadBuilding("hero"));
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_3:
                StartCoroutine(ScenceManager.Building.LoadBuilding("challenge"));
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_4:
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_7:
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_8:
                StartCoroutine(ScenceManager.Building.LoadBuilding("relay"));
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_11:
                StartCoroutine(ScenceManager.Building.LoadBuilding("jade"));
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_13:
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_14:
                StartCoroutine(ScenceManager.Building.LoadBuilding("luckyTree"));
                _System.scence.scenceEffect.SetIsWater(LuckyTreeScence.isWaterAble);
                SetArrowEnable(false);
                break;
            case eWeakGuideType.eWeak_15:
                SetArrowEnable(false);
                break;
        }
    }
}
