using UnityEngine;
using System.Collections.Generic;

public class ArmyClass
{
}

/// <summary>
/// Guild entry in the ranked guild list.
/// </summary>
public class CgetLegionInfoList//軍團信息
{
		/// <summary>
		/// 名次ID
		/// </summary>
		public int rankId;
		/// <summary>
		/// 軍團ID
		/// </summary>
		public int legionId;
		/// <summary>
		/// 軍團名稱
		/// </summary>
		public string legionName;
		/// <summary>
		/// 等級
		/// </summary>
		public int legionLevel;
		/// <summary>
		/// 成員數量
		/// </summary>
		public int ownMemberCount;
		/// <summary>
		/// 成員上限
		/// </summary>
		public int maxMemberCount;
		/// <summary>
		/// 國家名稱
		/// </summary>
		public string contryName;
		/// <summary>
		/// 軍團長名稱
		/// </summary>
		public string leaderUserRoleName;
}


/// <summary>
/// One of this player's pending applications to join a guild.
/// </summary>
public class CgetMyLegionApplyList//所申請加入軍團名單
{
	/// <summary>
	/// 申請ID
	/// </summary>
	public int numId;
		
		/// <summary>
		/// 軍團申請ID
		/// </summary>
		public int legionApplyId;
		/// <summary>
		/// 軍團名稱
		/// </summary>
		public string legionName;
		/// <summary>
		/// 軍團長名稱
		/// </summary>
		public string leaderUserRoleName;
		/// <summary>
		/// 軍團等級
		/// </summary>
		public int legionLevel;
	
	/// <summary>
	/// 剩餘時間
	/// </summary>
	public int leaveTime;
}
/// <summary>
/// 自己軍團信息
/// </summary>
public class CgetMyLegionInfo
{
		/// <summary>
		/// 軍團ID
		/// </summary>
		public int legionId;
		/// <summary>
		/// 軍團名稱
		/// </summary>
		public string legionName;
		/// <summary>
		/// 軍團等級
		/// </summary>
		public int legionLevel;
		/// <summary>
		/// 名次ID
		/// </summary>
		public int rankId;
		/// <summary>
		/// 成員數量
		/// </summary>
		public int ownMemberCount;
		/// <summary>
		/// 成員上限
		/// </summary>
		public int maxMemberCount;
		/// <summary>
		/// 軍團通告
		/// </summary>
		public string legionNotice;
		/// <summary>
		/// 軍團經驗
		/// </summary>
		public int experience;
		/// <summary>
		/// 軍團成員上限經驗
		/// </summary>
		public int maxExperience;
		/// <summary>
		/// 成員等級
		/// </summary>
		public int memberLevel;
		/// <summary>
		/// Switches that say whether the player may use each guild feature right now.
		/// </summary>
		public bool canOffer;
		public bool canJoinMoney;
		public bool canSignWar;
		public bool hadApply;
		/// <summary>
		/// 是否开启神树
		/// </summary>
		public bool hadtree;
		public bool canJoinResourceWar;
	/// <summary>
	/// 關閉神樹的時候顯示的文字
	/// </summary>
	public string closegodtreeTip;
	/// <summary>
	/// 關閉農田的時候顯示的文字
	/// </summary>
	public string closefarmTip;
	/// <summary>
	/// 升級描述文字
	/// </summary>
	public  string levelupTip;
	public bool ResourceWarOpen;

	/// <summary>
	/// Pairs a guild level with a short text about that upgrade. No field of this class holds this
	/// type.
	/// </summary>
	public struct upgradeTips//此次升级的大概说明
	{
		public int legionLevel;
		public string tips;
	}

}
/// <summary>
/// 軍團成員名單
/// </summary>
public class CgetLegionMemberList
{
		/// <summary>
		/// 軍團人員編號
		/// </summary>
		public int legionMemberId;
		/// <summary>
		/// 軍團ID
		/// </summary>
		public int legionId;
		/// <summary>
		/// 軍團成員名稱
		/// </summary>
		public string userRoleName;
		/// <summary>
		/// 等級
		/// </summary>
		public int userRoleLevel;
		/// <summary>
		/// 職位名稱
		/// </summary>
		public string jobName;
		/// <summary>
		/// 職位名字ID
		/// </summary>
		public int rankId;
		/// <summary>
		/// 捐獻量
		/// </summary>
		public int contribution;
		/// <summary>
		/// 軍團人員等級
		/// </summary>
		public int legionMemberLevel;
		/// <summary>
		/// 最後登入時間
		/// </summary>
		public string lastLoginTime;
		/// <summary>
		/// 是否已經上線
		/// </summary>
		public bool isOnline;
}



/// <summary>
/// 祭祀众神
/// </summary>
public class COfferingGod
{
		/// <summary>
		/// One entry for each god that can be given an offering.
		/// </summary>
		public List<SGodInfo> god;
		/// <summary>
		/// 祭祀主神功能使用的次数
		/// </summary>
		public int offeringGodUsedCount;
		/// <summary>
		/// 祭祀主神功能最大使用的次数
		/// </summary>
		public int offeringGodUseMaxCount;
		/// <summary>
		/// 祭祀主神功能技能节点剩余的时间
		/// </summary>
		public int offeringGodCooldownLeaveTime;
		/// <summary>
		/// 祭祀主神上次祭祀的属性类型
		/// </summary>
		public int offeringGodLastUsedType;
		/// <summary>
		/// 召唤主神功能使用的次数
		/// </summary>
		public int callWarlordUsedCount;
		/// <summary>
		/// 召唤主神功能最大使用的次数
		/// </summary>
		public int callWarlordUseMaxCount;
		/// <summary>
		/// 是否激活主神附体增益
		/// </summary>
		public bool callWarlordIsEffect;
		/// <summary>
		/// 主神附体增益剩余激活时间，单位为秒
		/// </summary>
		public int callWarlordEffectLeaveTime;
		/// <summary>
		/// 增幅提示title
		/// </summary>
		public string callWarlordTipsTitle;
		/// <summary>
		/// 增幅提示文字
		/// </summary>
		public string callWarlordTipsContent;
		/// <summary>
		/// 额外收获军饷加值
		/// </summary>
		public int callWarlordRewardAssets;
		/// <summary>
		/// 额外收获声望加值
		/// </summary>
		public int callWarlordRewardReputation;
	/// <summary>
	/// 自动祭祀类型
	/// </summary>
	public int autoOfferType;


}



/// <summary>
/// Money-tree state, with the heroes who took part, use counts and the time left before it can be
/// used again.
/// </summary>
public class CWaveMoney
{
		/// <summary>
		/// 摇钱树info信息
		/// </summary>
		public List<WaveMoneyHeroInfo> info;
		/// <summary>
		/// 参加摇钱树的次数
		/// </summary>
		public int	joinMoneyTreeCount;
		/// <summary>
		/// 参加摇钱树的最大次数
		/// </summary>
		public int 	joinMoneyTreeMaxCount;
		/// <summary>
		/// 技能节点剩余的时间
		/// </summary>
		public int 	cooldownLeaveTime;


}
