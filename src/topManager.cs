using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Ranking panel of the arena (Top_UI, opened by RankManager.click_top).
/// </summary>
public class topManager : MonoBehaviour
{
	/// <summary>
	/// Reply of Challenge.getHeroRanking: ends the loading that click_top started.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		_System.netWorld.SetLoading(false);
	}
}
