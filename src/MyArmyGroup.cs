using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The "my guild" page under ArmyGroup. ArmyGroup parses the Legion.* replies and hands the data
/// here; this page passes it to the child screen that shows it (ActivitieUI, members, log, audit,
/// offering god, money tree). ActivitieUI, the guild's main menu, is always there; the other pages
/// open over it under this object, one at a time (ShowPage).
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
	[SerializeField]
	private string godTree = "GodTree";

	Transform page;

	/// <summary>
	/// A page button's click: its SendMessageToGameObject names the button.
	/// </summary>
	public void OpenPage(string button)
	{
		switch (button)
		{
			case "Members":
				ShowPage(members, "Legion.getLegionMemberList");
				break;
			case "Audit":
				ShowPage(audit, "Legion.getLegionApplyList");
				break;
			case "Log":
				ShowPage(log, "Legion.getLegionLogList");
				break;
			case "GodTree":
				// GodTreeManager asks for the tree itself when it starts.
				ShowPage(godTree, string.Empty);
				break;
		}
	}

	/// <summary>
	/// Closes the page open before and loads pageName (a prefab under UI/ArmyGroup/) under this
	/// object; command, when not empty, asks for its data, which ArmyGroup hands back through this
	/// class. The page already open is left as it is.
	/// </summary>
	public void ShowPage(string pageName, string command)
	{
		if (page != null && page.name == pageName)
			return;
		if (page != null)
			Destroy(page.gameObject);
		page = UISystemManager.uiManager.GetLoadUI("ArmyGroup", transform, pageName);
		if (command != string.Empty)
			_System.netWorld.SendQuestionScenceInfo(command);
	}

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
