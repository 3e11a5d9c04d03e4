/*
 * Loads a prefab from Resources at path, attaches it as a child of this object and has its
 * GZManager fill that prefab's labels. Separately, AssignmentDes fills five child labels with
 * fixed text, finding each by a name held in the string fields.
 */
using UnityEngine;
using LitJson;

public class GLManager : MonoBehaviour {
	
	public string path;
	
	public string gz_gz;
	
	public string gz_sw;
	
	public string lq_jb;
	
	public string qz_jb;
	
	public string sm_;
	
	public void LoadGZ_BG(){
		GameObject tmpload = Resources.Load(path) as GameObject;
		GameObject tmp = Instantiate(tmpload) as GameObject;
		tmp.transform.parent = transform;
		// The clone takes the prefab's name, so it does not keep the "(Clone)" suffix Unity adds
		// to instantiated objects.
		tmp.name = tmpload.name;
		tmp.transform.localPosition = new Vector3(0,0,-15);
		tmp.transform.localScale = Vector3.one;
		tmp.GetComponent<GZManager>().AssignmentDes();
	}
	
	public void AssignmentDes(){
		
		Transform a = transform.FindChild(gz_gz);
		Transform b = transform.FindChild(gz_sw);
		Transform c = transform.FindChild(lq_jb);
		Transform d = transform.FindChild(qz_jb);
		
		Transform f = transform.FindChild(sm_);
		
		if(a==null || b== null || c == null || d == null || f == null){
			Debug.LogError("--find glmanager child fiad-");
		}
		
		a.GetComponent<UILabel>().text = "XXXXX";
		b.GetComponent<UILabel>().text = "XXXXX";
		c.GetComponent<UILabel>().text = "XXXXX";
		d.GetComponent<UILabel>().text = "XXXXX";
		f.GetComponent<UILabel>().text = "XXXXX";
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
