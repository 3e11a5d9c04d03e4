/*
 * Shows one chat channel in a small scrolling list and sends typed text to the server.
 * Set_chattype clears the list and resets its position and clip area. It then starts a coroutine
 * that re-adds the channel's stored messages one per fixed update through Set_chatitem, which
 * outset also calls for new messages. Each added row shifts the clip window and the list by one
 * cell, and a CreatFace coroutine chain swaps slash codes in the row's text for face sprites.
 * NowChatType and the fist_line flag are shared state that these steps read and write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
using System;
public class MiniChat : MonoBehaviour {

	[SerializeField]
	private UILabel send_tx;
	[SerializeField]
	private Transform Printlist,copy,facecopy;

	public Chat_Type NowChatType;
	/// <summary>
	/// Clip area the list returns to on every channel switch: centre at zero, 2000 wide and 262.7
	/// high; Set_chatitem then moves its y down by one cell per added row.
	/// </summary>
	Vector4 PrintP_SavePos = new Vector4 (0, 0, 2000, 262.7f);

	/// <summary>
	/// Local y of a face sprite when it is judged to be on the label's first line (face_y1) or on a
	/// wrapped line (face_y2).
	/// </summary>
	private float face_y1 = -89.6f;
	private float face_y2 = -107.9f;
	/// <summary>
	/// face_string1 replaces a three-character face code in the shown text; face_posstring is
	/// appended to the measuring label to mark where the face starts.
	/// </summary>
	string face_string1 = "‘’";
	string face_posstring = "‘";
	/// <summary>
	/// Written by each CreatFace pass and read by the same pass; true when the measured text before
	/// the face is narrower than the whole label.
	/// </summary>
	bool fist_line = true;

	void Start()
	{
        Set_chattype(Chat_Type.legion, this.transform, "legion");
    }

    /// <summary>
    /// Destroyed children are detached as well because Destroy only takes effect at the end of the
    /// frame, and without detaching the grid and the child count in Set_chatitem would still see
    /// the old rows during the reload.
    /// </summary>
    public void Set_chattype(Chat_Type _type,Transform _tran, string name)
	{
		NowChatType = _type;
		for(int i= 0;i< Printlist.GetChildCount();i++)
		{
			Transform child = Printlist.GetChild(i);
			Destroy(child.gameObject);
		}
		Printlist.DetachChildren();

		delete_choose(_tran,name);
		Printlist.localPosition = new Vector3(-160.54f,-130.2f,-5f);

        Printlist.GetComponent<UIPanel>().clipRange = PrintP_SavePos;

        send_tx.text = string.Empty;

		SendChatMessage ();

		change_sendType ();
    }

	/// <summary>
	/// 讀取訊息
	/// </summary>
	void SendChatMessage()
	{
		Debug.Log ("切换频道");
		// Stopping by name ends a reload still running for the previous channel, so rows of two
		// channels do not mix; this works only because the coroutine is started by its string
		// name.
		StopCoroutine ("change_messhow");
		StartCoroutine ("change_messhow");
	}

	IEnumerator change_messhow()
	{
		// Any chat type other than world, legion or private falls back to the world messages.
		Dictionary<int,chat_mesage> mes_list = null;
		switch (NowChatType) 
		{
		case Chat_Type.world:
			mes_list = _System.chatDate.world_mesage;
			break;
		case Chat_Type.legion:
			mes_list = _System.chatDate.legion_mesage;
			break;
		case Chat_Type.Private:
			mes_list = _System.chatDate.private_mesage;
			break;
		default:
			mes_list = _System.chatDate.world_mesage;
			break;
		}
		foreach(chat_mesage c_m in mes_list.Values)
		{
			// One row is built per fixed update, so a long history is spread over several frames.
			yield return new WaitForFixedUpdate ();
			Set_chatitem (c_m);
		}
	}

	private void delete_choose(Transform _tran,string name)
	{
    }

	public void change_sendType()
	{
		send_tx.text = string.Empty;
    }
	/// <summary>
	/// 设置消息
	/// </summary>
	/// <param name="c_m">消息实体</param>
	private void Set_chatitem(chat_mesage c_m)
	{
		// Builds one row from the copy template under Printlist, fills its text and VIP badge,
		// lays out the grid again, scrolls by one cell and starts face replacement.
		string mes = c_m.mes;
		sender sender_info = c_m.sender_info;
        GameObject _copy = (GameObject)Instantiate(copy.gameObject);
		Transform tran = _copy.transform;
		tran.parent = Printlist;
		tran.localPosition = Vector3.zero;
		tran.localScale = Vector3.one;
		//聊天内容
		string tex_info = string.Empty;

		// Only long or multi-line messages that contain the keyword are cut short and get the more
		// buttons; e.g. a 120-character one shows its first 50 characters plus six dots, and a
		// 40-character one with a line break shows in full plus five dots.
		if ((mes.Length > 100 || mes.Contains ("\n")) && mes.Contains("系統"))
		{
			if (mes.Length > 50) {
				tex_info = mes.Substring (0, 50) + "......";
			} else {
				tex_info = mes + ".....";
			}
			// The marker [-n] in stored text stands for a line break.
			tran.FindChild ("tex").GetComponent<UILabel> ().text = tex_info.Replace ("[-n]", "\n") ;
			Transform more = tran.FindChild ("more");
			UISystemManager.uiManager.set_enable (more, true, true);

			Transform more2 = tran.FindChild ("more2");
			UISystemManager.uiManager.set_enable (more2, true, true);

			// The more button keeps the whole text, which link_click puts into the chat popup when
			// the button is clicked.
			more.GetComponent<link_click> ()._name = mes.Replace ("[-n]", "\n");
		} else {
			tran.FindChild ("tex").GetComponent<UILabel> ().text = mes.Replace ("[-n]", "\n");
		}

		if (sender_info != null) {
			UISprite img_vip = tran.FindChild ("vip").GetComponent<UISprite> ();
			// The badge sprite is vip plus the level, e.g. vip3 for level 3, and level 10000 uses
			// kf instead; it is hidden at level 0 or below and in the private channel.
			if (c_m.sender_info.vip_level > 0 && NowChatType != Chat_Type.Private) {
				img_vip.spriteName = "vip" + c_m.sender_info.vip_level;
				if(c_m.sender_info.vip_level == 10000)
				{
					img_vip.spriteName = "kf";
				}
				img_vip.enabled = true;
			} else {
				img_vip.enabled = false;
			}
		}
		Printlist.GetComponent<UIGrid> ().Reposition ();
		// From the second row on, and while the row count is within max_num, the list moves up and
		// its clip centre moves down by the same amount, so the visible window stays put while the
		// rows slide up; e.g. a cell height of 40 at x scale 1 shifts both by 40.
		if(Printlist.GetChildCount() > 1 && Printlist.childCount <= _System.chatDate.max_num)
		{
			UIPanel scrolview = Printlist.GetComponent<UIPanel> ();
			Vector4 scrolview_posold = new Vector4();
			scrolview_posold = scrolview.clipRange;
			float add_y = Printlist.transform.GetComponent<UIGrid>().cellHeight * Printlist.localScale.x;

			scrolview.clipRange = new Vector4(scrolview_posold.x,scrolview_posold.y - add_y,scrolview_posold.z,scrolview_posold.w);
			Vector3 oldp = Printlist.localPosition;
			Printlist.localPosition = new Vector3(oldp.x, oldp.y + add_y,oldp.z);
		}

		// Face replacement starts with a pass count of zero.
		StartCoroutine (CreatFace (tran,tran.FindChild ("tex").GetComponent<UILabel> (),0));
    }

	/// <summary>
	/// Each pass waits one fixed update, then turns the first slash code in the label into
	/// face_string1 and places a face sprite over it. It then starts a new pass for the next slash
	/// and stops after five passes.
	/// </summary>
	IEnumerator CreatFace(Transform tran, UILabel tex,int times)
	{
		yield return new WaitForFixedUpdate ();
		string texinfo = tex.text;
		if (texinfo.Contains ("/")) {
			int index = texinfo.IndexOf ("/");
			// A slash with fewer than two characters after it ends the chain; e.g. text of length
			// 10 with the slash at index 8 stops here.
			if(texinfo.Length < (index +3))
			{
				yield break;
			}
			// The code is the slash plus the next two characters, and it is the key into the face
			// table.
			string facenum = texinfo.Substring (index, 3);
			Dictionary<string,faceInfo> fi = _System.dateBase.faceinfo;
			// An unknown code is left in the text, so the next call finds the same slash again.
			// Each such call counts towards times, so the retries stop at the limit.
			if (!fi.ContainsKey (facenum)) {
				times ++;
				if(times < 5)
				{
					StartCoroutine(CreatFace(tran,tex,times));
				}
				yield break;
			}

			Debug.Log(texinfo.Contains("\n"));
			tex.text = texinfo.Substring(0,index) + face_string1 + texinfo.Substring(index + 3);
			UILabel texttest = tran.FindChild("textest").GetComponent<UILabel>();
			texttest.lineWidth = 0;
			// With no earlier line break LastIndexOf gives -1, so the measured text starts at 0;
			// only the text of the slash's own line up to the slash is measured.
			int line_start = texinfo.LastIndexOf("\n", index) + 1;
			texttest.text =  texinfo.Substring (line_start,index - line_start) + face_posstring;
			
			Debug.Log (texttest.relativeSize.x + "___" + tex.relativeSize.x);
			Vector2 creatpos = tran.FindChild("textest").GetComponent<UILabel>().relativeSize;
			// If the measured text is at least as wide as the label, the face is taken to be on a
			// wrapped line and its x is the overflow; e.g. a width of 300 against a label of 250
			// gives 50.
			if(texttest.relativeSize.x < tex.relativeSize.x)
			{
				fist_line = true;
			}else
			{
				float _x = texttest.relativeSize.x - tex.relativeSize.x;
				creatpos.x = _x;
				fist_line = false;
			}
			GameObject _copy = (GameObject)Instantiate(facecopy.gameObject);
			Transform face = _copy.transform;
			face.parent = tran;
			Debug.Log(creatpos.y);
			if(fist_line)
			{
				// The measured x is scaled by the measuring label's x scale and offset by its x;
				// faces on a wrapped line get 3 more and the lower y.
				face.localPosition = new Vector3(texttest.transform.localScale.x * creatpos.x + texttest.transform.localPosition.x,  face_y1, -2);
				Debug.Log(face.localPosition);
			}
			else
			{
				face.localPosition = new Vector3(texttest.transform.localScale.x * creatpos.x + texttest.transform.localPosition.x + 3, face_y2,-2);
				Debug.Log(face.localPosition);
			}
			face.localScale = facecopy.localScale; 
			// The sprite name is the code without its slash.
			face.GetComponent<UISprite>().spriteName =  facenum.Replace("/",string.Empty);
			times ++;
			if(times >= 5)
			{
				yield break;
			}
			// The slash just handled is gone from the text, so the next pass finds the following
			// one.
			StartCoroutine(CreatFace(tran,tex,times));
		}
	}

	private void ChooseFace(string facenum)
	{
		Debug.Log(facenum);
		send_tx.text = send_tx.text + facenum;
	}
	/// <summary>
	/// 新消息进入
	/// </summary>
	public void outset(link_type type, chat_mesage cm)
	{
		// Only world_name and unlisted link types add a row; legion_name and private_name are
		// ignored.
		switch (type) 
		{
		case link_type.world_name:
			Set_chatitem(cm);
			break;
		case link_type.legion_name:
			break;
		case link_type.private_name:
			break;
		default:
			Set_chatitem(cm);
			break;
		}
	}

    void Update()
    {
      
    }
	/// <summary>
	/// MiniChatClick calls this by name through SendMessage. It sends the input text on channel 2
	/// to Chat.chat and then clears the input.
	/// </summary>
	void SendChat()
	{
		SFSObject sfsObject1 = new SFSObject();
		sfsObject1.PutInt ("channel", 2);
		sfsObject1.PutUtfString ("content", send_tx.text);
		_System.netWorld.Sendqestion ("Chat.chat", sfsObject1,false);
		send_tx.text = string.Empty;

	}

}
