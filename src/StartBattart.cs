/*
 * Plays back a server-sent battle log as animations: SetBattleInfo stores the list of SFSObject
 * actions and a map from action index to round, then StartBattle reads the action at
 * AttackElementCount, parses it by its type field into a CSkill value and hands it to the matching
 * StartBattle overload. Type 1 is a plain attack, 2 an element skill, 3 a buff list and 4 a hero
 * skill. Helpers resolve unit positions to the numbered children of Player and Enemy and feed
 * damage, buff and effect data to each unit's MyBattlerCharantBeHaviour and Buff components.
 * Playback moves on when SetNextAction bumps AttackElementCount after a delay, and buff and
 * hero-skill actions schedule it here. isPlayBattle gates the dispatch, and StopBattle, ConBattle
 * and Clear pause, resume or abort it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Sfs2X.Entities.Data;
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class StartBattart : MonoBehaviour
{
	public static int pvType;

	/// <summary>
	/// Current round for the battle UI; InitBattleCount resets it to 1 and SetNextAction recomputes
	/// it from hh.
	/// </summary>
	public int round;
	/// <summary>
	/// Raw action log; AttackElementCount indexes into it, and playback ends once the index reaches
	/// its Count.
	/// </summary>
	public List<SFSObject> BattleList;

	/// <summary>
	/// Effect prefab names under Resources/UI/Effect: short attacks use index weaponQuality and far
	/// attacks weaponQuality + 5, so the array must cover both ranges (quality 2 reads entries 2
	/// and 7).
	/// </summary>
	[SerializeField]
	private string[] AtkEffect_Name;
	
	//戰鬥動態顯示
	[SerializeField]
	private Transform f; 
	//戰鬥時顯示的兩個物件
	public GameObject playerObject;
	public GameObject enemyObject;
	/// <summary>
	/// Original localScale of each side's HeroSkill child, captured in Awake; PlayHeroSkillRoutine
	/// negates the x of this stored value when a skill is reversed.
	/// </summary>
	private Vector3 playerHeroSkillScale;
	private Vector3 enemyHeroSkillScale;
	
	private GameObject atkef;
	/// <summary>
	/// Depths saved by SetLayer before it overwrites them.
	/// </summary>
	public int player,elayer;

	private int procedureCount;
	/// <summary>
	/// Index of the action being played in BattleList; it is also the key into hh for the round
	/// number.
	/// </summary>
	private int AttackElementCount;
	/// <summary>
	/// Checked by StartBattle(List) and SetNextAction; false pauses playback without losing the
	/// index.
	/// </summary>
	public bool isPlayBattle;
	
	/// <summary>
	/// Counters are reset first so the index starts at 0 before the new list and round map are
	/// stored; then the first action is dispatched.
	/// </summary>
	public void SetBattleInfo(List<SFSObject> _battle,Dictionary<int,int> h)
	{
		_System.battle.transform.GetComponent<BattleInputManager>().SetInit(true);
		InitBattleCount();		
		BattleList = _battle;
		hh = h;
		StartBattle(BattleList);
	}

	private void Awake() 
	{	
		Vector3 playerScale = playerObject.transform.FindChild("HeroSkill").localScale;
		playerHeroSkillScale = new Vector3(playerScale.x, playerScale.y, playerScale.z);
		
		Vector3 enemyScale = enemyObject.transform.FindChild("HeroSkill").localScale;
		enemyHeroSkillScale = new Vector3(enemyScale.x, enemyScale.y, enemyScale.z);
	}
	
	/// <summary>
	/// Re-dispatches the current action without touching isPlayBattle, so it does nothing while
	/// playback is stopped.
	/// </summary>
	public void SatrtBattleOpen()
	{
		StartBattle(BattleList);
	}
	
	/// <summary>
	/// Resumes at the current index, replaying the action stored there.
	/// </summary>
	public void StartBattle()
	{
		isPlayBattle = true;
		StartBattle(BattleList);
	}
	
	/// <summary>
	/// Resumes by skipping to the next action instead of replaying the current one.
	/// </summary>
	public void ConBattle()
	{
		isPlayBattle = true;
		AttackElementCount += 1;
		StartBattle(BattleList);
	}
	
	public void StopBattle()
	{
		isPlayBattle = false;
	}
	
	/// <summary>
	/// Saves the old depths into player and elayer, then forces depth 1 on _tran's sprite and depth
	/// 2 on _em's.
	/// </summary>
	private void SetLayer(Transform _tran,Transform _em)
	{
		SpriteRenderer _spri = _tran.GetComponent<SpriteRenderer>();		
		player = _spri.depth;	
		int pp = 1;	
		_spri.depth = pp;
		SpriteRenderer _spri_em = _em.GetComponent<SpriteRenderer>();
		elayer = _spri_em.depth;
		int el = 2;
		_spri_em.depth = el;
	}
	/// <summary>
	/// Maps action index to round; only Count is checked before indexing, so the keys are expected
	/// to run 0..Count-1, and indexes at or beyond Count leave round unchanged.
	/// </summary>
	[SerializeField] private Dictionary<int, int> hh = new Dictionary<int, int>();
	/// <summary>
	/// The index starts at 0 and round at 1; playback is switched on and battlerUI.SetSaveSpeed is
	/// called.
	/// </summary>
	public void InitBattleCount()
	{
		procedureCount = 0;
		AttackElementCount = 0;
		round = 1;
		isPlayBattle = true;
		UISystemManager.uiManager.battlerUI.SetSaveSpeed();
	}
	
	/// <summary>
	/// Waits _time seconds, then, if still playing, advances the index, updates round from hh and
	/// dispatches. With hh {0:0, 1:0, 2:1} and the index moving from 1 to 2, round becomes 1 + 1 =
	/// 2.
	/// </summary>
	public IEnumerator SetNextAction(float _time)
	{		
		yield return new WaitForSeconds( _time );	
		
		if(isPlayBattle)
		{
			AttackElementCount += 1;
			if(AttackElementCount < hh.Count)
			{
				round = hh[AttackElementCount] + 1;
				// The round is pushed only when a BattlerUI child exists under the UI manager.
				if(UISystemManager.uiManager.transform.FindChild("BattlerUI"))
				{
					UISystemManager.uiManager.battlerUI.round = round;
				}
			}
			// Dispatches even when the index has passed hh.Count; StartBattle ends the battle once
			// it passes BattleList.Count.
			StartBattle(BattleList);
		}
	}
	
	/// <summary>
	/// Any type value other than 1 to 4 dispatches nothing and schedules nothing.
	/// </summary>
	public void StartBattle(List<SFSObject> _BattleList)
	{
		if(isPlayBattle)
		{
			if (_BattleList.Count > AttackElementCount) 
			{
				int _type = _BattleList[AttackElementCount].GetInt("type");
				switch (_type) 
				{
				case 1:
					StartBattle (SetAttackElement (_BattleList[AttackElementCount]));				
					break;
					
				case 2:
					// Element and hero skills run as coroutines because they wait for their name
					// banner before applying effects.
					StartCoroutine(StartBattle(SetElementSkill1Attack(_BattleList[AttackElementCount])));
					break;
					
				case 3:
					StartBattle (SetBuffType (_BattleList[AttackElementCount]));
					break;
					
				case 4:
					StartCoroutine(StartBattle(SetHeroSkillAttack(_BattleList[AttackElementCount])));
					break;
				}
			} 
			else 
			{
				// Reaching the end of the list stops playback and tells the battle UI that the
				// battle is over.
				isPlayBattle = false;
				UISystemManager.uiManager.battlerUI.BattleEnd();
			}
		}
	}
	
	
	
	//攻擊方式
	private IEnumerator f_go(Vector3 pos, float sp_x, float sp_y ,Transform f)
	{
		yield return new WaitForEndOfFrame();
		if(sp_x == 0 && sp_y == 0)
		{
			yield return new WaitForSeconds(_System.battle.playTimeScale.farAttackTime);
			sp_x = (pos.x - f.position.x)/10;
			sp_y = (pos.y - f.position.y)/10;
			f.GetComponent<SpriteRenderer>().enabled = true;
		}
		// z is forced to 0 on every step.
		f.position = new Vector3(f.position.x + sp_x, f.position.y + sp_y ,0);
		
		if(Mathf.Abs(pos.x - f.position.x) < 1)
		{
			if(Mathf.Abs(pos.y - f.position.y) < 1)
			{
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				f.GetComponent<SpriteRenderer>().enabled = false;
				Destroy(f.gameObject);
				yield break;
			}
		}
		StartCoroutine(f_go(pos, sp_x, sp_y, f));
	}
	
	/// <summary>
	/// Plays a single attack: site true means the Player unit at pos hits the Enemy unit at tpos,
	/// and false the reverse. It writes fight, negated damage and a result marker into both units'
	/// behaviours and starts the attacker's attack coroutine. For Atk_Type 1 or 2 it also spawns a
	/// weapon effect and flies it from attacker to defender.
	/// </summary>
	public void StartBattle(CSkill.ElementAttack _att)
	{		
		int tpos = _att.tpos;	
		int pos = _att.pos;
		
		Transform atker = transform;
		Transform defen = transform;
		
		//我方或敵方
		if(_att.site)
		{
			atker = transform.FindChild("Player").FindChild(pos.ToString());//發動攻擊者
			defen = transform.FindChild("Enemy").FindChild(tpos.ToString());//被攻擊者
		}
		else
		{
			defen = transform.FindChild("Player").FindChild(tpos. ToString());
			atker = transform.FindChild("Enemy").FindChild(pos.ToString());
		}
		if(atker == (null))
		{			
			Debug.LogError("defenPos/atkPos is null" + tpos + pos + "atker" + defen.parent.name);	
			return;
		}
		if(defen == (null))
		{			
			Debug.LogError("defenPos/atkPos is null" + tpos + pos + "atker" + atker.parent.name);	
			return;
		}

		Transform atker_ = atker.FindChild("Role");
		Transform defender = defen.FindChild("Role");//間接血池位置
		string atkType = string.Empty;
		// A result of 1 marks the hit with M and 2 with C; other results leave the marker empty.
		switch(_att.result)
		{
			case 1:
			atkType = "M";
			break;
			case 2:
			atkType = "C";
			break;
		}
		MyBattlerCharantBeHaviour Matker_ = atker_.GetComponent<MyBattlerCharantBeHaviour>();
		Matker_.Messagefight = _att.fight;
		MyBattlerCharantBeHaviour Mdefer = defender.GetComponent<MyBattlerCharantBeHaviour>();
		Mdefer.Messagefight = _att.tfight;
		// Damage is stored negated as the blood change.
		Mdefer.MessageBlood = - _att.damage;
		Mdefer.resultType = atkType;
		
		if (atker_==(null)) 
		{				
			Debug.LogError("atker_ is null");	
			return;
		}
		MyBattlerCharantBeHaviour.AttackToTarget successToTarget = new MyBattlerCharantBeHaviour.AttackToTarget(Mdefer,atker.localPosition, _att.site);
		StartCoroutine (atker_.GetComponent<MyBattlerCharantBeHaviour>().StartPlayAttack(successToTarget));		

		if (Matker_.Atk_Type == 2 || Matker_.Atk_Type == 1)
		{		
			Vector3 posa_ = atker.position;//創造物件起點
			GameObject effect_atk;
			GameObject _em = null;
			
			switch(Matker_.Atk_Type)
			{
				case 1:
					// Short attacks load AtkEffect_Name[weaponQuality], and far attacks load the
					// entry five places later.
					effect_atk = Resources.Load("UI/Effect/" + AtkEffect_Name[Matker_.weaponQuality]) as GameObject;	
					_em = Instantiate(effect_atk.gameObject) as GameObject;
					break;
				case 2:
					effect_atk = Resources.Load("UI/Effect/" + AtkEffect_Name[Matker_.weaponQuality + 5]) as GameObject;	
					_em = Instantiate(effect_atk.gameObject) as GameObject;
					break;	
				case 3://MagicAttack
					break;			
			}
			Transform _eft = _em.transform;
		 	_eft.parent = this.transform;
			effect_atk = null;
			// The effect starts 50 units above the attacker and aims 50 units above the defender.
			_eft.position = new Vector3(posa_.x, posa_.y + 50, posa_.z);
			_eft.localScale = new Vector3(-1, 1, 0);			
			Vector3 posd = defen.position;
			posd.y += 50;
            
            // Short attacks keep scale x -1 for site true and use +1 for site false.
            if (Matker_.Atk_Type == 1)//ShortAttack
			{
                if (_att.site)
				{
					_eft.localScale = new Vector3(-1, 1, 0);
				}
				else
				{ 
					_eft.localScale = new Vector3(1, 1, 0);
				}
			}
			
			if (Matker_.Atk_Type == 2)//FarAttack
			{
				// Far effects are rotated to the angle of the path about world z; an offset of
				// (100,100) gives Atan2 = 45 degrees.
				float xx = posd.x - _eft.position.x;
				float yy = posd.y - _eft.position.y;
				
				float Distance = Mathf.Sqrt(xx * xx + yy * yy);
				float z = Mathf.Atan2(yy, xx) * 180 / Mathf.PI;
				_eft.Rotate(0, 0, z, Space.World);
			}
			
			// Zero speeds make f_go compute its own steps after the far-attack delay.
			StartCoroutine(f_go(new Vector3(posd.x, posd.y, posd.z), 0.0f, 0.0f, _eft));
		}

		// A nonzero selfHp plays an extra effect on the attacker with that value.
		if(_att.selfHp != 0)
		{
          	StartCoroutine(atker_.GetComponent<MyBattlerCharantBeHaviour>().SetAttackBuffEffect(_att.selfHp));
		}
	}
	
	/// <summary>
	/// Plays an element skill. It resolves the caster, the targets, the allies gaining hit or fight
	/// values and the buffed units, and shows the skill-name banner. It then applies damage by
	/// scope (1 for per-target magic, 2 for a group skill), followed by ally gains and buffs.
	/// </summary>
	public IEnumerator StartBattle(CSkill.ElementSkill1Attack _atk)
	{
		Transform atker = GetSkillUseder(_atk.site,_atk.pos);
		List<Transform> defender = GetDefender(_atk.target, _atk.site,_atk);
		List<Transform> atkerType = GetAtkType(_atk.site, _atk.extra.ourhitpos, _atk.extra.ourfightpos, _atk.target);
		List<Transform> buff = GetBuffTran(_atk.buff);
		
		if(atker == (null))
		{			
			Debug.LogError("atker is null");	
			yield break;
		}
		
		
		//取得施法者	
		Transform atker_ = GetTranRole(atker);
		if(atker_ == (null))
		{			
			Debug.LogError("atker_ is null");			
			yield break;
		}
		
		MyBattlerCharantBeHaviour Matker = atker_.GetComponent<MyBattlerCharantBeHaviour>();		
		Matker.Messagefight = _atk.fight;
		
		//播放技能名稱		
		yield return StartCoroutine(battle_text_show(Matker,_System.dateBase.skillInfo[_atk.skillId].skillName));
		
		// Also writes damage data onto each defender and, for scope 2, starts their hit and damage
		// coroutines directly.
		List <MyBattlerCharantBeHaviour.AttackToTarget> att = GetDefenderClass(defender,_atk.damage, atker.localPosition, _atk.site, _atk.scope, atker_, _atk);

		MyBattlerCharantBeHaviour Am = atker_.GetComponent<MyBattlerCharantBeHaviour>();
		
		if(_atk.scope == 1)//編隊攻擊 (大部分都是以武將為單位的攻擊)
		{			
			StartCoroutine(Am.StartPlayMagic(att, _atk.damage.result));
		}
		else if(_atk.scope == 2) //全體攻擊 大絕
		{
      		Am.GroupSkill();
		}
		// showDamageMagic is true when any target took damage, which suppresses the self-injury
		// effect in SetAtkType.
		SetAtkType(atkerType, _atk.extra.ouraddhit, _atk.extra.ouraddfight, _atk.site, atker_, Am.GetSkillID(Am.id), att.Count > 0);
		// SetBuff receives the skill ID for Am.hero.id, while SetAtkType receives the one for
		// Am.id.
		SetBuff(_atk.buff, buff, _atk.damage.result, Am.GetSkillID(Am.hero.id));
	}
	
	/// <summary>
	/// Applies a batch of buff log entries, then schedules the next action with no delay. opt 1
	/// with a value other than -1 shows a skill gain on the unit. opt 2 removes buff buffid when
	/// buffinfo marks it with isBuff 1, and otherwise closes the unit's own effect.
	/// </summary>
	public void StartBattle(List<CSkill.BuffType> _buff)
	{		
		for(int i = 0 ; i < _buff.Count ; i ++)
		{			
			int pos = _buff[i].pos;
			
			Transform tranUnit = transform;
			if(_buff[i].site)
			{
				tranUnit = transform.FindChild("Player").FindChild(pos.ToString());
			}
			else
			{
				tranUnit = transform.FindChild("Enemy").FindChild(pos.ToString());
			}
			
			// Entries whose position has no matching unit are skipped.
			if(tranUnit != (null))
			{	
				if(_buff[i].opt == 1)
				{								
					if(_buff[i].value != -1)
					{
						Transform _trole = tranUnit.FindChild("Role");
						MyBattlerCharantBeHaviour _bh = _trole.GetComponent<MyBattlerCharantBeHaviour>();
						StartCoroutine(_bh.SetSkillGain(_buff[i].site, _buff[i].value, 0.1f));
					}
				}
				else if(_buff[i].opt == 2)
				{
					Buff _b = tranUnit.FindChild("RoleEffect").GetComponent<Buff>();
					if(_System.dateBase.buffinfo.ContainsKey(_buff[i].buffid))
					{
						buffInfo _info = _System.dateBase.buffinfo[_buff[i].buffid];		
						if(_info.isBuff == 1)
						{
							_b.DeleteBuffType(_buff[i].buffid);
						}
						else
						{
							_b.CloseitselfEffect();
						}
					}
					else
					{
						// An unknown buffid returns at once, so the remaining entries are skipped
						// and no next action is scheduled.
						Debug.Log ("_buff[i].buffid" + _buff[i].buffid);
						return;
					}
				}
			}
		}
		
		StartCoroutine(SetNextAction(0));
	}
	
	/// <summary>
	/// Plays a hero skill for side site. It shows the hero film banner, plays the skill animation
	/// on a HeroSkill child for type 2, then schedules hits, buffs and the next action from one
	/// delay of skillInfo.time / (1000 × ratio). With time 2000 and ratio 2, hits and buffs land
	/// after 1 s, and the next action starts 1 s plus actionWaitTime later.
	/// </summary>
	public IEnumerator StartBattle(CSkill.HeroSkillAttack _atk)
	{
		Debug.Log("play hero skill!!!");
		
		GameObject mySiteObject = playerObject;
		GameObject otherSiteObject = enemyObject;
		// godHeroId comes from the attacking role for site true and from the defending role
		// otherwise.
		int godHeroId = _System.battle.actionInfo.attackRoleInfo.roleInfo.godHeroId;
		
		if(!_atk.site)
		{
			mySiteObject = enemyObject;
			otherSiteObject = playerObject;
			godHeroId = _System.battle.actionInfo.defenderRoleInfo.roleInfo.godHeroId;
		}
		
		List<Transform> targetList = GetHeroSkillTargetList(_atk, mySiteObject, otherSiteObject);
	
		//播放技能名稱與相片
		HeroSkillInfo skillInfo = _System.dateBase.heroSkill[_atk.skillId];

		yield return StartCoroutine(ShowHeroSkillFilm(godHeroId, skillInfo, _atk.site));

		if(skillInfo.type == 2)
		{
			// For site true the animation plays on the enemy object's HeroSkill child with its
			// stored scale, and for site false on the player object's.
			if(_atk.site)
			{				
				EasyMotion2D.SpriteAnimation ani = enemyObject.transform.FindChild("HeroSkill").GetChild(0).GetComponent<EasyMotion2D.SpriteAnimation>();
				StartCoroutine(PlayHeroSkillRoutine(_atk.skillId, ani, enemyHeroSkillScale));	
			}
			else
			{
				EasyMotion2D.SpriteAnimation ani = playerObject.transform.FindChild("HeroSkill").GetChild(0).GetComponent<EasyMotion2D.SpriteAnimation>();
      			StartCoroutine(PlayHeroSkillRoutine(_atk.skillId, ani, playerHeroSkillScale));
			}
		}	
		
		StartCoroutine(PlayUnitHit(skillInfo.time /(1000f * _System.battle.playTimeScale.ratio), _atk.damage.tpos, _atk.damage.damage, _atk.damage.result, _atk.damage.tfight, otherSiteObject.transform, _atk.site));			
		
		List<Transform> selfHitpointList = GetTargetList(_atk.extra.ourhitpos, mySiteObject.transform);		
		
		//設定buff
		StartCoroutine(HandleBuff(skillInfo.time /(1000f * _System.battle.playTimeScale.ratio), _atk.buff.buffid, _atk.buff.buffsite, _atk.buff.buffpos, _atk.buff.buffopt, _atk.buff.buffvalue));
		
		//直接進下個action！！不要跟以前一樣等動畫跑完，因為如果會影響之後的流程動畫正常播放不出來，而且會導致數字播不準
		StartCoroutine(SetNextAction(skillInfo.time / (1000f * _System.battle.playTimeScale.ratio) + _System.battle.playTimeScale.actionWaitTime));
	}
	
	/// <summary>
	/// After waiting time, applies each buff entry by index: opt 2 deletes, 3 adds, 4 triggers
	/// Resist and 1 only logs. A null pos, site or id array skips everything. buffsite, buffid and
	/// buffopt are indexed in step with buffpos, so they need at least its length.
	/// </summary>
	private IEnumerator HandleBuff(float time, int[] buffid, bool[] buffsite, int[] buffpos, int[] buffopt, int[] buffvalue)
	{
		Debug.Log("HandleBuff begin!!!");
		if(buffpos == null || buffsite == null || buffid == null)
		{
			yield break;
		}
		Debug.Log("HandleBuff!!!");
		
		yield return new WaitForSeconds(time);
		
		for(int i = 0; i < buffpos.Length; i++)
		{
			Transform tranUnit;
			
			// buffsite true looks under playerObject, false under enemyObject.
			if(buffsite[i])
			{
				tranUnit = playerObject.transform.FindChild(buffpos[i].ToString());	
			}
			else
			{
				tranUnit = enemyObject.transform.FindChild(buffpos[i].ToString());
			}
			
			Buff b = tranUnit.FindChild("RoleEffect").GetComponent<Buff>();
			MyBattlerCharantBeHaviour m = tranUnit.FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>();
			
			switch(buffopt[i])
			{
				case 1://更新buff
					Debug.Log("buff--觸發");	
					break;
				
				case 2://移除buff
					b.DeleteBuff(buffid[i]);
					break;
				
				case 3://新增buff
					Debug.Log("add buff!!!");
					StartCoroutine(b.AddBuffType(buffid[i]));
					break;
				
				case 4://閃避
					m.Resist(0, m.isplayer);
					break;
			}
		}		
	}
	
	/// <summary>
	/// After time, writes each hit's fight, negated damage and result marker (1 M, 2 C, 10 D, 12
	/// CD, others none) onto the target under siteTrans, and flags it as a god-skill hit from side
	/// site. Targets marked M keep their data but get no PlayHit. damages, results and fights must
	/// be at least as long as poss.
	/// </summary>
	private IEnumerator PlayUnitHit(float time, int[] poss, int[] damages, int[] results, double[] fights, Transform siteTrans, bool site)
	{
		if(poss == null || poss.Length == 0)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(time);
		
		for(int i = 0; i < poss.Length; i++)
		{
			Transform tran = siteTrans.FindChild(poss[i].ToString());		
			Transform hitRoleTran = tran.FindChild("Role");	
			MyBattlerCharantBeHaviour Mdefer = hitRoleTran.GetComponent<MyBattlerCharantBeHaviour>();
			string atkType = string.Empty;
			switch(results[i])
			{
				case 0://Normal_Hit
				break;
				
				case 1://MahjongResult			
					atkType = "M";
					break;
				
				case 2://ComboResult
					atkType = "C";
					break;
				
				case 10://DoubleResult	
					atkType = "D";
					break;
				case 12://CDResult
					atkType = "CD";
					break;
					
				case 11://沒傷害				
					break;	
			}
			
			Mdefer.Messagefight = fights[i];
			Mdefer.MessageBlood = -damages[i];
			Mdefer.resultType = atkType;
			Mdefer.isGodSkill = true;
			Mdefer.isGodAttackerSite = site;
			Debug.Log(poss[i].ToString() + " damage is " + damages[i]);
			if(atkType == "M")
			{ 
				atkType= string.Empty; 
				continue;
			}
		
			StartCoroutine(Mdefer.PlayHit(0));
		}
	}
	
	/// <summary>
	/// Picks one target set in priority order: damage positions on the other side; then ourfightpos
	/// positions on the own side when ourhitpos or ourfightpos is non-empty; then buff positions on
	/// the side given by the first buffsite entry; else an empty list.
	/// </summary>
	private List<Transform> GetHeroSkillTargetList(CSkill.HeroSkillAttack _atk, GameObject mySiteObject, GameObject otherSiteObject)
	{
		//沒傷害只有buff時！
		if(_atk.damage.tpos != null && _atk.damage.tpos.Length > 0)
		{
			return GetTargetList(_atk.damage.tpos, otherSiteObject.transform);
		}
		if(_atk.extra.ourhitpos != null && _atk.extra.ourhitpos.Length > 0)
		{
			return GetTargetList(_atk.extra.ourfightpos, mySiteObject.transform);
		}
		if(_atk.extra.ourfightpos != null && _atk.extra.ourfightpos.Length > 0)
		{
			return GetTargetList(_atk.extra.ourfightpos, mySiteObject.transform);
		}
		if(_atk.buff.buffsite != null && _atk.buff.buffsite.Length > 0)
		{
			if(_atk.buff.buffsite[0])
			{
				return GetTargetList(_atk.buff.buffpos, mySiteObject.transform);
			}
			else
			{
				return GetTargetList(_atk.buff.buffpos, otherSiteObject.transform);
			}
		}
		return new List<Transform>();
	}
	
	/// <summary>
	/// Maps positions to children named by the number. Null input gives an empty list, and missing
	/// children are dropped, so the result can be shorter than pos.
	/// </summary>
	private List<Transform> GetTargetList(int[] pos, Transform targetParent)
	{
		List<Transform> res = new List<Transform>();
		if(pos != null)
		{
			for(int i = 0; i < pos.Length; i++)
			{
				Transform atktran = targetParent.FindChild(pos[i].ToString());	
				if(atktran != null)
					res.Add(atktran);	
			}
		}
		return res;
	}
	
	/// <summary>
	/// Loads the clip Buff/&lt;magic&gt; through UpdateSystem, places the animation at info.x,
	/// info.y with info.scaleFactor, mirrors x when reverse is 1, then enables it and plays the
	/// clip by its magic name.
	/// </summary>
	private IEnumerator PlayHeroSkillRoutine(int skillId, SpriteAnimation animation, Vector3 refScale)
	{
		Debug.Log("PlayHeroSkillRoutine!!");
		HeroSkillInfo info = _System.dateBase.heroSkill[skillId];
		float useTime = info.time / 1000f;
		string magicName = info.magic;
		
		string loadPath = "Buff/" + magicName;
		// The clip is read only after the load coroutine completes.
		yield return StartCoroutine(UpdateSystem.Load(loadPath, true));
		EasyMotion2D.SpriteAnimationClip clip = UpdateSystem.GetLoadResult(loadPath) as EasyMotion2D.SpriteAnimationClip;
		
		if(info.reverse == 1)
		{
			animation.transform.localScale = new Vector3(refScale.x * -1, refScale.y, refScale.z);
		}
		
		Vector3 position = new Vector3(info.x, info.y, 0f);
		animation.transform.localPosition = position;
		animation.GetComponent<SpriteRenderer>().scaleFactor = info.scaleFactor;
		animation.enabled = true;
		animation.GetComponent<SpriteRenderer>().enabled = true;
		
		animation.AddClip(clip);
		animation.Play(magicName);
	}
	
	//剝解SFS封包闕息
	public CSkill.ElementAttack SetAttackElement(SFSObject _att)
	{
		CSkill.ElementAttack _Att = new CSkill.ElementAttack();		
		_Att.site = _att.GetBool("site");		
		_Att.pos = _att.GetInt("pos");			
		_Att.fight = _att.GetDouble("fight");	
		_Att.tpos = _att.GetInt("tpos");	
		_Att.tfight = _att.GetDouble("tfight");
		_Att.damage = _att.GetInt("damage");
		_Att.result = _att.GetInt("result");
		_Att.selfHp = _att.GetInt ("selfHp");			
		return _Att;
	}
	
	/// <summary>
	/// Unpacks a type 2 action into three groups (damage per target, extra gains on the caster's
	/// side and buff entries); the name key fills skillName.
	/// </summary>
	public CSkill.ElementSkill1Attack SetElementSkill1Attack(SFSObject _att)
	{
		CSkill.ElementSkill1Attack _SkillATT = new CSkill.ElementSkill1Attack();
		_SkillATT.site = _att.GetBool("site");
		_SkillATT.pos = _att.GetInt ("pos");
		_SkillATT.fight = _att.GetDouble("fight");
		
		_SkillATT.scope = _att.GetInt("scope");
		_SkillATT.target = _att.GetInt("target");
		_SkillATT.skillName = _att.GetUtfString("name");
		_SkillATT.skillId = _att.GetInt ("skillId");
		
		_SkillATT.damage.tpos 		= _att.GetIntArray("tpos");
		_SkillATT.damage.damage 	= _att.GetIntArray("damage");
		_SkillATT.damage.result 	= _att.GetIntArray("result");
		_SkillATT.damage.tfight 	= _att.GetDoubleArray("tfight");
		
		_SkillATT.extra.ourhitpos = _att.GetIntArray("ourhitpos");
		_SkillATT.extra.ouraddhit = _att.GetIntArray("ouraddhit");
		_SkillATT.extra.ourfightpos = _att.GetIntArray("ourfightpos");
		_SkillATT.extra.ouraddfight = _att.GetDoubleArray("ouraddfight");
		
		_SkillATT.buff.buffid 		= _att.GetIntArray("buffid");
		_SkillATT.buff.buffsite 	= _att.GetBoolArray("buffsite");
		_SkillATT.buff.buffpos 		= _att.GetIntArray("buffpos");
		_SkillATT.buff.buffopt 		= _att.GetIntArray("buffopt");
		_SkillATT.buff.buffvalue 	= _att.GetIntArray("buffvalue");
		
		return _SkillATT;
	}
	
	/// <summary>
	/// Unpacks a type 3 action; each element of its bufflogs array becomes one BuffType, in order.
	/// </summary>
	public List<CSkill.BuffType> SetBuffType(SFSObject _att)
	{
		List<CSkill.BuffType> _buffList = new List<CSkill.BuffType>() ;
		ISFSArray _isfsa = _att.GetSFSArray("bufflogs");
		foreach(SFSObject obj in (IEnumerable)_isfsa)
		{
			CSkill.BuffType _buffType = new CSkill.BuffType();
			_buffType.opt		= obj.GetInt("opt");
			_buffType.buffid	= obj.GetInt("buffid");
			_buffType.pos		= obj.GetInt("pos");
			_buffType.site		= obj.GetBool("site");
			_buffType.value		= obj.GetInt("value");
			_buffType.result	= obj.GetInt("result");
			_buffList.Add(_buffType) ;
		}
		return _buffList;
	}
	
	/// <summary>
	/// Unpacks a type 4 action; unlike type 2 it carries no caster pos, scope, target or extra
	/// data.
	/// </summary>
	public CSkill.HeroSkillAttack SetHeroSkillAttack(SFSObject _att)
	{
		CSkill.HeroSkillAttack _HeroSkillATT = new CSkill.HeroSkillAttack();
		_HeroSkillATT.skillId =_att.GetInt("skillId");
		_HeroSkillATT.site = _att.GetBool("site");
		_HeroSkillATT.damage.tpos = _att.GetIntArray("tpos");
		_HeroSkillATT.damage.damage = _att.GetIntArray("damage");
		_HeroSkillATT.damage.result = _att.GetIntArray("result");
		_HeroSkillATT.damage.tfight = _att.GetDoubleArray("tfight");
		Debug.Log ("result is " + _HeroSkillATT.damage.result.Length);
		_HeroSkillATT.buff.buffid = _att.GetIntArray("buffid");
		_HeroSkillATT.buff.buffsite = _att.GetBoolArray("buffsite");
		_HeroSkillATT.buff.buffpos = _att.GetIntArray("buffpos");
		_HeroSkillATT.buff.buffopt = _att.GetIntArray("buffopt");
		_HeroSkillATT.buff.buffvalue = _att.GetIntArray("buffvalue");
		return _HeroSkillATT;
	}
	
	//設置攻擊方與防撞者
	
	private Transform GetSkillUseder(bool _isAtk, int atkPos)
	{
		if(_isAtk)
		{			
			return transform.FindChild("Player").FindChild(atkPos.ToString());
		}
		else
		{
			return transform.FindChild("Enemy").FindChild(atkPos.ToString());
		}		
	}
	
	/// <summary>
	/// Builds the target list from damage positions, or from buff positions when there are none.
	/// target 1 means the caster's own side and 2 the opposite side, so for an Enemy caster 1 looks
	/// under Enemy. Other target values give an empty list. Unlike GetTargetList, missing children
	/// are added as null.
	/// </summary>
	private List<Transform> GetDefender(int targer, bool _isAtk, CSkill.ElementSkill1Attack _skill)
	{		
		List<Transform> DefenderList = new List<Transform>();
		System.Collections.ArrayList targerList = new System.Collections.ArrayList();
		int listCount = 0;
		
		if(_skill.damage.tpos.Length > 0)
		{
			listCount = _skill.damage.tpos.Length;
			for(int i = 0; i < listCount; i++)
			{
				targerList.Add(_skill.damage.tpos[i]);
			}
		}
		else if(_skill.buff.buffpos.Length > 0)
		{
			listCount = _skill.buff.buffpos.Length;
			for(int i = 0; i < listCount; i++)
			{
				targerList.Add(_skill.buff.buffpos[i]);
			}
		}
		
		if(_isAtk)
		{
			if(targer == 1)
			{				
				for(int i = 0; i < targerList.Count; i ++ )
				{
					DefenderList.Add(transform.FindChild("Player").FindChild(targerList[i].ToString()));
				}
			}
			else if(targer == 2)
			{
				for(int i = 0; i < targerList.Count; i ++ )
				{
					DefenderList.Add(transform.FindChild("Enemy").FindChild(targerList[i].ToString()));
				}
			}
		}
		else
		{
			if(targer == 2)
			{
				for(int i = 0; i < targerList.Count; i ++ )
				{
					DefenderList.Add(transform.FindChild("Player").FindChild(targerList[i].ToString()));
				}
			}	
			else if(targer == 1)
			{
				for(int i = 0; i < targerList.Count; i ++ )
				{
					DefenderList.Add(transform.FindChild("Enemy").FindChild(targerList[i].ToString()));
				}
			}	
		}	
		return DefenderList;
	}
	
	/// <summary>
	/// Collects the Role transforms of the caster's own-side units listed in ourPos, or in ourFight
	/// when ourPos is null or empty, and clears each one's resultType.
	/// </summary>
	private List<Transform> GetAtkType(bool _isAtk, int[] ourPos, int[] ourFight,int _targer)
	{
		List<Transform> atkertypeList = new List<Transform>();	
		
		if(_isAtk)
		{
			if(ourPos != null && ourPos.Length > 0)
			{
				for(int i = 0; i < ourPos.Length; i ++)
				{
					Transform atkTran = transform.FindChild("Player")
						.FindChild(ourPos[i].ToString()).FindChild("Role");
					
					atkTran.GetComponent<MyBattlerCharantBeHaviour>().resultType = string.Empty;
					
					atkertypeList.Add(atkTran);
				}
			}
			else if(ourFight != null && ourFight.Length > 0)
			{
				for(int i = 0 ; i < ourFight.Length; i ++)
				{
					Transform atkTran = transform.FindChild("Player")
						.FindChild(ourFight[i].ToString()).FindChild("Role");
					
					Debug.Log(atkTran.parent.name);
					
					atkTran.GetComponent<MyBattlerCharantBeHaviour>().resultType = string.Empty;
					
					atkertypeList.Add(atkTran);
				}
			}			
		}
		else
		{
			if(ourPos != null && ourPos.Length > 0)
			{
				for(int i = 0; i < ourPos.Length; i ++)
				{
					Transform atkTran = transform.FindChild("Enemy")
						.FindChild(ourPos[i].ToString()).FindChild("Role");
					
					atkTran.GetComponent<MyBattlerCharantBeHaviour>().resultType = string.Empty;
					
					atkertypeList.Add(atkTran);
				}
			}
			else if(ourFight != null && ourFight.Length > 0)
			{
				for(int i = 0 ; i < ourFight.Length; i ++)
				{
					Transform atkTran = transform.FindChild("Enemy")
						.FindChild(ourFight[i].ToString()).FindChild("Role");
					
					atkTran.GetComponent<MyBattlerCharantBeHaviour>().resultType = string.Empty;
					
					atkertypeList.Add(atkTran);
				}
			}	
		}		
		return atkertypeList;
	}
	
	//回傳的技能施放者{未除去組合部分}
	private Transform GetTranRole(Transform _tran)
	{
		return _tran.FindChild("Role");
	}
	//回傳技能攻擊者{包含物理血量顯示資料}
	private List <MyBattlerCharantBeHaviour.AttackToTarget> GetDefenderClass(List<Transform> defender, 
	                                                   CSkill.CDamage _damge, Vector3 pos, bool _site, 
	                                                   int _scope, Transform atker_, 
	                                                   CSkill.ElementSkill1Attack _atk)
	{
		List <MyBattlerCharantBeHaviour.AttackToTarget> att_list = new List<MyBattlerCharantBeHaviour.AttackToTarget>() ;
		
		if(defender.Count > 0)
		{
			if(_damge.tpos.Length > 0)
			{
				for(int i = 0 ; i < _damge.result.Length ; i++)
				{
					Transform _asd = defender[i].FindChild("Role");
					
					MyBattlerCharantBeHaviour Mdefer = 
						_asd.GetComponent<MyBattlerCharantBeHaviour>();
					
					string _type = string.Empty;
					
					switch(_damge.result[i])
					{
					case 0:
						break;
					case 1:
						_type = "M";
						break;
					case 2:
						_type = "C";
						break;
					case 10:
						_type = "D";
						break;
					case 12:
						_type = "CD";
						break;		
					case 11:
						break;					
					}
					Mdefer.Messagefight = _damge.tfight[i];
					Mdefer.MessageBlood = - (_damge.damage[i] );
					Mdefer.resultType = _type	;
					
					MyBattlerCharantBeHaviour.AttackToTarget successToTarget = 
						new MyBattlerCharantBeHaviour.AttackToTarget(
						Mdefer, pos, _site);
					
					att_list.Add (successToTarget);
					
					// For scope 2 the hits are scheduled here, delayed by the caster's skill time
					// in seconds divided by ratio (1500 ms at ratio 1.5 gives 1 s). M results skip
					// PlayHit but still get SetSkillDamage.
					if(_scope == 2)
					{
						int id1 = atker_.GetComponent<MyBattlerCharantBeHaviour>().id;
						int skillID = atker_.GetComponent<MyBattlerCharantBeHaviour>().GetSkillID(id1);
						float wait_time = _System.dateBase.skillInfo[skillID].time
							/ 1000f;
						wait_time /= _System.battle.playTimeScale.ratio;
						if(_type == "M")
						{ _type= string.Empty; }
						else
							StartCoroutine(Mdefer.PlayHit(wait_time));
						// A damage of -1 falls back to tfight as the shown value.
						double _fight = _damge.damage[i];
						if(_fight == -1)
							_fight = _damge.tfight[i];
						StartCoroutine(Mdefer.SetSkillDamage(true, -(int)_fight, wait_time, _type));
						//技能的類型
						StartCoroutine(Mdefer.SetGroupInjury( skillID, skillType.other));
					}					
				}
			}
			else
			{
				for(int i = 0 ; i < defender.Count ; i++)
				{
					Transform _asd = defender[i].FindChild("Role");
					MyBattlerCharantBeHaviour Mdefer = 
						_asd.GetComponent<MyBattlerCharantBeHaviour>();	
					Mdefer.resultType = string.Empty;
				}	
			}
		}
		return att_list;
	}
	
	//獲取被buff的武將家位
	private List<Transform>GetBuffTran(CSkill.CreateBuff _buff)
	{
		List<Transform> trList = new List<Transform>();
		if(_buff.buffsite != null && _buff.buffpos != null)
		{
			for(int i = 0 ; i < _buff.buffsite.Length ; i ++)
			{
				if(!_buff.buffsite[i])
				{
					trList.Add(transform.FindChild("Enemy").FindChild(_buff.buffpos[i].ToString()));
				}
				else
				{
					trList.Add(transform.FindChild("Player").FindChild(_buff.buffpos[i].ToString()));
				}
			}
		}
		return trList;
	}
	
	private void SetSkillName(MyBattlerCharantBeHaviour Am, bool _site,string _skillname)
	{
		string skName = _skillname;
		Am.ShowUsedSkillName(skName, !_site);
	}
	
	//現在還只有在播法術發動時才有武種種類
	private void SetAtkType(List<Transform> atkerType, int[] ouraddhit, double[] ouraddfight, bool _site, Transform atker_, int atk_skillid = -1, bool showDamageMagic = false)
	{
		int id = atker_.GetComponent<MyBattlerCharantBeHaviour>().id;
		int skillID = atker_.GetComponent<MyBattlerCharantBeHaviour>().GetSkillID(id);
		for(int i = 0; i < atkerType.Count; i ++)
		{
			float wait_time = _System.dateBase.skillInfo[skillID].time / 1000f ;
			wait_time /= _System.battle.playTimeScale.ratio;
			MyBattlerCharantBeHaviour Matktype = atkerType[i].GetComponent<MyBattlerCharantBeHaviour>();			
			
			if(ouraddhit.Length > 0)
			{
				if(atk_skillid != -1 && _System.dateBase.skillInfo.ContainsKey(atk_skillid))
				{
					SkillInfo nextSkillInfo = _System.dateBase.skillInfo[atk_skillid];
					if(nextSkillInfo.Obj2 == 2)
					{
						float simTime = nextSkillInfo.speed2 / 1000f;
						simTime /= _System.battle.playTimeScale.ratio;
						StartCoroutine(WaitPlaySkill(Matktype, nextSkillInfo.modName2, simTime));
						wait_time += simTime;
					}
				}
				
				// The gain fires 0.8/ratio before the delay ends. With time 2000, ratio 2 and an
				// Obj2 skill of speed2 1000, the delay is 1 + 0.5 = 1.5 s and the gain fires at
				// 1.1 s.
				float waitValue = 0.8f / _System.battle.playTimeScale.ratio;
				StartCoroutine(Matktype.SetSkillGain(!_site, ouraddhit[i], wait_time - waitValue));	
			}
			
			if(ouraddfight.Length > 0)
			{
				// This continue also skips the self-injury step below for that unit.
				if(i >= ouraddfight.Length)
				{
					continue;
				}
				if(atk_skillid != -1 && _System.dateBase.skillInfo.ContainsKey(atk_skillid))
				{
					Debug.Log (atk_skillid);
					SkillInfo nextSkillInfo = _System.dateBase.skillInfo[atk_skillid];
					if(nextSkillInfo.Obj2 == 2)
					{
						float simTime = nextSkillInfo.speed2 / 1000f;
						simTime /= _System.battle.playTimeScale.ratio;
						if(Matktype != null)
							StartCoroutine(WaitPlaySkill(Matktype, nextSkillInfo.modName2, 0f));
						wait_time += simTime;
					}
				}
				
				
				float waitValue = 0.8f / _System.battle.playTimeScale.ratio;
				Debug.Log(i + "___" +  ouraddfight);
				// The fight value is shown at once, with no delay.
				StartCoroutine(WaitWarmNum(Matktype, !_site, ouraddfight[i], skillID, 0f));
			}
			
			if(!showDamageMagic)
			{
				if(ouraddhit.Length <= 0 || ouraddhit[i] >= 0)
				{
					StartCoroutine(Matktype.SetGroupInjury(skillID, skillType.itself));
				}
			}
		}
	}
	
	/// <summary>
	/// Plays skillname on mod after time seconds, skipping it if mod has been destroyed by then.
	/// </summary>
	private IEnumerator WaitPlaySkill(MyBattlerCharantBeHaviour mod, string skillname, float time)
	{
		yield return new WaitForSeconds(time);
		if(mod != null)
			StartCoroutine(mod.Play_Other_Skill(skillname));
	}
	
	private IEnumerator WaitWarmNum(MyBattlerCharantBeHaviour mod, bool site, double num, int skillId, float time)
	{
		yield return new WaitForSeconds(time);
		StartCoroutine(mod.SetSkillBlue(site, num, skillId, 0));
	}
	
	/// <summary>
	/// Applies buffopt per defender by index, so buffopt, buffid and result must cover
	/// defender.Count. Skill 37 adds the buff only for results 0 or 2, always plays the group
	/// injury, and for result 1 marks M with a zero SetSkillDamage. Other skills add the buff when
	/// result is missing, 0 or 2.
	/// </summary>
	private void SetBuff(CSkill.CreateBuff buff, List<Transform> defender, int[] result, int atkSkillID)
	{
		for(int i = 0 ; i < defender.Count ; i ++)
		{
			Buff b = defender[i].FindChild("RoleEffect").GetComponent<Buff>();
			MyBattlerCharantBeHaviour m = defender[i].FindChild("Role").
				GetComponent<MyBattlerCharantBeHaviour>();
			
			switch(buff.buffopt[i])
			{
			case 1://update buff
				Debug.Log("buff--觸發");		
				break;
			case 2://Delete buff
				b.DeleteBuff(buff.buffid[i]);
				break;
			case 3://Init buff
				if(atkSkillID == 37)
				{
					//這的初始值
					if(result[i] == 0 || result[i] == 2)
					{
						StartCoroutine(b.AddBuffType(buff.buffid[i]));	
					}
					StartCoroutine(m.SetGroupInjury(atkSkillID, skillType.other));		
					if(result[i] == 1)
					{
						m.resultType = "M";
						StartCoroutine(m.SetSkillDamage(false, 0, 0f, string.Empty));
					}
				}
				else
				{
					if(result == null || result.Length == 0 || result[i] == 0 || result[i] == 2)
						StartCoroutine(b.AddBuffType(buff.buffid[i])); 	
				}			
				break;
			case 4://閃避
				// The resist time is skill time / (1000 × fight_speed / 1.5); 1500 ms at speed 1.5
				// gives 1.5 s.
				m.Resist(_System.dateBase.skillInfo[atkSkillID].time/(1000f * _System.battle.fight_speed / 1.5f), m.isplayer);
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows the skill-name banner for 1.2 seconds. It plays the skill sound and instantiates the
	/// normal or other-language prefab. For non-player casters it flips the inner panel and pins
	/// the black bar's tween at z -20. It then sets the hero picture and skill name, waits,
	/// destroys the banner and frees its generated resources.
	/// </summary>
	private IEnumerator battle_text_show(MyBattlerCharantBeHaviour man, string skill_name)
	{		
		_System.music_manager.Play_effect(music_name.skillplay,1);
		
		string Path = "BattleSkillShow/skill_show";
		if(!_System.LanguageNomalType)
		{
			Path = "BattleSkillShow/skill_show_other";
		}
		
		GameObject o = Resources.Load<GameObject>(Path);
		
		GameObject _o = Instantiate(o.gameObject) as GameObject;
		// The banner is placed in the UI manager's space, then reparented under battlerUI; setting
		// parent keeps that world placement.
		_o.transform.parent = UISystemManager.uiManager.transform;
		_o.transform.localPosition = new Vector3(0,0,-10);
		_o.transform.localScale = new Vector3(1,1,1);
		_o.transform.parent = UISystemManager.uiManager.battlerUI.transform;
		
		Quaternion pos = new Quaternion(0,180,0,0);
		bool _face = true;
		
		Transform _tran = _o.transform.FindChild("skill_show");
	    if(!man.isplayer)
		{
			_tran.localRotation = pos;
			TweenPosition black_tw = _tran.FindChild("black").GetComponent<TweenPosition>();
			black_tw.from.z = -20;
			black_tw.to.z = -20;
			_face = false;
		}
		o = null;

		if (_o == null) yield break;

		UITexture uit = _tran.FindChild("Texture").GetComponent<UITexture>();

		Battle_skill_show b_ss = _o.transform.GetComponent<Battle_skill_show>();
		
		b_ss._face = _face;
		
		b_ss.find_texture(man.hero.id, _face, man.sex, man.typeHero, man.hero.quality); //換圖
		
		b_ss.set_skill_name(skill_name); //設定技能名稱
		
		yield return new WaitForSeconds(1.2f);
		
		Destroy(_o);
		_o = null;
		
		Resources.UnloadAsset(o);
		// 須釋放動態產生的texture，否則會造成記憶體大量保佔
		b_ss.DestroyResource();
	}
	
	/// <summary>
	/// Follows the same banner flow with the hero-skill prefab. For the defending side it mirrors
	/// the inner skill_show and the fire ui on x, and the picture comes from heroSkill[godHeroId].
	/// </summary>
	private IEnumerator ShowHeroSkillFilm(int godHeroId, HeroSkillInfo skillInfo, bool isAttacker)
	{
		_System.music_manager.Play_effect(music_name.godskill, 1f);
		
		string Path = "BattleSkillShow/godskill_show";
		if(!_System.LanguageNomalType)
		{
			Path = "BattleSkillShow/godskill_show_other";
		}
		
		GameObject o = Resources.Load<GameObject>(Path);
		
		GameObject _o = Instantiate(o.gameObject) as GameObject;
		Transform _tran = _o.transform;
		_tran.parent = UISystemManager.uiManager.transform;
		_tran.localPosition = new Vector3(0,0,-10);
		_tran.localScale = new Vector3(1,1,1);
		_tran.parent = UISystemManager.uiManager.battlerUI.transform;
		
		Quaternion pos = new Quaternion(0,180,0,0);
		
		_tran = _o.transform.FindChild("skill_show").FindChild("skill_show");
	    if(!isAttacker)
		{
			float _x = _tran.localScale.x;
			_tran.localScale = new Vector3(_x * -1, _x, _x);
			
			Transform tran_fire = _o.transform.FindChild("fire").FindChild("ui");
			tran_fire.localScale = new Vector3(tran_fire.localScale.x * -1, tran_fire.localScale.y, 1);
		}
		o = null;

		if (_o == null) yield break;

		UITexture uit = _tran.FindChild("Texture").GetComponent<UITexture>();

		Battle_skill_show b_ss = _o.transform.GetComponent<Battle_skill_show>();
		
		string picName = _System.dateBase.heroSkill[godHeroId].picture;		
		b_ss.SetPicture(picName);
		
		b_ss.Set_godskill_name(skillInfo.name); //設定技能名稱

		yield return new WaitForSeconds(1.2f);
		
		Destroy(_o);
		_o = null;
		
		Resources.UnloadAsset(o);
		// 須釋放動態產生的texture以及clip等，否則會造成記憶體大量保佔
		b_ss.DestroyResource();
	}
	
	/// <summary>
	/// Aborts playback: empties the action list, stops every coroutine on this component, including
	/// a pending SetNextAction and projectile moves, and destroys direct children whose name
	/// contains Effect.
	/// </summary>
	public void Clear()
	{
		if(BattleList != null)
			BattleList.Clear();
		StopAllCoroutines();
		for(int i = 0; i < transform.childCount; i++)
		{
			if(transform.GetChild(i).name.Contains("Effect"))
			{
				// Destroy takes effect at the end of the frame, so childCount and the indexes stay
				// stable during this loop.
				Destroy(transform.GetChild(i).gameObject);
			}
		}
	}
}
