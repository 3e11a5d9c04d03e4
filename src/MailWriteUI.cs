/*
 * Mail compose form. Awake finds the name, content and title inputs by configurable child names
 * and fills their hint labels. Send checks that each input is filled, shows or hides a tip per
 * field and sends Email.sendMail. A form without a child called Name_String leaves the name input
 * null and sends no receiver.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class MailWriteUI : MonoBehaviour {

    //字段
    //理论上每个输入框在不同的地方采用的词汇不一样，比如新邮件里写收件人apply里就是申请人
    public string Name_String = "Name";
    public string Content_String = "Content";
    public string Title_String = "Title";

    UIInput m_inputName;
    UIInput m_inputContent;
    UIInput m_inputTitle;

    void Awake()
    {
        if (transform.FindChild(Name_String) != null)
        {
            m_inputName = transform.FindChild(Name_String).GetComponent<UIInput>();
            m_inputName.transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("email_write_label_receiver_input_hint");
        }

        m_inputContent = transform.FindChild(Content_String).GetComponent<UIInput>();
        m_inputContent.transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("email_write_label_content_input_hint");

        m_inputTitle = transform.FindChild(Title_String).GetComponent<UIInput>();
        m_inputTitle.transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("email_write_label_title_input_hint");
    }

    void Start () {
	
	}

    public void OnNameSubmit()
    {

    }

    public void OnContentSubmit()
    {

    }

    public void OnTitleSubmit()
    {

    }

    public void SetName(string name)
    {
        m_inputName.text = name;
    }

    public void SetTitle(string title)
    {
        if(title.Length > 10)
        {
        }
        m_inputTitle.text = title;
    }

    void ShowTips(string name, bool show)
    {
        Transform parent = transform.FindChild(name);
        parent.FindChild("icon").GetComponent<UISprite>().enabled = show;
        parent.FindChild("text").GetComponent<UILabel>().enabled = show;
    }

    public bool Send()
    {
        //检测合法性

        bool succ = true;
        // Every field is checked before returning, so all empty fields show their tips at once.
        // Each tip is a child holding an icon and a text, toggled by ShowTips.
        if(m_inputName != null && m_inputName.text.Length == 0)//没填报错
        {
            ShowTips("Tips_name", true);
            succ = false;
        }else if(m_inputName != null){
            ShowTips("Tips_name", false);
        }

        if (m_inputContent.text.Length == 0)
        {
            ShowTips("Tips_content", true);
            succ = false;
        }else{
            ShowTips("Tips_content", false);
        }

        if (m_inputTitle.text.Length == 0)
        {
            ShowTips("Tips_title", true);
            succ = false;
        }else{
            ShowTips("Tips_title", false);
        }

        if(succ == false)
        {
            return false;
        }


        ISFSObject obj = new SFSObject();
        //只有非客服才有收件人
        if(m_inputName != null)
        {
            obj.PutUtfString("roleName", m_inputName.text);
        }

        obj.PutUtfString("content", m_inputContent.text);
        obj.PutUtfString("title", m_inputTitle.text);

        _System.netWorld.Sendqestion("Email.sendMail", obj, false);

        // true only means validation passed and the request was sent.
        return true;
    }
}
