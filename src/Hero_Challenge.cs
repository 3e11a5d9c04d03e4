/*
 * Fills the hero challenge summary labels from a server reply: the description, the challenge
 * count as used/total, the highest cleared level and the best star count. The description is
 * enlarged when the language is English.
 */
using LitJson;
using UnityEngine;
using Sfs2X.Entities.Data;

public class Hero_Challenge : MonoBehaviour
{
    [SerializeField]
    private UILabel info;
    [SerializeField]
    private UILabel times;
    [SerializeField]
    private UILabel stage;
    [SerializeField]
    private UILabel stars;
    public void Set_ui(ISFSObject result)
    {
        if (MutliLanguage.getCurrentLanguage() ==USER_LANGUAGE.ENGLISH)
        {
            info.transform.localScale = new Vector3(24,24,1);
        }
        info.text=result.GetUtfString("desc");
       // For example, challgeneCount 2 and totalCount 5 show the localized prefix followed by 2/5.
       times.text=MutliLanguage.GetText("hero_quest_text_challenge_count")+ result.GetInt("challgeneCount")+"/"+ result.GetInt("totalCount");
       stage.text = MutliLanguage.GetText("hero_quest_text_have_kill", (result.GetInt("maxLevel")).ToString());
       stars.text=result.GetInt("maxStar").ToString();
    }
}
