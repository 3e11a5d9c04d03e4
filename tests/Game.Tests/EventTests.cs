/*
 * Exercises the event screens in scripted sessions: the feast and campaign-cash icons on the main
 * city, the recharge and spend rebates, the dragon palace searches, the opening gifts and the gift
 * code, most of them reached through the special tab of the events hub. Each test sends one
 * command list and searches the output, stripped of carriage returns, for server requests and
 * dumped labels. Some tests pass a named server variant through GameRun.Over to get refused
 * claims, gold rewards or other data.
 */
using Xunit;

public class EventTests
{
    static readonly string Server = GameRun.Server;
    const string E = "UIManager/Activity_UI/";
    /// <summary>
    /// Opens the events hub from the main city and then its special tab; list entries are clicked
    /// by number from there.
    /// </summary>
    const string ToSpecial = GameRun.ToCity + "click UIManager/Main_UI/activity_enter\nwait 2\nclick " + E + "special\nwait 2\n";
    const string D = "UIManager/DragonPalace/";

    /// <summary>
    /// Strips carriage returns so fragments written with \n match either line ending.
    /// </summary>
    static string Run(string script) => GameRun.Run(Server, script).Replace("\r", "");

    [Fact]
    public void FeastIconShowsTheRationsAndTakesThem()
    {
        // Entry 1 of the main city's activity list opens the feast window; taking the rations
        // requests the result and shows the gained amount as a tip.
        string output = Run(GameRun.ToCity + "click UIManager/Main_UI/activity_List/1\nwait 2\ntree UIManager/FeastArmy_UI\n"
            + "click UIManager/FeastArmy_UI/btn_feastArmy_get\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("server <- Dungeons.showFeastArmyResult {}", output);
        // The feast offers 60 rations against a current 85 of 150.
        Assert.Contains("reward \"犒賞三軍可得軍糧60\"\n  mine \"當前軍糧 85 / 150\"", output);
        Assert.Contains("server <- Dungeons.getFeastArmyResult {}", output);
        Assert.Contains("\"[00CC00]獲得軍糧60\"", output);
    }

    [Fact]
    public void CampaignCashEventShowsItsRulesAndGoesToTheCampaign()
    {
        // Entry 17 of the main city's activity list opens the campaign-cash event; its go button
        // leads to the campaign map, whose page is requested again.
        string output = Run(GameRun.ToCity + "click UIManager/Main_UI/activity_List/17\nwait 2\ntree UIManager/MoneyGo_UI\n"
            + "click UIManager/MoneyGo_UI/btn_go\nwait 2\ntree UIManager/Duplicate/duplicateBG/Panel/List/2");
        Assert.Contains("server <- Activities.getDungeonRewardActivityIntro {}", output);
        Assert.Contains("title \"攻城送元寶\"\n  icon [icon2]\n  opentime \"3月1日 00:00-3月7日 23:59\"\n  contime \"[ff2222]剩餘2天5小時\"", output);
        Assert.Contains("rule \"活動期間每攻克一個據點，額外獲得元寶5；首次攻克城池再得元寶50。\"\n  tex [tex2]", output);
        Assert.Contains("server <- Dungeons.getDungeonsPage {}", output);
        Assert.Contains("master \"Xu Huang\"", output);
    }

    [Fact]
    public void RechargeAndSpendRebatesShowTheirTiersAndGiveAReachedOne()
    {
        // The second claim of each (a tier not reached) is refused.
        string output = GameRun.Run(GameRun.Over("rebate-refused"), ToSpecial + "click " + E + "Special_UI/list/12\nwait 2\ntree UIManager/Recharge_rebate\n"
            + "click UIManager/Recharge_rebate/rebate_List/102\nwait 2\ntree UIManager/Recharge_rebate/rebate_List/102\ntree UIManager/warm_object\nclick UIManager/Recharge_rebate/rebate_List/103\nwait 1\n"
            + "click UIManager/Recharge_rebate/close\nwait 1\ntree " + E + "Special_UI/list/12/present\nclick " + E + "Special_UI/list/18\nwait 2\ntree UIManager/Recharge_mode\n"
            + "click UIManager/Recharge_mode/rebate_List/201\nwait 2\ntree UIManager/Recharge_mode/rebate_List/201\nclick UIManager/Recharge_mode/rebate_List/203\nwait 1\ntree UIManager/warm_object").Replace("\r", "");
        Assert.Contains("server <- Activities.getRechargeActivityInfo {}", output);
        // The fill is consistent with recharged over recharged plus remaining: 1200 / (1200 +
        // 1800) = 0.4; the spend bar below gives 250000 / 500000 = 0.5.
        Assert.Contains("bar =0.4", output);
        Assert.Contains("next \"再充值[c4730a]1800元寶可領下一檔返利\"", output);
        Assert.Contains("Recharged \"已充值 1200\"", output);
        // The first tier was taken, the second is reached, the third is not reached yet.
        Assert.Contains("101\n      icon [box1_on]\n      day \"[c4730a]五百禮包[-]\"\n      get [get]\n      reward0 \"元寶x50\"\n      reward1 \"[00CC00]金創藥[-]x5\"", output);
        Assert.Contains("102\n      icon [box2_on]\n      day \"[c4730a]千元禮包[-]\"\n      get\n      reward0 \"元寶x120\"\n      reward1 \"[00aeef]鐵礦石[-]x3\"\n      reward2 \"銀兩x20000\"", output);
        Assert.Contains("103\n      icon [box3]\n      day \"[c4730a]豪華禮包[-]\"\n      get\n", output);
        // Tier 102, the reached one, is claimed first; the claim of 103 afterwards is the refused
        // one.
        Assert.Contains("server <- Activities.getRechargeActivityReward {\"rewardType\":102}", output);
        // After the claim the tier dumps with its get marker set, like the taken tier 101.
        Assert.Contains("102\n  icon [box2_on]\n  day \"[c4730a]千元禮包[-]\"\n  get [get]", output);
        Assert.Contains("獲得鐵礦石x3 \"[00CC00]獲得鐵礦石x3\"", output);
        // The hub's present marker for entry 12 dumps with no value after the window is closed.
        Assert.Contains("> tree " + E + "Special_UI/list/12/present\npresent\n", output);
        Assert.Contains("server <- Activities.getConsumeActivityInfo {}", output);
        Assert.Contains("bar =0.5", output);
        Assert.Contains("next \"再消費[c4730a]250000銀兩可領下一檔返利\"\n  Titile \"消費返利\"", output);
        Assert.Contains("Recharged \"已消費 250000\"", output);
        Assert.Contains("202\n      icon [box2_on]\n      day \"[c4730a]二十萬禮包[-]\"\n      get [get]\n      reward0 \"將魂x100\"", output);
        Assert.Contains("203\n      icon [box3]\n      day \"[c4730a]五十萬禮包[-]\"\n      get\n", output);
        Assert.Contains("server <- Activities.getConsumeActivityReward {\"rewardType\":201}", output);
        Assert.Contains("201\n  icon [box1_on]\n  day \"[c4730a]十萬禮包[-]\"\n  get [get]", output);
        // Currency tips are left out of the spend rebate's tips; the item's is shown.
        Assert.Contains("獲得封魔石x2 \"[00CC00]獲得封魔石x2\"", output);
        Assert.DoesNotContain("獲得銀兩x5000 \"", output);
        // Tips collect under warm_object in order, so the final dump shows each refusal right
        // after the last tip of its rebate's successful claim.
        Assert.Contains("獲得銀兩x20000 \"[00CC00]獲得銀兩x20000\"\n  領取失敗 \"[ff2222]領取失敗\"", output);
        Assert.Contains("獲得封魔石x2 \"[00CC00]獲得封魔石x2\"\n  領取失敗 \"[ff2222]領取失敗\"", output);
    }

    [Fact]
    public void DragonPalaceShowsThePalacesSearchesAndRefreshes()
    {
        // Ladder2 opens the window for that palace; search0 and search1 send one and ten searches,
        // and the refresh is confirmed with yes.
        string output = Run(ToSpecial + "click " + E + "Special_UI/list/19\nwait 2\ntree UIManager/DragonPalace\nclick " + D + "Lader/Ladder2\nwait 0.5\n"
            + "tree " + D + "window\nclick " + D + "search/search0\nwait 1\ntree UIManager/warm_object\ntree " + D + "fengxiaoling\n"
            + "click " + D + "search/search1\nwait 1\ntree " + D + "rewardP\nclick " + D + "rewardP/sure\nclick " + D + "Refreshui/refresh\nwait 0.5\n"
            + "tree " + D + "refreshPanel\nclick " + D + "refreshPanel/yes\nwait 1\ntree " + D + "hero");
        // Entry 19 of the special tab opens the dragon palace, which requests its data on opening.
        Assert.Contains("server <- Activities.getDragonTemple {}", output);
        Assert.Contains("ui_name \"大鬧龍宮\"\n  active_name \"龍王寶庫開啟\"\n  active_time \"01:02:03後刷新獎勵\"", output);
        Assert.Contains("overTime \"3月12日 23:59 結束\"\n  fengxiaoling \"x12\"", output);
        Assert.Contains("Title \"本期武將\"\n    name \"[6C6C6C]馬超\"", output);
        Assert.Contains("Ladder0\n      name \"水晶宮\"", output);
        Assert.Contains("Ladder4\n      name \"龍王殿\"", output);
        Assert.Contains("info \"[dd23ff]夜明殿 獎勵[-]\n元寶 x20,鐵礦石 x3\n將魂 x50\"", output);
        Assert.Contains("server <- Activities.seekDragonTemple {\"times\":1}", output);
        Assert.Contains("獲得封魔石x2 \"[00CC00]獲得封魔石x2\"", output);
        // After the single search the seal count reads x11 instead of x12.
        Assert.Contains("fengxiaoling \"x11\"", output);
        Assert.Contains("server <- Activities.seekDragonTemple {\"times\":10}", output);
        Assert.Contains("Label \"探寶獲得：[00CC00]金創藥 x3,[00aeef]鐵礦石 x2\n[00CC00]趙雲魂魄 x4\"", output);
        Assert.Contains("info \"花費[c4730a]150元寶刷新龍宮？\"\n  warm \"刷新後探索進度重置\"", output);
        Assert.Contains("server <- Activities.getRefreshDragonTemple {}", output);
        // After the refresh the featured hero has changed.
        Assert.Contains("name \"[6C6C6C]黃忠\"", output);

        // "dragon-gold": the single search reaches the 龍王殿 and both searches give gold, a currency, not a tool.
        string gold = GameRun.Run(GameRun.Over("dragon-gold"), ToSpecial + "click " + E + "Special_UI/list/19\nwait 2\nclick " + D + "search/search0\nwait 1\n"
            + "tree " + D + "rewardP\nclick " + D + "rewardP/sure\nclick " + D + "search/search1\nwait 1\ntree " + D + "rewardP").Replace("\r", "");
        // With dragon-gold the single search result names the palace reached, and the ten-search
        // label lists the gold with no colour tag.
        Assert.Contains("Label \"[dd23ff]抵達龍王殿，獲得：元寶 x100\"", gold);
        Assert.Contains("Label \"探寶獲得：[00CC00]金創藥 x3,元寶 x100\"", gold);
    }

    [Fact]
    public void TooFewSealsForASearchAskToBuyThemWithGold()
    {
        // search2 needs more seals than the 12 held, so no search is sent and the gold tips ask to
        // buy the rest.
        string output = Run(ToSpecial + "click " + E + "Special_UI/list/19\nwait 2\nclick " + D + "search/search2\nwait 1\ntree " + D + "GoldUseTips");
        Assert.DoesNotContain("server <- Activities.seekDragonTemple", output);
        // The label's numbers agree: 38 seals at 20 each cost 760.
        Assert.Contains("Label2 \"封妖令剩餘12個 [ff2222]760[-] 是否花費元寶購買38個封妖令（每個20元寶）？\"", output);
    }

    [Fact]
    public void OpeningGiftsShowTheirPacksAndGiveTheReachedOnes()
    {
        // Entries 10, 11 and 13 open the recharge gift, recruit gift and level gift windows in
        // turn, each closed with back before the next; pack p2 is claimed in the first and last,
        // and the recruit gift through its single get button.
        string output = Run(ToSpecial + "click " + E + "Special_UI/list/10\nwait 2\ntree UIManager/Recharge_present\n"
            + "click UIManager/Recharge_present/list/p2/btn_get\nwait 2\ntree UIManager/Recharge_present/list/p2\ntree UIManager/Recharge_present/items\ntree UIManager/warm_object\n"
            + "click UIManager/Recharge_present/back\nwait 1\nclick " + E + "Special_UI/list/11\nwait 2\ntree UIManager/General_present\n"
            + "click UIManager/General_present/get\nwait 2\ntree UIManager/General_present/get\ntree UIManager/warm_object\n"
            + "click UIManager/General_present/back\nwait 1\nclick " + E + "Special_UI/list/13\nwait 2\ntree UIManager/Upgrade_present\n"
            + "click UIManager/Upgrade_present/list/p2/btn_get\nwait 2\ntree UIManager/Upgrade_present/items\ntree UIManager/warm_object");
        Assert.Contains("server <- ActivityOpen.getActivityOpenRechargeInfo {}", output);
        Assert.Contains("main_name \"開服充值送禮\"\n  recharge_money \"300 元寶\"", output);
        // The first pack was taken; the third is not reached yet: its button is grey.
        Assert.Contains("day \"[00CC00]禮包1\"\n      name \"首充禮包\"\n      get [get]\n      btn_get\n        Background [btn_grey]\n        label \"已領取\"", output);
        Assert.Contains("name \"累充100元寶\"\n      get\n      btn_get\n        Background [btn_yellow]\n        label \"領取\"", output);
        // A pack not yet reached keeps the label of a claimable one but a grey button.
        Assert.Contains("name \"累充500元寶\"\n      get\n      btn_get\n        Background [btn_grey]\n        label \"領取\"", output);
        Assert.Contains("copy\n      icon [gold]\n      name \"[dd23ff]100\"\n    copy(Clone)\n      icon [assets]\n      name \"[dd23ff]300\"", output);
        Assert.Contains("icon [icon_2003]\n      name \"鐵礦石x2\"\n    copy(Clone)\n      icon [lvlingqi]", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenRechargeReward {\"numId\":2}", output);
        // The claimed pack dumps with get set, a grey button and the taken label, and the items
        // list shows the pack's contents.
        Assert.Contains("p2\n  2\n  bg_light [light]\n  icon [box2]\n  day \"[00CC00]禮包2\"\n  name \"累充100元寶\"\n  get [get]\n  btn_get\n    Background [btn_grey]\n    label \"已領取\"", output);
        Assert.Contains("items\n  copy\n    icon [icon_fm1]\n    name \"封魔石x3\"\n  copy(Clone)\n    icon [assets]\n    name \"銀兩x50000\"", output);
        Assert.Contains("獲得銀兩x50000 \"[00CC00]獲得銀兩x50000\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenRecruitHeroInfo {}", output);
        Assert.Contains("main_name \"開服招募送名將\"\n  time \"活動時間：3月1日~3月7日\"", output);
        Assert.Contains("h1\n      head [head_101]\n      name \"[00aeef]關羽\"\n    h2\n      head [head_103]\n      name \"[00aeef]趙雲\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenRecruitHeroReward {}", output);
        // The recruit gift's button turns grey with the taken label after the claim.
        Assert.Contains("get\n  Background [btn_grey]\n  Label \"已領取\"", output);
        Assert.Contains("\"[00CC00]獲得關羽魂魄x10，趙雲魂魄x10\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenUpgradeLevelInfo {}", output);
        Assert.Contains("day \"第1重\"\n      name \"10級禮包\"\n      get [get]", output);
        Assert.Contains("items\n    copy\n      icon [assets]\n      name \"銀兩x10000\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenUpgradeLevelReward {\"numId\":2}", output);
        Assert.Contains("items\n  copy\n    icon [gold]\n    name \"元寶x50\"\n  copy(Clone)\n    icon [stone_1]\n    name \"鑽孔石x2\"", output);
        Assert.Contains("獲得聲望x300 \"[00CC00]獲得聲望x300\"", output);
    }

    [Fact]
    public void GiftCodeFromTheEventsHubSendsTheTypedCode()
    {
        // The typed code is shown in the input and its label, and it is sent as cdkey exactly as
        // typed.
        string output = Run(ToSpecial + "click " + E + "Special_UI/list/14\nwait 1\n"
            + "input UIManager/Get_Present/Input SPRING88\ntree UIManager/Get_Present\nclick UIManager/Get_Present/get_present\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("Get_Present\n  Input <SPRING88>\n    Label \"SPRING88\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenCdKeyReward {\"cdkey\":\"SPRING88\"}", output);
        Assert.Contains("\"[00CC00]兌換成功，獲得元寶x88\"", output);
    }
}
