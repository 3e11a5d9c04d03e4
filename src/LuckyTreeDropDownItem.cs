/*
 * Carries a waterAble flag, a leftTime value and two dropDownItem lists, with no behaviour.
 */
using System.Collections.Generic;


public class LuckyTreeDropDownItem
{
	public bool waterAble;
	public int leftTime;
	public List<dropDownItem> dropDownList;
	public List<dropDownItem> newDropDownList;
}
