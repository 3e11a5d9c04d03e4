/*
 * Fills the join panel's scrollable list of legions, cloning one row per entry from a template.
 * Each row gets its rank, country icon, name, leader, level and member count written into named
 * child labels. Every call clears the previous rows first, caps the list at 50 entries and scrolls
 * back to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyGroupListInfo : MonoBehaviour {
	[SerializeField] private string	juntuanming; //軍團名稱
	[SerializeField] private string juntuanzhang; //軍團長
	[SerializeField] private string level; //等級
	[SerializeField] private string Num; //編號
	[SerializeField] private string ranking; //排名
	[SerializeField] private string zhengxing;
	private Transform onself;
	[SerializeField] private Transform child;
	void Start () {
		onself = transform;
		if(child == null){
			GameObject obj = Resources.Load("UI/ArmyGroup/Info") as GameObject;
			child = obj.transform;
		}
	}
	public void InitArmyGroupList(List<CgetLegionInfoList> _list){
		int count = _list.Count;
		// At most 50 rows are built, and any extra entries are ignored.
		if(count > 50){
			count = 50;
		}
		// Every existing row is destroyed before new ones are built, so repeated calls replace the
		// list rather than append to it.
		for (int i = transform.childCount; i > 0; i--) {
			Destroy(transform.GetChild(i - 1).gameObject);
		}
		for(int i = 0;i < count;i++){
			GameObject g = Instantiate(child.gameObject) as GameObject;
			g.transform.parent = onself;
			g.transform.localScale = Vector3.one;
			Vector3 v3 = child.localPosition;
			v3.y = i * -75;
			g.transform.localPosition = v3;
			// The row is named by legionId, so its name can be read back as the legion id.
			g.name = _list[i].legionId.ToString ();

			Transform ranking_trans = g.transform.FindChild(ranking);
			ranking_trans.GetComponent<UILabel>().text = _list[i].rankId.ToString ();
			UISprite qiguo = g.transform.FindChild("country").GetComponent<UISprite>()as UISprite;
			set_country(qiguo, _list[i].contryName);
			Transform legion_name = g.transform.FindChild(juntuanming);
			legion_name.GetComponent<UILabel>().text = _list[i].legionName;
			
			Transform legion_leader = g.transform.FindChild(juntuanzhang);
			legion_leader.GetComponent<UILabel>().text = _list[i].leaderUserRoleName;
			
			Transform legion_level = g.transform.FindChild(level);
			legion_level.GetComponent<UILabel>().text = _list[i].legionLevel.ToString ();

			Transform num = g.transform.FindChild(Num);
			// Shown as current over maximum members, for example 12/30.
			num.GetComponent<UILabel>().text = _list[i].ownMemberCount.ToString () + "/" + _list[i].maxMemberCount.ToString();
		}
		// Resets the scroll bar so that a refreshed list starts at its first row.
		transform.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
	}
	private void set_country(UISprite uip,string contry){
		string actName = string.Empty;
		// The country arrives as a localized name, so it is compared with the localized Shu and
		// Wei texts. Shu maps to the su sprite suffix, and any other name falls through to wu.
		if(contry == MutliLanguage.GetText ("comm_country_shu")){
			actName = "su";
		}else if(contry == MutliLanguage.GetText ("comm_country_wei")){
			actName = "wei";
		}else{
			actName = "wu";
		}
		if(actName == string.Empty){
			UnityEngine.Debug.LogWarning("找不到國家");
			return;
		}
		uip.spriteName = "icon_country_"+actName;
		uip.enabled=true;
	}
}
