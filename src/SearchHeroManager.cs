using UnityEngine;

/// <summary>
/// The search hero screen (UI/SearchHero) with three pages loaded from UI/SearchHero/: FindHero
/// (recruit), HeroEvolution and Combain. Its TabManager_h tabs load them (the first one unless a
/// jump chose a page); each page asks the server for its own data when it starts.
/// </summary>
public class SearchHeroManager : MonoBehaviour
{
	public const string FIND_HERO = "FindHero";
	public const string HERO_EVOLUTION = "HeroEvolution";
	public const string COMBAIN = "Combain";

	static readonly string[] pages = { FIND_HERO, HERO_EVOLUTION, COMBAIN };

	/// <summary>
	/// The page shown; empty while there is none.
	/// </summary>
	public string uiname
	{
		get
		{
			Transform page = TabManager_h.FindPage(transform, pages);
			return page == null ? string.Empty : page.name;
		}
	}

	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel jianghun;

	void Start()
	{
		resetmoney();
	}

	public FindHeroManager findherimanager()
	{
		return transform.FindChild(FIND_HERO).GetComponent<FindHeroManager>();
	}

	public HeroEvolutionManager evolutionmanager()
	{
		return transform.FindChild(HERO_EVOLUTION).GetComponent<HeroEvolutionManager>();
	}

	public CombainManager Combainmanager()
	{
		return transform.FindChild(COMBAIN).GetComponent<CombainManager>();
	}

	public void resetmoney()
	{
		CMainData data = _System.gamedate.GetMainDate();
		gold.text = data.gold.ToString();
		assets.text = data.assets.ToString();
		jianghun.text = data.jianghun.ToString();
	}

	/// <summary>
	/// Removes the hero model the evolution page shows.
	/// </summary>
	public void close_show()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}

	public void Click_HeroEvolution()
	{
		ShowPage(HERO_EVOLUTION);
	}

	public void Click_Combain()
	{
		ShowPage(COMBAIN);
	}

	/// <summary>
	/// Removes the page shown and the hero model; a tab sends this before it loads its page.
	/// </summary>
	public void DeleteObject()
	{
		close_show();
		Transform page = TabManager_h.FindPage(transform, pages);
		if (page == null)
			return;
		// Detached before Destroy, which waits for the frame's end, so only the new page is found.
		page.parent = null;
		Destroy(page.gameObject);
	}

	void ShowPage(string pageName)
	{
		if (uiname == pageName)
			return;
		DeleteObject();
		UISystemManager.uiManager.GetLoadUI("SearchHero", transform, pageName);
	}
}
