using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Relay (YZ) screen: caravans (Shangdui_UI), hosting friends (Jiedai_UI), smart earn trading
/// (EasyEarn_UI) and mounts (Ride_UI). Shows the money and hands each reply to the page it is for.
/// </summary>
public class YZManager : MonoBehaviour
{
	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel reputation;
	[SerializeField]
	private UILabel jianghun;

	static readonly string[] pages = { "Shangdui_UI", "Jiedai_UI", "EasyEarn_UI", "Ride_UI" };

	void Start()
	{
		resetmoney();
	}

	public void resetmoney()
	{
		CMainData md = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets, md.assets);
		_System.gamedate.SetMoney(gold, md.gold);
		_System.gamedate.SetMoney(reputation, md.reputation);
		_System.gamedate.SetMoney(jianghun, md.jianghun);
	}

	/// <summary>
	/// Removes the shown page before a tab loads another one.
	/// </summary>
	public void DeleteObject()
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Transform t = transform.GetChild(i);
			if (System.Array.IndexOf(pages, t.name) >= 0)
				UISystemManager.uiManager.DestroyResources(t.gameObject);
		}
	}

	public Transform getShangduiTransfrom()
	{
		return transform.FindChild("Shangdui_UI");
	}

	public Transform getJiedatTransfrom()
	{
		return transform.FindChild("Jiedai_UI");
	}

	/// <summary>
	/// Passes a reply on to the named page by message, when that page is open; the message name is
	/// the name of the handler here.
	/// </summary>
	void ToPage(string _page, string _message, ISFSObject _result)
	{
		Transform t = transform.FindChild(_page);
		if (t != null)
			t.gameObject.SendMessage(_message, _result, SendMessageOptions.DontRequireReceiver);
	}

	#region caravan and hosting
	public void SetShangduiInfoFromSfs(ISFSObject _result)
	{
		ToPage("Shangdui_UI", "SetShangduiInfoFromSfs", _result);
	}

	public void SetShangduiType(ISFSObject _result)
	{
		resetmoney();
		ToPage("Shangdui_UI", "SetShangduiType", _result);
	}

	public void SetJiedaiInfoFromSfs(ISFSObject _result)
	{
		ToPage("Jiedai_UI", "SetJiedaiInfoFromSfs", _result);
	}
	#endregion

	#region smart earn
	public void OnResponseGetSmartEarnPage(ISFSObject _result)
	{
		ToPage("EasyEarn_UI", "OnResponseGetSmartEarnPage", _result);
	}

	public void OnResponseSmartEarnBuy(ISFSObject _result)
	{
		ToPage("EasyEarn_UI", "OnResponseSmartEarnBuy", _result);
	}

	public void OnResponseSmartEarnBid(ISFSObject _result)
	{
		ToPage("EasyEarn_UI", "OnResponseSmartEarnBid", _result);
	}

	public void OnResponseSmartEarnGetBackCoin(ISFSObject _result)
	{
		ToPage("EasyEarn_UI", "OnResponseSmartEarnGetBackCoin", _result);
	}

	public void OnResponseSmartEarnGetBackGoods(ISFSObject _result)
	{
		resetmoney();
		ToPage("EasyEarn_UI", "OnResponseSmartEarnGetBackGoods", _result);
	}
	#endregion
}
