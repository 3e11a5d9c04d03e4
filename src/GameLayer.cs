/// <summary>
/// Unity layer numbers: panels are drawn on layer 8 and tips above them on layer 11.
/// </summary>
public enum GameLayer
{
	UI = 8,
	Tip = 11
}
