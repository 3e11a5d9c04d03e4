/// <summary>
/// Side a guide arrow points from; none finds the target without showing an arrow at it.
/// </summary>
public enum eArrowType
{
	none,
	left,
	right
}
