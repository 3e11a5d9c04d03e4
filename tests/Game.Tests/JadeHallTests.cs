/*
 * Drives the jade hall through GameRun scripts and checks the output text. That text holds the
 * echoed commands, the requests logged as "server <- ..." lines, the UI dumps from "tree" and the
 * warning texts. Each test enters through ToYst, then clicks, drops and waits on paths built from
 * the four page prefixes, and asserts on substrings. Some assertions are narrowed with After to
 * what a given command and later ones printed. Tests run against a named GameRun.Over case check
 * the refusing paths, where a request must be absent and a warning or an off state shown instead.
 */
using Xunit;

public class JadeHallTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the jade hall in town (it opens on the drilling page).
    const string ToYst = GameRun.ToCity + "tap jade\nwait 2\n";
    /// <summary>
    /// Root paths of the four hall pages. Scripts append child names such as /one_time, /holes or
    /// /yushi1 to them.
    /// </summary>
    const string DK = "UIManager/YST/DK_UI", XQ = "UIManager/YST/XQ_UI", HC = "UIManager/YST/HC_UI", SB = "UIManager/YST/SB_UI";

    /// <summary>
    /// Returns the output from the last echo of "&gt; command" onward, so a command that is run
    /// twice is matched at its later run. If the command is absent, LastIndexOf gives -1 and
    /// Substring throws, which fails the test.
    /// </summary>
    static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

    [Fact]
    public void DrillingOpensHolesOnTheChosenEquipment()
    {
        // Drills once, dumps the holes, drills to the maximum, then switches to the armour slot
        // and dumps the window that lists its holes.
        string output = GameRun.Run(Server, ToYst + "tree " + DK + "\nclick " + DK + "/one_time\nwait 1\ntree " + DK + "/holes\n"
            + "click " + DK + "/max_time\nwait 1\ntree UIManager\nclick " + DK + "/fangju_p/fangju\nwait 1\ntree UIManager/YST/windows");
        Assert.Contains("server <- Jade.getHeroList {}", output);
        Assert.Contains("name \"[00aeef]主公\"", output);
        Assert.Contains("name \"[dd23ff]關羽\"", output);
        Assert.Contains("weapon [icon_yw1]", output);
        Assert.Contains("server <- Jade.getMakeHoleInfo {\"myToolId\":701}", output);
        Assert.Contains("tx [jade_1]", output);
        Assert.Contains("random_type \"[000000]成功率： [-]中 [00CC00]+5%\"", output);
        Assert.Contains("assets \"消耗 5000 銀兩\"", output);
        Assert.Contains("icon_count \"3\"", output);
        Assert.Contains("server <- Jade.makeHole {\"myToolId\":701,\"heroId\":0}", output);
        string holes = After(output, "tree " + DK + "/holes");
        // Counts lock_off markers only between that tree command and the next click. Split gives
        // one more piece than there are markers, so three open holes yield four pieces, and 4 - 1
        // = 3.
        Assert.Equal(3, holes.Substring(0, holes.IndexOf("> click")).Split("lock_off []").Length - 1);
        Assert.Contains("server <- Jade.oneKeyMakeHole {\"myToolId\":701,\"heroId\":0,\"useGold\":false}", output);
        Assert.Contains("warm_tx \"[c4730a]寶石孔已全部開啟\"", output);
        Assert.Contains("Effect_dk", output);
        Assert.Contains("\"[00CC00]鑽孔成功！\"", output);
        Assert.Contains("server <- Jade.getMakeHoleInfo {\"myToolId\":702}", output);
        Assert.Contains("name \"[00aeef]明光鎧 [-](Lv5)\"", output);
        Assert.Contains("value \"[6C6C6C]孔1[-]  未鑲嵌\n\"", output);
        // An empty slot before a jade whose text has no '+': each slot keeps its own line.
        output = GameRun.Run(GameRun.Over("jade_hitgem"), ToYst + "click " + DK + "/fangju_p/fangju\nwait 1\ntree UIManager/YST/windows");
        Assert.Contains("value \"[6C6C6C]孔1[-]  未鑲嵌\n[6C6C6C]孔2[-]  命中提升(命中玉)[-]\n\"", output);
    }

    [Fact]
    public void BagEquipmentIsNotDrilledWithoutDrillStones()
    {
        // Equipment is picked from the bag page (BB_UI) instead of from a hero. The case has no
        // drill stones, so the count reads x0 and the single drill click must stop at the shortage
        // warning.
        string output = GameRun.Run(GameRun.Over("jade_nostone"), ToYst + "click " + DK + "/BB_UI\nwait 2\ntree UIManager/YST/BB_UI\n"
            + "click UIManager/YST/BB_UI/BB_list/Panel/RoleHead_b\nwait 1\ntree " + DK + "\nclick " + DK + "/one_time\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("server <- Jade.getToolList {\"toolType\":\"TOOL_TYPE_EQUIPMENT\"}", output);
        Assert.Contains("equip [icon_yb2]", output);
        Assert.Contains("server <- Jade.getMakeHoleInfo {\"myToolId\":721}", output);
        Assert.Contains("icon_count \"x0\"", output);
        Assert.Contains("半成鑽孔石不足\"", output);
        Assert.DoesNotContain("Jade.makeHole", output);
    }

    [Fact]
    public void JadeIsInlaidByDragAndCompounded()
    {
        // The jade is dropped on holes/2, while the expected mount request carries holeId 1.
        string output = GameRun.Run(Server, ToYst + "click UIManager/YST/XQ\nwait 2\ntree " + XQ + "\ndrop " + XQ + "/yushi1 " + XQ + "/holes/2/baoshi\nwait 1\n"
            + "tree " + XQ + "\nclick UIManager/YST/HC\nwait 2\nclick " + HC + "/baoshi_list/Panel/Baoshi_role\nwait 1\ntree " + HC + "\n"
            + "click " + HC + "/hecheng\nwait 2\ntree UIManager");
        Assert.Contains("server <- Jade.getToolList {\"toolType\":\"TOOL_TYPE_JEWEL\"}", output);
        Assert.Contains("name \"防禦玉\"", output);
        Assert.Contains("num \"6\"", output);
        Assert.Contains("server <- Jade.mountJade {\"myToolId_jade\":802,\"myToolId_equipment\":701,\"holeId\":1,\"heroId\":0}", output);
        // The last "tree XQ" dump is the one taken after the drop. The jade_2 icon is looked for
        // only between "holes" and "yushikuang", so a match elsewhere on the page does not count.
        string inlaid = After(output, "tree " + XQ);
        Assert.Contains("tx [jade_2]", inlaid.Substring(inlaid.IndexOf("holes"), inlaid.IndexOf("yushikuang") - inlaid.IndexOf("holes")));
        // Stock falls from the 6 seen before the drop to 5 after one jade is set.
        Assert.Contains("num \"5\"", inlaid);
        Assert.Contains("\"[00CC00]鑲嵌成功\"", output);
        // One compound is expected to send both compoundJade and confirmCompoundJade for the same
        // tool, with the effect, cost and button state shown in the dumps.
        Assert.Contains("server <- Jade.compoundJade {\"myToolId\":802}", output);
        Assert.Contains("xiaoguo \"防禦[00aeef]+60[-]\"", output);
        Assert.Contains("cost \"3000\"", output);
        Assert.Contains("Background [hechengon]", output);
        Assert.Contains("server <- Jade.confirmCompoundJade {\"myToolId\":802}", output);
        Assert.Contains("equip [jade_3]", output);
        Assert.Contains("Effect_hc", output);
        Assert.Contains("\"[00CC00]合成成功\"", output);
    }

    [Fact]
    public void FewerThanFiveJadesAreNotCompounded()
    {
        // With too few jades, compoundJade is still sent but the button background is hechengoff
        // and no confirm request follows.
        string output = GameRun.Run(GameRun.Over("jade_fewgems"), ToYst + "click UIManager/YST/HC\nwait 2\nclick " + HC + "/baoshi_list/Panel/Baoshi_role\nwait 1\n"
            + "click " + HC + "/hecheng\nwait 1\ntree " + HC);
        Assert.Contains("server <- Jade.compoundJade {\"myToolId\":801}", output);
        Assert.Contains("Background [hechengoff]", output);
        Assert.DoesNotContain("Jade.confirmCompoundJade", output);
    }

    [Fact]
    public void DivineWeaponTakesLuckStonesAndOpensForGold()
    {
        // Drops a luck stone on hole2, moves to the next weapon, activates it, accepts the gold
        // prompt, then picks a hero from the list and dumps its info.
        string output = GameRun.Run(Server, ToYst + "click UIManager/YST/SB\nwait 2\ntree " + SB + "\ndrop " + SB + "/yushi1 " + SB + "/hole2/baoshi\nwait 2\n"
            + "tree " + SB + "/hole2\nclick " + SB + "/next\nwait 2\ntree " + SB + "/ActivateUI\nclick " + SB + "/ActivateUI/Activate\nwait 1\n"
            + "click " + SB + "/GoldUseTips/Yes\nwait 2\ntree UIManager\nclick " + SB + "/general_list/Panel/RoleHead\nwait 2\ntree " + SB + "/Info");
        Assert.Contains("server <- ArtifactSoul.getArtifactSoulInfo {}", output);
        Assert.Contains("Rule \"鑲嵌運勢石可提升神兵屬性\"", output);
        Assert.Contains("name \"[dd23ff]天運石\"", output);
        Assert.Contains("percent \"12%\"", output);
        Assert.Contains("need_Level \"運勢石要求 [00CC00]3級以上\"", output);
        Assert.Contains("name \"武運石\"", output);
        // The drop on hole2 sends heroId 101 and holdId -1, as the request spells the field.
        Assert.Contains("server <- ArtifactSoul.mountJade {\"heroId\":101,\"weaponId\":1,\"holdId\":-1,\"myToolId\":901}", output);
        Assert.Contains("name \"[00aeef]武運石\"", After(output, "tree " + SB + "/hole2"));
        Assert.Contains("(20/30)", output);
        // Narrowed to the output after the Yes click, so the open request must come after the gold
        // prompt is accepted.
        Assert.Contains("server <- ArtifactSoul.openArtifactSoulWeapon {\"heroId\":101,\"weaponId\":2}", After(output, "click " + SB + "/GoldUseTips/Yes"));
        Assert.Contains("\"[00CC00]斬龍開啟成功！\"", output);
        Assert.Contains("Effect_sb", output);
        Assert.Contains("server <- ArtifactSoul.getHeroArtifactSoulInfo {\"heroId\":0}", output);
        // After the hero is picked, the Info dump reads 8%, where the page first showed 12%.
        Assert.Contains("percent \"8%\"", After(output, "tree " + SB + "/Info"));
    }

    [Fact]
    public void TooFewShardsAskForGoldBeforeOpening()
    {
        // Declines the gold prompt with No, then dumps the whole SB page.
        string output = GameRun.Run(Server, ToYst + "click UIManager/YST/SB\nwait 2\nclick " + SB + "/next\nwait 2\nclick " + SB + "/ActivateUI/Activate\nwait 1\n"
            + "tree " + SB + "/GoldUseTips\nclick " + SB + "/GoldUseTips/No\nwait 1\ntree " + SB);
        Assert.Contains("Label2 \"花費元寶 [ff2222]50[-] 補足10個隕鐵碎片並開啟神兵？\"", output);
        // The trailing newline pins After to the full-page tree command rather than to "tree
        // SB/GoldUseTips", which shares the same start.
        Assert.DoesNotContain("GoldUseTips", After(output, "tree " + SB + "\n"));
        Assert.DoesNotContain("openArtifactSoulWeapon", output);
    }
}
