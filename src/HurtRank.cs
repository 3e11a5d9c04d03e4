/// <summary>
/// One row of a boss damage ranking. A struct: WorldBossManager fills the rows of a new array in
/// place, without creating them.
/// </summary>
public struct HurtRank
{
	public int rankId;
	public string userRoleName;
	public long damage;
}
