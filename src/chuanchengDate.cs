/// <summary>
/// A hero's values after heritage, from the heritage reply's changeValues.
/// </summary>
public class chuanchengDate
{
	public int level;
	public int hitPoint;
	public int attack;
	public int defense;
	public int power;
	public int command;
	public int intelligence;
}
