using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The "my guild" page under ArmyGroup. ArmyGroup parses the Legion.* replies and hands the data
/// here; this page passes it to the child screen that shows it (ActivitieUI, members, log, audit,
/// offering god, money tree).
/// </summary>
public class MyArmyGroup : MonoBehaviour
{
	/// <summary>
	/// Auto-fight of the guild boss is on.
	/// </summary>
	public static bool autoArmyboss;

	/// <summary>
	/// Child screen names (prefabs under UI/ArmyGroup/).
	/// </summary>
	public string waveMoney = "WaveMoney";
	public string OfferingGod = "OfferingGod";
	[SerializeField]
	private string activitieUI = "ActivitieUI";
	[SerializeField]
	private string members = "MembersUI";
	[SerializeField]
	private string log = "LogUI";
	[SerializeField]
	private string audit = "AuditUI";

	T GetChildScreen<T>(string childName) where T : Component
	{
		Transform t = transform.FindChild(childName);
		if (t == null)
			return null;
		return t.GetComponent<T>();
	}

	public void SetMyArmyGroupInfo(CgetMyLegionInfo info)
	{
		GetChildScreen<ActivitieUI>(activitieUI).SetActiviteUIinfo(info);
	}

	public void SetAnnouncement(string des)
	{
		GetChildScreen<ActivitieUI>(activitieUI).SetAnnouncement(des);
	}

	public void SetMemberAuthority(int job)
	{
		GetChildScreen<ActivitieUI>(activitieUI).SetMemberAuthority(job);
	}

	/// <summary>
	/// The member screen gets the list when it is open; otherwise the list is for the leader
	/// transfer window of ActivitieUI.
	/// </summary>
	public void SetMemberList(List<CgetLegionMemberList> list, int roleLegionMemberLevel)
	{
		MembersUI m = GetChildScreen<MembersUI>(members);
		if (m != null)
			m.SetMemberList(list, roleLegionMemberLevel);
		else
			GetChildScreen<ActivitieUI>(activitieUI).SetMemberList(list);
	}

	public void SetMemberType(MembersUI.MembersType type, int id)
	{
		MembersUI m = GetChildScreen<MembersUI>(members);
		if (m != null)
			m.SetMemberType(type, id);
	}

	public void SetLogList(List<CgetLegionLogList> list)
	{
		LogUI l = GetChildScreen<LogUI>(log);
		if (l != null)
			l.InitLogInfo(list);
	}

	public void SetAuditList(List<CgetLegionApplyList> list, int curUserRoleLegionMemberLevel, bool autoApproveApplyIsShow, bool autoApproveApplyIsSelected)
	{
		AuditUI a = GetChildScreen<AuditUI>(audit);
		if (a != null)
			a.InitAuditList(list, curUserRoleLegionMemberLevel, autoApproveApplyIsShow, autoApproveApplyIsSelected);
	}

	public void SetAuditResult(int id)
	{
		AuditUI a = GetChildScreen<AuditUI>(audit);
		if (a != null)
			a.SetAuditResult(id);
	}

	public void SetOfferingGodInfo(COfferingGod god)
	{
		OfferingGod o = GetChildScreen<OfferingGod>(OfferingGod);
		if (o != null)
			o.SetOfferingGodInfo(god);
	}

	public void SetofferingGod(int offeringGodUsedCount, int offeringGodCooldownLeaveTime, int offeringGodLastUsedType)
	{
		OfferingGod o = GetChildScreen<OfferingGod>(OfferingGod);
		if (o != null)
			o.SetofferingGod(offeringGodUsedCount, offeringGodCooldownLeaveTime, offeringGodLastUsedType);
	}

	public void SetWaveMoney(CWaveMoney wave, bool iseffect)
	{
		WaveMoney w = GetChildScreen<WaveMoney>(waveMoney);
		if (w != null)
			w.SetWaveMoney(wave, iseffect);
	}

	public void SetTime()
	{
		WaveMoney w = GetChildScreen<WaveMoney>(waveMoney);
		if (w != null)
			w.SetTime();
	}
}
