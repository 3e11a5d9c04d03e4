/*
 * Checks the ranking and contest screens by running scripted client sessions through GameRun and
 * searching what they print. Each test joins newline-separated commands (click, wait, tree, push)
 * into one script and runs it against GameRun.Server or a GameRun.Over variant. It then asserts on
 * the requests sent, printed as "server <- Module.method {json}", and on the widget trees that
 * tree commands dump. Where an expected text spans lines, carriage returns are stripped first, and
 * Substring at a marker limits later checks to what was printed after that step.
 */
using Xunit;

public class RankingTests
{
    // From the README start to the main city.
    static string Push(string json) => "push campTeamWarRequest " + json + "\nwait 2\n";

    [Fact]
    public void RankEventShowsTheRulesAndRewardsAndOpensTheRanking()
    {
        // The rule request is sent when the event window opens, and the ranking request only after
        // btn_go is clicked.
        string output = GameRun.Run(GameRun.Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/5\nwait 2\n"
            + "tree UIManager/Rank_activity_UI\nclick UIManager/Rank_activity_UI/btn_go\nwait 2\ntree UIManager/_Ranking/list/top1").Replace("\r", "");
        Assert.Contains("server <- Challenge.challengeActRule {}", output);
        Assert.Contains("start_time \"12月1日 00:00 - 12月7日 23:59\"\n  con_time \"3天05小時\"", output);
        Assert.Contains("第1名 元寶500 將魂200\n第2名 元寶300 將魂100", output);
        Assert.Contains("server <- Challenge.getChallengeRanking {}", output);
        Assert.Contains("name \"[C4730A]張飛\"", output);
    }

    [Fact]
    public void ClosedRankEventShowsAHintAndSendsNothing()
    {
        string output = GameRun.Run(GameRun.Over("rankact-off"), GameRun.ToCity + "click UIManager/Main_UI/activity_List/5\nwait 2\n"
            + "tree UIManager/Rank_activity_UI/rule\nclick UIManager/Rank_activity_UI/btn_go\nwait 0.5\ntree UIManager/warm_object");
        Assert.Contains("rule \"本期擂台衝榜已結束，獎勵已發放\"", output);
        Assert.Contains("\"[ff2222]擂台衝榜活動未開啟\"", output);
        Assert.DoesNotContain("Challenge.getChallengeRanking", output);
    }

    [Fact]
    public void CommonRankingsShowEachTypesRows()
    {
        const string C = "UIManager/Common_rank/";
        // Opening the window loads type 1, each tab click loads its own type, and closing the
        // window asks for the main data again.
        string output = GameRun.Run(GameRun.Server, GameRun.ToCity + $"click UIManager/Main_UI/Commom_Rank\nwait 2\ntree {C}List\n"
            + $"click {C}Tab/2\nwait 2\ntree {C}List\nclick {C}Tab/3\nwait 2\ntree {C}List\nclick {C}Close\nwait 2").Replace("\r", "");
        Assert.Contains("server <- Ranking.getRanking {\"type\":1}", output);
        Assert.Contains("item_1\n    rank \"2\"\n    name \"Sun Quan\"\n    level \"Lv47\"\n    value \"76500\"", output);
        // Slicing from the type 2 request keeps rows printed for type 1 from satisfying the type 2
        // check.
        string two = output.Substring(output.IndexOf("server <- Ranking.getRanking {\"type\":2}"));
        Assert.Contains("name \"Lu Bu\"\n    level \"Lv60\"\n    value \"60\"", two);
        string three = two.Substring(two.IndexOf("server <- Ranking.getRanking {\"type\":3}"));
        Assert.Contains("name \"Zhou Yu\"\n    level \"Lv44\"\n    value \"1250000\"", three);
        // The type 1 row's name must be absent after switching to type 3, so the list is rebuilt
        // rather than added to.
        Assert.DoesNotContain("Sun Quan", three);
        Assert.Contains("server <- User.mainData {}", three);
    }

    [Fact]
    public void CampWarSignUpFightSupportAndFlowers()
    {
        const string J = "UIManager/QXZL_Join/", O = "UIManager/QXZL_Audition_Over/", F = "UIManager/QXZL_Final/";
        // One session runs the whole contest: sign-up, the pushed first-stage refresh and fight,
        // supporting a player twice, the stage-two push, giving a flower and the pushed flower
        // totals.
        string output = GameRun.Run(GameRun.Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/16\nwait 2\n"
            + $"tree {J}winners/seat_4\nclick {J}winners/seat_2/2\nclick {J}join\nwait 1\ntree UIManager/QXZL_Join\ntree UIManager/warm_object\n"
            + Push("{\"msgType\":\"activityStageOneRefresh\"}") + "tree UIManager/QXZL_Audition\nclick UIManager/QXZL_Audition/gou\n"
            + Push("{\"msgType\":\"activityStageOneUpdate\",\"warFightId\":77}") + "tree UIManager/BattlerUI\nwait 6\nclick UIManager/BattleReward/OK\nwait 2\n"
            + $"click {O}con_2/2/zan\nwait 1\ntree {O}bingo\ntree {O}con_2/2/num1\nclick {O}con_2/2/zan\nwait 0.5\ntree UIManager/warm_object\n"
            + $"click {O}Update\nwait 1\n" + Push("{\"msgType\":\"activityStageTwoOpen\"}") + $"tree {F}rank/1\nclick {F}enemy_team/give_flower\nwait 2\ntree {F}enemy_team\n"
            + Push("{\"msgType\":\"activityStageTwoFlower\",\"activeFlowerCount\":15,\"activeCriticalAdditional\":0.25,\"passiveFlowerCount\":11,\"passiveCriticalAdditional\":0.5}")
            + $"tree {F}my_team/effect").Replace("\r", "");
        Assert.Contains("server <- CampTeamWar.getCampTeamWarInfo {}", output);
        Assert.Contains("name \"亞軍\nSun Quan\"", output);
        Assert.Contains("item \"元寶x300 將魂x100\"", output);
        Assert.Contains("server <- CampTeamWar.applyCampTeamWarEnroll {}", output);
        Assert.Contains("  join\n  Update []", output);
        Assert.Contains("\"[00CC00]報名成功，請準時參加海選\"", output);
        string one = output.Substring(output.IndexOf("> tree UIManager/QXZL_Audition"));
        Assert.Contains("Round \"海選第4輪\"", one);
        Assert.Contains("name \"Zhao Yun\"\n      wins \"[00aeef]6勝\"\n      point \"[c4730a]積分620\"", one);
        Assert.Contains("head [head_4]\n      level \"Lv20\"\n      name1 \"Sima Yi\"", one);
        // The warFightId 77 from the pushed update is sent back to fetch that fight's data.
        Assert.Contains("server <- CampTeamWar.getCampTeamWarFightingData {\"warFightId\":77}", one);
        Assert.Contains("Name02 \"[f3bc47]Sima Yi\"", one);
        string over = one.Substring(one.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- CampTeamWar.getCampTeamWarInfo {}", over);
        // The first support raises the count to 3/3, so the second click only shows the used-up
        // hint, and Assert.Single proves no second request was sent.
        Assert.Contains("server <- CampTeamWar.supportCampTeamWarStageOnePlayer {\"campTeamWarInfoId\":400}", over);
        Assert.Contains("bingo \"聲援次數：3/3\"", over);
        Assert.Contains("num1 \"[00aeef]21\"", over);
        Assert.Contains("\"[ff2222]聲援次數已用完\"", over);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(over, "supportCampTeamWarStageOnePlayer"));
        Assert.Contains("server <- CampTeamWar.updateMyCampTeamWarUserRoleData {}", over);
        string final = over.Substring(over.IndexOf("activityStageTwoOpen"));
        Assert.Contains("server <- CampTeamWar.getCampTeamWarInfo {}", final);
        Assert.Contains("point \"[ff2222]總積分：1520\"\n  first []\n  name1 \"Liu Bei\"", final);
        Assert.Contains("server <- CampTeamWar.giveFlowerCampTeamWarStageTwo {\"teamId\":14}", final);
        // Before the flower push the effect reads 5%; the push's activeCriticalAdditional of 0.25
        // then shows as 25%.
        Assert.Contains("flowers \"[FFF200]鮮花：10\"\n  effect \"[00CC00]暴擊加成5%\"\n  give_flower\n", final);
        Assert.Contains("effect \"[00CC00]暴擊加成25%\"", final);
        // A first match with one team only: the matches after it are filled all the same.
        string bye = GameRun.Run(GameRun.Over("campwar-oneteam"), GameRun.ToCity + $"click UIManager/Main_UI/activity_List/16\nwait 2\ntree {O}con_2").Replace("\r", "");
        Assert.Contains("team_name \"西涼鐵騎\"\n    name1 \"Ma Chao(Lv14)\"", bye);
    }

    [Fact]
    public void EachCampWarStageOpensItsOwnWindow()
    {
        string[] stages = { "QXZL_Join", "QXZL_Audition", "QXZL_Audition_Over", "QXZL_Final" };
        string script = GameRun.ToCity;
        // The i-th pass must show stages[i], so the server's replies have to move through the
        // stages in this order.
        foreach (string s in stages)
            script += $"click UIManager/Main_UI/activity_List/16\nwait 2\ntree UIManager\nclick UIManager/{s}/close\nwait 3\n";
        string output = GameRun.Run(GameRun.Server, script).Replace("\r", "");
        // Four tree commands give five parts, and parts[0] is everything printed before the first
        // dump.
        string[] parts = output.Split("> tree UIManager\n");
        Assert.Equal(5, parts.Length);
        for (int i = 0; i < stages.Length; i++)
        {
            // Cutting at the next "> click" keeps the check to this dump and away from windows
            // opened later.
            string window = parts[i + 1].Substring(0, parts[i + 1].IndexOf("> click"));
            // Exactly the expected stage must appear as a top-level child; the trailing newline
            // keeps QXZL_Audition from matching QXZL_Audition_Over.
            foreach (string s in stages)
                Assert.Equal(s == stages[i], window.Contains("\n  " + s + "\n"));
        }
        Assert.Contains("time \"02:02:03\"", parts[1]);
        Assert.Contains("auidition_time \"01:29:58\"", parts[2]);
        Assert.Contains("bingo \"聲援次數：2/3\"", parts[3]);
        Assert.Contains("round \"決戰第2輪\"", parts[4]);
        // The count minus one must equal the four closes, each of which is expected to ask for the
        // main data once.
        Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(output, "server <- User.mainData \\{\\}").Count - 1);
    }
}
