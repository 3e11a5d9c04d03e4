/*
 * Opens the hero hall from the main city and checks its tabs through the printed output. It covers
 * recruiting with enough and too few souls, soul refining and its replacement, heritage between
 * two heroes, and fostering reached from a lost fight's reward screen. Recruit is one script
 * shared by both recruit tests, which differ only in their reply folder. Later checks slice the
 * output at a final full tree dump, so only the state after the action is seen.
 */
using Xunit;

public class HeroHallTests
{
    static readonly string Server = GameRun.Server;
    // From the README start into the hero hall, which opens on the soul refining page.
    const string ToHall = GameRun.ToCity + "tap hero\nwait 2\n";
    /// <summary>
    /// Ends with a full UIManager dump, which the recruit tests slice from.
    /// </summary>
    const string Recruit = ToHall + "click UIManager/DJT/Tab/tabs/Choose_general_UI\nwait 1\ntree UIManager/DJT/Choose_general_UI\n"
        + "click UIManager/DJT/Choose_general_UI/info/btn/buy_general\nwait 1\ntree UIManager\n";

    [Fact]
    public void RecruitTabRecruitsTheChosenHero()
    {
        string output = GameRun.Run(Server, Recruit);
        Assert.Contains("server <- Hero.getRecruitHeroList {}", output);
        Assert.Contains("name \"[00aeef]黃忠\"", output);
        Assert.Contains("des \"常山趙子龍，一身是膽\"", output);
        Assert.Contains("jianghun \"200\"", output);
        // The request names hero in lower case while the list request used Hero; the test pins
        // each exactly as printed.
        Assert.Contains("server <- hero.recruitHero {\"heroId\":103}", output);
        string after = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("info \"成功招募[dd23ff]趙雲\"", after);
        Assert.Contains("jianghun \"40\"", after);
        // jianghun goes from 200 to 40, and head_103 is no longer in the dump.
        Assert.DoesNotContain("head_103", after);
    }

    [Fact]
    public void RecruitWithTooFewSoulsIsRefused()
    {
        // Same script over the djt-nosouls replies: the request is still sent, but the refusal
        // shows, the head stays and jianghun reads 240.
        string output = GameRun.Run(GameRun.Over("djt-nosouls"), Recruit);
        Assert.Contains("server <- hero.recruitHero {\"heroId\":103}", output);
        string after = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("\"[ff2222]將魂不足，無法招募\"", after);
        Assert.DoesNotContain("Get_Hero", after);
        Assert.Contains("head [head_103]", after);
        Assert.Contains("jianghun \"240\"", after);
    }

    [Fact]
    public void SoulRefiningRerollsAndReplacesTheValues()
    {
        // Refines once, dumps the changes, then replaces them and dumps the whole DJT tree.
        string output = GameRun.Run(Server, ToHall + "tree UIManager/DJT/LianHun_UI\nclick UIManager/DJT/LianHun_UI/Panel/btns/LianHun_Btn\nwait 1\n"
            + "tree UIManager/DJT/LianHun_UI\nclick UIManager/DJT/LianHun_UI/Panel/btns/Tihuan_btn\nwait 1\ntree UIManager/DJT");
        Assert.Contains("server <- hero.getHeroList {}", output);
        Assert.Contains("name \"[dd23ff]關羽\"", output);
        Assert.Contains("name \"[00aeef]Liu Bei(2階)\"", output);
        Assert.Contains("server <- hero.lianHun {\"heroId\":0,\"type\":0}", output);
        string rolled = output.Substring(output.IndexOf("> wait 1"));
        Assert.Contains("chang \"+[00CC00]6\"", rolled);
        Assert.Contains("chang \"[ff2222]-3\"", rolled);
        Assert.Contains("free_cost \"[00CC00]免費2次\"", rolled);
        Assert.Contains("server <- hero.conFirmLianHun {\"heroId\":0,\"action\":0}", output);
        // Only the last command names UIManager/DJT with a newline right after, so this is the
        // dump after the replacement.
        string replaced = output.Substring(output.IndexOf("> tree UIManager/DJT\n"));
        Assert.Contains("cur \"70\"", replaced);
        Assert.Contains("Label \"煉魂\"", replaced);
        Assert.Contains("jianghun \"214\"", replaced);
    }

    [Fact]
    public void HeritagePassesOneHeroOnToAnother()
    {
        const string list = "UIManager/DJT/chuancheng_general_list";
        // The same head path is clicked once after opening each slot, so heritage gets heroes 101
        // and 102. The confirmation's yes button sits under chuancheng_warm(Clone).
        string output = GameRun.Run(Server, ToHall + "click UIManager/DJT/Tab/tabs/Chuancheng_UI\nwait 1\n"
            + "click UIManager/DJT/Chuancheng_UI/before/before\nwait 1\nclick " + list + "/list/Panel/chuancheng_role/head\nwait 1\n"
            + "click UIManager/DJT/Chuancheng_UI/after/after\nwait 1\ntree " + list + "\nclick " + list + "/list/Panel/chuancheng_role/head\nwait 1\n"
            + "tree UIManager/DJT/Chuancheng_UI\nclick UIManager/DJT/Chuancheng_UI/Panel/kaishichancheng\nwait 1\n"
            + "click UIManager/DJT/Chuancheng_UI/chuancheng_warm(Clone)/yes\nwait 1\ntree UIManager");
        Assert.Contains("Label \"選擇繼承武將\"", output);
        Assert.Contains("server <- hero.heritage {\"heritagedHeroId\":101,\"heritageHeroId\":102,\"type\":1}", output);
        Assert.Contains("new \"[00CC00]2300\"", output);
        Assert.Contains("value \"Lv19\"", output);
        Assert.Contains("yinbi \"11000\"", output);
        Assert.Contains("server <- hero.confirmHeritage {\"heritagedHeroId\":101,\"heritageHeroId\":102,\"type\":1}", output);
        string done = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("傳承成功", done);
        Assert.Contains("assets \"40,500\"", done);
        // From the Chuancheng_UI node of the final dump on, that purple hero name must be gone.
        Assert.DoesNotContain("[dd23ff]關羽\"", done.Substring(done.IndexOf("Chuancheng_UI")));
    }

    [Fact]
    public void FosterOpensFromALostFightAndGainsExperience()
    {
        // Reuses ToHall with the tap swapped for the campaign map. Under the lostfight replies,
        // city 2's attack leads to the lose screen, whose DJT_PY button opens the foster page.
        string output = GameRun.Run(GameRun.Over("lostfight"), ToHall.Replace("tap hero", "tap dungeons")
            + "click UIManager/Duplicate/duplicateBG/Panel/List/2\nwait 2\nclick UIManager/Duplicate/InnerCity/Attack\nwait 5\n"
            + "click UIManager/BattleReward/lose/DJT_PY\nwait 2\ntree UIManager/DJT/PeiYang_UI\nclick UIManager/DJT/PeiYang_UI/foster/Peiyang_Btn\nwait 1\ntree UIManager");
        Assert.Contains("server <- hero.getHeroList {}", output);
        Assert.Contains("server <- Hero.getHeroFosterInfo {\"heroId\":0}", output);
        Assert.Contains("cost \"消耗1200銀兩，獲得30經驗\"", output);
        Assert.Contains("life \"+150\"", output);
        Assert.Contains("server <- Hero.fosterHero {\"heroId\":0}", output);
        // The final full dump, where the foster gain, the star, a crit entry and the new assets
        // must appear.
        string fostered = output.Substring(output.IndexOf("> tree UIManager\n"));
        Assert.Contains("獲得60培養經驗", fostered);
        Assert.Contains("now_star \"[c4730a]5\"", fostered);
        Assert.Contains("critType1", fostered);
        Assert.Contains("assets \"50,800\"", fostered);
    }
}
