/*
 * Drives a weapon-and-jade screen for one hero at a time from server replies. Start asks for the
 * initial data, and each reply handler funnels through SetHeroInfo, which caches the hero's weapon
 * list and starts the Set_UI coroutine for the weapon at NowSbLevel. Set_UI rebuilds the 3D model,
 * moves and fills the jade holes, and shows either the mounted jades or the pieces needed to
 * unlock the weapon. A separate list of owned jades (ToolList) is shown four at a time, paged by
 * Set_yushi_info from the start index yushi_info_count. Outgoing requests read NowHeroId and the
 * current weapon's id, so SetHeroInfo must have run first.
 */
using System;
using Sfs2X.Core;
using System.Collections;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;
public class SBManager : MonoBehaviour {
	[SerializeField]
	public WJ_head_List general_list;
	[SerializeField] private UISprite Sbicon;
	[SerializeField] private UILabel Rule;
	[SerializeField] Transform ActivateUI;
	[SerializeField] UILabel need;
	[SerializeField] UIPanel Info;
	
	[SerializeField] private UILabel attribute;
	[SerializeField] private UILabel percent;
	[SerializeField] private UILabel need_Level;

	[SerializeField] private GameObject[] weapon_mod;
	private GameObject SaveWeaponMod;
	[SerializeField] private UISprite weapon_shaow;
	[SerializeField] private UISprite btn_up;
	[SerializeField] private UISprite btn_down;
	[SerializeField] UILabel[] yushi_name;
	[SerializeField] UISprite[] yushi_icon;
	[SerializeField] UILabel[] yushi_num;
 	[SerializeField] Transform[] holes;
	[SerializeField] UISprite weaponName;
	[SerializeField] Vector2[] Hole_pos0;
	[SerializeField] Vector2[] Hole_pos1;
	[SerializeField] Vector2[] Hole_pos2;
	[SerializeField] Vector2[] Hole_pos3;
	[SerializeField] Vector2[] Hole_pos4;
	[SerializeField] Vector2[] Hole_pos5;
	[SerializeField] Vector2[] Hole_pos6;
	[SerializeField] Transform[] YuShi;
 	public int yushi_info_count = 0;

	/// <summary>
	/// One entry per weapon of the current hero, in server order; NowSbLevel indexes it and
	/// weapon_mod in parallel, so weapon_mod needs at least as many prefabs.
	/// </summary>
	ISFSObject[] SaveWeaponList;
	public int NowHeroId;
	private string requireToolIndexName = string.Empty;
	private string WeaponName = string.Empty;

	Dictionary<int, CitemInfo> ToolList;
	int NowSbLevel;
	int HavePieces;
	int pricePerPic;
	/// <summary>
	/// Set only in the locked branch of Set_UI, so OpenWeapon compares against the count shown for
	/// the last locked weapon displayed.
	/// </summary>
	int NeedPieces;
	/// <summary>
	/// Hole count of the layout last applied by SetHoles, used to skip re-placing the holes; since
	/// it starts at 1, a first weapon with one hole keeps the holes where the scene put them.
	/// </summary>
	int NowType = 1;
	// Use this for initialization
	void Start () {
		_System.netWorld.SendQuestionScenceInfo("ArtifactSoul.getArtifactSoulInfo", false, true);
		// Selects the first head in the list's "Panel" so a hero is chosen when the screen opens.
		SetHeroCount();
	}
	public void Set_Info(ISFSObject result){
		SetHeroInfo (result);
		ISFSArray herosList = result.GetSFSArray ("heroList");
		Set_YuShi (result);

	}
	private void Set_YuShi(ISFSObject result){
		ToolList = _System.netWorld.get_order_list (result, "toolList");
		Debug.Log (ToolList.Count);
		// Redraws the page the player was already on instead of returning to the first four jades.
		Set_yushi_info (yushi_info_count);
	}
	//-- 设置英雄数据
	public void SetHeroCount(){
		
		general_list.Set_head_List (UISystemManager.uiManager.ystUI.get_herolist ());
		general_list.Set_Head_Choose (general_list.transform.FindChild("Panel").GetChild(0));
	}
	IEnumerator Set_UI(){
		// NowSbLevel is not reset here, so a refresh after mounting or opening stays on the same
		// weapon.
		ISFSObject result = SaveWeaponList [NowSbLevel];
		if (SaveWeaponMod != null) {
			Destroy (SaveWeaponMod);
			// Waiting until the end of the frame lets the old model be removed before its
			// replacement is added under the same parent.
			yield return new WaitForEndOfFrame ();
		}
		GameObject obj = Instantiate (weapon_mod [NowSbLevel]) as GameObject;
		SaveWeaponMod = obj;
		Transform tran = SaveWeaponMod.transform;
		tran.parent = transform;
		tran.localScale = Vector3.one;
		// Takes the position stored on the prefab, because setting the parent first would
		// otherwise leave the copy at a different local offset.
		tran.localPosition = weapon_mod [NowSbLevel].transform.localPosition;
		WeaponName = result.GetUtfString("weaponName");
		Debug.Log(result.GetUtfString("weaponName"));
		// Sprite names are 1-based: NowSbLevel 0 shows "weapon_n1".
		weaponName.spriteName = "weapon_n"+(NowSbLevel+1);
		int holecount = result.GetInt ("jadeHoldCount");

		yield return StartCoroutine (SetHoles (holecount));
		bool Activated = result.GetBool ("isOpen");
		if (Activated) {
			UISystemManager.uiManager.set_enable (ActivateUI,false,true);
			Info.enabled = true;
			// A fraction from the server becomes a percentage, e.g. 0.5 gives "50%".
			percent.text = result.GetFloat ("totalAdditional") * 100 + "%";
			need_Level.text = MutliLanguage.GetText ("shenbing_label_stone_require") + " " + MutliLanguage.GetText ("shenbing_text_need_level", "[00CC00]" + result.GetInt ("requireJadeLevel"));
			ISFSArray jadeList = result.GetSFSArray ("jadeList");
			int count = jadeList.Count;
		    string showAttribute = string.Empty;
			for (int i = 0; i < holes.Length;i++) {
				Transform hole_tran = holes [i];
				// Holes past this weapon's hole count are fully hidden and made unclickable.
				if(i>=holecount){
					hole_tran.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>().enabled=false;
					hole_tran.FindChild("lock_off").GetComponent<UISprite>().enabled=false;
					hole_tran.FindChild("bg").GetComponent<UISprite>().enabled=false;
					hole_tran.FindChild("name").GetComponent<UILabel>().text = string.Empty;
					hole_tran.FindChild("baoshi").GetComponent<BoxCollider>().enabled=false;
					continue;
				}
				// Mounted jades are matched to holes by position: jadeList entry i fills hole i,
				// and holes between jadeList.Count and holecount show as empty but clickable.
				if (i < count) {	//已经镶嵌
					ISFSObject jadeObj = jadeList.GetSFSObject (i);
					string toolIndexName = jadeObj.GetUtfString ("toolIndexName");
					Tools t = _System.dateBase.toolinfo [toolIndexName];
					UISprite icon = hole_tran.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>();
					hole_tran.FindChild("baoshi").GetComponent<BoxCollider>().enabled=true;
					Debug.Log(toolIndexName+"__"+t.tu_name);
					icon.spriteName = t.tu_name;
					icon.enabled = true;
					string des = jadeObj.GetUtfString ("desc");
					hole_tran.FindChild ("name").GetComponent<UILabel>().text = _System.pubElemt.GetQuali_Color (t.quality) + t.name;
					// Because mounted holes start at 0, only the first description goes in without
					// a leading line break.
					if (i > 0) {
						showAttribute = showAttribute+"\n"+des;
					} else {
						showAttribute += des;
					}
				}else{	//未镶嵌
					hole_tran.FindChild("baoshi").FindChild("tx").GetComponent<UISprite>().enabled=false;
					hole_tran.FindChild("lock_off").GetComponent<UISprite>().enabled=true;
					hole_tran.FindChild("name").GetComponent<UILabel>().text = string.Empty;
					hole_tran.FindChild("baoshi").GetComponent<BoxCollider>().enabled=true;
				}
				hole_tran.FindChild("bg").GetComponent<UISprite>().enabled=true;
			}
			attribute.text ="[00aeef]"+ showAttribute;
		} else {//未激活
			yield return StartCoroutine (ClearHole());
			Info.enabled = false;
			UISystemManager.uiManager.set_enable (ActivateUI,true,true);
			// requireToolIndexName comes from SetHeroInfo, so the text reads like "name\n(3/10)"
			// with owned over required pieces.
			Tools t = _System.dateBase.toolinfo [requireToolIndexName];
			NeedPieces = result.GetInt ("requireToolCount");
			need.text = t.name + "\n(" + HavePieces + "/" + NeedPieces + ")";
		}
	}

	IEnumerator ClearHole(){
		for (int i = 0; i < holes.Length; i++) {
			Transform tran_hole = holes [i].transform;
			tran_hole.FindChild ("baoshi").FindChild ("tx").GetComponent<UISprite>().enabled = false;
			tran_hole.FindChild ("lock_off").GetComponent<UISprite>().enabled = false;
			tran_hole.FindChild ("bg").GetComponent<UISprite>().enabled = false;
			tran_hole.FindChild ("name").GetComponent<UILabel>().text = string.Empty;
			tran_hole.FindChild ("baoshi").GetComponent<BoxCollider>().enabled = false;
		}
		yield break;
	}

	/// <summary>
	/// Moves the first holescount holes to the layout for that count, one hole per physics step,
	/// and records the count once all are placed.
	/// </summary>
	IEnumerator SetHoles(int holescount){
		if (NowType == holescount)
			yield break;
		Vector2[] pos_index = new Vector2[]{};
		// Counts 1 to 7 map to Hole_pos0 to Hole_pos6, so each Hole_posN needs at least N+1
		// entries.
		switch (holescount) {
		case 1:
			pos_index = Hole_pos0;
			break;
		case 2:
			pos_index = Hole_pos1;
			break;
		case 3:
			pos_index = Hole_pos2;
			break;
		case 4:
			pos_index = Hole_pos3;
			break;
		case 5:
			pos_index = Hole_pos4;
			break;
		case 6:
			pos_index = Hole_pos5;
			break;
		case 7:
			pos_index = Hole_pos6;
			break;
		}
		for (int i = 0; i < holescount; i++) {
			holes [i].localPosition = pos_index [i];
			yield return new WaitForFixedUpdate();
		}
		NowType = holescount;
	}

	/// <summary>
	/// count is the index of the first jade on the page; the page shows ToolList keys count to
	/// count+3 in YuShi slots 0 to 3.
	/// </summary>
	public void Set_yushi_info(int count){
		yushi_info_count = count;
		clear_yushi ();
		Dictionary<int, CitemInfo> toolsList = new Dictionary<int, CitemInfo> ();     //装备字典
		toolsList = ToolList;
		Debug.Log (toolsList.Count);
		if (toolsList.Count == 0) {
			// With no jades at all, the "yushi1" child is cleared and its numid set to -1 so a
			// click carries no jade.
			UISprite tool_icon = base.transform.FindChild ("yushi1").FindChild ("tx").GetComponent<UISprite> ();
			UILabel tool_name = base.transform.FindChild ("yushi1").FindChild ("name").GetComponent<UILabel> ();
			UILabel tool_num = base.transform.FindChild ("yushi1").FindChild ("Panel").FindChild ("num").GetComponent<UILabel> ();
			base.transform.FindChild ("yushi1").GetComponent<ArtifactYushiClick> ().numid = -1;
			tool_icon.enabled = false;
			tool_name.text = string.Empty;
			tool_num.text = string.Empty;
		}
		// When the start index equals the list size (for example 8 jades and a start of 8, after
		// the last page emptied), the page steps back to 4; yushi_info_count keeps the value that
		// was passed in.
		if (toolsList.Count == count&&toolsList.Count>0) {
			count -= 4;
		}
		if (toolsList.Count > count) {
			int i = 0;
			for (int id = count; id < count + 4; id++) {
				UISprite tool_icon = YuShi [i].FindChild ("tx").GetComponent<UISprite> ();
				UILabel tool_name = YuShi [i].FindChild ("name").GetComponent<UILabel> ();
				UILabel tool_num = YuShi [i].FindChild ("Panel").FindChild ("num").GetComponent<UILabel> ();
				CitemInfo tool = num_yushi (id);

				// clear_yushi has just hidden every icon, so this fills each slot whose key exists
				// and leaves the rest blank.
				if (!tool_icon.enabled && num_yushi (id) != null) {
					tool_icon.enabled = true;
					Tools t = _System.dateBase.toolinfo [tool.toolIndexName];
					tool_icon.spriteName = t.tu_name;
					tool_name.text = tool.name;
					tool_num.text = tool.count.ToString ();
					YuShi [i].GetComponent<ArtifactYushiClick> ().numid = tool.myToolId;
					
				}
				i++;
			}
			up_down_show (count);
		}
	}
	/// <summary>
	/// 获得玉石信息
	/// </summary>
	private CitemInfo num_yushi(int id){
		Dictionary<int, CitemInfo> toolsList = new Dictionary<int, CitemInfo> ();     //装备字典
		toolsList = ToolList;
		foreach (int key in toolsList.Keys) {
			if (key == id) {
				return toolsList [key];
			}
		}
		return null;
	}
	public void clear_yushi(){
		for(int i=0;i<YuShi.Length;i++){
			YuShi[i].FindChild ("name").GetComponent<UILabel> ().text = string.Empty;
			YuShi [i].FindChild ("Panel").FindChild ("num").GetComponent<UILabel> ().text = string.Empty;
			YuShi [i].FindChild ("tx").GetComponent<UISprite> ().enabled = false;
			YuShi [i].GetComponent<ArtifactYushiClick> ().numid = -1;
		}
	}
	/// <summary>
	/// The up arrow hides on the first page, and the down arrow hides when fewer than five jades
	/// remain from num: with 8 jades, num 0 shows it (5 &gt; 8 is false) and num 4 hides it (9 &gt;
	/// 8).
	/// </summary>
	public void up_down_show(int num){
		if (num == 0) {
			btn_up.enabled = false;
		} else {
			btn_up.enabled = true;
		}
		if (num + 5 > ToolList.Count) {
			btn_down.enabled = false;
		} else {
			btn_down.enabled = true;
		}
	}
	/// <summary>
	/// Pages by four in either direction, ignoring a request to go before 0 or past the last jade.
	/// </summary>
	private void SetUp_Down(bool up){
		if (up) {
			if (yushi_info_count != 0) {
				Set_yushi_info (yushi_info_count-4);
			}
			
		} else {
			if (yushi_info_count + 4 < ToolList.Count)
				Set_yushi_info (yushi_info_count + 4);
		}
		
	}
	/// <summary>
	/// type 1 moves forward and any other value moves back, both wrapping: with 3 weapons, forward
	/// from 2 gives 0 and back from 0 gives 2.
	/// </summary>
	private void NextWeapon(int type){
		int maxCount = SaveWeaponList.Length;
		if (type == 1) {
			if (NowSbLevel + 1 >= maxCount) {
				NowSbLevel = 0;
			} else {
				NowSbLevel += 1;
			}
		} else {
			if (NowSbLevel <= 0) {
				NowSbLevel = maxCount - 1;
			} else {
				NowSbLevel -= 1;
			}
		}
		StartCoroutine (Set_UI ());
	}
	public void GetHeroInfo(int heroid){
		SFSObject obj = new SFSObject ();
		Debug.Log (heroid);
		obj.PutInt("heroId",heroid);
		_System.netWorld.Sendqestion ("ArtifactSoul.getHeroArtifactSoulInfo",obj, false );
	}
	/// <summary>
	/// Resets to the first weapon because the reply belongs to a newly chosen hero.
	/// </summary>
	public void SetHeroWeaponInfo(ISFSObject result){
		
		NowSbLevel = 0;
		SetHeroInfo (result);
	}
	public void SetHeroInfo(ISFSObject result){
		ISFSObject OutSBInfo = result.GetSFSObject ("artifactSoulInfo");
		NowHeroId = OutSBInfo.GetInt ("heroId");
		Debug.Log (NowHeroId);
		HavePieces = OutSBInfo.GetInt ("ownToolCount");
		pricePerPic = OutSBInfo.GetInt ("requireToolPrice");
		requireToolIndexName = OutSBInfo.GetUtfString ("requireToolIndexName");
		Rule.text = OutSBInfo.GetUtfString ("intro");
		ISFSArray weaponList = OutSBInfo.GetSFSArray ("weaponList");
		Debug.Log (weaponList.Count);
		SaveWeaponList = new ISFSObject[weaponList.Count];
		for (int i = 0; i < weaponList.Count; i++) {
			SaveWeaponList [i] = weaponList.GetSFSObject (i);
		}
		StartCoroutine (Set_UI ());
	}
	/// <summary>
	/// The type is kept in efftype so GetHoleEvent, which handles the reply, can decide whether to
	/// play the mount sound.
	/// </summary>
	public void SendHoleEvent(int holeId,int myToolId,int type){
		efftype = type;
		SFSObject obj = new SFSObject ();
		obj.PutInt ("heroId", NowHeroId);
		obj.PutInt ("weaponId", SaveWeaponList[NowSbLevel].GetInt("weaponId"));
		obj.PutInt ("holdId", holeId);
		obj.PutInt ("myToolId", myToolId);
		Debug.Log(SaveWeaponList[NowSbLevel].GetInt("weaponId")+"__"+NowSbLevel+"__"+SaveWeaponList[NowSbLevel].GetUtfString ("weaponName"));
		_System.netWorld.Sendqestion ("ArtifactSoul.mountJade",obj, false );
	}
	int efftype = -1;
	public void GetHoleEvent(ISFSObject result){
		SetHeroInfo (result);
		// Reloads the jade list because mounting or removing a jade changes the counts the player
		// owns.
		Set_YuShi (result);
		if (efftype == 1 || efftype == 3) {
			_System.music_manager.Play_effect (music_name.xiangqian, 1.0f, music_name.none);
		}
	}
	public void OpenWeapon(){
		// When pieces are short, the player is offered to buy the rest at pricePerPic each: need
		// 10, have 7, price 20 costs 60 gold, and the dialog is given the name "SendOpenWeapon" to
		// call on confirm.
		if (NeedPieces > HavePieces) {
			UISystemManager.uiManager.GoldUseMessageBox (transform, "openSB", (NeedPieces - HavePieces) * pricePerPic, "SendOpenWeapon", MutliLanguage.GetText("shenbing_text_use_gold_buy_yuntieshuipian_hint1"),MutliLanguage.GetText("shenbing_text_use_gold_buy_yuntieshuipian_hint2", (NeedPieces - HavePieces).ToString()),28);
			return;
		} 
		SendOpenWeapon ();
	}
	private void SendOpenWeapon(){
		SFSObject obj = new SFSObject ();
		obj.PutInt ("heroId", NowHeroId);
		obj.PutInt ("weaponId", SaveWeaponList[NowSbLevel].GetInt("weaponId"));
		_System.netWorld.Sendqestion ("ArtifactSoul.openArtifactSoulWeapon",obj, false );
	}
	/// <summary>
	/// Plays the success effect and sound, shows a message with the name saved by Set_UI, refreshes
	/// the money display, then redraws the now-open weapon.
	/// </summary>
	public void SetOpenWeapon(ISFSObject result){
		 UISystemManager.uiManager.GetLoadWondows ("Effect_UI/Effect_sb", 0,0);
		 _System.music_manager.Play_effect (music_name.goodthing, 1.0f, music_name.none);
		 UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("shenbing_text_open_success",WeaponName), 1);
		 UISystemManager.uiManager.ystUI.set_money ();
		SetHeroInfo (result);
	}
}
