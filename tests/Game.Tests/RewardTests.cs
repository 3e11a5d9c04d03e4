/*
 * Checks the reward windows reached after login: the consecutive-day and seven-day login rewards,
 * the rating reward, the Facebook invite reward and the share offered after a fight. Instead of
 * GameRun.ToCity it builds its own login scripts, one as a guest and one through Facebook. It
 * asserts server requests, device calls printed as "device: ..." and dumped trees. Where one step
 * must come after another, it compares output indexes.
 */
using Xunit;

public class RewardTests
{
    static readonly string Server = GameRun.Server;
    /// <summary>
    /// Shared start: sends the device language code tw to the Splash object, then waits.
    /// </summary>
    const string Start = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\n";
    const string ToCity = Start + "click CreateUser/Visiterlogin\nwait 2\nclick UIManager/ChooseServer/Confirm\nwait 3\n";
    /// <summary>
    /// Logs in through the Facebook button by sending the SDK success callback with a user id and a
    /// token.
    /// </summary>
    const string ToCityByFacebook = Start + "click CreateUser/facebook\nsend CreateUser OnSdkLoginSuccess 100002,fbtoken\nwait 2\n"
        + "click UIManager/ChooseServer/Confirm\nwait 3\n";

    [Fact]
    public void LoginRewardWindowsShowTheDaysAndClaimToday()
    {
        // Under the loginreward variant the consecutive-login window is open on arrival. The
        // script claims day 3 there, then opens the seven-day window and claims day 2.
        string output = GameRun.Run(GameRun.Over("loginreward"), ToCity + "tree UIManager/Continuous_log_in/list\n"
            + "click UIManager/Continuous_log_in/list/3\nwait 1\ntree UIManager\n"
            + "click UIManager/Main_UI/seven_present\nwait 1\ntree UIManager/Continuous_log_in_sp\n"
            + "click UIManager/Continuous_log_in_sp/list/2/btn_get\nwait 1\ntree UIManager");
        Assert.Contains("icon [icon_day2_0]", output);
        Assert.Contains("bg [btn_choose1]\n    icon [icon_day3_2]", output);
        Assert.Contains("reward0 \"30\"\n    reward1 \"8000\"\n    reward2 \"x2\"", output);
        Assert.Contains("server <- User.getKeepLoginReward {\"day\":3}", output);
        Assert.Contains("金創藥 x2 \"[00CC00]金創藥 x2\"", output);
        Assert.Contains("gold \"910\"", output);
        Assert.Contains("server <- User.getFirstSevenDayInfo {}", output);
        Assert.Contains("Background [btn_grey]\n        Label \"已領取\"", output);
        Assert.Contains("reward_icon1 [icon_1001]", output);
        Assert.Contains("reward2 \"[00aeef]呂布x1\"\n      reward3 \"x2\"", output);
        Assert.Contains("server <- User.getKeepLoginReward {\"day\":2}", output);
        // The last dump must show neither login window, so claiming closed both.
        string end = output.Substring(output.LastIndexOf("> tree UIManager"));
        Assert.DoesNotContain("Continuous_log_in", end);
    }

    [Fact]
    public void TodaysLoginRewardAlreadyTakenOpensNoWindow()
    {
        // With the default server no login window opens, and Main_UI is a top-level child.
        string output = GameRun.Run(Server, ToCity + "tree UIManager");
        Assert.Contains("server <- User.loginData {}", output);
        Assert.Contains("  Main_UI\n", output);
        Assert.DoesNotContain("Continuous_log_in", output);
    }

    [Fact]
    public void RatingOpensTheStoreBeforeItsRewardCanBeClaimed()
    {
        string output = GameRun.Run(Server, ToCity + "click UIManager/Main_UI/star_present\nwait 1\ntree UIManager/Star_Present\n"
            + "click UIManager/Star_Present/Open_Star\nwait 1\ntree UIManager/Star_Present\n"
            + "click UIManager/Star_Present/star_present_Get\nwait 1\ntree UIManager/Main_UI");
        Assert.Contains("server <- User.getAppraiseRewInfo {}", output);
        Assert.Contains("info \"給我們五星好評，即可領取以下獎勵\"", output);
        Assert.Contains("icon [gold]\n      num \"元寶*100\"", output);
        Assert.Contains("icon [icon_1001]\n      num \"金創藥*5\"", output);
        Assert.Contains("num \"銀兩*20000\"", output);
        // The store has to open before the claim: the getAppraiseRew request must be printed after
        // this device line.
        int rated = output.IndexOf("device: openURL(https://play.example/store/apps/selsaren)");
        Assert.True(rated > 0);
        Assert.Contains("star_present_Get\n    Label \"領取獎勵\"", output);
        Assert.True(output.IndexOf("server <- User.getAppraiseRew {}") > rated);
        // After the claim the gold reads 980 and the rating button is hidden.
        Assert.Contains("gold \"980\"", output);
        Assert.Contains("star_present (inactive)", output);
    }

    [Fact]
    public void FacebookInviteIsRewardedAndAWonFightOffersTheShare()
    {
        // Invites two friends through the SDK callback and opens the fan page. It then attacks
        // dungeon entry 2, waiting 12 s for the fight, and shares the victory.
        string output = GameRun.Run(Server, ToCityByFacebook + "click UIManager/Main_UI/addfbfriend\nwait 1\ntree UIManager/Invite_Friend\n"
            + "click UIManager/Invite_Friend/InviteFriend\nsend _System OnSdkInviteSuccess 2\nwait 1\ntree UIManager/Main_UI/money\n"
            + "click UIManager/Invite_Friend/GoFans\nclick UIManager/Invite_Friend/close\nwait 1\n"
            + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\nclick UIManager/Duplicate/InnerCity/Attack\nwait 12\n"
            + "tree UIManager/share_btn\nclick UIManager/share_btn/Share\nsend _System OnSdkShareSuccess ok\nwait 1\ntree UIManager");
        Assert.Contains("InviteFriend [btn_invite]\n  InviteFriend_Label \"邀請好友\"", output);
        Assert.Contains("device: inviteFriend(來三國一起征戰！)", output);
        Assert.Contains("server <- User.getInviteRew {}", output);
        Assert.Contains("gold \"930\"", output);
        Assert.Contains("device: openURL(https://fb.example/selsaren.fans)", output);
        Assert.Contains("share_btn\n  Share [btn_share]", output);
        Assert.Contains("device: share(我在三國征戰中大勝！, https://cdn.example/share/victory.png)", output);
        // The last dump keeps the battle reward window but no longer has the share button once the
        // share succeeds.
        string end = output.Substring(output.LastIndexOf("> tree UIManager"));
        Assert.Contains("分享成功 \"[00CC00]分享成功\"", end);
        Assert.Contains("BattleReward", end);
        Assert.DoesNotContain("share_btn", end);
    }

    [Fact]
    public void InviteRewardAlreadyTakenTodayIsNotAskedFor()
    {
        // With the invited variant the SDK invite still runs, but no reward request follows.
        string output = GameRun.Run(GameRun.Over("invited"), ToCityByFacebook + "click UIManager/Main_UI/addfbfriend\nwait 1\n"
            + "click UIManager/Invite_Friend/InviteFriend\nsend _System OnSdkInviteSuccess 1\nwait 1");
        Assert.Contains("device: inviteFriend(來三國一起征戰！)", output);
        Assert.DoesNotContain("User.getInviteRew", output);
    }
}
