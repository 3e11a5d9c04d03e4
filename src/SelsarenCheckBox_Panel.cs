/*
 * Holds the selected option number for a group of SelsarenCheckBox_Child options that register
 * themselves. On a choice it tells each option to refresh and sends an optional handler to its own
 * object.
 */
using UnityEngine;

public class SelsarenCheckBox_Panel : MonoBehaviour {
	public int first_num;
	public int choose_num;
	public Transform[] childs;
	// Use this for initialization
	void Start () {
		choose_num = first_num;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void set_childs(Transform p_c)
	{
		Transform[] ts = new Transform[childs.Length +1];
		for(int i = 0;i < ts.Length - 1;i ++)
		{
			ts[i] = childs[i];
		}
		ts[childs.Length] = p_c;
		childs = ts;
	}
	
	public void Set_Choose(int num,string Handle)
	{
		choose_num = num;
		
		for(int i = 0;i < childs.Length ;i ++)
		{
			childs[i].SendMessage("receive_p");
		}
		
		if(Handle != string.Empty)
		{
			this.transform.SendMessage(Handle);
		}
	}
}
