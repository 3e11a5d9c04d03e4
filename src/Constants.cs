/*
 * Collects the string literals that the rest of the program shares as identifiers. They include
 * short names of UI elements, dotted "Group.action" strings that the file's own comments label as
 * request interfaces, flat keys such as "userId" or "level", bracketed hex color codes, a few
 * display texts and one array of attribute keys. Every member except that array is a const string,
 * so the compiler copies its value into each place that uses it, and a changed value reaches a
 * caller only when that caller is compiled again. Nothing here holds state or runs logic, so no
 * order of calls matters. Several constants share one value, and several differ from another only
 * in letter case, so code that tells keys apart by value cannot tell such pairs apart.
 */
using UnityEngine;

/// <summary>
/// Holds only constants and one static array, so members are read through the class name, as in
/// Constants.userId. The class is not declared static, so new Constants() still compiles, but the
/// object carries no data, because const members are implicitly static and belong to the type
/// alone.
/// </summary>
public class Constants
{
	public const string Close = "Close";		//关闭
	/// <summary>
	/// Close, close and the upper-case CLOSE further down are three separate values. String
	/// equality with == and string switch labels are ordinal and case-sensitive, so a name that
	/// arrives as "close" matches only this second constant and neither of the other two.
	/// </summary>
	public const string close = "close";		//关闭
	/// <summary>
	/// The four tab constants hold "Switch_Btn_" plus a suffix, and the suffixes do not repeat the
	/// field names: weapon holds "Switch_Btn_Equip" and jade holds "Switch_Btn_Jewl". Code that
	/// compares strings sees only the value, so the value is what must stay in step with whatever
	/// it is compared against.
	/// </summary>
	public const string weapon = "Switch_Btn_Equip";	//兵器
	public const string props = "Switch_Btn_Tool";	//道具
	public const string material = "Switch_Btn_Material";		//材料
	public const string jade = "Switch_Btn_Jewl";			//玉诀
	/// <summary>
	/// The value "event" differs from the field name activities. Many members in this file work the
	/// same way, so a search by field name alone can miss places where the same literal is typed
	/// directly.
	/// </summary>
	public const string activities = "event";			//活动
	public const string gift = "gift";					//礼包
	public const string task = "task";					//任务
	public const string day_task = "day_task";			//日常任务
	public const string expre = "expre";				//战功
	public const string head = "head";					//头像框
	public const string fosterPinJie = "fosterPinJie";	//阵法培养
	public const string mail = "mail";					//邮件
	public const string latter = "latter";				//书信
	public const string chat = "chat";					//聊天
	public const string treasure = "treasure";			//寻宝
	public const string Prepaid = "Prepaid";			//充值兑换
	public const string friend = "friend";				//好友
	public const string rotate = "rotate";				//装备
	public const string _Mall = "_Mall";				//商城
	public const string _Ranking = "_Ranking";			//排行榜
	public const string _Task = "_Task";				//任务
	public const string _Achievements = "_Achievements";	//成就
	/// <summary>
	/// Bag, _Bag and bag are three distinct values that differ only by a leading underscore or the
	/// case of the first letter. Every member has the same type, string, so passing the wrong one
	/// of the three raises no compile error.
	/// </summary>
	public const string Bag = "Bag";					//背包
	public const string _Bag = "_Bag";					//背包(配将配置表名_人物界面)
	public const string bag = "bag";					//背包(配将配置表名_战斗界面)
	
	public const string help = "help";					//帮助
	
	public const string freshman_book = "freshman_book";	// 蜀书
	
	public const string Send = "Send";					//发送按钮
	/// <summary>
	/// Legion and legion both hold "legion" and are interchangeable by value. One C# switch may not
	/// have two case labels with the same constant value, so a switch can list only one of them.
	/// </summary>
	public const string Legion = "legion";
	public const string legion = "legion";
	public const string national = "national";
	/// <summary>
	/// Private and World have capitalised names over lower-case values, and any comparison sees
	/// only the lower-case spelling.
	/// </summary>
	public const string Private = "private";
	public const string World = "world";
	public const string ChannelChooseBG = "ChannelChooseBG";

    public const string ChannelRoot = "ChannelRoot";
    public const string ChatChannelChoose = "ChatChannelChoose";
    public const string chatMessageType = "ChatType";

    public const string Palace_getConstellationInfo = "Palace.getConstellationInfo";

	/// <summary>
	/// The value "FengLu_UI" does not repeat the field name GuanZhi_UI, and code that compares
	/// against this constant compares against "FengLu_UI".
	/// </summary>
	public const string GuanZhi_UI = "FengLu_UI";				//官职名称
	
	public const string General_UI = "General_UI";				//将军名称
	public const string BuZhen_UI = "BuZhen_UI";
	
	public const string plus = "plus";							//组队界面刷新按钮
	
	public const string GZ = "GZ"; 								//官职名称
	public const string LQ = "LQ";								//俸禄名称
	public const string QZ = "QZ";								//气质名称
	public const string CLOSE = "CLOSE";						//关闭名称
	public const string SG  = "SG"; 							//Mail官员推荐等级
	
	public const string explain = "explain";					//占卜说明
	public const string record = "record";						//记录
	public const string top = "top";							//往上切换
	public const string back = "back";							//退回
	public const string black = "black";						//黑色
	
	public const string challengeRefreshId = "challengeRefreshId";//挑战对手列表className
	public const string DL = "DL"; 								//单攻优先
	public const string HY = "HY";								//高ATK优先
	public const string ZX = "ZX";								//中攻优先
	public const string challenge = "challenge";				//挑战
	
	public const string send1 = "send1";
	public const string send2 = "send2";
	public const string send3 = "send3";
	
	public const string Rang = "Rang";	 						//点击掘将
	/// <summary>
	/// StartGame holds "StartGo", not "StartGame", so the field name cannot be used to guess the
	/// value.
	/// </summary>
	public const string StartGame = "StartGo";					//更新游戏

	/// <summary>
	/// Account holds "userAccount", the same value as userAccount below, so both fields name one
	/// key. In the same way, pass holds the longer "password".
	/// </summary>
	public const string Account = "userAccount";				//账号
	public const string pass = "password";						//密码


	/// <summary>
	/// These generic keys are plain string literals. A reference to a constant lets the compiler
	/// catch a misspelt field name, whereas a misspelt literal typed elsewhere still compiles and
	/// simply holds a different string.
	/// </summary>
	public const string CMD = "cmd"; 							//命令
	public const string Params = "params"; 						//参数
	public const string responseMsg = "responseMsg"; 			//响应消息体
	public const string responseMsgType = "responseMsgType"; 	//消息类型
	public const string result = "result"; 						//请求个数
	
	public const string sysUseTime = "sysUseTime";				//请求系统时间
	public const string curSysTime = "curSysTime";				//当前系统时间
	
	public const string update = "update"; 						//界面刷新
	public const string occupation = "occupation"; 				//职业列表
	
	public const string occName = "occName";					//职业名称
	public const string occId = "occId";						//职业ID
	public const string occDesc = "occDesc";					//职业描述
	
	
	/// <summary>
	/// success and isSuccess (declared further down) hold two different keys, "success" and
	/// "isSuccess", so one cannot stand in for the other.
	/// </summary>
	public const string success = "success";					//是否成功
	public const string maxExperience = "maxExperience";		//最大经验值
	public const string avataId = "avataId";					//人物ID
	public const string assets = "assets";						//拥有资产
	
	public const string userId = "userId";						//用户名ID
	public const string isNewBird = "isNewBird";				//是否新手
	public const string gold = "gold";							//金钱
	/// <summary>
	/// The key is spelled "contryId". contryName and User_setUserRoleContry use the same "contry"
	/// form, and any literal compared with these values must use exactly those letters.
	/// </summary>
	public const string contryId = "contryId";					//国家ID
	public const string legionId = "legionId";					//军团ID
	public const string userAccount = "userAccount";			//用户账号
	
	public const string userRoleName = "userRoleName";			//角色名称
	public const string level = "level";						//等级
	public const string curExperience = "curExperience";		//当前经验值
	public const string experience = "experience";				//经验值
	public const string occupationId = "occupationId";			//职业ID
	public const string userOwnTaskNum = "userOwnTaskNum";		//可接受任务数

	/// <summary>
	/// The request value starts with lower-case "hero.", while Hero_getHeroFosterInfo and
	/// recruitHeroList use "Hero.", and the two prefixes do not compare equal. Each paired result
	/// value is the method part plus "Result": "hero.getHeroList" loses "hero." to give
	/// "getHeroList", and appending "Result" gives "getHeroListResult". The same rule links
	/// recruitHeroList, recruitHero, liHun, conFirmLianHun, heritage and confirmHeritage to their
	/// result constants.
	/// </summary>
	public const string getHeroList = "hero.getHeroList"; 		//获取军师列表
	public const string _getHeroList = "getHeroListResult";
	
	public const string Hero_getHeroFosterInfo = "Hero.getHeroFosterInfo";	//培养武将
	public const string Hero_fosterHero = "Hero.fosterHero";	//培养界面数据
	
	public const string requireLevel = "requireLevel"; 			//招募所需级别
	public const string requireReputation = "requireReputation";//招募所需官衔
	public const string requireJianghun = "requireJianghun";//招募所需将魂
	public const string defaultLevel = "defaultLevel";			//默认等级
	
	/// <summary>
	/// These six base keys, in this order, are the ones copied into ATTRIBUTE_STRING_EN at the end
	/// of the class. maxPower and maxCommand are not included.
	/// </summary>
	public const string hitPoint = "hitPoint";					//基础生命
	public const string attack = "attack";						//基础攻击
	public const string defense = "defense";					//基础防御
	public const string power= "power";							//武力
	public const string command= "command";						//策略
	public const string maxPower= "maxPower";					//最大武力
	public const string maxCommand= "maxCommand";				//最大策略
	
	public const string intelligence= "intelligence";			//智力 
	
	/// <summary>
	/// Each increase key is its base key with "_add" appended, so "attack" + "_add" gives
	/// "attack_add". Code can therefore build an increase key from a base key, but only where a
	/// matching constant exists, which is the case for the seven pairs in this block plus
	/// intelligence.
	/// </summary>
	public const string hitPoint_add= "hitPoint_add";			//生命增加
	public const string attack_add= "attack_add";				//攻击增加
	public const string defense_add= "defense_add";				//防御增加
	public const string power_add= "power_add";					//武力增加
	public const string command_add= "command_add";				//策略增加
	public const string maxPower_add= "maxPower_add";			//最大武力增加
	public const string maxCommand_add= "maxCommand_add";		//最大策略增加

	public const string intelligence_add= "intelligence_add";	//智力增加 
	/// <summary>
	/// maxIntelligence sits among the "_add" keys but carries no suffix, and the class declares no
	/// maxIntelligence_add. Appending "_add" to it produces a string that no constant here holds.
	/// </summary>
	public const string maxIntelligence= "maxIntelligence";		//最大智力
	public const string fight_speed_add= "fight_speed_add";		//战斗速度增加值
	
	public const string name= "name";							//??名称
	public const string desc= "desc";							//描述
	/// <summary>
	/// heroid here and heroID further down both hold "heroId", so they are one key under two names.
	/// </summary>
	public const string heroid = "heroId";						//英雄Id
	public const string inWar = "inWar";						//出战状态
	public const string quality = "quality";					//品质ID
	
	public const string recruitHeroList = "Hero.getRecruitHeroList";	//获取招募英雄列表
	public const string _recruitHeroList = "getRecruitHeroListResult";
	
	public const string recruitHero = "hero.recruitHero";		//招募英雄
	public const string _recruitHero = "recruitHeroResult";		//招募英雄
	
	/// <summary>
	/// liHun holds "hero.lianHun", so the field name and the method part of its value are spelled
	/// differently.
	/// </summary>
	public const string liHun = "hero.lianHun";					//炼魂
	public const string errorMessage = "errorMessage";			//错误信息
	public const string lianHunResult = "lianHunResult";		//炼魂结果
	public const string changeValues = "changeValues";			//改变值
	
	public const string conFirmLianHun = "hero.conFirmLianHun";	//确认炼魂
	/// <summary>
	/// conFirmRole holds "conFirmLianHunResult", the result value that pairs with conFirmLianHun
	/// above; the word Role appears only in the field name.
	/// </summary>
	public const string conFirmRole = "conFirmLianHunResult";	//确认炼魂
	
	public const string heritage = "hero.heritage";				// 传承
	public const string heritageResult = "heritageResult";		
	/// <summary>
	/// heritagedHeroId and heritageHeroId differ by one letter, as do heritagedHero and
	/// heritageHero below. Each pair has two distinct values, so the single d decides which key is
	/// meant.
	/// </summary>
	public const string heritagedHeroId = "heritagedHeroId";	// 被继承者ID
	public const string heritageHeroId = "heritageHeroId";		// 继承者ID
	/// <summary>
	/// YuanWutype, attackType and type all hold "type", so all three name the same key despite
	/// their different names.
	/// </summary>
	public const string YuanWutype = "type";					//继承者
	public const string confirmHeritageResult = "confirmHeritageResult";
	public const string confirmHeritage = "hero.confirmHeritage";//继承武将
	
	public const string heritageHero = "heritageHero";			//被继承英雄
	public const string heritagedHero = "heritagedHero";		//继承英雄
	
	/// <summary>
	/// The value is "User.mainData", and the field name UserMainDate does not match it letter for
	/// letter.
	/// </summary>
	public const string UserMainDate = "User.mainData";			//军师主界面数据
	public const string User_getUserVipPrivilegeInfo = "User.getUserVipPrivilegeInfo";		//军师特权
	
	public const string getHeader = "Battle.getHeader"; 		//获取战报
	public const string attacker = "attacker";					//进攻方：标志
	public const string defender = "defender";					//防守方：标志
	public const string attackType = "type";					//攻击类型
	public const string id = "id";								//传阵法Id
	public const string header = "header";						//消息体
	public const string skill = "skill";						//技能
	public const string hits = "hits";							//是否命中敌方
	public const string fight = "fight";						//战斗力
	/// <summary>
	/// fight_speed and the earlier fight_speed_add follow the same base plus "_add" rule as the
	/// other stat pairs: "fight_speed" + "_add" gives "fight_speed_add".
	/// </summary>
	public const string fight_speed = "fight_speed";						//战斗速度
	public const string pos = "pos";							//站位
	public const string units = "units";						//单位
	
	public const string Palace_getPalacePage = "Palace.getPalacePage";	//请求获取总览数据
	public const string Palace_changeEquip = "Palace.changeEquip";	//请求用将魂更换玉玦
	public const string Postion = "Postion";					//职位名称
	public const string CanGetSalary = "CanGetSalary";			//可否领取俸禄
	public const string Coin = "Coin";							//银币
	/// <summary>
	/// Jianghun here, jianghun further down and requireJianghun are three distinct keys. "Jianghun"
	/// and "jianghun" differ only in the case of the first letter and do not compare equal.
	/// </summary>
	public const string Jianghun = "Jianghun";					//将魂
	public const string UseGold = "UseGold";					//消耗元宝
	public const string UseGold10 = "UseGold10";				//消耗元宝官职上升10
	public const string UseGold20 = "UseGold20";				//消耗元宝官职上升20
	public const string CanForce = "CanForce";					//可否强制升官接口
	public const string Event = "Event";						//电报红点
	
	public const string Palace_getPostionPage = "Palace.getPostionPage";	//请求官衔详细界面数据
	/// <summary>
	/// The Cur and Next keys come in five matching pairs with the same suffix, from
	/// CurPostion/NextPostion through CurMsg/NextMsg. Upgrade closes the group and differs from the
	/// later upgrade only by case.
	/// </summary>
	public const string CurPostion = "CurPostion";				//当前职位
	public const string CurReputation = "CurReputation";		//当前职位声望
	public const string CurCoin = "CurCoin";					//当前职位俸禄
	public const string CurJianghun = "CurJianghun";			//当前职位所获将魂
	public const string CurMsg = "CurMsg";						//当前职位说明
	public const string NextPostion = "NextPostion";			//下一职位
	public const string NextReputation = "NextReputation";		//下一职位声望
	public const string NextCoin = "NextCoin";					//下一职位俸禄
	public const string NextJianghun = "NextJianghun";			//下一职位所获将魂
	public const string NextMsg = "NextMsg";					//下一职位说明
	public const string Upgrade = "Upgrade";					//是否可升迁
	
	public const string Palace_getHeroPage = "Palace.getHeroPage";	//请求出战武将列表
	public const string HeroList = "HeroList";					//出战武将列表
	
	public const string Palace_getSalaryReply = "Palace.getSalaryReply";	//领取俸禄
	public const string Palace_getForceReply = "Palace.getForceReply";		//强制升一级
	/// <summary>
	/// The Batch value is the single-step value with "Batch" appended: "Palace.getForceReply" +
	/// "Batch" gives "Palace.getForceReplyBatch". Dungeons_attackHeroDungeonsBatch follows the same
	/// form.
	/// </summary>
	public const string Palace_getForceReplyBatch = "Palace.getForceReplyBatch";		//强制升一级
	public const string Palace_getUpgradeReply = "Palace.getUpgradeReply";	//升一级
	public const string Palace_setShowWing = "Palace.setShowWing";	//选择是否显示羽翼
	
	/// <summary>
	/// getFormationPage and saveFormation carry no group prefix in their names, yet their values
	/// start with "Palace." like the Palace_ members.
	/// </summary>
	public const string getFormationPage = "Palace.getFormationPage"; //请求获取阵法列表
	public const string saveFormation = "Palace.saveFormation"; //保存当前阵容
	public const string Formation = "Formation";				//阵法数据

	public const string skillName = "skillName";				//阵法名称
	public const string skillDesc = "skillDesc";				//阵法描述
	
	public const string weaponType = "weaponType";				//装备类型
	
	/// <summary>
	/// From here on, most dotted values can be read from the field name by replacing its first
	/// underscore with a dot, as Blacksmith_getToolList becomes "Blacksmith.getToolList". The
	/// members whose comments below say otherwise break this rule, so the value must be checked
	/// rather than derived.
	/// </summary>
	public const string Blacksmith_getToolList = "Blacksmith.getToolList";		//工具
	public const string Blacksmith_getHeroList = "Blacksmith.getHeroList";		//锻造界面


	/*
	 * 以下 为锻造 模块
	 * */
	
	//	强化界面
	public const string Blacksmith_strengthen = "Blacksmith.strengthen";	// 强化请求接口
	public const string Blacksmith_confirmStrengthen = "Blacksmith.confirmStrengthen";	// 强化确认请求接口
	//一键强化
	public const string Blacksmith_oneKeyStrengthen = "Blacksmith.oneKeyStrengthen";
	
	//	铸金界面
	public const string Blacksmith_confirmCastMetal = "Blacksmith.confirmCastMetal";		// 铸金确认请求接口
	public const string Blacksmith_castMetal = "Blacksmith.castMetal";						// 铸金请求接口
	
	//	玉诀界面
	public const string Blacksmith_compoundJade = "Blacksmith.compoundJade";						//	玉诀合成请求接口
	public const string Blacksmith_confirmCompoundJade = "Blacksmith.confirmCompoundJade";		//	玉诀合成确认请求接口
	public const string Blacksmith_mountJade = "Blacksmith.mountJade";								//	玉诀镶嵌请求接口
	
		//	封魔界面
	public const string Blacksmith_getAwakenInfo = "Blacksmith.getAwakenInfo";	//获取封魔界面数据
	public const string Blacksmith_awakenEquipment = "Blacksmith.awakenEquipment";	//封魔
	
	public const string indexName = "indexName";					//参数 模型名
	public const string toolIndexName = "toolIndexName";			//本地工具 模型名
	public const string requestType = "requestType";				//参数 请求类型
	public const string toolType = "toolType";						//参数 工具类型
	public const string heroList = "heroList";						//回传 武将列表
	/// <summary>
	/// These four are the only upper snake case values in this region, and comparisons need the
	/// exact case: "TOOL_TYPE_JEWEL" does not equal "tool_type_jewel".
	/// </summary>
	public const string tool_type_common = "TOOL_TYPE_COMMON";		//工具类型 普通
	public const string tool_type_equipment = "TOOL_TYPE_EQUIPMENT";	//工具类型 装备
	public const string tool_type_material = "TOOL_TYPE_MATERIAL";	//工具类型 材料
	public const string tool_type_jewel = "TOOL_TYPE_JEWEL";		//工具类型 玉颊
	public const string effectValues = "effectValues";				//回传 强化属性
	public const string toolList = "toolList";						//回传 工具列表
	public const string wuhunList = "wuhunList";				    //回传 武魂武将列表
	
	/// <summary>
	/// myToolId_jade and myToolId_equipment further down are this key with a suffix appended, and
	/// all three are distinct values.
	/// </summary>
	public const string myToolId = "myToolId";						//参数 工具Id(工具表主键)
	public const string heroID = "heroId";							//武将ID
	public const string equipments = "equipments";					//装备列表
	
	public const string key = "key";								//回传 装备主键
	public const string strengthenLevel = "strengthenLevel";		//回传 装备强化等级
	/// <summary>
	/// hole, holes and holeCount differ only by their endings, and each is its own key.
	/// </summary>
	public const string hole = "hole";								//回传 装备孔
	public const string holes = "holes";							//回传 玉颊孔
	public const string holeCount = "holeCount";					//回传 装备孔数
	public const string compoundCost = "compoundCost";				//回传 费用
	public const string mountCostParam = "mountCostParam";			//回传 单价均价均损
	
	//铸魂
	public const string Blacksmith_getStrengthenInfo = "Blacksmith.getStrengthenInfo";	// 获取铸魂信息
	public const string Blacksmith_strengthenEquipment = "Blacksmith.strengthenEquipment";	// 铸魂
	public const string Blacksmith_chooseAttr = "Blacksmith.chooseAttr";	// 选择属性
	
	//洗髓
	public const string Blacksmith_getResetAttrInfo = "Blacksmith.getResetAttrInfo"; // 获取洗髓信息
	public const string Blacksmith_resetAttrInfo = "Blacksmith.resetAttrInfo";	// 洗髓
	
	//封魔
	public const string Blacksmith_getEquipmentFengmoStatus = "Blacksmith.getEquipmentFengmoStatus";	//封魔界面改变
	public const string Blacksmith_confirmFengmo = "Blacksmith.confirmFengmo";	//确认封魔
	
	
	//回传参数
	public const string currentAdd = "currentAdd";	//当前增加
	public const string preFengmoValue = "preFengmoValue";	//当前增加
	public const string currentPerc = "currentPerc";	// 铸魂当前属性提升百分比  洗髓当前属性提升百分比
	public const string currentLevel = "currentLevel";	// 铸魂当前属性提升等级
	public const string assestCost = "assestCost";	//所需资产金额
	public const string costGold = "costGold";	//消耗元宝
	public const string stoneIndexName = "stoneIndexName";	//洗髓石物品模型名
	public const string stoneCount = "stoneCount";	//洗髓石数量
	public const string stoneName = "stoneName";	//洗髓石物品名称
	/// <summary>
	/// upgrade and the earlier Upgrade are distinct values that differ only in the case of the
	/// first letter.
	/// </summary>
	public const string upgrade = "upgrade";	// 铸魂是否可以升级
	public const string refreshData = "refreshData";	//	封魔界面刷新数据
	public const string fengmoValues = "fengmoValues";	//	当前封魔后的锁定属性数值
	public const string fengmoLevel = "fengmoLevel";	//当前封魔等级
	public const string externalValues = "externalValues";	//饰品附加值
	public const string awakenLevel = "awakenLevel";	//原始封魔等级
	public const string awakenStrengthenLevel = "awakenStrengthenLevel";	//附加封魔等级
	
	//玉狄
	public const string Jade_getHeroList = "Jade.getHeroList";			//玉颊-镶嵌界面
	public const string Jade_getMakeHoleInfo = "Jade.getMakeHoleInfo";			//玉诀-洞孔界面
	public const string Jade_makeHole = "Jade.makeHole";		//玉诀-开孔
	public const string Jade_getToolList = "Jade.getToolList";		//玉颊-镶嵌界面工具请求
	public const string Jade_oneKeyMakeHole = "Jade.oneKeyMakeHole";		//一键开孔
	/// <summary>
	/// Jade_mountJade, Blacksmith_mountJade and ArtifactSoul_mountJade share the method part
	/// "mountJade" but carry different group prefixes, so they are three different values. The same
	/// holds for Jade_compoundJade against Blacksmith_compoundJade, and for the two
	/// confirmCompoundJade values.
	/// </summary>
	public const string Jade_mountJade = "Jade.mountJade";		//玉诀-镶嵌
	public const string Jade_compoundJade = "Jade.compoundJade";				//玉祛-合成
	public const string Jade_confirmCompoundJade = "Jade.confirmCompoundJade";	//玉玦-确认合成
	public const string count = "count";										//一键开孔剩余个数
	/// <summary>
	/// type holds the same "type" as YuanWutype and attackType.
	/// </summary>
	public const string type = "type";	//玉颊type
	public const string subType = "subType";	//玉颊subType
	
	/// <summary>
	/// The field names here are lower case, while the values are camel case: hitrate holds
	/// "hitRate". Each of the three rate keys has an "_add" twin made by appending the suffix, so
	/// "hitRate" gives "hitRate_add". life has no such twin, and hurtAdd carries "Add" inside its
	/// value rather than as a "_add" suffix.
	/// </summary>
	public const string life = "life";	//玉颊生命增加
	public const string hitrate = "hitRate";	//玉颊命中率增加
	public const string critrate = "critRate";	//玉颊暴击率
	public const string dodgerate = "dodgeRate";	//玉颊闪避增加
	public const string hitrate_add = "hitRate_add";	//玉颊命中率增加
	public const string critrate_add = "critRate_add";	//玉颊暴击率
	public const string dodgerate_add = "dodgeRate_add";	//玉颊闪避增加
	public const string fight_add = "fight_add";										//战力增加
	public const string hurtAdd = "hurtAdd";	//玉颊伤害增加
	public const string hurtAvoidance = "hurtAvoidance";	//玉颊伤害减少
	public const string resist = "resist";	//玉颊抵抗
	public const string critHurt = "critHurt";	//玉颊暴击伤害
	/// <summary>
	/// firstAttack and firstAttack_add follow the same base plus "_add" rule.
	/// </summary>
	public const string firstAttack = "firstAttack";	//玉颊先攻	玉玦用到的
	public const string firstAttack_add = "firstAttack_add";	//玉颊先攻	装备用的
	public const string number = "number";	
	
	//玉颊出现的字段
	public const string percent = "percent";	//玉玦 增加的百分比资源
	public const string aftEffectValue = "aftEffectValue";	//作用后强化值
	public const string friendInfo = "friendInfo";//装备玉玦，友军功能
	public const string friendEffect = "friendEffect";//装备玉玦，友军功能
	
	//铸魂
	public const string aftStrength = "aftStrength";//铸魂作用后的属性
	public const string cost = "cost";//铸魂消耗
	
	//洗髓
	public const string newHeroInfo = "newHeroInfo";//洗髓作用后的信息
	public const string newEquipment = "newEquipment";//洗髓作用后的信息
	
	//封魔
	public const string aftEquipment = "aftEquipment";//封魔作用后装备信息
	public const string materialInfo = "materialInfo";	//材料信息
	public const string requireCount = "requireCount";	//封魔需要的材料数量
	
	//开服6天或者7天后敌国玉玦
	public const string newJadeList = "newJadeList";//玉玦信息	
	public const string tooDesc = "tooDesc";//三国双击后才显示的信息
	public const string newJade = "newJade";//强化后的玉玦
	public const string myToolId_jade = "myToolId_jade";
	public const string myToolId_equipment = "myToolId_equipment";
	public const string holeId = "holeId";
	
	public const string ask = "ask";
	
	/// <summary>
	/// Each Challenge_ member holds its field name with the first underscore turned into a dot, as
	/// in "Challenge.getChallengeRanking", and so do the five Challenge_ members further down.
	/// </summary>
	public const string Challenge_getChallengeRanking = "Challenge.getChallengeRanking"; //获取挑战排行榜
	public const string Challenge_getAddChangeCost = "Challenge.getAddChangeCost";//获取增加挑战次数信息
	public const string Challenge_addChallengeCount = "Challenge.addChallengeCount"; //增加挑战次数
	public const string Challenge_getHeroRanking = "Challenge.getHeroRanking"; //获取将衔排行榜
	
	public const string myRank = "myRank"; //我的排名
	public const string challengeTimes = "challengeTimes";//挑战剩余次数
	public const string myReward = "myReward";	//我的奖励
	public const string leftAddCount = "leftAddCount";//可购买剩余次数
	
	public const string challengeColdDown = "challengeColdDown";//挑战冷却时间
	public const string challengeChestActTime = "challengeChestActTime" ;//寻宝时间
	public const string asset = "asset";//寻宝费用
	
	/// <summary>
	/// reputation, jianghun and dailyReward are lower camel keys, distinct from the capitalised
	/// Jianghun and from reward and rewards elsewhere in the class.
	/// </summary>
	public const string reputation = "reputation";//声望
	public const string jianghun = "jianghun";//将魂
	public const string dailyReward = "dailyReward";//将魂
	public const string ranking = "ranking";//排名
	public const string userHead = "userHead";
	public const string userLevel = "userLevel";
	public const string userName = "userName";
	public const string rankId = "rankId";
	public const string leftTime = "leftTime";//倒计时
	public const string officeType = "officeType";//1玩家
	public const string heroRanking = "heroRanking";//英雄排名
	public const string reward = "reward";//奖励
	public const string post = "post";//官衔
	
	//比武记录
	//post 官衔
	public const string recordList = "recordList";//比武记录信息集合
	public const string recordId = "recordId";//比武录像ID
	public const string resultString = "resultString";//输赢结果
	
	public const string Challenge_challenge = "Challenge.challenge"; //挑战
	public const string Challenge_getChallengeRecord = "Challenge.getChallengeRecord";//挑战记录
	public const string Challenge_getDailyReward = "Challenge.getDailyReward";
	public const string Challenge_getFightReplay = "Challenge.getFightReplay"; //比武录像回放接口
	public const string Challenge_cancelColdDown = "Challenge.cancelColdDown"; //消除挑战冷却时间
	
	public const string cancelColdDownCost = "cancelColdDownCost";//消除挑战冷却时间

	//寻宝
	public const string XunBao_showXunbao = "XunBao.showXunbao";//获取寻宝页面
	/// <summary>
	/// The XunBao values keep the same capitalisation as their field names, "XunBao." before the
	/// dot and lower case after it.
	/// </summary>
	public const string XunBao_getFinalReward = "XunBao.getFinalReward";//领取寻宝奖励
	public const string XunBao_xunbao = "XunBao.xunbao";//寻宝m

	public const string finalReward = "finalReward";//总次数达标奖励
	public const string rewardList = "rewardList";//前几次奖励信息单
	public const string xunbaoType = "xunbaoType";//单次类型
	public const string toolName = "toolName";//工具名称
	public const string value = "value";//属性值
	public const string toolCount = "toolCount";//工具数量
	public const string freeCount = "freeCount";//免费剩余
	//聊天
	public const string Chat_chat = "Chat.chat";//发消息
	public const string Chat_getPrivateChatInfo = "Chat.getPrivateChatInfo";//发送私聊的好友信息
	
	public const string Chat_getChatFriendList = "Chat.getChatFriendList";//获取聊天好友列表
	
	
	public const string channel   = "channel";//频道
	public const string channelName ="channelName";//频道
	public const string content = "content";//聊天内容
	public const string area = "area";//频道
	public const string sender = "sender";//频道
	public const string userRoleId = "userRoleId";//频道
	public const string newBirdTaskId = "newBirdTaskId";//是否新手
	public const string contryName = "contryName";//频道//国家
	public const string gender = "gender";// 性别
	
	/// <summary>
	/// The two gender values are single non-ASCII characters, the male sign U+2642 and the female
	/// sign U+2640. They survive only if the source file is saved in an encoding that keeps them.
	/// </summary>
	public const string sexal_b = "♂";//性别
	public const string sexal_g = "♀";//性别
	/// <summary>
	/// The three Chinese texts read "system", "world" and "legion" in traditional characters. As
	/// strings they never equal the ASCII values World ("world") and legion ("legion") declared
	/// above.
	/// </summary>
	public const string system_ch = "系統";
	public const string world_ch = "世界";
	public const string legion_ch = "軍團";
	
	
	public const string reader = "reader";
	public const string vipLevel = "vipLevel";//vip等级
	
	//**********中继站-合击测试接口Start*********
	public const string Relay_showCaravan = "Relay.showCaravan";							//获取中继站商队及商队列表
	public const string Relay_recruitCaravan = "Relay.recruitCaravan";						//招募商队
	public const string Relay_sendCaravan = "Relay.sendCaravan";							//发送商队
	public const string Relay_showReceiveFriend = "Relay.showReceiveFriend";				//展示等待拦截的商队
	public const string Relay_getRewards = "Relay.getRewards";								//领取到达目的地的消息
	public const string Relay_receiveFriend = "Relay.receiveFriend";						//拦截商队
	public const string Relay_getSmartEarnPage = "Relay.getSmartEarnPage";					//展示聪明赚钱页面数据
	public const string Relay_smartEarnBuy = "Relay.smartEarnBuy";							//买入商品
	public const string Relay_smartEarnSell = "Relay.smartEarnSell";						//买出商品
	public const string Relay_smartEarnBid = "Relay.smartEarnBid";							//竞价商品
	public const string Relay_smartEarnGetBackCoin = "Relay.smartEarnGetBackCoin";			//提取巨额交易资产返还银币
	public const string Relay_smartEarnGetBackGoods = "Relay.smartEarnGetBackGoods";		//取回巨额交易资产中的商品
	public const string Relay_smartEarnGetBidInfo = "Relay.smartEarnGetBidInfo";			//取得竞拍数量最大的5条信息
	public const string Relay_getMountInfo = "Relay.getMountInfo";							//获取坐骑强化的相关信息
	public const string Relay_upgradeMount = "Relay.upgradeMount";							//坐骑强化
	public const string Relay_changeMountShape = "Relay.changeMountShape";					//坐骑外形切换
	public const string Relay_getMountShape = "Relay.getMountShape";						//获取坐骑外形
	//**********中继站-合击测试接口End*********
	
	//**********任务类接口Start*********
	public const string Task_getTaskList = "Task.getTaskList";											//获取任务列表
	public const string Task_getDailyTaskList = "Task.getDailyTaskList";								//获取日常任务列表
	public const string Task_getDailyTaskActiveReward = "Task.getDailyTaskActiveReward";				//获取日常任务活跃度奖励
	public const string Task_getActiviteTaskList = "Task.getActiviteTaskList";							//获取活动任务列表
	public const string Task_getLotteryReward = "Task.getLotteryReward";								//获取神签小奖励
	public const string Task_getFinalLotteryReward = "Task.getFinalLotteryReward";						//获取神签总奖励
	
	
	/// <summary>
	/// "list" is a single generic word, so any other code that uses the bare literal "list" shares
	/// this key.
	/// </summary>
	public const string list = "list";						//主线任务集合
	public const string taskId = "taskId";					//任务ID
	public const string TaskSerialNum = "TaskSerialNum";
	public const string taskType = "taskType";				//任务类型
	public const string taskName = "taskName";				//任务名称
	public const string taskState = "taskState";			//任务状态  0为可做，1为已经完成
	public const string taskDesc = "taskDesc";				//任务描述
	public const string finishCondition = "finishCondition";//完成条件
	public const string finishedCount = "finishedCount";    //已完成的条件
	public const string finishReward = "finishReward";		//完成奖励
	
	
	 //颜色打印
	public const string nomal="[000000]";
	public const string green="[00CC00]";
	public const string blue="[00aeef]";
	public const string orange_level="[FF5A00]";
	public const string yellow="[FFF200]";
	public const string orange="[c4730a]";
	public const string pink="[ff3380]";
	public const string zi="[00067f]";
	public const string grey="[6C6C6C]";
	public const string red="[ff2222]";
	public const string white="[FFFFFF]";
	public const string _black="[000000]";
	public const string name_color="[C4730A]";
	public const string purple="[dd23ff]";
	/// <summary>
	/// second_green "[007f00]" has green 0x7F = 127, against 0xCC = 204 in green, so it is the
	/// darker of the two greens.
	/// </summary>
	public const string second_green="[007f00]";
	//**********任务类接口End*********
	
	//***********锻造-武将装备Start*************
	public const string HeroEquipInfo = "HeroSoul.getHeroEquipmentInfo"; //锻造-武将装备上主界面
	//**********锻造-武将装备End**********
    
	//*******道具 start***********//
	public const string Tool_getList = "Tool.getList";              //获取道具列表
	public const string Tool_sell = "Tool.sell";                    //出售道具
	/// <summary>
	/// Tool_use holds "Tool.useTool", so the method part is longer than the field suffix.
	/// </summary>
	public const string Tool_use = "Tool.useTool";                  //使用道具
    public const string Tool_getCompoundInfo = "Tool.getCompoundInfo";      //合成界面
    /// <summary>
    /// The value keeps "comppound" exactly as written, as does Tool_getComppoundHeroCipe, while
    /// Tool_getCompoundInfo and Tool_compoundTool use "compound". Both spellings therefore appear
    /// in values, and each must be matched as it stands.
    /// </summary>
    public const string Tool_comppoundHeroCipe = "Tool.comppoundHeroCipe";  //合成将魂

    public const string Tool_getComppoundHeroCipe = "Tool.getComppoundHeroCipe";//合成将魂预览

    public const string Tool_comppoundRelayMount = "Tool.comppoundRelayMount";//合成驿马
    public const string Tool_compoundTool = "Tool.compoundTool";//合成道具
	//*******道具 end***********//
	
	//*********好友类接口Start************
	public const string Friend_getFriendList = "Friend.getFriendList";										//获取好友列表
	public const string Friend_deleteFriend = "Friend.deleteFriend";										//删除好友
	public const string Friend_sendAddRequest = "Friend.sendAddRequest";									//发送好友请求
	public const string Friend_approveAddRequest = "Friend.approveAddRequest";								//批准/拒绝加为好友
	public const string Friend_getRequestList = "Friend.getRequestList";									//获取好友请求列表
	public const string Friend_getRecommendList = "Friend.getRecommendList";								//获取可推荐的好友列表
	public const string Friend_clearRequest = "Friend.clearRequest";										//清空好友请求
	public const string Friend_applyRequestBatch = "Friend.applyRequestBatch";								//批量批准加为好友
	public const string Friend_sendRequestBatch = "Friend.sendRequestBatch";								//发起加为好友
	public const string Friend_chatToUser = "Friend.chatToUser";											//发送私聊消息
	public const string Friend_visitFriend = "Friend.visitFriend";											//拜访好友
	public const string Friend_compareHero = "Friend.compareHero";											//武将对比
	public const string Friend_getOptionInfo = "Friend.getOptionInfo";										//获取好友选项属性
	//*********好友类接口End************
	
	//********甲类Start********//
	public const string pijia = "pijia";//皮甲强化书显示条件
	public const string yulinjia = "yulinjia";//玉鳞甲强化书显示条件
	public const string panlongkai = "panlongkai";//盘龙铠强化书显示条件
	public const string longgubaojia = "longgubaojia";//龙骨宝甲强化书显示条件
	public const string qibaojinjia = "qibaojinjia";// 奇宝金甲强化书显示条件
	//********甲类End********//
	
	//**********邮件类接口Start************
	public const string Email_getFriendList = "Email.getFriendList";										//获取好友列表
	public const string Email_sendMail = "Email.sendMail";													//发送邮件
	public const string Email_getMailListSend = "Email.getMailListSend";									//获取已发送信件
	public const string Email_getMailListReceive = "Email.getMailListReceive";								//获取已接收信件
	public const string Email_readMail = "Email.readMail";													//阅读邮件
	public const string Email_deleteMail = "Email.deleteMail";												//删除邮件
	public const string Email_getMailTool = "Email.getMailTool";											//领取邮件物品
	//**********邮件类接口End************
	
	//**********选择国家Start************
	public const string User_setUserRoleNewBirdState = "User.setUserRoleNewBirdState";					//	新用户完成引导
	public const string User_setUserRoleContry = "User.setUserRoleContry";								//	设置国家
	public const string User_getUserRoleContryInfo = "User.getUserRoleContryInfo";						//	获取国家信息
	//**********选择国家End************
	
	public const string isSuccess = "isSuccess";						//	是否成功
	
	//****************国战*******************
	public const string LegionWar_getLegionWarState = "LegionWar.getLegionWarState";						//	获取当前状态
	public const string LegionWar_getLegionWarList = "LegionWar.getLegionWarList";						//	获取国战信息
	public const string LegionWar_getLegionWarLegionRanking = "LegionWar.getLegionWarLegionRanking";		//	获取军团战功排名
	public const string LegionWar_getLegionWarPersonalRanking = "LegionWar.getLegionWarPersonalRanking";	//	获取个人战功排名
	public const string LegionWar_applyLegionWarEnroll = "LegionWar.applyLegionWarEnroll";				//	申请返回国战界面信息
	public const string LegionWar_updateLegionWarUserRoleData = "LegionWar.updateLegionWarUserRoleData";	//	修改国战对战武将属性城池战功等
	public const string LegionWar_chooseLegionWarRival = "LegionWar.chooseLegionWarRival";				//	选择对战对手
	public const string LegionWar_getLegionWarFightingData = "LegionWar.getLegionWarFightingData";		//	发送对战数据
	public const string LegionWar_getLegionWarResult = "LegionWar.getLegionWarResult";					//	返回发送对战数据
	
	
	/// <summary>
	/// Several fields in this block keep LegionWar in their names while their values spell
	/// LegionResourceWar. For example, LegionResourceWar_getLegionWarState holds
	/// "LegionResourceWar.getLegionResourceWarState", and none of these values equals any value in
	/// the LegionWar block above.
	/// </summary>
	public const string LegionResourceWar_getLegionWarState = "LegionResourceWar.getLegionResourceWarState";					//	获取当前状态
	public const string LegionResourceWar_getLegionResourceWarList = "LegionResourceWar.getLegionResourceWarList";				//	获取国战信息
	public const string LegionResourceWar_getLegionWarLegionRanking = "LegionResourceWar.getLegionResourceWarLegionRanking";		//	获取军团战功排名
	public const string LegionResourceWar_getLegionWarPersonalRanking = "LegionResourceWar.getLegionResourceWarPersonalRanking";	//	获取个人战功排名
	public const string LegionResourceWar_applyLegionWarEnroll = "LegionResourceWar.applyLegionResourceWarEnroll";				//	申请返回国战界面信息
	public const string LegionResourceWar_updateLegionWarUserRoleData = "LegionResourceWar.updateLegionResourceWarUserRoleData";//	修改国战对战武将属性城池战功等
	public const string LegionResourceWar_chooseLegionResourceWarRival = "LegionResourceWar.chooseLegionResourceWarRival";				//	选择对战对手
	public const string LegionResourceWar_getLegionResourceWarFightingData = "LegionResourceWar.getLegionResourceWarFightingData";		//	发送对战数据
	public const string LegionResourceWar_getLegionWarResult = "LegionResourceWar.getLegionResourceWarResult";					//	返回发送对战数据
	public const string LegionResourceWar_getLegionResourceWarEnrollInfo = "LegionResourceWar.getLegionResourceWarEnrollInfo";//	返回申请国战信息
    
    /// <summary>
    /// LegionResourceWar_collect holds the much longer
    /// "LegionResourceWar.chooseLegionResourceWarCollectWarExploit", so the field name gives little
    /// of the value.
    /// </summary>
    public const string LegionResourceWar_collect = "LegionResourceWar.chooseLegionResourceWarCollectWarExploit";			// 领取战功

    public const string LegionResourceWar_getResultState = "LegionResourceWar.getLegionResourceWarFightingState";  //前去战斗时，判断返回何界面

    public const string LegionResourceWar_getLastResultState = "LegionResourceWar.getLegionResourceWarResultFightingState"; //判断进战斗界面之前，上一场战斗的情况，是否对面发起请求
	
	//***************攻城略地********************
	public const string Dungeons_getMasterInfo = "Dungeons.getMasterInfo";		//	返回领地战界面
	public const string Dungeons_attackMaster = "Dungeons.attackMaster";		//	开始战斗
	public const string Dungeons_checkHaveOwnCity = "Dungeons.checkHaveOwnCity";//	进入领地战的状态判断
	
	public const string Dungeons_getHeroDungeonsPage = "Dungeons.getHeroDungeonsPage";//	返回将衔战界面
	public const string Dungeons_attackHeroDungeons = "Dungeons.attackHeroDungeons";//	发送将衔战数据
	public const string Dungeons_attackHeroDungeonsBatch = "Dungeons.attackHeroDungeonsBatch";//	扫荡
	
	public const string Dungeons_buyRationInfo = "Dungeons.buyRationInfo";		//	购买口粮
	
	public const string myCity = "myCity";//	我的城池信息
	public const string targetCity = "targetCity";//	目标城池信息
	public const string cityId = "cityId";//	城市ID，改变我的城池信息
	public const string cityName = "cityName";//	城市名称
	public const string cityLevel = "cityLevel";//	城池等级
	public const string spendGold = "spendGold";//	消耗的元宝
	public const string exploitValue = "exploitValue";//	增加的战功资源
	
	public const string User_loginData = "User.loginData";//	自动登陆返回信息
	
	public const string keepLogin = "keepLogin";//	连续登陆状态
	public const string User_getKeepLoginReward = "User.getKeepLoginReward";//	领取连续登陆奖励
	public const string isGet = "isGet";//	是否可领取
	public const string currentDay = "currentDay";//	是否可领取
	public const string days = "days";//	领取已领取的状态
	/// <summary>
	/// status and isGet are separate keys, and the states of status are given only by the existing
	/// comment.
	/// </summary>
	public const string status = "status";//	0当天未获取，1获取确认
	public const string goodsindex = "goodsindex";//	物品模型名
	public const string goodscount = "goodscount";//	物品数量
	
	/// <summary>
	/// The field name begins Activity_, and the value begins "Activities." and names
	/// getRechargeActivityInfo. Activity_getRebateReward likewise holds
	/// "Activities.getRechargeActivityReward".
	/// </summary>
	public const string Activity_getRebateInfo = "Activities.getRechargeActivityInfo";//充值返利
	public const string Activity_getConsumeActivityInfo = "Activities.getConsumeActivityInfo";//消费全返
	public const string Activity_getConsumeActivityReward = "Activities.getConsumeActivityReward"; //领取消费全返
	
	public const string Activity_getRebateReward = "Activities.getRechargeActivityReward";//领取充值返利
	public const string Activities_getDungeonRewardActivityIntro = "Activities.getDungeonRewardActivityIntro";//特惠攻略
	public const string Activities_getActivitiesList = "Activities.getActivitiesList";//获得活动列表
	
	public const string activitiesList = "activitiesList";// 活动名称
	public const string startTime = "startTime";// 活动开始时间
	public const string require = "require";// 需求
	public const string rewards = "rewards";// 奖励
	public const string start = "start";// 是否开始
	public const string currentActivities = "currentActivities";// 当前活动集合
	
	
	/// <summary>
	/// Dungeons_showFeastArmyResult and Dungeons_getFeastArmyResult differ only in show versus get.
	/// </summary>
	public const string Dungeons_showFeastArmyResult = "Dungeons.showFeastArmyResult"; //宴请结果
	public const string Dungeons_getFeastArmyResult = "Dungeons.getFeastArmyResult";   //领取宴请奖励
	public const string ration = "ration"; 	//口粮购买剩余次数
	public const string curRation = "curRation"; //武将sp值
	public const string maxRation = "maxRation"; //武将扫荡sp消耗
	
	
	public const string ActivityOpen_checkFirstRecharge = "ActivityOpen.checkFirstRecharge";//是否首充
	public const string chestColdDown="chestColdDown";//寻宝冷却时间
	public const string chestType ="chestType";
	public const string chestQuality="chestQuality";
	public const string rewardValue="rewardValue";
	public const string challengeCountAdd="challengeCountAdd";
	
	public const string Challenge_challengeActRule = "Challenge.challengeActRule";//挑战排行活动规则
	
	
	
	/// <summary>
	/// The Once and Batch values here differ only in their last word, "clearStrongHoldOnce" against
	/// "clearStrongHoldBatch".
	/// </summary>
	public const string Dungeons_getStrongHoldClearPage = "Dungeons.getStrongHoldClearPage";//	进入荡寇界面
	public const string Dungeons_clearStrongHoldOnce = "Dungeons.clearStrongHoldOnce";//	单次荡寇
	public const string Dungeons_clearStrongHoldBatch = "Dungeons.clearStrongHoldBatch";//	批量荡寇
	
	public const string perUseTime="perUseTime";//当前剩余次数
	public const string maxTime="maxTime";//最大扫荡次数
	public const string showTime="showTime";//文字显示时间
	
	public const string Ranking_getRanking = "Ranking.getRanking"; //获取军衔排行
	
	
	public const string CampTeamWar_getCampTeamWarInfo = "CampTeamWar.getCampTeamWarInfo";		//获取阵营战界面信息
	public const string campTeamWarState = "campTeamWarState";
	public const string campTeamWarNowStage = "campTeamWarNowStage";
	
	public const string CampTeamWar_applyCampTeamWarEnroll = "CampTeamWar.applyCampTeamWarEnroll";		//申请参加阵营战
	public const string CampTeamWar_updateMyCampTeamWarUserRoleData = "CampTeamWar.updateMyCampTeamWarUserRoleData";		//修改阵营战个人数据(修改武将上阵）
	
	public const string CampTeamWar_getCampTeamWarFightingData = "CampTeamWar.getCampTeamWarFightingData";		//跟踪一场战斗
	public const string CampTeamWar_supportCampTeamWarStageOnePlayer = "CampTeamWar.supportCampTeamWarStageOnePlayer";		//支持参赛者
	public const string CampTeamWar_giveFlowerCampTeamWarStageTwo = "CampTeamWar.giveFlowerCampTeamWarStageTwo";		//送花
	//****************国战*******************
	
	//战役战功
	
	public const string HeroQuest_getMainData = "HeroQuest.getMainData";//获取将衔战主界面
	public const string HeroQuest_startNewChallenge = "HeroQuest.startNewChallenge";//重置将衔战
	public const string HeroQuest_challenge = "HeroQuest.challenge";//武将SP值小于now865或者开启战前Buff时用
	public const string HeroQuest_getBuff = "HeroQuest.getBuff";//获取将衔战前buff
	public const string HeroQuest_getReward = "HeroQuest.getReward";//获取将衔战奖励 战役战功
	public const string HeroQuest_getRanking = "HeroQuest.getRanking";//获取将衔战排名
	public const string HeroQuest_challengeWithoutFightRecord = "HeroQuest.challengeWithoutFightRecord";//快速战斗接口
	
	
	public const string EliteQuest_getMainData = "EliteQuest.getMainData";//获取战役战功主界面数据
	public const string EliteQuest_startNewChallenge = "EliteQuest.startNewChallenge";//进入战役战功
	public const string EliteQuest_challenge = "EliteQuest.challenge";//进入战斗界面
	public const string EliteQuest_chooseHero = "EliteQuest.chooseHero";//选择组队
	public const string EliteQuest_setFormation = "EliteQuest.setFormation";// 调整阵型
	public const string EliteQuest_challengeJump = "EliteQuest.challengeJump";// 跳战
	
	public const string BeastQuest_getMainData = "BeastQuest.getMainData";//获取战役战功主界面数据
	public const string BeastQuest_startNewChallenge = "BeastQuest.startNewChallenge";//进入战役战功
	public const string BeastQuest_challenge = "BeastQuest.challenge";//进入战斗界面
	public const string BeastQuest_getReward = "BeastQuest.getReward";// 领取奖励
	public const string BeastQuest_challengeWithoutFightRecord = "BeastQuest.challengeWithoutFightRecord";// 快速战斗
	
	public const string VipShop_getShopItems = "VipShop.getShopItems";
	public const string VipShop_buyShopItem = "VipShop.buyShopItem";
	
	/// <summary>
	/// The three Auto_ values follow the underscore-to-dot rule, as in "Auto.offeringGod".
	/// </summary>
	public const string Auto_offeringGod = "Auto.offeringGod";
	public const string Auto_challengeWorldBoss = "Auto.challengeWorldBoss";
	public const string Auto_challengeLegionBoss = "Auto.challengeLegionBoss";

	public const string WorldBoss_getWorldBossInfo = "WorldBoss.getWorldBossInfo";//获取世界BOSS信息
	
	public const string Palace_upgradeConstellation = "Palace.upgradeConstellation";//升级星座
    public const string Palace_switchWing = "Palace.switchWing";//切换星座展示 - 将官
    public const string Palace_challengeConstellation = "Palace.challengeConstellation";//前往挑战 - 将官

    /// <summary>
    /// The HeroSoul_ members follow the same rule, and HeroSoul_getHeroSoulRecruitInfo is included
    /// even though it has no trailing comment.
    /// </summary>
    public const string HeroSoul_getWuhunList = "HeroSoul.getWuhunList";//获取用户武魂武将的列表
    public const string HeroSoul_getHeroGrowthInfo = "HeroSoul.getHeroGrowthInfo";//获取用户 出战 武魂武将 信息
    public const string HeroSoul_upgradeHeroGrowth = "HeroSoul.upgradeHeroGrowth";//升级武将成长度
    public const string HeroSoul_getHeroSoulRecruitInfo = "HeroSoul.getHeroSoulRecruitInfo";
    public const string HeroSoul_recruitHeroSoul = "HeroSoul.recruitHeroSoul";//招募武魂
    public const string HeroSoul_getHeroSoulRate = "HeroSoul.getHeroSoulRate";//进阶信息
    public const string HeroSoul_compoundHeroSoulRate = "HeroSoul.compoundHeroSoulRate";//进阶武魂
	
	
	public const string User_getAppraiseRew = "User.getAppraiseRew"; //领取好评奖励
	public const string User_getAppraiseRewInfo = "User.getAppraiseRewInfo"; //获取是否领取好评奖励
	
	public const string Activities_getDragonTemple = "Activities.getDragonTemple"; //信息
	public const string Activities_seekDragonTemple = "Activities.seekDragonTemple"; //获取当前等级
	public const string Activities_getRefreshDragonTemple = "Activities.getRefreshDragonTemple"; //获取刷新当前等级

	public const string LuckyWheel_getLuckyWheelInfo = "LuckyWheel.getLuckyWheelInfo";//获取转盘信息
	public const string LuckyWheel_turnLuckyWheel = "LuckyWheel.turnLuckyWheel";//旋转转盘
	
	//武将宝物
	public const string GodHero_getGodHeroView = "GodHero.getGodHeroView";//获取宝物界面
	public const string GodHero_getGodHeroInfo = "GodHero.getGodHeroInfo";//获取宝物信息
	public const string GodHero_foster = "GodHero.foster";//宝物培养
	public const string GodHero_refreshSwallowSuccessRate = "GodHero.refreshSwallowSuccessRate";//获取宝物吞噬成功率
	public const string GodHero_swallowHero = "GodHero.swallowHero";//宝物吞噬
	public const string GodHero_setInwarSkill = "GodHero.setInwarSkill"; //宝物动画技能
	public const string GodHero_setInwarGodHero = "GodHero.setInwarGodHero";//替换武将
	
	//武将玉玦
	public const string ArtifactSoul_getArtifactSoulInfo                 = "ArtifactSoul.getArtifactSoulInfo";               //获取玉诀界面
	public const string ArtifactSoul_getHeroArtifactSoulInfo             = "ArtifactSoul.getHeroArtifactSoulInfo";           //获取玉诀镶嵌界面
	public const string ArtifactSoul_mountJade                           = "ArtifactSoul.mountJade";                         //玉诀镶嵌
	public const string ArtifactSoul_openArtifactSoulWeapon              = "ArtifactSoul.openArtifactSoulWeapon";            //开启玉诀兵器
	
	//军团农田
	public const string LegionFarm_getMyLegionInfo				= "LegionFarm.getMyLegionInfo";								//获取我的领地信息
	public const string LegionFarm_expandFarm					= "LegionFarm.expandFarm";									//扩张领地
	public const string LegionFarm_plant						= "LegionFarm.plant";										//种下果树
	public const string LegionFarm_harvest						= "LegionFarm.harvest";										//收获果实
	public const string LegionFarm_askForHelp					= "LegionFarm.askForHelp";									//发求助
	public const string LegionFarm_removePlant					= "LegionFarm.removePlant";									//铲除果树
	public const string LegionFarm_getSeedList					= "LegionFarm.getSeedList";									//获取种子作物列表
	public const string LegionFarm_getLegionFriendList			= "LegionFarm.getLegionFriendList";							//获取军团好友列表
	public const string LegionFarm_refreshFarmIndex				= "LegionFarm.refreshFarmIndex";							//刷新目标领地信息
	public const string LegionFarm_getSpeedUpCost				= "LegionFarm.getSpeedUpCost";								//获取加速消耗
	public const string LegionFarm_speedUp						= "LegionFarm.speedUp";										//执行加速
	public const string LegionFarm_getFriendLegionInfo			= "LegionFarm.getFriendLegionInfo";							//获取友军领地
	public const string LegionFarm_helpLegionFriend				= "LegionFarm.helpLegionFriend";							//帮助军团友军
	
	//军团神树
	public const string LegiongetLegionGodTreeInfo				= "Legion.getLegionGodTreeInfo";			      			//获取神树详情
	public const string Legion_waterLegionGodTreeFruit			= "Legion.waterLegionGodTreeFruit";							//浇水
	public const string Legion_getLegionGodTreeFruitReward		= "Legion.getLegionGodTreeFruitReward";				      	//摘果

    //术法、养生

    public const string GodVessel_getDrugsList = "GodVessel.getDrugsList";//获取养生炼丹界面信息

    public const string GodVessel_getDrugInfo = "GodVessel.getDrugInfo";//获取丹药炼化界面额信息

    public const string GodVessel_refine = "GodVessel.refine";//炼丹
    
    public const string Info_getUserInfo = "Info.getUserInfo"; //通过武将id请求人物信息，动态框
    
    //猛火油
    public const string FiremountainWar_getFiremoutainWarInfo = "FiremountainWar.getFiremoutainWarInfo";//获取猛火油界面 
    public const string FiremountainWar_challenge = "FiremountainWar.challenge";//猛火油挑战
    
	/// <summary>
	/// Built once when the type is initialized, from six constants in the order hitPoint, attack,
	/// defense, power, command, intelligence, so index 0 is "hitPoint", index 5 is "intelligence"
	/// and Length is 6. Appending "_add" to an element gives a matching constant: "attack" + "_add"
	/// equals attack_add. The field is neither const nor readonly, so the reference can be replaced
	/// and elements overwritten, and such a write is seen by every later reader.
	/// </summary>
	public static string[] ATTRIBUTE_STRING_EN = { hitPoint ,attack,defense,power,command,intelligence};
	
}
