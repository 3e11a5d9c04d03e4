/// <summary>
/// Source of a dropped item in the town: the lucky tree or a boss.
/// </summary>
public enum DropItemType
{
	tree,
	boss
}
