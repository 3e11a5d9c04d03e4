/// <summary>
/// Direction of a value change: up or down.
/// </summary>
public enum DamageType
{
	plus,
	minus
}
