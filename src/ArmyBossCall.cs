/*
 * Drives the legion boss summon panel from server replies. SetcallLegionBossInfo copies a full
 * reply into a CArmyBossCall cache and SetCallBossInfo renders it. Later replies for contribution
 * supply and for the summon update parts of that cache and view. SetBossState chooses which widget
 * group is visible: state 0 means the boss can be summoned, state 1 means a fight is running with
 * a countdown, state 3 means it has ended. Button presses arrive as ClickEvent messages broadcast
 * by ArmyBossClick and become server requests.
 */
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmyBossCall : MonoBehaviour
{
    /// <summary>
    /// Cache of the last info reply. isfullContribution reads it, so that check only reflects the
    /// server after an info or supply reply.
    /// </summary>
    private CArmyBossCall Bosscall = new CArmyBossCall();
    [SerializeField]
    private UILabel tipsInfo;
    [SerializeField]
    private UILabel tipsCondition;
    [SerializeField]
    private UILabel tipsReward;
    [SerializeField]
    private UILabel tipsHurtRank;
    [SerializeField]
    private UISlider bar;
    [SerializeField]
    private UILabel num;
    [SerializeField]
    private UILabel armyTitle;
    [SerializeField]
    private UIImageButton addCon;
    [SerializeField]
    private UIImageButton clickcall;
    [SerializeField]
    private UILabel Bosslevel;
    [SerializeField]
    private UILabel CallTime;
    [SerializeField]
    private UILabel tipsBossLevel;
    [SerializeField]
    private UILabel strName;
    public string tip;
    [SerializeField]
    private string timeTip;
    [SerializeField]
    private UILabel bossKill;
    [SerializeField]
    private Transform autoboss;
    [SerializeField]
    private UISprite gou;
    

    private void Awake()
    {
           // The auto-challenge area is shown only when the VIP privilege vip_boss is set.
           if(GameDate.vippower.vip_boss)
            Set_autoboss(true);
        else
            Set_autoboss(false);
    }

    private void Set_autoboss(bool type)
    {
        autoboss.gameObject.SetActiveRecursively(type);
    }

    public void SetcallLegionBossInfo(ISFSObject result)
    {
        this.Bosscall.legionBossLeaveStartTime = result.GetInt("legionBossLeaveStartTime");
        this.Bosscall.legionBossState = result.GetInt("legionBossState");
        this.Bosscall.nowLegionContribution = result.GetInt("nowLegionContribution");
        this.Bosscall.maxLegionContribution = result.GetInt("maxLegionContribution");
        Debug.Log(this.Bosscall.nowLegionContribution + "__" + this.Bosscall.maxLegionContribution);
        this.Bosscall.tipsBossLevel = result.GetUtfString("tipsBossLevel");
        this.Bosscall.legionBossLevel = result.GetInt("legionBossLevel");
        this.Bosscall.legionBossIntro = result.GetUtfString("legionBossIntro");

        Debug.Log(Bosscall.legionBossIntro);

        this.Bosscall.tipsCondition = result.GetUtfString("tipsCondition");
        this.Bosscall.tipsReward = result.GetUtfString("tipsReward");
        this.Bosscall.tipsHurtRank = result.GetUtfString("tipsHurtRank");
        this.Bosscall.legionBossId = result.GetInt("legionBossId");
        this.Bosscall.legionBossName = result.GetUtfString("legionBossName");
        this.Bosscall.tipsLegionBossClose = result.GetUtfString("tipsLegionBossClose");
        // Rendering comes after every field is stored because it reads the cache. That includes
        // tipsLegionBossClose, which SetBossState copies into bossKill.
        this.SetCallBossInfo();
        // The key is optional. Without it, the checkmark and MyArmyGroup.autoArmyboss keep their
        // previous values.
        if (result.ContainsKey("autoChallenge"))
        {
            this.Set_AtuoBoss(result.GetBool("autoChallenge"));
        }
    }

    public void Set_AtuoBoss(bool type)
    {
        // A visible gou sprite means auto-challenge is on. The static MyArmyGroup.autoArmyboss
        // copy is what ArmyBossClick.auto_boss checks.
        this.gou.enabled = type;
        MyArmyGroup.autoArmyboss = type;
    }

    public void SetsupplyLegionBossContribution(ISFSObject result)
    {
        // A failed reply leaves the cache and the bar unchanged.
        if (!result.GetBool("isSuccess"))
        {
            return;
        }
        // This reply uses the Boss-prefixed key names, unlike the info reply.
        this.Bosscall.nowLegionContribution = result.GetInt("nowLegionBossContribution");
        this.Bosscall.maxLegionContribution = result.GetInt("maxLegionBossContribution");
        this.SetContribution(this.Bosscall.nowLegionContribution, this.Bosscall.maxLegionContribution);
    }

    public void SetcallLegionBoss(ISFSObject result)
    {
        if (!result.GetBool("isSuccess"))
        {
            return;
        }
        // A successful summon switches straight to the fight view and starts the countdown from
        // the reply's time.
        this.SetBossState(false, false, true);
        this.Bosslevel.text = MutliLanguage.GetText("legion_boss_label_level") + "[ff2222]" + result.GetInt ("legionBossLevel").ToString() + "[-]]";
        StartCoroutine(this.SetCallTime(result.GetInt("legionBossLeaveStartTime")));
    }

    /// <summary>
    /// 把伹盁职敡换按钮修改
    /// </summary>
    /// <param name="end">结束广播</param>
    /// <param name="start">是否能召唤</param>
    /// <param name="ing">是否正在打BOSS</param>
    private void SetBossState(bool end, bool start, bool ing)
    {
        // The start flag also switches the button colliders, so hidden buttons cannot be clicked.
        // The end flag shows the close text and ing shows the level and timer.
        this.armyTitle.enabled = start;

        this.addCon.enabled = start;
        this.addCon.GetComponent<BoxCollider>().enabled = start;
        this.addCon.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;

        this.bar.enabled = start;
        this.bar.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;
        this.bar.transform.GetChild(1).GetComponent<UISlicedSprite>().enabled = start;

        this.clickcall.enabled = start;
        this.clickcall.GetComponent<BoxCollider>().enabled = start;
        this.clickcall.transform.GetChild(0).GetComponent<UISlicedSprite>().enabled = start;
        this.clickcall.transform.GetChild(1).GetComponent<UILabel>().enabled = start;

        this.num.enabled = start;
        this.bossKill.enabled = end;
        this.bossKill.text = Bosscall.tipsLegionBossClose;
        this.Bosslevel.enabled = ing;
        this.CallTime.enabled = ing;
    }

    private IEnumerator SetCallTime(int _time)
    {
        // Decrements before drawing, so 125 shows "2:4" plus timeTip; seconds are not zero-padded.
        // After 1 second it either asks the server for fresh info once the value is at most 0, or
        // chains a new coroutine. Starting at 1 shows "0:0" and sends the request a second later.
        _time--;
        this.CallTime.text = (_time / 60).ToString() + ":" + (_time % 60).ToString() + this.timeTip;
        yield return new WaitForSeconds(1f);
        if (_time <= 0)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossInfo",false,true);
           
            yield break;
        }
        base.StartCoroutine(this.SetCallTime(_time));
    }

    private void SetCallBossInfo()
    {
        this.Bosslevel.text = MutliLanguage.GetText("legion_boss_label_level") + "[ff2222]" +this.Bosscall.legionBossLevel.ToString()+ "[-]]";
        this.tipsInfo.text = this.Bosscall.legionBossIntro;
        this.tipsCondition.text = this.Bosscall.tipsCondition + "\n" + this.Bosscall.tipsBossLevel + "\n" + this.Bosscall.tipsReward + "\n[00CC00]" + this.Bosscall.tipsHurtRank;
        this.strName.text = string.Concat(new object[]{"Lv.", this.Bosscall.legionBossLevel, " ", this.Bosscall.legionBossName});
        this.SetContribution(this.Bosscall.nowLegionContribution, this.Bosscall.maxLegionContribution);
        // Any state besides 0, 1 and 3 leaves widget visibility as it was.
        switch (this.Bosscall.legionBossState)
        {
            case 0:
                this.SetBossState(false, true, false);
                return;

            case 1:
                this.SetBossState(false, false, true);
                base.StartCoroutine(this.SetCallTime(this.Bosscall.legionBossLeaveStartTime));
                return;

            case 3:
                this.SetBossState(true, false, false);
                return;
        }
    }

    private void SetContribution(int now, int max)
    {
        this.num.text = now.ToString() + "/" + max.ToString();
        Debug.Log((((float)now) / ((float)max)));
        // Fill fraction of the bar, for example 30 of 60 gives 0.5.
        this.bar.sliderValue = (((float)now) / ((float)max));
    }

    public bool isfullContribution()
    {
        return (this.Bosscall.nowLegionContribution >= this.Bosscall.maxLegionContribution);
    }

    /// <summary>
    /// 使用元宝增加贡献度
    /// </summary>
    private void SendAddContribution()
    {
        // Called by name from the gold confirmation box opened in ClickEvent, not directly.
        _System.netWorld.SendQuestionScenceInfo("LegionBoss.supplyLegionBossContribution", false, true);
    }
    
    /// <summary>
    /// Receives the button name broadcast by ArmyBossClick. "Close" asks whether the player is
    /// still in a legion. "AddContribution" is refused when the bar is full and otherwise asks for
    /// gold confirmation. "ClickCall" needs a full bar before it requests the summon. A null name
    /// does nothing.
    /// </summary>
    private void ClickEvent(string _name)
    {
        string str = _name;
        if (str != null)
        {
            if (!(str == "Close"))
            {
                if (str == "AddContribution")
                {
                    if (this.isfullContribution())
                    {
                        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_boss_text_error_full_gongxian"), 2);
                    }
                    else
                    {
                        // Passes this transform, the script name and the method name, so the
                        // confirmation box can invoke SendAddContribution on confirm.
                        UISystemManager.uiManager.GoldUseMessageBox(base.transform, "ArmyBossCall", 50, "SendAddContribution", MutliLanguage.GetText("legion_boss_text_use_gold_add_gongxian_hint"), false);
                    }
                }
                else if (str == "ClickCall")
                {
                    if (!this.isfullContribution())
                    {
                        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_boss_text_error_gongxian_not_enought"), 2);
                    }
                    else
                    {
                        _System.netWorld.SendQuestionScenceInfo("LegionBoss.callLegionBoss", false, true);
                    }
                }
            }
            else
            {
                _System.netWorld.SendQuestionScenceInfo("Legion.isInLegion",true,true);
            }
            return;
        }
    }
}

/// <summary>
/// Field names follow the keys read in SetcallLegionBossInfo.
/// </summary>
public class CArmyBossCall
{
    public int legionBossId;
    public string legionBossName;
    public int legionBossState;
    public int legionBossLeaveStartTime;
    public int nowLegionContribution;
    public int maxLegionContribution;
    public string legionBossIntro;
    public string tipsCondition;
    public string tipsReward;
    public string tipsHurtRank;
    public int legionBossLevel;
    public string tipsBossLevel;
    public string tipsLegionBossClose;
}
