/// <summary>
/// What ClickTip does when a tip box is confirmed.
/// </summary>
public enum TipType
{
	none,
	message,
	tip,
	exit,
	update,
	Login
}
