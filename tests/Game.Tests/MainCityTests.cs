/*
 * Checks the main city HUD: one-key fruit pick-up and an event icon. It also covers pushes that
 * light the new-mail and new-friend marks or add recharged gold, and the task and level-up
 * pop-ups. Tests print UI trees after script steps and check both the calls sent and the labels
 * shown. Two tests use the alternate servers from GameRun.Over.
 */
using Xunit;

public class MainCityTests
{
    static readonly string Server = GameRun.Server;

    [Fact]
    public void OneKeyPickUpCollectsTheFruitAndAnEventIconSendsItsCommand()
    {
        // The button is printed twice: on its own before the click, where it shows brackets, and
        // in the full UIManager tree after it, where it has none.
        string output = GameRun.Run(Server, GameRun.ToCity + "tree UIManager/Main_UI/onekey_get\nclick UIManager/Main_UI/onekey_get\nwait 2\n"
            + "tree UIManager\nclick UIManager/Main_UI/activity_List/2\nwait 1").Replace("\r", "");
        Assert.Contains("onekey_get []", output);
        Assert.Contains("server <- LuckyTree.oneKeyPickUp {}", output);
        string after = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("    onekey_get\n", after);
        // Picking up adds 1200 copper, shown both as the 53,200 money label and as the green gain
        // message.
        Assert.Contains("assets \"53,200\"", after);
        Assert.Contains("\"[00CC00]獲得銅錢1200\"", after);
        Assert.Contains("activity_List\n      2\n      3\n      5\n      7\n", after);
        // Clicking activity entry 2 sends the world boss intro request.
        Assert.Contains("server <- WorldBoss.getWorldBossActivityIntro {}", after);
    }

    [Fact]
    public void NothingLeftToPickUp()
    {
        string output = GameRun.Run(GameRun.Over("city-picked"), GameRun.ToCity + "click UIManager/Main_UI/onekey_get\nwait 2\ntree UIManager/warm_object");
        Assert.Contains("\"[00CC00]果實都已被摘完了\"", output);
    }

    [Fact]
    public void PushesLightTheMarksAndRefreshTheIcons()
    {
        string output = GameRun.Run(Server, GameRun.ToCity + "push notifyRequest {\"newMail\":true}\npush notifyRequest {\"newFriend\":true}\n"
            + "push notifyRequest {\"rechargeSuccess\":60}\nwait 1\ntree UIManager\npush notifyRequest {\"refreshIcon\":true}\nwait 1").Replace("\r", "");
        Assert.Contains("friend\n          new []", output);
        Assert.Contains("mail\n          new []", output);
        // 60 gold from the recharge push on top of 880 gives 940, and the first top-up button
        // becomes inactive.
        Assert.Contains("gold \"940\"", output);
        Assert.Contains("firstpay (inactive)", output);
        Assert.Contains("\"[00CC00]充值成功，獲得60元寶\"", output);
        // Slicing from the refreshIcon echo checks that mainData is requested again after that
        // push.
        Assert.Contains("server <- User.mainData {}", output.Substring(output.IndexOf("refreshIcon")));
    }

    [Fact]
    public void FinishedTasksAndALevelUpPopUp()
    {
        string output = GameRun.Run(GameRun.Over("city-levelup"), GameRun.ToCity + "push notifyRequest {\"refreshIcon\":true}\nwait 2\ntree UIManager\n"
            + "click UIManager/mission_complate1/miss/black\nwait 1\ntree UIManager/level_up\nwait 3\ntree UIManager/level_up").Replace("\r", "");
        Assert.Contains("level \"Lv13\"", output);
        Assert.Contains("activity_List\n      2 (inactive)\n      3\n", output);
        Assert.Contains("\"[00CC00][00aeef]關羽升到11級\"", output);
        Assert.Contains("mission_complate0\n    name \"攻克黃巾營\"\n    reward \"銅錢 500\"", output);
        Assert.Contains("name \"金創藥\"\n        kuang []\n        icon [icon_1001]", output);
        Assert.Contains("icon [icon_2003]", output);
        Assert.Contains("reward \"經驗 200  元寶 20\"", output);
        string closed = output.Substring(output.IndexOf("> click UIManager/mission_complate1"));
        // level_up is still printed one second after the task pop-up is closed, and is gone after
        // three more seconds.
        Assert.Contains("> tree UIManager/level_up\nlevel_up\n", closed);
        Assert.Contains("error: no object UIManager/level_up", closed);
    }
}
