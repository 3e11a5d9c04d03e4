/*
 * Builds the list of pending applications to join the legion and keeps it current. InitAuditList
 * loads the row template when none is assigned, clones one row per application under the list
 * child, names each by its apply id, fills its labels and starts a one-second countdown that
 * removes the row when time runs out. Rows get working Yes and No buttons only for member levels 2
 * and 3. SetAuditResult removes a row by id, and Set_auto shows the auto-approve toggle.
 */
using System.Collections.Generic;
using System.Collections;
using  Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// 申请审批。
/// </summary>
public class AuditUI : MonoBehaviour
{
	/// <summary>
	/// The string fields hold child names looked up on this object or on each cloned row.
	/// </summary>
	[SerializeField]
	private string list;
	[SerializeField]
	private Transform AuditUIChild;
	[SerializeField]
	private string name;
	[SerializeField]
	private string level;
	[SerializeField]
	private string rank;
	[SerializeField]
	private string time;
	[SerializeField]
	private string Yes;
	[SerializeField]
	private string No;
    [SerializeField]
    private Transform autoapply;
	/// <summary>
	/// Set in Start; GetChild and InitAuditList use it, so they need Start to have run.
	/// </summary>
	Transform onself;
	Transform GetChild(string _ChildName)
	{
		return onself.FindChild(_ChildName);
	}

	void Start()
	{
		onself=transform;
	}

    public void Set_auto(bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
    {
        if (autoApproveApplyIsShow)
        {
            UISystemManager.uiManager.set_enable(autoapply, true,true);
            // Only the unselected state is written here; when selected, the gou sprite keeps its
            // prefab state, and nothing changes when the toggle is not shown.
            if (!autoApproveApplyIsSelected)
                autoapply.FindChild("gou").GetComponent<UISprite>().enabled = false;

        }
    }
	public void InitAuditList(List<CgetLegionApplyList> _list,int _curUserRoleLegionMemberLevel, bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
	{
        Debug.Log(autoApproveApplyIsShow + "___" + autoApproveApplyIsSelected);
        SetChild();
		int maxCount=_list.Count;
        Transform _list1 = onself.FindChild(list);
        if (_list1 == null) return;
		// Rows start at the template's own position and each next one is 75 lower: with y 0, rows
		// sit at 0, -75 and -150.
		Vector3 v=AuditUIChild.localPosition;
		for (int i = 0; i < maxCount; i++)
		{

			GameObject o = Object.Instantiate(AuditUIChild.gameObject) as GameObject;
			o.transform.parent =_list1;
			o.transform.localScale=Vector3.one;
			if (i>0)v.y-=75;
			o.transform.localPosition=v;

			 // The row name is the apply id, which AuditUIClick and SetAuditResult read back.
			 o.transform.name=_list[i].legionApplyId.ToString();
			Transform _name=o.transform.FindChild(name);
			_name.GetComponent<UILabel>().text=_list[i].userRoleName;
			Transform _level=o.transform.FindChild(level);
			_level.GetComponent<UILabel>().text=_list[i].userRoleLevel.ToString();
			Transform Rank=o.transform.FindChild(rank);
			Rank.GetComponent<UILabel>().text=_list[i].rankId.ToString();
			Transform Time=o.transform.FindChild(time);
			StartCoroutine(SetTime(_list[i].leaveTime,Time));
		    // At any other level the Yes and No buttons keep the template's state.
		    if (_curUserRoleLegionMemberLevel == 2 || _curUserRoleLegionMemberLevel == 3)
		    {
                Transform yes = o.transform.FindChild(Yes);
                yes.GetComponent<UISprite>().enabled = true;
                yes.GetComponent<BoxCollider>().enabled = true;
                Transform no = o.transform.FindChild(No);
                no.GetComponent<UISprite>().enabled = true;
                no.GetComponent<BoxCollider>().enabled = true;
		    }

			
		}
	}

	IEnumerator SetTime(int _time,Transform t)
	{
	   // The value is decremented before display and shown as hours:minutes:seconds without
	   // padding, so 3725 shows as 1:2:4.
	   _time--;
	   // A destroyed label compares equal to null in Unity, so the chain stops once the row is
	   // gone.
	   if (t==null)yield break;
	   t.GetComponent<UILabel>().text=(_time/3600).ToString()+":"+(_time%3600/60).ToString()+":"+(_time%60).ToString();
	   yield return new WaitForSeconds(1);
	   // Each tick starts a new coroutine instead of looping; at zero the whole row is destroyed.
	   if (_time > 0)
	   {
	       StartCoroutine(SetTime(_time, t));
	   }
	   else
	   {
           UISystemManager.uiManager.DestroyResources(t.parent.gameObject);
	       yield break;
	   }
	}

	void SetChild()
	{
		if (AuditUIChild!=null)return;
		// The template is the loaded prefab asset itself, used only as a source for clones.
		GameObject o=Resources.Load("UI/ArmyGroup/AuditUIChild") as GameObject;
		AuditUIChild=o.transform;

	}
	public void SetAuditResult(int _id)
	{
        // Uses transform rather than onself, so it works even before Start; an unknown id does
        // nothing.
        Transform _list = transform.FindChild(list);
		Transform _child=_list.FindChild(_id.ToString());
		if (_child!=null)
		UISystemManager.uiManager.DestroyResources(_child.gameObject);
	}
}
