using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Taps on the constellation page (XingXiu_UI), by button name: a constellation of the chooser
/// asks for its page, "next"/"back" step to the neighbouring one, "dianxing" lights a star (or
/// challenges), "huanhua" switches to the previewed wing tier and "close" closes that preview;
/// "onekey", "show_all" and "showwing" flip their "gou" check mark (one-click upgrade, all node
/// bonuses shown, constellation wing shown). A star node shows its bonus window: id is the node
/// index, or the tier on "huanhua".
/// </summary>
public class XingxiuClick : MonoBehaviour
{
	public int id = -1;

	void Start()
	{
		if (transform.name == "showwing")
			transform.FindChild("gou").GetComponent<UISprite>().enabled = GameDate.showConstelWing;
	}

	void OnClick()
	{
		XingXiu_UI xingxiu = UISystemManager.uiManager.gdUI.get_xingxiu();
		switch (transform.name)
		{
			case "baihu":
			case "xuanwu":
			case "zhuque":
			case "qinglong":
				xingxiu.SendMessage("Set_BattleChooseShow", transform.name);
				break;
			case "next":
				xingxiu.Next_XingXiu(1);
				break;
			case "back":
				xingxiu.Next_XingXiu(-1);
				break;
			case "dianxing":
				xingxiu.SendMessage("DianXingEffect");
				break;
			case "huanhua":
				xingxiu.Set_Huanhua(id);
				break;
			case "close":
				xingxiu.close_show();
				UISystemManager.uiManager.set_enable(transform.parent, false);
				break;
			case "onekey":
				XingXiu_UI.onekey = Check();
				break;
			case "show_all":
				xingxiu.Show_all_effect(Check());
				break;
			case "showwing":
				SFSObject obj = new SFSObject();
				obj.PutBool("showConstelWing", Check());
				_System.netWorld.Sendqestion("Palace.setShowWing", obj);
				break;
			default:
				if (id != -1)
					xingxiu.Show_window(id);
				break;
		}
	}

	/// <summary>
	/// Flips the button's check mark and returns its new state.
	/// </summary>
	bool Check()
	{
		UISprite gou = transform.FindChild("gou").GetComponent<UISprite>();
		gou.enabled = !gou.enabled;
		return gou.enabled;
	}
}
