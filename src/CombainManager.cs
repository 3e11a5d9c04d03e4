/*
 * Runs a panel that merges soul items. Clicks move items from the CombainList into a row of slots,
 * and each change recounts filled slots and same-id copies to refresh the cost, success-rate and
 * bonus labels. Rates and cost arrive through SetVaule, and SetType clears them and requests new
 * ones for the chosen tab. ClickCombain packs the slotted items and rates into a
 * "HeroSoul.compoundHeroSoulRate" request, and SetResult applies the reply and empties all slots.
 * OnCombainList holds one entry per filled slot while CombainIndex marks each slot 0 for empty or
 * 1 for filled, so the two must change together.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
public class CombainManager : MonoBehaviour
{
    private static CombainManager mInstance = null;
    /// <summary>
    /// Points at the last instance whose Awake ran; it stays null before that.
    /// </summary>
    public static  CombainManager Instatnce
    {
        get
        {
            return mInstance;
        }
    }

    [SerializeField]
    protected Transform good;
    [SerializeField]
    protected Transform legend;
    [SerializeField]
    protected Transform Normal;

    [SerializeField]
    protected CombainList Itemlist;

    [SerializeField]
    protected Transform list;
	
    [SerializeField]
    protected UILabel cost;
    [SerializeField]
    protected UILabel gain;
    [SerializeField]
    protected UILabel success;

    [SerializeField]
    protected Transform Btn_Combain;
    [SerializeField]
    protected Transform Btn_OneKeyCombain;

    [SerializeField]
    protected Transform Combainresult;

    /// <summary>
    /// Current quality tab, 1, 2 or 3 as handled in SetType. ClickCombain sends it as "quality",
    /// and SetVaule uses it as the key into the cost entry. It starts at 1 to match the rate
    /// request made in Awake.
    /// </summary>
    private int type = 1;

    //合成寶石列表
    private List<GameObject> OnCombainList = new List<GameObject>();
    //合成欄位列表
    private List<Transform> CombainBlank = new List<Transform>();
    //合成欄位對應數值
    private List<int> CombainIndex = new List<int>();

    /// <summary>
    /// NGUI color tags. Index 1 to 3 color the labels by item quality or by slot count, and "[-]"
    /// closes them.
    /// </summary>
    private string[] col = { "[6C6C6C]", "[00CC00]", "[00aeef]", "[dd23ff]", "[ff2222]" }; 


    /// <summary>
    /// Local position for the "leve1" child of the two tabs not selected; pos2 below goes to the
    /// selected tab.
    /// </summary>
    private Vector3 pos1 = new Vector3(8.84f, 0, 0);
    private Vector3 pos2 = new Vector3(2.20f, 0, 0);

    //合成消耗
    private long costJiangHun;
    //相同個數
    private int sameCount;
    //是否有高機率魂魄
    private bool isHadSameSoul;
    //高機率加成
    private double compoundHigherQualitySameRate;
    //各次數根成功率
    private Dictionary<int, double> compoundSucessRate = new Dictionary<int, double>();
    //各次數高機率加成
    private List<double> compoundHigherQualitySameRateList = new List<double>();
    //高加成的魂魄ID
    private int compoundHigherQualitySameRateId = -1;
    /// <summary>
    /// True while the result slot shows nothing, so ResetResult_Blank clears it only once after a
    /// success.
    /// </summary>
    private bool isResult_Blank = true;





    /// <summary>
    /// 設置當前介面值
    /// </summary>
    public void SetVaule(Dictionary<int, CitemInfo> result, ISFSObject otherinfo)
    {
		// A null item dictionary leaves the list as it is, and only the rates and cost refresh.
		// otherinfo itself must not be null.
		if (result != null)
		{
			Itemlist.SetList(result, type);
		}

        ISFSArray list1 = otherinfo.GetSFSArray("costJiangHunList");
        ISFSObject obj1 = null;
        if (list1 != null)
        {
            // Cost comes from the first entry of costJiangHunList, keyed by the current tab's
            // number, so type 2 reads key "2". Without that array the previous cost stays.
            obj1 = list1.GetSFSObject(0);
            costJiangHun = obj1.GetLong(type.ToString());
        }

        list1 = otherinfo.GetSFSArray("compoundSucessRateList");
        if (list1 != null)
        {
            double tempdouble = 0.0f;
            // Entry i holds the rate for i+1 filled slots under key "i+1", so index 0 gives the
            // one-slot rate. Dictionary.Add throws on a key already present, so the table has to
            // be empty first, as SetType leaves it.
            for (int i = 0; i < list1.Count; ++i)
            {
                obj1 = list1.GetSFSObject(i);
                tempdouble = obj1.GetDouble((i + 1).ToString());
                compoundSucessRate.Add(i + 1, tempdouble);
            }
        }

        list1 = otherinfo.GetSFSArray("compoundHigherQualitySameRateList");
        if (list1 != null)
        {
            // Entry i holds the same-item bonus for i+3 copies under key "i+3", and CalcluSameName
            // reads it back at index sameCount-3. Values are appended, so the list must be cleared
            // before a new load.
            for (int i = 0; i < list1.Count; ++i)
            {
                
                obj1 = list1.GetSFSObject(i);
                compoundHigherQualitySameRateList.Add(obj1.GetDouble((i + 3).ToString()));
            }
        }

        // The labels are refreshed only after both tables are loaded, since both calculations look
        // values up in them.
        cost.text = costJiangHun.ToString();
        success.text = CalcluSuccessRate();
        gain.text = CalcluSameName();

    }


    /// <summary>
    /// 設置輸出
    /// </summary>
    public void SetResult(Dictionary<int, CitemInfo> result, ISFSObject otherinfo)
    {
		if (result != null)
		{
			// ChangeType runs before SetList here, as in SetType.
			Itemlist.ChangeType();
			Itemlist.SetList(result, type);
		}

        // On success otherinfo also carries the new item, which SetResult_Blank reads.
        bool isCombine = otherinfo.GetBool("isCompoundSucess");
        if (isCombine == true)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("search_hero_combine_text_combine_success"), 1);
            _System.music_manager.Play_effect(music_name.littlegood, 1, music_name.none);
            ShowSuccesEffect();
            SetResult_Blank(otherinfo);
            // The result slot now shows the new item; setting the flag false lets the next
            // placement or tab change clear it.
            isResult_Blank = false;
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("search_hero_combine_text_combine_failed"), 2);
        }

        // Slots are emptied whether or not the merge succeeded. SetBlankDefalutAll leaves
        // OnCombainList untouched, so it is cleared below.
        SetBlankDefalutAll();


        UISystemManager.uiManager.searchheroUI.resetmoney();

		Btn_OneKeyCombain.collider.enabled = true;
		// Bonus state is reset before the labels are recalculated; with the slot list empty, both
		// label methods return empty strings.
		isHadSameSoul = false;
		compoundHigherQualitySameRate = 0.0f;
		compoundHigherQualitySameRateId = -1;
        OnCombainList.Clear();
        success.text = CalcluSuccessRate();
        gain.text = CalcluSameName();
		
    }

    /// <summary>
    /// Switches to quality tab t. It requests that tab's rates, empties the slots and the result
    /// slot, highlights the tab and clears the cached rate tables. The cost label shows
    /// costJiangHun as currently held.
    /// </summary>
    public void SetType(int t)
    {
        SFSObject send = new SFSObject();
        send.PutInt("compoundSoulType", t);
        _System.netWorld.Sendqestion("HeroSoul.getHeroSoulRate", send);

        // Slots are emptied before the list changes type; OnCombainList is cleared further down.
        SetBlankDefalutAll();

        Itemlist.ChangeType();
        type = t;


        ResetResult_Blank();

        // Each tab enables its own "bg2" highlight and moves its "leve1" child to pos2, sending
        // the other two to pos1. A t outside 1 to 3 changes neither.
        switch (t)
        {
            case 2:
                good.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = true;
                legend.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;
                Normal.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;

                good.FindChild("leve1").localPosition = pos2;
                Normal.FindChild("leve1").localPosition = pos1;
                legend.FindChild("leve1").localPosition = pos1;
                break;
            case 3:
                good.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;
                legend.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = true;
                Normal.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;
                good.FindChild("leve1").localPosition = pos1;
                Normal.FindChild("leve1").localPosition = pos1;
                legend.FindChild("leve1").localPosition = pos2;
                break;
            case 1:

                good.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;
                legend.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = false;
                Normal.FindChild("bg2").GetComponent<UISlicedSprite>().enabled = true;

                good.FindChild("leve1").localPosition = pos1;
                Normal.FindChild("leve1").localPosition = pos2;
                legend.FindChild("leve1").localPosition = pos1;
                break;
        }
        cost.text = costJiangHun.ToString();
        OnCombainList.Clear();
		// Emptying both tables here lets SetVaule Add the new rates without duplicate keys.
		compoundSucessRate.Clear();
		compoundHigherQualitySameRateList.Clear();
		success.text = CalcluSuccessRate();
        gain.text = CalcluSameName();
    }


    /// <summary>
    /// 道具列表的道具點擊放到合成欄位
    /// </summary>
    public void ListToBlank(int id, GameObject o)
    {
        // id -1 marks an entry without an item. The object o must have "num", "head" and "quality"
        // children.
        if (id == -1)
            return;

        //如果合成欄位已滿則return
        if (OnCombainList.Count == CombainIndex.Count)
            return;

		// Any shown result is cleared before the stock check, so even a click on an exhausted item
		// hides it.
		ResetResult_Blank();

        //如果道具數量為0則return
        UILabel num = o.transform.FindChild("num").GetComponent<UILabel>();
        // The label text is the stock count; int.Parse throws if it is not an integer.
        int count = int.Parse(num.text);

        if (count == 0)
            return;

        UISprite headicon = o.transform.FindChild("head").GetComponent<UISprite>();
        UISprite quality = o.transform.FindChild("quality").GetComponent<UISprite>();

        

        // Example: a label "2" becomes "1", and at "0" the icon and frame turn gray.
        count--;

        num.text = count.ToString();
        if (count == 0)
        {
            headicon.color = Color.gray;
            quality.color = headicon.color;
        }



        //找出空欄位
        for (int i = 0; i < CombainIndex.Count; ++i)
        {
            if (CombainIndex[i] == 0)
            {
                CombainIndex[i] += 1;
                SetBlank(o.transform, CombainBlank[i]);
                OnCombainList.Add(o);

                gain.text = CalcluSameName();
                success.text = CalcluSuccessRate();
                break;
            }
        }
    }

    /// <summary>
    /// 從合成欄位取消道具
    /// </summary>
    public void BlankToList(int id, GameObject obj)
    {
        // obj is the clicked slot and id the item id it holds; that id finds the list entry whose
        // stock goes back up by one.
        if (OnCombainList.Count <= 0)
            return;

        GameObject obj2;
        Itemlist.GetItem(id, out obj2);

        Transform tra = obj2.transform;

        UILabel num = obj2.transform.FindChild("num").GetComponent<UILabel>();
        UISprite headicon = obj2.transform.FindChild("head").GetComponent<UISprite>();
        UISprite quality = obj2.transform.FindChild("quality").GetComponent<UISprite>();

        CombainClick combainClick = obj.transform.GetComponent<CombainClick>();
        combainClick.id = -1;

        int count = int.Parse(num.text);
        count++;
        num.text = count.ToString();

        headicon.color = Color.white;
        quality.color = headicon.color;
      
        // The matching slot is cleared, and SetBlankDefalut removes one occurrence of obj2 from
        // OnCombainList, keeping both lists in step.
        for (int i = 0; i < CombainBlank.Count; ++i)
        {
            if (CombainBlank[i] == obj.transform)
            {
                CombainIndex[i] = 0;   
                SetBlankDefalut(CombainBlank[i], i, obj2);
            }    
        }

        gain.text = CalcluSameName();
        success.text = CalcluSuccessRate();
    }

    /// <summary>
    /// 合成
    /// </summary>
    public void ClickCombain()
    {
        // The request carries the tab, the isHadSameSoul flag, and a "compoundSoul" entry with the
        // cost and rounded rate. It also carries "soulLists" with each placed item's myToolId,
        // repeated for copies, and "compoundHigherQualitySameRate" holding one bonus entry or an
        // empty array.
        if (OnCombainList.Count <= 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("search_hero_combine_text_hint_please_put"), 2);
            return;
        }

        SFSObject send = new SFSObject();
        SFSArray list1 = new SFSArray();
       
        SFSObject obj1 = new SFSObject();
        send.PutInt("quality", type);
        send.PutBool("isHadSameSoul", isHadSameSoul);
        obj1.PutLong("costJiangHun", costJiangHun);

        // Base chance for the current slot count, rounded to 3 decimals half away from zero, for
        // example 0.12345 to 0.123. Nothing is sent while the rates have not arrived.
        if (!compoundSucessRate.ContainsKey(OnCombainList.Count))
            return;
        double rate1 = System.Math.Round(compoundSucessRate[OnCombainList.Count], 3, System.MidpointRounding.AwayFromZero);
 
        obj1.PutDouble("compoundSucessRateDouble", rate1);
        list1.AddSFSObject(obj1);
        send.PutSFSArray("compoundSoul", list1);

        list1 = new SFSArray();

        for (int i = 0; i < OnCombainList.Count; i++)
        {
            // Each slot's list object gives the item id through CombainClick, and its CitemInfo
            // supplies the myToolId to send.
            CombainClick d = OnCombainList[i].transform.GetComponent<CombainClick>();
            CitemInfo info;
            Itemlist.GetItem(d.id, out info);
            obj1 = new SFSObject();
            obj1.PutInt("myToolId", info.myToolId);
            list1.AddSFSObject(obj1);
        }

        send.PutSFSArray("soulLists", list1);

        list1 = new SFSArray();

        // isHadSameSoul was set by CalcluSameName on the last slot change.
        if (isHadSameSoul == true)
        {
            obj1 = new SFSObject();
            // The bonus is held as a percent, so it is turned back into a fraction: 12.5 becomes
            // 0.125.
            rate1 = System.Math.Round(compoundHigherQualitySameRate / 100f, 3, System.MidpointRounding.AwayFromZero);
            CitemInfo info;
            Itemlist.GetItem(compoundHigherQualitySameRateId, out info);
            obj1.PutDouble("compoundHigherQualitySameRateDouble", rate1);
            obj1.PutInt("subType", info.subtype);
            obj1.PutUtfString("toolIndexName", info.toolIndexName);
            obj1.PutInt("myToolId", info.myToolId);
            list1.AddSFSObject(obj1);
            send.PutSFSArray("compoundHigherQualitySameRate", list1);
        }
        else
        {
            
            send.PutSFSArray("compoundHigherQualitySameRate", list1);
        }

        _System.netWorld.Sendqestion("HeroSoul.compoundHeroSoulRate", send);
    }

    /// <summary>
    /// Resets the display, id and CombainIndex of every slot, and disables each collider so empty
    /// slots ignore clicks. OnCombainList is left for the caller to clear.
    /// </summary>
    private void SetBlankDefalutAll()
    {
        if (CombainBlank.Count <= 0)
            return;
        for (int i = 0; i < CombainBlank.Count; ++i)
        {
            Transform temptra = CombainBlank[i];
            UISprite head = temptra.FindChild("head").FindChild("headicon").GetComponent<UISprite>();
            UILabel noname = temptra.FindChild("no_name").GetComponent<UILabel>();
            UISprite quality = temptra.FindChild("head").FindChild("quality").GetComponent<UISprite>();
            CombainBlank[i].GetComponent<CombainClick>().id = -1;
            head.enabled = false;
            noname.enabled = true;
            quality.enabled = false;
            CombainIndex[i] = 0;

			CombainBlank[i].collider.enabled = false;
        }
    }


    /// <summary>
    /// Clears one slot and removes one occurrence of toListObj from OnCombainList. index must be
    /// tra's position in CombainBlank.
    /// </summary>
    private void SetBlankDefalut(Transform tra, int index, GameObject toListObj)
    {
        UISprite head = tra.FindChild("head").FindChild("headicon").GetComponent<UISprite>();
        UILabel noname = tra.FindChild("no_name").GetComponent<UILabel>();
        UISprite quality = tra.FindChild("head").FindChild("quality").GetComponent<UISprite>();
        tra.GetComponent<CombainClick>().id = -1;
        head.enabled = false;
        noname.enabled = true;
        quality.enabled = false;
        CombainIndex[index] = 0;

        OnCombainList.Remove(toListObj);

		tra.collider.enabled = false;
    }

    /// <summary>
    /// Copies the head and quality sprite names and the item id from list entry source into slot
    /// tra. It also enables the slot's collider so a click can send the item back, and plays the
    /// bounce tween.
    /// </summary>
    private void SetBlank(Transform source, Transform tra)
    {
        CombainClick click =  tra.GetComponent<CombainClick>();

        UISprite head = tra.FindChild("head").FindChild("headicon").GetComponent<UISprite>();
        UILabel noname = tra.FindChild("no_name").GetComponent<UILabel>();
        UISprite quality = tra.FindChild("head").FindChild("quality").GetComponent<UISprite>();

        AddTweenEffect(tra.FindChild("head").gameObject);

        head.enabled = true;
        noname.enabled = false;
        quality.enabled = true;
        head.spriteName = source.FindChild("head").GetComponent<UISprite>().spriteName;
        quality.spriteName = source.FindChild("quality").GetComponent<UISprite>().spriteName;
        click.id = source.GetComponent<CombainClick>().id;
		tra.collider.enabled = true;
    }

    /// <summary>
    /// Hides the result icon and destroys its TweenScale, so the next success gets a fresh tween
    /// from AddTweenEffect.
    /// </summary>
    private void ResetResult_Blank()
    {
        if (isResult_Blank == true)
            return;

        isResult_Blank = true;

        UISprite headicon = Combainresult.FindChild("head").FindChild("headicon").GetComponent<UISprite>();
        UILabel noname = Combainresult.FindChild("no_name").GetComponent<UILabel>();
        UISprite quality = Combainresult.FindChild("head").FindChild("quality").GetComponent<UISprite>();

        TweenScale scale = Combainresult.FindChild("head").GetComponent<TweenScale>();
        headicon.enabled = false;
        noname.enabled = true;
        quality.enabled = false;
        Destroy(scale);
    }

    /// <summary>
    /// Reads the new item from "compoundWuhunTool". subType picks the head sprite from roleInfo,
    /// and quality picks the frame, so quality 3 gives "soul3".
    /// </summary>
    private void SetResult_Blank(ISFSObject result)
    {
        ISFSObject obj = result.GetSFSObject("compoundWuhunTool");
        UISprite headicon = Combainresult.FindChild("head").FindChild("headicon").GetComponent<UISprite>();
        UILabel noname = Combainresult.FindChild("no_name").GetComponent<UILabel>();
        UISprite quality = Combainresult.FindChild("head").FindChild("quality").GetComponent<UISprite>();
        AddTweenEffect(Combainresult.FindChild("head").gameObject);

        headicon.enabled = true;
        noname.enabled = false;
        quality.enabled = true;

        int equalnamequality = obj.GetInt("quality");
        int subtype = obj.GetInt("subType");

        headicon.spriteName = _System.dateBase.roleInfo[subtype].headName;
        quality.spriteName = "soul" + equalnamequality;
       
    }
    //計算個數
    private string CalcluSameName()
    {
        // Counts ids among the slotted items, and the largest count becomes sameCount. From 3
        // copies up, the bonus is compoundHigherQualitySameRateList[sameCount-3] times 100.
        // Example: ids 7,7,7,9 give counts {7:3, 9:1}, so sameCount is 3 and index 0 is used. A
        // stored 0.1 becomes 10, and the label names item 7 in its quality color.
        isHadSameSoul = false;
        compoundHigherQualitySameRate = 0.0f;
        compoundHigherQualitySameRateId = -1;

        if (OnCombainList.Count <= 0 )
            return string.Empty;

        int id = -1;
        int count2 = 0;
        CombainClick click;

        Dictionary<int, int> idAndCount = new Dictionary<int, int>();

        for (int i = 0; i < OnCombainList.Count; ++i)
        {
            click = OnCombainList[i].transform.GetComponent<CombainClick>();
            id = click.id;
            if (idAndCount.ContainsKey(id) == true)
            {
                count2 = idAndCount[id];
                count2 += 1;
                idAndCount[id] = count2;
            }
            else
            {
                idAndCount.Add(id, 1);
            }
        }

        List<int> ints  = new List<int>(idAndCount.Values);
        // After the ascending sort the last value is the highest count.
        ints.Sort();

        sameCount = ints[ints.Count - 1];

        // Below 3 copies the bonus flags stay cleared from the top of this method, and
        // ClickCombain reads isHadSameSoul.
        if (sameCount < 3)
        {
            idAndCount.Clear();
            idAndCount = null;
            ints.Clear();
            ints = null;
            return MutliLanguage.GetText("search_hero_combine_text_hint_need_3_hun");
        }

        id = -1;
        // Where two ids tie on the highest count, the first one met while enumerating the
        // dictionary is taken.
        foreach (KeyValuePair<int, int> dd in idAndCount)
        {
            if (dd.Value == sameCount)
            {
                id = dd.Key;
                break;
            }
        }

        idAndCount.Clear();
        idAndCount = null;
        ints.Clear();
        ints = null;

        if (id == -1)
        {
            Debug.LogError("找不到此道具ID");
            return string.Empty;
        }

        // More copies than table entries, including an empty table, gives no bonus and an empty
        // label.
        if (sameCount - 3 >= compoundHigherQualitySameRateList.Count)
            return string.Empty;

        double rate = (double)compoundHigherQualitySameRateList[sameCount - 3];
        rate *= 100f;
        // The bonus flags are set before the item lookup, so they stay set even if info comes back
        // null.
        isHadSameSoul = true;
        compoundHigherQualitySameRate = rate;
        CitemInfo info;
        Itemlist.GetItem(id, out info);
        compoundHigherQualitySameRateId = id;

        if (info == null)
        {
            Debug.LogError("找不到此道具ID");
            return string.Empty;
        }
        // Quality 1 uses col[1], 2 uses col[2], and any other value uses col[3].
        if (info.quality == 1)
            return col[1] + info.name + "\n[-]" + MutliLanguage.GetText("search_hero_combine_text_success_gailv",  rate.ToString());
        else if (info.quality == 2)
            return col[2] + info.name + "\n[-]" + MutliLanguage.GetText("search_hero_combine_text_success_gailv", rate.ToString());
        else
            return col[3] + info.name + "\n[-]" + MutliLanguage.GetText("search_hero_combine_text_success_gailv", rate.ToString());

    }

    //計算成功率
    private string CalcluSuccessRate()
    {
        // Turns the base rate for the number of filled slots into a percent label, colored by that
        // number.
        int count = OnCombainList.Count;
        if (count <= 0)
            return string.Empty;


        // Nothing is shown if the rates have not arrived yet for a non-empty slot list.
        double successRate;
        if (!compoundSucessRate.TryGetValue(count, out successRate))
            return string.Empty;
        // Example: 0.35 for three slots becomes 35, shown as "35%" in col[1].
        successRate *= 100f;

        // One or two slots use a fixed tag, three use col[1], four use col[2], and five or more
        // use col[3].
        if (count <= 2)
            return "[c4730a]" + successRate + "%[-]";
        else if (count <= 3)
            return col[1] + successRate + "%[-]";
        else if (count <=4)
            return col[2] + successRate + "%[-]";
        else
            return col[3] + successRate + "%[-]";
    }

    private void ShowSuccesEffect()
    {
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_hwh", 0, 0);
    }

    private void AddTweenEffect(GameObject o)
    {
        // An existing TweenScale is reset and re-enabled. Otherwise a new one bounces from 0.2 to
        // full scale over half a second, with z kept at 1.
        if (o.GetComponent<TweenScale>() != null)
        {
            TweenScale tween0 = o.GetComponent<TweenScale>();
            tween0.Reset();
            tween0.enabled = true;
        }
        else
        {
            TweenScale tween = o.AddComponent<TweenScale>();
            tween.to = new Vector3(1, 1, 1);
            tween.method = UITweener.Method.BounceIn;
            tween.from = new Vector3(0.2f, 0.2f, 1f);
            tween.duration = 0.5f;
        }
    }

    private void DeleteTweenEffect(Transform o)
    {
        TweenScale tween = o.GetComponent<TweenScale>();
        if (tween)
        {
            Destroy(tween);
        }
    }


    public void OnKeyFillBalnk()
    {
        Debug.LogWarning("一鍵填充沒有實現");
        // Free slots are CombainBlank.Count minus OnCombainList.Count. The list supplies that many
        // random entries, and each goes through ListToBlank, so id -1, zero stock or full slots
        // still stop a placement.
        int count = CombainBlank.Count - OnCombainList.Count;

        if (count <= 0)
            return;


        List<GameObject> list;
        Itemlist.GetObjeOnRandom(count, out list);

        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                CombainClick click = list[i].GetComponent<CombainClick>();
                Debug.Log(click.id);
                ListToBlank(click.id,list[i]);
            }
        }

    }

    void Awake()
    {
        //初始化合成欄位
        for (int i = 0; i < list.GetChildCount(); ++i)
        {
            Transform tra = list.FindChild("Blank" + i);

            if (null != tra)
            {
                CombainBlank.Add(tra);
                CombainIndex.Add(0);
            }
        }

        mInstance = this;

        

         // Requests rates for tab 1, matching the start value of type.
         SFSObject send = new SFSObject();
         send.PutInt("compoundSoulType", 1);
         _System.netWorld.Sendqestion("HeroSoul.getHeroSoulRate", send);
    }
    

	void  OnDestroy ()
	{
        // Empties and releases the slot lists and rate tables.
        OnCombainList.Clear();
        CombainBlank.Clear();
        CombainIndex.Clear();
		compoundSucessRate.Clear();
		compoundHigherQualitySameRateList.Clear();
        compoundHigherQualitySameRateList = null;
        OnCombainList = null;
        CombainBlank = null;
        CombainIndex = null;
        compoundSucessRate = null;
    }

}
