/*
 * Runs the game into the fire mountain window and checks its printed output: the window's level
 * and heroes, the info and challenge requests, the reward, and a refused challenge using an
 * overlay reply folder. Each test joins ToFireHill with its own commands and drops carriage
 * returns. It then slices the output after an echoed command, so later checks see only what
 * followed.
 */
using Xunit;

public class FireHillTests
{
    // From the README start to the campaign map, whose fire mountain entry opens its window.
    const string ToFireHill = GameRun.ToCity + "tap dungeons\nwait 2\ntree UIManager/Duplicate\nclick UIManager/Duplicate/Info/FireHill\nwait 2\n"
        + "tree UIManager/FireHillFight\nclick UIManager/FireHillFight/Challenge\n";

    [Fact]
    public void FireMountainShowsItsHeroesFightsAndReturnsToTheWindow()
    {
        string output = GameRun.Run(GameRun.Server, ToFireHill
            + "wait 14\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 3\ntree UIManager").Replace("\r", "");
        Assert.Contains("FireHill\n      level \"Lv 7\"", output);
        Assert.Contains("des \"火焰山已開啟\"", output);
        Assert.Contains("server <- FiremountainWar.getFiremoutainWarInfo {}", output);
        Assert.Contains("level \"Lv 7\"\n  heroes\n    1\n      icon [head_m23]\n      name \"牛魔王 Lv30\"\n    2\n      icon [head_m24]\n      name \"鐵扇公主 Lv28\"\n    3 (inactive)", output);
        Assert.Contains("server <- FiremountainWar.challenge {}", output);
        Assert.Contains("Des \"經驗 +150 銀兩 +1100 聲望 +40 \"", output);
        // Starting at the echoed OK click, back holds only what came after the reward closed,
        // where the window shows Lv 8 instead of Lv 7. If the echo is missing, IndexOf returns -1
        // and Substring throws.
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Dungeons.getDungeonsPage {}\nserver <- FiremountainWar.getFiremoutainWarInfo {}", back);
        Assert.Contains("  Duplicate\n", back);
        Assert.Contains("  FireHillFight\n    level \"Lv 8\"\n    heroes\n      1\n        icon [head_m25]\n        name \"紅孩兒 Lv33\"", back);
    }

    [Fact]
    public void AChallengeWithNoAttemptsLeftIsRefusedAndTheWindowStays()
    {
        string output = GameRun.Run(GameRun.Over("firehill-noattempts"), ToFireHill + "wait 3\ntree UIManager").Replace("\r", "");
        // With its newline this matches only the final full dump, not ToFireHill's tree commands
        // on subpaths.
        string after = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("server <- FiremountainWar.challenge {}", output);
        Assert.Contains("\"[ff2222]今日挑戰次數已用完\"", after);
        Assert.Contains("  FireHillFight\n    level \"Lv 7\"", after);
        Assert.DoesNotContain("BattlerUI", after);
    }
}
