/*
 * Pay dialog with two tabs, SMS and other channels, each with its own checkbox list and selected
 * index. ClickTab switches the visible list and the current pay type, and ClickCheckbox moves the
 * tick within the current tab's list. ClickConfirm maps the tab and index to an amount, publishes
 * it in static fields, passes it to PayManager.PayRequest and closes the dialog. Screen clicks are
 * blocked in Start and re-enabled in Close.
 */
using UnityEngine;

public class EgamePayManager : MonoBehaviour {

    public enum PayType
    {
        sms,//短信
        others,//其他
    }

    /// <summary>
    /// Pay channels by their Egame names; EgameSMC is the SMS pay.
    /// </summary>
    public static class TypePay
    {
        public const PayType EgameSMC = PayType.sms;
    }

    //短信
    public Transform[] m_CheckBoxSms;
    //首冲
    public Transform[] m_CheckBoxOthers;

    //Tab
    public Transform m_tabSms;
    public Transform m_tabOthers;

    //List
    public Transform m_listSms;
    public Transform m_listOthers;

    /// <summary>
    /// Index of the ticked box per tab. -1 means none, and Start sets both to 0.
    /// </summary>
    int m_curClickSms = -1;
    int m_curClickOthers = -1;
    PayType m_payType;

    //我选择的金额
    public static int g_chooseRmb = 0;
    /// <summary>
    /// These are static, so they can still be read after Close destroys this dialog. g_payType is
    /// copied on every tab change and again on confirm.
    /// </summary>
    public static PayType g_payType = PayType.sms;
    public static bool g_openFromScence = true;
    void Start () {
        UIManager.isClickScreen = false;
	    //初始化界面
        ClickTab("sms_pay");
        m_curClickSms = 0;
        m_curClickOthers = 0;
    }

    /// <summary>
    /// Any name other than sms_pay or others_pay changes nothing, but still copies the current
    /// m_payType into g_payType.
    /// </summary>
    public void ClickTab(string name)
    {
        switch(name)
        {
            case "sms_pay":
                ChangeTabStatus(m_tabSms, true );
                ChangeTabStatus(m_tabOthers, false);

                m_listSms.gameObject.SetActiveRecursively(true);
                m_listOthers.gameObject.SetActiveRecursively(false);

                m_payType = PayType.sms;
                break;

            case "others_pay":
                ChangeTabStatus(m_tabOthers, true);
                ChangeTabStatus(m_tabSms, false);

                m_listOthers.gameObject.SetActiveRecursively(true);
                m_listSms.gameObject.SetActiveRecursively(false);

                m_payType = PayType.others;
                break;
        }

        g_payType = m_payType;
    }

    void ChangeTabStatus(Transform tran, bool selected)
    {
        tran.FindChild("selected").GetComponent<UISlicedSprite>().enabled = selected;
        tran.FindChild("unselected").GetComponent<UISlicedSprite>().enabled = !selected;
    }


    void ChangeCheckBoxStatus(Transform tran, bool enable)
    {
        tran.FindChild("yes").GetComponent<UISprite>().enabled = enable;
    }

	/// <summary>
	/// Ticks boxs[pos] in the active tab and clears the previous tick. A pos at or past the list
	/// length is ignored and leaves the selection unchanged.
	/// </summary>
	public void ClickCheckbox(int pos)
	{
        Transform[] boxs = null;
        int curClick = -1;

        switch(m_payType)
        {
            case PayType.sms:
                boxs = m_CheckBoxSms;
                curClick = m_curClickSms;
                break;
            case PayType.others:
                boxs = m_CheckBoxOthers;
                curClick = m_curClickOthers;
                break;
            default:
                return;

        }

		if (pos < boxs.Length) {
            ChangeCheckBoxStatus(boxs[pos],true);
            // Clearing is skipped when the same box is clicked again, which would otherwise untick
            // the box just ticked.
            if (curClick != -1 && curClick != pos)
            {
                ChangeCheckBoxStatus(boxs[curClick],false);
            }


            switch (m_payType)
            {
                case PayType.sms:
                    m_curClickSms = pos;
                    break;
                case PayType.others:
                    m_curClickOthers = pos;
                    break;
                default:
                    break;
            }
		}
	}

    //点击确定支付
    public void ClickConfirm()
    {
        int pay = 0;
        int pos = 0;

        // SMS indices are shifted by 10 so both tabs share one switch. SMS index 2 becomes 12 and
        // pays 5, while other-tab index 2 stays 2 and pays 50.
        if ((int)m_payType == (int)PayType.sms)
        {
            pos = m_curClickSms;
            pos += 10;
        }
        else 
        {
            pos = m_curClickOthers;
        }

        switch(pos)
        {
            case 0:
                pay = 10;
                break;
            case 1:
                pay = 20;
                break;
            case 2:
                pay = 50;
                break;
            case 3:
                pay = 100;
                break;
            case 4:
                pay = 500;
                break;
            case 5:
                pay = 1000;
                break;
            case 10:
                pay = 1;
                break;
            case 11:
                pay = 2;
                break;
            case 12:
                pay = 5;
                break;
            case 13:
                pay = 10;
                break;
            case 14:
                pay = 15;
                break;
            case 15:
                pay = 20;
                break;
            // Any index outside the table pays 10.
            default:
                pay = 10;
                break;
        }
        g_chooseRmb = pay;
        g_payType = m_payType;
        //二选一的支付界面
        PayManager.PayRequest(pay, g_openFromScence);
        // Close runs right after the request: it re-enables screen clicks, destroys this dialog
        // and unloads unused assets.
        Close();
    }

    public void Close()
    {
        UIManager.isClickScreen = true;
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
