/*
 * Fills the daily-login reward panel from the server's keepLogin object, styles each day item by
 * its claim status and shows its rewards. set_value runs first. After a claim, Set_geted restyles
 * the item that Continuous_Click stored in click_transfrom. Once claimed days reach the current
 * day, Set_geted destroys the panel and sets UIManager.isClickScreen back to true; Awake sets that
 * flag to false.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class Continuous_log_in : MonoBehaviour {
    public Transform[] log_items;
    public Transform log_list;
    public Transform _point;
    /// <summary>
    /// Claimed-day count: it is raised for each status 2 in set_value and for each Set_geted, then
    /// compared with today.
    /// </summary>
    int get_days = 0;
    public Transform click_transfrom;
    string _bg = "bg";
    string _day = "day";
    string _get = "get";
    string _icon = "icon";
    string _reward0 = "reward0";
    string _reward1 = "reward1";
    string _reward2 = "reward2";
    string _reward3= "reward3";
    string _reward_icon1 = "reward_icon0";
    string _reward_icon2 = "reward_icon1";
    string _reward_icon3 = "reward_icon2";
    /// <summary>
    /// 1-based current day taken from currentDay; it picks the item the pointer sits under.
    /// </summary>
    int today = 1;


    void Awake()
    {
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
            // Days map to log_items by position, so log_items needs at least as many entries as
            // the days array.
            var uitems = log_items[i];
            var _bgUi = uitems.FindChild(_bg).GetComponent<UISlicedSprite>();
            var _icon = uitems.FindChild("icon").GetComponent<UISprite>();
            var _get = uitems.FindChild("get").GetComponent<UISprite>();
            var _bt = uitems.GetComponent<BoxCollider>();

            var stringB = string.Empty;
            // Status 0 keeps the prefab look, 1 enables the item's collider for claiming, and 2
            // shows the got mark and counts the day; the suffix picks the icon, e.g. day 3 with
            // status 2 gives icon_day3_0.
            switch (status)
            {
                    
                case 0:
                    stringB = "_1";
                    break;
                case 1:
                    stringB = "_2";
                    _bt.enabled = true;
                    _bgUi.spriteName = "btn_choose1";
                    break;
                case 2:
                    stringB = "_0";
                    get_days++;
                    _get.enabled = true;
                    _bgUi.spriteName = "btn_choose0";
                    break;
            }
            _icon.spriteName = "icon_day" + (i + 1) + stringB;

            var reward = sfs.GetSFSObject("reward");
            set_reward(uitems, reward);

        }
        var pos = _point.localPosition;
        // Puts the pointer 10 units left of today's item in list space; today must lie in
        // 1..log_items.Length.
        pos.x = -10 + this.log_items[today - 1].localPosition.x + log_list.localPosition.x;
        _point.localPosition = pos;
        var tween = _point.GetComponent<TweenPosition>();
        // Both tween x ends are set to the new x, so the tween keeps the pointer at that
        // horizontal position.
        tween.from.x = pos.x;
        tween.to.x = pos.x;

    }

    void set_reward(Transform tran, ISFSObject reward)
    {

        // goodsindex and goodscount are parallel arrays: count i belongs to name i.
        var goodsindex = reward.GetUtfStringArray("goodsindex");
        var goodscount = reward.GetIntArray("goodscount");
        var reward_icon1 = tran.FindChild(_reward_icon1).GetComponent<UISprite>();
        var reward_icon2 = tran.FindChild(_reward_icon2).GetComponent<UISprite>();
        var reward_icon3 = tran.FindChild(_reward_icon3).GetComponent<UISprite>();
        var reward0 = tran.FindChild(_reward0).GetComponent<UILabel>();
        var reward1 = tran.FindChild(_reward1).GetComponent<UILabel>();
        var reward2 = tran.FindChild(_reward2).GetComponent<UILabel>();
        var reward3 = tran.FindChild(_reward3).GetComponent<UILabel>();
        int len = goodsindex.Length;

        for (int i = 0; i < len; i++)
        {
            var str = goodsindex[i];
            Debug.Log("index=" + str);
            var num = goodscount[i];
            var isNormalTools = false;
            // The four currencies map to icon sprites and are flagged as normal. zhaoxianling
            // keeps its name for the check below (case order does not matter in C#). Any other
            // name is replaced by its tool name from toolinfo.
            switch (str)
            {
                
                case "gold":
                    str = "icon_gold";
                    isNormalTools = true;
                    break;
                case "assets":
                    str = "icon_assets";
                    isNormalTools = true;
                    break;
                case "reputation":
                    str = "icon_reputation";
                    isNormalTools = true;
                    break;
                case "jianghun":
                    str = "icon_jianghun";
                    isNormalTools = true;
                    break;
                default:

                    var info = _System.dateBase.toolinfo[str];
                    str = info.name;
                    break;
                case "zhaoxianling":
                    
                    break;
            }
            // zhaoxianling goes to the third icon and the reward3 label with an x prefix, and it
            // takes no regular slot.
            if (str == "zhaoxianling")
            {
                Debug.Log("in");
                reward_icon3.enabled = true;
                reward3.GetComponent<UILabel>().text = "x" + num;
                reward3.enabled = true;

                continue;
            }
            else if (reward_icon1.enabled == false)
            {


                // A slot counts as free while its icon is disabled, so the icons must start
                // disabled. A non-currency entry in slot 1 or 2 returns and stops filling this
                // item.
                if (isNormalTools == false)
                {
                    Debug.Log("設置獎勵1時獲得錯誤結構跳出");
                    return;
                }


                reward_icon1.spriteName = str;
                reward_icon1.enabled = true;
                reward0.text = num.ToString();
                reward0.enabled = true;


            }
            else if (reward_icon2.enabled == false)
            {

                if (isNormalTools == false)
                {
                    Debug.Log("設置獎勵2時獲得錯誤結構跳出");
                    return;
                }
                reward_icon2.spriteName = str;
                reward_icon2.enabled = true;
                reward1.text = num.ToString();
                reward1.enabled = true;


            }

            else if (reward2.enabled == false)
            {
                // In the third slot, currencies use reward_icon3 and reward3; other tools enable
                // reward_icon2 and write an x-prefixed count into reward2.
                if (isNormalTools == true)
                {

                    reward_icon3.spriteName = str;
                    reward_icon3.enabled = true;
                    reward3.text = num.ToString();
                    reward3.enabled = true;
                }
                else
                {
                    reward_icon2.enabled = true;
                    reward2.text = "x" + num.ToString();
                    reward2.enabled = true;

                }

            }
            else
            {
                // Entries beyond the available slots are only logged.
                Debug.Log("設置獎勵時超出最大獎勵數");
            }



        }

    }
    public void Set_geted()
    {
        // Continuous_Click assigns click_transfrom just before sending the claim, so it must be
        // set before this runs.
        var _uitm = click_transfrom;
        // Turning the collider off blocks a second claim on the same day.
        _uitm.GetComponent<BoxCollider>().enabled = false;
        var _bgUi = _uitm.FindChild(_bg).GetComponent<UISlicedSprite>();
        var _icon = _uitm.FindChild(this._icon).GetComponent<UISprite>();
        var _gtIcon = _uitm.FindChild(_get).GetComponent<UISprite>();
        _bgUi.spriteName = "btn_choose0";
        // Item names are day numbers, so this matches set_value's claimed look: item 4 gets
        // icon_day4_0.
        _icon.spriteName = "icon_day" + _uitm.name + "_0";
        _gtIcon.enabled = true;
        get_days++;
        // Closes only on exact equality: with today 3 and two days already claimed, this third
        // claim closes the panel.
        if (get_days == today)
        {
            UIManager.isClickScreen = true;
            Destroy(transform.gameObject);
        }
    }
}
