/*
 * Takes response objects from the SmartFoxServer client and hands their data to UI panel managers
 * reached through UISystemManager.uiManager. Most handlers first check that a panel's child
 * transform is present, by name or by path, then call one method on that panel's manager; when the
 * panel is absent they log or return. Set_LuckyWheel, SetGodHero, SetShenBing and SetLegionFarm
 * take a command string and route it to one of these per-panel handlers. get_jade, get_order_list
 * and Get_newjewel_list each turn a server array into a dictionary of CitemInfo through getb_item,
 * but each keys its entries differently. SeverDeliveryNotice handles pushed notices by testing
 * which keys are present.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X;
using LitJson;

//子項
public partial class NetWorld : MonoBehaviour {

    /// <summary>
    /// Handles the result of a hole-making request. Only a response that carries "time" is
    /// processed; any other response is dropped without a message.
    /// </summary>
    private void makehole_tx(ISFSObject result) {
        string message = string.Empty;
        if (!result.ContainsKey("time")) {
            return;
        }
        int assets = result.GetInt("totalCostAssets");
        int gold = result.GetInt("totalCostGold");
        int stone = result.GetInt("totalCostStone");
        int time = result.GetInt("time");
        // Reading the three cost totals and "time" comes before this branch, so those keys must be
        // present even in a failure response or the getters run on missing keys.
        bool f_result = result.GetBool("result");
        // On success the server's "hole" index picks where the hole effect plays, and a type 1
        // warning shows the localized success text.
        if (f_result) {

            message = MutliLanguage.GetText("dakong_text_makehole_success");
            int hole = result.GetInt("hole");
            UISystemManager.uiManager.ystUI.dk().show_dk_ef(hole);//顯示位置       
            UISystemManager.uiManager.Load_Tx_Warming(message, 1);

        } else {
            // Failure text is shown only when the response carries "goldEnought". Gold is tested
            // first, so when both gold and assets are short, only the gold shortage message
            // appears.
            if (result.ContainsKey("goldEnought")) {
                if (!result.GetBool("goldEnought")) {
                    message = MutliLanguage.GetText("comm_gold_not_enought");
                } else {
                    if (!result.GetBool("assetsEnought")) {
                        message = MutliLanguage.GetText("comm_assets_not_enought");
                    }
                }
                UISystemManager.uiManager.Load_Tx_Warming(message, 2);
            }
            return;
        }
    }
    /// <summary>
    /// 裝備背包
    /// </summary>
    /// <param name="result">Result.</param>
    private void yst_bag(ISFSObject result) {
        // requestType picks which bag the items go to. Types 1 and 3 and any unlisted value do
        // nothing, so item stays an empty dictionary.
        Dictionary<int, CitemInfo> item = new Dictionary<int, CitemInfo>();
        int request = result.GetInt("requestType");
        switch (request) { 
            //玉石背包
            case 1:
            
                break;
            //神将背包
            case 2:
                // For type 2 the list is built by get_tool_list and becomes the equipment the YST
                // panel holds.
                item = get_tool_list(result);
                UISystemManager.uiManager.ystUI.set_have_equip(item);
                break;
            //合成背包
            case 3:
                
                break;
            //镶嵌背包
            case 4:
                // For type 4 the jade list is keyed by myToolId through get_jade. The same
                // dictionary goes to the YST panel and, when the HC_UI child is open, to the
                // composition panel too.
                item = get_jade(result);
                UISystemManager.uiManager.ystUI.set_jewellist(item);

                if (UISystemManager.uiManager.ystUI.transform.FindChild("HC_UI") != null) {
                      
                    UISystemManager.uiManager.ystUI.transform.FindChild("HC_UI").GetComponent<HCManager>().SetBaoshiList(item);
                }
              
                // When the inlay panel (XQ_UI) is open, the same "toolList" is read a second time
                // through get_order_list. This gives position keys 0, 1, 2 and so on in server
                // order. The inlay info is then reset to entry 0.
                if (UISystemManager.uiManager.ystUI.transform.FindChild("XQ_UI") != null) {
                    item = get_order_list(result, "toolList");
                    UISystemManager.uiManager.ystUI.set_numjewellist(item);
                    UISystemManager.uiManager.ystUI.xq().Set_yushi_info(0);
                    
                }

                break;
            
        }

    }
    /// <summary>
    /// 獲取訊息
    /// </summary>
    /// <returns>The jade.</returns>
    /// <param name="result">Result.</param>
    private Dictionary<int, CitemInfo> get_jade(ISFSObject result) {
        // Keys each jade by its myToolId. Dictionary.Add throws ArgumentException if two entries
        // share an id, and an empty array gives an empty dictionary.
        ISFSArray toollist = result.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> item_list = new Dictionary<int, CitemInfo>();
        for (int i = 0, icount = toollist.Count; i < icount; i++) {
            ISFSObject item = toollist.GetSFSObject(i);
            CitemInfo jade = getb_item(item);
            item_list.Add(jade.myToolId, jade);
        }
        return item_list;
    }
    /// <summary>
    /// 獲得玉石排序串列
    /// </summary>
    /// <returns>The order list.</returns>
    /// <param name="result">Result.</param>
    /// <param name="name">Name.</param>
    public Dictionary<int, CitemInfo> get_order_list(ISFSObject result, string name) {

        // Reads the array stored under the given key and keys each item by its position, so server
        // order is kept and repeated tool ids are allowed. For example, three entries become keys
        // 0, 1 and 2.
        ISFSArray toollist = result.GetSFSArray(name);
        Dictionary<int, CitemInfo> item_list = new Dictionary<int, CitemInfo>();
        for (int i = 0, icount = toollist.Count; i < icount; i++) {
            ISFSObject item = toollist.GetSFSObject(i);
            CitemInfo jade = getb_item(item);
            item_list.Add(i, jade);
        }
        return item_list;
    }
    /// <summary>
    /// 鑲嵌玉石
    /// </summary>
    private void Jade_mountJade(ISFSObject result) {
        // Handles a finished jade inlay. It first refreshes the numbered jewel list from
        // "newJadeList" and reshows the inlay info at the panel's current yushi_info_count. It
        // then updates money and replaces the affected hero's equipment in the YST panel's
        // equipment list.
        YSTManager ystui = UISystemManager.uiManager.ystUI;
        XQManager xqui = ystui.xq();
        //獲取新的背包物件
        Dictionary<int, CitemInfo> item = get_order_list(result, "newJadeList");
        ystui.set_numjewellist(item);
        xqui.Set_yushi_info(xqui.yushi_info_count);
        ystui.set_money();
        //處理英雄那去的裝備資料
        ISFSObject newHeroInfo = result.GetSFSObject("newHeroInfo");
        // The hero id comes from GetHeroDate and the new equipment from hero_equip_out, both
        // parsed from the same "newHeroInfo" object.
        CHero c_hero = GetHeroDate(newHeroInfo);
        heroequip equip = hero_equip_out(newHeroInfo);
        int heroId = c_hero.id;
        Dictionary<int, heroequip> equip_list = ystui.get_eqlist();
        // Only a hero that is already a key in the list has its equipment replaced; a hero not in
        // the list is not added. The break also ends the enumeration right after the write.
        foreach (int key in equip_list.Keys) {
            if (key == heroId) {
                equip_list[key] = equip;
                break;
            }
        }
        ystui.set_eqlist(equip_list);
        // changeHole tells the inlay panel which hole changed. The chosen equipment entry is then
        // taken by xqui.choose_eq_type from the freshly parsed equipment, so the panel shows the
        // new state.
        int changeHole = result.GetInt("changeHole");
        xqui.set_warm(changeHole);
        xqui.set_choose_info(equip.equipments[xqui.choose_eq_type]);

    }
    /// <summary>
    /// 獲得合成情資報
    /// </summary>
    /// <param name="result">Result.</param>
    private void get_newjewel_info(ISFSObject result) {
        // Passes the raw response to the composition panel's show_msg without reading it here.
        HCManager hc_manager = UISystemManager.uiManager.ystUI.hc();
        hc_manager.show_msg(result);
    }
    /// <summary>
    /// 獲得新合成的玉石清單
    /// </summary>
    /// <param name="result">Result.</param>
    private void Get_newjewel_list(ISFSObject result) {
        // Builds the new jade list after a composition. The key is myToolId + i * 1000, so the
        // same tool id at different positions gets different keys. For example, id 5 at index 0
        // gives 5 and at index 2 gives 2005.
        ISFSArray toollist = result.GetSFSArray("newJadeList");
        Dictionary<int, CitemInfo> item_list = new Dictionary<int, CitemInfo>();
        YSTManager ystui = UISystemManager.uiManager.ystUI;
        for (int i = 0, icount = toollist.Count; i < icount; i++) {
            ISFSObject item = toollist.GetSFSObject(i);
            CitemInfo jade = getb_item(item);
            item_list.Add(jade.myToolId + i * 1000, jade);
        }
        ystui.set_jewellist(item_list);//原本的玉石資料
        HCManager hcui = ystui.hc();
        // The old list objects and their effects are cleared before SetBaoshiList fills the panel
        // with the new dictionary.
        hcui.destory_list();//清除合成原先的列表物件
        hcui.clear_tx();//清除合與物件特效

        hcui.SetBaoshiList(item_list);
        ystui.set_money();//更新銀幣
        // "oneKey" chooses between the normal and the one-key success text. Both are shown as a
        // type 1 warning, followed by the sound, the composition effect window and
        // Set_hecheng_coll(false).
        bool number = result.GetBool("oneKey");
        if (!number) {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hecheng_text_hecheng_success"), 1);
        } else {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("hecheng_text_hecheng_success_onekey"), 1);
        }
        _System.music_manager.Play_effect(music_name.littlegood, 1, music_name.none);
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_hc", 0, 0);
        hcui.Set_hecheng_coll(false);

    }
    /// <summary>
    /// 設定挖資源資訊
    /// </summary>
    /// <param name="result">Result.</param>
    void set_rankinginfo(ISFSObject result) {

        // Ranking handlers look up the "_Ranking" child on the UI root before using rankingUI, and
        // only log when it is missing.
        Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
        if (ranking_ui != null) {
            UISystemManager.uiManager.rankingUI.set_info(result);
        } else {
            Debug.Log("no RankingUI");
        }
    }
    void set_queren_yuanbao(ISFSObject result) {

        // This handler has no existence check, so it requires the "queren" child and its
        // querenManager to be present when the response arrives.
        UISystemManager.uiManager.transform.FindChild("queren").GetComponent<querenManager>().set_info(result);

    }

    /// <summary>
    /// Asks the ranking panel to add one more attempt; the response contents are not read.
    /// </summary>
    void set_addtimes(ISFSObject result) {
        Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
        if (ranking_ui != null) {
            UISystemManager.uiManager.rankingUI.plus();
        } else {
            Debug.Log("no RankingUI");
        }
    }
    /// <summary>
    /// Passes the response to the ranking panel to reset its reward display.
    /// </summary>
    void set_reward(ISFSObject result) {
        Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
        if (ranking_ui != null) {
            UISystemManager.uiManager.rankingUI.reset_reward(result);
        } else {
            Debug.Log("no RankingUI");
        }
    }
    /// <summary>
    /// Passes the response to the ranking panel's top-20 list.
    /// </summary>
    void set_topinfo(ISFSObject result) {

        Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
        if (ranking_ui != null) {
            UISystemManager.uiManager.rankingUI.Set_top20(result);
        } else {
            Debug.Log("no RankingUI");
        }

    }
    /// <summary>
    /// Passes the response to the ranking panel's record list.
    /// </summary>
    void set_record(ISFSObject result) {
        Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
        if (ranking_ui != null) {
            UISystemManager.uiManager.rankingUI.set_record(result);
        } else {
            Debug.Log("no RankingUI");
        }
    }
    void Set_xunbao_info(ISFSObject result) {
        // Unlike set_finalreward, this does not test xunbaoUI for null before use.
        XBManager xunbaoui = UISystemManager.uiManager.xunbaoUI;
        xunbaoui.set_startinfo(result);
    }
    /// <summary>
    /// 設定最終獎勵
    /// </summary>
    /// <param name="result">Result.</param>
    void set_finalreward(ISFSObject result) {
        // A missing treasure-hunt panel makes the final reward response a no-op.
        if (UISystemManager.uiManager.xunbaoUI == null) {
            return;
        }
        // The "finalReward" value goes to num_change on the treasure-hunt panel.
        int finalReward = result.GetInt("finalReward");
        UISystemManager.uiManager.xunbaoUI.num_change(finalReward);
    }
    /// <summary>
    /// 設定尋寶
    /// </summary>
    /// <param name="result">Result.</param>
    void set_xunbao(ISFSObject result) {
        // Like Set_xunbao_info, this uses xunbaoUI without a null check.
        XBManager xunbaoui = UISystemManager.uiManager.xunbaoUI;

        xunbaoui.set_xunbao_info(result);

    }
    /// <summary>
    /// Routes lucky wheel commands by full command name. Any other command is ignored.
    /// </summary>
    private void Set_LuckyWheel(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "LuckyWheel.getLuckyWheelInfo":
                SetLuckyWheelUI(result);
                break;
            case "LuckyWheel.turnLuckyWheel":
                GetLuckyWheelResult(result);
                break;
        }
    }
    private void SetLuckyWheelUI(ISFSObject result)
    {
        // The "Gambling" child must exist. Otherwise an error is logged and the wheel info is
        // dropped.
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("Gambling");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到博彩界面");
            return;
        }
        GamblingObj.GetComponent<GamblingManager>().SetUI(result);
    }
    private void GetLuckyWheelResult(ISFSObject result)
    {
        // Same lookup as SetLuckyWheelUI; the spin result is passed to GamblingManager.GetResult.
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("Gambling");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到博彩界面");
            return;
        }
        GamblingObj.GetComponent<GamblingManager>().GetResult(result);
    }
    /// <summary>
    /// Routes seven GodHero commands, each to a handler that checks the god-hero panel and forwards
    /// the response. Unknown commands are ignored.
    /// </summary>
    private void SetGodHero(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "GodHero.getGodHeroView":
                SetGodHeroUI(result);
                break;
            case "GodHero.getGodHeroInfo":
                SetGodHeroInfo(result);
                break;
            case "GodHero.foster":
                SetPeiYangGodHero(result);
                break;
            case "GodHero.refreshSwallowSuccessRate":
                SetGodHero_refreshSwallowSuccessRate(result);
                break;
            case "GodHero.swallowHero":
                SetGodHero_swallowHero(result);
                break;
            case "GodHero.setInwarSkill":
                SetGodHero_setInwarSkill(result);
                break;
            case "GodHero.setInwarGodHero":
                SetGodHero_setInwarGodHero(result);
                break;
        }
    }
    private void SetGodHeroUI(ISFSObject result)
    {
        // The transform found at the "DJT/ShenJiang_UI" path only serves as an existence check.
        // The call itself goes through djtUI.godHero_ui().
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetUI(result);
    
    }
    private void SetGodHeroInfo(ISFSObject result)
    {
        // Same existence check; this handler forwards the hero info.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetHeroInfo(result);

    }
    private void SetPeiYangGodHero(ISFSObject result)
    {
        // Same existence check; this handler forwards the foster (training) result.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetPeiYang(result);
    }
    private void SetGodHero_refreshSwallowSuccessRate(ISFSObject result)
    {
        // Same existence check; this handler forwards the refreshed swallow success rate.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetGodHero_refreshSwallowSuccessRate(result);
    }

    private void SetGodHero_swallowHero(ISFSObject result)
    {
        // Same existence check; this handler forwards the swallow result.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetGodHero_swallowHero(result);
    }
    private void SetGodHero_setInwarSkill(ISFSObject result)
    {
        // Same existence check; this handler forwards the in-war skill setting.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetGodHero_setInwarSkill(result);
    }
    private void SetGodHero_setInwarGodHero(ISFSObject result)
    {
        // The "setInwarGodHero" command ends in the panel's SetInWar method.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("DJT/ShenJiang_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神將界面");
            return;
        }
        UISystemManager.uiManager.djtUI.godHero_ui().SetInWar(result);
    }
    /// <summary>
    /// Routes four ArtifactSoul commands to the YST panel's sb() manager. Unknown commands are
    /// ignored.
    /// </summary>
    private void SetShenBing(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "ArtifactSoul.getArtifactSoulInfo":
                SetShenBingUI(result);
                break;
            case "ArtifactSoul.getHeroArtifactSoulInfo":
                SetSBHeroInfo(result);
                break;
            case "ArtifactSoul.mountJade":
                SetHoleEvent(result);
                break;
            case "ArtifactSoul.openArtifactSoulWeapon":
                SetOpenWeapon(result);
                break;
        }
    }
    private void SetShenBingUI(ISFSObject result)
    {
        // The "YST/SB_UI" path is checked for existence only. The data goes through ystUI.sb().
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("YST/SB_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神兵界面");
            return;
        }
        UISystemManager.uiManager.ystUI.sb().Set_Info(result);
        
    }
    private void SetSBHeroInfo(ISFSObject result)
    {
        // Same existence check; this handler forwards a hero's weapon info.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("YST/SB_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神兵界面");
            return;
        }
        UISystemManager.uiManager.ystUI.sb().SetHeroWeaponInfo(result);
        
    }
    private void SetHoleEvent(ISFSObject result)
    {
        // The "mountJade" command for this panel ends in GetHoleEvent.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("YST/SB_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神兵界面");
            return;
        }
        UISystemManager.uiManager.ystUI.sb().GetHoleEvent(result);
    }
    private void SetOpenWeapon(ISFSObject result)
    {
        // Same existence check; this handler forwards the opened weapon result.
        Transform GamblingObj = UISystemManager.uiManager.transform.Find("YST/SB_UI");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到神兵界面");
            return;
        }
        UISystemManager.uiManager.ystUI.sb().SetOpenWeapon(result);
    }
    /// <summary>
    /// Routes legion farm commands to ArmyFarmManager on the "ArmyFarm" child. askForHelp,
    /// removePlant, refreshFarmIndex and speedUp all share SetChangeFarm. Own-legion info and a
    /// friend's legion info both end in SetInfo.
    /// </summary>
    private void SetLegionFarm(string msg, ISFSObject result)
    {
        switch (msg)
        {
            case "LegionFarm.getMyLegionInfo":
                SetFarmUI(result);
                break;
            case "LegionFarm.expandFarm":
                SetExpandFarm(result);
                break;
            case "LegionFarm.askForHelp":
            case "LegionFarm.removePlant":
            case "LegionFarm.refreshFarmIndex":
            case "LegionFarm.speedUp":
                SetChangeFarm(result);
                break;
            case "LegionFarm.plant":
                SetGrowPlant(result);
                break;
            case "LegionFarm.harvest":
                SetGetPlant(result);
                break;
            case "LegionFarm.getLegionFriendList":
                GetMemberList(result);
                break;
            case "LegionFarm.getSeedList":
                SetArmyFarmSeedBag(result);
                break;
            case "LegionFarm.getSpeedUpCost":
                SetSpeedUpInfo(result);
                break;
            case "LegionFarm.getFriendLegionInfo":
                SetMemberInfo(result);
                break;
            case "LegionFarm.helpLegionFriend":
                SetHelpFriend(result);
                break;
        }
    }
    private void SetFarmUI(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Own legion info calls SetInfo with true. SetMemberInfo calls the same method with false.
        GamblingObj.GetComponent<ArmyFarmManager>().SetInfo(result,true);
    }
    private void SetExpandFarm(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Passes the response to ArmyFarmManager.ExpandFarm.
        GamblingObj.GetComponent<ArmyFarmManager>().ExpandFarm(result);
    }
    private void SetChangeFarm(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Serves the four commands that share SetChangeFarm.
        GamblingObj.GetComponent<ArmyFarmManager>().SetChangeFarm(result);
    }
    private void SetGrowPlant(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Passes the planting result to SetGrow.
        GamblingObj.GetComponent<ArmyFarmManager>().SetGrow(result);
    }
    private void SetGetPlant(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Passes the harvest result to SetGetPlant.
        GamblingObj.GetComponent<ArmyFarmManager>().SetGetPlant(result);
    }
    private void GetMemberList(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // The friend list is passed with the flag set to true.
        GamblingObj.GetComponent<ArmyFarmManager>().SetMemberList(result,true);
    }
    private void SetArmyFarmSeedBag(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // The seed bag is passed with the flag set to true.
        GamblingObj.GetComponent<ArmyFarmManager>().SetSeedbag(result,true);
    }
    private void SetSpeedUpInfo(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Passes the speed-up cost to SetSpeedUpInfo.
        GamblingObj.GetComponent<ArmyFarmManager>().SetSpeedUpInfo(result);
        
    }
    private void SetMemberInfo(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // A friend's legion info reuses SetInfo with the flag false.
        GamblingObj.GetComponent<ArmyFarmManager>().SetInfo(result,false);
    }
    private void SetHelpFriend(ISFSObject result)
    {
        Transform GamblingObj = UISystemManager.uiManager.transform.FindChild("ArmyFarm");
        if (GamblingObj == null)
        {
            Debug.LogError("找不到农田界面");
            return;
        }
        // Passes the help result to SetHelpFriend.
        GamblingObj.GetComponent<ArmyFarmManager>().SetHelpFriend(result);
    }
    #region 聊天
    /// <summary>
    /// Confirms a sent chat message only while the "_Chat" panel is open. Otherwise the
    /// confirmation is dropped.
    /// </summary>
    private void get_chat_re(ISFSObject result) {
        if (UISystemManager.uiManager.transform.FindChild("_Chat") == null) {

            return;
        }
        UISystemManager.uiManager.chatUI.send_success();
    }
    /// <summary>
    /// 設置聊天內容
    /// </summary>
    /// <param name="dataObject">Data object.</param>
    private void ChatMessageAccept(SFSObject dataObject) {


        // The message data sits under "result" in the pushed object.
        ISFSObject ToDo = dataObject.GetSFSObject("result");


        string mes = ToDo.GetUtfString("content");

        // While the chat panel is closed, the message is handed to _System.chatDate. When the
        // panel is open, it goes straight to chatUI, so messages are not dropped when the panel is
        // shut.
        if (UISystemManager.uiManager.transform.FindChild("_Chat") == null) {
            _System.chatDate.outset(ToDo);
        } else {
            UISystemManager.uiManager.chatUI.outset(ToDo);
        }


    }
    /// <summary>
    /// 獲得聊天室好友列表
    /// </summary>
    /// <param name="result">Result.</param>
    void set_chatfriendlist(ISFSObject result) {
        // No check is made that the chat panel is open before the friend list is set.
        UISystemManager.uiManager.chatUI.set_chooselist(result);
    }
    #endregion
    /// <summary>
    /// Walks yzUI, then "EasyEarn_UI", then "EasyEarnIng_UI", and returns the innermost transform.
    /// It returns null as soon as any step is missing.
    /// </summary>
    private Transform GetEasyEarningUIExist() {
        if (UISystemManager.uiManager.yzUI != null) {
            Transform tf_EasyEarnUI; 
            if ((tf_EasyEarnUI = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI")) != null) 
                if ((tf_EasyEarnUI = tf_EasyEarnUI.FindChild("EasyEarnIng_UI")) != null) 
                    return tf_EasyEarnUI;
        }
        return null;
    }
    /// <summary>
    /// Handles a server push. The "refreshIcon", "challengeRefreshId" and "smartEarn" blocks each
    /// run when their key is present, so one notice can trigger several of them. The final switch
    /// handles one more key.
    /// </summary>
    private void SeverDeliveryNotice(SFSObject dataObject) {
        if (dataObject.ContainsKey("refreshIcon")) {
            Debug.Log("get_refreshIcon");
            bool reload = dataObject.GetBool("refreshIcon");
            Transform main = UISystemManager.uiManager.transform.FindChild("Main_UI");
            Transform ranking_ui = UISystemManager.uiManager.transform.FindChild("_Ranking");
            // The ranking refresh is requested whenever the ranking panel is open, whatever the
            // value of refreshIcon. Main data is reloaded only when the flag is true and Main_UI
            // is present.
            if (ranking_ui != null) {
                _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking", false, true);
            }
            
            if (reload == true && main != null) {
                _System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
            }
        }
        if (dataObject.ContainsKey("challengeRefreshId")) {
            Transform Ranking_ui = UISystemManager.uiManager.transform;
            // This return leaves the whole method, so while RankManager.going_to_atk is set, a
            // notice with "challengeRefreshId" also skips the smartEarn block and the key switch
            // below.
            if (RankManager.going_to_atk) {
                return;
            }
            // A Transform used as a condition relies on UnityEngine.Object's bool conversion, so
            // this is true only when the child was found.
            if (Ranking_ui.FindChild("_Ranking") ) { 
                UISystemManager.uiManager.rankingUI.case_id(dataObject); 
            }
        }

        #region 悠閒賺零用錢
        if (dataObject.ContainsKey("smartEarn")) {
            ISFSObject smartEarnResult = dataObject.GetSFSObject("smartEarn");
            // Types 1 to 4, 6 and 7 each call one YZEasyEarnIng_UI method and need the inner panel
            // that GetEasyEarningUIExist finds. Type 5 needs only "EasyEarn_UI". Other types are
            // ignored.
            int type = smartEarnResult.GetInt("type");
            switch (type) {
                case 1: {

                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateMarketPrice(smartEarnResult);
                        }

                    } break;
                case 2: {

                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateBidPrice(smartEarnResult);
                        }

                    } break;
                case 3: {
                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyHighestInNotYou(smartEarnResult);
                        }

                    } break;
                case 4: {

                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseNotifyUpdateNewBid(smartEarnResult);
                        }

                    } break;
                // Type 5 marks a new round. It goes to YZSmartEarnUI on the outer "EasyEarn_UI"
                // panel rather than the inner one.
                case 5: {
                        //新場開始，刷新悠閒賺零用錢面板
                        if (UISystemManager.uiManager.yzUI != null) {
                            Transform tf_EasyEarnUI;
                            if ((tf_EasyEarnUI = UISystemManager.uiManager.yzUI.transform.FindChild("EasyEarn_UI")) != null) {
                                tf_EasyEarnUI.GetComponent<YZSmartEarnUI>().OnResponseNotifyBegin();
                            }
                        }

                    } break;
                case 6: {

                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseUpdateLeaveCount(smartEarnResult);
                        }

                    }
                    break;
                case 7: {

                        Transform tf_EasyEarnUI;
                        if ((tf_EasyEarnUI = GetEasyEarningUIExist()) != null) {
                            tf_EasyEarnUI.GetComponent<YZEasyEarnIng_UI>().OnResponseEnd(smartEarnResult);
                        }

                    } break;
                default: {
                    } break;
            }
        }

        #endregion

        // Only the first key that GetKeys returns is switched on. So when a notice carries several
        // keys, only that first one can reach the cases below.
        string[] keys = dataObject.GetKeys();
        if (keys.Length > 0) {

            string mesT = keys[0];

            switch (mesT) {
                case "pick": {
                        // A "pick" notice is passed to the scene's resource handler without any UI
                        // check.
                        _System.scence.Resoure.SeverDeliveryNoticePick(dataObject.GetSFSObject("pick"));
                        break;
                    }
                case "newMail": {
                        // The mail marker is set only when the flag is true and Main_UI is open.
                        bool newMail = dataObject.GetBool("newMail");
                        if (newMail == true) {
                            if (UISystemManager.uiManager.transform.FindChild("Main_UI")) {
                                UISystemManager.uiManager.mainInfo.new_mes("mail");
                            }
                        }
                        break;
                    }
                case "newFriend": {
                        if (UISystemManager.uiManager.transform.FindChild("Main_UI")) {
                            UISystemManager.uiManager.mainInfo.new_mes("friend");
                        }
                        break;
                    }
                case "rechargeSuccess": {
                        //充值成功
                        int gem = dataObject.GetInt("rechargeSuccess");
                        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("recharge_warm_tip1", gem.ToString()), 1);
                        _System.gamedate.GetMainDate().gold += gem;
                        //右上角更新資料
                        if (UISystemManager.uiManager.mainInfo != null) {
                            UISystemManager.uiManager.mainInfo.update_money();
                            UISystemManager.uiManager.mainInfo.Change_Pay();
                        }
                        break;
                    }
                default:
                    break;
            }

        }
    }

    #region 私聊
    /// <summary>
    /// Builds a sender from the private chat request and opens a chat with it through
    /// Friend_to_Chat, passing null as the second argument.
    /// </summary>
    private void OnChatGetPrivateChatInfo(ISFSObject result) {
        #region 解析 sender
        sender s = new sender();

        s.userAccount = result.GetUtfString("userAccount");
        s.sexal = FriendManager.getSexMark(result.GetInt("sex"));
        s.userroleId = result.GetInt("roleId");
        s.userid = result.GetInt("userId");
        s.name = result.GetUtfString("name");
        // GetCountryName gives a country code that is replaced by localized text. Any code other
        // than the three listed leaves the country blank.
        s.contry = _System.pubElemt.GetCountryName(result.GetInt("country"));
        string conc = string.Empty;

        switch (s.contry) {
            case "shu":
                conc = MutliLanguage.GetText("comm_country_shu");
                break;
            case "wu":
                conc = MutliLanguage.GetText("comm_country_wu");
                break;
            case "wei":
                conc = MutliLanguage.GetText("comm_country_wei");
                break;
        }
        s.contry = conc;
        #endregion 解析 sender
        UISystemManager.uiManager.Friend_to_Chat(s,null);
    }

    #endregion

    // 悠閒賺零用錢 升級商隊狀態
    private void OnRelayShowCaravanResponse(ISFSObject result) {
        // yzUI is used without a null check, so the caravan panel must be loaded when this
        // response arrives.
        UISystemManager.uiManager.yzUI.SetShangduiInfoFromSfs(result);
    }

    // 行商招聘
    private void OnRelayRecruitCaravanResponse(ISFSObject result) {
        // Like the caravan status handler, this relies on yzUI being loaded.
        UISystemManager.uiManager.yzUI.SetShangduiType(result);
    }
}
