using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Fire mountain panel (UI/Duplicate/FireHillFight).
/// </summary>
public class FireHillFightManager : MonoBehaviour
{
	/// <summary>
	/// Reply of FiremountainWar.getFiremoutainWarInfo.
	/// </summary>
	public void SetHeroInfo(ISFSObject result)
	{
	}
}
