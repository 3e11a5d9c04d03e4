/// <summary>
/// VIP features per level: each flag enables one feature.
/// </summary>
public class VipPower
{


    public int PowerCount;
    /// <summary>
    /// 多聊天频道
    /// </summary>
    public bool chat_vip;
    /// <summary>
    /// 自动挑战boss
    /// </summary>
    public bool auto_boss;
   /// <summary>
   /// 极品体验VIP课奖励
   /// </summary>
    public bool vip_login;
    /// <summary>
    /// 12小时云游
    /// </summary>
    public bool vip_xb12;
    /// <summary>
    /// 50小时
    /// </summary>
    public bool vip_xb50;
    /// <summary>
    /// 一键清扫
    /// </summary>
    public bool onekey_water;
    /// <summary>
    /// PVP是否可以连续挑战
    /// </summary>
    public bool vip_pvp;
    /// <summary>
    /// 一键挑战副本
    /// </summary>
    public bool onekey_challage;
    /// <summary>
    /// 资源协助请求数量
    /// </summary>
    public bool vip_impress;
    /// <summary>
    /// 金块开孔
    /// </summary>
    public bool gold_makehole;
    /// <summary>
    /// 一键装备强化
    /// </summary>
    public bool onkey_makehole;
    /// <summary>
    /// 一键冒险劫商队
    /// </summary>
    public bool onekey_caravan;
    /// <summary>
    ///大快朵颐
    /// </summary>
    public bool dk_up;
    /// <summary>
    /// 一键秘宝寻龙
    /// </summary>
    public bool onekey_hc;
    /// <summary>
    /// 一键秘宝寻宝
    /// </summary>
    public bool auto_js;
    /// <summary>
    ///自动江山井任务
    /// </summary>
    public bool js_up;
    public bool vip_xb;
    /// <summary>
    /// BOSS激战表面意思是BOSS战增加一倍次数
    /// </summary>
    public bool vip_boss;
    /// <summary>
    /// 聊天室颜色
    /// </summary>
    public bool chat_color;
    /// <summary>
    /// 切磋列表
    /// </summary>
    public bool vip_qxzl;
    /// <summary>
    /// 极品体验VIP一键完成讲武堂
    /// </summary>
    public bool jtz_vip;
    /// <summary>
    /// 极品体验功能 一键发奇遇财产 VIP
    /// </summary>
    public bool onekey_fm;
    /// <summary>
    /// 极品体验 1键GO
    /// </summary>
    public bool buy_ration;
    /// <summary>
    /// 满足VIP配置条件 true非锁定 false锁定
    /// </summary>
    public bool _lock = true;

}
