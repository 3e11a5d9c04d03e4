/*
 * Handles clicks for the god hero screens from one script attached to many buttons, choosing the
 * action by the clicked object's name. Most branches forward a command to the god hero UI by
 * SendMessage, some hide or destroy an enclosing panel, and the hero head branch requests that
 * hero's info from the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class ShenJiangclick : MonoBehaviour {

    //id，字符
    private static Dictionary<string, int> abj;
    public int skillnum = -1;
    /// <summary>
    /// Set per head or teacher icon; -1 means no hero is assigned.
    /// </summary>
    public int heroId = -1;
    void Start() {
        // Only the closeNewSkillUI button turns its collider on after the delay.
        if (this.transform.name == "closeNewSkillUI")
        {
            StartCoroutine(OpenCol());
        }
    }

    IEnumerator OpenCol()
    {
        // Waits two seconds of scaled game time.
        yield return new WaitForSeconds(2);
        this.transform.GetComponent<BoxCollider>().enabled = true;
    }

    void OnClick()
    {
        // Behaviour depends on the exact object name, so a renamed object falls through and does
        // nothing.
        switch (this.transform.name) {
            //姻缘
            case "marrageBtn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("ShowMarrageUI"); 
                break;
            //技能
            case "selfSkillBtn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("ShowSkillUI");
                break;
            //点击关闭神将界面
            case "closeui":
                // Hides the grandparent panel instead of destroying it.
                UISystemManager.uiManager.set_enable(transform.parent.parent, false, true);
                break;
            //关闭获得新技能的神将界面
            case "closeNewSkillUI":
                // Destroys the whole panel two levels up.
                Destroy(transform.parent.parent.gameObject);
                break;
            //培养 Shenjiang_peiyang_panel
            case "SJPY_Btn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("PeiYang"); 
                break;
            //头像
            case "RoleHead":
                // Skips the request when no hero is assigned or that hero is already shown.
                if (heroId == -1 || heroId == UISystemManager.uiManager.djtUI.godHero_ui().NowGodId)
                    break;
                // Highlights this head in the list before the info arrives.
                transform.parent.parent.GetComponent<GodHeroHeadList>().Set_Head_Choose(transform);
                SFSObject sendObj = new SFSObject();
                sendObj.PutInt("godHeroId", heroId);
                _System.netWorld.Sendqestion("GodHero.getGodHeroInfo", sendObj, false);
                break;

            // peixun_panel
            //吞噬
            case "EatSkillUI_Btn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("SetEatSkillP");
                break;
            //师傅
            case "teacher":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("ShowEatSkillP");
                break;
            //关闭吞噬界面
            case "eatheadClose":
                // Destroys the panel three levels up.
                Destroy(transform.parent.parent.parent.gameObject);
                break;
            //点击师傅头像，获得技能状态
            case "head":
                UISystemManager.uiManager.djtUI.godHero_ui().SetTeacher(heroId);
                break;
            //吞噬btn
            case "EatSkill_Btn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("SendEatSkill");
                break;
            //点击技能，选择可以观看的
            case "skill":
            // Instantiated skill icons carry the "(Clone)" suffix, so both names take this branch.
            case "skill(Clone)":
                // Passes this transform so the UI knows which skill was clicked.
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("SetSkill", transform);
                break;
            //出战/提上阵
            case "ChuZhan_Btn":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("SendInWar");
                break;
            case "50times":
                UISystemManager.uiManager.djtUI.godHero_ui().SendMessage("Set50Times");
                break;
        }
    }

}
