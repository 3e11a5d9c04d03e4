/// <summary>
/// The texts of one arena reward chest.
/// </summary>
public class chest_reward
{
	public string name;
	public string reward;
}
