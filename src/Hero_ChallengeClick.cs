/*
 * Dispatches clicks in the hero challenge screens by the clicked GameObject's name, the same way
 * Elite_ChallengeClick does. Navigation buttons send HeroQuest or Dungeons requests, and target
 * and skip-toggle clicks update Hero_ChallengeStage. Buff slots buy a buff after a star check
 * against Hero_ChallengeBuff, and rank-screen buttons call Hero_ChallengeRank. The per-object id
 * field is the value several handlers send or pass on; for buff slots it is set by
 * Hero_ChallengeBuff.
 */
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Data;

public class Hero_ChallengeClick : MonoBehaviour
{
    public string info;
    public int id;

    public void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "final_close":
                // The share button lives under the UI manager rather than the panel being
                // destroyed, so it is removed separately first.
                if (UISystemManager.uiManager.transform.FindChild("share_btn") != null)
                {
                    Destroy(UISystemManager.uiManager.transform.FindChild("share_btn").gameObject);
                }
                Destroy(transform.parent.gameObject);
                break;
            case "close":
                _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage", true, true);
                break;
            case "btn_go":
                _System.netWorld.SendQuestionScenceInfo("HeroQuest.startNewChallenge", false, true);
                break;
            case "Hero1":
                Set_choose(0);
                break;
            case "Hero2":
                Set_choose(1);
                break;
            case "Hero3":
                Set_choose(2);
                break;
            case "fight":
                fight();
                break;
            case "dum":
                chooset_buff();
                break;
            case "get_rewrd":
                get_reward();
                break;
            case "back":
                // g_bNotCloseOnce is set before StartLoading, in the same order used by the other
                // request paths here that show the loading screen.
                UISwitchLoading.g_bNotCloseOnce = 2;
                UISwitchLoading.StartLoading();

                _System.netWorld.SendQuestionScenceInfo("HeroQuest.getMainData", false, true);
                break;
            case "rank":
                set_rank();
                break;
            // All level-bracket buttons share one handler; the bracket comes from id, not from the
            // name.
            case "lv30":
            case "lv40":
            case "lv50":
            case "lv60":
            case "lv70":
            case "lv80":
            case "lv90":
            case "lv99":
                Set_choose_rank();
                break;
            case "box":
                showbox();
                break;
            case "gou":
                Set_gou();
                break;

        }


    }

    void Set_gou()
    {
        UISprite uis=transform.GetComponent<UISprite>();
        // The checkmark's visibility is the toggle state. chooseSkipType is flipped together with
        // SkipBatlle so the stage can restore the player's choice later.
        if (uis.enabled)
        {
            uis.enabled = false;
            Hero_ChallengeStage.SkipBatlle = false;
            Hero_ChallengeStage.chooseSkipType = false;

        }
        else
        {
            uis.enabled = true;
            Hero_ChallengeStage.SkipBatlle = true;
            Hero_ChallengeStage.chooseSkipType = true;
        }

    }
    void Set_choose_rank()
    {
        Hero_ChallengeRank h = transform.parent.parent.parent.GetComponent<Hero_ChallengeRank>();
        h.Set_choose(id );
    }

    void Set_choose(int num)
    {
        transform.parent.parent.GetComponent<Hero_ChallengeStage>().Set_choose(num);
    }

    void fight()
    {
        // Here choose_type is an instance field on a Hero_ChallengeStage expected on the direct
        // parent. A 0 means no target was chosen.
        int num = transform.parent.GetComponent<Hero_ChallengeStage>().choose_type;
        if (num == 0)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hero_quest_text_error_hint_please_choose_target"), 2);
            return;
        }
        string key = "HeroQuest.challenge";
        // Skipping sends challengeWithoutFightRecord, otherwise challenge, and the third
        // Sendqestion argument differs between the two.
        if (Hero_ChallengeStage.SkipBatlle)
        {
            key = "HeroQuest.challengeWithoutFightRecord";
            SFSObject sfs = new SFSObject();
            sfs.PutInt("type", num);
            _System.netWorld.Sendqestion(key, sfs, false);
        }
        else
        {
            key = "HeroQuest.challenge";
            SFSObject sfs = new SFSObject();
            sfs.PutInt("type", num);
            _System.netWorld.Sendqestion(key, sfs, 1);

        }
    }


    void chooset_buff()
    {
        // Costs by slot id: 1 costs 3 stars, 2 costs 15 and 3 costs 30. Any other id costs 0 and
        // passes unless less_star is negative. For example, with 20 stars left, slot 3 shows the
        // warning while slot 2 sends getBuff with type 2.
        int star=0;
        switch (id)
        {
            case 1:
                star = 3;
                break;
            case 2:
                star = 15;
                break;
            case 3:
                star = 30;
                break;
        }
        // Hero_ChallengeBuff is two levels up because the slot sits under its choose_buff
        // container.
        Hero_ChallengeBuff hchb = transform.parent.parent.GetComponent<Hero_ChallengeBuff>();
        if (hchb.less_star < star)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hero_quest_text_error_hint_star_not_enough"), 2);
            return;
        }
        UISwitchLoading.g_bNotCloseOnce = 2;
        UISwitchLoading.StartLoading();
        SFSObject sfs = new SFSObject();
        sfs.PutInt("type", id);
        _System.netWorld.Sendqestion("HeroQuest.getBuff", sfs, false);
       
    }

    void get_reward()
    {
        UISwitchLoading.g_bNotCloseOnce = 2;
        UISwitchLoading.StartLoading();
        _System.netWorld.SendQuestionScenceInfo("HeroQuest.getReward", false, true);
    }
 
    /// <summary>
    /// Clears the current UI through DeleteObJ, loads the rank screen under the UI manager and
    /// stores it in deleTran.
    /// </summary>
    void set_rank()
    {
        UISwitchLoading.StartLoading();
        UIManager uim = UISystemManager.uiManager;
        uim.DeleteObJ();
        uim.GetLoadUI("Hero_Challenge", uim.transform, "Hero_ChallengeRank", true);
        Transform rank = uim.transform.FindChild("Hero_ChallengeRank");
        uim.deleTran = rank;
    }

    void showbox()
    {
        // The box button sits one level deeper than the level-bracket buttons, so it reaches
        // Hero_ChallengeRank four levels up and passes its own id.
        transform.parent.parent.parent.parent.GetComponent<Hero_ChallengeRank>().Set_windows(id  );
    }
}
