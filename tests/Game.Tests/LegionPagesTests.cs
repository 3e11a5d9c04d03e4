/*
 * Exercises the legion activity pages (offerings, money tree, god tree, farm and god vessel)
 * through GameRun scripts. Assertions match the logged requests and the tree dumps, which nest
 * children two spaces deeper per level. Run strips carriage returns so the multi-line
 * expectations, written with \n only, line up with the dump text. Every test enters through
 * ToLegion, and the farm and vessel tests continue through ToFarm. The refusing cases check that a
 * request is absent and a red warning is shown.
 */
using Xunit;

public class LegionPagesTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the legion hall from the HUD.
    const string ToLegion = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/legion\nwait 2\n";
    /// <summary>
    /// The prefixes end in a slash so child names can be appended directly.
    /// </summary>
    const string My = "UIManager/ArmyGroup/MyArmyGroup/";
    const string God = My + "OfferingGod/", Money = My + "WaveMoney/", Tree = My + "GodTree/", Farm = "UIManager/ArmyFarm/";
    /// <summary>
    /// Reaches the farm from the legion hall's activity list.
    /// </summary>
    const string ToFarm = ToLegion + "click " + My + "ActivitieUI/farm\nwait 2\n";

    /// <summary>
    /// Removing \r lets expectations that contain \n match the output line by line.
    /// </summary>
    static string Run(string script) => GameRun.Run(Server, script).Replace("\r", "");

    [Fact]
    public void OfferingsAndTheWarGodCall()
    {
        // Offers at burner0, then at burner1, accepting the TipTwo prompt. It then calls the war
        // god through a second prompt, switches the auto option to row 2 and closes the page.
        string output = Run(ToLegion + "click " + My + "ActivitieUI/god\nwait 2\ntree " + My + "OfferingGod\n"
            + "click " + God + "burner0\nwait 1\ntree " + God + "offerCount\nclick " + God + "burner1\nwait 1\nclick UIManager/TipTwo/GameObject/OK\nwait 1\n"
            + "click " + God + "God\nwait 1\ntree UIManager/TipTwo\nclick UIManager/TipTwo/GameObject/OK\nwait 2\ntree " + My + "OfferingGod\n"
            + "click " + God + "Auto/2/gou2\nwait 1\ntree " + God + "Auto\nclick " + God + "Close\nwait 1");
        Assert.Contains("server <- Legion.getLegionOfferingGodInfo {}", output);
        Assert.Contains("burner1\n    name \"高香\"\n    cost \"元寶20\n聲望+200\"", output);
        // Counters read used over limit: offerCount shows 1/3 on opening and 2/3 after the first
        // offering.
        Assert.Contains("offerCount \"1/3\"\n  offerTime \"\"\n  callCount \"0/1\"", output);
        // On opening, auto row 1 is ticked: gou1 has its sprite and row 2's gou2 has none.
        Assert.Contains("gou1 [gou]\n    2\n      gou2\n", output);
        Assert.Contains("server <- Legion.offeringGod {\"type\":1}", output);
        Assert.Contains("offerCount \"2/3\"", output);
        Assert.Contains("server <- Legion.offeringGod {\"type\":2}", output);
        Assert.Contains("Des \"確定花費100元寶召喚戰神嗎？全團獲得[00CC00]300[-]獎勵\"", output);
        // The call asks for the page again, which now shows the war god.
        Assert.Contains("server <- Legion.callWarlord {}\nserver <- Legion.getLegionOfferingGodInfo {}", output);
        Assert.Contains("callCount \"1/1\"\n  callTips \"戰神降臨\n全團攻擊+10%\"", output);
        // The auto row is set by its own Auto.offeringGod request, which carries the row number as
        // its type.
        Assert.Contains("server <- Auto.offeringGod {\"type\":2}", output);
        // After the click the tick sits on row 2, and row 3 stays unticked.
        Assert.Contains("  2\n    gou2 [gou]\n  3\n    gou3\n", output);
        // Closing the page must request the main legion info again, so only the output after the
        // Close click is searched.
        Assert.Contains("server <- Legion.getMyLegionInfo {}", output.Substring(output.IndexOf("OfferingGod/Close")));
    }

    [Fact]
    public void MoneyTreeIsJoinedAndItsCooldownBought()
    {
        // Opens the money tree, joins it by clicking the effect, dumps the page, buys off the
        // cooldown through the prompt, then dumps slot 3 and the cooldown node.
        string output = Run(ToLegion + "click " + My + "ActivitieUI/CashCow\nwait 2\ntree " + My + "WaveMoney\nclick " + Money + "effect\nwait 3\n"
            + "tree " + My + "WaveMoney\nclick " + Money + "coolTime/button\nwait 1\ntree UIManager/TipTwo\nclick UIManager/TipTwo/GameObject/OK\nwait 2\n"
            + "tree " + Money + "list/3\ntree " + Money + "coolTime");
        Assert.Contains("server <- Legion.getLegionMoneyTreeDataList {}", output);
        // Joined members are listed under numbered slots, each with a colour-tagged name and a
        // head sprite.
        Assert.Contains("1\n      name \"[C4730A]Guan Yu\"\n      head [head_3]\n    2\n      name \"[C4730A]Zhang Fei\"", output);
        Assert.Contains("cur \"2\"\n  max \"/5\"", output);
        Assert.Contains("server <- Legion.joinMoneyTree {}", output);
        Assert.Contains("3\n      name \"[C4730A]Liu Bei\"\n      head [head_2]", output);
        // After joining, the count goes from 2 to 3 of 5, and a 0:29:58 countdown with a speed-up
        // button appears.
        Assert.Contains("cur \"3\"\n  max \"/5\"\n  time \"0:29:58\"\n  coolTime\n    button [btn_speedup]", output);
        Assert.Contains("Des \"你確定花費10元寶來取消冷卻\"", output);
        Assert.Contains("server <- Legion.accelerateLegionMoneyTreeCooldownTime {}", output);
        // Once the cooldown is bought, slot 3 and the cooldown button dump with no text or sprite.
        Assert.Contains("3\n  name\n  head\n", output);
        Assert.Contains("coolTime\n  button\n", output);
    }

    [Fact]
    public void MoneyTreeIsNotJoinedDuringTheCooldown()
    {
        string output = Run(ToLegion + "click " + My + "ActivitieUI/CashCow\nwait 2\nclick " + Money + "effect\nwait 2\n"
            + "click " + Money + "effect\nwait 1\ntree UIManager/warm_object");
        // Split gives one piece before the first match and one after each match. Skipping the
        // first leaves one piece per request, so Single demands exactly one join although the
        // effect was clicked twice.
        Assert.Single(output.Split("server <- Legion.joinMoneyTree").Skip(1));
        Assert.Contains("\"[ff2222]軍團搖錢冷卻中\"", output);
    }

    [Fact]
    public void GodTreeFruitIsWateredAndPicked()
    {
        // Opens the god tree, selects slot 1 and dumps its water reward, waters it, dumps the slot
        // and the countdown, then clicks slot 0 and dumps it.
        string output = Run(ToLegion + "click " + My + "ActivitieUI/GodTree\nwait 2\ntree " + My + "GodTree\nclick " + Tree + "Fruits/1\nwait 0.5\n"
            + "tree " + Tree + "WaterReward\nclick " + Tree + "Water\nwait 1\ntree " + Tree + "Fruits/1\ntree " + Tree + "waterTime\n"
            + "click " + Tree + "Fruits/0\nwait 1\ntree " + Tree + "Fruits/0\ntree UIManager/warm_object");
        Assert.Contains("server <- Legion.getLegionGodTreeInfo {}", output);
        // Slot 0 is the ripe reputation fruit and shows the hand. Slot 1's silver fruit shows its
        // 2/5 water count instead.
        Assert.Contains("0\n      close \"\"\n      hand [hand]\n      icon [reputation1]\n      kuang [kuang]\n      info \"[00aeef]聲望果\"", output);
        Assert.Contains("icon [assets0]\n      kuang [kuang]\n      info \"[00CC00]銀兩果\n已澆水2/5次\"", output);
        // Only the first locked slot shows what opens it.
        Assert.Contains("close \"軍團5級\"", output);
        Assert.DoesNotContain("軍團6級", output);
        // The daily watering rule and the countdown are shown before any watering.
        Assert.Contains("Info \"全團成員每天可為神樹果實澆水3次\"\n  waterTime \"00:01:33\"\n  Water [Gourd_1]", output);
        Assert.Contains("name \"銀兩果\"\n  watertime \"成熟需澆水 2/5\"\n  reward \"銀兩+5000\"", output);
        // Watering sends fruitId 12 for the fruit in slot 1. Its count then goes from 2/5 to 3/5,
        // and the countdown restarts at 00:59:59.
        Assert.Contains("server <- Legion.waterLegionGodTreeFruit {\"fruitId\":12}", output);
        Assert.Contains("info \"[00CC00]銀兩果\n已澆水3/5次\"", output);
        Assert.Contains("waterTime \"00:59:59\"", output);
        // Clicking the ripe slot 0 picks fruitId 11. The slot then shows reputation0 and 0/5
        // waterings.
        Assert.Contains("server <- Legion.getLegionGodTreeFruitReward {\"fruitId\":11}", output);
        Assert.Contains("hand\n  icon [reputation0]\n  kuang [kuang]\n  info \"[00aeef]聲望果\n已澆水0/5次\"", output);
        Assert.Contains("\"[00CC00]銀兩果吸飽了水\"", output);
        Assert.Contains("\"[00CC00]獲得聲望300\"", output);
    }

    [Fact]
    public void GodTreeRipeFruitIsNotWatered()
    {
        // The first slot, chosen when the page opens, is ripe.
        string output = Run(ToLegion + "click " + My + "ActivitieUI/GodTree\nwait 2\nclick " + Tree + "Water\nwait 1\ntree UIManager/warm_object");
        Assert.DoesNotContain("waterLegionGodTreeFruit", output);
        Assert.Contains("\"[ff2222]請先採摘成熟的果實\"", output);
    }

    [Fact]
    public void FarmPlotsArePlantedHarvestedBoughtAndFriendsHelped()
    {
        // Drags seed 0 onto empty plot 3 and waits for it to grow, then harvests plot 1, asks for
        // help on it and clears it. It speeds up plot 2 with gold and buys plot 4. Finally it
        // opens a legion friend's farm from the member list and helps on their plot 2.
        string output = Run(ToFarm + "tree " + Farm + "Fields\nclick " + Farm + "btnseedbag\nwait 2\ntree " + Farm + "SeedBag\n"
            + "drop " + Farm + "SeedBag/SeedBagList/0/seed " + Farm + "Fields/3/field\nwait 3\ntree " + Farm + "Fields/3\ntree " + Farm + "SeedBag/SeedBagList/0\nwait 4\n"
            + "tree " + Farm + "Fields/3/event\nclick " + Farm + "Fields/1/event/get\nwait 2\ntree " + Farm + "Fields/1/event\n"
            + "click " + Farm + "Fields/1/event/btn_help\nwait 1\ntree " + Farm + "Fields/1/event/help\nclick " + Farm + "Fields/1/event/help\n"
            + "click " + Farm + "Fields/1/event/btn_clear\nwait 1\ntree " + Farm + "Fields/1/event/tree\n"
            + "click " + Farm + "Fields/2/event/tree/speedup\nwait 1\ntree " + Farm + "BuyPanel\nclick " + Farm + "BuyPanel/yes\nwait 1\ntree " + Farm + "Fields/2/event\n"
            + "click " + Farm + "Fields/4/event/cost\nwait 1\ntree " + Farm + "BuyPanel/info\nclick " + Farm + "BuyPanel/yes\nwait 1\ntree " + Farm + "Fields/4\ntree " + Farm + "Fields/5\n"
            + "click " + Farm + "memberlist\nwait 2\ntree " + Farm + "MemberPanel\nclick " + Farm + "MemberPanel/general_list/RoleHead(Clone)\nwait 2\n"
            + "tree " + Farm + "Fields/2\nclick " + Farm + "Fields/2/event/help\nwait 2\ntree " + Farm + "Fields/2/event/help\ntree UIManager/warm_object");
        Assert.Contains("server <- LegionFarm.getMyLegionInfo {}", output);
        // Plot 1 starts grown: its tree has the tree_1 sprite and a get button, with no timer.
        Assert.Contains("1\n    field [field1]\n    event\n      cost\n      tree\n        tree [tree_1]\n        seed\n        speedup\n        time\n      get [btn_get]", output);
        // Plot 2 is growing, with a 01:59:58 countdown and a speed-up button.
        Assert.Contains("tree [itemtree0]\n        seed\n        speedup [btn_speedup]\n        time \"01:59:58\"", output);
        // Unopened plots 4 and 5 both use field0 but show different cost sprites.
        Assert.Contains("4\n    field [field0]\n    event\n      cost [costmoney]", output);
        Assert.Contains("5\n    field [field0]\n    event\n      cost [costarmy]", output);
        Assert.Contains("server <- LegionFarm.getSeedList {}", output);
        Assert.Contains("seed [seed_1]\n      quality [quality3]\n      name \"人參種子\"\n      num \"2\"", output);
        // A seed with no stock keeps an empty count and a red hint to buy it by dragging it onto a
        // field.
        Assert.Contains("name \"搖錢樹種子\"\n      num \"\"\n      empty \"[ff2222]拖到田裡購買\"", output);
        // Further seed rows are clones named after the first row.
        Assert.Contains("0(Clone)\n      seed [seed_3]", output);
        // The seed dragged onto the empty third plot grows, and the plot is asked for when its time is up.
        Assert.Contains("server <- LegionFarm.plant {\"plantId\":1,\"farmIndex\":3}", output);
        // The time is matched only up to "00:00:0", so any remaining seconds under ten pass.
        Assert.Contains("tree [itemtree0]\n      seed [seed_1]\n      speedup [btn_speedup]\n      time \"00:00:0", output);
        // Planting uses one seed, so the stock falls from 2 to 1.
        Assert.Contains("name \"人參種子\"\n  num \"1\"", output);
        Assert.Contains("server <- LegionFarm.refreshFarmIndex {\"farmIndex\":3}", output);
        Assert.Contains("event\n  cost\n  tree\n    tree [tree_1]\n    seed\n    speedup\n    time\n  get [btn_get]", output);
        Assert.Contains("server <- LegionFarm.harvest {\"farmIndex\":1}", output);
        // After the harvest, plot 1 holds a spent tree, and clear and help buttons replace get.
        Assert.Contains("tree [itemtree1]\n    seed\n    speedup\n    time\n  get\n  help\n  btn_clear [btn_clear]\n  btn_help [btn_help]", output);
        Assert.Contains("server <- LegionFarm.askForHelp {\"farmIndex\":1}", output);
        // After askForHelp the help node switches to the btn_helpme sprite.
        Assert.Contains("help [btn_helpme]", output);
        Assert.Contains("server <- LegionFarm.removePlant {\"farmIndex\":1}", output);
        // The speed-up is expected to send both getSpeedUpCost and speedUp for plot 2, with the
        // 12-gold price shown in BuyPanel.
        Assert.Contains("server <- LegionFarm.getSpeedUpCost {\"farmIndex\":2}", output);
        Assert.Contains("info \"確定花費12元寶讓作物立即成熟嗎？\"\n  yes [btn_yes]", output);
        Assert.Contains("server <- LegionFarm.speedUp {\"farmIndex\":2}", output);
        Assert.Contains("tree [tree_2]\n    seed\n    speedup\n    time\n  get [btn_get]", output);
        Assert.Contains("info \"花費100元寶開墾此田？\"", output);
        Assert.Contains("server <- LegionFarm.expandFarm {\"farmIndex\":4}", output);
        // Once plot 4 is bought it turns to field1, and plot 5 now shows the costmoney sprite that
        // plot 4 had.
        Assert.Contains("4\n  field [field1]", output);
        Assert.Contains("5\n  field [field0]\n  event\n    cost [costmoney]", output);
        Assert.Contains("server <- LegionFarm.getLegionFriendList {}", output);
        // The member panel marks the chosen head, Liu Bei, with head_choose. It shows icon_help on
        // Guan Yu's row.
        Assert.Contains("name \"Liu Bei\"\n      help\n      Background [head_choose]\n    RoleHead(Clone)\n      head\n        head [head_3]\n"
            + "      level \"Lv18\"\n      name \"Guan Yu\"\n      help [icon_help]", output);
        // The friend's user and server ids from the member list are carried into the help request
        // together with farmIndex 2.
        Assert.Contains("server <- LegionFarm.getFriendLegionInfo {\"friendUserId\":1002,\"friendServerId\":3}", output);
        Assert.Contains("tree [cointree1]\n      seed\n      speedup\n      time\n    get\n    help [btn_helpme]", output);
        Assert.Contains("server <- LegionFarm.helpLegionFriend {\"friendUserId\":1002,\"friendServerId\":3,\"farmIndex\":2}", output);
        // After helping, the help node dumps with no sprite.
        Assert.Contains("> tree UIManager/ArmyFarm/Fields/2/event/help\nhelp\n", output);
        Assert.Contains("\"[00CC00]收穫人參x2 靈芝種子x1\"", output);
        Assert.Contains("\"[00CC00]幫助Guan Yu獲得靈芝x1\"", output);
    }

    [Fact]
    public void FarmPlotLockedByTheLegionIsNotBought()
    {
        // Clicks the cost of plot 5, whose opening depends on the legion level.
        string output = Run(ToFarm + "click " + Farm + "Fields/5/event/cost\nwait 1\ntree UIManager/warm_object\ntree " + Farm + "BuyPanel");
        Assert.DoesNotContain("expandFarm", output);
        Assert.Contains("\"[ff2222]軍團6級開放此田\"", output);
        // BuyPanel's children carry no text or sprite, so no purchase prompt was filled in.
        Assert.Contains("BuyPanel\n  info\n  yes\n  no\n", output);
    }

    [Fact]
    public void GodVesselRefinesAndItsHighTabIsLocked()
    {
        const string V = "UIManager/GodVessel/";
        // Opens the vessel from the farm, selects item_1, turns batch on, refines, then switches
        // to tab2.
        string output = Run(ToFarm + "click " + Farm + "ding\nwait 2\ntree UIManager/GodVessel\nclick " + V + "list/item_1\nwait 1\n"
            + "click " + V + "batch\nclick " + V + "Refine\nwait 1\ntree " + V + "struct\ntree UIManager/warm_object\nclick " + V + "tabs/tab2\nwait 1\ntree UIManager/GodVessel");
        Assert.Contains("server <- GodVessel.getDrugsList {}", output);
        // Opening selects the first drug (id 101, index 0). Clicking item_1 then asks for id 102,
        // index 1.
        Assert.Contains("server <- GodVessel.getDrugInfo {\"type\":1,\"id\":101,\"index\":0}", output);
        Assert.Contains("item_0\n      name \"強身丹\"\n      bg [box_yellow_0]\n    item_1\n      name \"破軍丹\"\n      bg [box_white_0]", output);
        // Material counts read held over needed. After the batch refine, the short ones turn red,
        // as in 1/2 and 2/4 below.
        Assert.Contains("Target\n        icon [drug_1]\n      Material_0\n        icon [fruit_1]\n        name \"人參\"\n        count \"5/2\"", output);
        Assert.Contains("desc \"[00CC00]強身丹: [-]兵力上限+5%\"", output);
        Assert.Contains("server <- GodVessel.getDrugInfo {\"type\":1,\"id\":102,\"index\":1}", output);
        Assert.Contains("server <- GodVessel.refine {\"type\":1,\"id\":102,\"batch\":true}", output);
        Assert.Contains("count \"[ff2222]1[-]/2\"\n    Material_2\n      icon [icon_2003]\n      name \"鐵礦石\"\n      count \"[ff2222]2[-]/4\"", output);
        Assert.Contains("\"[00CC00]煉成破軍丹x1\"", output);
        Assert.Contains("Effect_hc", output);
        // The high tab lists its drugs but does not refine until the legion opens it.
        Assert.Contains("server <- GodVessel.getDrugInfo {\"type\":2,\"id\":201,\"index\":0}", output);
        Assert.Contains("name \"九轉金丹\"", output);
        // Nodes marked "(inactive)" are hidden, so tab2 shows the drug's description and the
        // legion warning without the batch or Refine controls.
        Assert.Contains("batch (inactive)\n  desc \"[00aeef]九轉金丹: [-]全屬性+3%\"\n  openWarmming \"軍團6級開放高級煉丹\"\n  Refine (inactive)", output);
        // No batch refine of type 2 may be sent.
        Assert.DoesNotContain("\"type\":2,\"id\":201,\"batch\"", output);
    }
}
