/// <summary>
/// One row of a boss damage ranking.
/// </summary>
public class HurtRank
{
	public int rankId;
	public string userRoleName;
	public long damage;
}
