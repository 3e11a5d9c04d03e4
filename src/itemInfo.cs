/// <summary>
/// Holds one item's id, Count, itemType, Name, des and isNew flag, copied by value.
/// </summary>
public struct itemInfo
{
	public bool isNew;

	public int id;

	public int Count;

	public itemType type;

	public string Name;

	public string des;
}
