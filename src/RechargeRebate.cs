/*
 * Drives the recharge rebate panel. Set_value reads total recharged gold and the reward tiers,
 * styles each gift box by state, then draws the progress bar, the reached-tier marker and the
 * amount still needed. A countdown seeded from activityOpenRechargeColdDown ticks once a second
 * through UpdateTime. After a claim, Update_RebateList refreshes the timer, marks the box found by
 * numId as taken and shows the reward tips. RechargeArray and MAXRECHARGE, filled by
 * Init_RebateListInfo, back every tier lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class RechargeRebate : MonoBehaviour
{

	/** features: 充值返利界面脚本
	 *  function list:
	 *  (1): set value for all widget (array objs)
	 *  (2): Update widget value(array objs) will be invoked when "get" mouse click
	 * ***/

	/// <summary>
	/// 充值监控，用于显示宝箱领取过程
	/// </summary>
	[SerializeField]
	private UISlider	rebate_ProcessBar;
	/// <summary>
	/// 当前用警告框显示目前玩家所能获得的最高返利原始大小500*89
	/// </summary>
	[SerializeField]
	private UISlicedSprite current_Rebate;
	/// <summary>
	/// 活动持续时间
	/// </summary>
	[SerializeField]
	private UILabel time;
	/// <summary>
	/// 距下一档返利充值所需额度
	/// </summary>
	[SerializeField]
	private UILabel nextRebate_need;
	/// <summary>
	/// 界面主题
	/// </summary>
	[SerializeField]
	private UILabel Titile;
	/// <summary>
	/// 提示信息
	/// </summary>
	[SerializeField]
	private UILabel tips;
	/// <summary>
	/// 已充值信息
	/// </summary>
	[SerializeField]
	private UILabel Recharged;
	/// <summary>
	/// 正在冲刺的目标宝箱指示
	/// </summary>
	[SerializeField]
	private Transform nearTarget;
	/// <summary>
	/// 礼包列表
	/// </summary>
	[SerializeField]
	private Transform rebate_List;
	/// <summary>
	/// 充值需求要达到的大小，对应每一个档次
	/// </summary>
	private long[] RechargeArray;

	/// <summary>
	/// The last tier threshold: at or above it the bar is full and no next tier is shown.
	/// </summary>
	private long MAXRECHARGE;
	/// <summary>
	/// 天数
	/// </summary>
	private int day = 0;
	/// <summary>
	/// 小时数
	/// </summary>
	private int hour = 0;
	/// <summary>
	/// 分钟数
	/// </summary>
	private int minu = 0;
	/// <summary>
	/// 秒数
	/// </summary>
	private int second = 0;
	/// <summary>
	/// 充值数
	/// </summary>
	private long currRecharge;

	private string iconName_geted = "box6";
	private string iconName_unget = "box3";
	private string icnoName_noget = "box1";

	private string _reward0 = "reward0";
	private string _reward1 = "reward1";
	private string _reward2 = "reward2";
	/// <summary>
	/// Set when any box is in state 1; it is only ever set to true here, and it gates the
	/// reached-tier marker.
	/// </summary>
	private bool can_get = false;
	/// <summary>
	///  显示返利信息
	/// </summary>
	/// <param name="_result">ISFSOject 服务器传回来的信息</param>
	public void Set_value (ISFSObject _result)
	{
		

		// The drawing steps depend on RechargeArray and MAXRECHARGE, which this call fills, so it
		// must succeed first.
		if (Init_RebateListInfo (_result)) {
			Init_Time (_result);
			Calcula_Recharge_ProcessBar ();
			Set_Current_RebatePosition ();
			Set_NextReateInfo ();
		} else {
			Debug.LogError ("初始化充值返利信息失敗！！\n RechargeRebate.cs");
		}
	}
	/// <summary>
	/// 更新展示礼包
	/// </summary>
	/// <param name="obj">ISFSObject 服务器回传的信息</param>
	public void Update_RebateList (ISFSObject obj)
	{
        
		Init_Time (obj);
		var numId = obj.GetInt ("numId");
		// Init_RebateListInfo renamed each box to its numId, so the box can be found here by that
		// id.
		Transform _lb = rebate_List.FindChild (numId.ToString());
        if (!_lb)
        {
            Debug.LogError("NullTransform");
            return;
        }
		var _ctIcon = _lb.GetComponent<BoxCollider> ();
		// Collider off and get mark on: the same look as state 2.
		_ctIcon.enabled = false;
		var _gtSprite = _lb.FindChild ("get").GetComponent<UISprite> ();
 
		_gtSprite.enabled = true;
		Display_Tips (obj);
	}
	/// <summary>
	/// 初始化充值返利信息
	/// </summary>
	/// <param name="_result">ISFSObject</param>
	private bool Init_RebateListInfo (ISFSObject _result)
	{
		// An empty object returns false, so Set_value only logs.
		if (_result.Size () <= 0) {

			return false;
		}
		currRecharge = _result.GetLong ("totalRechargeGold");
		ISFSArray _array = _result.GetSFSArray ("rewardList");
		RechargeArray = new long[_array.Count];
		tips.text = "[007f00]" + _result.GetUtfString ("tips");
		for (int i = 0; i < _array.Count; i++) {
			ISFSObject _obj = _array.GetSFSObject (i);

			RechargeArray [i] = _obj.GetInt ("requireGold");


			// Boxes start named 1, 2, ... in list order and are renamed to numId so later claims
			// can find them.
			Transform _gift = rebate_List.FindChild (string.Empty + (i + 1));//找到对应的礼盒
			Transform _lb = _gift;
			var numId = _obj.GetInt ("numId");
			_lb.name = numId.ToString();
			Collider _dlboxCollder = _gift.GetComponent<BoxCollider> ();//获取该碰撞器
			UISprite _dlboxIcon = _gift.FindChild ("icon").GetComponent<UISprite> ();        //获取该Icon
			UILabel _dlboxDay = _gift.FindChild ("day").GetComponent<UILabel> ();//获取该天数
			_dlboxDay.text = "[c4730a]" + _obj.GetUtfString ("libaoName") + "[-]";
			#region 处理礼包状态,设置icon
			var state = _obj.GetInt ("state");
			// State 0 is locked; 1 is claimable, with a lit icon and the collider on; 2 is
			// claimed, with a lit icon, the collider off and the get mark shown.
			switch (state) {
			case 0:
				_dlboxCollder.enabled = false;
				break;

				
			case 1:
				{

					_dlboxIcon.spriteName = _dlboxIcon.spriteName + "_on";


					_dlboxCollder.enabled = true;
					can_get = true;
				}
				break;
			case 2:
				{

					_dlboxCollder.enabled = false;
					_dlboxIcon.spriteName = _dlboxIcon.spriteName + "_on";
					UISprite _dlbxGetSprite = _gift.FindChild ("get").GetComponent<UISprite> ();
					_dlbxGetSprite.enabled = true;
				}

				break;
			}
			#endregion
			#region 处理奖励
			UILabel[] rewardLb = new UILabel[3];
			rewardLb [0] = _gift.FindChild (_reward0).GetComponent<UILabel> ();
			rewardLb [1] = _gift.FindChild (_reward1).GetComponent<UILabel> ();
			rewardLb [2] = _gift.FindChild (_reward2).GetComponent<UILabel> ();
			//获取物品信息
			ISFSArray toolList = _obj.GetSFSArray ("toolList");
			// Tool j writes label j, so a tier can hold at most three tools.
			for (int j = 0; j < toolList.Count; j++) {
				ISFSObject goodInfo = toolList.GetSFSObject (j);
				string tool_name = goodInfo.GetUtfString ("toolIndexName");
				int tool_count = goodInfo.GetInt ("toolCount");

				switch (tool_name) {
				case "gold":
				case "assets":
				case "reputation":
				case "jianghun":
					{
						switch (tool_name) {
						case "gold":
							rewardLb [j].text =MutliLanguage.GetText("comm_money_gold") + "x" + tool_count;
							break;
						case "assets":
							rewardLb [j].text =MutliLanguage.GetText("comm_money_assets") + "x" + tool_count;
							break;
						case "reputation":
							rewardLb [j].text = MutliLanguage.GetText("comm_money_reputation")+"x" + tool_count;
							break;
						case "jianghun":
							rewardLb [j].text = MutliLanguage.GetText("comm_money_jianghun")+"x" + tool_count;
							break;
						}
						break;
					}

				default:
					//方法中目前显示的是道具ID 通过道具表查道具名 显示道具名x 数量
					Tools info =  _System.dateBase.toolinfo[tool_name];//得到道具信息的数据库
					tool_name = info.name;
					rewardLb [j].text = _System.pubElemt.GetQuali_Color(info.quality)+tool_name + "[-]x" + tool_count;
					break;
				}
			}
			#endregion

		}
        // Requires a non-empty rewardList, because the maximum is read from its last entry.
        MAXRECHARGE = RechargeArray[_array.Count - 1];
		Recharged.text = MutliLanguage.GetText("activity_text_have_recharge") + " " + currRecharge;
		return true;
	}
	#region 显示部分
	/// <summary>
	/// 设置当前玩家目前可以领取的返利图标
	/// </summary>
    private void Set_Current_RebatePosition()
    {
        // The marker is hidden below 500 recharged or when no box is claimable.
        if (currRecharge < 500 || !can_get)
        {
            current_Rebate.enabled = false;
            return;
        }
        var pos = current_Rebate.transform.localPosition;
        current_Rebate.enabled = true;
        if (currRecharge >= MAXRECHARGE)
        {
            // Boxes are 118 units apart from -350, so at the maximum the marker sits over the last
            // box; with 3 tiers that is -350 + 236 = -114.
            current_Rebate.transform.localPosition = new Vector3(-350 + 118 * (RechargeArray.Length - 1), pos.y, pos.z);
        }
        else
        {
            
            // Index of the highest reached tier: with tiers 500, 1000, 2000 and 800 recharged,
            // Get_NextRebate returns 1, so _tmp is 0 and x is -350.
            var _tmp = Get_NextRebate(currRecharge, true) - 1;
          
            current_Rebate.transform.localPosition = new Vector3(-350 + (118 * (_tmp)), pos.y, pos.z);
        }
    }
	/// <summary>
	/// 设置冲刺顶点的indicator
	/// </summary>
	private void Set_NearTarget ()
	{
		if (currRecharge >= MAXRECHARGE) {
			nearTarget.GetComponent<UISlicedSprite> ().enabled = false;
		} else {
			nearTarget.GetComponent<UISlicedSprite> ().enabled = true;
			var _pos = nearTarget.localPosition;
			var _day = Get_NextRebate (currRecharge, true);
		
			// Places the indicator 10 units left of the next unreached box's slot.
			nearTarget.localPosition = new Vector3 (-360 + 118 * _day, _pos.y, _pos.z);
		}
	}
	/// <summary>
	/// 计算充值监控percent
	/// </summary>
	private void Calcula_Recharge_ProcessBar ()
	{
		float rechargePercent = currRecharge;
		// Clamping keeps the bar at full when recharge exceeds the maximum; 800 of 2000 gives 0.4.
		rechargePercent = Mathf.Clamp (rechargePercent, 0, MAXRECHARGE);
		rebate_ProcessBar.sliderValue = rechargePercent / MAXRECHARGE;
	}
	/// <summary>
	/// 设置下一档介绍消息
	/// </summary>
	private void Set_NextReateInfo ()
	{
		if (currRecharge < MAXRECHARGE) {
			var nextRechargeCount = Get_NextRebate (currRecharge);
			// With tiers 500, 1000, 2000 and 800 recharged, this is 1000 - 800 = 200.
			var needRecharge = nextRechargeCount - currRecharge;
			nextRebate_need.text = MutliLanguage.GetText("activity_text_recharge_more","[c4730a]"+needRecharge);
		} else {
			nextRebate_need.text = "[00CC00]"+MutliLanguage.GetText("activity_text_dont_forget_get_todays_fanli");
		}
	}
	/// <summary>
	/// Gets the  the value of next _rebate.
	/// </summary>
	/// <returns>The _next rebate.</returns>
	/// <param name="currRecharge">Curr recharge current recharge value.</param>
	/// <param name="bGetLevel">If set to <c>true</c> b level will return the index of the item either.</param>
	private long Get_NextRebate (long currRecharge, bool bGetLevel = false)
	{
        //如果充值大于最大充值时，显示上一个
        if (currRecharge >= MAXRECHARGE)
        {

            // At or above the maximum, returns the tier count or the maximum itself.
            if (bGetLevel)
            {
                return RechargeArray.Length;
            }
            else
            {
                
                return MAXRECHARGE;
            }
        }
        else
        {
            // Finds the first tier above currRecharge. The scan stops inside the array because
            // currRecharge is below the last entry in this branch. With bGetLevel it returns that
            // index instead of the threshold.
            int i = 0;
            while (RechargeArray[i] <= currRecharge)
            {
                i++;
            }
            if (bGetLevel)
            {
                return i;
            }
            else
            {
                return RechargeArray[i];
            }
        }
	}
	/// <summary>
	/// 显示tips
	/// </summary>
	/// <param name="obj">Object.</param>
	private void Display_Tips (ISFSObject obj)
	{
		ISFSArray _array = obj.GetSFSArray ("rewardToolTips");
		int tipLen = _array.Count;
		if (tipLen <= 0) {
			Debug.LogWarning ("沒有提示信息！");
			return;
		}
		for (int i = 0; i < tipLen; i++) {
			// Shows each tip string through Load_Tx_Warming.
			UISystemManager.uiManager.Load_Tx_Warming (_array.GetUtfString (i));
		}
	}
	/// <summary>
	/// 初始化返利计时器
	/// </summary>
	/// <param name="_result">ISFSObject 服务器传回来的信息</param>
	private void Init_Time (ISFSObject _result)
	{
		Int32 _time = _result.GetInt ("activityOpenRechargeColdDown");
		// Splits seconds into parts: 90061 gives 1 day, 1 hour, 1 minute and 1 second.
		day = _time / 86400;//获取天数
		hour = (_time % 86400) / 3600;
		minu = (_time % 86400 % 3600) / 60;
		second = (_time % 86400 % 3600) % 60;
		Apply_Time ();
		// This guard stops repeated calls from Update_RebateList from starting extra timers.
		if (!IsInvoking ("UpdateTime")) {
			InvokeRepeating ("UpdateTime", 0, 1);
		}
	}
	/// <summary>
	/// 应用剩余时间
	/// </summary>
	private void Apply_Time ()
	{
		// Passes the four parts to MutliLanguage.GetText under the keys day, hour, minute and
		// second.
		var dic = new  Dictionary<string,string>();
		dic.Add("day",day.ToString());
		dic.Add("hour",hour.ToString());
		dic.Add("minute",minu.ToString());
		dic.Add("second",second.ToString());
		time.text = MutliLanguage.GetText ("activity_text_count_down_day",dic);
	}
	/// <summary>
	/// Updates the time.
	/// </summary>
	private void UpdateTime ()
	{
		// Counts down one second with borrowing: 1 day 00:00:00 becomes 0 days 23:59:59. At all
		// zeros it stays at zero but still redraws.
		if (second > 0) {
			second -= 1;
		} else {
			if (minu > 0) {
				minu -= 1;
				second = 59;
			} else {
				if (hour > 0) {
					hour -= 1;
					minu = 59;
					second = 59;
				} else {
					if (day > 0) {
						day -= 1;
						hour = 23;
						minu = 59;
						second = 59;
					} else {
						day = 0;
						hour = 00;
						minu = 00;
						second = 00;
					}
				}
			}
		}
		Apply_Time ();
	}
	#endregion
}
