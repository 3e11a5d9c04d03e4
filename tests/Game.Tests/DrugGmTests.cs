/*
 * Checks two main-city tools in scripted sessions: the drug button's buff list, whose countdowns
 * are read back as seconds and compared with the wall clock, and the GM panel, whose entries are
 * sent as chat commands.
 */
using System.Text.RegularExpressions;
using Xunit;

public class DrugGmTests
{
    static readonly string Server = GameRun.Server;

    [Fact]
    public void DrugButtonListsTheBuffsCountingDownTheirEndTimes()
    {
        // Wall-clock seconds taken around the run bound the first countdown: the first buff ends
        // at 1900000000, so its left time must lie between that minus after and that minus before.
        long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        string output = GameRun.Run(Server, GameRun.ToCity + "tree UIManager/Main_UI/Drug\nclick UIManager/Main_UI/Drug\ntree UIManager/Main_UI/DrugBuffUI\n"
            + "wait 2\ntree UIManager/Main_UI/DrugBuffUI\nwait 1.5\ntree UIManager/Main_UI\n");
        long after = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Assert.Contains("> tree UIManager/Main_UI/Drug\nDrug\n", output);
        Assert.Contains("text \"攻擊+20%\"", output);
        Assert.Contains("text \"防禦+15%\"", output);
        // Left times (mm:ss, minutes not wrapped) of the two buffs, ending at 1900000000 and an hour later.
        var left = Regex.Matches(output, @"time ""\[00aeef\](\d+):(\d\d)""").Select(m => int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value)).ToArray();
        Assert.Equal(4, left.Length);
        Assert.InRange(left[0], 1900000000 - after, 1900000000 - before);
        // Four readings come from two dumps taken two seconds apart; the later readings must be
        // exactly two seconds lower, so a first reading of 600 requires 4200, 598 and 4198.
        Assert.Equal(new[] { left[0] + 3600, left[0] - 2, left[0] + 3598 }, left[1..]);
        Assert.DoesNotContain("DrugBuffUI", output.Substring(output.LastIndexOf("> tree UIManager/Main_UI\n")));
    }

    [Fact]
    public void GmPanelListsItsCommandsAndSendsThemAsChat()
    {
        string output = GameRun.Run(Server, GameRun.ToCity + "tree SuperMan\nclick SuperMan/list/Panel/copy(Clone)\nwait 1\nclick SuperMan/list/Panel/copy\nwait 1\n"
            + "click SuperMan/list/Panel/close\nwait 1\ntree SuperMan\n");
        Assert.Contains("copy\n        name \"加元寶1000\"", output);
        Assert.Contains("copy(Clone)\n        name \"升到30級\"", output);
        Assert.Contains("xingxiu\n        name \"開放星宿\"", output);
        Assert.Contains("server <- Chat.chat {\"channel\":2,\"content\":\"gmcmd:addlevel 30\"}", output);
        Assert.Contains("server <- Chat.chat {\"channel\":2,\"content\":\"gmcmd:addgold 1000\"}", output);
        // The close click removes SuperMan, so the final dump reports it missing.
        Assert.Contains("error: no object SuperMan", output);
    }
}
