/*
 * Builds and drives the hero dungeon screen from a server response. SetDataFromSfs highlights the
 * chosen difficulty tab, unlocks tabs up to the opened level, rebuilds m_heroMonsterList and may
 * play a new-hero popup. UpdateShowData then lays out one grid item per hero and selects one
 * through ClickItem. Items are found again by their "item_N" names, so list index and child name
 * must stay aligned. The static choosenum and g_selected carry the difficulty and the last
 * attacked item across screen instances. ClickAttack sends a single attack for the selected hero,
 * or a batch attack when the one-click toggle is on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DupHeroManager : MonoBehaviour
{
	/// <summary>
	/// One hero entry read from the server. tran links it to its grid item once UpdateShowData has
	/// run, and is null before that.
	/// </summary>
	public class HeroMonsterInfo
	{
		public int id;
		public string model;
		public string name;
		public string drop;
		public int status;
		public int dropnum;
		public string bestKiller;
		
		public Transform tran;
	}
	
	/// <summary>
	/// These values decide an item's overlays: a question mark, the boss art, or the boss art plus
	/// a killed stamp. UpdateShowData leaves an item as it was for any other status value.
	/// </summary>
	public const int STATUS_NOTOPEN = 0;
	public const int STATUS_OPENED = 1;
	public const int STATUS_KILLED = 2;
	
	public Transform m_tranList;
	public UIAtlas m_atlasHeroDungeons;
	public UIAtlas HeroKillAtlas;
	public UISprite m_oneClickSprite;
	[SerializeField]
	private GameObject m_oneClickObj;
	
	/// <summary>
	/// Maps model name to hero name for the latest response; it is used to name the hero in the
	/// new-level popup.
	/// </summary>
	private Dictionary<string, string> namelist;
	private List<HeroMonsterInfo> m_heroMonsterList = new List<HeroMonsterInfo>();
	/// <summary>
	/// Index into m_heroMonsterList of the highlighted item, or -1 before anything is selected;
	/// ClickAttack does nothing while it is -1.
	/// </summary>
	private int m_curSelected = -1;
	private int m_startSelected = -1;
	public string ITEM_PREP = "item_";
	private Vector3 list_pos = new Vector3(-344.7F,-11.29F,0);
	
	bool m_oneClick = false;
	
	/// <summary>
	/// Pending data for the new-level popup. SetDataFromSfs fills it and NewLevel clears it after
	/// showing it.
	/// </summary>
	string newmodel = string.Empty;
	string new_name = string.Empty;
	int new_level = -1;
	
	int opend = -1;
	
	/// <summary>
	/// Difficulty tab index, 0 to 3 for the four tabs. It is static, so it survives the screen
	/// being rebuilt, and it is sent to the server as difficultyLevel.
	/// </summary>
	public static int choosenum = 0;
	/// <summary>
	/// Records whether the guide arrow is already placed (0) or not (-1), so the repeating guide
	/// check does not set it again on every tick.
	/// </summary>
	int setps = -1;
	
	public static int g_selected = 0; //判断是直接跳转到顶层英雄，还是从下层复活跳转到底层英雄
	
	public void SetChooseLevel(int level)
	{
		choosenum = level;
	}
	
	/// <summary>
	/// Resets all four tabs to the unselected sprite, then marks tab choosenum+1; for example,
	/// choosenum 2 highlights "level3".
	/// </summary>
	public void GetChooseLevel()
	{
		Transform levelchose = transform.FindChild("levelchose");
		levelchose.FindChild("level1").GetComponent<UISprite>().spriteName = "tab_1";
		levelchose.FindChild("level2").GetComponent<UISprite>().spriteName = "tab_1";
		levelchose.FindChild("level3").GetComponent<UISprite>().spriteName = "tab_1";
		levelchose.FindChild("level4").GetComponent<UISprite>().spriteName = "tab_1";
		levelchose.FindChild("level"+(choosenum+1)).GetComponent<UISprite>().spriteName = "tab_2";
	}
	
	public void SetOpend(int opend_level)
	{
		if(opend != opend_level)
		{
			opend = opend_level;
		}
		// Only a positive level unlocks anything. For opend 2 the loop enables tab pieces 1 to 3
		// (one more tab than the level number) and then the connecting line.
		if(opend > 0)
		{
			Transform levelchose = transform.FindChild("levelchose");
			for(int i = 0; i<(opend+1); ++i)
			{
				levelchose.FindChild((i+1).ToString()).GetComponent<UILabel>().enabled = true;
				levelchose.FindChild("level_"+(i+1).ToString()).GetComponent<UISprite>().enabled = true;
				UISystemManager.uiManager.set_enable(levelchose.FindChild("level"+(i+1).ToString()),true,true);
			}
			levelchose.FindChild("line").GetComponent<UISlicedSprite>().enabled = true;
		}
	}
	
	/// <summary>
	/// Must run after newmodel, new_name and new_level are set. It spawns the popup, fills in the
	/// model sprite, level badge and name, then clears the pending values.
	/// </summary>
	private void NewLevel()
	{
		Transform effect = UIManager.CreateAssestUnique("UI/Duplicate/Effect","New_Hero",transform,GameLayer.Tip);
		_System.music_manager.Play_effect(music_name.goodthing);
		UISprite model = effect.FindChild("model").FindChild("model").GetComponent<UISprite>();
		model.spriteName = newmodel;
		model.enabled = true;
		effect.FindChild("level").FindChild("newlevel").GetComponent<UISprite>().spriteName = "level"+new_level;
		effect.FindChild("name").GetComponent<UILabel>().text = new_name;
		newmodel = string.Empty;
		new_name = string.Empty;
		new_level = -1;
	}
	
	/// <summary>
	/// Picks the tip text for opend 1 to 3; any other value leaves the text empty.
	/// </summary>
	private void ShowEffect()
	{
		string levelcolor = string.Empty;
		switch(opend)
		{
		case 1:
			levelcolor = "開啟[00aeef]困難難度";
			break;
		case 2:
			levelcolor = "開啟[dd23ff]地獄難度";
			break;
		case 3:
			levelcolor = "開啟[ff2222]煉獄難度";
			break;
		}
		UISystemManager.uiManager.transform.GetComponent<ShowTip>().InitTip(levelcolor,transform,eShowTipType.one);
	}
	
	//从服务器获取数据
	public void SetDataFromSfs(Sfs2X.Entities.Data.ISFSObject result)
	{
		GetChooseLevel();
		SetOpend(result.GetInt("openedDifficultyLevel"));
		
		Sfs2X.Entities.Data.ISFSArray arrMonsterInfo = result.GetSFSArray("list");
		
		m_heroMonsterList.Clear();
		
		// Built fresh on each call and swapped in afterwards. Dictionary.Add throws if two heroes
		// share a model, which stops the call before namelist is replaced.
		Dictionary<string, string> namec = new Dictionary<string, string>();
		for (int i=0;i<arrMonsterInfo.Count;++i)
		{			
			Sfs2X.Entities.Data.ISFSObject monsterInfo = arrMonsterInfo.GetSFSObject(i);
			
			HeroMonsterInfo hmi = new HeroMonsterInfo();
			hmi.id 		= monsterInfo.GetInt("id");
			hmi.model 	= monsterInfo.GetUtfString("model");
			hmi.name 	= monsterInfo.GetUtfString("name");
			hmi.dropnum = monsterInfo.GetInt("dropCount");// 对方数量掉落
			hmi.drop 	= monsterInfo.GetUtfString("drop");
			hmi.status 	= monsterInfo.GetInt("status");
			
			hmi.bestKiller = monsterInfo.GetUtfString("bestKiller");
			m_heroMonsterList.Add(hmi);
			namec.Add(hmi.model,hmi.name);
		}
		namelist = namec;
		
		Sfs2X.Entities.Data.ISFSArray arrNextInfo = result.GetSFSArray("nextDifficultyLevelData");
		
		Debug.Log(arrNextInfo.Count);
		
		// Only the first entry is used. Its model must appear in this response's list, because its
		// name is looked up there.
		if(arrNextInfo.Count>0)
		{
			Sfs2X.Entities.Data.ISFSObject nextInfo = arrNextInfo.GetSFSObject(0);
			newmodel = nextInfo.GetUtfString("model");
			new_level = nextInfo.GetInt("difficultyLevel");
			
			new_name = namelist[newmodel];
			NewLevel();
		}
		
		UpdateShowData();
	}
	
	/// <summary>
	/// Reuses an existing "boss" child when there is one, so repeated refreshes only change the
	/// sprite. A new one goes at z -1 with depth 3, below the killed stamp at z -2 with depth 4.
	/// </summary>
	void CreateBossShow(HeroMonsterInfo role,Transform parent)
	{
		if(parent.FindChild("boss"))
		{
			parent.FindChild("boss").GetComponent<UISprite>().spriteName = role.model;
		}
		else
		{
			GameObject bossObj = new GameObject();
			UISprite bossSprite = bossObj.AddComponent<UISprite>();
			bossSprite.atlas = m_atlasHeroDungeons;
			Transform bossTran;
			bossSprite.spriteName = role.model;
			
			bossObj.layer = 8;
			bossTran = bossObj.transform;
			bossObj.name = "boss";
			bossTran.name = "boss";
			bossTran.parent = parent;
			bossTran.localPosition = new Vector3(0,0,-1.0f);
			bossTran.localScale = new Vector3(192,344,1);
			bossSprite.depth = 3;
		}
		parent.FindChild("name").GetComponent<UILabel>().text = role.name;
	}
	
	public void UpdateShowData()
	{
		// Resets the list position and clip area so a previously scrolled list starts from its
		// default view.
		m_tranList.localPosition = list_pos;
		
		m_tranList.GetComponent<UIPanel>().clipRange = new Vector4(343.83f,-18.4f,944.10f,453.55f);

		int tranListChildCount = m_tranList.childCount;
		int i = 0; // heroList从0开始遍历
		for(;i<m_heroMonsterList.Count;++i)
		{
			HeroMonsterInfo mi = m_heroMonsterList[i];
			
			Transform item = null;
			// Items already in the grid are reused by name. Only indices past the current child
			// count are created, named ITEM_PREP+i, so later lookups and ClickItem parsing match.
			if(tranListChildCount>i)
			{
				item = m_tranList.FindChild("item_"+i);
			}
			else
			{
				item = UIManager.CreateAssestUnique("UI/Duplicate/HeroItem",ITEM_PREP+i,m_tranList,GameLayer.UI);
			}
			mi.tran = item;

			// 掉落信息一行
			Tools dropTool = _System.dateBase.toolinfo[m_heroMonsterList[i].drop];
			string dropname = dropTool.name;
			// Quality indexes the colour table from 1, so quality 1 uses entry 0. The drop id must
			// exist in toolinfo.
			string dropcolor = _System.pubElemt.GetCol()[(0 + (dropTool.quality - 1))];
			item.FindChild("DropText").GetComponent<UILabel>().text = "[000000]"+MutliLanguage.GetText("herodup_tip1")+dropcolor+dropname + "x" + mi.dropnum;
			// Drop text starts hidden; SetItemSelected shows it only for the selected item.
			item.FindChild("DropText").GetComponent<UILabel>().enabled = false;
			
			// The frame sprite follows the difficulty; for example, choosenum 1 gives "frame1".
			item.FindChild("frame").GetComponent<UISprite>().spriteName = "frame"+(choosenum);

			UILabel labelKill = item.FindChild("kill").GetComponent<UILabel>();
			// 英雄击杀信息
			string bestKillerName = mi.bestKiller;
			// An empty bestKiller clears the label text but leaves its enabled state unchanged.
			if (bestKillerName != string.Empty)
			{
				labelKill.text = MutliLanguage.GetText("herodup_tip2")+bestKillerName;
				labelKill.enabled = true;
			}
			else
			{
				labelKill.text = string.Empty;
			}
			
			GameObject monsterObj;
			UISprite monsterSprite;
			Transform monsterTran;
			switch(mi.status)
			{
			// A question sprite is added once per item and removed when a reused item later opens.
			case STATUS_NOTOPEN://未开放
				if(item.FindChild("question"))
					break;
				monsterObj = new GameObject();
				monsterSprite = monsterObj.AddComponent<UISprite>();
				monsterSprite.atlas = m_atlasHeroDungeons;
				monsterSprite.spriteName = "icon_question";

				monsterObj.layer = 8;
				monsterTran = monsterObj.transform;
				monsterObj.name = "question";
				monsterTran.name = "question";
				monsterTran.parent = item;
				monsterTran.localPosition = new Vector3(0,0,-1.0f);
				monsterTran.localScale = new Vector3(168,203,1);
				monsterSprite.depth = 3;
				break;
			// An opened item drops any question mark or killed stamp left from its earlier use.
			case STATUS_OPENED://开放的
				CreateBossShow(mi,item);
				if(item.FindChild("question"))
					Destroy(item.FindChild("question").gameObject);
				if(item.FindChild("killed"))
					Destroy(item.FindChild("killed").gameObject);
				break;
			case STATUS_KILLED://击杀
				CreateBossShow(mi,item);
				if(item.FindChild("question"))
					Destroy(item.FindChild("question").gameObject);
				// A reused item keeps its killed stamp and only has its sprite reset; otherwise a
				// new stamp is created above the boss art.
				if(item.FindChild("killed"))
				{
					item.FindChild("killed").GetComponent<UISprite>().spriteName = "killed";
				}
				else
				{
					monsterObj = new GameObject();
					UISprite killedSprite = monsterObj.AddComponent<UISprite>();
					killedSprite.atlas = HeroKillAtlas;
					killedSprite.spriteName = "killed";
				
					monsterTran = monsterObj.transform;
					monsterObj.layer = 8;
					monsterObj.name = "killed";
					monsterTran.name = "killed";
					monsterTran.parent = item;
					monsterTran.localPosition = new Vector3(0,0,-2.0f);
					monsterTran.localScale = new Vector3(191,162,1);
					killedSprite.depth = 4;
				}
				break;
			}
		}
		// 多余的删掉
		for (int j=i;j<m_tranList.childCount;++j)
		{
			// Removes leftover items from a longer earlier list, starting at index i, the new hero
			// count. Destroy is deferred to the end of the frame, so childCount does not shrink
			// while this loop runs.
			Destroy(m_tranList.FindChild("item_"+j).gameObject);
		}
		
		// The grid is laid out first, then even-indexed items are raised to y 17. Items 0, 2 and 4
		// therefore sit higher than 1, 3 and 5, giving a staggered row.
		m_tranList.GetComponent<UIGrid>().Reposition();
		for(int k=0;k<m_heroMonsterList.Count;++k)
		{
			if(k%2==0)
			{
				Transform tran = m_heroMonsterList[k].tran;
				Vector3 pos = tran.localPosition;
				tran.localPosition = new Vector3(pos.x,17,-1);
			}
		}
		// If g_selected is -1, or the previous start index is past the end of the new list, item 0
		// is selected. Otherwise the item stored in g_selected is selected again.
		if(g_selected == -1 || m_startSelected >= m_heroMonsterList.Count){
			m_startSelected = 0;
		}else{
			m_startSelected = g_selected;
		}
		ClickItem(ITEM_PREP+m_startSelected);
	}
	
	/// <summary>
	/// Marks one item as killed without a full refresh. Statuses other than STATUS_KILLED are
	/// ignored, and index must be within m_heroMonsterList.
	/// </summary>
	public void SetItemStatus(int index,int status)
	{
		Transform item = m_tranList.FindChild(ITEM_PREP+index);
		if(status == STATUS_KILLED)
		{
			CreateBossShow(m_heroMonsterList[index],item);
			if(item.FindChild("question"))
				Destroy(item.FindChild("question").gameObject);
			GameObject killedObj = new GameObject();
			UISprite killedSprite = killedObj.AddComponent<UISprite>();
			killedSprite.atlas = HeroKillAtlas;
			killedSprite.spriteName = "killed";
			Transform killedTran;
		
			killedTran = killedObj.transform;
			killedObj.layer = 8;
			killedObj.name = "killed";
			killedTran.name = "killed";
			killedTran.parent = item;
			killedTran.localPosition = new Vector3(0,0,-2.0f);
			killedTran.localScale = new Vector3(191,162,1);
			killedSprite.depth = 4;
		}
	}
	
	public void ClickItem(int pos)
	{
		ClickItem(ITEM_PREP+pos);
	}
	
	/// <summary>
	/// Parses the index that follows ITEM_PREP, so the name must start with the prefix; indices out
	/// of range fall back to 0. The new item is highlighted before the previous one is cleared, and
	/// the previous one is cleared only when it is a different item.
	/// </summary>
	public void ClickItem(string name)
	{
		int clickID = Convert.ToInt32(name.Substring(ITEM_PREP.Length));
		if(clickID < 0 || clickID >= m_heroMonsterList.Count)
			clickID = 0;
		HeroMonsterInfo tItem = m_heroMonsterList[clickID];
		
		SetItemSelected(tItem.tran,true);
		
		if(m_curSelected != -1 && m_curSelected < m_heroMonsterList.Count)
		{
			if(tItem.tran != m_heroMonsterList[m_curSelected].tran)
			{
				SetItemSelected(m_heroMonsterList[m_curSelected].tran,false);
			}
		}
		m_curSelected = clickID;
	}
	
	/// <summary>
	/// Selecting an item shows both its drop text and its "choosed" marker; deselecting hides both.
	/// </summary>
	void SetItemSelected(Transform tran,bool selected)
	{
		tran.FindChild("DropText").GetComponent<UILabel>().enabled = selected;
		UISprite choosedSprite = tran.FindChild("choosed").GetComponent<UISprite>();
		choosedSprite.enabled = selected;
	}
	
	public void ClickAttack()
	{
		if(m_curSelected == -1)
			return;
        UIManager ui = UISystemManager.uiManager;
        ui.jump_ui = "heroDungeons_out"; //副本英雄界面，标记，用于从战报直接跳转到英雄界面后，再关闭英雄界面，要返回到副本界面
		// Storing the attacked index in the static g_selected lets the next UpdateShowData select
		// it again after the screen is rebuilt.
		g_selected = m_curSelected;
		Debug.Log (m_curSelected);
		InnerCity.ChengID = m_heroMonsterList[m_curSelected].id;
		InnerCity.ChooseID = (int)ENUM_VISITTYPE.eVisitHeroDungeons;
		// A single attack sends the hero id and difficulty with the loading indicator on. The
		// batch attack sends only the difficulty.
		if(!m_oneClick)
		{
			Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
			obj.PutInt("id",m_heroMonsterList[m_curSelected].id);
			obj.PutInt("difficultyLevel",choosenum);
			_System.netWorld.SetLoading(true);
			_System.netWorld.Sendqestion("Dungeons.attackHeroDungeons",obj,true);
		}
		else
		{
			Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
			obj.PutInt("difficultyLevel",choosenum);
			_System.netWorld.Sendqestion("Dungeons.attackHeroDungeonsBatch",obj,false);
		}
	}
	
	public void SetStartSelected(int select)
	{
		m_startSelected = select;
	}

	public void ClickOneClick()
	{
		SetOneClick(!m_oneClick);
	}
	
	void	SetOneClick(bool click)
	{
		m_oneClick = click;
		m_oneClickSprite.enabled = click;
	}
	
	/// <summary>
	/// Applies the initial toggle state to its sprite, and shows the one-click toggle only when the
	/// VIP flag allows it.
	/// </summary>
	void Start()
	{
		 SetOneClick(m_oneClick);
		m_oneClickObj.SetActiveRecursively(GameDate.vippower.onekey_challage);
		StartCoroutine(SetWeakGuide());
	}
	
	/// <summary>
	/// Re-checks every half second while the weak guide is active and of type eWeak_6. With item 0
	/// selected, the arrow is pointed at the attack button once; otherwise the arrow is hidden. Any
	/// other guide type ends the loop.
	/// </summary>
	public IEnumerator SetWeakGuide()
	{
		if(!WeakGuide.isWeakGuide)
			yield break;
		yield return new WaitForSeconds(0.5f);
		Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
		WeakGuide weakScript = weak_.GetComponent<WeakGuide>();
		switch(WeakGuide.weakType)
		{
			case eWeakGuideType.eWeak_6:
				if(m_curSelected == 0)
				{
					if(setps != 0)
					{
						weakScript.SetArrow(transform.FindChild("HeroAttack").position,weakScript.strDes[3],eArrowType.left);
						setps = 0;
					}
				}
				else
				{
					weakScript.SetArrowEnable(false);
					setps = -1;
				}
				break;
			default:
				yield break;
		}
		StartCoroutine(SetWeakGuide());
	}
}
