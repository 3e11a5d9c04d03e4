/// <summary>
/// Tags a value kind; none is zero, so an unset eType field holds none.
/// </summary>
public enum eType
{
	none,
	_string,
	_int,
	_bool
}
