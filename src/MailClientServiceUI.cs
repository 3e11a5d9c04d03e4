/*
 * Component with empty Start and Update hooks.
 */
using UnityEngine;

public class MailClientServiceUI : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
