/// <summary>
/// Buildings and sub-screens announced when they open. In the order of NewBuildingTitle.SetList;
/// WeakGuide indexes its titles by the value.
/// </summary>
public enum eBuildingName
{
	eChengMeng,
	eSBF_FM,
	eDJT_ZW,
	eGD_BZ,
	eSBF_QH,
	eDTJ_LH,
	eLT,
	eDJT_PY,
	eYZ,
	eYST_XQ,
	eSBF_ZC,
	eZCS,
	eDJT_CC,
	eHYD,
	eXJ,
	eDJT_SJ,
	eYST_SB,
	eYZ_ZQ,
	eSBF_JX,
	eHYS
}
