/*
 * Shows the rewards tied to the appraisal reward request. Awake sets the tip text and sends
 * User.getAppraiseRewInfo to the server, and SetInfo then lays out one cell for each entry of the
 * reply's rews array. The template item is reused for the first reward and cloned for the rest.
 * Gold, assets, jianghun, reputation and ration use the starpresent atlas and a localized label;
 * any other name is looked up in the tool table. The UIGrid on reward repositions the cells at the
 * end.
 */
using UnityEngine;
using System.Collections.Generic;

public class Star_Present : MonoBehaviour {
	#region 属性
		[SerializeField]
		private Transform reward;
		[SerializeField]
		private Transform item;
		[SerializeField] 
		private UILabel info;
		[SerializeField]
		private UIAtlas tools; 
		[SerializeField]
		private UIAtlas starpresent;	
		private static Dictionary<string,int> zg;
	#endregion

	void Awake()
	{
		info.text=MutliLanguage.GetText("star_tip3");
		_System.netWorld.SendQuestionScenceInfo("User.getAppraiseRewInfo",false,true);	
	}


	#region	方法
	public void SetInfo(Sfs2X.Entities.Data.ISFSObject result)
	{
		Sfs2X.Entities.Data.ISFSArray array = result.GetSFSArray("rews");
		int num = array.Size();
		Debug.Log(num); 
		// Shifts the row left by 50 for each extra reward to centre it; 3 rewards put it at x =
		// -100.
		reward.localPosition = new Vector3(-50*(num-1),-14.6f,-1f);
		for(int i=0;i<num;i++)
		{
			Transform item_child;
			if(i>0)
			{
				GameObject item1 = (GameObject)GameObject.Instantiate(item.gameObject);
				item_child = item1.transform;
				// Clones take the template's parent and scale.
				item_child.parent=item.parent;
				item_child.localScale=item.localScale;
			}else
			{
				item_child = item;
				// Instantiate copies the template's current state, and i = 0 runs first, so every
				// clone starts with its icon enabled.
				item_child.FindChild("icon").GetComponent<UISprite>().enabled = true;
			}
			Sfs2X.Entities.Data.ISFSObject data = array.GetSFSObject(i);
			string indexname = data.GetUtfString("toolIndexName");
			UISprite icon = item_child.FindChild("icon").GetComponent<UISprite>();
			UILabel num_l = item_child.FindChild("num").GetComponent<UILabel>();
			Debug.Log(indexname);
			switch(indexname)
			{
				case "gold":
				icon.atlas = starpresent;
				icon.spriteName= indexname;
				num_l.text = MutliLanguage.GetText("comm_money_gold");
				break;
				case "assets":
				icon.atlas = starpresent;
				icon.spriteName= indexname;
				num_l.text = MutliLanguage.GetText("comm_money_assets");
				break;
				case "jianghun":
				icon.atlas = starpresent;
				icon.spriteName= indexname;
				num_l.text = MutliLanguage.GetText("comm_money_jianghun");
				break;
				case "reputation":
				icon.atlas = starpresent;
				icon.spriteName= indexname;
				num_l.text = MutliLanguage.GetText("comm_money_reputation");
				break;
				case "ration":
				icon.atlas = starpresent;
				icon.spriteName= indexname;
				num_l.text = MutliLanguage.GetText("comm_junliang");
				break;
				// Any other name must exist in toolinfo, which supplies both the sprite and the
				// display name.
				default:
				Tools tool =_System.dateBase.toolinfo[indexname];
				icon.atlas = tools;
				icon.spriteName= tool.tu_name;

				num_l.text = tool.name;
				break;

			}
			// Appends the count, so gold with a toolCount of 500 shows its label followed by
			// "*500".
			num_l.text = num_l.text + "*" + data.GetInt("toolCount");
		}
		reward.GetComponent<UIGrid>().Reposition();
	}
	#endregion
}
