/*
 * Drives the client through the arena with scripted taps, clicks, waits and tree dumps, then
 * searches the run's transcript for the server requests it sent and the labels it drew. Both
 * scripts start from GameRun.ToCity. The second runs against the arena-none server variant, so the
 * attack finds no challenges left.
 */
using Xunit;

public class ArenaTests
{
    // From the README start to the main city, then the arena building.
    const string ToArena = GameRun.ToCity + "tap challenge\nwait 2\n";
    /// <summary>
    /// The trailing slash lets the scripts append child names such as list/top2 directly.
    /// </summary>
    const string R = "UIManager/_Ranking/";

    [Fact]
    public void RivalsShowAChallengeAndAReplayPlayAndTheRewardsTopListAndRecordsWork()
    {
        // The two 6-second waits let each fight play out before BattleReward is read. Each OK
        // click is expected to return to the ranking and request it again.
        string output = GameRun.Run(GameRun.Server, ToArena + $"tree {R}list\nclick {R}list/top2\nclick {R}attack\nwait 1\n"
            + "tree UIManager/BattlerUI\nwait 6\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 2\n"
            + $"click {R}my/gift\nwait 2\ntree {R}my\nclick {R}num/plus\nwait 1\ntree UIManager/queren\nclick UIManager/queren/btns/yes\nwait 1\ntree {R}num\n"
            + $"click {R}top\nwait 1\ntree {R}Top_UI\nclick {R}record\nwait 1\ntree {R}recordscense\n"
            + $"click {R}recordscense/List/item_0/Check\nwait 1\ntree UIManager/BattlerUI\nwait 6\nclick UIManager/BattleReward/OK\nwait 2");
        Assert.Contains("server <- Challenge.getChallengeRanking {}", output);
        Assert.Contains("name \"[C4730A]趙雲\"", output);
        Assert.Contains("level \"Lv14\"", output);
        Assert.Contains("num5 [num7]", output);
        Assert.Contains("server <- Challenge.challenge {\"post\":2}", output);
        Assert.Contains("Name02 \"[f3bc47]張飛\"", output);
        Assert.Contains("Des \"經驗 +150 銀兩 +800 聲望 +80 將魂 +12 \"", output);
        // IndexOf finds the first of the two OK clicks, so back covers everything from the first
        // reward page onward. If that echo were absent, Substring would throw on -1 and the test
        // would fail.
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Challenge.getChallengeRanking {}", back);
        Assert.Contains("server <- Challenge.getDailyReward {}", back);
        // Carriage returns are dropped so that the two-line expectation matches whatever line
        // ending the transcript uses.
        Assert.Contains("time \"11:59:58\"\n  gift [icon_gift1]", back.Replace("\r", ""));
        Assert.Contains("server <- Challenge.getAddChangeCost {}", back);
        Assert.Contains("Label \"花費20元寶增加1次挑戰？今日還可增加3次\"", back);
        Assert.Contains("server <- Challenge.addChallengeCount {}", back);
        Assert.Contains("Label \"6\"", back);
        Assert.Contains("server <- Challenge.getHeroRanking {}", back);
        Assert.Contains("name \"Cao Cao\"\n      level \"Lv45\"", back.Replace("\r", ""));
        Assert.Contains("server <- Challenge.getChallengeRecord {}", back);
        Assert.Contains("name \"Lu Bu\"\n      result \"失敗\"", back.Replace("\r", ""));
        // Slicing from the Check click ties the replay request and the names that follow to the
        // record, not to the earlier live fight.
        string replay = back.Substring(back.IndexOf("> click UIManager/_Ranking/recordscense/List/item_0/Check"));
        Assert.Contains("server <- Challenge.getFightReplay {\"recordId\":51}", replay);
        Assert.Contains("Name02 \"[f3bc47]趙雲\"", replay);
        // Inside replay, the first OK found is the run's second one, after the replayed fight.
        Assert.Contains("server <- Challenge.getChallengeRanking {}", replay.Substring(replay.IndexOf("> click UIManager/BattleReward/OK")));
    }

    [Fact]
    public void NoChallengesLeftStopsTheAttack()
    {
        string output = GameRun.Run(GameRun.Over("arena-none"), ToArena + $"tree {R}num/Label\nclick {R}attack\nwait 0.5\ntree UIManager/warm_object");
        Assert.Contains("Label \"0\"", output);
        Assert.Contains("\"[ff2222]今日挑戰次數已用完\"", output);
        Assert.DoesNotContain("Challenge.challenge", output);
    }
}
