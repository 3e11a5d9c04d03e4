/*
 * Swaps weapons, wings, halos, mount clips and awakened-weapon clips on EasyMotion2D sprite
 * characters. The loaders and the weapon setters first find the child "Role" under the given
 * transform and read the state animations held in its MyBattlerCharantBeHaviour data. They replace
 * the clips they edit with instantiated copies and point named subcomponents ("wing", "halo",
 * "WOLF" and the serialized weapons name) at new sprites or reference clips. The edited clips then
 * reach the SpriteAnimation either per state through RemoveClip and AddClip, or all at once
 * through Clear followed by ApplyCharacterData. The two coroutines load their own clips through
 * UpdateSystem, while the two synchronous setters take clips the caller has already loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using Sprite = EasyMotion2D.Sprite;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class WeaponsList : MonoBehaviour
{
	const string Tweapon0 = "WUQI1";
	const string Tweapon1 = "WUQI2";
	const string Tweapon2 = "WUQI3";


		/// <summary>
		/// Sprite group that GetWeaponsSprite searches; when null it is filled from the
		/// UI/WeaponSet prefab, and ClearResource sets it back to null so the next lookup reloads
		/// it.
		/// </summary>
		public SpriteGroup Group;
		public WeaponSet weaponSet;
	
		/// <summary>
		/// Exact subcomponent name that every weapon swap matches against, so it must equal the
		/// weapon part's name inside the character clips.
		/// </summary>
		[SerializeField]
		string weapons;

		/// <summary>
		/// Written by SetShowRoleWeapons from the weapon table entry; SetRoleWeapons keeps its own
		/// local of the same name instead.
		/// </summary>
		int type;

		MyBattlerCharantBeHaviour mBeHaviour;

		/// <summary>
		/// Only index 0 is ever written, holding the ModA sprite name of the chosen weapon entry.
		/// </summary>
		string[] weap=new string[2];
		
		Dictionary<string,string> weaponAm=new Dictionary<string, string> ();

		/// <summary>
		/// Clip copies built by GetSpriteAnimationClipGroup or GetSpriteAnimationClipIdle and
		/// played by ReMoveRoleShowClip; each loader clears it first, so results never pile up
		/// across calls.
		/// </summary>
		List<SpriteAnimationClip> list=new List<SpriteAnimationClip>(); 


		[SerializeField]
		string SetPath (string _path)
		{
				// Keeps everything from the first slash onward and wraps it, e.g. "X/Knight"
				// becomes "/Knight", then "HERO MOT/Knight", then "HERO MOT/Knight/MOTION"; a path
				// with no slash yields an empty string.
				if (_path.IndexOf ("/") == -1)
						return string.Empty;
				_path = _path.Remove (0, _path.IndexOf ("/"));
				_path = _path.Insert (0, "HERO MOT");
				_path = _path.Insert (_path.Length, "/MOTION");
				return _path;
		}

		/// <summary>
		/// Gets the weapon sprite whose name contains _name.
		/// </summary>
		/// <returns>The weapons sprite.</returns>
		/// <param name="_name">Name.</param>
		Sprite GetWeaponsSprite (string _name)
		{
	
				if(Group==null)
				{
						// The prefab's WeaponSet component supplies the group, and its reference
						// is kept in weaponSet until ClearResource drops it.
						GameObject obj=Resources.Load("UI/WeaponSet") as GameObject;
						weaponSet=obj.GetComponent<WeaponSet>();
						Group=weaponSet.weaponGroup;
				}
					
				// Matching is by substring and the first frame in array order wins, so a short
				// name can match a longer frame name that comes earlier; null means no frame
				// matched.
				for (int i = 0; i < Group.frames.Length; i++) {
						if (Group.frames [i].name.Contains (_name)) {

								return Group.frames [i];
						}
				}
				return null;

		}
		



		void GetSpriteAnimationClipGroup (string _path)
		{
				list.Clear ();
				// Loads every asset under the path and stores an instantiated copy of each,
				// renamed to the source name so clips can later be looked up by their asset name.
				Object[] objs = Resources.LoadAll (_path);
				for (int i = 0,imax=objs.Length; i < imax; i++) {
						SpriteAnimationClip g = Instantiate (objs [i]) as SpriteAnimationClip;
						g.name = objs [i].name;
						list.Add (g);
				}
				
		}

    //判斷翅膀是自己的還是別人的
    public IEnumerator SetShowRoleWing(Transform _role,bool other,string wing_name,string _path)
    {
        Transform role = _role.FindChild("Role");
        if (role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        MyBattlerCharantBeHaviour mBeHaviour = role.GetComponent<MyBattlerCharantBeHaviour>();
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        GameCharactAminInfo aim = new GameCharactAminInfo();
        int idleIndex = -1;

        GameCharactAminInfo[] roles = mBeHaviour.charactDate.appearance.stateAnimtions;

        // The loop does not stop at a match, so if several states are named "Idle" the last one is
        // the one edited.
        for (int i = 0; i < roles.Length; i++)
        {
            string name = roles[i].stateName;
            if (name == "Idle")
            {
                aim = roles[i];
                idleIndex = i;
            }
        }

        //讀取對應翅膀
        SpriteAnimationClip chib;
        if (!other)
        {
            // The local player's wing comes from GameDate.wingType minus one, cast to Wings_Type;
            // e.g. wingType 1 gives enum value 0, and that value's name (or its number if no
            // member has it) ends the path.
            string loadPath = string.Format("ChiBang/{0}", (Wings_Type)(GameDate.wingType - 1));
            // Yielding the nested coroutine waits for the load to finish before the result is
            // fetched by the same path.
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            chib = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
        }
        else
        {
            string loadPath = "ChiBang/" +wing_name;
            Debug.Log(loadPath);
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            chib = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
        }
        // Both exits happen before any clip is copied, so a failed load or a missing Idle state
        // leaves the character unchanged.
        if (chib == null)
        {
            yield break;
        }

        if (idleIndex < 0 || aim.clip == null)
        {
            yield break;
        }
        // The copy replaces the Idle entry in the character data as well as in the
        // SpriteAnimation, so later rebuilds from that data keep the wing.
        SpriteAnimationClip asss = Instantiate(aim.clip) as SpriteAnimationClip;
        asss.name = aim.clip.name;
        roles[idleIndex].clip = asss;
        for (int i = 0; i < asss.subComponents.Length; i++)
            {
                if (asss.subComponents[i].name == "wing")
                {
                    for (int j = 0; j < asss.subComponents[i].keyFrames.Length; j++)
                    {
                        // This edits this character's own copy of the Idle clip, so other
                        // characters sharing the Idle clip asset are left as they were.
                        asss.subComponents[i].keyFrames[j].refClip = chib;
                        asss.subComponents[i].layer = SpriteAnimationComponentLayer.ChibangMagic;
                    }
                }
            }
        SpriteAnimation anm = role.GetComponent<SpriteAnimation>();
        // Idle is removed and re-added under the same state name; it is restarted only when it was
        // playing before, because RemoveClip would otherwise leave it stopped.
        bool idlePlaying = anm.IsPlaying("Idle");
        anm.RemoveClip(roles[idleIndex].stateName);
        anm.AddClip(asss, roles[idleIndex].stateName);
        if (idlePlaying)
        {
            anm.Play("Idle");
        }
        mBeHaviour = null;
        yield break;
    }
    #region 怪物加特效
    //怪物為怪物加上特效，翅膀，光環等
    public IEnumerator SetMonsterEff(Transform _role, string wing_name, string _path,bool halo,string AwakeWeapon="")
    {
        Transform role = _role.FindChild("Role");
        if (role == null)
        {
            Debug.LogError("find role is null");
            yield break;
        }
        MyBattlerCharantBeHaviour mBeHaviour = role.GetComponent<MyBattlerCharantBeHaviour>();
        Debug.Log("mBeHaviour="+mBeHaviour);
        Debug.Log(_role.name);
        int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
        Debug.Log(_role.name + "__" + count);
        SpriteAnimationClip chib = null; ;
        //讀取對應翅膀
        if (wing_name!=string.Empty)
        {
            string loadPath = "ChiBang/" + wing_name;
            Debug.Log(loadPath);
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            chib = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            Debug.LogWarning(chib);
            // A wing that fails to load ends the whole coroutine, so the halo and awakened weapon
            // requested in the same call are not applied either.
            if (chib == null)
            {
                yield break;
            }
            Debug.Log(_role.name + "__" + count+"~~"+chib.name);
        }

        SpriteAnimationClip Halo = null;
        SpriteAnimationClip HaloMagic = null;
        // Two halo clips are loaded one after the other: AHalo for most states and AHaloMagic for
        // the Magic1 clip.
        if ( halo)
        {
            string loadPath = "Halo/halo/AHalo";
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            Halo = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            Debug.Log(Halo);

            loadPath = "Halo/halo/AHaloMagic";
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            HaloMagic = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            Debug.Log(Halo);
		}

		SpriteAnimationClip OrangeWq=null;
		if(AwakeWeapon!=string.Empty)
		{
			string loadPath="RareWeapon/"+AwakeWeapon;
			yield return StartCoroutine(UpdateSystem.Load(loadPath,false));
			OrangeWq=UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
			
		}



        // Every state clip is replaced by a copy before editing, so the effects stay on this
        // monster's copies only.
        for (int i = 0; i < count; i++)
        {

            SpriteAnimationClip a = Instantiate((mBeHaviour.charactDate.appearance.stateAnimtions[i].clip)) as SpriteAnimationClip;
            a.name = (mBeHaviour.charactDate.appearance.stateAnimtions[i].clip).name;

            mBeHaviour.charactDate.appearance.stateAnimtions[i].clip = a;
            SpriteAnimationClip clipHalo = Halo;

            // Here the choice goes by the clip's name, while the two weapon setters compare the
            // state name instead.
            if (a.name == "Magic1")
            {
                clipHalo = HaloMagic;
            }
            

            if (wing_name != string.Empty)
            {
                //設置翅膀
                for (int j = 0; j < a.subComponents.Length; j++)
                {
                    if (a.subComponents[j].name == "wing")
                    {
                        for (int k = 0; k < a.subComponents[j].keyFrames.Length; k++)
                        {
                            Debug.Log(chib);
                            a.subComponents[j].keyFrames[k].refClip = chib;
                            a.subComponents[j].layer = SpriteAnimationComponentLayer.ChibangMagic;
                        }
                        break;
                    }
                }
            }
                //加光環
                if (halo)
                {
                    for (int j = 0; j < a.subComponents.Length; j++)
                    {
                        if (a.subComponents[j].name == "halo")
                        {
                            // Only keyframe 0 of the first "halo" subcomponent gets the halo clip.
                            a.subComponents[j].keyFrames[0].refClip = clipHalo;
                            break;
                        }
                    }
                }
			//加橙色武器
			if(AwakeWeapon!=string.Empty)
			{
				for(int j=0;j<a.subComponents.Length;j++)
				{
					if(a.subComponents[j].name==weapons)
					{
							// The awakened weapon draws through refClip, so each matching weapon
							// subcomponent is hidden and only keyframes that held a sprite get the
							// clip; the renderer is cleared so previously built weapon sprites are
							// dropped.
							a.subComponents[j].visible = false;
						for(int k=0;k<a.subComponents[j].keyFrames.Length;k++)
						{
							if(a.subComponents[j].keyFrames[k].sprite!=null)
							{
									a.subComponents[j].keyFrames[k].refClip=OrangeWq;
							}
						}
							role.GetComponent<SpriteRenderer>().Clear();
					}
				}
			}
        }
        // Idle is stopped before Clear and restarted afterwards only when some effect was added;
        // Clear and ApplyCharacterData run in every case, rebuilding the animation from the edited
        // state data.
        if (chib != null ||halo ||AwakeWeapon!=string.Empty)
        {

            if (role.GetComponent<SpriteAnimation>().IsPlaying("Idle"))
            {
                role.GetComponent<SpriteAnimation>().Stop("Idle");
            }
        }
        role.GetComponent<SpriteAnimation>().Clear();
        
        mBeHaviour.charactDate.ApplyCharacterData(role.GetComponent<SpriteAnimation>());
        //重新開始Idle動作
        if (chib != null || halo  ||AwakeWeapon!=string.Empty)
        {

            if (!role.GetComponent<SpriteAnimation>().IsPlaying("Idle"))
            {
                role.GetComponent<SpriteAnimation>().Play("Idle");
            }
        }
            
        mBeHaviour = null;


        yield break;
    }
    #endregion

    #region 另一個玩家的次元
		public void SetShowRoleWeapons	(Transform _role ,string _weaponIndex,string _path,SpriteAnimationClip chib,SpriteAnimationClip Wolf,SpriteAnimationClip OrangeWeaponName=null ,	SpriteAnimationClip Halo=null,SpriteAnimationClip HaloMagic=null)
		{
				#region 卸武
				Transform role = _role.FindChild ("Role");
				if (role == null) {
						Debug.LogError ("find role is null");
						return;
				}
			MyBattlerCharantBeHaviour mBeHaviour=role.GetComponent<MyBattlerCharantBeHaviour>();
				int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
			{
				GameCharactAminInfo src = new GameCharactAminInfo ();

				GameCharactAminInfo[] charactDate = mBeHaviour.charactDate.appearance.stateAnimtions;

				SpriteAnimation anm=role.GetComponent<SpriteAnimation>();

				int index=0;
				// Only the Idle and Magic1 states are copied and edited here; every other state
				// keeps its original clip.
				for (int i =0,imax=charactDate.Length; i < imax; i++) {
					string name = charactDate [i].stateName;
					if (name == "Idle" || name == "Magic1") {
						src = charactDate [i];
						index=i;

						SpriteAnimationClip a = Instantiate (src.clip) as SpriteAnimationClip;
						a.name = src.clip.name;

						charactDate[index].clip=a;
						//找到武器資料
						if (_weaponIndex != null && _weaponIndex.Length > 0) {
							// An unknown weapon key returns at once, so states already handled
							// earlier in this loop stay swapped while the current copy is never
							// added and Idle is not replayed.
							if(!_System.dateBase.weaponinfo.ContainsKey(_weaponIndex))
							{
								Debug.LogError("武器出錯，檢查配置表"+_weaponIndex);
								return;
							}
							WeaponsInfo _weapons = _System.dateBase.weaponinfo [_weaponIndex];
							type = _weapons.type;
							weap [0] = _weapons.ModA;
							//一般武器
							Sprite _se = GetWeaponsSprite (weap [0]);
							
							// With no awakened weapon the normal weapon is drawn by replacing
							// sprites on keyframes that already show one; if GetWeaponsSprite
							// found nothing, those keyframes get null.
							if(OrangeWeaponName==null)
							{
								for (int j = 0,jmax=a.subComponents.Length; j <jmax; j++) {
									if (a.subComponents [j].name == weapons) {
										bool visible=false;
										for (int k = 0,kmax=a.subComponents[j].keyFrames.Length; k < kmax; k++) {
											if (a.subComponents [j].keyFrames [k].sprite != null) {
												a.subComponents [j].keyFrames [k].sprite = _se;												
											}
										}
									}
								}
							}
							else
							{
								Debug.Log("in");
								for(int j=0;j<a.subComponents.Length;j++)
								{
									if(a.subComponents[j].name==weapons)
									{
											a.subComponents[j].visible = false;
											for(int k=0;k<a.subComponents[j].keyFrames.Length;k++)
											{
												if(a.subComponents[j].keyFrames[k].sprite!=null)
												{
														a.subComponents[j].keyFrames[k].refClip=OrangeWeaponName;
												}
											}
											role.GetComponent<SpriteRenderer>().Clear();
										}
								}
							}
						}
						
							


						if(chib!=null)
						{
							//設置翅膀
							for (int j = 0,jmax=a.subComponents.Length; j < jmax; j++) {
								if (a.subComponents [j].name == "wing") {
									for (int k = 0,kmax=a.subComponents[j].keyFrames.Length; k < kmax; k++) {
										a.subComponents [j].keyFrames [k].refClip = chib;
										a.subComponents [j].layer = SpriteAnimationComponentLayer.ChibangMagic;
									}
									break;
								}
							}
						}

			
						//加光環
						if(Halo!=null)
						{
							SpriteAnimationClip clipHalo=Halo;
							// Here name is the state name, so the Magic1 state uses HaloMagic and
							// every other edited state uses Halo.
							if(name=="Magic1")
							{
								clipHalo=HaloMagic;
							}
							for(int j=0;j<a.subComponents.Length;j++)
							{
								if(a.subComponents[j].name=="halo")
								{
									// Unlike the other halo loops this one has no break, so every
									// subcomponent named "halo" gets the clip.
									a.subComponents[j].keyFrames[0].refClip=clipHalo;
								}
							}
						}

//加wolf
						if(Wolf!=null)
						{
							for(int j=0,jmax=a.subComponents.Length;j<jmax;j++)
							{
								if(a.subComponents[j].name=="WOLF")
								{
									for(int k=0;k<a.subComponents[j].keyFrames.Length;k++)
									{
										a.subComponents[j].keyFrames[k].refClip=Wolf;
									}
									break;
								}
							}
						}
			
						// Each edited clip replaces the live one under its state name right away,
						// instead of being rebuilt through ApplyCharacterData.
						anm.RemoveClip(charactDate[index].stateName);

						anm.AddClip(a,charactDate[index].stateName);
					}
				}
				// Idle is always played at the end, whether or not it was playing before the call.
				anm.smoothAnimation = true;
				anm.Play("Idle");
				mBeHaviour=null;
				
			}

				#endregion
	}
		#endregion

    #region 自已
    /// <summary>
    /// Sets the role weapons. 設置人物的武器，翅  SpriteAnimationClip chib
    /// </summary>
    /// <param name="_role">Role.</param>
    /// <param name="_weaponIndex">武器index</param>
		public void		SetRoleWeapons		(Transform _role ,string _weaponIndex,string _path,SpriteAnimationClip chib,GameObject RideMonster=null,SpriteAnimationClip OrangeWeaponName=null ,	SpriteAnimationClip Halo=null,SpriteAnimationClip HaloMagic=null)
		{
		#region 人物武器卸掉
	Transform role = _role.FindChild ("Role");
		if (role == null) {
			Debug.LogError ("find role is null");
			return;
		}
		MyBattlerCharantBeHaviour mBeHaviour=role.GetComponent<MyBattlerCharantBeHaviour>();
		int count = mBeHaviour.charactDate.appearance.stateAnimtions.Length;
		// Every state clip is copied up front, so all later edits in this method land on this
		// character's own copies.
		for(int j=0;j<count;j++)
		{
			SpriteAnimationClip a = Instantiate ( mBeHaviour.charactDate.appearance.stateAnimtions[j].clip) as SpriteAnimationClip;
			a.name = (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip).name;
			
			mBeHaviour.charactDate.appearance.stateAnimtions[j].clip = a;
		}
		
		if (_weaponIndex != null && _weaponIndex.Length > 0) {
			// A missing weapon key returns after the copies were stored but before
			// ApplyCharacterData, so the SpriteAnimation keeps its old clips.
			if(!_System.dateBase.weaponinfo.ContainsKey(_weaponIndex))
			{
				Debug.LogError("武器出錯，檢查配置表"+_weaponIndex);
				return;
			}
			WeaponsInfo _weapons = _System.dateBase.weaponinfo [_weaponIndex];
			int type = _weapons.type;
			string[] weap = new string[2];
			weap [0] = _weapons.ModA;
			// The counter runs across all states and never resets, so the break fires only where
			// the running total reaches exactly 2; e.g. one match in state 0 and one in state 1
			// stops state 1's scan, while state 2's match makes 3 and does not break.
			int nameCount=0;
			if(OrangeWeaponName==null)
			{
			Sprite _se = GetWeaponsSprite (weap [0]);
			for(int j=0;j<count;j++)
			{
					
				SpriteAnimationClip a = (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip);
				for (int i = 0; i < a.subComponents.Length; i++) {
					if (a.subComponents [i].name == weapons) {
							nameCount++;
						for (int k = 0; k < a.subComponents[i].keyFrames.Length; k++) {
							if (a.subComponents [i].keyFrames [k].sprite != null) {
								a.subComponents [i].keyFrames [k].sprite = _se;
									
							}
						}
							if(nameCount==2)
							 break;
					}
				}
			}

			}
			else
			{
					Sprite _se = GetWeaponsSprite (weap [0]);
					for(int j=0;j<count;j++)
					{
						
						SpriteAnimationClip a = (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip);
						for(int i=0;i<a.subComponents.Length;i++)
						{
							if(a.subComponents[i].name==weapons)
							{
									a.subComponents[i].visible = false;
								for(int k=0;k<a.subComponents[i].keyFrames.Length;k++)
								{
									if(a.subComponents[i].keyFrames[k].sprite!=null)
									{
											a.subComponents[i].keyFrames[k].refClip=OrangeWeaponName;
									}
								}
									role.GetComponent<SpriteRenderer>().Clear();
								}
						}
					}
			
			}
		}



		if(chib!=null)
		{
			for(int j=0;j<count;j++)
			{
					SpriteAnimationClip a = (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip);
				for (int i = 0; i < a.subComponents.Length; i++) {
					if (a.subComponents [i].name == "wing") {
						for (int k = 0; k < a.subComponents[i].keyFrames.Length; k++) {
							a.subComponents [i].keyFrames [k].refClip = chib;
							a.subComponents [i].layer = SpriteAnimationComponentLayer.ChibangMagic;
						}
						break;
					}
				}
			}
		}
		
		if(chib!=null)
		{
			
			if(role.GetComponent<SpriteAnimation>().IsPlaying("Idle"))
			{
				Debug.Log("is playing Idle");
				role.GetComponent<SpriteAnimation>().Stop("Idle");
			}
		}
			
			// The mount's own state clips fill each "WOLF" subcomponent, so the rider's states
			// stay in step with the matching mount states.
			if(RideMonster!=null)
			{
				
				GameCharactAminInfo[] monsterAnimation=RideMonster.transform.FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>().charactDate.appearance.stateAnimtions;
				// Add throws if the mount has two states with the same name.
				Dictionary<string,SpriteAnimationClip> clips=new Dictionary<string,SpriteAnimationClip>();
				for (int j=0,jmax=monsterAnimation.Length; j <jmax; j++) {
					clips.Add (monsterAnimation [j].stateName,monsterAnimation [j].clip);
				}
				for (int j=0,jmax=count; j <jmax; j++) {
					SpriteAnimationClip a = (mBeHaviour.charactDate.appearance.stateAnimtions[j].clip);

					string stateName=mBeHaviour.charactDate.appearance.stateAnimtions[j].stateName;

					for (int i = 0; i < a.subComponents.Length; i++) {
						if (a.subComponents [i].name == "WOLF") {
							for (int k = 0; k < a.subComponents[i].keyFrames.Length; k++) {
								// Throws KeyNotFoundException if a rider state with a "WOLF" part
								// has no state of the same name on the mount.
								a.subComponents [i].keyFrames [k].refClip = clips[stateName];
							}
							break;
						}
					}
				}

			}
		
			if(Halo!=null)
			{
				for(int j=0;j<count;j++)
				{
					GameCharactAminInfo charantAmin=mBeHaviour.charactDate.appearance.stateAnimtions[j];

					// Only keyframe 0 of the first "halo" subcomponent changes, and the Magic1
					// state takes HaloMagic.
					SpriteAnimationClip clipHalo=Halo;
					if(charantAmin.stateName== "Magic1")
					{
						clipHalo=HaloMagic;
					}
					SpriteAnimationClip a = (charantAmin.clip);
					for (int i = 0; i < a.subComponents.Length; i++) {
						if (a.subComponents [i].name == "halo") {
							a.subComponents [i].keyFrames[0].refClip = clipHalo;
							break;
						}
					}
				}
			}

			// Clear followed by ApplyCharacterData pushes all the edited copies to the
			// SpriteAnimation at once.
			role.GetComponent<SpriteAnimation>().Clear();

	mBeHaviour.charactDate.ApplyCharacterData(role.GetComponent<SpriteAnimation>());
		
			
			// Idle is restarted only when a wing was applied, matching the stop done earlier for
			// the same condition.
			if(chib!=null)
			{
				if (!role.GetComponent<SpriteAnimation>().IsPlaying("Idle"))
				{
						role.GetComponent<SpriteAnimation>().Play("Idle");
				}
			}

		mBeHaviour=null;
		#endregion
	}
  #endregion

		void		GetSpriteAnimationClipIdle	(string _path)
		{
			list.Clear();
			// A missing asset logs an error and leaves the list empty, since it was cleared first.
			Object obj = Resources.Load (_path);
				if(obj==null)
				{
					Debug.LogError("Role Idle is null====path"+_path);
					return;
				}
				SpriteAnimationClip g = Instantiate ( obj) as SpriteAnimationClip;
				g.name = obj.name;
				list.Add (g);				
				return;

		}


		/// <param name="_role">Role.</param>
		void		ReMoveRoleShowClip(Transform _role)
		{
				SpriteAnimation s = _role.GetComponent<SpriteAnimation> ();
				s.Clear ();
				// Each clip in the list is added under its own name, set to loop and played; an
				// empty list just leaves the animation cleared.
				for (int i = 0; i < list.Count; i++) {
						s.AddClip (list [i]);
						s [list [i].name].wrapMode = WrapMode.Loop;
						s.Play (list [i].name);
			
				}
		

		}


		public void		SetRoleShowWeapons			(Transform _role ,string _weaponIndex,string _path)
		{

		}

		/// <summary>
		/// 清除clip資料
		/// </summary>
		public void		ClearResource	()
		{
		// Setting Group to null makes the next GetWeaponsSprite call load the prefab again.
		Group=null;
				list.Clear();
				if (weaponSet != null) 
				{
					weaponSet = null;
				}
				mBeHaviour=null;
 		}
	

}
