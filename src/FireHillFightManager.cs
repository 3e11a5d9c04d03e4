using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Fire mountain panel (UI/Duplicate/FireHillFight); asks for its data when it opens.
/// </summary>
public class FireHillFightManager : MonoBehaviour
{
	void Start()
	{
		_System.netWorld.SendQuestionScenceInfo("FiremountainWar.getFiremoutainWarInfo", false, true);
	}

	/// <summary>
	/// Reply of FiremountainWar.getFiremoutainWarInfo.
	/// </summary>
	public void SetHeroInfo(ISFSObject result)
	{
	}
}
