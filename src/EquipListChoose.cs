using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A choosable item list (BB_list, baoshi_list): cards under Panel, the first card being the
/// pattern, and a highlight that follows the chosen card. The cards' click scripts (SBFClick in
/// the blacksmith, YSTClick in the jade hall) call SetChooseRolePos; choose_item is the chosen card.
/// </summary>
public class EquipListChoose : MonoBehaviour
{
	public Transform choose_item;

	[SerializeField]
	private Transform choose;

	Transform Panel()
	{
		return transform.FindChild("Panel");
	}

	public void SetChooseRolePos(Transform tran)
	{
		choose_item = tran;
		choose.parent = tran;
		choose.localPosition = new Vector3(0, 0, -1);
		UISystemManager.uiManager.set_enable(choose, true, true);
	}

	/// <summary>
	/// Binds a card to an item id through whichever click script it carries.
	/// </summary>
	static void SetCardId(Transform card, int id)
	{
		SBFClick sbf = card.GetComponent<SBFClick>();
		if (sbf != null)
			sbf.SetId(id);
		else
			card.GetComponent<YSTClick>().SetId(id);
	}

	/// <summary>
	/// Fills one "Baoshi_role" card per jewel (click id = myToolId, icon, count), one card per
	/// fixed update so a long list does not stall a frame; the first card is chosen.
	/// </summary>
	public IEnumerator SetEquipCount_baoshi_cost(Dictionary<int, CitemInfo> _list)
	{
		deleterole();
		Transform panel = Panel();
		Transform copy = panel.GetChild(0);
		int i = 0;
		foreach (CitemInfo item in _list.Values)
		{
			Transform card = copy;
			if (i > 0)
			{
				GameObject go = Instantiate(copy.gameObject) as GameObject;
				card = go.transform;
				card.parent = panel;
				card.localScale = copy.localScale;
				card.localPosition = copy.localPosition;
				card.name = copy.name;
			}
			SetCardId(card, item.myToolId);
			UISprite icon = card.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
			icon.spriteName = _System.dateBase.toolinfo[item.toolIndexName].tu_name;
			icon.enabled = true;
			card.FindChild("num").GetComponent<UILabel>().text = item.count.ToString();
			i++;
			yield return new WaitForFixedUpdate();
		}
		panel.GetComponent<UIGrid>().repositionNow = true;
		if (i > 0)
			SetChooseRolePos(copy);
	}

	/// <summary>
	/// Empties the list: the pattern card is blanked and kept, the others and the choice go.
	/// </summary>
	public void deleterole()
	{
		// The highlight is taken back first so it is not destroyed with its card.
		choose.parent = transform;
		Transform panel = Panel();
		for (int j = panel.childCount - 1; j > 0; j--)
			Destroy(panel.GetChild(j).gameObject);
		Transform copy = panel.GetChild(0);
		SetCardId(copy, -1);
		copy.FindChild("equip").FindChild("equip").GetComponent<UISprite>().enabled = false;
		copy.FindChild("num").GetComponent<UILabel>().text = string.Empty;
		choose_item = null;
		UISystemManager.uiManager.set_enable(choose, false, true);
	}
}
