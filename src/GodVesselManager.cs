/*
 * Runs a refining panel. OpenUI instantiates the prefab under the UI manager, 200 units lower in z
 * than the calling UI, and Start requests "GodVessel.getDrugsList". That reply builds one
 * DrugTypeList per tab and selects tab 0, which rebuilds the item list and requests details for
 * item 0. The details reply turns on one of the structure trees and fills in its target and
 * material icons. Message_ConfirmRefine sends "GodVessel.refine", and that reply updates the
 * material counts. The selection state kept across these calls is the selected tab, the selected
 * item and the current tree index, each starting at -1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class GodVesselManager : MonoBehaviour {

	public const string UI_NAME = "GodVessel";
	/// <summary>
	/// Generated list items are named with this prefix and an index, and the same prefix is used to
	/// find them again and to parse click names back into indexes.
	/// </summary>
	public const string TAB_ITEM_PREP = "item_";
	/// <summary>
	/// Material slots inside each tree are found by this prefix followed by their position in the
	/// server's material array.
	/// </summary>
	public const string REFINE_MATERIAL_PREP = "Material_";
	public const string REFINE_TARGET_PREP = "Target";

	/// <summary>
	/// names and ids are parallel arrays; GenerateTabList only uses positions present in both.
	/// </summary>
	public struct DrugTypeList
	{
		public int type;
		public string[] names;
		public int[] ids;
	}

	[SerializeField]
	private GameObject[] m_tabObjs;
	[SerializeField]
	private GameObject m_tabList;
	[SerializeField]
	private GameObject m_tabItemResource;

	[SerializeField]
	private GameObject[] m_structTreeObjs;

	[SerializeField]
	private GameObject m_batchRefineObj;

	[SerializeField]
	private UILabel m_descriptionLabel;

	[SerializeField]
	private GameObject openWarmming;

	[SerializeField]
	private GameObject RefineBtn;

	private Vector3 m_tabListOrginPostion;

	private DrugTypeList[] m_typeList;

	/// <summary>
	/// -1 means nothing is selected yet; SetTabStatus ignores it and SetTabItemStatus finds no
	/// "item_-1", so the first selection has nothing to unhighlight.
	/// </summary>
	private int m_selectedTabIndex = -1;
	private int m_selectedTabItemIndex = -1;
	private int m_currentTreeIndex = -1;

	private bool m_useBatch = false;

	/// <summary>
	/// Hides every tree so that only SetTreeEnable ever shows one.
	/// </summary>
	void Awake() {
		m_tabListOrginPostion = new Vector3(m_tabList.transform.localPosition.x, m_tabList.transform.localPosition.y, m_tabList.transform.localPosition.z);

		for (int index = 0; index < m_structTreeObjs.Length; index++) {
			m_structTreeObjs[index].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Returns silently if the prefab cannot be loaded; otherwise the new object is put on layer 8
	/// and placed at z 0, or 200 below the caller's z when fromUI is given.
	/// </summary>
	public static void OpenUI(Transform fromUI) {
		GameObject prefab = Resources.Load("UI/ArmyGroup/GodVessel") as GameObject;
		if (prefab == null) {
			return;
		}
		
		GameObject uiObj = Instantiate(prefab) as GameObject;
		uiObj.transform.parent = UISystemManager.uiManager.transform;
		uiObj.transform.name = prefab.name;
		uiObj.layer = 8;

		float z = 0;
		if (fromUI != null) {
			z = fromUI.localPosition.z - 200;
		}
		uiObj.transform.localPosition = new Vector3(0, 0, z);
		uiObj.transform.localScale = prefab.transform.localScale;
	}
	
	// Use this for initialization
	void Start () {

		Debug.Log("GodVesselManager Start!!!!!");
		_System.netWorld.SendQuestionScenceInfo("GodVessel.getDrugsList");
	}

	/// <summary>
	/// m_selectedTabIndex starts at -1, so ClickTab(0) here is not treated as a repeat click and
	/// does fill the list.
	/// </summary>
	public void OnResponseGetDrugsList(ISFSObject result) {
		Debug.Log("OnResponseGetDrugsList!!!");
		ISFSArray list = result.GetSFSArray("list");
		m_typeList = new DrugTypeList[list.Size()];
		for (int index = 0; index < list.Size(); index++) {
			ISFSObject tab = list.GetSFSObject(index);

			DrugTypeList typeList = new DrugTypeList();
			typeList.type = tab.GetInt("type");
			typeList.ids = tab.GetIntArray("ids");
			typeList.names = tab.GetUtfStringArray("names");

			m_typeList[index] = typeList;
		}

		ClickTab(0);
	}

	/// <summary>
	/// "struct" chooses which tree to show; an out-of-range value logs and returns before anything
	/// changes. "index" selects the highlighted item, and ClickTabItem sends that value in its
	/// request. The description colour uses the tab index plus 2, so tab 0 uses colour 2.
	/// </summary>
	public void OnResponseGetDrugInfo(ISFSObject result) {
		int structType = result.GetInt("struct");
		string target = result.GetUtfString("target");
		string[] materials = result.GetUtfStringArray("materials");
		int index = result.GetInt("index");

		if (structType >= m_structTreeObjs.Length || structType < 0) {
			Debug.LogWarning("param invalid! struct type is " + structType + ", objs is " + m_structTreeObjs);
			return;
		}
		
		// 根据返回的信息设置提炼器的UI。
		SetTabItemEnable(index);
		SetTreeEnable(structType);
		SetTreeTargetIcon(m_structTreeObjs[structType].transform, target);
		SetTreeMaterialIcon(m_structTreeObjs[structType].transform, materials);
		SetBatchRefineStatus(false);

		m_descriptionLabel.text = _System.pubElemt.GetQuali_Color(m_selectedTabIndex + 2) + result.GetUtfString("name") + ": [-]" + result.GetUtfString("desc");
	}

	/// <summary>
	/// Each entry is "id:need:own", matched by position to the Material_ slots of the tree set by
	/// the last details reply. For "x:5:3" the count shows a red 3 over 5; slots that are not found
	/// are skipped.
	/// </summary>
	public void OnResponseRefine(ISFSObject result) {
		string [] newData = result.GetUtfStringArray("newData");
		//美术要求强制播放
			string msg = result.GetUtfString("msg");
			UISystemManager.uiManager.Load_Tx_Warming(msg, 1);
		Effect_Player.PlayEff(transform,effName.Effect_hc,new Vector3(130,62,-200));
		for (int index = 0; index < newData.Length; index++) {
			string [] tmp = newData[index].Split(':');
			string toolId = tmp[0];
			int count = Convert.ToInt32(tmp[1]);
			int owm = Convert.ToInt32(tmp[2]);
			Transform findTran = m_structTreeObjs[m_currentTreeIndex].transform.FindChild(REFINE_MATERIAL_PREP + index);
			if (findTran != null) {
				if (count > owm) {
					findTran.FindChild("count").GetComponent<UILabel>().text = "[ff2222]" + owm + "[-]/" + count;
				} else {
					findTran.FindChild("count").GetComponent<UILabel>().text = owm + "/" + count;
				}
			}
		}
	}

	public void CloseHandler() {
		Destroy(gameObject);
	}

	/// <summary>
	/// Skips the first three characters of the name and treats the rest as a 1-based number, so
	/// "abc2" selects index 1.
	/// </summary>
	public void ClickTab(string name) {
		string indexString = name.Substring(3);
		int index = Convert.ToInt32(indexString);
		ClickTab(index - 1);
	}

	/// <summary>
	/// "item_3" becomes index 3.
	/// </summary>
	public void ClickTabItem(string name) {
		string indexString = name.Substring(TAB_ITEM_PREP.Length);
		int index = Convert.ToInt32(indexString);
		ClickTabItem(index);
	}

	public void Message_ToggleBatch(string name) {
		SetBatchRefineStatus(!m_useBatch);
	}

	/// <summary>
	/// Uses the tab and item from the last details reply, together with the batch flag.
	/// </summary>
	public void Message_ConfirmRefine() {
		SFSObject request = new SFSObject();

		DrugTypeList currentTab = m_typeList[m_selectedTabIndex];
		request.PutInt("type", currentTab.type);
		request.PutInt("id", currentTab.ids[m_selectedTabItemIndex]);
		request.PutBool("batch", m_useBatch);
		_System.netWorld.Sendqestion("GodVessel.refine", request);
	}

	/// <summary>
	/// The log prints this GameObject's name, not the index. An index outside the tab's ids, or a
	/// tab with no ids, sends nothing.
	/// </summary>
	private void ClickTabItem(int index) {
		DrugTypeList currentTab = m_typeList[m_selectedTabIndex];
		if (index < 0 || currentTab.ids == null || index >= currentTab.ids.Length) {
			Debug.LogWarning("[ClickTabItem] param invalid! " + name);
			return;
		}
		
		SFSObject request = new SFSObject();
		request.PutInt("type", currentTab.type);
		request.PutInt("id", currentTab.ids[index]);
		request.PutInt("index", index);
		_System.netWorld.Sendqestion("GodVessel.getDrugInfo", request);
	}

	/// <summary>
	/// Clicking the tab that is already selected does nothing. Tab 1 hides the batch and refine
	/// controls and shows the warning only while ArmyFarmManager.isOpenHighVessel is false; every
	/// other tab shows the controls again. The list is then rebuilt and item 0 is requested.
	/// </summary>
	private void ClickTab(int index) {
		if (m_tabObjs == null || index > m_tabObjs.Length) {
			Debug.LogWarning("tabObjs is " + m_tabObjs + ", index is " + index);
			return;
		}

		if (m_selectedTabIndex == index) {
			Debug.Log("index " + index + " has selected!");
			return;
		}

		SetTabStatus(m_selectedTabIndex, false);
		SetTabStatus(index, true);
		m_selectedTabIndex = index;

		if (index == 1) {
			if(ArmyFarmManager.isOpenHighVessel == false ) {
    			m_batchRefineObj.SetActiveRecursively(false);
				RefineBtn.SetActiveRecursively(false);
				openWarmming.SetActiveRecursively(true);
			}
		} else {
			m_batchRefineObj.SetActiveRecursively(true);
			RefineBtn.SetActiveRecursively(true);
			openWarmming.SetActiveRecursively(false);
		}
		ClearTabList();
		GenerateTabList(index);
		ClickTabItem(0);
	}

	private void SetTabStatus(int index, bool isSelected) {
		if (index >= m_tabObjs.Length || index < 0) {
			return;
		}

		Transform tab = m_tabObjs[index].transform;
		tab.FindChild("enable").GetComponent<UISlicedSprite>().enabled = isSelected;
		tab.FindChild("unable").GetComponent<UISlicedSprite>().enabled = !isSelected;
	}
	
	/// <summary>
	/// Children are collected first because detaching them changes the child list during indexing.
	/// Detaching before Destroy, which only takes effect later, keeps the old items out of
	/// Reposition and out of the "item_N" lookups.
	/// </summary>
	private void ClearTabList() {
		List<Transform> tab_list = new List<Transform>();
		for (int index = 0; index < m_tabList.transform.GetChildCount(); index++) {
			tab_list.Add(m_tabList.transform.GetChild(index));
		}

		for (int index = 0; index < tab_list.Count; index++) {
			tab_list[index].parent = null;
			Destroy(tab_list[index].gameObject);
		}
	}

	/// <summary>
	/// Each item is named from its position so the lookups and click names resolve it. SetSender
	/// routes the item's messages to this object, and Reposition lays out the grid after all items
	/// are added.
	/// </summary>
	private void GenerateTabList(int index) {
		if (index < 0 || index >= m_typeList.Length) {
			Debug.Log("GenerateTabList param invalid!");
			return;
		}
		
		DrugTypeList list = m_typeList[index];
		for (int i = 0; i < list.names.Length && i < list.ids.Length; i++) {
			GameObject item = Instantiate(m_tabItemResource) as GameObject;
			item.name = TAB_ITEM_PREP + i;
			item.transform.parent = m_tabList.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.FindChild("name").GetComponent<UILabel>().text = list.names[i];

			item.GetComponent<SendMessageToGameObject>().SetSender(gameObject);
		}

		m_tabList.GetComponent<UIGrid>().Reposition();
	}

	private void ClearRefineData() {
	}

	/// <summary>
	/// An invalid index leaves the current tree and m_currentTreeIndex unchanged.
	/// </summary>
	private void SetTreeEnable(int index) {
		if (index < 0 || index >= m_structTreeObjs.Length) {
			return;
		}

		for (int i = 0; i < m_structTreeObjs.Length; i++) {
			m_structTreeObjs[i].SetActiveRecursively(false);
		}
		
		m_structTreeObjs[index].SetActiveRecursively(true);
		m_currentTreeIndex = index;
	}

	/// <summary>
	/// Parses "id:need:own" entries; all three arrays have the materials' length, so the Min is
	/// that length. Each position needs a Material_ child and a toolinfo entry for its id, and a
	/// need above own shows the owned count in red.
	/// </summary>
	private void SetTreeMaterialIcon(Transform parent, string[] materials) {
		string[] idList = new string[materials.Length];
		int[] weirenList = new int[materials.Length];
		int[] ownList = new int[materials.Length];
		for (int index = 0; index < materials.Length; index++) {
			string [] tmp = materials[index].Split(':');
			idList[index] = tmp[0];
			weirenList[index] = Convert.ToInt32(tmp[1]);
			ownList[index] = Convert.ToInt32(tmp[2]);
		}

		int length = Mathf.Min(idList.Length, weirenList.Length, ownList.Length);
		for (int i = 0; i < length; i++) {
			Transform itemBg = parent.FindChild(REFINE_MATERIAL_PREP + i);
			itemBg.FindChild("icon").GetComponent<UISprite>().enabled = true;
			itemBg.FindChild("icon").GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[idList[i]].tu_name;
			itemBg.FindChild("name").GetComponent<UILabel>().text = _System.dateBase.toolinfo[idList[i]].name;

			if (weirenList[i] > ownList[i]) {
				itemBg.FindChild("count").GetComponent<UILabel>().text = "[ff2222]" + ownList[i] + "[-]/" + weirenList[i];
			} else {
				itemBg.FindChild("count").GetComponent<UILabel>().text = "" + ownList[i] + "/" + weirenList[i];
			}

		}
	}

	/// <summary>
	/// The target id must exist in toolinfo for its sprite to be set.
	/// </summary>
	private void SetTreeTargetIcon(Transform parent, string name) {
		Transform itemBg = parent.FindChild(REFINE_TARGET_PREP);
		itemBg.FindChild("icon").GetComponent<UISprite>().enabled = true;
		Debug.Log("name is " + name);
		itemBg.FindChild("icon").GetComponent<UISprite>().spriteName = _System.dateBase.toolinfo[name].tu_name;
	}

	/// <summary>
	/// Removes the yellow highlight from the old item and gives it to the new one before recording
	/// the new index.
	/// </summary>
	private void SetTabItemEnable(int index) {
		SetTabItemStatus(m_selectedTabItemIndex, false);
		SetTabItemStatus(index, true);
		m_selectedTabItemIndex = index;
	}

	private void SetTabItemStatus(int index, bool status) {
		Transform item = m_tabList.transform.FindChild(TAB_ITEM_PREP + index);
		if (item == null) {
			return;
		}
		if (status) {
			item.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_yellow_0";
		} else {
			item.FindChild("bg").GetComponent<UISlicedSprite>().spriteName = "box_white_0";
		}
	}

	/// <summary>
	/// The check icon mirrors the flag; each new details reply resets batch refining to off.
	/// </summary>
	private void SetBatchRefineStatus(bool enable) {
		m_batchRefineObj.transform.FindChild("choose_icon").GetComponent<UISprite>().enabled = enable;
		m_useBatch = enable;
	}
}
