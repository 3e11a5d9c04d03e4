/*
 * Covers paying and VIP from the main city: recharge and first top-up calls printed as "device:"
 * lines, a channel-specific pay window, the VIP level window and its rise pop-up, the VIP shop and
 * the daily VIP login treasure. Gold stays at 880 wherever no payment is credited. Some tests
 * start from a changed login, either with a Splash message sent first or with a channel option
 * passed to GameRun.Run.
 */
using Xunit;

public class PayVipTests
{
    static readonly string Server = GameRun.Server;

    [Fact]
    public void RechargeAndFirstTopUpCallTheDeviceAndStayUnpaid()
    {
        // Guest session: pay and firstpay trigger the device pay calls, and the notice window is
        // opened between the first top-up's two buttons before confirm is clicked.
        string guest = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/pay\nclick UIManager/Main_UI/firstpay\nwait 1\n"
            + "click UIManager/FirstPay/right\nwait 1\nclick UIManager/Main_UI/notice\nwait 1\nclick UIManager/Notice/list/not\n"
            + "click UIManager/Notice/effect\nwait 1\nclick UIManager/FirstPay/confirm\nwait 1\ntree UIManager");
        Assert.Contains("device: velneviaPay(1001, 2001, 1)", guest);
        Assert.Contains("device: pay(1001, 2001, 1, 1000, Liu Bei, 205)", guest);
        // The last UIManager tree still holds a BindingPanel and the gold is unchanged, so nothing
        // was credited.
        Assert.Contains("BindingPanel", guest.Substring(guest.LastIndexOf("> tree UIManager")));
        Assert.Contains("gold \"880\"", guest.Substring(guest.LastIndexOf("> tree UIManager")));

        // A TwoFunFun account: the in-game pay window in that channel's currency, and the web pay page.
        string twoFunFun = GameRun.Run(Server, "wait 1\nsend Splash OnSdkGetLoginType 203\n" + GameRun.ToCity.Replace("click CreateUser/Visiterlogin\n",
            "click CreateUser/create\ninput CreateUser/Create2funfunPanel/account cy@example.com\ninput CreateUser/Create2funfunPanel/password secret3\n"
            + "input CreateUser/Create2funfunPanel/passwordsure secret3\nclick CreateUser/Create2funfunPanel/surecreate\n")
            + "click UIManager/Main_UI/pay\nwait 1\ntree UIManager/Pay\nclick UIManager/Pay/ok\nclick UIManager/Main_UI/firstpay\nwait 1\n"
            + "click UIManager/FirstPay/confirm\nwait 1\nclick UIManager/TwoFunFunRecharge/payway\nwait 1\nclick UIManager/TwoFunFunPay/ChooseGold\nwait 2\n"
            + "tree UIManager/Main_UI/money");
        // The run above swaps ToCity's guest-login click for account creation, after a Splash
        // message sets login type 203. If ToCity lacked that exact text, Replace would leave it
        // and the session would log in as a guest. In this login the pay window prices its first
        // box at 10 USD.
        Assert.Contains("box1\n    yes\n    text \"10USD$\"", twoFunFun);
        Assert.Contains("device: velneviaPay(1001, 2001, 1)", twoFunFun);
        // The order request carries the created account's email and the chosen index 1. The device
        // is then told to open the pay page, and gold stays at 880.
        Assert.Contains("/http/selsaren_payResponse_tw/SetTwoFunFun email=cy@example.com&sid=1&uid=0&method=4&index=1", twoFunFun);
        Assert.Contains("device: openURL(https://pay.example/twofunfun/order/5001)", twoFunFun);
        Assert.Contains("gold \"880\"", twoFunFun);
    }

    [Fact]
    public void EgamePayWindowChecksTheFirstTopUpBeforePaying()
    {
        // The egame build's own pay window: the chosen amount goes through the first top-up check; the first top-up
        // shows the two-choice window, a later one pays at once (the SMS tab by SMS).
        string output = GameRun.Run(Server, "wait 1\nsend Splash OnGetDeviceLanguageCodeComplete tw\nwait 3\nsend Splash OnSdkLoginSuccess ann,1700000000,sig1\nwait 3\n"
            + "click UIManager/ChooseServer/Confirm\nwait 3\nclick UIManager/Main_UI/pay\nwait 1\nclick UIManager/Pay/others_pay\nclick UIManager/Pay/listOthers/box2\n"
            + "click UIManager/Pay/ok\nwait 1\nclick UIManager/FirstPay/left\nwait 1\nclick UIManager/Main_UI/pay\nwait 1\nclick UIManager/Pay/listSms/box2\n"
            + "click UIManager/Pay/ok\nwait 1", "--channel egame");
        // Each fragment pins the order of events. First, the first top-up check is echoed, then
        // the click on the left choice, then the device pay for 50. Second, the SMS payment
        // follows the check at once, with no window in between.
        Assert.Contains("server <- ActivityOpen.checkFirstRecharge {}\n> wait 1\n> click UIManager/FirstPay/left\ndevice: pay(1001, 2001, 1, 50, )", output);
        Assert.Contains("server <- ActivityOpen.checkFirstRecharge {}\ndevice: paySms(1001, 2001, 1, 5, )", output);
    }

    [Fact]
    public void VipWindowShowsTheLevelsAndTheirPrivileges()
    {
        string output = GameRun.Run(Server, GameRun.ToCity + "click UIManager/Main_UI/Vip\nwait 2\ntree UIManager/Vip");
        Assert.Contains("server <- User.getUserVipPrivilegeInfo {}", output);
        // The rate 0.6 is 1200 of the 2000 needed for the next level.
        Assert.Contains("vip \"VIP3\"\n  recharge =0.6\n    Label \"1200/2000\"", output);
        // VIP1, below the current VIP3, prints an empty lock node, while VIP4 prints lock [].
        Assert.Contains("level \"VIP1\"\n      need \"累計儲值100元寶\"\n      privilege \"2項特權\n聊天稱號\n購買軍糧\"\n      lock\n", output);
        Assert.Contains("level \"VIP4\"\n      need \"累計儲值2000元寶\"\n      privilege \"2項特權\n12小時雲遊\n一鍵打孔\"\n      lock []", output);

        // A reply raising the VIP level shows the rise window, which closes, and the session goes on.
        string rise = GameRun.Run(GameRun.Over("viprise"), GameRun.ToCity + "click UIManager/Main_UI/Vip\nwait 2\ntree UIManager/Becomevip\n"
            + "click UIManager/Becomevip/close\nwait 1\ntree UIManager/Becomevip\nclick UIManager/Vip/close\nwait 2");
        Assert.Contains("> tree UIManager/Becomevip\nBecomevip\n  close\n", rise);
        // The close click is followed at once by a mainData request, on the next line of output.
        Assert.Contains("error: no object UIManager/Becomevip\n> click UIManager/Vip/close\nserver <- User.mainData {}", rise);
    }

    const string ToShop = GameRun.ToCity + "click UIManager/Main_UI/tool/tool_h/treasure\nwait 2\nclick UIManager/XB_UI/click_htsy\nwait 2\n";

    [Fact]
    public void VipShopListsItsItemsAndBuysOne()
    {
        string output = GameRun.Run(Server, ToShop + "tree UIManager/VipShop_UI\nclick UIManager/VipShop_UI/item_0\nwait 2\ntree UIManager/VipShop_UI/gold\ntree UIManager/warm_object");
        Assert.Contains("server <- VipShop.getShopItems {\"page\":1}", output);
        Assert.Contains("item_0\n    icon [icon_1001]\n    name \"金創藥\"\n    price \"60\"\n  item_1\n    icon [icon_2003]\n    name \"鐵礦石\"\n    price \"1500\"", output);
        Assert.Contains("server <- VipShop.buyShopItem {\"id\":11,\"count\":1}", output);
        // 820 is 880 less the 60 gold price of item_0.
        Assert.Contains("gold \"820\"", output);
        Assert.Contains("\"[00CC00]購買成功\"", output);
    }

    [Fact]
    public void VipShopItemAboveTheGoldOnlyWarns()
    {
        // item_1 costs 1500, more than the gold held, so only the warning appears and no purchase
        // is sent.
        string output = GameRun.Run(Server, ToShop + "click UIManager/VipShop_UI/item_1\nwait 1\ntree UIManager/warm_object");
        Assert.Contains("\"[ff2222]元寶不足\"", output);
        Assert.DoesNotContain("VipShop.buyShopItem", output);
    }

    [Fact]
    public void VipLoginTreasureOpensOnceAndIsTaken()
    {
        string output = GameRun.Run(GameRun.Over("viplogin"), GameRun.ToCity + "tree UIManager/VipLogin_UI\nclick UIManager/VipLogin_UI/btn_viplogin_get\nwait 2\n"
            + "tree UIManager/Main_UI\nclick UIManager/VipLogin_UI/close\nclick UIManager/Main_UI/Vip\nwait 2\nclick UIManager/Vip/close\nwait 2");
        Assert.Contains("server <- User.getVipLoginTreasureInfo {}", output);
        Assert.Contains("info \"VIP3每日登入寶箱：元寶x200\"", output);
        Assert.Contains("server <- User.getVipLoginTreasureReward {}", output);
        // The 200 gold reward raises 880 to 1,080, and the Main_UI tree then holds a vip_money
        // node with no content.
        Assert.Contains("gold \"1,080\"", output);
        Assert.Contains("\n  vip_money\n", output);
        // Splitting on the request text and skipping the leading piece leaves one piece per
        // occurrence. Single requires exactly one, so reopening and closing the VIP window does
        // not ask for the treasure info again.
        Assert.Single(output.Split("server <- User.getVipLoginTreasureInfo").Skip(1));
    }
}
