/// <summary>
/// Four item kinds; weapon is zero and so the default of an itemType field.
/// </summary>
public enum itemType
{
	weapon,
	props,
	material,
	jade
}
