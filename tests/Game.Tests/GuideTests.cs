using Xunit;

public class GuideTests
{
    // Device language, version check, no update, guest login, the chosen server: the player's account.
    const string ToServer = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\nclick CreateUser/Visiterlogin\nwait 2\n"
        + "click UIManager/ChooseServer/Confirm\nwait 3\n";
    const string Arrow = "click UIManager/StrongGuide/arrow/arrow\n";

    static string After(string output, string command) => output.Substring(output.IndexOf("> " + command));

    [Fact]
    public void AccountWithoutRoleSeesTheStoryBeforeCreatingItsRole()
    {
        string output = GameRun.Run(GameRun.Data("newrole"), ToServer + "wait 4\ntree UIManager\nclick UIManager/Story/go\nwait 1\ntree UIManager");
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
        string output = GameRun.Run(GameRun.Over("guidesteps"), ToServer + "tree UIManager/StrongGuide\n" + Arrow + "wait 2\ntree UIManager/StrongGuide/arrow\n"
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
        output = GameRun.Run(GameRun.Over("weakguide"), ToServer + "tap dungeons\nwait 2\ntree UIManager/WeakGuide/arrow\n"
            + "click UIManager/Duplicate/duplicateBG/Panel/List/1\nwait 2\ntree UIManager/WeakGuide/arrow");
        Assert.Contains("Label \"點擊進入關卡\"", output);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":1}", output);
        Assert.Contains("Label \"再打6關即可攻下新野\"", output);
    }

    [Fact]
    public void NewPlayerChoosesItsCampThenTheForcedGuideStarts()
    {
        string output = GameRun.Run(GameRun.Over("campchoice"), ToServer + "tree UIManager/GuideDES\n"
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
}
