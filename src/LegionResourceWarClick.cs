/*
 * Routes NGUI clicks on legion resource war buttons. The type field picks the action; for buttons
 * left as none, the GameObject's name picks which server query is sent or which message goes to
 * the parent.
 */
using UnityEngine;

public class LegionResourceWarClick : MonoBehaviour 
{
	public enum ClickType
    {
		none,	
        choose_item,
		result
    }
	
	public ClickType type = ClickType.none;
	
	void OnClick()
	{
		string objName = this.transform.name;
		
		if (type == ClickType.choose_item)
		{
			// The clicked object's name is passed as the item key to the Waring_UI panel's
			// selection handler.
			UISystemManager.uiManager.legionResourceWar.transform.FindChild("Waring_UI").GetComponent<LegionResourceWarWaringUI>().ClickChooseItem(objName);
		}
		else if (type == ClickType.result)
		{
			_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", false, true);
			// The result popup is this object's parent, so destroying it closes the whole popup
			// after the refreshed war state is requested.
			GameObject.Destroy(transform.parent.gameObject);
		}
		else
		{
			switch(objName)
			{
			case "Close":
				_System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", true, true);
				break;
			case "Btn_Signup":
				transform.parent.SendMessage("OnClickSignupBtn");
				break;
			case "ViewType":
				_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarEnrollInfo", false, true);
				break;
			case "BtnCollect":
				_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.chooseLegionResourceWarCollectWarExploit", false, true);
				break;
			default:
				break;
			}
		}
	}
}
