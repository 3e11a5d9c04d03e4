/*
 * Checks the relay screens (caravans and receiving friends, the smart-earn market and the mount
 * tab) by running scripted sessions through GameRun. Each success test asserts the requests sent
 * and the trees dumped after them. Each refusal test asserts the hint shown in warm_object and
 * that the matching request never reached the server.
 */
using Xunit;

public class RelayTests
{
    /// <summary>
    /// Shared copy of GameRun.Server for tests that need no special server data.
    /// </summary>
    static readonly string Server = GameRun.Server;
    // From the README start to the main city.
    const string Caravans = "UIManager/YZ/Shangdui_UI/List/";
    /// <summary>
    /// Path prefixes for the smart-earn window and the mount tab, joined with child paths in the
    /// scripts.
    /// </summary>
    const string Earn = "UIManager/YZ/EasyEarn_UI/";
    const string Ride = "UIManager/YZ/Ride_UI/";

    [Fact]
    public void CaravansAreRecruitedSentAndRewardedAndAFriendIsReceived()
    {
        // Recruits caravan 1, sends it, collects caravan 3's reward, then switches tabs and
        // receives friend 201.
        string output = GameRun.Run(Server, GameRun.ToCity + "tap relay\nwait 2\ntree UIManager/YZ\nclick " + Caravans + "1/Recruit\nwait 1\nclick " + Caravans
            + "1/Send\nwait 1\nclick " + Caravans + "3/GetReward\nwait 1\ntree UIManager/YZ\nclick UIManager/YZ/Tab/Jiedai_UI\nwait 1\n"
            + "click UIManager/YZ/Jiedai_UI/List/201/Receive\nwait 1\ntree UIManager/YZ/Jiedai_UI\ntree UIManager/warm_object").Replace("\r", "");
        Assert.Contains("server <- Relay.showCaravan {}", output);
        Assert.Contains("leftCount \"今日還可派出2次\"", output);
        Assert.Contains("name \"青銅商隊\"\n        reward \"獎勵銀兩3000\"\n        state \"待命中\"", output);
        Assert.Contains("state \"在途中：還需30分鐘\"", output);
        Assert.Contains("server <- Relay.recruitCaravan {\"id\":1}", output);
        Assert.Contains("server <- Relay.sendCaravan {\"id\":1}", output);
        Assert.Contains("server <- Relay.getRewards {\"id\":3}", output);
        // LastIndexOf picks the second dump of the relay window, so these checks see the state
        // after recruiting, sending and collecting.
        string after = output.Substring(output.LastIndexOf("> tree UIManager/YZ\n"));
        Assert.Contains("assets \"61,000\"", after);
        Assert.Contains("name \"白銀商隊\"\n        reward \"獎勵銀兩6000\"\n        state \"在途中：還需59分鐘\"", after);
        Assert.Contains("server <- Relay.showReceiveFriend {}", after);
        Assert.Contains("server <- Relay.receiveFriend {\"friendId\":201}", after);
        // Once friend 201 is received it drops out, so the list starts at 202 under a count of 2.
        Assert.Contains("leftCount \"今日還可接待2次\"\n  List\n    202\n      name \"黃忠\"", after);
        Assert.Contains("\"[00CC00]商隊歸來：獲得銀兩9000\"", after);
        Assert.Contains("\"[00CC00]接待了趙雲的商隊\"", after);
    }

    [Fact]
    public void NoCaravanLeftToSendAndTooLittleGoldToRecruit()
    {
        // Send and Recruit are clicked back to back with no request sent for either, so one wait
        // is enough for both hints to show.
        string output = GameRun.Run(GameRun.Over("relay-none"), GameRun.ToCity + "tap relay\nwait 2\nclick " + Caravans + "1/Send\nclick " + Caravans
            + "1/Recruit\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]今日已無商隊可派出\"", output);
        Assert.Contains("\"[ff2222]元寶不足\"", output);
        Assert.DoesNotContain("server <- Relay.sendCaravan", output);
        Assert.DoesNotContain("server <- Relay.recruitCaravan", output);
    }

    [Fact]
    public void SmartEarnTradesBidsAndTakesBack()
    {
        // Buys item 12, sells item 11, bids 5600 and takes back coin and goods. It then pushes a
        // market price (type 1), a bid list (type 4) and the end of bidding (type 7).
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/3\nwait 2\ntree UIManager/YZ/EasyEarn_UI\nclick " + Earn
            + "List/12/Buy\nwait 1\nclick " + Earn + "List/11/Sell\nwait 1\ninput " + Earn + "EasyEarnIng_UI/price 5600\nclick " + Earn
            + "EasyEarnIng_UI/Bid\nwait 1\nclick " + Earn + "GetBackCoin\nwait 1\nclick " + Earn + "GetBackGoods\nwait 1\n"
            + "push notifyRequest {\"smartEarn\":{\"type\":1,\"marketPrice\":5800}}\n"
            + "push notifyRequest {\"smartEarn\":{\"type\":4,\"list\":[{\"name\":\"曹操\",\"price\":5900},{\"name\":\"Liu Bei\",\"price\":5600}]}}\n"
            + "wait 1\ntree UIManager/YZ/EasyEarn_UI\npush notifyRequest {\"smartEarn\":{\"type\":7,\"msg\":\"競拍結束\"}}\nwait 2\n"
            + "tree UIManager/YZ/EasyEarn_UI\ntree UIManager/warm_object").Replace("\r", "");
        Assert.Contains("server <- Relay.getSmartEarnPage {}", output);
        Assert.Contains("server <- Relay.smartEarnGetBidInfo {}", output);
        Assert.Contains("name \"茶葉\"\n      price \"800\"\n      count \"持有0\"", output);
        Assert.Contains("marketPrice \"5200\"\n    bidPrice \"5000\"\n    leaveCount \"4\"", output);
        // Bid rows print the bidder's name, two spaces, then the price.
        Assert.Contains("2 \"孫權  5300\"", output);
        Assert.Contains("server <- Relay.smartEarnBuy {\"id\":12}", output);
        Assert.Contains("server <- Relay.smartEarnSell {\"id\":11}", output);
        Assert.Contains("server <- Relay.smartEarnBid {\"price\":5600}", output);
        Assert.Contains("server <- Relay.smartEarnGetBackCoin {}", output);
        Assert.Contains("server <- Relay.smartEarnGetBackGoods {}", output);
        // The search starts at the first push, so the dump found is the one after the type 1 and
        // type 4 messages.
        string pushed = output.Substring(output.IndexOf("> tree UIManager/YZ/EasyEarn_UI", output.IndexOf("push notifyRequest")));
        Assert.Contains("count \"持有5\"", pushed);
        Assert.Contains("count \"持有1\"", pushed);
        Assert.Contains("GetBackCoin (inactive)", pushed);
        // The type 1 push's 5800 shows as the market price, next to a bid price of 5600.
        Assert.Contains("marketPrice \"5800\"\n    bidPrice \"5600\"", pushed);
        // The two pushed bids replace the earlier rows, and row 3, which has no bid, is set to
        // empty text.
        Assert.Contains("1 \"曹操  5900\"\n      2 \"Liu Bei  5600\"\n      3 \"\"", pushed);
        // After the type 7 end message the page is requested again, and the bidding panel is gone
        // from the dump.
        string ended = output.Substring(output.IndexOf("競拍結束"));
        Assert.Contains("server <- Relay.getSmartEarnPage {}", ended);
        Assert.Contains("price \"1350\"", ended);
        Assert.DoesNotContain("EasyEarnIng_UI", ended);
        Assert.Contains("\"[00CC00]取回銀兩4500\"", ended);
        Assert.Contains("\"[00CC00]取回蜀錦\"", ended);
    }

    [Fact]
    public void NothingToSellAndNoBid()
    {
        // Selling item 12 and bidding with no price typed are both refused with hints, and one
        // wait covers both.
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/activity_List/3\nwait 2\nclick " + Earn + "List/12/Sell\nclick " + Earn
            + "EasyEarnIng_UI/Bid\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]沒有可出售的商品\"", output);
        Assert.Contains("\"[ff2222]請輸入出價\"", output);
        Assert.DoesNotContain("server <- Relay.smartEarnSell", output);
        Assert.DoesNotContain("server <- Relay.smartEarnBid", output);
    }

    [Fact]
    public void MountTalentsRiseAndItsLookChanges()
    {
        // Adds a point to talent 2 and dumps the info at 0.2 s and again after 2 s. Then it adds
        // to talent 3 through the gold prompt and picks RideShowItem_1 as the new look.
        string output = GameRun.Run(Server, GameRun.ToCity + "tap relay\nwait 2\nclick UIManager/YZ/Tab/Ride_UI\nwait 2\ntree " + Ride + "talentList/TalentItem_1\n"
            + "click " + Ride + "talentList/TalentItem_2\nclick " + Ride + "Add\nwait 0.2\ntree " + Ride + "info\nwait 2\ntree " + Ride + "info\n"
            + "click " + Ride + "talentList/TalentItem_3\nclick " + Ride + "Add\nwait 0.5\ntree " + Ride + "GoldUseTips\nclick " + Ride
            + "GoldUseTips/Yes\nwait 2\ntree " + Ride + "info\nclick " + Ride + "Shape\nwait 1\nclick " + Ride + "RideChooseDialog/List/RideShowItem_1\n"
            + "click " + Ride + "RideChooseDialog/Confirm\nwait 1\ntree " + Ride + "RideChooseDialog\ntree " + Ride + "info").Replace("\r", "");
        Assert.Contains("server <- Relay.getMountInfo {}", output);
        Assert.Contains("level \"等級[00CC00]4\"\n    value \"[000000]氣血+120\"", output);
        Assert.Contains("current \"[dd23ff]煉妖石5/2\"", output);
        Assert.Contains("server <- Relay.upgradeMount {\"type\":\"attack\"}", output);
        // The point flies to its stat first; the stat shows the reply's value when it lands.
        string flying = output.Substring(output.IndexOf("> tree " + Ride + "info"));
        Assert.Contains("attack \"[00aeef]+35\"", flying);
        // The next "> wait 2" after the first info dump is the pause before the second one, which
        // shows the reply's +40 in place of the earlier +35.
        Assert.Contains("attack \"[00aeef]+40\"", flying.Substring(flying.IndexOf("> wait 2")));
        Assert.Contains("Gold \"120\"", output);
        // Talent 3's Add opens GoldUseTips, which quotes a gold price per stone; pressing its Yes
        // then sends the defense upgrade.
        Assert.Contains("Text \"煉妖石不足：每顆[ff2222]20元寶\"", output);
        Assert.Contains("server <- Relay.upgradeMount {\"type\":\"defense\"}", output);
        Assert.Contains("name \"[dd23ff]灰狼  Lv4\"", output);
        Assert.Contains("defense \"[00aeef]+25\"", output);
        Assert.Contains("server <- Relay.getMountShape {}", output);
        // An owned look shows its image and the time left; a locked one shows the unknown image
        // and its level requirement.
        Assert.Contains("name \"[ff3380]光狼\"\n      show [wolf_01]\n      msg \"[ff2222]剩餘2小時\"", output);
        Assert.Contains("show [wolf_unknown]\n      msg \"[ff2222]坐騎10級開放\"", output);
        // Clicking RideShowItem_1 sends shapeId 2, and the mount keeps Lv4 under the new name.
        Assert.Contains("server <- Relay.changeMountShape {\"shapeId\":2}", output);
        Assert.Contains("name \"[dd23ff]光狼  Lv4\"", output);
    }

    [Fact]
    public void ALookIsChosenBeforeItIsWorn()
    {
        // Confirm is pressed with no look selected, so only the hint appears.
        string output = GameRun.Run(Server, GameRun.ToCity + "tap relay\nwait 2\nclick UIManager/YZ/Tab/Ride_UI\nwait 2\nclick " + Ride + "Shape\nwait 1\n"
            + "click " + Ride + "RideChooseDialog/Confirm\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]請先選擇坐騎外形\"", output);
        Assert.DoesNotContain("server <- Relay.changeMountShape", output);
    }
}
