/// <summary>
/// Chat channel. The values are the server channel numbers (ChatManager compares (int)type with
/// the "channel" of a message).
/// </summary>
public enum Chat_Type
{
	system = 1,
	world = 2,
	legion = 3,
	Private = 4
}
