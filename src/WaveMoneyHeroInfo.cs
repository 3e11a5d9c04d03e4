/// <summary>
/// A member who joined the money tree round.
/// </summary>
public class WaveMoneyHeroInfo
{
	public int userid;
	public int userRoleId;
	public string avataId;
	public string userRoleName;
}
