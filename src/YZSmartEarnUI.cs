using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The relay's smart earn page (YZ/EasyEarn_UI): goods bought and sold at the market price, the
/// running big trade's bidding panel (EasyEarnIng_UI) and what a past big trade left to take back
/// (silver of lost bids, goods of won ones). It asks for its data when it opens and when a new
/// trading session begins; the replies come through YZManager.
/// </summary>
public class YZSmartEarnUI : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	[SerializeField]
	private GameObject item;
	[SerializeField]
	private GameObject getBackCoin;
	[SerializeField]
	private GameObject getBackGoods;

	/// <summary>
	/// The goods of the page by item name (their id).
	/// </summary>
	Dictionary<string, ISFSObject> goods = new Dictionary<string, ISFSObject>();

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false, false);
	}

	public void OnResponseNotifyBegin()
	{
		// A running session's bidding panel belongs to the session that ended.
		Transform ing = transform.FindChild("EasyEarnIng_UI");
		if (ing != null)
			Destroy(ing.gameObject);
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false, false);
	}

	/// <summary>
	/// Reply of Relay.getSmartEarnPage: "goods" (id, name, price, count owned), "backCoin" and
	/// "backGoods" (what is left to take back) and, while a big trade runs, "bidding" (marketPrice,
	/// bidPrice, leaveCount) for its panel.
	/// </summary>
	public void OnResponseGetSmartEarnPage(ISFSObject result)
	{
		goods.Clear();
		for (int i = list.childCount - 1; i >= 0; i--)
			Destroy(list.GetChild(i).gameObject);
		ISFSArray rows = result.GetSFSArray("goods");
		for (int i = 0; i < rows.Count; i++)
		{
			ISFSObject g = rows.GetSFSObject(i);
			Transform t = (Instantiate(item) as GameObject).transform;
			t.parent = list;
			t.name = g.GetInt("id").ToString();
			goods[t.name] = g;
			foreach (UIButtonMessage b in t.GetComponentsInChildren<UIButtonMessage>())
				b.target = gameObject;
			t.FindChild("name").GetComponent<UILabel>().text = g.GetUtfString("name");
			t.FindChild("price").GetComponent<UILabel>().text = g.GetInt("price").ToString();
			SetCount(t);
		}
		list.GetComponent<UIGrid>().repositionNow = true;
		SetBack(getBackCoin, result.GetInt("backCoin"));
		SetBack(getBackGoods, result.GetInt("backGoods"));
		if (result.ContainsKey("bidding"))
		{
			UISystemManager.uiManager.GetLoadUI("YZ/EasyEarn_UI", transform, "EasyEarnIng_UI");
			YZEasyEarnIng_UI ing = transform.FindChild("EasyEarnIng_UI").GetComponent<YZEasyEarnIng_UI>();
			ISFSObject bidding = result.GetSFSObject("bidding");
			ing.OnResponseUpdateMarketPrice(bidding);
			ing.OnResponseUpdateBidPrice(bidding);
			ing.OnResponseUpdateLeaveCount(bidding);
		}
	}

	void SetCount(Transform t)
	{
		t.FindChild("count").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_smartearn_count", goods[t.name].GetInt("count").ToString());
	}

	void SetBack(GameObject button, int count)
	{
		button.SetActiveRecursively(count > 0);
		button.transform.FindChild("num").GetComponent<UILabel>().text = count.ToString();
	}

	/// <summary>
	/// Buys one of the item's goods at its price in silver; too little silver is told.
	/// </summary>
	public void OnClickBuy(GameObject button)
	{
		ISFSObject g = goods[button.transform.parent.name];
		if (_System.gamedate.GetMainDate().assets < g.GetInt("price"))
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_no_assets"), 2);
		else
			Send("Relay.smartEarnBuy", g);
	}

	/// <summary>
	/// Sells one of the item's goods; there must be one.
	/// </summary>
	public void OnClickSell(GameObject button)
	{
		ISFSObject g = goods[button.transform.parent.name];
		if (g.GetInt("count") <= 0)
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_none_to_sell"), 2);
		else
			Send("Relay.smartEarnSell", g);
	}

	void Send(string command, ISFSObject g)
	{
		SFSObject obj = new SFSObject();
		obj.PutInt("id", g.GetInt("id"));
		_System.netWorld.Sendqestion(command, obj);
	}

	public void OnClickGetBackCoin()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBackCoin", false, false);
	}

	public void OnClickGetBackGoods()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBackGoods", false, false);
	}

	/// <summary>
	/// Reply of Relay.smartEarnBuy and Relay.smartEarnSell: goods "id" now number "count".
	/// </summary>
	public void OnResponseSmartEarnBuy(ISFSObject result)
	{
		string id = result.GetInt("id").ToString();
		goods[id].PutInt("count", result.GetInt("count"));
		SetCount(list.FindChild(id));
	}

	/// <summary>
	/// Reply of Relay.smartEarnBid: the player's bid ("bidPrice") shows on the bidding panel.
	/// </summary>
	public void OnResponseSmartEarnBid(ISFSObject result)
	{
		Transform ing = transform.FindChild("EasyEarnIng_UI");
		if (ing != null)
			ing.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateBidPrice(result);
	}

	/// <summary>
	/// Reply of Relay.smartEarnGetBackCoin: the silver of lost bids ("coin") is back.
	/// </summary>
	public void OnResponseSmartEarnGetBackCoin(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_back_coin", result.GetInt("coin").ToString()), 1);
		SetBack(getBackCoin, 0);
	}

	/// <summary>
	/// Reply of Relay.smartEarnGetBackGoods: the won goods are the item's again ("id", "count").
	/// </summary>
	public void OnResponseSmartEarnGetBackGoods(ISFSObject result)
	{
		OnResponseSmartEarnBuy(result);
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_back_goods", goods[result.GetInt("id").ToString()].GetUtfString("name")), 1);
		SetBack(getBackGoods, 0);
	}
}
