/*
 * Opens the challenge panel from the campaign map and plays the hero trial, the elite trial and
 * the beast hunt as scripted sessions, then checks a panel with no attempts left. Each script
 * joins shared path prefixes and the Fight snippet into one command list, and the assertions
 * search the combined output for server requests and dumped labels. In each trial the first fight
 * is played out and the second is skipped, and each trial test cuts the output at the echoed
 * reward OK click so the requests after the fight must come later.
 */
using Xunit;

public class ChallengeTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the campaign map; the hero trial's banner opens the challenge entry, whose panel holds the three challenges.
    const string ToPanel = GameRun.ToCity + "tap dungeons\nwait 2\nclick UIManager/Duplicate/NewBuildingTitle/Button\nwait 1\n"
        + "click UIManager/Duplicate/Info/Challenge\nwait 1\n";
    /// <summary>
    /// Prefix for clicking one of the three challenge entries; the entry name is appended directly.
    /// </summary>
    const string Panel = "click UIManager/Duplicate/Info/ChallengePanel/";
    /// <summary>
    /// Shared tail for a played fight: fourteen seconds for the battle to end, a dump of the reward
    /// window, then its OK click, whose echo the tests search for to cut the output.
    /// </summary>
    const string Fight = "wait 14\ntree UIManager/BattleReward\nclick UIManager/BattleReward/OK\nwait 3\n";

    [Fact]
    public void HeroTrialFightsBuysABuffTakesItsRewardLosesASkippedFightAndShowsTheRanking()
    {
        const string S = "UIManager/Hero_ChallengeStage/";
        // After the first win the buff window and then the stage reward open in turn; the second
        // fight is started from Hero3 once out_battle is shown, and the final reward window is
        // closed before the ranking is opened and its first box clicked.
        string output = GameRun.Run(Server, ToPanel + "tree UIManager/Duplicate/Info\n" + Panel + "HeroChallenge\nwait 2\ntree UIManager/Hero_Challenge\n"
            + "click UIManager/Hero_Challenge/btn_go\nwait 2\ntree UIManager/Hero_ChallengeStage\nclick " + S + "hero/Hero1\nclick " + S + "fight\n" + Fight
            + "tree UIManager/Hero_ChallengeBuff\nclick UIManager/Hero_ChallengeBuff/choose_buff/dum\nwait 2\ntree UIManager/Hero_ChallengeReward\n"
            + "click UIManager/Hero_ChallengeReward/get_rewrd\nwait 2\ntree " + S + "out_battle\nclick " + S + "hero/Hero3\nclick " + S + "fight\nwait 2\n"
            + "tree UIManager\nclick UIManager/Hero_Challenge_FinalReward/final_close\nclick UIManager/Hero_Challenge/rank\nwait 2\n"
            + "click UIManager/Hero_ChallengeRank/Panel/List/Item1/box\nwait 1\ntree UIManager/Hero_ChallengeRank").Replace("\r", "");
        Assert.Contains("HeroChallenge\n      num []\n        Label \"3\"", output);
        Assert.Contains("server <- HeroQuest.getMainData {}", output);
        Assert.Contains("times \"今日挑戰：1/3\"", output);
        Assert.Contains("stage \"已通過第17關\"", output);
        Assert.Contains("server <- HeroQuest.startNewChallenge {}", output);
        Assert.Contains("rewards \"再過[00CC00]2[-]關得獎勵，[00CC00]3[-]關選增益\"", output);
        Assert.Contains("Hero3\n      star \"3\"\n      num \"5\"", output);
        Assert.Contains("vlue \"10%\"", output);
        // The hero clicked before fighting comes back as the type: Hero1 gives type 1 here and
        // Hero3 gives type 3 in the skipped fight below.
        Assert.Contains("server <- HeroQuest.challenge {\"type\":1}", output);
        Assert.Contains("Des \"經驗 +90 銀兩 +800 聲望 +20 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- HeroQuest.getMainData {}", back);
        Assert.Contains("pass \"已通過第[00CC00]3關\"", back);
        Assert.Contains("num \"+25%\"\n      star \"15\"\n      gu\n        type [life]", back);
        Assert.Contains("server <- HeroQuest.getBuff {\"type\":1}", back);
        Assert.Contains("reward2\n      icon [icon_2003]\n      value \"x4\"", back);
        Assert.Contains("server <- HeroQuest.getReward {}", back);
        Assert.Contains("gou [gou]", back);
        // The second fight goes through the record-less request, and the daily count read
        // afterwards is 2/3, against 1/3 before.
        Assert.Contains("server <- HeroQuest.challengeWithoutFightRecord {\"type\":3}", back);
        Assert.Contains("HighestLable \"歷史最高：42\"", back);
        Assert.Contains("unit [num7]", back);
        Assert.Contains("\"[ff2222]挑戰失敗，試煉結束\"", back);
        Assert.Contains("times \"今日挑戰：2/3\"", back);
        Assert.Contains("server <- HeroQuest.getRanking {\"type\":1}", back);
        Assert.Contains("myranking \"7\"", back);
        Assert.Contains("name \"Sun Quan\"\n        level \"Lv27\"\n        legion \"-\"", back);
        Assert.Contains("Label \"第一名：元寶x100\"", back);
    }

    [Fact]
    public void EliteTrialChoosesAHeroSavesTheFormationFightsAndSkipsAFight()
    {
        const string S = "UIManager/Elite_ChallengeStage/";
        const string B = S + "elitebuzhen/";
        // The first choosehero click comes before any hero is picked and only yields the warning;
        // after ChooseHero1 is clicked the same button sends chooseHero. The formation is then
        // edited by dragging head 3 onto slot 4 and saved before the fight.
        string output = GameRun.Run(Server, ToPanel + Panel + "EliteChallenge\nwait 2\ntree UIManager/Elite_Challenge\n"
            + "click UIManager/Elite_Challenge/btn_go\nwait 2\nclick UIManager/Elite_ChallengeChoose/choosehero\nwait 1\ntree UIManager/Elite_ChallengeChoose\n"
            + "tree UIManager/warm_object\nclick UIManager/Elite_ChallengeChoose/heros/ChooseHero1\nclick UIManager/Elite_ChallengeChoose/choosehero\nwait 2\n"
            + "tree " + S + "heros/Hero3\nclick " + S + "heros/Hero1\nclick " + S + "buzhen\nwait 1\ndrop " + B + "herohead/3 " + B + "herohead/4\n"
            + "tree " + B + "herohead\nclick " + B + "Save\nwait 1\nclick " + B + "Back\nclick " + S + "fight\n" + Fight
            + "tree " + S + "out_battle\nclick " + S + "fight\nwait 2\ntree UIManager").Replace("\r", "");
        Assert.Contains("server <- EliteQuest.getMainData {}", output);
        Assert.Contains("times \"0/2\"", output);
        Assert.Contains("icon [item_101]\n      name \"[dd23ff]太平要術\"", output);
        Assert.Contains("server <- EliteQuest.startNewChallenge {}", output);
        Assert.Contains("name \"趙雲\"", output);
        Assert.Contains("\"[ff2222]請先選擇一位武將\"", output);
        Assert.Contains("server <- EliteQuest.chooseHero {\"type\":2}", output);
        Assert.Contains("num \"4\"\n  item\n    item0\n      icon [item_101]\n      Label \"1\"", output);
        Assert.Contains("3\n  4 [head_101]\n  5\n  6 [head_102ex]", output);
        // The saved formation has nine entries; after the drop, 101 sits at index 4 and 10102 at
        // index 6, the same positions as the two heads in the dump above.
        Assert.Contains("server <- EliteQuest.setFormation {\"formation\":[0,-1,-1,-1,101,-1,10102,-1,-1]}", output);
        Assert.Contains("\"[00CC00]陣型已保存\"", output);
        Assert.Contains("server <- EliteQuest.challenge {\"type\":1}", output);
        Assert.Contains("Des \"經驗 +110 銀兩 +900 聲望 +25 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- EliteQuest.getMainData {}", back);
        Assert.Contains("gou [gou]", back);
        // Skipping the second elite fight uses challengeJump, unlike the record-less request of
        // the hero trial.
        Assert.Contains("server <- EliteQuest.challengeJump {\"type\":1}", back);
        Assert.Contains("\"[00CC00]跳過戰鬥獲勝，[00aeef]獲得隨機掉落\"", back);
        Assert.Contains("num3 [num7]", back);
    }

    [Fact]
    public void BeastHuntFightsOnItsBackgroundSkipsAFightAndTurnsACard()
    {
        const string S = "UIManager/Monster_ChallengeStage/";
        const string R = "UIManager/Monster_ChallengeReward/";
        // The beast hunt picks level2 in tier2 before starting, so both fights are sent with type
        // 2; after the skip StartEff is clicked before card reward3 is picked, then ConBtn closes
        // the reward.
        string output = GameRun.Run(Server, ToPanel + Panel + "MonsterChallenge\nwait 2\ntree UIManager/Monster_Challenge\n"
            + "click UIManager/Monster_Challenge/btn_go\nwait 2\nclick " + S + "levels/tier2/level2\ntree " + S + "rewardList\nclick " + S + "startBattle\n"
            + Fight + "tree " + S + "stage\nclick " + S + "startBattle\nwait 2\ntree " + R + "rewardList\nclick " + R + "StartEff\nwait 1\n"
            + "click " + R + "rewardEff/reward3\nwait 1\ntree UIManager\nclick " + R + "ConBtn\nwait 2\ntree UIManager/Monster_Challenge").Replace("\r", "");
        Assert.Contains("server <- BeastQuest.getMainData {}", output);
        Assert.Contains("times \"1/1\"", output);
        Assert.Contains("icon [item_102]\n      name \"[FF5A00]七星寶刀\"", output);
        Assert.Contains("server <- BeastQuest.startNewChallenge {}", output);
        Assert.Contains("2\n    icon [item_101]\n    name \"[dd23ff]太平要術\"\n    count \"1\"", output);
        Assert.Contains("server <- BeastQuest.challenge {\"type\":2}", output);
        // Fails if the text "is null" appears anywhere in the output of this run.
        Assert.DoesNotContain("is null", output);
        Assert.Contains("Des \"經驗 +130 銀兩 +1000 聲望 +35 \"", output);
        string back = output.Substring(output.IndexOf("> click UIManager/BattleReward/OK"));
        Assert.Contains("server <- BeastQuest.getMainData {}", back);
        Assert.Contains("num2 [num1]\n  num3 [num2]", back);
        Assert.Contains("server <- BeastQuest.challengeWithoutFightRecord {\"type\":2}", back);
        Assert.Contains("\"[00CC00]跳過戰鬥獲勝\"", back);
        Assert.Contains("4\n    Label \"[FF5A00]七星寶刀[-]x1\"", back);
        Assert.Contains("server <- BeastQuest.getReward {}", back);
        // The picked card shows the light marker, and after the claim the attempts read 0/1
        // instead of 1/1.
        Assert.Contains("3 [light]", back);
        Assert.Contains("\"[00CC00]獎勵已領取\"", back);
        Assert.Contains("times \"0/1\"", back);
    }

    [Fact]
    public void AChallengeWithNoAttemptsLeftShowsNoCount()
    {
        // Uses the quests-noattempts server variant and only dumps the panel, with no trial
        // opened.
        string output = GameRun.Run(GameRun.Over("quests-noattempts"), ToPanel + "tree UIManager/Duplicate/Info/ChallengePanel").Replace("\r", "");
        // With no attempts left the hero and beast counts dump with an empty Label and no value on
        // num, while the elite count still reads 2.
        Assert.Contains("HeroChallenge\n    num\n      Label\n", output);
        Assert.Contains("EliteChallenge\n    num []\n      Label \"2\"", output);
        Assert.Contains("MonsterChallenge\n    num\n      Label\n", output);
    }
}
