using UnityEngine;

/// <summary>
/// The relay's smart earn page (YZ/EasyEarn_UI). A new trading session asks for the page again;
/// the reply fills it through YZManager.OnResponseGetSmartEarnPage.
/// </summary>
public class YZSmartEarnUI : MonoBehaviour
{
	public void OnResponseNotifyBegin()
	{
		// A running session's bidding panel belongs to the session that ended.
		Transform ing = transform.FindChild("EasyEarnIng_UI");
		if (ing != null)
			Destroy(ing.gameObject);
		_System.netWorld.SendQuestionScenceInfo("Relay.getSmartEarnPage", false, false);
	}
}
