using UnityEngine;

public class Loading_Game : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{

	}
	void Start () {
		// Immediately loads the "Selsaren" scene.
		Application.LoadLevel ("Selsaren");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
