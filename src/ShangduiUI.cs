using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Caravan page of the relay (YZ/Shangdui_UI): the player's caravans from Relay.showCaravan, one
/// item each. A caravan at home is recruited anew (another kind, for gold) or sent off; an arrived
/// one gives its reward. The sends left today and the recruit price show above the list.
/// </summary>
public class ShangduiUI : MonoBehaviour
{
	[SerializeField]
	private UILabel leftCount;
	[SerializeField]
	private UILabel recruitGold;
	[SerializeField]
	private Transform list;
	[SerializeField]
	private GameObject item;

	int left;
	int price;

	/// <summary>
	/// Reply of Relay.showCaravan: "leftCount" (sends left today), "recruitGold" and "caravans"
	/// (id, name, reward, state: 0 at home, 1 on the road for "leftTime" more seconds, 2 arrived).
	/// </summary>
	public void SetShangduiInfoFromSfs(ISFSObject result)
	{
		left = result.GetInt("leftCount");
		price = result.GetInt("recruitGold");
		leftCount.text = MutliLanguage.GetText("relay_shangdui_left", left.ToString());
		recruitGold.text = price.ToString();
		for (int i = list.childCount - 1; i >= 0; i--)
			Destroy(list.GetChild(i).gameObject);
		ISFSArray caravans = result.GetSFSArray("caravans");
		for (int i = 0; i < caravans.Count; i++)
		{
			ISFSObject c = caravans.GetSFSObject(i);
			Transform t = (Instantiate(item) as GameObject).transform;
			t.parent = list;
			t.name = c.GetInt("id").ToString();
			foreach (UIButtonMessage b in t.GetComponentsInChildren<UIButtonMessage>())
				b.target = gameObject;
			SetType(t, c);
			int state = c.GetInt("state");
			t.FindChild("state").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_shangdui_state" + state, (c.GetInt("leftTime") / 60).ToString());
			t.FindChild("Recruit").gameObject.SetActiveRecursively(state == 0);
			t.FindChild("Send").gameObject.SetActiveRecursively(state == 0);
			t.FindChild("GetReward").gameObject.SetActiveRecursively(state == 2);
		}
		list.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Reply of Relay.recruitCaravan: caravan "id" is now of kind "name" with reward "reward".
	/// </summary>
	public void SetShangduiType(ISFSObject result)
	{
		SetType(list.FindChild(result.GetInt("id").ToString()), result);
	}

	void SetType(Transform t, ISFSObject c)
	{
		t.FindChild("name").GetComponent<UILabel>().text = c.GetUtfString("name");
		t.FindChild("reward").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_shangdui_reward", c.GetInt("reward").ToString());
	}

	public void OnClickRecruit(GameObject button)
	{
		if (_System.gamedate.GetMainDate().gold < price)
			UISystemManager.uiManager.Warm_Less_gold();
		else
			Send("Relay.recruitCaravan", button);
	}

	public void OnClickSend(GameObject button)
	{
		if (left <= 0)
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_shangdui_none_left"), 2);
		else
			Send("Relay.sendCaravan", button);
	}

	public void OnClickGetReward(GameObject button)
	{
		Send("Relay.getRewards", button);
	}

	/// <summary>
	/// Sends the command for the caravan whose item holds the button.
	/// </summary>
	void Send(string command, GameObject button)
	{
		SFSObject obj = new SFSObject();
		obj.PutInt("id", System.Convert.ToInt32(button.transform.parent.name));
		_System.netWorld.Sendqestion(command, obj);
	}

	/// <summary>
	/// Reply of Relay.getRewards: the arrived caravan's "reward" (silver) is told; the caravan
	/// list is asked for again so the page shows the new state.
	/// </summary>
	public void ShowSendingGetRewardTips(ISFSObject result)
	{
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_shangdui_get_reward", result.GetInt("reward").ToString()), 1);
		UISystemManager.uiManager.yzUI.resetmoney();
		_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false, true);
	}
}
