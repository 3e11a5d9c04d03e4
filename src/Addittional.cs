/// <summary>
/// The paid support of a boss fight. costJianghun -1 means the support is paid in gold.
/// </summary>
public class Addittional
{
	public int useCount;
	public int maxUseCount;
	public int costGold;
	public int costJianghun;
	public string effectTips = string.Empty;
}
