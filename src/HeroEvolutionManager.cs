using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The hero evolution page (SearchHero/HeroEvolution, reached through
/// SearchHeroManager.evolutionmanager()). A hero is picked from Evolution_general_list, hero souls
/// of a chosen quality are listed as RoleHead items, up to five go into the cailiao slots, and
/// btn_evolution sends them to upgrade the hero's growth. Every button is a HeroEvolutionClick.
/// </summary>
public class HeroEvolutionManager : MonoBehaviour
{
	[SerializeField]
	private HeroEvolutionClick[] cailiao;
	[SerializeField]
	private Transform soulList;
	[SerializeField]
	private Transform skillWindow;
	[SerializeField]
	private Transform btnEvolution;
	[SerializeField]
	private UILabel heroName;
	[SerializeField]
	private UILabel growInfo;
	[SerializeField]
	private Vector3 showPos = new Vector3(-202, -85.7f, 0f);
	[SerializeField]
	private Vector3 showScale = new Vector3(0.9f, 0.9f, 0);

	int m_heroId = -1;
	int m_quality;
	int m_skillId;
	string m_weapon;
	int m_awakeLevel;
	bool m_showHalo;
	int m_soulQuality = 1;

	void Start()
	{
		SetAutoEvolution();
	}

	/// <summary>
	/// A hero picked from the list: its growth is asked for here, its look by the list item.
	/// </summary>
	public void ChoseHero(int id, int quality, int skillid)
	{
		m_heroId = id;
		m_quality = quality;
		m_skillId = skillid;
		ClearCailiao();
		SFSObject param = new SFSObject();
		param.PutInt("heroId", id);
		_System.netWorld.Sendqestion("HeroSoul.getHeroGrowthInfo", param, false);
	}

	/// <summary>
	/// Reply to HeroSoul.getHeroEquipmentInfo for the chosen hero: its name and look.
	/// </summary>
	public void SetShowInfo(ISFSObject result)
	{
		heroName.text = _System.pubElemt.GetQuali_Color(m_quality) + result.GetUtfString("name");
		ISFSObject gears = result.GetSFSObject("equipments");
		m_weapon = null;
		m_awakeLevel = 0;
		if (gears.ContainsKey("1"))
		{
			m_weapon = gears.GetSFSObject("1").GetUtfString("toolIndexName");
			m_awakeLevel = gears.GetSFSObject("1").GetInt("awakenLevel");
		}
		ShowModel();
	}

	public void SetHeroGrowInfo(ISFSObject result, bool upgraded)
	{
		growInfo.text = result.GetInt("growth") + "/" + result.GetInt("maxGrowth");
		if (upgraded)
			_System.music_manager.Play_effect(music_name.Evolution);
	}

	public void SetEvolutionResult(ISFSObject result)
	{
		if (result.ContainsKey("msg"))
			UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("msg"), 1);
		ClearCailiao();
		SetHeroGrowInfo(result, true);
		// The used souls are gone, so the list of the same quality is asked for again.
		ChangeSoulLevel(m_soulQuality);
	}

	public void SetGeneralList(Dictionary<int, CHero> list)
	{
		transform.FindChild("Evolution_general_list").GetComponent<Evolution_general_list>().SetList(list);
	}

	public void ChangeSoulLevel(int quality)
	{
		m_soulQuality = quality;
		SFSObject param = new SFSObject();
		param.PutInt("requestQuality", quality);
		_System.netWorld.Sendqestion("HeroSoul.getWuhunList", param, false);
	}

	/// <summary>
	/// One RoleHead per soul, carrying its tool id and how many are left to put into slots.
	/// </summary>
	public void SetSoulList(Dictionary<int, CitemInfo> souls, int quality)
	{
		// Slots point at heads of the old list, so they are emptied with it.
		ClearCailiao();
		SetAutoEvolution();
		for (int i = soulList.childCount - 1; i >= 0; i--)
			Destroy(soulList.GetChild(i).gameObject);
		GameObject res = Resources.Load("UI/SearchHero/RoleHead") as GameObject;
		foreach (CitemInfo soul in souls.Values)
		{
			GameObject go = Instantiate(res) as GameObject;
			Transform t = go.transform;
			t.parent = soulList;
			t.localScale = res.transform.localScale;
			t.localPosition = res.transform.localPosition;
			t.name = res.name;
			HeroEvolutionClick click = t.GetComponent<HeroEvolutionClick>();
			click.id = soul.myToolId;
			click.SetMyToolId(soul.myToolId);
			click.soulcount = soul.count;
			t.FindChild("head").GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[soul.toolIndexName].tu_name;
			t.FindChild("num").GetComponent<UILabel>().text = soul.count.ToString();
		}
		soulList.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Moves one soul of the clicked head into the first empty slot.
	/// </summary>
	public void SetCailiao(Transform head, int id, int soulcount)
	{
		if (soulcount <= 0)
			return;
		foreach (HeroEvolutionClick slot in cailiao)
		{
			if (slot.id != -1)
				continue;
			HeroEvolutionClick source = head.GetComponent<HeroEvolutionClick>();
			slot.id = id;
			slot.SetMyToolId(source.GetMyToolId());
			slot.SetCailiaoParent(head);
			UISprite slotHead = slot.transform.FindChild("head").FindChild("head").GetComponent<UISprite>();
			slotHead.spriteName = head.FindChild("head").GetComponent<UISprite>().spriteName;
			slotHead.enabled = true;
			slot.transform.FindChild("head").FindChild("soul").GetComponent<UISprite>().enabled = true;
			source.soulcount--;
			head.FindChild("num").GetComponent<UILabel>().text = source.soulcount.ToString();
			// An empty head is dimmed; RemoveCailiao turns it white again.
			if (source.soulcount == 0)
				head.FindChild("head").GetComponent<UISprite>().color = Color.gray;
			SetAutoEvolution();
			return;
		}
	}

	/// <summary>
	/// The evolution button works once a hero is chosen and a slot holds a soul.
	/// </summary>
	public void SetAutoEvolution()
	{
		btnEvolution.GetComponent<BoxCollider>().enabled = m_heroId != -1 && SlotToolIds().Count > 0;
	}

	public void EvolutionMotion()
	{
		List<int> ids = SlotToolIds();
		if (m_heroId == -1 || ids.Count == 0)
			return;
		SFSObject param = new SFSObject();
		param.PutInt("heroId", m_heroId);
		param.PutIntArray("myToolIds", ids.ToArray());
		_System.netWorld.Sendqestion("HeroSoul.upgradeHeroGrowth", param, false);
	}

	public void ShowSkill()
	{
		if (m_heroId == -1)
			return;
		UISystemManager.uiManager.set_enable(skillWindow, true, true);
		skillWindow.FindChild("des").GetComponent<UILabel>().text = _System.dateBase.skillInfo[m_skillId].des;
	}

	/// <summary>
	/// The halo button switches the quality halo of the shown model.
	/// </summary>
	public IEnumerator ShowRoleMod()
	{
		m_showHalo = !m_showHalo;
		_System.battle.showRole.DestroyShoeRoleMod();
		yield return null;
		ShowModel();
	}

	void ShowModel()
	{
		if (m_heroId <= 0)
			return;
		_System.battle.showRole.SetRoleShow(m_heroId, m_weapon, showPos, showScale, m_awakeLevel, m_showHalo && m_quality > 4);
		_System.Instance.SetBattleCamera(true);
	}

	List<int> SlotToolIds()
	{
		List<int> ids = new List<int>();
		foreach (HeroEvolutionClick slot in cailiao)
		{
			if (slot.id != -1)
				ids.Add(slot.GetMyToolId());
		}
		return ids;
	}

	void ClearCailiao()
	{
		foreach (HeroEvolutionClick slot in cailiao)
		{
			slot.id = -1;
			slot.SetMyToolId(-1);
			slot.transform.FindChild("head").FindChild("head").GetComponent<UISprite>().enabled = false;
			slot.transform.FindChild("head").FindChild("soul").GetComponent<UISprite>().enabled = false;
		}
	}
}
