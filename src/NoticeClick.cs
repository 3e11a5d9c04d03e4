/*
 * Handles clicks on the notice panel's buttons, choosing the action by the clicked object's name.
 * Row clicks ask the NoticeManager two levels up to show that notice. Close either destroys the
 * panel in game or hides it and may load the Game scene. The effect button runs a
 * NewsType-specific action.
 */
using UnityEngine;

public class NoticeClick : MonoBehaviour {
    public int id = 0;
    void OnClick()
    {
        switch (transform.name)
        {
            case "not":
            // Rows after the first are instantiated copies, and Unity appends "(Clone)" to their
            // names.
            case "not(Clone)":
                set_not();
                break;
            case "close":
                set_close();
                break;
            case "get_p":
                UIManager mag = UISystemManager.uiManager;
                mag.jump_ui = "main";
                mag.DeleteObJ();
                mag.GetLoadWondows("Activity/Get_Present", 0, 0);
                Destroy(transform.parent.gameObject as GameObject);
                break;
            case "effect":
                set_effect();
                break;
        }
    }
    void set_not()
    {
        UISprite icon_new = transform.FindChild("icon_new").GetComponent<UISprite>();
        if (icon_new.enabled == true)
        {
            // A new row's label is shifted right to make room for the icon. Once the row is read,
            // the label returns to x = 0 and the icon is hidden.
            transform.FindChild("Label").localPosition = new Vector3(0, 3.79f, -1);
            icon_new.enabled = false;
        }
        NoticeManager notice = transform.parent.parent.GetComponent<NoticeManager>();
        notice.set_tx(id);
        notice.set_effect(id);
	}
    void set_close()
    {
        NoticeManager mag = transform.parent.GetComponent<NoticeManager>();
        // In game, clicks on the screen behind are re-allowed before the panel is destroyed.
        // Outside the game, the panel is only deactivated and the flag is cleared.
        if (NetWorld.ingame == true)
        {
            UIManager.isClickScreen = true;
            Destroy(transform.parent.gameObject as GameObject);
        }
        else
        {
            mag.gameObject.SetActiveRecursively(false);
            // The Game scene loads only after the update step has finished.
            if (UpdateHandle.update_fin == true)
                Application.LoadLevelAsync("Game");


            NoticeManager.notice_on = false;
        }

    }
    void set_effect()
    {
        // Here id holds the NewsType that NoticeManager.set_tx copies onto this button, not a row
        // index.
        switch (id)
        {
            case 0:
                UISystemManager.uiManager.set_enable(transform, false);
                break;
            case 1:
                Destroy(transform.parent.gameObject as GameObject);
                // With Main_Info.firstpayed set, this opens the first-pay window. Otherwise it
                // raises the general pay event.
                if (Main_Info.firstpayed)
                {
                    UISystemManager.uiManager.GetLoadWondows("Common/FirstPay", 0, 0);
                }
                else
                {
                    UIClickEvent.ClickPayEvent();
                }
                break;
        }
    }
}
