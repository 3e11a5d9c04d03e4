using UnityEngine;

/// <summary>
/// Sits on the UI root: the UI camera and the size of the UI in UI units, used to turn screen
/// pixels into UI positions. The height is the design height; the width follows the screen's
/// aspect.
/// </summary>
public class UIComponentMoveManager : MonoBehaviour
{
    /// <summary>
    /// The UI camera's starting orthographic size, kept by UIManager for the screen shake.
    /// </summary>
    public static float MyScreenSize;

    public Camera _camera;
    public int w = 960;
    public int h = 640;

    void Awake()
    {
        w = (int)(h * (float)Screen.width / Screen.height);
    }
}
