/*
 * Covers the blacksmith's strengthen, attribute, reset, casting and bag-item paths. Each runs as
 * one script whose transcript is checked for the Blacksmith requests, page labels and toasts. Tool
 * 601 is strengthened both on the NQH_UI page the blacksmith opens on and on the QH_UI page
 * reached through Main_UI. A smith_bag variant strengthens a bag item instead, and a nosilver
 * variant refuses the one-key strengthen.
 */
using Xunit;

public class BlacksmithTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the blacksmith (its strengthen page shows first).
    const string ToSmith = GameRun.ToCity + "tap blacksmith\nwait 2\n";
    const string S = "UIManager/SBF/";
    /// <summary>
    /// N addresses the page the blacksmith shows first.
    /// </summary>
    const string N = S + "NQH_UI/";

    [Fact]
    public void EquipmentIsStrengthenedGivenAnAttributeRerolledAndStrengthenedOnTheOldPage()
    {
        // btn_qh raises the equipment to purple, ChooseValue/1 picks defense, and yesreset clears
        // the added attributes. Then QH_UI previews the strengthen and up_grade confirms it.
        string output = GameRun.Run(Server, ToSmith + "tree " + S + "NQH_UI\nclick " + N + "btn_qh\nwait 1\ntree " + N + "ChooseValueP\n"
            + "click " + N + "ChooseValueP/ChooseValue/1\nclick " + N + "ChooseValueP/yes\nwait 1\ntree " + N + "value\n"
            + "click " + N + "Reset\nwait 1\ntree " + N + "Reset_UI\nclick " + N + "Reset_UI/yesreset\nwait 1\ntree " + N + "balls\n"
            + "click " + S + "Main_UI/QH_UI\nwait 2\ntree " + S + "QH_UI\nclick " + S + "QH_UI/up_grade\nwait 2\ntree " + S + "QH_UI/level\ntree UIManager/warm_object");
        Assert.Contains("server <- Blacksmith.getHeroList {}", output);
        Assert.Contains("name \"[dd23ff]關羽\"", output);
        Assert.Contains("server <- Blacksmith.getStrengthenInfo {\"myToolId\":601}", output);
        Assert.Contains("name \"[00aeef]青釭劍+7\"", output);
        Assert.Contains("success \"[dd23ff]成功率： 80%\"", output);
        Assert.Contains("ball [critRate]", output);
        Assert.Contains("server <- Blacksmith.strengthenEquipment {\"myToolId\":601,\"heroId\":0,\"oneKey\":false}", output);
        Assert.Contains("title \"裝備升為紫色品質，請選擇一條屬性\"", output);
        Assert.Contains("Label \"防禦\"", output);
        Assert.Contains("server <- Blacksmith.chooseAttr {\"myToolId\":601,\"chooseAttr\":\"defense\"}", output);
        Assert.Contains("value \"攻擊+165 防禦+20\"", output);
        Assert.Contains("server <- Blacksmith.getResetAttrInfo {\"myToolId\":601}", output);
        Assert.Contains("cost \"重置將清除所有附加屬性，消耗強化石2個\"", output);
        Assert.Contains("server <- Blacksmith.resetAttrInfo {\"myToolId\":601}", output);
        string reset = output.Substring(output.IndexOf("> tree " + N + "balls"));
        // The balls dump runs from its tree echo to the next click. After the reset, no ball
        // sprite may remain in it.
        Assert.DoesNotContain("ball [", reset.Substring(0, reset.IndexOf("> click")));
        Assert.Contains("server <- Blacksmith.strengthen {\"myToolId\":601}", output);
        Assert.Contains("attr_new \"攻擊[00aeef]+165\"", output);
        Assert.Contains("friend \"好友張飛助陣\"", output);
        Assert.Contains("server <- Blacksmith.confirmStrengthen {\"heroId\":0,\"myToolId\":601}", output);
        Assert.Contains("level \"Lv8\"", output);
        Assert.Contains("\"[00CC00]強化成功\"", output);
        // A bag item is listed, picked, strengthened, and the bag closes back to the page's hero.
        output = GameRun.Run(GameRun.Over("smith_bag"), ToSmith + "click " + S + "Main_UI/QH_UI\nwait 2\nclick " + S + "QH_UI/BB_UI\nwait 2\ntree " + S + "BB_UI\n"
            + "click " + S + "BB_UI/BB_list/Panel/RoleHead_b\nwait 1\nclick " + S + "QH_UI/up_grade\nwait 2\ntree " + S + "QH_UI\nclick " + S + "BB_UI/_close\nwait 2\ntree " + S + "QH_UI/name");
        Assert.Contains("server <- Blacksmith.getToolList {\"toolType\":\"TOOL_TYPE_EQUIPMENT\"}", output);
        Assert.Contains("equip [eq_301]", output.Substring(output.IndexOf("> tree " + S + "BB_UI")));
        Assert.Contains("server <- Blacksmith.strengthen {\"myToolId\":631}", output);
        // The bag pick is confirmed with heroId -1, whereas the page's own weapon in the first run
        // went out with heroId 0.
        Assert.Contains("server <- Blacksmith.confirmStrengthen {\"heroId\":-1,\"myToolId\":631}", output);
        // The trailing newline keeps this slice from starting at the later tree of QH_UI/name.
        string strengthened = output.Substring(output.IndexOf("> tree " + S + "QH_UI\n"));
        Assert.Contains("name \"[00aeef]環首刀\"", strengthened);
        Assert.Contains("level \"Lv4\"", strengthened);
        Assert.Contains("name \"[00aeef]青釭劍\"", output.Substring(output.IndexOf("> tree " + S + "QH_UI/name")));
    }

    [Fact]
    public void EquipmentIsCastAndShortMaterialsLeadToTheirCity()
    {
        // On the cast page, eq1/weapon is clicked, DZ_UI opens the panel and yes_dz casts. The
        // second DZ_UI is dismissed with no_dz, which the asserts show opening city 2's stronghold
        // page.
        string output = GameRun.Run(Server, ToSmith + "click " + S + "Main_UI/ZZ_UI\nwait 2\ntree " + S + "ZZ_UI\nclick " + S + "ZZ_UI/eq1/weapon\nclick " + S + "ZZ_UI/DZ_UI\nwait 1\n"
            + "tree " + S + "DZ_UI\nclick " + S + "DZ_UI/bg/yes_dz\nwait 2\ntree " + S + "ZZ_UI/before\n"
            + "click " + S + "ZZ_UI/DZ_UI\nwait 1\nclick " + S + "DZ_UI/bg/no_dz\nwait 3\ntree UIManager/Duplicate/InnerCity/ChengName");
        Assert.Contains("server <- Blacksmith.castMetal {\"myToolId\":601,\"heroId\":0}", output);
        // Tapping the chosen weapon again keeps its price: nothing is cast before the panel's yes.
        Assert.DoesNotContain("confirmCastMetal", output.Substring(0, output.IndexOf("> click " + S + "DZ_UI/bg/yes_dz")));
        Assert.Contains("name \"[00aeef]青釭劍(藍)\"", output);
        Assert.Contains("name \"[dd23ff]倚天劍(紫)\"", output);
        Assert.Contains("level \"Lv[ff2222]5\"", output);
        Assert.Contains("num \"([ff2222]2[-]/5)\"", output);
        Assert.Contains("area \"[00CC00]鑄造後強化等級降低2級\"", output);
        Assert.Contains("cost \"50\"", output);
        Assert.Contains("server <- Blacksmith.confirmCastMetal {\"myToolId\":601,\"heroId\":0}", output);
        // Slicing from the before dump checks that the cast weapon and the jump to the city both
        // follow the confirm.
        string cast = output.Substring(output.IndexOf("> tree " + S + "ZZ_UI/before"));
        Assert.Contains("name \"[dd23ff]倚天劍(紫)\"", cast);
        Assert.Contains("server <- Dungeons.getStrongHoldPage {\"mainid\":2}", cast);
        Assert.Contains("ChengName \"樊城\"", cast);
    }

    [Fact]
    public void StrengtheningWithoutEnoughSilverIsRefused()
    {
        // gou is ticked before up_grade, so the request becomes oneKeyStrengthen.
        string output = GameRun.Run(GameRun.Over("nosilver"), ToSmith + "click " + S + "Main_UI/QH_UI\nwait 2\nclick " + S + "QH_UI/gou\n"
            + "click " + S + "QH_UI/up_grade\nwait 2\ntree " + S + "QH_UI/level\ntree UIManager/warm_object");
        Assert.Contains("server <- Blacksmith.oneKeyStrengthen {\"heroId\":0,\"myToolId\":601}", output);
        // The match starts at the toast's text, so its color markup prefix need not be spelled
        // out.
        Assert.Contains("銀兩不足，無法強化\"", output);
        // The level stays at Lv7 because a refusal comes back instead of a success.
        Assert.Contains("level \"Lv7\"", output);
        Assert.DoesNotContain("強化成功", output);
    }
}
