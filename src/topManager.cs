using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Ranking panel of the arena (Top_UI, opened by RankManager.click_top): asks for the top list when
/// it opens and shows one item per row of the reply.
/// </summary>
public class topManager : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	[SerializeField]
	private GameObject item;

	void Awake()
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getHeroRanking");
	}

	/// <summary>
	/// Reply of Challenge.getHeroRanking: an item for each row of "ranking" (rankId, userName,
	/// userLevel, userHead), then ends the loading that click_top started.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		ISFSArray rows = result.GetSFSArray("ranking");
		for (int i = 0; i < rows.Count; i++)
		{
			ISFSObject row = rows.GetSFSObject(i);
			Transform t = (Instantiate(item) as GameObject).transform;
			t.parent = list;
			t.name = "item_" + i;
			t.FindChild("rank").GetComponent<UILabel>().text = row.GetInt("rankId").ToString();
			t.FindChild("name").GetComponent<UILabel>().text = row.GetUtfString("userName");
			t.FindChild("level").GetComponent<UILabel>().text = "Lv" + row.GetInt("userLevel");
			t.FindChild("head/head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(System.Convert.ToInt32(row.GetUtfString("userHead")));
		}
		list.GetComponent<UIGrid>().repositionNow = true;
		_System.netWorld.SetLoading(false);
	}
}
