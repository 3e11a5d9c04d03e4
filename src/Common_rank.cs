using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The common rankings screen (UI/Common_rank). Ranking.getRanking{type} replies are listed in
/// List; each ranking type has a tab, named by its type, that asks for its list.
/// </summary>
public class Common_rank : MonoBehaviour
{
	public class RankRow
	{
		public int rankId;
		public string name;
		public int level;
		public long value;
	}

	[SerializeField]
	private Transform list;

	List<RankRow> m_rows = new List<RankRow>();

	/// <summary>
	/// A tab's click (SendMessageToGameObjectWithSelf hands over the tab's name, its type).
	/// </summary>
	void Show_type(string type)
	{
		SFSObject param = new SFSObject();
		param.PutInt("type", System.Convert.ToInt32(type));
		_System.netWorld.Sendqestion("Ranking.getRanking", param);
	}

	public void Get_list(ISFSObject result)
	{
		m_rows.Clear();
		ISFSArray array = result.GetSFSArray("list");
		foreach (ISFSObject o in array)
		{
			RankRow row = new RankRow();
			row.rankId = o.GetInt("rankId");
			row.name = o.GetUtfString("name");
			row.level = o.GetInt("level");
			row.value = o.GetLong("value");
			m_rows.Add(row);
		}
		UpdateList();
	}

	void UpdateList()
	{
		for (int i = list.childCount - 1; i >= 0; i--)
			Destroy(list.GetChild(i).gameObject);
		GameObject res = Resources.Load("UI/Common_rank/RankItem") as GameObject;
		for (int i = 0; i < m_rows.Count; i++)
		{
			GameObject go = Instantiate(res) as GameObject;
			Transform t = go.transform;
			t.parent = list;
			t.localScale = res.transform.localScale;
			t.localPosition = res.transform.localPosition;
			t.name = "item_" + i;
			t.FindChild("rank").GetComponent<UILabel>().text = m_rows[i].rankId.ToString();
			t.FindChild("name").GetComponent<UILabel>().text = m_rows[i].name;
			t.FindChild("level").GetComponent<UILabel>().text = "Lv" + m_rows[i].level;
			t.FindChild("value").GetComponent<UILabel>().text = m_rows[i].value.ToString();
		}
		list.GetComponent<UIGrid>().repositionNow = true;
	}
}
