using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Buttons of the palace (Ground) screen, told apart by GameObject name: hero heads and bag
/// equipment of the generals page, salary, levy and rank-up buttons, and the formation save.
/// </summary>
public class GDClick : MonoBehaviour
{
	/// <summary>
	/// Bag equipment picked by the first tap; a second tap on it equips it.
	/// </summary>
	static int chooseToolId = -1;

	/// <summary>
	/// Hero id of a head, tool id of a bag slot; -1 when nothing is bound.
	/// </summary>
	int id = -1;

	public void SetId(int _id)
	{
		id = _id;
	}

	public void OnClick()
	{
		GDManager gd = UISystemManager.uiManager.gdUI;
		if (gd == null)
			return;
		switch (transform.name)
		{
			case "RoleHead":
				if (id == -1)
					return;
				transform.parent.parent.GetComponent<WJ_head_List>().Set_Head_Choose(transform);
				gd.ShowHero(id);
				chooseToolId = -1;
				break;
			case "RoleHead_b":
				ChooseEquip(gd);
				break;
			case "lingqu":
				_System.netWorld.SendQuestionScenceInfo("Palace.getSalaryReply");
				break;
			case "qiangzheng":
				Fenglu().More_Qiangzheng();
				break;
			case "QZ_YL":
			case "QZ_JH":
				Fenglu().SetType(transform.name);
				break;
			case "Shengguan_UI":
				UISystemManager.uiManager.GetLoadUI(gd.transform.name, gd.transform, "Shengguan_UI", false);
				_System.netWorld.SendQuestionScenceInfo("Palace.getPostionPage");
				break;
			case "Shengguan":
				_System.netWorld.SendQuestionScenceInfo("Palace.getUpgradeReply");
				break;
			case "black":
				// Shengguan_UI/_Shengguan_UI/black: closes the rank-up window.
				UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
				break;
			case "Save":
				gd.get_buzhen().SendMessage();
				break;
		}
	}

	/// <summary>
	/// The first tap marks the bag slot and shows the item's tip, a second tap on the same slot puts
	/// the equipment on the chosen hero.
	/// </summary>
	void ChooseEquip(GDManager gd)
	{
		if (id == -1)
			return;
		if (chooseToolId != id)
		{
			chooseToolId = id;
			transform.parent.parent.GetComponent<WJ_Bag_List_Manager>().Set_Bag_Choose(transform.localPosition);
			gd.ShowTip(id);
			return;
		}
		chooseToolId = -1;
		SFSObject obj = new SFSObject();
		obj.PutInt("heroId", gd.cur_hero_id);
		obj.PutInt("myToolId", id);
		_System.netWorld.Sendqestion("Palace.changeEquip", obj, false);
	}

	/// <summary>
	/// The salary page the button sits in.
	/// </summary>
	FengluUI Fenglu()
	{
		Transform t = transform;
		while (t.GetComponent<FengluUI>() == null)
			t = t.parent;
		return t.GetComponent<FengluUI>();
	}
}
