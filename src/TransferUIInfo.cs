/*
 * Fills the leader-transfer panel with one row per member. The row template is loaded in Start
 * when unassigned, so SetMemberList needs Start to have run.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class TransferUIInfo : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	[SerializeField]
	private Transform child;

	void Start()
	{
		if (child == null)
		{
			GameObject o=Resources.Load("UI/ArmyGroup/TransferChild") as GameObject;
			child=o.transform;
		}
	}

	public void SetMemberList(List<CgetLegionMemberList> _list)
	{
		if (list == null)
			return;
		for (int i = 0, imax =_list.Count; i < imax; i++)
		{
			GameObject _child=Object.Instantiate(child.gameObject) as GameObject;
			_child.transform.parent=list;
			_child.transform.localScale=Vector3.one;
			// Every clone starts at the template's position; UIGrid.Reposition afterwards lays the
			// rows out.
			Vector3 _v=child.localPosition;
			_child.transform.localPosition=_v;
			// The row name is the member id, in the numeric form that ActivitieUIClick.SetChoose
			// parses from a clicked object's name.
			_child.name=_list[i].legionMemberId.ToString();
			Transform _childname=_child.transform.FindChild("name");
			_childname.GetComponent<UILabel>().text=_list[i].userRoleName;
		}
		list.GetComponent<UIGrid>().Reposition();
	}
}
