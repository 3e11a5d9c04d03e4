using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The VIP shop (UI/VipShop_UI). VipShop.getShopItems{page} lists the page's items, each its own
/// view (UI/VipShop/ShopItem: a VipShopClick with the item id and its gold price) under the
/// window, with the tool's name and icon; a click buys it with VipShop.buyShopItem unless the
/// player's gold is short. buy_4 is the tick that buys four at once.
/// </summary>
public class VipShop : MonoBehaviour
{
	public bool buy_4;

	[SerializeField]
	private UILabel gold;

	public void Set_ui(ISFSObject result)
	{
		_System.gamedate.SetMoney(gold, _System.gamedate.GetMainDate().gold);
		GameObject itemRes = Resources.Load("UI/VipShop/ShopItem") as GameObject;
		ISFSArray items = result.GetSFSArray("list");
		for (int i = 0; i < items.Count; i++)
		{
			ISFSObject item = items.GetSFSObject(i);
			Tools tool = _System.dateBase.toolinfo[item.GetUtfString("toolIndexName")];
			Transform slot = (Instantiate(itemRes) as GameObject).transform;
			slot.name = "item_" + i;
			slot.parent = transform;
			slot.localScale = itemRes.transform.localScale;
			VipShopClick click = slot.GetComponent<VipShopClick>();
			click.id = item.GetInt("id");
			click.cut_num = item.GetInt("price");
			slot.FindChild("name").GetComponent<UILabel>().text = tool.name;
			slot.FindChild("price").GetComponent<UILabel>().text = click.cut_num.ToString();
			slot.FindChild("icon").GetComponent<UISprite>().spriteName = tool.tu_name;
		}
	}

	/// <summary>
	/// Too little gold for the price (four times it with buy_4) only warns.
	/// </summary>
	public void Buy(string slotName, int id, int price)
	{
		int count = buy_4 ? 4 : 1;
		if (_System.gamedate.GetMainDate().gold < price * count)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_gold_not_enought"), 2);
			return;
		}
		SFSObject o = new SFSObject();
		o.PutInt("id", id);
		o.PutInt("count", count);
		_System.netWorld.Sendqestion("VipShop.buyShopItem", o);
	}

	/// <summary>
	/// The reply's update has already taken the gold: the label follows and the purchase is told.
	/// </summary>
	public void Set_BuySuccess()
	{
		_System.gamedate.SetMoney(gold, _System.gamedate.GetMainDate().gold);
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("vipshop_buy_success"), 1);
	}
}
