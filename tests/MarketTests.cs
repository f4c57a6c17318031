// 市场（J29-J31）：4P 决策、市场订单、营销大赛，经由 player 与游戏自己的代码；每个测试用自己的服务器替身（销量按局按年累计）。
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so each test gets its own server from the field
/// below. Dispose stops that server afterwards, even when an assertion has failed, so sales
/// recorded on one server never reach another test.
/// </summary>
public class MarketTests : IDisposable
{
    readonly GameServer.Server server = GameServer.Server.Start(0);
    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Points the game at this test's server, so every request the scene makes lands on the server
    /// the assertions read.
    /// </summary>
    Player Start(string scene) { return GameRun.Start(scene, server.BaseUrl); }

    /// <summary>Runs the game until the text under path contains what is expected (or the time is up); returns the text.</summary>
    static string WaitForText(Player p, string path, string expected, int seconds = 60)
    {
        // The condition is checked before each one-second wait, so text already present costs
        // nothing. After the limit it returns whatever is there and lets the caller's Assert show
        // the actual text; with seconds = 5 there are at most 5 waits.
        for (int i = 0; i < seconds && !GameRun.Text(path).Contains(expected); i++) p.Wait(1);
        return GameRun.Text(path);
    }

    /// <summary>
    /// Returns the name of the first child under the anchor, which is the bag standing on it. Bags
    /// are named by their bid uid, so callers build paths from this name.
    /// </summary>
    static string BagOn(string anchor) { return GameObject.Find("Canvas/Image/Anchorlist/" + anchor).transform.GetChild(0).name; }

    /// <summary>Whether the bid's bag stands on the stall.</summary>
    static bool OnStall(string anchor, string biduid)
    {
        // Enumerating a Transform visits its direct children only, so a match must be a bag placed
        // right under the anchor.
        foreach (Transform t in GameObject.Find("Canvas/Image/Anchorlist/" + anchor).transform) if (t.name == biduid) return true;
        return false;
    }

    /// <summary>Runs the game until the bid's bag stands on the stall.</summary>
    static void WaitForBag(Player p, string anchor, string biduid)
    {
        // Gives the bag up to 20 one-second waits to appear, then asserts, so a missing bag fails
        // with its uid and anchor in the message.
        for (int i = 0; i < 20 && !OnStall(anchor, biduid); i++) p.Wait(1);
        Assert.True(OnStall(anchor, biduid), biduid + " on " + anchor);
    }

    [Fact]
    public void J29_4PDecisionIsSentAndShownUnderItsCode()
    {
        Player p = Start("Startup");
        DB.Set_Session("gameuid", "10000000-0000-0000-0000-000000000001");   // 星海科技（start.json），首页要认得这一局
        p.Execute("scene ProvinceFast");
        p.Execute("click Canvas/Btn_4P Menu.Menu_Sales4P");            // 4P 部门：同样的面板，没有大赛
        Assert.Equal("Dept_4P", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        p.Execute("click Canvas/Button_4P Province.ShowDec");
        // 广告（第3页）：送出决策单上的金额
        p.Execute("click Canvas/DecOption/Tab3/left/Decision1 Dept4P.RefClick DM");
        p.Execute("click Canvas/DecOption/Tab3/right/DecVouch1/Button_ok Dept4P.DecClick DM");
        p.Wait(1);
        Assert.Equal("5000", GameRun.Session("DM"));
        Assert.Equal("5,000", GameRun.Text("Canvas/DecOption/Tab3/right/DecVouch1/Image_blackboard/Label_value/Text_value"));
        // 10,000,000 − 5,000 = 9,995,000: the amount comes off the balance as soon as the decision
        // is sent.
        Assert.Equal("9,995,000", GameRun.Text("Canvas/DecOption/Tab3/right/DecVouch1/Image_blackboard/Image_money/Text_moneybalance"));
        // 渠道（第2页）：开一个渠道送 1，不是决策单上的 20,000；付的是决策单上的 20,000
        p.Execute("click Canvas/DecOption/Tab2/left/Decision1 Dept4P.RefClick EShop");
        p.Execute("click Canvas/DecOption/Tab2/right/DecVouch1/Button_ok Dept4P.DecClick EShop");
        p.Wait(1);
        Assert.Equal("1", GameRun.Session("EShop"));
        // The channel's 20,000 is taken from the balance the advertising step left: 9,995,000 −
        // 20,000 = 9,975,000. This value therefore depends on the steps above running first.
        Assert.Equal("9,975,000", GameRun.Text("Canvas/DecOption/Tab2/right/DecVouch1/Image_blackboard/Image_money/Text_moneybalance"));
        p.Execute("click Canvas/DecOption/Button_close Dept4P.HideDec");
        Assert.False(GameObject.Find("Canvas").GetComponent<Province>().pause);
        Assert.StartsWith("商机增加", Tips.QueueList["恭喜！"]);                    // 提示排在队列里
        // 竞争力与商誉（决策单各行之和：传单 1/1，网店 3/1）在市场与首页
        foreach (string scene in new[] { "Market", "Home" })
        {
            p.Execute("scene " + scene);
            p.Wait(1);
            // Each scene is loaded anew and must show the same totals, so the values come from the
            // game's state rather than from the panel that changed them.
            Assert.Equal("4", GameRun.Text("Canvas/Top/Resource/Button_power/Text"));
            Assert.Equal("2", GameRun.Text("Canvas/Top/Resource/Button_goodwill/Text"));
        }
    }

    [Fact]
    public void J29_ClosingThePanelRightAfterOkStillFinishesTheDecision()
    {
        Player p = Start("Startup");
        DB.Set_Session("gameuid", "10000000-0000-0000-0000-000000000001");
        p.Execute("scene ProvinceFast");
        p.Execute("click Canvas/Btn_4P Menu.Menu_Sales4P");
        p.Execute("click Canvas/Button_4P Province.ShowDec");
        p.Execute("click Canvas/DecOption/Tab3/left/Decision1 Dept4P.RefClick DM");
        p.Click("Canvas/DecOption/Tab3/right/DecVouch1/Button_ok Dept4P.DecClick DM");   // the answers come after the close is clicked
        // HideDec runs before any answer to DecClick has arrived; the wait below lets the answers
        // land after the panel is gone.
        p.Execute("click Canvas/DecOption/Button_close Dept4P.HideDec");
        p.Wait(1);
        Assert.Equal(new[] { "0,0,0", "" }, new[] { GameRun.Session("CG_DM"), GameRun.Session("LastSetClick") });   // sent, read back, refreshed: done
    }

    [Fact]
    public void J30_MarketOrderAcceptedAbandonedAndYearClosed()
    {
        // Writes the other company's year-1 sales straight to this test's server before the scene
        // starts, so the leader list is built with them already in place. Wait blocks until the
        // server has answered.
        new System.Net.Http.HttpClient().GetStringAsync(server.BaseUrl + "/Api/Set_Sales1.ashx?gameuid=10000000-0000-0000-0000-000000000002"
            + "&iyear=1&value=30,30,500,15000,0").Wait();                         // 蓝海贸易 leads product 1 (not 2 or 3)
        Player p = Start("Market");
        p.Wait(1);
        Assert.Equal("最大产能：100", GameRun.Text("Canvas/Label_maxmake"));
        // Lines in the label are separated by \r\n, so the expected text must use the same
        // separator.
        Assert.Equal("领先者：\r\n蓝海贸易\r\n星海科技", GameRun.Text("Canvas/Label_queue"));   // product 1's leaders
        string bag = "Canvas/Image/Anchorlist/Anchor1/" + BagOn("Anchor1");
        Assert.Equal("P1:40", GameRun.Text(bag + "/Button_MakeMoney/Text"));
        p.Execute("click " + bag + "/Button_MakeMoney Sales.ClickGoldbag");
        p.Execute("click " + bag + "/Button_MakeMoney/Button_View Sales.PurchaseBids");
        Assert.Equal("12000", GameRun.Text("Canvas/Image_ViewBids/SalesOrder/Text_currency"));   // 60% of 40*500
        p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_ok Sales.AcceptBids");
        p.Wait(1);
        Assert.Equal("40", GameRun.Session("Sales1"));
        // The 12,000 paid now is added to the starting 10,000,000, giving 10,012,000.
        Assert.Equal("10,012,000", GameRun.Text("Canvas/Top/Resource/Button_money/Text_money"));
        // Sales are shown against the maximum capacity of 100 read above: 40 of 100 taken so far.
        Assert.Equal("40/100", GameRun.Text("Canvas/Image_process/Text_Sum"));
        Assert.Equal(0, GameObject.Find("Canvas/Image/Anchorlist/Anchor1").transform.childCount);
        // 放弃：订单从摊位上拿走
        bag = "Canvas/Image/Anchorlist/Anchor2/" + BagOn("Anchor2");
        p.Execute("click " + bag + "/Button_MakeMoney Sales.ClickGoldbag");
        p.Execute("click " + bag + "/Button_MakeMoney/Button_View Sales.PurchaseBids");
        p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_abandon Sales.AbandonBids");
        Assert.Equal(0, GameObject.Find("Canvas/Image/Anchorlist/Anchor2").transform.childCount);
        // 接单：钱袋订单框（预制里的文字）上 40 件、单价 0，金额为 0：余额不变，销售照样记下
        bag = "Canvas/Image/Anchorlist/Anchor3/" + BagOn("Anchor3") + "/Button_MakeMoney/OrderBackground/SalesOrder";
        // AcceptOrder is fed through the order box's own texts, so the test writes the quantity
        // and price into them before clicking. 40 × 0 = 0 leaves the balance at 10,012,000 while
        // Sales1 rises from 40 to 80.
        GameObject.Find(bag + "/Text_qty").GetComponent<UnityEngine.UI.Text>().text = "40";
        GameObject.Find(bag + "/Text_pric").GetComponent<UnityEngine.UI.Text>().text = "0";
        p.Execute("click " + bag + "/Button_ok Sales.AcceptOrder");
        p.Wait(1);
        Assert.Equal("10,012,000", GameRun.Text("Canvas/Top/Resource/Button_money/Text_money"));
        Assert.Equal("80", GameRun.Session("Sales1"));
        // 退出：有销量时年度结账，进入下一年
        p.Execute("click Canvas/Button_quit Marketing.QuitAndSave");
        // QuitAndSave stays in Market, so the year change is read from the session, not from a
        // scene switch.
        Assert.Equal("2", GameRun.Session("GateYear"));
        Assert.Equal("Market", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J31_RightAnswerWinsTheOrderWrongAnswerLosesIt()
    {
        Player p = Start("ProvinceFast");
        // Only B-102 is waited for; the lines below read B-101 straight away, so they rely on it
        // standing on Anchor1 by then.
        WaitForBag(p, "Anchor2", "B-102");
        Assert.Equal("P1:40", GameRun.Text("Canvas/Image/Anchorlist/Anchor1/B-101/Button_MakeMoney/Text"));
        p.Execute("click Canvas/Image/Anchorlist/Anchor1/B-101/Button_MakeMoney Province.PurchaseBids");
        // The quantity text shows the amount and its factors: 500 × 40 = 20000.
        Assert.Equal("20000(500*40)", GameRun.Text("Canvas/Image_ViewBids/SalesOrder/Text_qty"));
        p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_A Province.Click_A");   // 会 = 对
        // A right answer records the 40 items and removes the bag.
        Assert.Equal("40", GameRun.Session("Sales1"));
        Assert.False(OnStall("Anchor1", "B-101"));
        Assert.Equal("回答正确，获得收入20000元", Message.GetMsg("AnswerOK"));   // the bar shows it in its turn (Province drops it after 3 s)
        p.Execute("click Canvas/Image/Anchorlist/Anchor2/B-102/Button_MakeMoney Province.PurchaseBids");
        p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_A Province.Click_A");   // 是 = 错
        // A wrong answer leaves Sales1 at the 40 from the first order, yet the bag is removed all
        // the same.
        Assert.Equal("40", GameRun.Session("Sales1"));
        Assert.False(OnStall("Anchor2", "B-102"));
        Assert.Equal("回答错误，你丢单了", Message.GetMsg("AnswerError"));
    }

    [Fact]
    public void J31_UnpricedProductIsRefusedAndNotCounted()
    {
        Player p = Start("ProvinceFast");
        // Switches the province view to product 2, whose bag B-201 carries 30 items.
        p.Execute("click Canvas/Top/Button_P2 Menu.Menu_ProvinceF P2");
        WaitForBag(p, "Anchor1", "B-201");
        Assert.Equal("P2:30", GameRun.Text("Canvas/Image/Anchorlist/Anchor1/B-201/Button_MakeMoney/Text"));
        p.Execute("click Canvas/Image/Anchorlist/Anchor1/B-201/Button_MakeMoney Province.PurchaseBids");
        Assert.Equal("(0*30)", GameRun.Text("Canvas/Image_ViewBids/SalesOrder/Text_qty"));    // 产品2的价格，不是产品1的
        p.Click("Canvas/Image_ViewBids/SalesOrder/Button_A Province.Click_A");
        // With a price of 0 the order is refused: the message asks for pricing, Sales2 stays 0 and
        // the 30 items are not counted under Sales.
        Assert.Equal("单价为0，请进入市场部进行定价！", GameRun.Text("Canvas/Message/Text"));
        Assert.Equal("0", GameRun.Session("Sales2"));
        Assert.NotEqual("30", GameRun.Session("Sales"));
        // 产品1也定价为 0（市场部）：价格全为 0 时大赛每秒向服务器刷新余额与商誉，顶栏显示服务器答的商誉（DM 加 1）
        Config.LoadDeptPolicy("MR");
        p.Execute("scene Dept_mr");
        p.Execute("click Canvas/Tab3/left/Decision4/Image_designframe/button_decision DepartmentController.RefClick Price1");
        p.Execute("type Canvas/Tab3/right/DecVouch4/InputField 0");
        p.Execute("click Canvas/Tab3/right/DecVouch4/Button_ok DepartmentController.SetPrice1");
        p.Execute("scene ProvinceFast");
        p.Execute("click Canvas/Button_4P Province.ShowDec");
        p.Execute("click Canvas/DecOption/Tab3/left/Decision1 Dept4P.RefClick DM");
        p.Execute("click Canvas/DecOption/Tab3/right/DecVouch1/Button_ok Dept4P.DecClick DM");
        p.Execute("click Canvas/DecOption/Button_close Dept4P.HideDec");
        // The goodwill comes from the server's answer rather than from the panel, so it may take
        // up to five of the once-a-second refreshes to appear.
        Assert.Equal("1", WaitForText(p, "Canvas/Top/Resource/Button_goodwill/Text", "1", 5));
        Assert.Equal("0", GameRun.Session("Price1"));
    }

    [Fact]
    public void J31_SalesReachingTheLimitShowTheVictory()
    {
        Player p = Start("ProvinceFast");
        // Only B-103 is waited for before the loop; B-101 is clicked without waiting.
        WaitForBag(p, "Anchor3", "B-103");
        foreach (string bag in new[] { "Anchor1/B-101", "Anchor3/B-103" })
        {
            p.Execute("click Canvas/Image/Anchorlist/" + bag + "/Button_MakeMoney Province.PurchaseBids");
            p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_A Province.Click_A");
        }
        Assert.Equal("100/100", GameRun.Text("Canvas/Image_process/Text_Sum"));
        WaitForBag(p, "Anchor2", "B-102");                               // 40 more than the 100 made: no OK
        p.Execute("click Canvas/Image/Anchorlist/Anchor2/B-102/Button_MakeMoney Province.PurchaseBids");
        // GameObject.Find returns only active objects, so a hidden OK button and a missing one
        // both give null here.
        Assert.Null(GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok"));
        Assert.NotNull(GameObject.Find("Canvas/Image_best"));          // ≥ 80%：胜利画面
        Assert.Null(GameObject.Find("Canvas/Image_gameover"));
        // Gives the countdown up to three one-second steps to reach 0秒 after the win.
        Assert.Equal("0秒", WaitForText(p, "Canvas/Image/Text_Leftsecond", "0秒", 3));  // 倒计时停在结束时
    }
}
