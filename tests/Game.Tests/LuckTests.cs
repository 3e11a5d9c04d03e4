/*
 * Scripts the treasure hunt, the lucky tree and the lucky wheel from the main city, then checks
 * the server calls sent and the UI trees printed afterwards. Hunt and Turn are ready-made scripts
 * that open a window, pick the single paid action and confirm the gold prompt; the two low-gold
 * tests append only their checks to them. Most outputs have carriage returns stripped so the
 * "\n"-joined expected fragments match either line ending. Slices cut at an echoed command keep an
 * assertion to what was printed after that point.
 */
using Xunit;

public class LuckTests
{
    static readonly string Server = GameRun.Server;
    /// <summary>
    /// Shared object paths for the hunt, lucky tree and wheel windows, concatenated into the
    /// scripts below.
    /// </summary>
    const string XB = "UIManager/XB_UI", L = "UIManager/LuckyTreeUI", G = "UIManager/Gambling";
    const string Hunt = "click UIManager/Main_UI/tool/tool_h/treasure\nwait 2\nclick " + XB + "/find_1\nwait 1\nclick " + XB + "/GoldUseTips/Yes\nwait 1\n";
    const string Turn = "click UIManager/Main_UI/Gambling\nwait 2\nclick " + G + "/search0\nwait 1\nclick " + G + "/GoldUseTips/Yes\nwait 1\n";

    /// <summary>
    /// Cuts the output at the first echo of the command, which is printed with a leading "&gt; ".
    /// If the command was never echoed, IndexOf gives -1 and Substring throws, so the test fails
    /// instead of checking the whole output.
    /// </summary>
    static string From(string output, string command) => output.Substring(output.IndexOf("> " + command));

    [Fact]
    public void TreasureHuntShowsItsRewardsAndLogsAHunt()
    {
        // The first tree of the hunt window is printed on opening, the last one after the paid
        // hunt is confirmed. The trailing wait 5 leaves time for the repeated final-reward request
        // checked below.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/treasure\nwait 2\ntree " + XB + "\nclick " + XB + "/reward_2\ntree " + XB + "/window\n"
            + "click " + XB + "/find_1\nwait 1\ntree " + XB + "/GoldUseTips\nclick " + XB + "/GoldUseTips/Yes\nwait 1\ntree " + XB + "\nwait 5").Replace("\r", "");
        Assert.Contains("server <- XunBao.showXunbao {}", output);
        Assert.Contains("warm \"活動期間寶物加倍\"", output);
        Assert.Contains("reward_1 []\n    logo [item_101]\n    name \"[dd23ff]太平要術\"\n  reward_2 []\n    logo [item_102]\n    name \"[FF5A00]七星寶刀\"", output);
        Assert.Contains("num1 [num_6]\n    num2 [num_5]\n    num3 [num_4]\n    num4 [num_3]\n", output);
        Assert.Contains("cost \"【5 元寶】\"", output);
        Assert.Contains("cost \"【220 元寶】\"", output);
        Assert.Contains("window\n  name \"[FF5A00]七星寶刀\"\n  des \"董卓府中的寶刀\"", output);
        Assert.Contains("Label2 \"花費 [ff2222]5[-] 元寶 尋寶1次？\"", output);
        Assert.Contains("server <- XunBao.xunbao {\"type\":1}", output);
        // Matching the trailing newline skips the "tree .../window" and "tree .../GoldUseTips"
        // echoes. LastIndexOf then picks the tree printed after the hunt, not the one printed on
        // opening.
        string after = output.Substring(output.LastIndexOf("> tree " + XB + "\n"));
        // 875 is 880, the gold other tests here see unchanged, less the 5 gold price of one hunt.
        Assert.Contains("gold \"875\"", after);
        Assert.Contains("info \"[FFCC66]尋寶1次:\n[ffebcd][00CC00]鐵礦石[ffebcd] x3\n[6C6C6C]金創藥[ffebcd] x2\n\"", after);
        // The digit counter is redrawn after a hunt: 6,5,4,3 becomes 1,6,4,3, and only the first
        // two digits differ.
        Assert.Contains("num1 [num_1]\n    num2 [num_6]\n    num3 [num_4]\n    num4 [num_3]\n", after);
        // The final reward is asked for again every five seconds.
        Assert.Contains("server <- XunBao.getFinalReward {}", after);
    }

    [Fact]
    public void TooLittleGoldForAHunt()
    {
        // With the low-gold server the hunt request is still sent. The refusal shows as the red
        // warning, and the reward info label stays empty.
        string output = GameRun.Run(GameRun.Over("luck-nogold"), GameRun.ToCity + Hunt + "tree UIManager/warm_object\ntree " + XB + "/reward").Replace("\r", "");
        Assert.Contains("server <- XunBao.xunbao {\"type\":1}", output);
        Assert.Contains("\"[ff2222]元寶不足\"", output);
        Assert.Contains("reward\n  info \"\"", output);
    }

    [Fact]
    public void LuckyTreeWaterFruitFriendsAndTownDrops()
    {
        // One long session: town drops first, then the own tree (water, collect the ripe fruit,
        // open the watering record), then friend 1002's tree, one-key watering and a visit. The
        // push line injects a notifyRequest message mid-session.
        string output = GameRun.Run(Server, GameRun.ToCity + "tree Scence/DropDownList\ntap item\nwait 1\ntree Scence/DropDownList\ntree UIManager/Main_UI/money\n"
            + "push notifyRequest {\"pick\":{\"toolIndexName\":\"reputation\",\"count\":30}}\nwait 1\ntree Scence/DropDownList\n"
            + "tap luckyTree\nwait 2\ntree " + L + "\nclick " + L + "/Ground\nwait 1\nclick " + L + "/LuckyFruit\nwait 1\ntree " + L + "/Reward\n"
            + "click " + L + "/Reward/btn\nwait 1\ntree " + L + "/LuckyFruit\ntree UIManager/warm_object\nclick " + L + "/wenzi_jintianjiaoshui\nwait 1\n"
            + "tree " + L + "/Record\nclick " + L + "/Record/btnRecord\nclick " + L + "/friendList/1002\nwait 1\ntree " + L + "\nclick " + L + "/Ground\nwait 1\n"
            + "tree " + L + "/friendList/1002\nclick " + L + "/onekey_water\nclick " + L + "/Ground\nwait 1\ntree " + L + "/friendList/1003\n"
            + "click " + L + "/visit\nwait 2").Replace("\r", "");
        // Town drops: the two fruits lie in the town; a tap picks one, the pick push removes the other.
        Assert.Contains("DropDownList\n  item\n  item\n", output);
        Assert.Contains("server <- LuckyTree.getDropDownReward {\"toolIndexName\":\"assets\",\"count\":1200}", output);
        // Tapping one item sends its 1200 assets request, leaves one item in the list and shows
        // the money label at 53,200.
        Assert.Contains("DropDownList\n  item\n> tree UIManager/Main_UI/money\nmoney\n  assets \"53,200\"", output);
        Assert.Contains("DropDownList\n> tap luckyTree", output);
        // The own tree.
        Assert.Contains("server <- LuckyTree.getLuckyTreeMainInfo {}", output);
        Assert.Contains("LuckyTreeUI\n  name \"Liu Bei\"\n  level \"Lv3\"\n  waterCount \"4/10\"\n  LuckyFruit [ruyiguo]", output);
        // Row -1 is the own entry: it has no water or pick icon and is the chosen row, while
        // friend 1003 still shows both icons.
        Assert.Contains("-1\n      name \"Liu Bei\"\n      water\n      pick\n      choose [choose]", output);
        Assert.Contains("1003\n      name \"Diao Chan\"\n      water [icon_water]\n      pick [icon_pick]\n      choose\n", output);
        Assert.Contains("server <- LuckyTree.waterTree {}", output);
        Assert.Contains("\"[00CC00]澆水成功\"", output);
        Assert.Contains("title \"如意果已成熟，可領取\"", output);
        Assert.Contains("銀兩\n    tuanbiao [icon_assets]\n    num \"5000\"\n  金創藥\n    tuanbiao [icon_1001]\n    num \"2\"", output);
        Assert.Contains("server <- LuckyTree.getRuyiguo {}", output);
        // After collecting, the LuckyFruit node prints with no sprite, unlike the [ruyiguo] it
        // showed before.
        Assert.Contains("> tree " + L + "/LuckyFruit\nLuckyFruit\n", output);
        Assert.Contains("\"[00CC00]金創藥 x2\"", output);
        Assert.Contains("list\n    0 \"Zhang Fei給你的搖錢樹澆了水\"\n    1 \"Diao Chan給你的搖錢樹澆了水\"", output);
        // A friend's tree.
        Assert.Contains("server <- LuckyTree.getLuckyTreeMainInfoOther {\"userId\":1002}", output);
        Assert.Contains("name \"Zhang Fei\"\n  level \"Lv5\"\n  waterCount \"7/10\"\n  LuckyFruit\n", output);
        Assert.Contains("visit [btn_visit]", output);
        Assert.Contains("server <- LuckyTree.waterTree {\"userId\":1002}", output);
        Assert.Contains("1002\n  name \"Zhang Fei\"\n  water\n  pick\n  choose [choose]", output);
        Assert.Contains("server <- LuckyTree.OneKeyWaterTree {}", output);
        // After one-key watering, 1003 loses its water icon but keeps the pick icon.
        Assert.Contains("1003\n  name \"Diao Chan\"\n  water\n  pick [icon_pick]", output);
        // Visiting sends the friend's role id 2002 together with user id 1002, and the friend's
        // tree info is then fetched for that user.
        Assert.Contains("server <- Friend.visitFriend {\"friendRoleId\":2002,\"friendUserId\":1002}", output);
        Assert.Contains("server <- LuckyTree.getLuckyTreeInfo {\"userId\":1002}", output);
    }

    [Fact]
    public void LuckyWheelTurnsAndStopsOnThePrize()
    {
        // The first spin is a type 1 turn from search0 and the second a type 2 turn from search1,
        // with show_back clicked in between. The waits of 8 and 10 seconds let each spin end
        // before the tree is taken.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/Gambling\nwait 2\ntree " + G + "\nclick " + G + "/search0\nwait 1\n"
            + "tree " + G + "/GoldUseTips\nclick " + G + "/GoldUseTips/Yes\nwait 1\ntree " + G + "/result\nwait 8\ntree " + G + "\n"
            + "click " + G + "/show_eff/show_back\nclick " + G + "/search1\nwait 1\nclick " + G + "/GoldUseTips/Yes\nwait 10\ntree " + G).Replace("\r", "");
        Assert.Contains("server <- LuckyWheel.getLuckyWheelInfo {}", output);
        Assert.Contains("name \"幸運大轉盤\"", output);
        Assert.Contains("item3 [icon_3001]\n    info \"[00CC00]紅寶石[-][6C6C6C] x2\"", output);
        Assert.Contains("item6 [item_102]\n    info \"[FF5A00]七星寶刀[-][6C6C6C] x1\"", output);
        Assert.Contains("cost \"[c4730a]【20 元寶】\"", output);
        Assert.Contains("Label \"花費元寶轉動轉盤1次？\"", output);
        Assert.Contains("server <- LuckyWheel.turnLuckyWheel {\"type\":1}", output);
        // The wheel is still turning a second later; then it stops on the prize.
        Assert.Contains("> tree " + G + "/result\nresult\n  Label \"\"", output);
        // Everything from the "wait 8" echo on was printed after the single turn stopped.
        string one = From(output, "wait 8");
        // 860 is 880 less the 20 gold cost shown on the wheel.
        Assert.Contains("gold \"860\"", one);
        Assert.Contains("Label \"[00CC00]紅寶石[-] x2\n-------------------\n\"", one);
        Assert.Contains("icon [icon_3001]", one);
        Assert.Contains("server <- LuckyWheel.turnLuckyWheel {\"type\":2}", output);
        // This slice starts at the only "wait 10" echo, after the type 2 turn.
        string ten = From(output, "wait 10");
        // The type 2 turn takes 180 more, from 860 down to 680.
        Assert.Contains("gold \"680\"", ten);
        // Slots 5, 7 and 9 stay unlit while the other seven carry the light sprite.
        Assert.Contains("0 [light]\n    1 [light]\n    2 [light]\n    3 [light]\n    4 [light]\n    5\n    6 [light]\n    7\n    8 [light]\n    9\n", ten);
        Assert.Contains("Label \"[00CC00]金創藥[-] x5\n[00CC00]紅寶石[-] x2\n", ten);
        Assert.Contains("[FF5A00]七星寶刀[-] x1\n-------------------\n[00CC00]紅寶石[-] x2\n-------------------\n\"", ten);
    }

    [Fact]
    public void TooLittleGoldForATurn()
    {
        // The eight-second wait outlasts a spin. An empty result label and a show_eff icon with no
        // sprite therefore show that no spin ran after the warning.
        string output = GameRun.Run(GameRun.Over("luck-nogold"), GameRun.ToCity + Turn + "wait 8\ntree UIManager/warm_object\ntree " + G + "/result\ntree " + G + "/show_eff").Replace("\r", "");
        Assert.Contains("server <- LuckyWheel.turnLuckyWheel {\"type\":1}", output);
        Assert.Contains("\"[ff2222]元寶不足\"", output);
        Assert.Contains("result\n  Label \"\"", output);
        Assert.Contains("show_eff\n  icon\n", output);
    }
}
