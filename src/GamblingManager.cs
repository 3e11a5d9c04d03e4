/*
 * Runs a ten-slot prize wheel: it requests the wheel's setup, fills the slots and costs, asks the
 * player to confirm a one-draw or ten-draw spin, and turns the pointer onto the slot the server
 * picked. A Search method sends the spin request and resets the pointer. The server's reply goes
 * to GetResult, which starts ConUniformRotate; that hands over to ConRotate once the pointer is
 * slow and near the target, and ConRotate ends in ShowRewardTex. The fields aim, round,
 * randomindex and showtexTemp carry one spin's state across these steps, and ShowRewardTex resets
 * them.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class GamblingManager : MonoBehaviour {

	[SerializeField] private UILabel name;
	[SerializeField] private Transform point;
	[SerializeField] private UILabel ShowReward;
	[SerializeField] private Transform ShowReward_p;
	[SerializeField] private UISprite[] rewardList;
	[SerializeField] private UILabel[] rewardInfo;
	[SerializeField] private UISprite[] lights;
	[SerializeField] private UIAtlas item_atl;
	[SerializeField] private UIAtlas cailiao_atl;
	[SerializeField] private UIAtlas baoshi_atl;
	// 花費
	[SerializeField] private UILabel Cost1;
	[SerializeField] private UILabel Cost2;
	[SerializeField] private UILabel resultLabel;
	[SerializeField] private BoxCollider Wall;
	[SerializeField] private Transform Windows;

	private int cost1;
	private int cost10;

	[SerializeField] private Transform show_eff;
	/// <summary>
	/// Scroll position and clip range of the reward panel, captured in Start so ShowRewardTex can
	/// scroll the panel back to its starting view.
	/// </summary>
	Vector3 save_pos = new Vector3();
	Vector4 save_pos2 = new Vector4();
	string showtexTemp = string.Empty;
	[SerializeField] private UILabel gold;
	[SerializeField] private UILabel assets;
	/// <summary>
	/// Target slot number, 1-based (the last randomIndex entry plus one); -1 means no result yet,
	/// which keeps ConUniformRotate spinning.
	/// </summary>
	public int aim = -1;
	/// <summary>
	/// Counts frames where the pointer is near zero degrees; the pointer may only home in on aim
	/// once this drops below zero.
	/// </summary>
	private int round = 1;
	Tools showTool;


	private bool front = true;
	private ISFSArray randomindex;
	// Use this for initialization
	void Start () 
	{
		save_pos = ShowReward_p.localPosition;
		save_pos2 = (ShowReward_p as Transform).GetComponent<UIPanel>().clipRange;
		_System.netWorld.SendQuestionScenceInfo("LuckyWheel.getLuckyWheelInfo",false,true);
		SetMoney ();
	}

	void SetMoney()
	{
		CMainData temp = _System.gamedate.GetMainDate ();
		_System.gamedate.SetMoney(assets,temp.assets);
		_System.gamedate.SetMoney(gold,temp.gold);

	}

	public void SetUI(ISFSObject result)
	{
		name.text = result.GetUtfString("activityName");
		cost1 = result.GetInt("cost1");
		Cost1.text = "[c4730a]【"+cost1.ToString()+" "+MutliLanguage.GetText("comm_money_gold") +"】";
		cost10 = result.GetInt("cost2");
		Cost2.text = "[c4730a]【"+cost10.ToString()+" "+MutliLanguage.GetText("comm_money_gold") +"】";
		ISFSArray list = result.GetSFSArray("rewardList");
		// At most ten entries are shown, matching the ten 36-degree segments used when aiming.
		int cout = list.Count >= 10 ? 10 : list.Count;
		Debug.Log (cout);
		for (int i =0;i<cout;i++) {
			ISFSObject temp = list.GetSFSObject(i);
			string t_name = temp.GetUtfString("toolIndexName");
			int n = temp.GetInt("toolCount");
			Debug.Log(t_name);
			Debug.Log (_System.dateBase.toolinfo.ContainsKey ("gold"));
			Tools t = _System.dateBase.toolinfo[t_name];
			// 文本
			rewardInfo[i].text = _System.pubElemt.GetQuali_Color(t.quality) + t.name + "[-][6C6C6C]" + " x" + n;
			rewardList[i].GetComponent<GamblingClick>().tool = t;
			Set_Atl(rewardList[i],t.tu_name);
		}
	}

	void Set_Atl(UISprite sp,string name)
	{
		// The sprite's current atlas is kept if it already holds the name; otherwise item_atl,
		// cailiao_atl and baoshi_atl are tried in that order, and if none holds it the atlas is
		// left as is while the name is still assigned.
		if (sp.atlas.GetSprite(name) == null) {
			if (item_atl.GetSprite (name) != null) {
				sp.atlas = item_atl;
			} else if (cailiao_atl.GetSprite (name) != null) {
				sp.atlas = cailiao_atl;
			} else if (baoshi_atl.GetSprite (name) != null) {
				sp.atlas = baoshi_atl;
			}
		}
		(sp as UISprite).spriteName = name;
		sp.enabled = true;
	}
	void Show_Item(Tools t)
	{
		if(t == null)
			return;
		showTool = t;
		// Stopping by name before restarting resets the two-second display, so a second tool shown
		// within that time replaces the first instead of being hidden early by the older
		// coroutine.
		StopCoroutine("ShowWindows");
		StartCoroutine("ShowWindows");
	}

	IEnumerator ShowWindows()
	{
		UILabel name = Windows.FindChild("name").GetComponent<UILabel>();
		UILabel des = Windows.FindChild("info").GetComponent<UILabel>();
		name.text = _System.pubElemt.GetQuali_Color(showTool.quality) + showTool.name + "[-]";
		des.text = showTool.desc;
		UISystemManager.uiManager.set_enable(Windows,true);
		yield return new WaitForSeconds(2);
		UISystemManager.uiManager.set_enable(Windows,false);
	}

	/// <summary>
	/// 开始抽奖
	/// </summary>
	public void GetResult(ISFSObject result)
	{
		// 播放音效
		_System.music_manager.Play_effect(music_name.rotate);
		SetMoney();
		// The spin starts at -18 degrees per frame. The coroutine yields after its first rotation,
		// so aim, set further down in this method, is ready before the coroutine first checks it.
		StartCoroutine(ConUniformRotate(-18f));
		// Wall stays enabled for the whole spin and is disabled again in ShowRewardTex.
		Wall.enabled = true;
		// 播放转轮速度
		int sp = result.GetInt("turnWheelTime");
		// 转轮次数
		Debug.Log(round);
		// 抽奖结果
		ISFSArray list = result.GetSFSArray("rewards");
		// 获得显示道具信息
		randomindex = result.GetSFSArray("randomIndex");
		int cout = list.Count;
		for (int i =0;i<cout;i++) {
			ISFSObject temp = list.GetSFSObject(i);
			string t_name = temp.GetUtfString("toolIndexName");
			Tools t = _System.dateBase.toolinfo[t_name];
			string n = _System.pubElemt.GetQuali_Color(t.quality) + t.name + "[-]" + " x" + temp.GetInt("toolCount");
			// Rewards are joined into one newline-separated block that ShowRewardTex adds to the
			// history label.
			if(i >0)
				showtexTemp += "\n";
			showtexTemp += n;
		}
		// 显示目标
		aim = randomindex.GetInt(randomindex.Count-1)+1;
		Debug.Log(aim);
	}

	/// <summary>
	// 显示奖励结果
	/// </summary>
	void ShowRewardTex()
	{
		// The newest results go on top, above a separator, so the label keeps a history with the
		// latest first.
		resultLabel.text = showtexTemp + "\n-------------------\n" + resultLabel.text;
		float num = resultLabel.relativeSize.y;
		// Once the text is taller than 8 units, the collider is sized to the label's full height
		// and its center moved down by half of it, so it covers the whole text.
		if(num > 8)
		{
			BoxCollider box = resultLabel.GetComponent<BoxCollider>();
			box.center = new Vector3(3.86f,num/2 * -1,0);
			box.size = new Vector3(10,num,1);
		}
		Debug.Log(randomindex.Count);
		// One draw plays the pop-up icon; ten draws light every drawn slot instead.
		if(randomindex.Count == 1)
		{
			// 播放1抽的奖励
			ShowOneReward();
		}
		else
		{
			for(int i=0;i<randomindex.Count;i++)
			{
				int li =randomindex.GetInt(i);
				lights[li].enabled = true;
			}
		}
		// 播放音效
		_System.music_manager.Play_effect(music_name.goodthing);
		// 返回政清
		ShowReward_p.localPosition = save_pos;
		(ShowReward_p as Transform).GetComponent<UIPanel>().clipRange = save_pos2;
		showtexTemp = string.Empty;
		// 透明墙
		Wall.enabled = false;
		aim = -1;
		// Restoring aim and round lets the next spin run its full loop again.
		round = 1;
	}

	/// <summary>
	/// 播放1次抽奖动画
	/// </summary>
	void ShowOneReward()
	{
		// 获得道具资料
		Transform t = show_eff.FindChild("icon");
		// The icon starts at zero scale and the tween is reset before being enabled, so it grows
		// from nothing each time.
		t.localScale = Vector3.zero;
		UISprite ui = t.GetComponent<UISprite>();
		// The pop-up copies the atlas and sprite of the winning slot.
		UISprite uia = rewardList[randomindex.GetInt(0)];
		ui.atlas = uia.atlas;
		ui.spriteName = uia.spriteName;
		TweenScale ts = t.GetComponent<TweenScale>();
		ts.Reset();
		UISystemManager.uiManager.set_enable(show_eff,true);
		ts.enabled = true;
	}

	IEnumerator ConUniformRotate(float _speed)
	{
		// Each call turns the pointer once, waits for the end of the frame and starts a fresh
		// instance of itself, so the spin is a chain of one coroutine per frame.
		point.Rotate(new Vector3(0,0,_speed));
		yield return new WaitForEndOfFrame();
		// The pointer turns with negative z, so eulerAngles.z wraps from 0 back to 360 and a value
		// under 10 marks passing the top; round starts at 1, so at least two such frames are
		// needed before homing can begin.
		if(point.rotation.eulerAngles.z < 10)
		{
			round -- ;
		}

		// Homing needs all three: enough passes, the speed slowed to -9 or gentler (about 90
		// frames of +0.1 from -18), and a result.
		if(round < 0 && _speed >= -9 && aim != -1)
		{
			if(front)
			{
				// Each slot spans 36 degrees; for example, aim 3 gives (10-3)*36 = 252, so the
				// hand-off happens while z is between 252 and 272.
				float aimnum = point.rotation.eulerAngles.z - (10-aim)*36;
				if( aimnum < 20 && aimnum > 0)
				{
					StartCoroutine(ConRotate(-8.45f));
					yield break;
				}
			}
			else
			{
				// With front false, the target angle is one slot further on, (10-aim-1)*36.
				float aimnum = point.rotation.eulerAngles.z - (10-aim -1 )*36;
				if( aimnum< 20 && aimnum > 0)
				{
					StartCoroutine(ConRotate(-8.45f));
					yield break;
				}
			}
		}
		// The speed eases by 0.1 per frame and stops changing near -8.2, so the pointer never
		// stops inside this loop.
		if(_speed < -8.2f)
			_speed+=0.1f;
		StartCoroutine(ConUniformRotate(_speed));
	}

	IEnumerator ConRotate(float Froce)
	{
		point.Rotate(new Vector3(0,0,Froce));
		yield return new WaitForEndOfFrame();
		// Force moves toward zero by 0.1 per frame, then by 0.01 once it is within 0.1 of zero.
		// From -8.45 it passes about -0.05, -0.04 and -0.03 and stops near -0.02, turning roughly
		// 361 degrees in all, so the pointer comes to rest close to where it was handed over.
		if(Froce > 0)
		{
			if(Froce <= 0.1f)
			{
				Froce -=0.01f;
			}
			else
			{
				Froce -= 0.1f;
			}
		}
		else if(Froce < 0)
		{
			if(Froce >= -0.1f)
			{
				Froce +=0.01f;
			}
			else
			{
				Froce += 0.1f;
			}
		}
		// The pointer counts as stopped within 0.02 of zero, and the result is then shown.
		if(Froce <= 0.02f && Froce >= -0.02f)
		{
			GoRotate();
			yield break;
		}
		StartCoroutine(ConRotate(Froce));
	}

	void GoRotate()
	{
		// 转动给奖品
		ShowRewardTex();
	}

	// 转一次
	void DoGambling(int type)
	{
		// Type 1 asks to confirm a single draw at cost1 and type 2 a ten-draw at cost10, passing
		// the matching Search method name as a string with the cost; any other type does nothing.
		if (type == 1) {
			UISystemManager.uiManager.GoldUseMessageBox(transform, "Search1", cost1, "Search1", MutliLanguage.GetText("lucky_wheel_label_use_gold_hint_type_1"));
		} 
		else if (type == 2) 
		{
			UISystemManager.uiManager.GoldUseMessageBox(transform, "Search10", cost10, "Search10", MutliLanguage.GetText("lucky_wheel_label_use_gold_hint_type_10"));
		}

	}

	void Search1()
	{
		SFSObject obj = new SFSObject();
		int type = 1;
		// Right after sending, the pointer is reset to zero and every light is cleared, so the
		// pass count in ConUniformRotate starts from zero degrees.
		obj.PutInt("type",type);
		// 发送抽奖消息
		_System.netWorld.Sendqestion("LuckyWheel.turnLuckyWheel",obj);
		// 重制转盘
		point.localRotation = Quaternion.identity;

		// 关闭所有光
		for(int i=0;i<lights.Length;i++)
		{
			lights[i].enabled = false;
		}
	}

	void Search10()
	{
		SFSObject obj = new SFSObject();
		int type = 2;
		// Same steps as Search1 but with type 2, the ten-draw request.
		obj.PutInt("type",type);
		_System.netWorld.Sendqestion("LuckyWheel.turnLuckyWheel",obj);
		// 重制转盘
		point.localRotation = Quaternion.identity;
		
		// 关闭所有光
		for(int i=0;i<lights.Length;i++)
		{
			lights[i].enabled = false;
		}
	}
}
