using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// VIP privileges screen (UI/Vip).
/// </summary>
public class VipManager : MonoBehaviour
{
	/// <summary>
	/// Reply of User.getUserVipPrivilegeInfo.
	/// </summary>
	public void Set_Vip(ISFSObject result)
	{
	}
}
