/*
 * Drives the chat window through scripted sessions: typing and sending a line with a face,
 * receiving pushed lines from other players, and starting a private line to one of them; a second
 * test checks that an empty line is not sent. Pushed lines are checked in three places: the chat
 * window list, the mini chat's Printlist and the top announcement.
 */
using Xunit;

public class ChatTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the mini chat (the floating chat button) and the chat window.
    const string ToChat = GameRun.ToCity + "click UIManager/Main_UI/chat\nwait 1\nclick UIManager/Main_UI/tool/tool_h/chat\nwait 1\n";
    // Another player's world line (with emoticon /02, also on the top marquee) and a legion line.
    const string Pushes = "push chatRequest {\"result\":{\"channel\":2,\"area\":[1,2],\"content\":\"明日攻城/02\",\"sender\":{\"userId\":1002,"
        + "\"userAccount\":\"player2\",\"userRoleId\":2002,\"userRoleName\":\"Zhuge Liang\",\"contryName\":\"蜀\",\"legionName\":\"Wolong\",\"vipLevel\":2,\"gender\":1}}}\n"
        + "push chatRequest {\"result\":{\"channel\":3,\"area\":[1],\"content\":\"集合\",\"sender\":{\"userId\":1003,\"userAccount\":\"player3\","
        + "\"userRoleId\":2003,\"userRoleName\":\"Sun Shangxiang\",\"contryName\":\"吳\",\"legionName\":\"\",\"vipLevel\":0,\"gender\":2}}}\nwait 1\n";

    [Fact]
    public void ChatSendsALineShowsOthersLinesAndListsPrivatePartners()
    {
        // The Substring up to and including the first newline keeps only the world line of Pushes;
        // its sender name is changed to carry the code /01 and pushed again.
        string output = GameRun.Run(Server, ToChat + "input UIManager/_Chat/input 你好\nclick UIManager/_Chat/face\nclick UIManager/_Chat/faceP/grid/click00\n"
            + "click UIManager/_Chat/Send\nwait 1\ntree UIManager/_Chat/input\n" + Pushes
            + "tree UIManager/_Chat\ntree UIManager/MiniChat/Printlist\ntree UIManager/Announcement\n"
            + Pushes.Substring(0, Pushes.IndexOf('\n') + 1).Replace("Zhuge Liang", "Zhuge/01") + "wait 1\ntree UIManager/_Chat/list\ntree UIManager/MiniChat/Printlist\n"
            + "click UIManager/_Chat/list/copy(Clone)/world_name\nwait 1\ntree UIManager/make_friend\n"
            + "click UIManager/_Chat/private\nclick UIManager/_Chat/choose_friend\nwait 1\ntree UIManager/_Chat/ChooseList\n"
            + "click UIManager/_Chat/ChooseList/head_list/choose_head\ntree UIManager/_Chat/send_name\n"
            + "input UIManager/_Chat/input 在嗎\nclick UIManager/_Chat/Send\nwait 1").Replace("\r", "");
        // Choosing the first face appends /01 to the typed text before it is sent.
        Assert.Contains("server <- Chat.chat {\"channel\":2,\"content\":\"你好/01\"}", output);
        Assert.Contains("input <你好>\n  Label \"\"", output);
        string line = "tex \"[00067f]【世界】        [c4730a]蜀·Zhuge Liang♂<Wolong>\n[000000]明日攻城‘’\"\n    textest\n    vip [vip2]\n";
        // In the chat window each line sits one level deeper than in Printlist, so the expected
        // block is re-indented by two spaces: "\n    textest" becomes "\n      textest".
        Assert.Contains("  list\n    copy(Clone)\n      " + line.Replace("\n    ", "\n      ") + "      world_name \"\"\n", output);
        Assert.Contains("      facecopy(Clone) [02]", output);
        Assert.Contains("  legion_warm\n    legion_warm []\n    Label \"1\"", output);
        Assert.Contains("Printlist\n  copy(Clone)\n    " + line, output);
        // The marquee shows the pushed content as received, with the face code /02 left in the
        // text.
        Assert.Contains("announcement1\n    Label \"明日攻城/02\"", output);
        // A face code in the sender's name (the header line) is placed too, in the chat window and in the mini chat.
        string named = "蜀·Zhuge‘’♂<Wolong>\n[000000]明日攻城‘’\"\n    textest\n    vip [vip2]\n";
        Assert.Contains(named + "    world_name \"\"\n    more\n    more2\n    facecopy(Clone) [01]\n    facecopy(Clone) [02]\n", output);
        Assert.Contains(named + "    more\n    more2\n    facecopy(Clone) [01]\n    facecopy(Clone) [02]\n", output);
        Assert.Contains("announcement2\n    back\n    Label \"[00aeef]【軍團】[000000]集合\"", output);
        // Clicking the sender's name opens the friend box named after that sender.
        Assert.Contains("_make_friend\n    name \"Zhuge Liang\"", output);
        Assert.Contains("server <- Chat.getChatFriendList {}", output);
        Assert.Contains("head [head_3]\n      name \"Zhuge Liang\"\n    choose_head []\n      head [head_5]\n      name \"Sun Shangxiang\"", output);
        Assert.Contains("send_name \"你對【Zhuge Liang】:\"", output);
        // The private line goes out on channel 4 with the reader built from the first pushed
        // sender's userId, userAccount and userRoleId.
        Assert.Contains("server <- Chat.chat {\"reader\":{\"userId\":1002,\"userAccount\":\"player2\",\"userRoleId\":2002},\"channel\":4,\"content\":\"在嗎\"}", output);
    }

    [Fact]
    public void AnEmptyLineIsNotSent()
    {
        string output = GameRun.Run(Server, ToChat + "click UIManager/_Chat/Send\nwait 1\ntree UIManager/_Chat/input").Replace("\r", "");
        // With nothing typed, the Send click sends no chat request and the input stays empty.
        Assert.DoesNotContain("server <- Chat.chat", output);
        Assert.Contains("input <>\n  Label \"\"", output);
    }
}
