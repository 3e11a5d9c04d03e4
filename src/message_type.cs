/// <summary>
/// Two message kinds, msg_oneMessage at zero and msg_twoMessage at one.
/// </summary>
public enum message_type
{
	msg_oneMessage,
	msg_twoMessage
}
