/// <summary>
/// Whose lucky tree the lucky tree screen shows.
/// </summary>
public enum LuckyTreeMainType
{
	self,
	other
}
