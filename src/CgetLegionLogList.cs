/// <summary>
/// One guild log entry.
/// </summary>
public class CgetLegionLogList
{
	public string showTime;
	public string content;
}
