/*
 * Makes the chat button draggable, snapping it to the top, left or right edge when released. A tap
 * without a drag toggles the MiniChat window. Update moves the button with the mouse once OnDrag
 * has run and a press is active. OnPress calls DrapOver on release, and DrapOver starts a short
 * position tween. TweenPostionOver re-arms the button when the move ends.
 */
using UnityEngine;

public class main_chat_manager : MonoBehaviour {
    public TweenScale tw;
    public TweenPosition tp;
    public BoxCollider box;
    bool ispress = false;
    bool can_drap = false;
    Vector3 _pos = new Vector3();
	// Use this for initialization
	void Start () {
        _pos = transform.localPosition;
        // Turns on the scale tween when the button first appears.
        tw.enabled = true;
        
	}
    void OnDrag()
    {
        // Stays true until TweenPostionOver, so OnClick ignores clicks until the snap tween has
        // finished.
        if (can_drap == false)
        {
            can_drap = true;
        }
    }

    void OnPress(bool _ispress)
    {
        if (ispress == false && _ispress == true)
        {
            ispress = true;
        }
        else{
            // Every press event other than the first press-down, including the release, ends the
            // drag and starts the snap.
            DrapOver();
        }
    }
    void DrapOver()
    {
        Vector3 pos = transform.localPosition;
        tp.Reset();
        tp.from = pos;
        // Above centre with |x| - |y| < 120, the button snaps to the top edge. Otherwise it snaps
        // to the side matching the sign of x. For example, (100, 50) gives 50, so top; (300, 50)
        // gives 250, so right.
        if (pos.y > 0 && Mathf.Abs(pos.x)-Mathf.Abs(pos.y) < 120)
        {
            tp.to = new Vector3(pos.x, 286.6f, pos.z);
        }
        else if (pos.x < 0)
        {
            tp.to = new Vector3(-442, pos.y, pos.z);
        }  
        else
        {
            tp.to = new Vector3(438.56f, pos.y, pos.z);
        }
        tp.duration = 0.1f;
        ispress = false;
        // The collider stays off during the tween so no press or click lands mid-move.
        box.enabled = false;
        tp.enabled = true;
    }
    void TweenPostionOver()
    {
        // Resets the drag state, re-enables the collider and stops the tween once the button has
        // settled.
        _pos = transform.localPosition;
        can_drap = false;
        box.enabled = true;
        tp.enabled = false;
    }
    void OnClick()
    {
        if (can_drap == false)
        {
            // Toggles the MiniChat window. Opening it blocks screen clicks, and closing it
            // re-allows them.
            if (UISystemManager.uiManager.transform.FindChild("MiniChat"))
            {
                Destroy(UISystemManager.uiManager.transform.FindChild("MiniChat").gameObject);
                UIManager.isClickScreen = true;
            }
            else
            {
                UIManager.CreateAssestUnique("UI/_Chat/MiniChat", "MiniChat", UISystemManager.uiManager.transform, GameLayer.UI);
                UIManager.isClickScreen = false;
            }
        }
    }
    void Update()
    {
        if (can_drap == true && ispress == true && transform.name == "chat")
        {
            Vector3 pos = Input.mousePosition;
            int width = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().w;
            int height = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().h;
            // Converts screen pixels to UI units around the centre. For a 1920-wide screen with w
            // = 960, mouse x 1440 becomes 480 px, then 240 units.
            pos.x -= Screen.width / 2f;
            pos.x *= width / (float)Screen.width;
            pos.y -= Screen.height / 2f;
            pos.y *= height / (float)Screen.height;
            pos.z = -525;
            transform.localPosition = pos;
        }
    }
}
