/// <summary>
/// Index into PublicElement.GetCol(), the quality colours from grey to orange.
/// </summary>
public enum col
{
	grey,
	green,
	blue,
	purple,
	orange
}
