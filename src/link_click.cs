/*
 * Handles clicks on chat links, chosen by the object's own name. Name links in the world and
 * legion channels open a friend window for the sender unless the sender is the player.
 * private_name and choose_head hand the stored name_link to the chat manager, and choose_head also
 * destroys its grandparent. more shows _name in the chat popup sized to the text, and win_box
 * hides the popup.
 */
using UnityEngine;

public class link_click : MonoBehaviour {
	public int id = -1;
	public string _name;

	public name_link info = new name_link();


	public void setinfo(name_link _info)
	{
		info = _info;
	}
	public name_link get_info()
	{
		return info;
	}

	public void SetId(int _id)
	{
		id = _id;
	}
	
	public int GetId()
	{
		return id;
	}

	void OnClick()
	{
		string name = this.transform.name;
		switch (name) {
		case "world_name":
			set_name();
			break;
		case "legion_name":
			set_name();
			break;
		case "private_name":
			ChatManager c_m = UISystemManager.uiManager.chatUI;
			c_m.setinfo(get_info());
			c_m.change_sendType();
			break;
		case "more":
			UISystemManager.uiManager.chatUI.windows_box.text = _name;
			set_size();
			UISystemManager.uiManager.set_enable(UISystemManager.uiManager.chatUI.win_pan,true,true);
			break;
		case "win_box":
			UISystemManager.uiManager.set_enable(UISystemManager.uiManager.chatUI.win_pan,false,true);
			break;
		case "choose_head":
			ChatManager cc = UISystemManager.uiManager.chatUI;
			cc.setinfo(get_info());
			cc.change_sendType();
			Destroy(this.transform.parent.parent.gameObject);
			break;
		
		}
	}
	
	void set_size()
	{
		float _scale = UISystemManager.uiManager.chatUI.windows_box.transform.localScale.x;
		UILabel fist = UISystemManager.uiManager.chatUI.windows_box;
		Vector3 new_vector = new Vector3 ();
		// The popup background is the text size times the label's x scale plus 60 in width and 80
		// in height; e.g. 200 by 100 at scale 1 gives 260 by 180.
		new_vector.x = fist.relativeSize.x * _scale + 60;
		new_vector.y = fist.relativeSize.y * _scale + 80;
		UISystemManager.uiManager.chatUI.win_pan.FindChild ("bg").localScale = new_vector;
	}

	void set_name()
	{
		// An id of -1, the initial value, means SetId was never called, so nothing opens.
		if (id == -1) 
		{
			return;
		}

		int _id = _System.gamedate.GetMainDate().userId;
		_name = _System.gamedate.GetMainDate().userRoleName;
		// A click on the player's own name returns after _name is set to the player's role name
		// and before any window opens.
		if (_id == info.sender_info.userid) {
			return;
		}

		UISystemManager.uiManager.GetLoadWondows ("_Chat/make_friend",0,0);

		// The window that GetLoadWondows loads is found under the UI manager as
		// make_friend/_make_friend and given this link's info.
		make_friend mf = UISystemManager.uiManager.transform.FindChild ("make_friend").FindChild ("_make_friend").GetComponent<make_friend> ();

		mf.setinfo (get_info ());
		_name = info.sender_info.name;


	}

}
