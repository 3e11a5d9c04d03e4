/*
 * Mail screen controller that forwards events to child panels found by name: write, outbox, inbox,
 * client service and friend picker. Opening a tab or the friend picker sends a request through
 * _System.netWorld. The results arrive in the Set* and On*Success methods, which fill the matching
 * panel. m_tabType records which list was loaded last, so a delete confirmation reaches that
 * panel. The friend list is cached after the first fetch.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

//邮件界面管理器
public class MailManager : MonoBehaviour {

    /// <summary>
    /// Prefix for friend row names. The suffix is the row's index into m_friendList.
    /// </summary>
    public const string ITEM_PREP = "Item_";

    //邮件类型
    public enum MailType
    {
        system = 1,//系统
        personal = 2,//个人
        clientservice = 3//客服
    }

    //逻辑类型
    public enum TabType
    {
        unknown,
        inbox,
        outbox
    }

    public class FriendInfo
    {
        public string name;//好友名字
        public int head;//头像
    }

    public string CHOOSE_FRIEND_UI = "Choose_Friend_UI";
    public string WRITE_UI = "Write_UI";
    public string OUTBOX_UI = "Outbox_UI";
    public string INBOX_UI = "Inbox_UI";
    public string CLIENT_SERVICE_UI = "ClientService_UI";

    [SerializeField]
    GameObject Tab_Service;//客服tab

    /// <summary>
    /// Set by SetOutboxList and InboxSetList. While it is still unknown, OnDeleteItemSuccess does
    /// nothing.
    /// </summary>
    TabType m_tabType = TabType.unknown;
    ArrayList m_friendList = new ArrayList();

    public void Awake()
    {
        // The service tab is hidden when GameDate.isIOSverifyMode is set and shown otherwise.
        if(Tab_Service != null)
        {
            //隐藏领主服务界面
            if (GameDate.isIOSverifyMode)
            {
                Tab_Service.SetActiveRecursively(false);
            }
            else
            {
                Tab_Service.SetActiveRecursively(true);
            }
        }
    }


    #region 写信界
    //点击选择收件人
    public void ClickChooseFriend()
    {
        // A new picker is created on every click. It is given a fixed name so UpdateFriendList and
        // CloseFriendListUI can find it.
        var ui_Choose_Friend = Resources.Load("UI/Mail/" + CHOOSE_FRIEND_UI) as GameObject;
        GameObject go = Instantiate(ui_Choose_Friend) as GameObject;
        go.transform.parent = transform;
        // Only the root's layer is set here; child objects keep the layers from the prefab.
        go.layer = 8;
        go.transform.localScale = ui_Choose_Friend.transform.localScale;
        go.transform.localPosition = ui_Choose_Friend.transform.localPosition;
        go.transform.name = CHOOSE_FRIEND_UI;

        //如果选择我服务器拿好友列表
        if (m_friendList.Count == 0)
        {
            // With no cached friends, the list is requested and the rows are built later in
            // SetFriendList. Otherwise they are built at once from the cache.
            _System.netWorld.SendQuestionScenceInfo("Email.getFriendList", false, true);
        }
        else
        {
            UpdateFriendList();
        }
    }

    //收到好友列表
    public void SetFriendList(ISFSObject result)
    {
        // Replaces the cache. head arrives as a string and is parsed with Convert.ToInt32, which
        // throws on text that is not a number.
        ISFSArray list = result.GetSFSArray("friendList");
        m_friendList.Clear();
        for(int i = 0; i < list.Count; i++)
        {
            ISFSObject info = list.GetSFSObject(i);

            FriendInfo x = new FriendInfo();
            x.name = info.GetUtfString("name");

            x.head = System.Convert.ToInt32(info.GetUtfString("head"));
            m_friendList.Add(x);
        }

        UpdateFriendList();
    }

    public void UpdateFriendList()
    {
        // Requires the picker to exist under this object. Row i shows m_friendList[i], so
        // SetWriteUIName(pos) can use the same index.
        Transform ui = transform.FindChild(CHOOSE_FRIEND_UI);
        Transform listTran = ui.FindChild("List");

        var ui_Friend_Item = Resources.Load("UI/Mail/Friend_Item") as GameObject;
        for (int i = 0; i < m_friendList.Count; i++)
        {
            GameObject go = Instantiate(ui_Friend_Item) as GameObject;
            go.name = ITEM_PREP + i;

            Transform t = go.transform;
            t.parent = listTran;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;
            t.name = go.name;

            t.FindChild("Name").GetComponent<UILabel>().text = ((FriendInfo)m_friendList[i]).name;
            t.FindChild("Head").FindChild("Head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(((FriendInfo)m_friendList[i]).head);
        }

        // repositionNow makes the grid lay out the new rows on its next update.
        listTran.GetComponent<UIGrid>().repositionNow = true; 
    }

    public void CloseFriendListUI()
    {
        Transform ui = transform.FindChild(CHOOSE_FRIEND_UI);
        UISystemManager.uiManager.DestroyResources(ui.gameObject);
    }

    public void SetWriteUIName(int pos)
    {
        // pos indexes the cached friend list. The name goes into the write panel's Name input, and
        // the picker is then closed.
        string Friend_Name = ((FriendInfo)m_friendList[pos]).name;

        //查找写信界面，找出输入框设置
        transform.FindChild(WRITE_UI).FindChild("Name").GetComponent<UIInput>().text = Friend_Name;
        CloseFriendListUI();
    }

    //点击写信发送
    public void OnWriteUIBtnSend()
    {
        Transform ui = transform.FindChild(WRITE_UI);
        bool success = ui.GetComponent<MailWriteUI>().Send();

        if (success)
        {
        }
    }

    //写信成功
    public void OnSendMailSucc()
    {
        // The message box is given the name of OpenOutbox, which switches to tab 2.
        UISystemManager.uiManager.MessageBox(transform, MutliLanguage.GetText("email_text_send_success"), "OpenOutbox");
    }
    #endregion

    #region 发件箱
    //设置发件箱列表数据
    public void SetOutboxList(ISFSObject result)
    {
        transform.FindChild(OUTBOX_UI).GetComponent<MailOutboxUI>().SetListData(result);
        // Marks the outbox as the current list for OnDeleteItemSuccess.
        m_tabType = TabType.outbox;
    }

    public void ClickOutboxItem(int pos)
    {
        transform.FindChild(OUTBOX_UI).GetComponent<MailOutboxUI>().ClickItem(pos);
    }

    public void SetContentData(ISFSObject result)
    {
        // type 0 sends the mail body to the inbox panel, and any other value sends it to the
        // outbox. The outbox panel requests bodies with type 1.
        int type = result.GetInt("type");
        if(type == 0){
            transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().SetContentData(result);
            
        }
        else{
            transform.FindChild(OUTBOX_UI).GetComponent<MailOutboxUI>().SetContentData(result);
        }
    }

    public void OutBoxUIDeleteItem()
    {
        transform.FindChild(OUTBOX_UI).GetComponent<MailOutboxUI>().Delete();
    }

    public void OnDeleteItemSuccess()
    {
        if(m_tabType == TabType.outbox)
        {
            transform.FindChild(OUTBOX_UI).GetComponent<MailOutboxUI>().OnDeleteSuccess();
        }
        else if(m_tabType == TabType.inbox)
        {
            transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().OnDeleteSuccess();
        }
    }

    #endregion

    #region 客服界面事件
    public void OnClientServiceUIBtnSend()
    {
        Transform ui = transform.FindChild(CLIENT_SERVICE_UI);
        bool success = ui.GetComponent<MailWriteUI>().Send();

        if (success)
        {
        }
    }

    public void OpenOutbox()
    {
        GetComponent<TabManager>().ClickItem(2);
    }
#endregion

    #region 收件箱事件
    public void InboxSetList(ISFSObject result)
    {
        transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().SetListData(result);
        // Marks the inbox as the current list for OnDeleteItemSuccess.
        m_tabType = TabType.inbox;
    }

    public void InboxClickItem(int pos)
    {
        transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().ClickItem(pos);
    }
    
    public void InboxUIDeleteItem()
    {
        transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().Delete();
    }

    public void InboxUIReplyGetItem()
    {
        transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().OnClickBtnReplyGet();
    }

    public void InboxUIOnGetAttachmentSuccess()
    {
        transform.FindChild(INBOX_UI).GetComponent<MailInboxUI>().OnGetAttachmentSuccess();
    }
    #endregion

    //打开写信界面设置名字
    public void OpenWriteUI(string name ,string title)
    {
        // A name equal to the localized client-service label opens tab 3. Any other name opens tab
        // 1 and is written into the write panel's name field.
        if(name == MutliLanguage.GetText("email_tab_send_kefu"))
        {
            GetComponent<TabManager>().ClickItem(3);
        }
        else{
            GetComponent<TabManager>().ClickItem(1);
            transform.FindChild(WRITE_UI).GetComponent<MailWriteUI>().SetName(name);
        }
    }

    //点击收件箱
    public void OnClickTabInbox()
    {
        _System.netWorld.SendQuestionScenceInfo("Email.getMailListReceive", false, true);
    }

    //点击发件箱
    public void OnClickTabOutbox()
    {
        _System.netWorld.SendQuestionScenceInfo("Email.getMailListSend", false, true);
    }
}
