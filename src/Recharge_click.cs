/*
 * Handles clicks on one entry of the recharge reward panel, choosing the branch by the clicked
 * GameObject's name. Buttons named "1" to "10" ask Recharge_presentManager to highlight their
 * parent and show the reward at index name minus one. The "btn_get" button does the same for its
 * own reward, sends the claim request with reward_id, and marks itself as claimed at once.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// 活动开发钻石点击类
/// </summary>
public class Recharge_click : MonoBehaviour {

    [SerializeField]
    Recharge_presentManager r_p;

    /// <summary>
    /// Filled in by Recharge_presentManager.Set_Present from the server's numId. It is sent as the
    /// request key, and minus one it is the row index, so numId 3 selects row 2.
    /// </summary>
    public int reward_id;

    /// <summary>
    /// Any name other than "1" to "10" and "btn_get" matches no case, and the click does nothing.
    /// </summary>
    void OnClick() {
        switch (transform.name) {
            case "1":
                r_p.Set_item_choose(transform.parent, 0);
                break;
            case "2":
                r_p.Set_item_choose(transform.parent, 1);
                break;
            case "3":                                    
                r_p.Set_item_choose(transform.parent, 2);
                break;
            case "4":                                    
                r_p.Set_item_choose(transform.parent, 3);
                break;
            case "5":                                    
                r_p.Set_item_choose(transform.parent, 4);
                break;
            case "6":                                    
                r_p.Set_item_choose(transform.parent, 5);
                break;
            case "7":                                    
                r_p.Set_item_choose(transform.parent, 6);
                break;
            case "8":                                    
                r_p.Set_item_choose(transform.parent, 7);
                break;
            case "9":                                    
                r_p.Set_item_choose(transform.parent, 8);
                break;
            case "10":
                r_p.Set_item_choose(transform.parent, 9);
                break;
            case "btn_get":
                // Selecting first highlights this row and shows its items even if another row was
                // displayed.
                r_p.Set_item_choose(transform.parent,reward_id-1);
                   SFSObject finish = new SFSObject();
                    finish.PutInt("numId", reward_id);
                    _System.netWorld.Sendqestion("ActivityOpen.getActivityOpenRechargeReward", finish, false);
                    // The button is greyed out, made unclickable and relabelled before any reply
                    // arrives, so further clicks cannot send the claim again.
                    transform.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "btn_grey";
                  transform.GetComponent<BoxCollider>().enabled=false;
             transform.FindChild("label").GetComponent<UILabel>().text = MutliLanguage.GetText("comm_btn_got"); 
                   // The parent must have a "get" child; this is the same claimed marker that
                   // Set_Present shows for state 2.
                   transform.parent.FindChild("get").GetComponent<UISprite>().enabled = true;
                break;
        }
    }
}
