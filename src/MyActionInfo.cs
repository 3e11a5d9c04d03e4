/*
 * Builds and tears down the visual side of one battle: the background scene, the role and monster
 * models for both sides, and the buff animation clips they use. InitBattlerInfo is the entry
 * coroutine; it chains scene loading, buff loading, role spawning and the UI bar setup in that
 * order, each step waiting on UpdateSystem loads. Spawned models go into the 18-slot Role array,
 * slots 0 to 8 for the attacker under the "Player" child and 9 to 17 for the defender under
 * "Enemy", and each spawn bumps the shared BattlerManager.g_prepareData counters so other code can
 * tell when loading is done. ClearAllBattleInfo, AllDeleteObj and ClearScenceRole undo this, and
 * LoadSkillEffect and DeleteSkillEffect keep a reference-counted texture cache.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
public class MyActionInfo : MonoBehaviour
{
	/// <summary>
	/// Indexed by attacker slot 0 to 8 in SetRoleInfo.
	/// </summary>
	[SerializeField]private Vector3[] PlayerPos;
	/// <summary>
	/// Indexed by defender slot minus 9, so defender slot 11 reads EnemyPos[2].
	/// </summary>
	[SerializeField]private Vector3[] EnemyPos;
	/// <summary>
	/// Prefix joined with a city folder and a model name to form role prefab load paths in
	/// LoadInitRole.
	/// </summary>
	[SerializeField]private string path;
	/// <summary>
	/// Prefix joined with the chosen background name in InitBattlerScence to form the scene load
	/// path.
	/// </summary>
	[SerializeField]private string Scence;//场景
	/// <summary>
	/// Slots 0 to 8 hold attacker models and 9 to 17 defender models; AllDeleteObj nulls all 18.
	/// </summary>
	public GameObject[] Role = new GameObject[18];//角色
	private GameObject ScenceObj;
	/// <summary>
	/// Name of a child of the battle UI, looked up once per battle and handed to every role as its
	/// damageMessage transform.
	/// </summary>
	[SerializeField]private string hitMessage;

	/// <summary>
	/// Cached by CreateRoleEffect and reset to null in ClearAllBattleInfo, so the next battle loads
	/// it again.
	/// </summary>
	private GameObject roleEffect;//角色特效预制件

	public CBattlerRoleInfo attackRoleInfo;
	public CBattlerRoleInfo defenderRoleInfo;


	/// <summary>
	/// type selects the background in InitBattlerScence and, for the defender, whether heroes are
	/// built as player roles (1, 5), monsters (2, 6, 7) or bosses (3, 4).
	/// </summary>
	public class CBattlerRoleInfo
	{
		public int type;
		public RoleBattlerUI roleInfo;
		/// <summary>
		/// A hero with id 0 is drawn from the side's roleInfo (armor, sex, type, weapon, wing,
		/// ride); other ids are looked up in the roleInfo table.
		/// </summary>
		public CAppearancesRoleInfo[] heros;
	}

    public struct CAppearancesRoleInfo
    {
        public int id;
        /// <summary>
        /// Divided by maxhies to scale the health bar; also copied to curBlood.
        /// </summary>
        public long htes;
        public long maxhies;
        /// <summary>
        /// Copied to curfight; a value of 100 or more makes SetRoleInfo call SetBlue(0).
        /// </summary>
        public double fight;
        /// <summary>
        /// A value of 5 or more, together with the side's showHalo, gives the hero the shared halo
        /// clips.
        /// </summary>
        public int quality;
        /// <summary>
        /// Attacker slot as given; defenders are stored at pos + 9.
        /// </summary>
        public int pos;
        public int level;
        public string weaponIndex;
		//刀剑神蛊孔级数
		public int AwakeLevel;
	}

    public struct RoleBattlerUI
    {
        public string name;
        public int sex;
        public int type;
        public string hearder;
        public int level;
        public int skill;
        public string weaponIndex;
        public string armor;
        public int trinket1;
        public int trinket2;
		//buff的ID和图片地址
        public int[] buffIds;
        public string[] buffMsgs;
        public int speed;
		//翅膀类型（大于0的才用到）
		public int wingType;
		//翅膀仙环光效
		public bool showHalo;
		//坐骑图片
		public string RideName;
		//内力技能:必杀、护盾、无双等
		public int[] godSkills;
		//国位技能
		public int godHeroId;
		//国家：0:无、1：蜀、2：魏、3：吴
		public int country;
	}

	/// <summary>
	/// Keyed by buff ID; filled by AddSingleBattleBuff and read by other code through
	/// GetSingleBattleBuffList.
	/// </summary>
	private Dictionary<int, SpriteAnimationClip> SingleBattleBuffList = new Dictionary<int, SpriteAnimationClip> ();
	private List<SpriteAnimationClip> SingleBattleSkillEffectList = new List<SpriteAnimationClip> ();
	/// <summary>
	/// Keyed by resource path; entries are created by LoadSkillEffect and removed by
	/// DeleteSkillEffect when the count reaches zero.
	/// </summary>
	private Dictionary<string, EffectStore> m_SkillEffectStroage = new Dictionary<string, EffectStore> ();

	/// <summary>
	/// Every read of the texture property increments reference, so a null check or an unload call
	/// on it counts as a use.
	/// </summary>
	public class EffectStore
	{
		public string name = string.Empty;
		private Texture _tex;
		public int reference = 0;
		public Texture texture {
			set {
				_tex = value;
			}
			get {
				reference++;
				return _tex;
			}
		}
	}

	/// <summary>
	/// Each yield waits for the nested coroutine, so roles load only after the scene and attacker
	/// buffs; the defender models are only started, not awaited, inside InitBattleRoleInfo.
	/// </summary>
	public IEnumerator InitBattlerInfo (CBattlerRoleInfo _attacker, CBattlerRoleInfo _defener, string effectTips)
	{
		attackRoleInfo = _attacker;
		defenderRoleInfo = _defener;

		// Resets the battle camera's draw order before anything is shown.
		_System.Instance.BattlerCamera.depth = 0;
		yield return StartCoroutine (InitBattlerScence (_defener.type));
		yield return StartCoroutine (LoadBattleBuffAndSkillEffect (_attacker, _defener));
		yield return StartCoroutine (InitBattleRoleInfo (_attacker, _defener));
		InitBattlerUIInfo (_attacker.roleInfo, _defener.roleInfo, effectTips);

		Debug.Log ("step4");
	}

	//init Role role
	public IEnumerator InitBattleRoleInfo (CBattlerRoleInfo _attacker, CBattlerRoleInfo _defener)
	{
		// The expected total of role loads; each successful LoadInitRole, LoadInitMonster or
		// LoadInitBoss adds one to loadRoleCount, so the pair tells when all models exist.
		BattlerManager.g_prepareData.targetRoleCount = _attacker.heros.Length + _defener.heros.Length;
		BattlerManager.g_prepareData.loadRoleCount = 0;

		Debug.Log (hitMessage);
		// Resolved once and passed to every spawned role as its damageMessage transform.
		Transform hit_ = UISystemManager.uiManager.battlerUI.transform.FindChild (hitMessage);
		//*******************我方*******************
		//人数
		int playNum = _attacker.heros.Length;
		string[] monbers = _System.pubElemt.GetMonbers ();
		// Default armor part of the main character's model name, used when the armor string
		// matches none of the cases below.
		string monber = monbers[0];
		string[] RolePathCity = _System.pubElemt.GetRolePathCity ();
		string[] RoleType = _System.pubElemt.GetRoleType ();

		StartBattart.pvType = _defener.type;
		string _city = string.Empty;
		string _name = string.Empty;

		//加载红光和红光闪烁
		string temploadPath = "Halo/halo/AHalo";
		// The two halo clips are loaded once here and shared by every hero that qualifies on
		// either side.
		yield return StartCoroutine (UpdateSystem.Load (temploadPath));
		SpriteAnimationClip Halo = UpdateSystem.GetLoadResult (temploadPath) as SpriteAnimationClip;
		Debug.Log (Halo);
		temploadPath = "Halo/halo/AHaloMagic";
		yield return StartCoroutine (UpdateSystem.Load (temploadPath));
		SpriteAnimationClip HaloMagic = UpdateSystem.GetLoadResult (temploadPath) as SpriteAnimationClip;


		// Attacker heroes are loaded one at a time, each LoadInitRole finishing before the next
		// starts.
		for (int i = 0; i < playNum; i++) {

			CAppearancesRoleInfo hero_ = _attacker.heros [i];
		
			int id_ = hero_.id;

			SpriteAnimationClip Halo_temp = null;
			SpriteAnimationClip HaloMagic_temp = null;
			//神兵低于橙色不加载红光
			if (hero_.quality >= 5 && _attacker.roleInfo.showHalo) {
				Halo_temp = Halo;
				HaloMagic_temp = HaloMagic;
			}
			//role0 初始化
			if (id_ == 0) {
				// Picks the model variant from the armor string; unknown armors keep the current
				// monber.
				switch (_attacker.roleInfo.armor) {
				case "pijia":
					monber = monbers [1];
					break;
				case "yulinjia":
					monber = monbers [2];
					break;
				case "panlongkai":
					monber = monbers [3];
					break;
				case "longgubaojia":
					monber = monbers [4];
					break;
				case "qibaojinjia":
					monber = monbers [5];
					break;
				}

				// Sex 1 and 2 pick the first or second city folder; any other value leaves _city
				// as it was.
				if (_attacker.roleInfo.sex == 1) {
					_city = RolePathCity [0];
				} else if (_attacker.roleInfo.sex == 2) {
					_city = RolePathCity [1];
				}

				// Type 1 uses RoleType[1] and type 2 uses RoleType[0], each followed by the armor
				// suffix.
				if (_attacker.roleInfo.type == 1) {
					_name = RoleType [1] + monber;
				} else if (_attacker.roleInfo.type == 2) {
					_name = RoleType [0] + monber;
				}
		
				SpriteAnimationClip OrangeWq = null;
				if (_attacker.roleInfo.weaponIndex != string.Empty) {

					WeaponsInfo wp = _System.dateBase.weaponinfo [_attacker.roleInfo.weaponIndex];
					Debug.LogWarning (_attacker.roleInfo.weaponIndex + "~~~~" + hero_.AwakeLevel);
					// Only rare == 1 weapons load an extra clip; the path ends in the awake level,
					// so a weapon whose ModA is "W" at AwakeLevel 3 loads "RareWeapon/W3".
					if (wp.rare == 1) {	//橙色武器特效
						Debug.Log ("in");
						string loadPath = "RareWeapon/" + wp.ModA + hero_.AwakeLevel;
						yield return StartCoroutine (UpdateSystem.Load (loadPath));
						OrangeWq = UpdateSystem.GetLoadResult (loadPath) as SpriteAnimationClip;
						Debug.Log (OrangeWq);
					}
				}
				yield return StartCoroutine (LoadInitRole (hit_, hero_.pos, _name, _city, hero_, _attacker.roleInfo.type, _attacker.roleInfo.sex, _attacker.roleInfo.weaponIndex, true, _attacker.roleInfo.wingType, _attacker.roleInfo.RideName, OrangeWq, Halo_temp, HaloMagic_temp));
			} else {
				// Returns null for an id missing from roleInfo, and roleinfo.city is read on the
				// next line.
				RoleInfo roleinfo = GetRoleInfo (id_);
				//城市
				string city_ = _System.pubElemt.GetCity (roleinfo.city);
			
				SpriteAnimationClip OrangeWq = null;
				if (hero_.weaponIndex != string.Empty) {
					
					WeaponsInfo wp = _System.dateBase.weaponinfo [hero_.weaponIndex];
					Debug.LogWarning (hero_.weaponIndex + "~~~~" + hero_.AwakeLevel);
					if (wp.rare == 1) {	//橙色武器特效
						Debug.Log ("in");
						string loadPath = "RareWeapon/" + wp.ModA + hero_.AwakeLevel;
						yield return StartCoroutine (UpdateSystem.Load (loadPath));
						OrangeWq = UpdateSystem.GetLoadResult (loadPath) as SpriteAnimationClip;
						Debug.Log (OrangeWq);
					}
				}

				// Non-main heroes pass type 0, sex 0, ishero false and wing -1, so LoadInitRole
				// skips the ride and wing steps for them.
				yield return StartCoroutine (LoadInitRole (hit_, hero_.pos, roleinfo.MoName, city_, hero_, 0, 0, hero_.weaponIndex, false, -1, string.Empty, OrangeWq, Halo_temp, HaloMagic_temp));
			}
		
			// Spaces attacker spawns across physics steps.
			yield return new WaitForFixedUpdate ();
		}
		//*******************敌方*******************
		switch (_defener.type) {
		case 1:
		case 5:
			int enemyNum = _defener.heros.Length;
			for (int i = 0; i < enemyNum; i++) {
				CAppearancesRoleInfo hero_ = _defener.heros [i];
				SpriteAnimationClip Halo_temp = null;
				SpriteAnimationClip HaloMagic_temp = null;
				SpriteAnimationClip OrangeWq = null;
				if (hero_.quality >= 5 && _defener.roleInfo.showHalo) {
					Halo_temp = Halo;
					HaloMagic_temp = HaloMagic;
				}
				int id_ = hero_.id;
				if (id_ == 0) {
					// Reset to the default here so an attacker's armor choice does not carry over
					// to the defender's main character.
					monber = monbers [0];
					switch (_defener.roleInfo.armor) {
					case "pijia":
						monber = monbers [1];
						break;
					case "yulinjia":
						monber = monbers [2];
						break;
					case "panlongkai":
						monber = monbers [3];
						break;
					case "longgubaojia":
						monber = monbers [4];
						break;
					case "qibaojinjia":
						monber = monbers [5];
						break;
					}

			
					if (_defener.roleInfo.sex == 1) {
						_city = RolePathCity [0];
					} else if (_defener.roleInfo.sex == 2) {
						_city = RolePathCity [1];
					}
			
					if (_defener.roleInfo.type == 1) {
						_name = RoleType [1] + monber;
					} else if (_defener.roleInfo.type == 2) {
						_name = RoleType [0] + monber;
					}
					
					if (_defener.roleInfo.weaponIndex != string.Empty) {
					
						WeaponsInfo wp = _System.dateBase.weaponinfo [_defener.roleInfo.weaponIndex];
						if (wp.rare == 1) {	//橙色武器特效
							string loadPath = "RareWeapon/" + wp.ModA + hero_.AwakeLevel;
							yield return StartCoroutine (UpdateSystem.Load (loadPath));
							OrangeWq = UpdateSystem.GetLoadResult (loadPath) as SpriteAnimationClip;
						}
					}
					// Slot is pos + 9 so the model lands in the defender half of Role and uses
					// EnemyPos.
					StartCoroutine (LoadInitRole (hit_, hero_.pos + 9, _name, _city, hero_, _defener.roleInfo.type, _defener.roleInfo.sex, _defener.roleInfo.weaponIndex, true, _defener.roleInfo.wingType, _defener.roleInfo.RideName, OrangeWq, Halo_temp, HaloMagic_temp));
				} else {
					
					RoleInfo roleinfo = GetRoleInfo (id_);
					//城市
					string city_ = _System.pubElemt.GetCity (roleinfo.city);
					
					if (hero_.weaponIndex != string.Empty) {
					
						WeaponsInfo wp = _System.dateBase.weaponinfo [hero_.weaponIndex];
						if (wp.rare == 1) {	//橙色武器特效
							string loadPath = "RareWeapon/" + wp.ModA + hero_.AwakeLevel;
							yield return StartCoroutine (UpdateSystem.Load (loadPath));
							OrangeWq = UpdateSystem.GetLoadResult (loadPath) as SpriteAnimationClip;
						}
					}

					StartCoroutine (LoadInitRole (hit_, hero_.pos + 9, roleinfo.MoName, city_, hero_, 0, 0, hero_.weaponIndex, false, -1, string.Empty, OrangeWq, Halo_temp, HaloMagic_temp));
				}
			}
			break;
		case 2:
		case 6:
		case 7:
			int monsterNum = _defener.heros.Length;
			for (int i = 0; i < monsterNum; i++) {
				Debug.Log (_defener.heros [i].id);
				// Monster ids index the monster table, whose wing type is passed through to
				// LoadInitMonster.
				MonsterInfo minfo = _System.dateBase.monster [_defener.heros [i].id];
				string wingname = string.Empty;
				wingname = minfo.wingtype;
				StartCoroutine (LoadInitMonster (hit_, _defener.heros [i], wingname));
			}
			break;
		case 3:
		case 4:
			int bossNum = _defener.heros.Length;
			for (int i = 0; i < bossNum; i++) {
				// Boss type 3 or 4 is passed on because it picks which world boss model to load.
				StartCoroutine (LoadInitBoss (hit_, _defener.heros [i], _defener.type));
			}
			break;
		}
	}

	/// <summary>
	/// Scene prefab is chosen from the defender type, then possibly overridden, instantiated under
	/// this object and named "Scence" so AllDeleteObj can find it.
	/// </summary>
	IEnumerator InitBattlerScence (int _type)
	{
		string scenceName = string.Empty;
		switch (_type) {
		case 1:
			scenceName = "Scence0";
			break;
		case 2:
			// Uses the selected dungeon stage, with ChooseID counted from 1 and the list from 0.
			scenceName = _System.dateBase.duplicate [InnerCity.ChengID] [InnerCity.ChooseID - 1].background;
			break;
		case 3:
			scenceName = "snow_5";
			break;
		case 4:
			scenceName = "Boss_huo";
			break;
		case 7:
			switch (XingXiu_UI.battle_ditu) {
			case "baihu":
				scenceName = "dry_plain_1";
				break;
			case "xuanwu":
				scenceName = "snow_5";
				break;
			case "zhuque":
				scenceName = "Boss_huo";
				break;
			case "qinglong":
				scenceName = "jungle_1";
				break;
			}
			break;
		default:
			scenceName = "Scence0";
			break;
		}
		//图鉴战斗背景设置
		switch (Monster_ChallengeStage.monsterBattleBg) {
		case 0:		//80级
			scenceName = "Scence0";
			break;
		case 1:		//100级
			scenceName = "jungle_1";
			break;
		case 2:		//105级
			scenceName = "cage1";
			break;
		case 3:		//125级
			scenceName = "snow_5";
			break;
		case 4:		//155级
			scenceName = "Boss_huo";
			break;
		}
		
		//加载场景
		yield return StartCoroutine (UpdateSystem.Load (Scence + scenceName, true));
		// On a failed load the method stops before loadSceneEnd is set.
		ScenceObj = UpdateSystem.GetLoadResult (Scence + scenceName) as GameObject;
		if (ScenceObj == null) {
			Debug.LogError (Scence + scenceName + "is null");
			yield break;
		}
		//实例化
		GameObject sc = Instantiate (ScenceObj) as GameObject;
		sc.transform.parent = transform;
		sc.transform.localPosition = Vector3.zero;
		sc.transform.localScale = Vector3.one;
		sc.name = "Scence";
		
		// Flag in the shared prepare data marking the scene step complete.
		BattlerManager.g_prepareData.loadSceneEnd = true;
	}

	/// <summary>
	/// Looks up a role record by id, returning null instead of throwing when the id is absent.
	/// </summary>
	private RoleInfo GetRoleInfo (int _id)
	{
		Dictionary<int, RoleInfo> tempDate = _System.dateBase.roleInfo;
		if (!tempDate.ContainsKey (_id)) {
			return null;
		}
		return tempDate [_id];
	}
	//init Role UIBarInfo  name, levle, header
	public bool InitBattlerUIInfo (RoleBattlerUI role1Info, RoleBattlerUI role2Info, string effectTips)
	{
		UISystemManager.uiManager.battlerUI.SetBattlerRoleInfo (role1Info, role2Info, effectTips);
		return true;
	}
	//加载RoleModel
	IEnumerator LoadInitRole (Transform _tran, int _pos, string name, string _city, CAppearancesRoleInfo _hero, int typeHero, int sex, string _weaponIndex, bool ishero = false, int wing = -1, string RideName = "", SpriteAnimationClip OrangeWeaponName = null, SpriteAnimationClip Halo = null, SpriteAnimationClip HaloMagic = null)
	{ 

		//坐骑路径
		GameObject RideObj = null;
		// A ride switches the model folder by replacing "Role" with "RideRole" in the city path;
		// the ride object itself comes from GetLoadResult with no Load call in this method.
		if (ishero && RideName != string.Empty) {
			_city = _city.Replace ("Role", "RideRole");
			string WolfPath = "Role/RideWolf/" + RideName;
			RideObj = UpdateSystem.GetLoadResult (WolfPath) as GameObject;
		}

		string loadPath = path + _city + name;
		yield return StartCoroutine (UpdateSystem.Load (loadPath, true));
		GameObject o = UpdateSystem.GetLoadResult (loadPath) as GameObject;
		if (o == null) {
			Debug.LogError (loadPath + "is null");
			yield break;
		}

		// The shader is set on the loaded prefab's child renderers before Instantiate, so the new
		// copy carries it.
		for (int i = 0; i < o.transform.GetChildCount(); i++) {
			Transform tran = o.transform.GetChild (i);
			SpriteRenderer render = tran.GetComponent<SpriteRenderer> ();
			if (render != null) {
				render.renderMode.shader = Shader.Find ("Easy2D/SoftAdditive");
			}
		}
		Role [_pos] = Instantiate (o) as GameObject;
		// The prefab is unloaded right after instantiation; the scene copy stays.
		UpdateSystem.Unload (loadPath, false);
		Transform play_ = Role [_pos].transform;
		// Slots 0 to 8 belong to the attacker side and are parented under "Player"; higher slots
		// go under "Enemy".
		if (_pos<=8) {//P1
			play_.parent = transform.FindChild("Player");
			SetRoleInfo (play_ , _hero,_tran, _pos, typeHero, sex, true, false,_weaponIndex);
		} else {//P2 or PVE

			play_.parent = transform.FindChild("Enemy");
			SetRoleInfo (play_, _hero,_tran, _pos, typeHero, sex, false, false, _weaponIndex);
		}
		o = null;
		SpriteAnimationClip chib = null;
		if (ishero && wing != -1) {
			// The wing clip name is the Wings_Type enum name for wing - 1, so wing 1 maps to the
			// enum member with value 0; -1 means no wing.
			string wingLoadPath = "ChiBang/" + (Wings_Type)(wing - 1);
			yield return StartCoroutine (UpdateSystem.Load (wingLoadPath));
			chib = UpdateSystem.GetLoadResult (wingLoadPath) as SpriteAnimationClip;
		}
		Debug.Log ("wing " + chib);
		transform.GetComponent<WeaponsList> ().SetRoleWeapons (play_, _weaponIndex, path + _city + name, chib, RideObj,OrangeWeaponName, Halo, HaloMagic);
		// Counted only after the weapons are attached, so the count reflects fully dressed models.
		BattlerManager.g_prepareData.loadRoleCount ++;
	}

	//设置角色信息 攻击 防御 血量 名字
	private void SetRoleInfo (Transform play_ ,CAppearancesRoleInfo _hero, Transform _tran, int _pos, int typeHero, int sex, bool isPlayer, bool isPve, string weaponIndex = "")
	{
		CreateCollision (play_.FindChild ("Role"));
		Transform role = play_.FindChild ("Role");
		Transform blood = play_.FindChild ("Blood");
		Transform kuang = play_.FindChild ("Kuang_d");
		kuang.localPosition = new Vector3 (-45, 220, 0);
		// Health bar width is the health ratio, e.g. htes 750 of maxhies 1000 gives an x scale of
		// 0.75; maxhies 0 makes the float division give infinity or NaN.
		blood.localScale = new Vector3 (_hero.htes / (float)_hero.maxhies, 1, 1);
		blood.localPosition = new Vector3 (-45, 200, 0);
		blood.GetComponent<SpriteRenderer> ().depth = 0;
		kuang.GetComponent<SpriteRenderer> ().depth = 0;
		MyBattlerCharantBeHaviour charant = role.GetComponent<MyBattlerCharantBeHaviour> ();
		// CreateRoleEffect runs before the defender's x scale is flipped below.
		charant.SetBuffTransform (CreateRoleEffect (play_, _pos));
		charant.damageMessage = _tran;
		charant.hero = _hero;
		charant.sex = sex;
		charant.typeHero = typeHero;
		charant.curBlood = _hero.htes;
		charant.curfight = _hero.fight;
		charant.isplayer = isPlayer;
		charant.id = _hero.id;
		// Attack type comes from the monster table for PvE roles, from roleInfo for other non-zero
		// ids, and is set to 1 only for a type 1 main character; otherwise the component keeps its
		// own value.
		if (isPve) {
			charant.Atk_Type = _System.dateBase.monster [_hero.id].Atk_Type;
		} else if (_hero.id != 0) {
			charant.Atk_Type = _System.dateBase.roleInfo [_hero.id].Atk_Type;
		} else if (typeHero == 1) {
			charant.Atk_Type = 1;
		}
		//*************判断武器是否为橙**************
		if (weaponIndex != string.Empty) {

			// A weapon key missing from the table logs an error and leaves weaponQuality
			// unchanged.
			if (!_System.dateBase.weaponinfo.ContainsKey (weaponIndex)) {
				Debug.LogError("武器出錯，檢查配置表"+weaponIndex);
			} else {
				WeaponsInfo wp = _System.dateBase.weaponinfo [weaponIndex];
				charant.weaponQuality = wp.quality;
			}
		}

		SpriteRenderer sr = role.GetComponent<SpriteRenderer> ();

		// Defender slot 11 uses EnemyPos[2], faces left through the -1 x scale, takes its depth
		// from GetRoleLater(2) and is named "2".
		if (_pos > 8) {
			play_.transform.localPosition = EnemyPos [_pos - 9];
			play_.transform.localScale = new Vector3 (-1, 1, 1);
			sr.depth = _System.pubElemt.GetRoleLater (_pos - 9);
			play_.transform.name = (_pos - 9).ToString ();
		} else {
			play_.transform.localPosition = PlayerPos [_pos];
			play_.transform.localScale = Vector3.one;
			sr.depth = _System.pubElemt.GetRoleLater (_pos);
			// Object names are the side-local slot number, so attacker and defender objects can
			// share a name under different parents.
			play_.transform.name = _pos.ToString ();
		}
		if (_hero.fight >= 100) {
			charant.SetBlue (0);
		}
	}

	//设置角色信息 攻击 防御 血量 名字
	private void SetBossInfo (Transform play_ ,CAppearancesRoleInfo _hero, Transform _tran, int _pos, int typeHero,  bool isPlayer)
	{
		CreateCollision (play_.FindChild ("Role"));
		Transform role = play_.FindChild ("Role");
		Transform blood = play_.FindChild ("Blood");
		Transform kuang = play_.FindChild ("Kuang_d");
		kuang.localPosition = new Vector3 (-105.1f, 341.62f, 0);
		// Boss bar is three times wider, e.g. htes 500 of maxhies 1000 gives an x scale of 1.5.
		blood.localScale = new Vector3 (_hero.htes / (float)_hero.maxhies * 3, 1.5f, 1);
		blood.localPosition = new Vector3 (-109.6f, 311.2f, 0);
		MyBattlerCharantBeHaviour charant = role.GetComponent<MyBattlerCharantBeHaviour> ();
		charant.SetBuffTransform (CreateRoleEffect (play_, _pos));
		charant.damageMessage = _tran;
		charant.hero = _hero;
		charant.typeHero = typeHero;
		charant.curBlood = _hero.htes;
		charant.curfight = _hero.fight;
		charant.isplayer = isPlayer;
		charant.id = _hero.id;
		charant.isBoss = true;

		SpriteRenderer sr = role.GetComponent<SpriteRenderer> ();
		
			play_.transform.localPosition = new Vector3 (300, -180, 0);
			play_.transform.localScale = new Vector3 (-1.5f, 1.5f, 1);
			play_.transform.name = (_pos - 9).ToString ();
	}





	/// <summary>
	/// Loads a monster model from the monster table's mod path; the local path variable hides the
	/// path field here.
	/// </summary>
	IEnumerator LoadInitMonster (Transform _tran, CAppearancesRoleInfo _hero, string wingtype = "")
	{
		MonsterInfo mon = _System.dateBase.monster [_hero.id];
		string path = mon.mod;
		Debug.Log (path);
		yield return StartCoroutine (UpdateSystem.Load (path, true));
		GameObject o = UpdateSystem.GetLoadResult (path) as GameObject;

		if (o == null) {
			Debug.LogError (path + "is null");
			yield break;
		}

		for (int i = 0; i < o.transform.GetChildCount(); i++) {
			Transform tran = o.transform.GetChild (i);
			SpriteRenderer render = tran.GetComponent<SpriteRenderer> ();
			if (render != null) {
				render.renderMode.shader = Shader.Find ("Easy2D/SoftAdditive");
			}
		}
		// Monsters always use the defender half of Role and are configured with isPve true, so
		// their attack type comes from the monster table.
		Role [_hero.pos + 9] = Instantiate (o) as GameObject;
		Role [_hero.pos + 9].transform.parent = transform.FindChild("Enemy");
		SetRoleInfo (Role [_hero.pos + 9].transform , _hero, _tran, _hero.pos + 9, 0, 0, false, true, string.Empty);
		Debug.LogWarning ("monstersize=" + mon.size);
		// A size of 0 keeps the prefab scale; size 1.5 on a Role scale of (1, 1) gives (1.5, 1.5),
		// with z forced to 1.
		if (mon.size != 0) {
			Vector3 temp = Role [_hero.pos + 9].transform.FindChild ("Role").localScale;
			Role [_hero.pos + 9].transform.FindChild ("Role").localScale = new Vector3 (temp.x * mon.size, temp.y * mon.size, 1);
		}
	
		bool halo = false;
		if (mon.halo == 1) {
			halo = true;
		}
		string AwakeWeapon = string.Empty;
		{
			AwakeWeapon = mon.AwakeWeapon;
		}

		// Extra effects are started only when at least one of wing, halo or awake weapon is
		// present, and are not awaited before the count below.
		if (wingtype != string.Empty || halo || AwakeWeapon != string.Empty) {
			Debug.LogWarning ("in");

			StartCoroutine (_System.battle.battle.transform.GetComponent<WeaponsList> ().SetMonsterEff (Role [_hero.pos + 9].transform, wingtype, string.Empty, halo, AwakeWeapon));
		}
	

		o = null;
		BattlerManager.g_prepareData.loadRoleCount ++;
	}

	/// <summary>
	/// Loads a world boss model, row 1 for type 3 and row 2 for type 4; any other type leaves the
	/// path empty and the null check below exits.
	/// </summary>
	IEnumerator LoadInitBoss (Transform _tran, CAppearancesRoleInfo _hero, int type)
	{
		string bossName = string.Empty;
		switch (type) {
		case 3:
			bossName = _System.dateBase.WorldbossInfo [1].modPath;
			break;
		case 4:
			bossName = _System.dateBase.WorldbossInfo [2].modPath;
			break;
		}


		yield return StartCoroutine (UpdateSystem.Load (bossName, true));
		GameObject o = UpdateSystem.GetLoadResult (bossName) as GameObject;

		if (o == null) {
			Debug.LogError (bossName + "is null");
			yield break;
		}
		Role [_hero.pos + 9] = Instantiate (o) as GameObject;
		Role [_hero.pos + 9].transform.parent = transform.FindChild("Enemy");
		SetBossInfo (Role [_hero.pos + 9].transform, _hero, _tran, _hero.pos + 9, 0, false);
		o = null;
		BattlerManager.g_prepareData.loadRoleCount ++;
	}


	/// <summary>
	/// Creates an empty "Buff" holder on layer 12 with a Buff component and places an instance of
	/// the public Morale prefab under it.
	/// </summary>
	void CreateBuffBase(Transform _parent, int _pos)
	{
		GameObject buffGo = new GameObject(); buffGo.layer = 12;
		buffGo.name = "Buff";
		buffGo.transform.parent = _parent;
		buffGo.transform.localPosition = Vector3.one;
		buffGo.transform.localScale = Vector3.one;
		buffGo.AddComponent<Buff>();
		
		GameObject moraleGo = Resources.Load("Buff/public/Morale") as GameObject;
		GameObject daGameObj = Instantiate(moraleGo.gameObject) as GameObject;
		daGameObj.transform.parent = buffGo.transform;
		daGameObj.name = "Morale";
	}

	/// <summary>
	/// Same structure as CreateBuffBase, but the holder itself is named "Morale".
	/// </summary>
	void CreateMorale(Transform _parent, int _pos)
	{
		GameObject moraleGo = new GameObject(); moraleGo.layer = 12;
		moraleGo.name = "Morale";
		moraleGo.transform.parent = _parent;
		moraleGo.transform.localPosition =  Vector3.one;
		moraleGo.transform.localScale = Vector3.one;
		moraleGo.AddComponent<Buff>();
		
		GameObject moraleGameObj = Resources.Load("Buff/public/Morale") as GameObject;
		GameObject milGoObj = Instantiate(moraleGameObj.gameObject) as GameObject;
		milGoObj.transform.parent = moraleGo.transform;
		milGoObj.name = "Morale";
		
	}

	//添加組建
	void CreateCollision(Transform _play)
	{
		if (_play == null) return;
		CollisionComponent collison = _play.gameObject.AddComponent<CollisionComponent>();
		collison.type = CollisionType.Pickup;
	}

	public bool AllDeleteObj()
	{
		// Assumes "Player" and "Enemy" children exist; only the scene lookup is null-checked.
		Transform p1 = transform.FindChild ("Player");
		Transform p2 = transform.FindChild ("Enemy");
		if (transform.FindChild ("Scence") != null) {
			Destroy (transform.FindChild ("Scence").gameObject);
		}
		// Counts are taken first; Unity's Destroy takes effect at the end of the frame, so indices
		// stay valid during the loop.
		int p1Count = p1.GetChildCount ();
		for (int i = 0; i < p1Count; i++) {
			// Children named "HeroSkill" are kept across battles.
			if (p1.GetChild (i).name != "HeroSkill") {
				Destroy (p1.GetChild (i).gameObject);
			}
		}
		int p2Count = p2.GetChildCount ();
		for (int i = 0; i < p2Count; i++) {
			if (p2.GetChild (i).name != "HeroSkill") {
				Destroy (p2.GetChild (i).gameObject);
			}
		}
		ScenceObj = null;
		for (int i = 0; i < 18; i++) {
			Role [i] = null;
		}
		UISystemManager.uiManager.ReleaseAsset ();
		return true;
	}

	/// <summary>
	/// Like AllDeleteObj but routes each role through the UI manager's DestroyResources and keeps
	/// the scene and the Role slots.
	/// </summary>
	public bool ClearScenceRole ()
	{
		Transform p1 = transform.FindChild ("Player");
		Transform p2 = transform.FindChild ("Enemy");
		int p1Count = p1.GetChildCount ();
		for (int i = 0; i < p1Count; i++) {
			if (p1.GetChild (i).name != "HeroSkill") {
				UISystemManager.uiManager.DestroyResources (p1.GetChild (i).gameObject);
			}
		}
		int p2Count = p2.GetChildCount ();
		for (int i = 0; i < p2Count; i++) {
			if (p2.GetChild (i).name != "HeroSkill") {
				UISystemManager.uiManager.DestroyResources (p2.GetChild (i).gameObject);
			}
		}
		return true;
	}

	/// <summary>
	/// Instantiates the cached RoleEffect prefab under the role with every child's animation and
	/// renderer off, and returns its Buff component, or null if the prefab cannot be loaded.
	/// </summary>
	private Buff CreateRoleEffect(Transform _parent, int _pos)
	{
		if (roleEffect == null) {
			roleEffect = Resources.Load("Buff/public/RoleEffect") as GameObject;
		}

		if (roleEffect != null) {
			GameObject buffGameObj = Instantiate(roleEffect.gameObject) as GameObject;
			buffGameObj.transform.parent = _parent;
			buffGameObj.transform.localPosition = Vector3.zero;
			buffGameObj.transform.localScale = Vector3.one;
			buffGameObj.name = "RoleEffect";


			Transform effectTran = buffGameObj.transform;
			int count = effectTran.GetChildCount();
			for (int i = 0; i < count; i++)
			{
				// For defender slots the named child is mirrored on x.
				if(_pos>8)
				{
					if(effectTran.GetChild(i).name == "Child_itselfBatttleEffect")//10级爆炸特效方向和位置设定
					{
						effectTran.GetChild(i).localScale = new Vector3(-1,1,1);
					}
				}
				effectTran.GetChild(i).GetComponent<SpriteAnimation>().enabled = false;
				effectTran.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}

			return buffGameObj.GetComponent<Buff>();
		}
		return null;
	}

	/// <summary>
	/// Loads the buff clips used by both sides' hero skills and by each side's god skills, skipping
	/// entries whose isBuff is 0.
	/// </summary>
	private IEnumerator LoadBattleBuffAndSkillEffect(CBattlerRoleInfo _attacker, CBattlerRoleInfo _defener)
	{
		//加载Buff
		int attCount = _attacker.heros.Length;
		for (int i = 0; i < attCount; i++) {
			int heroID = _attacker.heros[i].id;
			Debug.Log(heroID);
			int skillID = 0;
			// Main characters use fixed skill ids by type, others the skillId from roleInfo.
			if(heroID != 0)
			{
				skillID = _System.dateBase.roleInfo[heroID].skillId;
			}else if(_attacker.roleInfo.type == 1)
			{
				skillID = 47;//主角技能男
			}else
			{
				skillID = 46;//主角技能女
			}
			int buffID = _System.dateBase.skillInfo[skillID].buffID;
			if(buffID != 0)
			{
				buffInfo info = _System.dateBase.buffinfo[buffID];
				if( info.isBuff!=0 )
				{
					// Attacker buffs are awaited one by one; defender and god-skill buffs below
					// are only started.
					yield return StartCoroutine( AddSingleBattleBuffRoutine(info));
				}
			}				
		}

		int defCount = _defener.heros.Length;
		for (int i = 0; i < defCount; i++) {
			int heroID = _defener.heros[i].id;
			int skillID = 0;

			// Defender type 7 and bosses (3, 4) keep skillID 0 and add no buff.
			switch(_defener.type)
			{
			case 1:
			case 5:
				if(heroID != 0)
				{
					skillID = _System.dateBase.roleInfo[heroID].skillId;
				}else if(_defener.roleInfo.type == 1)
				{
					skillID = 47;//主角技能男
				}else
				{
					skillID = 46;//主角技能女
				}
				break;
			case 2:
			case 6:
				Debug.Log(heroID);
				skillID = _System.dateBase.monster[heroID].skillID;
				break;
			case 3:
			case 4:
				break;
			}
			if(skillID != 0)
			{
				int buffID = _System.dateBase.skillInfo[skillID].buffID;
				if(buffID != 0)
				{
					buffInfo info = _System.dateBase.buffinfo[buffID];
					if( info.isBuff!=0 )
					{
						StartCoroutine( AddSingleBattleBuffRoutine(info));
					}
				}			
			}
		}

		//内力技能特效
		if (_attacker.roleInfo.godSkills != null) {
			AddHeroSkillsBuff (_attacker.roleInfo.godSkills);
		}
		if (_defener.roleInfo.godSkills != null) {
			AddHeroSkillsBuff (_defener.roleInfo.godSkills);
		}

		SpriteAnimationClip clip = null;
	}

	//加载内力技能特效
	private void AddHeroSkillsBuff(int[] godSkills)
	{
		for (int i = 0; i < godSkills.Length; i++) {
			// Unlike the hero loops, this path checks both tables with ContainsKey, so unknown ids
			// are skipped.
			if (_System.dateBase.heroSkill.ContainsKey(godSkills[i])) {
				int buffID = _System.dateBase.heroSkill[godSkills[i]].buffId;
				if(_System.dateBase.buffinfo.ContainsKey(buffID))
				{
					buffInfo info = _System.dateBase.buffinfo[buffID];
					if( info.isBuff!=0 )
					{
						StartCoroutine( AddSingleBattleBuffRoutine(info));
					}
				}	

			}
		}
	}

	/// <summary>
	/// Counts the buff in targetBuffCount, loads its clip, stores it and counts loadBuffCount, so
	/// the two counters match once all routines end.
	/// </summary>
	private IEnumerator AddSingleBattleBuffRoutine (buffInfo info)
	{
		// The check is before the load, so two routines for the same ID started before either
		// finishes both load; AddSingleBattleBuff then keeps the first stored clip.
		if (SingleBattleBuffList.ContainsKey(info.ID)) {
			yield break;	
		}
		BattlerManager.g_prepareData.targetBuffCount ++;
		yield return StartCoroutine (UpdateSystem.Load ("Buff/" + info.buffName, true));
		SpriteAnimationClip clip = UpdateSystem.GetLoadResult ("Buff/" + info.buffName) as SpriteAnimationClip;
		AddSingleBattleBuff (info.ID, clip);
		BattlerManager.g_prepareData.loadBuffCount ++;
	}
	
	private void AddSingleBattleBuff(int buffId, SpriteAnimationClip clip)
	{
		if (SingleBattleBuffList.ContainsKey(buffId))
		{
			return;
		}
		SingleBattleBuffList[buffId] = clip;
	}
	
	public Dictionary<int, SpriteAnimationClip> GetSingleBattleBuffList()
	{
		return SingleBattleBuffList;
	}
	
	/// <summary>
	/// Clears the per-battle clip collections and asks the UI manager to release assets.
	/// </summary>
	public void ClearBattleBuff()
	{
		SingleBattleBuffList.Clear();
		SingleBattleSkillEffectList.Clear();
		UISystemManager.uiManager.ReleaseAsset ();
	}

	/// <summary>
	/// Adds a clip at most once, recreating the list if it was set to null.
	/// </summary>
	private void AddSingleBattleSkillEffect(SpriteAnimationClip clip)
	{
		if (SingleBattleSkillEffectList == null)
		{
			SingleBattleSkillEffectList = new List<SpriteAnimationClip>();
		}
		if (SingleBattleSkillEffectList.Contains(clip))
		{
			return;
		}
		SingleBattleSkillEffectList.Add(clip);
	}

	public List<SpriteAnimationClip> GetSingleBattleSkillEffectList()
	{
		
		return SingleBattleSkillEffectList;
	}

	//由于教学副本接口复用会引起多次清理调用 没有必要每个都需要清理 先调用的是使用的清理。。。。
	public bool set_clear()
	{
		AllDeleteObj ();
		return true;
	}

	/// <summary>
	/// Resets static character state, caches, weapon resources, buffs, scene objects and network
	/// battle data, then clears the reward panel's reward if that panel exists.
	/// </summary>
	public bool ClearAllBattleInfo ()
	{

		//战斗双方信息
		MyBattlerCharantBeHaviour.characters.Clear ();
		MyBattlerCharantBeHaviour.Target = null;
		roleEffect = null;
		m_SkillEffectStroage.Clear ();
		_System.battle.battle.Clear ();
		_System.battle.battle.transform.GetComponent<WeaponsList> ().ClearResource ();
		ClearBattleBuff ();
		AllDeleteObj ();
		
		_System.netWorld.ClearBattleInfo();

		if (UISystemManager.uiManager.battleReward != null) {
			UISystemManager.uiManager.battleReward.SetCRewardNull ();
		}
		return true;
	}

	/// <summary>
	/// First call for a name loads the texture and stores it with reference 1; later calls add 1. A
	/// failed load stores nothing, so the next call tries again.
	/// </summary>
	public void LoadSkillEffect(string name)
	{
		if (name == null || name.Length == 0)
		{
			return;
		}
		if (!m_SkillEffectStroage.ContainsKey(name))
		{
			EffectStore t_effectStore = new EffectStore();
			t_effectStore.name = name;
			string temp = name;
			t_effectStore.texture = (Resources.Load(temp) as Texture);
			// Reading texture here raises reference to 1 before the next line sets it to 1 again.
			if (t_effectStore.texture != null)
			{
				t_effectStore.reference = 1;
				m_SkillEffectStroage[name] = t_effectStore;
			}
		}
		else
		{
			EffectStore t_effectStore = m_SkillEffectStroage[name];
			t_effectStore.reference++;
		}
	}

	public void DeleteSkillEffect(string name)
	{
		if (name == null || name.Length == 0)
		{
			return;
		}
		// Loading twice then deleting once leaves reference 1; a second delete reaches 0, unloads
		// the texture and removes the entry.
		if (m_SkillEffectStroage.ContainsKey(name) && m_SkillEffectStroage[name] != null)
		{
			m_SkillEffectStroage[name].reference--;
			if (m_SkillEffectStroage[name].reference <= 0)
			{
				Debug.Log("unload texture " + name);
				// These texture reads raise reference again, but the entry is removed right after.
				if (m_SkillEffectStroage[name].texture != null)
				{
					Resources.UnloadAsset(m_SkillEffectStroage[name].texture);
				}

				m_SkillEffectStroage.Remove(name);
			}
		}
	}
}
