/*
 * Handles the buttons of the TwoFunFun recharge screens, chosen by the clicked object's name. A
 * payway button stores its payType as the chosen method, maps it to
 * PayManager.twofunfunRechargeType and opens the amount panel or the card panel. ChooseGold and
 * YesPay then post a form to SdkInit.g_twofunfunRecharge and parse the JSON reply into RechargeLog
 * with LitJson. A reply with ret "-1" shows its msg. Otherwise some methods show a fixed notice
 * and the rest open the returned url. ChoosePayType is static, so it is shared between these
 * screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	using LitJson;
public class TwoFunFunPayClick : MonoBehaviour {
		#region 属性
		/// <summary>
		/// Static, so the method chosen on one screen is still known when buttons on the next
		/// screen post their forms; it is -1 until a payway button is clicked.
		/// </summary>
		public static int ChoosePayType = -1;
		/// <summary>
		/// Per-button value: it is the method on payway buttons and the amount index on ChooseGold
		/// buttons.
		/// </summary>
		public int payType;
		private static Dictionary<string,int> zh;
		#endregion
		

		#region 事件 
		void OnClick()
		{
				string name = this.transform.name;
				switch(name)
				{
				
				case "TwoFunFunRecharge":
					UIManager.isClickScreen = true;
					Destroy(transform.gameObject);
						break;
				case "payway":
					SetRechargetype();
						break;
				case "ChooseGold":
					StartCoroutine(SetChooseGold());
					break;
				case "bg":
					Destroy(gameObject.transform.parent.gameObject);
					break;
				case "YesPay":
					StartCoroutine(YesPay());
					break;
				}
		}
		private void SetRechargetype()
		{
			ChoosePayType = payType;
			// Maps 4 to 0 (USD labels), 2 to 1, 3 to 2, 6 to 3 and -1 to -1. Method 5 posts at
			// once with no card, and method 1 opens the card panel; both return before the amount
			// panel opens.
			switch (payType) {
			case -1:
				PayManager.twofunfunRechargeType = -1;
				break;
			case 4:
				PayManager.twofunfunRechargeType = 0;
				break;
			case 2:
				PayManager.twofunfunRechargeType = 1;
				break;
			case 6:
				PayManager.twofunfunRechargeType = 3;
				break;
			case 3:
				PayManager.twofunfunRechargeType = 2;
				break;
			case 5:
				StartCoroutine(YesPay("null","null"));
				return;
			case 1:
				UIManager.CreateAssestUnique("UI/Common/TwoFunFunPayCard", "TwoFunFunPayCard", UISystemManager.uiManager.transform, GameLayer.UI);
				return ;
			}
			UIManager.CreateAssestUnique("UI/Common/TwoFunFunPay", "TwoFunFunPay", UISystemManager.uiManager.transform, GameLayer.UI);
		}
		private IEnumerator SetChooseGold()
		{
			// With type -1 the amount goes through the normal PayManager flow: payType 1 selects
			// checkbox 0.
			if(PayManager.twofunfunRechargeType == -1)
			{
			transform.parent.SendMessage("PayEvent", payType - 1);
				yield break;
			}
			UISystemManager.uiManager.set_enable (transform.parent.FindChild ("Loading"), true, true);
			WWWForm form = new WWWForm();
			form.AddField("email", PlayerPrefs.GetString("FanTiUserAccount"));
			form.AddField("sid", SdkInit.g_serverChoosed);
			form.AddField("uid", FanTiCreateAndLogin.MyTwoFunFunId);
			form.AddField("method", ChoosePayType);
			form.AddField("index", payType);
				Debug.Log("send:" + PlayerPrefs.GetString("FanTiUserAccount") + "____" + SdkInit.g_serverChoosed + "_____" + FanTiCreateAndLogin.MyTwoFunFunId + "____" + ChoosePayType + "_____" + payType);
			WWW www = new WWW(SdkInit.g_twofunfunRecharge, form);
			// Waits for the WWW request to finish before its text is read.
			yield return www;
			Debug.Log(www.text);
			RechargeLog rlog = new RechargeLog();
			rlog = JsonMapper.ToObject<RechargeLog>(www.text);
			UISystemManager.uiManager.set_enable (transform.parent.FindChild ("Loading"), false, true);
			// A ret of "-1" marks a failure, and its msg is shown as a warning.
			if(rlog.ret == "-1")
			{
				UISystemManager.uiManager.Load_Tx_Warming(rlog.msg, 2);
				yield break;
			}
			// Method 3 ends with a notice instead of opening a url.
			switch (ChoosePayType) {
			case 3:
				UISystemManager.uiManager.Load_Tx_Warming("已發送充值請求，請等待發貨", 1);
				yield break;
			}
			Debug.Log(rlog.url);
			Application.OpenURL(rlog.url);
		}
	public IEnumerator YesPay(string non_cardnum = "",string non_password ="")
	{
		UISystemManager.uiManager.set_enable (transform.parent.FindChild ("Loading"), true, true);
		string cardnum = string.Empty;
		string password = string.Empty;
		// The string "null", passed by payway 5, skips reading the card fields and turns on the
		// global loading indicator instead. Any other value, the default empty string included,
		// reads the card number and password from sibling objects.
		if(non_cardnum != "null")
		{
		cardnum = transform.parent.FindChild("cardnum").GetComponentInChildren<UILabel>().text;
		password = transform.parent.FindChild("password").GetComponentInChildren<UILabel>().text;
			}else
			{
				_System.netWorld.SetLoading(true, false);
			}
			WWWForm form = new WWWForm();
			form.AddField("email", PlayerPrefs.GetString("FanTiUserAccount"));
			form.AddField("sid", SdkInit.g_serverChoosed);
			form.AddField("uid", FanTiCreateAndLogin.MyTwoFunFunId);
			form.AddField("method", ChoosePayType);
			form.AddField("cardno", cardnum);
			form.AddField("cardpwd", password);
		WWW www = new WWW(SdkInit.g_twofunfunRecharge, form);
			yield return www;
			RechargeLog rlog = new RechargeLog();
			rlog = JsonMapper.ToObject<RechargeLog>(www.text);
			UISystemManager.uiManager.set_enable (transform.parent.FindChild ("Loading"), false, true);
			_System.netWorld.SetLoading(false, false);
		if(rlog.ret == "-1")
		{
			UISystemManager.uiManager.Load_Tx_Warming(rlog.msg, 2);
			yield break;
		}
		// Card method 1 ends with a notice instead of opening a url.
		switch (ChoosePayType) {
		case 1:
			UISystemManager.uiManager.Load_Tx_Warming("已發送充值請求，請等待發貨", 1);
			yield break;
		}
		Debug.Log(rlog.url);
			Application.OpenURL(rlog.url);
	}
		/// <summary>
		/// 2funfun充值解析log
		/// </summary>
		public class RechargeLog
		{
			public string cardno;
			public string cardpwd;
			public string expire;
			public string f_id;
			public string index;
			public string method;
			public string msg;
			public string ret;
			public string url;
		}
		#endregion
}
