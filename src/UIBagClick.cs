/*
 * Passes a clicked bag slot and its stored description to the parent UIItemStorage, but only while
 * the slot's child named by item has its sprite enabled.
 */
using UnityEngine;

public class UIBagClick : MonoBehaviour
{

    public string itemCount;
    public string isHave;
    public string isNew;
    public string item;

    string itemDes = string.Empty;
    public void SetItemDes(string _des)
    {
        itemDes = _des;
    }
    void Replace()
    {
        UIItemStorage _uiItemStorage = transform.parent.GetComponent<UIItemStorage>();
        _uiItemStorage.SetInitInfo(transform,itemDes);        
    }
    void OnClick()
    {        
        if (transform.FindChild(item).GetComponent<UISprite>().enabled)
        {
            Replace();
        }
        else
        {
            return;
        }
    }
}
