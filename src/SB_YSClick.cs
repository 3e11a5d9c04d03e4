using UnityEngine;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
/// <summary>
/// An empty behaviour with no fields or logic.
/// </summary>
public class SB_YSClick : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
