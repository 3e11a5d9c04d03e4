using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Ranking panel of the arena (Top_UI, opened by RankManager.click_top); asks for the hero
/// ranking when it opens.
/// </summary>
public class topManager : MonoBehaviour
{
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("Challenge.getHeroRanking", false, true);
	}

	/// <summary>
	/// Reply of Challenge.getHeroRanking: ends the loading that click_top started.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		_System.netWorld.SetLoading(false);
	}
}
