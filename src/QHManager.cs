/*
 * Shows a hero's four equipment slots and the strengthen details of one chosen slot. setequipment
 * fills the slot icons from heroequip slots 1 to 4 and passes the given id to each slot's
 * SBFClick. choose_equip then shows the item, highlights its frame and, unless the level label
 * reads "Lv100", sends "Blacksmith.strengthen". set_strengthen takes QHDate data, stores its cost
 * and sets can_upgrade, and can_up_grade and equip_100 set the upgrade button's look. The field
 * type is shared so that choose_equip and set_strengthen pick the same stat text.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class QHManager : MonoBehaviour
{
    //装备
    public UISlicedSprite weapon;
    public UISlicedSprite fangju;
    public UISlicedSprite jewelry1;
    public UISlicedSprite jewelry2;

    //强化信息
    public UILabel name;
    public UILabel qianghuadengji;
    public UILabel new_level;
    public UILabel yuanshishuxing;
    public UILabel qianghuaxiaoguo;
    public UILabel qianghuafeiyong;
    /// <summary>
    /// Cost from the last set_strengthen; can_up_grade compares it against the player's assets.
    /// </summary>
    int qh_cost;
    public UILabel chenggongjilv;
    public UILabel haoyoufuzhu;
    public UILabel fuzhuxiaoguo;
    public UISprite equip;

    //记录
    public int type;
    public int hero_id; //界面
    public int role_hero_id; //英雄表ID
    public int equip_id;
    /// <summary>
    /// Set true by set_strengthen, and set false by setequipment only when all four slots are
    /// empty.
    /// </summary>
    public bool can_upgrade;
    public int strength_level;
    public bool strength_max;

    public void SetHeroCount(Dictionary<int, CHero> _list)//设置英雄列表
    {
        Transform wj = transform.FindChild("General_UI");
        if (wj == null) { Debug.LogWarning("asdfsadfasfsadfasdfsadf"); return; }
        wj.GetComponent<WJ_head_List>().Set_head_List(_list);
    }

    /// <summary>
    /// Level 5 shows "Lv5", with "Lv6" in blue as the next level; at 100 or above, new_level keeps
    /// its previous text. Types 1 to 4 show attack, defense, life or fight_speed as a percent (0.5
    /// gives "50%"); any other type leaves yuanshishuxing unchanged.
    /// </summary>
    public void Setequip_info(CitemInfo item, int type)
    {


        string texyt_color = _System.pubElemt.GetQuali_Color(item.quality);
        name.text = texyt_color + item.name.ToString();
        Tools equ = _System.dateBase.toolinfo[item.toolIndexName];

        equip.spriteName = equ.tu_name;
        equip.enabled = true;
        strength_level = item.strengthenLevel;
        qianghuadengji.text = "Lv" + strength_level.ToString();
        if (strength_level < 100)
        {
            new_level.text = "Lv[00aeef]" + (strength_level + 1).ToString();
        }
        switch (type)
        {
            case 1:
                yuanshishuxing.text = "攻擊[00aeef]+" + item.attack.ToString();
                break;
            case 2:
                yuanshishuxing.text = "防御[00aeef]+" + item.defense.ToString();
                break;
            case 3:
                yuanshishuxing.text = "血量[00aeef]+" + item.life.ToString();
                break;
            case 4:
                yuanshishuxing.text = "戰意[00aeef]+" + (item.fight_speed * 100d).ToString() + "%";
                break;
        }
        equip_id = item.myToolId;
    }

    void get_hero_equipment(ISFSObject equipments)
    {
        for (int i = 1; i < 5; i++)
        {
            if (equipments.GetSFSObject(i.ToString()) != null)
            {
                ISFSObject value = equipments.GetSFSObject(i.ToString());
            }
        }
    }


    /// <summary>
    /// Slots 1 to 4 map to weapon, fangju, jewelry1 and jewelry2. A filled slot enables its sprite
    /// and collider, sets its icon and passes the id to SBFClick; an empty slot disables both, so
    /// it cannot be clicked. can_upgrade is only lowered when every slot is empty and is otherwise
    /// left as it was.
    /// </summary>
    public void setequipment(heroequip eq, int id)
    {
        if (eq.equipments[1] != null)
        {
            weapon.enabled = true;
            weapon.transform.collider.enabled = true;
            Tools equ = _System.dateBase.toolinfo[eq.equipments[1].toolIndexName];
            weapon.spriteName = equ.tu_name;
            SBFClick sc = weapon.transform.GetComponent<SBFClick>();
            sc.SetId(id);
        }
        else
        {
            weapon.enabled = false;
            weapon.transform.collider.enabled = false;
        }

        if (eq.equipments[2] != null)
        {
            fangju.enabled = true;
            fangju.transform.collider.enabled = true;
            Tools equ = _System.dateBase.toolinfo[eq.equipments[2].toolIndexName];
            fangju.spriteName = equ.tu_name;
            SBFClick sc = fangju.transform.GetComponent<SBFClick>();
            sc.SetId(id);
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
            Tools equ = _System.dateBase.toolinfo[eq.equipments[3].toolIndexName];
            jewelry1.spriteName = equ.tu_name;
            SBFClick sc = jewelry1.transform.GetComponent<SBFClick>();
            sc.SetId(id);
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
            Tools equ = _System.dateBase.toolinfo[eq.equipments[4].toolIndexName];
            jewelry2.spriteName = equ.tu_name;
            SBFClick sc = jewelry2.transform.GetComponent<SBFClick>();
            sc.SetId(id);
        }
        else
        {
            jewelry2.enabled = false;
            jewelry2.transform.collider.enabled = false;
        }
        if (!weapon.enabled && !fangju.enabled && !jewelry1.enabled && !jewelry2.enabled)
        { can_upgrade = false; }

    }

    /// <summary>
    /// Compares the level label with "Lv100". Setequip_info writes "Lv" plus the level, so this
    /// compares against that exact text.
    /// </summary>
    public bool equip_100()
    {
        // Sets the button sprite grey at Lv100 and yellow otherwise; unlike can_up_grade, it
        // leaves the collider alone.
        UISprite button = base.transform.FindChild("up_grade").FindChild("Background").GetComponent<UISprite>();
        if (qianghuadengji.text == "Lv100")
        {
            button.spriteName = "btn_grey0";
            return true;
        }
        button.spriteName = "btn_yellow0";
        return false;
    }

    /// <summary>
    /// Type 0 means no slot and returns at once. Setequip_info must run before equip_100, because
    /// it writes the level label that equip_100 checks; at max level, no strengthen request goes
    /// out.
    /// </summary>
    public void choose_equip(heroequip eq, int _type)
    {
        if (_type == 0)
        {
            return;
        }
        type = _type;
        Setequip_info(eq.equipments[_type], _type);
        //xiaoguo
        eq_choose(_type);
        //button
        if (equip_100())
            return;
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", eq.equipments[_type].myToolId);
        _System.netWorld.Sendqestion("Blacksmith.strengthen", p, false);
    }

    /// <summary>
    /// Uses the type stored by the last choose_equip. qianghuaxiaoguo is a CitemInfo holding the
    /// bonus values, and only the stat that matches type is shown.
    /// </summary>
    public void set_strengthen(QHDate qh)
    {
        qh_cost = qh.cost;
        qianghuafeiyong.text = qh_cost.ToString() + "銀兩";
        chenggongjilv.text = qh.success.ToString() + "%";
        haoyoufuzhu.text = qh.frind_info;
        fuzhuxiaoguo.text = qh.effect;
        switch (type)
        {
            case 1:
                qianghuaxiaoguo.text = "攻擊[00aeef]+" + qh.qianghuaxiaoguo.attack;
                break;
            case 2:
                qianghuaxiaoguo.text = "防御[00aeef]+" + qh.qianghuaxiaoguo.defense;
                break;
            case 3:
                qianghuaxiaoguo.text = "血量[00aeef]+" + qh.qianghuaxiaoguo.life;
                break;
            case 4:
                qianghuaxiaoguo.text = "戰意[00aeef]+" + (qh.qianghuaxiaoguo.fight_speed * 100d + "%");
                break;
        }
        can_upgrade = true; ;
    }

    /// <summary>
    /// Returns early if the requested frame is already shown, so the tween is not restarted when
    /// the same slot is picked again. Otherwise it hides all frames and tweens and enables only the
    /// one for type; a type outside 1 to 4 leaves all of them hidden.
    /// </summary>
    public void eq_choose(int type)
    {
        UISprite weapon_frame = weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite fangju_frame = fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite jewelr1_frame = jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite jewelr2_frame = jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        TweenScale weapon_tween = weapon_frame.GetComponent<TweenScale>();
        TweenScale fangju_tween = fangju_frame.GetComponent<TweenScale>();
        TweenScale jewelry1_tween = jewelr1_frame.GetComponent<TweenScale>();
        TweenScale jewelry2_tween = jewelr2_frame.GetComponent<TweenScale>();

        if ((type == 1 && weapon_frame.enabled) || (type == 2 && fangju_frame.enabled) || (type == 3 && jewelr1_frame.enabled) || (type == 4 && jewelr2_frame.enabled))
        {
            return;
        }
        weapon_frame.enabled = false;
        fangju_frame.enabled = false;
        jewelr1_frame.enabled = false;
        jewelr2_frame.enabled = false;

        weapon_tween.enabled = false;
        fangju_tween.enabled = false;
        jewelry1_tween.enabled = false;
        jewelry2_tween.enabled = false;

        switch (type)
        {
            case 1:
                weapon_frame.enabled = true;
                weapon_tween.enabled = true;
                break;
            case 2:
                fangju_frame.enabled = true;
                fangju_tween.enabled = true;
                break;
            case 3:
                jewelr1_frame.enabled = true;
                jewelry1_tween.enabled = true;
                break;
            case 4:
                jewelr2_frame.enabled = true;
                jewelry2_tween.enabled = true;
                break;
        }


    }

    /// <summary>
    /// Hides all frames and tweens and empties every label; qh_cost, type and can_upgrade keep
    /// their values.
    /// </summary>
    public void clear_tx()
    {
        UISprite weapon_frame = weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite fangju_frame = fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite jewelr1_frame = jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite jewelr2_frame = jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();

        TweenScale weapon_tween = weapon_frame.GetComponent<TweenScale>();
        TweenScale fangju_tween = fangju_frame.GetComponent<TweenScale>();
        TweenScale jewelry1_tween = jewelr1_frame.GetComponent<TweenScale>();
        TweenScale jewelry2_tween = jewelr2_frame.GetComponent<TweenScale>();

        weapon_tween.enabled = false;
        fangju_tween.enabled = false;
        jewelry1_tween.enabled = false;
        jewelry2_tween.enabled = false;

        weapon_frame.enabled = false;
        fangju_frame.enabled = false;
        jewelr1_frame.enabled = false;
        jewelr2_frame.enabled = false;

        name.text =string.Empty;
        qianghuadengji.text = string.Empty;
        new_level.text = string.Empty;
        yuanshishuxing.text = string.Empty;
        qianghuaxiaoguo.text = string.Empty;
        qianghuafeiyong.text = string.Empty;
        equip.enabled = false;
        chenggongjilv.text = string.Empty;
        haoyoufuzhu.text = string.Empty;
        fuzhuxiaoguo.text = string.Empty;
    }

    /// <summary>
    /// If qh_cost is above the assets (cast to int), it returns without touching the button, which
    /// keeps its earlier state; for example, cost 500 with assets 300 changes nothing. Otherwise
    /// can_up gives a yellow button with the collider on, or a grey button with it off.
    /// </summary>
    public void can_up_grade(bool can_up)
    {
        long my_assets = _System.gamedate.GetMainDate().assets;

        if (qh_cost > (int)my_assets)
        {
            return;
        }
        UISprite button = base.transform.FindChild("up_grade").FindChild("Background").GetComponent<UISprite>();
        if (can_up)
        {
            button.spriteName = "btn_yellow0";
            button.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            button.spriteName = "btn_grey0";
            button.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }

    }

    /// <summary>
    /// Data holder passed to set_strengthen: the bonus item, success percent, cost and two display
    /// strings.
    /// </summary>
    public class QHDate
    {
        public CitemInfo qianghuaxiaoguo;
        public int success;
        public int cost;
        public string frind_info;
        public string effect;
    }

}
