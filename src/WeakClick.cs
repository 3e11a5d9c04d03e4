/*
 * Handles a click on a guide UI element by that element's own name. One name asks the server for
 * user data and closes the parent popup, unless a strong guide is running. Another name only
 * closes the parent. A third name starts the tweens on a sibling named book_new.
 */
using UnityEngine;

public class WeakClick : MonoBehaviour 
{
    void OnClick()
    {
        switch(transform.name)
        {
            case "jumptask":
                if (StrongGuidanceManager.isStrongGuide)
                    return;
                _System.netWorld.SendQuestionScenceInfo("User.mainData",true,true);
                Destroy(transform.parent.gameObject);
                break;
            case "saodangGuidee":
                Destroy(transform.parent.gameObject);
                break;
            case "New_active":
                Set_new_active();
                break;
        }
    }
    void Set_new_active()
    {
        Transform book_light = transform.parent.FindChild("book_new");
        TweenPosition position_ = book_light.GetComponent<TweenPosition>();
        TweenColor color_ = book_light.GetComponent<TweenColor>();

        // Enabling both components starts the tweens, and nothing here turns them off again.
        position_.enabled = true;
        color_.enabled = true;
    }
    void Change()
    {
        UISystemManager.uiManager.mainInfo.Show_NewActive();
        Destroy(transform.parent.gameObject);
    }
}
