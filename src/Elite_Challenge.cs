/*
 * Fills the elite challenge panel from a server reply. It shows the description and a used/total
 * count, then fills one prefilled reward slot per reward id with the item's icon sprite and
 * quality-coloured name from the local tool table.
 */
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
public class Elite_Challenge : MonoBehaviour 
{
	[SerializeField]
	private UILabel info;
	
	[SerializeField]
	private UILabel times;
	
	[SerializeField]
	private Transform rewardList;
	
	void Start ()
	{
	}
	
	public void Set_ui(Sfs2X.Entities.Data.ISFSObject result)
	{
		string desc = result.GetUtfString("desc");
		Debug.LogWarning(result.GetInt("challgeneCount"));
		int challgeneCount = result.GetInt("challgeneCount");
		int totalCount = result.GetInt("totalCount");
		string[] rewardInfo = result.GetUtfStringArray("rewardList");
		int rewardInfoLength = rewardInfo.Length;
		
		// English text is scaled to 22 on x and y.
		if(MutliLanguage.getCurrentLanguage() == USER_LANGUAGE.ENGLISH)
		{
			info.transform.localScale = new Vector3(22 , 22 , 1);
		}
		
		info.text = desc;
		// For example, challgeneCount 3 and totalCount 5 show as 3/5.
		times.text = challgeneCount + "/" + totalCount;
		// Slots are taken by child index, so rewardList needs at least as many children as there
		// are reward ids, and each id must be a key in toolinfo.
		for (int i = 0; i < rewardInfoLength; i++)
		{
			Debug.Log(rewardInfo[i]);
			Transform reward = rewardList.GetChild(i);
			UISprite icon = reward.FindChild("icon").GetComponent<UISprite>();
			
			Tools temp = _System.dateBase.toolinfo[rewardInfo[i]];
			icon.spriteName = temp.tu_name;
			UILabel name = reward.FindChild("name").GetComponent<UILabel>();
			name.text = _System.pubElemt.GetQuali_Color(temp.quality) + temp.name;
			
			UISystemManager.uiManager.set_enable(rewardList.GetChild(i) , true , true);
		}
	}
}
