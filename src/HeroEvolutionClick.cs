/*
 * Handles clicks for many widgets on the hero evolution screen and picks its action from the
 * GameObject's name. Most clicks are forwarded to the evolution manager reached through
 * UISystemManager. Each instance also carries data set from outside (hero id, tool id, quality,
 * skill id and a soul count), which those calls read. Material slots named "cailiao1" to
 * "cailiao5" keep a link to their source head through SetCailiaoParent, so removing a material
 * adds one back to that head's count.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class HeroEvolutionClick : MonoBehaviour {

	/// <summary>
	/// A value of -1 marks an empty material slot, and RemoveCailiao does nothing for it.
	/// </summary>
	public int id = -1 ;

	private int my_toolid = -1 ;
	/// <summary>
	/// On a source head, this is the number shown in its "num" label. It is passed to SetCailiao,
	/// and RemoveCailiao adds one to it.
	/// </summary>
	public int soulcount = 0;
	public void SetMyToolId(int toolid)
	{
		my_toolid = toolid ;
	}
	public int GetMyToolId()
	{
		return my_toolid ;
	}

	Transform cailiaoparent;

	int generalquality=1;
	public void SetQuality(int quality)
	{
		generalquality=quality;
	}
	public int GetQuality()
	{	
		return generalquality;
	}
	private int skillid;
	public void SetSkillId(int _skillid)
	{	
		skillid=_skillid;
	}
	public int GetSkillid()
	{
		return skillid;
	}
	void OnClick()
	{
		switch (gameObject.name) {
		case "skill":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().ShowSkill();
			break;
		case "btn_evolution":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().EvolutionMotion();
			break;
		case "close_skill":
			UISystemManager.uiManager.set_enable(transform.parent.parent,false,true);
			break;
		case "RoleHead":
		// Cloned widgets match too, because Instantiate appends "(Clone)" to the name.
		case "RoleHead(Clone)":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().SetCailiao(transform,id,soulcount);
			break;
		case "cailiao1":
		case "cailiao2":
		case "cailiao3":
		case "cailiao4":
		case "cailiao5":
			RemoveCailiao();
			break;
		case "lv1":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().ChangeSoulLevel(1);
			break;
		case "lv2":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().ChangeSoulLevel(2);
			break;
		case "lv3":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().ChangeSoulLevel(3);
			break;
		case "lv4":
			UISystemManager.uiManager.searchheroUI.evolutionmanager().ChangeSoulLevel(4);
			break;
		case "general":
			UISystemManager.uiManager.GetLoadUI("SearchHero",UISystemManager.uiManager.searchheroUI.evolutionmanager().transform,"Evolution_general_list",false);
			break;
		case "back":
			// Destroys the panel three levels up from this button.
			Destroy(transform.parent.parent.parent.gameObject);
			break;
		case "Role":
		case "Role(Clone)":
			SetChooseHero();
			break;
		case "halo":
			StartCoroutine( UISystemManager.uiManager.searchheroUI.evolutionmanager().ShowRoleMod());
			break;
		case "showBg":
			UISystemManager.uiManager.set_enable(transform.parent,false,true);
			UISystemManager.uiManager.searchheroUI.close_show();
			break;
		}
	}

	/// <summary>
	/// Hands the id, quality and skill id to the manager, requests that hero's equipment info, then
	/// destroys the list four levels up.
	/// </summary>
	void SetChooseHero()
	{

		UISystemManager.uiManager.searchheroUI.evolutionmanager().ChoseHero (id, generalquality,skillid);
		SFSObject so = new SFSObject ();
		so.PutInt ("heroId", id);
		_System.netWorld.Sendqestion("HeroSoul.getHeroEquipmentInfo",so,false);
		Destroy (transform.parent.parent.parent.parent.gameObject);
		
	}

	public void SetCailiaoParent(Transform tran)
	{
		cailiaoparent = tran;
	}
	void RemoveCailiao()
	{

		// Clears both ids so the slot reads as empty and hides its head and soul sprites before
		// updating the source head.
		if (id != -1) {
			id = -1;
			my_toolid=-1;
			Transform current=transform;
			UISprite heads=(current.FindChild ("head").FindChild("head")as Transform).GetComponent<UISprite>();
			UISprite color=(current.FindChild ("head").FindChild("soul")as Transform).GetComponent<UISprite>();
			heads.enabled=false;
			color.enabled=false;
			current=cailiaoparent;
			HeroEvolutionClick michen=current.GetComponent<HeroEvolutionClick>();
			int soul=michen.soulcount;
			// If the source count was 0, its head is tinted back to white. The count then rises,
			// for example from 0 to 1 with the label "1", and SetAutoEvolution recomputes the
			// selection.
			if(soul==0){
				(current.FindChild("head")as Transform).GetComponent<UISprite>().color=Color.white;
			}
			michen.soulcount++;
			(current.FindChild("num")as Transform).GetComponent<UILabel>().text=michen.soulcount.ToString();
			UISystemManager.uiManager.searchheroUI.evolutionmanager().SetAutoEvolution();
		}
	}

}
