/// <summary>
/// A hero with the stats and worn equipment the blacksmith, jade and hero halls show; built by
/// NetWorld.hero_equip_out from a hero reply. equipments is indexed by slot number 1 to 4.
/// </summary>
public class heroequip
{
	public CitemInfo[] equipments;
	public int heroid;
	public string name;
	public int quality;
	public int type;
	public int level;
	public int pinjie;
	public int exp;
	public int maxexp;
	public int skill_id;
	public int weaponType;

	public int life;
	public int attack;
	public int defense;
	public int power;
	public int command;
	public int intelligence;
	public int speed;
	public float critrate;
	public float hitrate;
	public float miss;
	public float mana;
	public float fight_speed;

	//装备增加值
	public int add_life;
	public int add_attack;
	public int add_defense;
	public int add_power;
	public int add_command;
	public int add_intelligence;
	public int add_firstAttack;
	public float add_critrate;
	public float add_hitrate;
	public float add_miss;
	public float add_mana;
	public float add_fight_speed;
}
