/// <summary>
/// Has one member, Effect_hc, which is zero and so also the default.
/// </summary>
public enum effName
{
	Effect_hc
}
