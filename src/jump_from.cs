/// <summary>
/// 记录跳转界面方向
/// </summary>
public enum jump_from
{
	/// <summary>
	/// None is 0, so a default jump_from means no source screen.
	/// </summary>
	None,
	Battle
}
