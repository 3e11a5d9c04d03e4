/*
 * Forwards clicks on a child named Chance or OK to its parent; OK also re-enables screen clicks.
 */
using UnityEngine;
using System.Collections.Generic;
public class PopUpsClick : MonoBehaviour {
	static Dictionary<string,int> vp;
	void OnClick()
	{
		switch(name)
		{
		case "Chance":
			transform.parent.SendMessage("ClickChance");
			break;
		case "OK":
			transform.parent.SendMessage("ClickOK");
			UIManager.isClickScreen = true;
			break;
		}
	}
}
