/*
 * Owns the join panel's legion list and its ApplyJoin button. Loading a list goes through the
 * ArmyGroupListInfo on the list object and re-enables the button, while SetApplyJoinType(true)
 * disables the collider and greys the button out for a legion already applied to. show_part
 * records whether the partial or the full legion list is on screen, and it starts true.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoinManager : MonoBehaviour {
	[SerializeField] private Transform list;
	public bool show_part;
	void Start () {
		show_part=true;
	}
	public Transform GetListTranform(){
		return list;
	}
	public void SetArmyGroupList(List<CgetLegionInfoList> _list){
		if(list == null){
			UnityEngine.Debug.LogError("JoinManager/list is null");
			return;
		}
		ArmyGroupListInfo agli = list.GetComponent<ArmyGroupListInfo>();
		agli.InitArmyGroupList(_list);
		SetApplyJoinType(false);
	}
	public void SetApplyJoinType(bool b){
		Transform ApplyJoin = transform.FindChild("ApplyJoin");
		BoxCollider bc = ApplyJoin.GetComponent<BoxCollider>();
		Transform back = ApplyJoin.FindChild("Background");
		UISprite Sprite = back.GetComponent<UISprite>();
		if(b){
			bc.enabled = false;
			Sprite.spriteName = "btn_grey";
		}else{
			bc.enabled = true;
			Sprite.spriteName = "btn_yellow0";
		}
	}
}
