using UnityEngine;

public class DestorySelf : MonoBehaviour {
	[SerializeField]
	private GameObject obj;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroying this GameObject removes its children and this component; removal happens after
	/// the current frame's update.
	/// </summary>
	void Destoryself()
	{
		Destroy(transform.gameObject);
		


	}
	void DestoryObg()
	{
		// Fails when obj is unassigned in the Inspector; destroying obj also removes its children.
		Destroy(obj.gameObject);


	
	}
}
