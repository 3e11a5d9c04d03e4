/*
 * One click handler shared by the buttons of an FMManager screen, choosing what to do from the
 * clicked object's name. Eight ball objects show a message about their level, and only while their
 * sprite is enabled. Most other buttons call a method on mothen_tran or on the panel from
 * sbfUI.fm_ui() by name through SendMessage. zhufu_btn sends a Blacksmith.replaceBless request for
 * that panel's equip_id.
 */
using UnityEngine;
using System.Collections.Generic;

public class fmclick : MonoBehaviour {
	[SerializeField]
	FMManager mothen_tran;
    public fm_type type;
    /// <summary>
    /// Maps ball names to zero-based indices into FMManager.pre_level_value, so ball1 is 0 and
    /// ball8 is 7.
    /// </summary>
    static Dictionary<string, int> ballIndex = new Dictionary<string, int>{
        {"ball1",0},
        {"ball2",1},
        {"ball3",2},
        {"ball4",3},
        {"ball5",4},
        {"ball6",5},
        {"ball7",6},
        {"ball8",7},
    };
	void OnClick()
	{
		string str = this.transform.name;
		switch (str) {
		case "ball1":
			// A ball with a disabled sprite ignores the click.
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball2":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball3":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball4":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball5":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball6":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball7":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "ball8":
			if (this.transform.GetComponent<UISprite> ().enabled)
            {
                Set_mes(ballIndex[str]);
            }
			break;
		case "btn_fm":
			mothen_tran.SendMessage("FM_cost");
			break;
		case "btn_next":
			mothen_tran.SendMessage("next_equip");
			break;
		case "btn_prey":
			mothen_tran.SendMessage("prey_equip");
			break;
		case "zhufu_btn":
			zhufu_effect();
			break;
		case "zhufu_ui":
			UISystemManager.uiManager.sbfUI.fm_ui().SendMessage("set_zhufu_panel");
			break;
		case "close_zhufu":
			UISystemManager.uiManager.sbfUI.fm_ui().SendMessage("close_zhufu");
			break;
		case "onekey_fm":
			mothen_tran.SendMessage("OneKeyWarmShow");
			break;
		case "sure":
			// Hides the parent panel before starting the one-key action.
			UISystemManager.uiManager.set_enable(this.transform.parent,false,false);
			mothen_tran.SendMessage("OneKey_FM");
			break;
		case "back":
			UISystemManager.uiManager.set_enable(this.transform.parent,false,true);
			break;
		case "once_btn":
		case "ten_btn":
		case "max_btn":
            // The button's own name is passed as the argument, so SetOneKeyType receives
            // "once_btn", "ten_btn" or "max_btn".
            mothen_tran.SendMessage("SetOneKeyType", str);
			break;
		}
	}
	void zhufu_effect()
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
        sfsObject.PutInt("myToolId", UISystemManager.uiManager.sbfUI.fm_ui().equip_id);
		_System.netWorld.Sendqestion("Blacksmith.replaceBless", sfsObject);
	}
	/// <summary>
	/// The message label is filled first, so it is updated on every path. An open ball only shows a
	/// short warning. Type value 0 shows a warning naming the required quality. Any other type
	/// shows mes_box 100 units right of the ball at z = -10 and asks FMManager to time it.
	/// </summary>
	void Set_mes(int num)
	{
		UILabel label = mothen_tran.mes_box.FindChild("Label").GetComponent<UILabel>();
		label.text = mothen_tran.pre_level_value[num];
        if (type == fm_type.open)
        {
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("fengmo_text_ball_desc_hint_need_last_level"), 2);
            return;
        }
		if ((int)type == 0)
		{
			string num_str = num_tostring(num);
			UISystemManager.uiManager.Load_Tx_Warming(num_str, 2);
		}
		else
		{
			Vector3 v3 = this.transform.localPosition;
			mothen_tran.mes_box.localPosition = new Vector3(v3.x+100,v3.y,-10);
			UISystemManager.uiManager.set_enable(mothen_tran.mes_box,true,false);
			mothen_tran.SendMessage("Set_mes_time");
		}
        
	}
	/// <summary>
	/// Turns a ball index into the matching quality hint: 1, 2–3, 4–5, or 6–7. The last pair gets
	/// text only when GameDate.saga_Quality_open is set. Index 0 and any other value return an
	/// empty string, so ball1's warning has no text.
	/// </summary>
	string num_tostring(int num)
	{
		string str = string.Empty;
		switch (num) {
		case 1:
            str = MutliLanguage.GetText("fengmo_text_ball_desc_hint_need_quality1");
			break;
		case 2:
		case 3:
            str = MutliLanguage.GetText("fengmo_text_ball_desc_hint_need_quality2");
			break;
		case 4:
		case 5:
            str = MutliLanguage.GetText("fengmo_text_ball_desc_hint_need_quality3");
			break;
		case 6:
		case 7:
            if (GameDate.saga_Quality_open)
            {
                str = MutliLanguage.GetText("fengmo_text_ball_desc_hint_need_quality4");
            }
			break;
		}
		return str;
	}
}
