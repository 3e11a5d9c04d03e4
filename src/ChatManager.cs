/*
 * Runs an in-game chat panel with world, legion and private channels, rebuilding its scrolling
 * list of message rows from the shared store in _System.chatDate and adding a row for each server
 * message that outset accepts. Outgoing text goes through send_chat, which screens it with a
 * keyword counter, packs channel, optional colour and private reader into an SFSObject, and sends
 * it as "Chat.chat". Each row is cloned from the copy template, may be shortened behind "more"
 * links, gets a VIP badge and a link that carries its sender, and is then scanned over later
 * frames by CreatFace, which swaps face codes for sprites. The static vipcolor and isGua keep
 * their values across instances of this panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using EasyMotion2D; 

/// <summary>
/// Awake fixes the channel to world before Start runs, so the world list check in Start passes
/// whenever stored world messages exist.
/// </summary>
public class ChatManager : MonoBehaviour {
	
	[SerializeField]
	private Transform list;
	[SerializeField]
	private Transform copy;
	[SerializeField]
	private Transform facecopy;
	[SerializeField]
	private Transform choose_friend;
	
	/// <summary>
	/// in_true_channal casts this to int and compares it with the server channel number, so legion
	/// and private messages are drawn here only if those enum values equal 3 and 4.
	/// </summary>
	public Chat_Type _ChatType ;
	public UILabel send_tx;
	public UILabel out_tx;
	public UILabel send_name;
	
	public int reader_id;
	public int mes_count;
	
	public UILabel windows_box;
	public Transform win_pan;
	
	public Transform font_color;
	public Transform choose_color;
	public UISlicedSprite now_color;
	
	
	
	/// <summary>
	/// ChatDate on the same object, fetched in Start; only the two SendChatMessage overloads that
	/// take text use it to format messages.
	/// </summary>
	private ChatDate cdate;
	/// <summary>
	/// Lets Set_choose_color toggle the palette; Set_color and SetVip_Chat set it back to false
	/// whenever they hide the palette.
	/// </summary>
	private bool choose_color_on;
	
	
	
	private string nomal = "[000000]";
	private string green = "[119311]";
	private string blue = "[00aeef]";
	private string yellow = "[FFF200]";
	private string orange = "[c4730a]";
	private string pink = "[ff3380]";
	private string zi = "[00067f]";
	private string grey = "[CCCCCC]";
	private string xian = "[CCCCCC]______________________________________________________________________[-]\n";
	private string link_xian = "__________";
	
	
	/// <summary>
	/// Clip range restored on every channel switch, together with the list position reset in
	/// Set_chattype, undoing the per-row shifts made by Set_chatitem.
	/// </summary>
	private Vector4 ui_p_save_pos = new Vector4(0,-4.9f,2000,441.45f);
	/// <summary>
	/// Static, so the chosen colour survives panel reloads; 0 is the default white and 1 to 3 take
	/// the colours of sprites color1 to color3.
	/// </summary>
	static public int  vipcolor = 0;
	
	/// <summary>
	/// Current private-chat target; send_chat and change_sendType read its sender_info, and setinfo
	/// replaces it.
	/// </summary>
	private name_link info = new name_link();
	 private ArrayList world_mes = new ArrayList();
	  
	/*表情系统*/
	private float face_y1  = -147f;
	/// <summary>
	/// face_y1 above and this value are the local y of a face sprite placed on the first line and
	/// on a later line of its row.
	/// </summary>
	private float face_y2 = -179f;
	/// <summary>
	/// Put in place of a three-character face code so the label keeps room for the sprite;
	/// face_posstring is appended to the measuring label to find the sprite's x.
	/// </summary>
	private string face_string1 = "‘’";
	private string face_posstring = "‘";
	/// <summary>
	/// Shared by every CreatFace run, but each run sets it just before reading it, within the same
	/// step.
	/// </summary>
	private bool fist_line = true;
	
	void Awake()
	{	
		_ChatType = Chat_Type.world;
		SetVip_Chat();
			
	}
	
	/// <summary>
	/// Shows the palette when it is hidden and hides it when shown, keeping choose_color_on in step
	/// with what is on screen.
	/// </summary>
	public void Set_choose_color()
	{
		if(!choose_color_on)
		{
			UISystemManager.uiManager.set_enable(choose_color,true,true);
			choose_color_on = true;
		}
		else
		{
			UISystemManager.uiManager.set_enable(choose_color,false,true);
			choose_color_on = false;
		}
	}
	
	/// <summary>
	/// Stores the choice in the static vipcolor, so later world and legion messages send it as
	/// colorId, and previews it on now_color; a number outside 0 to 3 keeps the old preview colour.
	/// The palette is always closed afterwards.
	/// </summary>
	public void Set_color(int num)
	{
		vipcolor = num;
		switch(vipcolor)
		{
			
		case 0:
			now_color.color = Color.white;
			break;
		case 1:
			now_color.color = choose_color.FindChild("color1").GetComponent<UISprite>().color;
			break;
		case 2:
			now_color.color = choose_color.FindChild("color2").GetComponent<UISprite>().color;
			break;
		case 3:
			now_color.color = choose_color.FindChild("color3").GetComponent<UISprite>().color;
			break;
		}
		
		UISystemManager.uiManager.set_enable(choose_color,false,true);
		choose_color_on = false;
	}
	
	/// <summary>
	/// The colour button appears only when the VIP power allows coloured chat and the channel is
	/// not private, since send_chat never sends colorId on channel 4; hiding it also closes the
	/// palette.
	/// </summary>
	private void SetVip_Chat()
	{
		
		if(GameDate.vippower.chat_color && _ChatType != Chat_Type.Private)
		{
			UISystemManager.uiManager.set_enable(font_color,true,true);
			//颜色的设置
			if(vipcolor == 0)
			{
				now_color.color = Color.white;
			}
			else
			{
				switch(vipcolor)
				{
					
				case 1:
					now_color.color = choose_color.FindChild("color1").GetComponent<UISprite>().color;
					break;
				case 2:
					now_color.color = choose_color.FindChild("color2").GetComponent<UISprite>().color;
					break;
				case 3:
					now_color.color = choose_color.FindChild("color3").GetComponent<UISprite>().color;
					break;
				}
				
			}
		}
		else
		{
			
			UISystemManager.uiManager.set_enable(font_color,false,true);
			UISystemManager.uiManager.set_enable(choose_color,false,true);
			choose_color_on = false;
		}
	}
	
	
	
	void Start () {
		
		// Removes a WorldBossInfoUI child of the UI root if one exists.
		if(UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI"))
		{
			Destroy(UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI").gameObject);
		}
		
		cdate = transform.GetComponent<ChatDate>();
		// The world list is built only when stored world messages exist; the unread badges below
		// show the saved counts.
		if(_System.chatDate.world_mesage.Count > 0 && _ChatType == Chat_Type.world)
		{
			Set_chattype(Chat_Type.world,transform,"world");
		}
		if(_System.chatDate.private_new_num > 0)
		{
			show_new_chat(Chat_Type.Private);
		}
		if(_System.chatDate.legion_new_num > 0)
		{
			show_new_chat(Chat_Type.legion);
		}
		
	}
	
	/// <summary>
	/// Shows the unread badge for legion or private with the count kept in chatDate; any other type
	/// does nothing.
	/// </summary>
	public void show_new_chat(Chat_Type type)
	{
		switch(type)
		{
		case Chat_Type.legion:
			Transform tran = transform.FindChild("legion_warm");
			tran.FindChild("legion_warm").GetComponent<UISprite>().enabled = true;
			tran.FindChild("Label").GetComponent<UILabel>().text = _System.chatDate.legion_new_num.ToString();
			break;
		case Chat_Type.Private:
			Transform tran2 = transform.FindChild("private_warm");
			tran2.FindChild("private_warm").GetComponent<UISprite>().enabled = true;
			tran2.FindChild("Label").GetComponent<UILabel>().text = _System.chatDate.private_new_num.ToString();
			break;
		}
	}
	
	/// <summary>
	/// Hides the matching unread badge and clears its count text; other types do nothing.
	/// </summary>
	public void delete_new_chat(Chat_Type type)
	{
		switch(type)
		{
		case Chat_Type.legion:
			Transform tran = transform.FindChild("legion_warm");
			tran.FindChild("legion_warm").GetComponent<UISprite>().enabled = false;
			tran.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
			break;
		case Chat_Type.Private:
			Transform tran2 = transform.FindChild("private_warm");
			tran2.FindChild("private_warm").GetComponent<UISprite>().enabled = false;
			tran2.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
			break;
		}
	}
	
	public void setinfo(name_link _info)
	{
		info = _info;
	}
	public name_link get_info()
	{
		return info;
	}
	
	/// <summary>
	/// Strips newlines so the top announcement gets single-line text.
	/// </summary>
	private string repace_n(string tx)
	{
		string trueString = tx.Replace("\n",string.Empty);
		return trueString;
	}
	
	public  void outset(ISFSObject result)//输出消息
	{
		// Each number in "area" is a display target: 1 is the chat list, 2 the top announcement
		// with newlines removed, 3 the bottom announcement; one message may go to several.
		ISFSArray arealist = result.GetSFSArray("area");
		int count = arealist.Count;
		int[] lists = new int[count];
		for(int i = 0;i < count;i++)
		{
			lists[i] = arealist.GetInt(i);
		}
		
		//确认是否为正常的聊天类型
		bool isnotwarm = false;
		
		// Used only for announcements; content is read again further down, so the chat row keeps
		// its newlines.
		string outstr = result.GetUtfString("content");
		
		for(int i = 0;i < lists.Length;i++)
		{
			int j = lists[i];
			switch(j)
			{
			case 1:
				//这个是聊天
				isnotwarm = true;
				break;
				
			case 2:
				//走马射在上面
				outstr = repace_n(outstr);
				
				UISystemManager.uiManager.AnnouncementUI.Set_ann1(outstr);
				
				break;
				
			case 3:
				//走马射在下面
				
				UISystemManager.uiManager.AnnouncementUI.Set_ann2(outstr);
				
				break;
			}
		}
		
		// Without target 1 the message stops here, after any announcements.
		if(!isnotwarm)
			return;
		Debug.Log("in");
		int channel = result.GetInt("channel");
		sender _sender = new sender();
		string content = result.GetUtfString("content");
		Debug.Log(content);
		// Messages for channels this view does not show are handed to chatDate.outset instead of
		// being drawn.
		if(!in_true_channal(channel))
		{
			_System.chatDate.outset(result);
			return;
		}
		else
		{

			// Channel 1 carries no sender object; its sender is set to null further down.
			if(channel != 1)//不是系统频道
			{
				ISFSObject senderinfo = result.GetSFSObject("sender");
				int userid = _System.gamedate.GetMainDate().userId;
				// A private message echoed back from this user takes its details from info, the
				// current target, and vip_level is left unset on this branch.
				if(channel == 4 && senderinfo.GetInt("userId") == userid)//是自己发的
				{
					_sender.own_mes = true;
					_sender.userid = info.sender_info.userid;
					_sender.account = info.sender_info.userAccount;
					_sender.roleid = info.sender_info.roleid;
					_sender.name = info.sender_info.name;
					_sender.contry = info.sender_info.contry;
					_sender.userAccount = info.sender_info.userAccount;
					_sender.userroleId = info.sender_info.userroleId;
					_sender.sexal = info.sender_info.sexal;
					_sender.legion= info.sender_info.legion;
				}
				else //都不是
				{
					_sender.own_mes = false;
					_sender.userid = senderinfo.GetInt("userId");
					_sender.account = senderinfo.GetUtfString("userAccount");
					_sender.roleid = senderinfo.GetInt("userRoleId");
					_sender.name = senderinfo.GetUtfString("userRoleName");
					_sender.contry = senderinfo.GetUtfString("contryName");
					_sender.userAccount = senderinfo.GetUtfString("userAccount");
					_sender.userroleId = senderinfo.GetInt("userRoleId");
					_sender.legion= senderinfo.GetUtfString("legionName");
					_sender.vip_level = senderinfo.GetInt("vipLevel");
					// Admins get vip_level 10000, which Set_chatitem shows as the "kf" badge.
					if(senderinfo.GetBool("isAdmin"))
					{
						
						_sender.vip_level = 10000;
					}
						
					// Gender 1 maps to the male sign; any other value maps to the female sign.
					int sex  = senderinfo.GetInt("gender");
					if(sex == 1)
						_sender.sexal = "♂";
					else
						_sender.sexal = "♀";
				}
			}
			
			// Only sender_info from this object is passed on; for channel 1 it is null, so the row
			// gets no VIP badge.
			name_link link_info = new name_link();
			Chat_Type linkto = channal_to_type(channel);
			link_info.type = change_type(linkto);
			link_info.sender_info = _sender;
			
			if(channel == 1)
			{
				link_info.sender_info = null;
			}
			
			SendChatMessage(content,link_info.sender_info,channel);
		}
	}
	
	/// <summary>
	/// System and world share the world link category; a value not listed falls back to world_name.
	/// </summary>
	private link_type change_type(Chat_Type _ChatType)
	{
		switch(_ChatType)
		{
			
		case Chat_Type.system:
		case Chat_Type.world:
			return link_type.world_name;
				
		case Chat_Type.legion:
			return link_type.legion_name;
		case Chat_Type.Private:
			return link_type.private_name;
				
		}
		return link_type.world_name;
	}
	
	/// <summary>
	/// Server numbers 1 to 4 map to system, world, legion and private; any other number yields
	/// system.
	/// </summary>
	private Chat_Type channal_to_type(int channal)
	{
		Chat_Type _type = Chat_Type.system;
		switch(channal)
		{
		case 1:
			_type = Chat_Type.system;
			break;
			
		case 2:
			_type = Chat_Type.world;
			break;
			
		case 3:
			_type = Chat_Type.legion;
			break;
			
		case 4:
			_type = Chat_Type.Private;
			break;
			
		}
		
		return _type;
	}
	
	/// <summary>
	/// Same mapping taken straight from the number, for example 3 gives legion_name and an unknown
	/// number gives world_name.
	/// </summary>
	private link_type channal_to_link(int channal)
	{
		switch(channal)
		{
		case 1:
		case 2:
			return link_type.world_name;
		case 3:
			return link_type.legion_name;
		case 4:
			return link_type.private_name;
		}
		return link_type.world_name;
	}
	
	/// <summary>
	/// Removes only the single oldest entry per call, so a list of 102 items becomes 101.
	/// </summary>
	private void ReMoveMessage(ArrayList messages)
	{
		if(messages.Count > 100)
		{
			messages.RemoveAt (0);
		}
	}
	
	/// <summary>
	/// The world view accepts both system (1) and world (2); other views need an exact match
	/// between enum value and channel number.
	/// </summary>
	private bool in_true_channal(int channal)
	{
		if(_ChatType == Chat_Type.world)
		{
			if(channal == 1 || channal ==2)
			{
				return true;
			}
		}
		
		if((int)_ChatType == channal)
			return true;
		
		
		return false;
	}
	
	/// <summary>
	/// Resets the panel for a new channel: VIP controls, existing rows, tab highlight, scroll
	/// state, rebuilt rows and the input layout, in that order.
	/// </summary>
	public void Set_chattype(Chat_Type _type,Transform _tran,string name)
	{
		_ChatType = _type;
		SetVip_Chat();
		for(int i = 0;i < list.GetChildCount();i++)
		{
			Transform tran = list.GetChild (i);
			
			Destroy(tran.gameObject);
		}
		// Destroy takes effect at the end of the frame, so the rows are detached to keep them out
		// of list.childCount while the list is rebuilt.
		list.DetachChildren ();
		delete_choose(_tran,name);
		// Position and clip range are reset together because Set_chatitem moves both by one cell
		// height per row.
		list.localPosition = new Vector3(7.42f,0,-2);
		list.GetComponent<UIPanel>().clipRange = ui_p_save_pos;
		send_tx.text = string.Empty;		
		SendChatMessage();
		change_sendType();
		
	}
	
	public void change_sendType()
	{
		Vector3 size = send_name.relativeSize;
		Vector3 sendlocal = send_tx.transform.localPosition;
		
		// World and legion hide the name prefix and give the input its full width of 569; private
		// shows the target prefix, moves the input right by the prefix width times 31, and narrows
		// it to 360.
		switch(_ChatType)
		{
		case Chat_Type.world:
		case Chat_Type.legion:
			send_name.enabled = false;
			send_tx.transform.localPosition = new Vector3(8f,sendlocal.y,sendlocal.z);
			send_tx.lineWidth = 569;
			UISystemManager.uiManager.set_enable(choose_friend,false,true);
			break;
		case Chat_Type.Private:
			if(info.sender_info == null)
			{
				// With no target yet, the prefix is the tip text followed by empty brackets.
				send_name.text = MutliLanguage.GetText("chat_privatetip") + "【】:";
			}
			else
			{
				send_name.text = MutliLanguage.GetText("chat_privatetip2",info.sender_info.name);
			}
			
			
			UISystemManager.uiManager.set_enable(choose_friend,true,true);
			send_name.enabled = true;
			send_tx.transform.localPosition = new Vector3(8+  send_name.relativeSize.x * 31 ,sendlocal.y,sendlocal.z);
			send_tx.lineWidth = 360;
			break;
		}
		send_tx.text = string.Empty;
		
	}
	
	/// <summary>
	/// Clears all three tabs and then selects the child named name, so name must match one of the
	/// tabs under _tran.
	/// </summary>
	private void delete_choose(Transform _tran,string name)
	{
		Set_btn_type(_tran.FindChild("world"),2);
		Set_btn_type(_tran.FindChild("legion"),2);
		Set_btn_type(_tran.FindChild("private"),2);
		Set_btn_type(_tran.FindChild(name),1);
	}
	
	/// <summary>
	/// Type 1 shows the selected background and icon; any other value shows the unselected pair.
	/// </summary>
	private void Set_btn_type(Transform tran,int type)
	{
		if(type == 1)
		{
			tran.FindChild("Bg_Selected").GetComponent<UISprite>().enabled = true;
			tran.FindChild("Bg_Unselect").GetComponent<UISprite>().enabled = false;
			tran.FindChild("Icon1").GetComponent<UISprite>().enabled = true;
			tran.FindChild("Icon2").GetComponent<UISprite>().enabled = false;
		}
		else
		{
			tran.FindChild("Bg_Selected").GetComponent<UISprite>().enabled = false;
			tran.FindChild("Bg_Unselect").GetComponent<UISprite>().enabled = true;
			tran.FindChild("Icon1").GetComponent<UISprite>().enabled = false;
			tran.FindChild("Icon2").GetComponent<UISprite>().enabled = true;
		}
	}
	
	/// <summary>
	/// Replays text saved in chatDate for the current channel into out_tx and then clears that
	/// list; the system type reads the world list but leaves it intact.
	/// </summary>
	private void get_outmes()
	{
		
		ArrayList mesarray = new ArrayList();
		switch(_ChatType)
		{
		case Chat_Type.system:
		case Chat_Type.world:
			mesarray = _System.chatDate.save_world_mes;
			break;
		case Chat_Type.legion:
			mesarray = _System.chatDate.save_legion_mes;
			break;
		case Chat_Type.Private:
			mesarray = _System.chatDate.save_private_mes;
			break;
		}
		
		if(mesarray.Count == 0)
			return;
		
		foreach(string s in mesarray)
		{
			SendChatMessage(s);
		}
		
		switch(_ChatType)
		{
		case Chat_Type.system:
			break;
		case Chat_Type.world:
			 _System.chatDate.save_world_mes.Clear();
			break;
		case Chat_Type.legion:
			_System.chatDate.save_legion_mes.Clear();
			break;
		case Chat_Type.Private:
			_System.chatDate.save_private_mes.Clear();
			break;
		}
	}
	
	/// <summary>
	/// Counts how many of the listed words and symbols occur, each at most once however often it
	/// repeats. A count of 7 or more blocks the message; 10 or more also raises isGua, and the
	/// third such message opens a warning and starts the quit coroutine. For example, text
	/// containing eight listed items is blocked while isGua stays unchanged.
	/// </summary>
	private  bool GuaB(string tex)
	{
		int wordnum = 0;
		if(tex.Contains("台幣"))
			wordnum += 1;
		
		if(tex.Contains("台 幣"))
			wordnum += 1;
		
		if(tex.Contains("臺幣"))
			wordnum += 1;
		
		if(tex.Contains("臺 幣"))
			wordnum += 1;
		
		if(tex.Contains("="))
			wordnum += 1;
		
		if(tex.Contains("+"))
			wordnum += 1;
		
		
		if(tex.Contains("元寶"))
			wordnum += 1;
		
		if(tex.Contains("元 寶"))
			wordnum += 1;
		
		if(tex.Contains("元宝"))
			wordnum += 1;
		
		if(tex.Contains("聲望"))
			wordnum += 1;
		
		if(tex.Contains("聲 望"))
			wordnum += 1;
		
		if(tex.Contains("声望"))
			wordnum += 1;
		
		if(tex.Contains("銀兩"))
			wordnum += 1;
		
		if(tex.Contains("銀 兩"))
			wordnum += 1;
		
		if(tex.Contains("银两"))
			wordnum += 1;
		
		if(tex.Contains("將魂"))
			wordnum += 1;
		
		if(tex.Contains("將 魂"))
			wordnum += 1;
		
		if(tex.Contains("将魂"))
			wordnum += 1;
		
		
		if(tex.Contains("武將"))
			wordnum += 1;
		
		if(tex.Contains("武 將"))
			wordnum += 1;
		
		if(tex.Contains("武将"))
			wordnum += 1;
		
		if(tex.Contains("萬"))
			wordnum += 1;
		
		if(tex.Contains("VIP"))
			wordnum += 1;
		if(tex.Contains("Vip"))
			wordnum += 1;
		if(tex.Contains("vip"))
			wordnum += 1;
		
		if(tex.Contains("Line"))
			wordnum += 1;
		
		if(tex.Contains("line"))
			wordnum += 1;
		
		if(tex.Contains("QQ"))
			wordnum += 1;
		
		if(tex.Contains("qq"))
			wordnum += 1;
		
		if(tex.Contains("LINE"))
			wordnum += 1;
		
		if(tex.Contains("先"))
			wordnum += 1;
		
		if(tex.Contains("貨"))
			wordnum += 1;
		
		Debug.Log(wordnum);
		if(wordnum >= 10)
		{
			 // isGua is static, so these counts build up across panels and nothing here resets
			 // them.
			 isGua ++;
			if(isGua >= 3)
			{
				UISystemManager.uiManager.MessageBox(transform,"你的操作已被監控，5秒后退出遊戲","Exit");
				StartCoroutine(GuaExeit());
			}
		}
		
		if(wordnum >= 7)
		{
			return true;
		}
		
		return false;
		
	}
	
	IEnumerator GuaExeit()
	{
		// Quits after four seconds whether or not the dialog is answered.
		yield return new WaitForSeconds(4f);
		Application.Quit();
	}
	
	private void Exit()
	{	
		Application.Quit ();
	}
	
	static bool superman;
	static int isGua = 0;
	
	/// <summary>
	/// Sends on channel 2 by default; private sends need a target with a name and a nonzero userid,
	/// and add a reader object naming that target.
	/// </summary>
	public void send_chat()//聊天按钮
	{
		if(send_tx.text == string.Empty)
			return;
		
		if(GuaB(send_tx.text))
		{
			UISystemManager.uiManager.Load_Tx_Warming("你被禁止該言論，謝謝合作",2);
			return;
		}

		SFSObject sfsobj = new SFSObject();
		int channal = 2;
		switch(_ChatType)
		{
		case Chat_Type.world:
			channal = 2;
			break;
		case Chat_Type.legion:
			channal = 3;
			break;
		case Chat_Type.Private:
			channal = 4;
			if(info.sender_info != null)
				Debug.Log("info.sender_info="+info.sender_info+"info.sender_info.name="+info.sender_info.name+"info.sender_info.userid="+info.sender_info.userid);
			if(info.sender_info == null || info.sender_info.name == string.Empty || info.sender_info.userid == 0)
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("chat_warmmingtip"),2);
				return;
			}
			SFSObject readsfs = new SFSObject();
			readsfs.PutInt("userId",info.sender_info.userid);
			readsfs.PutUtfString("userAccount",info.sender_info.userAccount);
			readsfs.PutInt("userRoleId",info.sender_info.userroleId);
			sfsobj.PutSFSObject("reader",readsfs);
			break;
		}
		
		sfsobj.PutInt("channel",channal);
		// colorId is sent only outside private chat and only when the VIP power allows coloured
		// chat.
		if(channal != 4 && GameDate.vippower.chat_color)
		sfsobj.PutInt("colorId",vipcolor);
		// The input is not cleared here; send_success clears it.
		sfsobj.PutUtfString("content",send_tx.text);
		
		_System.netWorld.Sendqestion("Chat.chat",sfsobj,false);
	}
	
	public void send_success()
	{
		send_tx.text = string.Empty;
	}
	
	
	private void SendChatMessage()//切换频道
	{
		Debug.Log ("切换频道");
		
		
		change_messhow();
		
	}
	
	/// <summary>
	/// Rebuilds one row per stored message in the dictionary's enumeration order; the system type
	/// falls back to the world messages.
	/// </summary>
	private void change_messhow()
	{
		Dictionary<int,chat_mesage> mesdate = new Dictionary<int, chat_mesage>();
		switch(_ChatType)
		{
		case Chat_Type.world:
			mesdate = _System.chatDate.world_mesage;
			break;
		case Chat_Type.legion:
			mesdate = _System.chatDate.legion_mesage;
			break;
		case Chat_Type.Private:
			mesdate = _System.chatDate.private_mesage;
			break;
		default:
			mesdate = _System.chatDate.world_mesage;
			break;
		}
		foreach(chat_mesage mes in mesdate.Values)
		{
			Set_chatitem(mes);
		}
	}
	
	/// <summary>
	/// Appends stored text to out_tx and hands its growth in height to cdate.instance_link, for
	/// example 36 when the label grows from 40 to 76.
	/// </summary>
	private void SendChatMessage(string mes)//这个是从本地存储的信息出来的；
	{
			float lastheight = out_tx.relativeSize.y;
		
			out_tx.text = cdate.add_mes(_ChatType,mes);

			dragable(out_tx);
		
			cdate.instance_link((int)(out_tx.relativeSize.y-lastheight),_ChatType);
		
		send_tx.text = string.Empty;
	}
	
	/// <summary>
	/// Formats the message, saves it in the shared store under its link category, trims the row
	/// list to max_num and then appends the new row.
	/// </summary>
	private void SendChatMessage(string mes,sender sender_info,int channal)//这个从服务器那来的；
	{
		string outmes2 = cdate.set_mes(_ChatType,mes,sender_info,channal);
		
		_System.chatDate.save_chat_mes(channal_to_link(channal),outmes2,sender_info);
		
		chat_mesage new_chat = new chat_mesage();
		new_chat.mes = outmes2;
		new_chat.sender_info = sender_info;

		
		int max_num = _System.chatDate.max_num;
		
		// Over the limit, rows are destroyed from the highest index down; with max 50 and 53 rows,
		// indices 52, 51 and 50 go.
		if(list.childCount > max_num)
		{
			for(int i = 0,num = list.childCount - max_num;i<num;i++)
			{
				Destroy(list.GetChild(list.childCount - 1 - i).gameObject);
			}
		}
		else if(list.childCount == max_num)
		{
			// Destroy is deferred, so this row still counts in list.childCount when Set_chatitem
			// checks it, and the list is not shifted for the new row.
			Destroy(list.GetChild(0).gameObject);
		}
		
		Set_chatitem(new_chat);
		
	}
	
	private void Set_chatitem(chat_mesage c_m)
	{
		string texttt = c_m.mes;
		
		sender sender_info = c_m.sender_info;

		GameObject cgo = Instantiate(copy.gameObject) as GameObject;
		Transform tran = cgo.transform;
		tran.parent = list;
		tran.localPosition = Vector3.zero;
		tran.localScale = Vector3.one;
		
		
		string texx = string.Empty;
		// Long text, over 100 characters or with a newline, is cut only if it contains the
		// chat_info3 text: over 50 characters keeps the first 50 plus "......", otherwise "....."
		// is appended, and the more link keeps the full text.
		if(texttt.Length > 100 || texttt.Contains("\n"))
		{
			if(texttt.Contains(MutliLanguage.GetText("chat_info3")))
			{
				if(texttt.Length > 50)
				{
					texx = texttt.Substring(0,50)  +"......";
				}
				else
				{
					texx = texttt + ".....";
				}				
				// "[-n]" marks a line break in stored text and becomes a real newline for display.
				tran.FindChild("tex").GetComponent<UILabel>().text = texx.Replace("[-n]","\n");

				Transform more = tran.FindChild("more");
				UISystemManager.uiManager.set_enable(more,true,true);
				
				Transform more2 = tran.FindChild("more2");
				UISystemManager.uiManager.set_enable(more2,true,true);
				
				more.GetComponent<link_click>()._name = texttt.Replace("[-n]","\n");
			}
			else
			{
				
				tran.FindChild("tex").GetComponent<UILabel>().text = texttt.Replace("[-n]","\n");
			}
			
		}
		else
		{
			tran.FindChild("tex").GetComponent<UILabel>().text = texttt.Replace("[-n]","\n");
		}
		
		if(sender_info != null)
		{
			UISprite vip = tran.FindChild("vip").GetComponent<UISprite>();
			if(c_m.sender_info.vip_level > 0 && _ChatType != Chat_Type.Private)
			{
				
				// Level 3 gives sprite "vip3"; level 10000 is swapped for "kf".
				vip.spriteName = "vip" + c_m.sender_info.vip_level;
				
				if(c_m.sender_info.vip_level == 10000)
				{
					vip.spriteName = "kf";
				}
				vip.enabled = true;
				
				if(!_System.LanguageNomalType)
				{
					switch(_ChatType)
					{
					case Chat_Type.world:
						//系统，世界频道 vip
						vip.transform.localPosition = new Vector3(-319.71f,-119.2f,0);
						break;
					case Chat_Type.legion:
						vip.transform.localPosition = new Vector3(-313.3f,-119.2f,0);
						break;
						
					}
				}
			}
			else
			{
				vip.enabled = false;
			}
		}
		
		
		link_click dd = tran.FindChild("link").GetComponent<link_click>();
		dd.info.sender_info = sender_info;
		
		// The link child is renamed to the link category's enum name, for example world_name.
		tran.FindChild("link").name = change_type(_ChatType).ToString();
		
		list.GetComponent<UIGrid>().Reposition();
		
		// From the second row on, each row moves the clip centre down by one cell height and the
		// list up by the same amount; with cellHeight 30 the clip y goes from -4.9 to -34.9 and
		// the list y from 0 to 30.
		if(list.GetChildCount() > 1 && list.childCount <= _System.chatDate.max_num)
		{
			UIPanel partpanel = list.GetComponent<UIPanel>();
			
			Vector4 saveclip = new Vector4();
			saveclip = partpanel.clipRange;
			
			float y = list.transform.GetComponent<UIGrid>().cellHeight;
			partpanel.clipRange = new Vector4(saveclip.x,saveclip.y-y,saveclip.z,saveclip.w);
			
			Vector3 relx = list.localPosition;
			list.localPosition = new Vector3(relx.x,relx.y+y,relx.z);
		}
		
		StartCoroutine(CreatFace(tran,tran.FindChild("tex").GetComponent<UILabel>(),0));
	}
	
	/// <summary>
	/// Waits a fixed update so the label has laid out its text before its size is read, then turns
	/// the first "/" and the two characters after it into a face sprite, for example "/12" becomes
	/// sprite "12".
	/// </summary>
	IEnumerator CreatFace(Transform tran,UILabel tex,int times)
	{
		
		yield return new WaitForFixedUpdate();
		string texinfo = tex.text;
		if(texinfo.Contains("/"))
		{
			int index = texinfo.IndexOf("/");
			// A "/" within the last two characters ends the scan.
			if(texinfo.Length < (index + 3))
				yield break;
			string facenum = texinfo.Substring(index,3);
			Dictionary<string,faceInfo> fi = _System.dateBase.faceinfo;
			// An unknown code is retried on the same text, so the scan ends when times reaches 5.
			if(!fi.ContainsKey(facenum))
			{
				times ++;
				if(times < 5)
					StartCoroutine(CreatFace(tran,tex,times));
				yield break;
			}
			else
			{
				Debug.Log(texinfo.Contains("\n"));
				// Measures the current line's text before the code, starting after the last
				// newline, or at 0 when LastIndexOf returns -1, with wrapping off.
				tex.text = texinfo.Substring(0,index) + face_string1 + texinfo.Substring(index+3);
				UILabel texttest = tran.FindChild("textest").GetComponent<UILabel>();
				texttest.lineWidth = 0;
				int lineStart = texinfo.LastIndexOf("\n", index);
				texttest.text = texinfo.Substring(lineStart+1, index - lineStart - 1) + face_posstring;
				Debug.Log(texttest.relativeSize.x + "___" + tex.relativeSize.x);
				Vector2 creatpos = tran.FindChild("textest").GetComponent<UILabel>().relativeSize;
				// If the measured width is under the label width the face sits on the first line;
				// otherwise x is the overflow, for example 26 minus 20 gives 6, on the next line.
				if(texttest.relativeSize.x < tex.relativeSize.x)
				{
					fist_line = true;
				}
				else
				{
					float _x = texttest.relativeSize.x - tex.relativeSize.x;
					creatpos.x = _x;
					fist_line = false;
				}
				
				GameObject cgo = Instantiate(facecopy.gameObject) as GameObject;
				Transform face = cgo.transform;
				face.parent = tran;
				if(fist_line)
				{
					face.localPosition = new Vector3((texttest.transform.localScale.x * creatpos.x ) + texttest.transform.localPosition.x,face_y1,-2);
					Debug.Log(face.localPosition);
				}
				else
				{
					face.localPosition = new Vector3((texttest.transform.localScale.x * creatpos.x ) + texttest.transform.localPosition.x,face_y2,-2);
					Debug.Log(face.localPosition);
				}
				face.localScale = facecopy.localScale;
				face.GetComponent<UISprite>().spriteName = facenum.Replace("/",string.Empty);
				// Each pass replaces one code, so a row gets at most five faces.
				times ++;
				if(times >= 5)
					yield break;
				else
					StartCoroutine(CreatFace(tran,tex,times));
			}
		}
	}
	
	/// <summary>
	/// Appends the chosen face code to the input.
	/// </summary>
	private void ChooseFace(string facenum)
	{
		Debug.Log(facenum);
		send_tx.text = send_tx.text + facenum;
	}
	
	
	/// <summary>
	/// Labels taller than 18 become draggable and their collider matches the label; a height of 60
	/// gives centre y 30 and size y 60.
	/// </summary>
	private void dragable(UILabel label)
	{
		UIDragPanelContents dragp = label.GetComponent<UIDragPanelContents>();
		BoxCollider bc = label.GetComponent<BoxCollider>();
		if(label.relativeSize.y > 18)
		{
			dragp.enabled = true;
			
			bc.center = new Vector3(bc.center.x,label.relativeSize.y/2,bc.center.z);
			bc.size = new Vector3(bc.size.x,label.relativeSize.y,bc.size.z);
		}
		else
		{
			dragp.enabled = false;
		}
	}
	
	/// <summary>
	/// Fills the friend picker; an empty list shows the "none" label, the first entry reuses the
	/// existing first child and each further entry clones it.
	/// </summary>
	public void set_chooselist(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("list");
		
		int count = list.Count;
		Debug.Log(count);
		if(count == 0)
		{
			transform.FindChild("ChooseList").FindChild("none").GetComponent<UILabel>().enabled = true;
			return;
		}
		Transform head_list = transform.FindChild("ChooseList").FindChild("head_list");
		Transform fristt = head_list.GetChild(0);
		Transform creat = null;
		
		for(int i = 0;i<count;i++)
		{
			ISFSObject mydata = list.GetSFSObject(i);
			if(i == 0)
			{
				creat = fristt;
				UISystemManager.uiManager.set_enable(fristt,true,true);
			}
			else
			{
				GameObject cgo = Instantiate(fristt.gameObject) as GameObject;
				creat = cgo.transform;
				creat.parent = head_list;
				creat.localScale = fristt.localScale;
				creat.localPosition = fristt.localPosition;
				creat.name = fristt.name;
			}
			
			// "head" comes as a string and is converted to an int; text that is not a number
			// throws FormatException.
			creat.FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(mydata.GetUtfString("head")));
			creat.FindChild("name").GetComponent<UILabel>().text =  mydata.GetUtfString("name");
			
			name_link link_mes = new name_link();
			
			
			link_mes.sender_info.userAccount = mydata.GetUtfString("userAccount");
			link_mes.sender_info.userid = mydata.GetInt("userId");
			link_mes.sender_info.userroleId = mydata.GetInt("roleId");
			link_mes.sender_info.name = mydata.GetUtfString("name");
			link_mes.sender_info.legion = mydata.GetUtfString("legionName");
			link_mes.sender_info.contry = mydata.GetUtfString("contryName");
			
			// This list uses the key "sex" where outset uses "gender"; 1 maps to the male sign,
			// any other value to the female sign.
			int sex = mydata.GetInt("sex");
			if(sex == 1)
			{
				link_mes.sender_info.sexal = "♂";
			}
			else
			{
				link_mes.sender_info.sexal = "♀";
			}
			
			creat.GetComponent<link_click>().setinfo(link_mes);
		}
		
		head_list.GetComponent<UIGrid>().Reposition();
	}
}
