/// <summary>
/// Mutable item record with only public fields: stat values as doubles, counts and levels as ints,
/// and nested CitemInfo objects for hole contents and two extra stat sets.
/// </summary>
public class CitemInfo {
	public string toolIndexName;
	public int myToolId 			= 0;
	public string name;
	public int count;
	public int quality 				= 0;		//道具物品品质
	public int type 				= 0;		//道具物品类型 0 基本材料类，1 材质类 特殊类型 如探险需要的怪物坐标点
	public int subtype 				= 0;		//道具物品 分支类型 如又分为药品类型 食物
	public string tooDesc;
	public double life;
	public double attack;
	public double defense;
	public double power;
	public double command;
	public double intelligence;
	public double hitrate;
	public double critrate;
	public double dodgerate;
	public double fight;
	public double fight_speed;
	public double hurtadd;			//进攻上浮一定比例
	public double hurtavoidance;	// 伤害值下调一定比例
	public double resist;			// 增加伤害免除抗性
	public double critHurt;			// 暴击免除伤害
	public double firstAttack;		//是否增加先手攻击
	public int number;
	public int percent;
    public int strengthenLevel;
    public int holeCount;
	/// <summary>
	/// Nothing here keeps this array's length equal to holeCount, and the array stays null until
	/// assigned.
	/// </summary>
	public CitemInfo[] holes;
    public CitemInfo fengmoValues;
    public CitemInfo externalValues;
    public int fengmoLevel;
    public int awakeLevel;
    public int awakenStrengthenLevel;
}
