/*
 * Checks the attack on a city's master from the campaign's second city, using two server variants.
 * With master, the info window is shown, the fight is played and the full star reward is then
 * taken; with masterown, a confirm box about an owned city comes first and the attack stops for
 * lack of rations.
 */
using Xunit;

public class CityMasterTests
{
    // From the README start to the campaign map, then city 2's strongholds, all seven cleared (curfight 8).
    const string ToCity = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n";
    const string City = "UIManager/Duplicate/InnerCity/";

    [Fact]
    public void MasterInfoShowsItsAttackPlaysAFightAndTheStarRewardIsTaken()
    {
        // Six seconds are waited for the fight before the reward window is dumped and closed.
        string output = GameRun.Run(GameRun.Over("master"), ToCity + $"click {City}Master\nwait 2\ntree {City}MasterInfo\n"
            + $"click {City}MasterInfo/battle\nwait 6\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 2\n"
            + $"tree {City}full_reward\nclick {City}full_reward\nwait 1\ntree UIManager/Duplicate/inner_full_reward\n"
            + "click UIManager/Duplicate/inner_full_reward/get_reward\nwait 1\ntree UIManager/Duplicate/InnerCity/full_reward");
        Assert.Contains("server <- Dungeons.getMasterInfo {\"mainId\":2}", output);
        Assert.Contains("RoleName \"Sun Quan\"", output);
        Assert.Contains("Wins \"[000000]連勝6場\"", output);
        Assert.Contains("Reward \"[000000]每小時收益250銀兩\"", output);
        Assert.Contains("Level \"Lv 30\"", output);
        Assert.Contains("head [head_101]", output);
        Assert.Contains("server <- Dungeons.checkHaveOwnCity {\"mainId\":2}", output);
        // The owned-city check is sent before the attack, which carries giveupOwn true.
        Assert.Contains("server <- Dungeons.attackMaster {\"mainId\":2,\"giveupOwn\":true}", output);
        Assert.Contains("Des \"經驗 +200 銀兩 +2500 聲望 +60 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":2}", back);
        // Before the reward is taken the full_reward icon dumps with an empty bracket; afterwards
        // it dumps with none, which the taken section checks below.
        Assert.Contains("full_reward\n  icon []", back);
        Assert.Contains("asset\n    icon []\n    Label \"3000\"", back);
        Assert.Contains("reputation\n    icon []\n    Label \"50\"", back);
        string taken = back.Substring(back.IndexOf("> click UIManager/Duplicate/inner_full_reward/get_reward"));
        Assert.Contains("server <- Dungeons.getScoreReward {\"id\":2}", taken);
        Assert.Contains("full_reward\n  icon\n", taken);
    }

    [Fact]
    public void AnOwnerConfirmsFirstAndNoRationsStopTheAttack()
    {
        string output = GameRun.Run(GameRun.Over("masterown"), ToCity + $"click {City}Master\nwait 1\ntree {City}MasterConfirmBox\n"
            + $"click {City}MasterConfirmBox/OK\nwait 2\ntree {City}MasterInfo/RoleName\nclick {City}MasterInfo/battle\nwait 0.5\ntree UIManager/warm_object");
        Assert.Contains("tips_1 \"你已佔領另一座城池，查看此城將放棄它，確定嗎？\"", output);
        Assert.Contains("server <- Dungeons.getMasterInfo {\"mainId\":2,\"giveupOwn\":true}", output);
        Assert.Contains("RoleName \"Sun Quan\"", output);
        Assert.Contains("\"[ff2222]軍糧不足，無法出戰\"", output);
        // Without rations the attack is refused before any owned-city check is sent.
        Assert.DoesNotContain("Dungeons.checkHaveOwnCity", output);
    }
}
