/// <summary>
/// One god that can be given an offering, with its cost and reward.
/// </summary>
public class SGodInfo
{
	public int type;
	public string name;
	public int money;
	public int moneyType;
	public int reputation;
	public string tipsMoney;
	public string tipsReputation;
}
