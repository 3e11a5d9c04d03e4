/*
 * Fills the labels of two child groups with fixed text; the groups are located by the names in
 * current and after. GLManager.LoadGZ_BG calls AssignmentDes right after it instantiates the
 * prefab that carries this component.
 */
using UnityEngine;
using LitJson;

public class GZManager : MonoBehaviour {

	public string current;
	
	public string after;
	
	public string cur_gz;
	
	public string cur_sw;
	
	public string cur_sx;
	
	public string cur_jb;
	
	
	public string aft_gz;

	public string aft_sw;
	
	public string aft_sx;
	
	public string aft_jb;	
	
	// Use this for initialization
	void Start () {
	}
	
	public void AssignmentDes(){
		Transform current_ = transform.FindChild(current);
		Transform after_ = transform.FindChild(after);
		// Only the two group objects are checked here; the label lookups below assume each named
		// child exists and has a UILabel.
		if(current_ == null || after_ == null){
			Debug.LogError("find gzmananer child is missing");
			return;
		}
		
		
		
		current_.FindChild(cur_gz).GetComponent<UILabel>().text = "LLL";
		current_.FindChild(cur_jb).GetComponent<UILabel>().text = "LLL";
		current_.FindChild(cur_sw).GetComponent<UILabel>().text = "LLL";
		current_.FindChild(cur_sx).GetComponent<UILabel>().text = "LLL";
		
		after_.FindChild(aft_gz).GetComponent<UILabel>().text = "LLL";
		after_.FindChild(aft_jb).GetComponent<UILabel>().text = "LLL";
		after_.FindChild(aft_sw).GetComponent<UILabel>().text = "LLL";
		after_.FindChild(aft_sx).GetComponent<UILabel>().text = "LLL";
		return;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
