using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hero hall (DJT) screen. Keeps the hero lists its sub-pages read (recruitable heroes, owned
/// heroes and their equipment) and swaps the sub-page shown under it.
/// </summary>
public class DJTManeger : MonoBehaviour
{
	/// <summary>
	/// Free soul refinings left today, as last sent by the server.
	/// </summary>
	public static int free_cost;

	/// <summary>
	/// Time of the last refine click, shared by the refine buttons as a debounce.
	/// </summary>
	public float click_wait;

	/// <summary>
	/// Name of the heritage hero-list popup, loaded as UI/DJT/ plus this name.
	/// </summary>
	public string ChuanchengList = "chuancheng_general_list";

	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel reputation;
	[SerializeField]
	private UILabel jianghun;

	// Sub-pages the tabs switch between; only one is shown at a time.
	static readonly string[] pages = { "Choose_general_UI", "LianHun_UI", "Chuancheng_UI", "PeiYang_UI", "ShenJiang_UI" };
	Transform cur_page;

	Dictionary<int, CHero> choose_list = new Dictionary<int, CHero>();
	Dictionary<int, CHero> have_list = new Dictionary<int, CHero>();
	Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();

	void Awake()
	{
		cur_page = FindPage();
	}

	void Start()
	{
		resetmoney();
	}

	/// <summary>
	/// A page loaded after DeleteObject becomes the current one at the end of the frame, so a
	/// page loaded just before DeleteObject (as the jumps do) is not the one deleted. The new page
	/// shows the lists kept here at once, as the tabs send no request for them.
	/// </summary>
	void LateUpdate()
	{
		if (cur_page != null)
			return;
		cur_page = FindPage();
		if (cur_page == null)
			return;
		cur_page.SendMessage("UpdateRoleDate", true, SendMessageOptions.DontRequireReceiver);
		cur_page.SendMessage("SetChooseList", choose_list, SendMessageOptions.DontRequireReceiver);
	}

	Transform FindPage()
	{
		return TabManager_h.FindPage(transform, pages);
	}

	/// <summary>
	/// Removes the sub-page currently shown.
	/// </summary>
	public void DeleteObject()
	{
		if (cur_page != null)
			UISystemManager.uiManager.DestroyResources(cur_page.gameObject);
		cur_page = null;
	}

	/// <summary>
	/// Removes the named child popup, e.g. the heritage hero list.
	/// </summary>
	public void DeleteObject(string _name)
	{
		Transform t = transform.FindChild(_name);
		if (t != null)
			UISystemManager.uiManager.DestroyResources(t.gameObject);
	}

	public void resetmoney()
	{
		CMainData md = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets, md.assets);
		_System.gamedate.SetMoney(gold, md.gold);
		_System.gamedate.SetMoney(reputation, md.reputation);
		_System.gamedate.SetMoney(jianghun, md.jianghun);
	}

	public ShenJiangManager godHero_ui()
	{
		return transform.FindChild("ShenJiang_UI").GetComponent<ShenJiangManager>();
	}

	public Transform GetChildChuancheng()
	{
		return transform.FindChild("Chuancheng_UI");
	}

	public Transform GetChildChoose()
	{
		return transform.FindChild("Choose_general_UI");
	}

	public Transform GetChildLianHun()
	{
		return transform.FindChild("LianHun_UI");
	}

	public string set_quality_icon(int quality)
	{
		return "icon_quality" + quality.ToString();
	}

	#region recruit list
	/// <summary>
	/// Keeps the recruitable heroes and hands them to the recruit page when it is open.
	/// </summary>
	public void SetChooseDate(Dictionary<int, CHero> _list)
	{
		choose_list = _list;
		ShowChooseList();
	}

	public CHero GetChooseCHero(int _id)
	{
		CHero hero;
		choose_list.TryGetValue(_id, out hero);
		return hero;
	}

	/// <summary>
	/// A recruited hero leaves the recruit list.
	/// </summary>
	public void RemoveChooseHero(CHero _hero)
	{
		choose_list.Remove(_hero.id);
		ShowChooseList();
	}

	void ShowChooseList()
	{
		Transform choose = GetChildChoose();
		if (choose != null)
			choose.gameObject.SendMessage("SetChooseList", choose_list, SendMessageOptions.DontRequireReceiver);
	}
	#endregion

	#region owned heroes
	public void SetLianHunDate(Dictionary<int, CHero> _list)
	{
		have_list = _list;
	}

	public Dictionary<int, CHero> GetHaveHeroList()
	{
		return have_list;
	}

	public CHero GetGenHave(int _id)
	{
		CHero hero;
		have_list.TryGetValue(_id, out hero);
		return hero;
	}

	public void set_equip_list(Dictionary<int, heroequip> _list)
	{
		equip_list = _list;
	}

	public heroequip getchoosec_heroequip(int _id)
	{
		heroequip equip;
		equip_list.TryGetValue(_id, out equip);
		return equip;
	}

	void ReplaceHave(CHero _hero)
	{
		if (have_list.ContainsKey(_hero.id))
			have_list[_hero.id] = _hero;
		_System.gamedate.ReplaceRoleHaveHeroList(_hero);
	}
	#endregion

	#region soul refining
	public void set_lianhun_free_times(int _times)
	{
		Transform lh = GetChildLianHun();
		if (lh != null)
			lh.GetComponent<LianHun>().set_free_cost(_times);
	}

	/// <summary>
	/// Stores the pending refine result on the hero, so reselecting it shows keep/replace again,
	/// and shows it on the refine page.
	/// </summary>
	public void SetChangValue(int _power, int _command, int _intel, int _id)
	{
		CHero hero = GetGenHave(_id);
		if (hero != null)
		{
			hero.changPower = _power;
			hero.changCommand = _command;
			hero.changIntelligence = _intel;
		}
		Transform lh = GetChildLianHun();
		if (lh != null)
			lh.GetComponent<LianHun>().SetChangValue(_power, _command, _intel, _id);
	}

	/// <summary>
	/// The confirmed hero replaces the old one; the refine page shows it if it is still chosen.
	/// </summary>
	public void ReplaceRoleDate_LianHun(CHero _hero)
	{
		ReplaceHave(_hero);
		Transform lh = GetChildLianHun();
		if (lh == null)
			return;
		LianHun page = lh.GetComponent<LianHun>();
		if (page.GetChooseId() == _hero.id)
			page.SetValue(_hero);
	}
	#endregion

	#region heritage
	/// <summary>
	/// Both heroes of a finished heritage replace the old ones and the heritage page starts over.
	/// </summary>
	public void ReplacRoleDate_Chuancheng(CHero _heroOld, CHero _heroHave)
	{
		ReplaceHave(_heroOld);
		ReplaceHave(_heroHave);
		Transform cc = GetChildChuancheng();
		if (cc != null)
			cc.GetComponent<ChuanchengManager>().Reset_UI();
	}
	#endregion

	#region role model
	public void ShowRoleMod(heroequip h)
	{
		ShowRoleMod(h, new Vector3(-338f, -55.53f, 0f), true);
	}

	/// <summary>
	/// Shows the hero model with its armour (slot 2) and weapon (slot 1). With des false the
	/// models already shown stay, so two heroes can stand side by side.
	/// </summary>
	public void ShowRoleMod(heroequip h, Vector3 pos, bool des)
	{
		string equip = string.Empty;
		string role_id = string.Empty;
		int awakeLevel = 0;
		Vector3 scal = new Vector3(0.9f, 0.9f, 0);
		if (h.equipments[2] != null)
			role_id = h.equipments[2].toolIndexName;
		if (h.equipments[1] != null)
		{
			equip = h.equipments[1].toolIndexName;
			awakeLevel = h.equipments[1].awakeLevel;
		}
		bool background = h.quality > 4;
		if (h.heroid == 0)
		{
			if (des)
				_System.battle.showRole.DestroyShoeRoleMod();
			_System.battle.showRole.SetHeroShow(_System.gamedate.GetMainDate().gender, h.type, role_id, equip,
				pos, scal, string.Empty, false, string.Empty, awakeLevel, background);
		}
		else
		{
			_System.battle.showRole.SetRoleShow(h.heroid, equip, pos, scal, des, awakeLevel, background);
		}
		_System.Instance.SetBattleCamera(true);
	}

	public void close_show()
	{
		_System.Instance.SetBattleCamera(false);
	}

	public void close_show(bool des_role)
	{
		if (des_role)
			_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}
	#endregion
}
