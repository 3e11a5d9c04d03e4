/*
 * Drives the mail window from the HUD: it reads, claims and deletes the first inbox mail, writes
 * one to a friend picked from a list and checks the outbox. It also checks that a mail with no
 * recipient is refused before any send request. Assertions match the server calls, echoed with
 * their JSON bodies, and the printed UI trees.
 */
using Xunit;

public class MailTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the HUD's mail button (the inbox opens first).
    const string ToMail = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/mail\nwait 2\n";
    const string Inbox = "UIManager/Mail/Inbox_UI/";

    [Fact]
    public void MailIsReadClaimedDeletedAndWritten()
    {
        // Clicking Item_0 reads mail 303, Btn_ReplyGet claims its attachments, and after the
        // message box is confirmed, Delete removes the mail.
        string output = GameRun.Run(Server, ToMail + "click " + Inbox + "Mails_List/Item_0\nwait 1\nclick " + Inbox + "Detail/Btn_ReplyGet\nwait 1\n"
            + "tree " + Inbox + "Detail\nclick " + Inbox + "MessageBox/Confirm_Btn\nclick " + Inbox + "Delete\nwait 1\ntree " + Inbox + "Mails_List\n"
            + "click UIManager/Mail/Tab_Write\nclick UIManager/Mail/Write_UI/Btn_select_friend\nwait 1\nclick UIManager/Mail/Choose_Friend_UI/List/Item_1\n"
            + "input UIManager/Mail/Write_UI/Title 借兵\ninput UIManager/Mail/Write_UI/Content 速來助陣\nclick UIManager/Mail/Write_UI/Btn_send\nwait 1\n"
            + "click UIManager/Mail/MessageBox/Confirm_Btn\nwait 1\ntree UIManager/Mail/Outbox_UI/Mails_List");
        Assert.Contains("server <- Email.getMailListReceive {}", output);
        Assert.Contains("server <- Email.readMail {\"type\":0,\"EmailId\":303}", output);
        Assert.Contains("Text \"主公，這是今日的登入獎勵。\"", output);
        Assert.Contains("text \"鐵礦石 *5\"", output);
        Assert.Contains("count \"+5000\"", output);
        Assert.Contains("server <- Email.getMailTool {\"EmailId\":303}", output);
        Assert.Contains("Label \"已領取\"", output);
        Assert.Contains("server <- Email.deleteMail {\"mailId\":303}", output);
        // Only the inbox tree printed after the delete is searched, so the mail text seen while
        // reading it does not count.
        Assert.DoesNotContain("登入獎勵", output.Substring(output.LastIndexOf("> tree " + Inbox + "Mails_List")));
        Assert.Contains("server <- Email.getFriendList {}", output);
        // The recipient name comes from the friend list entry Item_1, not from typed input.
        Assert.Contains("server <- Email.sendMail {\"roleName\":\"Zhao Yun\",\"content\":\"速來助陣\",\"title\":\"借兵\"}", output);
        Assert.Contains("server <- Email.getMailListSend {}", output);
        Assert.Contains("title \"軍糧已備\"", output);
    }

    [Fact]
    public void MailWithoutARecipientIsNotSent()
    {
        string output = GameRun.Run(Server, ToMail + "click UIManager/Mail/Tab_Write\ninput UIManager/Mail/Write_UI/Title 借兵\n"
            + "input UIManager/Mail/Write_UI/Content 速來助陣\nclick UIManager/Mail/Write_UI/Btn_send\nwait 1\ntree UIManager/Mail/Write_UI");
        Assert.Contains("text \"請填寫收件人\"", output);
        Assert.DoesNotContain("Email.sendMail", output);
    }
}
