/*
 * Drives an equipment upgrade screen for the first hero in the list. It shows the hero's four
 * equipment slots, a before panel for the chosen item, an after panel with the result and required
 * materials, and an upgrade button. SetStart resets the screen, fills the hero head list, shows
 * hero 0's slots and picks the first filled slot through choose_eq. choose_equip fills the before
 * panel and, for items below quality 4, greys the button and sends a Blacksmith.castMetal request.
 * Set_castMetaLinfo fills the after panel from a ZZDate and turns the button back on.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
public class ZZManager : MonoBehaviour
{
    /// <summary>
    /// Result of an upgrade query: the item it would produce, the materials it needs, its cost, and
    /// a text shown in area.
    /// </summary>
    public class ZZDate
    {
        public CitemInfo aftEquipment;
        public cailiao[] cailiaos;
        public int cost;
        public string info;
		public int cailiao_id;
    }
    /// <summary>
    /// One required material: how many are needed and how many are held, compared in setcailiao.
    /// </summary>
    public class cailiao
    {
        public string name;
        public int requireCount;
        public int count;
    }
    public ZZDate save_cailiao = null;
	public int hero_id = 0;
    public int role_hero_id = 0;
    public int equip_id = 0;
    public UISprite weapon;
    public UISprite fangju;
    public UISprite jewelry1;
    public UISprite jewelry2;
    public UISprite b_tx;
    public UISprite a_tx;
    public UILabel b_name;
    public UILabel a_name;
    public UILabel b_str_level;
    public UILabel a_str_level;
    public UILabel b_shuxing;
    public UILabel a_shuxing;
    public UILabel cailiao_name1;
    public UILabel cailiao_num1;
    public UILabel cailiao_name2;
    public UILabel cailiao_num2;
    public UILabel cailiao_name3;
    public UILabel cailiao_num3;
    public UILabel cailiao_name4;
    public UILabel cailiao_num4;
    /// <summary>
    /// Slot index of the shown item; Set_castMetaLinfo uses it to pick which stat to show for the
    /// result.
    /// </summary>
    public int type = 0;
    public string after_toolindexname;
    public UISprite change_sp;
    public bool can_dz=false;
    [SerializeField]
    UILabel area;
    /// <summary>
    /// Strength level of the item in the before panel, compared with the result's level to tag a
    /// lower level.
    /// </summary>
    public int save_level;
    /// <summary>
    /// -1 while nothing is shown; clear_b_tx puts it back to -1.
    /// </summary>
    public int cost=-1;
    void Awake()
    {
        // With an empty hero list nothing is set up here, and SetStart must be called later.
        if(UISystemManager.uiManager.sbfUI.get_hero_list().Count == 0)
        {
            return;
        }
        SetStart();
    }
    public void SetStart()
    {
        Dictionary<int, CHero> _list = UISystemManager.uiManager.sbfUI.get_hero_list();
        // The button starts disabled; setequipment and choose_equip may turn it on or off again in
        // that order.
        can_DZ(false);
        SetHeroCount(_list);
        hero_id = 0;
        heroequip eq = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(hero_id);
        equip_id = 0;
        clear_tx();
        clear_choose_tx();
        setequipment(eq, hero_id);
        // choose_eq is given the equipment of hero 0, the id just stored in hero_id.
        choose_eq(eq);
        Transform _chooseP = transform.FindChild("general_list");

        // Highlights the first head in the hero list to match hero 0.
        _chooseP.GetComponent<WJ_head_List>().Set_Head_Choose(_chooseP.FindChild("Panel").GetChild(0));
    }
    /// <summary>
    /// Picks the first filled slot in the order weapon, armor, jewelry, second jewelry. If all four
    /// are empty it returns and leaves type, equip_id and the panels unchanged.
    /// </summary>
    public void choose_eq(heroequip h)
    {
        int _type=0;
        if (h.equipments[(int)equipmentType.WEAPON_TYPE] != null)
        {
            _type = (int)equipmentType.WEAPON_TYPE;
        }
        else
            if (h.equipments[(int)equipmentType.ARMOR_TYPE] != null)
            {
                _type = (int)equipmentType.ARMOR_TYPE;
            }
            else
                if (h.equipments[(int)equipmentType.JEWELRY_TYPE] != null)
                {
                    _type = (int)equipmentType.JEWELRY_TYPE;
                }
                else
                    if (h.equipments[(int)equipmentType.JEWELRY_TYPE2] != null)
                    {
                        _type = (int)equipmentType.JEWELRY_TYPE2;
                    }
                    else
                    {
                        return;
                    }
        type = _type;
        // equip_id must be set before choose_equip, because the network request reads the field.
        equip_id = h.equipments[_type].myToolId;
        choose_equip(h, _type);
    }
    /// <summary>
    /// The request sends the fields equip_id and hero_id, not eq, so they must already match the
    /// item. Items of quality 4 or higher send nothing, clear the after panel and leave the button
    /// as it was.
    /// </summary>
    public void choose_equip(heroequip eq,int _type)
    {
        Setequip_info(eq.equipments[_type],_type);
        // The button stays grey until Set_castMetaLinfo turns it back on.
        if (eq.equipments[_type].quality < 4)
        {
            can_DZ(false);
            SFSObject sfsObject = new SFSObject();
            sfsObject.PutInt("myToolId", equip_id);
            sfsObject.PutInt("heroId", hero_id);
            _System.netWorld.Sendqestion("Blacksmith.castMetal", sfsObject);
        }
        else
        {
            clear_a_tx();
        }
        eq_choose(_type);
    }
    /// <summary>
    /// Get_cailiao returns whatever was last stored here, or null before any call.
    /// </summary>
    public void Set_cailiao(ZZDate zzdate)
    {
        save_cailiao = zzdate;
    }
    public ZZDate Get_cailiao(ZZDate zzdate)
    {
        if (save_cailiao == null)
        {
            return null;
        }
        return save_cailiao;
    }
    public void SetHeroCount(Dictionary<int, CHero> _list)
    {
        Transform _chooseP = transform.FindChild("general_list");
        // Without a general_list child the head list is not filled.
        if (_chooseP == null)
        {
            return;
        }
        _chooseP.GetComponent<WJ_head_List>().Set_head_List(_list);
    }
    /// <summary>
    /// Fills the before panel from the tool table entry for item.toolIndexName, which must exist or
    /// the lookup throws.
    /// </summary>
    public void Setequip_info(CitemInfo item, int type)
    {
        Tools infoTool = _System.dateBase.toolinfo[item.toolIndexName];
        if (!b_tx.enabled)
        {
            b_tx.enabled = true;
        }
        b_tx.spriteName = infoTool.tu_name;
        string qualiColor = _System.pubElemt.GetQuali_Color(item.quality);
        // The quality names are indexed from zero while the tool table's quality starts at 1, so
        // quality 3 reads index 2. The colour comes from the item's own quality, the name from the
        // table's.
        b_name.text = qualiColor + item.name.ToString() + "(" + (_System.pubElemt.GetQualyName())[infoTool.quality - 1] + ")";
        // Saved so Set_castMetaLinfo can compare the result's level with this one.
        save_level = item.strengthenLevel;
        b_str_level.text = "Lv" + save_level.ToString();
        // Only the stat that matches the slot is shown; an unknown type leaves the old text.
        switch (type)
        {
            case (int)equipmentType.WEAPON_TYPE:
                b_shuxing.text = "攻擊" + "[00aeef]+" + item.attack.ToString();
                break;
            case (int)equipmentType.ARMOR_TYPE:
                b_shuxing.text = "防御" + "[00aeef]+" + item.defense.ToString();
                break;
            case (int)equipmentType.JEWELRY_TYPE:
                b_shuxing.text = "血量" + "[00aeef]+" + item.life.ToString();
                break;
            case (int)equipmentType.JEWELRY_TYPE2:
                // fight_speed is shown multiplied by 100 with a percent sign.
                b_shuxing.text = "戰意" + "[00aeef]+" + item.fight_speed * 100d + "%";
                break;
        }
    }
    /// <summary>
    /// Fills the after panel and the material rows from zzdate and enables the button. It relies on
    /// type and save_level from the earlier choose_equip and Setequip_info for the same item.
    /// </summary>
    public void Set_castMetaLinfo(ZZDate zzdate)
    {
        Set_cailiao(zzdate);
        after_toolindexname = zzdate.aftEquipment.toolIndexName;
        Debug.Log(zzdate.cost);
        cost = zzdate.cost;
        can_DZ(true);
        Tools infoTool2 = _System.dateBase.toolinfo[zzdate.aftEquipment.toolIndexName];
        if (!a_tx.enabled)
        {
            a_tx.enabled = true;
        }

        a_tx.spriteName = infoTool2.tu_name;
        string color = _System.pubElemt.GetCol()[(int)col.green];
        string qualiColor = _System.pubElemt.GetQuali_Color(zzdate.aftEquipment.quality);
        a_name.text = qualiColor + zzdate.aftEquipment.name.ToString() + "(" + (_System.pubElemt.GetQualyName())[infoTool2.quality - 1] + ")";
        int a_level = zzdate.aftEquipment.strengthenLevel;
        string zheng_fu=string.Empty;
        // A lower level than the current item gets a colour tag; for example save_level 10 and
        // result level 8 gives "Lv[ff2222]8". An equal or higher level gets no tag.
        if(a_level < save_level)
        {
            zheng_fu = "[ff2222]";
        }
        a_str_level.text = "Lv" +zheng_fu + a_level.ToString();
        area.text = "[00CC00]" + zzdate.info;
        switch (type)
        {
            case (int)equipmentType.WEAPON_TYPE:
                a_shuxing.text = "攻擊" + "[00aeef]+" + zzdate.aftEquipment.attack.ToString();
                break;
            case (int)equipmentType.ARMOR_TYPE:
                a_shuxing.text = "防御" + "[00aeef]+" + zzdate.aftEquipment.defense.ToString();
                break;
            case (int)equipmentType.JEWELRY_TYPE:
                a_shuxing.text = "血量" + "[00aeef]+" + zzdate.aftEquipment.life.ToString();
                break;
            case (int)equipmentType.JEWELRY_TYPE2:
                a_shuxing.text = "戰意" + "[00aeef]+" + zzdate.aftEquipment.fight_speed * 100d + "%";
                break;
        }
        setcailiao(zzdate);
    }
    /// <summary>
    /// Row i goes into the child named "cailiao" + (i + 1), so the screen needs as many such
    /// children as there are materials or FindChild returns null. An empty array changes nothing,
    /// so earlier rows stay as they were.
    /// </summary>
    public void setcailiao(ZZDate zzdate)
    {
        if (zzdate.cailiaos.Length > 0)
        {
            for (int i = 0; i < zzdate.cailiaos.Length; i++)
            {
                UILabel cailiao_name_label = transform.FindChild("cailiao" + (i + 1).ToString()).FindChild("name").GetComponent<UILabel>();
                cailiao_name_label.text = zzdate.cailiaos[i].name;
                UILabel cailiao_num_label = transform.FindChild("cailiao" + (i + 1).ToString()).FindChild("num").GetComponent<UILabel>();
                
                // Held below required is tagged red, otherwise green, and [-] ends the tag; count
                // 2 of 5 gives "([ff2222]2[-]/5)".
                if(zzdate.cailiaos[i].count<zzdate.cailiaos[i].requireCount)
                    cailiao_num_label.text = "(" + "[ff2222]" + zzdate.cailiaos[i].count+"[-]"+ "/" + zzdate.cailiaos[i].requireCount + ")";
                else
                    cailiao_num_label.text = "(" + "[00CC00]" + zzdate.cailiaos[i].count + "[-]" + "/" + zzdate.cailiaos[i].requireCount + ")";
            }
        }
    }
    /// <summary>
    /// Shows each filled slot's icon and enables its collider, tagging its SBFClick with id. An
    /// empty slot is hidden and its collider turned off so it cannot be clicked. The button and
    /// can_dz are enabled if at least one slot is shown.
    /// </summary>
    public void setequipment(heroequip eq, int id)
    {

        if (eq.equipments[(int)equipmentType.WEAPON_TYPE] != null)
        {
            weapon.enabled = true;
            weapon.transform.collider.enabled = true;
            Tools infoTool = _System.dateBase.toolinfo[eq.equipments[(int)equipmentType.WEAPON_TYPE].toolIndexName];
            weapon.spriteName = infoTool.tu_name;
            SBFClick scp = weapon.transform.GetComponent<SBFClick>();
            scp.SetId(id);
        }
        else
        {
            weapon.enabled = false;
            weapon.transform.collider.enabled = false;
        }
        if (eq.equipments[(int)equipmentType.ARMOR_TYPE] != null)
        {
            fangju.enabled = true;
            fangju.transform.collider.enabled = true;
            Tools infoTool = _System.dateBase.toolinfo[eq.equipments[(int)equipmentType.ARMOR_TYPE].toolIndexName];
            fangju.spriteName = infoTool.tu_name;
            SBFClick scp = fangju.transform.GetComponent<SBFClick>();
            scp.SetId(id);
        }
        else
        {
            fangju.enabled = false;
            fangju.transform.collider.enabled = false;
        }

        if (eq.equipments[(int)equipmentType.JEWELRY_TYPE] != null)
        {
            jewelry1.enabled = true;
            jewelry1.transform.collider.enabled = true;
            Tools infoTool = _System.dateBase.toolinfo[eq.equipments[(int)equipmentType.JEWELRY_TYPE].toolIndexName];
            jewelry1.spriteName = infoTool.tu_name;
            SBFClick scp = jewelry1.transform.GetComponent<SBFClick>();
            scp.SetId(id);
        }
        else
        {
            jewelry1.enabled = false;
            jewelry1.transform.collider.enabled = false;
        }
        if (eq.equipments[(int)equipmentType.JEWELRY_TYPE2] != null)
        {
            jewelry2.enabled = true;
            jewelry2.transform.collider.enabled = true;
            Tools infoTool = _System.dateBase.toolinfo[eq.equipments[(int)equipmentType.JEWELRY_TYPE2].toolIndexName];
            jewelry2.spriteName = infoTool.tu_name;
            SBFClick scp = jewelry2.transform.GetComponent<SBFClick>();
            scp.SetId(id);
        }
        else
        {
            jewelry2.enabled = false;
            jewelry2.transform.collider.enabled = false;
        }
        if (weapon.enabled || fangju.enabled || jewelry1.enabled || jewelry2.enabled)
        {
            can_DZ(true);
            can_dz = true;
        }
        else
        {
            can_DZ(false);
            can_dz = false;
        }
    }
    /// <summary>
    /// If the requested slot is already highlighted nothing changes. Otherwise all four highlights
    /// are cleared and only that slot's is turned on; an unknown type leaves all four off.
    /// </summary>
    public void eq_choose(int type)
    {
        UISprite eq1 = weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq2 = fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq3 = jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq4 = jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        if ((type == (int)equipmentType.WEAPON_TYPE && eq1.enabled) || (type == (int)equipmentType.ARMOR_TYPE && eq2.enabled) ||
            (type == (int)equipmentType.JEWELRY_TYPE && eq3.enabled) || (type == (int)equipmentType.JEWELRY_TYPE2 && eq4.enabled))
        {
            return;
        }
        else
        {
            eq1.enabled = false;
            eq2.enabled = false;
            eq3.enabled = false;
            eq4.enabled = false;
            switch (type)
            {
                case (int)equipmentType.WEAPON_TYPE:
                    eq1.enabled = true;
                    break;
                case (int)equipmentType.ARMOR_TYPE:
                    eq2.enabled = true;
                    break;
                case (int)equipmentType.JEWELRY_TYPE:
                    eq3.enabled = true;
                    break;
                case (int)equipmentType.JEWELRY_TYPE2:
                    eq4.enabled = true;
                    break;
            }
        }
    }
    public void clear_tx()
    {
        clear_a_tx();
        clear_b_tx();
    }
    public void clear_b_tx()
    {
        // Resetting cost here means a stale price is not kept once the before panel is cleared.
        b_tx.enabled = false;
        b_name.text = string.Empty;
        b_str_level.text = string.Empty;
        b_shuxing.text = string.Empty;
        cost = -1;
    }
    public void clear_a_tx()
    {
        a_tx.enabled = false;
        a_name.text = string.Empty;
        a_str_level.text = string.Empty;
        a_shuxing.text = string.Empty;
        cailiao_name1.text = string.Empty;
        cailiao_num1.text = string.Empty;
        cailiao_name2.text = string.Empty;
        cailiao_num2.text = string.Empty;
        cailiao_name3.text = string.Empty;
        cailiao_num3.text = string.Empty;
        cailiao_name4.text = string.Empty;
        cailiao_num4.text = string.Empty;
        // area holds the result's info text from Set_castMetaLinfo.
        area.text = string.Empty;
    }
    public void clear_choose_tx()
    {
        UISprite eq1 = weapon.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq2 = fangju.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq3 = jewelry1.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        UISprite eq4 = jewelry2.transform.parent.FindChild("Choose").GetComponent<UISprite>();
        eq1.enabled = false;
        eq2.enabled = false;
        eq3.enabled = false;
        eq4.enabled = false;
    }
    /// <summary>
    /// Swaps the sprite and turns the BoxCollider on or off, so a grey button cannot be clicked. It
    /// does not update can_dz.
    /// </summary>
    public void can_DZ(bool can_up)
    {
        UISprite dz_btn = transform.FindChild("DZ_UI").FindChild("Background").GetComponent<UISprite>();
        if (can_up)
        {
            dz_btn.spriteName = "btn_yellow0";
            dz_btn.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            dz_btn.spriteName = "btn_grey0";
            dz_btn.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
