/*
 * Exposes a static int state, initially 0; Start and Update are empty.
 */
using UnityEngine;

public class IosSdkReceiver : MonoBehaviour
{
    public static int state = 0;

    void Start()
    {

    }


    void Update()
    {

    }
}
