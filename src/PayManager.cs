/*
 * Runs the recharge panel with its row of checkboxes and holds the static entry points for
 * starting payments. PayClick buttons send ClickCheckbox, PayEvent and ClickConfirm messages here.
 * The panel keeps one selected checkbox, and confirming sends an in-app billing request through
 * SDKSender and closes the panel. PayRequest stores the chosen amount in statics and asks the
 * server whether this is a first recharge. Pay passes an amount to the Android SDK with the
 * argument list that each login type takes. For TwoFunFun accounts, the checkbox labels are
 * replaced by the price list that twofunfunRechargeType selects.
 */
using UnityEngine;

public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Each entry needs a child named "text" with a UILabel and a child named "yes" with a
    /// UISprite.
    /// </summary>
    public Transform[] m_CheckBox;
    /// <summary>
    /// PayRequest stores the amount here before the server query is sent.
    /// </summary>
    public static int g_chooseRmb;
    public static bool g_openFromScence = true;
		/// <summary>
		/// Selects the label set: 1 gives mycardtex, 2 funtex, 3 mabiex, and any other value
		/// usdtex. TwoFunFunPayClick sets it.
		/// </summary>
		public static int twofunfunRechargeType = 0;
    /// <summary>
    /// -1 means no checkbox is selected yet.
    /// </summary>
    private int m_curClick = -1;
		/// <summary>
		/// Each label set has six entries, indexed by checkbox position, so m_CheckBox may hold at
		/// most six entries.
		/// </summary>
		private string[] usdtex = {"2USD$","10USD$","16USD$","34USD$","69USD$","99USD$"};
		private string[] mycardtex = {"50點","300點","500點","1000點","2000點","3000點"};
		private string[] funtex = {"600點","3000點","4800點","10200點","20700點","29700點"};
		private string[] mabiex = {"5馬幣","32馬幣","53馬幣","106馬幣","213馬幣","320馬幣"};

    void Start()
    {
        UIManager.isClickScreen = false;
		SetTwoRechartex();
    }
    /// <summary>
    /// Awake runs before Start, so the labels are already set for the first frame; Start writes
    /// them again.
    /// </summary>
    void Awake()
    {
		SetTwoRechartex();
    }
		private void SetTwoRechartex()
		{
			if(FanTiCreateAndLogin.TwoFunFun)
			{
				string[] rectex = usdtex;
				if(twofunfunRechargeType == 1)
				{
					rectex = mycardtex;
				}else if(twofunfunRechargeType == 2){
					rectex = funtex;
				}else if(twofunfunRechargeType == 3)
				{
					rectex = mabiex;
				}
				int recount = m_CheckBox.Length;
				for(int i = 0 ; i < recount ; i++)
				{
					m_CheckBox[i].transform.FindChild("text").GetComponent<UILabel>().text = rectex[i];
				}
			}
		}
    /// <summary>
    ///  enable yes , disable no
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="enable"></param>
    private void ChangeCheckBoxStatus(Transform tran , bool enable)
    {
       tran.FindChild("yes").GetComponent<UISprite>().enabled = enable;
    }

    public void ClickCheckbox(int pos)
    {
        // Out-of-range positions and the position already selected are ignored. For example,
        // selecting 2 and then 4 ticks 4, clears 2 and sets m_curClick to 4.
        if(pos < m_CheckBox.Length && pos != m_curClick)
        {
            ChangeCheckBoxStatus(m_CheckBox[pos], true);

            if(m_curClick != -1)
            ChangeCheckBoxStatus(m_CheckBox[m_curClick], false);
            m_curClick = pos;
        }
    }

    public void PayEvent(int num)
    {
        // Sets the selection directly without updating the checkbox visuals, then confirms.
        m_curClick = num;
        ClickConfirm();
    }
    public void ClickConfirm()
    {
		// Sends the user, role and server ids to SDKSender.SDKIAB, then closes the panel.
		SDKSender.SDKIAB(_System.gamedate.GetMainDate ().userId,
		                 _System.gamedate.GetMainDate ().userRoleId,
		                 SdkInit.g_serverChoosed);
        Close();
    }

    /// <summary>
    /// 按 price 购买
    /// </summary>
    /// <param name="mon"></param>
    public static void PayRequest(int mon ,bool openFromScense)
    {
        g_chooseRmb = mon;
        g_openFromScence = openFromScense;
        // The amount and the origin are kept in statics because this first-recharge query carries
        // neither of them.
        _System.netWorld.SendQuestionScenceInfo("ActivityOpen.checkFirstRecharge", false, true);  //判断是否为首充     
    }

    public void Close()
    {
        // Destroy is deferred to the end of the frame, so the lines below still run. TwoFunFun
        // accounts keep screen clicks blocked.
        Destroy(transform.gameObject);
			if(!FanTiCreateAndLogin.TwoFunFun)
			{
				UIManager.isClickScreen = true;
			}
		// Frees assets that nothing references any more once the panel is gone.
		Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 按 number 购买
    /// </summary>
    /// <param name="mon"></param>
    public static void Pay(int mon)
    {
        int userId = _System.gamedate.GetMainDate().userId;
        int userroleId = _System.gamedate.GetMainDate().userRoleId;
        int ServerId = SdkInit.g_serverChoosed;
        int login_method = (int)SdkInit.g_loginType;
        // Most SDK types take user, role, server, amount and role name. Obsalia and the default
        // case also pass g_loginChanel. Egame passes an empty string in place of the name and
        // calls paySms or pay, depending on EgamePayManager.g_payType.
        switch (SdkInit.g_loginType)
        {
            case SdkInit.LoginType.selsaren:
            case SdkInit.LoginType.uc:
            case SdkInit.LoginType.downjoy:
            case SdkInit.LoginType.v91:
            case SdkInit.LoginType.ggg:
            case SdkInit.LoginType.mi:
            case SdkInit.LoginType.ld:
            case SdkInit.LoginType.cw:
            case SdkInit.LoginType.anzhi:
            case SdkInit.LoginType.jifeng:
            case SdkInit.LoginType.duoku:
            case SdkInit.LoginType.wandoujia:
            case SdkInit.LoginType.baoruan:
            case SdkInit.LoginType.huawei:
            case SdkInit.LoginType.lenovo:
            case SdkInit.LoginType.suishouwan:
            case SdkInit.LoginType.MBG:
            case SdkInit.LoginType.caixun:
            case SdkInit.LoginType.suishouwan_1:
				case SdkInit.LoginType.v360:
				case SdkInit.LoginType.k3wan:
                SdkInit.CallAndroidSdkObjFun("pay", _System.gamedate.GetMainDate().userId,
                                                      _System.gamedate.GetMainDate().userRoleId,
                                                      SdkInit.g_serverChoosed,
                                                      mon,
                                                      _System.gamedate.GetMainDate().userRoleName);
                break;
            case SdkInit.LoginType.obsalia:
                SdkInit.CallAndroidSdkObjFun("pay", _System.gamedate.GetMainDate().userId,
                                                          _System.gamedate.GetMainDate().userRoleId,
                                                          SdkInit.g_serverChoosed,
                                                          mon,
                                                          _System.gamedate.GetMainDate().userRoleName,
                                                          SdkInit.g_loginChanel);
                break;
            case SdkInit.LoginType.egame:
                    if (EgamePayManager.g_payType == EgamePayManager.TypePay.EgameSMC)
                    {
                        SdkInit.CallAndroidSdkObjFun("paySms", _System.gamedate.GetMainDate().userId,
                                                          _System.gamedate.GetMainDate().userRoleId,
                                                          SdkInit.g_serverChoosed,
                                                          mon,
                                                          string.Empty);
                    }
                    else
                    {
                        SdkInit.CallAndroidSdkObjFun("pay", _System.gamedate.GetMainDate().userId,
                                                      _System.gamedate.GetMainDate().userRoleId,
                                                      SdkInit.g_serverChoosed,
                                                      mon,
                                                      string.Empty);
                    }
                break;
            default:
                    SdkInit.CallAndroidSdkObjFun("pay", _System.gamedate.GetMainDate().userId,
                                                      _System.gamedate.GetMainDate().userRoleId,
                                                      SdkInit.g_serverChoosed,
                                                      mon,
                                                      _System.gamedate.GetMainDate().userRoleName,
                                                      SdkInit.g_loginChanel);
                break;
        }
    }
}
