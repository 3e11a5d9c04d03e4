/*
 * Handles the close and go buttons of the ranking activity panel, choosing the branch by the
 * clicked GameObject's name.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class rank_activityclick : MonoBehaviour {

    void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "close":
                // When jump_ui is "activity", the panel was opened from the activity list, so
                // jump_ui is cleared and the type 1 list is requested. Otherwise main data is
                // requested.
                if (UISystemManager.uiManager.jump_ui == "activity")
                {
                    UISystemManager.uiManager.jump_ui = string.Empty;
                    SFSObject obj = new SFSObject();
                    obj.PutInt("type", 1);
                    _System.netWorld.Sendqestion("Activities.getActivitiesList", obj, true);
                }
                else
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData",false,true);
                    break;
                }
                break;
            case "btn_go":
                // The parent must carry a Rank_Activity. If its isActOn is false, only a localized
                // hint is shown and no ranking request is sent.
                bool isActOn=transform.parent.GetComponent<Rank_Activity>().isActOn;
                if(isActOn)
                {
                    _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking",true,true);
                }
                else
                {
                    UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("activity_text_challenge_activity_not_open_hint"), 2);
                }
                break;
        }
    }

 
}
