using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

/// <summary>
/// The guild god offering screen (MyArmyGroup/OfferingGod). burner0..2 offer to the gods of the
/// list, God calls the warlord, gou1..3 switch auto-offering of type 1..3 (OfferingGodClick). The
/// data comes through MyArmyGroup from Legion.getLegionOfferingGodInfo and Legion.offeringGod.
/// </summary>
public class OfferingGod : MonoBehaviour
{
	/// <summary>
	/// Extra reputation the warlord call gives, shown in its confirm text.
	/// </summary>
	public int callWarlordRewardAssets;

	[SerializeField]
	private UILabel[] godName;
	[SerializeField]
	private UILabel[] godCost;
	[SerializeField]
	private UILabel offerCount;
	[SerializeField]
	private UILabel offerTime;
	[SerializeField]
	private UILabel callCount;
	[SerializeField]
	private UILabel callTips;
	[SerializeField]
	private UISprite[] gou;

	int m_offerMaxCount;
	int m_coolTime;

	public void SetOfferingGodInfo(COfferingGod god)
	{
		for (int i = 0; i < god.god.Count && i < godName.Length; i++)
		{
			godName[i].text = god.god[i].name;
			godCost[i].text = god.god[i].tipsMoney + "\n" + god.god[i].tipsReputation;
		}
		callWarlordRewardAssets = god.callWarlordRewardAssets;
		callCount.text = god.callWarlordUsedCount + "/" + god.callWarlordUseMaxCount;
		callTips.text = god.callWarlordIsEffect ? god.callWarlordTipsTitle + "\n" + god.callWarlordTipsContent : string.Empty;
		m_offerMaxCount = god.offeringGodUseMaxCount;
		SetofferingGod(god.offeringGodUsedCount, god.offeringGodCooldownLeaveTime, god.offeringGodLastUsedType);
		SetOfferType(god.autoOfferType);
	}

	/// <summary>
	/// After an offering: the used count and the cooldown before the next one.
	/// </summary>
	public void SetofferingGod(int usedCount, int cooldownLeaveTime, int lastUsedType)
	{
		offerCount.text = usedCount + "/" + m_offerMaxCount;
		m_coolTime = cooldownLeaveTime;
		StopAllCoroutines();
		StartCoroutine(CoolDown());
	}

	IEnumerator CoolDown()
	{
		while (m_coolTime > 0)
		{
			offerTime.text = (m_coolTime / 3600) + ":" + (m_coolTime % 3600 / 60).ToString("D2") + ":" + (m_coolTime % 60).ToString("D2");
			yield return new WaitForSeconds(1);
			m_coolTime--;
		}
		offerTime.text = string.Empty;
	}

	/// <summary>
	/// Ticks the auto-offering box of the given type; 0 means auto-offering is off.
	/// </summary>
	public void SetOfferType(int type)
	{
		for (int i = 0; i < gou.Length; i++)
			gou[i].enabled = (i + 1) == type;
	}

	/// <summary>
	/// The tick named gouN asks the server to offer type N automatically.
	/// </summary>
	public void SetAutoOfferGod(UISprite sprite, string gouName)
	{
		SFSObject o = new SFSObject();
		o.PutInt("type", System.Convert.ToInt32(gouName.Substring("gou".Length)));
		_System.netWorld.Sendqestion("Auto.offeringGod", o);
	}

	public void SetOffOffer()
	{
		SFSObject o = new SFSObject();
		o.PutInt("type", 0);
		_System.netWorld.Sendqestion("Auto.offeringGod", o);
	}
}
