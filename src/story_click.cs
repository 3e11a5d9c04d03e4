/*
 * Acts on a click according to this object's name. "skip" skips the story. "go", "go_0" and "go_1"
 * load the next screen and destroy the parent panel, and "go_1" also requests User.mainData. Any
 * other name does nothing.
 */
using UnityEngine;
using System.Collections;

public class story_click : MonoBehaviour {
	
	public void OnClick () {	
		string tra=transform.name;
		UIManager uimanager = UISystemManager.uiManager;
		switch (tra) {
		case "skip":
			transform.parent.GetComponent<Story_manager>().click_skip();
			break;
		case "go":	
			StartCoroutine(LoadChooseRole());
			break;
		case "go_0":
			uimanager.GetLoadUI(uimanager.transform, "Loading_atk", false);
			Destroy(transform.parent.gameObject);
			break;
		case "go_1":
			Debug.Log("go_1");
			UIManager.new_man_in=false;
		    StartCoroutine(_System.loadRes.LoadScencManager());
		    Destroy(transform.parent.gameObject);
            _System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
			break;
		}
		
	}

    /// <summary>
    /// The parent is destroyed only after LoadChooseRole finishes, whereas "go_1" destroys it right
    /// after starting its load.
    /// </summary>
    IEnumerator LoadChooseRole()
    {
        yield return StartCoroutine(_System.loadRes.LoadChooseRole());
        Destroy(transform.parent.gameObject);
        yield break;
    }


}
