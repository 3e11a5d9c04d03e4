/// <summary>
/// Common base of the show helpers CShowBuilding and CShowUI.
/// </summary>
public class CShowBase
{
}
