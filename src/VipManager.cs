using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// VIP privileges screen (UI/Vip): the player's VIP level and recharge towards the next level,
/// and a row for each VIP level (UI/Vip/VipItem) with the recharge it needs and its privileges,
/// named by the privilege keys of the main data's vipPrivilege. A level above the player's is
/// locked (VipPower._lock false).
/// </summary>
public class VipManager : MonoBehaviour
{
	[SerializeField]
	private UILabel vipLevel;
	[SerializeField]
	private UILabel recharge;
	[SerializeField]
	private UISlider rechargeBar;
	[SerializeField]
	private UIGrid list;

	/// <summary>
	/// Reply of User.getUserVipPrivilegeInfo: recharge, nextRecharge and vipList
	/// ({vipLevel, recharge, privilege: keys}).
	/// </summary>
	public void Set_Vip(ISFSObject result)
	{
		int myLevel = _System.gamedate.GetMainDate().vipLevel;
		int now = result.GetInt("recharge");
		int next = result.GetInt("nextRecharge");
		vipLevel.text = "VIP" + myLevel;
		recharge.text = now + "/" + next;
		rechargeBar.sliderValue = next > 0 ? (float)now / next : 1f;
		GameObject itemRes = Resources.Load("UI/Vip/VipItem") as GameObject;
		ISFSArray levels = result.GetSFSArray("vipList");
		for (int i = 0; i < levels.Count; i++)
		{
			ISFSObject level = levels.GetSFSObject(i);
			string[] keys = level.GetUtfStringArray("privilege");
			VipPower power = new VipPower();
			power.PowerCount = keys.Length;
			power._lock = level.GetInt("vipLevel") <= myLevel;
			Transform item = (Instantiate(itemRes) as GameObject).transform;
			item.name = "item_" + i;
			item.parent = list.transform;
			item.localScale = itemRes.transform.localScale;
			item.FindChild("level").GetComponent<UILabel>().text = "VIP" + level.GetInt("vipLevel");
			item.FindChild("need").GetComponent<UILabel>().text = MutliLanguage.GetText("vip_need_recharge", level.GetInt("recharge").ToString());
			string text = MutliLanguage.GetText("vip_power_count", power.PowerCount.ToString());
			foreach (string key in keys)
				text += "\n" + MutliLanguage.GetText("vip_power_" + key);
			item.FindChild("privilege").GetComponent<UILabel>().text = text;
			item.FindChild("lock").GetComponent<UISprite>().enabled = !power._lock;
		}
		list.repositionNow = true;
	}
}
