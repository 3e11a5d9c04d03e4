/*
 * Keeps the world boss panel's state and draws it from server replies. SetgetWorldBossInfo parses
 * the boss info reply into a private WorldBoss, then SetBossInfo refreshes the health bar, the
 * buff line and the damage ranking, and restarts the cooldown countdown. Buying a buff runs
 * SendAdditional, then the server, then SetuseMyWorldBossAdditional, which updates only the buff
 * fields. A boss in state 2 triggers a drop reward request; SetgetWorldBossDeadRewardInfo hands
 * the drops to the scene's Boss object and switches the panel to its killed view.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class WorldBossManager : MonoBehaviour 
{
    [SerializeField]
    private UISlider bossLife;
    [SerializeField]
    private UILabel  coolTime;
    [SerializeField]
    private UILabel  effect;
    [SerializeField]
    private UILabel  cost;
    [SerializeField]
    private UILabel  lifeVale;
    [SerializeField]
    private UILabel  myDamage;
    [SerializeField]
    private Transform DamageList;
    [SerializeField]
    private Transform DamageNameList;
    [SerializeField]
    private UILabel  bossName;
    [SerializeField]
    private UISprite  costIcon;
	[SerializeField]
	private UILabel exmain;
	[SerializeField]
	private UILabel bossDeath;
	[SerializeField]
	private UILabel auto;
	[SerializeField]
	private UISprite auto_atk;
 	[SerializeField]
	private BossClick b_c;
	
	[SerializeField]
	private UISlicedSprite my_rank=null;
	[SerializeField]
	private UISlicedSprite all_rank=null;
	
	public static bool auto_worldboss = false;
	
    private WorldBoss boss = new WorldBoss();
	/// <summary>
	/// Holds -1 or 1 as the slide direction for BossClick's back button. It starts at -1.
	/// </summary>
	public int isClick=-1;
	
	public static int challageCooldownLeaveTime;
	
	/// <summary>
	/// Sent as rankType: 0 for the player's own ranking, 1 for the full ranking.
	/// </summary>
	private int rank_mode=0;
	
    /// <summary>
    /// If the reply has no autoChallenge key, the static keeps its previous value. The rank array
    /// is sized from the reply's list, and SetDamage blanks any label rows beyond it.
    /// </summary>
    public void SetgetWorldBossInfo(ISFSObject result)
    {
		if(result.ContainsKey("autoChallenge")){
       	auto_worldboss = result.GetBool("autoChallenge");
		}
		boss.bossId = result.GetInt("bossId");
        boss.bossName = result.GetUtfString("bossName");
        boss.state = result.GetInt("state");
        boss.hitPoint = result.GetLong("hitPoint");
        boss.baseHitPoint = result.GetLong("baseHitPoint");
        boss.myDamage = result.GetLong("myDamage");
        
        boss.challageCooldownLeaveTime = result.GetInt("challageCooldownLeaveTime");
        boss.autoChallageCostGold = result.GetInt("autoChallageCostGold");
        
        boss.addittional = new Addittional();
        ISFSObject addittional = result.GetSFSObject("additional");
        boss.addittional.costGold = addittional.GetInt("costGold");
		boss.addittional.costJianghun = addittional.GetInt("costJianghun");
		boss.addittional.effectTips = addittional.GetUtfString("effectTips");
        boss.addittional.maxUseCount = addittional.GetInt("maxUseCount");
        boss.addittional.useCount = addittional.GetInt("useCount");
        
        ISFSArray hurtRankLists = result.GetSFSArray("hurtRankList");
        boss.hurtRankList = new HurtRank[hurtRankLists.Count];
        
        int i = 0;
        System.Collections.IEnumerator IS = hurtRankLists.GetEnumerator();
        while(IS.MoveNext())
        {
			
            ISFSObject h = (ISFSObject)IS.Current;
            boss.hurtRankList[i].rankId = h.GetInt("rankId");
            boss.hurtRankList[i].damage = h.GetLong("damage");
            boss.hurtRankList[i].userRoleName = h.GetUtfString("userRoleName");
            i++;
        }
		SetBossInfo();
		// State 2 means the boss is dead; the reward reply drives the killed view.
		if(boss.state==2)
			_System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossDeadRewardInfo",false,true);
		
		challageCooldownLeaveTime = boss.challageCooldownLeaveTime;
		
		auto.text = MutliLanguage.GetText("world_boss_text_shouchong_tequan");
		// Restores the checkmark when BossClick.auto_boss has set the lock. This method never
		// hides it.
		if(UIManager.worldboss_lock)
		auto_atk.enabled=true;
    }
    public void SetuseMyWorldBossAdditional(ISFSObject result)
    {
        // A failed purchase leaves the old buff values on screen.
        if (!result.GetBool("isSuccess"))
            return;
		boss.addittional.costGold = result.GetInt("costGold");
        boss.addittional.costJianghun = result.GetInt("costJianghun");
        boss.addittional.effectTips = result.GetUtfString("effectTips");
        boss.addittional.maxUseCount = result.GetInt("maxUseCount");
        boss.addittional.useCount = result.GetInt("useCount");
        
        SetTitle();
    }
    /// <summary>
    /// When the boss is showing, this runs b_c's click handler; what it does depends on that
    /// button's object name.
    /// </summary>
    void Start()
    {
		coolTime.text = MutliLanguage.GetText("world_boss_text_click_boss_to_fight");
		
        if(_System.gamedate.isShowBoss())
		{
			
		b_c.OnClick();
		}
    }
    /// <summary>
    /// Runs every frame and destroys the panel when its host UI is gone. Without a boss the panel
    /// needs Visit_UI, and with a boss it needs Main_UI.
    /// </summary>
    void Update()
    {
		if(!_System.gamedate.isShowBoss()&&UISystemManager.uiManager.transform.FindChild("Visit_UI")==null)
		{
			GameObject.Destroy(transform.gameObject);
		}
		else if(_System.gamedate.isShowBoss()&&UISystemManager.uiManager.transform.FindChild("Main_UI")==null)
		{
			GameObject.Destroy(transform.gameObject);
		}
    }
	public void SetgetWorldBossDeadRewardInfo(ISFSObject result)
    {
		
		// Each entry becomes a boss-type drop item holding its id and tool name.
		List<BossDropItem.CDropItem> BossIL = new List<BossDropItem.CDropItem>();
		ISFSArray obj = result.GetSFSArray("list");
		foreach (ISFSObject o in obj)
        {
			BossDropItem.CDropItem d = new BossDropItem.CDropItem();
			d.id = o.GetInt("id");
			d.toolIndexName = o.GetUtfString("toolIndexName");
			d.type = DropItemType.boss;
			BossIL.Add(d);
			
        }
		
		Transform BossF = _System.scence.transform.FindChild("Boss");
		// Creates the Boss object in the scene if it does not exist yet.
		if(BossF==null)
		{
			BossF = _System.scence.InitBossTransfrom();				
		}
		
		BossF.GetComponent<BossDropItem>().ItemList = BossIL;
		_System.scence.BossDeath();
		this.BossDeath();
	}
    public void GetBossInfo()
    { 
		SFSObject obj = new SFSObject();
		if(rank_mode==0)
		obj.PutInt("rankType",0);
		else
		obj.PutInt("rankType",1);
		
		_System.netWorld.Sendqestion("WorldBoss.getWorldBossInfo",obj,false);
	}
	
	/// <summary>
	/// Highlights the chosen tab, dims the other one and requests fresh data straight away with the
	/// new rank mode.
	/// </summary>
	public void Set_BossRankType(int type){
		if(type == 0){
			rank_mode = 0;
			my_rank.spriteName = "now_rank";
			all_rank.spriteName = "rank_bg";
		}else{
			rank_mode = 1;
			all_rank.spriteName = "now_rank";
			my_rank.spriteName = "rank_bg";
		}
		GetBossInfo();
	}
	
	
	private void BossDeath()
	{
		// Stopping all coroutines ends the cooldown chain so it cannot overwrite the killed
		// message.
		this.StopAllCoroutines();
		coolTime.text = MutliLanguage.GetText("world_boss_text_boss_have_been_kill");
		bossName.enabled=false;
		lifeVale.enabled=false;
		int c = bossLife.transform.GetChildCount();
		for(int i=0;i<c;i++)
		{
			bossLife.transform.GetChild(i).GetComponent<UISlicedSprite>().enabled=false;
		}
		bossDeath.enabled=true;
	}
    private void SetBossInfo()//!页面更新数据
    {
		// The countdown restarts only while time is left and the boss is alive. The chain is
		// stopped first so two countdowns never tick together.
		if(boss.challageCooldownLeaveTime>0&&boss.state!=2)
		{
			this.StopAllCoroutines();
			StartCoroutine(SetCoolTime(boss.challageCooldownLeaveTime));
		}
		SetBossLife();
        SetTitle();
        SetDamage();
    }
    /// <summary>
    /// Each step shows the count, waits one second and starts a new coroutine with time-1, so the
    /// countdown is a chain rather than a loop; it also updates the shared static. For example, 3
    /// shows 3, 2, 1 and 0 over about three seconds, then at 0 replaces the text with the
    /// click-to-fight prompt.
    /// </summary>
    private IEnumerator SetCoolTime(int time)
    { challageCooldownLeaveTime =time;
        if(boss.state==2)
            coolTime.text = MutliLanguage.GetText("world_boss_text_boss_die_drop_count_down",time.ToString());
        else
            coolTime.text = MutliLanguage.GetText("world_boss_text_challenge_cold_down",time.ToString());
        if(time<=0)
        {
			coolTime.text = MutliLanguage.GetText("world_boss_text_click_boss_to_fight");
			yield break;
		}
        yield  return new WaitForSeconds(1f);
        time--;
        StartCoroutine(SetCoolTime(time));
    }
	public bool isGoldTip()
	{
		// True means the buff is priced in gold (-1) or jianghun is short, so it must be confirmed as
		// a gold purchase.
		if(boss.addittional.costJianghun == -1 || boss.addittional.costJianghun>_System.gamedate.GetMainDate().jianghun)
		{
			return true;
		}
		
		return false;
	}
	private void SetBossLife()
	{
		
		// Uses float division. For example, 250 of 1000 hit points gives a slider value of 0.25
		// and a label of "25.0%".
		bossLife.sliderValue = boss.hitPoint/(float)boss.baseHitPoint;//血条
		lifeVale.text = ( boss.hitPoint/(float)boss.baseHitPoint*100).ToString("F1")+"%";//血值
		bossName.text = boss.bossName;
	}
    private void SetTitle()
    {
		// For example, 2 of 5 uses shows "(2/5):" followed by the effect text. A jianghun cost of
		// -1 marks a gold price, so the icon becomes gold and costGold is shown.
		if(boss.addittional.useCount > 0)
		{
			effect.text = "("+ boss.addittional.useCount + "/" + boss.addittional.maxUseCount + "):" + boss.addittional.effectTips;
		}else{
			effect.text = MutliLanguage.GetText("world_boss_text_guwu_hint_can_add_effect");
		}
		if(boss.addittional.costJianghun == -1)
		{
			costIcon.spriteName = "gold";
			cost.text = boss.addittional.costGold.ToString();
		}else{
			cost.text = boss.addittional.costJianghun.ToString();
		}
    }
    private void SetDamage()
    {
        // For example, 120 damage against a base of 1000 reads "120(12.0%)".
        myDamage.text = MutliLanguage.GetText("world_boss_text_your_damage")+" "+boss.myDamage + "(" + (boss.myDamage/(float)boss.baseHitPoint*100).ToString("F1") + "%)";
		
		int i =0;
        // Fills one label row per ranked player, so DamageList and DamageNameList must have at
        // least that many children.
        for (; i < boss.hurtRankList.Length; i++)
        {
            DamageList.GetChild(i).GetComponent<UILabel>().text = (i+1).ToString()+"." + boss.hurtRankList[i].userRoleName;
			DamageNameList.GetChild(i).GetComponent<UILabel>().text = boss.hurtRankList[i].damage + "(" + (boss.hurtRankList[i].damage/(float)boss.baseHitPoint*100).ToString("F1") + "%)";
        }
		int c = DamageList.childCount;
		for(; i<c; i++)
		{
			DamageList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
			DamageNameList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
		}
    }
    public void SendAdditional()
    {
        // Checked before sending: at 5 of 5 uses, the full warning shows and no request goes out.
        if(boss.addittional.useCount >=boss.addittional.maxUseCount)
        {
			
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_guwu_is_full"),2);
			
            return;
        }
        
        _System.netWorld.SendQuestionScenceInfo("WorldBoss.useMyWorldBossAdditional", false, true);
    }
}
