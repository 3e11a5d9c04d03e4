/*
 * Drives the drilling panel. It shows a hero's four equipment slots, lays out the gem holes of the
 * chosen item and sends drill requests to the server. Set_main fills the hero list and clicks the
 * first head. choose_eq picks the first equipped slot and calls SetHoles, which clears the panel,
 * draws each hole's state, wires both drill buttons to the item and requests drill info.
 * set_drillinfo fills the success rate, cost and potion count from such a reply. once_dk and maxdk
 * read drill_count, where -1 means no info has been received since the last clear_hole, to choose
 * between sending at once, a gold prompt or a warning.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class DKManager : MonoBehaviour {
    [SerializeField]
    public WJ_head_List general_list;
    //装备
    public UISprite weapon, fangju, jewelry1, jewelry2;
    //选中的栏位0,1武器2防具3饰品
    public int choose_eq_type=0;

    //传入需要钻孔的装备
    //默认选择第一件可钻孔的装备
    
    [SerializeField]
    private Transform holes;//空栏位

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel icon_count;
    [SerializeField]
    private UILabel assets, gold;

    [SerializeField]
    private UILabel gold_label;
    [SerializeField]
    private UILabel icon_name;

    [SerializeField]
    private UISprite choose;
    [SerializeField]
    private Transform one_time;
    [SerializeField]
    private Transform max_time;

    [SerializeField]
    private UILabel random_type;
    [SerializeField]
    private Transform drill_info;
    [SerializeField]
    private UILabel warm_tx,strong_tx;
	/// <summary>
	/// Set to -1 by clear_hole and overwritten with ownStoneCount by set_drillinfo; once_dk and
	/// maxdk treat -1 as a separate case from 0.
	/// </summary>
	private int drill_count;//半成钻孔药剂总数
	/// <summary>
	/// Gold cost taken from costGold and passed as the price to the once_dk prompt; -1 after
	/// clear_hole.
	/// </summary>
	private int use_golde;//使用钻石总数
	/// <summary>
	/// Full name of the drilling potion tool, reused in the not-enough warnings.
	/// </summary>
	private string iconName;
    private int vip_level;
    /// <summary>
    /// Hero whose gear is shown; setequipment and the drill requests read this field, so it must be
    /// set before them.
    /// </summary>
    public int hero_id = -1;
    /// <summary>
    /// myToolId of the item last passed to SetHoles; -1 until then.
    /// </summary>
    public int equip_id = -1;

    void Awake()
    {
        // VIP flags are read only here, at Awake; nothing else in this class toggles strong_tx or
        // max_time again.
        if (GameDate.vippower.gold_makehole)
        {
            strong_tx.enabled = true;
        }
        else {
            strong_tx.enabled = false;
        }
        if (GameDate.vippower.onkey_makehole)
        {
            UISystemManager.uiManager.set_enable(max_time, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(max_time, false, true);
        }
    }
    //从圣域中调转而来
    public void Set_main()
    {
        // The click below expects the list to have built at least one head whose first child
        // carries a YSTClick; an empty list throws.
        general_list.Set_head_List(UISystemManager.uiManager.ystUI.get_herolist());
        //选中第一个头像
        general_list.transform.GetChild(0).GetChild(0).GetComponent<YSTClick>().OnClick();
    }

    public void choose_eq(heroequip h)
    {
        //选中第1件装备，1-2武器，
        int type=0;

        // Slots are checked in order 1 to 4 and index 0 is never used; for a hero with only slot 4
        // filled, type ends as 4.
        if (h.equipments[1] != null)
        {
            type = 1;
        }
        else if (h.equipments[2] != null)
        {
            type = 2;
        }
        else if (h.equipments[3] != null)
        {
            type = 3;
        }
        else if (h.equipments[4] != null)
        {
            type = 4;
        }
       
        // With no equipment type stays 0, the field becomes 0, and the hole panel keeps whatever
        // it showed before.
        choose_eq_type = type;
        if (type != 0)
        {
            choose_eq_type = type;
            SetHoles(h.equipments[type], hero_id);
            //高亮显示
            eq_choose(type);
        }
    }
    //设置装备
    public void setequipment(heroequip eq)
    {
        // Each of the four slots either shows its item's icon and becomes clickable with hero_id,
        // or hides and loses its collider so an empty slot can't be clicked.
        if (eq.equipments[1] != null)
        {
            weapon.enabled = true;
            weapon.transform.collider.enabled = true;
            // Throws if toolIndexName has no entry in toolinfo.
            Tools t1 = _System.dateBase.toolinfo[eq.equipments[1].toolIndexName];
            weapon.spriteName = t1.tu_name;
            YSTClick click = weapon.transform.GetComponent<YSTClick>();
            click.SetId(hero_id);
        }
        else
        {
            weapon.enabled  = false;
            weapon.transform.collider.enabled = false;
        }
        if (eq.equipments[2] != null)
        {
            fangju.enabled = true;
            fangju.transform.collider.enabled = true;
            Tools t1 = _System.dateBase.toolinfo[eq.equipments[2].toolIndexName];
            fangju.spriteName = t1.tu_name;
            YSTClick click = fangju.transform.GetComponent<YSTClick>();
            click.SetId(hero_id);
        }
        else
        {
            fangju.enabled = false;
            fangju.transform.collider.enabled = false;
        }
        if (eq.equipments[3] != null)
        {
            jewelry1.enabled = true;
            jewelry1.transform.collider.enabled = true;
            Tools t1 = _System.dateBase.toolinfo[eq.equipments[3].toolIndexName];
            jewelry1.spriteName = t1.tu_name;
            YSTClick click = jewelry1.transform.GetComponent<YSTClick>();
            click.SetId(hero_id);
        }
        else
        {
            jewelry1.enabled = false;
            jewelry1.transform.collider.enabled = false;
        }
        if (eq.equipments[4] != null)
        {
            jewelry2.enabled = true;
            jewelry2.transform.collider.enabled = true;
            Tools t1 = _System.dateBase.toolinfo[eq.equipments[4].toolIndexName];
            jewelry2.spriteName = t1.tu_name;
            YSTClick click = jewelry2.transform.GetComponent<YSTClick>();
            click.SetId(hero_id);
        }
        else
        {
            jewelry2.enabled = false;
            jewelry2.transform.collider.enabled = false;
        }
    }
    //设置钻孔信息
    public void SetHoles(CitemInfo item,int heroid)
    {
        //清空之前的钻孔信息
        clear_hole();
        clear_info();
        // Number of hole widgets under holes; quality can allow up to 6, so holes needs at least
        // that many children or GetChild throws.
        int max = holes.childCount;//最大宝石孔数量
        int quality=item.quality;//装备类型
        int count=0;//当前装备最大宝石孔数量
        int curCount=item.holeCount;//已经钻孔数量   
        // Quality maps to allowed holes: 1 gives 1, 2 gives 2, 3 gives 4, 4 and 5 give 6; any
        // other value leaves 0.
        switch (quality)
        {
            case 1:
                count = 1;
                break;
            case 2:
                count = 2;
                break;
            case 3:
                count = 4;
                break;
            case 4:
            case 5:
                count = 6;
                break;
        }

        //已钻孔小于总宝石孔数量
        //已钻宝石孔显示
        //和最大宝石孔数量相比较
        //小于，显示可钻孔状态
        //等于，显示已经打满宝石孔
        //大于，显示尚未钻孔状态
        for (int i = 0; i < curCount; i++)
        {
            // Drilled holes show as open and show a gem only where item.holes has one; example:
            // quality 3, holeCount 2 and six widgets give holes 0-1 open, 2-3 drillable, 4-5
            // locked.
            Transform t = holes.GetChild(i);
            //钻孔开启状态
            t.FindChild("lock_off").GetComponent<UISprite>().enabled = true;
            //判定是否镶嵌宝石，如果没有宝石，不显示
            UISprite gem = t.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>();
            CitemInfo gems = item.holes[i];
            if (gems != null)
            {
                // The gem sprite name is derived from the gem's tool id through yushi_subtype.
                gem.spriteName = UISystemManager.uiManager.ystUI.yushi_subtype(gems.toolIndexName);
                gem.enabled = true;
            }
            else
            {
                gem.enabled = false;
            }
        }
        // Holes between the drilled count and the allowed count can still be drilled.
        for (int i = curCount; i < count; i++)
        {
            Transform t = holes.GetChild(i);
            //可以钻孔状态
            t.FindChild("lock_on").GetComponent<UISprite>().enabled = true;
        }
        // Holes beyond what the quality allows stay locked.
        for (int i = count; i < max; i++)
        {
            Transform t = holes.GetChild(i);
            //不可以钻孔状态
            t.FindChild("nonactivated").GetComponent<UISprite>().enabled = true;
        }
        // Room left shows the selector on the next undrilled hole plus the drill info; exactly
        // full shows a hint instead; if holeCount exceeds the allowed count neither branch runs.
        if (count > curCount) {
            //可以钻孔
            Vector3 pos= holes.localPosition+holes.GetChild(curCount).localPosition;
            choose.transform.localPosition = pos;
            //显示选择框
            choose.enabled = true;
            //显示钻孔信息
            UISystemManager.uiManager.set_enable(drill_info,true, false);
            

        }
        else if (count == curCount)
        {
            //已满钻
            UISystemManager.uiManager.set_enable(drill_info,false, false);
            //显示提示信息
            string tx = string.Empty;
            Dictionary<string, string> dic=new Dictionary<string,string>();
            // Hint text by allowed count: 1, 2 and 4 pick a quality hint with matching color tags,
            // 6 means all holes are open, and count 0 leaves the hint empty.
            switch (count)
            {
                case 1:
                    dic.Add("color1","[00CC00]");
                    dic.Add("color2","[00CC00]");
                    tx=MutliLanguage.GetText("dakong_text_need_quality_open_hint_1" ,dic);
                    break;
                case 2:
                    dic.Add("color1","[00aeef]");
                    dic.Add("color2","[00aeef]");
                    tx=MutliLanguage.GetText("dakong_text_need_quality_open_hint_2" ,dic);
                    break;
                case 4:
                    dic.Add("color1","[ff3380]");
                    dic.Add("color2","[ff3380]");
                    tx=MutliLanguage.GetText("dakong_text_need_quality_open_hint_3" ,dic);
                    break;
                case 6:
                    tx ="[c4730a]"+MutliLanguage.GetText("dakong_text_all_open_hint");
                    break;
            }
            warm_tx.text=tx;
        }

        //设置两个钻孔按钮发送数据类型
        int equipid=item.myToolId;
       YSTClick click=one_time.GetComponent<YSTClick>();
       click.SetId(heroid);
       click.equipid=equipid;
       click=max_time.GetComponent<YSTClick>();
       click.SetId(heroid);
       click.equipid=equipid;
		equip_id = equipid;

        // Requests drill info for this item; set_drillinfo fills the panel from a reply carrying
        // the keys listed above it.
        SFSObject sf = new SFSObject();
        sf.PutInt("myToolId", item.myToolId);
        _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", sf,false);
		
    }
    //钻孔的数据//对应钻孔类型的钻孔药剂个数，对公元数
    //1.toolIndexName,"S000304",
    //2.randomType,2,
    //3.ownStoneCount--半成钻孔药剂个数
    //4.costAssets--消耗金钱
    //5.costGold--消耗钻石
    //6.vipOpen--钻孔是否开启
    //7.vipSuccessAdd--vip钻孔概率
    //8.vipOneKeyOpen--vip一键钻孔是否开启
    public void set_drillinfo(ISFSObject result)
    {
        // Money is refreshed even when the reply lacks toolIndexName and the rest is skipped,
        // leaving the panel as clear_info left it.
        UISystemManager.uiManager.ystUI.set_money();
        if (!result.ContainsKey("toolIndexName")) {
            return;
        }
       Tools t1 = _System.dateBase.toolinfo[result.GetUtfString("toolIndexName")];
       // randomType 1, 2 and 3 append high, mid and low; any other value leaves only the label.
       int rt = result.GetInt("randomType");
       random_type.text ="[000000]"+ MutliLanguage.GetText("dakong_label_success_rate")+" [-]";
       switch (rt)
		{
        case 1:
			random_type.text +=MutliLanguage.GetText("comm_hight");
            break;
        case 2:
			random_type.text +=MutliLanguage.GetText("comm_mid");
            break;
        case 3:
			random_type.text +=MutliLanguage.GetText("comm_low");
            break;
		}
		if(GameDate.vippower.dk_up){//钻孔加概率
			// vipSuccessAdd is a fraction: 0.15 shows as +15%.
			float add=result.GetFloat("vipSuccessAdd");
				random_type.text +=" [00CC00]+" +(add*100) +"%";
		}
		iconName = t1.fullName;
		icon_name.text = _System.pubElemt.GetQuali_Color(t1.quality) + iconName;
		drill_count = result.GetInt("ownStoneCount");
		assets.text = MutliLanguage.GetText("dakong_label_cost") + " "+result.GetInt("costAssets") + " " + MutliLanguage.GetText("comm_money_assets");
		
		// Three states: potions owned show the icon and count; none owned but gold allowed shows
		// the gold price; none and no gold shows the icon with x0.
		if (drill_count > 0) {//显示个数
			
			icon.spriteName = t1.tu_name;
			icon_count.text = drill_count.ToString ();
            icon.enabled = true;
			gold_label.enabled=false;
			gold.enabled=false;
		}else if(GameDate.vippower.gold_makehole){//直接使用钻石
			use_golde=result.GetInt("costGold");
			gold.text=MutliLanguage.GetText("dakong_label_cost")+" "+MutliLanguage.GetText("dakong_text_use_gold_buy_dakongzhuan_hint",use_golde.ToString());
			icon_count.text =string.Empty;
			gold_label.enabled=true;
			gold.enabled=true;
            icon.enabled = false;
			
		}else {//无法使用钻石
            icon.spriteName = t1.tu_name;
            icon_count.text = "x0";
			gold_label.enabled=false;
			gold.enabled=false;
            icon.enabled = true;
		}
	
    }
    /// <summary>
    /// 清空宝石孔显示信息
    /// </summary>
	public void clear_hole(){
        int max = holes.childCount;
		// -1 marks that no drill info has arrived since this clear; once_dk and maxdk then send
		// their request without checks.
		drill_count = -1;

		use_golde = -1;
        for (int i = 0; i < max; i++)
        {
            Transform t = holes.GetChild(i);
            //钻孔开启状态
            t.FindChild("lock_off").GetComponent<UISprite>().enabled = false;
            //可以钻孔状态
            t.FindChild("lock_on").GetComponent<UISprite>().enabled = false;
            //不可以钻孔状态
            t.FindChild("nonactivated").GetComponent<UISprite>().enabled = false;
            //孔上镶嵌的宝石
            t.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>().enabled = false;
       
        }
        //隐藏选择框
        choose.enabled = false;
	}

    //清空钻孔界面的信息栏
    public void clear_info() {
        //清空钻孔信息
        
        icon_name.text = string.Empty;
        assets.text = string.Empty;
        icon_count.text = string.Empty;
		gold_label.enabled=false;
        icon.enabled = false;
		gold.enabled=false;
        random_type.text = string.Empty;
        warm_tx.text = string.Empty;
        // Clears only the text of strong_tx; its enabled state set in Awake stays.
        strong_tx.text = string.Empty;
    }

    public void clear_choose_tx()
    {
        // Each slot's highlight is a sibling named Choose under the slot's parent; these locals
        // shadow the slot fields.
        UISprite weapon = this.weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        //装备
        UISprite fangju = this.fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        UISprite jewelry1 = this.jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        UISprite jewelry2 = this.jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        weapon.enabled = false;
        fangju.enabled = false;
        jewelry1.enabled = false;
        jewelry2.enabled = false;
    }

    public void eq_choose(int type)
    {
        UISprite weapon = this.weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        //装备
        UISprite fangju = this.fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        UISprite jewelry1 = this.jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        UISprite jewelry2 = this.jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        //如果点中的是相同的东西，不做处理
        if (type == 1 && weapon.enabled == true || type == 2 && fangju.enabled == true
            || type == 3 && jewelry1.enabled == true || type == 4 && jewelry2.enabled == true)
            return;
        //先批量隐藏
        weapon.enabled = false;
        fangju.enabled = false;
        jewelry1.enabled = false;
        jewelry2.enabled = false;

        switch (type)
        {
            case 1:
                weapon.enabled = true;
                break;
            case 2:
                fangju.enabled = true;
                break;
            case 3:
                jewelry1.enabled = true;
                break;
            case 4:
                jewelry2.enabled = true;
                break;
        }
    }
    //一键钻孔
    public static bool max_dk = false;
    /// <summary>
    /// Does nothing unless the static max_dk is true; otherwise the request goes out through ke
    /// 0.01 seconds later.
    /// </summary>
    public void max_con_dk(){
        
        if (max_dk == false)
        {
            Debug.Log("asdf");
            return;
        }
        StartCoroutine(ke());
    }
    IEnumerator ke()
    {
        // Sends a single makeHole for equip_id and hero_id after the wait; deactivating the object
        // before then stops the coroutine and drops the request.
        yield return new WaitForSeconds(0.01f);
        SFSObject sf = new SFSObject();
        sf.PutInt("myToolId", equip_id);
        sf.PutInt("heroId", hero_id);
        Debug.Log(equip_id + "__" + hero_id);
        _System.netWorld.Sendqestion("Jade.makeHole", sf, false);
    }
	
	private void maxdk_mothen(){
		SFSObject sf = new SFSObject();
        sf.PutInt("myToolId", equip_id);
        sf.PutInt("heroId", hero_id);
		
		// useGold is false when potions remain or no info was received, and true when the count is
		// 0, so at 0 the server is told to pay with gold.
		if (drill_count > 0 || drill_count == -1) {//使用宝石孔药剂
			sf.PutBool("useGold", false);
		}else {//保石孔正剂不足，使用钻石
            sf.PutBool("useGold", true);
		}
		_System.netWorld.Sendqestion("Jade.oneKeyMakeHole", sf, false);
	}

    private void maxdk() {
		// -1 skips every check and sends the one-key request without a prompt.
		if (drill_count == -1) {//未开启使用宝石孔药剂功能
		maxdk_mothen ();
		return;
        }
		if (drill_count < 1) {//保石孔正剂不足
			
			if (GameDate.vippower.gold_makehole==true) {//能够使用钻石
				// Asks for gold confirmation, passing the callback maxdk_mothen by name with a
				// cost of 0.
				UISystemManager.uiManager.GoldUseMessageBox(transform,"max_dk" ,0,"maxdk_mothen", 
				                                      MutliLanguage.GetText("dakong_text_use_gold_make_hole_hint_onekey"),28);
			}else {//没有使用钻石权限
				//提示宝石孔药剂不足，无法使用
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_not_enought","[ff2222]"+iconName),2);
			}
		}else {//直接发送
			maxdk_mothen();
		}
        
    }

    private void once_dk() {
		// Same flow as maxdk for a single hole: -1 or potions on hand send dk at once; without
		// potions it either prompts with use_golde and dk by name or warns.
		if (drill_count == -1) {//未开启使用宝石孔药剂功能
		dk ();
			return;
        }
		if (drill_count < 1) {//保石孔正剂不足
			//  使用钻石购买正剂
			if (GameDate.vippower.gold_makehole==true) {//能够使用钻石
				UISystemManager.uiManager.GoldUseMessageBox(transform,"once_dk" ,use_golde,"dk", 
				                                      MutliLanguage.GetText("dakong_text_use_gold_make_hole_hint",iconName),28);
			}else {//没有使用钻石权限
					//提示宝石孔药剂不足，无法使用
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_not_enought","[ff2222]"+iconName),2);
			}
		}
		else {//直接发送
			dk();
		}
    }
	
	/// <summary>
	/// Sends one makeHole request immediately, unlike ke, which waits first.
	/// </summary>
	private void dk(){
        SFSObject sf = new SFSObject();
        sf.PutInt("myToolId", equip_id);
        sf.PutInt("heroId", hero_id);
        _System.netWorld.Sendqestion("Jade.makeHole", sf,false);
	}

    //钻孔特效
    public void show_dk_ef(int hole) {
        // Loads the effect, then expects it as a direct child of uiManager named Effect_dk; hole
        // must be a valid child index of holes.
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_dk", 0f, 0f);
        Transform t = UISystemManager.uiManager.transform.FindChild("Effect_dk");
        t.localPosition = holes.localPosition+holes.GetChild(hole).localPosition;
    }

}
