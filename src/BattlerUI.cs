/*
 * Runs the battle screen's information panel, and SetBattlerRoleInfo must be called first. That
 * call picks the music, places the Battleinfo panel under this object and fills in names, speeds,
 * levels, god-hero heads and buff icons. Most other methods read the battleInfo reference it
 * stores. Each buff icon's name carries its index, which ShowBuffDescribtion reads back to find
 * the buff and its message. Round changes go from the public round field through Update to the
 * label, and the chosen battle speed is kept in a static field so a later instance can restore it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlerUI : MonoBehaviour
{
    /// <summary>
    /// Copied from UIManager.new_man_in by Music_Play; when that flag is set, no battle music is
    /// started.
    /// </summary>
    private bool new_man = false;
    /// <summary>
    /// Prefix for buff icon names: ShowBuffDescribtion strips exactly this many characters to get
    /// back the icon's index, so both sides depend on the same value.
    /// </summary>
    public static string g_buffPreStr = "buff_";

    private float m_curSpeed = 1.5f;
    public static bool inbattle = false;
    /// <summary>
    /// Last speed chosen by ClickSpeedUp; being static it outlives this component, so SetSaveSpeed
    /// can reapply it in a later battle.
    /// </summary>
    static float speedtype = 1.5f;
    //----------
    private int level;
    /// <summary>
    /// Both are set by SetBattlerRoleInfo; ShowBuffDescribtion uses role1 for icons under Buffs_1
    /// and role2 for icons under any other parent.
    /// </summary>
    private MyActionInfo.RoleBattlerUI role1;
    private MyActionInfo.RoleBattlerUI role2;
    private BattleInfo battleInfo;
    static Dictionary<string, int> si = null;

    void Awake()
    {
        Debug.LogWarning("asdfasdf");
        inbattle = true;
    }

    /// <summary>
    /// If the novice flag is set, it is only copied and no track plays; otherwise pvType picks the
    /// track, and a pvType outside the listed values plays nothing.
    /// </summary>
    void Music_Play()
    {
        if (UIManager.new_man_in)
        {
            new_man = UIManager.new_man_in;
        }
        else if (StartBattart.pvType == 2 || StartBattart.pvType == 6)
        {
            _System.music_manager.Play(music_name.battle, 0.7f);
        }
        else if (StartBattart.pvType == 1 || StartBattart.pvType == 5)
        {
            _System.music_manager.Play(music_name.battle_pvp, 0.7f);
        }
        else if (StartBattart.pvType == 3 || StartBattart.pvType == 4 || StartBattart.pvType == 7)
        {
            _System.music_manager.Play(music_name.battle_boss, 1f);
        }
    }
    /// <summary>
    /// Current round, set by StartBattart as the report advances; Update shows a change in the
    /// info panel. (A property cannot be used: its setter would clash with set_round.)
    /// </summary>
    public int round = 1;
    /// <summary>
    /// Last round written to the label; starts at 1 to match the set_round(1) call in
    /// SetBattlerRoleInfo.
    /// </summary>
    private int shownRound = 1;
    void Update()
    {
        // Until the panel exists, round changes are held back: for example, if round became 3
        // before setup, setup shows 1 and the next frame shows 3.
        if (round != shownRound && battleInfo != null)
        {
            shownRound = round;
            set_round(round);
        }
    }
    public void set_round(int round)
    {
        UILabel round_label = battleInfo.round;
        round_label.text = MutliLanguage.GetText("Battle_Tip3", round.ToString());
    }
    public void SetBattlerRoleInfo(MyActionInfo.RoleBattlerUI role1, MyActionInfo.RoleBattlerUI role2, string effectTips)
    {
        this.role1 = role1;
        this.role2 = role2;
        Music_Play();
        // A missing prefab stops setup here and leaves battleInfo null, so rounds, buffs and the
        // guide handling never run.
        GameObject prefabBattleinfo = Resources.Load("UI/Public/Battleinfo") as GameObject;
        if (prefabBattleinfo == null) { Debug.LogError("init BaattleInfo is null"); return; }
        GameObject _battleinfo = Instantiate(prefabBattleinfo) as GameObject;
        battleInfo = _battleinfo.GetComponent<BattleInfo>();
        _battleinfo.transform.parent = transform;
        _battleinfo.transform.localPosition = new Vector3(0, 7, 0);
        _battleinfo.transform.localScale = Vector3.one;
        battleInfo.Name01.text = "[f3bc47]" + role1.name;
        battleInfo.Name02.text = "[f3bc47]" + role2.name;
        battleInfo.speed1.text = "[e0dab0]" + role1.speed.ToString();
        battleInfo.speed2.text = "[e0dab0]" + role2.speed.ToString();
        battleInfo.Level01.text = "[e0dab0]Lv" + role1.level.ToString();

        // A godHeroId of 0 leaves the head sprite as the prefab has it; any other id is looked up
        // in heroSkill for its picture.
        if (_System.battle.actionInfo.attackRoleInfo.roleInfo.godHeroId != 0)
        {
            battleInfo.head1.spriteName = _System.dateBase.heroSkill[_System.battle.actionInfo.attackRoleInfo.roleInfo.godHeroId].picture;
            battleInfo.head1.enabled = true;
        }
        if (_System.battle.actionInfo.defenderRoleInfo.roleInfo.godHeroId != 0)
        {
            battleInfo.head2.spriteName = _System.dateBase.heroSkill[_System.battle.actionInfo.defenderRoleInfo.roleInfo.godHeroId].picture;
            battleInfo.head2.enabled = true;
        }
        // Kept for SetNoviceType, which derives its displayed number from this level.
        this.level = role1.level;
        battleInfo.Level02.text = "[e0dab0]Lv" + role2.level.ToString();
        Transform Buffs_1 = battleInfo.buffList;
        Transform Buffs_2 = battleInfo.buffList2;

        SetBuffShow(Buffs_1, role1);
        SetBuffShow(Buffs_2, role2);
        prefabBattleinfo = null;
        // set_strong_show comes last because it switches parts of the panel that was just created.
        set_round(1);
        set_strong_show();
   }
    /// <summary>
    /// Places one BuffShow icon per buff id under buffList, with its icon taken from externBuff,
    /// and treats a null id array as no buffs.
    /// </summary>
    private float SetBuffShow(Transform buffList, MyActionInfo.RoleBattlerUI role)
    {
        int[] buffIds;
        if (role.buffIds == null)
        {
            buffIds = new int[0];
        }
        else
        {
            buffIds = role.buffIds;
        }
        string[] buffMsgs = role.buffMsgs;
        GameObject prefabBuffShow = Resources.Load("UI/Public/BuffShow") as GameObject;
        for (int i = 0; i < buffIds.Length; ++i)
        {
            GameObject _buffShow = Instantiate(prefabBuffShow) as GameObject;
            ExternalBuffInfo buffInfo = _System.dateBase.externBuff[buffIds[i]];
            // Naming the icon by index i, for example buff_2, lets ShowBuffDescribtion map a
            // clicked icon back to buffIds[2] and buffMsgs[2].
            _buffShow.name = BattlerUI.g_buffPreStr + i;
            _buffShow.GetComponent<UISprite>().spriteName = buffInfo.icon;
            _buffShow.transform.parent = buffList;
            _buffShow.transform.localPosition = Vector3.zero;
            _buffShow.transform.localScale = prefabBuffShow.transform.localScale;
        }
        // Asks the grid to lay out the new children rather than keeping the zero positions set
        // above.
        buffList.GetComponent<UIGrid>().repositionNow = true;
        // Distance from the first to the last cell: with a cellWidth of 40 and 3 buffs this gives
        // 80, and with no buffs it gives -40.
        float result = buffList.GetComponent<UIGrid>().cellWidth * (buffIds.Length - 1);
        return result;
    }

    private void InitNoviceType(bool isNoviceType)
    {

    }

    //新手开关
    public void SetNoviceType()
    {
        // Only one Explain popup at a time; a second call while one exists does nothing.
        if (UISystemManager.uiManager.transform.FindChild("Explain")) return;
        GameObject ExplainPerb = (GameObject)Resources.Load("UI/Public/Explain");
        if (ExplainPerb == null) return;
        GameObject Explain = Instantiate(ExplainPerb) as GameObject;
        Explain.transform.parent = UISystemManager.uiManager.transform;
        Explain.transform.localPosition = ExplainPerb.transform.localPosition;
        Explain.transform.localScale = Vector3.one;
        Explain.name = ExplainPerb.transform.name;
        string avle = string.Empty;
        // level comes from role1 in SetBattlerRoleInfo, so a call before that uses 0. Level 30
        // shows 75, level 60 shows 35, and above 78 avle keeps its initial value.
        if (level < 50)
        {
            avle = (105 - level).ToString();
        }
        else if (level <= 78)
        {
            avle = (55 - (level - 50) * 2).ToString();
        }
        Explain.transform.FindChild("avle").GetComponent<UILabel>().text = avle;
        StartCoroutine(SetDelete(Explain));
    }

    public void ShowBuffDescribtion(Transform tran)
    {
        MyActionInfo.RoleBattlerUI roleInfo;
        // The icon's parent name decides which side's role data is read.
        string panelName = tran.parent.name;
        if (panelName == "Buffs_1")
        {
            roleInfo = role1;
        }
        else
        {
            roleInfo = role2;
        }
        // Reverses the naming in SetBuffShow: an icon named buff_2 gives buffIndex 2.
        int buffIndex = System.Convert.ToInt32(tran.name.Substring(g_buffPreStr.Length));
        int index = roleInfo.buffIds[buffIndex];

        // The popup is finally renamed to the buff id and moved under this same parent, so this
        // check stops a second popup for that buff while the first is alive.
        if (tran.parent.FindChild(index.ToString()) != null)
        {
            return;
        }

        Transform dscShow = UISystemManager.uiManager.transform.FindChild("buffDescribtion");
        if (dscShow != null)
        {
            dscShow.gameObject.SetActiveRecursively(false);
        }
        GameObject perfab = Resources.Load("UI/Public/buffDescribtion") as GameObject;
        if (perfab == null) return;
        GameObject obj = Instantiate(perfab) as GameObject;
        obj.transform.parent = UISystemManager.uiManager.transform;
        obj.name = perfab.transform.name;
        obj.transform.FindChild("title").GetComponent<UILabel>().text = _System.dateBase.externBuff[index].title;
        UILabel explainLabel = obj.transform.FindChild("explain").GetComponent<UILabel>();
        explainLabel.text = roleInfo.buffMsgs[buffIndex];
        string text = explainLabel.processedText;
        // The height grows by 25 per wrapped line plus 50: for example, 3 lines give a background
        // 125 high.
        int totalNumLine = text.Split(new char[] { '\n' }).Length;
        int bgY = totalNumLine * 25 + 50;
        Transform bg = obj.transform.FindChild("bg");
        // Shifts the background down by half its growth; going from 100 to 125 high moves it down
        // 12.5.
        float v = (bgY - bg.localScale.y) / 2;
        bg.localScale = new Vector3(bg.localScale.x, bgY, bg.localScale.z);
        bg.localPosition = new Vector3(bg.localPosition.x, bg.localPosition.y - v, bg.localPosition.z);

        // Left-side popups sit 80 units right of the icon, and right-side popups sit left of it by
        // the icon's width plus 20.
        if (panelName == "Buffs_1")
        {
            obj.transform.localPosition = new Vector3(30 + tran.parent.localPosition.x + tran.localPosition.x + 50, perfab.transform.localPosition.y, perfab.transform.localPosition.z);
        }
        else
        {
            obj.transform.localPosition = new Vector3(tran.parent.localPosition.x + tran.localPosition.x - tran.localScale.x - 20, perfab.transform.localPosition.y, perfab.transform.localPosition.z);
        }
        obj.transform.localScale = Vector3.one;
        // Unity keeps world position when the parent changes, so the popup stays where it was
        // placed but now lives under the buff list for the check above.
        obj.transform.parent = tran.parent;
        obj.name = index.ToString();

        StartCoroutine(SetDelete(obj));
    }

    public void ClickShenJiang()
    {
        if (transform.FindChild("shenjiangwindow"))
            return;
        GameObject perfab = Resources.Load("UI/Public/shenjiangwindow") as GameObject;
        if (perfab == null) return;
        GameObject obj = Instantiate(perfab) as GameObject;
        Transform tran = obj.transform;
        tran.parent = transform;
        tran.name = "shenjiangwindow";
        tran.localPosition = perfab.transform.localPosition;
        tran.localScale = Vector3.one;
        perfab = null;
        StartCoroutine(SetDelete(obj));
    }

    /// <summary>
    /// Destroys the given object two seconds after the call, measured by WaitForSeconds; every
    /// popup in this class is removed this way.
    /// </summary>
    IEnumerator SetDelete(GameObject _t)
    {
        yield return new WaitForSeconds(2);
        Destroy(_t);
    }

    public void BattleEnd()
    {
        // The coroutine runs until its first yield before this returns, so battle input is
        // switched off while the reward UI is still loading.
        StartCoroutine(BattleEndAction());
        _System.battle.transform.GetComponent<BattleInputManager>().SetInit(false);
    }

    public IEnumerator BattleEndAction()
    {
        yield return UISystemManager.uiManager.GetLoadUI("BattleReward", UISystemManager.uiManager.transform, "BattleReward", false);
        // The reward details are filled in only when the battle holds a reward object; otherwise
        // only the reward UI is loaded.
        if (_System.battle.battleReward != null)
        {
            yield return StartCoroutine(UISystemManager.uiManager.battleReward.SetBattleRewardInfo());
        }
        yield break;

    }

    void Start()
    {
        if (WeakGuide.isWeakGuide)
        {
            weakguid();
        }

    }

    void set_strong_show()
    {
        if (StrongGuidanceManager.isStrongGuide)//在强引导时，不显示弹出页面。
        {
            battleInfo.objClose.SetActiveRecursively(false);
            battleInfo.speedUp.gameObject.SetActiveRecursively(false);
            return;
        }
        StartCoroutine(ShowClose());
    }

    IEnumerator ShowClose()//战斗开始30后默认开启投降定时器
    {
        yield return new WaitForSeconds(30);
        UISystemManager.uiManager.set_enable(battleInfo.objClose.transform, true, true);
    }


    /// <summary>
    /// Clears the weak-guide leftovers: it hides the arrow and destroys the WeakG_fbClear and
    /// saodangGuidee children under the WeakGuide object.
    /// </summary>
    void weakguid()
    {
        Debug.Log("in");
        Transform _WeakGuide = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        GameObject arrow = _WeakGuide.GetComponent<WeakGuide>().arrow;
        if (arrow.active)
        {
            arrow.SetActiveRecursively(false);
        }
        Transform clear = _WeakGuide.FindChild("WeakG_fbClear");
        if (clear != null)
        {
            Destroy(clear.gameObject);
        }
        _WeakGuide = _WeakGuide.FindChild("saodangGuidee");
        if (_WeakGuide != null)
        {
            Destroy(_WeakGuide.gameObject);
            string _userRoleName = _System.gamedate.GetMainDate().userRoleName;
            // The key is prefixed with the role name, so only this role's stored flag is removed.
            PlayerPrefs.DeleteKey(_userRoleName + "saodangGuidee");
        }
    }
    

    /// <summary>
    /// Reverses open_c_effect for c_blue1 by hiding the sprite and resetting and stopping its scale
    /// tween; the next two methods do the same for c_blue2 and c_blue3.
    /// </summary>
    void over_c_effect1()
    {
        Transform c_effect = battleInfo.c_blue1;
        c_effect.GetComponent<UISprite>().enabled = false;
        c_effect.GetComponent<TweenScale>().Reset();
        c_effect.GetComponent<TweenScale>().enabled = false;
    }
    void over_c_effect2()
    {
        Transform c_effect = battleInfo.c_blue2;
        c_effect.GetComponent<UISprite>().enabled = false;
        c_effect.GetComponent<TweenScale>().Reset();
        c_effect.GetComponent<TweenScale>().enabled = false;
    }
    void over_c_effect3()
    {
        Transform c_effect = battleInfo.c_blue3;
        c_effect.GetComponent<UISprite>().enabled = false;
        c_effect.GetComponent<TweenScale>().Reset();
        c_effect.GetComponent<TweenScale>().enabled = false;
    }
    public void open_c_effect(string num)
    {
        float delatY = 0;
        string name = "c_blue1";
        // num modulo 3 picks the row: 0, 3 and 6 go to c_blue1 at y 100, 1, 4 and 7 to c_blue2,
        // and 2, 5 and 8 to c_blue3. Any other string uses c_blue1 at y 0.
        switch (num)
        {
            case "0": delatY = 100f; name = "c_blue1"; break;
            case "3": delatY = 100f; name = "c_blue1"; break;
            case "6": delatY = 100f; name = "c_blue1"; break;

            case "1": delatY = -67.48f; name = "c_blue2"; break;
            case "4": delatY = -67.48f; name = "c_blue2"; break;
            case "7": delatY = -67.48f; name = "c_blue2"; break;

            case "2": delatY = -236.8f; name = "c_blue3"; break;
            case "5": delatY = -236.8f; name = "c_blue3"; break;
            case "8": delatY = -236.8f; name = "c_blue3"; break;
        }
        // Instantiate gives the panel copy this Clone suffix, so the lookup finds the panel made
        // by SetBattlerRoleInfo.
        Transform c_effect = transform.FindChild("Battleinfo(Clone)").FindChild(name);
        c_effect.localPosition = new Vector3(0, delatY, 0);
        // The position is updated first, so a repeat call moves an effect that is already showing
        // without restarting its tween.
        if (c_effect.GetComponent<UISprite>().enabled == true)
        {
            return;
        }
        c_effect.GetComponent<UISprite>().enabled = true;
        c_effect.GetComponent<TweenScale>().enabled = true;
        // Tween events are sent to this object.
        c_effect.GetComponent<TweenScale>().eventReceiver = transform.gameObject;
    }

    /// <summary>
    /// Reapplies the static speedtype: for example, a previous battle left at 4 makes this one
    /// start at 4 with the x4 sprite.
    /// </summary>
    public void SetSaveSpeed() {
        SetSpeedUp(speedtype);
        if (speedtype == 2)
        {
            battleInfo.speedUp.spriteName = "x2";
        }
        else if (speedtype == 4)
        {
            battleInfo.speedUp.spriteName = "x4";
        }
        else {
            battleInfo.speedUp.spriteName = "x1";
        }
    }
    public void ClickSpeedUp()
    {
        // Cycles 1.5 to 2 to 4 and back to 1.5. These values are exact in float, so the equality
        // checks hold, and any other current speed returns to 1.5.
        if (m_curSpeed == 1.5f)
        {
            SetSpeedUp(2f);
            speedtype = 2;
            battleInfo.speedUp.spriteName = "x2";
        }
        else if (m_curSpeed == 2f)
        {
            SetSpeedUp(4f);
            speedtype = 4;
            battleInfo.speedUp.spriteName = "x4";
        }
        else
        {
            SetSpeedUp(1.5f);
            speedtype = 1.5f;
            battleInfo.speedUp.spriteName = "x1";
        }
    }
    /// <summary>
    /// Stores the speed for ClickSpeedUp's next comparison and passes it to the battle's time
    /// scale.
    /// </summary>
    public void SetSpeedUp(float value)
    {
        m_curSpeed = value;
        _System.battle.SpeedupTimeScale(value);
    }

}
