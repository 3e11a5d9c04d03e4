/*
 * Checks the god hero tab of the hero hall and the search-hero window's recruit, evolution and
 * combine pages through scripted GameRun sessions. Path constants and the ToGodHero, ToSearch and
 * ToEvolution scripts bring a session to a page. After cuts the output at the last run of a
 * command, so checks see only what followed it. Each page's success test asserts the requests with
 * their JSON bodies and the dumps that follow; refusal tests assert the hint and the absence of
 * the request.
 */
using Xunit;

public class SearchHeroTests
{
    static readonly string Server = GameRun.Server;
    // The hero hall's god hero tab.
    const string SJ = "UIManager/DJT/ShenJiang_UI";
    /// <summary>
    /// Opens the hero hall from the city and switches to its god hero tab.
    /// </summary>
    const string ToGodHero = GameRun.ToCity + "tap hero\nwait 2\nclick UIManager/DJT/Tab/tabs/ShenJiang_UI\nwait 2\n";
    // The HUD's search hero button opens the soul recruit page.
    const string ToSearch = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/findHero\nwait 2\n";
    const string E = "UIManager/SearchHero/HeroEvolution";
    /// <summary>
    /// Opens the evolution page, picks the first general in the list and shows the level-1 souls,
    /// which the test expects to request the quality 1 soul list.
    /// </summary>
    const string ToEvolution = ToSearch + "click UIManager/SearchHero/Tab/HeroEvolution\nwait 1\nclick " + E + "/hero/general\nwait 2\n"
        + "click " + E + "/Evolution_general_list/bg/Panel/grid/Role(Clone)\nwait 2\nclick " + E + "/souls/lv1\nwait 1\n";
    const string C = "UIManager/SearchHero/Combain";

    // What the game printed from the last run of the command on.
    static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command + "\n"));

    [Fact]
    public void GodHeroFostersSetsSkillsGoesToWarAndSwallows()
    {
        // Under the godlevelup variant: foster, drag the first skill into slot 1, pick hero 301
        // and send it to war, and swallow it through the teacher's head list. Then foster again to
        // level up and close the new-skill window.
        string output = GameRun.Run(GameRun.Over("godlevelup"), ToGodHero + "tree " + SJ + "\nclick " + SJ + "/foster/SJPY_Btn\nwait 1\n"
            + "drop " + SJ + "/skill/list/skill(Clone) " + SJ + "/war/slots/skill1\nwait 1\ntree " + SJ + "\n"
            + "click " + SJ + "/HeroList/Panel/RoleHead\nwait 1\nclick " + SJ + "/info/ChuZhan_Btn\nwait 1\n"
            + "click " + SJ + "/info/EatSkillUI_Btn\nclick " + SJ + "/EatSkillP/teacher\nwait 1\nclick " + SJ + "/EatSkillHead_list/_recordscense/list/head\nwait 1\n"
            + "tree " + SJ + "/EatSkillP\nclick " + SJ + "/EatSkillP/EatSkill_Btn\nwait 1\ntree UIManager\n"
            + "click " + SJ + "/foster/SJPY_Btn\nwait 1\ntree " + SJ + "/New_GodSkill\nwait 2\nclick " + SJ + "/New_GodSkill/bg/closeNewSkillUI\nwait 1\ntree " + SJ + "/New_GodSkill");
        Assert.Contains("server <- GodHero.getGodHeroView {}", output);
        Assert.Contains("name \"[dd23ff]神關羽\"", output);
        Assert.Contains("halo \"全軍攻擊+5%\"", output);
        Assert.Contains("trigger \"戰法觸發機率：[00CC00] 25%\"", output);
        Assert.Contains("server <- GodHero.foster {\"godHeroId\":302,\"oneKey50\":false}", output);
        Assert.Contains("server <- GodHero.setInwarSkill {\"godHeroId\":302,\"skillId\":301,\"isRemove\":false}", output);
        // The last dump of the god hero page follows fostering and setting the skill: 70 of 120
        // experience and the skill icon in slot 1.
        string set = After(output, "tree " + SJ);
        Assert.Contains("Label \"升級經驗：70/120\"", set);
        Assert.Contains("skill1 [icon_301]", set);
        Assert.Contains("server <- GodHero.getGodHeroInfo {\"godHeroId\":301}", output);
        Assert.Contains("server <- GodHero.setInwarGodHero {\"godHeroId\":301}", output);
        // The primary is the shown hero 302, and the target is 301, picked from the head list.
        Assert.Contains("server <- GodHero.refreshSwallowSuccessRate {\"primaryHeroId\":302,\"targetHeroId\":301}", output);
        Assert.Contains("successrate \"吞噬成功率：45%\"", output);
        Assert.Contains("server <- GodHero.swallowHero {\"primaryHeroId\":302,\"targetHeroId\":301}", output);
        string done = After(output, "tree UIManager");
        Assert.Contains("level \"Lv13\"", done);
        Assert.Contains("halo \"全軍防禦+7%\"", done);
        Assert.Contains("\"[00CC00]神將出陣成功\"", done);
        Assert.Contains("\"[00CC00]吞噬成功\"", done);
        // A foster that levels the hero up shows its new relation skill level, and the window closes.
        Assert.Contains("New_GodSkill\n  icon1 [icon_301]\n  icon2 [icon_301]\n  nowLevel \"[00aeef]Lv1\"\n  nextLevel \"[00aeef]Lv2\"\n  marrageskill \"[00aeef]單刀赴會\"", done);
        // The tree command prints an error line once the closed window no longer exists.
        Assert.Contains("error: no object " + SJ + "/New_GodSkill\n", done);
    }

    [Fact]
    public void GodHeroAlreadyInWarIsNotSentAgain()
    {
        // On the default server the shown hero is already in war, so the button only shows the
        // hint.
        string output = GameRun.Run(Server, ToGodHero + "click " + SJ + "/info/ChuZhan_Btn\nwait 1\ntree UIManager/warm_object");
        Assert.DoesNotContain("GodHero.setInwarGodHero", output);
        Assert.Contains("\"[ff2222]該神將已出陣\"", output);
    }

    [Fact]
    public void SoulRecruitShowsTheNewHeroesAndSouls()
    {
        string output = GameRun.Run(Server, ToSearch + "tree UIManager/SearchHero/FindHero\n"
            + "click UIManager/SearchHero/FindHero/Panel/CommonFind/CommonFind\nwait 3\ntree UIManager\n"
            + "click UIManager/New_hero/hero/close\nwait 1\ntree UIManager/New_hero");
        Assert.Contains("server <- HeroSoul.getHeroSoulRecruitInfo {}", output);
        Assert.Contains("assetscost \"x20\"", output);
        Assert.Contains("reputationcost \"x100\"", output);
        Assert.Contains("times \"3/10\"", output);
        Assert.Contains("server <- HeroSoul.recruitHeroSoul {\"recruitType\":1,\"advanceType\":0}", output);
        // After appends a newline to the command, so "tree UIManager" matches only that dump and
        // not the later "tree UIManager/New_hero". Output lacking the command would make Substring
        // throw.
        string found = After(output, "tree UIManager");
        // One recruit raises the count from 3/10 to 4/10.
        Assert.Contains("times \"4/10\"", found);
        Assert.Contains("jianghun \"220\"", found);
        Assert.Contains("head [head_102]", found);
        Assert.Contains("num \"2\"", found);
        Assert.Contains("name \"[6C6C6C]馬超\"", found);
        Assert.Contains("skill \"對敵方一列造成120%傷害\"", found);
        Assert.Contains("life \"[00aeef]2.4\"", found);
        // Closing the first hero's card leaves the window showing the next recruited hero.
        Assert.Contains("name \"[6C6C6C]黃忠\"", After(output, "tree UIManager/New_hero"));
    }

    [Fact]
    public void SoulRecruitRefusedShowsTheServerError()
    {
        // With the searchhero-nosouls variant the recruit request is still sent, the server's
        // refusal text becomes the hint, and no hero window opens.
        string output = GameRun.Run(GameRun.Over("searchhero-nosouls"), ToSearch
            + "click UIManager/SearchHero/FindHero/Panel/CommonFind/CommonFind\nwait 3\ntree UIManager");
        Assert.Contains("server <- HeroSoul.recruitHeroSoul {\"recruitType\":1,\"advanceType\":0}", output);
        string after = After(output, "tree UIManager");
        Assert.Contains("\"[ff2222]將魂不足，無法尋將\"", after);
        Assert.DoesNotContain("New_hero", after);
    }

    [Fact]
    public void EvolutionRaisesTheChosenHerosGrowth()
    {
        // Places one soul, evolves, then opens the skill window on the same page.
        string output = GameRun.Run(Server, ToEvolution + "click " + E + "/souls/list/RoleHead\nwait 1\ntree " + E + "\n"
            + "click " + E + "/btn_evolution\nwait 2\ntree UIManager\nclick " + E + "/hero/skill\nwait 1\ntree " + E + "/skillWindow");
        Assert.Contains("server <- hero.getHeroList {}", output);
        Assert.Contains("name \"[dd23ff]關羽\"", output);
        Assert.Contains("server <- HeroSoul.getHeroGrowthInfo {\"heroId\":101}", output);
        Assert.Contains("server <- HeroSoul.getHeroEquipmentInfo {\"heroId\":101}", output);
        Assert.Contains("server <- HeroSoul.getWuhunList {\"requestQuality\":1}", output);
        string put = After(output, "tree " + E);
        // Placing one soul shows 35 of 100 growth; the reply's +20 then shows as 55/100.
        Assert.Contains("grow \"35/100\"", put);
        Assert.Contains("head [head_101]\n        soul [soul1]", put);
        Assert.Contains("server <- HeroSoul.upgradeHeroGrowth {\"heroId\":101,\"myToolIds\":[701]}", output);
        string done = After(output, "tree UIManager");
        Assert.Contains("grow \"55/100\"", done);
        Assert.Contains("\"[00CC00]升階成功，成長+20\"", done);
        Assert.Contains("des \"對敵方單體造成大量傷害並破甲\"", done);
    }

    [Fact]
    public void EvolutionTakesNoMoreSoulsThanOwned()
    {
        // Four clicks on the soul list send only three ids, so the extra click is ignored once the
        // owned souls run out.
        string output = GameRun.Run(Server, ToEvolution + string.Concat(Enumerable.Repeat("click " + E + "/souls/list/RoleHead\n", 4))
            + "click " + E + "/btn_evolution\nwait 1");
        Assert.Contains("server <- HeroSoul.upgradeHeroGrowth {\"heroId\":101,\"myToolIds\":[701,701,701]}", output);
    }

    [Fact]
    public void SoulCombineTurnsThreeAlikeIntoABetterSoul()
    {
        // Opens the combine page, places three of the same soul, then combines.
        string output = GameRun.Run(Server, ToSearch + "click UIManager/SearchHero/Tab/Combain\nwait 1\ntree " + C + "\n"
            + string.Concat(Enumerable.Repeat("click " + C + "/souls/grid/RoleHead\n", 3)) + "wait 1\ntree " + C + "\n"
            + "click " + C + "/btn_combain\nwait 2\ntree UIManager");
        Assert.Contains("server <- HeroSoul.getHeroSoulRate {\"compoundSoulType\":1}", output);
        Assert.Contains("cost \"100\"", output);
        string put = After(output, "tree " + C);
        // With all three placed, the grid's count reads 0.
        Assert.Contains("num \"0\"", put);
        Assert.Contains("success \"[00CC00]35%[-]\"", put);
        Assert.Contains("[-]高品質機率+5%\"", put);
        // The body carries quality 1, the same-soul flag, the 0.35 rate shown as 35%, the three
        // placed souls and the 0.05 higher-quality rate shown as +5%.
        Assert.Contains("server <- HeroSoul.compoundHeroSoulRate {\"quality\":1,\"isHadSameSoul\":true,"
            + "\"compoundSoul\":[{\"costJiangHun\":100,\"compoundSucessRateDouble\":0.35}],\"soulLists\":[{\"myToolId\":701},{\"myToolId\":701},{\"myToolId\":701}],"
            + "\"compoundHigherQualitySameRate\":[{\"compoundHigherQualitySameRateDouble\":0.05,\"subType\":101,\"toolIndexName\":\"hh_101\",\"myToolId\":701}]}", output);
        string done = After(output, "tree UIManager");
        Assert.Contains("headicon [head_103]\n          quality [soul2]", done);
        Assert.Contains("jianghun \"140\"", done);
        Assert.Contains("\"[00CC00]合魂成功\"", done);
        // No head_101 soul is left once the combine is done.
        Assert.DoesNotContain("head_101", done);

        // Three alike placed, then one taken out: the two left claim no same-soul bonus.
        string two = GameRun.Run(Server, ToSearch + "click UIManager/SearchHero/Tab/Combain\nwait 1\n"
            + string.Concat(Enumerable.Repeat("click " + C + "/souls/grid/RoleHead\n", 3)) + "click " + C + "/blanks/Blank2\nclick " + C + "/btn_combain\nwait 1");
        Assert.Contains("server <- HeroSoul.compoundHeroSoulRate {\"quality\":1,\"isHadSameSoul\":false,", two);
    }

    [Fact]
    public void CombineWithoutSoulsIsRefused()
    {
        string output = GameRun.Run(Server, ToSearch + "click UIManager/SearchHero/Tab/Combain\nwait 1\nclick " + C + "/btn_combain\nwait 1\ntree UIManager/warm_object");
        // Pressing combine with no soul placed sends nothing and shows the hint.
        Assert.DoesNotContain("HeroSoul.compoundHeroSoulRate", output);
        Assert.Contains("\"[ff2222]請放入魂魄\"", output);
    }
}
