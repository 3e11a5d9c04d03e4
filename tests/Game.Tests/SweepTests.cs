/*
 * Plays the sweep window of stronghold mainId 2, subId 3 through scripted runs and checks the
 * transcript. One test lets timed rounds run, then pays gold to finish the rest in a single batch
 * request. The other runs against a server setup with no rations and expects a warning and no
 * sweep request.
 */
using Xunit;

public class SweepTests
{
    // From the README start to the second city's strongholds, then its sweep window.
    const string ToSweep = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\n"
        + "click UIManager/Duplicate/InnerCity/con_atk\nwait 1\n";

    [Fact]
    public void SweepShowsEachRoundThenFinishesTheRestForGold()
    {
        // 4 sweeps of 3 s each: two rounds run, then speed-up pays for the other two at once.
        string output = GameRun.Run(GameRun.Server, ToSweep + "tree UIManager/SaoDang\n"
            + "click UIManager/SaoDang/common_saodang\nwait 7.5\ntree UIManager/SaoDang/list\nclick UIManager/SaoDang/speed_up\nwait 1\n"
            + "tree UIManager/SaoDang/GoldUseTips\nclick UIManager/SaoDang/GoldUseTips/Yes\nwait 2\ntree UIManager/SaoDang").Replace("\r", "");
        Assert.Contains("server <- Dungeons.getStrongHoldClearPage {\"mainId\":2,\"subId\":3}", output);
        Assert.Contains("ration \"40/150\"", output);
        // 00:12 is the full run time: 4 sweeps of 3 s each.
        Assert.Contains("time \"00:12\"", output);
        Assert.Contains("max_times \"最多掃蕩4次\"", output);
        Assert.Contains("enemy \"曹軍槍兵 x3\n曹軍弓兵 x2", output);
        // Cuts the transcript between the echoed start and speed-up commands so only the timed
        // rounds are counted; with 3 s rounds and a 7.5 s wait, rounds end at 3 s and 6 s.
        string rounds = output.Substring(output.IndexOf("> click UIManager/SaoDang/common_saodang"));
        rounds = rounds.Substring(0, rounds.IndexOf("> click UIManager/SaoDang/speed_up"));
        // Split on a string gives one more piece than there are matches, so two single-sweep
        // requests yield 3 pieces and the subtraction gives 2.
        Assert.Equal(2, rounds.Split("server <- Dungeons.clearStrongHoldOnce {\"mainId\":2,\"subId\":3}").Length - 1);
        Assert.Contains("win_reward \"經驗 +90  [6C6C6C]銀兩[-] +1200  [00aeef]將魂[-] +15  [c4730a]聲望[-] +20  \"", rounds);
        Assert.Contains("item_reward \"[00CC00]上品金創藥[-] x2  [00aeef]精煉鐵礦石[-] x1  \"", rounds);
        Assert.Contains("Times \"第2次掃蕩\"\n    lose\n      icon []", rounds);
        Assert.Contains("Label2 \"花費元寶 [ff2222]4[-] 立即完成剩餘掃蕩？\"", output);
        // The batch covers the 2 sweeps left after the timed rounds, the same remainder the tip
        // prices at 4 gold.
        Assert.Contains("server <- Dungeons.clearStrongHoldBatch {\"mainId\":2,\"subId\":3,\"count\":2}", output);
        Assert.Contains("Times \"[6C6C6C]掃蕩2次 [00CC00]勝2[-] [ff2222]敗0[-]\"", output);
        Assert.Contains("win_reward \"經驗 +150  [6C6C6C]銀兩[-] +2000  [00aeef]將魂[-] +15  [c4730a]聲望[-] +40  \"", output);
        Assert.Contains("item_reward \"[00CC00]金創藥[-] x4  [00aeef]鐵礦石[-] x1  \"", output);
        Assert.Contains("gold \"876\"", output);
        // Rations fall from 40 to 36 across the four sweeps.
        Assert.Contains("ration \"36/150\"", output);
        Assert.Contains("Label \"4/4\"", output);
        Assert.Contains("time \"掃蕩完成\"", output);
    }

    [Fact]
    public void SweepWithoutRationsWarnsAndSendsNothing()
    {
        // GameRun.Over is given sweep-noration in place of the default server, and the run waits 5
        // s, longer than one 3 s round.
        string output = GameRun.Run(GameRun.Over("sweep-noration"), ToSweep + "click UIManager/SaoDang/common_saodang\nwait 5\ntree UIManager");
        Assert.Contains("ration \"0/150\"", output);
        Assert.Contains("\"[ff2222]軍糧不足，無法出戰\"", output);
        Assert.DoesNotContain("clearStrongHoldOnce", output);
    }
}
