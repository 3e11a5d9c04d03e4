/// <summary>
/// Plain data record of public fields with no methods, defaults or validation.
/// </summary>
public class CActivity{
	public string start_Time;
	public int id;
	public string name;
	public string require;
	public bool start;
	public string[] rewards;
	public bool rewardAble;
	public bool dailyAlert;
}
