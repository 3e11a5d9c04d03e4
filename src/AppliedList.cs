/*
 * Builds and maintains the list of the player's pending legion applications, with one row per
 * entry cloned from a template and rows stacked 75 units apart. Each row is named after its
 * application id so that DeleteArmy can find it later. Each row also runs its own once-per-second
 * countdown, which removes the row when it expires. After a deletion, the remaining rows are
 * restacked and their displayed sequence numbers closed up. Start must run first, because it sets
 * onself and loads the template when none was assigned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AppliedList : MonoBehaviour {
	[SerializeField] private string	juntuanming; //軍團名稱
	[SerializeField] private string juntuanzhang; //軍團長
	[SerializeField] private string level; //等級
	[SerializeField] private string Num; //編號
	[SerializeField] private string time; 
	private Transform onself;
	[SerializeField] private Transform child;
	void Start () {
		onself = transform;
		if(child == null){
			GameObject obj = Resources.Load("UI/ArmyGroup/Apply") as GameObject;
			child = obj.transform;
		}
	}
	public void InitArmyGroupList(List<CgetMyLegionApplyList> _list){
		for(int i = 0;i < _list.Count;i++){
			GameObject g = Instantiate(child.gameObject) as GameObject;
			g.transform.parent = onself;
			g.transform.localScale = Vector3.one;
			Vector3 v3 = child.localPosition;
			// Row i sits at y = -75·i and keeps the template's x and z, so the third row (i = 2)
			// lands at -150.
			v3.y = i * -75;
			g.transform.localPosition = v3;
			// The row name carries legionApplyId, which is how DeleteArmy looks the row up.
			g.name = _list[i].legionApplyId.ToString ();

			Transform num = g.transform.FindChild(Num);
			num.GetComponent<UILabel>().text = _list[i].numId.ToString ();

			Transform time = g.transform.FindChild (this.time);
			StartCoroutine (SetTime(_list[i].leaveTime,time));

			Transform legion_name = g.transform.FindChild(juntuanming);
			legion_name.GetComponent<UILabel>().text = _list[i].legionName;

			Transform legion_leader = g.transform.FindChild(juntuanzhang);
			legion_leader.GetComponent<UILabel>().text = _list[i].leaderUserRoleName;

			Transform legion_level = g.transform.FindChild(level);
			legion_level.GetComponent<UILabel>().text = _list[i].legionLevel.ToString ();
		}
	}
	private IEnumerator SetTime(int _time,Transform t){
		// The count is decremented before it is drawn, so 3661 shows as 1:1:0, and the fields are
		// not zero-padded. A null label, meaning the row was already destroyed, ends the chain.
		_time --;
		if(t == null){
			yield break;
		}
		t.GetComponent<UILabel>().text = (_time/3600).ToString () + ":" + (_time%3600/60).ToString ()+":"+(_time%60).ToString ();
		yield return new WaitForSeconds(1);
		if(_time > 0){
			// Each tick starts a fresh coroutine instead of looping. When the count reaches zero,
			// the label's parent, which is the whole row, is destroyed.
			StartCoroutine(SetTime(_time,t));
		}else{
			UISystemManager.uiManager.DestroyResources(t.parent.gameObject);
			yield break;
		}
	}
	public void DeleteArmy(int _id){
		Transform trans = onself.FindChild(_id.ToString ());
		if(trans == null){
			return;
		}
		Transform num = trans.FindChild(Num);
		// The displayed sequence number is read before the row is removed, so later rows can be
		// renumbered relative to it.
		int n = Convert.ToInt32(num.GetComponent<UILabel>().text);
		UISystemManager.uiManager.DestroyResources(trans.gameObject);
		StartCoroutine(SetCholdPos(n));
	}
	IEnumerator SetCholdPos(int n){
		// The wait makes the restack run after the removal rather than in the same frame.
		yield return new WaitForSeconds(0.1f);
		int count = onself.GetChildCount();
		if(count > 0){
			Vector3 pos = onself.GetChild(0).localPosition;
			for (int i = 0; i < count ; i++) {
				pos.y = i * -75;
				Transform t = onself.GetChild(i);
				t.localPosition = pos;
				Transform num = t.FindChild(Num);
				int nu = Convert.ToInt32(num.GetComponent<UILabel>().text);
				// Only numbers above the removed one shift down, so deleting 2 from 1,2,3 turns
				// the 3 into 2.
				if(n<nu){
					num.GetComponent<UILabel>().text = (nu-1).ToString();
				}
			}
		}
	}
}
