/*
 * Fills the rank activity panel's time and rule labels from a server reply and stores isActOn in a
 * public field that other code can read; Start renames the object to Rank_activity_UI.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Rank_Activity : MonoBehaviour {

	[SerializeField] UILabel start_time;
	[SerializeField] UILabel con_time;
	[SerializeField] UILabel rule;
	public bool isActOn;
	// Use this for initialization
	void Start () {
		transform.name = "Rank_activity_UI";
	}
	
	public void Set_info(ISFSObject result)
	{
		string _rule = result.GetUtfString("rule");
		string time = result.GetUtfString("time");
		Debug.Log (result.ContainsKey("isActOn"));
		isActOn = result.GetBool("isActOn");
		string l_time = result.GetUtfString("lastTime");
		start_time.text = time;
		con_time.text = l_time;
		rule.text = _rule;

	}
}
