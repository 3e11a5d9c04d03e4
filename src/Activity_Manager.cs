/*
 * Controls the activity screen's tabs. Clicking a tab calls `change_ui`, which destroys the
 * current child UI, loads the chosen tab's prefab and remembers its name, and the everyday and
 * special tabs also ask the server for their list with a matching type. The server's result comes
 * back through `set_activity`, which passes it to the child component for that type. While
 * `frist_in` is set, the result's flags can enable the festival and special buttons, and the
 * result's reward flag can show the present marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class Activity_Manager : MonoBehaviour {
    [SerializeField]
    private Transform festival_btn;
    [SerializeField]
    private UISprite present;
    [SerializeField]
    private Transform special_btn;
    public Dictionary<int, CActivity> everyday_list = new Dictionary<int, CActivity>();
    string EveryDay_UI = "EveryDay_UI";
    string Special_UI = "Special_UI";
    string Festival_UI = "Festival_UI";
    /// <summary>
    /// Holds the name of the child UI currently loaded. It starts as "EveryDay_UI", so that child
    /// must already exist under this transform when the first tab switch destroys it.
    /// </summary>
    string UI_name = "EveryDay_UI";
    bool frist_in = true;

    void Start() {
        UISystemManager.uiManager.jump_ui = string.Empty;
    }

    public void set_activity(Sfs2X.Entities.Data.ISFSObject result) {
        if (frist_in) {
            bool have_special = result.GetBool("haveSpecial");
            bool have_festival = result.GetBool("haveFestival");
            Set_tip_btn(have_festival, have_special);
        }
        // `rewardAble` can only turn the marker on; `click_special` is what turns it off.
        bool have_present = result.GetBool("rewardAble");
        if (have_present) {
            present.enabled = true;
        }
        int type = result.GetInt("type");
        // Type 1 fills the everyday child and type 3 the special child, both found by name under
        // this transform. Type 2 and any other value are ignored.
        switch (type) {
            case 1:
                transform.FindChild(EveryDay_UI).GetComponent<EveryDay_Activity>().Set_Date(result);
                break;
            case 2:
                break;
            case 3:
                transform.FindChild(Special_UI).GetComponent<Special_Activity>().Set_Date(result);
                break;
        }
    }

    /// <summary>
    /// These flags only ever enable a button's panel and collider, never disable them.
    /// </summary>
    void Set_tip_btn(bool fes, bool spe) {
        if (fes) {
            festival_btn.GetComponent<UIPanel>().enabled = true;
            festival_btn.GetComponent<BoxCollider>().enabled = true;
        }
        if (spe) {
            special_btn.GetComponent<UIPanel>().enabled = true;
            special_btn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    void click_everyday() {
        change_ui(EveryDay_UI);
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        obj.PutInt("type", 1);
        _System.netWorld.Sendqestion("Activities.getActivitiesList", obj, false);
    }

    /// <summary>
    /// The festival tab only swaps the UI and sends no request.
    /// </summary>
    void click_festival() {
        change_ui(Festival_UI);
    }

    public void click_special() {
        change_ui(Special_UI);
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        obj.PutInt("type", 3);
        _System.netWorld.Sendqestion("Activities.getActivitiesList", obj, false);
        present.enabled = false;
    }

    /// <summary>
    /// Clicking the tab that is already shown returns early, so the UI is not reloaded and no
    /// duplicate child is created.
    /// </summary>
    void change_ui(string name) {
        if (UI_name == name) {
            return;
        }
        Destroy(transform.FindChild(UI_name).gameObject);
        UI_name = name;
        UISystemManager.uiManager.GetLoadUI("Activity", transform, name, false);
    }
}
