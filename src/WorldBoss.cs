/// <summary>
/// state 2 is treated as boss dead. hitPoint is the remaining health and baseHitPoint the full
/// health.
/// </summary>
public class WorldBoss//世界boss
{
	public int bossId;
	public string bossName;//boss名称
	public int state;
	public long hitPoint;
	public long baseHitPoint;
	
	public HurtRank[] hurtRankList;//伤害百分比输出排行
	public Addittional addittional;//buff效果
	
	public long myDamage;//个人伤害
	/// <summary>
	/// In seconds; the countdown below ticks once per second.
	/// </summary>
	public int challageCooldownLeaveTime;//挑战冷冻时间
	public int autoChallageCostGold;//自动挂机消耗金币
	
}

public class WorldBossTipInfo{
	public int worldBossId;//boss id
	public int worldBossState;//boss状态
	public string worldBossName;//boss名称
	public string worldBossIntro;//简介
	public string tipsAppearTime;//出现时间
	public string tipsRequire;//挑战要求
	public string tipsReward;//伤害奖励
	public string tipsHurtRank;//伤害排行
}
