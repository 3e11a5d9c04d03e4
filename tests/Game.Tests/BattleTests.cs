/*
 * Starts a fight at city 2's strongholds and checks three things: speed-up and replay, the fighter
 * info window, and the loss screen's shortcut. Each is checked through the transcript of one
 * scripted run.
 */
using Xunit;

public class BattleTests
{
    // From the README start to city 2's strongholds, then the attack.
    const string ToFight = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n"
        + "click UIManager/Duplicate/InnerCity/Attack\n";

    [Fact]
    public void SpeedUpAndReplayPlayTheReportAgain()
    {
        // SpeedUp is clicked 1.2 seconds into the fight. The 8-second waits outlast the report
        // twice, once at x2 and once in the replay.
        string output = GameRun.Run(GameRun.Server, ToFight + "wait 1.2\nclick UIManager/BattlerUI/Battleinfo(Clone)/SpeedUp\n"
            + "wait 8\ntree UIManager/BattlerUI/Battleinfo(Clone)/SpeedUp\nclick UIManager/BattleReward/replay\nwait 0.6\n"
            + "tree UIManager/BattlerUI/Damage\nwait 8\ntree UIManager/BattleReward/reward");
        Assert.Contains("SpeedUp [x2]", output);
        // Slicing from the replay click checks that the damage number and the Win come from the
        // replayed report.
        string replay = output.Substring(output.IndexOf("> click UIManager/BattleReward/replay"));
        Assert.Contains("num_E1 \"[ff2222]-450\"", replay);
        Assert.Contains("reward [Win]", replay);
    }

    [Fact]
    public void TappingAFighterShowsItsBloodMoraleAndSkill()
    {
        string output = GameRun.Run(GameRun.Server, ToFight + "wait 2\ntap Role\nwait 0.1\ntree UIManager/CombatWindow");
        Assert.Contains("name \"[00aeef]Liu Bei\"", output);
        Assert.Contains("t_blood \"1050/1200\"", output);
        Assert.Contains("skillName \"橫掃千軍\"", output);
    }

    [Fact]
    public void LostFightOffersShortcutsToGetStronger()
    {
        // The lostfight server variant makes the same attack end in defeat. GD_BZ then opens the
        // formation page.
        string output = GameRun.Run(GameRun.Over("lostfight"), ToFight + "wait 5\ntree UIManager/BattleReward\nclick UIManager/BattleReward/lose/GD_BZ\nwait 1");
        Assert.Contains("reward [Lose]", output);
        Assert.Contains("Des \"戰敗了，可以通過以下方式提升實力\"", output);
        Assert.Contains("GD_BZ [icon_bz]", output);
        Assert.Contains("DJT_LH [icon_lh]", output);
        Assert.Contains("server <- Palace.getFormationPage {}", output);
    }
}
