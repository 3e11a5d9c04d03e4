using UnityEngine;

/// <summary>
/// The heroes the recruit screen recommends, as the server last sent them.
/// </summary>
public class HotestHeroManager : MonoBehaviour
{
    public static int[] hotestheros;
}
