/// <summary>
/// Language of the texts. Stored in PlayerPrefs as an int; NOT_SET is the default 0.
/// </summary>
public enum USER_LANGUAGE
{
	NOT_SET,
	CHINESE_SIMPLE,
	CHINESE_TW,
	ENGLISH
}
