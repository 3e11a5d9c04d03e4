/*
 * Handles clicks in the dragon palace window, choosing what to do from the clicked object's name.
 * Each search button needs a set number of `nowFengxiaoling`: 1, 10 or 50. If there are too few, a
 * gold confirmation box is opened that carries the total cost and the name of the search method to
 * run. If there are enough, that method is sent straight to the grandparent object. The other
 * buttons either forward a message to the grandparent or hide the parent through the UI manager.
 */
using UnityEngine;
using System.Collections.Generic;
public class DragonPalaceClick : MonoBehaviour
{
    void OnClick()
    {
        string name = transform.name;
        // These are placeholder values for the second hint text. "price" is always added, and each
        // search case adds "buycount".
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("price", DragonPalaceManager.costMoney.ToString());
        switch (name)
        {
            case "search0":
                if (DragonPalaceManager.nowFengxiaoling < 1)
                {
                    dic.Add("buycount", "1");
                    // The confirmation box gets the grandparent as its target, the button name,
                    // the cost, the method name "Search0", two localized texts and 28.
                    UISystemManager.uiManager.GoldUseMessageBox(transform.parent.parent, name, DragonPalaceManager.costMoney, "Search0",
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint1", DragonPalaceManager.nowFengxiaoling.ToString()), 
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint2",dic), 28);
                }
                else
                {
                    transform.parent.parent.SendMessage("Search0");
                }
                break;
            case "search1":
                if (DragonPalaceManager.nowFengxiaoling < 10)
                {
                    // The shortfall is both the buy count and the cost multiplier. For example,
                    // `nowFengxiaoling` 4 and `costMoney` 20 give a buycount of 6 and a cost of
                    // 120.
                    dic.Add("buycount", (10 - DragonPalaceManager.nowFengxiaoling).ToString());
                    UISystemManager.uiManager.GoldUseMessageBox(transform.parent.parent, name, DragonPalaceManager.costMoney * (10 - DragonPalaceManager.nowFengxiaoling), "Search1",
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint1", DragonPalaceManager.nowFengxiaoling.ToString()), 
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint2",dic), 28);
                }
                else
                {
                    transform.parent.parent.SendMessage("Search1");
                }
                break;
            case "search2":
                if (DragonPalaceManager.nowFengxiaoling < 50)
                {
                    dic.Add("buycount", (50 - DragonPalaceManager.nowFengxiaoling).ToString());
                    // This works the same way as search1 with a target of 50. For example, holding
                    // 45 gives a buycount of 5 and a cost of `costMoney` × 5.
                    UISystemManager.uiManager.GoldUseMessageBox(transform.parent.parent, name, DragonPalaceManager.costMoney * (50 - DragonPalaceManager.nowFengxiaoling), "Search2", 
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint1", DragonPalaceManager.nowFengxiaoling.ToString()), 
                        MutliLanguage.GetText("activity_text_danaolonggong_use_gold_buy_hint2", dic), 28);
                }
                else
                {
                    transform.parent.parent.SendMessage("Search2");
                }
                break;
            case "sure":
                // "sure" and "no" both hide the parent with the same arguments.
                UISystemManager.uiManager.set_enable(transform.parent, false, true);
                break;
            case "Ladder0":
            case "Ladder1":
            case "Ladder2":
            case "Ladder3":
            case "Ladder4":
                Debug.Log("in");
                // The button's own name is passed along so the receiver can tell which of the five
                // ladders was clicked.
                transform.parent.parent.SendMessage("ShowWindows", transform.name);
                break;
            case "Texture":
                transform.parent.parent.SendMessage("ShowSkill");
                break;
            case "refresh":
                transform.parent.parent.SendMessage("CostRefresh");
                break;
            case "yes":
                transform.parent.parent.SendMessage("YesCostRefresh");
                break;
            case "no":
                UISystemManager.uiManager.set_enable(transform.parent, false, true);
                break;
        }
    }

    /// <summary>
    /// Builds a request with `times` set to 1 and sends it to `Activities.seekDragonTemple` through
    /// `Sendqestion` with the flag false.
    /// </summary>
    void Search0()
    {
        Sfs2X.Entities.Data.SFSObject conn = new Sfs2X.Entities.Data.SFSObject();
        conn.PutInt("times", 1);
        _System.netWorld.Sendqestion("Activities.seekDragonTemple", conn, false);
    }
}
