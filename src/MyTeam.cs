/// <summary>
/// Fight state of the player's team, held by UIManager.myTeam; a battle teardown resets it.
/// </summary>
public class MyTeam
{
	/// <summary>
	/// True while the team is in a fight.
	/// </summary>
	public bool inFight;

	public void ResetTeamFightStatus()
	{
		inFight = false;
	}
}
