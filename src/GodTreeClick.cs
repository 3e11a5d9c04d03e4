/*
 * Click handler that acts on the clicked object's name. Water calls the manager, and Close
 * requests legion info and destroys the parent object. Any other object passes its fruit choice on
 * unless close is true.
 */
using UnityEngine;
using System.Collections.Generic;
public class GodTreeClick : MonoBehaviour {
	
	[SerializeField]
	GodTreeManager moth;

	public int fruitid=0;
	
	[SerializeField]
	int fruitnum;

	public bool close=true;

	public void OnClick()
	{
		string names = transform.name;
		switch(names)
		{
		case "Water":
			moth.Water();
			break;
		case "Close":
			_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo",false,true);
			Destroy(transform.parent.gameObject);

			break;
		default:
			if(close)
				return;
			moth.setChoseFruit(transform,close,fruitid,fruitnum);
			break;
		}
	}

	static Dictionary<string, int> rw;
}
