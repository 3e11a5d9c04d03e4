/*
 * Fills the recharge activity panel from a server reply and shows the items of the selected
 * reward. Start only sends the info request. Set_Present takes the reply, sets up each row of
 * persent_list, stores each row's items in persent_item_list and selects row 0. Set_item_choose
 * moves the highlight and starts the set_item coroutine, which clears old clones, rebuilds the
 * item row from the copy template and lays out the grid. Row 0 gets extra fixed items built from
 * the first-recharge values, and rows 4 and 7 show their own panels instead of items.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class Recharge_presentManager : MonoBehaviour {

    [SerializeField]
    UIAtlas money_atlas;
    [SerializeField]
    UIAtlas fengmoshi_atlas;
    [SerializeField]
    UIAtlas yushi_atlas;
    [SerializeField]
    UIAtlas rechargeAltas;

    [SerializeField]
    UILabel main_name;

    [SerializeField]
    UILabel recharge_money;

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
     /// Shown in place of the item row when row 4 is chosen; zhangjiao_Panel plays the same role
     /// for row 7.
     /// </summary>
     [SerializeField]
    UIPanel  diaocan_Panel;

     [SerializeField]
     UIPanel zhangjiao_Panel;

     /// <summary>
     /// Read from the reply in Set_Present and used only for the extra items of row 0.
     /// </summary>
     long firstRechargeGold;
     int firstRechargeAsset;

     /// <summary>
     /// Enabled together with the last extra item of row 0, and disabled again by clear_item.
     /// </summary>
     [SerializeField]
     Transform lvq;
    /// <summary>
    /// Maps a row index in persent_list, not numId, to that row's items. Set_Present adds keys
    /// without clearing the map, so a second call on the same instance throws on a duplicate key.
    /// </summary>
    Dictionary<int, persent_item[]> persent_item_list = new Dictionary<int, persent_item[]>();

    void Start()
    {
      // Only sends the request. Nothing in this class fills the panel until Set_Present is called.
      _System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenRechargeInfo",false,true);
    }
    public void Set_Present(ISFSObject result) {
        main_name.text = result.GetUtfString("activityName");
     
        recharge_money.text = result.GetLong("totalRechargeGold") + " "+MutliLanguage.GetText("comm_money_gold");
        firstRechargeGold=result.GetLong("firstRechargeGold");
        firstRechargeAsset=result.GetInt("firstRechargeAssetsMultiple");
        Debug.Log(result.ContainsKey("firstRechargeAssetsMultiple"));
        Debug.Log(firstRechargeAsset);
        ISFSArray array = result.GetSFSArray("rewardList");

        int rewardArrayCount = array.Count;
        // A short list is only logged. The loop below indexes persent_list by position, so the
        // reply may not hold more rewards than persent_list has rows.
        if (rewardArrayCount < 10)
        {
            Debug.Log( "獎勵數量不足10個"); 
        }
        for (int i = 0; i < rewardArrayCount; i++)
        {
            ISFSObject item = array.GetSFSObject(i);
            int numId = item.GetInt("numId");
            string libaoName = item.GetUtfString("libaoName");
            Transform tran = persent_list[i];
            Transform btn = tran.FindChild("btn_get");
            Recharge_click btn_click = btn.GetComponent<Recharge_click>();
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
            // Rows 4 and 7, which show a panel instead of items, animate their icon until they are
            // claimed.
            if (i == 4 || i == 7)
            {
                if (state != 2)
                {
                    tran.FindChild("icon").GetComponent<TweenScale>().enabled = true;
                }
            }
            btn_click.reward_id = numId;
            string color="[00CC00]";
            // numId picks the color tag put before the day label, one tag each for ids 1–3, 4–6,
            // 7–9 and 10. Any other id keeps the default, which is the same tag as 1–3.
            switch(numId)
            {
                case 1:
                case 2:
                case 3:
                    color = "[00CC00]";
                    break;
                case 4:
                case 5:
                case 6:
                    color ="[00aeef]";
                     break;
                case 7:
                case 8:
                case 9:
                     color ="[dd23ff]";
                     break;
                case 10:
                     color ="[c4730a]";
                     break;
            }
            tran.FindChild("day").GetComponent<UILabel>().text = color +  MutliLanguage.GetText("activity_text_vip_libao_name",numId.ToString());
            tran.FindChild("name").GetComponent<UILabel>().text = libaoName;
            ISFSArray tool_list = item.GetSFSArray("toolList");
            int tool_count = tool_list.Count;
            // Each tool entry becomes one persent_item stored at its own index, in reply order.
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
        // Shows row 0's items at once. If light already points at row 0's bg_light,
        // Set_item_choose returns early and nothing is rebuilt.
        Set_item_choose(persent_list[0], 0);
    }
    /// <summary>
    /// Holds one reward item. toolIndexName picks the atlas and sprite in set_atlas, and toolName
    /// and toolCount form the "namexcount" label.
    /// </summary>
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
        // returns here without rebuilding the list.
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
        // Yielding clear_item's bool makes Unity resume on the next frame, after the deferred
        // Destroy calls have taken effect. set_item_pos then counts only the new children.
        yield return clear_item();
       
        // Rows 4 and 7 only switch their panel and build no item row. Every other row hides both
        // panels.
        if (num == 4) { 
            diaocan_Panel.enabled=true;
            zhangjiao_Panel.enabled = false;;
            yield break;
        }
       
        if (num == 7) {
            diaocan_Panel.enabled=false;
            zhangjiao_Panel.enabled = true;
            yield break; 
        }

     
        diaocan_Panel.enabled=false;
        zhangjiao_Panel.enabled = false;;




        // Throws KeyNotFoundException if num has no entry, for example a btn_get whose numId minus
        // one is past the rows received.
        persent_item[] presents = persent_item_list[num];
        int count = presents.Length;
        // Row 0 gets three more slots. The branches below give the first three indexes and the
        // last index to fixed items instead of tools.
        if (num == 0) {
            count += 3;
        }
        for (int i = 0; i < count; i++)
        {
            // The template was hidden by clear_item, so it is shown again on the first pass. Every
            // later index works on a clone.
            if (i == 0) {
                UISystemManager.uiManager.set_enable(copy, true, true);
            }
            Transform _tran = copy;
            // Slot 0 of row 0 reuses the template. A positive firstRechargeGold is shown as a
            // number; otherwise a localized prompt is shown.
            if (num==0  && i == 0)
            {
                UISprite icon= _tran.FindChild("icon").GetComponent<UISprite>();
                set_atlas(icon,"gold");
                UILabel fan = _tran.FindChild("name").GetComponent<UILabel>();
                if(firstRechargeGold>0)
                {
                fan.text="[dd23ff]"+firstRechargeGold.ToString();
                }
                else
                {
                    fan.text="[dd23ff]"+MutliLanguage.GetText("activity_text_vip_yuanbaofanbei"); 
                }
             
            }
            else if(num==0 && i==count-1)
            {
                // The clone is parented and placed like the template, so the grid lays it out with
                // the others.
                GameObject go =Instantiate(copy.gameObject) as GameObject;
                _tran = go.transform;
                _tran.parent = copy.parent;
                _tran.localPosition = copy.localPosition;
                _tran.localScale = copy.localScale;
                UISprite icon= _tran.FindChild("icon").GetComponent<UISprite>();
                UILabel fan = _tran.FindChild("name").GetComponent<UILabel>();
                fan.text="[00CC00]"+MutliLanguage.GetText("hero_name_lvlingqi");
                icon.atlas=rechargeAltas;
                icon.spriteName="lvlingqi";
                lvq.GetComponent<UIPanel>().enabled = true;
            }
            else if (num == 0 && i ==1)
            {
                GameObject go = Instantiate(copy.gameObject) as GameObject;
                _tran = go.transform;
                _tran.parent = copy.parent;
                _tran.localPosition = copy.localPosition;
                _tran.localScale = copy.localScale;
                UISprite icon= _tran.FindChild("icon").GetComponent<UISprite>();
                set_atlas(icon,"assets");
                UILabel fan = _tran.FindChild("name").GetComponent<UILabel>();
                if (firstRechargeGold > 0)
                {
                    // With firstRechargeGold 100 and firstRechargeAsset 3 the label shows 300.
                    // Because the left operand is long, the product is long as well.
                    fan.text = "[dd23ff]" + (firstRechargeGold * firstRechargeAsset).ToString();
                }
                else
                {
                    fan.text = "[dd23ff]" + MutliLanguage.GetText("activity_text_now_recharge", firstRechargeAsset.ToString());
                }
 
            }
            else if (num == 0 && i == 2)
            {
                GameObject go = Instantiate(copy.gameObject) as GameObject;
                _tran = go.transform;
                _tran.parent = copy.parent;
                _tran.localPosition = copy.localPosition;
                _tran.localScale = copy.localScale;
                UISprite icon= _tran.FindChild("icon").GetComponent<UISprite>();
                set_atlas(icon,"boss");
                UILabel fan = _tran.FindChild("name").GetComponent<UILabel>();
                fan.text="[dd23ff]"+ MutliLanguage.GetText("activity_text_free_boss_auto_fight");
            }
            else
            {
                // In rows other than 0, index 0 fills the template itself and later indexes fill
                // clones.
                if (i != 0)
                {
                    GameObject go = Instantiate(copy.gameObject) as GameObject;
                    _tran = go.transform;
                    _tran.parent = copy.parent;
                    _tran.localPosition = copy.localPosition;
                    _tran.localScale = copy.localScale;
                }
                if (num == 0)
                {
                    int id = i - 2;
                    UISprite icon = _tran.FindChild("icon").GetComponent<UISprite>();
                    set_atlas(icon, presents[id].toolIndexName);
                    _tran.FindChild("name").GetComponent<UILabel>().text = presents[id].toolName + "x" + presents[id].toolCount;
                    UISystemManager.uiManager.set_enable(_tran, true, false);
                }
                else
                {
                    UISprite _icon = _tran.FindChild("icon").GetComponent<UISprite>();
                    set_atlas(_icon, presents[i].toolIndexName);
                    _tran.FindChild("name").GetComponent<UILabel>().text = presents[i].toolName + "x" + presents[i].toolCount;
                }

            }
        }
        // Runs after all clones are parented, so the child count includes every item of this row.
        set_item_pos();
    }
    /// <summary>
    /// The names "gold", "assets", "jianghun", "reputation" and "boss" use money_atlas with the
    /// name as sprite. Any other name is looked up in _System.dateBase.toolinfo, where type 1 and
    /// type 4 choose their own atlases. Other types keep the sprite's current atlas, and the sprite
    /// name comes from the tool's tu_name.
    /// </summary>
    private void set_atlas(UISprite u_p, string index)
    {
        switch (index)
        {
            case "gold":
            case "assets":
            case "jianghun":
            case "reputation":
			case "boss":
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
    /// Destroys every child of the template's parent except child 0, then hides lvq and the
    /// template. set_item yields the returned value.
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
        lvq.GetComponent<UIPanel>().enabled = false;
        UISystemManager.uiManager.set_enable(copy, false, true);
        return true;
    }
    void set_item_pos()
    {
        // Shifts the grid left by 60 for each child beyond the first, so with 4 children x is
        // −180; y is fixed at −230.
        uig.transform.localPosition = new Vector3((uig.transform.GetChildCount() - 1) * -60, -230, 0);
        uig.Reposition();
    }
}
