/// <summary>
/// 跳转界面枚举
/// </summary>
public enum jump_type
{
	/// <summary>
	/// None is zero, so any jump_type field that is never set holds None rather than a target.
	/// </summary>
	None,
	GD_FL,
	GD_WJ,
	GD_BZ,
	SBF_QH,
	SBF_FM,
	SBF_ZZ,
	YST_DK,
	YST_XQ,
	YST_HC,
	DJT_XJ,
	DJT_LH,
	DJT_PY,
	DJT_CC,
	ZCS,
	FB,
	FB_GGZJ,
	FB_YXSL,
	LT,
	JT,
	JT_JS,
	JT_YQ,
	ATV_WBOSS,
	ATW_LBOSS,
	ATV_QXZL,
	ATV_SCYD,
	YZ,
	YZ_JD,
	TASK,
	MAIN,
	VIP,
	VipShop,
	XB,
	HYD,
	GD_XX,
	XJ_XJ,
	XJ_SJ,
	XJ_HH
}
