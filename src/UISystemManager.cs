using UnityEngine;

/// <summary>
/// Sits on the UI root with its UIManager; Awake publishes both for the rest of the code.
/// </summary>
public class UISystemManager : MonoBehaviour
{
    public static UISystemManager Instance;
    public static UIManager uiManager;

    void Awake()
    {
        Instance = this;
        uiManager = GetComponent<UIManager>();
    }
}
