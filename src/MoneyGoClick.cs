/*
 * Handles clicks on the money activity panel: close returns to the activity list when the jump
 * came from there and otherwise asks for main data, while btn_go jumps to the FB screen.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
public class MoneyGoClick : MonoBehaviour {
	
	void OnClick()
	{
		string clickName = transform.name;
		switch(clickName)
		{
		case "close":
			if(UISystemManager.uiManager.jump_ui == "activity")
			{
				// jump_ui is cleared before the request, so a later close goes back to main data.
				UISystemManager.uiManager.jump_ui = string.Empty;
				SFSObject obj = new SFSObject();
				obj.PutInt("type",1);
				_System.netWorld.Sendqestion("Activities.getActivitiesList",obj,true);
			}
			else
			{
				_System.netWorld.SendQuestionScenceInfo("User.mainData",false,true);
			}
			break;
		case "btn_go":
			UISystemManager.uiManager.jump_to_ui(jump_type.FB);
			break;
		}
	}
}
