/*
 * Shows three hero choices from a server reply and sends the chosen one back. Set_ui writes each
 * hero id into its slot's Elite_ChallengeClick and loads a portrait from Resources. SetChooseHero
 * records the pick and highlights that slot with a scale tween. SendChooseHero then sends the
 * pick, or shows a warning if nothing has been picked.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class Elite_ChallengeChoose : MonoBehaviour 
{
	[SerializeField]
	private Transform[] ChooseHero;
	
	[SerializeField]
	private UILabel info;
	
	/// <summary>
	/// -1 means nothing has been chosen; otherwise this holds the slot index plus one, not a hero
	/// id.
	/// </summary>
	public int chooseId = -1;
	
	void Start () 
	{
	}
	
	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result)
	{
		int[] heroIds = result.GetIntArray("heroList");
		UIManager.debug_object(result);
		info.text = result.GetUtfString("desc");

		// Exactly three slots are filled, so heroList and ChooseHero must each have at least three
		// entries.
		for (int i = 0; i < 3; i++)
		{
			Transform hero = ChooseHero[i];			
			UITexture mod = hero.FindChild ("mod").GetComponent<UITexture>();
			UILabel name = hero.FindChild("name").GetComponent<UILabel>();
			
			int heroId = heroIds[i];
			ChooseHero[i].GetComponent<Elite_ChallengeClick>().id = heroId;
				
			RoleInfo r = _System.dateBase.roleInfo[heroId];
			name.text = r.name;
			
			// Portraits load from General_show under the mapped head name and are assigned to the
			// slot's material.
			mod.material.mainTexture = Resources.Load("General_show/" + name_change(r.headName)) as Texture2D;
			mod.enabled = true;
		}
	}

	/// <summary>
	/// Strips the ex suffix for the listed head names only; for example, zhangfeiex becomes
	/// zhangfei. Any other name, including other names ending in ex, passes through unchanged.
	/// </summary>
	private string name_change(string oldname)
    {
        switch (oldname)
        {
            case "huatuoex":
                return "huatuo";
			case "ganningex":
                return "ganning";
			case "zhoutaiex":
                return "zhoutai";
			case "huanggaiex":
                return "huanggai";
			case "xuhuangex":
                return "xuhuang";
			case "zhangheex":
                return "zhanghe";
			case "lingtongex":
				return "lingtong";
			case "zhangfeiex":
                return "zhangfei";
			case "pangtongex":
                return "pangtong";
			case "xiahouyuanex":
                return "xiahouyuan";
			case "xunyuex":
				return "xunyu";
            default:
                return oldname;
        }

    }

	public void SendChooseHero()
	{
		if (chooseId == -1)
		{
			string warm = MutliLanguage.GetText("Elite_Challenge_Warmming1");
			UISystemManager.uiManager.Load_Tx_Warming(warm,2);
			return;
		}
		SFSObject sfs = new SFSObject();
		// The value sent is the slot number, 1 to 3.
		sfs.PutInt("type", chooseId);
		_System.netWorld.Sendqestion("EliteQuest.chooseHero" , sfs , false);
	}
	
	public void SetChooseHero(int num)
	{
		Transform hero = ChooseHero[num];
		
		chooseId = num + 1;
		// Every slot's tween is switched off and its scale reset first, so only the chosen slot
		// stays highlighted.
		for (int i = 0; i < 3; i++)
		{
			ChooseHero[i].GetComponent<TweenScale>().enabled = false;
			ChooseHero[i].localScale = Vector3.one;
		}
		ChooseHero[num].GetComponent<TweenScale>().enabled = true;
	}
}
