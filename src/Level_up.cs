/*
 * Plays a level-up effect, or, while BattlerUI exists under the UI root, sets
 * _System.gamedate.level_up and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Level_up : MonoBehaviour
{
	private int i;
	public static int showtime=0;
	
	public	IEnumerator level_effect()
	{
	
		if(UISystemManager.uiManager.transform.FindChild("BattlerUI"))
		{
			_System.gamedate.level_up=true;
		Destroy(this.gameObject);
		}	
				else
				{
					yield return new WaitForFixedUpdate();
		
						// Each pass waits one fixed step and then starts this coroutine again, so
						// the sound plays once, when i reaches 50.
						if(i==50)
						{
							_System.music_manager.Play_effect(music_name.levelup,1,music_name.levelup);
						}
						i++;
						
					StartCoroutine(level_effect());
				}
		
	}
	private void destory()
	{
		showtime=0;
		_System.gamedate.level_up=false;
		Destroy(this.gameObject);
	}
	// Use this for initialization
	void Start ()
	{
		showtime++;
		// On the third Start since the last reset (showtime 3), the counter is reset and the
		// effect is skipped.
		if(showtime>2)
		{
		_System.gamedate.level_up=false;
		showtime=0;
		Debug.Log("inlevelupfail");
		Destroy(this.gameObject);
		return;
		}
	
		if(UISystemManager.uiManager.transform.FindChild("BattlerUI"))
		{
		_System.gamedate.level_up=true;
		Debug.Log("inlevelup");
		Destroy(this.gameObject);
		return;
		}
		StartCoroutine(level_effect());
		
		
			}
}
