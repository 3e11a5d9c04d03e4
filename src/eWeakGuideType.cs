/// <summary>
/// Numbered guide kinds start at 1, so the default zero matches no member.
/// </summary>
public enum eWeakGuideType
{
	eWeak_0 = 1,
	eWeak_1,
	eWeak_2,
	eWeak_3,
	eWeak_4,
	eWeak_5,
	eWeak_6,
	eWeak_7,
	eWeak_8,
	eWeak_9,
	eWeak_10,
	eWeak_11,
	eWeak_12,
	eWeak_13,
	eWeak_14,
	eWeak_15,
	eWeak_16,
	eWeak_17
}
