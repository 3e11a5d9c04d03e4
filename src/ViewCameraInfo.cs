using UnityEngine;

/// <summary>
/// Description:This class is the camera's data base
/// </summary>
public class ViewCameraInfo : MonoBehaviour
{
}
