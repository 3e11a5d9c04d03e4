/// <summary>
/// Six link kinds; name is zero and so the default for unset fields.
/// </summary>
public enum link_type
{
	name,
	item,
	general,
	world_name,
	legion_name,
	private_name
}
