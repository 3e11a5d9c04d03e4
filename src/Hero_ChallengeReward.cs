/*
 * Fills a reward panel from a server result. It shows the description, shows a tip when the result
 * carries gold or a chest, and fills one slot per entry of "rewardList". Slots are found by name
 * as reward1, reward2 and so on under reward, so the panel needs at least as many slots as
 * entries.
 */
using UnityEngine;

public class Hero_ChallengeReward : MonoBehaviour {
	[SerializeField]
	private UILabel info;
	[SerializeField]
	private Transform reward;
	[SerializeField]
	private UIAtlas box_a;
	[SerializeField]
	private Transform reward_tip;

	private static System.Collections.Generic.Dictionary<string , int> tb = new System.Collections.Generic.Dictionary<string, int>
	{
		{"msg_common_text_jianghun",1},
		{"msg_common_text_reputation",2},
		{"msg_common_text_assets",3}
	};

	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result){
		// The bracketed hex prefix is an NGUI colour tag applied to the description.
		info.text = "[6C6C6C]" + result.GetUtfString("desc");
		Sfs2X.Entities.Data.ISFSArray rewar = result.GetSFSArray ("rewardList");
		int size = rewar.Count;
		Vector3 base_pos = reward.localPosition;
		bool gold = result.GetBool ("haveGold") , box = result.GetBool ("haveChest");
		if(gold || box){
			UISystemManager.uiManager.set_enable (reward_tip , true , false);
		}
		// Moves the group left by 55 units for each reward beyond the first, relative to its
		// current position; for example, 3 rewards move it 110 units left.
		reward.localPosition = new Vector3(base_pos.x - 55 * (size - 1) , base_pos.y , base_pos.z);
		for(int i = 0 ; i < size ; i++){
			Transform aa = reward.FindChild("reward" + (i + 1).ToString());
			Sfs2X.Entities.Data.ISFSObject key = rewar.GetSFSObject(i);
			UISprite pic = aa.FindChild("icon").GetComponent<UISprite>();
			UILabel num = aa.FindChild("value").GetComponent<UILabel>();
			UILabel hint = aa.FindChild("hint").GetComponent<UILabel>();
			string index = key.GetUtfString("toolIndexName");
			string value = key.GetUtfString("count");
			num.text = "x" + value;
			bool atla = false , hin = false;

			// Gold keeps the current atlas and shows the hint. Assets, jianghun and reputation use
			// the index name itself as the sprite and show no hint. Any other name is looked up in
			// toolinfo, takes its sprite from the box_a atlas and shows the hint.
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
			
			pic.enabled = true;
			hint.enabled = hin;
		}
	}
}
