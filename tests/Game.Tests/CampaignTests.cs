/*
 * Runs one scripted session from the main city into a stronghold fight and checks its text output:
 * the requests the client sends, labels dumped from the battle view while the fight plays, the
 * reward window, and the requests made after the reward is closed. Each Assert.Contains searches
 * the whole output, so the order of events is checked only where the output is cut at the reward
 * click.
 */
using Xunit;

public class CampaignTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the campaign map and the second city's strongholds.
    const string ToCity = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n";

    [Fact]
    public void StrongholdFightPlaysToItsRewardAndReturnsToTheCity()
    {
        // The battle view and the first enemy's effects, looked at every 0.2 s of the fight.
        string watch = string.Concat(Enumerable.Repeat("wait 0.2\ntree UIManager/BattlerUI\ntree BattleManager/Action/Enemy/1/RoleEffect\n", 50));
        // Fifty 0.2 s waits, each followed by two dumps, sample about ten seconds of fight; a
        // damage number or effect that shows only briefly passes only if some dump lands while it
        // is shown.
        string output = GameRun.Run(Server, ToCity + "tree UIManager/Duplicate\nclick UIManager/Duplicate/InnerCity/Attack\n" + watch
            + "tree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 2");
        Assert.Contains("server <- Dungeons.getDungeonsPage {}", output);
        Assert.Contains("master \"Xu Huang\"", output);
        Assert.Contains("cur \"40\"", output);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":2}", output);
        Assert.Contains("ChengName \"樊城\"", output);
        Assert.Contains("server <- Dungeons.attackStrongHold {\"mainid\":2,\"subid\":3}", output);
        Assert.Contains("num_E1 \"[ff2222]-450\"", output);
        Assert.Contains("round \"第2回合\"", output);
        Assert.Contains("3 \"月\"", output);
        Assert.Contains("num_E4 \"[ff2222]-180\"", output);
        Assert.Contains("  Child_itselfBatttleEffect\n  5\n", output.Replace("\r", ""));
        Assert.Contains("head_left [jianying]", output);
        Assert.Contains("3 \"臨\"", output);
        Assert.Contains("reward [Win]", output);
        Assert.Contains("Des \"經驗 +120 銀兩 +1500 聲望 +30 \"", output);
        Assert.Contains("Label \"[00aeef]精煉鐵礦石\"", output);
        // Searching only after the echoed OK click proves the city pages are fetched again; if
        // that echo were missing, IndexOf would give -1 and Substring would throw.
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Dungeons.getDungeonsPage {}", back);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":2}", back);
    }
}
