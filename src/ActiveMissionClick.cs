/*
 * Handles clicks on the task screen's buttons and picks the action from the clicked object's own
 * name. A draw click is refused with a warning while the shared Lucky_drawManager.running flag is
 * set, and otherwise sends a lottery request. Reward and icon clicks use rewardid and jumpType,
 * which ActiveMissionManager.SetList writes into each task row it builds.
 */
using UnityEngine;

public class ActiveMissionClick : MonoBehaviour
{

	/// <summary>
	/// Row index set by ActiveMissionManager.SetList; it stays -1 on a button that no row has
	/// filled.
	/// </summary>
	public int rewardid = -1;
	/// <summary>
	/// Holds the row's taskIcon sprite name, which Jump_UI matches against its cases.
	/// </summary>
	public string jumpType = string.Empty;

	private void OnClick ()
	{
		// Switching on the object name lets one script serve every button; a name with no case
		// does nothing.
		string name = transform.name;
		switch (name) {
		case "draw":
			// The flag stays true while the draw animation runs, so clicks during a draw only show
			// the warning.
			if (Lucky_drawManager.running) {
				UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("huoyuedu_text_choujianging"), 2);					
			} else {
				_System.netWorld.SendQuestionScenceInfo ("Task.getLotteryReward", false, true);					
			}
			break;
		case "close":
			UISystemManager.uiManager.jump_to_ui (jump_type.MAIN, jump_from.None);
			break;
		case "reward":
			// SendMessage reaches Set_RewardShow only if the object three levels up carries
			// ActiveMissionManager; the row index tells it which task's rewards to show.
			transform.parent.parent.parent.SendMessage ("Set_RewardShow", rewardid);
			break;
		case "icon":
			Jump_UI ();
			break;
		default:
			break;
		}
	}

	private void Jump_UI ()
	{
		// Maps the stored sprite name to a screen. icon_zz and icon_sd both open FB, and icon_xyg
		// and icon_zcs both open ZCS. An unmatched or empty jumpType does nothing.
		switch (jumpType) {
		case "icon_wBoss": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ATV_WBOSS, jump_from.None);
			break;
		case "icon_lBoss": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ATW_LBOSS, jump_from.None); 
			break;
		case "icon_yq": 
			UISystemManager.uiManager.jump_to_ui (jump_type.JT_YQ, jump_from.None);
			break;
		case "icon_jtz": 
			UISystemManager.uiManager.jump_to_ui (jump_type.JT, jump_from.None);
			break;
		case "icon_js": 
			UISystemManager.uiManager.jump_to_ui (jump_type.JT_JS, jump_from.None);
			break;
		case "icon_qh": 
			UISystemManager.uiManager.jump_to_ui (jump_type.SBF_QH, jump_from.None);
			break;
		case "icon_lh": 
			UISystemManager.uiManager.jump_to_ui (jump_type.DJT_LH, jump_from.None);
			break;
		case "icon_py": 
			UISystemManager.uiManager.jump_to_ui (jump_type.DJT_PY, jump_from.None);
			break;
		case "icon_zz": 
			UISystemManager.uiManager.jump_to_ui (jump_type.FB, jump_from.None);
			break;
		case "icon_fm": 
			UISystemManager.uiManager.jump_to_ui (jump_type.SBF_FM, jump_from.None);
			break;
		case "icon_hc": 
			UISystemManager.uiManager.jump_to_ui (jump_type.YST_HC, jump_from.None);
			break;
		case "icon_sd": 
			UISystemManager.uiManager.jump_to_ui (jump_type.FB, jump_from.None);
			break;
		case "icon_ggzj": 
			UISystemManager.uiManager.jump_to_ui (jump_type.FB_GGZJ, jump_from.None);
			break;
		case "icon_lt": 
			UISystemManager.uiManager.jump_to_ui (jump_type.LT, jump_from.None);
			break;
		case "icon_xyg": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ZCS, jump_from.None);
			break;
		case "icon_zcs": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ZCS, jump_from.None);
			break;
		case "icon_qxzl": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ATV_QXZL, jump_from.None);
			break;
		case "icon_yz": 
			UISystemManager.uiManager.jump_to_ui (jump_type.YZ, jump_from.None);
			break;
		case "icon_scyd": 
			UISystemManager.uiManager.jump_to_ui (jump_type.ATV_SCYD, jump_from.None);
			break;
		case "icon_yxsl": 
			UISystemManager.uiManager.jump_to_ui (jump_type.FB_YXSL, jump_from.None);
			break;
		case "icon_qz": 
			UISystemManager.uiManager.jump_to_ui (jump_type.GD_FL, jump_from.None);
			break;
		case "icon_bz": 
			UISystemManager.uiManager.jump_to_ui (jump_type.GD_BZ, jump_from.None);
			break;
		case "icon_xx": 
			UISystemManager.uiManager.jump_to_ui (jump_type.GD_XX, jump_from.None);
			break;
		case "icon_xj": 
			UISystemManager.uiManager.jump_to_ui (jump_type.XJ_XJ, jump_from.None);
			break;
		case "icon_sj": 
			UISystemManager.uiManager.jump_to_ui (jump_type.XJ_SJ, jump_from.None);
			break;
		case "icon_hh": 
			UISystemManager.uiManager.jump_to_ui (jump_type.XJ_HH, jump_from.None);
			break;
		default:
			break;
		}
	}
}
