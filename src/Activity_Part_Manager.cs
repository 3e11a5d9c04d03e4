/*
 * Fills the "FeastArmy_UI" labels from a server result. The "reward" label shows `ration` through
 * a localized format, and the "mine" label shows current over max; for example, `curRation` 3 and
 * `maxRation` 10 give the text followed by "3 / 10".
 */
using UnityEngine;

public class Activity_Part_Manager : MonoBehaviour {

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void SetFeast(Sfs2X.Entities.Data.ISFSObject result)
	{
		Transform UI_TF = UISystemManager.uiManager.transform.FindChild("FeastArmy_UI");
		UILabel reward= UI_TF.FindChild("reward").GetComponent<UILabel>();
		UILabel mine = UI_TF.FindChild("mine").GetComponent<UILabel>();
		int rationTemp = result.GetInt("ration");
		int curRation = result.GetInt("curRation");
		int maxRation = result.GetInt("maxRation");
		reward.text = MutliLanguage.GetText("gaoshang_text_reward_junliang",rationTemp.ToString());
		mine.text = MutliLanguage.GetText("gaoshang_text_current_junliang") +" "+ curRation +" / "+maxRation;
	}
}
