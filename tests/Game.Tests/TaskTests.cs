/*
 * Tests the main and side task list, the daily tasks, the activity points with their lottery
 * wheel, and the events hub, all against the README reply folder after GameRun.ToCity. Each test
 * runs one script and checks requests ("server <- Name {args}") and widget texts from "tree". Many
 * assertions first cut the output at a command's "> " echo, so a request or text only counts if it
 * appears after that command. T, A and E are path prefixes for the three screens most used here.
 */
using Xunit;

public class TaskTests
{
    /// <summary>
    /// The README replies, unchanged; no test here lays a case's own replies over them.
    /// </summary>
    static readonly string Server = GameRun.Server;
    /// <summary>
    /// Each prefix ends in "/" so a child name can be appended directly, as in T + "list".
    /// </summary>
    const string T = "UIManager/_Task/";
    const string A = "UIManager/ActiveMission/";
    const string E = "UIManager/Activity_UI/";

    [Fact]
    public void TasksListMainBeforeSideAndGoOpensTheTaskScreen()
    {
        // task2 is opened, then task0, whose go button must lead to the forge's strengthen screen.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_s/task\nwait 2\ntree " + T + "list\ntree UIManager/_Task\n"
            + "click " + T + "list/task2\nwait 1\ntree UIManager/_Task\nclick " + T + "list/task0\nwait 1\nclick " + T + "goon\nwait 3\ntree UIManager/SBF/NQH_UI/name");
        Assert.Contains("server <- Task.getTaskList {}", output);
        // Carriage returns are removed so the "\n"-joined expected lines match the tree output
        // whatever the platform's line ending.
        string list = output.Substring(output.IndexOf("> tree UIManager/_Task/list")).Replace("\r", "");
        Assert.Contains("task0\n      task_type \"[00CC00]主線\"\n      task \"鍛造神兵\"", list);
        Assert.Contains("task1\n      task_type \"[00CC00]主線\"\n      task \"招募名將\"", list);
        Assert.Contains("task2\n      task_type \"[00aeef]支線\"\n      task \"攻城略地\"", list);
        Assert.Contains("info \"到鍛造坊強化一件武器。\"", output);
        // The two targets are joined on one label with their own colours: an unfinished 1/3 next
        // to a finished 1/1.
        Assert.Contains("target0 \"強化武器([ff2222]1/3[000000])     強化防具([00CC00]1/1[000000])\"", output);
        Assert.Contains("icon [icon_2003]\n      name \"鐵礦石\"", output.Replace("\r", ""));
        Assert.Contains("reward0 \"聲望: 80     元寶: 20\"", output);
        // Cut at the go click so the forge request and item name cannot match anything printed
        // earlier.
        string go = output.Substring(output.IndexOf("> click UIManager/_Task/goon"));
        Assert.Contains("server <- Blacksmith.getHeroList {}", go);
        Assert.Contains("name \"[00aeef]青釭劍+7\"", go);
    }

    [Fact]
    public void DailyTasksShowTheirProgressAndGoToTheirScreen()
    {
        // Reopens the daily screen and stops at a list path; each use appends "taskN/target_…"
        // after the previous screen was closed.
        const string Day = "click UIManager/Main_UI/tool/tool_s/day_task\nwait 2\nclick UIManager/_DayTask/list/";
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_s/day_task\nwait 2\ntree UIManager/_DayTask\n"
            + "click UIManager/_DayTask/list/task1/target_challenge_main\nwait 2\ntree UIManager/_Ranking/target\nclick UIManager/_Ranking/Close\nwait 2\n"
            + Day + "task2/target_blacksmith_castmetal\nwait 2\ntree UIManager/SBF/ZZ_UI/after\nclick UIManager/SBF/Main_UI/FM_UI\nwait 2\nclick UIManager/SBF/Main_UI/close\nwait 2\n"
            + Day + "task3/target_yst_dakong\nwait 2\ntree UIManager/YST/DK_UI/drill_info\nclick UIManager/YST/close\nwait 2\n"
            + Day + "task4/target_blacksmith_mountjade\nwait 2\ntree UIManager/YST/XQ_UI\nclick UIManager/YST/close\nwait 2\n"
            + Day + "task5/target_hero_main\nwait 2\ntree UIManager/DJT/Choose_general_UI/info\nclick UIManager/DJT/Tab/Close\nwait 2\n"
            + Day + "task6/target_hero_lianhun\nwait 2\ntree UIManager/DJT/LianHun_UI/general_list");
        Assert.Contains("server <- Task.getDailyTaskList {}", output);
        // A task's name, progress and target button are consecutive tree lines, so the joined
        // string also checks their order.
        Assert.Contains("name \"每日征戰\"\n      progress \"攻打據點(2/5)\"\n      target_dungeons_main", output.Replace("\r", ""));
        Assert.Contains("name \"競技切磋\"\n      progress \"挑戰對手(3/3)     獲勝(1/2)\"\n      target_challenge_main", output.Replace("\r", ""));
        Assert.Contains("server <- Challenge.getChallengeRanking {}", output);
        Assert.Contains("name \"[C4730A]張飛\"", output);
        // Cast metal opens on the ZZ tab (the FM tab then loads its page), drill holes and jade inlay on their filled pages, recruit on its list.
        Assert.Contains("name \"[dd23ff]倚天劍(紫)\"", output.Substring(output.IndexOf("> tree UIManager/SBF/ZZ_UI")));
        // The FM tab's page request is only looked for after its tab was clicked.
        Assert.Contains("server <- Blacksmith.getEquipmentFengmoStatus", output.Substring(output.IndexOf("> click UIManager/SBF/Main_UI/FM_UI")));
        Assert.Contains("icon_count \"3\"", output.Substring(output.IndexOf("> tree UIManager/YST/DK_UI")));
        string inlay = output.Substring(output.IndexOf("> tree UIManager/YST/XQ_UI"));
        Assert.Contains("weapon [icon_yw1]", inlay);
        Assert.Contains("name \"防禦玉\"", inlay);
        Assert.Contains("des \"常山趙子龍，一身是膽\"", output.Substring(output.IndexOf("> tree UIManager/DJT")));
        // task6 is the last step, so everything after its click belongs to the hero refining
        // screen.
        string refine = output.Substring(output.IndexOf("> click UIManager/_DayTask/list/task6"));
        Assert.Contains("server <- hero.getHeroList {}", refine);
        Assert.Contains("name \"[00aeef]主公\"", refine);
    }

    [Fact]
    public void ActivityPointsShowTheTasksAndTheDrawGivesItsReward()
    {
        // The script takes trees before and after the draw, which is how "x2" and then "x1" are
        // expected for the remaining draws.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_s/freshman_book\nwait 2\ntree UIManager/ActiveMission\n"
            + "click " + A + "task_list/copy/reward\nwait 0.5\ntree " + A + "PresentShow\nclick " + A + "assets\nwait 1\ntree " + A + "task_list\n"
            + "click " + A + "draw\nwait 8\ntree " + A + "draw_times\ntree UIManager/warm_object\nclick " + A + "task_list/copy/icon\nwait 2");
        Assert.Contains("server <- Task.getActiviteTaskList {}", output);
        Assert.Contains("hyd_value \"65\"", output);
        Assert.Contains("draw_times \"x2\"", output);
        Assert.Contains("icon [icon_2003]\n      Label \"鐵礦石x3\"", output.Replace("\r", ""));
        Assert.Contains("hyd \"[00CC00]活躍度+10[-]\"", output);
        Assert.Contains("target \"封魔(0/2)\"", output);
        // The reward text holds a line break of its own, hence the Replace before matching.
        Assert.Contains("Reward \"銀兩 x2000\n[00aeef]獎勵已自動領取[-]\"", output.Replace("\r", ""));
        Assert.Contains("tip \"強徵銀兩\"", output);
        Assert.Contains("server <- Task.getLotteryReward {}", output);
        Assert.Contains("server <- Task.getFinalLotteryReward {}", output);
        Assert.Contains("draw_times \"x1\"", output);
        Assert.Contains("恭喜獲得鐵礦石x3 \"[00CC00]恭喜獲得鐵礦石x3\"", output);
        // The assets tab's first task is the forced levy: its icon jumps to the palace.
        Assert.Contains("server <- Palace.getPalacePage {}", output.Substring(output.IndexOf("> click " + A + "task_list/copy/icon")));
    }

    [Fact]
    public void AnUnfinishedTaskShowsItsRewardAsNotYetReceived()
    {
        // copy(Clone) is the second row of the list, whose task is not finished, unlike the row
        // clicked in the previous test.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_s/freshman_book\nwait 2\nclick " + A + "task_list/copy(Clone)/reward\n"
            + "wait 0.5\ntree " + A + "PresentShow");
        Assert.Contains("Reward \"上品金創藥 x2\"", output);
    }

    [Fact]
    public void NoSecondDrawWhileTheWheelTurns()
    {
        // The second draw click comes one wait after the first, while the wheel started by the
        // first is still turning.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_s/freshman_book\nwait 2\nclick " + A + "draw\nwait 1\n"
            + "click " + A + "draw\nwait 0.5\ntree UIManager/warm_object");
        // Skip(1) leaves one piece per match of the request name, so Single means the lottery was
        // asked for exactly once.
        Assert.Single(output.Split("server <- Task.getLotteryReward").Skip(1));
        Assert.Contains("正在抽獎中 \"[ff2222]正在抽獎中\"", output);
    }

    [Fact]
    public void EventsHubListsDailyAndSpecialEventsAndOpensThem()
    {
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_enter\nwait 2\ntree UIManager/Activity_UI\n"
            + "click " + E + "special\nwait 2\ntree " + E + "Special_UI\nclick " + E + "everyday\nwait 2\nclick " + E + "EveryDay_UI/list/2\nwait 2\n"
            + "tree UIManager/WorldBossTip/WorldBossName");
        // Type 1 is the daily list opened with the hub; type 3 is requested when the special tab
        // is clicked.
        Assert.Contains("server <- Activities.getActivitiesList {\"type\":1}", output);
        string daily = output.Substring(output.IndexOf("> tree UIManager/Activity_UI")).Replace("\r", "");
        // Row 2 of the daily list is the one clicked later, which must open the boss tip and ask
        // for its intro.
        Assert.Contains("2\n        condition \"等級20\"\n        name \"世界BOSS\"\n        time \"12:00-12:30\"\n        action \"立即前往\"\n        icon [world_boss_on]", daily);
        Assert.Contains("5\n        condition \"等級15\"\n        name \"擂台爭霸\"\n        time \"20:00-21:00\"\n        action \"查看\"", daily);
        Assert.Contains("r3 [icon_ration]", daily);
        Assert.Contains("special\n    present []", daily);
        Assert.Contains("server <- Activities.getActivitiesList {\"type\":3}", output);
        Assert.Contains("name \"[dd23ff]充值送禮\"", output);
        Assert.Contains("condition \"兌換碼\"", output);
        Assert.Contains("server <- WorldBoss.getWorldBossActivityIntro {}", output);
        Assert.Contains("WorldBossName \"魔王呂布\"", output);
    }

    [Fact]
    public void LegionEventWithoutALegionOnlyWarns()
    {
        // Row 7 is the legion event; with no legion the click must only show the warning and send
        // no legion war request.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_enter\nwait 2\nclick " + E + "EveryDay_UI/list/7\nwait 0.5\n"
            + "tree UIManager/warm_object");
        Assert.DoesNotContain("server <- LegionWar", output);
        Assert.Contains("請先加入軍團 \"[ff2222]請先加入軍團\"", output);
    }
}
