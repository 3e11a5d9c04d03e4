/// <summary>
/// Plain data shapes for attack, skill and buff results.
/// </summary>
public class CSkill {
    public class ElementAttack {
        public int type; //技能类型
        public bool site; //阵营
        public int pos; //位置
        public double fight; //战力
        public int tpos; //目标位置 无则为-1
        public double tfight; //目标战力 无则为0
        public int damage; //伤害值
        public int result; //技能效果 闪避 0 命中 1 暴击2
        public int selfHp;
    }
    /// <summary>
    /// Parallel arrays: entry i of each array belongs to the same target.
    /// </summary>
    public struct CDamage {
        public int[] tpos;
        public int[] damage;
        public int[] result;
        public double[] tfight;
    }
    /// <summary>
    /// 召唤CD奇门一起发动
    /// </summary>
    public class ElementSkill1Attack{   
        public string skillName; //技能名字
        public int skillId;
        public int type; //技能类型
        public bool site; //阵营
        public int scope; //技能影响范围类型
        public int pos; //位置
        public double fight; //战力
        public int target; //技能目标 0 敌人 1我方
        public CSkill.CDamage damage;
        public CSkill.CExtra extra;
        public CSkill.CreateBuff buff;
    }
    public struct CExtra { //伤害承受者再造成的伤害
        public int[] ourhitpos; 
        public int[] ouraddhit;
        public int[] ourfightpos; 
        public double[] ouraddfight;
    }
    /// <summary>
    /// Parallel arrays, one entry per buff, with the same index in each.
    /// </summary>
    public struct CreateBuff {
        public int[] buffid;
        public bool[] buffsite;
        public int[] buffpos;
        public int[] buffopt;
        public int[] buffvalue;
    }
    public class BuffType {
        public int type; //类型
        public int opt; //开关
        public int buffid;
        public bool site; //阵营
        public int pos; //位置
        public int value;
        public int result; //技能运算结果
    }
    /// <summary>
    /// These fields hide the base type and skillId; which copy is used depends on the reference
    /// type.
    /// </summary>
    public class HeroSkillAttack : ElementSkill1Attack{
        public int type; //火针 0
        public int skillId;
    }
}
