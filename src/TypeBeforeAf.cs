/// <summary>
/// Side of an inheritance: the hero before (giving) or after (receiving).
/// </summary>
public enum TypeBeforeAf
{
	be,
	af
}
