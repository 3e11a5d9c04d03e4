using UnityEngine;

/// <summary>
/// Town click receiver referenced by FixedObjects.
/// </summary>
public class ClickScence : MonoBehaviour
{
}
