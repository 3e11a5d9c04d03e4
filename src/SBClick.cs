/*
 * Forwards clicks to the SB manager by the clicked object's name: Up and Down set a flag, next and
 * prey step by 1 or -1, Activate opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class SBClick : MonoBehaviour {

    private SBManager sb;
    static Dictionary<string, int> abd;
    void Start()
    {
        // Cached at Start, so a click before Start runs finds sb null.
        sb = UISystemManager.uiManager.ystUI.sb();
    }


    void OnClick()
    {
        string now = transform.name;
        switch (now)
        {
            case "Down":
                sb.SendMessage("SetUp_Down", false);
                break;
            case "Up":
                sb.SendMessage("SetUp_Down", true);
                break;
            case "next":
                sb.SendMessage("NextWeapon", 1);
                break;
            case "prey":
                sb.SendMessage("NextWeapon", -1);
                break;
            case "Activate":
                sb.SendMessage("OpenWeapon");
                break;

        }
		
    }
}
