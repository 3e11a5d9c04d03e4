/*
 * Sets up the member list panel and passes list work to the MembersUIList on the list child. For
 * member level 3, SetMemberList first loads the action-button prefab named by ArmyImplicit and
 * enlarges the background and clip area. ArmyImplicitClick writes mamber_name when a row is chosen
 * and reads it back for its action hints.
 */
using System.Collections.Generic;
using UnityEngine;




public class MembersUI : MonoBehaviour
{
	public enum MembersType
	{
		Ascension,
		delete,
		down
	}
	public string ArmyImplicit;
	public string  list;
	[SerializeField]
	private string bg;
	public string mamber_name;
	Transform onself;
	/// <summary>
	/// GetChild relies on onself, so calls made before Start throw.
	/// </summary>
	void Start()
	{
		onself=transform;
	}

	public Transform GetChild(string _childName)
	{
		return onself.FindChild(_childName);
	}
	public void SetMemberList(List<CgetLegionMemberList> _list,int _RoleLegionMemberLevel)
	{
		if (_RoleLegionMemberLevel == 3)
		{
				UISystemManager.uiManager.GetLoadUI("ArmyGroup",transform, this.ArmyImplicit);
				SetcolonelInfo();
		}
		
		MembersUIList _MembersUIList = GetAudirUIList();
		if (_MembersUIList == null) 
		{
			Debug.LogError("AuditUI/SetMemberList()/t is null");
			return;
		}
		_MembersUIList.SetList(_list);
	
	}
	MembersUIList GetAudirUIList()
	{
		Transform _transform =GetChild(this.list);
		if (_transform == null) 
		{
			Debug.LogError("AuditUI/GetAudirUIList()/t is null");
			return null;
		}
		return _transform.GetComponent<MembersUIList>();
	}

	/// <summary>
	/// 列表增大。
	/// </summary>
	void SetcolonelInfo()
	{
		Transform _bg = GetChild(bg);
		if (_bg == null) 
		{
			Debug.LogError("AuditUI/SetcolonelInfo()/_bg is null");
			return;
		}
		// Sizes are fixed here, not read from the prefab: background y scale 447 and a set clip
		// range for the list panel.
		Vector3 v=_bg.localScale;
		v.y=447;
		_bg.localScale=v;
		Transform _class = GetChild(list);
        UIPanel _mem_panel=_class.GetComponent<UIPanel>();
	    _mem_panel.clipRange = new Vector4(325.2f, -151f, 765.91f, 375.0f);
	}

	public void SetMemberType(MembersUI.MembersType _type, int _id)
	{
		// Forwards to MembersUIList; a missing list is only logged.
		MembersUIList _ul = GetAudirUIList();
		if ( _ul== null)
		{
			Debug.LogError("AuditUI/SetMemberType()/t is null");
			return;
		}
		_ul.SetMemberType(_type, _id);
	}
}
