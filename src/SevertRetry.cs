using UnityEngine;

/// <summary>
/// Both methods are empty.
/// </summary>
public class SevertRetry : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
