/*
 * Passes a click on the compare screen to its controller, choosing the action from the ClickType
 * set on the component and, for OTHERS, from the object's name.
 */
using System;
using UnityEngine;

public class VisitCompareClick : MonoBehaviour
{
    public enum ClickType
    {
        EQUIP_ME,
        EQUIP_OTHER,
        HERO_ITEM,
        OTHERS
    };
    /// <summary>
    /// Values 1 to 4 are passed to ClickEquipment as the slot number.
    /// </summary>
    public enum EuqipType
    {
        WEAPON = 1,
        ARMOR = 2,
        TRINKET1 = 3,
        TRINKET2 = 4
    };
    public EuqipType m_equipType;
    public ClickType m_clickType;
    void OnClick()
    {
        string GOname = this.transform.name;
        if (m_clickType == ClickType.HERO_ITEM)
        {
            // Everything after Item_ is parsed, so Item_12 gives 12. A grandparent named Me or Him
            // picks the side, and any other grandparent does nothing.
            int offset = "Item_".Length; ;
            int i = Convert.ToInt32(GOname.Substring(offset, GOname.Length - offset));
            if (this.transform.parent.parent.name == "Me")
            {//点击自己的武将背包
                UISystemManager.uiManager.visitCompareUI.ClickItem(i, true);
            }
            else if (this.transform.parent.parent.name == "Him")
            {//点击对方的武将背包
                UISystemManager.uiManager.visitCompareUI.ClickItem(i, false);
            }
            return;
        }
        else if (m_clickType == ClickType.EQUIP_ME || m_clickType == ClickType.EQUIP_OTHER)
        {
            bool bMe = m_clickType == ClickType.EQUIP_ME ? true : false;

            UISystemManager.uiManager.visitCompareUI.ClickEquipment((int)m_equipType, bMe, transform);
            return;
        }
        switch (GOname)
        {
            case "Close":
                UISystemManager.uiManager.visitCompareUI.ClickClose();
                break;
            default:
                break;
        }
    }
}
