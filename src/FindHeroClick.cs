/*
 * Routes a click by the name of its GameObject to the hero-search manager reached through
 * UISystemManager. "find10" and "find20" toggle the find type, "commonfind5" toggles commonBath,
 * "CommonFind" and "SuperFind" pass their name to FindMod, and "soullistclose" calls DestroyList.
 * Other names do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindHeroClick : MonoBehaviour 
{
    void OnClick()
    {

        string name = transform.name;
        
        switch (name)
        {
            case "find10":
                SetFind10();
                break;
            case "find20":
                SetFind20();
                break;
            case "commonfind5":
                SetCommonFind5();
                break;
            case "CommonFind":
                UISystemManager.uiManager.searchheroUI.findherimanager().FindMod(name);
                break;
            case "SuperFind":
                UISystemManager.uiManager.searchheroUI.findherimanager().FindMod(name);
                break;

            case "soullistclose":
                UISystemManager.uiManager.searchheroUI.findherimanager().DestroyList();
                break;
               
        }
    }


    void SetCommonFind5()
    {
        Debug.Log("sdf");
        // Flips the sprite and sets commonBath to match, so a shown sprite means true.
        UISprite temp = transform.GetComponent<UISprite>();

        if (temp.enabled == false)
        {
            temp.enabled = true;
			UISystemManager.uiManager.searchheroUI.findherimanager().commonBath = true;
			
        }
        else
        {
            temp.enabled = false;
			
			UISystemManager.uiManager.searchheroUI.findherimanager().commonBath = false;
        }
    }

    void SetFind10()
    {
		// With the sprite hidden, it asks for find type 1 and leaves the sprite as it is. With the
		// sprite shown, it sets type 0 and hides the sprite. SetFind20 does the same with type 2.
		UISprite temp = transform.GetComponent<UISprite>();

        if (temp.enabled == false)
        {
               
			UISystemManager.uiManager.searchheroUI.findherimanager().SetFindType(1);
        }
        else
        {
			
			UISystemManager.uiManager.searchheroUI.findherimanager().SetFindType(0);
            temp.enabled = false;
        }
    }
    void SetFind20()
    {
		UISprite temp = transform.GetComponent<UISprite>();

        if (temp.enabled == false)
        {
                UISystemManager.uiManager.searchheroUI.findherimanager().SetFindType(2);
        }
        else
        {
            UISystemManager.uiManager.searchheroUI.findherimanager().SetFindType(0);
            temp.enabled = false;
        }

    }
    private static Dictionary<string, int> clickNameMap;
}
