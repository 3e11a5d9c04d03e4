/// <summary>
/// The fighter shown in the battle info box.
/// </summary>
public class CurrentBattleRoleInfo
{
	public string name;
	public int quality;
	public int level;
	public int country;
	public long curBlood;
	public long mxBlood;
	public float curMorale;
	public string skillName;
	public string skillDes;
}
