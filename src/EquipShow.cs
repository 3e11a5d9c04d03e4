/*
 * Builds a timed popup that shows one piece of equipment from the visit-compare screen and then
 * removes itself. Awake starts SetDesTime, which fills the labels through setInfo, waits three
 * seconds, clears the compare screen's saved equipment and choose state, and destroys the popup.
 * setInfo writes the name, description, main stat, level and awakening text. It then fills rows
 * under area in order for extra stats, fengmo stats and holes, and moves the line, the description
 * and the background down to fit. The helper methods turn stat sets into coloured label text and
 * return an empty string when nothing applies, which is how setInfo decides to skip a row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
public class EquipShow : MonoBehaviour
{
    public UILabel name;
    public UILabel info;
    public Transform area;
    public UILabel shuxing ;
    public UILabel lv;
    public UILabel awake;
    [SerializeField]
    Transform line;
    [SerializeField]
    Transform bg;
    /// <summary>
    /// Height added for each row filled under area before the hole row; setInfo multiplies it by
    /// the number of such rows.
    /// </summary>
    public int bg_size;

    /// <summary>
    /// Height of one hole line; each hole beyond the first pushes the line and description down and
    /// grows the background by this amount.
    /// </summary>
    public int fontsize = 24;
    /// <summary>
    /// Set at the end of setInfo so any later call returns at once and the relative position shifts
    /// are not applied a second time.
    /// </summary>
    bool have_setInfo = false;

    void Awake()
    {

        // setInfo runs synchronously inside this call, because a coroutine executes up to its
        // first yield when it is started.
        StartCoroutine(SetDesTime());
    }

    void Start()
    {
    }
    public IEnumerator SetDesTime()
    {
        setInfo(UISystemManager.uiManager.visitCompareUI.equip_save);

        yield return new WaitForSeconds(3);
        // The compare screen may be gone after the three-second wait, so it is checked here; the
        // popup is destroyed either way.
        if (UISystemManager.uiManager.visitCompareUI != null)
        {
            UISystemManager.uiManager.visitCompareUI.equip_save = null;
            UISystemManager.uiManager.visitCompareUI.ResetChooseState();
        }
        UISystemManager.uiManager.DestroyResources(gameObject.transform.gameObject);
    }

    /// <summary>
    /// Fills the labels once from equip; display strings use bracketed hex colour tags, and [-]
    /// ends a colour.
    /// </summary>
    public void setInfo(CitemInfo equip)
    {
        if (have_setInfo == true) return;

        string quali_color = _System.pubElemt.GetQuali_Color(equip.quality);       
        // change_weapon returns an empty string, so the name is just the quality colour, the item
        // name and a black tag.
        name.text = quali_color + equip.name.ToString()+"[000000]"+change_weapon(equip.subtype);

        info.text = equip.tooDesc;

        // Picks the main stat by subtype: for example, subtype 9 gives 2, so the defence line is
        // shown; a result of 0 matches no case and leaves shuxing unchanged.
        int bb_type = get_bb_equip_type(equip);

        switch(bb_type)
        {
            case 1:
                shuxing.text = MutliLanguage.GetText("comm_attr_attack_long") + "[00aeef]+" + equip.attack + "[-]";
                break;
            case 2:
                shuxing.text = MutliLanguage.GetText("comm_attr_defense_long") + "[00aeef]+" + equip.defense + "[-]";
                break;
            case 3:
                shuxing.text = MutliLanguage.GetText("comm_attr_hitPoint_long") + "[00aeef]+" + equip.life + "[-]";
                break;
            case 4:
                // Speed is stored as a fraction, so 0.15 shows as +15%.
                shuxing.text = MutliLanguage.GetText("comm_attr_fight_speed_long") + "[00aeef]+" + (equip.fight_speed * 100) + "%[-]";
                break;
         
        }
        lv.text = "Lv" + equip.strengthenLevel.ToString();
        // A negative awake level matches neither branch and leaves awake as it was.
        if (equip.awakeLevel > 0)
        {
            string addValue = string.Empty;
            if (equip.awakenStrengthenLevel > 0)
            {
                addValue = "(+" + equip.awakenStrengthenLevel.ToString() + ")";
            }
            awake.text = "[FF5A00]"+MutliLanguage.GetText("comm_equipment_awake_level", equip.awakeLevel.ToString()) +addValue;
        }
        else if (equip.awakeLevel == 0)
        {
            awake.text = "[000000]" + MutliLanguage.GetText("comm_equipment_sleep") ;
        }


        // i is the next child of area to fill; each row that is shown takes one child and moves i
        // on, so with both extra and fengmo rows present the hole row lands on child 3.
        int i = 1;
        //附加属性
        string addOn = strengvalue(equip.externalValues);
        if (addOn != String.Empty)
        {
            Transform areaTrans1 = area.GetChild(i);i++;
            areaTrans1.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("bag_text_equipment_add_attr_external");
            areaTrans1.FindChild("value").GetComponent<UILabel>().text = addOn;
			areaTrans1.FindChild("value").GetComponent<UILabel>().AutoSize_oneLine=true;
        }
        //封魔属性
        addOn = fengmovalue(equip.fengmoValues);
        if (addOn != String.Empty)
        {
            addOn = addOn+"  ("+MutliLanguage.GetText("palace_code_windowmanager_hero_level", equip.fengmoLevel.ToString()) + ")";
            Transform areaTrans1 = area.GetChild(i); i++;
            areaTrans1.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("palace_code_windowmanager_fengmo");
            areaTrans1.FindChild("value").GetComponent<UILabel>().text = addOn;
        }
        //孔的属性
        int yushi_y = 0;
        // The hole row uses child i without advancing i, so i-1 still counts the rows above it for
        // the offset below.
        if (equip.holeCount > 0)
        {
            //玉石信息
            Transform areaTrans1 = area.GetChild(i);
            areaTrans1.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("palace_code_windowmanager_yushi");
            UILabel yushi = areaTrans1.FindChild("value").GetComponent<UILabel>();
            string yushi_text = string.Empty;
            {
                yushi_text = string.Empty;
                yushi_y = equip.holeCount;
                for (int j = 0; j < yushi_y; j++)
                {
                    // holes must hold at least holeCount entries; a null entry is shown as an
                    // empty hole.
                    if (equip.holes[j] != null)
                    {
                        // sub_plus colours the description from its first plus sign; every hole
                        // ends with a newline, so holeCount lines are written.
                        yushi_text += "[6C6C6C]" + MutliLanguage.GetText("palace_code_windowmanager_hole", (j + 1) + "") + "[-]  " + sub_plus(equip.holes[j].tooDesc) + "(" + equip.holes[j].name + ")[-]\n";
                    }
                    else
                    {
                        yushi_text += ("[6C6C6C]" + MutliLanguage.GetText("palace_code_windowmanager_hole", (j + 1) + "") + "[-]  " + MutliLanguage.GetText("palace_code_windowmanager_have_no_stone") + "\n");
                    } 
                }

                yushi.text = yushi_text;
            }
        }
        if (yushi_y > 0)//设置位置
        {
            // The first hole line fits in the row's base height, and only the extra lines shift
            // things. Example: with 3 holes, fontsize 24 and two rows above (i is 3, addY is 2 *
            // bg_size), line and info move down 48 + 2 * bg_size.
            yushi_y--;
            int addY = 0;
            if (i > 1)
            {
               addY += bg_size*(i-1);
            }
            Vector3 line_pos = line.localPosition;
            line.localPosition = new Vector3(line_pos.x, line_pos.y - yushi_y * (fontsize) - addY, line_pos.z);

            Transform info_trans = info.transform;
            Vector3 info_pos = info_trans.localPosition;
            info_trans.localPosition = new Vector3(info_pos.x, info_pos.y - yushi_y * (fontsize) - addY, info_pos.z);

            // A description longer than 17 characters adds one more font line to the background
            // only, after line and info have already been moved.
            if (info.text.Length > 17) //超过了两行
            {
                addY += fontsize;
            }


            Vector3 bg_scale = bg.localScale;
            bg.localScale = new Vector3(bg_scale.x, bg_scale.y + yushi_y * (fontsize) + addY, bg_scale.z);
        }
        // The panel is turned on only after every label and position is final.
        transform.GetComponent<UIPanel>().enabled = true;

        have_setInfo = true;
    }

    // 1 武 2 防 3 血 4 速
    public  int get_bb_equip_type(CitemInfo item)
	{
		// Subtypes below 8, negatives included, give 1; 8 and 9 give 2; 10 gives 3; 11 gives 4;
		// anything higher gives 0.
		if (item.subtype <8) {
			return 1;
		}
		if (item.subtype <10) {
			return 2;
		}
		if (item.subtype == 10) {
			return 3;
		}
		if (item.subtype ==11) {
			return 4;
		}

		return 0;
	}
    /// <summary>
    /// Returns an empty string for any input, so nothing is appended to the name.
    /// </summary>
    private string change_weapon(int i)
    {
		return string.Empty;
    }

    /// <summary>
    /// Example: "Attack+50" becomes "Attack[00aeef]+50[-]". Text without a plus comes back
    /// unchanged, and null or empty text gives an empty string.
    /// </summary>
    private string sub_plus(string des)
    {

        if (des == string.Empty || des == null)
        {
            return string.Empty;
        }
        int index = des.IndexOf("+");
        if (index < 0)
        {
            return des;
        }
        string str = des;
        str = str.Insert(index, "[00aeef]") + "[-]";
        return str;
        
    }


    /// <summary>
    /// The else-if chain returns only the first positive stat in this order; rates are shown as
    /// percentages.
    /// </summary>
    private string fengmovalue(CitemInfo fengmovalues)
	{
		//血
		string value=string.Empty;
			// Flat stats are cast to int, so 35.8 shows as +35. When no stat is positive the
			// result is empty, and setInfo then skips the fengmo row.
			if (fengmovalues.life>0)
			{
				value= MutliLanguage.GetText("comm_attr_hitPoint_long")+"[00aeef]+"+(int)fengmovalues.life+"[-]";
			}
		else
			if(fengmovalues.attack>0)
			{
			value= MutliLanguage.GetText("comm_attr_attack_long")+"[00aeef]+"+(int)fengmovalues.attack+"[-]";
			}
		else
			if(fengmovalues.defense>0)
			{
				value= MutliLanguage.GetText("comm_attr_defense_long")+"[00aeef]+"+(int)fengmovalues.defense+"[-]";
			}
		else
			if(fengmovalues.power>0)
			{
				value= MutliLanguage.GetText("comm_attr_power_long")+"[00aeef]+"+(int)fengmovalues.power+"[-]";
			}
		else
			if(fengmovalues.command>0)
			{
				value= MutliLanguage.GetText("comm_attr_command_long")+"[00aeef]+"+(int)fengmovalues.command+"[-]";
			}
		else
			if(fengmovalues.intelligence>0)
			{
				value= MutliLanguage.GetText("comm_attr_intelligence_long")+"[00aeef]+"+(int)fengmovalues.intelligence+"[-]";
			}
		else
			if(fengmovalues.hitrate>0)
			{
				value= MutliLanguage.GetText("comm_attr_hitRate_twoWord")+"[00aeef]+"+fengmovalues.hitrate*100+"%[-]";
			}
		else
			if(fengmovalues.critrate>0)
			{
				value= MutliLanguage.GetText("comm_attr_critRate_twoWord")+"[00aeef]+"+fengmovalues.critrate*100+"%[-]";
			}
		else
			if(fengmovalues.dodgerate>0)
			{
				value= MutliLanguage.GetText("comm_attr_dodgeRate_twoWord")+"[00aeef]+"+fengmovalues.dodgerate*100+"%[-]";
			}
		else
			if(fengmovalues.fight>0)
			{
				value= MutliLanguage.GetText("comm_attr_fight_twoWord")+"[00aeef]+"+(int)fengmovalues.fight+"[-]";
			}
		else
			if(fengmovalues.fight_speed>0)
			{
				value= MutliLanguage.GetText("comm_attr_fight_speed_long")+"[00aeef]+"+fengmovalues.fight_speed*100+"%[-]";
			}
		return value;
	}




	/// <summary>
	/// Unlike fengmovalue, this appends every positive stat in the fixed order below, each followed
	/// by a space. Flat values are truncated to int, and rates are multiplied by 100 and shown with
	/// a percent sign. An empty result makes setInfo skip the extra-stat row.
	/// </summary>
	private string strengvalue(CitemInfo fengmovalues)
	{
		//血
		string value=string.Empty;
		if (fengmovalues.life>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_hitPoint_long")+"[00aeef]+"+(int)fengmovalues.life+"[-] ";
		}
		if (fengmovalues.attack>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_attack_long")+"[00aeef]+"+(int)fengmovalues.attack+"[-] ";
		}
		if (fengmovalues.defense>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_defense_long")+"[00aeef]+"+(int)fengmovalues.defense+"[-] ";
		}
		if (fengmovalues.power>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_power_long")+"[00aeef]+"+(int)fengmovalues.power+"[-] ";
		}
		if (fengmovalues.command>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_command_long")+"[00aeef]+"+(int)fengmovalues.command+"[-] ";
		}
		if (fengmovalues.intelligence>0)
		{
			
			value=value+MutliLanguage.GetText("comm_attr_intelligence_long")+"[00aeef]+"+(int)fengmovalues.intelligence+"[-] ";
		}
		if(fengmovalues.hitrate>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_hitRate_twoWord")+"[00aeef]+"+fengmovalues.hitrate*100+"%[-] ";
		}
		if(fengmovalues.dodgerate>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_dodgeRate_twoWord")+"[00aeef]+"+fengmovalues.dodgerate*100+"%[-] ";
		}

		if(fengmovalues.hurtadd>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_hurtAdd_twoWord")+"[00aeef]+"+fengmovalues.hurtadd*100+"%[-] ";
		}
		if(fengmovalues.critrate>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_critRate_twoWord")+"[00aeef]+"+fengmovalues.critrate*100+"%[-] ";
		}
		if(fengmovalues.critHurt>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_critHurt_twoWord")+"[00aeef]+"+fengmovalues.critHurt*100+"%[-] ";
		}
		if(fengmovalues.hurtavoidance>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_hurtAvoidance_twoWord")+"[00aeef]+"+fengmovalues.hurtavoidance*100+"%[-] ";
		}
		if(fengmovalues.resist>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_resist_twoWord")+"[00aeef]+"+fengmovalues.resist*100+"%[-] ";
		}
		if(fengmovalues.fight>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_fight_twoWord")+"[00aeef]+"+(int)fengmovalues.fight+"[-] ";
		}
		if(fengmovalues.fight_speed>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_fight_speed_long")+"[00aeef]+"+fengmovalues.fight_speed*100+"%[-] ";
		}
		if(fengmovalues.firstAttack>0)
		{
			value= value+MutliLanguage.GetText("comm_attr_firstAttack_twoWord")+"[00aeef]+"+(int)fengmovalues.firstAttack+"[-] ";
		}

		return value;
	}
}
