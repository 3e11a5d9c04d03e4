/// <summary>
/// Animation state of the lucky tree model.
/// </summary>
public enum LuckyTreeStateType
{
	startState,
	PlayState
}
