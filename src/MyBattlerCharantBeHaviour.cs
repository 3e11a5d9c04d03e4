using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// The fighter component on a role model's "Role" child. It keeps the fighter's battle values
/// (hero, blood, morale), plays the state clips listed in charactDate, and shows damage, heal and
/// morale numbers under damageMessage while StartBattart replays the server's battle report.
/// </summary>
public class MyBattlerCharantBeHaviour : MonoBehaviour
{
	const string IdleState = "Idle";
	const string AttackState = "Attack";
	const string MagicState = "Magic1";
	const string HitState = "Hit";
	const string DieState = "Die";
	/// <summary>
	/// Morale at which the morale bar lights up (the fighter can use its skill).
	/// </summary>
	const double FullMorale = 100;
	const double MaxMorale = 150;

	[System.Serializable]
	public class CharacterData
	{
		public Appearance appearance = new Appearance();

		/// <summary>
		/// Registers every state clip on anim under its state name.
		/// </summary>
		public void ApplyCharacterData(SpriteAnimation anim)
		{
			foreach (GameCharactAminInfo info in appearance.stateAnimtions)
			{
				if (info != null && info.clip != null)
					anim.AddClip(info.clip, info.stateName);
			}
		}
	}

	[System.Serializable]
	public class Appearance
	{
		public GameCharactAminInfo[] stateAnimtions = new GameCharactAminInfo[0];
	}

	/// <summary>
	/// A hit that the attacker lands: the target fighter, the attacker's position and its side
	/// (true = player side).
	/// </summary>
	public class AttackToTarget
	{
		public MyBattlerCharantBeHaviour target;
		public Vector3 pos;
		public bool site;

		public AttackToTarget(MyBattlerCharantBeHaviour _target, Vector3 _pos, bool _site)
		{
			target = _target;
			pos = _pos;
			site = _site;
		}
	}

	/// <summary>
	/// Fighters of the current battle; show models (IsShowRole) are not listed.
	/// </summary>
	public static List<MyBattlerCharantBeHaviour> characters = new List<MyBattlerCharantBeHaviour>();
	/// <summary>
	/// The fighter the last plain attack was aimed at.
	/// </summary>
	public static MyBattlerCharantBeHaviour Target;

	public CharacterData charactDate = new CharacterData();

	public MyActionInfo.CAppearancesRoleInfo hero;
	public int id;
	public bool isplayer;
	public int typeHero;
	public int sex;
	/// <summary>
	/// 1 short attack, 2 far attack, 3 magic attack.
	/// </summary>
	public int Atk_Type;
	public int weaponQuality;
	public long curBlood;
	public double curfight;
	/// <summary>
	/// Morale and blood change of the action being played, set by StartBattart before the hit.
	/// </summary>
	public double Messagefight;
	public int MessageBlood;
	/// <summary>
	/// Result label of the action being played: "M" miss, "C" critical, "D" double, "CD".
	/// </summary>
	public string resultType = string.Empty;
	/// <summary>
	/// The battle UI node the numbers of this fighter are shown under.
	/// </summary>
	public Transform damageMessage;
	public bool IsShowRole;
	public bool isBoss;
	/// <summary>
	/// Set with MessageBlood for a hero ultimate, whose hit shows its own damage in PlayHit.
	/// </summary>
	public bool isGodSkill;
	public bool isGodAttackerSite;

	Buff buff;
	bool dead;
	int playSerial;

	void Awake()
	{
		SpriteAnimation anim = GetComponent<SpriteAnimation>();
		if (anim != null)
		{
			charactDate.ApplyCharacterData(anim);
			PlayState(IdleState);
		}
	}

	void Start()
	{
		if (!IsShowRole && !characters.Contains(this))
			characters.Add(this);
	}

	void OnDestroy()
	{
		characters.Remove(this);
		if (Target == this)
			Target = null;
	}

	BattlerManager.TimeScale timeScale
	{
		get { return _System.battle.playTimeScale; }
	}

	#region animation
	bool HasState(string state)
	{
		foreach (GameCharactAminInfo info in charactDate.appearance.stateAnimtions)
		{
			if (info != null && info.stateName == state)
				return true;
		}
		return false;
	}

	bool PlayState(string state)
	{
		SpriteAnimation anim = GetComponent<SpriteAnimation>();
		if (anim == null || !HasState(state))
			return false;
		anim.Play(state);
		return true;
	}

	/// <summary>
	/// Plays an action state and goes back to Idle after keep seconds, unless another action or
	/// death came in between.
	/// </summary>
	void PlayAction(string state, float keep)
	{
		if (dead || !PlayState(state))
			return;
		playSerial++;
		StartCoroutine(BackToIdle(playSerial, keep));
	}

	IEnumerator BackToIdle(int serial, float keep)
	{
		yield return new WaitForSeconds(keep);
		if (serial == playSerial && !dead)
			PlayState(IdleState);
	}

	float ActionKeepTime
	{
		get { return IsShowRole ? 1f : timeScale.actionWaitTime; }
	}

	public void PlayAttack()
	{
		PlayAction(AttackState, ActionKeepTime);
	}

	public void PlayMagic()
	{
		PlayAction(MagicState, ActionKeepTime);
	}

	public void PlayIdle()
	{
		playSerial++;
		PlayState(IdleState);
	}
	#endregion

	#region numbers, blood and morale
	/// <summary>
	/// Shows text over this fighter under damageMessage for textKeepTime.
	/// </summary>
	void ShowText(string text)
	{
		if (damageMessage == null || string.IsNullOrEmpty(text))
			return;
		GameObject go = new GameObject("num_" + (isplayer ? "P" : "E") + transform.parent.name);
		go.layer = damageMessage.gameObject.layer;
		go.transform.parent = damageMessage;
		go.transform.localScale = Vector3.one;
		Vector3 pos = transform.parent.localPosition;
		pos.y += 220;
		go.transform.localPosition = pos;
		go.AddComponent<UILabel>().text = text;
		StartCoroutine(RemoveText(go));
	}

	IEnumerator RemoveText(GameObject go)
	{
		yield return new WaitForSeconds(timeScale.textKeepTime);
		Destroy(go);
	}

	static string SignedNumber(double value)
	{
		return (value > 0 ? "+" : string.Empty) + value.ToString("F0");
	}

	/// <summary>
	/// Adds change to the blood, resizes the "Blood" bar beside the role (three times wider and
	/// 1.5 times taller for a boss) and lets the fighter fall at zero.
	/// </summary>
	void ApplyBlood(long change)
	{
		curBlood += change;
		if (curBlood < 0)
			curBlood = 0;
		if (hero.maxhies > 0 && curBlood > hero.maxhies)
			curBlood = hero.maxhies;
		Transform blood = transform.parent.FindChild("Blood");
		if (blood != null && hero.maxhies > 0)
		{
			float rate = curBlood / (float)hero.maxhies;
			blood.localScale = isBoss ? new Vector3(rate * 3, 1.5f, 1) : new Vector3(rate, 1, 1);
		}
		if (curBlood == 0 && !dead)
		{
			PlayState(DieState);
			dead = true;
		}
	}

	/// <summary>
	/// Adds add to the morale and lights the morale bar while it is full.
	/// </summary>
	public void SetBlue(int add)
	{
		curfight += add;
		if (curfight < 0)
			curfight = 0;
		if (curfight > MaxMorale)
			curfight = MaxMorale;
		if (buff == null)
			return;
		if (curfight >= FullMorale)
			buff.OpenArticleMorale();
		else
			buff.CloseArticleMorale();
	}

	public void SetBuffTransform(Buff _buff)
	{
		buff = _buff;
	}
	#endregion

	#region battle actions
	/// <summary>
	/// Skill of a hero id: 47/46 for the male/female main character (id 0), the monster table for
	/// PvE enemies, otherwise the role table.
	/// </summary>
	public int GetSkillID(int _id)
	{
		bool pveEnemy = !isplayer && StartBattart.pvType != 1 && StartBattart.pvType != 5;
		if (pveEnemy)
			return _System.dateBase.monster.ContainsKey(_id) ? _System.dateBase.monster[_id].skillID : 0;
		if (_id == 0)
			return typeHero == 1 ? 47 : 46;
		return _System.dateBase.roleInfo[_id].skillId;
	}

	/// <summary>
	/// A plain attack: attack motion, the missile time for far attacks, the hit with the target's
	/// damage and morale, then the next action of the report.
	/// </summary>
	public IEnumerator StartPlayAttack(AttackToTarget att)
	{
		MyBattlerCharantBeHaviour target = att.target;
		Target = target;
		curfight = Messagefight;
		SetBlue(0);
		PlayAttack();
		yield return new WaitForSeconds(timeScale.waitForAttackTime);
		if (Atk_Type == 2)
			yield return new WaitForSeconds(timeScale.farAttackTime);
		target.isGodSkill = false;
		if (target.resultType != "M")
			StartCoroutine(target.PlayHit(0));
		StartCoroutine(target.SetSkillDamage(true, target.MessageBlood, 0, target.resultType));
		StartBattart battle = _System.battle.battle;
		battle.StartCoroutine(battle.SetNextAction(timeScale.actionWaitTime));
	}

	/// <summary>
	/// A skill on a group of targets (scope 1): the caster's magic, then after the skill time the
	/// skill effect, hit and damage on each target; result 1 (miss) plays no hit.
	/// </summary>
	public IEnumerator StartPlayMagic(List<AttackToTarget> att, int[] result)
	{
		int skillID = GetSkillID(id);
		float skillTime = _System.dateBase.skillInfo[skillID].time / (1000f * timeScale.ratio);
		curfight = Messagefight;
		SetBlue(0);
		PlayMagic();
		yield return new WaitForSeconds(timeScale.singleSkillWaitTime);
		for (int i = 0; i < att.Count; i++)
		{
			MyBattlerCharantBeHaviour target = att[i].target;
			target.isGodSkill = false;
			StartCoroutine(target.SetGroupInjury(skillID, skillType.other));
			if (result == null || i >= result.Length || result[i] != 1)
				StartCoroutine(target.PlayHit(skillTime));
			StartCoroutine(target.SetSkillDamage(true, target.MessageBlood, skillTime, target.resultType));
		}
		StartBattart battle = _System.battle.battle;
		battle.StartCoroutine(battle.SetNextAction(skillTime + timeScale.actionWaitTime));
	}

	/// <summary>
	/// A skill on the whole side (scope 2). StartBattart schedules the hits itself; the caster
	/// plays its magic and the report goes on after the skill time.
	/// </summary>
	public void GroupSkill()
	{
		curfight = Messagefight;
		SetBlue(0);
		PlayMagic();
		float skillTime = _System.dateBase.skillInfo[GetSkillID(id)].time / (1000f * timeScale.ratio);
		StartBattart battle = _System.battle.battle;
		battle.StartCoroutine(battle.SetNextAction(skillTime + timeScale.actionWaitTime));
	}

	/// <summary>
	/// Hit motion after wait. A hero ultimate's hit (isGodSkill) also shows its damage.
	/// </summary>
	public IEnumerator PlayHit(float wait)
	{
		bool godSkill = isGodSkill;
		isGodSkill = false;
		yield return new WaitForSeconds(wait);
		PlayAction(HitState, timeScale.waitForPlayHitTime);
		if (godSkill)
			yield return StartCoroutine(SetSkillDamage(true, MessageBlood, 0, resultType));
	}

	/// <summary>
	/// After wait applies value to the blood and shows the result label with the number; with
	/// showNumber false, or a miss of 0, only the label (e.g. "M") is shown. The fighter's morale
	/// takes Messagefight.
	/// </summary>
	public IEnumerator SetSkillDamage(bool showNumber, int value, float wait, string type)
	{
		yield return new WaitForSeconds(wait);
		string label = string.IsNullOrEmpty(type) ? resultType : type;
		if (showNumber)
		{
			ApplyBlood(value);
			curfight = Messagefight;
			SetBlue(0);
			if (value != 0 || string.IsNullOrEmpty(label))
				label = (string.IsNullOrEmpty(label) ? string.Empty : label + " ") + "[ff2222]" + SignedNumber(value);
		}
		ShowText(label);
	}

	/// <summary>
	/// Blood gained or lost by a skill's side effect or a buff, shown after wait.
	/// </summary>
	public IEnumerator SetSkillGain(bool site, int value, float wait)
	{
		yield return new WaitForSeconds(wait);
		ApplyBlood(value);
		ShowText((value >= 0 ? "[00cc00]" : "[ff2222]") + SignedNumber(value));
	}

	/// <summary>
	/// Morale gained from a skill, shown after time seconds.
	/// </summary>
	public IEnumerator SetSkillBlue(bool site, double num, int skillId, int time)
	{
		yield return new WaitForSeconds(time);
		curfight += num;
		SetBlue(0);
		ShowText("[00aeef]" + SignedNumber(num));
	}

	/// <summary>
	/// Blood the attacker itself gains or loses with its attack (selfHp).
	/// </summary>
	public IEnumerator SetAttackBuffEffect(int selfHp)
	{
		yield return new WaitForSeconds(timeScale.attackEffectWaitTime);
		ApplyBlood(selfHp);
		ShowText((selfHp >= 0 ? "[00cc00]" : "[ff2222]") + SignedNumber(selfHp));
	}

	/// <summary>
	/// Plays the skill's effect (magic1 of the skill table) on this fighter.
	/// </summary>
	public IEnumerator SetGroupInjury(int skillID, skillType type)
	{
		if (buff == null || !_System.dateBase.skillInfo.ContainsKey(skillID))
			yield break;
		SkillInfo info = _System.dateBase.skillInfo[skillID];
		if (!string.IsNullOrEmpty(info.modName1))
			buff.OpenOtherEffects(info.modName1, type, info.chang1, info.pic);
	}

	/// <summary>
	/// Plays another skill effect (a skill's magic2) on this fighter.
	/// </summary>
	public IEnumerator Play_Other_Skill(string skillname)
	{
		if (buff != null && !string.IsNullOrEmpty(skillname))
			buff.OpenOtherEffects(skillname, skillType.itself, 1);
		yield break;
	}

	/// <summary>
	/// A dodge: after wait the fighter steps back (away from the other side) and shows "M".
	/// </summary>
	public void Resist(float wait, bool player)
	{
		StartCoroutine(ResistRoutine(wait, player));
	}

	IEnumerator ResistRoutine(float wait, bool player)
	{
		yield return new WaitForSeconds(wait);
		Transform unit = transform.parent;
		Vector3 back = new Vector3(player ? -30 : 30, 0, 0);
		unit.localPosition += back;
		ShowText("M");
		yield return new WaitForSeconds(timeScale.hitShowDamageTime);
		unit.localPosition -= back;
	}

	/// <summary>
	/// Shows the name of the skill being used over the fighter.
	/// </summary>
	public void ShowUsedSkillName(string skillName, bool face)
	{
		ShowText(skillName);
	}
	#endregion
}
