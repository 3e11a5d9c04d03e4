/*
 * Opens the friend screen from the main city's HUD and checks several parts: the list, request and
 * recommendation tabs; the option box's chat, visit and compare actions; and the tip shown when
 * there are no friends. Each test sends one long command script, then asserts on the request lines
 * and tree dumps in the output. Most checks search the whole output, so they prove that a line
 * appeared somewhere, not where.
 */
using Xunit;

public class FriendTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the friend screen from the HUD.
    const string ToFriends = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/friend\nwait 2\n";
    /// <summary>
    /// Ends in a slash so a button name can be appended; TrimEnd removes it when the box itself is
    /// dumped.
    /// </summary>
    const string Box = "UIManager/Friend/List_UI/Option_Box_Common/";

    [Fact]
    public void FriendsRequestsAndRecommendationsAreListedAppliedAddedAndDeleted()
    {
        // Deletes list item_1, then agrees to request item_1, then sends a request to
        // recommendation item_0. The request tab's option box appears under the name
        // Option_Box_Request(Clone), unlike the common box.
        string output = GameRun.Run(Server, ToFriends + "tree UIManager/Friend\nclick UIManager/Friend/List_UI/List/item_1\nwait 1\n"
            + "click " + Box + "Btn_Delete\nwait 1\ntree UIManager/Friend/List_UI/List\n"
            + "click UIManager/Friend/Tabs/Switch_Btn_Invite\nwait 1\nclick UIManager/Friend/Invite_UI/Switch_Btn_Request\nwait 1\n"
            + "tree UIManager/Friend/List_UI/List\nclick UIManager/Friend/List_UI/List/item_1\nwait 1\n"
            + "click UIManager/Friend/List_UI/Option_Box_Request(Clone)/Btn_Agree\nwait 1\ntree UIManager/Friend/List_UI/List\n"
            + "click UIManager/Friend/Tabs/Switch_Btn_Invite\nwait 1\nclick UIManager/Friend/Invite_UI/Switch_Btn_Recommend\nwait 1\n"
            + "click UIManager/Friend/List_UI/List/item_0\nwait 1\nclick UIManager/Friend/List_UI/Option_Box_Request(Clone)/Btn_Add_Friend\nwait 1\n"
            + "tree UIManager/Friend");
        Assert.Contains("server <- Friend.getFriendList {}", output);
        // The count reads 2/30 before the delete and 1/30 after it, both searched in the whole
        // output.
        Assert.Contains("friendCount \"2/30\"", output);
        Assert.Contains("requestCount \"2\"", output);
        Assert.Contains("name \"Diao Chan♀\"\n        level \"Lv15\"", output);
        Assert.Contains("server <- Friend.deleteFriend {\"friendUserId\":1003,\"friendRoleId\":2003}", output);
        Assert.Contains("friendCount \"1/30\"", output);
        Assert.Contains("server <- Friend.getRequestList {}", output);
        Assert.Contains("name \"Da Qiao♀\"", output);
        Assert.Contains("server <- Friend.approveAddRequest {\"friendUserId\":1005,\"friendRoleId\":2005,\"approve\":true}", output);
        // From the first mention of Btn_Agree on, the list must show Sun Quan and no longer Da
        // Qiao, who appeared in the request list before.
        string applied = output.Substring(output.IndexOf("Btn_Agree"));
        Assert.Contains("name \"Sun Quan♂\"", applied);
        Assert.DoesNotContain("Da Qiao", applied);
        Assert.Contains("server <- Friend.getRecommendList {}", output);
        // The request carries the ids of recommendation item_0.
        Assert.Contains("server <- Friend.sendAddRequest {\"friendUserId\":1006,\"friendRoleId\":2006}", output);
        Assert.Contains("name \"Huang Zhong♂\"", output);
        Assert.Contains("SendRequestBatch []", output);
        Assert.Contains("Label \"已向Zhao Yun發出好友請求\"", output);
    }

    [Fact]
    public void TheOptionBoxChatsVisitsAndComparesWithAFriend()
    {
        // Opens item_0's option box and chats, then reopens it to visit and picks the visited
        // player's hero item_1. It opens the comparison, picks an item on each side, closes it and
        // taps the lucky tree from the visit screen.
        string output = GameRun.Run(Server, ToFriends + "click UIManager/Friend/List_UI/List/item_0\nwait 1\ntree " + Box.TrimEnd('/') + "\n"
            + "click " + Box + "Btn_Chat\nwait 1\nclick UIManager/Friend/List_UI/List/item_0\nwait 1\nclick " + Box + "Btn_Visit\nwait 2\n"
            + "click UIManager/Visit_UI/HeroList/item_1\nwait 1\ntree UIManager/Visit_UI\nclick UIManager/Visit_UI/ShowModel\nwait 2\n"
            + "click UIManager/Visit_Compare_UI/Him/List/Item_1\nclick UIManager/Visit_Compare_UI/Me/equip1\nwait 0.5\n"
            + "tree UIManager/Visit_Compare_UI\ntree UIManager/warm_object\nwait 3\nclick UIManager/Visit_Compare_UI/Close\nwait 2\ntree UIManager/Visit_UI\ntap luckyTree\nwait 1");
        Assert.Contains("server <- Friend.getOptionInfo {\"userId\":1002,\"roleId\":2002}", output);
        Assert.Contains("  name \"Zhang Fei\"\n  Btn_Add_Friend\n  Btn_Delete []", output);
        Assert.Contains("server <- Friend.chatToUser {\"friendUserId\":1002,\"friendRoleId\":2002}", output);
        Assert.Contains("\"[00CC00]Zhang Fei收到了你的私聊\"", output);
        Assert.Contains("server <- Friend.visitFriend {\"friendUserId\":1002,\"friendRoleId\":2002}", output);
        Assert.Contains("level \"Lv18\"\n  heroName \"[dd23ff]關羽\"", output);
        Assert.Contains("head [head_101]\n      choose []", output);
        Assert.Contains("server <- Friend.compareHero {\"friendUserId\":1002,\"friendRoleId\":2002}", output);
        Assert.Contains("name \"[00aeef]主公\"\n    level \"Lv12\"\n    equip1\n      icon [item_102]", output);
        Assert.Contains("name \"[dd23ff]張飛\"\n    level \"Lv20\"", output);
        Assert.Contains("name \"[FF5A00]七星寶刀[000000]\"\n    shuxing \"攻擊力[00aeef]+120[-]\"\n    lv \"Lv7\"\n    awake \"[FF5A00]覺醒2級\"", output);
        // After the comparison closes, a second visitFriend is expected with its keys in the other
        // order, so the exact JSON text tells it apart from the first.
        Assert.Contains("server <- Friend.visitFriend {\"friendRoleId\":2002,\"friendUserId\":1002}", output);
        Assert.Contains("Visit_UI\n  name \"Zhang Fei\"", output);
        // A tap on the town is a tap on the friend's town.
        Assert.Contains("server <- LuckyTree.getLuckyTreeMainInfoOther {\"userId\":1002}", output);
    }

    [Fact]
    public void WithoutFriendsTheTipLeadsToTheRecommendations()
    {
        // GameRun.Over lays the friends-none replies over the stubs/server folder, so this case
        // holds only the replies that differ.
        string output = GameRun.Run(GameRun.Over("friends-none"), ToFriends + "tree UIManager/Friend/List_UI\n"
            + "click UIManager/Friend/List_UI/NoFrindTips\nwait 1\ntree UIManager/Friend/List_UI");
        // The indentation pins GetOthersBtn as the last line of a child one level deeper, directly
        // followed by NoFrindTips as a direct child of List_UI.
        Assert.Contains("    GetOthersBtn\n  NoFrindTips", output);
        Assert.Contains("server <- Friend.getRecommendList {}", output);
        Assert.Contains("name \"Zhao Yun♂\"", output);
    }
}
