/*
 * Shows a first-purchase popup whose buttons each start a payment and then close it, and blocks
 * screen clicks while it is open.
 */
using UnityEngine;

public class FirstPayManager : MonoBehaviour
{
	public UILabel m_labelLeftBtn;
	
	public GameObject m_confirmBtn;
	
	// Use this for initialization
	void Start ()
	{
		// Screen clicks stay blocked until Close, which re-enables them only when
		// PayManager.g_openFromScence is set.
		UIManager.isClickScreen = false;
		
		switch (SdkInit.g_loginType)
		{
			case SdkInit.LoginType.cw:
				m_confirmBtn.SetActiveRecursively (true);
				break;
			default:
				break;
		}
	}
	
	public void ClickLeft ()
	{
		PayManager.Pay (PayManager.g_chooseRmb);
		
		Close ();
	}
	
	public void ClickRight ()
	{
		// Pays a fixed 1000, unlike the left and confirm buttons, which pay
		// PayManager.g_chooseRmb.
		PayManager.Pay (1000);
		
		Close ();
	}
	
	public void ClickConfirm ()
	{
		PayManager.Pay (PayManager.g_chooseRmb);
		
		Close ();
	}
	
	public void Close ()
	{
		if (PayManager.g_openFromScence)
			UIManager.isClickScreen = true;
		
		Destroy (transform.gameObject);
		
		if (PayManager.g_openFromScence)
			UIManager.isClickScreen = true;
		
		Resources.UnloadUnusedAssets ();
	}
}
