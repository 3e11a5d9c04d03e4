/*
 * Shared by a popup root and its buttons: the root blocks screen clicks on start, "close" unblocks
 * them and destroys the popup, and "go" destroys it and jumps to another UI.
 */
using UnityEngine;

public class CanZhaoMu : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        if (this.transform.name == "CanZhaoMu")
        {
            UIManager.isClickScreen = false;
        }
    }
    void OnClick()
    {
        switch (this.transform.name)
        {
            case "close":
                UIManager.isClickScreen = true;
                Destroy(this.transform.parent.gameObject);
                break;
            case "go":
                Destroy(this.transform.parent.gameObject);
                UISystemManager.uiManager.jump_to_ui(jump_type.XJ_XJ);
                break;
        }
    }
                        
	
}
