/// <summary>
/// One reward of the lucky tree's ruyi fruit.
/// </summary>
public class LuckyTreeReward
{
	public string toolIndexName;
	public string toolName;
	public int count;
}
