/*
 * Drives the saodang screen for one stronghold. SetInfo fills the labels from a server reply and
 * preselects a run count capped by both ration and maxTime. comm_saodang starts a timed run and
 * hands off to UISystemManager.Saodang_go, while the quick path asks for gold confirmation and
 * then sends Dungeons.clearStrongHoldBatch. Results arrive through SaoDang_Once for each single
 * run and SaoDangAll for a batch, and each adds a row through Set_list. Static fields carry the
 * running state across reopenings of the screen, and set_con_Saodang rebuilds rows from the stored
 * records while a run is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaoDang : MonoBehaviour
{
	public int max_ration = 150;  //最大活力值
	/// <summary>
	/// The gold cost of finishing early is consume times the runs not yet shown.
	/// </summary>
	public int consume = 1;  //一点活力消耗黄金
	/// <summary>
	/// This default is replaced by the server's maxTime in SetInfo.
	/// </summary>
	private int maxTime = 40;  //最大闯关次数
	
	[SerializeField]
	private UILabel ration;  //亲密值
	
	[SerializeField]
	private UILabel gold;  //黄金文本
	
	[SerializeField]
	private Transform saodang_times;  //扫荡次数文本
	
	[SerializeField]
	private UILabel time;  //扫荡剩余时间

	[SerializeField]
	private UILabel warm_time;  //扫荡一次所花时间

	[SerializeField]
	private UILabel max_times;  //扫荡最大次数
	
	[SerializeField]
	private UILabel enemy_tx;  //扫荡玩法敌人文本

	[SerializeField]
	private Transform common_saodang;  //普通扫荡
	
	[SerializeField]
	private Transform quickly_saodang;  //极速扫荡	
	
	[SerializeField]
	private Transform warmming;  //扫荡提示文本
	
	[SerializeField]
	private Transform speed_up;  //快速扫荡
	
	[SerializeField]
	private Transform Stop;  //停止扫荡
	
	[SerializeField]
	private Transform saodang_input_tran;  //输入文本域

	[SerializeField]
	private UILabel saodao_input;  //输入文本域
	
	[SerializeField]
	private Transform pass_tran;  //过场动画

	[SerializeField]
	private UILabel pass;  //过场动画文本
	 
	[SerializeField]
	private UIPanel list;  //扫荡列表
	
	[SerializeField]
	private Transform saodang_child; //扫荡项子对象
	
	/// <summary>
	/// Static, so an active run survives reopening the screen; saodangClick reads it to decide how
	/// closing behaves.
	/// </summary>
	public static bool time_can_go;  //扫荡计时器开关
	
	public int _ration;  //亲密值
	public int Saodang_Times;  //扫荡次数

	/// <summary>
	/// 0 means unset. Set_useTime only fills it while it is 0, Inter_Time writes it directly, and
	/// SaoDang_Over and SaoDang_stop reset it.
	/// </summary>
	public static int SaodangTimesSave;  //设置进界面扫荡次数
	
	/// <summary>
	/// Counts the results shown so far. It drives the n/total label, the remaining-run cost and
	/// whether Set_list clones a new row.
	/// </summary>
	private int passed_time = 0;  //已经扫荡次数

	public static bool saodang_last;  //判断是否还有战斗未完成扫荡

	public int sao_count;  //扫荡计数器
	
	public static int time_count;  //时间计数器
	
	/// <summary>
	/// Holds total seconds, set as run count times perusetime; set_tme and Time_go format it.
	/// </summary>
	public static int times;  //当前剩余时间

	public static int perusetime = 15;  //一次扫荡所花费的时间
	 
	//赋值
	public void SetInfo(Sfs2X.Entities.Data.ISFSObject result)
	{
		perusetime = result.GetInt("perUseTime");   //perUseTime
		
		//扫荡次数时间
		warm_time.text = "[6C6C6C]" + 
		MutliLanguage.GetText("duplicate_saodang_text_time_use_hint",
		new Dictionary<string, string>()
		{
			{"value", "" + perusetime}
		}); //一次扫荡花费时间

		
		maxTime = result.GetInt("maxTime");   //maxTime

		max_times.text = MutliLanguage.GetText("duplicate_saodang_text_max_hint",
		new Dictionary<string, string>()
		{
			{"value", "" + maxTime}
		}); //最大扫荡次数

		_ration = result.GetInt("ration");   //ration
		max_ration = result.GetInt("maxRation");  //maxRation
		consume = result.GetInt("consume");  //consume
		set_ration();  //赋值亲密度
		set_gold();  //赋值黄金
		// Preselects the smaller of ration and maxTime; for example, ration 25 and maxTime 40 give
		// 25, and a tie uses maxTime.
		if (_ration < maxTime) 
		{
			saodao_input.text = _ration.ToString();
			Set_useTime(_ration); 
		}
		else 
		{
			saodao_input.text = maxTime.ToString();
			Set_useTime(maxTime); 
		}

		//扫荡玩法敌人
		Sfs2X.Entities.Data.ISFSArray monsters = new  Sfs2X.Entities.Data.SFSArray();
		// While a run is active, the monster list cached on UISystemManager is shown instead of
		// the reply's list.
		if(time_can_go)
		{
			monsters = UISystemManager.uiManager.saodang_monsters;
		}
		else
		{
			monsters = result.GetSFSArray("monsters");
			//尽量不要传monsters数组，服务器不用
			UISystemManager.uiManager.saodang_monsters = monsters;
		}
		
		int monsters_size = monsters.Count;
		enemy_tx.text = string.Empty;
		for(int i = 0; i < monsters_size; i++)
		{
			Sfs2X.Entities.Data.ISFSObject temp = monsters.GetSFSObject(i);
			string name = temp.GetUtfString("name");  //name
			int count = temp.GetInt("count");  //count
			enemy_tx.text += name + " x" + count +"\n";
		}

		// An active run restores its buttons and result rows.
		if (time_can_go)
		{
			set_con_Saodang(); //显示极速扫荡
		}
	}
	
	
	
	/**************亲密值------***************/
	private void set_ration()  //赋值亲密值
	{
		// For example, ration 25 and maxRation 150 show as 25/150.
		ration.text = _ration.ToString() + "/" + max_ration;
	}
	
	/**************黄金--------***************/
	private void set_gold()  //赋值黄金
	{	
		gold.text = _System.gamedate.GetMainDate().gold.ToString();
	}
	
	
	/************扫荡花费时间活力值--------------******************/
	private void Set_useTime(int times)
	{
		Saodang_Times = times;  //赋值扫荡次数

		if(SaodangTimesSave==0)
		{
			SaodangTimesSave = Saodang_Times;
		}

		// While running, the time label belongs to the timer and is left alone.
		if (!time_can_go)  //时间的流动没开始
		{
			time.text  = Set_Time(times * perusetime);  //通过传入的值实时计算扫荡需要的时间
		}
	}

	/// <summary>
	/// Formats seconds as mm:ss; for example, 75 gives 01:15 and 150 gives 02:30. Minutes are not
	/// capped at 59, so 6000 gives 100:00.
	/// </summary>
	private string Set_Time(int times)  //计算扫荡需要的时间
	{
		string time = string.Empty;
		int minute = times / 60;

		string min = string.Empty;
		if (minute < 10)
		{
			min = "0" + minute;
		}
		else
		{
			min = minute.ToString();
		}
		int second = times % 60;
		string sec = string.Empty;
		if (second > 9)
		{
			sec = second.ToString();
		}
		else
		{
			sec = "0" + second;
		}
		time = min + ":" + sec;
		return time;
	}

	
	public void Inter_Time()  //输入扫荡时间实时计算
	{
		// A count above maxTime becomes the smaller of maxTime and ration; otherwise a count above
		// ration becomes ration. With maxTime 40 and ration 25, both 50 and 30 become 25.
		int days = System.Convert.ToInt32(saodao_input.text);
		if (days < 0)
		{
			days = 1;
			Saodang_Times = 1;
		}
		if (days > maxTime)
		{
			if(_ration > maxTime-1) 
			{
				days = maxTime;
				Debug.Log(days);
			}
			else
			{
				days = _ration;
				Debug.Log(days);
			}
		}
		else if (days > _ration)
		{
			days = _ration;
			Debug.Log(days);
		}
		
		SaodangTimesSave = days;
		// The clamped value is written back at end of frame, so it replaces what was typed.
		StartCoroutine(set_input(days));
		Set_useTime(days);
	}

	//等到输入文本框的数据赋值完成执行
	private IEnumerator set_input(int num)
	{
		yield return new   WaitForEndOfFrame();
		saodao_input.text = num.ToString();
	}
	
	//开始极速扫荡
	private void set_con_Saodang()
	{
		UISystemManager.uiManager.set_enable(warmming ,false, false);
		UISystemManager.uiManager.set_enable(saodang_input_tran ,false, false);  
		UISystemManager.uiManager.set_enable(pass_tran ,true, false);  //过场动画显示
		
		UISystemManager.uiManager.set_enable(common_saodang ,false, true);
		UISystemManager.uiManager.set_enable(quickly_saodang ,false, true);
		
		UISystemManager.uiManager.set_enable(speed_up ,true, true);
		UISystemManager.uiManager.set_enable(Stop ,true, true);
		
		list.enabled = true;  //list面板可以显示 
		
	
		Dictionary<int, Sfs2X.Entities.Data.ISFSObject> records = UISystemManager.uiManager.saodang_list;
		// Replays the stored records through SaoDang_Once by key 0, 1, 2 and so on, so the
		// dictionary must be keyed from 0 without gaps.
		while(sao_count < records.Count)
		{
			SaoDang_Once(records[sao_count]);  //次数不固定，循环出扫荡结果
			sao_count++;
		}
		sao_count = 0;  //计数器也要清掉呢
	}
	

	//开始普通扫荡
	private void comm_saodang()
	{
		// The 1.5 second loading overlay is shown even when the zero-ration check below returns
		// early.
		StartCoroutine(loading_time());  //等待加载完成
		if( _ration == 0 )
		{
			
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_fight_error_no_junliang"),2);
			return;
		}
		
		UISystemManager.uiManager.set_enable(warmming ,false, false);
		UISystemManager.uiManager.set_enable(saodang_input_tran ,false, false);
		// The target count is fixed before the progress label is reset to 0/n.
		SaodangTimesSave = Saodang_Times;
		set_pass_times(0);
		UISystemManager.uiManager.set_enable(pass_tran ,true, false);  //过场动画显示
		
		UISystemManager.uiManager.set_enable(common_saodang ,false, true);
		UISystemManager.uiManager.set_enable(quickly_saodang ,false, true);
		
		UISystemManager.uiManager.set_enable(speed_up ,true, true);
		UISystemManager.uiManager.set_enable(Stop ,true, true);
		
		list.enabled = true;  //list面板可以显示 
		
		list.transform.GetChild(0).FindChild("Times").GetComponent<UILabel>().text = MutliLanguage.GetText("duplicate_saodang_text_round_1"); //每次扫荡次数
		
		// The count, total time and stronghold ids are copied to UISystemManager before its
		// Saodang_go coroutine is started.
		UISystemManager.uiManager.Saodang_Times = Saodang_Times;
		// For example, 10 runs at 15 seconds each give 150.
		times = Saodang_Times * perusetime; //计算扫荡需要的总时间
		time_count = 0;
		UISystemManager.uiManager.InnerCity_ChengID = InnerCity.ChengID;
		UISystemManager.uiManager.InnerCity_ChooseID = InnerCity.ChooseID;
		
		time_can_go = true;  //计时器开始计时
		StartCoroutine(UISystemManager.uiManager.Saodang_go());
	}

	
	//加载时间
	private IEnumerator loading_time()
	{
		_System.netWorld.SetLoading(true,false);
		yield return new WaitForSeconds(1.5f);
		_System.netWorld.SetLoading(false,false);
	}

	//快速扫荡
	private void saodang_all_Click()
	{
		if (_ration == 0)
		{
			
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_fight_error_no_junliang"),2);
			return;
		}
		
		// Only runs not yet shown are charged: 10 runs with 3 done and consume 1 cost 7 gold.
		UISystemManager.uiManager.GoldUseMessageBox(transform, "saodang", consume * (Saodang_Times - passed_time), "saodang_quickly", MutliLanguage.GetText("duplicate_saodang_use_gold_hint1"),	MutliLanguage.GetText("duplicate_saodang_use_gold_hint2"), 30);	//确定是否一次性扫荡所有
	}
	
	private void set_pass_times(int passed)
	{
		// A saved count takes priority and also overwrites Saodang_Times, so the label total and
		// Saodang_Times agree.
		if( SaodangTimesSave > 0 )  //扫荡到达终点续扫
		{
			pass.text = passed + "/" + SaodangTimesSave;
			Saodang_Times = SaodangTimesSave;
			Debug.Log(Saodang_Times);
		}
		else
		{
			pass.text = passed + "/" + Saodang_Times;  //扫荡总次数
		}
		
	}
	
	//停止扫荡 就在练功房时候调用，更新时间~
	public void set_tme()
	{
		time.text = Set_Time(times);
	}
	
	//时间计时器
	private IEnumerator Time_go()
	{
		if (!time_can_go)
		{
			yield break;
		}
		Debug.Log("in");

	
		//扫荡记时器
		time.text = Set_Time(times);

		// When the remaining time has reached 0, SaoDang_Over runs after the label shows 00:00.
		if (times == 0)
		{
			SaoDang_Over(); //扫荡时间为0，退出
			yield break;
		}
		yield return new WaitForSeconds(1);
	}


	//当时间到达终点或者一次性扫荡蛋执行这个方法
	private void SaoDang_Over()
	{	
		// Unlike SaoDang_stop, this leaves time_can_go and the stored stronghold ids unchanged.
		SaodangTimesSave = 0;  //充值其次次数
		UISystemManager.uiManager.set_enable(speed_up ,false, true);
		UISystemManager.uiManager.set_enable(Stop ,false, true);
	}

	private void SaoDang_stop()
	{
		time_can_go = false;
		// Stopping resets the stored stronghold ids to -1, the same value saodangClick sets when
		// closing.
		UISystemManager.uiManager.InnerCity_ChengID = -1;
		UISystemManager.uiManager.InnerCity_ChooseID = -1;
		SaodangTimesSave = 0;  //充值其次次数
		UISystemManager.uiManager.set_enable(speed_up ,false, true);
		UISystemManager.uiManager.set_enable(Stop ,false, true);
	}

	private void Stop_Saodang()
	{
		time_can_go = false;
	}
	
	private void speed_up_Click()
	{		
		UILabel tx = speed_up.FindChild("Label").GetComponent<UILabel>();
		// A click while running pauses and offers to finish the remaining runs for gold. A click
		// while paused restarts the timer through Continute_Saddang.
		if (time_can_go)
		{
			Stop_Saodang();
			tx.text = MutliLanguage.GetText("duplicate_saodang_btn_continue");
			UISystemManager.uiManager.GoldUseMessageBox(transform, "saodang", consume * (Saodang_Times - passed_time), "saodang_all", MutliLanguage.GetText("duplicate_saodang_use_gold_hint1"), MutliLanguage.GetText("duplicate_saodang_use_gold_hint2"), 30);	
		}
		else
		{
			tx.text = MutliLanguage.GetText("duplicate_saodang_btn_speedUp");
			Continute_Saddang();
		}
	}
	public void saodang_quickly()
	{
		Sfs2X.Entities.Data.SFSObject somejson = new Sfs2X.Entities.Data.SFSObject();
		somejson.PutInt("mainId", InnerCity.ChengID);
		somejson.PutInt("subId", InnerCity.ChooseID);
		// Only the runs not yet done are requested.
		somejson.PutInt("count", Saodang_Times - passed_time);				
		_System.netWorld.Sendqestion("Dungeons.clearStrongHoldBatch", somejson, false);
	}
	
	//单次性扫荡
	public void set_quickly()
	{
		UISystemManager.uiManager.set_enable(warmming ,false, false);
		UISystemManager.uiManager.set_enable(saodang_input_tran ,false, false);  
		UISystemManager.uiManager.set_enable(pass_tran ,true, false);  //过场动画显示
		UISystemManager.uiManager.set_enable(common_saodang ,false, true);
		UISystemManager.uiManager.set_enable(quickly_saodang ,false, true);
	}
	
	public void saodang_all()
	{
		Sfs2X.Entities.Data.SFSObject somejson = new Sfs2X.Entities.Data.SFSObject();
		somejson.PutInt("mainId", InnerCity.ChengID);
		somejson.PutInt("subId", InnerCity.ChooseID);
		somejson.PutInt("count", Saodang_Times - passed_time);		
		
		_System.netWorld.Sendqestion("Dungeons.clearStrongHoldBatch", somejson, false);

		//防止掉线
		_System.netWorld.SetLoading(true, false);
	}
	
	//重新点击扫荡
	private void Continute_Saddang()
	{
		time_can_go = true;
		StartCoroutine(UISystemManager.uiManager.Saodang_go());
	}
	
	
	//单次扫荡过程
	public void SaoDang_Once(Sfs2X.Entities.Data.ISFSObject result)  //单次扫荡过程
	{
		// The count is advanced before the labels refresh, so the first result reads 1/n.
		passed_time += 1;  //扫荡已完成次数
		set_ration();  //亲密值改变
		set_pass_times(passed_time);
		saodang_reward s = new saodang_reward();   //单次扫荡
		s.result = result.GetInt("result");  //扫荡结果
		s.score = result.GetInt("score");   //扫荡分数
		
		Sfs2X.Entities.Data.ISFSObject reward = result.GetSFSObject("reward");   //扫荡奖励
		
		s.assets = reward.GetLong("asset");  //资产
		s.jianghun = reward.GetInt("jianghun");   //将魂
		s.reputation = reward.GetInt("reputation");  //名望
		s.exp = reward.GetInt("exp");  //经验
		
		
		if (reward.ContainsKey("goodsindex"))
		{
			// goodsindex and goodscount are read in parallel, so goodscount must be at least as
			// long. Each entry becomes a coloured name, a closing tag and a count, such as name
			// x3.
			string[] goodsindex = reward.GetUtfStringArray("goodsindex");
			int goodscount_size = goodsindex.Length;
			int[] goodscount = reward.GetIntArray("goodscount");  //材料
			s.items = new string[goodscount_size];
			for (int i = 0; i < goodscount_size; i++)
			{
				Tools temp = _System.dateBase.toolinfo[goodsindex[i]];
				string color = _System.pubElemt.GetQuali_Color(temp.quality);  //品质
       			string names = temp.fullName; //名称		
				// The gold item gets its own fixed colour prefix instead of the quality colour.
				if (names == MutliLanguage.GetText("common_money_gold"))
				{
					names = "[c4730a]" + names;
				}
				else
				{
					names = color + names;
				}

				s.items[i] = names + "[-]" + " x" + goodscount[i];
			}
		}
		else
		{
			// An empty array keeps Set_list's item loop from running.
			s.items = new string[0];
		}
		Set_list(s , 1);
	}
	
	public struct saodang_reward
	{
		public int result;
		public int score;
		public long assets;
		public int jianghun;
		public int reputation;
		public int exp;
		public string[] items;
		/// <summary>
		/// wins and loses are filled only for the batch total row.
		/// </summary>
		public int wins;
		public int loses;
	}
	
	public void SaoDangAll(Sfs2X.Entities.Data.ISFSObject result)
	{
		list.enabled = true;
		UISystemManager.uiManager.set_enable(speed_up ,false, true);
		UISystemManager.uiManager.set_enable(Stop ,false, true);
		
		passed_time++;
		// This covers the runs left before this batch. With Saodang_Times 10 and passed_time 3,
		// passed_time becomes 4 and ration drops by 7, the same count Set_list shows as value1.
		_ration -= (Saodang_Times - passed_time+1);
		set_gold();
		set_ration();
		set_pass_times(Saodang_Times);
		saodang_reward total_reward = new saodang_reward();  //完整扫荡
		Sfs2X.Entities.Data.ISFSArray results = result.GetSFSArray("results");  //扫荡结果
		time.text = MutliLanguage.GetText("duplicate_saodang_text_complete");
		
		int results_size = results.Count;
		int wins = 0;
		int loses = 0;
		
		
		//总奖励物品数组
		string[] itemsList = new string[10]; //10种物品
		int[] countList = new int[itemsList.Length]; //每种物品的数量
		int[] items_ = new int[itemsList.Length];  //每种物品的品质
		for (int i = 0; i < itemsList.Length; i++) 
		{
			itemsList[i] = string.Empty;
			countList[i] = 0;
		}
		
		total_reward.items = new string[itemsList.Length];
		// result_win ends as 1 if any run won, while score keeps only the last run's value.
		int result_win=0;//判断扫荡是否有胜利
		for (int i = 0; i < results_size; i++) 
		{
			Sfs2X.Entities.Data.ISFSObject data = results.GetSFSObject(i);
			total_reward.result = data.GetInt("result");
			if(total_reward.result == 1)
			{
				result_win = 1;
			}
			if (total_reward.result == 1)
			{
				wins++;
			}
			else
			{
				loses++;
			}
			
			total_reward.score = data.GetInt("score");
			Sfs2X.Entities.Data.ISFSObject per_reward = data.GetSFSObject("reward");
			
			
			total_reward.assets += per_reward.GetLong("asset");
			total_reward.jianghun += per_reward.GetInt("jianghun");
			total_reward.reputation += per_reward.GetInt("reputation");
			total_reward.exp += per_reward.GetInt("exp");
			
			if (per_reward.ContainsKey("goodsindex"))
			{
				string[] goodsindex = per_reward.GetUtfStringArray("goodsindex");
				int goodscount_size = goodsindex.Length;
				int[] goodscount = per_reward.GetIntArray("goodscount");
				Debug.Log(goodscount.Length + "___" + goodsindex.Length);
				
				for (int j = 0; j < goodscount_size; j++)
				{
					Debug.LogWarning(goodsindex[j]);
					
					Tools temp = _System.dateBase.toolinfo[goodsindex[j]];
					string color = _System.pubElemt.GetQuali_Color(temp.quality);
					
					string names = temp.name;
					if (names == MutliLanguage.GetText("common_money_gold"))
					{
						names = "[c4730a]" + names;

					}
					else
					{
						names = color + names;
					}
					
					// Items merge by coloured name: a matching entry adds to its count, otherwise
					// the first empty slot takes the name.
					for (int k = 0; k < itemsList.Length; k++) 
					{
						if (itemsList[k] == names)
						{
							
							// Sums the dropped amounts given by goodscount.
							countList[k] += goodscount[j];
							break;
						}
						else if (itemsList[k] == string.Empty)
						{
							itemsList[k] = names;
							countList[k] += goodscount[j];
							break;
						}						
					}					
				}
			}
		}
		total_reward.result = result_win;
		//完整扫荡结果赋值
		total_reward.wins = wins;
		total_reward.loses = loses;
		
		for (int i = 0; i < itemsList.Length; i++) 
		{
			Debug.Log(countList[i]);
			// Slots with no count become empty strings, which Set_list treats as the end of the
			// item list.
			if(countList[i]>0)
			{
				total_reward.items[i] = itemsList[i] + "[-]" + " x" + countList[i];
			}else{
				total_reward.items[i] = string.Empty;
			}
		}
		
		Set_list(total_reward, 2);
	}
	
	private void  Set_list(saodang_reward s , int type) 
	{
		Transform saodang_once = saodang_child;
		// The first row reuses the template child. Later rows are clones placed at the template's
		// position and scale, and UIGrid.Reposition then orders them.
		if (passed_time > 1)
		{
			GameObject clone = Instantiate(saodang_child.gameObject) as GameObject;
			clone.transform.parent = saodang_child.parent;
			saodang_once = clone.transform;
			saodang_once.localPosition = saodang_child.localPosition;
			saodang_once.localScale = saodang_child.localScale;
		}
		
		// Type 1 labels a single run by its number; type 2 labels the batch summary with run
		// count, wins and losses.
		if (type == 1)
		{
			saodang_once.FindChild("Times").GetComponent<UILabel>().text = MutliLanguage.GetText("duplicate_saodang_text_each_round",
			new Dictionary<string, string>()
			{
				{"value", "" + passed_time}
			});  //逐次扫荡
		}
		else if (type == 2)
		{
			saodang_once.FindChild("Times").GetComponent<UILabel>().text = MutliLanguage.GetText("duplicate_saodang_text_total_desc",
			new Dictionary<string, string>()
			{
				{"value1", "" + (Saodang_Times - passed_time + 1)},
				{"value2", "[6C6C6C]"},
				{"value3", "[00CC00]"},
				{"value4", "" + s.wins},
				{"value5", "[ff2222]"},
				{"value6", "" + s.loses}
			});  //完整扫荡次数
		}
		
		Transform lose = saodang_once.FindChild("lose");
		Transform win = saodang_once.FindChild("win");
		if (s.result == 1)
		{
			
			UISystemManager.uiManager.set_enable(lose ,false, false);
			UISystemManager.uiManager.set_enable(win ,true, false);
		}
		else
		{
			UISystemManager.uiManager.set_enable(lose ,true, false);
			UISystemManager.uiManager.set_enable(win ,false, false);
		}
		
		
		string winString = string.Empty; //扫荡后得到的银币等信息
		if (s.exp > 0)
		{
			winString += MutliLanguage.GetText("comm_experience") + " +" + s.exp + "  ";			
		}
		if (s.assets > 0)
		{
			winString += "[6C6C6C]" + MutliLanguage.GetText("comm_money_assets") + "[-]" + " +" + s.assets + "  ";			
		}
		if (s.jianghun > 0)
		{
			winString += "[00aeef]" + MutliLanguage.GetText("comm_money_jianghun") + "[-]" + " +" + s.jianghun + "  ";			
		}
		if (s.reputation > 0)
		{
			winString += "[c4730a]" + MutliLanguage.GetText("comm_money_reputation") + "[-]" + " +" + s.reputation + "  ";			
		}
		saodang_once.FindChild("win").FindChild("win_reward").GetComponent<UILabel>().text = winString;
		
		string itemString = string.Empty; //扫荡后得到的道具
		int rewardNum = s.items.Length;
		for (int i = 0; i < rewardNum; i++)
		{
		
			// An entry shorter than 3 characters, such as an empty slot from SaoDangAll, stops the
			// loop, so the entries after it are not shown.
			if (s.items[i].Length < 3)
			{
				break;
			}
			itemString += s.items[i] + "  ";
		}
		saodang_once.FindChild("win").FindChild("item_reward").GetComponent<UILabel>().text = itemString;

		list.GetComponent<UIGrid>().Reposition();

		UnityEngine.Vector4 temp_v4 = new Vector4();
		
		temp_v4 = list.clipRange;
		// From the fifth row on, the clip area moves down one cell height and the panel moves up
		// by the same amount, shifting the view by one row per new row.
		if(passed_time >4)
		{
			float f = list.transform.GetComponent<UIGrid>().cellHeight;
			list.clipRange = new Vector4(temp_v4.x, temp_v4.y-f, temp_v4.z, temp_v4.w);
			UnityEngine.Vector3 temp_v3 = list.transform.localPosition;
			list.transform.localPosition = new Vector3(temp_v3.x, temp_v3.y+f, temp_v3.z);
		}
		
	}
}
