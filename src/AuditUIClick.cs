/*
 * Handles the Yes and No buttons of an application row and the auto-approve checkbox. Yes and No
 * read the apply id from the parent row's name, set by AuditUI, and send an approve or refuse
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class AuditUIClick : MonoBehaviour
{
 
	void OnClick()
	{
		switch (transform.name)
		{
			case "Yes":
				SetYes();
				break;
			case "No":
				SetNo();
				break;
            case "gou":
                autoapply();
		        break;
		}

	}

	void SetYes()
	{
		int _id=System.Convert.ToInt32(GetParentName());
		SFSObject o=new SFSObject();
		o.PutInt("legionApplyId",_id);
 
		_System.netWorld.Sendqestion("Legion.approveLegionMemberApply",o);
	}

	void SetNo()
	{
		int _id=System.Convert.ToInt32(GetParentName());
		SFSObject o=new SFSObject();
		o.PutInt("legionApplyId",_id);
 
		_System.netWorld.Sendqestion("Legion.refuseLegionMemberApply",o);
	}

	string GetParentName()
	{
		return transform.parent.name;
	}
	static Dictionary<string,int> ry;
	//自动审批
    void autoapply()
    {
        // The new state is the inverse of the sprite's visibility: a hidden check sends isSelected
        // true and is shown at once, without waiting for a reply.
        bool isClick=false;
        UISprite _sprite=transform.GetComponent<UISprite>();
        if (_sprite.enabled == false)
        {
            isClick = true;
        }
        SFSObject o=new SFSObject();
        o.PutBool("isSelected",isClick);
        _System.netWorld.Sendqestion("Legion.selectAutoApproveApply", o);
        _sprite.enabled = isClick;
    }
}
