/*
 * Builds a spending-rebate page from a server object: tier thresholds, each tier's claim state and
 * rewards, a progress bar, a marker on the tier reached, the amount still needed for the next tier
 * and a live countdown. Set_value must run Init_RebateListInfo first, because it fills
 * RechargeArray, MAXRECHARGE, currRecharge and can_get, which the position, progress and next-tier
 * methods all read. Update_RebateList handles a later claim reply: it marks one tier claimed by
 * its numId and restarts the countdown from the new value. The countdown lives in day, hour, minu
 * and second and ticks once a second through InvokeRepeating.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
public class RechargeMode : MonoBehaviour {
	
	[SerializeField]private UISlider rebate_ProcessBar;
	[SerializeField]private UISlicedSprite current_Rebate;
	[SerializeField]private UILabel time;
	[SerializeField]private UILabel nextRebate_need;
	[SerializeField]private UILabel Titile;
	[SerializeField]private UILabel Recharged;
	[SerializeField]private Transform nearTarget;
	[SerializeField]private Transform rebate_List;
	[SerializeField]private UILabel tips;
	private string iconName_geted = "box6";
	private string iconName_unget = "box3";
	private string icnoName_noget = "box1";
	private string _reward0 = "reward0";
	private string _reward1 = "reward1";
	private string _reward2 = "reward2";
	/// <summary>
	/// Currency name used in the "consume more" text; it starts as gold and is replaced according
	/// to consumeType.
	/// </summary>
	private string CostType = MutliLanguage.GetText ("comm_money_gold");
	/// <summary>
	/// Spend thresholds in the server's list order; Get_NextRebate reads them as ascending, and
	/// MAXRECHARGE is the last one.
	/// </summary>
	private int[] RechargeArray;
	private int MAXRECHARGE;
	private int day,hour,minu,second;
	private int currRecharge;
	/// <summary>
	/// Set once any tier is claimable; while it is false the current-tier marker is hidden.
	/// </summary>
	private bool can_get = false;
	/// <summary>
	/// 初始化充值返利页面
	/// </summary>
	public void Set_value(ISFSObject _result)
	{
		if(Init_RebateListInfo(_result))
		{
			Init_Time(_result);
			Calcula_Recharge_ProcessBar();
			Set_Current_RebatePosition();
			Set_NextReateInfo();
		}else{
			Debug.LogError("初始化充值返利信息失敗！！\n RechargeRebate.cs");
		}
	}

	/// <summary>
	/// 更新充值返利
	/// </summary>
	/// <param name="obj">Object.</param>
	public void Update_RebateList(ISFSObject obj)
	{
		Init_Time(obj);
		int numId = obj.GetInt("numId"); 
		// Init_RebateListInfo renamed each tier object to its numId, so a claimed tier is found by
		// numId here.
		Transform getListObj = rebate_List.FindChild(numId.ToString());
		if(!getListObj)
		{
			Debug.LogError("NullTransform");
			return;
		}
		
		Collider _Collider = getListObj.GetComponent<BoxCollider>();
		_Collider.enabled = false;
		UISprite _sprite = getListObj.FindChild("get").GetComponent<UISprite>();
		_sprite.enabled = true;
		Display_Tips(obj);
	}

	/// <summary>
	/// 初始化充值返利列表
	/// </summary>
	/// <returns><c>true</c>, if rebate list info was  initialed, <c>false</c> otherwise.</returns>
	/// <param name="_result">Result.</param>
	bool Init_RebateListInfo(ISFSObject _result)
	{
		// An empty object returns false, so Set_value logs an error and skips every later step.
		if(_result.Size() <=0)
			return false;
		currRecharge = _result.GetInt("totalConsume");
		ISFSArray rebateArray = _result.GetSFSArray("rewardList");
		RechargeArray = new int[rebateArray.Count];
		Debug.Log(rebateArray.Count);
		tips.text = "[007f00]" + _result.GetUtfString("tips");
		Titile.text = _result.GetUtfString("activityName");
        //消费货币类型
		int costType = _result.GetInt("consumeType");
		// Codes 1 to 4 pick the assets, gold, jianghun or reputation text; any other code keeps
		// the previous name.
		switch(costType)
		{
		case 1:
			CostType = MutliLanguage.GetText("comm_money_assets");
			break;
		case 2:
			CostType = MutliLanguage.GetText("comm_money_gold");
			break;
		case 3:
			CostType = MutliLanguage.GetText("comm_money_jianghun");
			break;
		case 4:
			CostType = MutliLanguage.GetText("comm_money_reputation");
			break;
		}
		for(int i = 0; i < rebateArray.Count;i++)
		{
			ISFSObject temp = rebateArray.GetSFSObject(i);
			Debug.Log("RechargeArray" + i + "="+temp.GetInt("requireConsume"));
			RechargeArray[i] = temp.GetInt("requireConsume");
			// Tier objects start named 1, 2, 3 and so on and are renamed to their numId, so after
			// this loop the positional names are gone.
			Transform rebate = rebate_List.FindChild(""+(i+1));
			rebate.name = temp.GetInt("numId").ToString();
			Collider rebate_Collider = rebate.GetComponent<BoxCollider>();
			UISprite rebate_sprite = rebate.FindChild("icon").GetComponent<UISprite>();
			
			UILabel day = rebate.FindChild("day").GetComponent<UILabel>();
			day.text = "[c4730a]"+temp.GetUtfString("libaoName")+"[-]";
			int state = temp.GetInt("state");
			// State 0 leaves the tier unclaimable. State 1 lights the icon by appending _on to its
			// current sprite name and enables clicks. State 2 lights it too, blocks clicks and
			// shows the claimed mark.
			switch(state)
			{
			case 0:
				rebate_Collider.enabled = false;
				break;
			case 1:
				rebate_sprite.spriteName = rebate_sprite.spriteName+"_on";
				rebate_Collider.enabled = true;
				can_get = true;
				break;
			case 2:
				rebate_Collider.enabled = false;
				rebate_sprite.spriteName = rebate_sprite.spriteName+"_on";
				UISprite getSprite = rebate.FindChild("get").GetComponent<UISprite>();
				getSprite.enabled = true;
				break;
			}
			// 对应的label
			UILabel[] _rewards = new UILabel[]{ rebate.FindChild(_reward0).GetComponent<UILabel>(),
												rebate.FindChild(_reward1).GetComponent<UILabel>(),
												rebate.FindChild(_reward2).GetComponent<UILabel>()};
			// Each tier has three reward labels, filled in list order; the four currency names are
			// written directly, and anything else is looked up in the tool table for its name and
			// quality color.
			ISFSArray list = temp.GetSFSArray("toolList");
			for (int j = 0; j<list.Count; j++) {
				ISFSObject toolinfo = list.GetSFSObject(j);
				string tool_name =  toolinfo.GetUtfString("toolIndexName");
				int tool_num = toolinfo.GetInt("toolCount");
				switch(tool_name)
				{
				case "gold":
					_rewards[j].text = MutliLanguage.GetText("comm_money_gold")+"x"+tool_num;
					break;
				case "assets":
					_rewards[j].text = MutliLanguage.GetText("comm_money_assets")+"x"+tool_num;
					break;
				case "reputation":
					_rewards[j].text = MutliLanguage.GetText("comm_money_reputation")+"x"+tool_num;
					break;
				case "jianghun":
					_rewards[j].text = MutliLanguage.GetText("comm_money_jianghun")+"x"+tool_num;
					break;
				default:
				{
					Tools _temp = _System.dateBase.toolinfo[tool_name];
					tool_name = _temp.name;
					_rewards[j].text = _System.pubElemt.GetQuali_Color(_temp.quality) + tool_name +"[-]" + "x" +tool_num;
					break;
				}
				}
			}
		}
		MAXRECHARGE = RechargeArray[rebateArray.Count-1];
		Debug.Log(MAXRECHARGE);
		Recharged.text = MutliLanguage.GetText("activity_text_have_use") + " "+ currRecharge;
		return true;
	}

	/// <summary>
	/// 设置当前返利位置
	/// </summary>
	void Set_Current_RebatePosition()
	{
		if(!can_get)
		{
			current_Rebate.enabled = false;
			return;
		}
		Vector3 temp = current_Rebate.transform.localPosition;
		current_Rebate.enabled = true;
		// The marker sits on the highest tier reached, 118 units per tier from -350. With
		// thresholds 100, 500 and 1000 and 600 spent, the level is 2, the index 1 and x = -232. At
		// or over the maximum it sits on the last tier.
		if(currRecharge >= MAXRECHARGE)
		{
			current_Rebate.transform.localPosition = new Vector3((-350+ 118 * (RechargeArray.Length-1)),temp.y,temp.z);
		}else{
			int nextRebate = Get_NextRebate(currRecharge,true)-1;
			current_Rebate.transform.localPosition = new Vector3((-350 + 118*nextRebate),temp.y,temp.z);
		}
	}

	/// <summary>
	/// 设置下一个目标
	/// </summary>
	void Set_NearTarget()
	{
		// The next-target marker goes on the first tier not yet reached, at -360 plus 118 per
		// level, and is hidden once the maximum is reached.
		if(currRecharge >= MAXRECHARGE)
		{
			nearTarget.GetComponent<UISlicedSprite>().enabled = false;
		}else{
			nearTarget.GetComponent<UISlicedSprite>().enabled = true;
			Vector3 temp = nearTarget.localPosition;
			int nextRebate = Get_NextRebate(currRecharge,true);
			nearTarget.localPosition = new Vector3((-360 + 118 * nextRebate),temp.y,temp.z);
		}
	}

	/// <summary>
	/// 计算进度条
	/// </summary>
	void Calcula_Recharge_ProcessBar()//玩家充值基數
	{
		float temp = currRecharge;
		// The spend is clamped to 0..MAXRECHARGE so the bar stays within 0..1; 600 of 1000 gives
		// 0.6. If MAXRECHARGE is 0, 0/0 is NaN, the >= test fails and the bar is set to 0.
		temp = Mathf.Clamp(temp,0,MAXRECHARGE);
		if(temp/MAXRECHARGE >=0)
		{
			rebate_ProcessBar.sliderValue = temp/MAXRECHARGE;
		}else{
			rebate_ProcessBar.sliderValue = 0;
		}
	}
	
	/// <summary>
	/// 设置下一个奖励信息。
	/// </summary>
	void Set_NextReateInfo()
	{
		Debug.Log(currRecharge+"___"+MAXRECHARGE);
		if(currRecharge >= MAXRECHARGE)
		{
			nextRebate_need.text = "[00CC00]"+MutliLanguage.GetText("activity_text_dont_forget_get_todays_fanli");
		}else{
			// With 600 spent and a next threshold of 1000, the text shows 400 more needed,
			// followed by CostType.
			int nextRebate = Get_NextRebate(currRecharge);
			int Recharge = nextRebate - currRecharge;
			nextRebate_need.text = MutliLanguage.GetText ("activity_text_consume_more",
			                                              "[c4730a]"+Recharge + CostType);
		}
	}

	/// <summary>
	/// 获取下一个可以获取的充值返利基數
	/// </summary>
	/// <returns><c>true</c>, if next rebate was gotten, <c>false</c> otherwise.</returns>
	/// <param name="currRecharge">Curr recharge.</param>
	int Get_NextRebate(int currRecharge,bool bGetLevel = false)
	{
		// At or above the maximum there is no next tier: the level is the tier count and the
		// threshold is MAXRECHARGE.
		if(currRecharge >= MAXRECHARGE)
		{
			if(bGetLevel)
				return RechargeArray.Length;
			return MAXRECHARGE;
		}
		int templevel = 0;
		// Scans for the first threshold above the spend; a threshold met exactly counts as
		// reached. The scan stops at the last element at the latest, since the branch above
		// ensures currRecharge is below it. With 100, 500 and 1000 and 500 spent, it gives level 2
		// and threshold 1000.
		while(RechargeArray[templevel]  <=  currRecharge)
		{
			templevel +=1;
		}
		if(bGetLevel)
			return templevel;
		return RechargeArray[templevel];
	}

	/// <summary>
	/// 显示提示信息
	/// </summary>
	void Display_Tips(ISFSObject obj)
	{
		ISFSArray Tipsobj = obj.GetSFSArray("rewardToolTips");
		int num = Tipsobj.Count;
		if(num <= 0)
		{
			Debug.LogWarning("沒有提示信息！");
			return;
		}
		for(int i =0;i<num;i++)
		{
			// Tips naming any of the four currencies are skipped, so only other rewards appear as
			// warnings.
			if(Tipsobj.GetUtfString(i).Contains(MutliLanguage.GetText("comm_money_assets"))
            || Tipsobj.GetUtfString(i).Contains(MutliLanguage.GetText("comm_money_gold"))
            || Tipsobj.GetUtfString(i).Contains(MutliLanguage.GetText("comm_money_jianghun"))
            || Tipsobj.GetUtfString(i).Contains(MutliLanguage.GetText("comm_money_reputation")))
			{
				continue;
			}
			UISystemManager.uiManager.Load_Tx_Warming(Tipsobj.GetUtfString(i));
		}
	}

	/// <summary>
	/// 初始化倒計時
	/// </summary>
	/// <param name="_result">Result.</param>
	void Init_Time(ISFSObject _result)
	{
		int sec = _result.GetInt("activityOpenConsumeColdDown");
		// Splits the remaining seconds into units; 90061 gives 1 day, 1 hour, 1 minute and 1
		// second.
		day = sec / 86400;
		hour = (sec % 86400) / 3600;
		minu = (sec % 86400 % 3600) / 60;
		second = (sec % 86400 % 3600) % 60;
		Apply_Time();
		// The repeating tick starts only once, so calling this again on each claim resets the
		// values without adding a second timer.
		if(!IsInvoking("UpdateTime"))
		{
			InvokeRepeating("UpdateTime", 0, 1);
		}
	}

	void Apply_Time()
	{
		Dictionary<string,string> obj = new Dictionary<string, string>();
		obj.Add("day",day.ToString());
		obj.Add("hour",hour.ToString());
		obj.Add("minute",minu.ToString());
        obj.Add("second", second.ToString());
        // The localized template fills in its day, hour, minute and second keys.
        time.text = MutliLanguage.GetText("activity_text_count_down_day", obj);
	}

	/// <summary>
	/// 更新倒計時信息
	/// </summary>
	void UpdateTime()
	{
		// Counts down one second, borrowing from the next larger unit when a unit is zero, so 1
		// day 0:00:00 becomes 0 days 23:59:59; at all zeros it stays at zero while still ticking.
		if(second >0)
		{
			second --;
		}
		else if(minu >0)
		{
			minu --;
			second = 59;
		}
		else if(hour >0)
		{
			hour --;
			minu = 59;
			second = 59;
		}
		else if(day >0)
		{
			day --;
			hour = 23;
			minu = 59;
			second = 59;
		}
		else
		{
			day = 0;
			hour = 0;
			minu = 0;
			second = 0;
		}
		Apply_Time();
	}
}
