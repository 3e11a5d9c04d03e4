using UnityEngine;

/// <summary>
/// Sits on the "CreateRole" object; AniTest is set while its role animation test runs.
/// </summary>
public class CreateRole : MonoBehaviour
{
    public static bool AniTest;
}
