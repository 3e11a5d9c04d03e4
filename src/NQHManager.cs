/*
 * Runs an equipment strengthening screen for a chosen hero. SetStart fills the hero list and
 * selects hero 0, SetChooseEquip picks that hero's first filled slot from 1 to 4, and SetEquipInfo
 * clears the panel and asks the server "Blacksmith.getStrengthenInfo" about the item.
 * SetEquipStrengInfo takes such a reply and fills the labels, the cost item, the attribute balls
 * and, when the server asks for it, the attribute-choice panel. QHEvent, SendChooseValue and the
 * reset methods send further Blacksmith requests keyed by chooseEquipId, whose replies come back
 * in through SetChooseValueResult, SetResetUI or a new info request. The public flags hadStreng
 * and onekeyQH change how the next reply is shown and what gets sent.
 */
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NQHManager : MonoBehaviour
{
    /// <summary>
    /// Folder prefix for equipment textures; the texture is loaded from Path plus the tool's
    /// tu_name.
    /// </summary>
    private string Path = "UI/fm_equip/";

    [SerializeField]
    Transform Info;

    [SerializeField]
    UITexture equipMod;

    [SerializeField]
    Transform ChangeP ;
    [SerializeField]
    Transform CostP;
    [SerializeField]
    GameObject CostItemP;

    [SerializeField]
    UISprite onkey_fm;
    [SerializeField]
    Transform equip;

    [SerializeField]
    Transform ChooseValueP;

    [SerializeField]
    UILabel name;
    [SerializeField]
    UILabel change_name;

    [SerializeField]
    UISprite[] balls;

    [SerializeField]
    UISprite[] ballKuang;

    [SerializeField]
    Transform ResetBtn;

    /// <summary>
    /// A value of -1 means nothing is selected, and QHEvent refuses to send while chooseEquipId is
    /// -1. SetStart sets chooseHeroId to 0, and SendQH sends it with every strengthen request.
    /// </summary>
    public int chooseHeroId = -1;
    public int chooseEquipId = -1;

    /// <summary>
    /// Slot index (1 to 4) of have_equip.equipments now on show; next_equip and prey_equip step
    /// from it.
    /// </summary>
    int chooseEquipType;
    /// <summary>
    /// Count of non-null slots 1 to 4, recomputed by get_equip_count; switching slots needs at
    /// least 2.
    /// </summary>
    int HeroEquipCount;
    heroequip have_equip;

    /// <summary>
    /// Gold cost from the last info reply; when it is above 0, QHEvent asks for confirmation before
    /// sending.
    /// </summary>
    int StrengCostGold;

    /// <summary>
    /// "chooseInfo" object from the last reply that had needToChoose set. SetChooseValueUI reads
    /// it, so it must be stored first.
    /// </summary>
    ISFSObject chooseInfo;

    [SerializeField]
    UILabel value;
    [SerializeField]
    UILabel valueup;
    [SerializeField]
    UILabel cost;
    [SerializeField]
    UILabel cost_name;
    [SerializeField]
    UISprite stoneicon;

    [SerializeField]
    UILabel success;

    /// <summary>
    /// onekeyQH picks the one-key confirmation box and is sent as "oneKey". hadStreng marks the
    /// next info reply as following a strengthen; SetEquipStrengInfo reads it and then clears it.
    /// </summary>
    public bool onekeyQH;
    public bool hadStreng;


    private void Awake()
    {
        // The choice panel starts hidden and is shown only by SetChooseValueUI.
        ChooseValueP.gameObject.SetActiveRecursively(false);
    }

    public void SetStart()
    {
        SetHeroCount(UISystemManager.uiManager.sbfUI.get_hero_list());

        // Always starts on hero index 0; the head list then highlights the first child under
        // "Panel" to match.
        int _id = 0;
        heroequip eq = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(_id);
        chooseHeroId = _id;
        SetHeroEquipInfo(eq);

        Transform GeneralP = transform.FindChild("General_UI");
        GeneralP.GetComponent<WJ_head_List>().Set_Head_Choose(GeneralP.FindChild("Panel").GetChild(0));
    }

    public void SetHeroCount(Dictionary<int, CHero> _list)//设置英雄列表
    {
        Transform wj = transform.FindChild("General_UI");
        if (wj == null) { Debug.LogWarning("asdfsadfasfsadfasdfsadf"); return; }
        wj.GetComponent<WJ_head_List>().Set_head_List(_list);
    }
    /// <summary>
    /// SetChooseEquip stores have_equip and requests info; get_equip_count then sets
    /// HeroEquipCount, which enables the ChangeP switch buttons only when two or more items are
    /// equipped.
    /// </summary>
    public void SetHeroEquipInfo(heroequip h)
    {
        SetChooseEquip(h);
        get_equip_count(h);

        if (HeroEquipCount > 1)
             UISystemManager.uiManager.set_enable(ChangeP, true, false);
        else
            UISystemManager.uiManager.set_enable(ChangeP, false, false);
    }
    /// <summary>
    /// Short flash: after 0.1 s the label turns green, 0.12 s later magenta (220, 35, 254, 255),
    /// and 0.12 s later black, 0.34 s in all. The colour read first is only logged and is not
    /// restored.
    /// </summary>
    IEnumerator ColorChange(UILabel tex)
    {
        Color32 color = (Color32)tex.color;
        Debug.Log(color);
        yield return new WaitForSeconds(0.1f);
        tex.color = Color.green;
        yield return new WaitForSeconds(0.12f);

        tex.color = new Color32(220, 35, 254, 255);
        yield return new WaitForSeconds(0.12f);
        tex.color = Color.black;
    }

    /// <summary>
    /// Takes the lowest filled slot, so slots 2 and 4 filled selects 2. If all four are null, type
    /// stays 0 and only the cost panel is hidden; chooseEquipType and chooseEquipId keep their
    /// earlier values.
    /// </summary>
    void SetChooseEquip(heroequip h)   
    {
        int type = 0;
        if (h.equipments[1] != null)
            type = 1;
        else if (h.equipments[2] != null)
            type = 2;
        else if (h.equipments[3] != null)
            type = 3;
        else if (h.equipments[4] != null)
            type = 4;

        // Stored even when the hero has no item, so slot stepping and counting use the current
        // hero.
        have_equip = h;
        
        if (type != 0)
        {
            chooseEquipType = type;
            CitemInfo _equip = h.equipments[type];
            SetEquipInfo(_equip);
            CostP.gameObject.SetActiveRecursively(true);
        }
        else
        {
            CostP.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Clears every label and ball first, so old values do not stay on screen while the reply is
    /// pending. chooseEquipId is updated before the request, so later Blacksmith calls target this
    /// item. The texture comes from the local tool table.
    /// </summary>
    void SetEquipInfo(CitemInfo _equip)
    {
        bool cled = Clear_info();

        chooseEquipId = _equip.myToolId;
        Tools equ = _System.dateBase.toolinfo[_equip.toolIndexName];

        Debug.Log(Path +""+ equ.tu_name);

        equipMod.material.mainTexture = Resources.Load(Path + equ.tu_name) as Texture2D;
        equipMod.enabled = true;

        SFSObject p = new SFSObject();
        p.PutInt("myToolId", _equip.myToolId);
        // The reply is not handled here; SetEquipStrengInfo takes such a result and fills the
        // panel.
        _System.netWorld.Sendqestion("Blacksmith.getStrengthenInfo", p, false);
    }

    /// <summary>
    /// Always reads equipmentToolIndexName, needToChoose, strengthenInfo, equipmentQuality,
    /// equipmentToolName, strengthenLevel, costGold, costAssets, success and strengthenInfoNext;
    /// the requireTool keys and ball1 to ball4 are optional.
    /// </summary>
    public void SetEquipStrengInfo(ISFSObject result)
    {
        UISystemManager.uiManager.sbfUI.set_money();
        Tools equ = _System.dateBase.toolinfo[result.GetUtfString("equipmentToolIndexName")];
        Debug.Log(Path + "" + equ.tu_name);


        Tools requireTool = new Tools();
        if (result.ContainsKey("requireToolIndexName"))
        {
            Debug.Log(result.GetUtfString("requireToolIndexName"));
            requireTool = _System.dateBase.toolinfo[result.GetUtfString("requireToolIndexName")];
            stoneicon.spriteName = requireTool.tu_name;
            stoneicon.enabled = true;
            Debug.Log(requireTool.tu_name);
            int ownToolCount = result.GetInt("ownToolCount");
            int requireToolCount = result.GetInt("requireToolCount");
            // Shows "own/required" under the material name, red when short and green when enough;
            // for example, owning 3 of 5 shows a red "3/5".
            if (ownToolCount < requireToolCount)
            {
                cost_name.text = _System.pubElemt.GetQuali_Color(requireTool.quality) + requireTool.name + "[000000]\n([ff2222]" + ownToolCount + "[-]/" + requireToolCount + ")";
            }
            else
            {
                cost_name.text = _System.pubElemt.GetQuali_Color(requireTool.quality) + requireTool.name + "[000000]\n([00CC00]" + ownToolCount + "[-]/" + requireToolCount + ")";
            }

            CostItemP.SetActiveRecursively(true);
        }
        else
        {
            CostItemP.SetActiveRecursively(false);
        }

        // If hadStreng is set, the choice panel is not opened here; instead, when the texture name
        // differs from the new tool's, a NewEquipShow overlay is created showing the old texture.
        // Without hadStreng, the choice panel opens at once.
        if (result.GetBool("needToChoose"))
        {
            chooseInfo = result.GetSFSObject("chooseInfo");
            if (hadStreng)
            {
                // Has to run before the texture is replaced further down, because the overlay is
                // given the texture still on equipMod.
                if (equipMod.material.mainTexture.name != equ.tu_name)
                {
                    Transform NewEquipShow = UIManager.CreateAssestUnique("UI/SBF/NewEquipShow", "NewEquipShow", transform, GameLayer.Tip);
                    NewEquipShow.FindChild("modold").GetComponent<UITexture>().material.mainTexture = equipMod.material.mainTexture;

                    StartCoroutine(CloseShow(NewEquipShow));
                }
            }
            else
            {
                SetChooseValueUI();
            }
        }
        else
        {
            ChooseValueP.gameObject.SetActiveRecursively(false);
        }

        equipMod.material.mainTexture = Resources.Load(Path + equ.tu_name) as Texture2D;
        equipMod.enabled = true;

        value.text = result.GetUtfString("strengthenInfo");

        // The flash plays only after a strengthen. hadStreng is cleared next, so later info
        // replies, such as after switching slots, neither flash nor show the overlay.
        if (hadStreng)
        {
            StartCoroutine(ColorChange(value));
        }


        hadStreng = false;
        Debug.Log(result.GetInt("equipmentQuality"));
        // name gets the quality colour, the tool name and "+level" (level 7 gives "+7");
        // change_name leaves out the level.
        string _name = _System.pubElemt.GetQuali_Color(result.GetInt("equipmentQuality")) + result.GetUtfString("equipmentToolName");
        name.text = _name + "+" + result.GetInt("strengthenLevel");
        change_name.text = _name;
        Debug.Log(result.ContainsKey("requireToolIndexName"));

        // costGold is kept for QHEvent's confirmation, while costAssets is only displayed.
        StrengCostGold = result.GetInt("costGold");
        cost.text = result.GetInt("costAssets").ToString();
        success.text = "[dd23ff]" + MutliLanguage.GetText("qianghua_text_qianghua_success_rate", " " + result.GetInt("success"));
        valueup.text = "[00aeef]" + result.GetUtfString("strengthenInfoNext");

      
        // Keys "ball1" to "ball4" map to balls[0..3] and ballKuang[0..3], so both arrays need at
        // least four elements. The reset button is enabled only if at least one ball key is
        // present.
        bool hasRest = false;
        for (int i = 1; i < 5; i++)
        {
            UISprite _ball = balls[i - 1];
         

            if (result.ContainsKey("ball" + i))
            {
                _ball.spriteName = result.GetUtfString("ball" + i);
                _ball.enabled = true;

                ballKuang[i - 1].enabled = true;

                hasRest = true;
            }
            else
            {
                _ball.enabled = false;
                ballKuang[i - 1].enabled = false;
            }
        }
        UISystemManager.uiManager.set_enable(ResetBtn, hasRest, false);

    }



    /// <summary>
    /// Plays one effect, waits 2.5 s, plays a second effect, and 0.5 s later disables the
    /// BoxCollider on the overlay's ui/Null child; the overlay object itself is left in place.
    /// </summary>
    IEnumerator CloseShow(Transform tran)
    {
        _System.music_manager.Play_effect(music_name.Evolution, 1f, music_name.none);
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(0.5f);
        _System.music_manager.Play_effect(music_name.goodthing, 1f, music_name.none);
        yield return new WaitForSeconds(0.5f);
        tran.FindChild("ui").FindChild("Null").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Needs chooseInfo. The title uses text key "long_quality" plus (quality - 1), so quality 3
    /// reads "long_quality2". Up to six slots are filled in array order; later entries are not
    /// shown, and unused slots are disabled with empty names.
    /// </summary>
    public void SetChooseValueUI()
    {
        Transform wd = ChooseValueP.FindChild("ChooseValue");
        ISFSArray chooseAbleArray = chooseInfo.GetSFSArray("chooseAbleArray");
        int quality = chooseInfo.GetInt("quality");

        ChooseValueP.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("qianghua_text_choose_attr_title", MutliLanguage.GetText("long_quality"+(quality-1)));

        int chooseValueCouunt =chooseAbleArray.Count;

        for (int i = 0; i < 6; i++)
        {
            Transform wo = wd.GetChild(i);
            if (i < chooseValueCouunt)
            {
                string v = chooseAbleArray.GetUtfString(i);
                wo.FindChild("icon").GetComponent<UISprite>().spriteName = v;
                UISystemManager.uiManager.set_enable(wo, true, true);
                wo.GetComponent<NQHClick>().chooseValueName = v;
                wo.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.getEffectValueNameTwoWord(v);
            }
            else
            {
                UISystemManager.uiManager.set_enable(wo, false, true);
                wo.GetComponent<NQHClick>().chooseValueName = string.Empty;
            }
        }

        ChooseValueP.FindChild("choose").GetComponent<UISprite>().enabled =false;
        // Resets the confirm button's value to empty, which SendChooseValue rejects with a hint.
        ChooseValueP.FindChild("yes").GetComponent<NQHClick>().chooseValueName =string.Empty;

        wd.GetComponent<UIPanel>().enabled = true;
        ChooseValueP.GetComponent<UIPanel>().enabled = true;
        
        ChooseValueP.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Steps forward with wraparound 1→2→3→4→1, using next % 4 with 0 mapped to 4. From slot 4,
    /// with slot 1 empty and slot 2 filled: next 5 gives t=1 (null), next 6 gives t=2, which is
    /// selected. The next &gt; 20 check ends the search if no filled slot turns up. chooseEquipType
    /// is updated only after SetEquipInfo.
    /// </summary>
    void next_equip()
    {
        if (HeroEquipCount < 2)
        {
            return;
        }

        UISystemManager.uiManager.set_enable(equipMod.transform.parent, false, false);

        Debug.Log("now__" + chooseEquipType);
        int next  = chooseEquipType + 1;

        int t = 0;

        for (; next % 4 < 4; next++)
        {
            t = next % 4;
            if (t == 0)
                t = 4;

            if (have_equip.equipments[t] != null)
            {
                break;
            }
            if (next > 20)
            {
                Debug.Log("死循環了");
                return;
            }
        }

        CitemInfo _equip = have_equip.equipments[t];
        SetEquipInfo(_equip);
        chooseEquipType = t;
    }
    /// <summary>
    /// Counts down from chooseEquipType + 23 so next stays positive while wrapping. From slot 2: 25
    /// % 4 = 1, giving slot 1. From slot 1: 24 % 4 = 0, mapped to slot 4. The next &lt; 0 check
    /// ends the search after about 24 steps.
    /// </summary>
    void prey_equip()
    {
        if (HeroEquipCount < 2)
        {
            return;
        }

        UISystemManager.uiManager.set_enable(equipMod.transform.parent, false, false);

        int next = chooseEquipType + 23;

        int t = 0;

        for (; next % 4 < 4; next--)
        {
            t = next % 4;
            if (t == 0)
                t = 4;

            if (have_equip.equipments[t] != null)
            {
                break;
            }
            if (next < 0)
            {
                Debug.Log("死循環了");
                return;
            }
        }

        CitemInfo _equip = have_equip.equipments[t];
        SetEquipInfo(_equip);
        chooseEquipType = t;
    }

    public void get_equip_count(heroequip h)
    {
        HeroEquipCount = 0;
        if (h.equipments[1] != null)
            HeroEquipCount++;
        if (h.equipments[2] != null)
            HeroEquipCount++;
        if (h.equipments[3] != null)
            HeroEquipCount++;
        if (h.equipments[4] != null)
            HeroEquipCount++;
    }
    /// <summary>
    /// Empties every text, hides the model, the stone icon and all four balls and frames, and
    /// always returns true.
    /// </summary>
    public bool Clear_info()
    {
        equipMod.enabled = false;
            name.text = string.Empty;
            value.text = string.Empty;
            valueup.text = string.Empty;
            cost.text = string.Empty;

            cost_name.text = string.Empty;
            stoneicon.enabled = false;

            success.text = string.Empty;

        for (int i = 1; i < 5; i++)
        {
            UISprite _ball = balls[i - 1];
            _ball.enabled = false;

            UISprite _ballKuang = ballKuang[i - 1];
            _ballKuang.enabled = false;
        }     

        return true;
    }


    /// <summary>
    /// Checks run in order: no item gives a warning; one-key mode shows a confirmation box;
    /// otherwise a positive gold cost shows a gold box; otherwise SendQH runs directly. The string
    /// "SendQH" given to both boxes matches this class's method name.
    /// </summary>
    void QHEvent()
    {
        if (chooseEquipId == -1)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qh_warm_tip1"), 2);
            return;
        }


        if (onekeyQH)
        {
            UISystemManager.uiManager.WarmMessageBox(transform, "OneKey_QH", "SendQH", MutliLanguage.GetText("qianghua_text_onekey_confirm_hint") + "\n[ff2222]" + MutliLanguage.GetText("use_materials_tip"), 28);
        }
        else
        {
            if (StrengCostGold > 0)
            {
                UISystemManager.uiManager.GoldUseMessageBox(transform, "CommonQH", StrengCostGold, "SendQH", MutliLanguage.GetText("qianghua_text_use_gold_hint"), 32);
            }
            else
            {
                SendQH();
            }
        }
    }

    void SendQH()
    {
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", chooseEquipId);
        p.PutInt("heroId", chooseHeroId);
        p.PutBool("oneKey", onekeyQH);
        // Carries the item, the hero and the one-key flag; the reply is not handled in this
        // method.
        _System.netWorld.Sendqestion("Blacksmith.strengthenEquipment", p, false);
    }

    void SendChooseValue(string ChooseValueName)
    {
        // An empty attribute name only shows a hint and sends nothing.
        if (ChooseValueName == string.Empty)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_choose_attr_at_lease_one_hint"), 2);
            return;
        }
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", chooseEquipId);
        p.PutUtfString("chooseAttr", ChooseValueName);
        _System.netWorld.Sendqestion("Blacksmith.chooseAttr", p, false);
    }
    /// <summary>
    /// Unwraps the nested strengthenInfo object and reuses SetEquipStrengInfo, so hadStreng applies
    /// as it is currently set.
    /// </summary>
    public void SetChooseValueResult(ISFSObject result)
    {
        ISFSObject strengthenInfo = result.GetSFSObject("strengthenInfo");

        SetEquipStrengInfo(strengthenInfo);
    }



    /// <summary>
    /// Reset flow: this requests getResetAttrInfo; SetResetUI shows a Reset_UI overlay with
    /// warnText in its "cost" label; RestInfo sends resetAttrInfo; RestResult asks for
    /// getStrengthenInfo again to refresh the panel.
    /// </summary>
    public void SendResetUI()
    {
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", chooseEquipId);
        _System.netWorld.Sendqestion("Blacksmith.getResetAttrInfo", p, false);
    }

    public void SetResetUI(ISFSObject result)
    {
        Transform rui = UIManager.CreateAssestUnique("UI/SBF/Reset_UI", "Reset_UI", this.transform, GameLayer.UI);
        Debug.Log(result.GetUtfString("warnText"));
        rui.FindChild("cost").GetComponent<UILabel>().text = result.GetUtfString("warnText");
    }
    public void RestInfo()
    {
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", chooseEquipId);
        _System.netWorld.Sendqestion("Blacksmith.resetAttrInfo", p, false);
    }

    public void RestResult()
    {
        SFSObject p = new SFSObject();
        p.PutInt("myToolId", chooseEquipId);
        _System.netWorld.Sendqestion("Blacksmith.getStrengthenInfo", p, false);

    }

}
