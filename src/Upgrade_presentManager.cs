/*
 * Fills the upgrade-level activity panel from a server reply and shows the items of the selected
 * reward. Start sends the info request, and Set_Present sets up each row of persent_list, stores
 * each row's items in persent_item_list and selects row 0. Set_item_choose moves the highlight and
 * starts set_item, which clears old clones, fills the copy template and one clone per item, and
 * lays out the grid. Every row is shown the same way, with no extra items or special panels.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class Upgrade_presentManager : MonoBehaviour {

    [SerializeField]
    UIAtlas money_atlas;
    [SerializeField]
    UIAtlas fengmoshi_atlas;
    [SerializeField]
    UIAtlas yushi_atlas;

    [SerializeField]
    UILabel main_name;

    [SerializeField]
    Transform copy;

    [SerializeField]
    UIGrid uig;

    /// <summary>
    /// Holds the currently highlighted bg_light sprite. Set_item_choose compares against it to skip
    /// reselecting, and hides it when another row is chosen.
    /// </summary>
    [SerializeField]
    public UISlicedSprite light;
    /// 用于存储界面活动的Transform

    [SerializeField]
    Transform[] persent_list;

    /// <summary>
    /// Maps a row position in persent_list to that row's items. Set_Present adds keys without
    /// clearing the map, so a second call on the same instance throws on a duplicate key.
    /// </summary>
    Dictionary<int, persent_item[]> persent_item_list = new Dictionary<int, persent_item[]>();

    void Start()
    {
      _System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenUpgradeLevelInfo",false,true);
    }
    public void Set_Present(ISFSObject result) {
        main_name.text = result.GetUtfString("activityName");
        ISFSArray array = result.GetSFSArray("rewardList");
        int rewardArrayCount = array.Count;
        // A short list is only logged. The loop indexes persent_list by position, so the reply may
        // not hold more rewards than persent_list has rows.
        if (rewardArrayCount < 10)
        {
            Debug.Log("獎勵數量不足10個");
        }
        for (int i = 0; i < rewardArrayCount; i++)
        {
            ISFSObject item = array.GetSFSObject(i);
            int numId = item.GetInt("numId");
            string libaoName = item.GetUtfString("libaoName");
            Transform tran = persent_list[i];
            Transform btn = tran.FindChild("btn_get");
            Upgrade_click btn_click = btn.GetComponent<Upgrade_click>();
            int state = item.GetInt("state");
            // State 1 leaves the button clickable. Any other state greys it out, and state 2 also
            // shows the claimed marker and label.
            if(state!=1)
            {
                btn.GetComponent<BoxCollider>().enabled = false;
                btn.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
            }
            if(state==2)
            {
                tran.FindChild("get").GetComponent<UISprite>().enabled = true;
                btn.FindChild("label").GetComponent<UILabel>().text =  MutliLanguage.GetText("comm_btn_got"); 
            }
            btn_click.reward_id = numId;
            // The day label is the localized text with numId filled in; there is no color prefix
            // here.
            tran.FindChild("day").GetComponent<UILabel>().text =  MutliLanguage.GetText("activity_text_di_n_chong",numId.ToString());
            tran.FindChild("name").GetComponent<UILabel>().text = libaoName;
            ISFSArray tool_list = item.GetSFSArray("toolList");
            int tool_count = tool_list.Count;
            persent_item[] p_item=new persent_item[tool_count];
            for (int k = 0; k < tool_count; k++)
            {
                ISFSObject obj = tool_list.GetSFSObject(k);
                persent_item tt =new persent_item();
                 tt.toolIndexName = obj.GetUtfString("toolIndexName");
                 tt.toolName = obj.GetUtfString("toolName");
                    tt.toolCount = obj.GetInt("toolCount");
                 p_item[k]=new persent_item();
                 p_item[k]=tt;
            }
            // The key is the row position i, which matches the index that the click handlers pass.
            persent_item_list.Add(i, p_item);
        }
        // Shows row 0's items at once, unless row 0 is already the highlighted row.
        Set_item_choose(persent_list[0], 0);
    }
    struct persent_item
    {
        public string toolIndexName;
        public string toolName;
        public int toolCount;
    }
    /// <summary>
    /// 设置玩家的选择
    /// </summary>
    /// <param name="tran">点击的项</param>
    /// <param name="num">点击的是第几个</param>
    public void Set_item_choose(Transform tran, int num)
    {
        // The row must have a "bg_light" child. Clicking the row that is already highlighted
        // returns here without rebuilding.
        UISlicedSprite sp = tran.FindChild("bg_light").GetComponent<UISlicedSprite>();
        if (light == sp)
        {
            return;
        }
        if (light == null)
        {
            light = sp;
            light.enabled = true;
        }
        else
        {

            light.enabled = false;
            light = sp;
            light.enabled = true;
        }
        StartCoroutine(set_item(num));
    }

    System.Collections.IEnumerator set_item(int num)
    {
        // Resumes on the next frame, after clear_item's deferred Destroy calls have run, so
        // set_item_pos counts only the new children.
        yield return clear_item();
        // Throws KeyNotFoundException if num has no entry, for example a btn_get whose numId minus
        // one is past the rows received.
        persent_item[] presents = persent_item_list[num];
        int count = presents.Length;

        for (int i = 0; i < count; i++)
        {
            Transform _tran = copy;
            // Index 0 fills the template itself, and each later item gets a clone placed like the
            // template. A row with no items leaves the template showing its previous content.
            if (i > 0)
            {
                GameObject go = Instantiate(copy.gameObject) as GameObject;
                _tran = go.transform;
                _tran.parent = copy.parent;
                _tran.localPosition = copy.localPosition;
                _tran.localScale = copy.localScale;
            } 
            UISprite _icon = _tran.FindChild("icon").GetComponent<UISprite>();
            set_atlas(_icon, presents[i].toolIndexName);
            _tran.FindChild("name").GetComponent<UILabel>().text = presents[i].toolName + "x" + presents[i].toolCount;
        }
        set_item_pos();
    }
    private void set_atlas(UISprite u_p, string index)
    {
        // "gold", "assets", "jianghun" and "reputation" use money_atlas with the name as sprite.
        // Any other name comes from _System.dateBase.toolinfo, where types 1 and 4 choose their
        // own atlases and other types keep the current atlas.
        switch (index)
        {
            case "gold":
            case "assets":
            case "jianghun":
            case "reputation":
                u_p.atlas = money_atlas;
                u_p.spriteName = index;
                return;
        }
        Tools data = _System.dateBase.toolinfo[index];
        var type = data.type;
        switch (type)
        {
            case 1:
                u_p.atlas = fengmoshi_atlas;
                break;
            case 4:
                u_p.atlas = yushi_atlas;
                break;
        }
        u_p.spriteName = data.tu_name;
    }

    /// <summary>
    /// Destroys every child of the template's parent except child 0. Unlike the recharge version,
    /// it leaves the template visible.
    /// </summary>
    bool clear_item()
    {
        int count = copy.parent.GetChildCount();
        Transform _parent = copy.parent;
        if (count > 1)
        {
            for (int i = count - 1; i < count; i--)
            {
                if (i <= 0)
                {
                    break;
                }
                Destroy(_parent.GetChild(i).gameObject);
            }
        }
        return true;
    }

    void set_item_pos()
    {
        // Shifts the grid left by 60 for each child beyond the first, so with 3 children x is
        // −120.
        uig.transform.localPosition = new Vector3((uig.transform.GetChildCount() - 1) * -60, -230, 0);
        uig.Reposition();
    }
}
