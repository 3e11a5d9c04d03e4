using UnityEngine;

/// <summary>
/// The ration purchase window (UI/Duplicate/BuyRation) that InnerCityClick opens with the price:
/// its OK button (PopUpsClick) buys the rations, Chance closes it.
/// </summary>
public class BuyRation : MonoBehaviour
{
	void ClickOK()
	{
		_System.netWorld.SendQuestionScenceInfo("Dungeons.buyRationInfo");
		ClickChance();
	}

	void ClickChance()
	{
		Destroy(gameObject);
	}
}
