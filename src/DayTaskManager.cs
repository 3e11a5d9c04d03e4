using UnityEngine;

/// <summary>
/// Daily task screen referenced by TaskClick.
/// </summary>
public class DayTaskManager : MonoBehaviour
{
}
