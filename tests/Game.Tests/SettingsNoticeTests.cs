/*
 * Drives scripted game runs through GameRun.Run and checks the returned text transcript for
 * settings, the notice board and gift codes. Each test builds a command script from the shared
 * ToList or ToCity prefix. It then appends clicks, pushes, waits and tree dumps. Its assertions
 * match exact substrings of the echoed server requests, device calls, level changes and widget
 * trees, including their newlines and indentation.
 */
using Xunit;

public class SettingsNoticeTests
{
    static readonly string Server = GameRun.Server;
    /// <summary>
    /// Reaches the server list as a guest with language tw; the notice test stops here because its
    /// first news button is under UIManager/ChooseServer.
    /// </summary>
    const string ToList = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\nclick CreateUser/Visiterlogin\nwait 2\n";
    /// <summary>
    /// Confirming the server and waiting 3 s lands in the city; the settings test replays this
    /// after signing out to log back in.
    /// </summary>
    const string ToCity = ToList + "click UIManager/ChooseServer/Confirm\nwait 3\n";

    [Fact]
    public void SettingsSwitchAndKeepTheirChoicesSignOutAndReturnToTheLogin()
    {
        string output = GameRun.Run(Server, ToCity + "push chatRequest {\"result\":{\"content\":\"ticker one\",\"area\":[3]}}\nwait 1\n"
            + "click UIManager/Main_UI/tool/tool_s/Seting\nwait 1\ntree UIManager/Set/Music\n"
            + "click UIManager/Set/Music/MusicClose\nclick UIManager/Set/Sound/SoundClose\nclick UIManager/Set/Chat/ChatClose\nclick UIManager/Set/Gro/GroOpen\n"
            + "click UIManager/Set/close_set\nwait 1\npush chatRequest {\"result\":{\"content\":\"ticker two\",\"area\":[3]}}\nwait 1\ntree UIManager/Announcement\n"
            + "click UIManager/Main_UI/tool/tool_s/Seting\nwait 1\ntree UIManager/Set\n"
            + "click UIManager/Set/UserCenter\nclick UIManager/Set/Signout\nclick UIManager/Set/update\nwait 1\n"
            + ToCity + "tree UIManager/Main_UI/head\ntap palace\nwait 2");
        // Music is dumped before any click, so MusicOpen being checked is the starting state.
        Assert.Contains("Music\n  MusicOpen (checked)", output);
        Assert.Contains("Label \"ticker one\"", output);
        // The second ticker is pushed after ChatClose was picked and the settings window closed,
        // and it is expected not to appear in the announcement tree.
        Assert.DoesNotContain("Label \"ticker two\"", output);
        Assert.Contains("MusicClose (checked)", output);
        Assert.Contains("SoundClose (checked)", output);
        Assert.Contains("ChatClose (checked)", output);
        Assert.Contains("GroOpen (checked)", output);
        Assert.Contains("device: enterGameCenter()\n", output);
        Assert.Contains("device: logout()\n", output);
        // This level change follows the click on update, after which the ToCity replay must reach
        // the city again.
        Assert.Contains("level: Splash", output);
        Assert.Contains("head\n  name \"Liu Bei\"\n  level \"Lv12\"", output);
        Assert.Contains("server <- Palace.getPalacePage {}", output);
    }

    [Fact]
    public void NoticeBoardShowsTheNewsAndItsGiftCodeButtonSendsTheCode()
    {
        string output = GameRun.Run(Server, ToList + "click UIManager/ChooseServer/Bottom/notice\nwait 1\ntree UIManager/ChooseServer/Notice/list\n"
            + "click UIManager/ChooseServer/Notice/close\nwait 2\nclick UIManager/ChooseServer/Confirm\nwait 3\n"
            + "click UIManager/Main_UI/notice\nwait 1\nclick UIManager/Notice/list/not(Clone)\ntree UIManager/Notice\n"
            + "click UIManager/Notice/get_p\nwait 1\ninput UIManager/Get_Present/Input GIFT2014\nclick UIManager/Get_Present/get_present\nwait 1\ntree UIManager/warm_object");
        // Opened from the server list before any server is confirmed, the news request carries
        // serverId=-1; the in-game board checked below sends serverId=1.
        Assert.Contains("http <- file://" + Server + "/http/selsaren_login_global/GetGameNews loginChannel=0&serverId=-1&language=tw", output);
        Assert.Contains("list\n  not\n    Label \"首充雙倍\"\n    icon_new []\n    choose []\n  not(Clone)\n    Label \"停機維護公告\"", output);
        Assert.Contains("level: Game", output);
        Assert.Contains("GetGameNews loginChannel=0&serverId=1&language=tw", output);
        Assert.Contains("tx \"7月3日 05:00-07:00 停機維護，補償100元寶。\"", output);
        Assert.Contains("server <- ActivityOpen.getActivityOpenCdKeyReward {\"cdkey\":\"GIFT2014\"}", output);
        Assert.Contains("\"[00CC00]兌換成功，獲得元寶x88\"", output);
    }

    [Fact]
    public void AnEmptyGiftCodeOnlyWarns()
    {
        // Nothing is typed into Get_Present/Input before get_present is clicked.
        string output = GameRun.Run(Server, ToCity + "click UIManager/Main_UI/notice\nwait 1\nclick UIManager/Notice/get_p\nwait 1\n"
            + "click UIManager/Get_Present/get_present\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]請輸入兌換碼\"", output);
        Assert.DoesNotContain("getActivityOpenCdKeyReward", output);
    }
}
