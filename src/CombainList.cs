/*
 * Shows items of one chosen quality as rows under list_panel and lets other code find a row or an
 * item by tool id, or draw random rows. Rows are pooled: GetObject takes a hidden row from
 * UnActitivepoolList or clones the copy template, and adds it to ActitivepoolList. ChangeType
 * moves every shown row back and hides it. SetList fills rows and maps each tool id to its row in
 * myGameObjectList, which only ChangeType empties, so ChangeType must run between two SetList
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;
public class CombainList : MonoBehaviour {
    public Transform list_panel;
    public Transform copy;
	string[] col = new string[] { "[6C6C6C]", "[00CC00]", "[00aeef]", "[dd23ff]", "[ff2222]" };
	/// <summary>
	/// Rows currently shown; GetObjeOnRandom draws only from this list.
	/// </summary>
	List<GameObject> ActitivepoolList=new List<GameObject>  ();
	List<GameObject> UnActitivepoolList =new List<GameObject>  ();
    Dictionary<int, GameObject> myGameObjectList = new Dictionary<int, GameObject>();
	private UIPanel mPanel;
	/// <summary>
	/// Captured in Start and restored by ChangeType, so each new list opens at the panel's starting
	/// offset and clip range.
	/// </summary>
	private Vector3 orginal_Positon=Vector3.zero;
	private Vector4 orginal_ClipRange=Vector4.zero;
    Dictionary<int, CitemInfo> myItemList;
    void Awake()
	{
		// The template itself goes into the hidden pool, so the first GetObject call reuses it
		// instead of cloning.
		copy.gameObject .SetActiveRecursively (false);
        UnActitivepoolList.Add(copy.gameObject);

	}
	void Start()
	{
		mPanel = GetComponent<UIPanel> ();
		orginal_ClipRange = mPanel.clipRange;
		orginal_Positon = transform.localPosition;
	}
    /// <summary>
    /// Keeps the whole dictionary, other qualities included, so GetItem(int, out CitemInfo) can
    /// return items that have no row. An empty dictionary returns before the grid is repositioned.
    /// </summary>
    public void SetList(Dictionary<int, CitemInfo> heroinfo, int t)
    {
        myItemList = heroinfo;
        if (heroinfo.Count <= 0)
        {
            return;
        }
        foreach (KeyValuePair<int, CitemInfo> h in heroinfo)
        {
            // Only entries whose quality equals t get a row; with t = 3, a quality-2 entry is
            // skipped.
            if (h.Value.quality != t )
            {
                continue;
            }
			GameObject gobj=GetObject();
			gobj.layer =8;
            gobj.transform.parent = list_panel;
            gobj.transform.localScale = copy.transform.localScale;
            gobj.transform.localPosition = copy.transform.localPosition;
            gobj.transform.name = copy.transform.name;
			gobj.SetActiveRecursively(true);
            CitemInfo item = h.Value;
            // Each row needs children named num, quality and head, and a CombainClick component,
            // or these lookups throw.
            UILabel count = gobj.transform.FindChild("num").GetComponent<UILabel>();
            UISprite pinzhi = gobj.transform.FindChild("quality").GetComponent<UISprite>();
            UISprite pubian = gobj.transform.FindChild("head").GetComponent<UISprite>();
            CombainClick scp = gobj.transform.GetComponent<CombainClick>();
            scp.id = item.myToolId;
            RoleInfo info = _System.dateBase.roleInfo[item.subtype];
            pubian.spriteName = info.headName;
            // The frame sprite name comes from the quality, so quality 4 gives "soul4".
            pinzhi.spriteName = "soul" + item.quality;
            count.text = item.count.ToString();
            pubian .color =Color.white;
            pinzhi.color = pubian.color;
            // Dictionary.Add throws on a repeated key, so shown tool ids must be unique until
            // ChangeType clears this map.
            myGameObjectList.Add(scp.id, gobj);
        }
        list_panel.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Both GetItem overloads set item to null when nothing is stored for id, instead of throwing.
    /// </summary>
    public void GetItem(int id, out  CitemInfo item)
    {
        if (myItemList == null)
        {
            item = null;
            return;
        }
        if (myItemList.ContainsKey(id))
        {
            item = myItemList[id];

        }
        else
        {
            item = null;
        }
    }
    public void GetItem(int id, out GameObject  item)
    {
        if (myGameObjectList.Count <= 0)
        {
            item = null;
            return;
        }
        if (myGameObjectList.ContainsKey(id))
        {
            item = myGameObjectList[id];
            
        }
        else
        {
            item = null;
        }
    }

    /// <summary>
    /// Resets scroll state and returns every shown row to the hidden pool. myItemList is left as it
    /// was.
    /// </summary>
    public void ChangeType()
    {
        transform.localPosition = orginal_Positon;
        mPanel.clipRange = orginal_ClipRange;
        for (int i = 0; i < ActitivepoolList.Count; i++)
        {
            GameObject my_obj = ActitivepoolList[i];
            UnActitivepoolList.Add(my_obj);
            my_obj.SetActiveRecursively(false);
        }
		ActitivepoolList.Clear ();
        myGameObjectList.Clear();
    }
    /// <summary>
    /// Draws Count rows at random with repeats, but no row more often than the number in its num
    /// label. With labels "1" and "2" and Count = 5, only three draws succeed. Then every row is
    /// removed from the candidates and the method returns with those three. OutArray is null if no
    /// rows are shown or Count &lt;= 0.
    /// </summary>
    public void GetObjeOnRandom(int Count,out List<GameObject> OutArray)
    {
		if (ActitivepoolList.Count <= 0 || Count <=0)
        {
            OutArray = null;
            return;
        }
		OutArray = new List<GameObject>  ();
		// Exhausted rows are removed from this copy so the pool itself is untouched.
		List<GameObject> copyoutArray=new List<GameObject>(ActitivepoolList);
        Dictionary<GameObject, int> finishlist = new Dictionary<GameObject, int>();
        for (int i = 0; i < Count; i++)
        {
			int ran_num=Random.Range(0, copyoutArray.Count);
			GameObject obj=copyoutArray[ran_num] ;
            // finishlist holds how many more times each already drawn row may be picked.
            if (finishlist.ContainsKey(obj))
            {
                int num = finishlist[obj];
                if (num <= 0)
                {
					copyoutArray.RemoveAt(ran_num);
                    if (copyoutArray.Count <= 0)
                        return;
                    // The removed row used up this turn, so the counter steps back and the pick is
                    // retried.
                    i--;
                }
                else
                {
                    num = num - 1;
                    finishlist[obj] = num;
                    OutArray.Add(obj);
                }
            }
            else
            {
                UILabel num_lb = obj.transform.FindChild("num").GetComponent<UILabel>();
                // int.Parse throws if the label text is not a whole number.
                int num = int.Parse(num_lb.text);
                if (num <= 0)
                {
					copyoutArray.RemoveAt(ran_num);
                    if (copyoutArray.Count <= 0)
                        return;
                    i--;
                }
                else
                {
                    finishlist.Add(obj, num - 1);
                    OutArray.Add(obj);
                }
            }
        }
    }

	
	/// <summary>
	/// Reuses the oldest hidden row before cloning the template. Either way the row is added to the
	/// shown list.
	/// </summary>
	private GameObject GetObject()
	{
		GameObject newobj;
        if (UnActitivepoolList.Count > 0)
        {
            newobj = UnActitivepoolList[0];
            UnActitivepoolList.RemoveAt(0);
			ActitivepoolList.Add (newobj);
            return newobj;
        }
        else
        {
            newobj = Instantiate(copy.gameObject) as GameObject;
            ActitivepoolList.Add(newobj);
			return newobj;
        }
	}
    /// <summary>
    /// The template lives in one of the pools, so it is destroyed here too.
    /// </summary>
    void OnDestroy()
    {
        foreach (GameObject gobj in ActitivepoolList)
        {
            Destroy(gobj);
        }
        foreach (GameObject gobj in UnActitivepoolList)
        {
            Destroy(gobj);
        }
        myGameObjectList.Clear();
        myGameObjectList = null;
        UnActitivepoolList.Clear();
        UnActitivepoolList = null;
        ActitivepoolList.Clear();
        ActitivepoolList = null;

    }
}
