using UnityEngine;

/// <summary>
/// Dungeon jump target: the city id the "go hunt" button jumps to; -1 while no dungeon is open.
/// </summary>
public class DZManager : MonoBehaviour
{
    public static int jump_id = -1;
}
