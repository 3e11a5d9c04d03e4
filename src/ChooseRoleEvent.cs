/*
 * Routes clicks by GameObject name: Rang rerolls the name, StartGo sends the create request once
 * until isOK is reset, and any other name selects that role.
 */
using UnityEngine;

public class ChooseRoleEvent:MonoBehaviour
{
	[SerializeField]
	private ChooseManager c;

	private static float clickTime;
	
	public static bool isOK =true;
	public void OnClick()
	{
		// The timestamp is static, so clicks within 0.5 s on any of these buttons are dropped.
		if(Time.time - clickTime < 0.5f)
		{
			return;
		}
		clickTime = Time.time;
		switch(transform.name)
		{
		case "Rang":
			UISystemManager.uiManager.transform.FindChild("ChooseRole").GetComponent<ChooseManager>().RangName();
			break;
		case "StartGo":
			if (isOK )
			{
			UISystemManager.uiManager.transform.FindChild("ChooseRole").GetComponent<ChooseManager>().QueGoToGame();
				isOK=false;
			}
			break;
		default:
			c.change_choose(transform.name , transform);
			break;
		}
	}
}
