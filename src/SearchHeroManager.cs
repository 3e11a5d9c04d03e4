using UnityEngine;

/// <summary>
/// The search hero screen (UI/SearchHero) with three pages loaded from UI/SearchHero/: FindHero
/// (recruit), HeroEvolution and Combain. Each page asks the server for its own data when it starts.
/// uiname is the page shown.
/// </summary>
public class SearchHeroManager : MonoBehaviour
{
	public const string FIND_HERO = "FindHero";
	public const string HERO_EVOLUTION = "HeroEvolution";
	public const string COMBAIN = "Combain";

	public string uiname = string.Empty;

	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel jianghun;

	void Start()
	{
		resetmoney();
		// A jump to the evolution or combine page has already chosen a page before Start.
		if (uiname == string.Empty)
			ShowPage(FIND_HERO);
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

	void ShowPage(string pageName)
	{
		if (uiname == pageName)
			return;
		close_show();
		// Detached before Destroy, which waits for the frame's end, so only one page is found.
		foreach (string page in new string[] { FIND_HERO, HERO_EVOLUTION, COMBAIN })
		{
			Transform t = transform.FindChild(page);
			if (t == null)
				continue;
			t.parent = null;
			Destroy(t.gameObject);
		}
		UISystemManager.uiManager.GetLoadUI("SearchHero", transform, pageName);
		uiname = pageName;
	}
}
