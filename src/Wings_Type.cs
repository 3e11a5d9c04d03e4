/// <summary>
/// Constellation wings; the name is the resource under ChiBang/. The server wing number is the
/// value plus one: three tiers per constellation in XingXiu_UI.XingXiuType order, named like the
/// preview wings there (constellation + "_" + tier).
/// </summary>
public enum Wings_Type
{
	baihu_1,
	baihu_2,
	baihu_3,
	xuanwu_1,
	xuanwu_2,
	xuanwu_3,
	zhuque_1,
	zhuque_2,
	zhuque_3,
	qinglong_1,
	qinglong_2,
	qinglong_3
}
