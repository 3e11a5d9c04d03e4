/*
 * Routes a click to the CombainManager singleton, choosing the action by the clicked GameObject's
 * name.
 */
using UnityEngine;

public class CombainClick : MonoBehaviour {
public int id=-1;
GameObject mGameObject;
	void Start () {
mGameObject = this.gameObject;
	}
	
	void OnClick () {
	switch (mGameObject.name) {
	// The name picks the type number: Normal 1, good 2, legend 3.
	case "good":
		CombainManager.Instatnce.SetType(2);
		break;
	case "Normal":
		CombainManager.Instatnce.SetType(1);
		break;
	case "legend":
		CombainManager.Instatnce.SetType(3);
		break;
	case "btn_combain":
CombainManager.Instatnce.ClickCombain();
		break;
			case "btn_OneKey":
			CombainManager.Instatnce.OnKeyFillBalnk();
		break;
			case "RoleHead":
			// An id left at -1 only logs a warning.
			if(id!= -1)
			{
			CombainManager.Instatnce.ListToBlank(id,mGameObject);
			}else
			{
			Debug.LogWarning("無效ID");
			}
		break;
	// Any other name moves this object back from a blank.
	default:
		CombainManager.Instatnce.BlankToList(id,mGameObject);
		break;
	}
	
	}
}
