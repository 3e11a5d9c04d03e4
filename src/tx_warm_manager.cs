using UnityEngine;

/// <summary>
/// Sits on the floating notice prefab ("tx_warm"): the label UIManager writes the notice into.
/// </summary>
public class tx_warm_manager : MonoBehaviour
{
    public UILabel tx;
}
