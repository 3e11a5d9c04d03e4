using UnityEngine;

/// <summary>
/// Log helper that writes through Debug.
/// </summary>
public static class debug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
