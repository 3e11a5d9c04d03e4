/*
 * Routes clicks on payment dialog buttons by the m_type set on each button. Most types send a
 * message by name to the parent, the grandparent or the button itself, where a panel such as
 * PayManager handles it. Guest logins are sent to a binding panel before any ok, pay or
 * first-payment confirm action. The first-payment confirm and go_recharge types open further
 * screens themselves and destroy the parent dialog.
 */
using UnityEngine;


public class PayClick : MonoBehaviour
{
    public enum ClickType
    {
        none = 0,
        checkbox,
        ok,
        cancel,
        cancelself,
		first_pay_btn_left,
		first_pay_btn_right,
		first_pay_btn_confirm,
		sms_pay,
		go_recharge,
		others_pay,
		close,
		paynosetconfirm,
		pay,
    }

    public ClickType m_type;
    /// <summary>
    /// Index of the option this button stands for; it is sent with the checkbox and pay messages.
    /// </summary>
    public int m_checkboxId = -1;
    void OnClick()
    {
        switch (m_type)
        {
            case ClickType.checkbox:
                // Under egame login the message goes to the grandparent instead of the parent.
                if (SdkInit.g_loginType == SdkInit.LoginType.egame)
                {
                    transform.parent.parent.SendMessage("ClickCheckbox", m_checkboxId);
                }
                else
                {
                    transform.parent.SendMessage("ClickCheckbox", m_checkboxId);
                }
                break;
            case ClickType.ok:
						// Guest accounts must bind first; the return skips the confirm message
						// entirely.
						if(FanTiCreateAndLogin.FanTilogintype == FanTiLoginType.Visitor)
						{
							UIManager.CreateAssestUnique("UI/BindingPanel", "BindingPanel", UISystemManager.uiManager.transform, GameLayer.UI);
							Destroy(transform.parent.gameObject);
							return;
						}
                // SendMessage expects a receiver such as PayManager.ClickConfirm on the parent;
                // Unity logs an error if there is none.
                transform.parent.SendMessage("ClickConfirm");
                break;
            case ClickType.pay:
						if(FanTiCreateAndLogin.FanTilogintype == FanTiLoginType.Visitor)
						{
							UIManager.CreateAssestUnique("UI/BindingPanel", "BindingPanel", UISystemManager.uiManager.transform, GameLayer.UI);
							Destroy(transform.parent.gameObject);
							return;
						}
                transform.parent.SendMessage("PayEvent", m_checkboxId);
                break;
            case ClickType.cancel:
                transform.parent.SendMessage("Close");
                break;
            case ClickType.cancelself:
                transform.SendMessage("Close");
                break;
            case ClickType.first_pay_btn_left:
                transform.parent.SendMessage("ClickLeft");
                break;
            case ClickType.first_pay_btn_right:
                transform.parent.SendMessage("ClickRight");
                break;
            case ClickType.first_pay_btn_confirm:
						if(FanTiCreateAndLogin.FanTilogintype == FanTiLoginType.Visitor)
						{
							// Guests get either the TwoFunFun binding panel or the standard one,
							// depending on the flag.
							if(FanTiCreateAndLogin.TwoFunFun)
							{
								UIManager.CreateAssestUnique("UI/BindingTwoFunfunPanel", "BindingTwoFunfunPanel", UISystemManager.uiManager.transform, GameLayer.UI);
							}else{
                           				     UIManager.CreateAssestUnique("UI/BindingPanel", "BindingPanel", UISystemManager.uiManager.transform, GameLayer.UI);
							}
							Destroy(transform.parent.gameObject);
							return;
						}
						// TwoFunFun accounts open their own recharge screen, and screen clicks
						// stay blocked while it is shown.
						if(FanTiCreateAndLogin.TwoFunFun)
						{
							UIManager.CreateAssestUnique("UI/Common/TwoFunFunRecharge", "TwoFunFunRecharge", UISystemManager.uiManager.transform, GameLayer.UI);
							UIManager.isClickScreen = false;
							Destroy(transform.parent.gameObject);
							return;
						}

			Debug.Log(SdkInit.g_loginType);
			// Only selsaren calls the Android SDK directly, without an amount; other login types go
			// through the shared pay event.
			if(SdkInit.g_loginType == SdkInit.LoginType.selsaren)
			{
 				SdkInit.CallAndroidSdkObjFun("pay", _System.gamedate.GetMainDate ().userId,
                                                                                      _System.gamedate.GetMainDate ().userRoleId,
                                                                                      SdkInit.g_serverChoosed,
                                                                                      _System.gamedate.GetMainDate ().userRoleName);
			}else
			{
				UIClickEvent.ClickPayEvent();
			}
			// Clicks are turned back on only on this path; the TwoFunFun path above leaves them
			// off.
			UIManager.isClickScreen = true;
                Destroy(transform.parent.gameObject);
                break;
            case ClickType.sms_pay:
            case ClickType.others_pay:
                // The button's GameObject name serves as the tab id.
                transform.parent.SendMessage("ClickTab", transform.name);
                break;
            case ClickType.go_recharge:
                // Does nothing if the recharge activity is already open.
                if (UISystemManager.uiManager.transform.FindChild("Recharge_present"))
                    return;
                // The main UI, the shown role model and the other windows are torn down before the
                // recharge activity loads.
                UISystemManager.uiManager.jump_ui = "main";
                UISwitchLoading.StartLoading();
                _System.battle.showRole.DestroyShoeRoleMod();
                if (UISystemManager.uiManager.transform.FindChild("Main_UI"))
                {
                    Destroy(UISystemManager.uiManager.mainInfo.gameObject);
                }
                UISystemManager.uiManager.DeleteObJ();
					// An open TwoFunFun recharge screen is removed as well, so it is not left
					// behind.
					if(UISystemManager.uiManager.transform.FindChild("TwoFunFunRecharge"))
					{
						Destroy(UISystemManager.uiManager.transform.FindChild("TwoFunFunRecharge").gameObject);
					}
                UISystemManager.uiManager.GetLoadWondows("Activity/Recharge_present", 0, 0);
                Destroy(transform.parent.gameObject);
                break;
				case ClickType.close:
     			UIManager.isClickScreen = true;
     			Destroy (transform.parent.gameObject);

                break;
        }
    }   
}
