/*
 * Handles a click on an Armywar button according to its ClickType. choose_item passes the object's
 * name to ArmywarWaringUI.ClickChooseItem, result requests the war state and removes the result
 * panel, and none switches on the object's own name.
 */
using UnityEngine;

public class ArmywarClick : MonoBehaviour {

	public enum ClickType
	{
		none = 0,
		choose_item,
		result
	}

	public ClickType type;



	void OnClick () 
	{
		string _name = transform.name;
		if (type == ClickType.choose_item) {
				UISystemManager.uiManager.armyWar.transform.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().ClickChooseItem(_name);
		}else if (type == ClickType.result){
			_System.netWorld.SendQuestionScenceInfo ("LegionWar.getLegionWarState", false, true);
			Destroy(transform.parent.gameObject);
		}else{
			switch (_name) {
			case "Close":
				_System.netWorld.SendQuestionScenceInfo ("Legion.isInLegion", true, true);
				break;
			case "Btn_Signup":
				transform.parent.SendMessage("OnClickSignupBtn");
				break;
			case "ViewType":
				_System.netWorld.SendQuestionScenceInfo ("LegionWar.getLegionWarEnrollInfo", false, true);
				break;
			// Removes the grandparent, two levels up, after asking for the legion state.
			case "LRClose":
				_System.netWorld.SendQuestionScenceInfo ("Legion.isInLegion", true, true);
				Destroy(transform.parent.parent.gameObject);
				break;
			default:
				break;
			}
		}

	}
}
