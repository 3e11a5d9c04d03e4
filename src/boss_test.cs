/*
 * Drives this object with the arrow keys. After it touches a trigger not named item, its forward
 * and back motion reverses at a faster rate. Dropped items it touches are claimed by sending their
 * index name and count to the server, and then destroyed.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class boss_test : MonoBehaviour
{
	private int type = 1;
	private string act = "go";
	
	private void Start ()
	{
		
	}
	
	IEnumerator play_an ()
	{
		// Plays idle four times at 1.5 s intervals, then idle0 after 2 s, and restarts itself by
		// name.
		if (type < 5) {

			yield return new WaitForSeconds (1.5f);
			transform.GetComponent<Animation> ().Play ("idle", AnimationPlayMode.Mix);
			type ++;
		} else {
			yield return new WaitForSeconds (2f);
			transform.GetComponent<Animation> ().Play ("idle0", AnimationPlayMode.Mix);
			type = 1;
		}
		StartCoroutine ("play_an");
			
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.UpArrow)) {
			// While act is stop, the up and down keys move the opposite way at 8 units per second
			// instead of 5.
			if (act == "go") {
				transform.Translate (Vector3.forward * Time.deltaTime * 5);
			} else {
				transform.Translate (Vector3.forward * Time.deltaTime * -8);
			}
		} else if (Input.GetKey (KeyCode.DownArrow)) {
			if (act == "go") {
				transform.Translate (Vector3.back * (Time.deltaTime * 5));
			} else {
				transform.Translate (Vector3.back * (Time.deltaTime * -8));
			}
		}

		if (Input.GetKey (KeyCode.LeftArrow)) {
			transform.Rotate (Vector3.down * Time.deltaTime * 50);
		} else if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Rotate (Vector3.up * Time.deltaTime * 50);
		}
	}
	
	private void OnTriggerEnter (Collider otherObject)
	{
		Debug.Log (otherObject.transform.name);
		if (otherObject.transform.name == "item") { 
			hit_item (otherObject.transform);
		} else {
			act = "stop";
		}
	}
	
	private void OnTriggerExit ()
	{
		// Any trigger exit restores normal motion.
		if (act == "stop") {
			act = "go";
		}
	}

	void hit_item (Transform tran)
	{
		SFSObject data = new SFSObject ();
		// Reads the item's DropDownItemAttribute, so every object named item is expected to carry
		// one.
		DropDownItemAttribute att = tran.GetComponent<DropDownItemAttribute> ();
		data.PutUtfString ("toolIndexName", att.item.indexName);
		data.PutInt ("count", att.item.count);
		_System.netWorld.Sendqestion ("LuckyTree.getDropDownReward", data,false);
		Object.Destroy (tran.gameObject);
	}

	void move_back ()
	{
		Debug.Log ("in");
		if (Input.GetKey (KeyCode.UpArrow)) {
			Debug.Log ("in");
			transform.Translate (Vector3.forward * Time.deltaTime * -5);
		} else if (Input.GetKey (KeyCode.DownArrow)) {
			Debug.Log ("in");
			transform.Translate (Vector3.back * (Time.deltaTime * -5));
		}
	}

}
