/*
 * Shows the mail inbox: a list of rows built from a server reply and a detail pane for the
 * selected mail. SetListData fills m_list and builds one row per entry, named ITEM_PREP plus its
 * index, so row names and list indices stay in step. Selecting a row shows its detail, or requests
 * it from the server if missing; SetContentData stores the reply and redraws. Deletion, reply and
 * attachment collection go through requests whose success handlers update the same selection
 * state. Start must run first, because every other method uses the components it caches.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class MailInboxUI : MonoBehaviour {
	/// <summary>
	/// Summary of one mail; detail stays null until SetContentData stores a fetched body for it.
	/// </summary>
	public class MailInfo{
		public string name = string.Empty;
		public string title = string.Empty;
		public int id = -1;
		public MailManager.MailType type = MailManager.MailType.personal;
		public MailDetail detail;
		public bool isOpen;
	}
	public class ToolInfo{
		public string toolIndexName;
		public int count;
	}
	/// <summary>
	/// Currency amounts plus the list of ToolInfo items carried by a system mail.
	/// </summary>
	public class AttachInfo{
		public int coin;
		public int gold;
		public int reputation;
		public int jianghun;
		public ArrayList tools = new ArrayList();
	}
	public class MailDetail{
		public string time;
		public string text;
		public bool isGet;
		public AttachInfo attachment;
	}
	
	/// <summary>
	/// Index into m_list of the shown mail; -1 means nothing is selected.
	/// </summary>
	int m_curSelected= -1;
	/// <summary>
	/// Holds MailInfo entries; a deleted mail leaves a null slot so later indices still match their
	/// row names.
	/// </summary>
	ArrayList m_list = new ArrayList ();
	
	/// <summary>
	/// Row names are "Item_0", "Item_1", and so on; MailClick parses the number back out.
	/// </summary>
	public const string ITEM_PREP = "Item_";
	public UIAtlas EQUIP_ATLAS,TOOL_ATLAS,MATERIAL_ATLAS,JEWL_ATLAS,HEAD_ATLAS;
	
	private Transform m_listTran;

	private UILabel m_content_sender;
	private UILabel m_content_title;
	private UILabel m_content_time;
	private UILabel m_content_text;
	private UISprite m_content_serviceIcon;

	private UILabel m_curCountLabel;
	private UISprite m_tipsOverflowIcon;
	private UILabel m_tipsOverflowText;

	private UIScrollBar m_content_scrollBar;

	private BoxCollider m_detailBtn_collider;
	private UISprite m_detailBtn_bg;
	private UILabel m_detailBtn_label;

	private Transform m_contentTran;
	/// <summary>
	/// Inbox capacity from the server, used by UpdateCount for the overflow warning.
	/// </summary>
	private int m_maxCount;
	
	public enum DetailBtnType{
		unknown,
		reply,
		get,
	};
	
	/// <summary>
	/// Decides what OnClickBtnReplyGet does.
	/// </summary>
	private DetailBtnType m_detailBtnType;
	
	/// <summary>
	/// Caches child components by hierarchy path, so the names used here must match the prefab.
	/// </summary>
	void Start(){
		m_listTran = transform.FindChild("Mails_List");
		Transform detailTran = transform.FindChild("Detail");
		m_content_sender = detailTran.FindChild ("Sender").GetComponent<UILabel>();
		m_content_time = detailTran.FindChild ("Time").GetComponent<UILabel>();
		m_content_title = detailTran.FindChild ("Title").GetComponent<UILabel>();
		m_content_serviceIcon = detailTran.FindChild ("ServiceIcon").GetComponent<UISprite>();
		m_contentTran =  detailTran.FindChild("Content");
		m_content_text = m_contentTran.FindChild ("Text").GetComponent<UILabel>();
		m_curCountLabel = transform.FindChild ("Cur_count").GetComponent<UILabel>();
		m_tipsOverflowIcon = transform.FindChild ("Tips_overflow").FindChild("icon").GetComponent<UISprite>();
		m_tipsOverflowText = transform.FindChild ("Tips_overflow").FindChild("text").GetComponent<UILabel>();
		
		m_content_scrollBar = detailTran.FindChild("Scroll Bar").GetComponent<UIScrollBar>();

		m_detailBtn_bg = detailTran.FindChild("Btn_ReplyGet").FindChild ("Background").GetComponent<UISprite> ();
		
		m_detailBtn_label = detailTran.FindChild("Btn_ReplyGet").FindChild ("Label").GetComponent<UILabel> ();
		m_detailBtn_collider = detailTran.FindChild ("Btn_ReplyGet").GetComponent<BoxCollider> ();
	}
	public void SetListData(ISFSObject result)
	{
		m_maxCount = result.GetInt("maxMailCount");
		ISFSArray ary = result.GetSFSArray ("mailList");
		// Indices are rebuilt below, so any previous selection is cleared.
		m_list.Clear();
		m_curSelected = -1;
		foreach(ISFSObject item in ary){
			MailInfo info = new MailInfo();
			info.name = item.GetUtfString("senderName");
			info.title = item.GetUtfString("EmailTitle");
			info.id = item.GetInt("EmailId");
			info.type = (MailManager.MailType)item.GetInt("EmailType");
			info.detail = null;
			// Only 1 counts as opened; any other value is unread.
			info.isOpen = item.GetInt("IsOpen")==1?true:false;
			m_list.Add(info);
		}
		
		// Reverses the server order; for a reply listing ids 5, 6, 7, row Item_0 shows mail 7.
		m_list.Reverse(0,m_list.Count);


		Transform list = transform.FindChild("Mails_List");
		// Walks backwards because detaching a child shifts later child indices. Only rows with the
		// item prefix are removed, so other children stay.
		for (int i = list.childCount - 1; i >= 0; i--)
		{
			Transform oldChild = list.GetChild(i);
			if (oldChild.name.StartsWith(ITEM_PREP))
			{
				// Unity's Destroy only takes effect at the end of the frame. Detaching first
				// removes the old row from the grid and from FindChild lookups before new rows
				// with the same names are added.
				oldChild.parent = null;
				Destroy(oldChild.gameObject);
			}
		}
		GameObject item_gameObj = Resources.Load("UI/Mail/Inbox_item") as GameObject;
		for(int i=0;i<m_list.Count;i++)
		{
			GameObject clone = (GameObject)GameObject.Instantiate(item_gameObj);
			clone.name = ITEM_PREP + i;
			Transform item = clone.transform;
			// Reparenting changes the local transform, so scale and position are copied from the
			// prefab afterwards.
			item.parent = list;
			item.localScale = item_gameObj.transform.localScale;
			item.localPosition = item_gameObj.transform.localPosition;
			item.name = clone.name;

			MailInfo info = (MailInfo)m_list[i];
			// Client-service and system mails show a fixed localized sender and a name icon
			// instead of the letter icon. Personal mails show the sender name with an NGUI colour
			// tag.
			if (info.type == MailManager.MailType.clientservice) {
				item.FindChild("name").GetComponent<UILabel>().text = MutliLanguage.GetText("email_text_mail_type_kefu");
				item.FindChild("icon").GetComponent<UISprite>().enabled = false;
				item.FindChild("name_icon").GetComponent<UISprite>().enabled = true;
				item.FindChild("name_icon").GetComponent<UISprite>().spriteName = "service";
			} else if (info.type == MailManager.MailType.system) {
				item.FindChild("name").GetComponent<UILabel>().text = MutliLanguage.GetText("email_text_mail_type_system");
				item.FindChild("icon").GetComponent<UISprite>().enabled = false;
				item.FindChild("name_icon").GetComponent<UISprite>().enabled = true;
				item.FindChild("name_icon").GetComponent<UISprite>().spriteName = "system";
			} else {
				item.FindChild("name").GetComponent<UILabel>().text = "[c4730a]"+info.name;
				item.FindChild("name_icon").GetComponent<UISprite>().enabled = false;
				item.FindChild("icon").GetComponent<UISprite>().enabled = true;
			}
			item.FindChild("title").GetComponent<UILabel>().text = "[000000]"+info.title;
			// Read mails get a gray background and an opened-letter icon.
			if (info.isOpen) {
				item.FindChild("bg").GetComponent<UISlicedSprite> ().spriteName = "box_gray_0";
				item.FindChild("icon").GetComponent<UISprite> ().spriteName = "letter_open";
			} else {
				item.FindChild("bg").GetComponent<UISlicedSprite> ().spriteName = "box_white_0";
				item.FindChild("icon").GetComponent<UISprite> ().spriteName = "letter";
			}
		}
		
		// Asks the UIGrid to lay out the new rows again.
		list.GetComponent<UIGrid> ().repositionNow = true;
		UpdateCount ();
	}
	public void ClickItem(int pos){
		// Ignores indices past the end and repeat clicks on the current row.
		if (pos >= m_list.Count || pos == m_curSelected)
			return;
		
		string itemPath = ITEM_PREP + pos;
		
		Transform item = m_listTran.FindChild (itemPath);
		// Highlights the new row and marks it read. The previously selected row is reset to the
		// gray read style below.
		item.FindChild ("bg").GetComponent<UISlicedSprite> ().spriteName = "box_yellow_0";
		((MailInfo)m_list [pos]).isOpen = true;
		item.FindChild ("icon").GetComponent<UISprite> ().spriteName = "letter_open";
		if (m_curSelected != -1) {
			Transform lastItem = m_listTran.FindChild (ITEM_PREP + m_curSelected);
			lastItem.FindChild ("bg").GetComponent<UISlicedSprite> ().spriteName = "box_gray_0";
		}
		m_curSelected = pos;
		
		UpdateContent ();
	}
	/// <summary>
	/// Has three cases. With no selection it clears the pane. If the selected mail has detail, it
	/// renders it. If not, it sends a read request and leaves the pane as it is until the detail is
	/// stored.
	/// </summary>
	public void UpdateContent()
	{
		if (m_curSelected != -1) {
			MailInfo info = (MailInfo)m_list[m_curSelected];
			MailDetail detail = info.detail;
			if (detail != null) {
				m_content_title.text = info.title;
				m_content_time.text = detail.time;
				if(info.type == MailManager.MailType.clientservice){
					m_content_serviceIcon.enabled = true;
					m_content_sender.text = "[007f00]"+info.name;
				}else{
					m_content_serviceIcon.enabled = false;
					m_content_sender.text = "[c4730a]"+info.name;
				}
				m_content_text.text = detail.text;
				// Estimates the text height as line count times label scale. For example, 3 lines
				// at scale 20 give 60, so the attachment block is placed at y = -80.
				string[] lines = m_content_text.processedText.Split('\n');
				int count = lines.Length;
				float y = m_content_text.transform.localScale.y * count;
				
				// Removes the attachment block of the previously shown mail before possibly
				// building a new one.
				Transform attachTran = m_contentTran.FindChild ("Attach");
				if (attachTran != null) {
					Destroy (attachTran.gameObject);
				}
				if (info.type == MailManager.MailType.system) {
					if (detail.attachment != null) {
						GameObject attachment = Resources.Load ("UI/Mail/Attach") as GameObject;
						GameObject attach_clone = (GameObject)GameObject.Instantiate (attachment.transform.gameObject);
						attach_clone.transform.parent = m_contentTran;
						attach_clone.layer = 8;
						attach_clone.transform.localScale = attachment.transform.localScale;
						Vector3 pos = attachment.transform.localPosition;
						pos.y = -(y + 20f);
						attach_clone.transform.localPosition = pos;
						attach_clone.transform.name = "Attach";
						
						Transform attachTran2 = attach_clone.transform;

						AttachInfo att = detail.attachment;
						float item_sum_height = 0;
						// Tool rows are stacked by the grid; the block height is rounded-up rows
						// times cell height plus 10. For example, 7 tools at 5 per line give 2
						// rows.
						if (att.tools.Count > 0) {
							Transform toolTran = attachTran2.FindChild ("Tools");
							GameObject tool_item = Resources.Load ("UI/Mail/Tool_Item") as GameObject;
							for (int i = 0; i < att.tools.Count; i++) {
								ToolInfo item = (ToolInfo)att.tools [i];
								CreateToolItem (toolTran, tool_item, ITEM_PREP, i, item.toolIndexName, item.count);
							}
							UIGrid toolGrid = toolTran.GetComponent<UIGrid> ();
							toolGrid.repositionNow = true;
							int line = (toolTran.GetChildCount () / toolGrid.maxPerLine) + (toolTran.GetChildCount () % toolGrid.maxPerLine > 0 ? 1 : 0);
							item_sum_height = line * toolGrid.cellHeight + 10;
						}
						if (att.coin > 0 || att.gold > 0 || att.reputation > 0 || att.jianghun > 0) {
							Transform currencyTran = attachTran2.FindChild ("Currency");
							Vector3 pos2 = currencyTran.localPosition;
							// The currency grid sits 30 units below the tool block.
							pos2.y = -item_sum_height - 30;
							currencyTran.localPosition = pos2;
							GameObject cy_item = Resources.Load ("UI/Mail/Currency_Item") as GameObject;
							if (att.coin > 0) {
								// Each currency row is named from its own prefix plus 0, such as
								// "coin0" or "gold0", so names stay distinct.
								CreateCurrencyItem (currencyTran, cy_item, "coin", 0, "silver_full", att.coin);
							}
							if (att.gold > 0) {
								CreateCurrencyItem (currencyTran, cy_item, "gold", 0, "gold_full", att.gold);
							}
							if (att.reputation > 0) {
								CreateCurrencyItem (currencyTran, cy_item, "reputation", 0, "shengwang_full", att.reputation);
							}
							if (att.jianghun > 0) {
								CreateCurrencyItem (currencyTran, cy_item, "jianghun", 0, "jianghun_full", att.jianghun);	
							}
							UIGrid currencyGrid = currencyTran.GetComponent<UIGrid> ();
							currencyGrid.repositionNow = true;
							// Adds (count / maxPerLine + 1) rows of cell height. For example, 2
							// items at 4 per line add one cell height.
							item_sum_height += currencyTran.GetChildCount () > 0 ? (currencyTran.GetChildCount () / currencyGrid.maxPerLine + 1) * currencyGrid.cellHeight : 0;
						}
						
						
						Transform box = attachTran2.FindChild ("Box");
						Vector3 scale_box = box.localScale;
						// The background box is stretched to cover the tools and currency plus 20
						// units.
						scale_box.y = item_sum_height + 20;
						box.localScale = scale_box;
						
						m_detailBtn_bg.enabled = true;
						m_detailBtn_label.enabled = true;
						// The button stays clickable as Get only while the attachment is
						// unclaimed; afterwards it is gray with its collider off.
						if (!detail.isGet) {
							m_detailBtn_label.text = MutliLanguage.GetText ("comm_btn_get");
							m_detailBtnType = DetailBtnType.get;
							m_detailBtn_bg.spriteName = "btn_yellow";
							m_detailBtn_collider.enabled = true;
						} else {
							m_detailBtn_label.text = MutliLanguage.GetText ("comm_btn_got");
							m_detailBtnType = DetailBtnType.unknown;
							m_detailBtn_bg.spriteName = "btn_gray";
							m_detailBtn_collider.enabled = false;
						}
						
					} else {
						// A system mail without an attachment has no button at all.
						m_detailBtn_bg.enabled = false;
						m_detailBtn_collider.enabled = false;
						m_detailBtn_label.enabled = false;
						m_detailBtnType = DetailBtnType.unknown;
					}
				} else {
					// Personal and client-service mails offer Reply.
					m_detailBtn_bg.enabled = true;
					m_detailBtn_collider.enabled = true;
					m_detailBtn_label.enabled = true;
					m_detailBtn_label.text = MutliLanguage.GetText ("email_btn_reply");
					m_detailBtn_bg.spriteName = "btn_yellow";
					m_detailBtnType = DetailBtnType.reply;
				}
				// Scrolls the detail back to the top for each newly shown mail.
				m_content_scrollBar.scrollValue = 0;
			} else {
				// No detail yet, so it is requested by id. Nothing is drawn until detail is stored
				// and UpdateContent runs again, as SetContentData does.
				SFSObject obj = new SFSObject ();
				obj.PutInt ("type", 0);
				obj.PutInt ("EmailId", info.id);
				_System.netWorld.Sendqestion ("Email.readMail", obj, false);
			}
		} else {
			m_content_title.text = MutliLanguage.GetText("email_text_mail_title");
			m_content_time.text = string.Empty;
			m_content_sender.text = string.Empty;
			m_content_text.text = string.Empty;
			m_detailBtn_bg.enabled = false;
			m_detailBtn_collider.enabled = false;
			m_detailBtn_label.enabled = false;
			m_detailBtnType = DetailBtnType.unknown;
			Transform attachTran = m_contentTran.FindChild ("Attach");
			if (attachTran != null) {
				Destroy (attachTran.gameObject);
			}
		}
	}
	/// <summary>
	/// Clones a prefab under a parent, names it prefix plus pos, and restores the prefab's local
	/// scale and position after reparenting.
	/// </summary>
	private Transform CreateItem(Transform parent,GameObject o,string prefix, int pos)
	{
		GameObject clone = (GameObject)GameObject.Instantiate(o);
		clone.name = prefix + pos;
		Transform item = clone.transform;
		item.parent = parent;
		item.localScale = o.transform.localScale;
		item.localPosition = o.transform.localPosition;
		item.name = clone.name;
		return item;
	}
	/// <summary>
	/// Maps item type codes 1 to 5 to the assigned atlases; any other code returns null.
	/// </summary>
	private UIAtlas GetToolAtlas(int type)
	{
		UIAtlas atlas = null;
		switch (type) {
		case 1:
			atlas = TOOL_ATLAS;
			break;
		case 2:
			atlas = EQUIP_ATLAS;
			break;
		case 3:
			atlas = MATERIAL_ATLAS;
			break;
		case 4:
			atlas = JEWL_ATLAS;
			break;
		case 5:
			atlas = HEAD_ATLAS;
			break;
		default:
			break;
		}
		return atlas;
	}
	private void CreateToolItem(Transform parent,GameObject o,string prefix, int pos,string toolIndexName,int count)
	{
		Transform item = CreateItem(parent,o,prefix,pos);
		// Reads the item's type, sprite and display name from the tool table, keyed by index name.
		Tools tool = _System.dateBase.toolinfo[toolIndexName] as Tools;
		item.FindChild("icon").GetComponent<UISprite>().atlas = GetToolAtlas(tool.type);
		item.FindChild("icon").GetComponent<UISprite>().spriteName = tool.tu_name;
		item.FindChild("text").GetComponent<UILabel>().text = tool.name+" *"+count;
	}
	private void CreateCurrencyItem(Transform parent,GameObject o,string prefix, int pos,string icon,int count)
	{
		Transform item = CreateItem(parent,o,prefix,pos);
		item.FindChild("count").GetComponent<UILabel>().text = "+"+count;
		item.FindChild("icon").GetComponent<UISprite>().spriteName = icon;
	}
	/// <summary>
	/// After deletions, refreshList counts only non-null slots, because deleted mails leave nulls
	/// in m_list.
	/// </summary>
	private void UpdateCount(bool refreshList=false)
	{
		int count = 0;
		if (!refreshList) {
			count = m_list.Count;
		} else {
			for(int i=0;i<m_list.Count;i++)
			{
				if(m_list[i]!=null)
				{
					count++;
				}
			}
		}
		// With no mails it shows a localized empty text and returns, leaving the overflow tips
		// unchanged.
		if (count == 0) {
			m_curCountLabel.text = MutliLanguage.GetText("email_text_no_mail");
			return;
		} else if (count >= m_maxCount) {
			m_curCountLabel.text = "[FF0000]" + count;
			m_tipsOverflowText.enabled = true;
			m_tipsOverflowIcon.enabled = true;
		} else {
			m_curCountLabel.text= "[000000]"+count;
			m_tipsOverflowText.enabled = false;
			m_tipsOverflowIcon.enabled = false;
		}
		m_curCountLabel.text += "[000000] / "+m_maxCount;
	}
	/// <summary>
	/// Uses m_curSelected directly, so a selection must exist. If the reply's id is not the
	/// selected mail's, nothing is stored. UpdateContent still runs and requests the current mail
	/// again if it still lacks detail.
	/// </summary>
	public void SetContentData(ISFSObject result){
		int mailId = result.GetInt ("EmailId");
		MailInfo info = (MailInfo)m_list [m_curSelected];
		if (mailId == info.id) {
			//get data
			MailDetail det = new MailDetail ();
			det.text= result.GetUtfString ("EmailContent");
			det.time= result.GetUtfString ("time");
			// 1 means the attachment has already been collected.
			det.isGet = result.GetInt ("IsReceiveToolList") == 1 ? true : false;
			// An attachment exists only when the reply has a toolList. "assets" maps to coin, the
			// other three known names map to currencies, and any other name becomes a tool entry.
			// A repeated currency name keeps the last count.
			if (result.ContainsKey("toolList")) {
				ISFSArray attAry = result.GetSFSArray ("toolList");
				AttachInfo ai = new AttachInfo ();
				foreach (ISFSObject item in attAry) {
					string toolIndexName = item.GetUtfString ("toolIndexName");
					int count = item.GetInt ("count");
					switch (toolIndexName) {
					case "assets":
						ai.coin = count;
						break;
					case "gold":
						ai.gold = count;
						break;
					case "reputation":
						ai.reputation = count;
						break;
					case "jianghun":
						ai.jianghun = count;
						break;
					default:
						ToolInfo tool = new ToolInfo ();
						tool.toolIndexName = toolIndexName;
						tool.count = count;
						ai.tools.Add (tool);
						break;
					}
				}
				det.attachment = ai;
			}
			info.detail = det;
		}
		UpdateContent ();
	}
	
	public void Delete()
	{
		// Acts only on a valid, non-deleted selection.
		if (m_curSelected >= 0 && m_curSelected < m_list.Count && m_list [m_curSelected] != null) {
			MailInfo info = (MailInfo)m_list [m_curSelected];
			// A mail whose loaded attachment is still unclaimed cannot be deleted; a message box
			// explains why.
			if (info.detail != null && info.detail.attachment != null && !info.detail.isGet) {
				UISystemManager.uiManager.MessageBox (transform, MutliLanguage.GetText ("email_text_error_hint_must_get_toolList"), -1f);
				return;
			}
			SFSObject obj = new SFSObject ();
			// This request uses the key "mailId", while the other mail requests use "EmailId".
			obj.PutInt ("mailId", info.id);
			_System.netWorld.Sendqestion ("Email.deleteMail", obj, false);
		}
	}
	
	/// <summary>
	/// Removes the selected row and nulls its slot, keeping the other indices aligned with row
	/// names. Selection then moves forward to the next remaining mail. For slots [A, null, C] with
	/// A deleted, it moves to index 2. With nothing after it, the selection becomes -1 and the pane
	/// is cleared.
	/// </summary>
	public void OnDeleteSuccess()
	{
		Transform curItem = m_listTran.FindChild (ITEM_PREP + m_curSelected);
		if (curItem != null) {
			UISystemManager.uiManager.DestroyResources (curItem.gameObject);
			m_list[m_curSelected] = null;
			m_listTran.GetComponent<UIGrid>().repositionNow = true;
			
			do{
				m_curSelected++;
			}while(m_curSelected<m_list.Count && m_list[m_curSelected]==null);
			if(m_curSelected >= m_list.Count){
				m_curSelected = -1;
			}else{
				string itemPath = ITEM_PREP + m_curSelected;
				Transform item = m_listTran.FindChild(itemPath);
				item.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_yellow_0";
				((MailInfo)m_list[m_curSelected]).isOpen =true;
				item.FindChild("icon").GetComponent<UISprite>().spriteName = "letter_open";
			}
			UpdateCount(true);
			UpdateContent();
		}
	}
	/// <summary>
	/// Reply opens the write screen filled with the sender and the title after a localized prefix.
	/// Get requests the attachment, and OnGetAttachmentSuccess updates the state afterwards.
	/// </summary>
	public void OnClickBtnReplyGet(){
		MailInfo info = (MailInfo)m_list [m_curSelected];
		if (m_detailBtnType == DetailBtnType.reply) {
			UISystemManager.uiManager.mailUI.OpenWriteUI(info.name,MutliLanguage.GetText("email_text_reply_auto_add")+info.title);
		} else if (m_detailBtnType == DetailBtnType.get) {
			SFSObject obj = new SFSObject ();
			Debug.Log (info.id);
			obj.PutInt ("EmailId", info.id);
			_System.netWorld.Sendqestion ("Email.getMailTool", obj, false);
		}
	}
	/// <summary>
	/// Marks the attachment as collected, which allows Delete, and turns the button into a disabled
	/// gray "got" state.
	/// </summary>
	public void OnGetAttachmentSuccess(){
		UISystemManager.uiManager.MessageBox (transform, MutliLanguage.GetText ("email_text_hint_get_tool_success"), -1f);
		((MailInfo)m_list [m_curSelected]).detail.isGet = true;
		m_detailBtn_label.text = MutliLanguage.GetText ("comm_btn_got");
		m_detailBtnType = DetailBtnType.unknown;
		m_detailBtn_bg.spriteName = "btn_gray";
		m_detailBtn_collider.enabled = false;	
	}
}
