/*
 * Fills the world boss intro tip from a server reply and handles the state reply that decides
 * whether the player can enter the boss. Awake shows the auto boss row only when the VIP power
 * includes vip_boss. SetGou keeps the checkmark and the static WorldBossManager.auto_worldboss in
 * step. In state 1 the player visits the user stored in main data as worldBossInUser; states 0 and
 * 2 show the not-open warning.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class WorldBossTip : MonoBehaviour {
	
	[SerializeField]
	private UILabel WorldBossName;
	[SerializeField]
	private UILabel WorldBossInstr;
	[SerializeField]
	private UILabel ShowTime;
	[SerializeField]
	private UILabel tipsRequire;
	[SerializeField]
	private UILabel tipsReward;
	[SerializeField]
	private UILabel tipsHurtRank;
	[SerializeField]
	private Transform autoboss;
	[SerializeField]
	private UISprite gou;
	[SerializeField]
	private string[] tipStr;
	void Awake(){
		if(GameDate.vippower.vip_boss)
			Set_autoboss(true);
		else
			Set_autoboss(false);
	}
	private void Set_autoboss(bool type){
		// Turns the whole auto boss row, children included, on or off.
		autoboss.gameObject.SetActiveRecursively(type);
	} 
	public void SetgetWorldBossActivityIntro(ISFSObject result)
	{
		WorldBossTipInfo wbti = new  WorldBossTipInfo();
		wbti.tipsAppearTime = result.GetUtfString("tipsAppearTime");
		// Prefixes an NGUI colour tag to the ranking text.
		wbti.tipsHurtRank = "[007f00]"+result.GetUtfString("tipsHurtRank");
		wbti.tipsRequire =result.GetUtfString("tipsRequire");
		wbti.tipsReward = result.GetUtfString("tipsReward");
		wbti.worldBossId = result.GetInt("worldBossId");
		wbti.worldBossIntro = result.GetUtfString("worldBossIntro");
		wbti.worldBossName = result.GetUtfString("worldBossName");
		wbti.worldBossState = result.GetInt("worldBossState");
		// The checkmark is left untouched when the reply has no autoChallenge key.
		if(result.ContainsKey("autoChallenge")){
		SetGou(result.GetBool("autoChallenge"));
		}
		SetWorldBossTipInfo(wbti);
		
	}
	
	public void SetGou(bool type){
		gou.enabled = type;
		WorldBossManager.auto_worldboss = type;
	}
	
    private void SetWorldBossTipInfo(WorldBossTipInfo tip)//!页面更新数据
    {
		WorldBossName.text = tip.worldBossName;
		WorldBossInstr.text = tip.worldBossIntro;
		ShowTime.text = tip.tipsAppearTime;
		tipsRequire.text = tip.tipsRequire;
		tipsReward.text = tip.tipsReward;
		tipsHurtRank.text = tip.tipsHurtRank;
	}
	/// <summary>
	/// States other than 0, 1 and 2 are ignored.
	/// </summary>
	public void SetgetWorldBossState(ISFSObject result)
	{
		switch(result.GetInt("state")){
			case 0:
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_activity_not_open_yet"),2);
			break;
			case 1:
				SFSObject o = new SFSObject();
				o.PutInt("friendRoleId",_System.gamedate.GetMainDate().worldBossInUserRoleId);
				o.PutInt("friendUserId",_System.gamedate.GetMainDate().worldBossInUserId);
				_System.netWorld.Sendqestion("Friend.visitFriend",o,false);
			break;
			case 2:
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_activity_not_open_yet"),2);
			break;
		}
		
		
	}
	
}
