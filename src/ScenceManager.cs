/*
 * Handles taps and clicks on the 3D scene: a screen position becomes a raycast, and the name of
 * the hit object picks a server request, a UI jump, an item pickup or a world boss challenge.
 * NetWorld.OneType chooses the handler, 0 for ClickScreeen and 1 for ClickotherScreeen, which
 * sends the visited user's ids from visitUI. Update drives only the touch path through TouchCheck,
 * while MouseClick holds the mouse path. Both reject points in screen areas reserved for UI before
 * raycasting. The class also spawns, animates and removes the boss model, and statically exposes
 * itself and the BuildingManager on its child named Building.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;


public class ScenceManager : MonoBehaviour
{	
	private static ScenceManager s_Instation;
	private static BuildingManager s_building;
	public LuckyTreeScence Resoure;
	public Camera _camera;
	public ScenceEffic scenceEffect;
	
	private Vector2 pos;
	public static bool isClickScence;
	
	public static bool isClickScenceBuilding=true;
	public static int accessfrienduserID;
	public static int accessfriendroleID;
	public static bool isClickUi=true;
	
	float clicktime;
	public static bool isTheResources;
	public static bool isClickBossBattle;
	
	private bool isShowBoss;
#region
	private float ScenceW;
	private float ScenceH;

	private string strBattleBossLevel;
	private string strBattleBossTime;

	public Vector3 ScenceStartPos;
	public Vector3 ScenceStartFarPos;
	public Quaternion ScenceStartRot;

	/// <summary>
	/// Lazily finds the GameObject named "Scence" and caches its ScenceManager; returns null while
	/// none exists and searches again on the next access.
	/// </summary>
	public static ScenceManager Instation {
		get {
			
			if (s_Instation == null) {
				GameObject _obj = GameObject.Find ("Scence");
				if (_obj != null) {
					s_Instation = _obj.GetComponent<ScenceManager> ();
				}
			}
			return s_Instation;
		}
		set {
			s_Instation = value;
		}
	}
#endregion

	/// <summary>
	/// Resolved lazily from the child named "Building" under Instation; stays null, and is retried
	/// on the next access, if either is missing.
	/// </summary>
	public static BuildingManager Building {
		get {
			if (s_building == null && Instation != null) {
								
				Transform _trans = Instation.transform.FindChild ("Building");
				if (_trans != null) {
					s_building = _trans.GetComponent<BuildingManager> ();	
				}
			}
			return s_building;
		} 
		set {
			s_building = value;
		}
			
	}

	
	// Use this for initialization
	void Start ()
	{
		// Warning texts are fetched once and reused by both click handlers.
		strBattleBossLevel = MutliLanguage.GetText ("boss_level_tip1");
		strBattleBossTime = MutliLanguage.GetText ("boss_cd_tip1");
		ScenceW = Screen.width;
		ScenceH = Screen.height;
		StartCoroutine (SendLuckyTreeMessage ());
	}
	
	void MouseClick ()
	{
		// Mouse path: left button only, and a click within 0.5 s of the last accepted one is
		// dropped, e.g. clicks at 10.0 s and 10.3 s act once.
		if (Input.GetMouseButtonDown (0)) {
			
			if (!UIManager.isClickScreen || CameraMove.isMove) {
				return;
			}
			if (Time.time - clicktime < 0.5f) {
				return;
			}
			clicktime = Time.time;
			if (NetWorld.OneType == 0) {
				// isMouseClickUI is true when the point lies outside the reserved UI areas, so
				// false here stops the click.
				if (!isMouseClickUI ()) {
					return;
				}
				
				if (!_camera.enabled) {
					return;
				}
				ClickScreeen (Input.mousePosition);
			} else if (NetWorld.OneType == 1) {
				if (!isMouseClickUI ()) {
					return;
				}
				if (!_camera.enabled) {
					return;
				}
				ClickotherScreeen ();
			}
		}
		
	}
		
	public enum StatusType
	{
		none = 0,
		touching,
	}
		
	private StatusType m_touchStatus = StatusType.none;
	private Vector3 m_beginPoint;
	
	void TouchClick ()
	{
		if (!UIManager.isClickScreen) {
			return;
		}
		// Only single-finger touches outside the areas isClickUI reserves reach TouchCheck.
		if (Input.touchCount != 1 || isClickUI ()) {
			return;
		}
		
		if (!_camera.enabled) {
			return;
		}
		TouchCheck ();	
	}
	
	void Update ()
	{
		// Either guide mode blocks all scene input, as does clearing isClickScenceBuilding.
		if(StrongGuidanceManager.isStrongGuide || GuideDESManager.isGuideDes){
			return;
		}
		if (!isClickScenceBuilding) {
			return;
		}
		TouchClick ();		
	}
	
	/// <summary>
	/// Pixel tolerance between touch start and end for a touch to count as a tap.
	/// </summary>
	[SerializeField]
	private int m_touchScope = 20;
	/// <summary>
	/// Tap detector: Began records the start, Moved or Stationary beyond m_touchScope on either
	/// axis cancels, and Ended fires the click only if still within range; e.g. with 20, a start at
	/// (100,100) ending at (115,110) clicks, but one that passed (125,100) on the way does not.
	/// </summary>
	void TouchCheck ()
	{
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).tapCount == 1) {
				TouchPhase touchPhase = Input.GetTouch (0).phase;
				Vector3 pos = Input.mousePosition;
				if (touchPhase == TouchPhase.Began) {
					m_beginPoint = pos;
					m_touchStatus = StatusType.touching;
				} else if (touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary) {
					if (m_touchStatus == StatusType.touching) {
						if (Math.Abs (pos.x - m_beginPoint.x) > m_touchScope || Math.Abs (pos.y - m_beginPoint.y) > m_touchScope) {
							m_touchStatus = StatusType.none;
						}
					}
				} else if (touchPhase == TouchPhase.Ended) {
					if (m_touchStatus == StatusType.touching) {
						if (Math.Abs (pos.x - m_beginPoint.x) <= m_touchScope && Math.Abs (pos.y - m_beginPoint.y) <= m_touchScope) {
							if (NetWorld.OneType == 0) {
								ClickScreeen (pos);
							} else if (NetWorld.OneType == 1) {
								ClickotherScreeen ();
							}
						}
						m_touchStatus = StatusType.none;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Visited-scene handler: the same raycast as ClickScreeen, but requests carry the user id from
	/// visitUI, and the lucky tree also removes the shown role model.
	/// </summary>
	void ClickotherScreeen ()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, dis, layerMask)) {
			switch (hit.transform.name) {
			case "luckyTree": //幸运树
				
				accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
				accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();

				ISFSObject obj = new SFSObject ();
				obj.PutInt ("userId", accessfrienduserID);
				_System.netWorld.Sendqestion ("LuckyTree.getLuckyTreeMainInfoOther", obj, true);
				_System.battle.showRole.DestroyShoeRoleMod();
				break;
			case "item": //金币草,元素草				
				accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
				accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();
				ISFSObject obj_1 = new SFSObject ();
			
			
					// Item reward request for the visited user; the object is destroyed locally
					// right after sending.
					DropDownItemAttribute _drop = hit.transform.GetComponent<DropDownItemAttribute> ();
					obj_1.PutUtfString ("toolIndexName", _drop.item.indexName);
					obj_1.PutInt ("count", _drop.item.count);
					obj_1.PutInt ("userId", accessfrienduserID);
					_System.netWorld.Sendqestion ("LuckyTree.getDropDownReward", obj_1, false);
					Destroy (hit.transform.gameObject);
				break;
			case "Boss":
				// Boss checks run in order: auto lock, then cooldown, then level 15; the challenge
				// is sent only when all pass.
				if (UIManager.worldboss_lock) {
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_auto_hanging"),2);
					break;
				}
				
				if (WorldBossManager.challageCooldownLeaveTime <= 0) {
					if (_System.gamedate.GetMainDate().level >= 15) {
						isClickBossBattle = true;
						UIManager _ui = UISystemManager.uiManager;
						accessfrienduserID = UISystemManager.uiManager.visitUI.getUserId();
		                             	accessfriendroleID = UISystemManager.uiManager.visitUI.getRoleId();				
						StartCoroutine (SendBattleToBoss ());
					} else {
						UISystemManager.uiManager.Load_Tx_Warming(strBattleBossLevel,2);
					}
				} else {
					UISystemManager.uiManager.Load_Tx_Warming(strBattleBossTime,2);
				}
				break;
			case "bossItem":
				ISFSObject obj_2 = new SFSObject ();

			
				DropDownItemAttribute _drop_ = hit.transform.GetComponent<DropDownItemAttribute> ();
				// The item's count field is sent as the pickup index.
				obj_2.PutInt ("index", _drop_.item.count);
				_System.netWorld.Sendqestion ("WorldBoss.pickupWorldBossDeadReward", obj_2, false);
				Destroy (hit.transform.gameObject);
					break;
			
			}
		}
	}

	/// <summary>
	/// Names listed here skip the generic choose sound in ClickScreeen; only the keys are checked,
	/// not the values.
	/// </summary>
	void Awake ()
	{
		voice_out.Add ("item", true);
		voice_out.Add ("down", true);
		voice_out.Add ("up", true);
		voice_out.Add ("left", true);
		voice_out.Add ("right", true);
		voice_out.Add ("ground", true);
		voice_out.Add ("colliders", true);
		voice_out.Add ("Boss", true);
	}
	public int dis=200;
	int layerMask = -327681;
	void ClickScreeen (Vector3 pos)
	{
		Ray ray = Camera.main.ScreenPointToRay (pos);
		RaycastHit hit;
		// dis caps the ray length and layerMask filters which layers can be hit.
		if (Physics.Raycast (ray, out hit, dis, layerMask)) {
			
			// Anything other than an item, the ground, or a child of "colliders" counts as a
			// building tap and shows the click effect.
			if (hit.transform.name != "item" && hit.transform.name != "ground" && hit.transform.parent.name != "colliders") {
				isTheResources = true;
				ClickBuildingEffect ();
			}
		
			if (!voice_out.ContainsKey (hit.transform.name)) {
				_System.music_manager.Play_effect (music_name.choose, 0.8f, music_name.none);
			}
			switch (hit.transform.name) {
			case "blacksmith": //铁匠
				_System.netWorld.SendQuestionScenceInfo ("Blacksmith.getHeroList", true, true);
				break;
			case "challenge": //挑战场
				
				_System.netWorld.SendQuestionScenceInfo ("Challenge.getChallengeRanking", true, true);
				break;
			case "dungeons": //副本
				
				_System.netWorld.SendQuestionScenceInfo ("Dungeons.getDungeonsPage", true, true);
				 
				break;
			case "hero": //招魂
				
				UISystemManager.uiManager.jump_to_ui (jump_type.DJT_LH, jump_from.None);
				break;
			case "jade": //神龙殿
				
				_System.netWorld.SendQuestionScenceInfo ("Jade.getHeroList", true, true);
				break;
			case "palace": //神殿
				
				_System.netWorld.SendQuestionScenceInfo ("Palace.getPalacePage", true, true);
				break;
			case "relay": //驿站
				
				_System.netWorld.SendQuestionScenceInfo ("Relay.showCaravan", true, true);
				break;
			case "luckyTree": //幸运树
				
				// Own lucky tree: the friend ids are reset to 0 before the request.
				accessfrienduserID = 0;
				accessfriendroleID=0;
				_System.netWorld.SendQuestionScenceInfo ("LuckyTree.getLuckyTreeMainInfo", true, true);
				break;
			case "item": //金币草,元素草	
			
				
				  ISFSObject obj = new SFSObject ();
				  DropDownItemAttribute _drop = hit.transform.GetComponent<DropDownItemAttribute> ();
				  obj.PutUtfString ("toolIndexName", _drop.item.indexName);
				  obj.PutInt ("count", _drop.item.count);
				  // Same reward request as the visited path, but without a userId.
				  _System.netWorld.Sendqestion ("LuckyTree.getDropDownReward", obj, false);
				  Destroy (hit.transform.gameObject);
				break;
			case "Boss":
				
				if (UIManager.worldboss_lock) {
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_auto_hanging"),2);
					break;
				}
			
				if (WorldBossManager.challageCooldownLeaveTime <= 0) {
					if (_System.gamedate.GetMainDate().level >= 15) {
						isClickBossBattle = true;
						UIManager _ui = UISystemManager.uiManager;
						StartCoroutine (SendBattleToBoss ());
					} else {
						UISystemManager.uiManager.Load_Tx_Warming(strBattleBossLevel,2);
					}
				} else {
					UISystemManager.uiManager.Load_Tx_Warming(strBattleBossTime,2);
				}
				break;
			case "bossItem":
					ISFSObject obj_1 = new SFSObject ();
				
					DropDownItemAttribute _drop_ = hit.transform.GetComponent<DropDownItemAttribute> ();
					obj_1.PutInt ("index", _drop_.item.count);
					_System.netWorld.Sendqestion ("WorldBoss.pickupWorldBossDeadReward", obj_1, false);
					Destroy (hit.transform.gameObject);
					break;
				
			}

		}

	}
	
	/// <summary>
	/// True when both coordinates differ by less than 0.3, with the result also stored in
	/// isClickScence; e.g. (1.0,1.0) against (1.2,0.9) is true, against (1.3,1.0) false.
	/// </summary>
	bool isClickGoToSence (Vector2 _pos1, Vector2 _pos2)
	{
		if (_pos1.x > _pos2.x - 0.3f && _pos1.x < _pos2.x + 0.3f && _pos1.y > _pos2.y - 0.3f && _pos1.y < _pos2.y + 0.3f) {
			
			isClickScence = true;
			return true;	
		}
		isClickScence = false;
		return false;
		
	}
		
	/// <summary>
	/// Reserved areas depend on Main_Info.tool_bar_type; the right column reaches 250 + 50 px per
	/// activity icon, e.g. 3 icons block y below 400 within 100 px of the right edge. The result is
	/// also stored in isClickUi.
	/// </summary>
	bool isClickUI ()
	{
		if(Main_Info.tool_bar_type){
			if ((Input.GetTouch (0).position.x < 100f && Input.GetTouch (0).position.y < 350f) || (Input.GetTouch (0).position.x > Screen.width - 100 && Input.GetTouch (0).position.y < 250+Main_Info.activity_icon_cout*50)||Input.GetTouch(0).position.y<80f) {
				isClickUi = true;
				return true;
			} 
		}
		else if ((Input.GetTouch (0).position.x < 100f && Input.GetTouch (0).position.y < 100f) || (Input.GetTouch (0).position.x > Screen.width - 100 && Input.GetTouch (0).position.y < 250+Main_Info.activity_icon_cout*50)) {
			isClickUi = true;
			return true;
		} 
		if (isShowBoss && UISystemManager.uiManager.worldBoss.isClick == -1) {
			// Boss panel zone, active while the boss is shown and its panel reports -1: on a
			// 960x640 screen it blocks x < 360 and y < 482 (128 + 354); the integer products are
			// truncated before the float addition.
			float _allow_pos_ = 0.2f * Screen.height + 354 * Screen.height / 640;
			float _allow_pos_w_ = 360 * Screen.width / 960;
			if (Input.GetTouch (0).position.x < _allow_pos_w_) {
				if (Input.GetTouch (0).position.y < _allow_pos_) {
					isClickUi = true;
					return true;
				}
			}
		}
		isClickUi = false;
		return false;

	}
	
	bool isMouseClickUI ()
	{
		// Opposite polarity to isClickUI: returns false inside reserved areas; e.g. with 2
		// activity icons, the right 100 px block y below 200.
		if ((Input.mousePosition.x < 600f && Input.mousePosition.y < 100f) || 	(Input.mousePosition.x > Screen.width - 100 && Input.mousePosition.y < 100+Main_Info.activity_icon_cout*50) ||	(Input.mousePosition.x < 50f && Input.mousePosition.y <200f)) {
			return false;
		} else if( (Input.mousePosition.x < 100f && Input.mousePosition.y < 50f) || 
			(Input.mousePosition.x > Screen.width - 50 && Input.mousePosition.y < 50f)) {
			return false;
		} else if (isShowBoss && UISystemManager.uiManager.worldBoss.isClick == -1) {
			float _allow_pos_ = 0.2f * Screen.height + 354 * Screen.height / 640;
			float _allow_pos_w_ = 360 * Screen.width / 960;
			if (Input.mousePosition.x < _allow_pos_w_) {
				if (Input.mousePosition.y < _allow_pos_) {
					return false;
				}
			}
		}
		return true;
	}
	
	
	IEnumerator SendLuckyTreeMessage ()
	{
		// Skipped during the strong guide, so no lucky tree info is requested then.
		if(StrongGuidanceManager.isStrongGuide){
			yield break;
		}
		_System.netWorld.SendQuestionScenceInfo ("LuckyTree.getLuckyTreeInfo", false, true);
		yield break;
		
	}
	#region
	void ClickBuildingEffect ()
	{
		UISystemManager.uiManager.ClickScenceEff.GetComponent<ClickScenceEffect> ().SetShowScenceEffect ();
				
	}
	#endregion
	private AnimationState state;
	private GameObject boss;
	public void BossDeath ()
	{
		StartCoroutine (DeleteBoss ());
	}
	
	/// <summary>
	/// Waits 0.5 s before spawning unless a child named "Boss" already exists; isShowBoss turns on
	/// the boss panel zone in the UI checks.
	/// </summary>
	public IEnumerator InitBoss ()
	{
		if (transform.FindChild ("Boss")) {
			yield break;
		}
		
		yield return new WaitForSeconds (0.5f);
		
		GameObject _obj = Resources.Load ("BossMod/Boss") as GameObject;
		boss = Instantiate (_obj) as GameObject;
		boss.transform.parent =transform;
		boss.name = "Boss";
		Animation _animation = boss.GetComponent<Animation> ();
		_animation.Play ("idle");
		state = _animation ["idle"];
		state.wrapMode = WrapMode.Loop;
		isShowBoss = true;
	}
	
	/// <summary>
	/// Synchronous variant of InitBoss that returns the existing or new boss transform.
	/// </summary>
	public Transform InitBossTransfrom ()
	{
		Transform _transform = transform.FindChild ("Boss");
		if (_transform != null) {
			return _transform;
		}
		
		GameObject _obj = Resources.Load ("BossMod/Boss") as GameObject;
		boss = Instantiate (_obj) as GameObject;
		boss.transform.parent =transform;
		boss.name = "Boss";
		Animation _animation = boss.GetComponent<Animation> ();
		_animation.Play ("idle");
		state = _animation ["idle"];
		state.wrapMode = WrapMode.Loop;
		isShowBoss = true;
		return boss.transform;
	}
	
	
	/// <summary>
	/// Immediate removal; DeleteBoss is the animated path.
	/// </summary>
	public void DestroyBoss ()
	{
		if (boss == null) {
			return;
		}
		Destroy (boss);
		isShowBoss = false;
	}
	
	IEnumerator DeleteBoss ()
	{
		if (boss == null) {
			yield break;
		}
		// The collider goes off first so the dying boss cannot be tapped again while the death
		// animation and drops play.
		boss.GetComponent<BoxCollider> ().enabled = false;
		Animation _animation = boss.GetComponent<Animation> ();
		_animation.Play ("death");
		boss.GetComponent<BossDropItem> ().BossInstanceDropItem (transform);
		
		// After 30 s the info UI, if open, and the model are removed.
		yield return new WaitForSeconds (30);
		UIManager m_ui = UISystemManager.uiManager;
		if(m_ui.transform.FindChild("WorldBossInfoUI") != null)
		{
			m_ui.DestroyResources(m_ui.bossInfoUI.gameObject);
		}
		Destroy (boss);	
        isShowBoss = false;
    }

	IEnumerator SendBattleToBoss ()
	{
		_System.netWorld.SendQuestionScenceInfo ("WorldBoss.challageWorldBoss", true, true);
		yield break;
		
	}
	
	private static Dictionary<string,int> ri;
	private static Dictionary<string,int> rj;
	
	private Dictionary<string,bool> voice_out = new Dictionary<string, bool> ();
	void ErrorInfo ()
	{		
	}
}
