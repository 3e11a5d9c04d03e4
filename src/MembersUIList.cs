using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The guild member rows of MembersUI. Each row is named after its legionMemberId and carries an
/// ArmyImplicitClick whose job is the member's level, as the row click and the operation panel
/// read them.
/// </summary>
public class MembersUIList : MonoBehaviour
{
	[SerializeField]
	private Transform child;

	List<CgetLegionMemberList> m_list = new List<CgetLegionMemberList>();

	public void SetList(List<CgetLegionMemberList> list)
	{
		m_list = list;
		if (child == null)
			child = (Resources.Load("UI/ArmyGroup/MembersChild") as GameObject).transform;
		for (int i = transform.childCount - 1; i >= 0; i--)
			Destroy(transform.GetChild(i).gameObject);
		foreach (CgetLegionMemberList m in list)
		{
			GameObject row = Instantiate(child.gameObject) as GameObject;
			Transform t = row.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localPosition = child.localPosition;
			row.name = m.legionMemberId.ToString();
			// Offline members are greyed; ArmyImplicitClick recolours the grey tag in its tips.
			string color = m.isOnline ? string.Empty : "[6C6C6C]";
			t.FindChild("name").GetComponent<UILabel>().text = color + m.userRoleName;
			t.FindChild("level").GetComponent<UILabel>().text = color + m.userRoleLevel;
			t.FindChild("job").GetComponent<UILabel>().text = color + m.jobName;
			t.FindChild("contribution").GetComponent<UILabel>().text = color + m.contribution;
			t.FindChild("time").GetComponent<UILabel>().text = color + m.lastLoginTime;
			t.GetComponent<ArmyImplicitClick>().job = m.legionMemberLevel;
		}
		GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Applies a confirmed promote (to level 2), demote (to level 1) or kick to the member's row.
	/// </summary>
	public void SetMemberType(MembersUI.MembersType type, int id)
	{
		CgetLegionMemberList member = m_list.Find(delegate(CgetLegionMemberList m) { return m.legionMemberId == id; });
		Transform row = transform.FindChild(id.ToString());
		if (member == null || row == null)
			return;
		switch (type)
		{
			case MembersUI.MembersType.Ascension:
				member.legionMemberLevel = 2;
				break;
			case MembersUI.MembersType.down:
				member.legionMemberLevel = 1;
				break;
			case MembersUI.MembersType.delete:
				m_list.Remove(member);
				Destroy(row.gameObject);
				GetComponent<UIGrid>().repositionNow = true;
				ArmyImplicitClick.chooseID = -1;
				return;
		}
		ArmyImplicitClick click = row.GetComponent<ArmyImplicitClick>();
		click.job = member.legionMemberLevel;
		click.SetoperationType();
	}
}
