/*
 * Fills the beast challenge info panel with the description, the challenge count as "count/total"
 * and one row per reward. For each reward, it looks up the item in toolinfo by index name to get
 * the icon and a quality-coloured name, then enables the row. rewardList needs at least as many
 * children as there are rewards.
 */
using UnityEngine;

public class Monster_Challenge : MonoBehaviour {
	[SerializeField]
	private UILabel info;
	[SerializeField]
	private UILabel times;
	[SerializeField]
	private Transform rewardList;

	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result){
		string desc = result.GetUtfString ("desc");
		int challgeneCount = result.GetInt ("challgeneCount");
		int totalCount = result.GetInt ("totalCount");
		Sfs2X.Entities.Data.ISFSArray rewards = result.GetSFSArray ("rewards");
		int size = rewards.Count;
		info.text = desc;
		times.text = challgeneCount + "/" + totalCount;
		for (int i = 0; i < size; i++) {
			Transform tra = rewardList.GetChild(i);
			UISprite icon = tra.FindChild("icon").GetComponent<UISprite>();
			Tools tool = _System.dateBase.toolinfo[rewards.GetSFSObject(i).GetUtfString("toolIndexName")];
			icon.spriteName = tool.tu_name;
			UILabel name = tra.FindChild("name").GetComponent<UILabel>();
			name.text = _System.pubElemt.GetQuali_Color (tool.quality) + tool.name;
			UISystemManager.uiManager.set_enable (rewardList.GetChild(i) , true , true);
		}
	}
}
