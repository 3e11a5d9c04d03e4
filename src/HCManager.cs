/*
 * Shows up to four copies of one item, switches the `hecheng` button between its on and off
 * sprites, and then shows the server's result. Setbaoshi_info fills the slots and sets canhecheng.
 * show_msg writes the result's name, description, cost and icon, and Show_jewel replays the icon's
 * tweens. clear_tx and clear_xiaoguo empty the panel again. Slot sprites are looked up by child
 * name, baoshi1 to baoshi4, on each call.
 */
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// 跟随Hccell走，hc界面脚本
/// </summary>
public class HCManager : MonoBehaviour
{
    public UISlicedSprite guang;
    public UISprite jewel;
    public UISlicedSprite hecheng;
    public UILabel name;
    public UILabel xiaoguo;
    /// <summary>
    /// True only after Setbaoshi_info has filled all four slots, that is, when the item's count is
    /// 4 or more.
    /// </summary>
    public bool canhecheng = false;//替代 数物品是不是上限了
    public UILabel cost;
    public Transform cost_p;
    public int choose_id;
    public bool onekey_hc = false;
    [SerializeField]
    Transform onekey_hc_p;
    [SerializeField]
    Transform onekey_hc_btn;
    void Awake()
    {
        // onekey_hc_p is passed to set_enable only when the vippower flag is on; otherwise only
        // the button is hidden.
        if (GameDate.vippower.onekey_hc)
        {
            UISystemManager.uiManager.set_enable(onekey_hc_p, true, true);
            onekey_hc_btn.gameObject.SetActiveRecursively(true);
        }
        else
        {
            onekey_hc_btn.gameObject.SetActiveRecursively(false);
        }
    }
    public void SetBaoshiList(Dictionary<Int32, CitemInfo> _list)
    {
        Transform tran=transform.FindChild("baoshi_list");
        // A panel without a baoshi_list child skips the list, and the coroutine belongs to this
        // component, so it stops if this object is deactivated.
        if (tran == null)
        {
            return;
        }
        StartCoroutine(tran.GetComponent<EquipListChoose>().SetEquipCount_baoshi_cost(_list));
    }
    //////删除（关闭）宝石list
    public void destory_list()
    {
        Transform tran = transform.FindChild("baoshi_list");
        tran.GetComponent<EquipListChoose>().deleterole();
    }
    //////开关合成按钮的Collider
    public void Set_hecheng_coll(bool can)
    {
        hecheng.transform.parent.GetComponent<BoxCollider>().enabled = can;
    }
    //////设置宝石信息 宝石的数量和类型
    public void Setbaoshi_info(CitemInfo yushi)
    {
        Int32 quantity = 0;
        clear_xiaoguo();
        Tools equip = _System.dateBase.toolinfo[yushi.toolIndexName];
        Set_hecheng_coll(true);
        // Fills slots from baoshi1 upward, one per item counted, and stops at four even when count
        // is larger.
        for (int i = 1; i < yushi.count + 1; i++)
        {
            UISprite sprite = transform.FindChild("baoshi" + i.ToString()).GetComponent<UISprite>();
            sprite.enabled = true;
            sprite.spriteName = equip.tu_name;
            quantity = i;
            if (i == 4)
            {
                break;
            }
        }
        // quantity becomes the first empty slot: count 2 gives 3 (off, baoshi3 and baoshi4
        // hidden), count 4 or more gives 5 (on, nothing hidden), count 0 gives 1 (all four
        // hidden).
        quantity++;
        if (quantity == 5)
        {
            guang.enabled = true;
            hecheng.spriteName = "hechengon";
            canhecheng = true;
        }
        else
        {
            hecheng.spriteName = "hechengoff";
            guang.enabled = true;
            canhecheng = false;
        }
        for (; quantity < 5; quantity++)
        {
            UISprite sprite = transform.FindChild("baoshi" + quantity.ToString()).GetComponent<UISprite>();
            sprite.enabled = false;
        }
        // The result icon stays hidden until Show_jewel runs.
        jewel.enabled = false;
    }
    /////宝石动画
    public void Show_jewel()
    {
        TweenColor tc = jewel.GetComponent<TweenColor>();
        TweenPosition tp = jewel.GetComponent<TweenPosition>();
        // Resetting both tweens before enabling them makes the animation start over on each call
        // rather than resume from its last frame.
        tc.Reset();
        tp.Reset();
        jewel.enabled = true;
        tc.enabled = true;
        tp.enabled = true;
    }
    ///////显示合成结果信息
    public void show_msg(ISFSObject result)
    {
        // The icon comes from the local toolinfo entry for the returned toolIndexName, not from
        // the reply itself.
        ISFSObject jade = result.GetSFSObject("newJade");
        Int32 cost_num = result.GetInt("compoundCost");
        string toolIndexName = jade.GetUtfString("toolIndexName");
        string lvName = jade.GetUtfString("name");
        name.text = lvName;
        string tooDesc = jade.GetUtfString("tooDesc");
        // The description passes through ystUI.sub_plus before it is shown; on the blacksmith's
        // page, where the jade hall is not open, it is shown as it comes.
        xiaoguo.text = UISystemManager.uiManager.ystUI != null ? UISystemManager.uiManager.ystUI.sub_plus(tooDesc) : tooDesc;
        cost.text = cost_num.ToString();
        UISystemManager.uiManager.set_enable(cost_p, true);
        Tools equip = _System.dateBase.toolinfo[toolIndexName];
        jewel.spriteName = equip.tu_name;
    }
    ///////退出界面清理合成的宝石信息
    public void clear_tx()
    {
        // Only the slot sprites and the cost are cleared; name and description are left to
        // clear_xiaoguo.
        for (Int32 i = 1; i < 5; i++)
        {
            UISprite sprite = transform.FindChild("baoshi" + i.ToString()).GetComponent<UISprite>();
            sprite.enabled = false;
        }
        cost.text = string.Empty;
        UISystemManager.uiManager.set_enable(cost_p, false);
    }
    ///////宝石名称和属性说明的清理
    public void clear_xiaoguo()
    {
        name.text = string.Empty;
        xiaoguo.text = string.Empty;
    }
}
