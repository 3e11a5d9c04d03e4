/*
 * Routes clicks by the clicked object's own name. The search buttons send DoGambling with 1 or 2
 * to moth, and item0 to item9 send Show_Item with this object's tool. Back jumps to the main UI,
 * and show_back hides the parent.
 */
using UnityEngine;


public class GamblingClick : MonoBehaviour {
    [SerializeField]
    private Transform moth;
    public Tools tool;

    void OnClick()
    {
        switch (transform.name)
        {
            //一把战斗
            case "search0":
                // SendMessage calls DoGambling by name on moth's components, with the number as
                // its argument.
                moth.SendMessage("DoGambling", 1);
                break;
            //十把战斗
            case "search1":
                moth.SendMessage("DoGambling", 2);
                break;
            //返回主城
            case "back":
                UISystemManager.uiManager.jump_to_ui(jump_type.MAIN,jump_from.None);
                break;
            //奖励物品
            case "item0":
            case "item1":
            case "item2":
            case "item3":
            case "item4":
            case "item5":
            case "item6":
            case "item7":
            case "item8":
            case "item9":
              
                moth.SendMessage("Show_Item", tool);
                break;
            //退出物品展示界面
            case "show_back":
                UISystemManager.uiManager.set_enable(transform.parent,false);
                break;
        }
    }
}
