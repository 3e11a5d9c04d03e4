/// <summary>
/// Currency paid: hero souls, silver or gold ingots. The value is sent as the request's "type";
/// gold is 2, the one the soul refining asks to confirm once no free refine is left.
/// </summary>
public enum TypeYuanWu
{
	WuHun,
	Monery,
	YuanBao
}
