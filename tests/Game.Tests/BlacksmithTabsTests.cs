/*
 * Walks the blacksmith's sealing, awakening, inlay and jewel-compound tabs. Each is checked
 * through its Blacksmith request, the page values before and after, and the toasts. Tabs are
 * opened by clicking their buttons under Main_UI. Two tests use server variants: one with no seal
 * stones, one with a hero wearing nothing. After slices the transcript so that later asserts see
 * only the state following a repeated command.
 */
using Xunit;

public class BlacksmithTabsTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the blacksmith (its strengthen page shows first).
    const string ToSmith = GameRun.ToCity + "tap blacksmith\nwait 2\n";
    /// <summary>
    /// Tab buttons under Tabs share their names with the pages they open; for example, clicking
    /// Tabs + FM_UI opens FM.
    /// </summary>
    const string Tabs = "UIManager/SBF/Main_UI/", FM = "UIManager/SBF/FM_UI", JX = "UIManager/SBF/JX_UI",
        XQ = "UIManager/SBF/XQ_UI", HC = "UIManager/SBF/HC_UI";

    /// <summary>
    /// LastIndexOf starts the slice at the last echo of the command, so a repeated tree command
    /// yields its final dump. A longer command with the same prefix also matches (tree FM would
    /// match tree FM/zhufu_panel), but here the plain tree FM is issued last. A missing command
    /// makes Substring throw on -1.
    /// </summary>
    static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

    [Fact]
    public void TheWeaponIsSealedAndItsBlessingTaken()
    {
        // The seal goes out on btn_fm. The blessing panel is then opened and replaceBless taken,
        // and the final tree FM shows the page afterwards.
        string output = GameRun.Run(Server, ToSmith + "click " + Tabs + "FM_UI\nwait 2\ntree " + FM + "\nclick " + FM + "/btn_fm\nwait 2\n"
            + "click " + FM + "/zhufu/zhufu_ui\nwait 1\ntree " + FM + "/zhufu_panel\nclick " + FM + "/zhufu_panel/zhufu_btn\nwait 2\ntree " + FM + "\ntree UIManager/warm_object");
        Assert.Contains("server <- Blacksmith.getEquipmentFengmoStatus {\"myToolId\":601}", output);
        Assert.Contains("level \"[00CC00]封魔2階:\"", output);
        Assert.Contains("value \"攻擊 [00CC00]30[00aeef]+25\"", output);
        Assert.Contains("ball3 [icon_ball3_an]", output);
        Assert.Contains("num \"4\"", output);
        Assert.Contains("percent \"完美度50%\"", output);
        Assert.Contains("server <- Blacksmith.confirmFengmo {\"myToolId\":601}", output);
        Assert.Contains("before_value \"攻擊 [00CC00]30[00aeef]+28\"", output);
        Assert.Contains("after_value \"攻擊 [00CC00]30[00aeef]+40\"", output);
        Assert.Contains("server <- Blacksmith.replaceBless {\"myToolId\":601}", output);
        // The panel offered +28 before and +40 after. The last dump showing +40 and 75% proves the
        // blessing was taken.
        string blessed = After(output, "tree " + FM);
        Assert.Contains("value \"攻擊 [00CC00]30[00aeef]+40\"", blessed);
        Assert.Contains("percent \"完美度75%\"", blessed);
        Assert.Contains("\"[00CC00]封魔成功\"", output);
        Assert.Contains("\"[00CC00]祝福替換成功\"", output);
    }

    [Fact]
    public void WithoutSealStonesTheSealAsksForGoldFirst()
    {
        // A lost fight at level 32 offers the sealing page among its shortcuts.
        string output = GameRun.Run(GameRun.Over("smith_nostone"), GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n"
            + "click UIManager/Duplicate/InnerCity/Attack\nwait 5\nclick UIManager/BattleReward/lose/SBF_FM\nwait 3\ntree " + FM + "/gold_cost\n"
            + "click " + FM + "/btn_fm\nwait 1\ntree " + FM + "/GoldUseTips\nclick " + FM + "/GoldUseTips/Yes\nwait 2");
        // The page is reached through the lost fight's SBF_FM shortcut rather than the tab, yet it
        // still loads tool 601.
        Assert.Contains("server <- Blacksmith.getEquipmentFengmoStatus {\"myToolId\":601}", output);
        Assert.Contains("gold \"20元寶購買封魔石\"", output);
        string asked = After(output, "tree " + FM + "/GoldUseTips");
        Assert.Contains("Label2 \"花費 [ff2222]20[-] 元寶 封魔石不足，是否花費元寶購買並封魔？\"", asked);
        // Nothing before the Yes click may hold a seal request; the gold prompt by itself sends
        // nothing.
        Assert.DoesNotContain("Blacksmith.confirmFengmo", output.Substring(0, output.IndexOf("> click " + FM + "/GoldUseTips/Yes")));
        Assert.Contains("server <- Blacksmith.confirmFengmo {\"myToolId\":601}", After(output, "click " + FM + "/GoldUseTips/Yes"));
    }

    [Fact]
    public void AnOrangeWeaponIsAwakened()
    {
        // The awaken page asks for tool 621. The second tree JX is what After reads for the
        // post-awakening values.
        string output = GameRun.Run(Server, ToSmith + "click " + Tabs + "JX_UI\nwait 2\ntree " + JX + "\nclick " + JX + "/Controls/Awaken/Btn_Awaken\nwait 5\n"
            + "tree " + JX + "\ntree UIManager/warm_object");
        Assert.Contains("server <- Blacksmith.getAwakenInfo {\"myToolId\":621}", output);
        Assert.Contains("equip_name \"涯角槍\"", output);
        Assert.Contains("awake_level [text_awake_1]", output);
        Assert.Contains("Count \"5/3\"", output);
        Assert.Contains("ToolName \"[dd23ff]武器磨刀石\"", output);
        Assert.Contains("server <- Blacksmith.awakenEquipment {\"myToolId\":621}", output);
        string awoken = After(output, "tree " + JX);
        Assert.Contains("awake_level [text_awake_2]", awoken);
        Assert.Contains("attack \"+180\"", awoken);
        // After awakening, the bar sits at a quarter and the count reads 2 of 4, with the 2 in red
        // markup.
        Assert.Contains("Progress Bar =0.25", awoken);
        Assert.Contains("Count \"[ff2222]2[-]/4\"", awoken);
        Assert.Contains("AwakeEff", awoken);
        Assert.Contains("\"[00CC00]涯角槍覺醒到2階\"", output);
    }

    [Fact]
    public void OnlyOrangeWeaponsAreAwakened()
    {
        // Tapping the hero head gives the orange-only toast, and no awaken info is asked for that
        // hero's tool 601.
        string output = GameRun.Run(Server, ToSmith + "click " + Tabs + "JX_UI\nwait 2\nclick " + JX + "/General_UI/Panel/RoleHead\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]只有橙色武器可以覺醒\"", output);
        Assert.DoesNotContain("Blacksmith.getAwakenInfo {\"myToolId\":601}", output);
    }

    [Fact]
    public void JewelsAreInlaidAndCompounded()
    {
        // yushi2 inlays jewel 811 into hole 0 of equipment 601. In the compound tab, Baoshi_role
        // asks for jewel 812's preview and hecheng confirms it.
        string output = GameRun.Run(Server, ToSmith + "click " + Tabs + "XQ_UI\nwait 2\ntree " + XQ + "\nclick " + XQ + "/yushi2\nwait 2\ntree " + XQ + "\n"
            + "click " + Tabs + "HC_UI\nwait 2\nclick " + HC + "/baoshi_list/Panel/Baoshi_role\nwait 1\ntree " + HC + "\nclick " + HC + "/hecheng\nwait 2\n"
            + "tree " + HC + "\ntree UIManager");
        Assert.Contains("server <- Blacksmith.getToolList {\"toolType\":\"TOOL_TYPE_JEWEL\"}", output);
        Assert.Contains("name \"防禦玉\"", output);
        Assert.Contains("num \"5\"", output);
        Assert.Contains("server <- Blacksmith.mountJade {\"myToolId_jade\":811,\"myToolId_equipment\":601,\"holeId\":0,\"heroId\":0}", output);
        string inlaid = After(output, "tree " + XQ);
        // Restricting the search to the span from holes up to the two-space-indented Up node keeps
        // jade_2 from matching elsewhere on the page.
        Assert.Contains("tx [jade_2]", inlaid.Substring(inlaid.IndexOf("holes"), inlaid.IndexOf("\n  Up") - inlaid.IndexOf("holes")));
        // One inlay takes the jewel stack from 5 to 4.
        Assert.Contains("num \"4\"", inlaid);
        Assert.Contains("\"[00CC00]鑲嵌成功\"", output);
        Assert.Contains("server <- Blacksmith.compoundJade {\"myToolId\":812}", output);
        Assert.Contains("name \"二級防禦玉\"", output);
        Assert.Contains("cost \"2500\"", output);
        Assert.Contains("Background [hechengon]", output);
        Assert.Contains("server <- Blacksmith.confirmCompoundJade {\"myToolId\":812}", output);
        string compounded = After(output, "tree " + HC);
        Assert.Contains("jewel [jade_3]", compounded);
        Assert.Contains("equip [jade_3]", compounded);
        Assert.Contains("Effect_hc", compounded);
        Assert.Contains("\"[00CC00]合成成功\"", output);
    }

    [Fact]
    public void AJewelIsNotInlaidWhileTheHeroWearsNothing()
    {
        // Under smith_bare the jewel is still listed, but with no equipment worn, yushi1 sends no
        // mount request.
        string output = GameRun.Run(GameRun.Over("smith_bare"), ToSmith + "click " + Tabs + "XQ_UI\nwait 2\nclick " + XQ + "/yushi1\nwait 2\ntree " + XQ + "/yushi1");
        Assert.Contains("name \"防禦玉\"", output);
        Assert.DoesNotContain("Blacksmith.mountJade", output);
    }
}
