using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero compare screen (UI/Visit_Compare_UI): own heroes under Me, the friend's under Him,
/// each side with a hero list (Item_0, Item_1, ...) and four equipment slots of the chosen hero.
/// A clicked slot opens the EquipShow tooltip, which reads equip_save.
/// </summary>
public class VisitCompareManager : MonoBehaviour
{
	public class CompareHero
	{
		public int id;
		public string name;
		public string head;
		public int quality;
		public int level;
		/// <summary>
		/// Indexed by slot 1 to 4; an empty slot is null.
		/// </summary>
		public CitemInfo[] equipments = new CitemInfo[5];
	}

	public const string ITEM_PREP = "Item_";

	/// <summary>
	/// The item EquipShow shows.
	/// </summary>
	public CitemInfo equip_save;

	[SerializeField]
	private Transform me;
	[SerializeField]
	private Transform him;
	[SerializeField]
	private Transform chooseEquip;

	List<CompareHero> m_myHeros = new List<CompareHero>();
	List<CompareHero> m_hisHeros = new List<CompareHero>();
	int m_myChoose;
	int m_hisChoose;
	int m_friendUserId;
	int m_friendRoleId;

	List<CompareHero> ReadHeros(ISFSArray array)
	{
		List<CompareHero> list = new List<CompareHero>();
		foreach (ISFSObject o in array)
		{
			CompareHero h = new CompareHero();
			h.id = o.GetInt("heroId");
			h.name = o.GetUtfString("name");
			h.head = o.GetUtfString("head");
			h.quality = o.GetInt("quality");
			h.level = o.GetInt("level");
			ISFSObject gears = o.GetSFSObject("equipments");
			for (int i = 1; i < 5; i++)
			{
				if (gears.ContainsKey(i.ToString()))
					h.equipments[i] = _System.netWorld.getb_item(gears.GetSFSObject(i.ToString()));
			}
			list.Add(h);
		}
		return list;
	}

	public void SetDataFromSfs(ISFSObject result)
	{
		m_friendUserId = result.GetInt("friendUserId");
		m_friendRoleId = result.GetInt("friendRoleId");
		m_myHeros = ReadHeros(result.GetSFSArray("myHeroList"));
		m_hisHeros = ReadHeros(result.GetSFSArray("friendHeroList"));
		m_myChoose = 0;
		m_hisChoose = 0;
	}

	public void UpdateShowData()
	{
		FillList(me, m_myHeros);
		FillList(him, m_hisHeros);
		ShowHero(me, m_myHeros, m_myChoose);
		ShowHero(him, m_hisHeros, m_hisChoose);
	}

	void FillList(Transform side, List<CompareHero> heros)
	{
		Transform list = side.FindChild("List");
		for (int i = list.childCount - 1; i >= 0; i--)
			Destroy(list.GetChild(i).gameObject);
		GameObject itemObj = Resources.Load("UI/Visit_Compare_UI/HeroItem") as GameObject;
		for (int i = 0; i < heros.Count; i++)
		{
			GameObject go = Instantiate(itemObj) as GameObject;
			Transform t = go.transform;
			go.name = ITEM_PREP + i;
			t.parent = list;
			t.localPosition = itemObj.transform.localPosition;
			t.localScale = itemObj.transform.localScale;
			t.name = go.name;
			t.FindChild("head").GetComponent<UISprite>().spriteName = heros[i].id != 0 ? heros[i].head : _System.pubElemt.GetHeadName(System.Convert.ToInt32(heros[i].head));
		}
		list.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Writes the chosen hero's name, level and equipment icons on its side.
	/// </summary>
	void ShowHero(Transform side, List<CompareHero> heros, int index)
	{
		if (index >= heros.Count)
			return;
		CompareHero h = heros[index];
		side.FindChild("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color(h.quality) + (h.id == 0 ? MutliLanguage.GetText("hero_name_own") : h.name);
		side.FindChild("level").GetComponent<UILabel>().text = "Lv" + h.level;
		for (int i = 1; i < 5; i++)
		{
			UISprite icon = side.FindChild("equip" + i).FindChild("icon").GetComponent<UISprite>();
			icon.enabled = h.equipments[i] != null;
			if (h.equipments[i] != null)
				icon.spriteName = _System.dateBase.toolinfo[h.equipments[i].toolIndexName].tu_name;
		}
	}

	public void ClickItem(int index, bool isMe)
	{
		if (isMe)
		{
			m_myChoose = index;
			ShowHero(me, m_myHeros, index);
		}
		else
		{
			m_hisChoose = index;
			ShowHero(him, m_hisHeros, index);
		}
	}

	/// <summary>
	/// Shows the tooltip of the item in slot (1 to 4) of the chosen hero on that side; an empty
	/// slot or an open tooltip does nothing.
	/// </summary>
	public void ClickEquipment(int slot, bool isMe, Transform tran)
	{
		if (equip_save != null)
			return;
		List<CompareHero> heros = isMe ? m_myHeros : m_hisHeros;
		int index = isMe ? m_myChoose : m_hisChoose;
		if (index >= heros.Count || heros[index].equipments[slot] == null)
			return;
		equip_save = heros[index].equipments[slot];
		chooseEquip.parent = tran;
		chooseEquip.localPosition = new Vector3(0, 0, -1);
		UISystemManager.uiManager.set_enable(chooseEquip, true, true);
		// EquipShow fills itself from equip_save when it wakes.
		UISystemManager.uiManager.GetLoadUI("Visit_Compare_UI", transform, "EquipShow");
	}

	/// <summary>
	/// Called by EquipShow when its tooltip ends.
	/// </summary>
	public void ResetChooseState()
	{
		UISystemManager.uiManager.set_enable(chooseEquip, false, true);
	}

	/// <summary>
	/// Goes back to the visited friend's town.
	/// </summary>
	public void ClickClose()
	{
		SFSObject param = new SFSObject();
		param.PutInt("friendRoleId", m_friendRoleId);
		param.PutInt("friendUserId", m_friendUserId);
		_System.netWorld.Sendqestion("Friend.visitFriend", param, false);
		UISystemManager.uiManager.DestroyResources(gameObject);
	}
}
