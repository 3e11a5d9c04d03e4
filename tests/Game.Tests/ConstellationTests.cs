/*
 * Plays the White Tiger constellation in the palace: two upgrades, a challenge fight at the fourth
 * point, switching to the won wing and showing it, and, with the xingxiu_gold variant, a gold
 * upgrade that asks first unless one-click is on. Stars are counted in dumped sections cut from
 * the output between echoed commands.
 */
using Xunit;

public class ConstellationTests
{
    const string X = "UIManager/Ground/XingXiu_UI";
    // From the README start to the palace's constellation tab, where the White Tiger is chosen.
    const string ToBaihu = GameRun.ToCity + "tap palace\nwait 2\nclick UIManager/Ground/Main_UI/main/click_xingxiu\nwait 1\n"
        + "click " + X + "/ChooseXingXiu/baihu\nwait 1\n";

    /// <summary>
    /// Counts non-overlapping occurrences by splitting: "a x b x" split on "x" gives three parts,
    /// so 2; text without the part gives 0.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>
    /// Returns the text from the first occurrence of from up to the next occurrence of to after it;
    /// if either is missing, IndexOf gives -1 and Substring throws.
    /// </summary>
    static string Section(string output, string from, string to) =>
        output.Substring(output.IndexOf(from), output.IndexOf(to, output.IndexOf(from)) - output.IndexOf(from));

    [Fact]
    public void StarsUpgradeChallengeAndWing()
    {
        string watch = string.Concat(Enumerable.Repeat("wait 0.2\ntree UIManager/BattlerUI\n", 50));
        string point4 = "click " + X + "/xingxiu/baihu_p/point_4\nwait 1\n";
        string output = GameRun.Run(GameRun.Server, ToBaihu + "tree " + X + "\nclick " + X + "/dianxing\nwait 1\ntree " + X
            + "/star\nclick " + X + "/dianxing\nwait 1\ntree " + X + "\nclick " + X + "/dianxing\n" + watch + "tree UIManager/BattleReward\n"
            + "click UIManager/BattleReward/OK\nwait 2\ntree " + X + "\n" + point4 + "tree " + X + "/huanhua_p\nclick " + X + "/huanhua_p/huanhua\nwait 1\n"
            + "tree UIManager/warm_object\n" + point4 + "tree " + X + "/huanhua_p\nclick " + X + "/showwing\nwait 1\ntree " + X + "/showwing").Replace("\r", "");
        Assert.Contains("server <- Palace.getConstellationInfo {\"type\":1}", output);
        // The trailing newline makes this match the plain tree of X, not a child path such as
        // /star.
        string first = Section(output, "> tree " + X + "\n", "> click");
        Assert.Equal(3, Count(first, "front [xing]"));
        Assert.Contains("point_3 [ball_baihu]", first);
        Assert.Contains("tex_3 \"暴擊+[00aeef]2.0%[-]", first);
        Assert.Contains("exp_bar =0.25", first);
        Assert.Contains("button_des \"消耗2000銀兩，獲得10經驗\"", first);
        Assert.Contains("showwing\n    gou\n", first);
        Assert.Contains("server <- Palace.upgradeConstellation {\"type\":1}", output);
        Assert.Equal(4, Count(Section(output, "> tree " + X + "/star", "> click"), "front [xing]"));
        // This section runs past the second upgrade click and the full dump after it, up to the
        // challenge request, so it sees the fourth point reached.
        string node = Section(output, "> tree " + X + "/star", "server <- Palace.challengeConstellation");
        Assert.Contains("point_4 [ball_baihu]", node);
        Assert.Contains("dianxing_tex \"挑戰\"", node);
        Assert.Contains("button_des \"挑戰勝利可獲得羽翼\"", node);
        Assert.Contains("server <- Palace.challengeConstellation {\"type\":1}", output);
        Assert.Contains("Name02 \"[f3bc47]白虎守衛\"", output);
        Assert.Contains("num_E1 \"[ff2222]-450\"", output);
        Assert.Contains("Des \"經驗 +150 銀兩 +800 聲望 +45 將魂 +20 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- Palace.getConstellationInfo {\"type\":1}", back);
        Assert.Contains("ui_info \"白虎初級羽翼已得，可以幻化\"", back);
        Assert.Contains("huanhua_title \"白虎初級幻化預覽\"\n  huanhua\n", back);
        Assert.Contains("server <- Palace.switchWing {\"type\":1,\"level\":1}", back);
        Assert.Contains("\"[00CC00]幻化成功：白虎初級羽翼\"", back);
        // The wing now worn is not offered again.
        Assert.Contains("huanhua (inactive)", back);
        Assert.Contains("server <- Palace.setShowWing {\"showConstelWing\":true}", back);
        // LastIndexOf reads the final showwing dump; the first full dump also contains a showwing
        // with an empty gou.
        Assert.Contains("showwing\n  gou [gou]\n", output.Substring(output.LastIndexOf("> tree " + X + "/showwing")));
    }

    [Fact]
    public void GoldStarAsksFirstUnlessOneClick()
    {
        string output = GameRun.Run(GameRun.Over("xingxiu_gold"), ToBaihu + "tree " + X + "/button_des\nclick " + X + "/dianxing\nwait 1\ntree " + X + "/GoldUseTips\n"
            + "click " + X + "/GoldUseTips/No\nwait 1\nclick " + X + "/onekey\nclick " + X + "/dianxing\nwait 1");
        Assert.Contains("button_des \"消耗20元寶，獲得10經驗\"", output);
        Assert.Contains("Label \"花費20元寶進行此操作？\"", output);
        // A single upgrade request in the whole run shows that the No answer sent nothing and that
        // the one-click upgrade did not ask.
        Assert.Equal(1, Count(output, "server <- Palace.upgradeConstellation"));
        Assert.Contains("server <- Palace.upgradeConstellation {\"type\":1,\"oneKey\":true}", output);
    }
}
