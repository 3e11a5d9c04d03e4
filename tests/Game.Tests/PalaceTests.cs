/*
 * Exercises the palace screens: salary, forced levy and rank-up on the salary page, plus swapping
 * a hero's equipment from the bag. It also covers the formation tab and its drag-and-drop slots.
 * Each test runs a script through GameRun.Run and asserts on echoed server calls and on trees
 * printed after given steps. ToFormation is the shared start for both formation tests.
 */
using Xunit;

public class PalaceTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city.
    const string FengLu = "UIManager/Ground/FengLu_UI/";
    const string BuZhen = "UIManager/Ground/BuZhen_UI/";
    // The palace's formation tab: the own hero in slot 2, Guan Yu in slot 5, at most three heroes.
    const string ToFormation = GameRun.ToCity + "tap palace\nwait 2\nclick UIManager/Ground/Main_UI/main/click_buzhen\nwait 2\n"
        + "drop " + BuZhen + "general_list/102 " + BuZhen + "buzhen_generalList/3\n";

    [Fact]
    public void SalaryLevyAndRankUp()
    {
        // Confirming GoldUseTips sends one forced levy of type 1, and the Shengguan click sends
        // the upgrade request. The last Ground tree shows the state after all four actions.
        string output = GameRun.Run(Server, GameRun.ToCity + "tap palace\nwait 2\ntree UIManager/Ground/FengLu_UI\nclick " + FengLu + "btn/lingqu\nwait 1\n"
            + "click " + FengLu + "btn/qiangzheng\nwait 1\nclick " + FengLu + "GoldUseTips/Yes\nwait 1\nclick " + FengLu + "btn/Shengguan_UI\nwait 1\n"
            + "tree UIManager/Ground/Shengguan_UI\nclick UIManager/Ground/Shengguan_UI/_Shengguan_UI/Shengguan\nwait 1\ntree UIManager/Ground");
        Assert.Contains("server <- Palace.getPalacePage {}", output);
        Assert.Contains("fenglu_yingliang \"3600\"", output);
        Assert.Contains("strong_times \"今日已強征：2/10\"", output);
        Assert.Contains("server <- Palace.getSalaryReply {}", output);
        Assert.Contains("server <- Palace.getForceReplyBatch {\"times\":1,\"forceReplyType\":1}", output);
        Assert.Contains("server <- Palace.getPostionPage {}", output);
        Assert.Contains("server <- Palace.getUpgradeReply {}", output);
        // The forced-levy counter rises from 2/10 to 3/10 after the single levy, and a Background
        // sprite turns btn_grey.
        string after = output.Substring(output.LastIndexOf("> tree UIManager/Ground"));
        Assert.Contains("Background [btn_grey]", after);
        Assert.Contains("assets \"53,800\"", after);
        Assert.Contains("strong_times \"今日已強征：3/10\"", after);
        Assert.Contains("zhiwei \"都尉\"", after);
        Assert.Contains("gz \"中郎將\"", after);
        Assert.Contains("sx \"每日俸祿7200銀兩\"", after);
    }

    [Fact]
    public void GeneralPutsOnBagEquipment()
    {
        const string Bag = "UIManager/Ground/General_UI/BB_list/Panel/RoleHead_b";
        // The first click on the bag entry opens the item's detail window, printed as windows. The
        // second click puts the item on, sending changeEquip for hero 0 with item 504.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/head\nwait 2\ntree UIManager/Ground/General_UI\nclick " + Bag
            + "\nwait 0.5\ntree UIManager/Ground/windows\nclick " + Bag + "\nwait 1\ntree UIManager/Ground/General_UI");
        Assert.Contains("server <- Palace.getHeroPage {}", output);
        Assert.Contains("name \"[dd23ff]關羽\"", output);
        Assert.Contains("name \"[00CC00]皮甲 [-](Lv3)\"", output);
        Assert.Contains("value \"防禦力[00aeef]+15[-] \"", output);
        Assert.Contains("server <- Palace.changeEquip {\"heroId\":0,\"myToolId\":504}", output);
        // Before the first click the hero wears icon 5104 and the bag holds 5102; afterwards the
        // two trade places.
        string before = output.Substring(0, output.IndexOf("> click " + Bag));
        Assert.Contains("equip [icon_5104]", before);
        Assert.Contains("2 [icon_5102]", before);
        string after = output.Substring(output.LastIndexOf("> tree UIManager/Ground/General_UI"));
        Assert.Contains("2 [icon_5104]", after);
        Assert.Contains("equip [icon_5102]", after);
        Assert.DoesNotContain("equip [icon_5104]", after);
    }

    [Fact]
    public void FormationIsPlacedAndSaved()
    {
        string output = GameRun.Run(Server, ToFormation + "wait 1\ntree UIManager/Ground/BuZhen_UI\nclick " + BuZhen + "Save\nwait 1\ntree UIManager/warm_object\n"
            + "drop " + BuZhen + "buzhen_generalList/5 " + BuZhen + "buzhen_generalList/7\ntree " + BuZhen + "speed\n"
            + "drop " + BuZhen + "buzhen_generalList/7 " + BuZhen + "general_list/101\ntree " + BuZhen + "speed");
        Assert.Contains("server <- Palace.getFormationPage {}", output);
        Assert.Contains("102 [head_102]", output);
        Assert.Contains("men_num \"3/5\"", output);
        Assert.Contains("speed \"隊伍先攻：255\"", output);
        // Slot objects are named from 1 but the saved array counts from 0. Hero 0 in slot 2 is
        // index 1, hero 102 dropped into slot 3 is index 2, and hero 101 in slot 5 is index 4; -1
        // marks each empty slot of the nine.
        Assert.Contains("server <- Palace.saveFormation {\"Formation\":[-1,0,102,-1,101,-1,-1,-1,-1]}", output);
        Assert.Contains("\"[00CC00]布陣保存成功\"", output);
        // Guan Yu moved to an empty slot, then taken out: the total leaves out the emptied slot.
        int moved = output.IndexOf("> drop " + BuZhen + "buzhen_generalList/5 "), takenOut = output.IndexOf("> drop " + BuZhen + "buzhen_generalList/7 ");
        // Moving a hero to an empty slot keeps the total at 255. Taking it out of slot 7 drops the
        // total to 170, so that hero added 85.
        Assert.Contains("speed \"隊伍先攻：255\"", output[moved..takenOut]);
        Assert.Contains("speed \"隊伍先攻：170\"", output[takenOut..]);
    }

    [Fact]
    public void FormationTakesNoMoreThanItsMaximum()
    {
        string output = GameRun.Run(Server, ToFormation + "drop " + BuZhen + "general_list/103 " + BuZhen + "buzhen_generalList/7\nwait 1\n"
            + "tree " + BuZhen + "buzhen_generalList\nclick " + BuZhen + "Save\nwait 1");
        // A fourth hero dropped while three are placed does not show in the slot list, and the
        // saved formation matches the one saved without it.
        Assert.DoesNotContain("103 [head_103]", output);
        Assert.Contains("server <- Palace.saveFormation {\"Formation\":[-1,0,102,-1,101,-1,-1,-1,-1]}", output);
    }
}
