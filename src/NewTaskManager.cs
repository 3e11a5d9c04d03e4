/*
 * Its private Destroy() removes this component's whole GameObject.
 */
using UnityEngine;

public class NewTaskManager : MonoBehaviour 
{
    private void Destroy()
    {
        Destroy(transform.gameObject);
    }
}
