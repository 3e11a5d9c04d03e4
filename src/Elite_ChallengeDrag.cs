/*
 * Lets the player rearrange formation slots by drag and drop. Each slot holds a role id in numid,
 * with -1 meaning empty. OnDrag records the dragged slot in the static dragFrom and gives its
 * sprite to the shared DragTextrue for the moving image, and OnPress on release resets that image.
 * OnDrop on the target either moves the id into an empty slot or swaps ids and sprite names
 * between two filled slots. Ids above 10000 mark the special entry, and the "join" marker is moved
 * to follow it.
 */
using LitJson;
using UnityEngine;

public class Elite_ChallengeDrag : MonoBehaviour
{
    public int numid=-1;
    public DragTextrue drag;
    static bool mIsDragging ;
    static public Transform dragFrom;

    void OnPress(bool isPressed)
    {
        // An empty slot never starts a drag, so pressing one is treated as a release.
        if (numid == -1)
            isPressed = false;
        mIsDragging = isPressed;
        if(!isPressed)
             SetGenBat();
     }

    void  SetGenBat()
    {
        drag.SetAtlas();
    }

    void OnDrop()
    {
        // dragFrom is not cleared after a drop. This check only stops the case where no drag has
        // happened yet or a slot is dropped on itself.
        if (dragFrom == null || dragFrom == transform)
            return;
#region free position
       
        if (numid == -1)
        {
            UISprite listChild = transform.GetComponent<UISprite>();
            UISprite dtg = dragFrom.GetComponent<UISprite>();
            listChild.spriteName = dtg.spriteName;
            Elite_ChallengeDrag edg1=dragFrom.GetComponent<Elite_ChallengeDrag>();
            numid = edg1.numid;
            edg1.numid = -1;
            // Moving into an empty slot clears the source to -1 and hides its sprite, so only one
            // slot shows the role.
            dragFrom.GetComponent<UISprite>().enabled = false;
            listChild.enabled = true;
            if (numid > 10000)
            {
                Transform join = transform.parent.parent.FindChild("join");
                // The marker's position is the parent offset plus the slot offset, pulled one unit
                // forward on z so it draws over the head. For example, a parent at (100,0,0) and a
                // slot at (20,-40,0) put it at (120,-40,-1).
                join.localPosition = transform.parent.localPosition + transform.localPosition + new Vector3(0f, 0f, -1f);
            }
            return;
        }
#endregion

#region Class Position
        UISprite listChild1 = transform.GetComponent<UISprite>();
        UISprite dtg1 = dragFrom.GetComponent<UISprite>();
        string strname = listChild1.spriteName;
        listChild1.spriteName = dtg1.spriteName;
        dtg1.spriteName = strname;
        Elite_ChallengeDrag edg = dragFrom.GetComponent<Elite_ChallengeDrag>();
        int num = numid;
        numid = edg.numid;
        edg.numid = num;
        // After the swap this slot holds the source's old id and the source holds this slot's old
        // id. The marker goes to whichever side now has the id above 10000.
        if (numid > 10000)
        {
             Transform join = transform.parent.parent.FindChild("join");
             join.localPosition = transform.parent.localPosition + transform.localPosition + new Vector3(0f, 0f, -1f);
        }
        else if (edg.numid > 10000)
        {
             Transform join = transform.parent.parent.FindChild("join");
             join.localPosition = transform.parent.localPosition + dragFrom.localPosition + new Vector3(0f, 0f, -1f);
        }
         #endregion


    }

    void OnDrag()
    {
        if (mIsDragging && numid != -1)
        {
            // A slot whose sprite is hidden has nothing to show, so the drag is ignored.
            if (!transform.GetComponent<UISprite>().enabled)
                return;
            UISprite listChild = transform.GetComponent<UISprite>();

            drag.SetAtlas(transform, listChild.atlas, listChild.sprite.name);
            dragFrom = transform;
        }
    }
}
