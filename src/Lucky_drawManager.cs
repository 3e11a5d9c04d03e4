/*
 * Animates a marker hopping across the children of Jump_p until it stops on a chosen slot.
 * DrawEvent or Test_Draw sets that slot and calls Set_Jump, which refuses while the static running
 * flag is set, clears old highlights and starts jump_go; the stop sends the final reward request.
 * running is also read by ActiveMissionClick and cleared by ActiveMissionManager.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;


public class Lucky_drawManager : MonoBehaviour
{

	[SerializeField]
	private Transform Jump_p;

	public Transform[] jump_target;

	[SerializeField]
	private int start_num;
	[SerializeField]
	private int jump_round;
	[SerializeField]
	private int jump_overTarget;
	
	private int jumped_rounds;

	private void Start ()
	{
		Set_target ();
	}

	private void Set_target ()
	{
		if (Jump_p == null) {
			Debug.LogError ("Jump_p is null");
			return;
		}
		
		int count = Jump_p.childCount;
		jump_target = new Transform[count];
		for (int i = 0; i < count; i++) {
			jump_target [i] = Jump_p.GetChild (i);
		}
	}

	private void Test_Draw ()
	{
		jump_overTarget = Random.Range (0, 6);
		Set_Jump (start_num, 0.01f);
	}


	private void DrawEvent (int target)
	{
		Debug.Log (target);
		jump_overTarget = target;
		Set_Jump (1, 0.01f);
	}

	private void Set_Jump (int num, float speed)
	{
		if (running) {
			Debug.LogError ("lucky_draw running");
			return;
		}
		
		GetComponent<UISprite> ().enabled = true;
		jumped_rounds = jump_round;
		for (int i =0; i<jump_target.Length; i++) {
			jump_target [i].GetComponent<TweenScale> ().enabled = false;
			jump_target [i].localScale = Vector3.one;
		}

		if (num < jump_target.Length) {
			running = true;
			StartCoroutine (jump_go (num, speed));
		} else {
			running = true;
			StartCoroutine (jump_go (jump_target.Length - 1, speed));
			Debug.LogError ("out of jump_target");
		}
	}

	public static bool running = false;
	
	private IEnumerator jump_go (int num, float speed)
	{
		Vector3 pos = Jump_p.localPosition;
		pos += jump_target [num].localPosition;
		transform.localPosition = pos;
		// The marker stops only once the wait exceeds 0.5 s. From 0.01 the wait doubles to 0.02,
		// 0.04, 0.08, 0.16, 0.32 and 0.64, so it halts on the target during the sixth slowed lap.
		if (speed > 0.5 && num == jump_overTarget) {
			running = false;
			_System.netWorld.SendQuestionScenceInfo ("Task.getFinalLotteryReward", false, true);
			TweenScale t = jump_target [num].GetComponent<TweenScale> ();
			t.enabled = true;
			yield break;
		}
		
		yield return new WaitForSeconds (speed);
		// Each step starts the next as a new coroutine. Wrapping past the last slot uses up a lap,
		// and after jump_round laps each wrap doubles the wait.
		if (num < jump_target.Length - 1) {
			
			StartCoroutine (jump_go (++num, speed));
		} else if (jumped_rounds > 0) {
			jumped_rounds--;
			
			StartCoroutine (jump_go (0, speed));
		} else {
			
			StartCoroutine (jump_go (0, speed * 2));
		}
	}
	private void send_chat (int num)
	{
		string contents = string.Empty;
		// Chooses one of seven fixed chat strings for num 0 to 6; any other num sends empty
		// content on channel 2.
		switch (num) {
		case 0:
			contents = "gmcmd:assets+1";
			break;
		case 1:
			contents = "gmcmd:assets+1000000";
			break;
		case 2:
			contents = "gmcmd:gold+1000000";
			break;
		case 3:
			contents = "gmcmd:reputation+1000000";
			break;
		case 4:
			contents = "gmcmd:assets+1000000,reputation+1000000,jianghun+1000000,gold+1000000";
			break;
		case 5:
			contents = "gmcmd:gold+1";
			break;
		case 6:
			contents = "gmcmd:jianghun+1000000";
			break;
		}
		SFSObject data = new SFSObject ();
		data.PutInt ("channel", 2);
		data.PutUtfString ("content", contents);
		_System.netWorld.Sendqestion ("Chat.chat", data,false);
		
		_System.music_manager.Play_effect (music_name.levelup, 1f, music_name.none);
	}


}
