using UnityEngine;

/// <summary>
/// Marks a fighter's "Role" object as something the battle input can pick; added by MyActionInfo
/// with type Pickup.
/// </summary>
public class CollisionComponent : MonoBehaviour
{
	public CollisionType type;
}
