using Xunit;

public class GuideTests
{
    // Device language, version check, no update, guest login, the chosen server: the player's account.
    const string Arrow = "click UIManager/StrongGuide/arrow/arrow\n";

    static string After(string output, string command) => output.Substring(output.IndexOf("> " + command));

    [Fact]
    public void AccountWithoutRoleSeesTheStoryBeforeCreatingItsRole()
    {
        string output = GameRun.Run(GameRun.Data("newrole"), GameRun.ToCity + "wait 4\ntree UIManager\nclick UIManager/Story/go\nwait 1\ntree UIManager");
        string story = After(output, "tree UIManager");
        Assert.Contains("Label \"東漢末年，天下大亂，群雄並起。主公，亂世需要您來終結！\"", story);
        Assert.DoesNotContain("ChooseRole", story.Substring(0, story.IndexOf("> click")));
        Assert.DoesNotContain("User.createUserRoleInfo", output.Substring(0, output.IndexOf("> click UIManager/Story/go")));
        string role = After(output, "click UIManager/Story/go");
        Assert.Contains("server <- User.createUserRoleInfo {}", role);
        Assert.Contains("  ChooseRole\n", role.Replace("\r", ""));
        Assert.DoesNotContain("  Story\n", role.Replace("\r", ""));
    }

    [Fact]
    public void GuidesStepOnAsThePlayerClicksWhatTheyPointAt()
    {
        // Forced guide resumed at stage 3: the gate, the campaign map, city 1, its fight; the server then ends the newbie stage.
        string output = GameRun.Run(GameRun.Over("guidesteps"), GameRun.ToCity + "tree UIManager/StrongGuide\n" + Arrow + "wait 2\ntree UIManager/StrongGuide/arrow\n"
            + Arrow + "wait 3\ntree UIManager/StrongGuide/arrow\n" + Arrow + "wait 3\ntree UIManager/StrongGuide/arrow\n"
            + Arrow + "wait 14\ntree UIManager/StrongGuide/arrow\n" + Arrow + "wait 3\ntree UIManager").Replace("\r", "");
        // What each click on the arrow sent, and where the arrow then points.
        string[] steps = output.Split("> " + Arrow);
        Assert.DoesNotContain("LuckyTree.getLuckyTreeInfo", output);
        Assert.Contains("des \"城門已開啟，可以出征了！\"", steps[0]);
        Assert.Contains("Label \"點擊這裡\"", steps[0]);
        Assert.Contains("Label \"點擊城門進入副本\"", steps[1]);
        Assert.Contains("server <- Dungeons.getDungeonsPage {}", steps[2]);
        Assert.Contains("Label \"點擊進入新野\"", steps[2]);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":1}", steps[3]);
        Assert.Contains("Label \"點擊開始戰鬥\"", steps[3]);
        Assert.Contains("server <- Dungeons.attackStrongHold {\"mainid\":1,\"subid\":1}", steps[4]);
        Assert.Contains("Label \"點擊這裡\"", steps[4]);
        Assert.Contains("server <- Dungeons.getDungeonsPage {}", steps[5]);
        Assert.Contains("  Duplicate\n", steps[5]);
        Assert.DoesNotContain("StrongGuide", steps[5]);

        // Weak guide at its first step: the arrow on the first city, then on the attack with the stages left.
        output = GameRun.Run(GameRun.Over("weakguide"), GameRun.ToCity + "tap dungeons\nwait 2\ntree UIManager/WeakGuide/arrow\n"
            + "click UIManager/Duplicate/duplicateBG/Panel/List/1\nwait 2\ntree UIManager/WeakGuide/arrow");
        Assert.Contains("Label \"點擊進入關卡\"", output);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":1}", output);
        Assert.Contains("Label \"再打6關即可攻下新野\"", output);
    }

    [Fact]
    public void NewPlayerChoosesItsCampThenTheForcedGuideStarts()
    {
        string output = GameRun.Run(GameRun.Over("campchoice"), GameRun.ToCity + "tree UIManager/GuideDES\n"
            + "click UIManager/GuideDES/Steps0/shu\nwait 0.5\nclick UIManager/GuideDES/Choose/Cancel\nwait 0.5\n"
            + "click UIManager/GuideDES/Steps0/wu\nwait 0.5\ntree UIManager/GuideDES/Choose\nclick UIManager/GuideDES/Choose/OK\nwait 2\n"
            + "tree UIManager\n");
        Assert.Contains("server <- User.getUserRoleContryInfo {}", output);
        Assert.Contains("des \"加入吳國獎勵元寶 100\"", output);
        Assert.DoesNotContain("User.setUserRoleContry", output.Substring(0, output.IndexOf("> click UIManager/GuideDES/Choose/OK")));
        Assert.Contains("Label \"確定加入吳國嗎？[00CC00]陣營選擇後不能更改\"", output);
        string chosen = After(output, "click UIManager/GuideDES/Choose/OK");
        Assert.Contains("server <- User.setUserRoleContry {\"contryId\":3}", chosen);
        Assert.Contains("country [icon_country_wu]", chosen);
        Assert.DoesNotContain("GuideDES", chosen.Substring(chosen.IndexOf("> tree")));
        Assert.Contains("mm_tex \"主公，歡迎來到亂世！先來看看您的任務吧。\"", chosen);
    }

    [Fact]
    public void ForcedGuideRunsToItsEndAndStartsTheWeakGuide()
    {
        // A new player (forced guide stage id 1) taps what the guide points at, stage by stage: the task button, its
        // Close, the portrait, the pop-ups of finished tasks, the generals tab and an item, the gate and Xinye's first
        // fight, the forge and its strengthen button, a task's go button and a second fight, the rank-up, the hero search,
        // the formation (a general dragged onto it) and its save; the last tap on the guide's screen ends it.
        // "a" is the guide's arrow, "A" the arrow that starts a fight. The server's first main data names the forced
        // guide (type 1), its later replies the weak guide (type 2), which the client takes up once the forced one ends.
        string[] taps = ("arrow_task a arrow2/arrow a a a a a a a a A a a a a a a a a arrow_task a a A a a a arrow_task "
            + "a a a a a a a a a a a a a drop a a a arrow2/arrow empty").Split(' ');
        string script = GameRun.ToCity;
        foreach (string tap in taps)
            script += (tap == "drop" ? "drop UIManager/Ground/BuZhen_UI/general_list/101 UIManager/Ground/BuZhen_UI/buzhen_generalList/3"
                : "click UIManager/StrongGuide/" + (tap == "a" || tap == "A" ? "arrow/arrow" : tap)) + "\nwait " + (tap == "A" ? 14 : 3)
                + "\ntree UIManager\n";
        // Then the tasks' campaign task leads to the campaign map, where the weak guide points.
        string output = GameRun.Run(GameRun.Over("guideend"), script + "click UIManager/FirstPay/close\nwait 1\n"
            + "click UIManager/Main_UI/tool/tool_s/task\nwait 2\nclick UIManager/_Task/list/task1\nwait 1\nclick UIManager/_Task/goon\nwait 3\n"
            + "tree UIManager/WeakGuide").Replace("\r", "");
        string walk = After(output, "click UIManager/StrongGuide/arrow_task");
        string sent = string.Join(" ", walk.Split('\n').Where(l => l.StartsWith("server <- ")).Select(l => l.Split(' ')[2]));
        Assert.Equal("Task.getTaskList User.mainData Palace.getHeroPage Palace.getHeroPage Palace.changeEquip User.mainData "
            + "Dungeons.getDungeonsPage Dungeons.getStrongHoldPage Dungeons.attackStrongHold Dungeons.getDungeonsPage Dungeons.getStrongHoldPage "
            + "User.mainData Blacksmith.getHeroList Blacksmith.getStrengthenInfo Blacksmith.strengthenEquipment User.mainData Task.getTaskList "
            + "Dungeons.getDungeonsPage Dungeons.getStrongHoldPage Dungeons.attackStrongHold Dungeons.getDungeonsPage Dungeons.getStrongHoldPage "
            + "User.mainData Task.getTaskList Palace.getPalacePage Palace.getPostionPage Palace.getUpgradeReply User.mainData "
            + "HeroSoul.getHeroSoulRecruitInfo HeroSoul.recruitHeroSoul User.mainData Palace.getPalacePage Palace.getFormationPage "
            + "Palace.saveFormation User.mainData User.mainData LuckyTree.getLuckyTreeInfo Task.getTaskList Dungeons.getDungeonsPage", sent);
        Assert.Contains("server <- Palace.changeEquip {\"heroId\":0,\"myToolId\":504}", walk);
        Assert.Contains("server <- Blacksmith.strengthenEquipment {\"myToolId\":601,\"heroId\":0,\"oneKey\":false}", walk);
        Assert.Contains("server <- Palace.saveFormation {\"Formation\":[-1,0,101,-1,-1,-1,-1,-1,-1]}", walk);
        // Where the arrow points on the way, and the finished tasks' pop-ups it points at.
        Assert.Contains("name \"穿上裝備\"", walk);
        Assert.Contains("Label \"點擊強化\"", walk);
        Assert.Contains("Label \"點擊晉升\"", walk);
        Assert.Contains("Label \"點擊普通尋將\"", walk);
        string formation = After(walk, "drop ");
        Assert.Contains("Label \"拖動武將到陣上\"", walk.Substring(0, walk.IndexOf("> drop ")));
        Assert.Contains("Label \"點擊保存陣型\"", formation);
        Assert.Contains("name \"排兵布陣\"", formation);
        Assert.Contains("mm_tex \"主公，來看看主界面的說明吧。\"", formation);
        // The guide's end: it is gone, the lucky tree is asked for, and the weak guide points at the first city.
        string end = After(walk, "click UIManager/StrongGuide/empty");
        Assert.DoesNotContain("LuckyTree.getLuckyTreeInfo", walk.Substring(0, walk.IndexOf("> click UIManager/StrongGuide/empty")));
        Assert.DoesNotContain("  StrongGuide\n", end);
        Assert.Contains("Label \"點擊進入關卡\"", After(end, "tree UIManager/WeakGuide"));
    }
}
