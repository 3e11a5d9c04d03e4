/// <summary>
/// Currency paid: silver, gold ingots or hero souls.
/// </summary>
public enum TypeYuanWu
{
	Monery,
	YuanBao,
	WuHun
}
