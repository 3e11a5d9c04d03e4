/*
 * Tests the world boss and legion boss events: opening by a pushed server message, fighting,
 * supporting, the kill drops, and the level and contribution gates. The world boss is reached from
 * HUD activity 2 and its tip's go button; the legion boss from activity 9's summon window. Push
 * lines inject server messages mid-run, and the asserts slice the transcript after them to see
 * which requests and labels those messages caused.
 */
using Xunit;

public class BossTests
{
    static readonly string Server = GameRun.Server;
    // The world boss event from its HUD icon to the boss in the town.
    const string ToBoss = GameRun.ToCity + "click UIManager/Main_UI/activity_List/2\nwait 2\ntree UIManager/WorldBossTip\n"
        + "click UIManager/WorldBossTip/btn_go\nwait 3\n";
    // The legion boss event from its HUD icon: the summon window.
    const string ToLegionBoss = GameRun.ToCity + "click UIManager/Main_UI/activity_List/9\nwait 2\ntree UIManager/ArmyBoss\n";

    [Fact]
    public void WorldBossOpensByThePushAndItsFightReturnsToTheRanking()
    {
        // "boss": the boss is up in the player's own town and the player is level 15.
        string output = GameRun.Run(GameRun.Over("boss"), ToBoss + "push worldBossRequest {\"msgType\":\"activityOpen\"}\nwait 2\n"
            + "tree UIManager/WorldBossInfoUI\ntap Boss\nwait 3\ntree UIManager/BattlerUI\nwait 17\ntree UIManager/BattleReward\n"
            + "click UIManager/BattleReward/OK\nwait 3\ntree UIManager/WorldBossInfoUI\nclick UIManager/WorldBossInfoUI/bosswar_ui/Support\nwait 1\n"
            + "tree UIManager/WorldBossInfoUI/bosswar_ui/effect\npush worldBossRequest {\"msgType\":\"activityClose\"}\nwait 1\ntree UIManager/WorldBossInfoUI\n"
            + "tree Scence\ntap bossItem\nwait 1\ntree UIManager/warm_object").Replace("\r", "");
        // The 17-second wait lets the fight end before BattleReward is read. The trailing Replace
        // drops carriage returns so the multi-line asserts match.
        Assert.Contains("server <- WorldBoss.getWorldBossActivityIntro {}", output);
        Assert.Contains("WorldBossName \"魔王呂布\"", output);
        Assert.Contains("tipsHurtRank \"[007f00]傷害前三名另得元寶\"", output);
        // Slicing after btn_go checks that going to the boss reloads the main data.
        Assert.Contains("server <- User.mainData {}", output.Substring(output.IndexOf("> click UIManager/WorldBossTip/btn_go")));
        Assert.Contains("server <- WorldBoss.getWorldBossInfo {\"rankType\":0}", output);
        Assert.Contains("lifeVale \"75.0%\"", output);
        // Before the fight only two ranks are filled, and the third slot is empty.
        Assert.Contains("1 \"1.趙子龍\"\n      2 \"2.孔明\"\n      3 \"\"", output);
        Assert.Contains("1 \"850000(8.5%)\"", output);
        Assert.Contains("server <- WorldBoss.challageWorldBoss {}", output);
        Assert.Contains("Name02 \"[f3bc47]魔王呂布\"", output);
        Assert.Contains("Des \"經驗 +300 銀兩 +15000 聲望 +150 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        // On return the info is asked for with no rankType, unlike the rankType 0 form also found
        // in the run.
        Assert.Contains("server <- WorldBoss.getWorldBossInfo {}", back);
        Assert.Contains("3 \"3.Liu Bei\"", back);
        Assert.Contains("myDamage \"你的傷害： 270000(2.7%)\"", back);
        Assert.Contains("coolTime \"挑戰冷卻：2", back);
        Assert.Contains("server <- WorldBoss.useMyWorldBossAdditional {}", back);
        Assert.Contains("effect \"(2/4):攻擊+20%\"", back);
        // The boss leaves: its drops are asked for and the window shows it killed.
        string closed = back.Substring(back.IndexOf("activityClose"));
        Assert.Contains("server <- WorldBoss.getWorldBossDeadRewardInfo {}", closed);
        Assert.Contains("coolTime \"世界Boss已被擊殺\"", closed);
        // The dying boss drops the reply's two rewards in the town; a tap picks one up.
        Assert.Contains("  Boss\n  bossItem\n  bossItem\n", closed);
        Assert.Contains("server <- WorldBoss.pickupWorldBossDeadReward {\"index\":1}", closed);
        Assert.Contains("\"[00CC00]獲得銅錢3000\"", closed);
    }

    [Fact]
    public void WorldBossNeedsLevel15()
    {
        // "bosslevel12": the main data shows the player's boss up, the player is level 12; the support costs gold (costJianghun -1).
        string output = GameRun.Run(GameRun.Over("bosslevel12"), ToBoss + "push worldBossRequest {\"msgType\":\"activityOpen\"}\nwait 2\n"
            + "tap Boss\nwait 1\ntree UIManager/warm_object\nclick UIManager/WorldBossInfoUI/bosswar_ui/Support\nwait 1\ntree UIManager/WorldBossInfoUI/GoldUseTips");
        // The tap on Boss is stopped on the client, so no challenge request appears. Support then
        // opens GoldUseTips instead of paying.
        Assert.Contains("\"[ff2222]主公達到15級才能挑戰世界Boss\"", output);
        Assert.DoesNotContain("challageWorldBoss", output);
        Assert.Contains("Label \"將魂不足，是否花費元寶鼓舞？\"", output);
    }

    [Fact]
    public void LegionBossIsSummonedFoughtAndRefreshedByThePush()
    {
        // One gold support takes the contribution from 80 to 100, which lets ClickCall summon. The
        // boss is up after the 4-second wait, and the 20-second wait covers its fight.
        string output = GameRun.Run(Server, ToLegionBoss + "click UIManager/ArmyBoss/AddContribution\nwait 1\nclick UIManager/ArmyBoss/GoldUseTips/Yes\nwait 1\n"
            + "tree UIManager/ArmyBoss/num\nclick UIManager/ArmyBoss/ClickCall\nwait 1\ntree UIManager/ArmyBoss/CallTime\nwait 4\ntree UIManager/ArmyBossInfo\n"
            + "click UIManager/ArmyBossInfo/Battle\nwait 20\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 3\ntree UIManager/ArmyBossInfo/DamgeRank\n"
            + "push legionBossRequest {\"msgType\":\"activityUpdate\",\"tips\":\"\"}\nwait 1\n"
            + "push legionBossRequest {\"msgType\":\"activityOpen\",\"tips\":\"軍團Boss火麒麟已出現\"}\nwait 1\ntree UIManager/PopUps(Clone)").Replace("\r", "");
        // With carriage returns removed, the two requests must sit on adjacent lines in this
        // order: the state first, then the summon info.
        Assert.Contains("server <- LegionBoss.getLegionBossState {}\nserver <- LegionBoss.callLegionBossInfo {}", output);
        Assert.Contains("strName \"Lv.3 火麒麟\"", output);
        Assert.Contains("num \"80/100\"", output);
        Assert.Contains("server <- LegionBoss.supplyLegionBossContribution {}", output);
        Assert.Contains("num \"100/100\"", output);
        Assert.Contains("server <- LegionBoss.callLegionBoss {}", output);
        Assert.Contains("CallTime \"0:1後Boss出現\"", output);
        Assert.Contains("server <- LegionBoss.getLegionBossInfo {}", output);
        Assert.Contains("experience \"本次可獲經驗：260\"", output);
        Assert.Contains("name \"[239fff]2.馬孟起\"\n      damge \"[239fff]280000(5.60%)\"", output);
        Assert.Contains("server <- LegionBoss.challageLegionBoss {}", output);
        Assert.Contains("Des \"經驗 +260 銀兩 +8000 聲望 +400 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- LegionBoss.getLegionBossInfo {}", back);
        Assert.Contains("name \"[2eff42]3.Liu Bei\"", back);
        // pushed starts at the first push, the activityUpdate with empty tips, which must bring a
        // fresh info request. The later activityOpen's tips text must appear in the PopUps label.
        string pushed = back.Substring(back.IndexOf("> push legionBossRequest"));
        Assert.Contains("server <- LegionBoss.getLegionBossInfo {}", pushed);
        Assert.Contains("Label \"軍團Boss火麒麟已出現\"", pushed);

        // "legionboss-gold": the support is priced in gold (costJianghun -1): Support asks before it pays.
        string gold = GameRun.Run(GameRun.Over("legionboss-gold"), ToLegionBoss + "click UIManager/ArmyBoss/AddContribution\nwait 1\nclick UIManager/ArmyBoss/GoldUseTips/Yes\nwait 1\n"
            + "click UIManager/ArmyBoss/ClickCall\nwait 5\nclick UIManager/ArmyBossInfo/Support\nwait 1\ntree UIManager/ArmyBossInfo/GoldUseTips");
        // Here ClickCall is followed by a 5-second wait, so ArmyBossInfo is up before Support is
        // clicked.
        Assert.Contains("Label \"將魂不足，是否花費元寶鼓舞？\"", gold);
        // Support may only pay after the prompt is answered, so no additional request may appear.
        Assert.DoesNotContain("LegionBoss.useMyLegionBossAdditional", gold);
    }

    [Fact]
    public void LegionBossNeedsTheFullContribution()
    {
        // The default server stands at 80 of 100 contribution, as the first legion test shows, so
        // calling without supplying is refused.
        string output = GameRun.Run(Server, ToLegionBoss + "click UIManager/ArmyBoss/ClickCall\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]軍團貢獻不足，無法召喚\"", output);
        Assert.DoesNotContain("server <- LegionBoss.callLegionBoss {}", output);
    }
}
