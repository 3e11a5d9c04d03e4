/// <summary>
/// One application to join the player's guild, as the audit screen lists it.
/// </summary>
public class CgetLegionApplyList
{
	public int legionApplyId;
	public int rankId;
	public string userRoleName;
	public int userRoleLevel;
	public int leaveTime;
}
