/*
 * Variant of the login-reward panel where each day item holds its own btn_get button. set_value
 * styles every button by status, fills the reward slots and moves the pointer under today's item.
 * Set_geted greys the button stored in click_transfrom by Continuous_Click and destroys the panel
 * once claimed days reach currentDay. Set_getAll and set_close toggle other objects through
 * UISystemManager.uiManager.set_enable.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class Continuous_log_sp : MonoBehaviour {
    public Transform[] log_items;
    public Transform log_list;
    public Transform _point;
    int get_days = 0;
    public Transform click_transfrom;
    string _bg = "bg";
    string _day = "day";
    string _get = "get";
    string _icon = "icon";
    string _reward0 = "reward0";
    string _reward1 = "reward1";
    string _reward2 = "reward2";
    string _reward_icon1 = "reward_icon0";
    string _reward_icon2 = "reward_icon1";
    string _reward_icon3 = "reward_icon2";
    string _reward_icon4 = "reward_icon3";

    int today = 1;


    void Awake()
    {
        // The flag stays false while the panel lives, and Set_geted sets it back to true only when
        // no Notice object exists.
        UIManager.isClickScreen = false;
    }
    public void set_value(ISFSObject _result)
    {
        var tables = _result.GetSFSObject("keepLogin");
        today = tables.GetInt("currentDay");
        ISFSArray all = tables.GetSFSArray("days");
        int n = all.Count;
        for (int i = 0; i < n; i++)
        {
            var sfs = all.GetSFSObject(i);
            var status = sfs.GetInt("status");
            // Item i shows day i + 1, so log_items must cover every entry in days.
            var uitems = log_items[i];
            var btn_get = uitems.FindChild("btn_get");
            var bgUi = btn_get.FindChild("Background").GetComponent<UISlicedSprite>();
            var text = btn_get.FindChild("Label").GetComponent<UILabel>();
            var _gtIcon = uitems.FindChild(_get).GetComponent<UISprite>();
            var _bt = btn_get.GetComponent<BoxCollider>();


            // Status 1 enables the button on a yellow background. Status 2 disables it, shows the
            // got mark and localized got text, and counts toward get_days. Status 0 leaves the
            // prefab state.
            switch (status)
            {

                case 0:

                    break;
                case 1:

                    _bt.enabled = true;
                    bgUi.spriteName = "btn_yellow0";
                    break;
                case 2:
                    get_days++;
                    _bt.enabled = false;
                    _gtIcon.enabled = true;
                    text.text = MutliLanguage.GetText("comm_btn_got");
                    bgUi.spriteName = "btn_grey";
                    break;
            }

            var reward = sfs.GetSFSObject("reward");
            set_reward(uitems, reward);
        }
        var pos = _point.localPosition;
        // No offset or tween is used here, unlike Continuous_log_in; today must lie in
        // 1..log_items.Length.
        pos.x = this.log_items[today - 1].localPosition.x + log_list.localPosition.x;
        _point.localPosition = pos;


    }
    /// <summary>
    /// 設置獎勵
    /// </summary>
    /// <param name="tran">item</param>
    /// <param name="reward"> sfs obj</param>
    void set_reward(Transform tran, ISFSObject reward)
    {

        var goodsindex = reward.GetUtfStringArray("goodsindex");
        var goodscount = reward.GetIntArray("goodscount");
        var reward_icon1 = tran.FindChild(_reward_icon1).GetComponent<UISprite>();
        var reward_icon2 = tran.FindChild(_reward_icon2).GetComponent<UISprite>();
        var reward_icon3 = tran.FindChild(_reward_icon3).GetComponent<UISprite>();
        var reward_icon4 = tran.FindChild(_reward_icon4).GetComponent<UISprite>();
        var reward0 = tran.FindChild(_reward0).GetComponent<UILabel>();
        var reward1 = tran.FindChild(_reward1).GetComponent<UILabel>();
        var reward2 = tran.FindChild(_reward2).GetComponent<UILabel>();
        var reward3 = tran.FindChild("reward3").GetComponent<UILabel>();
        int len = goodsindex.Length;

        for (int i = 0; i < len; i++)
        {
            var str = goodsindex[i];
            var num = goodscount[i];


            // zhaoxianling uses the fourth icon with an x-prefixed count and never takes one of
            // the three numbered slots.
            if (str == "zhaoxianling")
            {
                reward_icon4.enabled = true;
                reward3.text = "x" + num.ToString();
                continue;
            }
            else
            {
                // The item named 7 also lists the lvbu hero in the reward2 label; a third regular
                // reward filled later in this loop writes over that text.
                if (tran.name == "7")
                {
                    reward2.text = "[00aeef]" + MutliLanguage.GetText("hero_name_lvbu") + "x1";

                }

                // Slots fill in order, and a slot counts as used once its icon is enabled; the raw
                // goods name is used as the sprite name.
                if (reward_icon1.enabled == false)
                {
                    reward_icon1.spriteName = str;
                    reward_icon1.enabled = true;
                    reward0.text = num.ToString();
                    reward0.enabled = true;


                }
                else if (reward_icon2.enabled == false)
                {
                    reward_icon2.spriteName = str;
                    reward_icon2.enabled = true;
                    reward1.text = num.ToString();
                    reward1.enabled = true;

                }
                else if (reward_icon3.enabled == false)
                {
                    reward_icon3.spriteName = str;
                    reward_icon3.enabled = true;
                    reward2.text = num.ToString();
                    reward2.enabled = true;

                }
                else
                {
                    Debug.Log("設置獎勵時超出最大獎勵數");
                }
            }



        }

    }
    public void Set_getAll()
    {
        // Acts only when a Main_UI child exists under the UI manager.
        var objRoot = UISystemManager.uiManager.transform.FindChild("Main_UI");

        if (objRoot != null)
        {
            UISystemManager.uiManager.set_enable(objRoot.FindChild("seven_present"), false);
        }
    }
    public void Set_geted()
    {
        // This is the item whose btn_get was pressed, as recorded by Continuous_Click.
        var _uitm = click_transfrom;
        var btn_get = _uitm.FindChild("btn_get");
        var bgUi = btn_get.FindChild("Background").GetComponent<UISlicedSprite>();
        var text = btn_get.FindChild("Label").GetComponent<UILabel>();
        var _gtIcon = _uitm.FindChild(_get).GetComponent<UISprite>();
        text.text = MutliLanguage.GetText("comm_btn_got");
        bgUi.spriteName = "btn_grey";
        _gtIcon.enabled = true;
        get_days++;
        // Once claimed days equal today the panel is destroyed, but screen clicks come back only
        // if no Notice child exists.
        if (get_days == today)
        {
            var newbieNotice = UISystemManager.uiManager.transform.FindChild("Notice");
            if (newbieNotice == null)
            {
                UIManager.isClickScreen = true;
            }
            Destroy(transform.gameObject);
        }
    }
    public void set_close()
    {
        UISystemManager.uiManager.set_enable(transform.FindChild("close"), true);
    }
}
