/// <summary>
/// Country of a role, as the server numbers it (0 none, 1 Shu, 2 Wei, 3 Wu, 4 neutral).
/// </summary>
public enum RoleCountry
{
	none,
	shu,
	wei,
	wu,
	zhong
}
