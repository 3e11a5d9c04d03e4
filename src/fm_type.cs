/// <summary>
/// Four values, close, perfect, open and now, are numbered zero to three in order.
/// </summary>
public enum fm_type
{
	close,
	perfect,
	open,
	now
}
