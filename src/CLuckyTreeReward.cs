/*
 * Builds the reward grid for the lucky tree by cloning the `child` template once per reward under
 * this object. Each clone is placed in a two-column layout and gets an icon and a count. The title
 * then shows one of two localized texts, depending on `isCur`.
 */
using Sfs2X;
using Sfs2X.Controllers;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Requests;
using UnityEngine;

public class CLuckyTreeReward : MonoBehaviour {
	[SerializeField]
	private Transform child;
    [SerializeField]
    private Transform button;
	[SerializeField]
	private UILabel ok;
	[SerializeField]
	private UILabel title;
	[SerializeField]
	private UIAtlas atlseIcon;
	[SerializeField]
	private UIAtlas atlsePulice;

    
    /// <summary>
    /// Index 0 is used when `isCur` is true and index 1 otherwise.
    /// </summary>
    string[] exception = new string[] { MutliLanguage.GetText("lucky_tree_text_reward_title"), MutliLanguage.GetText("lucky_tree_text_reward_next") };

    public void SetLuckTreeRewardInfo(LuckyTreeReward[] reward, bool isCur)
    {
		// Positions start from the template's position. For example, i=0 keeps it, i=1 moves to
		// x=90, i=2 sets y=0 with the template's x, and i=3 gets x=90, y=0.
		for (int i = 0; i < reward.Length; i++){
			Vector3 pos = child.localPosition;
			GameObject col = Instantiate(child.gameObject) as GameObject;
			col.transform.parent = transform;
			col.name = reward[i].toolName;
			if(i%2 == 1)
			{
				pos.x = 90;
			}
			if( i > 1)
			{
				pos.y = 0;
			}
			pos.z = -6;
			col.transform.localPosition = pos;
			col.transform.localScale = Vector3.one;
			
			string ioc = _System.pubElemt.GetCurrencyIcon(reward[i].toolIndexName);
			UISprite icon = col.transform.FindChild("tuanbiao").GetComponent<UISprite>();
			// An empty currency icon name means the reward is an item. The sprite name then comes
			// from the item table, drawn from `atlseIcon` instead of `atlsePulice`.
			if(ioc == string.Empty)
			{
				icon.atlas = atlseIcon;
				ioc = _System.dateBase.toolinfo[reward[i].toolIndexName].tu_name;
			}
			else 
			{
				icon.atlas = atlsePulice;
			}
			icon.spriteName = ioc;
			col.transform.FindChild("num").GetComponent<UILabel>().text = reward[i].count.ToString();
		}

        if (isCur) title.text = exception[0];
        else title.text = exception[1];
    }
}
