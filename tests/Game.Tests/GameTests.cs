/*
 * Walks the game from language choice and guest login to the server list or the main city, and
 * gives each test its own reply folder from GameRun.Data. The tests cover a refused login, role
 * creation, the portrait switch, the main city and its buildings, a lost connection, a server
 * message and a request left unanswered. Assertions search the printed output for request lines
 * and tree dumps, some slicing it after an echoed command.
 */
using Xunit;

public class GameTests
{
    // Device language, version check, no update, guest login: the Game level with the server list.
    const string ToGame = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\nclick CreateUser/Visiterlogin\nwait 2\n";
    /// <summary>
    /// Same text as GameRun.ToCity, built here from ToGame so other tests can stop at the server
    /// list.
    /// </summary>
    const string ToCity = ToGame + "click UIManager/ChooseServer/Confirm\nwait 3\n";

    [Fact]
    public void ChosenServerRefusesTheLogin()
    {
        // GameRun.Data uses the case's folder alone, with nothing from stubs/server laid under it;
        // item_1 is picked before Confirm.
        string output = GameRun.Run(GameRun.Data("refused"), ToGame + "tree UIManager/ChooseServer/List\n"
            + "click UIManager/ChooseServer/List/item_1\nclick UIManager/ChooseServer/Confirm\nwait 1\ntree UIManager/TipOne");
        Assert.Contains("name \"Old Town\"", output);
        Assert.Contains("status \"[c4730a]繁忙\"", output);
        Assert.Contains("server: connect 127.0.0.1:9934", output);
        // The expected text stops inside the JSON, so the login's later fields are not pinned.
        Assert.Contains("server <- login player1 {\"isQuickGame\":false,\"loginKey\":\"key-player1\",\"chooseServerId\":2", output);
        Assert.Contains("Des \"The server is under maintenance.\"", output);
    }

    [Fact]
    public void NewAccountCreatesItsRole()
    {
        string output = GameRun.Run(GameRun.Data("newrole"), ToGame + "click UIManager/ChooseServer/Confirm\nwait 2\nclick UIManager/Story/go\nwait 1\n"
            + "click UIManager/ChooseRole/heads/js_n\ninput UIManager/ChooseRole/NameInput Sun Shang\nwait 1\n"
            + "tree UIManager/ChooseRole/Des\nclick UIManager/ChooseRole/StartGo\nwait 3\ntree UIManager/Main_UI/head/name");
        Assert.Contains("server <- User.createUserRoleInfo {}", output);
        Assert.Contains("Des \"Strategist: calls the storm.\"", output);
        Assert.Contains("server <- User.createUserRole {\"userRoleName\":\"Sun Shang\",\"avataId\":\"4\",\"occupationType\":2,\"gender\":2", output);
        Assert.Contains("server <- User.mainData {}", output);
        Assert.Contains("name \"Sun Shang\"", output);
    }

    [Fact]
    public void ChoosingOnePortraitThenTheOtherCreatesTheLastChosen()
    {
        // The screen opens on jk_n (Role2); each switch swaps Role and Role2 when the portraits' tween ends.
        string output = GameRun.Run(GameRun.Data("newrole"), ToGame + "click UIManager/ChooseServer/Confirm\nwait 2\nclick UIManager/Story/go\nwait 1\n"
            + "click UIManager/ChooseRole/heads/jk\nwait 2\nclick UIManager/ChooseRole/heads/js_n\nwait 2\nclick UIManager/ChooseRole/heads/jk\nwait 2\n"
            + "tree UIManager/ChooseRole/Des\nclick UIManager/ChooseRole/StartGo\nwait 1");
        // After jk, js_n and jk again, both the description and the created role's fields must
        // match the last portrait chosen.
        Assert.Contains("Des \"Swordsman: strong in close combat.\"", output);
        Assert.Contains("\"avataId\":\"1\",\"occupationType\":1,\"gender\":1", output);
    }

    [Fact]
    public void MainCityShowsThePlayerAndOpensBuildings()
    {
        string output = GameRun.Run(GameRun.Data("city"), ToCity + "tree UIManager/Main_UI\n"
            + "click UIManager/Main_UI/tool/tool_s/day_task\nwait 1\nclick UIManager/_DayTask/Close\nwait 1\ntree UIManager\n"
            + "tap palace\nwait 1");
        Assert.Contains("server <- User.loginData {}", output);
        Assert.Contains("name \"Liu Bei\"", output);
        Assert.Contains("level \"Lv12\"", output);
        Assert.Contains("vip \"VIP3\"", output);
        Assert.Contains("gold \"880\"", output);
        Assert.Contains("server <- LuckyTree.getLuckyTreeInfo {}", output);
        // Everything from the Close click on: the main data must be asked for again, and the first
        // tree after it must hold Main_UI without _DayTask.
        string closed = output.Substring(output.IndexOf("> click UIManager/_DayTask/Close"));
        Assert.Contains("server <- User.mainData {}", closed);
        string tree = closed.Substring(closed.IndexOf("> tree"));
        Assert.Contains("  Main_UI", tree);
        Assert.DoesNotContain("_DayTask", tree);
        Assert.Contains("server <- Palace.getPalacePage {}", output);
    }

    [Fact]
    public void LostConnectionOpensTheNotice()
    {
        string output = GameRun.Run(GameRun.Data("city"), ToCity + "disconnect\nwait 1\ntree UIManager/load_lost2");
        // Run returns raw output, so carriage returns are dropped here before matching the
        // multi-line text.
        Assert.Contains("load_lost2\n  GameObject\n    lost2", output.Replace("\r", ""));
    }

    [Fact]
    public void ServerMessageReplacesTheScreen()
    {
        string output = GameRun.Run(GameRun.Data("city"), ToCity + "tap palace\nwait 1\ntree UIManager");
        Assert.Contains("The palace is closed today. \"[ff2222]The palace is closed today.\"", output);
    }

    [Fact]
    public void UnansweredRequestTimesOut()
    {
        // The notice is absent at the tree after wait 14 and present at the one after a further
        // wait 2, which pins when it appears.
        string output = GameRun.Run(GameRun.Data("city"), ToCity + "tap blacksmith\nwait 14\ntree UIManager/load_lost1\nwait 2\ntree UIManager/load_lost1");
        Assert.Contains("server <- Blacksmith.getHeroList {}", output);
        Assert.Contains("error: no object UIManager/load_lost1", output);
        Assert.Contains("load_lost1\n  GameObject\n    lost1", output.Replace("\r", ""));
    }
}
