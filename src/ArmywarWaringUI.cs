using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The army war's fighting panel (Armywar/Waring_UI), twin of LegionResourceWarWaringUI for the
/// LegionWar.* commands. While choosing it lists the rivals (Choose_List, ArmywarDragList);
/// afterwards it lists the round's fights (War_Record_List, ArmywarDragListResult).
/// Its rank tabs ask for the legion and personal rankings, shown by ArmywarManager.
/// </summary>
public class ArmywarWaringUI : MonoBehaviour
{
	public UILabel m_labelTime;
	public UILabel m_labelArmyRank, m_labelArmyScore, m_labelMyRank, m_labelMyScore;
	public UILabel m_labelTrun;
	public UILabel m_labelTimeTips;

	/// <summary>
	/// Choose states are the server's state added to none; record states are added to lose, so
	/// lose, win and turn_empty must stay consecutive.
	/// </summary>
	public enum ChooseItemStatus
	{
		none = 0,
		selected,
		my_selected,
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
		public ChooseItemStatus status;
		public Transform tranfrom;
	}

	public class RecordItem
	{
		public ChooseItem left;
		public ChooseItem right;
	}

	public const string ITEM_PREP = "item_";

	private int m_turn = 0;
	private int m_leftTime = 0;
	private int m_armyRank = 0;
	private int m_armyScore = 0;
	private int m_myRank = 0;
	private int m_myScore = 0;
	/// <summary>
	/// 0 free, 1 chosen by a rival, 2 this player has chosen.
	/// </summary>
	private int m_chooseStatus = 0;
	private int m_myWaringId = 0;
	private bool m_choosing = true;

	private ArrayList m_chooseList = new ArrayList();
	private ArrayList m_recordList = new ArrayList();

	/// <summary>
	/// warId to index in m_chooseList, which is also the number in the row name.
	/// </summary>
	Dictionary<int, int> m_mapWaringIdToPos = new Dictionary<int, int>();

	/// <summary>
	/// The BeSelected overlay of the rival list last made.
	/// </summary>
	Transform m_beSelected;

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
		m_choosing = UISystemManager.uiManager.armyWar.GetState() == ArmywarManager.WAR_STATE.choose;

		UpdateBasicData();
	}

	ChooseItem GetChooseItemInfo(ISFSObject sfs, bool choose)
	{
		ChooseItem item = new ChooseItem();
		item.arym = sfs.GetUtfString("legionName");
		item.country = sfs.GetInt("contryId");
		item.level = sfs.GetInt("userRoleLevel");
		item.name = sfs.GetUtfString("userRoleName");
		item.warid = sfs.GetInt("warId");
		item.head = Convert.ToInt32(sfs.GetUtfString("avataId"));
		item.status = (choose ? ChooseItemStatus.none : ChooseItemStatus.lose) + sfs.GetInt("state");
		return item;
	}

	public void SetChooseList(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray("list");
		if (m_choosing)
		{
			m_chooseList.Clear();
			m_mapWaringIdToPos.Clear();
			foreach (ISFSObject json in list)
			{
				int index = m_chooseList.Add(GetChooseItemInfo(json, true));
				m_mapWaringIdToPos.Add(((ChooseItem)m_chooseList[index]).warid, index);
			}
		}
		else
		{
			// Each fight of the round: left attacked right; a side may be missing.
			m_recordList.Clear();
			foreach (ISFSObject json in list)
			{
				RecordItem record = new RecordItem();
				if (json.ContainsKey("left"))
					record.left = GetChooseItemInfo(json.GetSFSObject("left"), false);
				if (json.ContainsKey("right"))
					record.right = GetChooseItemInfo(json.GetSFSObject("right"), false);
				m_recordList.Add(record);
			}
		}
		UpdateChooseList();
	}

	public void UpdateBasicData()
	{
		m_labelArmyRank.text = m_armyRank.ToString();
		m_labelArmyScore.text = m_armyScore.ToString();
		m_labelMyRank.text = m_myRank.ToString();
		m_labelMyScore.text = m_myScore.ToString();
		m_labelTrun.text = MutliLanguage.GetText("legion_war_inwar_label_round", m_turn.ToString());
		m_labelTimeTips.text = MutliLanguage.GetText(m_choosing ? "legion_war_inwar_label_choose_count_down" : "legion_war_inwar_text_next_count_down");

		// One countdown chain at a time.
		StopAllCoroutines();
		StartCoroutine(time_go());
	}

	public void UpdateChooseList()
	{
		if (transform.FindChild("Content") == null)
			return;
		Transform content = transform.FindChild("Content").FindChild("Choose_Content");
		if (content == null)
			return;

		// The old list goes at the end of the frame, so the new one is made without the name check.
		ArmywarManager.ClearChild(content);
		string listName = m_choosing ? "Choose_List" : "War_Record_List";
		Transform choose = UIManager.CreateAssestUnique("UI/Armywar/" + listName, string.Empty, content, GameLayer.UI);
		Transform list = choose.FindChild("List");
		if (m_choosing)
		{
			list.GetComponent<ArmywarDragList>().SetList(m_chooseList);
			m_beSelected = choose.FindChild("BeSelected");
			SetBeChoosedStatus(m_chooseStatus);
		}
		else
		{
			list.GetComponent<ArmywarDragListResult>().SetList(m_recordList);
		}
	}

	// 倒计时
	public IEnumerator time_go()
	{
		m_labelTime.text = m_leftTime.ToString();
		if (m_leftTime > 0)
		{
			m_leftTime--;
			yield return new WaitForSeconds(1);
			StartCoroutine(time_go());
		}
		else
		{
			// The next state arrives as a legionWarRequest push, which clears the loading mask.
			_System.netWorld.SetLoading(true);
		}
	}

	public void GetArmyRankList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarLegionRanking");
	}

	public void GetPersonalRankList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarPersonalRanking");
	}

	public void GetChooseList()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarList");
	}

	public void ClickChooseItem(string name)
	{
		if (!m_choosing)
			return;
		int index = Convert.ToInt32(name.Substring(ITEM_PREP.Length));
		if (index < 0 || index >= m_chooseList.Count)
			return;
		if (m_chooseStatus == 2)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_war_inwar_text_choose_error_you_have_choose"));
			return;
		}
		ChooseItem item = (ChooseItem)m_chooseList[index];
		if (item.status == ChooseItemStatus.none)
		{
			SFSObject data = new SFSObject();
			data.PutInt("warId", item.warid);
			_System.netWorld.Sendqestion("LegionWar.chooseLegionWarRival", data);
		}
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_war_inwar_text_choose_error_target_have_choose"));
		}
	}

	/// <summary>
	/// Push "sendData": attacker chose defender. Marks my choice, my being chosen, or two other
	/// players as taken.
	/// </summary>
	public void OnResponseChooseChangeNotify(int attacker, int defender)
	{
		if (m_myWaringId == attacker)
		{
			if (!m_mapWaringIdToPos.ContainsKey(defender))
				return;
			ChooseItem defenderItem = (ChooseItem)m_chooseList[m_mapWaringIdToPos[defender]];
			defenderItem.status = ChooseItemStatus.my_selected;
			m_chooseStatus = 2;
			SetItemStatus(defenderItem.tranfrom, ChooseItemStatus.my_selected);
		}
		else if (m_myWaringId == defender)
		{
			m_chooseStatus = 1;
			SetBeChoosedStatus(m_chooseStatus);
		}
		else
		{
			if (!m_mapWaringIdToPos.ContainsKey(attacker) || !m_mapWaringIdToPos.ContainsKey(defender))
				return;
			foreach (int warId in new int[] { attacker, defender })
			{
				ChooseItem item = (ChooseItem)m_chooseList[m_mapWaringIdToPos[warId]];
				item.status = ChooseItemStatus.selected;
				SetItemStatus(item.tranfrom, ChooseItemStatus.selected);
			}
		}
	}

	/// <summary>
	/// Restyles a row already built by ArmywarDragList; a row not built yet takes the new status
	/// when it is built.
	/// </summary>
	void SetItemStatus(Transform tran, ChooseItemStatus status)
	{
		if (tran == null)
			return;
		UISlicedSprite boxSpirte = tran.FindChild("bg").GetComponent<UISlicedSprite>();
		UISprite statusSprite = tran.FindChild("head").FindChild("icon").GetComponent<UISprite>();
		switch (status)
		{
			case ChooseItemStatus.selected:
				boxSpirte.spriteName = "box_gray_0";
				statusSprite.enabled = false;
				break;
			case ChooseItemStatus.my_selected:
				boxSpirte.spriteName = "box_yellow_0";
				statusSprite.enabled = true;
				statusSprite.spriteName = "yes";
				break;
			default:
				boxSpirte.spriteName = "box_white_0";
				statusSprite.enabled = false;
				break;
		}
	}

	/// <summary>
	/// State 1 (chosen by a rival) covers the list with the BeSelected overlay.
	/// </summary>
	void SetBeChoosedStatus(int state)
	{
		if (state != 1 || m_beSelected == null)
			return;
		m_beSelected.GetComponent<BoxCollider>().enabled = true;
		m_beSelected.FindChild("bg").GetComponent<UISprite>().enabled = true;
		m_beSelected.FindChild("bg").GetComponent<UISprite>().spriteName = "be_selected";
	}
}
