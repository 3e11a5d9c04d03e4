/*
 * Click handler shared by the panel's buttons, choosing its action by GameObject name. find_1,
 * find_12 and find_50 call xunbao_case with 1, 2 and 3, click_htsy jumps to the VIP shop, and
 * reward_1 to reward_8 open the description window.
 */
using UnityEngine;

public class xbclick : MonoBehaviour {
    private string des = string.Empty;
    private string _name = string.Empty;
    public void Setdes(string _des,string it_name)
    {
        des = _des; _name = it_name;
    }
    private void OnClick()
    {
        string _na = transform.name;
        switch (_na)
        {
            case "find_1":
                UISystemManager.uiManager.xunbaoUI.xunbao_case(1); 
                break;
            case "find_12":
                UISystemManager.uiManager.xunbaoUI.xunbao_case(2); 
                break;
            case "find_50":
                UISystemManager.uiManager.xunbaoUI.xunbao_case(3); 
                break;
            case "click_htsy":
                UISystemManager.uiManager.jump_to_ui(jump_type.VipShop);
                break;
            case "reward_1":
            case "reward_2":
            case "reward_3":
            case "reward_4":
            case "reward_5":
            case "reward_6":
            case "reward_7":
            case "reward_8":
                // Reward slots stay silent until set_startinfo has passed a non-empty name and
                // description through Setdes.
                if (des != string.Empty && _name != string.Empty)
                {
                    UISystemManager.uiManager.xunbaoUI.SetWindow(_name, des);
                }
                break;
        }
    }
}
