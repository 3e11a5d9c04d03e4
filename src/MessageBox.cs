/*
 * Handles the buttons of a message dialog. Each button named Confirm_Btn or Cancel_Btn carries
 * this component and, on click, sends its handler name to the set receiver, or without one to the
 * dialog's parent, then destroys the dialog. The dialog root's own instance only routes
 * SetConfirmEventHandler and SetCancelEventHandler into those button instances.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

    public enum BTN_TYPE
    {
        OK,
        OKCANCEL,
        YES,
        YESNO,
        YESNOCALCEL
    };

    public enum CHECK_TYPE
    {
        SHOW,
        NOTSHOW
    }

    public Transform receiver;
    public string confirmEventHandler = "OnTipsDialgConfirmEvent";
    public string cancelEventHandler = "OnTipsDialgCancelEvent";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        string sendername = transform.name;
        switch (sendername)
        {
            case "Confirm_Btn":
                // The handler name "close" destroys the dialog without sending any message and
                // skips the asset unload below.
                if (confirmEventHandler == "close")
                {
                    Destroy(transform.parent.gameObject);
                    return;
                }
                // transform.parent is the dialog, so the fallback receiver is the object that
                // holds the dialog.
                if (receiver == null)
                    transform.parent.parent.SendMessage(confirmEventHandler, null, SendMessageOptions.DontRequireReceiver);
                else
                    receiver.SendMessage(confirmEventHandler, null, SendMessageOptions.DontRequireReceiver);
                break;
            case "Cancel_Btn":
                if (receiver == null)
                {
                    transform.parent.parent.SendMessage(cancelEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    receiver.SendMessage(cancelEventHandler, null, SendMessageOptions.DontRequireReceiver);
                }
                break;
            default: break;
        }
        // Runs for every sender name except the close case, including names that match neither
        // button.
        Destroy(transform.parent.gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void SetConfirmEventHandler(Transform receiver, string handler)
    {
        // Does nothing if the dialog has no Confirm_Btn child.
        if (transform.FindChild("Confirm_Btn"))
        {
            transform.FindChild("Confirm_Btn").GetComponent<MessageBox>().confirmEventHandler = handler;
            transform.FindChild("Confirm_Btn").GetComponent<MessageBox>().receiver = receiver;
        }
    }

    public void SetCancelEventHandler(Transform receiver, string handler)
    {
        if (transform.FindChild("Cancel_Btn"))
        {
            transform.FindChild("Cancel_Btn").GetComponent<MessageBox>().cancelEventHandler = handler;
            transform.FindChild("Cancel_Btn").GetComponent<MessageBox>().receiver = receiver;
        }
    }
}
