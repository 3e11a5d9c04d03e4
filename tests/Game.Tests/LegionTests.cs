/*
 * Checks the legion hall in its two states. With the legion-none case, the NoArmyGroup page lists
 * legions, applies to one, cancels an application and creates a legion. With the default server,
 * the MyArmyGroup page handles members, approvals, the notice and the log. Each test enters
 * through ToLegion. There isInLegion is followed by getLegionInfoList in one case and by
 * getMyLegionInfo in the other.
 */
using Xunit;

public class LegionTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the legion hall from the HUD.
    const string ToLegion = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/legion\nwait 2\n";
    const string No = "UIManager/ArmyGroup/NoArmyGroup/";
    const string My = "UIManager/ArmyGroup/MyArmyGroup/";

    [Fact]
    public void WithoutALegionTheListIsShownAppliedToAndALegionCreated()
    {
        // Applies to legion 302, cancels application 501, then opens the create dialog, types a
        // name and creates the legion.
        string output = GameRun.Run(GameRun.Over("legion-none"), ToLegion + "tree " + No + "Join/list\n"
            + "click " + No + "Join/list/302\nclick " + No + "Join/ApplyJoin\nwait 1\ntree " + No + "Join/ApplyJoin\n"
            + "click " + No + "HasApplied\nwait 1\nclick " + No + "HasAppliedUI/list/501\nclick " + No + "HasAppliedUI/CancelApply\nwait 1\n"
            + "tree " + No + "HasAppliedUI\nclick " + No + "CreateJoin\nwait 1\nclick " + No + "Join/CreateArmyGroup\nwait 0.5\n"
            + "tree " + No + "Join/CreateArmyBG\ninput " + No + "Join/CreateArmyBG/Input Peach Garden\nclick " + No + "Join/CreateArmyBG/Create\nwait 2\n"
            + "tree UIManager/ArmyGroup");
        Assert.Contains("server <- Legion.isInLegion {}\nserver <- Legion.getLegionInfoList {}", output);
        // Only the legions of the player's country are listed.
        Assert.Contains("country [icon_country_su]\n    name \"Red Cliff\"\n    leader \"Huang Zhong\"\n    level \"5\"\n    num \"19/35\"", output);
        Assert.DoesNotContain("Iron Horse", output);
        Assert.Contains("server <- Legion.sendLegionApply {\"legionId\":302}", output);
        // After applying, the ApplyJoin button turns grey.
        Assert.Contains("ApplyJoin\n  Background [btn_grey]", output);
        Assert.Contains("server <- Legion.getMyLegionApplyList {}", output);
        Assert.Contains("server <- Legion.cancelLegionApply {\"legionApplyId\":501}", output);
        // Cancelling 501 leaves 502 as the applied list's row.
        Assert.Contains("  list\n    502\n      kuang [btn_choose0]\n      num \"1\"\n      name \"Yellow Sky\"", output);
        Assert.Contains("cost \"20000\"", output);
        // Creating is followed at once by a request for the new legion's info, and the page
        // switches to MyArmyGroup.
        Assert.Contains("server <- Legion.createLegion {\"legionName\":\"Peach Garden\"}\nserver <- Legion.getMyLegionInfo {}", output);
        Assert.Contains("MyArmyGroup\n    ActivitieUI\n      name \"Peach Garden\"", output);
        // Only the text after the final command is searched, because earlier echoed commands name
        // NoArmyGroup paths.
        Assert.DoesNotContain("NoArmyGroup", output.Substring(output.LastIndexOf("tree UIManager/ArmyGroup")));
    }

    [Fact]
    public void ALegionIsNotCreatedWithoutAName()
    {
        // Clicks Create with the name input left empty.
        string output = GameRun.Run(GameRun.Over("legion-none"), ToLegion + "click " + No + "Join/CreateArmyGroup\nwait 0.5\n"
            + "click " + No + "Join/CreateArmyBG/Create\nwait 1\ntree " + No + "Join/CreateArmyBG");
        Assert.DoesNotContain("Legion.createLegion", output);
        // The dialog is still shown with its cost.
        Assert.Contains("CreateArmyBG\n  cost \"20000\"", output);
    }

    [Fact]
    public void InALegionMembersApprovalsNoticeAndLogAreShown()
    {
        // Promotes member 4003 through the TipTwo prompt, approves application 601, ticks
        // auto-approve, sends a notice and opens the log.
        string output = GameRun.Run(Server, ToLegion + "tree " + My + "ActivitieUI\n"
            + "click " + My + "Members\nwait 1\ntree " + My + "MembersUI/list\nclick " + My + "MembersUI/list/4003\n"
            + "click " + My + "MembersUI/ArmyImplicit/Ascension\nwait 0.5\ntree UIManager/TipTwo\nclick UIManager/TipTwo/GameObject/OK\nwait 1\n"
            + "tree " + My + "MembersUI/ArmyImplicit\n"
            + "click " + My + "Audit\nwait 1\ntree " + My + "AuditUI/list\nclick " + My + "AuditUI/list/601/Yes\nwait 1\n"
            + "click " + My + "AuditUI/autoapply/gou\nwait 1\ntree " + My + "AuditUI\n"
            + "input " + My + "ActivitieUI/Input War council tonight\nclick " + My + "ActivitieUI/Input\nwait 1\ntree " + My + "ActivitieUI/warm\n"
            + "click " + My + "Log\nwait 1\ntree " + My + "LogUI");
        Assert.Contains("server <- Legion.isInLegion {}\nserver <- Legion.getMyLegionInfo {}", output);
        Assert.Contains("name \"Peach Garden\"\n  rank \"7\"\n  Num \"3/30\"\n  level \"等級4\"\n  experience \"1200/5000\"", output);
        // The leader may disband and transfer, not leave.
        Assert.Contains("Dissolution [btn_red]\n  Transfer [btn_yellow0]\n  ExitArmy\n", output);
        Assert.Contains("server <- Legion.getLegionMemberList {}", output);
        Assert.Contains("name \"[6C6C6C]Guan Yu\"\n    level \"[6C6C6C]18\"\n    job \"[6C6C6C]Deputy\"", output);
        Assert.Contains("Des \"確定將[ff2222]Zhang Fei[-]設為[00aeef]副團長[-]嗎？\"", output);
        Assert.Contains("server <- Legion.riseMemberToDeputy {\"legionMemberId\":4003}", output);
        // Now a deputy: demote or kick.
        Assert.Contains("ArmyImplicit\n  Ascension\n  down [btn_down]\n  delete [btn_kick]", output);
        Assert.Contains("server <- Legion.getLegionApplyList {}", output);
        Assert.Contains("601\n    name \"Zhao Yun\"\n    level \"15\"\n    rank \"14\"", output);
        Assert.Contains("server <- Legion.approveLegionMemberApply {\"legionApplyId\":601}", output);
        Assert.Contains("server <- Legion.selectAutoApproveApply {\"isSelected\":true}", output);
        // After 601 is approved, Ma Chao's 602 is the row left in the list.
        Assert.Contains("  list\n    602\n      name \"Ma Chao\"", output);
        Assert.Contains("autoapply [bg_check]\n    gou [gou]", output);
        Assert.Contains("server <- Legion.modifyLegionNotice {\"notice\":\"War council tonight\"}", output);
        // The notice just sent, "War council tonight", is 19 characters, and the counter shows 51
        // remaining.
        Assert.Contains("warm \"[6C6C6C]還可輸入51字\"", output);
        Assert.Contains("server <- Legion.getLegionLogList {}", output);
        // Newest first.
        Assert.Contains("time \"05-02 20:40\"\n      des \"Zhang Fei offered incense\"\n    record(Clone)\n      time \"05-01 09:12\"", output);
    }
}
