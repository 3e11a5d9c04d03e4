using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Challenge record panel of the arena (recordscense, opened by RankManager.click_record).
/// </summary>
public class recordManager : MonoBehaviour
{
	/// <summary>
	/// Reply of Challenge.getChallengeRecord: ends the loading that click_record started.
	/// </summary>
	public void set_info(ISFSObject result)
	{
		_System.netWorld.SetLoading(false);
	}
}
