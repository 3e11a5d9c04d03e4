using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The bidding panel of a running smart earn session (YZ/EasyEarn_UI/EasyEarnIng_UI). The
/// smartEarn notices (notifyRequest) and the Relay.smartEarnGetBidInfo reply update it; the
/// player bids the silver typed in bidInput.
/// </summary>
public class YZEasyEarnIng_UI : MonoBehaviour
{
	[SerializeField]
	private UILabel marketPrice;
	[SerializeField]
	private UILabel bidPrice;
	[SerializeField]
	private UILabel leaveCount;
	[SerializeField]
	private UILabel[] bidList;
	[SerializeField]
	private UIInput bidInput;

	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Relay.smartEarnGetBidInfo", false, false);
	}

	/// <summary>
	/// A bid is a whole number of silver the player has.
	/// </summary>
	public void OnClickBid()
	{
		int price;
		if (!int.TryParse(bidInput.text, out price) || price <= 0)
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_bid_wrong"), 2);
		else if (price > _System.gamedate.GetMainDate().assets)
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_smartearn_no_assets"), 2);
		else
		{
			SFSObject obj = new SFSObject();
			obj.PutInt("price", price);
			_System.netWorld.Sendqestion("Relay.smartEarnBid", obj);
		}
	}

	/// <summary>
	/// The highest bids, best first: "name  price" per row.
	/// </summary>
	public void OnResponseNotifyUpdateNewBid(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("list");
		for (int i = 0; i < bidList.Length; i++)
		{
			if (i < list.Count)
				bidList[i].text = list.GetSFSObject(i).GetUtfString("name") + "  " + list.GetSFSObject(i).GetInt("price");
			else
				bidList[i].text = string.Empty;
		}
	}

	public void OnResponseUpdateMarketPrice(ISFSObject result)
	{
		marketPrice.text = result.GetInt("marketPrice").ToString();
	}

	public void OnResponseUpdateBidPrice(ISFSObject result)
	{
		bidPrice.text = result.GetInt("bidPrice").ToString();
	}

	/// <summary>
	/// Someone else now holds the highest bid.
	/// </summary>
	public void OnResponseNotifyHighestInNotYou(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("msg"), 2);
	}

	public void OnResponseUpdateLeaveCount(ISFSObject result)
	{
		leaveCount.text = result.GetInt("leaveCount").ToString();
	}

	/// <summary>
	/// The session is over: its result is shown, the panel closes and the page is asked for again.
	/// </summary>
	public void OnResponseEnd(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("msg"), 1);
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false, false);
		Destroy(gameObject);
	}
}
