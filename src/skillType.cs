/// <summary>
/// Two skill kinds, itself and other; itself is zero and so the default.
/// </summary>
public enum skillType
{
	itself,
	other
}
