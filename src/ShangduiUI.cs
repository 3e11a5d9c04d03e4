using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Caravan page of the relay (YZ).
/// </summary>
public class ShangduiUI : MonoBehaviour
{
	/// <summary>
	/// Reply of Relay.getRewards (the caravan's reward was collected); the caravan list is asked
	/// for again so the page shows the new state.
	/// </summary>
	public void ShowSendingGetRewardTips(ISFSObject result)
	{
		UISystemManager.uiManager.yzUI.resetmoney();
		_System.netWorld.SendQuestionScenceInfo("Relay.showCaravan", false, true);
	}
}
