/// <summary>
/// Plain data record for one hero, with public mutable fields and no behavior. Each base stat from
/// hitPoint to miss has a matching add_ field that keeps extra amounts apart from the base value.
/// It also carries level, experience, unlock requirements and caps. Three battle-time fields,
/// changPower, changCommand and changIntelligence, start at -100, while the other int, long and
/// float fields start at zero.
/// </summary>
public class CHero
{
 
    public  string headName;

    public  int level;

    public  int pos;

    public  AttackType type;

    //装备增加临时值
    public  int add_hitPoint;

    public  int add_attack;

    public  int add_defense;

    public  int add_power;

    public  int add_command;

    public  int add_intelligence;

    public  float add_critrate;

    public  float add_miss;

    public  float add_hitrare;

    public  float add_mana;

    public  float add_fight_speed;

    public  int add_firstAttack;

    public  int requireLevel;

    public  int requireReputation;

    public  long requireJianghun;

    public  int defaultLevel;

    public  int exp;

    public  int maxexp;

    //基础值
    public  int hitPoint;

    public  int attack;

    public  int defense;

    public  int power;

    public  int command;

    public  int intelligence;

    public  float critrate;

    public  float hitrare;

    public  float mana;

    public  float fight_speed;

    public  float miss;

    public  string name;

    public  string des;

    public  int id;

    public  int quality;

    public  string head;

    public  string SkillDe;

    public  int maxPower;

    public  int speed;
    //装备上升的极限值
    public  int maxCommand;

    public  int maxIntelligence;

    public  int skill;

    public  bool inWar;

    public  int weaponType;
    //战斗当时伤害
    public int changPower = -100;
    public int changCommand = -100;
    public int changIntelligence = -100;
    public int _type;

    public int fosterPinJie;


}
