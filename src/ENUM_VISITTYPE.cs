/// <summary>
/// Special values of InnerCity.ChooseID; kept clear of the stage numbers 1 to 7.
/// </summary>
public enum ENUM_VISITTYPE
{
	eVisitHeroDungeons = 100
}
