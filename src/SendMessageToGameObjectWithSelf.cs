/*
 * On a click, calls ReceiveFunction on send with this object's name as the argument; nothing is
 * sent when send is unset or the name is empty.
 */
using UnityEngine;

public class SendMessageToGameObjectWithSelf : MonoBehaviour
{

    [SerializeField]
    private GameObject send;
    [SerializeField]
    private string ReceiveFunction;
    static float time = 0;

    void OnClick()
    {
        if (send == null || ReceiveFunction == string.Empty)
            return;
         
            time = Time.time;
            if (send != null)
            {
                send.SendMessage(ReceiveFunction, name);
            } 
    }
}
