/*
 * Runs an equipment awakening screen. Picking a hero checks that slot 1 holds an equipped item of
 * quality 5 or more, draws the hero model and asks the server for awakening data. SetAwakeInfo
 * stores that data in fields, writes the labels and selects one objsAwakeupControl panel by
 * equipmentState. The strengthen, recast and awaken buttons then send Blacksmith.awakenEquipment,
 * first through a gold confirm box when costGold is above zero. SetAwakenEquipment applies the
 * reply and, on a level change, plays a darken-and-redraw effect, while a coroutine loop replays
 * the model's skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using Sfs2X.Entities.Data;
using UnityEngine;

public class JXManager : MonoBehaviour
{
    [SerializeField]
    private UILabel labelEquipName;
    [SerializeField]
    private UILabel labelAwakeLevel;
    [SerializeField]
    private UILabel[] lablesAttributes;
    [SerializeField]
    private UILabel labelRandomAttr;
    [SerializeField]
    private GameObject[] objsAwakeupControl;
    [SerializeField]
    private UISprite spriteShowNext;
    [SerializeField]
    private GameObject objShowNext;
    [SerializeField]
    private UISprite spriteAwakeLevel;
    [SerializeField]
    private UILabel labelStrengthenLevel;
    /// <summary>
    /// Horizontal positions for labelStrengthenLevel, indexed by awakenLevel, so it needs an entry
    /// for every level up to awakenLevelMax.
    /// </summary>
    [SerializeField]
    private float[] strengthenLevelHorizontal;
    public int hero_id = -1;
    public int myToolId = -1;
    /// <summary>
    /// These and the tool, gold and qianneng fields below are overwritten by each SetAwakeInfo call
    /// and keep -1 or their defaults until the first one.
    /// </summary>
    private int awakenLevel = -1;
    private int awakenLevelMax = -1;
    private int awakenStrengthenLevel = -1;
    private Dictionary<equip_fm_type, double> fm_value = new Dictionary<equip_fm_type, double>();
    private int equipmentState;
    private string requireToolIndexName;
    private int requireToolCount;
    private int ownToolCount;
    private int costGold;
    private int currentQianneng;
    private int maxQianneng;
    private bool recastType;
    public string[] pre_level_value = new string[6];
    /// <summary>
    /// Whether the next-level preview is on; spriteShowNext mirrors it.
    /// </summary>
    private bool showNext;
    /// <summary>
    /// The selected hero; SetAwakeInfo writes new levels into its slot 1 entry, and the effect code
    /// redraws it.
    /// </summary>
    private heroequip currentHeroEquip;

    /// <summary>
    /// Values run 0 to 10 in the order used by get_eqment_info and type_tostring, attack fixed at 1
    /// and the rest following on.
    /// </summary>
    private enum equip_fm_type
    {
        life = 0,
        attack = 1,
        defense,
        power,
        command,
        intelligence,
        hitrate,
        critrate,
        dodgerate,
        fight,
        fight_speed,
    }
    void Awake()
    {
        // State 0 matches no panel index, so every awakening panel starts hidden until a reply
        // sets equipmentState.
        objShowNext.SetActiveRecursively(false);
        SetAwakeupControl(0);
    }

    void Start()
    {
        if (UISystemManager.uiManager.sbfUI.get_hero_list().Count == 0)
        {
            return;
        }
    }
    //设置下方英雄列表信息
    public void SetHeroCount(Dictionary<Int32, CHero> _list)
    {
        Transform tran=transform.FindChild("General_UI");
        if (tran == null) {
            Debug.LogWarning("asdfsadfasfsadfasdfsadf");
            return;
        }
        tran.GetComponent<WJ_head_List>().Set_head_List(_list);
    }

    //章节品阶对应关系
    private int quality_to_open(int quality)
    {
        // Quality 1 to 4 maps onto levels 1, 2, 4 and 6; any other quality gives 0.
        int level = 0;
        switch (quality)
        {
            case 1:
                level = 1;
                break;
            case 2:
                level = 2;
                break;
            case 3:
                level = 4;
                break;
            case 4:
                level = 6;
                break;
            default:
                break;
        }
        return level;
    }

    //品阶__星星
    private int level_to_quality(int _level)
    {
        // Gives the lowest quality whose quality_to_open level is at least _level: level 3 gives 3
        // (opened at 4), level 5 gives 4 (opened at 6); levels outside 1 to 6 give 0.
        int i = 0;
        switch (_level)
        {
            case 1:
                i = 1;
                break;
            case 2:
                i = 2;
                break;
            case 3: i = 3;
                break;
            case 4:
                i = 3;
                break;
            case 5:
                i = 4;
                break;
            case 6:
                i = 4;
                break;
        
        }
        return i;
    }

    public void get_equip_info(heroequip h)
    {

    }

    //装备界面信息
    private Dictionary<equip_fm_type, double> get_eqment_info(ISFSObject effect)
    {
        // Each enum value is added once from its matching key, so a null sub-object still yields
        // an entry, with value 0.
        Dictionary<equip_fm_type, double> temp = new Dictionary<equip_fm_type, double>();
        temp.Add(equip_fm_type.life, getnum_percent(effect.GetSFSObject("hitPoint")));
        temp.Add(equip_fm_type.attack, getnum_percent(effect.GetSFSObject("attack")));
        temp.Add(equip_fm_type.defense, getnum_percent(effect.GetSFSObject("defense")));
        temp.Add(equip_fm_type.power, getnum_percent(effect.GetSFSObject("power")));
        temp.Add(equip_fm_type.command, getnum_percent(effect.GetSFSObject("command")));
        temp.Add(equip_fm_type.intelligence, getnum_percent(effect.GetSFSObject("intelligence")));
        temp.Add(equip_fm_type.hitrate, getnum_percent(effect.GetSFSObject("hitRate")));
        temp.Add(equip_fm_type.critrate, getnum_percent(effect.GetSFSObject("critRate")));
        temp.Add(equip_fm_type.dodgerate, getnum_percent(effect.GetSFSObject("dodgeRate")));
        temp.Add(equip_fm_type.fight, getnum_percent(effect.GetSFSObject("fight")));
        temp.Add(equip_fm_type.fight_speed, getnum_percent(effect.GetSFSObject("fight_speed")));
        return temp;
    }
    //取属性对象的数值或百分比。
    private double getnum_percent(ISFSObject o)
    {
        //存在底层对象没有number 和percent的情况。
        if (o == null)
        {
            return 0;
        }
        // number wins when non-zero, then percent, so the result doesn't say which kind it is:
        // number 12 with percent 5 gives 12, number 0 with percent 5 gives 5.
        if (o.GetDouble("number") != 0)
        {
            return o.GetDouble("number");
        }
        if (o.GetDouble("percent") != 0)
        {
            return o.GetDouble("percent");
        }
        return 0;
    }

    private string type_tostring(equip_fm_type type)
    {
        string line = string.Empty;
        switch (type)
        {
            case equip_fm_type.life:
                line = MutliLanguage.getEffectValueNameTwoWord("hitPoint");
                break;
            case equip_fm_type.attack:
                line =  MutliLanguage.getEffectValueNameTwoWord("attack");
                break;
            case equip_fm_type.defense:
                line =  MutliLanguage.getEffectValueNameTwoWord("defense");
                break;
            case equip_fm_type.power:
                line = MutliLanguage.getEffectValueNameTwoWord("power");
                break;
            case equip_fm_type.command:
                line =  MutliLanguage.getEffectValueNameTwoWord("command");
                break;
            case equip_fm_type.intelligence:
                line =  MutliLanguage.getEffectValueNameTwoWord("intelligence");
                break;
            case equip_fm_type.hitrate:
                line =  MutliLanguage.getEffectValueNameTwoWord("hitRate");
                break;
            case equip_fm_type.critrate:
                line =  MutliLanguage.getEffectValueNameTwoWord("critRate");
                break;
            case equip_fm_type.dodgerate:
                line =  MutliLanguage.getEffectValueNameTwoWord("dodgeRate");
                break;
            case equip_fm_type.fight:
                line =  MutliLanguage.getEffectValueNameTwoWord("fight");
                break;
            case equip_fm_type.fight_speed:
                line =  MutliLanguage.getEffectValueNameTwoWord("fight_speed");
                break;
            default:
                break;
        }
        return line;
    }

    public void ShowRoleMod(heroequip h,int awake=-1)
    {
        // Fixed model position for the short form; awake -1 keeps the equipment's stored awake
        // level.
        Vector3 pos1 = new Vector3(-338f, -55.53f, 0f);
        ShowRoleMod(h, pos1, true, awake);
    }
    public void ShowRoleMod(heroequip h, Vector3 pos1, bool des, Int32 awake)
    {
        string equip = string.Empty;
        string role_id = string.Empty;
        Vector3 scal = new Vector3(0.9f, 0.9f, 0);
        int awakeLevel = 0;
        // Expects at least three slots: slot 2 supplies the role look, slot 1 the weapon and its
        // awake level.
        if (h.equipments[2] != null)
        {
            role_id = h.equipments[2].toolIndexName;
        }
        if (h.equipments[1] != null)
        {
            equip = h.equipments[1].toolIndexName;
            // An explicit awake draws a level other than the stored one, as the next-level preview
            // and the level-change effect do.
            if (awake != -1)
            {
                awakeLevel = awake;
            }
            else
            {
                awakeLevel = h.equipments[1].awakeLevel;
            }
        }
        Boolean background = false;
        if (h.quality > 4)
        {
            background = true;
        }
        // heroid 0 is drawn through SetHeroShow with the gender from GetMainDate and the hero's
        // type; any other hero is drawn by its id.
        if (h.heroid == 0)
        {
            _System.battle.showRole.SetHeroShow(_System.gamedate.GetMainDate().gender, h.type, role_id, equip,
                                                pos1, scal, string.Empty, false, string.Empty, awakeLevel,background);
        }
        else
        {
            _System.battle.showRole.SetRoleShow(h.heroid, equip,
                                            pos1, scal, awakeLevel, background);
        }
        // Each redraw restarts the skill loop, so the first skill plays 3 seconds after the latest
        // redraw.
        PlayShowSkillAnimation();
        _System.Instance.SetBattleCamera(true);
    }
    
    public void close_show()
    {
        _System.Instance.SetBattleCamera(false);
    }
    /// <summary>
    /// true also destroys the shown model; the parameterless form only turns the battle camera off.
    /// </summary>
    public void close_show(Boolean des_role)
    {
        if (des_role)
        {
            _System.battle.showRole.DestroyShoeRoleMod();
        }
        _System.Instance.SetBattleCamera(false);
    }

    void PlayShowSkillAnimation()
    {
        // Stopping by name first keeps a single loop, and both starts use the string form that
        // StopCoroutine(string) can stop.
        StopCoroutine("SkillAnimationRoutine");
        StartCoroutine("SkillAnimationRoutine", 3f);
    }

    IEnumerator SkillAnimationRoutine(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("ShowSkill!!!");
        CShowRole.PlaySkill();
        // Restarts itself with 6 seconds, so after the first 3-second wait the skill repeats every
        // 6 seconds until stopped.
        StartCoroutine("SkillAnimationRoutine", 6f);
    }

    //界面查找Btn位置
    int FindItemTran(int id)
    {
        // Returns the index of the head whose SBFClick id matches; with no match it returns 0, so
        // the first head is used.
        Transform parent = transform.FindChild("General_UI");
        Transform tra = parent.FindChild("Panel");
        for (int i = 0; i < tra.childCount; i++)
        {
            Transform temp = tra.GetChild(i);
            if (temp.GetComponent<SBFClick>().GetId() == id)
            {
                return i;
            }
        }
        return 0;
    }

    //选上中武将后
    public void ChooseHeroItem(int id, heroequip hq, Transform tran)
    {
        // Slot 1 must hold an item with a positive myToolId and quality 5 or more; otherwise only
        // a warning shows and no state changes.
        if (hq != null && hq.equipments != null && hq.equipments.Length > 1 && hq.equipments[1] != null && hq.equipments[1].myToolId > 0)
        {
            if (hq.equipments[1].quality >= 5)
            {
                WJ_head_List choose_s = tran.parent.parent.GetComponent<WJ_head_List>();
                choose_s.Set_Head_Choose(tran);
                currentHeroEquip = hq;
                ShowRoleMod(hq);
                // showRole false resets the preview without drawing the model again, since
                // ShowRoleMod has just run.
                SetShowNextEnable(false, false);
                myToolId = hq.equipments[1].myToolId;
                ISFSObject param = new SFSObject();

                param.PutInt("myToolId", myToolId);
                // myToolId is stored here, so later strengthen, recast and awaken requests name
                // this same item.
                _System.netWorld.Sendqestion("Blacksmith.getAwakenInfo", param, false);
            }
            else
            {
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("juexing_text_error_weapon_is_not_orange"), 2);
            }
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("juexing_text_error_weapon_is_not_equiped"), 2);
        }
    }

    /// <summary>
    /// 武器磨刀石使用返回数据
    /// </summary>
    /// <param name="result"></param>
    public void SetAwakenEquipment(ISFSObject result)
    {
        UISystemManager.uiManager.sbfUI.set_money();
        var equipInfo = result.GetSFSObject("refreshData");
        // SetAwakeInfo runs first, so awakenLevel already holds the new level when the effect
        // reads it.
        SetAwakeInfo(equipInfo);
        bool awakenLevelChange = result.GetBool("awakenLevelChange");
        var actionCode = result.GetInt("actionCode");
        if (awakenLevelChange)
        {
            // A level change turns the preview off, since the previewed level has just become the
            // current one.
            showNext = false;
            spriteShowNext.enabled = false;
            SetAwakeEff();
        }
        else
        {
            _System.music_manager.Play_effect(music_name.littlegood);
        }
        string msg = result.GetUtfString("message");
        if (msg != null && msg.Length > 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming(msg, 1);
        }
        if (actionCode == 1)
        {
            ShowColorChange();
        }
    }


    void SetAwakeEff()
    {
        StartCoroutine(effFrame());
    }
    EasyMotion2D.SpriteRenderer sr;
    int step;
    IEnumerator effFrame()
    {
        // sr and step are reset so each run starts at the first step with a fresh renderer.
        sr = null;
        step = 0;
        // Draws the previous level first; SetEffStep later redraws at the new level.
        ShowRoleMod(currentHeroEquip,awakenLevel - 1);
        Transform EffTran = UIManager.CreateAssestUnique("UI/SBF/AwakeEff", "AwakeEff", transform, GameLayer.UI);
        var tSS = EffTran.FindChild("Eff").GetComponents<TweenScale>();
        for (int i = 0; i < tSS.Length; i++)
        {
            // Tween events from the effect's TweenScale components are sent to this object instead
            // of the effect itself.
            tSS[i].eventReceiver = transform.gameObject;
        }
        Debug.LogWarning(_System.battle.showRole.transform.GetChild(0).name);
        yield return new WaitForSeconds(1);
        _System.music_manager.Play_effect(music_name.Evolution);
        // After the one-second wait, the renderer is taken from the Role node under the model's
        // first child.
        sr = _System.battle.showRole.transform.GetChild(0).FindChild("Role").GetComponent<EasyMotion2D.SpriteRenderer>();
        StartCoroutine(effSetRoleColor());
    }

    IEnumerator effSetRoleColor()
    {
        yield return new WaitForEndOfFrame();
        // Lowers red, green and blue by 0.05 once per frame while red is above 0, so full white
        // takes 20 frames; the three-argument Color constructor sets alpha to 1.
        if (sr.color.r > 0.0f)
        {
            sr.color = new Color(sr.color.r - 0.05f, sr.color.g - 0.05f, sr.color.b - 0.05f);
            sr.updateMode = EasyMotion2D.SpriteRendererUpdateMode.ShaderOnly;
            StartCoroutine(effSetRoleColor());
        }
    }

    void SetEffStep()
    {
        // Only step 0 acts, redrawing the model at the new awakenLevel with a sound; later calls
        // only advance step until effFrame resets it.
        switch (step)
        {
            case 0:
                ShowRoleMod(currentHeroEquip,awakenLevel);
                _System.music_manager.Play_effect(music_name.goodthing);
                break;
        }
        step++;
    }

    public void SetAwakeInfo(ISFSObject result, bool first = false)
    {
        requireToolIndexName = result.GetUtfString("requireToolIndexName");
        requireToolCount = result.GetInt("requireToolCount");
        ownToolCount = result.GetInt("ownToolCount");
        costGold = result.GetInt("costGold");
        currentQianneng = result.GetInt("currentQianneng");
        maxQianneng = result.GetInt("maxQianneng");
        awakenLevel = result.GetInt("awakenLevel");             // 觉醒后等级
        awakenLevelMax = result.GetInt("awakenLevelMax");       // 觉醒等级最大值
        awakenStrengthenLevel = result.GetInt("awakenStrengthenLevel"); // 觉醒后强化等级
	    labelEquipName.text = result.GetUtfString("equipmentName");
        spriteAwakeLevel.enabled = true;
        // The level picture is picked by name, so a text_awake_ sprite for each level must exist.
        spriteAwakeLevel.spriteName = "text_awake_" + awakenLevel;
        // The preview toggle is hidden once awakenLevel reaches awakenLevelMax.
        objShowNext.SetActiveRecursively((awakenLevel < awakenLevelMax));
        if (awakenStrengthenLevel > 0)
        {
            labelStrengthenLevel.enabled = true;
            labelStrengthenLevel.text = "+" + awakenStrengthenLevel;
            // Only x changes, read from strengthenLevelHorizontal at awakenLevel; level 2 uses
            // entry 2.
            labelStrengthenLevel.transform.localPosition = new Vector3(
                strengthenLevelHorizontal[awakenLevel],
                labelStrengthenLevel.transform.localPosition.y,
                labelStrengthenLevel.transform.localPosition.z);
        }
        else
        {
            labelStrengthenLevel.enabled = false;
        }
        if (currentHeroEquip != null && currentHeroEquip.equipments != null && currentHeroEquip.equipments.Length > 1 && currentHeroEquip.equipments[1] != null)
        {
            // Writing the levels back lets a later ShowRoleMod with awake -1 draw the current
            // level.
            currentHeroEquip.equipments[1].awakeLevel = awakenLevel;
            currentHeroEquip.equipments[1].awakenStrengthenLevel = awakenStrengthenLevel;
        }
        // ~ 解析觉醒附加属性
        ISFSObject awakenBasicEffect = result.GetSFSObject("awakenBasicEffect");
        for (int i = 0; i < Constants.ATTRIBUTE_STRING_EN.Length; i++)
        {
            // Label i follows Constants.ATTRIBUTE_STRING_EN[i]; a key missing from
            // awakenBasicEffect leaves that label's earlier text, and only number is shown.
            if (awakenBasicEffect.ContainsKey(Constants.ATTRIBUTE_STRING_EN[i]))
            {
                lablesAttributes[i].text = "+" + awakenBasicEffect.GetSFSObject((Constants.ATTRIBUTE_STRING_EN[i])).GetDouble("number");
            }
        }
        labelRandomAttr.text = result.GetUtfString("awakenRandomEffect");
        equipmentState = result.GetInt("equipmentState");
        SetAwakeupControl(equipmentState);
        // 更新觉醒物品信息
        UpdateAwakeupItemInfo(first);
    }

    //更新控制器
    private void SetAwakeupControl(int state)
    {
        // state is 1-based: state 2 shows objsAwakeupControl[1] and hides the rest, while 0 or any
        // value past the array hides all.
        for (int i = 0; i < objsAwakeupControl.Length; i++)
        {
            if (i != state - 1)
            {
                objsAwakeupControl[i].SetActiveRecursively(false);
            }
            else
            {
                objsAwakeupControl[i].SetActiveRecursively(true);
            }
        }
    }

    // 更新觉醒物品信息
    private void UpdateAwakeupItemInfo(bool first)
    {
        // Same 1-based range as SetAwakeupControl; outside it there is no panel to fill.
        if (equipmentState <= 0 || equipmentState > objsAwakeupControl.Length)
        {
            return;
        }
        GameObject controlObj = objsAwakeupControl[equipmentState - 1];
        Transform panelItem = controlObj.transform.FindChild("Item");
        Tools tool = _System.dateBase.toolinfo[requireToolIndexName];
        string labelText = String.Empty;
        // A short count is wrapped in a red colour tag: 3 owned of 5 gives [ff2222]3[-]/5, 5 of 5
        // gives 5/5.
        if (ownToolCount >= requireToolCount)
        {
            labelText = ownToolCount.ToString() + "/" + requireToolCount.ToString();
        }
        else
        {
            labelText = "[ff2222]" + ownToolCount.ToString() + "[-]/" + requireToolCount.ToString();
        }
        panelItem.FindChild("Count").GetComponent<UILabel>().text = labelText;
        panelItem.FindChild("ToolName").GetComponent<UILabel>().text = _System.pubElemt.GetToolQualityColor(tool.quality) + tool.fullName;
        panelItem.FindChild("Icon").FindChild("Icon").GetComponent<UISprite>().spriteName = tool.tu_name;
        if (equipmentState == 2)    // 强化界面信息
        {
            // Fill ratio of currentQianneng to maxQianneng, so 30 of 120 gives 0.25; the label
            // shows only the current value.
            controlObj.transform.FindChild("Progress Bar").GetComponent<UISlider>().sliderValue = (float)currentQianneng / (float)maxQianneng;
            controlObj.transform.FindChild("Progress Bar").FindChild("Label").GetComponent<UILabel>().text = currentQianneng.ToString();
        }
        else if (equipmentState == 3 && first) // 觉醒界面信息
        {
            // The recast toggle is reset only on the first fill; SetAwakenEquipment passes first
            // as false, so the choice survives each reply.
            SetReCastTypeEnable(false);
        }
    }

    private void SetReCastTypeEnable(bool enable)
    {
        // recastType is kept even when no panel is active, so the next recast still uses it.
        recastType = enable;
        if (equipmentState <= 0 || equipmentState > objsAwakeupControl.Length)
        {
            return;
        }
        GameObject controlObj = objsAwakeupControl[equipmentState - 1];
        controlObj.transform.FindChild("RecastType").FindChild("Check_RecastType").GetComponent<UISprite>().enabled = enable;
    }

    // ~ 点击“强化”
    public void OnClickStrengthen()
    {   
        // With no gold cost the request goes out at once; otherwise GoldConfirmClick asks first,
        // naming the Confirm method as the callback. Recast and awaken below work the same way.
        if (costGold > 0)
        {
            GoldConfirmClick("SBF_JX_Strengthen", "ConfirmStrengthen");
        }
        else
        {
            ConfirmStrengthen();
        }
    }

    /// <summary>
    /// 点击重铸
    /// </summary>
    public void OnClickRecast()
    {
        if (costGold > 0)
        {
            GoldConfirmClick("SBF_JX_Recast", "ConfirmRecast");
        }
        else
        {
            ConfirmRecast();
        }
    }

    /// <summary>
    /// 点击觉醒
    /// </summary>
    public void OnClickAwaken()
    {
        if (costGold > 0)
        {
            GoldConfirmClick("SBF_JX_Awaken", "ConfirmAwaken");
        }
        else
        {
            ConfirmAwaken();
        }
    }

    // ~ 各消耗钱币确认
    public void GoldConfirmClick(string keyName, string callback)
    {
        // The hint shows the required tool coloured by its quality and the gold in red; keyName
        // and the callback name go to GoldUseMessageBox with this transform.
        Tools tool = _System.dateBase.toolinfo[requireToolIndexName];
        string toolName = _System.pubElemt.GetToolQualityColor(tool.quality) + tool.fullName;
        Dictionary<string , string> tempDic = new Dictionary<string , string>();
        tempDic.Add("toolName" , toolName);
        tempDic.Add("gold" , "[ff2222]" + costGold);
        string content = MutliLanguage.GetText("juexing_text_use_gold_hint" , tempDic);
        UISystemManager.uiManager.GoldUseMessageBox(transform, keyName, costGold, callback, content, true);
    }

    // ~ 确认强化
    public void ConfirmStrengthen()
    {
        SFSObject param = new SFSObject();
        param.PutInt("myToolId", myToolId);
        // Strengthen and awaken send identical requests carrying only myToolId; only recast adds a
        // flag.
        _System.netWorld.Sendqestion("Blacksmith.awakenEquipment", param, false);
    }

    // ~ 确认重铸
    public void ConfirmRecast()
    {
        SFSObject param = new SFSObject();
        param.PutInt("myToolId", myToolId);
        // The toggle is inverted here: checked sends randomValueOnly false, unchecked (the state
        // after the first fill) sends true.
        param.PutBool("randomValueOnly", !recastType);
        _System.netWorld.Sendqestion("Blacksmith.awakenEquipment", param, false);
    }

    // ~ 确认觉醒
    public void ConfirmAwaken()
    {
        SFSObject param = new SFSObject();
        param.PutInt("myToolId", myToolId);
        _System.netWorld.Sendqestion("Blacksmith.awakenEquipment", param, false);
    }

    // ~ 点击重铸类型切换按钮
    public void OnClickToggleRecastType()
    {
        SetReCastTypeEnable(!recastType);
    }

    // ~ 点击显示下一等级
    public void OnClickToggleShowNext()
    {
        SetShowNextEnable(!showNext);
    }

    // ~ 是否显示下一等级
    private void SetShowNextEnable(bool enable, bool showRole = true)
    {
        showNext = enable;
        spriteShowNext.enabled = enable;
        if (showRole)
        {
            // The next level is drawn only while below the maximum; turning the preview off, or
            // being at the maximum, draws the current level.
            if (enable && awakenLevel < awakenLevelMax)
            {
                ShowRoleMod(currentHeroEquip, awakenLevel + 1);
            } else
            {
                ShowRoleMod(currentHeroEquip, awakenLevel);
            }
        }
    }


    /*交互时吧新加的值颜色换掉*/
    void ShowColorChange()
    {
        for (int i = 0; i < lablesAttributes.Length; i++)
        {
            StartCoroutine(ColorChange(lablesAttributes[i]));
        }
        
    }

    IEnumerator ColorChange(UILabel tex)
    {
        // c is only logged; after about a third of a second the label ends on the third colour.
        Color32 c = (Color32)tex.color;
        Debug.Log(c);
        yield return new WaitForSeconds( 0.1f);
        tex.color = Color.green;
        yield return new WaitForSeconds(0.12f);
        tex.color = (Color)new Color32(0xdc, 0x23, 0xfe, 255);
        yield return new WaitForSeconds(0.12f);
        tex.color = (Color)new Color32(0x00, 0xae, 0xef, 255);


    }

    /*找上一个中间界面*/
    public void SetStart()
    {
        // Rebuilds the head list, then selects the hero picked on the previous screen as if
        // clicked; a hero not in the list falls back to the first head.
        SetHeroCount(UISystemManager.uiManager.sbfUI.get_jxhero());
        heroequip tep = UISystemManager.uiManager.sbfUI.getchoosec_haveLegionWeapon();
        int id = tep.heroid;
        hero_id = id;
        get_equip_info(tep);
        Transform tran = transform.FindChild("General_UI");
        ChooseHeroItem(id, tep, tran.FindChild("Panel").GetChild(FindItemTran(id)));
    }
}
