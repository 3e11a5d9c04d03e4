/// <summary>
/// Kind of beginner guide; BeginnersguideManager.SetBeginnersGuide handles none yet.
/// </summary>
public enum eBeginnerType
{
}
