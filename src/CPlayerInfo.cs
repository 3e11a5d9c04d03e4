/// <summary>
/// Plain data holder for one player's profile; the empty constructor leaves heros null.
/// </summary>
public class CPlayerInfo
{
    public int id;
    public string headName;
    public int gold;
    public int coin;
    public int level;
    public string name;
    public RoleCountry city;
    public CHero[] heros;

    public CPlayerInfo()
    {
    }
}
