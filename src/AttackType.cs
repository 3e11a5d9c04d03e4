/// <summary>
/// Attack type of a hero, numbered like the Atk_Type column (1 short, 2 far, 3 magic).
/// </summary>
public enum AttackType
{
	None,
	ShortAttack,
	FarAttack,
	MagicAttack
}
