/*
 * Drives the constellation panel for the four beasts baihu, xuanwu, zhuque and qinglong. It sends
 * Palace requests through _System.netWorld and redraws the nodes, star row, experience bar, cost
 * text and node bonus labels from the ISFSObject replies passed to Set_ui and Set_UpGradeXingxiu.
 * Set_ui picks the beast from the reply's type. That leads through Set_ChooseShow and the matching
 * Set_ method to SetPoint_insert, Set_line and Set_Stars, which all read the shared star_num,
 * points, point_p and nodes_effect, so Set_ui fills those before it starts the drawing. The static
 * battle_ditu, isfight and onekey outlive each instance of this component, so a challenge started
 * here reopens the same beast when the panel is created again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using System;
using Sfs2X.Entities;
using LitJson;
public class XingXiu_UI : MonoBehaviour
{
    /// <summary>
    /// One texture per beast; Set_PointShow puts the chosen one on shengshou_tx.
    /// </summary>
    [SerializeField]
    private Texture2D baihu;
    [SerializeField]
    private Texture2D xuanwu;
    [SerializeField]
    private Texture2D zhuque;
    [SerializeField]
    private Texture2D qinglong;

    /// <summary>
    /// Count of reached nodes, taken from "currentNode" in Set_ui. Nodes 0 to star_num-1 count as
    /// lit. It stays -1 until the first Set_ui.
    /// </summary>
    private int star_num = -1;

    /// <summary>
    /// Node group of the beast now shown; each Set_ method for a beast points it at one of the four
    /// groups below.
    /// </summary>
    [SerializeField]
    private Transform point_p;

    [SerializeField]
    private Transform baihu_p;
    [SerializeField]
    private Transform xuanwu_p;
    [SerializeField]
    private Transform zhuque_p;
    [SerializeField]
    private Transform qinglong_p;

    /// <summary>
    /// Substring that marks node children of point_p; SetPoint_insert renames each match to
    /// point_name_&lt;index&gt; so later FindChild calls can reach it by index.
    /// </summary>
    [SerializeField]
    private string point_name;
    /// <summary>
    /// Node transforms of the current beast in child order; reset to empty on every beast switch
    /// and rebuilt by SetPoint_insert.
    /// </summary>
    [SerializeField]
    private Transform[] points = new Transform[0];

    [SerializeField]
    private Transform line;

    /// <summary>
    /// Localized beast name set by Set_ChooseName and used as the title prefix of a locked node's
    /// popup.
    /// </summary>
    private string choose_name = string.Empty;

    /// <summary>
    /// Template bonus label: node 0 uses it directly, and every other node gets a clone or an
    /// existing child named tex_&lt;index&gt; under the same parent.
    /// </summary>
    [SerializeField]
    private Transform tex;

    [SerializeField]
    private Transform tex_p;

    [SerializeField]
    private Transform choose_point;
    [SerializeField]
    private Transform window;
    [SerializeField]
    private UILabel window_tex;

    /// <summary>
    /// Label of the last lit node, set by Set_Stars; Show_all_effect keeps it active even when it
    /// hides the other labels.
    /// </summary>
    private Transform showing_tex;

    /// <summary>
    /// Beast shown now; server "type" values are this enum value plus one, so they run 1 to 4.
    /// </summary>
    XingXiuType Now_XingXiuType = XingXiuType.none;
    [SerializeField]
    private Transform ChooseXingXiu;
    [SerializeField]
    private UISprite choose_showname;
    [SerializeField]
    private UISprite show_allgou;

    [SerializeField]
    private UITexture shengshou_tx;

    /// <summary>
    /// Enabled by Set_ChooseShow while a beast is being set up and disabled again by Set_Stars once
    /// the nodes are drawn.
    /// </summary>
    [SerializeField]
    private BoxCollider _null;
    [SerializeField]
    private UILabel button_des;
    [SerializeField]
    private UILabel ui_info;

    [SerializeField]
    private Transform star;
    [SerializeField]
    private UILabel exp_f;
    [SerializeField]
    private UILabel exp_a;
    [SerializeField]
    private UISlider exp_bar;
    [SerializeField]
    private Transform huanhua_p;
    [SerializeField]
    private UILabel huanhua_title;


    /// <summary>
    /// Beast name stored by DianXingFight before a challenge; Awake requests that beast again and
    /// then clears it.
    /// </summary>
    public static string battle_ditu = string.Empty;
    /// <summary>
    /// Filled from the reply in Set_ui together with equip and weapon; only equip and weapon are
    /// passed on, to SetHeroShow for the preview model.
    /// </summary>
    private int AwakeLevel = 0;

    private string equip = string.Empty;
    private string weapon = string.Empty;

    [SerializeField]
    private UILabel gold;
    [SerializeField]
    private UILabel silver;
    [SerializeField]
    private UILabel jianghun;
    [SerializeField]
    private UILabel shengwang;

    /// <summary>
    /// 0 means the upgrade costs assets, 1 means gold (server costType 2). costNum is only updated
    /// in the gold case, where DianXingEffect shows it in the confirm box.
    /// </summary>
    private int costType = 0;
    private int costNum = 0;

    /// <summary>
    /// Copied from "isFight" in Set_ui; while true, DianXingEffect starts a challenge instead of an
    /// upgrade.
    /// </summary>
    public static bool isfight = false;

    /// <summary>
    /// Writes the four currency labels from the main data; it is called again after each upgrade
    /// reply because the upgrade spends money.
    /// </summary>
    public void SetMoney()
    {
        CMainData md = _System.gamedate.GetMainDate();

        _System.gamedate.SetMoney(gold, md.gold);
        _System.gamedate.SetMoney(silver, md.assets);
        _System.gamedate.SetMoney(jianghun, md.jianghun);
        _System.gamedate.SetMoney(shengwang, md.reputation);
    }

    [SerializeField]
    private UILabel dianxing_tex;

    [SerializeField]
    private UISprite onekeygou;

    /// <summary>
    /// When true, SendDianXing adds the oneKey flag and DianXingEffect skips the gold confirm box.
    /// </summary>
    public static bool onekey = false;

    public XingXiuType get_nowtype()
    {
        return Now_XingXiuType;
    }

    /// <summary>
    /// Awake runs before Start, so the beast request for a returning challenge goes out first.
    /// Clearing battle_ditu makes it happen once only.
    /// </summary>
    void Awake()
    {
        if (battle_ditu != string.Empty)
        {
            Set_BattleChooseShow(battle_ditu);
            battle_ditu = string.Empty;
        }
    }

    // Use this for initialization
    void Start()
    {
        SetMoney();
        Set_PointShow(string.Empty);
        // No data has arrived yet, so the bar starts empty until Set_ui fills it.
        exp_bar.sliderValue = 0;
        if (onekey)
        {
            onekeygou.enabled = true;
        }
    }

    /// <summary>
    /// Maps a beast name to server type 1 to 4 and asks for its data; an unknown name leaves type 0
    /// and still sends it.
    /// </summary>
    void Set_BattleChooseShow(string name)
    {
        int type = 0;
        switch (name)
        {
            case "baihu":
                type = 1;
                break;
            case "xuanwu":
                type = 2;
                break;
            case "zhuque":
                type = 3;
                break;
            case "qinglong":
                type = 4;
                break;
        }

        SFSObject obj = new SFSObject();
        obj.PutInt("type", type);
        _System.netWorld.Sendqestion("Palace.getConstellationInfo", obj);
    }


    /// <summary>
    /// Hides all four node groups and then shows the named one with its texture. The empty string
    /// passed by Start matches no case, so everything stays hidden and the texture is not changed.
    /// </summary>
    void Set_PointShow(string show_name)
    {
        baihu_p.gameObject.SetActiveRecursively(false);
        xuanwu_p.gameObject.SetActiveRecursively(false);
        zhuque_p.gameObject.SetActiveRecursively(false);
        qinglong_p.gameObject.SetActiveRecursively(false);
        // The selection marker stays hidden until Set_Stars moves it onto the last lit node.
        choose_point.GetComponent<UISprite>().enabled = false;
        switch (show_name)
        {
            case "baihu":
                shengshou_tx.material.mainTexture = baihu;
                baihu_p.gameObject.SetActiveRecursively(true);
                break;
            case "xuanwu":
                shengshou_tx.material.mainTexture = xuanwu;
                xuanwu_p.gameObject.SetActiveRecursively(true);
                break;
            case "zhuque":
                shengshou_tx.material.mainTexture = zhuque;
                zhuque_p.gameObject.SetActiveRecursively(true);
                break;
            case "qinglong":
                shengshou_tx.material.mainTexture = qinglong;
                qinglong_p.gameObject.SetActiveRecursively(true);
                break;
        }
    }

    /// <summary>
    /// Whether all node bonus labels are visible; Set_line reads it for new labels and
    /// Show_all_effect updates it.
    /// </summary>
    private bool texs_show = true;

    /// <summary>
    /// Index i holds the formatted bonus text of server key node_(i+1); its length follows the size
    /// of nodeAddEffect.
    /// </summary>
    private string[] nodes_effect;
    /// <summary>
    /// Full refresh from a constellation reply. It stores star_num and nodes_effect first, because
    /// Set_ChooseShow at the end draws the nodes from them.
    /// </summary>
    public void Set_ui(ISFSObject result)
    {
        int num = result.GetInt("currentNode");
        star_num = num;
        int level = result.GetInt("currentStar");

        int curexp = result.GetInt("currentExperience");
        int maxexp = result.GetInt("maxExperience");
        int type = result.GetInt("type");

        // Fill ratio as a float, for example 30 of 120 experience gives 0.25.
        exp_bar.sliderValue = (float)curexp / (float)maxexp;
        exp_f.text = curexp.ToString();
        exp_a.text = maxexp.ToString();

        weapon = result.GetUtfString("userRoleWeapon");
        equip = result.GetUtfString("userRoleArmor");
        AwakeLevel = result.GetInt("weaponAwakenLevel");

        ISFSObject nodeaddeffect = result.GetSFSObject("nodeAddEffect");

        int _count = nodeaddeffect.Size();
        nodes_effect = new string[_count];

        // Server keys count from 1 (node_1 to node_N), while the array counts from 0.
        for (int i = 0; i < _count; ++i)
        {
            CitemInfo cinfo = new CitemInfo();
            _System.netWorld.get_eqment_info(cinfo, nodeaddeffect.GetSFSObject("node_" + (i + 1)));
            nodes_effect[i] = xingxiuvalue(cinfo);
        }
        int _costType = result.GetInt("costType");
        int cost = result.GetInt("cost");
        int addExperience = result.GetInt("addExperience");

        string bottom_text = string.Empty;
        // Server cost type 2 is gold and is stored locally as 1 together with its cost; any other
        // value is treated as assets (0).
        if (_costType == 2)
        {
            bottom_text = MutliLanguage.GetText("comm_money_gold");
            costType = 1;
            costNum = cost;
        }
        else
        {
            bottom_text = MutliLanguage.GetText("comm_money_assets");
            costType = 0;
        }

        isfight = result.GetBool("isFight");
        // In a challenge state the spend text is replaced by the win reward tip and the action
        // label changes; otherwise cost, currency name and experience fill the spend template.
        if (isfight)
        {
            isfight = true;
            dianxing_tex.text = MutliLanguage.GetText("palace_code_xingxiuui_challenge");
            bottom_text = MutliLanguage.GetText("palace_code_xingxiuui_tips_win_can_get_wing");
        }
        else
        {
            isfight = false;
            dianxing_tex.text = MutliLanguage.GetText("palace_xingxiu_click_star");
            Dictionary<string, string> dis = new Dictionary<string, string>();
            dis.Add("cost", cost.ToString());
            dis.Add("button_d", bottom_text);
            dis.Add("addExperience", addExperience.ToString());
            bottom_text = MutliLanguage.GetText("palace_code_xingxiuui_spend_tips", dis);
        }

        button_des.text = bottom_text;


        string desc = result.GetUtfString("desc");
        ui_info.text = desc;

        SetStar(level);

        // Server type 1 to 4 becomes the enum name, for example 3 becomes zhuque and leads to
        // Set_ZhuQue. A value outside 1 to 4 prints as a number, matches no case in Set_ChooseShow
        // and draws no beast.
        Set_ChooseShow(((XingXiuType)(type - 1)).ToString());
    }

    /// <summary>
    /// Star count last drawn by SetStar; -1 makes the first SetStar call always draw.
    /// </summary>
    private int _star = -1;

    /// <summary>
    /// Handles the upgrade reply: refreshes money, shows the crit window (type 2 also plays a
    /// sound) and the one-key result. It then either patches the current node in place or, when a
    /// node was completed, redraws everything.
    /// </summary>
    public void Set_UpGradeXingxiu(ISFSObject result)
    {
        SetMoney();
        int critType = result.GetInt("critType");
        if (critType == 1)
        {
            UISystemManager.uiManager.GetLoadWondows("DJT/critType1");
        }
        else if (critType == 2)
        {
            UISystemManager.uiManager.GetLoadWondows("DJT/critType2");
            _System.music_manager.Play_effect(music_name.littlegood);
        }

        string oneKeyResult = result.GetUtfString("oneKeyResult");

        UISystemManager.uiManager.Load_Tx_Warming(oneKeyResult, 1);

        bool isUpGradeNode = result.GetBool("isUpGradeNode");
        ISFSObject refreshObj = result.GetSFSObject("refreshData");
        // Same node: only experience, the cost text and, if the star count changed, the current
        // node's bonus are updated. This branch always uses the spend template, not the challenge
        // text.
        if (!isUpGradeNode)
        {
            int currentStar = refreshObj.GetInt("currentStar");
            int currentExperience = refreshObj.GetInt("currentExperience");
            int maxExperience = refreshObj.GetInt("maxExperience");

            exp_bar.sliderValue = (float)currentExperience / (float)maxExperience;
            exp_f.text = currentExperience.ToString();
            exp_a.text = maxExperience.ToString();

            int _costType = refreshObj.GetInt("costType");
            int cost = refreshObj.GetInt("cost");
            int addExperience = refreshObj.GetInt("addExperience");

            string bottom_text = string.Empty;
            if (_costType == 2)
            {
                bottom_text = MutliLanguage.GetText("comm_money_gold");
                costType = 1;
                costNum = cost;
            }
            else
            {
                bottom_text = MutliLanguage.GetText("comm_money_assets");
                costType = 0;
            }

            Dictionary<string, string> dis = new Dictionary<string, string>();
            dis.Add("cost", cost.ToString());
            dis.Add("button_d", bottom_text);
            dis.Add("addExperience", addExperience.ToString());

            bottom_text = MutliLanguage.GetText("palace_code_xingxiuui_spend_tips", dis);
            button_des.text = bottom_text;

            ISFSObject nodeaddeffect = refreshObj.GetSFSObject("nodeAddEffect");

            int _conbat = nodeaddeffect.Size();

            // Only a new star changes the node bonus, so the label and star row are rebuilt only
            // when currentStar differs from the drawn _star.
            if (_star != currentStar)
            {
                CitemInfo cinfo = new CitemInfo();
                // star_num is 1-based here: with star_num 6 the reply key is node_6, stored in
                // nodes_effect[5] and shown on label tex_5.
                _System.netWorld.get_eqment_info(cinfo, nodeaddeffect.GetSFSObject("node_" + star_num));
                string star_value = xingxiuvalue(cinfo);

                nodes_effect[star_num - 1] = star_value;

                tex_p.FindChild("tex_" + (star_num - 1)).GetComponent<UILabel>().text = star_value;

                SetStar(currentStar);

            }
        }
        else
        {
            // A completed node changes the lit nodes and maybe the visible range, so the refresh
            // data goes through the full Set_ui path.
            Set_ui(refreshObj);
        }

    }

    /// <summary>
    /// Builds the multi-line bonus text with an NGUI color tag around each value. Positive
    /// attributes show their value, negative ones show 0, and zero attributes are left out.
    /// </summary>
    string xingxiuvalue(CitemInfo fengmovalues)
    {
        string s = string.Empty;

        // Flat attributes are cast to int, which truncates, for example 12.7 shows as 12.
        if (fengmovalues.life > 0)
            s += MutliLanguage.GetText("comm_attr_hitPoint_long") + "+[00aeef]" + (int)fengmovalues.life + "[-]\n";
        else if (fengmovalues.life < 0)
            s += MutliLanguage.GetText("comm_attr_hitPoint_long") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.attack > 0)
            s += MutliLanguage.GetText("comm_attr_attack_long") + "+[00aeef]" + (int)fengmovalues.attack + "[-]\n";
        else if (fengmovalues.attack < 0)
            s += MutliLanguage.GetText("comm_attr_attack_long") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.defense > 0)
            s += MutliLanguage.GetText("comm_attr_defense_long") + "+[00aeef]" + (int)fengmovalues.defense + "[-]\n";
        else if (fengmovalues.defense < 0)
            s += MutliLanguage.GetText("comm_attr_defense_long") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.power > 0)
            s += MutliLanguage.GetText("comm_attr_power_long") + "+[00aeef]" + (int)fengmovalues.power + "[-]\n";
        else if (fengmovalues.power < 0)
            s += MutliLanguage.GetText("comm_attr_power_long") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.command > 0)
            s += MutliLanguage.GetText("comm_attr_command_long") + "+[00aeef]" + (int)fengmovalues.command + "[-]\n";
        else if (fengmovalues.command < 0)
            s += MutliLanguage.GetText("comm_attr_command_long") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.intelligence > 0)
            s += MutliLanguage.GetText("comm_attr_intelligence_long") + "+[00aeef]" + (int)fengmovalues.intelligence + "[-]\n";
        else if (fengmovalues.intelligence < 0)
            s += MutliLanguage.GetText("comm_attr_intelligence_long") + "+[00aeef]" + "0" + "[-]\n";

        // Rate attributes are fractions shown as percent with one decimal, for example 0.035 shows
        // as 3.5%.
        if (fengmovalues.hitrate > 0)
            s += MutliLanguage.GetText("comm_attr_hitRate") + "+[00aeef]" + (fengmovalues.hitrate * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.hitrate < 0)
            s += MutliLanguage.GetText("comm_attr_hitRate") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.critrate > 0)
            s += MutliLanguage.GetText("comm_attr_critRate") + "+[00aeef]" + (fengmovalues.critrate * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.critrate < 0)
            s += MutliLanguage.GetText("comm_attr_critRate") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.dodgerate > 0)
            s += MutliLanguage.GetText("comm_attr_dodgeRate") + "+[00aeef]" + (fengmovalues.dodgerate * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.dodgerate < 0)
            s += MutliLanguage.GetText("comm_attr_dodgeRate") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.fight > 0)
            s += MutliLanguage.GetText("comm_attr_fight") + "+[00aeef]" + (int)fengmovalues.fight + "[-]";
        else if (fengmovalues.fight < 0)
            s += MutliLanguage.GetText("comm_attr_fight") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.fight_speed > 0)
            s += MutliLanguage.GetText("comm_attr_fightSpeed") + "+[00aeef]" + (int)fengmovalues.fight_speed + "[-]\n";
        else if (fengmovalues.fight_speed < 0)
            s += MutliLanguage.GetText("comm_attr_fightSpeed") + "+[00aeef]" + "0" + "[-]\n";

        if (fengmovalues.resist > 0)
            s += MutliLanguage.GetText("comm_attr_resist") + "+[00aeef]" + (fengmovalues.resist * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.resist < 0)
            s += MutliLanguage.GetText("comm_attr_resist") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.critHurt > 0)
            s += MutliLanguage.GetText("comm_attr_critHurt") + "+[00aeef]" + (fengmovalues.critHurt * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.critHurt < 0)
            s += MutliLanguage.GetText("comm_attr_critHurt") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.hurtavoidance > 0)
            s += MutliLanguage.GetText("comm_attr_hurtAvoidance") + "+[00aeef]" + (fengmovalues.hurtavoidance * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.hurtavoidance < 0)
            s += MutliLanguage.GetText("comm_attr_hurtAvoidance") + "+[00aeef]" + "0" + "%[-]\n";

        if (fengmovalues.hurtadd > 0)
            s += MutliLanguage.GetText("comm_attr_hurtAdd") + "+[00aeef]" + (fengmovalues.hurtadd * 100).ToString("f1") + "%[-]\n";
        else if (fengmovalues.hurtadd < 0)
            s += MutliLanguage.GetText("comm_attr_hurtAdd") + "+[00aeef]" + "0" + "%[-]\n";

        return s;
    }
    /// <summary>
    /// Steps to the neighbouring beast and requests its data; Now_XingXiuType itself only changes
    /// when the reply reaches Set_ui. A positive num moves forward with wrap to baihu, anything
    /// else moves backward with wrap to qinglong.
    /// </summary>
    public void Next_XingXiu(int num)
    {
        XingXiuType tempType = Now_XingXiuType;
        if (num > 0)
        {
            if (tempType != XingXiuType.qinglong)
            {
                // Forward with num 1: zhuque (2) gives 3, qinglong; qinglong itself is handled by
                // the else branch.
                tempType = (XingXiuType)(((int)tempType + num) % 4);
            }
            else
            {
                tempType = XingXiuType.baihu;
            }
        }
        else
        {
            if (tempType != XingXiuType.baihu)
            {
                // Backward with num -1: xuanwu (1) gives 0, baihu; baihu itself wraps to qinglong
                // in the else branch.
                tempType = (XingXiuType)(Mathf.Abs(((int)tempType + num) % 4));
                Debug.Log("next_type=" + tempType);
            }
            else
            {
                tempType = XingXiuType.qinglong;
            }
        }

        // Name to server type 1 to 4, the same value as the enum plus one.
        int type = 0;
        switch (tempType.ToString())
        {
            case "baihu":
                type = 1;
                break;
            case "xuanwu":
                type = 2;
                break;
            case "zhuque":
                type = 3;
                break;
            case "qinglong":
                type = 4;
                break;
        }

        SFSObject obj = new SFSObject();
        obj.PutInt("type", type);
        _System.netWorld.Sendqestion("Palace.getConstellationInfo", obj);
    }

    /// <summary>
    /// Each beast setter uses the same order: show its group, set the type, clear points, find the
    /// first line, collect nodes and draw them, then set the name.
    /// </summary>
    public void Set_BaiHu()
    {
        Set_PointShow("baihu");
        Now_XingXiuType = XingXiuType.baihu;

        points = new Transform[0];

        point_p = baihu_p;
        // The first connector is named line0 in some groups and line in others, so both names are
        // tried.
        line = point_p.FindChild("line0");
        if (line == null)
        {
            line = point_p.FindChild("line");
        }

        SetPoint_insert();
        Set_ChooseName();
    }

    public void Set_XuanWu()
    {
        Set_PointShow("xuanwu");
        Now_XingXiuType = XingXiuType.xuanwu;
        points = new Transform[0];
        point_p = xuanwu_p;
        line = point_p.FindChild("line0");
        if (line == null)
        {
            line = point_p.FindChild("line");
        }
        SetPoint_insert();
        Set_ChooseName();
    }

    public void Set_ZhuQue()
    {
        Set_PointShow("zhuque");
        Now_XingXiuType = XingXiuType.zhuque;
        points = new Transform[0];
        point_p = zhuque_p;
        line = point_p.FindChild("line0");
        if (line == null)
        {
            line = point_p.FindChild("line");
        }
        SetPoint_insert();
        Set_ChooseName();
    }

    public void Set_QingLong()
    {
        Set_PointShow("qinglong");
        Now_XingXiuType = XingXiuType.qinglong;
        points = new Transform[0];
        point_p = qinglong_p;
        line = point_p.FindChild("line0");
        if (line == null)
        {
            line = point_p.FindChild("line");
        }
        SetPoint_insert();
        Set_ChooseName();
    }

    /// <summary>
    /// Sets the localized beast name and the name sprite, for example name_zhuque for zhuque.
    /// </summary>
    public void Set_ChooseName()
    {
        switch (Now_XingXiuType)
        {
            case XingXiuType.baihu:
                choose_name = MutliLanguage.GetText("palace_code_xingxiuui_baihu");
               break;

            case XingXiuType.xuanwu:
                choose_name = MutliLanguage.GetText("palace_code_xingxiuui_xuanwu");
                break;

            case XingXiuType.zhuque:
                choose_name = MutliLanguage.GetText("palace_code_xingxiuui_zhuque");
                break;


            case XingXiuType.qinglong:
                choose_name = MutliLanguage.GetText("palace_code_xingxiuui_qinglong");
                break;
        }

        choose_showname.spriteName = "name_" + Now_XingXiuType.ToString();

    }
    /// <summary>
    /// Hides the beast picker and enables _null before drawing; Set_Stars disables _null again once
    /// the beast is drawn.
    /// </summary>
    public void Set_ChooseShow(string name)
    {
        ChooseXingXiu.gameObject.SetActiveRecursively(false);
        _null.enabled = true;

        switch (name)
        {
            case "xuanwu":
                Set_XuanWu();
                break;
            case "baihu":
                Set_BaiHu();
                break;
            case "zhuque":
                Set_ZhuQue();
                break;
            case "qinglong":
                Set_QingLong();
                break;
        }

    }

    /// <summary>
    /// Collects every child of point_p whose name contains point_name, in child order. It renames
    /// each to point_name_&lt;index&gt; and gives its XingxiuClick that index, so a click can
    /// report which node it is.
    /// </summary>
    void SetPoint_insert()
    {
        if (point_p.childCount > 0)
        {
            for (int i = 0; i < point_p.childCount; i++)
            {
                if (point_p.GetChild(i).name.Contains(point_name))
                {
                    // The array grows by one per match by copying into a new array one longer.
                    int leng = points.Length;
                    Transform[] ptemp = new Transform[leng + 1];
                    for (int kk = 0; kk < leng; kk++)
                    {
                        ptemp[kk] = points[kk];
                    }
                    leng = ptemp.Length - 1;
                    ptemp[leng] = point_p.GetChild(i);
                    ptemp[leng].name = point_name + "_" + leng;
                    //以下为赋值ID 以便跳转
                    ptemp[leng].GetComponent<XingxiuClick>().id = leng;

                    points = ptemp;
                }
            }
        }
        // Nodes must be collected before Set_line, which positions labels on points.
        Set_line();
    }

    /// <summary>
    /// Places one bonus label under each node and sets how many nodes and lines are visible from
    /// star_num, then lights the reached nodes.
    /// </summary>
    void Set_line()
    {
        int num = star_num;

        int count = points.Length;

        if (count > 1)
        {
            for (int i = 0; i < count; i++)
            {
                // Node 0 reuses the template label; higher nodes reuse an existing tex_<i> or get
                // a fresh clone.
                Transform temptex = tex;

                if (i > 0)
                {
                    if (tex_p.FindChild("tex_" + i) == null)
                    {
                        GameObject clone = Instantiate(tex.gameObject) as GameObject;
                        temptex = clone.transform;
                        temptex.parent = tex.parent;
                        temptex.localScale = new Vector3(24, 24, 1);
                    }
                    else
                    {
                        temptex = tex_p.FindChild("tex_" + i);
                    }
                }



                // Label sits 23 units below its node with z -4.
                temptex.localPosition = new Vector3(points[i].localPosition.x, points[i].localPosition.y - 23, -4);
                temptex.name = "tex_" + i;

                UILabel tempLab = temptex.GetComponent<UILabel>();
                // Only reached nodes show their bonus: with star_num 3, labels 0 to 2 get text and
                // the rest stay empty.
                if (i > star_num - 1)
                    tempLab.text = string.Empty;
                else
                    tempLab.text = nodes_effect[i];

                if (!texs_show)
                    temptex.gameObject.SetActiveRecursively(false);
            }
        }

        //以下代码用于显示特效和，是否显示以五个节点为节点的神兽
        int v = 10;
        Transform t3 = point_p.FindChild("wing3");
        Transform t2 = point_p.FindChild("wing2");
        if (num >= 10)
        {
            v = 15;
            UISystemManager.uiManager.set_enable(t2, true);
            UISystemManager.uiManager.set_enable(t3, true);
        }
        else if (num >= 5)
        {
            v = 10;
            UISystemManager.uiManager.set_enable(t2, true);
            UISystemManager.uiManager.set_enable(t3, false);
        }
        else if (num < 5)
        {
            v = 5;
            UISystemManager.uiManager.set_enable(t2, false);
            UISystemManager.uiManager.set_enable(t3, false);
        }

        int maxX = 15;

        // Line i-1 joins node i-1 to node i, so it is shown or hidden together with node i.
        for (int i = 0; i < maxX; i++)
        {
            if (i >= v)
            {
                Transform t1_e = point_p.FindChild(point_name + "_" + i);
                Transform l = point_p.FindChild("line" + (i - 1));
                UISystemManager.uiManager.set_enable(t1_e, false);
                UISystemManager.uiManager.set_enable(l, false);
            }
            else
            {
                Transform t1_e = point_p.FindChild(point_name + "_" + i);
                UISystemManager.uiManager.set_enable(t1_e, true);
                if (i > 0)
                {
                    Transform l = point_p.FindChild("line" + (i - 1));
                    UISystemManager.uiManager.set_enable(l, true);
                }
            }
        }

        // StartCoroutine runs Set_Stars at once up to its first yield, so showing_tex is already
        // set when Show_all_effect uses it next.
        StartCoroutine(Set_Stars());

        Show_all_effect(texs_show);
    }

    /// <summary>
    /// Gives reached nodes and their lines the beast's lit sprites, moves the marker to the last
    /// lit node and keeps that node's label visible.
    /// </summary>
    IEnumerator Set_Stars()
    {
        string sp_name = string.Empty;
        string line_name = string.Empty;

        switch (Now_XingXiuType)
        {
            case XingXiuType.baihu:
                sp_name = "ball_baihu";
                line_name = "line_baihu";
                break;
            case XingXiuType.xuanwu:
                sp_name = "ball_xuanwu";
                line_name = "line_xuanwu";
                break;
            case XingXiuType.zhuque:
                sp_name = "ball_zhuque";
                line_name = "line_zhuque";
                break;
            case XingXiuType.qinglong:
                sp_name = "ball_qinglong";
                line_name = "line_qinglong";
                break;
        }

        int num = star_num;

        int count = points.Length;

        // star_num may exceed the nodes found, so the count is clamped to points.Length.
        if (num > count)
        {
            num = count;
        }
        for (int i = 0; i < num; i++)
        {
            if (i > 0)
            {
                UISlicedSprite _line = point_p.FindChild("line" + (i - 1)).GetComponent<UISlicedSprite>();
                _line.spriteName = line_name;
            }
            UISprite _ball = points[i].GetComponent<UISprite>();
            _ball.spriteName = sp_name;
        }

        choose_point.localPosition = points[num - 1].localPosition;
        choose_point.GetComponent<UISprite>().enabled = true;

        showing_tex = tex_p.FindChild("tex_" + (num - 1));

        showing_tex.gameObject.SetActiveRecursively(true);

        _null.enabled = false;

        yield break;
    }

    /// <summary>
    /// Shows or hides all bonus labels and remembers the choice; the last lit node's label stays
    /// visible either way.
    /// </summary>
    public void Show_all_effect(bool type)
    {
        texs_show = type;
        tex_p.gameObject.SetActiveRecursively(type);
        showing_tex.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Shows the popup for node num (0-based). Nodes 4, 9 and 14 also load a preview model of the
    /// beast's form at level 1, 2 or 3. The popup hides itself after three seconds.
    /// </summary>
    public void Show_window(int num)
    {
        string tex_name = string.Empty;
        string show_name = string.Empty;

        int type = 0;

        switch (num)
        {
            case 4:
                type = 1;
                tex_name = Now_XingXiuType.ToString() + "_" + type;
                show_name = MutliLanguage.GetText("palace_code_xingxiuui_basic_preview");

                break;
            case 9:
                type = 2;
                tex_name = Now_XingXiuType.ToString() + "_" + type;
                show_name = MutliLanguage.GetText("palace_code_xingxiuui_medium_preview");

                break;

            case 14:
                type = 3;
                tex_name = Now_XingXiuType.ToString() + "_" + type;
                show_name = MutliLanguage.GetText("palace_code_xingxiuui_high_preview");
                break;

        }

        //更换宠物幻化名字
        if (tex_name != string.Empty)
        {
            Vector3 v1 = new Vector3(-24.1f, -78.1f, 0);
            Vector3 v2 = new Vector3(1f, 1f, 0);

            // The preview title template has a dash that is replaced by the beast name.
            switch (Now_XingXiuType)
            {
                case XingXiuType.baihu:
                    show_name = show_name.Replace("-", MutliLanguage.GetText("palace_code_xingxiuui_baihu"));
                    break;
                case XingXiuType.xuanwu:
                    show_name = show_name.Replace("-", MutliLanguage.GetText("palace_code_xingxiuui_xuanwu"));
                    break;
                case XingXiuType.zhuque:
                    show_name = show_name.Replace("-", MutliLanguage.GetText("palace_code_xingxiuui_zhuque"));
                    break;
                case XingXiuType.qinglong:
                    show_name = show_name.Replace("-", MutliLanguage.GetText("palace_code_xingxiuui_qinglong"));
                    break;

            }

            huanhua_title.text = show_name;

            huanhua_p.FindChild("huanhua").GetComponent<XingxiuClick>().id = type;

            bool setactive = true;

            // wingType runs 1 to 12 as beast times three plus level, for example 5 is xuanwu level
            // 2. The switch button hides when the previewed form is the one already in use.
            switch (GameDate.wingType)
            {
                case 1:
                    if (type == 1 && Now_XingXiuType == XingXiuType.baihu)
                        setactive = false;
                    break;
                case 2:
                    if (type == 2 && Now_XingXiuType == XingXiuType.baihu)
                        setactive = false;
                    break;
                case 3:
                    if (type == 3 && Now_XingXiuType == XingXiuType.baihu)
                        setactive = false;
                    break;
                case 4:
                    if (type == 1 && Now_XingXiuType == XingXiuType.xuanwu)
                        setactive = false;
                    break;
                case 5:
                    if (type == 2 && Now_XingXiuType == XingXiuType.xuanwu)
                        setactive = false;
                    break;
                case 6:
                    if (type == 3 && Now_XingXiuType == XingXiuType.xuanwu)
                        setactive = false;
                    break;
                case 7:
                    if (type == 1 && Now_XingXiuType == XingXiuType.zhuque)
                        setactive = false;
                    break;
                case 8:
                    if (type == 2 && Now_XingXiuType == XingXiuType.zhuque)
                        setactive = false;
                    break;
                case 9:
                    if (type == 3 && Now_XingXiuType == XingXiuType.zhuque)
                        setactive = false;
                    break;
                case 10:
                    if (type == 1 && Now_XingXiuType == XingXiuType.qinglong)
                        setactive = false;
                    break;
                case 11:
                    if (type == 2 && Now_XingXiuType == XingXiuType.qinglong)
                        setactive = false;
                    break;
                case 12:
                    if (type == 3 && Now_XingXiuType == XingXiuType.qinglong)
                        setactive = false;
                    break;
            }


            huanhua_p.FindChild("huanhua").gameObject.SetActiveRecursively(setactive);
            UISystemManager.uiManager.set_enable(huanhua_p, true);

            int team = _System.gamedate.GetMainDate().avataId;
            // avataId 2 or 4 maps to team 1 and 1 or 3 to team 2; other values pass through
            // unchanged.
            if (team == 2 || team == 4) team = 1;
            else if (team == 1 || team == 3) team = 2;
            _System.battle.showRole.SetHeroShow(_System.gamedate.GetMainDate().gender, team, this.equip, this.weapon, v1, v2, tex_name);
            _System.Instance.SetBattleCamera(true);
        }
        //当前还没有解锁的时候

        if (num > star_num - 1)
        {
            // A node past star_num - 1 is not reached yet: the popup shows the beast name, its
            // 1-based node number and a grey not-open note instead of its bonus.
            window_tex.text = choose_name + (num + 1) + "\n[6C6C6C](" + MutliLanguage.GetText("palace_code_xingxiuui_not_open") + ")";
        }
        else
            window_tex.text = tex_p.FindChild("tex_" + num).GetComponent<UILabel>().text;
        Vector3 v = points[num].localPosition;
        window.localPosition = new Vector3(v.x, v.y - 5, -10);
        window.GetComponent<UIPanel>().enabled = true;

        // The timer coroutine is started by name, so stopping it by name first makes a repeat
        // click restart the three-second hide.
        StopCoroutine("windows_wait");
        StartCoroutine("windows_wait");
    }

    /// <summary>
    /// Removes the preview model and turns off the battle camera that Show_window enabled.
    /// </summary>
    public void close_show()
    {
        _System.battle.showRole.DestroyShoeRoleMod();
        _System.Instance.SetBattleCamera(false);
    }
    IEnumerator windows_wait()
    {
        yield return new WaitForSeconds(3f);
        window.GetComponent<UIPanel>().enabled = false;
    }

    /// <summary>
    /// Hides the front sprite of the first nine children of star.
    /// </summary>
    void clear_star()
    {
        for (int i = 0; i < 9; i++)
        {
            star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = false;
        }
    }


    /// <summary>
    /// Redraws only when the count changed: it clears all stars, then shows the first curstar
    /// fronts and caches the count in _star.
    /// </summary>
    void SetStar(int curstar)
    {
        if (curstar != _star)
        {
            this.clear_star();
            for (int i = 0; i < curstar; i++)
            {
                star.GetChild(i).FindChild("front").GetComponent<UISprite>().enabled = true;
            }
            _star = curstar;
        }
    }
    /// <summary>
    /// Asks the server to switch to form level num of the current beast; -1 is ignored.
    /// </summary>
    public void Set_Huanhua(int num)
    {
        if (num == -1)
            return;

        SFSObject obj = new SFSObject();
        obj.PutInt("type", (int)Now_XingXiuType + 1);
        obj.PutInt("level", num);
        _System.netWorld.Sendqestion("Palace.switchWing", obj);
        return;
    }

    /// <summary>
    /// Main action: challenge while isfight, otherwise upgrade. Gold costs go through a confirm box
    /// unless one-key is on, while asset costs are sent directly.
    /// </summary>
    void DianXingEffect()
    {
        if (isfight)
        {
            DianXingFight();
        }
        else
        {
            if (onekey)
            {
                SendDianXing();
            }
            else
            {
                if (costType == 0)
                    SendDianXing();
                else
                {
                    Debug.Log("in");
                    // The confirm box gets this transform and the method name SendDianXing as its
                    // callback.
                    UISystemManager.uiManager.GoldUseMessageBox(transform, "DianXingCost", costNum, "SendDianXing", MutliLanguage.GetText("comm_use_gold_spend_operation", costNum.ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Sends the upgrade for server type enum plus one, with oneKey only when one-key is on.
    /// </summary>
    void SendDianXing()
    {
        int type = (int)Now_XingXiuType + 1;
        SFSObject sfso = new SFSObject();
        sfso.PutInt("type", type);
        if (onekey)
        {
            sfso.PutBool("oneKey", true);
        }
        _System.netWorld.Sendqestion("Palace.upgradeConstellation", sfso);
    }

    /// <summary>
    /// Stores the beast name in battle_ditu before the challenge request so Awake can reopen this
    /// beast afterwards.
    /// </summary>
    public void DianXingFight()
    {
        battle_ditu = Now_XingXiuType.ToString();
        int type = (int)Now_XingXiuType + 1;
        SFSObject sfso = new SFSObject();
        sfso.PutInt("type", type);

        _System.netWorld.Sendqestion("Palace.challengeConstellation", sfso);

    }

    /// <summary>
    /// Server types are these values plus one; none marks that no beast has been chosen yet.
    /// </summary>
    public enum XingXiuType
    {
        none = -1,
        baihu = 0,
        xuanwu = 1,
        zhuque = 2,
        qinglong = 3,
    }
}
