/*
 * Builds the activity list from the server's activitiesList. Set_Date turns each entry into a
 * CActivity keyed by its position, stores the dictionary on
 * UISystemManager.uiManager.activity.everyday_list and calls Set_Info. Set_Info removes earlier
 * clones, fills the copy template for the first activity and a clone for each other activity,
 * repositions activity_list's UIGrid, and renames its children to the activity ids in order.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class Special_Activity : MonoBehaviour {

    /// <summary>
    /// 活动list
    /// </summary>
    public Transform activity_list;
    /// <summary>
    /// 复制结构
    /// </summary>
    public Transform copy;

    /// <summary>
    /// These are child names looked up in each row. A row must also have "present" and "hot"
    /// children.
    /// </summary>
    string _condition = "condition";
    string _name="name";
    string _time="time";
    string _rward = "rward";
    string _action = "action";

    /// <summary>
    /// 活动事件
    /// </summary>
    /// <param name="result"></param>
    public void Set_Date(ISFSObject result) {
        ISFSArray array = result.GetSFSArray("activitiesList");
        int count = array.Count;
        int index = activity_list.GetChildCount();
        Dictionary<int, CActivity> ch = new Dictionary<int, CActivity>();
        for (int i = 0; i < count; i++) {
            ISFSObject item = array.GetSFSObject(i);
            CActivity c_A = new CActivity();
            c_A.start_Time = item.GetUtfString("startTime");
            c_A.id = item.GetInt("id");
            c_A.name = item.GetUtfString("name");
            c_A.rewardAble = item.GetBool("rewardAble");
            c_A.start = item.GetBool("start");
            c_A.require = item.GetUtfString("require");
            c_A.rewards = item.GetUtfStringArray("rewards");
            // Keys run from 0 to count − 1, which Set_Info relies on when it reads dic[i].
            ch.Add(i, c_A);
        }
        UISystemManager.uiManager.activity.everyday_list = ch;
        Set_Info();
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    public void Set_Info() {
        // The first entry reuses the template and the rest are clones; clones from an earlier
        // call are removed first.
        Dictionary<int, CActivity> dic = UISystemManager.uiManager.activity.everyday_list;
        // id_List records the ids in the same order as the rows, so they can be applied as names
        // after the grid is repositioned.
        int count = dic.Count;
        int[] id_List = new int[count];
        for (int j = copy.parent.childCount - 1; j >= 0; j--) {
            Transform old = copy.parent.GetChild(j);
            // Clones are detached before Destroy, so they leave the parent's children at once;
            // Destroy itself only takes effect later in the frame.
            if (old != copy) { old.parent = null; Destroy(old.gameObject); }
        }
        for (int i = 0; i < count; i++) {
            CActivity item = dic[i];
            Transform tran = copy;
            if (i > 0) {
                GameObject go = Instantiate(copy.gameObject) as GameObject;
                Transform _tran = go.transform;
                _tran.parent = copy.parent;
                _tran.localPosition = copy.localPosition;
                _tran.localScale = copy.localScale;
                tran = _tran;
            }
            UILabel condition = tran.FindChild(_condition).GetComponent<UILabel>();
            UILabel name = tran.FindChild(_name).GetComponent<UILabel>();
            UILabel time = tran.FindChild(_time).GetComponent<UILabel>();
            UILabel action = tran.FindChild(_action).GetComponent<UILabel>();
            UISprite present = tran.FindChild("present").GetComponent<UISprite>();
            UISprite hot = tran.FindChild("hot").GetComponent<UISprite>();
            // Activity id 10 shows the "hot" sprite, and its name is prefixed with entry 3 of
            // _System.pubElemt.GetCol().
            if (item.id == 10)
            { 
                hot.enabled = true;
                name.text =_System.pubElemt.GetCol()[3] + item.name;
            }
            else
            {
                hot.enabled = false;
                name.text = item.name;
            }
            condition.text = item.require;
            time.text = item.start_Time;
            id_List[i] = item.id;
            if (item.rewardAble)
            {
                present.enabled = true;
            }
            else {
                present.enabled = false;
            }
            // An activity that has not started gets the check label, and a started one gets the
            // go-now label.
            if (item.start == false)
            {
                action.text = MutliLanguage.GetText("activity_text_btn_string_check"); 
            }
            else
            {
                action.text = MutliLanguage.GetText("activity_text_btn_string_go_now"); 
            }
            Transform _reward = tran.FindChild(_rward);
            // The reward row starts at x 170 and moves 20 left for each shown icon, so three
            // rewards put it at 110. At most four icons are used.
            Vector3 pos = new Vector3(170, 0, 0);
            int count1 = dic[i].rewards.Length;
            int k = 0;
            for (; k < count1; k++)
            {
                if (k < 4)
                {
                    UISprite _icon = _reward.GetChild(k).GetComponent<UISprite>();
                    _icon.spriteName = icon_name(dic[i].rewards[k]);
                    _icon.enabled = true;
                    pos.x -= 20;
                }
                else
                {
                    break;
                }
            }
            _reward.transform.localPosition = pos;
            // Icon slots past the last reward, up to the fourth, are hidden. The reward row must
            // therefore have at least four children.
            for (; k < 4; k++)
            {
                UISprite _icon = _reward.GetChild(k).GetComponent<UISprite>();
                _icon.enabled = false;
            }
        }
        activity_list.GetComponent<UIGrid>().Reposition();
        for (int i = 0; i < count; i++)
        {
            // Names are set by child position after Reposition, so row i is named with the id of
            // dic[i].
            activity_list.GetChild(i).name = id_List[i].ToString();
        }
    }

    /// <summary>
    /// Maps a reward type to its icon sprite name; an unlisted type returns an empty string.
    /// </summary>
    string icon_name(string reward)
    {
        string _name = string.Empty;
        switch (reward)
        {
            case "gold":
                _name = "icon_gold"; break;
            case "jianghun":
                _name = "icon_jianghun"; break;
            case "reputation":
                _name = "icon_reputation"; break;
            case "assets":
                _name = "icon_assets"; break;
            case "chests":
                _name = "icon_chests"; break;
            case "experience":
                _name = "icon_exp"; break;
            case "ration":
                _name = "icon_ration"; break;
        }
        return _name;
    }
}
