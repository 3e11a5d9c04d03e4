using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The VIP shop (UI/VipShop_UI). VipShop.getShopItems{page} fills the buy slots (VipShopClick
/// children with the item id and its gold price); a slot click confirms the gold and sends
/// VipShop.buyShopItem. buy_4 is the tick that buys four at once.
/// </summary>
public class VipShop : MonoBehaviour
{
	public bool buy_4;

	[SerializeField]
	private VipShopClick[] slots;

	int m_page = 1;
	int m_buyId = -1;

	public void Set_ui(ISFSObject result)
	{
		m_page = result.GetInt("page");
		ISFSArray items = result.GetSFSArray("list");
		for (int i = 0; i < slots.Length; i++)
		{
			Transform slot = slots[i].transform;
			if (i >= items.Count)
			{
				// -1 marks an empty slot, which VipShopClick ignores.
				slots[i].id = -1;
				UISystemManager.uiManager.set_enable(slot, false, false);
				continue;
			}
			ISFSObject item = items.GetSFSObject(i);
			slots[i].id = item.GetInt("id");
			slots[i].cut_num = item.GetInt("price");
			UISystemManager.uiManager.set_enable(slot, true, false);
			slot.FindChild("name").GetComponent<UILabel>().text = item.GetUtfString("name");
			slot.FindChild("price").GetComponent<UILabel>().text = slots[i].cut_num.ToString();
			slot.FindChild("icon").GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[item.GetUtfString("toolIndexName")].tu_name;
		}
	}

	/// <summary>
	/// The gold price is confirmed first (unless the player turned the tip off); ConfirmBuy sends.
	/// </summary>
	public void Buy(string slotName, int id, int price)
	{
		m_buyId = id;
		UISystemManager.uiManager.GoldUseMessageBox(transform, "VipShopBuy", buy_4 ? price * 4 : price, "ConfirmBuy");
	}

	void ConfirmBuy()
	{
		SFSObject o = new SFSObject();
		o.PutInt("id", m_buyId);
		o.PutInt("count", buy_4 ? 4 : 1);
		_System.netWorld.Sendqestion("VipShop.buyShopItem", o);
	}

	/// <summary>
	/// After a purchase the page is asked for again, so stock and prices are current.
	/// </summary>
	public void Set_BuySuccess()
	{
		SFSObject o = new SFSObject();
		o.PutInt("page", m_page);
		_System.netWorld.Sendqestion("VipShop.getShopItems", o, false);
	}
}
