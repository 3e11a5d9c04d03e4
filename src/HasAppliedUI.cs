/*
 * Forwards the pending-applications list, and single-row deletions, to the AppliedList on its
 * serialized list object. If that object is unset, it logs an error and does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class HasAppliedUI : MonoBehaviour {
	[SerializeField] private Transform list;
	public void SetHasAppliedList(List<CgetMyLegionApplyList> _list){
		if(list == null){
			UnityEngine.Debug.LogError("HasApplied/list is null");
			return;
		}
		AppliedList al = list.GetComponent<AppliedList>();
		al.InitArmyGroupList(_list);
	}
	public void DeleteArmy(int _id){
		if(list == null){
			UnityEngine.Debug.LogError("HasApplied/list is null");
			return;
		}
		AppliedList al = list.GetComponent<AppliedList>();
		al.DeleteArmy(_id);
	}
}
