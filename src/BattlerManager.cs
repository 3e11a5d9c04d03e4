/*
 * Holds the battle scene's parts. It finds the action, battle and reward components on the child
 * named actionName and the show-role component on the child named showName, caching each on first
 * access. SetPlayBack replays a recorded battle by clearing and rebuilding the roles, applying
 * playTimeScale and then handing the playback data to the battle. Static PrepareData counters
 * report when roles, scene and buffs have loaded. saveTimeScale holds the base timings;
 * SpeedupTimeScale derives playTimeScale from it, and SetRoleTimeScale pushes the animation speed
 * onto each role and both hero-skill animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

public class BattlerManager : MonoBehaviour
{
	/// <summary>
	/// Null until ResetPrepareData runs, and CheckPrepareDataReady dereferences it.
	/// </summary>
	public static PrepareData g_prepareData=null;

	[SerializeField]
	MyActionInfo _actionInfo;
	//战报基接口
	[SerializeField]
	string actionName;
	[SerializeField]
	string showName;
	[SerializeField]
	StartBattart startBattle;
	[SerializeField]
	BattleReward _battleReward;
	[SerializeField]
	CShowRole _showRole;
	public MyActionInfo actionInfo
	{
		get
		{
			// A serialized reference takes priority; the child lookup runs only when none was
			// assigned. battle and battleReward search the same child.
			if(_actionInfo == null)
			{
				var t = transform.FindChild(actionName);
				_actionInfo = t.GetComponent<MyActionInfo>();
			}
			return _actionInfo;
		}
	}
	
	public StartBattart battle
	{
		get
		{
			if(startBattle == null)
			{
				var t = transform.FindChild(actionName);
				startBattle = t.GetComponent<StartBattart>();
			}
			return startBattle;
		}
	}
	
	public BattleReward battleReward
	{
		get
		{
			if(_battleReward == null)
			{
				var t = transform.FindChild(actionName);
				_battleReward = t.GetComponent<BattleReward>();
			}
			return _battleReward;
		}
	}
	
	public CShowRole showRole
	{
		get
		{
			if(_showRole == null)
			{
				var t = transform.FindChild(showName);
				_showRole = t.GetComponent<CShowRole>();
			}
			return _showRole;
		}
	}
	
	/// <summary>
	/// false gives a brief zoom: the camera drops 15 in y and its size shrinks by 15, then after
	/// 0.01 s a nested run with true returns it to the local origin at size 320.
	/// </summary>
	public IEnumerator SetCameraEff(bool isTrue)
	{
		var tf = transform.FindChild("Camera2D");
		var _camera = tf.GetComponent<Camera2D>();
		var _pos = tf.localPosition;
		if(isTrue)
		{
			tf.localPosition = Vector3.zero;
			_camera.orthographicSize = 320;
		}
		else
		{
			_pos.y -= 15;
			tf.position = _pos;
			_camera.orthographicSize -= 15;
			yield return new WaitForSeconds (0.01f);
			StartCoroutine(SetCameraEff(true));
		}
	}
	#region 播放录像
	public IEnumerator SetPlayBack(Transform _deleObj)
	{
	
		// The loading screen stays up through the whole rebuild. Roles must exist before
		// SetRoleTimeScale walks actionInfo.Role, and the battle starts only after both steps;
		// _deleObj is destroyed last.
		_System.netWorld.SetLoading(true,false);
		yield return actionInfo.ClearScenceRole();
		yield return new WaitForFixedUpdate();
		yield return StartCoroutine(actionInfo.InitBattleRoleInfo(_System.netWorld.GetAttackInfo(),_System.netWorld.GetDefendInfo()));
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return SetRoleTimeScale();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		battle.SetBattleInfo(_System.netWorld.GetBattlePlayback(),_System.netWorld.GetBattleRound());
		_System.netWorld.SetLoading(false,false);
		
		UISystemManager.uiManager.DestroyResources(_deleObj.gameObject);
	}


	public static void ResetPrepareData()
	{
		g_prepareData = new PrepareData();
	}

	/// <summary>
	/// Being ready needs a nonzero role target that is fully loaded, the scene flag set and at
	/// least the target number of buffs loaded. With targetRoleCount 0 it is never ready, while a
	/// buff target of 0 passes.
	/// </summary>
	public static bool CheckPrepareDataReady()
	{
		if ( g_prepareData.targetRoleCount == 0 || g_prepareData.loadRoleCount < g_prepareData.targetRoleCount)
		{
			return false;
		}
		if ( !g_prepareData.loadSceneEnd)
		{
			return false;
		}
		if ( g_prepareData.loadBuffCount < g_prepareData.targetBuffCount )
		{
			return false;
		}
		return true;
	}
	
	public class PrepareData
	{
		public int		targetRoleCount;
		public int		loadRoleCount;
		public int		targetBuffCount;
		public int		loadBuffCount;
		public bool		loadSceneEnd;
	}
	#endregion
	#region 
	// Battle Action Time;
	[System.Serializable]
	public class TimeScale
	{
		public float				ratio = 1.0f;
		public float				roleTimeScale;
		public float				waitForPlayHitTime;		//角色动作时间
		public float				farAttackTime;			//远程动作时间
		public float				waitForAttackTime;
		public float				actionWaitTime;
		public float				shortAttackMoveTime;
		public float				shortAttackMoveSpeed;
		public float				hitShowDamageTime;
		public float				textShowTimeSacle;
		public float				textKeepTime;
		public float				attackEffectWaitTime;
		public float				skillGainShowTextTime;
		public float				singleSkillWaitTime;
	}
		/// <summary>
		/// The last ratio passed to SpeedupTimeScale; 1.5 is only the starting value.
		/// </summary>
		public float fight_speed = 1.5f;
	
	public TimeScale			saveTimeScale;
	public TimeScale			playTimeScale;

	
	/// <summary>
	/// Always derives from saveTimeScale, so repeated calls don't compound. Durations are divided
	/// by ratio and speeds multiplied: ratio 2 turns waitForPlayHitTime 0.5 into 0.25,
	/// roleTimeScale 1 into 2 and shortAttackMoveSpeed 500 into 1000.
	/// </summary>
	public void SpeedupTimeScale(float ratio)
	{
		Debug.Log("[SpeedupTimeScale] " + ratio);
		fight_speed = ratio;
		TimeScale	tempScale = new TimeScale();
		// A new TimeScale starts with ratio 1, so this stores the ratio passed in.
		tempScale.ratio *= ratio;
		tempScale.roleTimeScale = saveTimeScale.roleTimeScale * ratio;
		tempScale.waitForPlayHitTime = saveTimeScale.waitForPlayHitTime / ratio;
		tempScale.farAttackTime = saveTimeScale.farAttackTime / ratio;
		tempScale.waitForAttackTime = saveTimeScale.waitForAttackTime / ratio;
		tempScale.actionWaitTime = saveTimeScale.actionWaitTime / ratio;
		tempScale.shortAttackMoveTime = saveTimeScale.shortAttackMoveTime / ratio;
		tempScale.hitShowDamageTime = saveTimeScale.hitShowDamageTime / ratio;
		tempScale.textShowTimeSacle = saveTimeScale.textShowTimeSacle / ratio;
		tempScale.textKeepTime = saveTimeScale.textKeepTime / ratio;
		tempScale.attackEffectWaitTime = saveTimeScale.attackEffectWaitTime / ratio;
		tempScale.skillGainShowTextTime = saveTimeScale.skillGainShowTextTime / ratio;
		tempScale.singleSkillWaitTime = saveTimeScale.singleSkillWaitTime / ratio;
		tempScale.shortAttackMoveSpeed = saveTimeScale.shortAttackMoveSpeed * ratio;
		playTimeScale = tempScale;
		SetRoleTimeScale();
	}

	/// <summary>
	/// Skips empty role slots. Buff effect animations follow the role speed when the RoleEffect
	/// child carries a Buff. SetPlayBack yields the result, which is always true.
	/// </summary>
	public bool SetRoleTimeScale()
	{
		for(int i = 0 ; i < actionInfo.Role.Length ; i++)
		{
			GameObject o = actionInfo.Role[i];
			if(o != null)
			{
				var t = (o.transform.FindChild("Role"));
				SpriteAnimation a = t.GetComponent<SpriteAnimation>();
				a.timeScale = playTimeScale.roleTimeScale;
				var etf = o.transform.FindChild("RoleEffect");
				if(etf != null)
				{
					var e = etf.GetComponent<Buff>();
					if(e != null)
					{
						e.Child_itselfBatttleEffect.GetComponent<SpriteAnimation>().timeScale = playTimeScale.roleTimeScale;
						e.Child_otherBattleEffect.GetComponent<SpriteAnimation>().timeScale = playTimeScale.roleTimeScale;
					}
					
				}
			}
		}
                      // Each hero-skill animation is the first child of HeroSkill on the player or
                      // enemy object of the StartBattart found on actionInfo's object.
                      var god = actionInfo.GetComponent<StartBattart>().playerObject.transform.FindChild("HeroSkill").GetChild(0);
                      god.GetComponent<SpriteAnimation>().timeScale = playTimeScale.roleTimeScale;
                      var de = actionInfo.GetComponent<StartBattart>().enemyObject.transform.FindChild("HeroSkill").GetChild(0);
                      de.GetComponent<SpriteAnimation>().timeScale = playTimeScale.roleTimeScale;
                      
		return true;
	}
	
	#endregion
	
	/// <summary>
	/// Base timings for normal speed.
	/// </summary>
	public void ResetTimeScale()
	{
		saveTimeScale = new TimeScale();
		saveTimeScale.ratio = 1.0f;
		saveTimeScale.roleTimeScale = 1.0f;
		saveTimeScale.waitForPlayHitTime = 0.5f;
		saveTimeScale.farAttackTime = 0.8f;
		saveTimeScale.waitForAttackTime = 0.4f;
		saveTimeScale.actionWaitTime = 1.0f;
		saveTimeScale.shortAttackMoveTime = 0.5f;
		saveTimeScale.hitShowDamageTime = 0.5f;
		saveTimeScale.textShowTimeSacle = 0.01f;
		saveTimeScale.textKeepTime = 1.0f;
		saveTimeScale.attackEffectWaitTime = 2.0f;
		saveTimeScale.skillGainShowTextTime = 0.3f;
		saveTimeScale.singleSkillWaitTime = 0.4f;
		saveTimeScale.shortAttackMoveSpeed = 500.0f;
		// TimeScale is a class, so both fields refer to the same object until SpeedupTimeScale
		// assigns a new one.
		playTimeScale = saveTimeScale;
	}
}
