/*
 * Shows a task-completed popup. Awake moves it to the Tip layer and plays the level-up sound.
 * set_info writes the task name and the rewards from finishReward. Tool rewards get icon slots,
 * cloned from "reward_tool0", and other rewards are appended to reward as "key value".
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class mission_complate_manager : MonoBehaviour {
	public UILabel name,reward;
	public Transform reward_tool;
	public UIAtlas atl_item,cailiao,baoshi;
	void Awake () {
		UISystemManager.uiManager.setlayer (transform, GameLayer.Tip);
		
		_System.music_manager.Play_effect (music_name.levelup, 1, music_name.none);
	}
		
	public void set_info (ISFSObject task) {
		name.text=task.GetUtfString("taskName");
		ISFSArray t_i_reward;	
		t_i_reward=task.GetSFSArray("finishReward");
		// The template slot is used for the first tool. Each later tool is cloned from the slot
		// made just before it and named by its index j among all rewards.
		Transform reward_tool_list=reward_tool.FindChild("reward_tool0");
		int reward_count=t_i_reward.Count;
		bool diyige=true;
		for(int j = 0; j < reward_count; j++ ) {
			ISFSObject reward_t=t_i_reward.GetSFSObject(j);
			string key=reward_t.GetUtfString("key");
			int value=reward_t.GetInt("value");
			string type=reward_t.GetUtfString("type");
			if(type=="tool")
			{
				if(reward_tool_list.name=="reward_tool0"&&diyige)
				{
					diyige=false;
				}
				else
				{
					GameObject newlist=Instantiate(reward_tool_list.gameObject) as GameObject;
					newlist.name="reward_tool"+j;
					newlist.transform.parent=reward_tool_list.parent;
					newlist.transform.localPosition=reward_tool_list.localPosition;
				
					newlist.transform.localRotation=reward_tool_list.localRotation;
					newlist.transform.localScale=reward_tool_list.localScale;
					reward_tool_list=newlist.transform;
					// Each extra slot moves the slots' parent 60 units left, so two added slots
					// shift it 120 units.
					Transform p=reward_tool_list.parent;
					Vector3 pv= p.localPosition;
					pv.x-=60;
				    p.localPosition=pv;
				}
				UILabel tool_name=reward_tool_list.FindChild("name").GetComponent<UILabel>();
				UISprite kuang=reward_tool_list.FindChild("kuang").GetComponent<UISprite>();
				tool_name.enabled=true;
			    kuang.enabled=true;
				string tutemp= _System.dateBase.toolinfo[reward_t.GetUtfString("indexName")].tu_name;
				tool_name.text=key;
			
				UISprite icon=reward_tool_list.FindChild("icon").GetComponent<UISprite>();
				// Atlases are tried in a fixed order: atl_item, cailiao, then baoshi. If none has
				// the sprite, the icon keeps its atlas.
				if(atl_item.GetSprite(tutemp)!=null)
				{
					icon.atlas=atl_item;
				}
				else if(cailiao.GetSprite(tutemp)!=null)
				{
					icon.atlas=cailiao;
				}
				else if(baoshi.GetSprite(tutemp)!=null)
				{
					icon.atlas=baoshi;
				}
				icon.spriteName=tutemp;
				icon.enabled=true;
			}
			else{
				// The text is appended, not replaced, so whatever reward held before stays in
				// front. The two-space separator uses j among all rewards, so a tool coming first
				// still leads to a separator.
				if (j > 0) {
					reward.text += "  ";
				}
				reward.text+=key+" "+value;
			}
		}
		
		
		
		
	}

	/// <summary>
	/// The popup is destroyed only once the TweenScale on "miss" has finished and disabled itself;
	/// calling this earlier does nothing.
	/// </summary>
	private void destroy () {
		bool ena = transform.FindChild ("miss").GetComponent<TweenScale>().enabled;
		if (!ena) {
			Destroy(gameObject);		
		}
	
	}

}
