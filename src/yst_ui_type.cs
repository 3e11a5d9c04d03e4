/// <summary>
/// Four values, dk, xq, hc and sb, are numbered zero to three in order.
/// </summary>
public enum yst_ui_type
{
	dk,
	xq,
	hc,
	sb
}
