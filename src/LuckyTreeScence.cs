/*
 * Turns lucky-tree replies from the server into item objects scattered across the scene, and keeps
 * the tree animation and the watering state in step with them. SetGetLuckyTreeInfo reads each
 * reply. On the first call it spawns the standing drop list under DropDownList through
 * InitScenceDropDownItem and InstantiateItem; later calls pass fresh drops to GenerateDropDown.
 * The m_firstGet flag decides whether a reply rebuilds the standing list; DestroyAllitem and
 * ResetGetStatus re-arm it, so RequestOtherLuckyTree clears the scene before asking for another
 * user's tree. Pick notices and the auto-pick coroutine remove children under both parents by
 * matching index name and count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Protocol.Serialization;
using System;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Entities.Invitation;


public class LuckyTreeScence : MonoBehaviour {
    /// <summary>
    /// Inspector entry that pairs a prefab with an index name; server toolIndexName values are
    /// matched against indexName to choose the prefab.
    /// </summary>
    [System.Serializable]
    public class DropDownItem {
        public Transform item;
        public string indexName;
        public int count;
        public DropItemType type;
    }

    /// <summary>
    /// Lookup table searched by InitScenceDropDownItem; the matching position is passed to
    /// InstantiateItem as its count argument.
    /// </summary>
    public DropDownItem[] dropDownItemCount;
    public DropDownItem[] bossDropItem;
    /// <summary>
    /// Element 0 is where every spawned item starts, element 1 is the start point handed to
    /// ShowNewRes, so at least two entries are needed when isNew is true.
    /// </summary>
    [SerializeField]
    Vector3[] StartPos;

    /// <summary>
    /// Bounds for the int overload of Random.Range in RandomPos, so the max value itself is never
    /// picked.
    /// </summary>
    [SerializeField]
    int xMax;
    [SerializeField]

    int xMin;
    [SerializeField]

    int zMax;
    [SerializeField]
    int zMin;
    [SerializeField]
    float IntervalTime;
    [SerializeField]
    int time;


    [SerializeField]
    public Transform newDropDownList;
    [SerializeField]
    public Transform DropDownList;

    /// <summary>
    /// 如意果树的 模型
    /// </summary>
    [SerializeField]
    Transform LuckyTreeMod;


    LuckyTreeStateType type;


    /// <summary>
    /// Paired rectangles in the x/z plane, matched by index; ShieldingPosMin must have at least as
    /// many entries as ShieldingPosMax.
    /// </summary>
    [SerializeField]
    Vector2[] ShieldingPosMax;
    [SerializeField]
    Vector2[] ShieldingPosMin;

    /// <summary>
    /// Written by isShieldingRangePos with the corner of the rectangle a point fell in, then read
    /// by RandomPos to move the point there.
    /// </summary>
    Vector2 RangPosX;
    int RangIndexPosType;

    /// <summary>
    /// Each is 0 or 1 and picks the min or max edge of the hit rectangle.
    /// </summary>
    int rangCountX;
    int rangCountY;

    /// <summary>
    /// The standing drop list is parsed and spawned only while this is true; the first reply clears
    /// it.
    /// </summary>
    private bool m_firstGet = true;

    public static bool g_smallLoad = false;
    LuckyTreeDropDownItem dropItem = new LuckyTreeDropDownItem();

    public static bool isWaterAble = false;

    /// <summary>
    /// count is an index into dropDownItemCount, not an amount, and seed is the item's position in
    /// the sorted list. The new object takes the server's count and name, with type tree. New drops
    /// fly from StartPos[1] to a random point through ShowNewRes; existing ones are placed there at
    /// once.
    /// </summary>
    void InstantiateItem(int count, dropDownItem item, Transform _parent, bool isNew, int seed) {
        GameObject _obj = Instantiate(dropDownItemCount[count].item.gameObject) as GameObject;
        _obj.transform.parent = _parent;
        _obj.transform.localPosition = StartPos[0];
        _obj.transform.localScale = Vector3.one;
        _obj.transform.name = "item";
        _obj.GetComponent<DropdownMove>().StartRotation();
        DropDownItemAttribute _item = _obj.transform.GetComponent<DropDownItemAttribute>();
        _item.item.count = item.count;
        _item.item.indexName = item.toolIndexName;
        _item.item.item = dropDownItemCount[count].item;
        _item.item.type = DropItemType.tree;
        if (isNew) {
            _item.ShowNewRes(_obj.transform, StartPos[1], RandomPos(seed));
        }
        else {
            Vector3 _v = RandomPos(seed);
            // RandomPos returns height 25, so existing items are dropped to y 0 to sit on the
            // ground.
            _v.y = 00f;
            _obj.transform.localPosition = _v;
        }
    }
    /// <summary>
    /// Picks x and z inside the bounds at height 25. If the point lies in a shielding rectangle, it
    /// is pushed to a corner of that rectangle; the check runs at most 3 times, so a point can
    /// still end up inside.
    /// </summary>
    Vector3 RandomPos(int seed) {
        Vector3 _v = new Vector3(UnityEngine.Random.Range(xMin, xMax), 25, UnityEngine.Random.Range(zMin, zMax));
        for (int i = 0; isShieldingRangePos(_v.x, _v.z, seed) && i < 3; i++) {
            System.Random rand = new System.Random();
            // Next(0, 2) returns 0 or 1: on 1 only x is moved to the stored edge, on 0 both x and
            // z are.
            int count = rand.Next(0, 2);
            if (count == 1) {
                _v.x = RangPosX.x;
            }
            else if (count == 2) {
                _v.z = RangPosX.y;
            }
            else {
                _v.x = RangPosX.x;
                _v.z = RangPosX.y;
            }
        }
        return _v;
    }

    /// <summary>
    /// y here is the z coordinate. Containment is strict, so a point on an edge counts as outside.
    /// The first rectangle that contains the point wins. Every call resets RangPosX to zero and
    /// rerolls the corner choice.
    /// </summary>
    bool isShieldingRangePos(float x, float y, int seed) {
        RangPosX = new Vector2(0, 0);
        // Adds the list position to the current millisecond so items placed in the same
        // millisecond get different seeds; e.g. millisecond 300 with seed 2 gives 302, then a
        // value in [0, 302) seeds the y choice.
        int now = (System.DateTime.Now.Millisecond + seed);
        rangCountX = new System.Random(now).Next(0, 2);
        now = new System.Random().Next(0, now);
        rangCountY = new System.Random(now).Next(0, 2);
        for (int i = 0; i < ShieldingPosMax.Length; i++) {
            if (x < ShieldingPosMax[i].x && x > ShieldingPosMin[i].x && y < ShieldingPosMax[i].y && y > ShieldingPosMin[i].y) {

                if (rangCountX == 0) {
                    RangPosX.x = ShieldingPosMin[i].x;
                }
                else {
                    RangPosX.x = ShieldingPosMax[i].x;
                }
                if (rangCountY == 0) {
                    RangPosX.y = ShieldingPosMin[i].y;
                }
                else {
                    RangPosX.y = ShieldingPosMax[i].y;
                }
                return true;
            }
        }
        return false;
    }




    public void SetGetDropDownReward(ISFSObject result) {
        // The reply content is ignored; the money display is refreshed only in the player's own
        // scene and only while Main_UI exists.
        if (ScenceManager.accessfrienduserID == 0) {//如果在自己的场景内
            if (UISystemManager.uiManager.transform.FindChild("Main_UI") != null)
                UISystemManager.uiManager.mainInfo.update_money();
        }

    }

    /// <summary>
    /// waterAble and leftTime are read on every call. The standing dropDownList is read only on the
    /// first call. newDropDownList entries are added to the kept list, and just this reply's
    /// entries are generated. The timer starts only for a positive leftTime, and the water state is
    /// applied last.
    /// </summary>
    public void SetGetLuckyTreeInfo(ISFSObject result) {
        dropItem.waterAble = result.GetBool("waterAble");
        dropItem.leftTime = result.GetInt("leftTime");
        if (m_firstGet == true) {

            ISFSArray dropdownlist = result.GetSFSArray("dropDownList");
            // A new list replaces any previous one, so a second first-get does not stack old
            // entries.
            dropItem.dropDownList = new List<dropDownItem>();
            for (int i = 0; i < dropdownlist.Count; i++) {

                dropDownItem _item = new dropDownItem();
                _item.count = dropdownlist.GetSFSObject(i).GetInt("count");
                _item.toolIndexName = dropdownlist.GetSFSObject(i).GetUtfString("toolIndexName");
                dropItem.dropDownList.Add(_item);
            }
            //初始化场景降落物品
            if (dropdownlist.Count > 0) {
                // isNew false places the standing drops directly, with no tree effect.
                StartCoroutine(InitScenceDropDownItem(dropItem.dropDownList, DropDownList, false));
            }
            m_firstGet = false;
        }
        ISFSArray newdropdownlist = result.GetSFSArray("newDropDownList");
        if ((newdropdownlist != null) && (newdropdownlist.Count > 0)) {
            // The kept list only grows here; nothing in this method clears it.
            if (dropItem.newDropDownList == null) {
                dropItem.newDropDownList = new List<dropDownItem>();

            }

            // dds holds only this reply's entries, so GenerateDropDown sees just the new drops
            // while the kept list keeps all of them.
            dropDownItem[] dds = new dropDownItem[newdropdownlist.Count];
            for (int i = 0; i < newdropdownlist.Count; i++) {

                dropDownItem _item = new dropDownItem();
                _item.count = newdropdownlist.GetSFSObject(i).GetInt("count");
                _item.toolIndexName = newdropdownlist.GetSFSObject(i).GetUtfString("toolIndexName");
                dropItem.newDropDownList.Add(_item);
                dds[i] = _item;
            }
            StartCoroutine(GetComponent<GenerateDropDown>().GenerateRoutine(dds));
            // Turns on the one-key collect button in whichever UI is open, checking Main_UI first.
            if (UISystemManager.uiManager.transform.FindChild("Main_UI")) {
                UISystemManager.uiManager.mainInfo.set_onekey_get(true);
            }
            else if (UISystemManager.uiManager.transform.FindChild("Visit_UI")) {
                UISystemManager.uiManager.visitUI.set_onekey_get(true);
            }
        }
        if (dropItem.leftTime > 0) {
            SetLuckyTreeTimer(dropItem.leftTime);
        }
        SetIsWater(dropItem.waterAble);
    }
    /// <summary>
    /// Mirrors the flag in a static field, then lets the scene effects decide whether the water
    /// indicator shows.
    /// </summary>
    void SetIsWater(bool isWater) {
        isWaterAble = isWater;
        _System.scence.scenceEffect.SetIsWater(isWater);

    }




    /// <summary>
    /// Sorts the list in place by toolIndexName, which also reorders the caller's list, then waits
    /// 0.1 s before spawning. Names with no matching prefab entry are skipped. Afterwards it starts
    /// the tree's idle animation and enables the collect button.
    /// </summary>
    IEnumerator InitScenceDropDownItem(List<dropDownItem> list, Transform _parent, bool isNew) {
        if (isNew) {
            _System.scence.scenceEffect.PlayLuckyTreeEffect();
        }

        list.Sort(delegate(dropDownItem s1, dropDownItem s2) {
            return s1.toolIndexName.CompareTo(s2.toolIndexName);
        });
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < list.Count; i++) {
            for (int j = 0; j < dropDownItemCount.Length; j++) {
                if (list[i].toolIndexName == dropDownItemCount[j].indexName) {
                    InstantiateItem(j, list[i], _parent, isNew, i);

                    // Only the first matching prefab entry is used.
                    break;
                }
            }
        }
        LuckyTreePlay(LuckyTreeStateType.startState);
        if (UISystemManager.uiManager.transform.FindChild("Main_UI")) {
            UISystemManager.uiManager.mainInfo.set_onekey_get(true);
        }
        else if (UISystemManager.uiManager.transform.FindChild("Visit_UI")) {
            UISystemManager.uiManager.visitUI.set_onekey_get(true);
        }
        yield break;
    }


    void SetLuckyTreeTimer(int _time) {
        _System.Instance.ScenceLuckyTree(_time);
    }

    void SetwaterAble() {

    }





    /// <summary>
    /// Ignores a null transform.
    /// </summary>
    void DestroyItem(Transform _t) {
        if (_t == null)
            return;

        Destroy(_t.gameObject);
    }

    public void DestroyAllitem() {
        		// Destroy takes effect at the end of the frame, so the child count and indices
        		// stay valid through this loop.
        		for (int _child = DropDownList.GetChildCount(), i = 0; i < _child; i++) {
                    Destroy(DropDownList.GetChild(i).gameObject);
        		}
        		for (int _child = newDropDownList.GetChildCount(), i = 0; i < _child; i++) {
                    Destroy(newDropDownList.GetChild(i).gameObject);
        		}

        // Re-arms first-get so the next info reply rebuilds the standing list.
        ResetGetStatus(true);
    }

    void Transfer() {
        // Reparenting removes the child from newDropDownList at once, so taking child 0 on each
        // pass moves every child that was there at the start.
        for (int _child = newDropDownList.GetChildCount(), i = 0; i < _child; i++) {
            newDropDownList.GetChild(0).parent = DropDownList;
        }
    }
    /// <summary>
    /// 请求访问的人的 如意果树的 下落物品信息
    /// </summary>
    /// <param name="userID"></param>
    public void RequestOtherLuckyTree(int userID) {



        // Clears the current items and re-arms first-get before sending, so the reply spawns the
        // visited user's standing drops.
        DestroyAllitem();

        SFSObject requestGametime = new SFSObject();

        requestGametime.PutInt("userId", userID);

        _System.netWorld.Sendqestion("LuckyTree.getLuckyTreeInfo", requestGametime, false);
    }


    /// <summary>
    /// 如意果树的状态
    /// </summary>
    /// <param name="type"></param>
    public void LuckyTreePlay(LuckyTreeStateType type) {
        // Finds the tree model again on each call and overwrites the field; it logs and returns if
        // the building has no luckyTree child.
        LuckyTreeMod = ScenceManager.Building.transform.FindChild("luckyTree");
        if (LuckyTreeMod == null) {
            Debug.Log("LuckyTreeMOd is null");
            return;
        }
        Animation anim = LuckyTreeMod.GetComponent<Animation>();
        // Both startState and any other value play the StarState clip, looped; only PlayState
        // picks a different clip.
        string Type = "StarState";
        switch (type) {
            case LuckyTreeStateType.PlayState:
                Type = "PlayState";
                break;
            case LuckyTreeStateType.startState:
                Type = "StarState";
                break;
            default:
                break;
        }
        AnimationState _as = anim[Type];
        _as.wrapMode = WrapMode.Loop;
        anim.Play(Type);


    }

    /// <summary>
    /// 被人摘了的通知
    /// </summary>
    /// <param name="o"></param>
    public void SeverDeliveryNoticePick(ISFSObject o) {
        // Removes the first item, checking DropDownList before newDropDownList, whose name and
        // count both match; with duplicates only one is removed per notice.
        string indexname = o.GetUtfString("toolIndexName");
        int count = o.GetInt("count");
        for (int _child = DropDownList.GetChildCount(), i = 0; i < _child; i++) {
            DropDownItemAttribute _item = DropDownList.GetChild(i).GetComponent<DropDownItemAttribute>();
            if (_item.item.indexName == indexname && _item.item.count == count) {
                DestroyItem(DropDownList.GetChild(i));
                return;
            }
        }
        for (int _child = newDropDownList.GetChildCount(), i = 0; i < _child; i++) {
            DropDownItemAttribute _item = newDropDownList.GetChild(i).GetComponent<DropDownItemAttribute>();
            if (_item.item.indexName == indexname && _item.item.count == count) {
                DestroyItem(newDropDownList.GetChild(i));
                return;
            }
        }
    }

    /// <summary>
    /// 界面显示时候 转圈圈
    /// </summary>
    public void SetIsShowScecneItem(bool isOpen) {
        // The static flag is set even when closing, but rotation restarts only on open.
        DropDownItemAttribute.isOpenPlay = isOpen;

        if (!isOpen) return;
        for (int _child = DropDownList.GetChildCount(), i = 0; i < _child; i++) {
            DropDownList.GetChild(i).GetComponent<DropDownItemAttribute>().SetRotation();
        }
        for (int _child = newDropDownList.GetChildCount(), i = 0; i < _child; i++) {
            newDropDownList.GetChild(i).GetComponent<DropDownItemAttribute>().SetRotation();
        }
    }

    /// <summary>
    /// Clears all dropdowns.
    /// </summary>
    void ClearDropdowns() {
        // Collects children from both parents first and destroys them afterwards.
        List<Transform> transforms = new List<Transform>();
        for (int i = 0; i < DropDownList.GetChildCount(); ++i) {
            transforms.Add(DropDownList.GetChild(i));
        }
        for (int i = 0; i < newDropDownList.GetChildCount(); ++i) {
            transforms.Add(newDropDownList.GetChild(i));
        }
        foreach (Transform t in transforms) {
            Destroy(t.gameObject);
        }
    }
    /// <summary>
    /// 玩家模拟自动摘取场景内材料
    /// </summary>
    /// <returns></returns>
    IEnumerator PickupCo() {
        // Takes a snapshot of both parents' children. For each item it sends one getDropDownReward
        // request with its name and count, destroys the item locally, and waits 1 s, so five items
        // take about five seconds.
        List<Transform> items = new List<Transform>();
        for (int i = 0; i < DropDownList.GetChildCount(); ++i) {
            items.Add(DropDownList.GetChild(i));
        }
        for (int i = 0; i < newDropDownList.GetChildCount(); ++i) {
            items.Add(newDropDownList.GetChild(i));
        }
        foreach (Transform item in items) {
            SFSObject t = new SFSObject();
            DropDownItemAttribute d = item.GetComponent<DropDownItemAttribute>();
            t.PutUtfString("toolIndexName", d.item.indexName);
            t.PutInt("count", d.item.count);

            _System.netWorld.Sendqestion("LuckyTree.getDropDownReward", t, false);
            Destroy(item.gameObject);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// true makes the next info reply rebuild and spawn the standing drop list.
    /// </summary>
    public void ResetGetStatus(bool get) {
        m_firstGet = get;
    }
}
