/// <summary>
/// How the player logged in on the FaceLogin screen.
/// </summary>
public enum FanTiLoginType
{
	Visitor,
	FaceBook,
	King
}
