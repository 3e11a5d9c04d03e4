/*
 * Drives the mount panel. Server responses arrive as ISFSObject payloads and fill the mount name,
 * six attribute labels, the talent rows and the shape-choice dialog, while click handlers send
 * requests back through _System.netWorld. Mount info and talent upgrade replies share one path,
 * OnResponseGetMountInfo, which must store the level before the talent rows and the model are
 * drawn. After a point is added, the attribute labels change only when RideUIEffect's flying icon
 * finishes and messages UpgradePointEffectEnd, which reads the payload cached in lastSfsResult.
 * Dictionaries keyed by the six talent type strings connect server types to rows, sprites and icon
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

using UnityEngine;

public class RideUI : MonoBehaviour  {
	
	/// <summary>
	/// One entry of the shape-choice dialog, read from an element of the "info" array. tran is the
	/// list item created for it, so later handlers can switch its frame and in-use sprites.
	/// </summary>
	private struct RideShowData{
		public int id;
		public string name;
		public string pic;
		public int requireLevel;
		public int useLeaveTime;
		public string msg;
		public bool use;
		public bool isOpen;
		public Transform tran;
	}
	
	/// <summary>
	/// Cached values for one talent row, stored in m_talentDataMap by type. needStone is compared
	/// with m_stoneCount to decide whether an upgrade first needs a gold purchase.
	/// </summary>
	private struct TalentItemData{
		public string type;
		public string name;
		public string effect;
		public int level;
		public int needStone;
		public Transform tran;
	}
	
	#region fileds
	/// <summary>
	/// These type keys are also the type values in the server's talent array and the field names
	/// read from "totalAdditional", so every per-type dictionary is keyed by them.
	/// </summary>
	private const string FLAG_BLOOD = "hitpoint";//气血类
	private const string FLAG_ATTACK = "attack";//攻击类
	private const string FLAG_DEFENSE = "defense";//防御类
	private const string FLAG_FLAG_POWER = "power";//势力类
	private const string FLAG_COMMAND = "command";//统率类
	private const string FLAG_INTELLIGENCE = "intelligence";//智力类
	
	/// <summary>
	/// Prefix of each created shape item's name. OnClickShowDialogItem cuts it off to get the array
	/// index back, e.g. RideShowItem_3 gives 3.
	/// </summary>
	public const string PREP_RIDESHOW = "RideShowItem_";
	public const string PREP_TALENT = "TalentItem_";
	
	//ride info
	[SerializeField]
	UILabel labelMountName;//坐骑名称
	[SerializeField]
	UILabel blood;//气血
	[SerializeField]
	UILabel attack;//攻击
	[SerializeField]
	UILabel defense;//防御
	[SerializeField]
	UILabel power;//势力
	[SerializeField]
	UILabel command;//统率
	[SerializeField]
	UILabel intelligence;//智力
	[SerializeField]
	UILabel upgradeNeed;//升级需求
	//showdialog
	[SerializeField]
	GameObject chooseShowDialog;//坐骑选择界面面板
	[SerializeField]
	GameObject chooseShowItem;//坐骑选择界面列表每项预制
	//new tag
	[SerializeField]
	UISprite newMountTag;//新坐骑按钮上的Tag
	//talentlist
	[SerializeField]
	GameObject talentList;//天赋列表节点
	//effects
	[SerializeField]
	public GameObject effectsObj;//特效父节点
	//icons
	[SerializeField]
	public GameObject iconBlood;//气血
	[SerializeField]
	public GameObject iconAttack;//攻击
	[SerializeField]
	public GameObject iconDefense;//防御
	[SerializeField]
	public GameObject iconPower;//势力
	[SerializeField]
	public GameObject iconCommand;//统率
	[SerializeField]
	public GameObject iconIntelligence;//智力
	
	/// <summary>
	/// OnClickTalentItemAdd and ConfirmTalentUpgrade read this row's name to find the talent type,
	/// so it must be set before they run. The first mount info response selects the first row while
	/// it is null.
	/// </summary>
	public GameObject currentSelect;//当前被选择的天赋项
	
	private int m_stoneCount;//玩家自身炼妖石数量
	private RideShowData[] m_showDatas;//坐骑选择界面各项数据
	private int m_currenShowUseId;//使用中的坐骑id
	/// <summary>
	/// -1 means no info has been received yet, so the first response is never taken as a level up.
	/// </summary>
	private int m_mountLevel = -1;//坐骑等级
	private string m_mountName = string.Empty;//玩家坐骑名称
	private string weaponIndex;
	private string armorIndex;
	private int type;
	private bool isLevelUp = false;
	/// <summary>
	/// Stays false until the first mount info response is handled, so the preview model is built
	/// once even without a level up.
	/// </summary>
	private bool secondeLoad = false;
	private int m_stonePrice;//炼妖石单价
	private bool m_hasNewMount = false;//是否有新坐骑状态
	/// <summary>
	/// Kept so that UpgradePointEffectEnd can apply the attribute totals after the add-point
	/// animation, not when the response arrives.
	/// </summary>
	private ISFSObject lastSfsResult;//上一次接收到的协议Data
	
	private Dictionary<string,GameObject> m_talentTypeObjMap = new Dictionary<string, GameObject>();//talent item gameObj each type map
	private Dictionary<string,string> m_talentObjNameTypeMap = new Dictionary<string, string>();//talent item gameObj each name map
	private Dictionary<string,GameObject> m_talentTypeIconMap = new Dictionary<string, GameObject>();//icon gameObj each type map
	/// <summary>
	/// Used by OnResponseChangeMountShape to turn shape ids from the server into indices of
	/// m_showDatas.
	/// </summary>
	private Dictionary<int,int> m_showIdDataMap = new Dictionary<int, int>();//坐骑选择项<坐骑id>映射对应<坐骑数据成员下标>
	/// <summary>
	/// -1 means no choice yet. OnClickShowDialogChooseConfirm sends nothing while the value is
	/// outside the array.
	/// </summary>
	private int m_currentShowSelectedIndex = -1;//当前被选中的坐骑选择项下标
	private static Dictionary<string,int> abg;
	#endregion
	
	private Dictionary<string,TalentItemData> m_talentDataMap = new Dictionary<string, TalentItemData>();//talent item datas
	private Dictionary<string,string> talentTypeName = new Dictionary<string, string>();
	private Dictionary<string,string> talentTypeBg = new Dictionary<string, string>();
	private Dictionary<string,string> talentTypeText = new Dictionary<string, string>();
	private Dictionary<string,string> talentTypeIcon = new Dictionary<string, string>();
	
	/// <summary>
	/// Fills the per-type tables: sprite names for row backgrounds, row name sprites and flying
	/// icons, and the scene icon objects that serve as effect targets. It then hides the highlight
	/// and the cost block of every talent row until one is selected. The serialized icon fields
	/// must be assigned before this runs.
	/// </summary>
	void Awake () {
		talentTypeBg[FLAG_BLOOD] = "talen_blood";
		talentTypeBg[FLAG_ATTACK] = "talen_attack";
		talentTypeBg[FLAG_DEFENSE] = "talen_defense";
		talentTypeBg[FLAG_FLAG_POWER] = "talen_power";
		talentTypeBg[FLAG_COMMAND] = "talen_command";
		talentTypeBg[FLAG_INTELLIGENCE] = "talen_intelligence";
		talentTypeText[FLAG_BLOOD] = "text_blood";
		talentTypeText[FLAG_ATTACK] = "text_attack";
		talentTypeText[FLAG_DEFENSE] = "text_defense";
		talentTypeText[FLAG_FLAG_POWER] = "text_power";
		talentTypeText[FLAG_COMMAND] = "text_command";
		talentTypeText[FLAG_INTELLIGENCE] = "text_intelligence";
		m_talentTypeIconMap[FLAG_BLOOD] = iconBlood;
		m_talentTypeIconMap[FLAG_ATTACK] = iconAttack;
		m_talentTypeIconMap[FLAG_DEFENSE] = iconDefense;
		m_talentTypeIconMap[FLAG_FLAG_POWER] = iconPower;
		m_talentTypeIconMap[FLAG_COMMAND] = iconCommand;
		m_talentTypeIconMap[FLAG_INTELLIGENCE] = iconIntelligence;
		talentTypeIcon[FLAG_BLOOD] = "icon_blood";
		talentTypeIcon[FLAG_ATTACK] = "icon_attack";
		talentTypeIcon[FLAG_DEFENSE] = "icon_defense";
		talentTypeIcon[FLAG_FLAG_POWER] = "icon_power";
		talentTypeIcon[FLAG_COMMAND] = "icon_command";
		talentTypeIcon[FLAG_INTELLIGENCE] = "icon_intelligence";
		for(int i = 0;i < talentList.transform.childCount;i++){
			SetTalentItemEnable(talentList.transform.GetChild(i), false);
		}
	}
	
	// Use this for initialization
	void Start () {}
	
	#region sfs response
	/// <summary>
	/// 收到坐骑信息（主要显示[坐骑名称，坐骑属性，坐骑当前形象，屁屁上的new图片]）
	/// </summary>
	/// <param name='result'>responseData</param>
	public void OnResponseGetMountInfo(ISFSObject result){
		Debug.Log("OnResponseGetMountInfo");
		// A level up counts only when an earlier level is known and the new one is higher. For
		// example, a stored 3 and a received 4 set the flag, while the first response always
		// clears it.
		int level = result.GetInt("mountLevel");
		if(m_mountLevel != -1 && m_mountLevel < level){
			isLevelUp = true;
		}else{
			isLevelUp = false;
		}
		/////////////////////////corespond m_mountLevel must be before SetTalentFromSfs()
		m_mountLevel = level;
		/////////////////////////////////////////////////////////////////////
		m_mountName = result.GetUtfString("mountName");
		labelMountName.text = "[dd23ff]" + m_mountName + "  Lv" + m_mountLevel;
		//<<data from sfs>>
		//更新数据
		m_stoneCount = result.GetInt("ownToolCount");
		m_stonePrice = result.GetInt("needToolPrice");
		upgradeNeed.text = MutliLanguage.GetText("relay_rideui_label_talent_point", result.GetInt("needPoint").ToString());
		m_hasNewMount = result.GetBool("hasNewShape");
		/////////////////////////
		UpdateNewMountStatus();
		// Runs after m_stoneCount is read, so each row's cost text is compared with the current
		// stone count.
		SetTalentFromSfs(result);
		// The preview model is rebuilt on the first response and after each level up. Ordinary
		// point additions leave it alone.
		if(isLevelUp || !secondeLoad){
			//创建候选坐骑的展示模型
			ShowModel();
		}
		if(isLevelUp){
			ShowUpgrade();
		}
		// A reply without a level up that carries "type" answers a point addition. An icon flies
		// from that talent row to its attribute icon, and the labels are updated by
		// UpgradePointEffectEnd when the effect ends. Other replies update the labels at once.
		if(!isLevelUp && result.ContainsKey("type")){
			//此数据为加点后的请求数据
			string type = result.GetUtfString("type");
			lastSfsResult = result;
			if(m_talentTypeIconMap.ContainsKey(type)){
				RideUIEffect.PlayAddPointEffect(effectsObj.transform, m_talentTypeObjMap[type].transform.position, m_talentTypeIconMap[type].transform.position,talentTypeIcon[type],gameObject,"UpgradePointEffectEnd");
			}
		}else{
			SetAttributeValues(result);
		}
		secondeLoad = true;
		
		// Runs after the rows are filled, so the default highlight lands on a populated row.
		// talentList needs at least one child.
		if(currentSelect == null){
			OnClickTalentItem(talentList.transform.GetChild(0).gameObject);//default select
		}
	}
	
	/// <summary>
	/// Called by name through SendMessage at the end of the add-point effect. Applies the totals
	/// cached when the reply arrived.
	/// </summary>
	public void UpgradePointEffectEnd(){
		SetAttributeValues(lastSfsResult);
	}
	
	/// <summary>
	/// Reads the six totals from the nested "totalAdditional" object and passes each to its label.
	/// </summary>
	private void SetAttributeValues(ISFSObject result){
		var attr = result.GetSFSObject("totalAdditional");
		SetAttributeValue(FLAG_BLOOD, attr.GetFloat(FLAG_BLOOD));
		SetAttributeValue(FLAG_ATTACK, attr.GetFloat(FLAG_ATTACK));
		SetAttributeValue(FLAG_DEFENSE, attr.GetFloat(FLAG_DEFENSE));
		SetAttributeValue(FLAG_FLAG_POWER, attr.GetFloat(FLAG_FLAG_POWER));
        SetAttributeValue(FLAG_COMMAND, attr.GetFloat(FLAG_COMMAND));
        SetAttributeValue(FLAG_INTELLIGENCE, attr.GetFloat(FLAG_INTELLIGENCE));
	}
	
	/// <summary>
	/// 坐骑天赋点提升回馈数据
	/// </summary>
	/// <param name='result'>result</param>
	public void OnResponseUpgradeMount(ISFSObject result){
		////////
		bool isSuccess = result.GetBool("isSuccess");
		// isSuccess is only logged. The payload goes through OnResponseGetMountInfo either way.
		Debug.Log("[OnResponseUpgradeMount] is "+isSuccess);
		////////
		OnResponseGetMountInfo(result);//later several lines will call UpgradePointEffectEnd() after play effect animation finished!
	}
	
	/// <summary>
	/// 初始化【坐骑选择界面】数据响应
	/// </summary>
	/// <param name='result'>Result.</param>
	public void OnResponseChooseShow(ISFSObject result){
		// Passes false to SetBattleCameraNotDestroy while the dialog is open. Closing the dialog
		// passes true again.
		_System.Instance.SetBattleCameraNotDestroy(false);
		m_hasNewMount = false;//收到数据则设置new消除状态
		UpdateNewMountStatus();
		ISFSArray showArray = result.GetSFSArray("info");
		// The array is replaced on every response, and each entry's index is stored under its
		// shape id for later change-shape replies.
		m_showDatas = new RideShowData[showArray.Size()];
		for(int i = 0;i < showArray.Size();i++){
			ISFSObject tempShow = showArray.GetSFSObject(i);
			RideShowData data;
			data = new RideShowData();
			data.id = tempShow.GetInt("shapeId");
			data.name = tempShow.GetUtfString("shapeName");
			data.requireLevel = tempShow.GetInt("requireLevel");
			data.useLeaveTime = tempShow.GetInt("useLeaveTime");
			data.use = tempShow.GetBool("curUsed");
			data.pic = tempShow.GetUtfString("shapeImage");
			m_showDatas[i] = data;
			m_showIdDataMap[data.id] = i;
		}
		
		// A new copy of the dialog prefab is made on each response and placed under this panel
		// with the prefab's local position and scale.
		GameObject dialog = Instantiate(chooseShowDialog) as GameObject;
		dialog.name = chooseShowDialog.name;
		dialog.transform.parent = transform;
		dialog.transform.localPosition = chooseShowDialog.transform.localPosition;
		dialog.transform.localScale = chooseShowDialog.transform.localScale;
		Transform list = dialog.transform.FindChild("List");
		if(m_showDatas != null){
			for(int i = 0;i < m_showDatas.Length;i ++){
				GameObject tempItem = Instantiate(chooseShowItem) as GameObject;
				tempItem.name = PREP_RIDESHOW+i;
				tempItem.transform.parent = list;
				tempItem.transform.localScale = chooseShowItem.transform.localScale;
				// The transform is written into the array element itself, because RideShowData is
				// a struct and a copy would lose it.
				m_showDatas[i].tran = tempItem.transform;
				SetShowItemInfo(m_showDatas[i], tempItem.transform);
				SetShowItemEnable(tempItem.transform, false);
				SetShowItemUse(tempItem.transform, m_showDatas[i].use);
				// The entry marked in use becomes m_currenShowUseId, which the change-shape reply
				// uses to clear the old in-use mark.
				if(m_showDatas[i].use){
					m_currenShowUseId = m_showDatas[i].id;
				}
			}
		}
		// UIGrid arranges the items once all of them have been parented to the list.
		list.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// 改变坐骑形象响应
	/// </summary>
	/// <param name='result'>Result.</param>
	public void OnResponseChangeMountShape(ISFSObject result)
	{
		bool isSuccess = result.GetBool("isSuccess");
		if(isSuccess){
			m_mountName = result.GetUtfString("shapeName");
			labelMountName.text = "[dd23ff]" + m_mountName + "  Lv" + m_mountLevel;
			int newShapeId = result.GetInt("shapeId");
			// Moves the in-use mark from the old shape's item to the new one through the
			// id-to-index map. Both ids must be in the map.
			SetShowItemUse(m_showDatas[m_showIdDataMap[m_currenShowUseId]].tran, false);
			SetShowItemUse(m_showDatas[m_showIdDataMap[newShapeId]].tran, true);
			m_currenShowUseId = newShapeId;
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_code_rideui_choose_success"), 1);
			
			// Rebuilds the preview with the new shape. false is passed on to
			// SetBattleCameraNotDestroy while the dialog stays open.
			ShowModel(false);
		}
	}
	#endregion
	
	#region 坐骑对话框
	/// <summary>
	/// 坐骑按钮点击显示坐骑界面
	/// </summary>
	public void OnClickShowShapeDialog(){
		// Only sends the request. The dialog is built when the reply reaches OnResponseChooseShow.
		_System.netWorld.SendQuestionScenceInfo("Relay.getMountShape",false,true);
	}
	
	/// <summary>
	/// 坐骑选择界面确认切换坐骑
	/// </summary>
	public void OnClickShowDialogChooseConfirm(){
		// The index must point into the current shape list. Otherwise a warning shows and no
		// request is sent.
		if(m_currentShowSelectedIndex < 0 || m_currentShowSelectedIndex >= m_showDatas.Length){
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("relay_code_rideui_please_choose_shape_first"), 2);
			return;
		}
		SFSObject sfsObj = new SFSObject();
		sfsObj.PutInt("shapeId", m_showDatas[m_currentShowSelectedIndex].id);
		_System.netWorld.Sendqestion("Relay.changeMountShape", sfsObj, false);
	}
	
	#endregion
	
	#region talent item table
	/// <summary>
	/// Pairs the i-th server entry with the i-th child of talentList and stops at the shorter of
	/// the two. For example, eight entries and six children fill six rows and ignore the rest.
	/// </summary>
	private void SetTalentFromSfs(ISFSObject result){//use sfs data to set talent table items
		var state = result.GetSFSArray("curLevelAddPoint");
		for(int i = 0;i < state.Size() && i < talentList.transform.childCount;i ++){
			ISFSObject temp = state.GetSFSObject(i);
			TalentItemData data;
			data = new TalentItemData();
			data.type = temp.GetUtfString("type");
			data.name = temp.GetUtfString("typeName");
			data.effect = temp.GetUtfString("effect");
			data.level = temp.GetInt("point");
			data.needStone = temp.GetInt("needToolCount");
			data.tran = talentList.transform.GetChild(i);
			m_talentDataMap[data.type] = data;//cache talent datas into dictionary hashMap
			SetTalentItemFromSfs(talentList.transform.GetChild(i), data);
		}
	}
	
	private void SetTalentItemFromSfs(Transform tranItem, TalentItemData data){
		// Records the type a row holds, both by row name and by type, so clicks can go from row to
		// type and effects from type to row. The binding follows the server's order.
		m_talentObjNameTypeMap[tranItem.name] = data.type;
		m_talentTypeObjMap[data.type] = tranItem.gameObject;
		SetTalentItem(tranItem, talentTypeBg[data.type], talentTypeText[data.type], data.effect, data.level, data.needStone, m_stoneCount); 
	}
	
	/// <summary>
	/// When needStone exceeds haveStone, the owned count is wrapped in a red color tag, e.g. need 5
	/// with 3 owned shows the 3 in red. Rows other than currentSelect lose their highlight. The
	/// selected row keeps its current state.
	/// </summary>
	private void SetTalentItem(Transform item, string bg, string name, string description, int level, int needStone, int haveStone){
		item.FindChild("Show").GetComponent<UISprite>().enabled = true;
        item.FindChild("Show").GetComponent<UISprite>().spriteName = bg;
		item.FindChild("Name").GetComponent<UISprite>().enabled = true;
        item.FindChild("Name").GetComponent<UISprite>().spriteName = name;
		item.FindChild("Effect").FindChild("level").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_code_rideui_talent_item_level_msg", "[00CC00]"+level);
		item.FindChild("Effect").FindChild("value").GetComponent<UILabel>().text = "[000000]" + description;
		Dictionary<string,string> needDesTemp = new Dictionary<string, string>();
		needDesTemp.Add("color1","[dd23ff]");
		if(needStone > haveStone){
			needDesTemp.Add("haveStone","[ff2222]"+haveStone+"[-]");
		}else{
			needDesTemp.Add("haveStone",haveStone.ToString());
		}
		needDesTemp.Add("needStone",needStone.ToString());
		item.FindChild("Need").FindChild("current").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_code_rideui_talent_item_stone_need", needDesTemp);
		if(item.gameObject != currentSelect){
			SetTalentItemEnable(item,false);
		}
	}
	
	/// <summary>
	/// A row's highlight is the active state of its Need block together with the Bg_on sprite.
	/// </summary>
	private void SetTalentItemEnable(Transform tranItem, bool enable){
		tranItem.FindChild("Need").gameObject.SetActiveRecursively(enable);
		tranItem.FindChild("Bg_on").GetComponent<UISlicedSprite>().enabled = enable;
	}
	
	/// <summary>
	/// 已点击天赋项
	/// </summary>
	/// <param name='obj'>Object.</param>
	public void OnClickTalentItem(GameObject obj){
		// Only one row is highlighted: the earlier selection is switched off before the new one is
		// switched on.
		if(currentSelect != null){
			SetTalentItemEnable(currentSelect.transform, false);
		}
		SetTalentItemEnable(obj.transform, true);
		currentSelect = obj;
	}
	#endregion
	
	#region sfs request
	/// <summary>
	/// 坐骑天赋加点
	/// </summary>
	/// <param name='obj'>Object.</param>
	public void OnClickTalentItemAdd(GameObject obj){
		// Works on currentSelect, not on the clicked obj. Both dictionary lookups throw if that
		// row was never filled by SetTalentFromSfs.
		string type = m_talentObjNameTypeMap[currentSelect.name];
		TalentItemData itemData = m_talentDataMap[type];
		if(m_stoneCount < itemData.needStone){//if 玩家自身炼妖石数量 < 该项天赋提升所需炼妖石数量
			//auto charge
			int need = (itemData.needStone - m_stoneCount) * m_stonePrice;//差多少钱
			// The message box calls ConfirmTalentUpgrade on yes and CancelTalentUpgrade on no, by
			// name on this object. Both callbacks pass true to SetBattleCameraNotDestroy again.
			Transform messageMake = UISystemManager.uiManager.GoldUseMessageBox(transform, "RideTalentUpgrade", need,"ConfirmTalentUpgrade");
			if(messageMake != null){
				messageMake.GetComponent<GoldUseTips>().noEventHandler = "CancelTalentUpgrade";
				messageMake.GetComponent<GoldUseTips>().SetText(MutliLanguage.GetText("relay_code_rideui_talent_stone_not_enough_tips", "[ff2222]"+m_stonePrice), 32f);
				_System.Instance.SetBattleCameraNotDestroy(false);
			}
		}else{//上面的if判断已经保证了在调用ConfirmTalentUpgrade()时，必然是有足够的炼妖石...当前点击“点化”按钮
			ConfirmTalentUpgrade();
		}
	}
	
	public void CancelTalentUpgrade(){
		_System.Instance.SetBattleCameraNotDestroy(true);
	}
	
	/// <summary>
	/// Sends only the selected row's type. The reply arrives at OnResponseUpgradeMount.
	/// </summary>
	public void ConfirmTalentUpgrade(){
		_System.Instance.SetBattleCameraNotDestroy(true);
		string type = m_talentObjNameTypeMap[currentSelect.name];//同OnClickTalentItemAdd()
		SFSObject sfsObj = new SFSObject();
		sfsObj.PutUtfString("type", type);
		_System.netWorld.Sendqestion("Relay.upgradeMount", sfsObj, false);
	}
	#endregion
	#region attribute values
	/// <summary>
	/// 设置各属性
	/// </summary>
	/// <param name='attr'>Attr.</param>
	/// <param name='value'>Value.</param>
	private void SetAttributeValue(string attr, float value){
		// Keys that match none of the six types change no label.
		switch (attr) {
			case FLAG_BLOOD:
				blood.text = GetAttributeValueText(value);
				break;
			case FLAG_ATTACK:
				attack.text = GetAttributeValueText(value);
				break;
			case FLAG_DEFENSE:
				defense.text = GetAttributeValueText(value);
				break;
			case FLAG_FLAG_POWER:
				power.text = GetAttributeValueText(value);
				break;
			case FLAG_COMMAND:
				command.text = GetAttributeValueText(value);
				break;
			case FLAG_INTELLIGENCE:
				intelligence.text = GetAttributeValueText(value);
				break;
		}
	}
	
	private string GetAttributeValueText(float value){
		// Prefixes a color tag and a plus sign to the float's default text, e.g. 12.5 becomes
		// +12.5.
		return "[00aeef]+" + value;
	}
	#endregion
	#region ride show dialog
	/// <summary>
	/// 坐骑切换界面关闭
	/// </summary>
	public void OnClickShowDialogClose(){
		// Finds the dialog by the child name RideChooseDialog. OnResponseChooseShow names the copy
		// after the chooseShowDialog prefab.
		Destroy(transform.FindChild("RideChooseDialog").gameObject);
		_System.Instance.SetBattleCameraNotDestroy(true);
	}
	
	/// <summary>
	/// 已点击坐骑选择界面选项
	/// </summary>
	/// <param name='obj'>Object.</param>
	public void OnClickShowDialogItem(GameObject obj){
		if(m_currentShowSelectedIndex != -1 && m_currentShowSelectedIndex >= 0 && m_currentShowSelectedIndex < m_showDatas.Length){
			SetShowItemEnable(m_showDatas[m_currentShowSelectedIndex].tran, false);
		}
		string tempString = obj.name;
		// Gets the index back by cutting the RideShowItem_ prefix, e.g. RideShowItem_2 gives 2.
		string index =  tempString.Substring(PREP_RIDESHOW.Length);
		int i = Convert.ToInt32(index);
		if(i >= 0 && i < m_showDatas.Length){
			SetShowItemEnable(m_showDatas[i].tran, true);
			m_currentShowSelectedIndex = i;
		}
	}
	
	private void SetShowItemEnable(Transform tran, bool enable){
		tran.FindChild("kuang").GetComponent<UISprite>().enabled = enable;
	}
	
	private void SetShowItemUse(Transform tran, bool isUse){
		tran.FindChild("use").GetComponent<UISprite>().enabled = isUse;
	}
	
	private void SetShowItemInfo(RideShowData data, Transform tran){
		tran.FindChild("name").GetComponent<UILabel>().text = "[ff3380]"+data.name;
		tran.FindChild("show").GetComponent<UISprite>().spriteName = data.pic;
		// Depends on m_mountLevel from the last mount info. Locked shapes show the required level
		// and a placeholder sprite. For unlocked shapes, 0 shows the expired text, negative shows
		// no message, and positive seconds become hours: 7200 gives 2, while 1800 gives 0.5 and
		// takes the under-one-hour text.
		if(m_mountLevel < data.requireLevel){
			Dictionary<string,string> lableTempMap = new Dictionary<string, string>();
			lableTempMap.Add("color1", "[ff2222]");
			lableTempMap.Add("requireLevel", data.requireLevel.ToString());
			tran.FindChild("msg").GetComponent<UILabel>().text = MutliLanguage.GetText("relay_code_rideui_ride_open_tips", lableTempMap);
			tran.FindChild("show").GetComponent<UISprite>().spriteName = "wolf_unknown";
		}else{
			if(data.useLeaveTime == 0){
				tran.FindChild("msg").GetComponent<UILabel>().text = "[ff2222]" + MutliLanguage.GetText("relay_code_rideui_shape_timeout");;
			}else if(data.useLeaveTime > 0){
				float useLeaveTimeT = (float)data.useLeaveTime/3600;
				if(useLeaveTimeT < 1){
					tran.FindChild("msg").GetComponent<UILabel>().text = "[ff2222]" + MutliLanguage.GetText("relay_code_rideui_shape_left_time_less_one_hour");
				}else{
					tran.FindChild("msg").GetComponent<UILabel>().text = "[ff2222]" + MutliLanguage.GetText("relay_code_rideui_shape_left_time_over_one_hour", ((int)useLeaveTimeT).ToString());
				}
			}
		}
		tran.FindChild("use").GetComponent<UISprite>().enabled = data.use;
	}
	
	/// <summary>
	/// 坐骑显示
	/// </summary>
	private void ShowModel(bool showCamera = true)
	{
		// Turns the battle camera on, puts the ride preview at a fixed position with 0.7 scale,
		// starts the repeating attack, then sets the keep flag from showCamera.
		_System.Instance.SetBattleCamera(true);
		Vector3 pos = new Vector3(-344, 33.55f, 0);
		Vector3 size = new Vector3(.7f, .7f, 1);
		_System.battle.showRole.ShowRideMonster(pos, size);
		//预览录制合适位置
		PlayRideAnimation();
		_System.Instance.SetBattleCameraNotDestroy(showCamera);
	}

	private void ShowUpgrade()
	{
		ShowUpgradeEffect();
	}
	
	private void UpdateNewMountStatus(){
		newMountTag.enabled = m_hasNewMount;
	}

	private void ShowUpgradeEffect(){
		talentList.GetComponent<RideTalentEffect>().Play();
	}

	private void PlayRideAnimation(){
		// Stops every coroutine on this component first, so repeated calls leave only one
		// animation loop.
		StopAllCoroutines();
        StartCoroutine(RideAnimationRoutine()); 
	}
	
	/// <summary>
	/// Waits 4 seconds, plays the attack and starts a new copy of itself. The attack therefore
	/// repeats every 4 seconds until StopAllCoroutines runs or the object is destroyed.
	/// </summary>
	private IEnumerator RideAnimationRoutine() { 
        yield return new WaitForSeconds(4); 
		CShowRole.PlayAttack();
        StartCoroutine(RideAnimationRoutine()); 
	} 
	#endregion
}
