/*
 * Reveals show_string in label one character at a time, every 0.1 seconds. When the reveal
 * finishes it sends "show_btn" to this object to show go_btn. It also starts a five-second timer
 * that calls OnClick on go_btn. In Start the reveal only begins for an object named "Story_ui0";
 * on other objects it starts through show_story2 or click_skip.
 */
using UnityEngine;
using System.Collections;

public class Story_manager : MonoBehaviour {
	public Transform skip;
	public Transform take2;
	public Transform story_temp,tx;
	public string show_string;
	public UILabel  label;
	public Transform go_btn;
	public string tran_name;
	void Start () {
        tran_name = this.transform.name;
		LoadRes.isLoadingComplete = true;
	    if (transform.name =="Story_ui0")
	    {
	        start_show();
	    }
	}
	void go_on () {
		UISystemManager.uiManager.set_enable (skip, false);
		UISystemManager.uiManager.set_enable (take2, true,false);
		start_show ();
	}
	/// <summary>
	/// Skipping stops the colour tween on tx, sets its sprite to opaque white, destroys story_temp,
	/// and then plays the story again with take2 enabled.
	/// </summary>
	public  void click_skip () {
		TweenColor colo = tx.GetComponent<TweenColor> ();
		colo.enabled = false;
		tx.GetComponent <UISprite>().color = new Color (1, 1, 1, 1);
		Destroy (story_temp.gameObject);
		go_on ();
		
	}
	void show_btn() {
		UISystemManager.uiManager.set_enable (go_btn,true,true);
	}
	public void show_story2() {
		UISystemManager.uiManager.set_enable (take2,true,false);
		start_show ();
	}
	public void start_show () {
		StartCoroutine (string_show (0, show_string, 0.1f,label,transform,"show_btn"));
	}
	/// <summary>
	/// Each step shows tx up to cur characters, waits wait_time, and then starts a new coroutine
	/// for cur+1, so a reveal is a chain of coroutines rather than a loop.
	/// </summary>
	IEnumerator string_show(int cur,string tx,float wait_time,UILabel tex,Transform tran,string methodName)
	{
		string show_tx=string.Empty;
		int count = tx.Length;
		// Everything up to and including the first "n" is shown at once. For "abnxyz", say_cur is
		// 2, so the first frame shows "abn", and the reveal ends once cur reaches 6. If there is
		// no "n", say_cur is -1 and the reveal starts from nothing.
		int say_cur=tx.IndexOf("n");
		if (cur < say_cur) {
			cur = say_cur+1;		
		}	
		show_tx = tx.Substring (0, cur);
		tex.text =show_tx;		
		// An empty tx ends at once, because cur 0 equals the length 0.
		if (cur == count) {
			StartCoroutine(time_mothen());

			tran.SendMessage(methodName);
			yield break;
		}
		
		yield return new WaitForSeconds(wait_time);
		StartCoroutine (string_show(cur + 1, tx, wait_time,tex,tran,methodName));
		
	}
    IEnumerator time_mothen()
    {
       // The panel is looked up only before the five-second wait, not after it.
       if (UISystemManager.uiManager.transform.FindChild(tran_name) == null)
       {
           yield break;
       }
        yield return new WaitForSeconds(5f);
        go_btn.GetComponent<story_click>().OnClick();
        yield break;
    }
}
