/// <summary>
/// Equipment slot; the value is the index into heroequip.equipments, whose slots run from 1 to 4.
/// </summary>
public enum equipmentType
{
	WEAPON_TYPE = 1,
	ARMOR_TYPE = 2,
	JEWELRY_TYPE = 3,
	JEWELRY_TYPE2 = 4
}
