/*
 * Drives the panel shown to a player with no legion, switching between the join-list and
 * applied-list children found by their configured names. It hands legion lists to the JoinManager
 * or HasAppliedUI below it. It also refreshes the apply button for a chosen legion from the parent
 * ArmyGroup's applied ids. When the player must wait before joining, it runs a one-second cooldown
 * countdown. Search results arrive as an SFS object and are converted into the same entries the
 * join list uses; Start must run before any lookup, because it sets onself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class NoArmyGroup : MonoBehaviour {
	private Transform onself;
	public string HasApplied;
	public string CreateJoin;
	public string Join;
	public string HasAppliedUI;
	[SerializeField] private UILabel cooldown;
	/// <summary>
	/// Holds the remaining cooldown seconds; a nonzero value means a countdown is already running.
	/// </summary>
	private int cooltime;
	public Transform GetChild(string _childName){
		return onself.FindChild(_childName);
	}
	void Start () {
		onself = transform;
	}
	public void SetJoinList(List<CgetLegionInfoList> _list){
		Transform jo = GetChild(Join);
		if(jo==null){
			UnityEngine.Debug.LogError("NoArmyGroup/SetJoinList()/jo is null");
			return;
		}
		JoinManager joma = jo.GetComponent<JoinManager>();
		joma.SetArmyGroupList(_list);
		//冷卻時間
		int t = UISystemManager.uiManager.army.my_cooldown_time;
		if(t > 0){
			UISystemManager.uiManager.set_enable(cooldown.transform.parent,true,true);
			// A running countdown is not restarted, so repeated list refreshes do not start
			// parallel timers.
			if(cooltime != 0){
				return;
			}
			cooltime = t;
			StartCoroutine(time_go());
		}
	}
	public void SetApplyJoinType(int _id){
		Transform jo = GetChild(Join);
		if(jo==null){
			UnityEngine.Debug.LogError("NoArmyGroup/SetJoinList()/jo is null");
			return;
		}
		JoinManager joma = jo.GetComponent<JoinManager>();
		ArmyGroup ar = onself.parent.GetComponent<ArmyGroup>();
		// A true result, meaning the legion is already in ApplyLegionId, greys out the apply
		// button.
		joma.SetApplyJoinType(ar.ApplyLegionId.Contains(_id));
	}
	public void SetJoinList(List<CgetMyLegionApplyList> _list){
		Transform jo = GetChild(HasAppliedUI);
		if(jo==null){
			UnityEngine.Debug.LogError("NoArmyGroup/SetJoinList()/ha is null");
			return;
		}
		HasAppliedUI joma = jo.GetComponent<HasAppliedUI>();
		joma.SetHasAppliedList(_list);
	}
	public void DeleteArmy(int _id){
		Transform jo = GetChild(HasAppliedUI);
		if(jo==null){
			UnityEngine.Debug.LogError("NoArmyGroup/DeleteArmy()/ha is null");
			return;
		}
		HasAppliedUI joma = jo.GetComponent<HasAppliedUI>();
		joma.DeleteArmy(_id);
		
	}
	private IEnumerator time_go(){
		// Shows the value first, then waits and decrements. Below 1, the cooldown display is
		// hidden and the chain stops, leaving cooltime at 0 so that a later refresh can restart
		// it.
		cooldown.text = int_to_time(cooltime,true);
		yield return new WaitForSeconds(1);
		cooltime --;
		if(cooltime < 1){
			UISystemManager.uiManager.set_enable(cooldown.transform.parent,false,true);
			yield break;
		}
		StartCoroutine(time_go());
	}
	private string int_to_time(int time,bool hours){
		string str = string.Empty;
		int SS = 0;
		int mm = 0;
		if(hours){
			// With hours, the string is built as HH:MM:SS from right to left. For 3725, the
			// seconds give :05, then 62 minutes mod 60 gives :02:05, then 1 hour gives 01:02:05.
			mm = time % 60;
			if(mm < 10){
				str = ":0" + mm.ToString();
			}else{
				str = ":" + mm.ToString();
			}
			SS = time / 60;
			mm = SS % 60;
			if(mm < 10){
				str = ":0" + mm.ToString() + str;
			}else{
				str = ":" + mm.ToString() + str;
			}
			SS = time / 3600;
			if(SS < 10){
				str = "0" + SS + str;
			}else{
				str = SS + str;
			}
		}else{
			// Without hours, the format is MM:SS with minutes unbounded, so 125 gives 02:05.
			SS = time / 60;
			if(SS < 10){
				str = "0"+SS.ToString();
			}else{
				str = SS.ToString();
			}
			SS = time % 60;
			if(SS < 10){
				str = str + ":0"+SS.ToString();
			}else{
				str = str + ":" + SS.ToString();
			}
		}
		return str;
	}
	public void GetSearchResurt(ISFSObject _result){
		ISFSArray list = _result.GetSFSArray("list");
		List<CgetLegionInfoList> cgi = new List<CgetLegionInfoList>();
		// Each element of the list array becomes one legion entry carrying the same fields the
		// join list displays.
		foreach (SFSObject arr in list) {
			CgetLegionInfoList info = new CgetLegionInfoList();
			info.rankId = arr.GetInt("rankId");
			info.legionId = arr.GetInt("legionId");
			info.legionName = arr.GetUtfString("legionName");
			info.legionLevel = arr.GetInt("legionLevel");
			info.ownMemberCount = arr.GetInt("ownMemberCount");
			info.maxMemberCount = arr.GetInt("maxMemberCount");
			info.contryName = arr.GetUtfString("contryName");
			info.leaderUserRoleName = arr.GetUtfString("leaderUserRoleName");
			cgi.Add(info);
		}
		JoinManager joma = transform.FindChild("Join").GetComponent<JoinManager>();
		Transform li = joma.GetListTranform();
		// Existing rows are cleared before the search results are shown.
		for (int i = li.childCount; i > 0; i--) {
			Destroy(li.GetChild(i - 1).gameObject);
		}
		joma.SetArmyGroupList(cgi);
	}
}
