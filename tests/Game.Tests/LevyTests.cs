/*
 * Runs scripted sessions from the main city onto the campaign map and checks the printed output
 * for the rations features. It covers listing and choosing a levy request and buying rations, plus
 * the warnings shown instead of a purchase or an attack. Each test sends a command script through
 * GameRun.Run and asserts on the echoed server calls and the printed object trees. The last two
 * tests run against the server that GameRun.Over("norations") returns.
 */
using Xunit;

public class LevyTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the campaign map with its Info panel.
    const string ToMap = GameRun.ToCity + "tap dungeons\nwait 2\n";

    [Fact]
    public void LevyListsItsRequestsAndTheChosenOneRefillsTheRations()
    {
        // The first tree prints the requests with their Num and Time values. Clicking entry 1
        // sends levyid 1, and the Info tree printed afterwards carries the new ration count and
        // timer.
        string output = GameRun.Run(Server, ToMap + "click UIManager/Duplicate/Info/zhengji\nwait 2\ntree UIManager/Duplicate/ZhengjiUI\n"
            + "click UIManager/Duplicate/ZhengjiUI/1\nwait 2\ntree UIManager/Duplicate/Info");
        Assert.Contains("server <- Dungeons.getLevyRequest {}", output);
        Assert.Contains("  1\n    Num \"30\"\n    Time \"0\"\n  2\n    Num \"60\"\n    Time \"120\"", output);
        Assert.Contains("server <- Dungeons.putLevyRequest {\"levyid\":1}", output);
        Assert.Contains("cur \"70\"", output);
        Assert.Contains("time \"0:1:28\"", output);
    }

    [Fact]
    public void BuyingRationsSendsThePurchaseAndShowsTheNewRation()
    {
        string output = GameRun.Run(Server, ToMap + "click UIManager/Duplicate/Info/buy_ration\nwait 1\ntree UIManager/Duplicate/BuyRation\n"
            + "click UIManager/Duplicate/BuyRation/OK\nwait 2\ntree UIManager/Duplicate/Info\ntree UIManager/warm_object");
        Assert.Contains("info \"花費120元寶購買軍糧？\"", output);
        Assert.Contains("server <- Dungeons.buyRationInfo {}", output);
        Assert.Contains("cur \"100\"", output);
        Assert.Contains("\"[00CC00]購買軍糧成功\"", output);
    }

    [Fact]
    public void BuyingRationsWithoutTheVipPrivilegeOnlyWarns()
    {
        string output = GameRun.Run(GameRun.Over("norations"), ToMap + "click UIManager/Duplicate/Info/buy_ration\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]VIP等級不足，無法購買軍糧\"", output);
        // The BuyRation window name must not appear anywhere in the output, so the purchase window
        // never opened.
        Assert.DoesNotContain("BuyRation", output);
    }

    [Fact]
    public void AttackingWithoutRationsOnlyWarns()
    {
        string output = GameRun.Run(GameRun.Over("norations"), ToMap + "click UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n"
            + "click UIManager/Duplicate/InnerCity/Attack\nwait 2\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]軍糧不足，無法出戰\"", output);
        // With no attackStrongHold call anywhere in the output, the warning took the place of the
        // attack request.
        Assert.DoesNotContain("attackStrongHold", output);
    }
}
