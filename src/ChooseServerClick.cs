/*
 * Routes clicks by m_Type. Item buttons forward their own name to ClickItem two levels up. Confirm
 * turns loading on and then calls ClickConfirm on the parent. Notice activates the sibling
 * "Notice" object.
 */
using UnityEngine;

public class ChooseServerClick : MonoBehaviour
{
    public _Type m_Type = _Type.none;
    public enum _Type
    {
        none,
        item,
        confirm,
        notice,
    }
    void OnClick()
    {
        switch (m_Type)
        {
            case _Type.item:
                transform.parent.parent.SendMessage("ClickItem", transform.name);
                break;
            case _Type.confirm:
                _System.netWorld.SetLoading(true,false);
                transform.parent.SendMessage("ClickConfirm");
                break;
            case _Type.notice:
                transform.parent.parent.FindChild("Notice").gameObject.SetActiveRecursively(true);
                NoticeManager.notice_on = true;
                break;
        }
    }
}
