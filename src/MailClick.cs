/*
 * Routes NGUI clicks for the mail screens to the shared mail UI manager. The enum field set on the
 * clicked object selects which screen's rules apply. The object's own name selects the action.
 * List rows encode their index after a prefix, and that index is parsed and passed on.
 */
using UnityEngine;
using System;

public class MailClick : MonoBehaviour {

	public enum UIType{
		InboxUI,
		WriteUI,
		OutboxUI,
		ClientSetviceUI,

		FriendChooseUI,

		Others,
	};
	/// <summary>
	/// Chosen per clicked object; WriteUI and Others both fall through to the last branch.
	/// </summary>
	public UIType type;

	void OnClick() {
		// Every branch matches on this name, and matching is case-sensitive ("close" here, "Close"
		// in the last branch).
		string name = transform.name;
		if (type == UIType.FriendChooseUI) {
			if (name.IndexOf (FriendChooseUI.ITEM_PREP) == 0) {
				// The index is the rest of the name after the prefix, so with the inbox prefix
				// "Item_", "Item_3" gives 3.
				int pos = Convert.ToInt32 (name.Substring (FriendChooseUI.ITEM_PREP.Length));
				UISystemManager.uiManager.mailUI.SetWriteUIName(pos);
			}else if(name =="close"){
				UISystemManager.uiManager.mailUI.CloseFriendListUI();
			}
		} else if (type == UIType.OutboxUI) {
			if(name.IndexOf(MailOutboxUI.ITEM_PREP)==0){
				int pos = Convert.ToInt32 (name.Substring (MailOutboxUI.ITEM_PREP.Length));
				UISystemManager.uiManager.mailUI.ClickOutboxItem(pos);
			}else if(name =="Delete"){
				UISystemManager.uiManager.mailUI.OutBoxUIDeleteItem();
			}
		} else if (type == UIType.InboxUI) {
			if(name.IndexOf(MailInboxUI.ITEM_PREP)==0){
				int pos = Convert.ToInt32 (name.Substring (MailInboxUI.ITEM_PREP.Length));
				UISystemManager.uiManager.mailUI.InboxClickItem(pos);
			}else if(name == "Delete"){
				UISystemManager.uiManager.mailUI.InboxUIDeleteItem();
			}else if(name == "Btn_ReplyGet"){
				UISystemManager.uiManager.mailUI.InboxUIReplyGetItem();
			}
		}else if(type == UIType.ClientSetviceUI){
			switch(name)
			{
			case "Btn_send":
				UISystemManager.uiManager.mailUI.OnClientServiceUIBtnSend();
				break;
			default:
				break;
			}
		}else {
			switch(name)
			{
			case "Close":
				// Leaving the mail screens sends a request to the network layer rather than
				// calling the mail UI.
				_System.netWorld.SendQuestionScenceInfo("User.mainData",true,true);
				break;
			case "Btn_select_friend":
				UISystemManager.uiManager.mailUI.ClickChooseFriend();
				break;
			case "Btn_send":
				UISystemManager.uiManager.mailUI.OnWriteUIBtnSend();
				break;
			default:
				break;
			}
		}
	}

}
