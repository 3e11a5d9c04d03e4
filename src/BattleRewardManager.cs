/*
 * Fills in the end-of-battle reward window from _System.battle.battleReward: a Win or Lose
 * background, three star slots, a line of currency gains, a row of cloned item cells, optional tip
 * labels and, on a loss, a grid of shortcut buttons. SetBattleRewardInfo has to run as a coroutine
 * so that SetItemIcon fills ItemIcon with atlas prefabs first, because Set_tu searches those
 * atlases while InitItem builds each cell. Child lookups go through onself, which Start caches.
 * The panel's TweenScale and UIPanel are turned on at once when there are no items, or by InitItem
 * once the cells are placed; Close tears the window down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleRewardManager : MonoBehaviour
{
	Transform onself;
	[SerializeField]
	Transform lose;
	[SerializeField]
	string rewaed;
	[SerializeField]
	UILabel rewardTips;
	[SerializeField]
	string Des;
	[SerializeField]
	string ItemRewardBG;
	[SerializeField]
	UISprite[] m_spriteScores;
	[SerializeField]
	Transform m_tranDes;
	[SerializeField]
	UILabel specialDesc;
	[SerializeField]
	Transform item;
	[SerializeField]
	UIAtlas headAtlas;
	[SerializeField]
	UIAtlas soulkuangAtlas;
	GameObject yuanbao;
	/// <summary>
	/// Atlas prefabs that SetItemIcon appends, one for each change of item type. Nothing in this
	/// class resets the array, so repeated calls keep growing it.
	/// </summary>
	public GameObject[] ItemIcon = new GameObject[0];
	/// <summary>
	/// Jump targets that ShowLoseTips offers as shortcut buttons after a lost battle: this list
	/// below level 30, m_tipsOver30 from level 30 up.
	/// </summary>
	jump_type[] m_tipsUnder30 = new jump_type[]{jump_type.GD_BZ, jump_type.SBF_QH, jump_type.DJT_PY, jump_type.DJT_LH};
	jump_type[] m_tipsOver30 = new jump_type[]{jump_type.SBF_FM, jump_type.YST_XQ, jump_type.DJT_PY, jump_type.DJT_LH};
	
	void Start()
	{
		// GetChild searches from this cached transform, so the reward setters need Start to have
		// run first.
		onself = transform;
		// A ShareType of 1 asks for the share button. It is loaded only when the UI root has no
		// child of that name, and the flag drops to 0 only in that case.
		if(GameDate.ShareType == 1)
		{
			if(UISystemManager.uiManager.transform.FindChild("share_btn") == null )
			{
				UISystemManager.uiManager.GetLoadWondows("Common/share_btn",0,0);
				GameDate.ShareType = 0;
			}
		}
		
	}
	Transform GetChild(string _childName)
	{
		return onself.FindChild(_childName);
	}
	public IEnumerator SetBattleRewardInfo()
	{
		if(_System.battle.battleReward != null)
		{
			// SetItemIcon runs at once; yielding its bool result only defers the rest to a later
			// frame. It must come before the second call, because InitItem's Set_tu looks up
			// sprites in the atlases it adds to ItemIcon.
			yield return SetItemIcon (_System.battle.battleReward.GetCReward ().goodsindex);
			SetBattleRewardInfo(_System.battle.battleReward.GetCReward() , _System.battle.battleReward.GetResult() );
		}
	}
	
	/// <summary>
	/// Appends the atlas prefab of each item whose type differs from the previous item's type, so
	/// types 1,1,2,1 append prefabs for 1, 2 and 1 again. Each append rebuilds the array one
	/// element larger. An unknown goods index returns false at once and keeps the prefabs already
	/// appended.
	/// </summary>
	bool SetItemIcon(string[] goodsindex)
	{
		if ( goodsindex != null && goodsindex.Length > 0) 
		{
			int type = -1;
			for (int i = 0; i < goodsindex.Length; i++)
			{
				Tools t = _System.dateBase.toolinfo[goodsindex[i]];
				if (t == null) 
				{
					return false;
				}
				if(t.type == type){continue;}
				type = t.type;
				int size = ItemIcon.Length + 1;
				GameObject[] Icon = new GameObject[size];
				for (int j = 0; j < (size - 1); j++) 
				{
					Icon[j] = ItemIcon[j];
				}
				Icon[size - 1] = SetAtlas(type);
				ItemIcon = Icon;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Maps tool types 1 to 6 to icon prefabs under Resources; any other type gives null.
	/// </summary>
	GameObject SetAtlas(int index)
	{
		Debug.Log (index); 
		switch (index)
		{
		case 1:
			return Resources.Load("ItemIcon/item") as GameObject;
		case 2:
			return Resources.Load("ItemIcon/equipment") as GameObject;
		case 3:
			return Resources.Load("ItemIcon/cailiao") as GameObject;
		case 4:
			return Resources.Load("ItemIcon/baoshi") as GameObject;
		case 5:
			return Resources.Load("ItemIcon/Head") as GameObject;
		case 6:
			return Resources.Load("ItemIcon/yuanbao") as GameObject;
		default:
			return null;
		}
	}
	void SetBattleRewardInfo(BattleReward.CReward _reward,int _result)
	{
		SetRewardBG(_result);
		// Scores 0 to 3 fill the three star slots: the first score slots get icon_star0 and the
		// rest icon_star1, so a score of 2 gives star0, star0, star1. Other scores leave the stars
		// untouched and move the description instead. m_spriteScores needs at least three entries.
		if(_reward.score >= 0 && _reward.score <= 3)
		{
			int i;
			for(i = 0 ; i < _reward.score ; i++)
			{
				m_spriteScores[i].enabled = true;
				m_spriteScores[i].spriteName = "icon_star0";
			}
			for(; i < 3 ; i++)
			{
				m_spriteScores[i].enabled = true;
				m_spriteScores[i].spriteName = "icon_star1";
			}
		}
		else
		{
			m_tranDes.localPosition = new Vector3(0,14.8f,-1);
		}
		
		
		// Joins the nonzero gains, each written as its localized label, " +", the value and a
		// space; exp 120 and asset 50 give "<exp label> +120 <asset label> +50 ".
		string _des = string.Empty;
		if(_reward.exp != 0)
		{
			string temp = MutliLanguage.GetText("comm_experience") + " +" 
				+ _reward.exp.ToString () + " ";
			_des += temp;
		}
		if(_reward.asset != 0)
		{
			string temp = MutliLanguage.GetText("comm_money_assets") + " +" 
				+ _reward.asset.ToString()+" ";
			_des += temp;
		}
		if(_reward.reputation != 0)
		{
			string temp = MutliLanguage.GetText("comm_money_reputation") + " +" 
				+ _reward.reputation.ToString ()+" ";
			_des += temp;
		}
		if(_reward.jianghun != 0)
		{
			string temp = MutliLanguage.GetText("comm_money_jianghun") + " +"
				+ _reward.jianghun.ToString()+" ";
			_des += temp;
		}
		SetRewardInfo(_des);
		
		// With items, InitItem enables the panel tween after the cells exist; without items it is
		// enabled here.
		if(_reward.goodsindex != null && _reward.goodsindex.Length > 0)
		{
			SetRewardItem(_reward.goodsindex,_reward.goodscount);
		}
		else
		{
			GetComponent<TweenScale>().enabled = true;
			GetComponent<UIPanel>().enabled = true;
		}
		if(_reward.specialDesc != string.Empty)
		{
			// When there is an item list, the special text is placed at y -152 with scale 24.
			if(_reward.goodsindex != null)
			{
				specialDesc.transform.localPosition = new Vector3(specialDesc.transform.localPosition.x,-152,-1);
				specialDesc.transform.localScale = new Vector3(24,24,1);
			}
			specialDesc.text = _reward.specialDesc;
		}
		if(_reward.rewardTips != string.Empty)
		{
			rewardTips.enabled = true;
			rewardTips.text = _reward.rewardTips;
		}
		// A result of 1 counts as a win. Any other value takes the lose path, whose tip text can
		// replace the gains line written above.
		if(_result != 1){
			ShowLoseTips();
		}else{
			_System.music_manager.Play_effect(music_name.win);
		}
	}
	
	string GetBuildingSpriteName(jump_type type)
	{
		switch(type)
		{
			case jump_type.GD_BZ:
			return "icon_bz";
			case jump_type.SBF_QH:
			return "icon_zb";
			case jump_type.DJT_PY:
			return "icon_py";
			case jump_type.DJT_LH:
			return "icon_lh";
			case jump_type.SBF_FM:
			return "icon_fm";
			case jump_type.YST_XQ:
			return "icon_xq";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Creates a button under lose for each jump type that JumpManager reports open. If any were
	/// made, it repositions the grid and shifts it left by half its span: with cellWidth 100 and
	/// three buttons, x becomes -100, so cells at 0, 100 and 200 end at -100, 0 and 100.
	/// </summary>
	void SetBuildingShowList(jump_type[] builds)
	{
		int listOpenCount = 0;
		for(int i = 0 ; i< builds.Length ; i++)
		{			
			if(JumpManager.CheckIfOpen(builds[i]))
			{
				Transform tran = UIManager.CreateAssestUnique("UI/BattleReward/BuildingItem",builds[i].ToString(),lose,GameLayer.UI);
				tran.GetComponent<UISprite>().spriteName = GetBuildingSpriteName(builds[i]);
				tran.GetComponent<JumpClick>().jumtype = builds[i];
				listOpenCount++;
			}
		}
		if(listOpenCount > 0)
		{
			lose.GetComponent<UIGrid>().Reposition();
			Vector3 pos = lose.transform.localPosition;
			pos.x = -lose.GetComponent<UIGrid>().cellWidth / 2  * (listOpenCount - 1);
			lose.transform.localPosition = pos;
		}
	}
			
	void ShowLoseTips()
	{
		_System.music_manager.Play_effect (music_name.wrong);
		// The error sound plays for every loss; the shortcut buttons and tip text are added only
		// for pvType 2 and 6.
		if(StartBattart.pvType != 2 && StartBattart.pvType != 6){ return;}

		int level = _System.gamedate.GetMainDate().level;
		if(level < 30)
		{
			SetBuildingShowList(m_tipsUnder30);
		}
		else
		{
			SetBuildingShowList(m_tipsOver30);
		}
		
		// Overwrites the gains line that SetBattleRewardInfo already wrote.
		if(StartBattart.pvType == 6){
			SetRewardInfo(MutliLanguage.GetText("Battle_Tip1"));
		}else{
			SetRewardInfo(MutliLanguage.GetText("Battle_Tip2"));
		}
	}
		
	/// <summary>
	/// Two-button variant: sets the icon1 and icon2 sprites under lose and their JumpClick targets
	/// from the player level, then enables lose.
	/// </summary>
	void set_lose()
	{
		if(StartBattart.pvType != 2 && StartBattart.pvType != 6){ return;}
		
		Debug.Log (StartBattart.pvType);
		UISprite IconOne = lose.FindChild("icon1").GetComponent<UISprite>();
		UISprite IconTwo = lose.FindChild("icon2").GetComponent<UISprite>();
		int level = _System.gamedate.GetMainDate().level;
		
		if(level < 30)
		{
			IconOne.spriteName = "icon_bz";
			IconTwo.spriteName = "icon_zb";
			IconOne.transform.GetComponent<JumpClick>().jumtype = jump_type.GD_BZ;
			IconTwo.transform.GetComponent<JumpClick>().jumtype = jump_type.GD_WJ;
		}
		else
		{
			IconOne.spriteName = "icon_fm";
			IconTwo.spriteName = "icon_xq";
			IconOne.transform.GetComponent<JumpClick>().jumtype = jump_type.SBF_FM;
			IconTwo.transform.GetComponent<JumpClick>().jumtype = jump_type.YST_XQ;
		}
		
		UISystemManager.uiManager.set_enable(lose,true,false);
	}
	
	void SetRewardBG(int _result)
	{
		// rewaed names the background child; result 1 shows the Win sprite and any other value
		// shows Lose.
		Transform t = GetChild(rewaed);
		if(t == null)
		{
			Debug.LogError("rewaed is null");
			return;
		}
		UISprite us = t.GetComponent<UISprite>();
		if(_result == 1)
		{
			us.spriteName = "Win";
		}
		else
		{
			us.spriteName = "Lose";
		}
	}
	
	public void SetCRewardNull()
	{
		BattleReward _battleReward = _System.battle.battleReward;
		_battleReward.SetCRewardNull();
	}
	
	void SetRewardInfo(string _des)
	{
		Transform t = GetChild(Des);
		if(t == null)
		{
			Debug.LogError ("des is null");
			return ;
		}
		UILabel ul = t.GetComponent<UILabel>();
		ul.text = _des;
	}
	
	void SetRewardItem(string[] _goodsindex , int[] _goodscount)
	{
		Transform t = GetChild(ItemRewardBG);
		if(t == null)
		{
			Debug.LogError("ItemRewardBG is null");
			return ;
		}
		// Shows the item background and fills the child named list in a coroutine, so this method
		// returns before the cells exist.
		Transform bg = t.FindChild("bg");
		bg.GetComponent<UISlicedSprite>().enabled = true;
		
		Transform parent = t.FindChild("list");
		StartCoroutine(InitItem(parent,_goodsindex,_goodscount));
	}
	
	private IEnumerator InitItem(Transform _parent , string[] _goodsindex , int[] _goodscount)
	{
		if(item == null)
		{
			Debug.LogError("item is null");
			yield break ;
		}
		// Cells sit at y -70 and alternate right and left of centre. With an even count the first
		// pair lands at ±50 and each later step moves 100 outward; with an odd count the first
		// cell is at 0. Counts of 6 and 7 pull each step inward by min.
		Vector3 pos = new Vector3(0,-70,0);
		// The count comes from _goodscount, so _goodsindex must hold at least as many entries.
		int count = _goodscount.Length;
		bool numbers = count % 2 == 1?false:true;
		
		int min = 0;
		if(count == 6){
			min = 5;
		}else if(count == 7){
			min = 9;
		}
		
		for(int i = 0 ; i < count ; i++)
		{
			int temp = 0,chu=0;//temp被除数
			temp = i;
			chu = temp / 2;
			if(numbers)
			{
				int _min = min;
				if(temp % 2 == 1)
				{
					temp = -temp;
					chu = -chu;
					_min = -min;
				}
				// Even count, traced for 6 (min 5): i=0 gives 0+50-5 = 45, i=1 gives -100+50+5 =
				// -45, i=2 gives 100+50-10 = 140 and i=3 gives -200+50+10 = -140.
				pos.x = (temp - chu) * 100 + 50 - _min * (i/2 + 1);
			}
			else
			{
				int _min = min;
				if(temp % 2 == 1)
				{
					chu = -chu;
					temp = -temp;
					_min = -min;
				}
				if(i != 0)
				{
					// Odd count, traced for 7 (min 9): i=1 gives -100+18 = -82, i=2 gives 100-18 =
					// 82 and i=3 gives -200+36 = -164. For 3 (min 0) the cells sit at 0, -100 and
					// 100.
					pos.x = (temp - chu) * 100 - _min * 2 * ((i - 1)/2+1);
				}
				else
				{
					pos.x = (temp - chu) * 100;
				}
			}
			Tools tools = _System.dateBase.toolinfo[_goodsindex[i]];
			// An unknown index ends the coroutine here, before the panel tween and UIPanel are
			// enabled.
			if(tools == null)
			{
				Debug.LogError("tools  no find" + _goodsindex[i]);
				yield break ;
			}
			int index = tools.type;
			GameObject o = Instantiate(item.gameObject) as GameObject;		
			
			o.transform.parent = _parent;
			o.transform.localScale = Vector3.one;
			o.transform.localPosition = pos;
			
			Transform _item = o.transform.FindChild("item");
			UISprite u = _item.GetComponent<UISprite>();
			// Type 5 uses the head atlas directly and adds a copy of the sprite, one unit nearer
			// in z and scaled to 99, showing the soul frame for the item's quality. Other types
			// find their atlas through ItemIcon.
			if(index != 5){
			Set_tu (u,tools.tu_name);
			}else{
				Debug.Log ("in");
				u.atlas = headAtlas;
				u.spriteName = tools.tu_name;
				GameObject _o = Instantiate(u.gameObject) as GameObject;
				Transform frameTran = _o.transform;
				frameTran.parent = _item.parent;
				Vector3 _pos = _item.localPosition;
				frameTran.localPosition = new Vector3(_pos.x, _pos.y, _pos.z-1);
				frameTran.localScale = new Vector3(99,99,1);
					
				UISprite u_temp = frameTran.GetComponent<UISprite>();
				u_temp.atlas = soulkuangAtlas;
				u_temp.spriteName = "soul" + tools.quality;
				
			}
			
		
			
			Transform la = o.transform.FindChild("Label");
			la.GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color (tools.quality) + tools.fullName;
			o.transform.FindChild("num").GetComponent<UILabel>().text = "x" + _goodscount[i].ToString();
			
		}
		GetComponent<TweenScale>().enabled = true;
		GetComponent<UIPanel>().enabled = true;
	}
	
	/// <summary>
	/// Checks every ItemIcon atlas with no early exit. If several contain the sprite, the last one
	/// wins; if none do, the sprite is left as it was.
	/// </summary>
	void Set_tu(UISprite u, string t_name)
	{
		for (int i = 0; i < ItemIcon.Length; i++)
		{
			if (ItemIcon[i].GetComponent<UIAtlas>().GetSprite(t_name) != null)
			{
				u.atlas = ItemIcon[i].GetComponent<UIAtlas>();
				u.spriteName = t_name;
			}
		}
	}
	
	public void Close()
	{
		// The pending level-up window is requested once and its flag is cleared before the reward
		// window destroys itself.
		if(_System.gamedate.level_up == true)
		{
			UISystemManager.uiManager.load_level_up(0.2f);
			_System.gamedate.level_up = false;
		}
		UISystemManager.uiManager.re_warm();
		Destroy(transform.gameObject);
	}
}
