/*
 * Handles clicks on command buttons by object name; unlisted names send their world text, prefixed
 * with gmcmd:, as chat on channel 2.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class SuperManClick : MonoBehaviour {
	public string world;
	/// <summary>
	/// Because this field is static, the mode set by do_it holds for every button until close;
	/// while it is set, Chat_Send only fills the chat input.
	/// </summary>
	static bool domyself = false;

	void OnClick()
	{
		string name = this.transform.name;
		switch (name) {
		case "close":
            domyself = false;
			Destroy(transform.parent.parent.parent.gameObject);
			break;
		case "do_it":
			domyself = true;
			break;
		case "mohua":
			// Overwrites the modName2 of skill entry 21.
			_System.dateBase.skillInfo[21].modName2 = "Test  MAGIC B";
			break;
		case "xingxiu":
			GameDate.isOpenXX = true;
			break;
		default:
			Chat_Send ();
			break;
		}

	}
	void Chat_Send()
	{
       
		if (!domyself) {
			SFSObject sfsObject = new SFSObject ();
			sfsObject.PutInt ("channel", 2);
			sfsObject.PutUtfString ("content", "gmcmd:" + world);
			_System.netWorld.Sendqestion ("Chat.chat", sfsObject, false);
 		} else {
			UISystemManager.uiManager.chatUI.send_tx.text = "gmcmd:" + world;
		}
	}
}
