/*
 * On a click, sends ReceiveFunction to send with this object's name as the argument, so one
 * receiver can tell buttons apart; SetSender and SetFunction change both at runtime.
 */
using UnityEngine;

public class SendMessageToGameObject : MonoBehaviour
{

    [SerializeField]
    private GameObject send;
    [SerializeField]
    private string ReceiveFunction;
    static float time = 0;

    public void SetSender(GameObject obj)
    {
        send = obj;
    }
    public void SetFunction(string fun)
    {
        ReceiveFunction = fun;
    }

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
