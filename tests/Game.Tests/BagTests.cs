/*
 * Exercises the bag window: switching tabs, compounding a material, using and selling a tool, and
 * compounding a hero and then a mount. Each step is checked through its Tool request, the redrawn
 * list and the toasts. A second test types out-of-range sell counts and checks that no sale
 * request goes out.
 */
using Xunit;

public class BagTests
{
    static readonly string Server = GameRun.Server;
    // From the README start to the main city, then the HUD's bag button (the bag opens with no tab chosen;
    // Tool.getList answers the tabs in the order clicked below).
    const string ToBag = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/bag\nwait 2\n";
    /// <summary>
    /// Page is the list's first page. Sell is the sell dialog's panel, whose Left, Yes, Coin and
    /// Count children the scripts address.
    /// </summary>
    const string Bag = "UIManager/Bag/", Page = Bag + "List/Pages/Page_1", Sell = Bag + "SellConfirmDlg/Panel/";

    [Fact]
    public void TabsListItemsThatAreUsedSoldAndCompounded()
    {
        // The tabs are clicked in the order Equip, Material, Jewl, Tool, which the asserts match
        // to Tool.getList types 2, 3, 4 and 1. item_3 is picked twice: after the hero compound,
        // the second Compound_Btn on that slot sends comppoundRelayMount for tool 13 instead of
        // the hero recipe for tool 12.
        string output = GameRun.Run(Server, ToBag + "click " + Bag + "Switch_Btn_Equip\nwait 1\ntree " + Bag + "Name\n"
            + "click " + Bag + "Switch_Btn_Material\nwait 1\nclick " + Bag + "Compound_Btn\nwait 1\ntree " + Bag + "CompoundConfirmDlg\n"
            + "click " + Bag + "CompoundConfirmDlg/Panel/ConfirmCompound\nwait 1\ntree " + Page + "\n"
            + "click " + Bag + "Switch_Btn_Jewl\nwait 1\ntree " + Page + "\nclick " + Bag + "Switch_Btn_Tool\nwait 1\n"
            + "click " + Bag + "Use_Btn\nwait 1\nclick " + Bag + "Sell_Btn\nwait 1\n"
            + "click " + Sell + "Left\nclick " + Sell + "Left\nclick " + Sell + "Left\ntree " + Sell + "Coin\n"
            + "click " + Sell + "Yes\nwait 1\ntree " + Page + "/item_1\n"
            + "click " + Page + "/item_3\nclick " + Bag + "Compound_Btn\nwait 1\ntree " + Bag + "CompoundHeroP\n"
            + "click " + Bag + "CompoundHeroP/heroCompound\nwait 2\nclick " + Page + "/item_3\nclick " + Bag + "Compound_Btn\nwait 2\n"
            + "tree UIManager/warm_object");
        Assert.Contains("server <- Tool.getList {\"type\":2}", output);
        Assert.Contains("Name \"[FF5A00]七星寶刀 [000000](Lv10 )\"", output);
        Assert.Contains("server <- Tool.getList {\"type\":3}", output);
        Assert.Contains("server <- Tool.getCompoundInfo {\"myToolId\":21}", output);
        Assert.Contains("Target \"[00aeef]百煉精鋼\"", output);
        Assert.Contains("TargetCount \"2個\"", output);
        // The confirm sends count 2, the same TargetCount the info dialog showed.
        Assert.Contains("server <- Tool.compoundTool {\"myToolId\":21,\"count\":2}", output);
        Assert.Contains("icon [icon_2004]\n    count \"3\"", output);
        Assert.Contains("server <- Tool.getList {\"type\":4}", output);
        Assert.Contains("icon [icon_3002]\n    count \"2\"", output);
        Assert.Contains("server <- Tool.getList {\"type\":1}", output);
        Assert.Contains("server <- Tool.useTool {\"myToolId\":11,\"useCount\":1,\"oneKey\":false}", output);
        // After three Left clicks the dialog prices the sale at 200, and Yes then sells 2 of tool
        // 11.
        Assert.Contains("Coin \"200\"", output);
        Assert.Contains("server <- Tool.sell {\"myToolId\":11,\"count\":2}", output);
        Assert.Contains("item_1\n  icon [icon_1001]\n  count \"3\"", output);
        // Request names are matched literally, spelling included.
        Assert.Contains("server <- Tool.getComppoundHeroCipe {\"myToolId\":12}", output);
        Assert.Contains("Name \"[dd23ff]關羽\"", output);
        Assert.Contains("server <- Tool.comppoundHeroCipe {\"myToolId\":12}", output);
        Assert.Contains("server <- Tool.comppoundRelayMount {\"myToolId\":13}", output);
        // The four toasts are read from the final warm_object dump.
        Assert.Contains("\"[00CC00]兵力回復 500\"", output);
        Assert.Contains("\"[00CC00]獲得銅錢200\"", output);
        Assert.Contains("\"[00CC00]成功合成武將[dd23ff]關羽！\"", output);
        Assert.Contains("\"[00CC00]成功合成坐騎冰狼！\"", output);
    }

    [Fact]
    public void SellCountOfNoneOrAboveTheStackIsRefused()
    {
        // The stack is 12 ore; NGUI's input sends OnSubmit when the typed count is entered.
        string output = GameRun.Run(Server, ToBag + "click " + Bag + "Switch_Btn_Equip\nwait 1\nclick " + Bag + "Switch_Btn_Material\nwait 1\n"
            + "click " + Bag + "Sell_Btn\nwait 1\ninput " + Sell + "Count 0\nsend " + Sell + "Count OnSubmit\ntree " + Sell + "Count\n"
            + "input " + Sell + "Count 13\nclick " + Sell + "Yes\nwait 1\ntree " + Bag + "SellConfirmDlg");
        // Submitting 0 leaves both the field and its label at the full stack of 12.
        Assert.Contains("Count <12>\n  Label \"12\"", output);
        Assert.Contains("Label \"出售數量有誤\"", output);
        // The Yes after typing 13 must be refused on the client, so no sell request may appear.
        Assert.DoesNotContain("Tool.sell", output);
    }
}
