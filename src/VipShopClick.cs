/*
 * Handles a click on a VIP shop button according to the object's own name: "close" and
 * "click_xunbao" switch screens, "buy_4" toggles a checkmark, and any other name starts a purchase
 * through the parent's VipShop.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipShopClick : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until set, and Setbuy ignores clicks while it is -1.
    /// </summary>
    public int id = -1;
    public int cut_num;
    private static Dictionary<string, int> map;

    void OnClick()
    {
        string name = this.transform.name;
        switch (name)
        {
            case "close":
                UISystemManager.uiManager.jump_to_ui(jump_type.MAIN, jump_from.None);
                break;
            case "buy_4":
                Set_gou();
                break;
            case "click_xunbao":
                UISystemManager.uiManager.jump_to_ui(jump_type.XB, jump_from.None);
                break;
            default:
                Setbuy();
                break;
        }
    }

    private void Setbuy()
    {
        if (id == -1)
            return;
        // The parent object must carry a VipShop component.
        this.transform.parent.GetComponent<VipShop>().Buy(this.transform.name,id,cut_num);
    }

    private void Set_gou()
    {
        VipShop script = this.transform.parent.GetComponent<VipShop>();
        UISprite spr = this.transform.GetComponent<UISprite>();
        // The parent's buy_4 flag is kept equal to this sprite's visibility, so each click flips
        // both together.
        if (!spr.enabled)
        {
            spr.enabled = true;
            script.buy_4 = true;
        }
        else
        {
            spr.enabled = false;
            script.buy_4 = false;
        }
    }
}
