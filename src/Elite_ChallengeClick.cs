/*
 * Routes a click on a UI element by that element's own GameObject name. The start, target, fight,
 * formation and skip-toggle buttons all share this one script and differ only by name. Choosing a
 * target and opening or saving the formation are handed to Elite_ChallengeStage (or
 * Elite_ChallengeChoose), found one or two levels up the hierarchy. fight then reads the static
 * choice and skip flag that those calls left on Elite_ChallengeStage and sends a request through
 * _System.netWorld.
 */
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Data;

public class Elite_ChallengeClick : MonoBehaviour
{
    public string info;
    public int id;

    public void OnClick()
    {
        string name = transform.name;
        // The switch is on transform.name, so an object whose name matches no case does nothing
        // when clicked.
        switch (name)
        {
            case "btn_go":
                _System.netWorld.SendQuestionScenceInfo("EliteQuest.startNewChallenge", false, true);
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
            case "choosehero":
                transform.parent.SendMessage("SendChooseHero");
                break;
            case "ChooseHero0":
                setChooseHero(0);
                break;
            case "ChooseHero1":
                setChooseHero(1);
                break;
            case "ChooseHero2":
                setChooseHero(2);
                break;
            case "buzhen":
                transform.parent.GetComponent<Elite_ChallengeStage>().SetBuzhen();
                break;
            case "Back":
                // Back destroys the parent GameObject, closing whatever panel holds the button.
                Destroy(transform.parent.gameObject);
                break;
            case "Save":
                // Save looks two levels up while buzhen looks one level up. SetBuzhen spawns the
                // formation window as a child of the stage, so its buttons sit one level deeper.
                transform.parent.parent.GetComponent<Elite_ChallengeStage>().SendSaveBuzhen();
                break;
            case "gou":
                Set_gou();
                break;

        }


    }

    void Set_choose(int num)
    {
        transform.parent.parent.GetComponent<Elite_ChallengeStage>().Set_choose(num);
    }

    void fight()
    {
        // choose_type is 0 until Elite_ChallengeStage.Set_choose runs, then 1 to 3 for Hero1 to
        // Hero3. A 0 means no target was picked, so only the warning shows and nothing is sent.
        int num = Elite_ChallengeStage.choose_type;
        if (num == 0)
        {
            string str = MutliLanguage.GetText("Elite_Challenge_Warmming2");
            UISystemManager.uiManager.Load_Tx_Warming(str, 2);
            return;
        }

        string key = "HeroQuest.challenge";
            // SkipBatlle is set by Set_gou or by Elite_ChallengeStage.Set_ui. The skip request and
            // the normal one differ in their key and in the third argument passed to Sendqestion.
            if (Elite_ChallengeStage.SkipBatlle)
            {
                key = "EliteQuest.challengeJump";
                SFSObject sfs = new SFSObject();
                sfs.PutInt("type", num);

                _System.netWorld.Sendqestion(key, sfs, false);
            }
            else
            {
                key = "EliteQuest.challenge";
                SFSObject sfs = new SFSObject();
                sfs.PutInt("type", num);

                _System.netWorld.Sendqestion(key, sfs, 1);

            }
    }

    void setChooseHero(int num)
    {
        transform.parent.parent.GetComponent<Elite_ChallengeChoose>().SetChooseHero(num);
    }

    void Set_gou()
    {
        UISprite uis=transform.GetComponent<UISprite>();
        // The checkmark sprite's visibility is the toggle state. chooseSkipType is flipped
        // together with SkipBatlle so that the next Set_ui restores the player's last choice.
        if (uis.enabled)
        {
            uis.enabled = false;
            Elite_ChallengeStage.SkipBatlle = false;
            Elite_ChallengeStage.chooseSkipType = false;
        }
        else
        {
            uis.enabled = true;
            Elite_ChallengeStage.SkipBatlle = true;
            Elite_ChallengeStage.chooseSkipType = true;
        }
    }
}
