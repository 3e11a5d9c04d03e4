using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Hosting page of the relay (YZ/Jiedai_UI): friends' caravans passing the relay, from
/// Relay.showReceiveFriend, one item each; receiving one (Relay.receiveFriend) gives its reward,
/// as long as receptions are left today.
/// </summary>
public class JiedaiUI : MonoBehaviour
{
	[SerializeField]
	private UILabel leftCount;
	[SerializeField]
	private Transform list;
	[SerializeField]
	private GameObject item;

	int left;
	string receiving = string.Empty;

	/// <summary>
	/// Reply of Relay.showReceiveFriend: "leftCount" (receptions left today) and "friends"
	/// (friendId, name, caravan, reward).
	/// </summary>
	public void SetJiedaiInfoFromSfs(ISFSObject result)
	{
		left = result.GetInt("leftCount");
		leftCount.text = MutliLanguage.GetText("relay_jiedai_left", left.ToString());
		for (int i = list.childCount - 1; i >= 0; i--)
			Destroy(list.GetChild(i).gameObject);
		ISFSArray friends = result.GetSFSArray("friends");
		for (int i = 0; i < friends.Count; i++)
		{
			ISFSObject f = friends.GetSFSObject(i);
			Transform t = (Instantiate(item) as GameObject).transform;
			t.parent = list;
			t.name = f.GetInt("friendId").ToString();
			t.FindChild("Receive").GetComponent<UIButtonMessage>().target = gameObject;
			t.FindChild("name").GetComponent<UILabel>().text = f.GetUtfString("name");
			t.FindChild("caravan").GetComponent<UILabel>().text = f.GetUtfString("caravan");
			t.FindChild("reward").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_shangdui_reward", f.GetInt("reward").ToString());
		}
		list.GetComponent<UIGrid>().repositionNow = true;
	}

	public void OnClickReceive(GameObject button)
	{
		if (left <= 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_jiedai_none_left"), 2);
			return;
		}
		Transform t = button.transform.parent;
		receiving = t.FindChild("name").GetComponent<UILabel>().text;
		SFSObject obj = new SFSObject();
		obj.PutInt("friendId", System.Convert.ToInt32(t.name));
		_System.netWorld.Sendqestion("Relay.receiveFriend", obj);
	}

	/// <summary>
	/// Called when a friend was received; NetWorld then asks for the list again.
	/// </summary>
	public void ShowRecvTips()
	{
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_jiedai_recv_tips", receiving), 1);
	}
}
