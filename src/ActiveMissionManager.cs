/*
 * Fills the task screen from a server reply: the value and draw-count labels, up to six prize
 * slots, and four task lists shown one at a time. SetInfo is the entry point. Set_TaskList stores
 * the lists, and SetList rebuilds the visible rows from the template copy whenever a tab handler
 * picks another list. Now_List records the list on screen so that Set_RewardShow, called by a
 * row's reward button, can read that row's rewards.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class ActiveMissionManager : MonoBehaviour
{

	[SerializeField]
	private UILabel hyd_value;
	[SerializeField]
	private UILabel draw_times;
	[SerializeField]
	private UILabel drawDes;
	[SerializeField]
	private Transform presents;
	[SerializeField]
	private Transform task_list;
	[SerializeField]
	private Transform copy;
	[SerializeField]
	private UIAtlas item_atl;
	[SerializeField]
	private UIAtlas cailiao_atl;
	[SerializeField]
	private UIAtlas baoshi_atl;
	[SerializeField]
	private UIAtlas money_atl;

	private ISFSArray TaskList_Strong;
	private ISFSArray TaskList_Level;
	private ISFSArray TaskList_Assets;
	private ISFSArray TaskList_Reputation;
	private ISFSArray Now_List;
	[SerializeField]
	private Transform PresentShow;

	/// <summary>
	/// Captured in Start so Clear_List can restore the list's scroll position and clip range before
	/// each rebuild.
	/// </summary>
	private Vector3 tx_tran_pos;
	private Vector4 tx_clip_pos;

	[SerializeField]
	private UITexture warmming;

	private void Start ()
	{
		tx_tran_pos = task_list.localPosition;
		tx_clip_pos = task_list.GetComponent <UIPanel> ().clipRange;
	}

	public void SetInfo (ISFSObject result)
	{
		//设置个人活跃度显示及可抽奖次数
		Set_ValeInfo (result);
		//设置奖励部分
		ISFSArray rewards = result.GetSFSArray ("lotteryReward");
		Set_Present (rewards);
		string message = result.GetUtfString ("finalLotteryRewardTips");
		// A non-empty tip ends the draw: the shared running flag is cleared so the draw button
		// works again, and the tip is shown as a warning.
		if (message != string.Empty) {
			Lucky_drawManager.running = false;
			UISystemManager.uiManager.Load_Tx_Warming (message, 1);			
		}
	}


	private void Set_ValeInfo (ISFSObject result)
	{
		int hyd_val = result.GetInt ("myDailyTaskActiveNum");
		hyd_value.text = hyd_val.ToString ();
		
		int times = result.GetInt ("lotteryCount");
		// The warning texture shows only while draws remain; with 3 left, the label reads x3.
		warmming.enabled = times > 0 ? true : false;
		draw_times.text = "x" + times;
		
		drawDes.text = "[6C6C6C]" + result.GetUtfString ("lotteryTips");
		
		ISFSObject list = result.GetSFSObject ("activiteTaskList");
		Set_TaskList (list);
	}

	private void SetDrawTime (int times)
	{
		warmming.enabled = times > 0 ? true : false;
		draw_times.text = "x" + times;
	}
	
	private void Set_Present (ISFSArray rewards)
	{
		// Fills slots reward0 to reward5. With four rewards, slots 0 to 3 are set and the loop
		// returns at i = 4, leaving slots 4 and 5 as they were.
		for (int i =0; i<6; i++) {
			if (rewards.Count <= i) {
				Debug.Log ("獎勵不足6個");
				return;
			}
			
			ISFSObject info = rewards.GetSFSObject (i);
			string name = info.GetUtfString ("toolIndexName");
			Transform target = presents.FindChild ("reward" + i);

			// Currency names double as sprite names; any other name is looked up in toolinfo and
			// replaced by that tool's tu_name.
			switch (name) {
			case "ration":
			case "assets":
			case "gold":
			case "jianghun":
			case "reputation":
			case "experience":
				break;
			default :
				Tools k = _System.dateBase.toolinfo [name] as Tools;
				name = k.tu_name;
				break;
			}

			UISprite tu = target.FindChild ("icon").GetComponent<UISprite> ();
			
			Set_Atl (tu, name);
			
			tu.enabled = true;
			
			UILabel lb = target.FindChild ("Label").GetComponent<UILabel> ();
			lb.text = info.GetUtfString ("toolName");
		}
	}

	private void Set_Atl (UISprite sp, string name)
	{
		// Keeps the current atlas if it has the name, or else takes the first of the item,
		// cailiao, baoshi and money atlases that does; if none does, only the sprite name changes.
		if (sp.atlas.GetSprite (name) == null) {
			if (item_atl.GetSprite (name) != null) {
				sp.atlas = item_atl;
			} else if (cailiao_atl.GetSprite (name) != null) {
				sp.atlas = cailiao_atl;
			} else if (baoshi_atl.GetSprite (name) != null) {
				sp.atlas = baoshi_atl;
			} else if (money_atl.GetSprite (name) != null) {
				sp.atlas = money_atl;
			}
		}
		sp.spriteName = name;
	}
	
	private void Set_TaskList (ISFSObject result)
	{
		int ln = result.Size ();
		// Reads keys 1 to 4 into the four category fields. The size check only logs (with ln of 2
		// it logs just at i = 3), and every key is still read.
		for (int i =0; i<4; i++) {
			if (i > ln) {
				Debug.Log("任務列表只有" + ln + "個");
			}
			switch (i) {
			case 0://强化
				TaskList_Strong = result.GetSFSArray ((i + 1).ToString ());
				
				break;
			case 1://等级				
				TaskList_Level = result.GetSFSArray ((i + 1).ToString ());
				
				break;
			case 2://声望				
				TaskList_Reputation = result.GetSFSArray ((i + 1).ToString ());
				break;
			case 3://资产				
				TaskList_Assets = result.GetSFSArray ((i + 1).ToString ());
				break;
			}
		}
		StartCoroutine (SetList (TaskList_Strong));
	}

	private IEnumerator SetList (ISFSArray list)
	{
		// Clear_List runs at once, and yielding its result waits one frame, so the rows it
		// destroys are gone before new rows are added and the grid repositions.
		yield return Clear_List ();
		

		Now_List = list;
		Transform tran = copy;
		int count = list.Count;
		for (int i = 0; i<count; i++) {

			// Row 0 reuses the template copy itself. Later rows are clones placed under the same
			// parent with its position and scale, and UIGrid.Reposition lays them all out at the
			// end.
			if (i != 0) {
				GameObject small = Instantiate (copy.gameObject) as GameObject;
				tran = small.transform;
				tran.parent = copy.parent;
				tran.localPosition = copy.localPosition;
				tran.localScale = copy.localScale;
			} else {
				UISystemManager.uiManager.set_enable (copy, true, true);
			}

			ISFSObject temp = list.GetSFSObject (i);
			tran.FindChild ("hyd").GetComponent<UILabel> ().text = MutliLanguage.GetText ("huoyuedu_text_huoyuedu", temp.GetInt ("rewardActiveNum").ToString ());
			tran.FindChild ("reward").GetComponent<ActiveMissionClick> ().rewardid = i;
			string iconname = temp.GetUtfString ("taskIcon");
			UISprite icon = tran.FindChild ("icon").GetComponent<UISprite> ();
			icon.spriteName = iconname;
			icon.transform.GetComponent<ActiveMissionClick> ().jumpType = iconname;
			icon.enabled = true;
			tran.FindChild ("tip").GetComponent<UILabel> ().text = temp.GetUtfString ("taskDesc");
			UILabel target = tran.FindChild ("target").GetComponent<UILabel> ();
			ISFSArray finishCondition = temp.GetSFSArray ("finishCondition");
			string _target = string.Empty;
			for (int j =0; j<finishCondition.Count; j++) {
				ISFSObject finished = finishCondition.GetSFSObject (j);
				string des = finished.GetUtfString ("desc");
				int requireCount = finished.GetInt ("requireCount");
				int finishedCount = finished.GetInt ("finishedCount");
				// A met condition is drawn green and also turns the row's hyd label green; a
				// condition with 3 of 5 done adds desc(3/5). Conditions are joined with no
				// separator.
				if (finishedCount >= requireCount) {
					des = "[00CC00]" + des + "(" + finishedCount + "/" + requireCount + ")[-]";
					tran.FindChild ("hyd").GetComponent<UILabel> ().text = "[00CC00]"+ tran.FindChild ("hyd").GetComponent<UILabel> ().text+"[-]";

				} else {
					des = des + "(" + finishedCount + "/" + requireCount + ")";
				}
				_target += des;

			}
			target.text = _target;
			int taskState = temp.GetInt ("taskState");
			UISprite done = tran.FindChild ("done").GetComponent<UISprite> ();
			if (taskState == 2) {
				done.enabled = true;
			} else {
				done.enabled = false;
			}
		}
		
		
		task_list.GetComponent<UIGrid>().Reposition();
	}


	private bool Clear_List ()
	{
		task_list.localPosition = tx_tran_pos;
		task_list.GetComponent<UIPanel>().clipRange = tx_clip_pos;
		
		// Destroys children from the last down to index 1, keeping only the child at index 0,
		// which the reuse of copy as row 0 relies on.
		for (int i = task_list.childCount; i>1; i--) {
			Destroy (task_list.GetChild (i - 1).gameObject);
			
		}
		return true;
	}



	private void click_strong ()
	{
		StartCoroutine (SetList (TaskList_Strong));
	}

	private void click_assets ()
	{
		StartCoroutine (SetList (TaskList_Assets));
	}

	private void click_level ()
	{
		StartCoroutine (SetList (TaskList_Level));
	}

	private void click_reputation ()
	{
		StartCoroutine (SetList (TaskList_Reputation));
	}


	private void Set_RewardShow (int num)
	{
		Debug.Log ("sdf");
		// num is the reward button's row index, so Now_List must still be the list that built
		// those rows.
		ISFSArray reward = Now_List.GetSFSObject (num).GetSFSArray ("finishReward");
		int taskState = Now_List.GetSFSObject (num).GetInt ("taskState");
		 
		string giftTxt = string.Empty;
		int count = reward.Count;
		// Each reward is appended to giftTxt on its own line; the label shows them all.
		for (int i =0; i<count; i++) {
			if (i > 0) {
				giftTxt += "\n";			
			}
			ISFSObject info = reward.GetSFSObject (i);
			string name = string.Empty;
			string type = info.GetUtfString ("type");
			// Currency types use a localised name and tool uses fullName from toolinfo. Any other
			// type leaves the name empty, giving a line such as " x5".
			switch (type) {
			case "ration":
				name = MutliLanguage.GetText ("comm_money_junliang");
				break;
			case "assets":
				name = MutliLanguage.GetText ("comm_money_assets");
				break;
			case "gold":
				name = MutliLanguage.GetText ("comm_money_gold");
				break;
			case "jianghun":
				name = MutliLanguage.GetText ("comm_money_jianghun");
				break;
			case "reputation":
				name = MutliLanguage.GetText ("comm_money_reputation");
				break;
			case "experience":
				name = MutliLanguage.GetText ("comm_experience");
				break;
			case "tool":			
				Debug.Log (info.GetUtfString ("indexName"));

				Tools t = _System.dateBase.toolinfo [info.GetUtfString ("indexName")] as Tools;
				name = t.fullName;
				break;
			}
			giftTxt += name + " x" + info.GetInt ("value");
			if (taskState == 2 && i == count - 1) {
				giftTxt += "\n[00aeef]" + MutliLanguage.GetText ("huoyuedu_text_reward_have_been_auto_receive") + "[-]";
			}
			PresentShow.FindChild ("Reward").GetComponent<UILabel> ().text = giftTxt;
		}

		// Restarting by name resets the 2 second display if rewards are shown again before it
		// ends; a string StopCoroutine only stops coroutines started by that name.
		StopCoroutine ("presentShow");
		
		StartCoroutine ("presentShow");

	}

	IEnumerator presentShow ()
	{
		UISystemManager.uiManager.set_enable (PresentShow, true, true);
		yield return new WaitForSeconds (2f);
		
		UISystemManager.uiManager.set_enable (PresentShow, false, true);
	}

	private void GetDrawNum (int num)
	{
		// Passes a draw result to DrawEvent on the Choosed child, where Lucky_drawManager starts
		// the animation toward that slot.
		transform.FindChild ("Choosed").SendMessage ("DrawEvent", num);
	}


}
