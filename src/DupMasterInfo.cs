/*
 * Shows a dungeon master's details: name, counters and a row of hero portraits, with the selected
 * hero rendered by the battle show-role system and its skill animation replayed on a timer. Start
 * reads Duplicate.MasterInfo, builds one item per hero, selects hero 0 and starts the time
 * counter. ClickItem switches the displayed hero. Close removes the 3D show before destroying the
 * panel, while Battle and GotoBattle send the dungeon requests.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DupMasterInfo : MonoBehaviour
{
	public UILabel m_labelRoleName;
	public UILabel m_labelTime;
	public UILabel m_labelWins;
	public UILabel m_labelReward;
	public UISprite m_spriteAtk;
	
	public UILabel m_labelShowRoleName;
	public Transform m_showList;
	public UILabel m_labelLevel;
	public Transform m_tranChoose;
	
	public string ITEM_PREP = "item_";
	
	int m_curSelected = -1;
	
	// info
	Duplicate.MasterInfo m_info;
	
	/// <summary>
	/// Seconds shown by time_go; it starts from m_info.time and grows by one each second.
	/// </summary>
	int m_lastTime;

	int m_atkChangeValue;
	
	List<Transform> m_tranHeroList = new List<Transform>();
	
	void Start()
	{
		// info
		m_info = UISystemManager.uiManager.duplicate.m_masterInfo;
		m_labelRoleName.text = m_info.roleName;
		m_lastTime = m_info.time;
		m_labelWins.text = "[000000]"+MutliLanguage.GetText("duplicate_text_master_keep_win",(m_info.wins + ""));
		m_labelReward.text = "[000000]"+MutliLanguage.GetText("duplicate_text_master_rew_per_hour",(m_info.coinPerHour + ""));
			
		// 生成列表
		
		GameObject itemObj = Resources.Load("UI/Duplicate/MasterInfoItem") as GameObject;
		for (int i=0;i<m_info.heros.Count;++i)
		{
			VisitManager.HeroInfo hero = (VisitManager.HeroInfo)m_info.heros[i];
			GameObject tItem = Instantiate(itemObj) as GameObject;
			Transform tranItem = tItem .transform;
			tItem.name = ITEM_PREP+i;
			tranItem.name = ITEM_PREP+i;
			tranItem.parent = m_showList;
			tranItem.localPosition = itemObj.transform.localPosition;
			tranItem.localScale = itemObj.transform.localScale;
			// A hero id of 0 means the player's own character, whose head field holds a number
			// that is converted to a head sprite name. Other heroes use head directly as the
			// sprite name.
			if (hero.id!=0)
			{
				tranItem.FindChild("Head").FindChild("head").GetComponent<UISprite>().spriteName = hero.head;
			}
			else
			{
				tranItem.FindChild("Head").FindChild("head").GetComponent<UISprite>().spriteName =  _System.pubElemt.GetHeadName( Convert.ToInt32( hero.head));
			}
			m_tranHeroList.Add(tranItem);
		}
		ChangeHeroShow(0);
		m_curSelected = 0;
		m_showList.GetComponent<UIGrid>().repositionNow = true;
		
		StopCoroutine("time_go");
		StartCoroutine("time_go");
	}
	
	System.Collections.IEnumerator AtkChange()
	{
		// Alternates between "icon_challenge_0" and "icon_challenge_1", switching every second by
		// restarting itself.
		m_atkChangeValue = m_atkChangeValue%2;
		string spriteName = "icon_challenge_"+m_atkChangeValue;
		m_spriteAtk.spriteName = spriteName;
		yield return new WaitForSeconds(1.0f);
		m_atkChangeValue ++;
		StartCoroutine(AtkChange());
	}
	
	IEnumerator time_go()
	{
		// Splits the seconds into hours, minutes and seconds; for example, 3725 gives 1, 2 and 5
		// and shows as "01:02:05". D2 sets a minimum width, so hours above 99 show more digits.
		int hour = m_lastTime/3600;
		int minute = (m_lastTime-hour*3600)/60;
		int second = m_lastTime-hour*3600 - minute*60;
		
		string formatTime = string.Format("{0:D2}:{1:D2}:{2:D2}",hour,minute,second);
		
		m_labelTime.text = "[00CC00]"+formatTime;
		yield return new WaitForSeconds(1.0f);
		++m_lastTime;
		StartCoroutine(time_go());
	}
	
	public void close_show()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}

	void ChangeHeroShow(int pos)
	{
		// The choose marker is reparented onto the selected item, so it moves with that item.
		m_tranChoose.parent = m_tranHeroList[pos];
		m_tranChoose.localPosition = new Vector3(0,0,-10);
		
		Vector3 showPos = new Vector3(-202,-85.7f,0f); //展示区域的坐标        
		Vector3 showScale = new Vector3( 0.9f,0.9f,0);//展示区域的缩放
		
		VisitManager.HeroInfo tHeroInfo = m_info.heros[pos];
		bool isLight = false;//光环是否开启
		// Quality above 4 turns on the halo. For the player's own character, the halo also needs
		// m_info.showHalo.
		if(tHeroInfo.quality > 4)
		{
			isLight = true;
		}
		 
		int awakeLevel = 0;
		awakeLevel  = tHeroInfo.AwakeLevel;
		if(tHeroInfo.id == 0)
		{
			m_labelShowRoleName.text = MutliLanguage.GetText("hero_name_own");
		}
		else
		{
			m_labelShowRoleName.text = tHeroInfo.name;
		}
		m_labelLevel.text = "Lv "+tHeroInfo.level;
		if(tHeroInfo.id == 0)
		{
			if(!m_info.showHalo) //查看玩家开关是否开启
				isLight = false;
			// wing is 1-based here, so wing 1 maps to the first Wings_Type value.
			_System.battle.showRole.SetHeroShow((int)m_info.sex , m_info.type ,tHeroInfo.armor , tHeroInfo.weapon , showPos , showScale ,((Wings_Type) (m_info.wing-1)).ToString() , true , m_info.RideName,awakeLevel,isLight);
		}
		else
			_System.battle.showRole.SetRoleShow(tHeroInfo.id , tHeroInfo.weapon ,showPos , showScale,awakeLevel,isLight);
		_System.Instance.SetBattleCamera(true);

		PlayShowSkillAnimation();
	}
	
	void PlayShowSkillAnimation()
	{
		// Stopping by name first keeps only one animation chain running. The skill plays after 1
		// second and then every 5 seconds.
		StopCoroutine("SkillAnimationRoutine");
		StartCoroutine("SkillAnimationRoutine",1f);
	}
	
	System.Collections.IEnumerator SkillAnimationRoutine(float time)
	{
		yield return new WaitForSeconds(time);
		Debug.Log("ShowSkill!!!");
		CShowRole.PlaySkill();
		StartCoroutine("SkillAnimationRoutine",5f);
	}
	
	public void ClickItem(string itemName)
	{
		// Reads the index after the first ITEM_PREP in the name. Selecting the hero already shown
		// does nothing.
		int clickID = Convert.ToInt32(itemName.Substring(itemName.IndexOf(ITEM_PREP)+ITEM_PREP.Length));
		if(clickID!=m_curSelected)
		{
			ChangeHeroShow(clickID);
			m_curSelected = clickID;
		}
		
	}
	
	public void Close()
	{
		// The 3D show is removed first. Destroy takes effect at the end of the frame, so
		// transform.parent can still be reached for SetMaster.
		close_show();
		
		Destroy (transform.gameObject);
		Resources.UnloadUnusedAssets();
		transform.parent.GetComponent<InnerCity>().SetMaster(m_info.roleName);
	}
	
	public void Battle()
	{
		// With no rations left, only a warning is shown. Otherwise the client asks the server
		// whether the player owns a city, without attacking yet.
		if(UISystemManager.uiManager.duplicate.curRation <= 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_fight_error_no_junliang"),2);
			return;
		}
		Sfs2X.Entities.Data.SFSObject mInfo = new Sfs2X.Entities.Data.SFSObject();
		mInfo.PutInt("mainId",Duplicate.ClickChengID);
		_System.netWorld.Sendqestion("Dungeons.checkHaveOwnCity",mInfo,false);
	}

	public void GotoBattle()
	{
		// Closes the 3D show and opens the attack loading screen before sending the attack with
		// giveupOwn set.
		close_show();
        UISystemManager.uiManager.jump_ui = "fuben";//英雄副本去轻车战  标记，用于从战报直接跳转到英雄界面后，再关闭英雄界面，要返回到副本界面
		UIManager ui = UISystemManager.uiManager;
		ui.GetLoadUI(ui.transform,"Loading_atk" ,false);
		Sfs2X.Entities.Data.SFSObject mInfo = new Sfs2X.Entities.Data.SFSObject();
		mInfo.PutInt("mainId",Duplicate.ClickChengID);
		mInfo.PutBool("giveupOwn",true);
		_System.netWorld.Sendqestion("Dungeons.attackMaster",mInfo,false);
	}
}
