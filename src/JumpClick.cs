/*
 * On click, unless strong guidance is active, waits for the loading screen to start and asks the
 * UI manager to jump to jumtype from jumpFrom. Then, if both a receiver object name and a handler
 * name are set, it sends that handler to the object found by that name.
 */
using UnityEngine;
using System.Collections;

public class JumpClick : MonoBehaviour {

    public jump_type jumtype;			//跳出来的类型
	
	public jump_from jumpFrom;			//从哪里进行跳转
	
    public string ClickEndHandler = string.Empty;		//点击结束后，执行事件的名称
	
    public string ClickReceiverName = string.Empty;		//对象执行事件的名称

	void Awake()
	{
	}
	
	/// <summary>
    /// 调用进行点击操作
    /// </summary>
	private IEnumerator OnClick () {
		
		if(StrongGuidanceManager.isStrongGuide)
		{
			yield break;
		}
		yield return UISwitchLoading.StartLoading();
		UISystemManager.uiManager.jump_to_ui(jumtype, jumpFrom);
        if (ClickReceiverName != null && ClickReceiverName!= string.Empty 
            && ClickEndHandler != null && ClickEndHandler != string.Empty)
        {
            GameObject receiver = GameObject.Find(ClickReceiverName);
            receiver.SendMessage(ClickEndHandler, null, SendMessageOptions.DontRequireReceiver);
        }
	}
}
