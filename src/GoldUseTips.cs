/*
 * Runs a confirm dialog. The same component sits on the dialog root, which holds the handler
 * names, save key and labels, and on its Yes and No buttons, whose OnClick reads those values from
 * the parent. On Yes, the state of the sibling Checkbox and a reset time are written to
 * PlayerPrefs before the yes handler is sent up the hierarchy. No only sends the no handler, and
 * in both cases the dialog root is then destroyed.
 */
using UnityEngine;

public class GoldUseTips : MonoBehaviour
{
	//这些输入框参数是为了传递多模板而做的，当你发现没有多模板的时候，这上面的定义就可以忽略了
	[SerializeField]// 这个是包含了3个事件显示的多模板使用
	private UILabel labelPrep;
	[SerializeField]// 这个是包含了2个事件显示的多模板使用
	private UILabel labelValue;
	[SerializeField]// 这个是包含了1个事件显示的多模板使用
	private UILabel labelLast;
	
	[SerializeField]//对话框中的文字
	private UILabel labelText;
	
	//点击确定按钮传递过来的事件名字
   	public string m_yesEventHandler = "OnGoldUseTipsYesClick";
	
	//点击取消按钮传递过来的事件名字
	public string noEventHandler="OnGoldUseTipsNoClick";
	
	//弹出框保存后使下一天出现自动消失的字段名字，子弹出框设置
	public string m_saveName;
	
    void Start()
    {
	}
	
	//主要负责确定按钮的操作
    void OnClick()
    {
		string sendername=this.transform.name;		
		// Expects a sibling named Checkbox with a UICheckbox; its state becomes the 1 or 0 stored
		// under the save key.
		bool flag=this.transform.parent.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked;
		string saveName=this.transform.parent.GetComponent<GoldUseTips>().saveName;
		string yesEventHandler=this.transform.parent.GetComponent<GoldUseTips>().m_yesEventHandler;
		string noEventHandler=this.transform.parent.GetComponent<GoldUseTips>().noEventHandler;
		
		//如果是点击询问框两个按钮时，不让下面图标出现发光
		if(yesEventHandler=="SendAdditional")
		{
			UIManager.isClickScreen=true;
		}
		
		//点击“确定”按钮执行事件
        switch( sendername )
        {
            case"Yes":
				if(flag==true)
				{
					PlayerPrefs.SetInt(saveName,1);
				}
				else if(flag==false)
				{
					PlayerPrefs.SetInt(saveName,0);
				}
				// Stored under saveName plus "_Time", so a key "Tips" gets a companion "Tips_Time"
				// next to its 1/0 flag.
				PlayerPrefs.SetString(saveName+"_Time",_System.GetNextRestTime(23,59,59));
				// Sent from the dialog root upward, so the root and its ancestors may handle it;
				// DontRequireReceiver avoids an error when none does.
				this.transform.parent.SendMessageUpwards(yesEventHandler,null,SendMessageOptions.DontRequireReceiver);
               break;
			
			//点击“取消”按钮执行事件
			case"No":
				this.transform.parent.SendMessageUpwards(noEventHandler,null,SendMessageOptions.DontRequireReceiver);
				break;
        }
		// Runs for both buttons and for any other sender name, so the dialog closes whatever was
		// clicked.
		UISystemManager.uiManager.DestroyResources(this.transform.parent.gameObject);
    }
	
	//用于设置传递的“确定”按钮的事件名称
    public string yesEventHandler
    {
        get
        {
            return m_yesEventHandler;
        }
        set
        {
            m_yesEventHandler = value;
        }
    }
	
	//使用的保存名字
	public string saveName
    {
        get
        {
            return m_saveName;
        }
        set
        {
            m_saveName = value;
        }
    }
	
	//用于普通模式时对话框中文字的设置
	public void SetText(string text,float scale=0.0f)//为什么会有第二个参数？因为你显示分多模板使用
	{
	    //因为你显示分单模板使用，所以多模板不存在了
		labelPrep.enabled = false;
        labelValue.enabled = false;
        labelLast.enabled = false;
		
		//因为你显示分单模板使用，所以单模板存在了
        labelText.enabled = true;
		
		//给这条对话文字赋值
        labelText.text = text;
        // The default 0 keeps the label's own scale.
        if (Mathf.Abs(scale) > 0.0050f)
        {
		    //设置对话文字的放大比例
            labelText.transform.localScale = new Vector3(scale, scale,1.0f);
        }
	}
}
