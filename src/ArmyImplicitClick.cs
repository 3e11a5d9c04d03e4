/*
 * Handles clicks in the legion member list and on its action buttons. Rows, named by member id,
 * fall to SetChoose, which keeps the choice in the static chooseID and highlight sprite u, copies
 * the row's name label into MembersUI.mamber_name, and shows or hides the action buttons by job.
 * The Ascension, delete and down buttons each need a choice first; they build an SFSObject with
 * chooseID, format the name for the localized text and open a confirmation tip, passing the server
 * message and payload through static ClickTip fields.
 */
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class ArmyImplicitClick : MonoBehaviour
{
	/// <summary>
	/// Set per row; -1 leaves the action buttons as they are, while 1, 2 and 3 select a button set
	/// in SetoperationType.
	/// </summary>
	public int job=-1;

	void OnClick()
	{
		switch(transform.name)
		{
			case "Ascension":
				SetAscension();
				break;
			case "delete":
				Setdelete();
				break;
			case "down":
				Setdown();
				break;
			default:
				SetChoose();
				break;

		}
	}

	/// <summary>
	/// Static, shared by every row and button; -1 means no member chosen, and each action method
	/// returns on it.
	/// </summary>
	public static int chooseID=-1;

    void SetAscension()
	{
		if (chooseID == -1) return;
		SFSObject o=new SFSObject();
		o.PutInt("legionMemberId",chooseID);
        // The button's grandparent holds MembersUI, whose mamber_name was set by the last
        // SetChoose.
        var m = transform.parent.parent.GetComponent<MembersUI>();
	    string _name = m.mamber_name;
        Debug.Log(_name + "___" + _name.Contains("[6C6C6C]"));
	    // An existing [6C6C6C] tag is swapped for [ff2222] and [-] appended; otherwise the name is
	    // wrapped in both tags. Example: "[6C6C6C]Bob" and "Bob" both become "[ff2222]Bob[-]".
	    if (_name.Contains("[6C6C6C]"))
	    {
            _name=_name.Replace("[6C6C6C]",  "[ff2222]");
            _name += "[-]";
	    }
	    else
	    {
            _name = "[ff2222]" + _name+ "[-]";
	    }

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("name", _name);
        dic.Add("color", "[00aeef]");
		ShowTip(MutliLanguage.GetText("legion_text_member_operation_hint_set_to_fu",dic), "Legion.riseMemberToDeputy",o);
	}

	void Setdelete()
	{
		if (chooseID == -1) return;
		SFSObject o=new SFSObject();
		o.PutInt("legionMemberId",chooseID);
        var m = transform.parent.parent.GetComponent<MembersUI>();
        string _name = m.mamber_name;
        Debug.Log(_name + "___" + _name.Contains("[6C6C6C]"));
        // Same recoloring as in SetAscension.
        if (_name.Contains("[6C6C6C]"))
        {
            _name = _name.Replace("[6C6C6C]", "[ff2222]");
            _name += "[-]";
        }
        else
        {
            _name = "[ff2222]" + _name + "[-]";
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("name", _name);
		ShowTip(MutliLanguage.GetText("legion_text_member_operation_hint_fire",dic), "Legion.kickoutLegionMember",o);
	}

	void Setdown()
	{
		if (chooseID == -1) return;
		SFSObject o=new SFSObject();
		o.PutInt("legionMemberId",chooseID);
        var m = transform.parent.parent.GetComponent<MembersUI>();
        // Unlike the other two actions, the name goes into the text unchanged, and the colors are
        // separate placeholders.
        string _name = m.mamber_name;
        Dictionary<string,string> dic=new Dictionary<string, string>();
        dic.Add("color1", "[ff2222]");
        dic.Add("name", _name);
        dic.Add("color2", "[00aeef]");
        ShowTip(MutliLanguage.GetText("legion_text_member_operation_hint_set_to_normal",dic), "Legion.demotionDeputyToMember",o);
	}

	static UISlicedSprite u;
	static Dictionary<string,int> rz;
	void SetChoose()
	{
		Debug.Log(chooseID);
	    // A non-numeric row name makes Convert.ToInt32 throw; clicking the already chosen row
	    // returns before anything changes.
	    int _id = System.Convert.ToInt32(transform.name);
	    if (_id == chooseID)
	        return;
        // The buttons are updated from this row's job before the new id is stored.
        SetoperationType();
	    chooseID = _id;
        MembersUI m = transform.parent.parent.GetComponent<MembersUI>();
	    // The row's label text, color tags included, becomes the name used by the action hints.
	    m.mamber_name = transform.FindChild("name").GetComponent<UILabel>().text;
	    Transform _kuang = transform.FindChild("kuang");
	    UISlicedSprite _ku = _kuang.GetComponent<UISlicedSprite>();
	    _ku.spriteName = "btn_choose1";
	    // The previous row's sprite goes back to btn_choose0 and this one is remembered, so one
	    // row stays highlighted.
	    if (u != null)
	        u.spriteName = "btn_choose0";
	    u = _ku;

	}

	public void SetoperationType()
	{
		// Nothing changes when job is -1, when the grandparent has no ArmyImplicit child, or when
		// job is outside 1 to 3.
		if (job == -1) return;
		Transform onself=transform.parent.parent.FindChild("ArmyImplicit");
		if (onself == null)
		    return;
		switch (job)
		{
			// Each case sets a button's sprite and collider together, so a hidden button also
			// stops taking clicks. Job 1 allows Ascension and delete, job 2 allows down and
			// delete, and job 3 allows none.
			case 1:
				onself.FindChild("Ascension").GetComponent<UISprite>().enabled=true;
				onself.FindChild("down").GetComponent<UISprite>().enabled=false;
				onself.FindChild("delete").GetComponent<UISprite>().enabled=true;

				onself.FindChild("Ascension").GetComponent<BoxCollider>().enabled=true;
				onself.FindChild("down").GetComponent<BoxCollider>().enabled=false;
				onself.FindChild("delete").GetComponent<BoxCollider>().enabled=true;

				break;

			case 2:	
				onself.FindChild("Ascension").GetComponent<UISprite>().enabled=false;
				onself.FindChild("down").GetComponent<UISprite>().enabled=true;
				onself.FindChild("delete").GetComponent<UISprite>().enabled=true;

				onself.FindChild("Ascension").GetComponent<BoxCollider>().enabled=false;
				onself.FindChild("down").GetComponent<BoxCollider>().enabled=true;
				onself.FindChild("delete").GetComponent<BoxCollider>().enabled=true;
				break;
			
			case 3:
				onself.FindChild("Ascension").GetComponent<UISprite>().enabled=false;
				onself.FindChild("down").GetComponent<UISprite>().enabled=false;
				onself.FindChild("delete").GetComponent<UISprite>().enabled=false;
			
				onself.FindChild("Ascension").GetComponent<BoxCollider>().enabled=false;
				onself.FindChild("down").GetComponent<BoxCollider>().enabled=false;
				onself.FindChild("delete").GetComponent<BoxCollider>().enabled=false;
				break;
		}
	}

	/// <summary>
	/// Like ActivitieUIClick's ShowTip, but it also stores the request payload in ClickTip.o for
	/// the confirmation.
	/// </summary>
	void ShowTip(string tip , string message,SFSObject _o)
	{
		Transform _parent=UISystemManager.uiManager.transform;
		var _dftip = _parent.GetComponent<ShowTip>();
		ClickTip.tipType = TipType.message;
		ClickTip.message = message;
		ClickTip.o=_o;
		string type = tip;
		_dftip.InitTip(type, _parent, eShowTipType.Two);


	}
}
