/*
 * Turns server responses for the blacksmith, VIP shop, auto-battle, hero-soul and gem-inlay
 * features into client data, and pushes that data into the matching UI managers. Each feature has
 * a dispatcher keyed on the command name, or a direct handler, that parses the ISFSObject payload.
 * The parsing uses shared helpers (getb_item, GetHeroDate, hero_equip_out) and writes the results
 * back through the UI managers' getters and setters. Many handlers first look up a child panel by
 * name and drop the response with a log line when that panel is not open. Equipment state is kept
 * in two places: a bag dictionary keyed by myToolId and a per-hero dictionary keyed by hero id.
 */
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;
using LitJson;

public partial class NetWorld : MonoBehaviour
{
    #region 工具方法

    /// <summary>
    /// Builds a bag dictionary from the "toolList" array, keyed by each parsed item's myToolId.
    /// Because Dictionary.Add is used, two entries with the same myToolId make the call throw
    /// instead of overwriting.
    /// </summary>
    private Dictionary<int, CitemInfo> get_bag_equip(ISFSObject _resoult)
    {
        ISFSArray toolist = _resoult.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> equip_list = new Dictionary<int, CitemInfo>();
        for (int i = 0; i < toolist.Count; i++)
        {
            ISFSObject tool = toolist.GetSFSObject(i);
            CitemInfo new_equip = getb_item(tool);
            equip_list.Add(new_equip.myToolId, new_equip);
        }
        return equip_list;
    }

    #endregion

    #region 伙伴

    /// <summary>
    /// Parses "heroList" into CHero objects keyed by their id. A repeated id throws from
    /// Dictionary.Add.
    /// </summary>
    private Dictionary<int, CHero> Getb_herolist(ISFSObject _result)
    {
        ISFSArray herolist = _result.GetSFSArray("heroList");
        int num = herolist.Count;
        Dictionary<int, CHero> hold_herolist = new Dictionary<int, CHero>();
        for (int i = 0; i < num; i++)
        {
            ISFSObject hero = herolist.GetSFSObject(i);
            CHero new_hero = GetHeroDate(hero);
            hold_herolist.Add(new_hero.id, new_hero);
        }
        return hold_herolist;
    }

    /// <summary>
    /// Reads the same "heroList" array as Getb_herolist but builds the equipment/stat view of each
    /// hero. It is keyed by the raw "heroId" field, not by a field of the parsed object.
    /// </summary>
    private Dictionary<int, heroequip> set_hero_equip_list(ISFSObject _result)
    {
        ISFSArray _Array = _result.GetSFSArray("heroList");
        Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
        int lenth = _Array.Count;
        for (int i = 0; i < lenth; i++)
        {
            ISFSObject a = _Array.GetSFSObject(i);
            heroequip equip_hero = hero_equip_out(a);
            equip_list.Add(a.GetInt("heroId"), equip_hero);
        }
        return equip_list;
    }

    #endregion

    #region 重置hero装备

    /// <summary>
    /// Copies one hero's base stats, their "_add" bonuses and the equipped items into a heroequip.
    /// Some fields are stored under different names: speed comes from "firstAttack" and mana from
    /// "fight".
    /// </summary>
    private heroequip hero_equip_out(ISFSObject o)
    {
        heroequip new_hero = new heroequip();
        ISFSObject a = o.GetSFSObject("equipments");
        new_hero.heroid = o.GetInt("heroId");
        new_hero.life = o.GetInt("hitPoint");
        new_hero.attack = o.GetInt("attack");
        new_hero.defense = o.GetInt("defense");
        new_hero.power = o.GetInt("power");
        new_hero.command = o.GetInt("command");
        new_hero.intelligence = o.GetInt("intelligence");
        new_hero.critrate = o.GetFloat("critRate");
        new_hero.hitrate = o.GetFloat("hitRate");
        new_hero.miss = o.GetFloat("dodgeRate");
        new_hero.mana = o.GetFloat("fight");
        new_hero.fight_speed = o.GetFloat("fight_speed");
        new_hero.add_fight_speed = o.GetFloat("fight_speed_add");
        new_hero.add_life = o.GetInt("hitPoint_add");
        new_hero.add_attack = o.GetInt("attack_add");
        new_hero.add_defense = o.GetInt("defense_add");
        new_hero.add_power = o.GetInt("power_add");
        new_hero.add_command = o.GetInt("command_add");
        new_hero.add_intelligence = o.GetInt("intelligence_add");
        new_hero.add_critrate = o.GetFloat("critRate_add");
        new_hero.add_hitrate = o.GetFloat("hitRate_add");
        new_hero.add_miss = o.GetFloat("dodgeRate_add");
        new_hero.add_mana = o.GetFloat("fight_add");
        new_hero.add_firstAttack = o.GetInt("firstAttack_add");
        new_hero.speed = o.GetInt("firstAttack");
        new_hero.exp = o.GetInt("experience");
        new_hero.maxexp = o.GetInt("maxExperience");
        new_hero.skill_id = o.GetInt("skill");
        new_hero.type = o.GetInt("type");
        new_hero.weaponType = o.GetInt("weaponType");
        new_hero.name = o.GetUtfString("name");
        new_hero.quality = o.GetInt("quality");
        new_hero.level = o.GetInt("level");
        new_hero.pinjie = o.GetInt("fosterPinJie");

        // The slot array has five entries, but only indices 1 to 4 are read, from keys "1" to "4"
        // of "equipments", so index 0 is always null. For example, a payload with only "2" and "4"
        // leaves slots 0, 1 and 3 null.
        new_hero.equipments = new CitemInfo[5];
        for (int i = 1; i < 5; ++i)
        {
            // A missing slot key is skipped, so an empty equipment slot stays null rather than
            // holding an empty item.
            if (a.GetSFSObject(i.ToString()) != null)
            {
                ISFSObject c = a.GetSFSObject(i.ToString());
                CitemInfo b = getb_item(c);
                new_hero.equipments[i] = new CitemInfo();
                new_hero.equipments[i] = b;
            }
        }

        return new_hero;
    }


    #region 强化装备

    /// <summary>
    /// Handles a strengthen response. On success it refreshes either a bag item or a hero's
    /// equipped set, then plays the success feedback. On failure it shows the server's
    /// "strengthenResult" text as a level-2 warning.
    /// </summary>
    private void Set_strengeh_equip(ISFSObject _result, int type)
    {
        if (_result.GetBool("result"))
        {
            //物品itemlist
            if (_result.GetSFSObject("newEquipment") != null)
            {
                ISFSObject _item = _result.GetSFSObject("newEquipment");
                CitemInfo newinfo = get_new_equip(_item);
                UISystemManager.uiManager.sbfUI.reset_b_equipinfo(newinfo.myToolId);
            }
            else//hero
            {
                ISFSObject _hero = _result.GetSFSObject("newHeroInfo");
                get_new_hero(_hero);
                UISystemManager.uiManager.sbfUI.reset_equipinfo();
            }
            // The type is passed through only to pick the success text: 1 selects the
            // single-strengthen message, and any other value selects the one-key message.
            StartCoroutine(qh_ef(type));
        }
        else
        {
            string _str = _result.GetUtfString("strengthenResult");
            UISystemManager.uiManager.Load_Tx_Warming(_str, 2);
        }
    }

    /// <summary>
    /// The coroutine has no yield before its end, so all of its work runs within the StartCoroutine
    /// call itself. Warning level 1 is used here for success, while failures elsewhere in this file
    /// use level 2.
    /// </summary>
    IEnumerator qh_ef(int type)
    {
        if (type == 1)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_qianghua_success"), 1);
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_qianghua_onekey_success"), 1);
        }
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_qh", 0f, 0f);
        _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
        yield break;
    }

    /// <summary>
    /// Parses the updated item and swaps it into the blacksmith UI's bag list, then writes the list
    /// back. The parsed item is returned even when no entry matched, in which case the list is
    /// stored unchanged.
    /// </summary>
    public CitemInfo get_new_equip(ISFSObject result)
    {
        CitemInfo _item = getb_item(result);
        Dictionary<int, CitemInfo> list = new Dictionary<int, CitemInfo>();
        list = UISystemManager.uiManager.sbfUI.get_equiplist();
        foreach (CitemInfo info in list.Values)
        {
            // Matching is done on the value's myToolId, and the write uses that same id as the
            // key, so this relies on the list being keyed by myToolId as get_bag_equip builds it.
            // Breaking right after the write means the enumeration does not resume on the changed
            // dictionary.
            if (info.myToolId == _item.myToolId)
            {
                list[_item.myToolId] = _item;
                break;
            }
        }
        UISystemManager.uiManager.sbfUI.set_equiplist(list);
        return _item;
    }

    /// <summary>
    /// Rebuilds only the equipped slots (1 to 4) and the hero id of a hero after a blacksmith
    /// action. The other heroequip fields keep their defaults in the replacement object. The list
    /// is read from the SBFManager component and stored back through sbfUI.set_equip_list.
    /// </summary>
    public void get_new_hero(ISFSObject result)
    {
        ISFSObject eq = result.GetSFSObject("equipments");
        SBFManager sbfmanager = UISystemManager.uiManager.sbfUI.GetComponent<SBFManager>();
        Dictionary<int, heroequip> list = new Dictionary<int, heroequip>();
        heroequip equip = new heroequip();
        equip.equipments = new CitemInfo[5];
        for (int i = 1; i < 5; ++i)
        {
            if (eq.GetSFSObject(i.ToString()) != null)
            {
                ISFSObject c = eq.GetSFSObject(i.ToString());
                CitemInfo b = getb_item(c);
                equip.equipments[i] = new CitemInfo();
                equip.equipments[i] = b;
            }
        }
        equip.heroid = result.GetInt("heroId");
        list = sbfmanager.get_equip_list();
        list = seteq_info(result, list, equip);
        UISystemManager.uiManager.sbfUI.set_equip_list(list);
    }

    /// <summary>
    /// Replaces the entry for result's "heroId" with hero_eq if any stored value carries that
    /// heroid, and otherwise returns the dictionary untouched. The key written is info.heroid, so
    /// keys are assumed to equal each value's heroid. Returning right after the write ends the
    /// enumeration before the dictionary is touched again.
    /// </summary>
    public Dictionary<int, heroequip> seteq_info(ISFSObject result, Dictionary<int, heroequip> have_equip, heroequip hero_eq)
    {
        foreach (heroequip info in have_equip.Values)
        {
            if (info.heroid == result.GetInt("heroId"))
            {
                have_equip[info.heroid] = hero_eq;
                return have_equip;
            }
        }
        return have_equip;
    }

    /// <summary>
    /// Builds the strengthen preview from the "aftStrength" block: the effect values after
    /// strengthening, the cost, the success value and the text shown about a friend's bonus. It
    /// passes them to the blacksmith UI.
    /// </summary>
    void Set_strengthen(ISFSObject result)
    {
        QHManager.QHDate _data = new QHManager.QHDate();
        ISFSObject _info = result.GetSFSObject("aftStrength");
        _data.qianghuaxiaoguo = new CitemInfo();
        // get_eqment_info fills the freshly created CitemInfo in place from "aftEffectValue", so
        // the object has to be created before this call.
        get_eqment_info(_data.qianghuaxiaoguo, _info.GetSFSObject("aftEffectValue"));
        _data.cost = _info.GetInt("cost");
        _data.success = _info.GetInt("success");
        _data.frind_info = _info.GetUtfString("friendInfo");
        _data.effect = _info.GetUtfString("friendEffect");
        UISystemManager.uiManager.sbfUI.setQH_Strengthen(_data);
    }
    #endregion

    #region 铸造
    /// <summary>
    /// Builds the casting preview: the resulting equipment, the description, the material
    /// requirements, the cost and the "jump" id that is stored as cailiao_id.
    /// </summary>
    void Set_castMetalinfo(ISFSObject result)
    {
        ZZManager.ZZDate _data = new ZZManager.ZZDate();
        _data.aftEquipment = getb_item(result.GetSFSObject("aftEquipment"));
        _data.info = result.GetUtfString("desc");
        ISFSArray _cailiaoobj = result.GetSFSArray("materialInfo");
        // The material array is allocated only when the server lists materials. With an empty
        // "materialInfo", cailiaos is left as ZZDate has it; with three entries it gets length 3,
        // one element per entry in order.
        if (_cailiaoobj.Count > 0)
        {
            _data.cailiaos = new ZZManager.cailiao[_cailiaoobj.Count];
            for (int i = 0; i < _cailiaoobj.Count; i++)
            {
                ISFSObject o = _cailiaoobj.GetSFSObject(i);
                _data.cailiaos[i] = new ZZManager.cailiao();
                _data.cailiaos[i].name = o.GetUtfString("name");
                _data.cailiaos[i].requireCount = o.GetInt("requireCount");
                _data.cailiaos[i].count = o.GetInt("count");
            }
        }
        _data.cost = result.GetInt("cost");
        _data.cailiao_id = result.GetInt("jump");
        UISystemManager.uiManager.sbfUI.Set_castMetaLinfo(_data);
    }

    /// <summary>
    /// Confirms a cast. The visual effect and the knock sound play before the payload is read, and
    /// there is no result flag check here. The bag-or-hero refresh then mirrors the strengthen
    /// success path.
    /// </summary>
    void Set_confirmCast(ISFSObject _result)
    {
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_zz", 0f, 0f);
        _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
        if (_result.GetSFSObject("newEquipment") != null)
        {
            ISFSObject _item = _result.GetSFSObject("newEquipment");
            CitemInfo newinfo = get_new_equip(_item);
            UISystemManager.uiManager.sbfUI.reset_b_equipinfo(newinfo.myToolId);
        }
        else
        {
            ISFSObject _hero = _result.GetSFSObject("newHeroInfo");
            get_new_hero(_hero);
            UISystemManager.uiManager.sbfUI.reset_equipinfo();
        }
    }
    #endregion

    /// <summary>
    /// Forwards the seal info to the FM_UI panel under the blacksmith UI. If that panel is not
    /// open, the response is logged and discarded.
    /// </summary>
    void Set_FMInfo(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tran == null)
        {
            Debug.Log("找不到封魔界面"); return;
        }
        tran.GetComponent<FMManager>().Set_info(result);
    }

    /// <summary>
    /// Same panel lookup as Set_FMInfo, but the payload goes to Reset_info.
    /// </summary>
    void Set_FM_return(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tran == null)
        {
            Debug.Log("找不到封魔界面"); return;
        }
        tran.GetComponent<FMManager>().Reset_info(result);
    }

    /// <summary>
    /// Same panel lookup, forwarding the payload to set_zhufu.
    /// </summary>
    void Set_FM_zhufu(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI");
        if (tran == null)
        {
            Debug.Log("找不到封魔界面"); return;
        }
        tran.GetComponent<FMManager>().set_zhufu(result);
    }

    /// <summary>
    /// Forwards the new-style strengthen info to the NQH_UI panel, or drops it with a log line when
    /// the panel is closed.
    /// </summary>
    void SetNQHStrengInfo(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<NQHManager>().SetEquipStrengInfo(result);
    }

    /// <summary>
    /// Reports a new-style strengthen attempt and then refreshes the panel from the nested
    /// "strengthenInfo" object.
    /// </summary>
    void SetQHResult(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        ISFSObject info = result.GetSFSObject("strengthenInfo");
        bool b_ri = result.GetBool("strengthenResult");
        // A server-supplied "strengthenResultString" takes priority over the success flag. For
        // example, a false "strengthenResult" that comes with that string still shows the string
        // at level 1 and plays the sound. Only a plain failure shows the failed text at level 2,
        // with no sound.
        if (result.ContainsKey("strengthenResultString"))
        {
            string str = result.GetUtfString("strengthenResultString");
            UISystemManager.uiManager.Load_Tx_Warming(str, 1);
            _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
        }
        else if (b_ri)//成功
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_qianghua_success"), 1);
            _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
        }
        else
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_qianghua_failed"), 2);
        }
        NQHManager nqh = tran.GetComponent<NQHManager>();
        nqh.SetEquipStrengInfo(info);
        // The panel's hadStreng flag is set after every reply, whether the attempt succeeded or
        // failed.
        nqh.hadStreng = true;
    }

    /// <summary>
    /// Forwards the value-choice reply to NQH_UI, or drops it when the panel is closed.
    /// </summary>
    void SetChooseValueResult(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<NQHManager>().SetChooseValueResult(result);
    }

    /// <summary>
    /// Forwards the reset-screen data to NQH_UI.
    /// </summary>
    void SetNQHRestUI(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<NQHManager>().SetResetUI(result);
    }

    /// <summary>
    /// Takes no payload and only tells an open NQH_UI panel to apply its reset result.
    /// </summary>
    void ResetNQH()
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<NQHManager>().RestResult();
    }

    /// <summary>
    /// Passes awaken info to the JX_UI panel under the blacksmith UI, with true as the second
    /// argument. The reply is dropped if the panel is closed.
    /// </summary>
    void OnResponseBlacksmithgetAwakenInfo(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("JX_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<JXManager>().SetAwakeInfo(result, true);
    }

    /// <summary>
    /// Passes the awaken-equipment result to an open JX_UI panel.
    /// </summary>
    void OnResponseBlacksmithAwakenEquipment(ISFSObject result)
    {
        Transform tran = UISystemManager.uiManager.sbfUI.transform.FindChild("JX_UI");
        if (tran == null)
        {
            Debug.Log("找不到新强化界面"); return;
        }
        tran.GetComponent<JXManager>().SetAwakenEquipment(result);
    }

    #endregion

    #region VipShop
    /// <summary>
    /// Routes VIP shop replies by command name. Any other name is ignored.
    /// </summary>
    void Set_VipShop(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "VipShop.getShopItems":
                Set_vipshop(result);
                break;
            case "VipShop.buyShopItem":
                Set_VipBuy(result);
                break;
        }
    }

    /// <summary>
    /// The VipShop_UI panel is searched directly under the UI manager, not under the blacksmith UI.
    /// If the panel is not open, the item list is discarded silently.
    /// </summary>
    void Set_vipshop(ISFSObject result)
    {
        Transform vipTran = UISystemManager.uiManager.transform.FindChild("VipShop_UI");
        if (vipTran != null)
        {
            vipTran.GetComponent<VipShop>().Set_ui(result);
        }
    }

    /// <summary>
    /// Notifies an open VipShop_UI of a completed purchase. The payload itself is not read.
    /// </summary>
    void Set_VipBuy(ISFSObject result)
    {
        Transform vipTran = UISystemManager.uiManager.transform.FindChild("VipShop_UI");
        if (vipTran != null)
        {
            vipTran.GetComponent<VipShop>().Set_BuySuccess();
        }
    }

    #endregion

    #region Auto
    /// <summary>
    /// Routes auto-mode toggles by command name. Unrecognised names are ignored.
    /// </summary>
    void Set_Auto(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Auto.challengeWorldBoss":
                SetAutoWorldBoss(result);
                break;
            case "Auto.challengeLegionBoss":
                SetAutoLegionBoss(result);
                break;
            case "Auto.offeringGod":
                SetAutoOfferGod(result);
                break;
        }
    }

    /// <summary>
    /// Mirrors the server's "auto" flag onto the world-boss tip checkbox.
    /// </summary>
    void SetAutoWorldBoss(ISFSObject result)
    {
        bool isAuto = result.GetBool("auto");
        UISystemManager.uiManager.worldBossTip.SetGou(isAuto);
    }

    /// <summary>
    /// Applies the auto flag to whichever legion-boss view is open. ArmyBoss is checked before
    /// ArmyBossInfo, and the flag is dropped if neither exists. FindChild results are tested
    /// through Unity's implicit object-to-bool conversion.
    /// </summary>
    void SetAutoLegionBoss(ISFSObject result)   //ArmyBoss
    {
        bool isAuto = result.GetBool("auto");
        if (UISystemManager.uiManager.transform.FindChild("ArmyBoss"))
        {
            UISystemManager.uiManager.transform.FindChild("ArmyBoss").GetComponent<ArmyBossCall>().Set_AtuoBoss(isAuto);
        }
        else if (UISystemManager.uiManager.transform.FindChild("ArmyBossInfo"))
        {
            UISystemManager.uiManager.transform.FindChild("ArmyBossInfo").GetComponent<ArmyBossInfo>().Set_AtuoBoss(isAuto);
        }
    }


    /// <summary>
    /// Reads the offering type and hands it to OfferingGod under army/MyArmyGroup, only when that
    /// transform is found.
    /// </summary>
    void SetAutoOfferGod(ISFSObject result)
    {
        int type = result.GetInt("type");
        Transform tran = UISystemManager.uiManager.army.transform.FindChild("MyArmyGroup").FindChild("OfferingGod");
        Debug.Log(type + "___" + tran);
        if (tran != null)
        {
            Debug.Log("in");
            tran.GetComponent<OfferingGod>().SetOfferType(type);
        }
    }
    #endregion

    #region 寻访系统
    /// <summary>
    /// Routes hero-soul (recruit, soul list, growth, compound) replies by command name to the
    /// search-hero UI. Unknown names are ignored.
    /// </summary>
    void Set_HeroSoul(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "HeroSoul.getHeroSoulRecruitInfo":
                SetFindHero(result);
                break;
            case "HeroSoul.recruitHeroSoul":
                FindHeroClick(result);
                break;
            case "HeroSoul.getWuhunList":
                GetSoulList(result);
                break;
            case "HeroSoul.getHeroGrowthInfo":
                GetHeroGrowInfo(result);
                break;
            case "HeroSoul.upgradeHeroGrowth":
                EvolutionMotion(result);
                break;
            case "HeroSoul.getHeroSoulRate":
                GetCombainList(result);
                break;
            case "HeroSoul.compoundHeroSoulRate":
                SetCombainResult(result);
                break;
            case "HeroSoul.getHeroEquipmentInfo":
                SetHeroInfo(result);
                break;
        }
    }

    void SetFindHero(ISFSObject result)
    {
        UISystemManager.uiManager.searchheroUI.findherimanager().SetUI(result);
    }

    /// <summary>
    /// An empty "errorMsg" inside "resultMsg" is read as success, and the full response goes to
    /// Findmoth. Any other text goes to ErrorMsg instead.
    /// </summary>
    void FindHeroClick(ISFSObject result)
    {
        ISFSObject data = result.GetSFSObject("resultMsg");
        string msg = data.GetUtfString("errorMsg");
        if (msg != string.Empty)
        {
            UISystemManager.uiManager.searchheroUI.findherimanager().ErrorMsg(msg);
        }
        else
        {
            UISystemManager.uiManager.searchheroUI.findherimanager().Findmoth(result);
        }
    }

    /// <summary>
    /// Parses "toolList" into souls keyed by myToolId, where a repeated id throws. The list is then
    /// routed by the search-hero UI's current view name. Only the HeroEvolution view receives the
    /// list and the requested quality.
    /// </summary>
    void GetSoulList(ISFSObject result)
    {
        ISFSArray tollist = result.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> souls = new Dictionary<int, CitemInfo>();
        for (int i = 0, count = tollist.Count; i < count; i++)
        {
            ISFSObject tool = tollist.GetSFSObject(i);
            CitemInfo new_soul = getb_item(tool);
            souls.Add(new_soul.myToolId, new_soul);
        }
        int quality = result.GetInt("requestQuality");
        switch (UISystemManager.uiManager.searchheroUI.uiname)
        {
            case "HeroEvolution":
                UISystemManager.uiManager.searchheroUI.evolutionmanager().SetSoulList(souls, quality);
                break;
            case "Combain":
                Transform tran = UISystemManager.uiManager.searchheroUI.transform.FindChild("Combain");
                break;
        }
    }

    void GetHeroGrowInfo(ISFSObject result)
    {
        UISystemManager.uiManager.searchheroUI.evolutionmanager().SetHeroGrowInfo(result, false);
    }

    /// <summary>
    /// Fills the compound view. When "wuhunList" is absent, SetVaule still gets the raw response,
    /// with a null dictionary, so the view can update without a soul list.
    /// </summary>
    void GetCombainList(ISFSObject result)
    {
        ISFSArray tollist = result.GetSFSArray("wuhunList");
        if (tollist == null)
        {
            UISystemManager.uiManager.searchheroUI.Combainmanager().SetVaule(null, result); return;
        }
        Dictionary<int, CitemInfo> souls = new Dictionary<int, CitemInfo>();
        for (int i = 0, count = tollist.Count; i < count; i++)
        {
            ISFSObject tool = tollist.GetSFSObject(i);
            CitemInfo new_soul = getb_item(tool);
            souls.Add(new_soul.myToolId, new_soul);
        }
        UISystemManager.uiManager.searchheroUI.Combainmanager().SetVaule(souls, result);
    }

    /// <summary>
    /// Same parsing as GetCombainList, but for the compound result. A missing "wuhunList" again
    /// passes null together with the response.
    /// </summary>
    void SetCombainResult(ISFSObject result)
    {
        ISFSArray tollist = result.GetSFSArray("wuhunList");
        if (tollist == null)
        {
            UISystemManager.uiManager.searchheroUI.Combainmanager().SetResult(null, result); return;
        }
        Dictionary<int, CitemInfo> souls = new Dictionary<int, CitemInfo>();
        for (int i = 0, count = tollist.Count; i < count; i++)
        {
            ISFSObject tool = tollist.GetSFSObject(i);
            CitemInfo new_soul = getb_item(tool);
            souls.Add(new_soul.myToolId, new_soul);
        }
        UISystemManager.uiManager.searchheroUI.Combainmanager().SetResult(souls, result);
    }

    void EvolutionMotion(ISFSObject result)
    {
        UISystemManager.uiManager.searchheroUI.evolutionmanager().SetEvolutionResult(result);
    }

    void SetHeroInfo(ISFSObject result)
    {
        UISystemManager.uiManager.searchheroUI.evolutionmanager().SetShowInfo(result);
    }

    #endregion 寻访系统

    #region 宝石镶嵌
    /// <summary>
    /// Routes gem-inlay ("Jade.*") replies by command name. The make-hole info is forwarded only
    /// while the drill panel returned by ystUI.dk() exists.
    /// </summary>
    void Set_YST(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "Jade.getHeroList":
                getHeroList(result); break;
            case "Jade.getMakeHoleInfo":
                if (UISystemManager.uiManager.ystUI.dk() != null)
                {
                    UISystemManager.uiManager.ystUI.dk().set_drillinfo(result);
                }
                break;
            case "Jade.makeHole":
                makeHole(result);
                break;
            case "Jade.getToolList":
                yst_bag(result);
                break;
            case "Jade.oneKeyMakeHole":
                Jade_oneKeyMakeHole(result);
                break;
            case "Jade.mountJade":
                Jade_mountJade(result);
                break;
            case "Jade.compoundJade":
                get_newjewel_info(result); break;
            case "Jade.confirmCompoundJade":
                Get_newjewel_list(result); break;
        }
    }

    /// <summary>
    /// Initialises the inlay screen. It stores "mountCostParam" as the inlay cost parameter, then
    /// parses "heroList" twice: once as heroes and once as equipment sets. set_ui is called last,
    /// after both lists are stored on ystUI.
    /// </summary>
    void getHeroList(ISFSObject result)
    {
        Dictionary<int, CHero> herolist = new Dictionary<int, CHero>();
        Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
        int cost = result.GetInt("mountCostParam");
        UISystemManager.uiManager.ystUI.xiangqian_param = cost;
        herolist = Getb_herolist(result);
        equip_list = set_hero_equip_list(result);
        UISystemManager.uiManager.ystUI.set_herolist(herolist);
        UISystemManager.uiManager.ystUI.set_eqlist(equip_list);
        UISystemManager.uiManager.ystUI.set_ui(result);
    }

    /// <summary>
    /// Handles a single hole-drilling reply. The currency display is refreshed first, so it updates
    /// whatever the outcome. The checks then run in a fixed order: server error, then assets, then
    /// gold, then the result flag.
    /// </summary>
    void makeHole(ISFSObject result)
    {
        UISystemManager.uiManager.ystUI.set_money();
        // On a server error the warning is shown, and the current drill info is requested again
        // for the drill panel's equip_id, so the panel reloads from the server.
        if (result.ContainsKey("errorMsg"))
        {
            string msg = result.GetUtfString("errorMsg");
            UISystemManager.uiManager.Load_Tx_Warming(msg, 2);
            DKManager dkmanger = UISystemManager.uiManager.ystUI.dk();
            ISFSObject so = new SFSObject();
            so.PutInt("myToolId", dkmanger.equip_id);
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
            return;
        }
        bool enou_as = result.GetBool("assetsEnought");
        bool enou_money = result.GetBool("goldEnought");
        // Missing assets are reported before missing gold. Either case clears the static
        // DKManager.max_dk flag and stops without touching the equipment lists.
        if (!enou_as)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_assets_not_enought"), 2);
            DKManager.max_dk = false; return;
        }
        if (!enou_money)
        {
            UISystemManager.uiManager.Warm_Less_gold();
            DKManager.max_dk = false; return;
        }
        bool b_result = result.GetBool("result");
        // A failed drill shows the failure text and requests fresh drill info for the selected
        // equipment, the same way the error path does.
        if (!b_result)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("dakong_text_makehole_failed"), 2);
            ISFSObject so = new SFSObject();
            so.PutInt("myToolId", UISystemManager.uiManager.ystUI.dk().equip_id);
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
        }
        else//成功
        {
            // "newHeroInfo" means the drilled item is worn by a hero. The hero's equipment set is
            // rebuilt, replaced in ystUI's list only if that hero id is already a key, and the
            // drill panel's holes are redrawn from the slot it has selected.
            if (result.ContainsKey("newHeroInfo"))
            {
                ISFSObject _hero = result.GetSFSObject("newHeroInfo");
                CHero hero = GetHeroDate(_hero);
                heroequip _equip = hero_equip_out(_hero);
                int id = hero.id;
                Dictionary<int, heroequip> list = UISystemManager.uiManager.ystUI.get_eqlist();
                foreach (int _id in list.Keys)
                {
                    if (_id == id)
                    {
                        list[_id] = _equip;
                        break;
                    }
                }
                UISystemManager.uiManager.ystUI.set_eqlist(list);
                DKManager dkmanger = UISystemManager.uiManager.ystUI.dk();
                // choose_eq_type indexes the rebuilt slot array, in which only indices 1 to 4 can
                // hold items.
                dkmanger.SetHoles(_equip.equipments[dkmanger.choose_eq_type], dkmanger.hero_id);
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("dakong_text_makehole_success"), 1);
            }
            else
            {
                // Otherwise the drilled item is in the bag. It is swapped in by myToolId when
                // present, and the currently chosen row in BB_list is clicked again in code so the
                // views reload from the updated list.
                ISFSObject _eq = result.GetSFSObject("newEquipment");
                CitemInfo new_equip = getb_item(_eq);
                int id = new_equip.myToolId;
                Dictionary<int, CitemInfo> have_list = UISystemManager.uiManager.ystUI.get_have_equip();
                foreach (int _id in have_list.Keys)
                {
                    if (_id == id)
                    {
                        have_list[_id] = new_equip;
                        break;
                    }
                }
                UISystemManager.uiManager.ystUI.set_have_equip(have_list);
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("dakong_text_makehole_success"), 1);
                UISystemManager.uiManager.ystUI.bb().transform.FindChild("BB_list").GetComponent<EquipListChoose>().choose_item.GetComponent<YSTClick>().OnClick();
            }
            // The knock sound plays only on a successful drill.
            _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
        }
    }

    /// <summary>
    /// Handles one-key drilling. Unlike makeHole, it does no separate asset and gold checks and
    /// does not touch max_dk.
    /// </summary>
    void Jade_oneKeyMakeHole(ISFSObject result)
    {
        string str = string.Empty;
        UISystemManager.uiManager.ystUI.set_money();
        // "warnNeedGold" shows the materials-not-enough text, re-requests the drill info for the
        // panel's equip_id and stops.
        if (result.GetBool("warnNeedGold"))
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("dakong_text_makehole_error_cailiao_not_enough"), 2);
            DKManager dkmanger = UISystemManager.uiManager.ystUI.dk();
            ISFSObject so = new SFSObject();
            so.PutInt("myToolId", dkmanger.equip_id);
            _System.netWorld.Sendqestion("Jade.getMakeHoleInfo", so, false);
            return;
        }
        // An error message is shown, or else makehole_tx presents the outcome. In either case
        // processing continues: the "result" flag alone decides whether the equipment lists are
        // refreshed below.
        if (result.ContainsKey("errorMsg"))
        {
            str = result.GetUtfString("errorMsg");
            UISystemManager.uiManager.Load_Tx_Warming(str, 2);
        }
        else
        {
            makehole_tx(result);
        }
        bool b_result = result.GetBool("result");
        if (!b_result) return;
        // The refresh follows the same hero-or-bag split as makeHole's success branch. No success
        // text is shown here, and the knock sound plays only when "result" is true.
        if (result.ContainsKey("newHeroInfo"))
        {
            ISFSObject _hero = result.GetSFSObject("newHeroInfo");
            CHero hero = GetHeroDate(_hero);
            heroequip _equip = hero_equip_out(_hero);
            int id = hero.id;
            Dictionary<int, heroequip> list = UISystemManager.uiManager.ystUI.get_eqlist();
            foreach (int _id in list.Keys)
            {
                if (_id == id)
                {
                    list[_id] = _equip;
                    break;
                }
            }
            UISystemManager.uiManager.ystUI.set_eqlist(list);
            DKManager dkmanger = UISystemManager.uiManager.ystUI.dk();
            dkmanger.SetHoles(_equip.equipments[dkmanger.choose_eq_type], dkmanger.hero_id);
        }
        else
        {
            ISFSObject _eq = result.GetSFSObject("newEquipment");
            CitemInfo new_equip = getb_item(_eq);
            int id = new_equip.myToolId;
            Dictionary<int, CitemInfo> have_list = UISystemManager.uiManager.ystUI.get_have_equip();
            foreach (int _id in have_list.Keys)
            {
                if (_id == id)
                {
                    have_list[_id] = new_equip;
                    break;
                }
            }
            UISystemManager.uiManager.ystUI.set_have_equip(have_list);
            UISystemManager.uiManager.ystUI.bb().transform.FindChild("BB_list").GetComponent<EquipListChoose>().choose_item.GetComponent<YSTClick>().OnClick();
        }
        _System.music_manager.Play_effect(music_name.knock, 1f, music_name.none);
    }
    #endregion 宝石镶嵌系统

}
