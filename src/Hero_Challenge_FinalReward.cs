/*
 * Shows the final result of a hero challenge run from the static result object, which Awake
 * renders immediately. It displays the best and current star totals, draws the current total with
 * digit sprites and shows a record icon when the current total reaches the best. Reward slots are
 * filled the same way as on the stage reward panel. Awake may also load a share button once.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class Hero_Challenge_FinalReward : MonoBehaviour {
	[SerializeField]
	private UISprite Numberhundreds;
	[SerializeField]
	private UISprite Numberdecade;
	[SerializeField]
	private UISprite Numberunit;
	[SerializeField]
	private UISprite Numberthounds;
	[SerializeField]
	private UISprite HighestIcon;
	[SerializeField]
	private UISprite Star;
	[SerializeField]
	private UILabel HighestLable;
	[SerializeField]
	private Transform reward_tip;
	[SerializeField]
	private Transform Reward;
	[SerializeField]
	private UIAtlas box_a;

	private static System.Collections.Generic.Dictionary<string , int> td = new System.Collections.Generic.Dictionary<string, int>{
		{"msg_common_text_jianghun",1},
		{"msg_common_text_reputation",2},
		{"msg_common_text_assets",3}
	};
	/// <summary>
	/// Static, so the data can be stored before this panel exists. Set_ui reads it and clears
	/// haveresult.
	/// </summary>
	public static ISFSObject result = new SFSObject ();
	public static bool haveresult = false;

	void Awake(){
		Set_ui ();
		// When ShareType is 2 and no share_btn exists under the UI manager, the button is loaded
		// and ShareType is reset to 0 so it loads only once.
		if (GameDate.ShareType ==  2 &&  UISystemManager.uiManager.transform.FindChild("share_btn") ==  null) {
			UISystemManager.uiManager.GetLoadWondows ("Common/share_btn" , 0 , 0);
			GameDate.ShareType = 0;
		}
	}

	public void Set_ui(){
		haveresult = false;
		int highestStar = result.GetInt ("f_maxStar");
		int curStar = result.GetInt ("f_totalStar");
		// Both totals are clamped to 0–999 to fit the three digits that SetNumberInfo draws.
		highestStar = Mathf.Clamp (highestStar , 0 , 999);
		curStar = Mathf.Clamp (curStar , 0 , 999);
		// The label shows the stored best total; a current total equal to or above it shows the
		// record icon.
		HighestLable.text = MutliLanguage.GetText ("hero_quest_text_history_max") + highestStar.ToString ();
		if (curStar >= highestStar) {
			HighestIcon.enabled = true;
			highestStar = curStar;
		} else {
			HighestIcon.enabled = false;
		}
		SetNumberInfo (curStar);
		Sfs2X.Entities.Data.ISFSArray result_ = result.GetSFSArray ("f_rewardList");
		int size = result_.Count;
		bool gold = result.GetBool ("haveGold") , box = result.GetBool ("haveChest");
		if(gold || box){
			UISystemManager.uiManager.set_enable (reward_tip , true , false);
		}
		
		Vector3 base_pos = Reward.localPosition;
		// The x position comes from CalculatePosition and replaces the current x rather than
		// offsetting it.
		Reward.localPosition = new Vector3(CalculatePosition(size), base_pos.y , base_pos.z);
		for(int i = 0 ; i < size ; i++){
			Transform aa = Reward.FindChild("reward" + (i + 1).ToString());
			Sfs2X.Entities.Data.ISFSObject key = result_.GetSFSObject(i);
			UISprite pic = aa.FindChild("icon").GetComponent<UISprite>();
			UILabel num = aa.FindChild("value").GetComponent<UILabel>();
			UILabel hint = aa.FindChild("hint").GetComponent<UILabel>();
			pic.enabled = num.enabled = true;
			string index = key.GetUtfString("toolIndexName");
			// Here count is read as an int, unlike the string read on the stage reward panel.
			string value = key.GetInt("count").ToString();
			num.text = "x" + value;
			bool atla = false , hin = false;
			
			switch(index)
			{
			case "gold" :
				hin = true;
				atla = false;
				break;
			case "assets" :
			case "jianghun" :
			case "reputation" :
				atla = false;
				break;
			default:
				atla = true;
				hin = true;
				break;
			}
			
			if(atla)
			{
				pic.atlas = box_a;
				Tools tool = _System.dateBase.toolinfo [index];
				pic.spriteName = tool.tu_name;
			}
			else
			{
				pic.spriteName = index;
			}
			
			// Resizes the sprite to its native pixel size, since icons may come from different
			// atlases.
			pic.MakePixelPerfect ();
			pic.enabled = true;
			Debug.Log ("rew--" + i + "  hint ::" + hin);
			hint.enabled = hin;
		}
	}

	//设置累计最高积分
	private void SetNumberInfo(int curstar){
		int uint_num = curstar % 10 ;
		int decale_num = curstar /10 % 10 ;
		int hundreds_num = curstar / 100 % 10 ;
		if (hundreds_num == 0) {
			Numberhundreds.enabled = false;
			if(decale_num == 0){
				Numberdecade.enabled = false;
				Numberunit.spriteName = "num"+uint_num.ToString() ;
				Numberunit.transform.localPosition = new Vector3(0 , 18 , 0);
			}else{
				Numberdecade.spriteName = "num"+decale_num.ToString();
				Numberunit.spriteName = "num"+uint_num.ToString() ;
				Numberdecade.transform.localPosition = new Vector3(-20 , 18 , 0);
				Numberunit.transform.localPosition = new Vector3(25 , 18 , 0);
			}
		}else{
			Numberhundreds.spriteName = "num"+hundreds_num.ToString();
			Numberdecade.spriteName = "num"+decale_num.ToString();
			Numberunit.spriteName = "num"+uint_num.ToString() ;
			Numberhundreds.transform.localPosition = new Vector3(-40 , 18 , 0);
			Numberdecade.transform.localPosition = new Vector3(5 , 18 , 0);
			Numberunit.transform.localPosition = new Vector3(50 , 18 , 0);
		}
		Star.transform.localPosition = new Vector3(Numberunit.transform.localPosition.x + 50,Numberunit.transform.localPosition.y , Numberunit.transform.localPosition.z);
	}
	
	/// <summary>
	/// A single reward sits at x = 2; otherwise the group moves 55 units left for each extra slot,
	/// so 4 rewards give -165.
	/// </summary>
	private int CalculatePosition(int count){
		if (count <= 1)
		{
			return 2;
		}else
		{
			return -55*(count - 1);
		}
	}
}
