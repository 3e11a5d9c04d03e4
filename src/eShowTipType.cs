/// <summary>
/// Layout of a ShowTip box: one button, two buttons, or one button with a description.
/// </summary>
public enum eShowTipType
{
	one,
	Two,
	one_des
}
