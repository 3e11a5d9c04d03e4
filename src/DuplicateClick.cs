using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The buttons of the campaign screen, chosen by GameObject name: a city of the map (named by its
/// city id) opens its stages (InnerCity) and asks for the city page; the challenge entry opens its
/// panel, whose buttons open the hero, elite and beast challenges; the hero dungeons and fire
/// mountain entries open their screens; Close and Back go back to the main city. On the hero dungeons
/// screen an item_N picks that hero, OneClick toggles the batch mode and HeroAttack attacks.
/// </summary>
public class DuplicateClick : MonoBehaviour
{
	public void OnClick()
	{
		UIManager ui = UISystemManager.uiManager;
		switch (transform.name)
		{
		case "Close":
		case "Back":
			_System.netWorld.SendQuestionScenceInfo("User.mainData");
			break;
		case "Challenge":
			ui.duplicate.SetChallageP();
			break;
		case "HeroChallenge":
			ui.jump_to_ui(jump_type.FB_YXSL);
			break;
		case "EliteChallenge":
			_System.netWorld.SendQuestionScenceInfo("EliteQuest.getMainData", false, true);
			break;
		case "MonsterChallenge":
			_System.netWorld.SendQuestionScenceInfo("BeastQuest.getMainData", false, true);
			break;
		case "HeroDungeons":
			ui.jump_to_ui(jump_type.FB_GGZJ);
			break;
		case "HeroAttack":
			ui.heroDungeons.ClickAttack();
			break;
		case "OneClick":
			ui.heroDungeons.ClickOneClick();
			break;
		case "FireHill":
			UIManager.CreateAssestUnique("UI/Duplicate/FireHillFight", "FireHillFight", ui.transform, GameLayer.UI);
			break;
		default:
			if (transform.name.StartsWith("item_"))
			{
				ui.heroDungeons.ClickItem(transform.name);
				return;
			}
			int id;
			if (!int.TryParse(transform.name, out id))
				return;
			Duplicate.ClickChengID = id;
			ui.GetJumpLoadUI("Duplicate", ui.duplicate.transform, "InnerCity");
			SFSObject obj = new SFSObject();
			obj.PutInt("mainid", id);
			_System.netWorld.Sendqestion("Dungeons.getStrongHoldPage", obj, false);
			break;
		}
	}
}
