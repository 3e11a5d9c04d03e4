/*
 * Drives a legion tree panel. Start requests "Legion.getLegionGodTreeInfo", and SetUI takes the
 * server result to fill the intro, lay out each fruit slot from the "fruitInfo" array and start
 * the watering cooldown. Slot clicks reach setChoseFruit, which moves the selection marker and,
 * after the first selection, either asks for a reward or shows a two-second info panel; Water
 * sends a watering request for the selected fruit. GetFruit and GetWater handle the replies by
 * rebuilding the whole view through SetUI. The cooldown counts down once per second and asks for
 * fresh tree info when it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class GodTreeManager : MonoBehaviour {
	
		#region Var 
		[SerializeField]
		private Transform[] Fruit;
		[SerializeField]
		private Transform Choose;
		[SerializeField]
		private UILabel Info;
		[SerializeField]
		private UILabel waterTime;
		[SerializeField]
		private UISprite WaterIcon;
		[SerializeField]
		private Transform WaterReward;
		#endregion
		#region Prva
		/// <summary>
		/// Stays false until setChoseFruit has run once; that first call only selects, so the
		/// automatic selection made by SetFruit sends no request.
		/// </summary>
		private bool firstChoose=false;
		private ISFSArray FruitsInfo;
		/// <summary>
		/// Reset on each SetFruit pass; marks that the first locked slot has already shown its
		/// required level.
		/// </summary>
		private bool open1;
		/// <summary>
		/// Seconds left before watering is allowed; reassigned by SetUI and decremented once per
		/// second by SetWaterCdGo.
		/// </summary>
		private int waterCdTime;
		/// <summary>
		/// Stops SetUI from starting a second countdown; a running countdown reads waterCdTime each
		/// tick, so a new value from SetUI carries on in that countdown.
		/// </summary>
		private bool CdTimeGoing=false;// cd time ing 
		#endregion

		#region Variables Built-in
		/// <summary>
		/// Server id of the selected fruit, sent with reward and watering requests; Choosefruitnum
		/// is the slot index used to read FruitsInfo and place effects.
		/// </summary>
		private int chooseFruit;
		private int Choosefruitnum;
		#endregion


		private void Start()
		{
			_System.netWorld.SendQuestionScenceInfo("Legion.getLegionGodTreeInfo",false,true);
		}
		public void SetUI(ISFSObject result)
		{
			Info.text=result.GetUtfString("godTreeIntro");
			waterCdTime=result.GetInt("waterCooldownLeaveTime");//浇水cd
			FruitsInfo=result.GetSFSArray("fruitInfo");//水果信息

			SetFruit(FruitsInfo);
			SetWaterCD();
		}
		/// <summary>
		/// 设置水果
		/// </summary>
		/// <param name="Fruits">Fruits.</param>
		void SetFruit(ISFSArray Fruits)
		{
			// Loops over the slot count rather than the array size.
			int length=Fruit.Length;
			open1=false;

			for (int i = 0; i < length; i++) {
				ISFSObject fruit=Fruits.GetSFSObject(i);
				SetOneFruit(fruit,Fruit[i]);
			}
			// Simulates a click on the first slot so that a slot is selected after the first load;
			// once firstChoose is set in setChoseFruit this no longer runs.
			if(!firstChoose)
			{
				Fruit[0].GetComponent<GodTreeClick>().OnClick();
			}

		}
		/// <summary>
		/// 设置单个水果
		/// </summary>
		/// <param name="fruit">Fruit.</param>
		void SetOneFruit(ISFSObject fruit,Transform tran)
		{
			// A state of 0 marks a locked slot. Only the first locked slot in a pass shows its
			// required level and frame and is flagged closed; later locked slots are blanked. With
			// states 1,1,0,0, slot 2 shows the level and slot 3 is empty.
			int state=fruit.GetInt("fruitSoltState");//状态
			UILabel close=tran.FindChild("close").GetComponent<UILabel>();
			UISprite hand=tran.FindChild("hand").GetComponent<UISprite>();
			UISprite icon=tran.FindChild("icon").GetComponent<UISprite>();
			TweenPosition tp=icon.GetComponent<TweenPosition>();
			TweenScale m_TweenScale=hand.GetComponent<TweenScale>();
			UISprite kuang=tran.FindChild("kuang").GetComponent<UISprite>();
			UILabel info=tran.FindChild("info").GetComponent<UILabel>();
			GodTreeClick gtc=tran.GetComponent<GodTreeClick>();

			if(state==0)//未开启
			{
				tp.enabled=false;//不动
				if(!open1) //第一个未开启显示等级
				{
					hand.enabled=false;
					icon.enabled=false;
					info.text=string.Empty;
					
					close.text=fruit.GetUtfString("requireLevel");
					close.enabled=true;
					gtc.close=true;
					kuang.enabled=true;
					open1=true;
					return;
				}
				else//第一个后都不显示
				{
					hand.enabled=false;
					icon.enabled=false;
					kuang.enabled=false;
					info.text=string.Empty;
					return;
				}
			}

			close.text=string.Empty;
			gtc.close=false;
			kuang.enabled=true;
			gtc.fruitid=fruit.GetInt("fruitId");//水果id
			// Types not listed below leave iconName empty, so the sprite becomes just "1" or "0".
			int type=fruit.GetInt("fruitType");//果实类型 1->resPoint;2->reputation;3->stealGold 乌果 5 item 4 baoshi
			int qutality=fruit.GetInt("fruitQuality");//颜色
			// The colour helper is given quality plus one.
			string name=_System.pubElemt.GetQuali_Color (qutality+1)+fruit.GetUtfString("fruitName");//名字
			int waterCount=fruit.GetInt("curWaterCount");//浇水次数
			int waterma=fruit.GetInt("maxWaterCount");//浇水总次数
			bool canGetReward=fruit.GetBool("canGetReward");// 领取

			info.text=name;
			string iconName=string.Empty;
			switch(type)//类型
			{
			case 1:
				iconName="assets";
				break;
			case 2:
				iconName="reputation";
				break;
			case 3:
				iconName="gold";
				break;
			case 5:
				iconName="item";
				break;
			case 4:
				iconName="baoshi";
				break;
			}
			tp.enabled=true;
			// When the reward is ready, the icon uses the "1" sprite, moves on a faster 0.5 s
			// tween and the hand pulses. Otherwise it uses the "0" sprite with a 1 s tween, and
			// the name gets a line with current and maximum waterings, such as 2 of 5.
			if(canGetReward)//领取奖励
			{
				hand.enabled=true;
				icon.spriteName=iconName+"1";
				tp.duration=0.5f;
				m_TweenScale.enabled=true;
			}
			else//为浇水
			{
				Dictionary<string,string> dir=new Dictionary<string, string>();
				dir.Add("value1",""+waterCount);
				dir.Add("value2",""+waterma);
				info.text=info.text+"\n"+MutliLanguage.GetText("legion_god_tree_text_water_time",dir);

				icon.spriteName=iconName+"0";
				tp.duration=1;
				hand.enabled=false;
				m_TweenScale.enabled=false;
			}
			icon.enabled=true;
		}
		/// <summary>
		/// 浇水倒计时
		/// </summary>
		void SetWaterCD()
		{
			// Returns at once while a countdown coroutine is already running.
			if(CdTimeGoing)
			{
				return;
			}
			// The icon switches to the cooling sprite only here. The coroutine switches it back to
			// "Gourd_0" when the countdown ends, and this method does so when there is no cooldown.
			if(waterCdTime>0)
			{
				WaterIcon.spriteName="Gourd_1";
			}
			else
			{
				waterTime.text="[00CC00]"+MutliLanguage.GetText("legion_god_tree_text_waterable");
				WaterIcon.spriteName="Gourd_0";
				return;
			}
			CdTimeGoing=true;
			StartCoroutine(SetWaterCdGo());
		}
		/// <summary>
		/// Each step shows the time left, waits one second, decrements the counter and starts a
		/// fresh coroutine instead of looping. Starting from 3, it shows 3, 2 and 1, and at 0 it
		/// resets the icon, clears CdTimeGoing and asks the server for fresh tree info.
		/// </summary>
		IEnumerator SetWaterCdGo()
		{
			if(waterCdTime<=0)
			{
				waterTime.text="[00CC00]"+MutliLanguage.GetText("legion_god_tree_text_waterable");
				WaterIcon.spriteName="Gourd_0";
				CdTimeGoing=false;
				_System.netWorld.SendQuestionScenceInfo("Legion.getLegionGodTreeInfo",false,true);
				yield break;
			}
			waterTime.text=int_to_time(waterCdTime,true);
			yield return new WaitForSeconds(1);
			waterCdTime--;
			StartCoroutine(SetWaterCdGo());
		}
		/// <summary>
		/// int to time 
		/// </summary>
		/// <param name="time">Time.</param>
		string int_to_time(int time,bool hours=true)
		{
			string today=string.Empty;
			int shi=0;
			int fen=0;
			if(hours)
			{
				fen=time%60;
				if(fen<10)
				{
					today=":0"+fen;
				}
				else 
				{
					today=":"+fen;
				}
				shi=time/60;
				fen=shi%60;
				if(fen<10)
				{
					today=":0"+fen+today;
				}
				else
				{
					today=":"+fen+today;
				}
				shi=time/3600;
				if(shi<10)
				{
					today="0"+shi+today;
				}
				else
				{
					today=shi+today;
				}
			}
			else
			{
				shi=time/60;
				if(shi<10)
				{
					today="0"+shi;
				}
				else
				{
					today=shi.ToString();
				}
				shi=time%60;
				if(shi<10)
				{
					today=today+":0"+shi;
				}
				else
				{
					today=today+":"+shi;	
				}
			}

			return today;
		}
		/// <summary>
		/// 选择水果
		/// </summary>
		public void setChoseFruit(Transform tran,bool close,int fruitid,int fruitnum)
		{
			chooseFruit=fruitid;//选择的水果id
			Choosefruitnum=fruitnum;//第几个水果
			Choose.localPosition=Fruit[fruitnum].localPosition;
			Debug.Log(fruitid+"__"+close);
			if(close)//未开启
			{
				return ;
			}
			ISFSObject fruitObj=FruitsInfo.GetSFSObject(fruitnum);
			bool  canGetReward=fruitObj.GetBool("canGetReward");//是否领取
		
			Debug.Log(firstChoose);
			if(!firstChoose)//第一次选择 不走判断
			{
				firstChoose=true;
				return ;
			}

			if(canGetReward)//领取
			{
				Debug.Log("领取");
				SFSObject son=new SFSObject();
				son.PutInt("fruitId",chooseFruit);
				_System.netWorld.Sendqestion("Legion.getLegionGodTreeFruitReward",son,false);
			}
			else//浇水
			{
				Vector3 help=Fruit[fruitnum].localPosition;
				WaterReward.localPosition=new Vector3(help.x,help.y,-20);//放到指定位置
				UILabel fruitname=WaterReward.FindChild("name").GetComponent<UILabel>();
				UILabel watertimes=WaterReward.FindChild("watertime").GetComponent<UILabel>();
				UILabel rewards=WaterReward.FindChild("reward").GetComponent<UILabel>();
				fruitname.text=fruitObj.GetUtfString("fruitName");//名字
				int choWater=fruitObj.GetInt("curWaterCount");//浇水次数
				int maWater=fruitObj.GetInt("maxWaterCount");//浇水总次数
				watertimes.text=MutliLanguage.GetText("legion_god_tree_label_grow_up_need_water")+" "+choWater+"/"+maWater;
				rewards.text=fruitObj.GetUtfString("rewards");//奖励;

				// Stopping and then starting by name restarts the two-second timer, so after rapid
				// clicks the panel stays up for a full two seconds from the latest click.
				StopCoroutine("SetWindow");
				StartCoroutine("SetWindow");
			}
		}
		IEnumerator SetWindow()
		{
			UIPanel uip= WaterReward.GetComponent<UIPanel>();//展示水果信息
			uip.enabled=true;
			yield return new WaitForSeconds(2);
			uip.enabled=false;
		}
		/// <summary>
		/// Acts on the last selected slot; if the fruit's reward has not been collected yet, it
		/// shows a warning instead of sending a watering request.
		/// </summary>
		public void Water()
		{
			Debug.Log(Choosefruitnum);
			ISFSObject fruitObj=FruitsInfo.GetSFSObject(Choosefruitnum);
			bool  canGetReward=fruitObj.GetBool("canGetReward");//是否领取
			Debug.Log(canGetReward+"~~"+fruitObj.GetUtfString("fruitName"));
			if(canGetReward)//先领取
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_god_tree_text_error_get_fruit_first"),2);
			}
			else//浇水
			{
				SFSObject fruit=new SFSObject();
				fruit.PutInt("fruitId",chooseFruit);
				_System.netWorld.Sendqestion("Legion.waterLegionGodTreeFruit",fruit,false);//浇水
			}
		}
		/// <summary>
		/// 领取果实刷新数据
		/// </summary>
		public void GetFruit(ISFSObject result)
		{
			SetUI(result);
			string info=result.GetUtfString("rewardTips");//弹出提示 什么 结果
			UISystemManager.uiManager.Load_Tx_Warming(info,1);

		}
		/// <summary>
		/// 浇水
		/// </summary>
		/// <param name="result">Result.</param>
		public void GetWater(ISFSObject result)
		{
			string info=result.GetUtfString("waterTips");
			UISystemManager.uiManager.Load_Tx_Warming(info,1);
			SetUI(result);

			Vector3 tranpos=Fruit[Choosefruitnum].localPosition;
			Transform efftran=UIManager.CreateAssestUnique("UI/ArmyGroup/godTreeEff","godTreeEff",Fruit[0].parent,GameLayer.UI);
			if(efftran==null)
			{
				return ;
			}
			efftran.localPosition =tranpos;
			StartCoroutine(destorySelf(efftran,2f));//2s销毁
		}
		/// <summary>
		/// 2s销毁
		/// </summary>
		/// <returns>The self.</returns>
		IEnumerator destorySelf(Transform tran,float time)
		{
			yield return new WaitForSeconds(time);
			Destroy(tran.gameObject);
		}
}
