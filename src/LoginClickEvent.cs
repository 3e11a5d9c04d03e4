/*
 * Dispatches login-screen clicks by the clicked object's name: it opens the "Set" panel, quits,
 * reloads the first scene, toggles the language or calls a debug hook. Awake and ChangeLanguage
 * apply the same label and dictionary update to the language button.
 */
using UnityEngine;

public class LoginClickEvent : MonoBehaviour {

    void OnClick()
    {
		Transform _thisTran = transform;
		string _thisName = _thisTran.name;
		switch (_thisName) {
		case "Set":
			// LoginManager is a plain class rather than a component, so it is created with new.
			// The panel is loaded under the great-grandparent, and then the current grandparent
			// panel is destroyed.
			LoginManager _warmingMgr = new LoginManager();
			_warmingMgr.LoadUI(_thisName, _thisTran.parent.parent.parent);
			UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
			break;
		case "exit":
			Application.Quit();
			break;
		case "update":
			// Reloads scene index 0; the next login is a first entry again.
			UIManager.firsttime_in = true;
			Application.LoadLevel(0);
			break;
        case "ChangeLanguage":
        case "language":
        // Any language other than English switches to English, so the toggle only cycles between
        // two languages.
        USER_LANGUAGE _lan = MutliLanguage.getCurrentLanguage();
        if (_lan == USER_LANGUAGE.ENGLISH)
            _lan = USER_LANGUAGE.CHINESE_TW;
        else 
            _lan = USER_LANGUAGE.ENGLISH;
        MutliLanguage.setCurrentLanguage(_lan);
        ChangeLanguage(_lan);
		    break;
        case "debu":
            Debu();
            break;
		}
        
    }
    void Awake()
    {
        // Only the object named ChangeLanguage shows the current language in its label when
        // created.
        if (transform.name == "ChangeLanguage")
        {
            USER_LANGUAGE _lan = MutliLanguage.getCurrentLanguage();
            if (_lan == USER_LANGUAGE.CHINESE_TW)
                transform.FindChild("Label").GetComponent<UILabel>().text = "中文";
            else
                transform.FindChild("Label").GetComponent<UILabel>().text = "english";
            transform.GetComponent<LanguageManager>().SetLanguageDictionary();
        }
    }
    void ChangeLanguage(USER_LANGUAGE lan)
    {
        if (lan == USER_LANGUAGE.CHINESE_TW)
            transform.FindChild("Label").GetComponent<UILabel>().text = "中文";
        else
            transform.FindChild("Label").GetComponent<UILabel>().text = "english";
        transform.GetComponent<LanguageManager>().SetLanguageDictionary();
    }
    void Debu()
    {
    }
}
