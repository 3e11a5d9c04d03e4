/// <summary>
/// How the player logged in on the FaceLogin screen. The guest and Facebook logins set their
/// type and binding sets King; an account login sets none, so King comes first and is the
/// default: only a guest is sent to bind before paying.
/// </summary>
public enum FanTiLoginType
{
	King,
	Visitor,
	FaceBook
}
