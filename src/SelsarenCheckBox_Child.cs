/*
 * One option of a single-choice group. It registers with its panel at start, and when selected it
 * shows its shows objects and hides its hides objects, the reverse otherwise. On click it asks the
 * panel to select it, and the panel then calls receive_p on every registered option.
 */
using UnityEngine;

public class SelsarenCheckBox_Child : MonoBehaviour {
	[SerializeField]
	private Transform[] shows;
	[SerializeField]
	private Transform[] hides;
	private bool show;
	public int num;
	[SerializeField]
	private SelsarenCheckBox_Panel cb_p;
	
	[SerializeField]
	private string Handle;
	// Use this for initialization
	void Start () {
		cb_p.set_childs(this.transform);
		if(num == cb_p.first_num)
		{
			Set_Show();
		}
		else
		{
			Set_Hide();
		}
		
	}
	
	void receive_p()
	{
		if(num == cb_p.choose_num)
		{
			Set_Show();
		}
		else
		{
			Set_Hide();
		}
	}
	
	void OnClick()
	{
		// Clicking the option already shown does nothing, so Handle is not resent.
		if(!show)
		{
			cb_p.Set_Choose(num,Handle);
			
		}
	}
	
	void Set_Show()
	{
		// An empty hides array logs and returns before any shows are activated and before show is
		// set.
		if(hides.Length == 0)
		{
			Debug.LogError("hides is null");
			return;
		}
		for(int i = 0;i <hides.Length ;i ++)
		{
			hides[i].gameObject.SetActiveRecursively(false);
		}
		
		
		if(shows.Length == 0)
		{
			Debug.LogError("shows is null");
			return;
		}
		for(int i = 0;i <shows.Length ;i ++)
		{
			shows[i].gameObject.SetActiveRecursively(true);
		}
		
		show = true;
	}
	
	void Set_Hide()
	{
		
		
		if(shows.Length == 0)
		{
			Debug.LogError("shows is null");
			return;
		}
		for(int i = 0;i <shows.Length ;i ++)
		{
			shows[i].gameObject.SetActiveRecursively(false);
		}
		
		if(hides.Length == 0)
		{
			Debug.LogError("hides is null");
			return;
		}
		
		for(int i = 0;i <hides.Length ;i ++)
		{
			hides[i].gameObject.SetActiveRecursively(true);
		}
		
		show = false;
	}
}
