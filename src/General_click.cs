/*
 * Handles the recruit-hero reward button: a click on an object named get requests the reward, then
 * at once relabels, greys out and disables the button without waiting for the reply.
 */
using UnityEngine;
using Sfs2X.Requests;

public class General_click : MonoBehaviour {

	void OnClick()
	{
		string clickName = transform.name;
		switch(clickName)
		{
		case "get":
			_System.netWorld.SendQuestionScenceInfo("ActivityOpen.getActivityOpenRecruitHeroReward",false,true);
			transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("comm_btn_got");
			transform.GetComponent<BoxCollider>().enabled = false;
			transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
			break;
		}
	}
}
