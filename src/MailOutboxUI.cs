/*
 * Outbox panel that keeps the mails the server lists in m_list and builds one row per mail, named
 * Item_ plus its index. Clicking a row highlights it and shows its body. The body is fetched once
 * with Email.readMail and cached when SetContentData returns. A confirmed delete destroys the row
 * and nulls its m_list slot instead of removing it, so indices keep matching row names, and the
 * selection moves to the next remaining mail.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System;

public class MailOutboxUI : MonoBehaviour
{
    public const string ITEM_PREP = "Item_";

    //需要创建的预设
    //Resources/UI/Mail

    //UI属性
    Transform m_listTran;

    //内容属性
    UILabel m_content_sender;//发送人
    UILabel m_content_title;
    UILabel m_content_time;
    UILabel m_content_text;
    UISprite m_content_serviceIcon;

    //自己的文本
    UILabel m_curCountLabel;
    UISprite m_tipsOverflowIcon;
    UILabel m_tipsOverflowText;

    public class MailInfo
    {
        /// <summary>
        /// Null until the body is fetched. SetListData resets it for every mail.
        /// </summary>
        public MailDetail detail;
        public string name = string.Empty;
        public string title = string.Empty;
        public int id = -1;
        public MailManager.MailType type = MailManager.MailType.personal;
    }

    public class MailDetail
    {
        public string time;//时间
        public string text;//内容
    }

    /// <summary>
    /// Index into m_list, or -1 for no selection. It is also the suffix of the highlighted row's
    /// name.
    /// </summary>
    int m_curSelected = -1;//当前选中
    ArrayList m_list = new ArrayList();
    int m_maxCount = 0;

    /// <summary>
    /// Caches child references that SetListData, ClickItem and the content and count updates use,
    /// so this must run before any of them.
    /// </summary>
    void Start()
    {
        m_listTran = transform.FindChild("Mails_List");

        Transform content = transform.FindChild("Content");
        m_content_sender = content.FindChild("Sender").GetComponent<UILabel>();
        m_content_text = content.FindChild("Text").GetComponent<UILabel>();
        m_content_time = content.FindChild("Time").GetComponent<UILabel>();
        m_content_title = content.FindChild("Title").GetComponent<UILabel>();
        m_content_serviceIcon = content.FindChild("ServiceIcon").GetComponent<UISprite>();

        //自己的文本
        m_curCountLabel = transform.FindChild("Cur_count").GetComponent<UILabel>();
        m_tipsOverflowIcon = transform.FindChild("Tips_overflow").FindChild("icon").GetComponent<UISprite>();
        m_tipsOverflowText = transform.FindChild("Tips_overflow").FindChild("text").GetComponent<UILabel>();

    }

    //设置列表数据
    public void SetListData(ISFSObject result)
    {
        m_maxCount = result.GetInt("maxMailCount");
        ISFSArray list = result.GetSFSArray("mailList");
        m_list.Clear();
        m_curSelected = -1;
        // EmailType is cast straight to MailType. A value other than 3 takes the
        // non-client-service branches and is shown with the receiver name.
        foreach (ISFSObject info in list)
        {
            MailInfo x = new MailInfo();
            x.name = info.GetUtfString("receiverName");
            x.title = info.GetUtfString("EmailTitle");
            x.id = info.GetInt("EmailId");
            x.type = (MailManager.MailType)info.GetInt("EmailType");
            x.detail = null;
            m_list.Add(x);
        }

        // Items from any earlier call are detached and destroyed here before the new ones are added.
        Transform listTran = transform.FindChild("Mails_List");
        // Walks backwards because detaching a child shifts the indices of the ones after it.
        // Detaching also keeps rows whose Destroy is deferred to the end of the frame out of the
        // grid and out of name lookups.
        for (int i = listTran.childCount - 1; i >= 0; i--)
        {
            Transform oldChild = listTran.GetChild(i);
            if (oldChild.name.StartsWith(ITEM_PREP))
            {
                oldChild.parent = null;
                Destroy(oldChild.gameObject);
            }
        }
        var res_item = Resources.Load("UI/Mail/Outbox_item") as GameObject;
        for (int i = 0; i < m_list.Count; i++)
        {
            GameObject go = Instantiate(res_item) as GameObject;
            go.name = ITEM_PREP + i;
            Transform t = go.transform;
            t.parent = listTran;
            t.localScale = res_item.transform.localScale;
            t.localPosition = res_item.transform.localPosition;
            t.name = go.name;
            MailInfo info = (MailInfo)m_list[i];
            // Client-service mails show a localized label and an icon instead of the receiver
            // name.
            if(info.type == MailManager.MailType.clientservice)
            {
                t.FindChild("name").GetComponent<UILabel>().text = MutliLanguage.GetText("email_text_mail_type_kefu");
                t.FindChild("name_icon").GetComponent<UISprite>().enabled = true;
            }
            else{
                t.FindChild("name").GetComponent<UILabel>().text = "[c4730a]" + info.name;
                t.FindChild("name_icon").GetComponent<UISprite>().enabled = false;
            }
            t.FindChild("title").GetComponent<UILabel>().text = info.title;
        }

        listTran.GetComponent<UIGrid>().repositionNow = true;
        // false counts every entry, which is right here because the list was just rebuilt with no
        // null slots.
        UpdateCount(false);
    }

    public void ClickItem(int pos)
    {
        if(pos >= m_list.Count)
        {
            return;
        }

        //选中
        string itemName = ITEM_PREP + pos;
        Transform item = m_listTran.FindChild(itemName);
        // The new row is highlighted before the old one is cleared. Clearing is skipped when the
        // same row is clicked again.
        item.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_yellow_0";

        //取消
        if (m_curSelected != -1 && m_curSelected != pos)
        {
            Transform oldItem = m_listTran.FindChild(ITEM_PREP + m_curSelected );
            oldItem.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_white_0";
        }

        m_curSelected = pos;
        UpdateContent();
    }

    /// <summary>
    /// With a cached body, this fills the content labels. Otherwise it only requests the body, and
    /// SetContentData calls back here once it arrives. With no selection, all labels are cleared.
    /// </summary>
    public void UpdateContent()
    {
        if (m_curSelected != -1)
        {
            MailInfo mailInfo = (MailInfo)m_list[m_curSelected];
            MailDetail info = mailInfo.detail;
            if(info != null)
            {
                m_content_title.text = "[000000]" + mailInfo.title;
                m_content_time.text = info.time;
                if(mailInfo.type == MailManager.MailType.clientservice)
                {
                    m_content_serviceIcon.enabled = true;
                    m_content_sender.text = "[007f00]    " + mailInfo.name;
                }
                else{
                    m_content_serviceIcon.enabled = false;
                    m_content_sender.text = "[c4730a]" + mailInfo.name;
                }
                m_content_text.text = info.text;
            }else {
                ISFSObject obj = new SFSObject();
                // type 1 marks an outbox read, which MailManager.SetContentData routes back to
                // this panel.
                obj.PutInt("type", 1);
                obj.PutInt("EmailId", mailInfo.id);
                _System.netWorld.Sendqestion("Email.readMail", obj, false);
            }
        }
        else
        {
            m_content_title.text = string.Empty;
            m_content_time.text = string.Empty;
            m_content_sender.text = string.Empty;
            m_content_text.text = string.Empty;
        }
    }

    /// <summary>
    /// refreshList true counts only non-null slots, as needed after deletions: 5 mails with 2
    /// deleted gives 3. Zero shows the no-mail text and returns before the overflow tips are
    /// touched.
    /// </summary>
    void UpdateCount(bool refreshList = false)
    {
        int curCount = 0;
        if(refreshList == false)
        {
            curCount = m_list.Count;
        }
        else{
            for(int i = 0; i < m_list.Count; i++)
            {
                if(m_list[i] != null)
                {
                    curCount++;
                }
            }
        }
        
        if(curCount == 0)
        {
            m_curCountLabel.text = MutliLanguage.GetText("email_text_no_mail");
            return;
        }
        
        // At or above the maximum, both overflow tips are shown: 20 of 20 shows them and 19 of 20
        // hides them. The label always ends as count / maximum.
        if(curCount >= m_maxCount)
        {
            m_curCountLabel.text = "[FF0000]" + curCount;
            m_tipsOverflowText.enabled = true;
            m_tipsOverflowIcon.enabled = true;
        }
        else{
            m_curCountLabel.text = "[000000]" + curCount;
            m_tipsOverflowText.enabled = false;
            m_tipsOverflowIcon.enabled = false;
        }
        
        m_curCountLabel.text += "[000000] / " + m_maxCount;
        
    }

    //设置收信

    public void SetContentData(ISFSObject result)
    {
        MailDetail detail = new MailDetail();
        detail.text = result.GetUtfString("EmailContent");
        detail.time = result.GetUtfString("time");
        int id = result.GetInt("EmailId");
        // The body is stored only if it belongs to the mail still selected. Otherwise
        // UpdateContent requests the current mail's body again if it is not cached.
        MailInfo mailInfo = (MailInfo)m_list[m_curSelected];
        if (id == mailInfo.id)
        {
            mailInfo.detail = detail;
        }
        UpdateContent();
    }

    //删除信息
    public void Delete()
    {
        // Only a selection inside the list is sent. The row stays until OnDeleteSuccess runs.
        if (m_curSelected >= 0 && m_curSelected < m_list.Count)
        {
            ISFSObject obj = new SFSObject();
            obj.PutInt("mailId", ((MailInfo)m_list[m_curSelected]).id);
            _System.netWorld.Sendqestion("Email.deleteMail", obj, false);
        }

    }

    public void OnDeleteSuccess()
    {
        Transform t = m_listTran.FindChild(ITEM_PREP + m_curSelected);
        if(t != null)
        {
            UISystemManager.uiManager.DestroyResources(t.gameObject);
            // The slot is nulled rather than removed, so later rows keep their Item_ index names.
            // The loop below scans forward to the next non-null slot: with [A, null, C] and A
            // deleted, it stops at 2. Past the end, the selection becomes -1.
            m_list[m_curSelected] = null;
            m_listTran.GetComponent<UIGrid>().repositionNow = true;
            //找下一个
            while(++m_curSelected < m_list.Count && m_list[m_curSelected] == null){
            }

            if(m_curSelected >= m_list.Count)
            {
                m_curSelected = -1;
            }
            else{
                //点击下一个
                string itemName = ITEM_PREP + m_curSelected;
                Transform item = m_listTran.FindChild(itemName);
                item.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_yellow_0";
            }
            
            // Counts the non-null slots. Then it shows or requests the new selection's body, or
            // clears the content when nothing is selected.
            UpdateCount(true);
            UpdateContent();
        }
    }
}
