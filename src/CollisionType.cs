/// <summary>
/// What a collision on a battle object means.
/// </summary>
public enum CollisionType
{
	Pickup
}
