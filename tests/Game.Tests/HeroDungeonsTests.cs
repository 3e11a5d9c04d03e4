/*
 * Opens the hero dungeons page from the campaign map, attacks one entry and checks the fight, the
 * reward and the page after returning, then the one-click batch attack. A second test uses an
 * overlay folder to check that, without the VIP privilege, OneClick is inactive and only a single
 * attack is sent.
 */
using Xunit;

public class HeroDungeonsTests
{
    // From the README start to the main city, then the campaign map and its hero dungeons entry.
    const string ToPage = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/Info/HeroDungeons\nwait 2\n";

    [Fact]
    public void AttackPlaysTheFightAndReturnsToThePageAndBatchShowsItsResult()
    {
        // Picks item_1 and attacks, then dumps the battle screen after wait 1.2 and the reward
        // after wait 5. After OK, the page is asked for with difficultyLevel 1 before the batch.
        string output = GameRun.Run(GameRun.Server, ToPage + "tree UIManager/HeroDungeons\n"
            + "click UIManager/HeroDungeons/List/item_1\nclick UIManager/HeroDungeons/HeroAttack\nwait 1.2\ntree UIManager/BattlerUI\nwait 5\ntree UIManager/BattleReward\n"
            + "click UIManager/BattleReward/OK\nwait 2\nclick UIManager/HeroDungeons/OneClick\nclick UIManager/HeroDungeons/HeroAttack\nwait 3\ntree UIManager");
        Assert.Contains("server <- Dungeons.getHeroDungeonsPage {}", output);
        Assert.Contains("2 \"困難\"", output);
        Assert.Contains("kill \"最佳擊殺：Zhao Yun\"", output);
        Assert.Contains("boss [hero_dongzhuo]", output);
        Assert.Contains("DropText \"[000000]掉落：[dd23ff]太平要術x2\"", output);
        Assert.Contains("server <- Dungeons.attackHeroDungeons {\"id\":12,\"difficultyLevel\":0}", output);
        Assert.Contains("Name02 \"[f3bc47]董卓\"", output);
        Assert.Contains("Des \"經驗 +150 銀兩 +2000 聲望 +40 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Dungeons.getHeroDungeonsPage {\"difficultyLevel\":1}", back);
        Assert.Contains("server <- Dungeons.attackHeroDungeonsBatch {\"difficultyLevel\":1}", back);
        Assert.Contains("3 \"地獄\"", back);
        Assert.Contains("DropText \"[000000]掉落：[FF5A00]七星寶刀x4\"", back);
        Assert.Contains("\"[00CC00]擊敗呂布，獲得太平要術x3\"", back);
    }

    [Fact]
    public void WithoutTheVipPrivilegeThereIsNoBatch()
    {
        string output = GameRun.Run(GameRun.Over("herodungeons_novip"), ToPage + "tree UIManager/HeroDungeons\nclick UIManager/HeroDungeons/HeroAttack\nwait 1");
        // HeroAttack alone sends a single attack on id 11, and the batch request never appears.
        Assert.Contains("OneClick (inactive)", output);
        Assert.Contains("server <- Dungeons.attackHeroDungeons {\"id\":11,\"difficultyLevel\":0}", output);
        Assert.DoesNotContain("attackHeroDungeonsBatch", output);
    }
}
