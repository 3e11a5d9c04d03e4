/*
 * Caches its own transform in onself when the object starts.
 */
using UnityEngine;

public class RoleShadow : MonoBehaviour {

    Transform onself;
	void Start () {
        onself = transform;
	}
    public void CreateTran()
    {
    }
}
