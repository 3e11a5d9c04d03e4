/*
 * Runs the in-war panel for a legion resource war: a countdown, rank and score labels, and a
 * content area that shows either a list of rivals to choose or a summary of the round's scores.
 * Server replies arrive through SetBasicDataFromSfs and SetChooseList, which store values in
 * fields and then redraw through UpdateBasicData and UpdateChooseList. Later notifications restyle
 * single entries, found through m_mapWaringIdToPos, which maps a war id to that entry's index in
 * m_chooseList. m_choosing is refreshed only in SetBasicDataFromSfs, so the panel UpdateChooseList
 * builds follows the war state seen at the last basic-data update.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class LegionResourceWarWaringUI : MonoBehaviour 
{
	public UILabel m_labelTime;
	public UILabel m_labelArmyRank,m_labelArmyScore,m_labelMyRank,m_labelMyScore;
	public UILabel m_labelTrun;
	public UILabel m_labelTimeTips;

	/// <summary>
	/// The order of values matters: GetChooseItemInfo adds the server state to none (0) for the
	/// choose list and to lose (4) otherwise, so lose, win and turn_empty must stay consecutive.
	/// </summary>
	public enum ChooseItemStatus
	{
		none = 0,
		selected,
		my_selected,
		collected,
		lose,
		win,
		turn_empty,
	}

	public class ChooseItem
	{
		public int head;
		public int country;
		public string arym;
		public string name;
		public int level;
		public int warid;
		public int score;
		public ChooseItemStatus status;
		/// <summary>
		/// Null until CreateChooseItem builds this entry's row; SetItemStatus ignores a null
		/// transform, so status changes before that only update the data.
		/// </summary>
		public Transform tranfrom;
	}
	
	public class RecordItem
	{
		public ChooseItem left;
		public ChooseItem right;
	}

	/// <summary>
	/// ClickChooseItem reads the list index from the text after this prefix, e.g. "item_3" gives
	/// index 3.
	/// </summary>
	public const string ITEM_PREP = "item_";

	private int m_state = 0;
	private int m_turn = 0;
	private int m_leftTime = 0;
	private int m_armyRank = 0;
	private int m_armyScore = 0;
	private int m_myRank = 0;
	private int m_myScore = 0;
	/// <summary>
	/// Values used here: 1 means another player has chosen this player, 2 means this player has
	/// already picked a target and further clicks are refused, 3 means this player's collect
	/// succeeded.
	/// </summary>
	private int m_chooseStatus = 0;
	/// <summary>
	/// Compared with the attacker, defender and collector ids in notifications to tell this
	/// player's own events apart.
	/// </summary>
	private int m_myWaringId = 0; 
	
	private int m_legionTotalGainScore = 0; 
	private int m_collectGainScore = 0; 
	private int m_grabGainScore = 0; 
	private int m_loseScore = 0; 

	private bool m_choosing = true;

	private ArrayList m_chooseList = new ArrayList();
	private ArrayList m_recordList = new ArrayList();

	/// <summary>
	/// Rebuilt together with m_chooseList; a duplicate warId in one list makes Dictionary.Add
	/// throw.
	/// </summary>
	Dictionary<int, int> m_mapWaringIdToPos = new Dictionary<int, int>();

	string m_personString = string.Empty;
	public void SetBasicDataFromSfs(ISFSObject result)
	{
		m_turn = result.GetInt("nowRoundNum");
		m_leftTime = result.GetInt("leaveTime");
		m_armyRank = result.GetInt("myLegionRankId");
		m_armyScore = result.GetInt("myLegionWarExploit");
		m_myRank = result.GetInt("myRankId");
		m_myScore = result.GetInt("myWarExploit");
		m_myWaringId = result.GetInt("myWarId");
		m_chooseStatus = result.GetInt("selectState");
		m_choosing = UISystemManager.uiManager.legionResourceWar.GetState () == LegionResourceWarManager.WAR_STATE.choose ? true : false;

		UpdateBasicData();
	}

	ChooseItem GetChooseItemInfo(ISFSObject sfs,bool choose)
	{
		ChooseItem item = new ChooseItem();
		item.arym = sfs.GetUtfString("legionName");
		item.country = sfs.GetInt("contryId");
		item.level = sfs.GetInt("userRoleLevel");
		item.name = sfs.GetUtfString("userRoleName");
		item.warid = sfs.GetInt("warId");
		item.score = sfs.GetInt("warExploit");
		// Convert.ToInt32 throws on a non-numeric avatar string.
		item.head = Convert.ToInt32(sfs.GetUtfString("avataId"));

		if(choose)
		{
			// With choose false, a state of 1 gives lose + 1 = win and 2 gives turn_empty.
			item.status = (ChooseItemStatus)(ChooseItemStatus.none+sfs.GetInt("state"));
		}
		else
		{
			item.status = (ChooseItemStatus)(ChooseItemStatus.lose+sfs.GetInt("state"));
		}

		return item;
	}
	
	public void SetChooseList(ISFSObject result)
	{
		// Only the choose state rebuilds the rival list and only battle_end stores the round
		// summary; in any other state the stored data is kept and just redrawn.
		if(UISystemManager.uiManager.legionResourceWar.GetState() == LegionResourceWarManager.WAR_STATE.choose)
		{

			m_chooseList.Clear();
			m_mapWaringIdToPos.Clear();

			ISFSArray list = result.GetSFSArray("list");
			foreach(ISFSObject json in list)
			{
				// ArrayList.Add returns the new element's index, which is what the map stores for
				// later lookups by war id.
				int index = m_chooseList.Add(GetChooseItemInfo(json,true));
				m_mapWaringIdToPos.Add(((ChooseItem)m_chooseList[index]).warid,index);
			}
		}
		else if(UISystemManager.uiManager.legionResourceWar.GetState() == LegionResourceWarManager.WAR_STATE.battle_end)
		{
			m_legionTotalGainScore = result.GetInt("nowRoundLegionWarExploit"); 
			m_collectGainScore = result.GetInt("nowRoundMyCollectExploit"); 
			m_grabGainScore = result.GetInt("nowRoundMyWinExploit"); 
			m_loseScore = result.GetInt("nowRoundMyLostExploit"); 
			m_personString = result.GetUtfString("nowRoundMyReward"); 
		}

		UpdateChooseList();
	}
	
	public void UpdateBasicData()
	{
		m_labelArmyRank.text = m_armyRank.ToString();
		m_labelArmyScore.text = m_armyScore.ToString();
		m_labelMyRank.text = m_myRank.ToString();
		m_labelMyScore.text = m_myScore.ToString();
		m_labelTrun.text = MutliLanguage.GetText("legion_war_inwar_label_round",m_turn.ToString ());


		
		if(UISystemManager.uiManager.legionResourceWar.GetState() == LegionResourceWarManager.WAR_STATE.choose)
		{
			m_labelTimeTips.text = MutliLanguage.GetText("legion_resource_war_inwar_label_choose_count_dow");
		}
		else if(UISystemManager.uiManager.legionResourceWar.GetState() == LegionResourceWarManager.WAR_STATE.battle_end)
		{
			m_labelTimeTips.text = MutliLanguage.GetText("legion_resource_war_inwar_text_next_count_down");
		}

		// Stopping first keeps a single countdown running, since time_go restarts itself every
		// second; the new one counts from the freshly stored m_leftTime.
		StopAllCoroutines();
		StartCoroutine(time_go());
	}
	
	public void UpdateChooseList()
	{
		// Returns quietly while the panel hierarchy is absent, so data can be stored before the
		// window exists.
		if(transform.FindChild("Content") == null){
			return;
		}
		Transform content = transform.FindChild ("Content").FindChild ("Choose_Content");
		if(content == null){
			return;
		}

		// The old list is removed and a fresh prefab, Choose_List or War_Record_List, is created
		// under Choose_Content on every update.
		LegionResourceWarManager.ClearChild (content);
		string listName = m_choosing ? "Choose_List" : "War_Record_List";

		string path = "UI/LegionResourceWar/"+listName;
		Transform choose = UIManager.CreateAssestUnique (path,listName,content, GameLayer.UI);

		if(m_choosing)
		{
			Transform list = choose.FindChild("List");
			UpdateChoosingList(list);
			// Asks the grid to lay out its children again on its next update.
			list.GetComponent<UIGrid>().repositionNow = true;
		}
		else
		{
			UpdateRecordList(choose);
		}
	}

	// update be choosing list
	void UpdateChoosingList(Transform listTran)
	{
		listTran.GetComponent<LegionResourceWarDragList>().SetList(m_chooseList);
		// Applied again because the BeSelected banner lives inside the newly created Choose_List.
		SetBeChoosedStatus(m_chooseStatus);
	}

	// update record
	void UpdateRecordList(Transform listTran)
	{
		Transform values = listTran.FindChild ("Values");
		values.FindChild ("Label_LegionScore").GetComponent<UILabel>().text = m_legionTotalGainScore.ToString();
		values.FindChild ("Label_Collect").GetComponent<UILabel>().text = m_collectGainScore.ToString();
		values.FindChild ("Label_Grab").GetComponent<UILabel>().text = m_grabGainScore.ToString();
		values.FindChild ("Label_Lost").GetComponent<UILabel>().text = m_loseScore.ToString();
		values.FindChild ("Label_Person").GetComponent<UILabel>().text = m_personString;
	}

	/// <summary>
	/// Clones the template under parent, fills the labels from info, applies its status, and stores
	/// the clone in info.tranfrom so later notifications can restyle this row.
	/// </summary>
	Transform CreateChooseItem(GameObject o, Transform parent,string name,ChooseItem info)
	{
		GameObject cloneItem = Instantiate(o)as GameObject;
		Transform cloneTran = cloneItem.transform;
		// Assigning parent directly keeps the world position, so local position and scale are
		// copied from the template afterwards.
		cloneTran.parent = parent;
		cloneTran.localPosition = o.transform.localPosition;
		cloneTran.localScale = o.transform.localScale;
		
		cloneItem.name = name;
		cloneTran.name = name;
		
		cloneTran.FindChild ("army_name").GetComponent<UILabel>().text = info.arym;
		cloneTran.FindChild ("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity (info.country);
		cloneTran.FindChild ("head").FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(info.head);
		cloneTran.FindChild ("level").GetComponent<UILabel>().text = info.level.ToString();
		cloneTran.FindChild ("name").GetComponent<UILabel>().text = info.name;
		SetItemStatus(cloneTran,info.status);

		info.tranfrom = cloneTran;

		return cloneTran;
	}
	
	void SetItemStatus(Transform tran,ChooseItemStatus status)
	{
		if(tran == null){
			return;
		}
		
		UISlicedSprite boxSpirte = tran.FindChild("bg").GetComponent<UISlicedSprite>();
		UISprite statusSprite = tran.FindChild("head").FindChild("icon").GetComponent<UISprite>();
		// none and lose fall to the default: white box with no icon.
		switch(status){
		case ChooseItemStatus.selected:
			boxSpirte.spriteName = "box_gray_0";
			statusSprite.enabled = false;
			break;
		case ChooseItemStatus.my_selected:
			boxSpirte.spriteName = "box_yellow_0";
			statusSprite.enabled = true;
			statusSprite.spriteName = "yes";
			break;
		case ChooseItemStatus.win:
			boxSpirte.spriteName = "box_white_0";
			statusSprite.enabled = true;
			statusSprite.spriteName = "win";
			break;
		case ChooseItemStatus.turn_empty:
			boxSpirte.spriteName = "box_white_0";
			statusSprite.enabled = true;
			statusSprite.spriteName = "empty";
			break;
		case ChooseItemStatus.collected:
			boxSpirte.spriteName = "box_gray_0";
			statusSprite.enabled = true;
			statusSprite.spriteName = "collect";
			break;
		default:
			boxSpirte.spriteName = "box_white_0";
			statusSprite.enabled = false;
			break;	
		}
		// Resizes the icon to its sprite's own size, since the sprites differ per status.
		statusSprite.MakePixelPerfect();
	}
	
	// 倒计时
	public IEnumerator time_go()
	{		
		m_labelTime.text = m_leftTime.ToString();
		if(m_leftTime > 0)
		{
			m_leftTime--;
			yield return new WaitForSeconds(1);
			StartCoroutine(time_go());
		}
		else
		{
			_System.netWorld.SetLoading(true);
		}
	}
	
	/// <summary>
	/// Each request sends only a command name; the replies are handled outside this class.
	/// </summary>
	public void GetArmyRankList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarLegionRanking");
	}
	
	public void GetPersonalRankList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarPersonalRanking");
	}
	
	public void GetChooseList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarList");
	}
	
	public void ClickChooseItem(string name)
	{
		if(!m_choosing){
			return;
		}
		// A name shorter than the prefix or not ending in a number makes this line throw.
		int index = Convert.ToInt32(name.Substring (ITEM_PREP.Length));
		if(m_choosing)
		{
			if(index < 0 || index >= m_chooseList.Count){
				return;
			}

			if(m_chooseStatus == 2)
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_resource_war_inwar_text_choose_error_you_have_choose"));
				return;
			}

			ChooseItem item = (ChooseItem)m_chooseList[index];
			// Only an unclaimed entry is requested; the local status is not changed here but when
			// OnResponseChooseChangeNotify reports this player as attacker.
			if(item.status == ChooseItemStatus.none)
			{
				SFSObject data = new SFSObject();
				data.PutInt("warId",item.warid);
				_System.netWorld.Sendqestion("LegionResourceWar.chooseLegionResourceWarRival",data);
			}
			else
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_resource_war_inwar_text_choose_error_target_have_choose"));
			}
		}
	}

	/// <summary>
	/// Three cases: this player chose someone, this player was chosen, or two other players were
	/// paired and both entries are greyed out.
	/// </summary>
	public void OnResponseChooseChangeNotify(int attacker,int defender)
	{
		if(m_myWaringId == attacker)
		{
			// change local info
			if(!m_mapWaringIdToPos.ContainsKey(defender)){
				return;
			}
			// The position is checked against the list size, since the list may have been rebuilt
			// since the map entry was read.
			int defenderPos = (int)m_mapWaringIdToPos[defender];

			if(defenderPos >= m_chooseList.Count){
				return;
			}
			ChooseItem defenderItem = (ChooseItem)m_chooseList[defenderPos];
			if(defenderItem == null){
				return;
			}
			defenderItem.status = ChooseItemStatus.my_selected;
			m_chooseStatus = 2;
			SetItemStatus(defenderItem.tranfrom,ChooseItemStatus.my_selected);
		}
		else if(m_myWaringId == defender)
		{
			// Another player chose this one, so the banner switches to be_selected.
			m_chooseStatus = 1;
			SetBeChoosedStatus(m_chooseStatus);
		}
		else
		{
			if(!m_mapWaringIdToPos.ContainsKey(attacker) || !m_mapWaringIdToPos.ContainsKey(defender)){
				return;
			}

			int attackPos = (int)m_mapWaringIdToPos[attacker];
			int defenderPos = (int)m_mapWaringIdToPos[defender];
			if(attackPos >= m_chooseList.Count || defenderPos >= m_chooseList.Count){
				return;
			}

			ChooseItem attckerItem = (ChooseItem)m_chooseList[attackPos];
			ChooseItem defenderItem	= (ChooseItem)m_chooseList[defenderPos];
			if(attckerItem != null)
			{
				attckerItem.status = ChooseItemStatus.selected;
				SetItemStatus(attckerItem.tranfrom,ChooseItemStatus.selected);
			}
			if(defenderItem != null)
			{
				defenderItem.status = ChooseItemStatus.selected;
				SetItemStatus(defenderItem.tranfrom,ChooseItemStatus.selected);
			}
		}
	}

	/// <summary>
	/// Shows the BeSelected banner inside Content/Choose_Content/Choose_List; only states 1 and 3
	/// change it, so any other value leaves the banner as it was.
	/// </summary>
	void SetBeChoosedStatus(int state)
	{
		Transform tranWindow;
		Transform tranContainer;
		Transform tranBeSelected;
		
		if((tranWindow = transform.FindChild("Content")) != null)
		{
			if((tranContainer = tranWindow.FindChild("Choose_Content")) != null)
			{
				// tranContainer is reused to step one level deeper into the hierarchy.
				if((tranContainer = tranContainer.FindChild("Choose_List")) != null)
				{
					tranBeSelected = tranContainer.FindChild("BeSelected");

					if(state == 1)
					{
						tranBeSelected.GetComponent<BoxCollider>().enabled = true;
						tranBeSelected.FindChild("bg").GetComponent<UISprite>().enabled = true;
						tranBeSelected.FindChild("bg").GetComponent<UISprite>().spriteName = "be_selected";
					}
					else if(state == 3)
					{
						tranBeSelected.GetComponent<BoxCollider>().enabled = true;
						tranBeSelected.FindChild("bg").GetComponent<UISprite>().enabled = true;
						tranBeSelected.FindChild("bg").GetComponent<UISprite>().spriteName = "collect_big";
					}
				}
			}
		}
	}

	public void OnResponseCollect(ISFSObject result)
	{
		Debug.Log("collect is success constain "+result.ContainsKey("isSuccess")+", value is "+result.GetBool("isSuccess"));
		// On success the state becomes 3, which switches the banner to collect_big.
		if(result.GetBool("isSuccess"))
		{
			//revise local status
			m_chooseStatus = 3;
			SetBeChoosedStatus(m_chooseStatus);
		}
		// A non-empty message is shown whether or not the collect succeeded.
		if(result.ContainsKey("msg"))
		{
			string info = result.GetUtfString("msg");
			if(info.Length > 0)
			{
				UISystemManager.uiManager.Load_Tx_Warming(info);
			}
		}
	}

	/// <summary>
	/// Marks another player's entry as collected when they collect; this player's own id is
	/// skipped, since OnResponseCollect handles that case.
	/// </summary>
	public void OnResponseCollectRequest(ISFSObject result)
	{
		int collectorId = result.GetInt("collecterWarId");
		if(collectorId == m_myWaringId)
		{
			return;
		}
		if(!m_mapWaringIdToPos.ContainsKey(collectorId))
		{
			return;
		}
		int pos = (int)m_mapWaringIdToPos[collectorId];
		if(pos >= m_chooseList.Count)
		{
			return;
		}

		ChooseItem item = (ChooseItem)m_chooseList[pos];

		if(item == null){
			return;
		}
		item.status = ChooseItemStatus.collected;
		SetItemStatus(item.tranfrom,ChooseItemStatus.collected);
	}
}
