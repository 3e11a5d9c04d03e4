/*
 * Covers the army war and the resource war, which share one page layout: sign-up with rankings, a
 * war page with the rival list at Rivals, and a result panel. Scripts use push to deliver server
 * messages by msgType. The output is then cut at those names, so each assertion sees the state
 * before or after a push. The army war opens from HUD activity 7. The resource war opens from the
 * confirm button of a pushed battleOpen tip, as in ToResourceWar.
 */
using Xunit;

public class LegionWarTests
{
    static readonly string Server = GameRun.Server;
    const string Army = "UIManager/Armywar/", Res = "UIManager/LegionResourceWar/";
    /// <summary>
    /// Path of the rival list under either war root.
    /// </summary>
    const string Rivals = "Waring_UI/Content/Choose_Content/Choose_List/List";
    // The resource war opens from the tip of its start push (the README player is in no legion).
    const string ToResourceWar = GameRun.ToCity + "push legionResourceWarRequest {\"msgType\":\"battleOpen\"}\nwait 1\nclick UIManager/ArmywarTips/Confirm_Btn\nwait 2\n";

    /// <summary>
    /// Strips \r so the multi-line expectations match the dumps.
    /// </summary>
    static string Run(string server, string script) => GameRun.Run(server, script).Replace("\r", "");

    [Fact]
    public void ArmyWarSignUpShowsRankingsEnrollsAndListsTheMembers()
    {
        // Opens the army war, switches to the personal ranking, clicks sign-up twice, toggles the
        // view and dumps the whole UI.
        string output = Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/7\nwait 2\nclick " + Army + "Signup_UI/Tab_PersonalRank\nwait 1\n"
            + "click " + Army + "Signup_UI/Btn_Signup\nwait 1\nclick " + Army + "Signup_UI/Btn_Signup\nwait 1\nclick " + Army + "Signup_UI/ViewType\nwait 1\ntree UIManager");
        Assert.Contains("server <- LegionWar.getLegionWarState {}", output);
        Assert.Contains("server <- LegionWar.getLegionWarLegionRanking {}", output);
        Assert.Contains("server <- LegionWar.getLegionWarPersonalRanking {}", output);
        // The two sign-up clicks are expected to give an enroll request and a role-data update,
        // and the button's label becomes "更新資料".
        Assert.Contains("server <- LegionWar.applyLegionWarEnroll {}", output);
        Assert.Contains("server <- LegionWar.updateLegionWarUserRoleData {}", output);
        Assert.Contains("server <- LegionWar.getLegionWarEnrollInfo {}", output);
        Assert.Contains("BeginTime \"20:00\"\n      EndTime \"21:30\"", output);
        Assert.Contains("Label \"更新資料\"", output);
        Assert.Contains("1 [rank_1]\n            first \"虎豹騎\"\n            sub \"曹仁\"\n            count \"1250\"\n            country [flag_wei]", output);
        // Some ranks are drawn as a row of digit sprites, one child per digit, rather than as a
        // single rank sprite.
        Assert.Contains("0 [num_red_1]\n              1 [num_red_2]\n            first \"解煩營\"", output);
        Assert.Contains("0 [num_red_5]\n            first \"Liu Bei\"\n            sub \"白毦兵\"", output);
        // The tip lists enrolled and unenrolled members, each with a count out of 5.
        Assert.Contains("tip \"已報名成員   （3/5)\nLiu Bei，陳到，趙雲\n未報名成員   (2/5)\n馬超，黃忠\"", output);
        Assert.Contains("\"[00CC00]報名成功\"", output);
        Assert.Contains("\"[00CC00]出戰資料已更新\"", output);
    }

    [Fact]
    public void ArmyWarStatesOpenSignUpWarAndResult()
    {
        // Dumps the page in the sign-up state, pushes battleSelect, dumps the war page, pushes
        // battleOpen, dumps the result and confirms it.
        string output = Run(GameRun.Over("legionwar-states"), GameRun.ToCity + "click UIManager/Main_UI/activity_List/7\nwait 2\ntree UIManager/Armywar\n"
            + "push legionWarRequest {\"msgType\":\"battleSelect\"}\nwait 2\ntree UIManager/Armywar\npush legionWarRequest {\"msgType\":\"battleOpen\"}\nwait 2\n"
            + "tree " + Army + "Result_UI\nclick " + Army + "Result_UI/OK\nwait 2\ntree UIManager/Armywar");
        // The war text runs from the battleSelect push to the end, and the result text from the
        // battleOpen push on. IndexOf finds the first mention, which is the push command's echo.
        string war = output.Substring(output.IndexOf("battleSelect"));
        string result = war.Substring(war.IndexOf("battleOpen"));
        // Only the output before any push is checked for the sign-up page.
        Assert.Contains("Signup_UI\n    BeginTime", output.Substring(0, output.IndexOf("battleSelect")));
        Assert.Contains("Waring_UI\n    Turn \"第3輪\"\n    TimeTips \"下一輪倒數\"", war);
        // In a finished pairing, the winner's head carries the win icon and the other side's icon
        // node is empty.
        Assert.Contains("item_0\n              vs [vs]\n              left\n                bg [box_white_0]\n                head\n                  head [head_2]\n"
            + "                  icon [win]\n                name \"Liu Bei\"", war);
        Assert.Contains("right\n                bg [box_white_0]\n                head\n                  head [head_5]\n                  icon\n                name \"徐盛\"", war);
        Assert.Contains("icon [empty]\n                name \"陳到\"", war);
        Assert.Contains("server <- LegionWar.getLegionWarResult {}", result);
        Assert.Contains("Army\n    First \"虎豹騎\"\n    Second \"白毦兵\"\n    Third \"解煩營\"\n    Rank \"2\"\n    Score \"1860\"", result);
        Assert.Contains("Personal\n    First \"許褚\"", result);
        Assert.Contains("server <- LegionWar.getLegionWarState {}", result);
        // After OK, the page is back at its sign-up state.
        Assert.Contains("Armywar\n  Main_UI\n    Close\n  Signup_UI", result);
    }

    [Fact]
    public void ArmyWarRivalIsChosenMarkedByThePushAndFought()
    {
        string list = Army + Rivals;
        // Scrolls the rival list, clicks item_1 and item_2, delivers a sendData push, clicks
        // item_0, and delivers a second sendData push before dumping. A battleResult push then
        // brings the reward panel after a 12-second wait.
        string output = Run(GameRun.Over("legionwar"), GameRun.ToCity + "click UIManager/Main_UI/activity_List/7\nwait 2\ndrag " + list + " 0 200\nclick " + list + "/item_1\n"
            + "click " + list + "/item_2\npush legionWarRequest {\"msgType\":\"sendData\",\"attack\":7,\"defend\":13}\nwait 1\nclick " + list + "/item_0\nwait 1\n"
            + "push legionWarRequest {\"msgType\":\"sendData\",\"attack\":11,\"defend\":7}\nwait 1\ntree UIManager\npush legionWarRequest {\"msgType\":\"battleResult\"}\nwait 12\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 2");
        Assert.Contains("server <- LegionWar.getLegionWarList {}", output);
        Assert.Contains("Turn \"第1輪\"\n      TimeTips \"選擇對手倒數\"", output);
        // item_1 is shown with the grey box.
        Assert.Contains("item_1\n                bg [box_gray_0]", output);
        Assert.Contains("item_2\n                bg [box_yellow_0]\n                head\n                  head [head_5]\n                  icon [yes]\n"
            + "                name \"徐盛\"\n                level \"16\"\n                army_name \"解煩營\"", output);
        // Only warId 13 reaches the server. The other clicks end in the two green messages instead
        // of requests.
        Assert.Contains("server <- LegionWar.chooseLegionWarRival {\"warId\":13}", output);
        Assert.DoesNotContain("\"warId\":12", output);
        Assert.DoesNotContain("\"warId\":11", output);
        Assert.Contains("\"[00CC00]該對手已被選擇\"", output);
        Assert.Contains("\"[00CC00]你已選擇了對手\"", output);
        // The BeSelected marker is in the dump taken after both sendData pushes.
        Assert.Contains("BeSelected\n              bg [be_selected]", output);
        // Everything from the battleResult push on is checked: the fight data request, the reward
        // text, and a state request after OK.
        string fight = output.Substring(output.IndexOf("battleResult"));
        Assert.Contains("server <- LegionWar.getLegionWarFightingData {}", fight);
        Assert.Contains("Des \"經驗 +200 銀兩 +2500 聲望 +60 \"", fight);
        Assert.Contains("server <- LegionWar.getLegionWarState {}", fight.Substring(fight.IndexOf("BattleReward/OK")));
    }

    [Fact]
    public void ResourceWarNeedsALegionFromTheHudAndSignsUpFromItsTip()
    {
        // Clicks activity 20 while the player has no legion, then runs ToResourceWar without its
        // ToCity prefix, so the city path is not walked twice.
        string output = Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/20\nwait 1\n"
            + ToResourceWar.Substring(GameRun.ToCity.Length) + "click " + Res + "Signup_UI/Tab_PersonalRank\nwait 1\nclick " + Res + "Signup_UI/Btn_Signup\nwait 1\n"
            + "click " + Res + "Signup_UI/Btn_Signup\nwait 1\nclick " + Res + "Main_UI/ViewType\nwait 1\ntree UIManager");
        // Before the battleOpen push, the HUD click must not request the war state; it only shows
        // the red no-legion warning.
        Assert.DoesNotContain("server <- LegionResourceWar.getLegionResourceWarState {}", output.Substring(0, output.IndexOf("battleOpen")));
        Assert.Contains("\"[ff2222]未加入軍團\"", output);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarState {}", output);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarLegionRanking {}", output);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarPersonalRanking {}", output);
        Assert.Contains("server <- LegionResourceWar.applyLegionResourceWarEnroll {}", output);
        Assert.Contains("server <- LegionResourceWar.updateLegionResourceWarUserRoleData {}", output);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarEnrollInfo {}", output);
        Assert.Contains("first \"解煩營\"\n            sub \"胡綜\"", output);
        Assert.Contains("first \"丁奉\"\n            sub \"解煩營\"\n            count \"65\"", output);
        Assert.Contains("Label \"更新資料\"", output);
        Assert.Contains("\"[00CC00]最強軍團報名成功\"", output);
        Assert.Contains("Liu Bei，陳到，趙雲", output);
    }

    [Fact]
    public void ResourceWarStatesOpenSignUpWarAndResult()
    {
        // Dumps the sign-up state, pushes battleSelect and dumps the war, then pushes battleClose,
        // dumps the result and confirms it.
        string output = Run(GameRun.Over("legionresourcewar-states"), ToResourceWar + "tree UIManager/LegionResourceWar\n"
            + "push legionResourceWarRequest {\"msgType\":\"battleSelect\"}\nwait 2\ntree UIManager/LegionResourceWar\n"
            + "push legionResourceWarRequest {\"msgType\":\"battleClose\"}\nwait 2\ntree " + Res + "Result_UI\nclick " + Res + "Result_UI/OK\nwait 2\ntree UIManager/LegionResourceWar");
        string war = output.Substring(output.IndexOf("battleSelect"));
        string result = war.Substring(war.IndexOf("battleClose"));
        // In the sign-up state, ViewType is active under Main_UI.
        Assert.Contains("Main_UI\n    Close\n    ViewType\n  Signup_UI", output.Substring(0, output.IndexOf("battleSelect")));
        // During the war, ViewType is hidden.
        Assert.Contains("ViewType (inactive)\n  Waring_UI\n    Turn \"第3輪\"", war);
        Assert.Contains("Values\n            Label_LegionScore \"540\"\n            Label_Collect \"30\"\n            Label_Grab \"95\"\n            Label_Lost \"20\"\n"
            + "            Label_Person \"銅錢 3000  元寶 10\"", war);
        // After battleClose, both the fighting state and the result are requested.
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarResultFightingState {}", result);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarResult {}", result);
        Assert.Contains("Personal\n    First \"許褚\"\n    Second \"陳到\"\n    Third \"丁奉\"\n    Rank \"4\"\n    Score \"320\"", result);
        // After OK, ViewType is active again and the sign-up page follows it.
        Assert.Contains("ViewType\n  Signup_UI", result.Substring(result.IndexOf("Result_UI/OK")));
    }

    [Fact]
    public void ResourceWarRivalIsChosenCollectedAndFought()
    {
        string list = Res + Rivals;
        // Besides choosing a rival, it pushes collectWarExploit and clicks BtnCollect before the
        // battle result.
        string output = Run(GameRun.Over("legionresourcewar"), ToResourceWar + "drag " + list + " 0 200\nclick " + list + "/item_1\nclick " + list + "/item_2\n"
            + "push legionResourceWarRequest {\"msgType\":\"sendData\",\"attack\":7,\"defend\":13}\n"
            + "push legionResourceWarRequest {\"msgType\":\"collectWarExploit\",\"collecterWarId\":11}\nwait 1\nclick " + Res + "Waring_UI/BtnCollect\nwait 1\n"
            + "tree UIManager\npush legionResourceWarRequest {\"msgType\":\"battleResult\"}\nwait 12\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 2");
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarList {}", output);
        Assert.Contains("server <- LegionResourceWar.chooseLegionResourceWarRival {\"warId\":13}", output);
        Assert.Contains("server <- LegionResourceWar.chooseLegionResourceWarCollectWarExploit {}", output);
        // The collect push marks one rival's row with the collect icon, while the chosen rival
        // shows yes and its war score.
        Assert.Contains("icon [collect]\n                name \"曹洪\"", output);
        Assert.Contains("icon [yes]\n                name \"徐盛\"\n                level \"16\"\n                army_name \"解煩營\"\n"
            + "                country [flag_wu]\n                score \"[00aeef]戰功：95\"", output);
        // The BeSelected marker uses collect_big here, where the army war used be_selected.
        Assert.Contains("BeSelected\n              bg [collect_big]", output);
        Assert.Contains("\"[00CC00]該對手已被選擇\"", output);
        Assert.Contains("\"[00CC00]採集成功，獲得戰功30\"", output);
        // The fight is checked from the battleResult push on: fighting state, fight data, a Win
        // reward, and a state request after OK.
        string fight = output.Substring(output.IndexOf("battleResult"));
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarFightingState {}", fight);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarFightingData {}", fight);
        Assert.Contains("reward [Win]", fight);
        Assert.Contains("server <- LegionResourceWar.getLegionResourceWarState {}", fight.Substring(fight.IndexOf("BattleReward/OK")));
    }
}
