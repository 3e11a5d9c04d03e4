/*
 * Drives the built game from the splash screen through the version check, the optional update
 * download and each login screen, and checks the trace it prints: requests with their parameters,
 * widget texts from "tree", "level:" switches and "device:" calls. Each test starts a fresh
 * process through GameRun.Run with one reply folder and a script made of ToLogin plus its own
 * clicks, inputs and sends. The update tests also read and write files in a fixed device folder on
 * the test machine's disk, which is shared by every run.
 */
using Xunit;

// The update writes to the device folder /mnt/sdcard/selsaren/ (UpdateSystem.GetFileSystemPath), which every
// run through the Update scene shares: the runs must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    // Device language, version check (errorCode 1), no update: the login scene.
    const string ToLogin = "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\n";

    [Fact]
    public void NewVersionOpensTheUpdatePrompt()
    {
        // The "version" replies announce a newer build; the OK click on the prompt must show up as
        // an openURL call on the device.
        string output = GameRun.Run(GameRun.Data("version"), ToLogin + "tree TipOne(Clone)\nclick TipOne(Clone)/GameObject/OK");
        // platformId 205 and language tw come from the default build and the language code passed
        // to Splash in ToLogin.
        Assert.Contains("GetGameVersion version=12&platformId=205&language=tw", output);
        Assert.Contains("Des \"有新版本可以下載！\"", output);
        Assert.Contains("device: openURL(https://store.example/selsaren)", output);
    }

    [Fact]
    public void FailedVersionCheckShowsTheMessageBox()
    {
        // Unlike ToLogin, this script sends the language code en, so the message box text is
        // expected in English.
        string output = GameRun.Run(GameRun.Data("start"), "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete en\nwait 3\ntree Splash/MessageBox");
        Assert.Contains("Label \"Version check failed. Please check your network and try again!\"", output);
        // A failed check must stop on the splash screen without loading the Update level.
        Assert.DoesNotContain("level: Update", output);
    }

    [Fact]
    public void UpdateDownloadsTheChangedFilesThenOpensTheLogin()
    {
        // Removing the file first means the final Equal can only pass if this run wrote it, not an
        // earlier one.
        if (File.Exists("/mnt/sdcard/selsaren/test/patch.txt")) File.Delete("/mnt/sdcard/selsaren/test/patch.txt");
        string output = GameRun.Run(GameRun.Data("update"), ToLogin + "tree Update/NeedDownTips\ntree Update/TipsLabel\nclick Update/NeedDownTips/ConfirmBtn\nwait 1");
        Assert.Contains("Tips2 \"本次更新: 0.1MB\"", output);
        Assert.Contains("TipsLabel \"[228B22]Tip: upgrade your generals in the hero hall.\"", output);
        Assert.Contains("http <- file://tests/Game.Tests/data/update/http/Update_Andfanti/test/patch.txt", output);
        Assert.Contains("level: FaceLogin", output);
        Assert.Equal("patch", File.ReadAllText("/mnt/sdcard/selsaren/test/patch.txt"));
    }

    [Fact]
    public void FailedDownloadIsTriedTwiceThenShowsTheFailure()
    {
        // Cleared for the same reason as patch.txt: the last assertion proves this run saved the
        // good file.
        if (File.Exists("/mnt/sdcard/selsaren/test/good.txt")) File.Delete("/mnt/sdcard/selsaren/test/good.txt");
        string output = GameRun.Run(GameRun.Data("updatefail"), ToLogin + "click Update/NeedDownTips/ConfirmBtn\nwait 2\ntree Update/DetailLabel");
        // Splitting on the request line gives one more piece than there are matches, so Length - 1
        // == 2 means bad.txt was asked for exactly twice.
        Assert.Equal(2, output.Split("http <- file://tests/Game.Tests/data/updatefail/http/Update_Andfanti/test/bad.txt").Length - 1);
        Assert.Contains("DetailLabel \"[ff2222]有1個資源文件更新失敗！\"", output);
        Assert.DoesNotContain("level: FaceLogin", output);
        // The good file is still saved although the other one failed.
        Assert.Equal("good", File.ReadAllText("/mnt/sdcard/selsaren/test/good.txt"));
    }

    [Fact]
    public void FailedListDownloadKeepsTheLocalList()
    {
        // The folder may not exist on a fresh machine, so it is created before the local list is
        // written.
        Directory.CreateDirectory("/mnt/sdcard/selsaren");
        File.WriteAllText("/mnt/sdcard/selsaren/update.txt", "name: kept\npath: test/kept.txt\nmd5: 0\nsize: 4\n");
        string output = GameRun.Run(GameRun.Data("updatelost"), ToLogin);
        Assert.Contains("http <- file://tests/Game.Tests/data/updatelost/http/Update_Andfanti/update.txt", output);
        // The list must be byte for byte what was written above, so a failed list download must
        // not overwrite or empty it.
        Assert.Equal("name: kept\npath: test/kept.txt\nmd5: 0\nsize: 4\n", File.ReadAllText("/mnt/sdcard/selsaren/update.txt"));
    }

    [Fact]
    public void GuestPlayLogsIn()
    {
        string output = GameRun.Run(GameRun.Data("login"), ToLogin + "click CreateUser/Visiterlogin\nwait 1");
        Assert.Contains("VelneViaRegister loginChannel=205", output);
        Assert.Contains("clientLogin loginChannel=205&loginParams={\"type\":0,\"uid\":\"\",\"selsarenUserName\":\"guest1\",\"selsarenPassWord\":\"guestpass\"}", output);
        Assert.Contains("level: Game", output);
    }

    [Fact]
    public void RefusedLoginShowsTheServersMessage()
    {
        string output = GameRun.Run(GameRun.Data("badlogin"), ToLogin + "click CreateUser/Visiterlogin\nwait 1\ntree CreateUser/MessageBox");
        Assert.Contains("Label \"This account is locked.\"", output);
        Assert.DoesNotContain("level: Game", output);

        // An empty guest-account reply: the loading overlay goes and the message box shows.
        string empty = GameRun.Run(GameRun.Over("emptylogin"), ToLogin + "click CreateUser/Visiterlogin\nwait 1\ntree CreateUser");
        // Over lays the emptylogin replies on the README replies, so only the guest-account reply
        // differs from a normal start.
        Assert.Contains("  loading (inactive)", empty);
        Assert.Contains("  MessageBox", empty);
    }

    [Fact]
    public void AccountLogsIn()
    {
        string output = GameRun.Run(GameRun.Data("login"), ToLogin
            + "input CreateUser/account ann@example.com\ninput CreateUser/password secret1\nclick CreateUser/login\nwait 1");
        Assert.Contains("officiallogin.php username=ann@example.com&password=secret1", output);
        Assert.Contains("clientLogin loginChannel=205&loginParams={\"type\":1,\"uid\":\"100001\"}", output);
        Assert.Contains("level: Game", output);
    }

    [Fact]
    public void RegisteredAccountLogsIn()
    {
        string output = GameRun.Run(GameRun.Data("login"), ToLogin + "click CreateUser/create\n"
            + "input CreateUser/CreatePanel/account bob@example.com\ninput CreateUser/CreatePanel/password secret2\n"
            + "input CreateUser/CreatePanel/passwordsure secret2\nclick CreateUser/CreatePanel/surecreate\nwait 1");
        Assert.Contains("register.php username=bob@example.com&password=secret2", output);
        Assert.Contains("officiallogin.php username=bob@example.com&password=secret2", output);
        Assert.Contains("level: Game", output);
    }

    [Fact]
    public void LegacyBuildLogsInOnTheSelsarenScreen()
    {
        // The extra settings argument selects another build channel, which changes the platformId
        // to 106 and the login channel to 0.
        string output = GameRun.Run(GameRun.Data("login"), ToLogin
            + "input Selsaren/account ann\ninput Selsaren/password secret1\nclick Selsaren/start\nwait 1", "--channel ggg1");
        Assert.Contains("GetGameVersion version=12&platformId=106&language=tw", output);
        Assert.Contains("level: Selsaren", output);
        Assert.Contains("clientLogin loginChannel=0&loginParams={\"userName\":\"ann\"", output);
        Assert.Contains("level: Game", output);
    }

    [Fact]
    public void FacebookLogsInThroughTheSdk()
    {
        // The send stands in for the login SDK's callback; its "uid,token" text reappears as the
        // account parameter and its uid in clientLogin.
        string output = GameRun.Run(GameRun.Data("login"), ToLogin
            + "click CreateUser/facebook\nsend CreateUser OnSdkLoginSuccess 100002,fbtoken\nwait 1");
        Assert.Contains("device: login()", output);
        Assert.Contains("login.php account=100002,fbtoken", output);
        Assert.Contains("clientLogin loginChannel=205&loginParams={\"type\":1,\"uid\":\"100002\"}", output);
        Assert.Contains("level: Game", output);
    }

    [Fact]
    public void TwoFunFunRegistersAndLogsIn()
    {
        // The login-type send comes before ToLogin, so channel 203 is already set when the login
        // screen opens with its own create panel and both requests carry 203.
        string output = GameRun.Run(GameRun.Data("login"), "wait 1\nsend Splash OnSdkGetLoginType 203\n" + ToLogin
            + "click CreateUser/create\ninput CreateUser/Create2funfunPanel/account cy@example.com\n"
            + "input CreateUser/Create2funfunPanel/password secret3\ninput CreateUser/Create2funfunPanel/passwordsure secret3\n"
            + "click CreateUser/Create2funfunPanel/surecreate\nwait 1");
        Assert.Contains("TwoFunFunRegister loginChannel=203&email=cy@example.com&userPassWord=secret3&type=1", output);
        Assert.Contains("clientLogin loginChannel=203&version=12&loginParams={\"type\":\"1\",\"email\":\"cy@example.com\",\"userPassWord\":\"secret3\"}", output);
        Assert.Contains("level: Game", output);
    }
}
