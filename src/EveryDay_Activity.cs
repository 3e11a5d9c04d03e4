/*
 * Lists the day's activities as rows built from a template. Set_Date turns each entry of
 * activitiesList into a CActivity and stores the set on the shared UI manager, keyed by list
 * position. It then calls Set_Info, which rebuilds the rows only from that stored dictionary. Each
 * row's icon and reward icons come from the two lookup methods at the end. After the grid is
 * repositioned, the rows are renamed to their activity ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class EveryDay_Activity : MonoBehaviour {
    /// <summary>
    /// Its UIGrid is repositioned after the rows are built, and its first children are renamed to
    /// activity ids.
    /// </summary>
    public Transform activity_list;
    /// <summary>
    /// Row template; it is also used as the first row itself.
    /// </summary>
    public Transform copy;

    /// <summary>
    /// Child names looked up inside each row; they must match the row's child names exactly,
    /// including "rward".
    /// </summary>
    private string _condition = "condition";
    private string _name = "name";
    private string _time = "time";
    private string _rward = "rward";
    private string _action = "action";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Set_Date(Sfs2X.Entities.Data.ISFSObject result) {
        Sfs2X.Entities.Data.ISFSArray re_array = result.GetSFSArray("activitiesList");
        int count = re_array.Count;
        // Keys are positions 0 to count-1, which Set_Info relies on when it reads activitys[i].
        Dictionary<int,CActivity> activitys_date = new Dictionary<int,CActivity>();
        for (int i = 0; i < count; i++) {
            Sfs2X.Entities.Data.ISFSObject _item = re_array.GetSFSObject(i);
            CActivity activity = new CActivity();
            activity.start_Time = _item.GetUtfString("startTime");
            activity.id = _item.GetInt("id");
            activity.name = _item.GetUtfString("name");
            activity.start = _item.GetBool("start");
            activity.require = _item.GetUtfString("require");
            activity.rewards = _item.GetUtfStringArray("rewards");
            activity.dailyAlert = _item.GetBool("dailyAlert");
            activitys_date.Add(i,activity);
        }
        UISystemManager.uiManager.activity.everyday_list = activitys_date;
        Set_Info();
    }

    /// <summary>
    /// The first row reuses the template object "copy", and each later row is a clone of it under
    /// the same parent. Clones from an earlier call are removed first.
    /// </summary>
    public void Set_Info(){
        Dictionary<int, CActivity> activitys = UISystemManager.uiManager.activity.everyday_list;
        int count = activitys.Count;
        int[] ids = new int[count];
        // Walks backwards because detaching shifts child indexes. Detaching before Destroy matters
        // because Destroy only takes effect at the end of the frame, so otherwise the old clones
        // would still count as children this frame.
        for (int j = copy.parent.childCount - 1; j >= 0; j--) {
            Transform old = copy.parent.GetChild(j);
            if (old != copy) { old.parent = null; Destroy(old.gameObject); }
        }
        for (int i = 0; i < count; i++) {
            CActivity now_ac = activitys[i];
            Transform copy_now = copy;

            if (i > 0) {
                GameObject copy_new = Object.Instantiate(copy.gameObject) as GameObject;
                Transform copy_new_t = copy_new.transform;
                copy_new_t.parent = copy.parent;
                // Position and scale are copied from the template; laying the rows out is left to
                // the grid's Reposition.
                copy_new_t.localPosition = copy.localPosition;
                copy_new_t.localScale = copy.localScale;
                copy_now = copy_new_t;
            }

            UILabel condition = copy_now.FindChild(_condition).GetComponent<UILabel>();
            UILabel name = copy_now.FindChild(_name).GetComponent<UILabel>();
            UILabel time = copy_now.FindChild(_time).GetComponent<UILabel>();
            UILabel action = copy_now.FindChild(_action).GetComponent<UILabel>();
            UISprite icon = copy_now.FindChild("icon").GetComponent<UISprite>();
            UITexture warmming = copy_now.FindChild("warmming").GetComponent<UITexture>();
            if (now_ac.dailyAlert)
            {
                warmming.enabled = true;
            }
            else
            {
                warmming.enabled = false;
            }
            condition.text = now_ac.require;
            name.text = now_ac.name;
            time.text = now_ac.start_Time;
            ids[i] = now_ac.id;
            icon.spriteName = activity_icon(now_ac.id);
            if (!now_ac.start) {
                action.text = MutliLanguage.GetText("activity_text_btn_string_check");
            } else {
                action.text = MutliLanguage.GetText("activity_text_btn_string_go_now");
            }
         
            Transform rewards_tr = copy_now.FindChild(_rward);
            // Up to four reward icons are shown. The container starts at x 190 and moves left 20
            // per shown icon, so three rewards put it at x 130.
            Vector3 rewards_pos = new Vector3(190f,0f,0f);
            int r = 0;
            for (; r < activitys[i].rewards.Length; r++)
            {
                if (r < 4)
                {
                    UISprite icon_reward = rewards_tr.GetChild(r).GetComponent<UISprite>(); ;
                    icon_reward.spriteName = icon_name(activitys[i].rewards[r]);
                    icon_reward.enabled = true;
                    rewards_pos.x -= 20f;
                }
                else {
                    break;
                }
            }
            rewards_tr.transform.localPosition = rewards_pos;
            // r resumes where the first loop stopped, so only the unused slots up to four are
            // hidden; with four or more rewards this loop does nothing.
            for (; r < 4; r++) {
                UISprite icon_reward = rewards_tr.GetChild(r).GetComponent<UISprite>();
                icon_reward.enabled = false;
            }

        }

        activity_list.GetComponent<UIGrid>().Reposition();

        // Renames the first count children of activity_list, in child order, to the ids collected
        // above.
        for (int i = 0; i < count; i++) {
            activity_list.GetChild(i).name = ids[i].ToString();
        }

    }

    /// <summary>
    /// Maps a reward id to its sprite name; unknown ids give an empty string.
    /// </summary>
    string icon_name(string reward) {
        string re = string.Empty;
        switch (reward)
        {
            case "gold":
                re = "icon_gold";
                break;
            case "jianghun":
                re = "icon_jianghun";
                break;
            case "reputation":
                re = "icon_reputation";
                break;
            case "assets":
                re = "icon_assets";
                break;
            case "chests":
                re = "icon_chests";
                break;
            case "experience":
                re = "icon_exp";
                break;
            case "ration":
                re = "icon_ration";
                break;
        }
        return re;
    }

    /// <summary>
    /// Ids without a case, and id 17 when MoneygoType is neither 1 nor 2, give an empty sprite
    /// name.
    /// </summary>
    string activity_icon(int id) {
        string re = string.Empty;
        switch (id)
        {
            case 1:
            case 4:
            case 6:
                re = "FeastArmy_on";
                break;
            case 2:
            case 8:
                re = "world_boss_on";
                break;
            case 3:
                re = "earm_money_on";
                break;
            case 5:
                re = "pvp_item_on";
                break;
            case 7:
                re = "legion_war_on";
                break;
            case 9:
                re = "legion_boss_on";
                break;
            case 16:
                re = "qxzl_on";
                break;
            case 17:
                if (GameDate.MoneygoType == 1)
                {
                    re = "moneygo_assets";
                }
                else if (GameDate.MoneygoType == 2)
                {
                    re = "moneygo_reputation";
                }
                break;
            case 20:
                re = "zyzdz_on";
                break;
        }
        return re;
    }
}
