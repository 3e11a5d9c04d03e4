using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Challenge record panel of the arena (recordscense, opened by RankManager.click_record): asks for
/// the records when it opens and shows one item per fight; an item's Check replays it.
/// </summary>
public class recordManager : MonoBehaviour
{
	[SerializeField]
	private Transform list;
	[SerializeField]
	private GameObject item;

	void Awake()
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRecord");
	}

	/// <summary>
	/// Reply of Challenge.getChallengeRecord: an item for each row of "records" (recordId, userName,
	/// win, rankId), then ends the loading that click_record started.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		ISFSArray rows = result.GetSFSArray("records");
		for (int i = 0; i < rows.Count; i++)
		{
			ISFSObject row = rows.GetSFSObject(i);
			Transform t = (Instantiate(item) as GameObject).transform;
			t.parent = list;
			t.name = "item_" + i;
			t.FindChild("name").GetComponent<UILabel>().text = row.GetUtfString("userName");
			t.FindChild("result").GetComponent<UILabel>().text = MutliLanguage.GetText(row.GetBool("win") ? "challenge_text_record_win" : "challenge_text_record_lose");
			t.FindChild("rank").GetComponent<UILabel>().text = row.GetInt("rankId").ToString();
			t.FindChild("Check").GetComponent<rankClick>().SetId(row.GetInt("recordId"));
		}
		list.GetComponent<UIGrid>().repositionNow = true;
		_System.netWorld.SetLoading(false);
	}
}
