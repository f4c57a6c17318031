// J11-J15：大屏、消息与提示、菜单及其检查、破产与结束、任务列表。
// 进入大屏：设好一局游戏的 session（start.json 里零 GUID 用户的那一局），再载入场景 Home。
using UnityEngine.SceneManagement;
using Xunit;

public class HomeTests
{
    /// <summary>
    /// Format of the red text that every message bar shows; expected texts are built by passing the
    /// message through string.Format.
    /// </summary>
    const string Red = "<color=#FF0000>{0}</color>";
    /// <summary>
    /// Shown in red when a blocked menu is clicked after year six.
    /// </summary>
    const string YearOver = "6年模拟经营已经结束，请在设置里重开一局！";

    /// <summary>
    /// Fills the session with the game that start.json gives the zero-GUID user, at year one. It
    /// then loads Home and runs one second so Home can read its figures. serverUrl lets a test
    /// point Home at a server whose data it has changed.
    /// </summary>
    static Player EnterHome(string serverUrl = null)
    {
        Player p = GameRun.Start("Startup", serverUrl);
        DB.Set_Session("gameuid", "10000000-0000-0000-0000-000000000001");
        DB.Set_Session("useruid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("company", "星海科技");
        DB.Set_Session("GateYear", "1");
        p.Execute("scene Home");
        p.Wait(1);
        return p;
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>Runs the game until the text under the path reads the expected one (messages take turns in the bars).</summary>
    static string WaitFor(Player p, string path, string expected, float seconds = 30)
    {
        // Polls in quarter-second steps, so the default 30 seconds allows at most 120 checks.
        // After the limit it still returns the current text, so the assertion reports what was
        // actually shown.
        for (float t = 0; t < seconds && GameRun.Text(path) != expected; t += 0.25f) p.Wait(0.25f);
        return GameRun.Text(path);
    }

    [Fact]
    public void J11_HomeShowsTheGameFiguresFromTheServer()
    {
        EnterHome();
        Assert.Equal("Home", Scene());
        // The expected figures are the server's start data for this game, with money shown using
        // thousands separators.
        Assert.Equal("张三 星海科技", GameRun.Text("Canvas/Top/Userinformation/Text"));
        Assert.Equal("企业经营模拟课第一组", GameRun.Text("Canvas/Top/Userinformation/Text_TeamUser"));
        Assert.Equal("10,000,000", GameRun.Text("Canvas/Top/Resource/Button_money/Text_money"));
        Assert.Equal("1", GameRun.Text("Canvas/Top/Userinformation/Text_Position"));
        Assert.Equal("9", GameRun.Text("Canvas/RedTips/Image_RedTip1/Text"));
        Assert.Equal("2", GameRun.Text("Canvas/RedTips/Image_RedTip2/Text"));
        Assert.Equal("第1年", GameRun.Text("Canvas/Top/Text_Year"));
    }

    [Fact]
    public void J12_TheTaskMessageRunsInTheBottomBarAndLeadsToTheTaskList()
    {
        Player p = EnterHome();
        string task = string.Format(Red, "请点击任务列表，完成你的决策！");
        Assert.Equal(task, WaitFor(p, "Canvas/Message/BottomMessage/Text", task));
        // A click command names the object path and then the handler as Class.Method.
        p.Execute("click Canvas/Message/BottomMessage Home.MessageClick");
        Assert.Equal("Task", Scene());
    }

    [Fact]
    public void J12_AUdpMessageIsQueuedAndShown()
    {
        Player p = EnterHome();
        // The message goes through the server's HTTP API, not the session, so Home has to fetch it
        // from the server.
        new System.Net.Http.HttpClient().GetStringAsync(System.Environment.GetEnvironmentVariable("MAKERGAME_SERVER")     // the teacher's message
            + "/Api/Set_UdpMessage.ashx?gameuid=" + DB.gameuid() + "&iyear=1&value=老师：请在十分钟内完成本年决策").Wait();
        string udp = string.Format(Red, "老师：请在十分钟内完成本年决策");
        Assert.Equal(udp, WaitFor(p, "Canvas/Message/BottomMessage/Text", udp));
        // After the message has shown, the session flag reads 0, so the same message is not taken
        // again.
        p.Wait(4);
        Assert.Equal("0", GameRun.Session("UdpMessage"));                       // handed once
    }

    [Fact]
    public void J12_QueuedMessagesShowInTheirOrderAndLeaveTheQueue()
    {
        Player p = EnterHome();
        DB.AddMessage("first", "一号提示");
        DB.AddMessage("stock", "原材料不足,请采购");                            // a comma in a message
        DB.AddMessage("second", "二号提示");
        // The long limit leaves time for other messages to take their turns in the bar first.
        Assert.Equal(string.Format(Red, "一号提示"), WaitFor(p, "Canvas/Message/BottomMessage/Text", string.Format(Red, "一号提示"), 120));
        // Once shown, a message's key leaves the queue while the later ones stay.
        Assert.DoesNotContain("first", GameRun.Session("MessageQueue"));
        Assert.Contains("second", GameRun.Session("MessageQueue"));
        Assert.Equal(string.Format(Red, "二号提示"), WaitFor(p, "Canvas/Message/BottomMessage/Text", string.Format(Red, "二号提示"), 120));
        Assert.DoesNotContain("second", GameRun.Session("MessageQueue"));
    }

    [Fact]
    public void J13_MenuGoesToItsSceneAndGoBackReturns()
    {
        Player p = EnterHome();
        // The menu records where it came from and where it went, and Menu_GoBack uses that to
        // return.
        p.Execute("click Canvas/Btn_task Menu.Menu_Task");
        Assert.Equal("Task", Scene());
        Assert.Equal("Home", GameRun.Session("oldmenu"));
        Assert.Equal("Task", GameRun.Session("newmenu"));
        p.Execute("click Canvas/Btn_back Menu.Menu_GoBack");
        Assert.Equal("Home", Scene());
    }

    [Fact]
    public void J13_MarketIsBlockedUntilSalaryAndPricesAreSet()
    {
        Player p = EnterHome();
        // With no salary set, the market is refused: the scene stays Home and the reason shows in
        // both the message text and its button.
        p.Execute("click Canvas/Btn_market Menu.Menu_Market");
        Assert.Equal("Home", Scene());
        Assert.Equal(string.Format(Red, "管理层工资不能为0，请设定管理层平均工资！"), GameRun.Text("Canvas/Message/Text"));
        Assert.Equal(string.Format(Red, "管理层工资不能为0，请设定管理层平均工资！"), GameRun.Text("Canvas/Message/Button/Text"));

        // With Research1 set, the check moves on to the missing price of product 1.
        DB.Set_Session("Research1", "10000");
        p.Execute("click Canvas/Btn_market Menu.Menu_Market");
        Assert.Equal(string.Format(Red, "请先对产品1进行定价！"), GameRun.Text("Canvas/Message/Text"));
        // The same refusal, made from the MR department, sends the player back to Home and not to
        // the department.
        p.Execute("click Canvas/Btn_dept_mr Menu.Dept_MR");
        p.Wait(1);
        DB.Set_Session("Research1", "10000");                                    // the department has read its own figures
        DB.Set_Session("Price1", "0");
        p.Execute("click Canvas/Btn_market Menu.Menu_Market");                   // refused from the department too: back home
        Assert.Equal("Home", Scene());

        // With both price and salary set, the market opens.
        DB.Set_Session("Price1", "500");
        DB.Set_Session("salary", "8000");
        p.Execute("click Canvas/Btn_market Menu.Menu_Market");
        Assert.Equal("Market", Scene());
        Assert.Equal("Market", GameRun.Session("oldmenu"));   // Marketing.Start then records its product's market
    }

    [Fact]
    public void J13_IslandMapNeedsIslands()
    {
        // a server whose teacher has set no islands: Get_IslandList answers ""
        GameServer.Server noIslands = GameServer.Server.Start(0);
        // Without islands in its start data, this server's island list comes back empty.
        noIslands.StartData.Remove("islands");
        Player p = EnterHome(noIslands.BaseUrl);
        p.Execute("click Canvas/Btn_island Menu.Menu_IslandMap");
        Assert.Equal("Home", Scene());
        string ask = string.Format(Red, "请提醒老师布置测评题目！");
        Assert.Equal(ask, WaitFor(p, "Canvas/Message/Text", ask));
        // Stopped here because the second half runs against the shared server, whose data does
        // have islands.
        noIslands.Stop();

        p = EnterHome();
        p.Execute("click Canvas/Btn_island Menu.Menu_IslandMap");
        Assert.Equal("Islands", Scene());
    }

    [Fact]
    public void J13_J14_AfterYearSixTheGameIsOverAndTheMenusAreBlocked()
    {
        Player p = EnterHome();
        // Year 7 is past the six-year game; half a second lets Home notice and show the end text.
        DB.Set_Session("GateYear", "7");
        p.Wait(0.5f);
        Assert.Equal(string.Format(Red, "六年经营模拟经营已经结束！"), GameRun.Text("Canvas/Message/Text"));
        // Each of these handlers is refused after year six and leaves the player on Home.
        foreach (string m in new[] { "Menu_Market", "Menu_IslandMap", "Menu_Question", "Dept_FN", "Dept_GM", "Dept_MR", "Dept_HR", "Dept_RD", "Dept_OP" })
        {
            p.Execute("click Canvas/Btn_x Menu." + m);
            Assert.Equal("Home", Scene());
        }
        // Task still opens, but from there the island map is refused with the year-over text.
        p.Execute("click Canvas/Btn_task Menu.Menu_Task");
        p.Execute("click Canvas/Btn_island Menu.Menu_IslandMap");
        Assert.Equal("Task", Scene());
        Assert.Equal(string.Format(Red, YearOver), GameRun.Text("Canvas/Message/Text"));
        // Back at year 6, the finance department opens again.
        DB.Set_Session("GateYear", "6");
        p.Execute("click Canvas/Btn_dept_fn Menu.Dept_FN");
        Assert.Equal("Dept_fn", Scene());
    }

    [Fact]
    public void J14_ABalanceBelowZeroShowsBankruptcy()
    {
        Player p = EnterHome();
        // A negative balance in the session alone does not set bLost.
        DB.Set_CodeBalance("1002", "-1500");                                     // another company's department left this
        p.Wait(0.5f);
        Assert.False(DB.bLost);
        // A separate server whose cash ledger for this game is negative.
        GameServer.Server broke = GameServer.Server.Start(0);
        broke.Write("10000000-0000-0000-0000-000000000001", "1", "GL_1002", "-100000");
        p = EnterHome(broke.BaseUrl);
        broke.Stop();
        // The local balance is made positive here, yet bLost still turns true, so the test expects
        // bankruptcy from the figure read from the server at entry.
        DB.Set_CodeBalance("1002", "10000000");                                  // as another company's department would
        p.Wait(0.5f);
        Assert.True(DB.bLost);
        Assert.Equal(string.Format(Red, "资金链断裂，你已经破产了！"), GameRun.Text("Canvas/Message/Text"));
        // A balance reply that lists 1002 first with a negative figure leaves bLost true.
        new UnityEngine.GameObject("WebBrowser").AddComponent<Web>().AfterQuery_new("Get_GLBalance", "1002:-100000,1211:0");   // the balance answer (Web) names 1002 first
        Assert.True(DB.bLost);
    }

    [Fact]
    public void J14_ADepartmentFindsBankruptcyInTheBalanceItReads()
    {
        GameServer.Server broke = GameServer.Server.Start(0);
        // Zero is not below zero, so Home on its own leaves bLost false; the department's reading
        // of the same balance is what sets it.
        broke.Write("10000000-0000-0000-0000-000000000001", "1", "GL_1002", "0");   // no cash left (Home counts only below 0)
        Player p = EnterHome(broke.BaseUrl);
        Assert.False(DB.bLost);
        p.Execute("scene Dept_fn");                                             // its balance reply lists 1002 first, then 1211 ...
        p.Wait(1);
        // The server stops only after the department has had a second to read its balance.
        broke.Stop();
        Assert.True(DB.bLost);
    }

    [Fact]
    public void J13_GetAuthorityDeniesANodeMarkedOne()
    {
        GameRun.Start("Startup");
        // Noderight holds node,flag pairs separated by semicolons. A flag of 1 denies the node, 0
        // allows it, and a node not in the list is allowed.
        DB.Set_Session("Noderight", "Dept_FN,1;Dept_HR,0;Dept_RD,1");
        Assert.False(Menu.Get_Authority("Dept_FN"));
        Assert.False(Menu.Get_Authority("Dept_RD"));
        Assert.True(Menu.Get_Authority("Dept_HR"));
        Assert.True(Menu.Get_Authority("Dept_OP"));
    }

    [Fact]
    public void J15_TheTaskListIsFetchedAndReadBack()
    {
        Player p = EnterHome();
        p.Execute("click Canvas/Btn_task Menu.Menu_Task");
        Assert.Equal("Task", Scene());
        // A trailing word after the handler is passed to it as its argument.
        p.Execute("click Canvas/Button_refresh TaskModel.GetData TaskList");
        TaskModel.TTaskItem[] tasks = UnityEngine.GameObject.Find("Main Camera").GetComponent<TaskModel>().GetTaskList();
        // Nine tasks from the server's start data, the first one leading to the finance
        // department.
        Assert.Equal(9, tasks.Length);
        Assert.Equal("申请贷款", tasks[0].taskname);
        Assert.Equal("Dept_FN", tasks[0].taskmenu);
        // After the fetch, the session's TaskList and the task service's list agree.
        Assert.Equal(DB.Get_Session("TaskList"), TaskService.GetTaskList());
        // 任务树：删去一个任务，列表与计数都少了它，别的任务不受影响
        TaskService.ClearAll();
        foreach (string t in new[] { "Loan1", "RentPlant", "Loan12" }) TaskService.AddTask(t);
        TaskService.DeleteTask("Loan1");
        // The remaining tasks keep the order they were added in.
        Assert.Equal("RentPlant,Loan12", TaskService.GetTaskList());
        Assert.Equal(2, TaskService.count);
    }
}
