/*
 * Builds a preview model of a role, hero or mount as a child of this object, with
 * DestroyShoeRoleMod removing earlier ones. Each public Set and Show method works out an asset
 * path from the data tables and game state, raises the battle camera depth, and starts
 * CreateRoleMod. That coroutine sets the network loading flag, loads and copies the model, and
 * hides its health bar and frame. It then loads the optional wing, mount back pose, rare weapon
 * and halo clips and hands them all to WeaponsList before clearing the flag. The static Play
 * methods drive the Role animation of the first child under the battle's showRole.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;
using System.Collections.Generic;
using System;

public class CShowRole : MonoBehaviour {
    /// <summary>
    /// 当前的角色
    /// </summary>
    RoleInfo roleInfo;
    /// <summary>
    /// The copy made by the latest CreateRoleMod; both DestroyShoeRoleMod overloads clear it, and a
    /// load still in progress checks it to see whether the model was removed.
    /// </summary>
    GameObject loadObj;
    [SerializeField]
    private string path;
    public static string wpNum = "01";
    public void SetRoleShow(int RoleId,string _weaponIndex, Vector3 RolePos, Vector3 RoleScale,int AwakeLevel = 0,bool haloOn = false)
    {
        // This overload always clears the previous model; the one below does so only when des is
        // true, so a caller can keep earlier models.
        DestroyShoeRoleMod();
        _System.Instance.BattlerCamera.depth = 2;
        roleInfo = _System.dateBase.roleInfo[RoleId];
        string cityName = _System.pubElemt.GetCity(roleInfo.city);
        // The path is the prefix, the city folder and the model name; the mount name always comes
        // from GameDate.
        StartCoroutine(CreateRoleMod(path + cityName + roleInfo.MoName, _weaponIndex, RolePos, RoleScale,false,string.Empty,false,GameDate.RideName,AwakeLevel, haloOn)); 
    }
    public void SetRoleShow(int RoleId, string _weaponIndex, Vector3 RolePos,Vector3 RoleScale, bool des,int AwakeLevel = 0,bool haloOn = false)
    {
        if (des) DestroyShoeRoleMod();
        _System.Instance.BattlerCamera.depth = 2;
        roleInfo = _System.dateBase.roleInfo[RoleId];
        string cityName = _System.pubElemt.GetCity(roleInfo.city);
        StartCoroutine(CreateRoleMod(path + cityName + roleInfo.MoName, _weaponIndex, RolePos, RoleScale,false,string.Empty,false,GameDate.RideName,AwakeLevel,haloOn)); 
    }
    public void ShowRideMonster(Vector3 RolePos,Vector3 RoleScale)
    {
        DestroyShoeRoleMod();
        _System.Instance.BattlerCamera.depth = 2;
        string num = "HUILANG";
        // Maps the current mount name to a monster folder; an unmatched name falls back to
        // HUILANG.
        switch (GameDate.RideName)
        {
            case "Wolf00":
                num = "HUILANG";
                break;
            case "Wolf01":
                num = "GUANGLANG";
                break;
            case "Wolf02":
                num = "ANLANG";
                break;
            case "Wolf03":
                num = "BINGLANG";
                break;
            case "Wolf04":
                num = "HUOLANG";
                break;
        }
        StartCoroutine(CreateRoleMod("Monster/" + num, string.Empty, RolePos, RoleScale, false, string.Empty, false, string.Empty,0,false));
        // Called right after the load starts, before the model is in place.
        _System.Instance.SetBattleCamera(true);
    }
    public void SetHeroShow(int _sex, int _type, string _armorIndex, string _weaponIndex, Vector3 RolePos, Vector3 RoleScale,string wingname = "",bool otherhero = false,string RideName = "",int AwakeLevel = 0,bool haloOn = false)
    {
        _System.Instance.BattlerCamera.depth = 2;
        string[] armor = _System.pubElemt.GetMonbers();
        string armorPath = armor[0];
        string[] citypath = _System.pubElemt.GetRolePathCity();
        string[] monnerTypePath = _System.pubElemt.GetRoleType();
        Debug.LogWarning(_type);
        // The armor name picks entries 1 to 5 of GetMonbers; any other name keeps entry 0.
        switch (_armorIndex)
        {
            case "pijia":
                armorPath = armor[1];
                break;
            case "yulinjia":
                armorPath = armor[2];
                break;
            case "panlongkai":
                armorPath = armor[3];
                break;
            case "longgubaojia":
                armorPath = armor[4];
                break;
            case "qibaojinjia":
                armorPath = armor[5];
                break;
        }
        string cityP = string.Empty;
        string sexP = string.Empty;
        string typeP = string.Empty;
        // A sex of -1 selects a monster body from GetMonP, indexed by _type minus one, so _type
        // must be at least 1 in that case.
        if(_sex != -1)
        {
            // A sex other than 1 or 2 leaves the city folder empty.
            if (_sex == 1)
            {
                cityP = citypath[0];
            }
            else if (_sex == 2)
            {
                cityP = citypath[1];
            }
            typeP = monnerTypePath[0] + armorPath;
            // Only type 1 uses the second body type, and any other value uses the first. Example:
            // sex 2, type 1 and "pijia" give path plus citypath[1] plus monnerTypePath[1] plus
            // armor[1].
            if (_type == 1)
            {
                typeP = monnerTypePath[1] + armorPath;
            }
            else if (_type == 2)
            {
                typeP = monnerTypePath[0] + armorPath;
            } 
            sexP = path + cityP + typeP;
        }
        else
        {
            sexP = _System.pubElemt.GetMonP()[_type-1];
            typeP = armorPath;
            sexP += typeP;
        }
        // The previous model is cleared only after the path is built, just before the new load
        // starts.
        DestroyShoeRoleMod();
        Debug.Log(sexP);
        // Another player's hero keeps its own mount name; the local hero uses the one in GameDate.
        if (otherhero)
            StartCoroutine(CreateRoleMod(sexP, _weaponIndex, RolePos, RoleScale, true, wingname, otherhero,RideName,AwakeLevel, haloOn));
        else
            StartCoroutine(CreateRoleMod(sexP, _weaponIndex, RolePos, RoleScale, true, wingname, otherhero, GameDate.RideName, AwakeLevel,haloOn));
    }
    /// <summary>
    /// 把血条+底图影藏起来
    /// </summary>
    void SethiddenRoleInfo(Transform _role)
    {
        // The model must have Role, Blood and Kuang_d children; a missing one makes its lookup
        // return null and the lines below throw.
        Transform role = _role.FindChild("Role");
        Transform blood = _role.FindChild("Blood");
        Transform kuangd = _role.FindChild("Kuang_d");
        blood.GetComponent<SpriteRenderer>().enabled = false;
        kuangd.GetComponent<SpriteRenderer>().enabled = false;
        role.GetComponent<SpriteRenderer>().depth = 10;//层级
    }
    /// <summary>
    /// Loads the model, then optional wings, mount back pose, rare weapon and halo, and hands them
    /// to WeaponsList. The loading flag is cleared if the model is missing.
    /// </summary>
    IEnumerator CreateRoleMod(string _path,string _weaponIndex,Vector3 RolePos,Vector3 RoleScale,bool hero=false,string wingname = "",bool otherhero = false,string RideName = "",int AwakeLevel = 0, bool haloOn = false)
    {
        // Cleared again when the model is missing and after WeaponsList receives the parts.
        _System.netWorld.SetLoading(true);
        // Negative awake levels are clamped to 0 because the level becomes part of the rare weapon
        // path below.
        if (AwakeLevel < 0) AwakeLevel = 0;
        if(hero && RideName != string.Empty)
        {
            // A hero with a mount uses the riding variant of the same model path.
            _path = _path.Replace("Role/Role/","Role/RideRole/");
        }
        yield return StartCoroutine(UpdateSystem.Load(_path));
        GameObject InstanObj = UpdateSystem.GetLoadResult(_path) as GameObject;
        if (InstanObj == null) //如果mod为空 代表他没有装备坐骑
        {
            // For a hero this shows a warning; in every case the coroutine stops with the loading
            // flag cleared.
            if(hero) UISystemManager.uiManager.Load_Tx_Warming("開外掛？請帶上您的坐騎！",2);
            Debug.LogError(_path + "===mod is null");
            _System.netWorld.SetLoading(false);
            yield break;
        }
        // The shader is changed on the loaded asset's first child before Instantiate, so the copy
        // made below already carries it.
        if(InstanObj.transform.GetChildCount() >0)
        {
            Transform tran = InstanObj.transform.GetChild(0);
            SpriteRenderer render = tran.GetComponent<SpriteRenderer>();
            render.renderMode.shader = Shader.Find("Easy2D/SoftAdditive");
        }
        loadObj = Instantiate(InstanObj) as GameObject;
        UpdateSystem.Unload(_path, false);
        //关联到同个Root
        loadObj.transform.parent = transform;
        loadObj.transform.localScale = RoleScale;
        loadObj.transform.localPosition = RolePos;
        loadObj.name = loadObj.name;
        //设置为战斗样式
        Transform role = loadObj.transform.FindChild("Role");
        if (role != null)
        {
            MyBattlerCharantBeHaviour mBeHaviour = role.GetComponent<MyBattlerCharantBeHaviour>();
            mBeHaviour.IsShowRole = true;
        }        
        SethiddenRoleInfo(loadObj.transform);
        SpriteAnimationClip chib = null ;
        SpriteAnimationClip Wolf = null;
        if (hero)
        {
            if (wingname == string.Empty)
            {
                //默认翅膀
                if (GameDate.wingType != -1 && !otherhero && GameDate.showConstelWing)
                {
                    string loadPath = "ChiBang/" + ((Wings_Type)(GameDate.wingType - 1)).ToString();
                    yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
                    chib = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
                }
            }
            else
            {
                string loadPath = "ChiBang/" + wingname;
                yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
                chib = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            }
            if (RideName != string.Empty)
            {
                // No Load is issued for this path here, so the mount object must already be
                // available from UpdateSystem; a null result makes the FindChild call below throw.
                string loadPath = "Role/RideWolf/" + RideName;
                GameObject WolfObj = UpdateSystem.GetLoadResult(loadPath) as GameObject;
                GameCharactAminInfo[] aminInfo = WolfObj.transform.FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>().charactDate.appearance.stateAnimtions;
                // Takes the first state animation named Back as the mount clip; when none matches,
                // Wolf stays null and only a warning is logged.
                for (int z = 0; z < aminInfo.Length; z++)
                {
                    if (aminInfo[z].stateName == "Back")
                    {
                        Wolf = aminInfo[z].clip;
                        break;
                    }
                }
                if (Wolf == null) Debug.LogWarning("找不到狼模型");
            }
        }
        //读取橙色武器动画
        SpriteAnimationClip OrangeWq = null;
        if (_weaponIndex != null && _System.dateBase.weaponinfo.ContainsKey(_weaponIndex))
        {
            WeaponsInfo weapon = _System.dateBase.weaponinfo[_weaponIndex];
            if (weapon.rare == 1)
            {
                Debug.Log("in");

                // Only rare weapons get an extra clip, and its path ends with the awake level: for
                // ModA "M" and level 2 it is RareWeapon/M2.
                string loadPath = "RareWeapon/" + weapon.ModA +AwakeLevel;
                yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
                OrangeWq = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
                Debug.Log(OrangeWq);
            }
        }
        // Stops when DestroyShoeRoleMod cleared loadObj while the loads above were pending, so
        // parts are never attached to a removed model.
        if (loadObj == null) yield break;
        SpriteAnimationClip Halo = null;
        SpriteAnimationClip HaloMagic = null;
        // The local hero with halos turned off gets no halo even when haloOn is set; in every
        // other case haloOn loads both halo clips.
        if(hero && !GameDate.showHalo && !otherhero)
        {

        }
        else if(haloOn)
        {
            string loadPath = "Halo/halo/AHalo";
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
            Halo = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            Debug.Log(Halo);

            loadPath = "Halo/halo/AHaloMagic";
            yield return StartCoroutine(UpdateSystem.Load(loadPath, false));
           HaloMagic= UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
            Debug.Log(Halo);
        }
        // Any part that was not loaded is passed on as null.
        _System.battle.battle.transform.GetComponent<WeaponsList>().SetShowRoleWeapons(loadObj.transform, _weaponIndex, _path, chib, Wolf, OrangeWq, Halo,HaloMagic);
        _System.netWorld.SetLoading(false);
    }
    /// <summary>
    /// 删除换装模型
    /// </summary>
    public  void DestroyShoeRoleMod()
    {
        // Destroy is deferred to the end of the frame, so the child count stays the same during
        // the loop and every child is reached.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        loadObj = null;
        // Also releases the parts WeaponsList kept for the previous model.
        _System.battle.battle.transform.GetComponent<WeaponsList>().ClearResource();
    }
    public  void DestroyShoeRoleMod(int num)
    {
        // Finds the model by name, trying the bare model name first and then the "(Clone)" suffix
        // that Instantiate adds; unlike the other overload it does not clear WeaponsList
        // resources.
        roleInfo = _System.dateBase.roleInfo[num];
        string moName = roleInfo.MoName;
        loadObj = null;
        if (transform.FindChild(moName) != null)
        {
            GameObject tmpobj = transform.FindChild(moName).gameObject;
            UISystemManager.uiManager.DestroyResources(tmpobj);
            UISystemManager.uiManager.ReleaseAsset();
        }
        else if (transform.FindChild(moName + "(Clone)") != null)
        {
            GameObject tmpobj = transform.FindChild(moName + "(Clone)").gameObject;
            UISystemManager.uiManager.DestroyResources(tmpobj);
            UISystemManager.uiManager.ReleaseAsset();
        }
    }
    #region 调整待机的动画
    /// <summary>
    /// 调整攻击动画
    /// </summary>
    public static void PlayAttack()
    {
        // Acts only on the first child of showRole and does nothing when showRole has no children
        // or that child has no Role.
        if (_System.battle != null && _System.battle.showRole != null)
        {
            if (_System.battle.showRole.transform.childCount>0 && _System.battle.showRole.transform.GetChild(0).FindChild("Role") != null)
                _System.battle.showRole.transform.GetChild(0).FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>().PlayAttack();
        }
    }
    public static void PlaySkill()
    {
        if (_System.battle != null && _System.battle.showRole != null)
        {
            if (_System.battle.showRole.transform.childCount > 0 && _System.battle.showRole.transform.GetChild(0).FindChild("Role") != null)
                _System.battle.showRole.transform.GetChild(0).FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>().PlayMagic();
        }
    }
    public static void PlayIdle()
    {
        // Same guard as PlayAttack, written as nested checks.
        if (_System.battle != null)
        {
            if (_System.battle.showRole != null)
            {
                if(_System.battle.showRole.transform.childCount>0 && _System.battle.showRole.transform.GetChild(0).FindChild("Role")!=null)
                    _System.battle.showRole.transform.GetChild(0).FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>().PlayIdle();
            }
        }
    }
    #endregion
}
