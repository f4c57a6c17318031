// J2-J10: loading, version and department files, pictures, user information, companies, entering and leaving a game.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
    /// <summary>
    /// Path prefix of the company rows and the name field in the Companys scene.
    /// </summary>
    const string Names = "Canvas/Background/CompNames/";

    /// <summary>A player whose session belongs to a new user (as after a login), on an empty scene.</summary>
    static Player AsNewUser()
    {
        // A fresh useruid owns no companies, so each test's company list starts empty.
        Player p = GameRun.Start("Login");
        DB.Set_Session("useruid", Guid.NewGuid().ToString());
        return p;
    }

    /// <summary>
    /// Creating a company lands on Home, so callers load Companys again before reading the list.
    /// </summary>
    static void CreateCompany(Player p, string name)
    {
        p.Execute("scene Companys");
        p.Execute("type " + Names + "Text_Compname " + name);
        p.Execute("click Canvas/Background/Button_Create Company.CreateCompany");
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void J2_LoadingFillsThePoliciesAndMessagesThenGoesHome()
    {
        Player p = GameRun.Start("Companys");
        p.Execute("click Canvas/Background/Button_Start1 Company.Go_home1");  // a game (Home sends a user without one back to Loading)
        p.Execute("scene UserInformation");
        p.Execute("click Canvas/Background/Button_Query User.UserQuery");   // the user's phone: Config goes on only for a known phone
        // With a game and a known phone, Loading runs through to Home within a second.
        p.Execute("scene Loading");
        p.Wait(1);
        Assert.Equal("Home", Scene());
        // Each department's policy is stored under its code plus POLICY, as a JSON array whose
        // first row names that department.
        foreach (string dept in new[] { "FN", "GM", "HR", "MR", "OP", "RD", "SL", "4P" })
            Assert.StartsWith("[{\"dept\":\"" + dept + "\"", GameRun.Session(dept + "POLICY"));
        Assert.Equal("欢迎来到企业经营模拟！", GameRun.Session("welcome"));
        Assert.Contains("<deptname>财务部</deptname>", GameRun.Session("dept_fn.xml"));
    }

    [Fact]
    public void J2_WithTheDefaultPhoneLoadingStays()
    {
        // A fresh player has the default phone, so Loading stays put, but the XML load is still
        // recorded as done with 1.
        Player p = GameRun.Start("Loading");
        p.Wait(1);
        Assert.Equal("Loading", Scene());
        Assert.Equal("1", GameRun.Session("LoadingCheck_LoadXml"));
        GameServer.Server gone = GameServer.Server.Start(0);
        string goneUrl = gone.BaseUrl;
        gone.Stop();
        p = GameRun.Start("Loading", goneUrl);                       // the department files cannot be downloaded
        p.Wait(1);
        // A failed download records 0 and leaves no dept_fn.xml in the session; "(none)" is what
        // GameRun.Session returns for a missing key.
        Assert.Equal(new[] { "0", "(none)" }, new[] { GameRun.Session("LoadingCheck_LoadXml"), GameRun.Session("dept_fn.xml") });
    }

    [Fact]
    public void ParseDeptPolicy_StoresTheDataArrayUnderTheFirstRowsDept_AndNothingForAnEmptyReply()
    {
        GameRun.Start("Login");
        // Empty data, a non-zero code, an empty array, null and a bare string must all leave
        // HRPOLICY unset.
        Config.Parse_DeptPolicy("Get_DeptPolicy", "{\"code\":\"0\",\"message\":\"执行成功\",\"data\":\"\"}");
        Config.Parse_DeptPolicy("Get_DeptPolicy", "{\"code\":\"1\",\"message\":\"没有部门\",\"data\":\"\"}");
        foreach (string data in new[] { "[]", "null", "\"无\"" })
            Config.Parse_DeptPolicy("Get_DeptPolicy", "{\"code\":\"0\",\"message\":\"执行成功\",\"data\":" + data + "}");
        Config.Parse_Messagelist("Get_MessageList", "{\"code\":\"0\",\"message\":\"执行成功\",\"data\":null}");
        Assert.Equal("(none)", GameRun.Session("HRPOLICY"));
        string rows = "[{\"dept\":\"HR\",\"decid\":\"1\",\"deccode\":\"salary\"},{\"dept\":\"HR\",\"decid\":\"2\",\"deccode\":\"performance\"}]";
        Config.Parse_DeptPolicy("Get_DeptPolicy", "{\"code\":\"0\",\"message\":\"执行成功\",\"data\":" + rows + "}");
        // A real array is stored word for word under the department its first row names.
        Assert.Equal(rows, GameRun.Session("HRPOLICY"));
        // the ASMX answer (Web): a policy of 61-69 characters is kept under its dept, one with no comma in reach under no dept
        Web web = new GameObject("WebBrowser").AddComponent<Web>();
        string shortRows = "[{\"dept\":\"GM\",\"decid\":\"1\",\"deccode\":\"salary\",\"decname\":\"薪酬\"}]";
        // Both Web entry points store the short rows under their department.
        web.After_Get_DeptPolicy(shortRows);
        web.AfterQuery_new("Get_DeptPolicy", shortRows.Replace("GM", "OP"));
        web.AfterQuery_new("Get_DeptPolicy", "[{\"dept\":\"" + new string('R', 60) + "\"}]");
        Assert.Equal(new[] { shortRows, shortRows.Replace("GM", "OP") }, new[] { GameRun.Session("GMPOLICY"), GameRun.Session("OPPOLICY") });
        // With the department name out of reach, the rows go under plain POLICY.
        Assert.StartsWith("[{\"dept\":\"RRR", GameRun.Session("POLICY"));
    }

    [Fact]
    public void J3_ForcedDownloadWritesTheDepartmentFilesAndTheVersion_ThenTheCheckFindsItCurrent()
    {
        Player p = GameRun.Start("Setting");
        // The server reports version 1.0; a new data folder has no local version, so LocalVersion
        // is empty.
        Assert.Equal("1.0", GameRun.Session("RemoteVersion"));
        Assert.Equal("", GameRun.Session("LocalVersion"));
        p.Execute("click Canvas/Background/Button_Update DownloadXml.Forcedownloadxml");
        Assert.StartsWith("更新成功！当前版本号为：", GameRun.Text("Canvas/Background/Text_Status"));
        // The forced download writes each of the six department files into both the streaming and
        // the persistent folder.
        foreach (string d in new[] { "gm", "fn", "hr", "mr", "op", "rd" })
        {
            Assert.Contains("<department>", File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "dept_" + d + ".xml")));
            Assert.Contains("<department>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "dept_" + d + ".xml")));
        }
        // Loading Setting again reads the version just written, and the check then logs that no
        // update is needed.
        p.Execute("scene Setting");
        Assert.Equal("1.0", GameRun.Session("LocalVersion"));
        p.Execute("click Canvas/Background/Button_Check DownloadXml.downloadxml");
        Assert.EndsWith("已经是最新版本，无需更新！", FileOpt.ReadFile("MakerGameLog.txt").Trim());
        Environment.SetEnvironmentVariable("MAKERGAME_SERVER", "http://127.0.0.1:9");   // the server goes down: the files stay
        p.Execute("click Canvas/Background/Button_Update DownloadXml.Forcedownloadxml");
        // After the failed forced download, the files written earlier and Version.txt are still
        // there.
        p.Wait(1);
        Assert.Contains("<department>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "dept_gm.xml")));
        Assert.Equal("1.0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Version.txt")).Trim());
    }

    [Fact]
    public void J4_PicturesAreWrittenWhereTheCodeSays()
    {
        Player p = GameRun.Start("Loading");
        // The shipped image folder holds exactly 15 files.
        string[] images = Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", "image")).Select(Path.GetFileName).ToArray();
        Assert.Equal(15, images.Length);
        Assert.Contains("quickquestion.png", images);
        p.Execute("scene Dept_fn");
        // The argument 2 selects picture D2 of the finance department. The file lands under
        // download/0/FN, and the session marks it done under 0/FN_FN_D2.
        p.Execute("click Canvas/Button_Pic DepartmentModel.DownloadPic 2");
        string png = Path.Combine(Application.persistentDataPath, "Resources", "download", "0", "FN", "FN_D2.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4).ToArray());
        Assert.Equal("1", GameRun.Session("0/FN_FN_D2"));
    }

    [Fact]
    public void J5_UserInformationQueriesUpdatesAndChecks()
    {
        Player p = GameRun.Start("UserInformation");
        Assert.Equal("手机号:请退出并重新登录", GameRun.Text("Canvas/Background/Text_Phone"));   // the default phone: not logged in
        // Creating a new user also shows the welcome notice, on an object named after its title.
        p.Execute("click Canvas/Background/Button_New User.CreateNewUser");
        Assert.Equal("本次模拟共六年。请按任务列表完成每年的决策。", GameRun.Text("Canvas/Note/Background/欢迎参加企业经营模拟/Text"));
        // The query fills the phone and name from the server for the session's user.
        p.Execute("click Canvas/Background/Button_Query User.UserQuery");
        Assert.Equal("13800000001", GameRun.Text("Canvas/Background/Text_Phone"));
        Assert.Equal("张三", GameRun.Session("username"));
        // With a new useruid, the update saves the typed team and name and moves to Setting.
        DB.Set_Session("useruid", Guid.NewGuid().ToString());
        p.Execute("type Canvas/Background/Text_Teamname 新一组");
        p.Execute("type Canvas/Background/Text_Username 王五");
        p.Execute("click Canvas/Background/Button_Ok User.UpdateUserInformation");
        Assert.Equal("Setting", Scene());
        // Clearing teamname and querying again brings both values back from the server, so the
        // update reached it.
        DB.Set_Session("teamname", "");
        p.Execute("scene UserInformation");
        p.Execute("click Canvas/Background/Button_Query User.UserQuery");
        Assert.Equal(new[] { "王五", "新一组" }, new[] { GameRun.Session("username"), GameRun.Session("teamname") });
        // UserCheck clears BQuit for a user the server knows and sets it for an unknown useruid.
        DB.BQuit = true;
        p.Execute("click Canvas/Background/Button_Check User.UserCheck");
        Assert.False(DB.BQuit);
        DB.Set_Session("useruid", Guid.NewGuid().ToString());
        p.Execute("click Canvas/Background/Button_Check User.UserCheck");
        Assert.True(DB.BQuit);
    }

    [Fact]
    public void J6_CompanyListPagesTwoAtATimeWithinItsBounds()
    {
        Player p = AsNewUser();
        p.Execute("scene Companys");
        Assert.Null(GameObject.Find(Names + "Comp_name1"));               // none: the rows are hidden
        CreateCompany(p, "甲"); CreateCompany(p, "乙"); CreateCompany(p, "丙");
        p.Execute("scene Companys");
        // Three companies exist, but the first page shows two, numbered from 1, each at year one.
        Assert.Equal(new[] { "甲", "乙", "1", "2", "第1年" }, new[] { "Comp_name1", "Comp_name2", "Comp_ID1", "Comp_ID2", "Comp_year1" }.Select(n => GameRun.Text(Names + n)));
        // Left on the first page stays where it is.
        p.Execute("click Canvas/Background/Button_left Company.Refresh_left");
        Assert.Equal("甲", GameRun.Text(Names + "Comp_name1"));
        p.Execute("click Canvas/Background/Button_right Company.Refresh_right");
        // Each right click moves the window by one company.
        Assert.Equal(new[] { "乙", "丙" }, new[] { GameRun.Text(Names + "Comp_name1"), GameRun.Text(Names + "Comp_name2") });
        p.Execute("click Canvas/Background/Button_right Company.Refresh_right");
        p.Execute("click Canvas/Background/Button_right Company.Refresh_right");
        // At the end the second row shows the create prompt, and a further right click moves no
        // further.
        Assert.Equal(new[] { "丙", "请新建一个公司", "3" }, new[] { GameRun.Text(Names + "Comp_name1"), GameRun.Text(Names + "Comp_name2"), GameRun.Text(Names + "Comp_ID1") });
        p.Execute("click Canvas/Background/Button_left Company.Refresh_left");
        // One left click puts the third company in the second row, so Go_home2 enters it.
        p.Execute("click Canvas/Background/Button_Start2 Company.Go_home2");     // shown again for the second company
        Assert.Equal(new[] { "Home", "丙" }, new[] { Scene(), GameRun.Session("company") });
    }

    [Fact]
    public void J7_DeleteAsksFirst_NoKeepsTheCompany_YesDeletesIt()
    {
        Player p = AsNewUser();
        CreateCompany(p, "甲"); CreateCompany(p, "乙");
        p.Execute("scene Companys");
        p.Execute("click " + Names + "Button_delete1 Company.C_DeleteCompany1");
        // Delete first opens a cloned confirm box under the toast background.
        Assert.Equal("确定要删除吗？", GameRun.Text("Canvas/ToastBackground/Confirm(Clone)/lab_message"));
        p.Execute("click Canvas/ToastBackground/Confirm(Clone)/Button_no ConfirmBox.SelNo");
        // No destroys the box and keeps the company.
        Assert.Empty(GameObject.Find("Canvas/ToastBackground").GetComponentsInChildren<ConfirmBox>());
        p.Execute("scene Companys");
        Assert.Equal("甲", GameRun.Text(Names + "Comp_name1"));
        p.Execute("click " + Names + "Button_delete1 Company.C_DeleteCompany1");
        p.Execute("click Canvas/ToastBackground/Confirm(Clone)/Button_yes ConfirmBox.SelYes");
        // Yes deletes at once, and the list refreshes without reloading the scene.
        Assert.Equal("乙", GameRun.Text(Names + "Comp_name1"));
        p.Execute("scene Companys");
        Assert.Equal("乙", GameRun.Text(Names + "Comp_name1"));
    }

    [Fact]
    public void J8_CreatingACompanyStartsANewGameAtHome()
    {
        Player p = AsNewUser();
        CreateCompany(p, "新公司");
        // A new company starts a new game at year one and goes straight to Home.
        Assert.Equal("Home", Scene());
        Assert.Equal("新公司", GameRun.Session("company"));
        Assert.Equal("1", GameRun.Session("GateYear"));
        string gameuid = GameRun.Session("gameuid");
        p.Execute("scene Companys");
        Assert.Equal("新公司", GameRun.Text(Names + "Comp_name1"));
        p.Execute("click Canvas/Background/Button_Start1 Company.Go_home1");
        // Starting the company from the list enters the same game, not a new one.
        Assert.Equal(gameuid, GameRun.Session("gameuid"));
    }

    [Fact]
    public void J9_EnteringTheSecondGameSetsItsSessionAndReachesHome()
    {
        Player p = AsNewUser();
        CreateCompany(p, "甲");
        CreateCompany(p, "乙");
        string second = GameRun.Session("gameuid");
        p.Execute("scene Companys");
        p.Execute("click Canvas/Background/Button_Start2 Company.Go_home2");
        Assert.Equal("Home", Scene());
        // Go_home2 fills the session from the second row and records Home as the new menu.
        Assert.Equal(new[] { second, "乙", "1", "Home" }, new[] { "gameuid", "company", "GateYear", "newmenu" }.Select(GameRun.Session));
    }

    [Fact]
    public void J10_NewGameReturnQuitAndAI()
    {
        Player p = AsNewUser();
        CreateCompany(p, "甲");
        p.Execute("scene Companys");
        p.Execute("click Canvas/Background/Button_Start1 Company.Go_home1");
        string old = GameRun.Session("gameuid"), useruid = GameRun.Session("useruid");
        p.Execute("scene Setting");
        // The console is redirected to catch exception logs from the AI button, and restored in
        // finally so later tests write to the real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { p.Execute("click Canvas/Background/Button_AI Game.Game_AI"); p.Wait(0.5f); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("[Exception]", log.ToString());
        // Game_new replaces the game with a new one at year one and goes to Home.
        p.Execute("click Canvas/Background/Button_New Game.Game_new");
        Assert.Equal("Home", Scene());
        Assert.NotEqual(old, GameRun.Session("gameuid"));
        Assert.Equal("1", GameRun.Session("GateYear"));
        string restarted = GameRun.Session("gameuid");
        p.Execute("scene Companys");
        p.Execute("click Canvas/Background/Button_Start1 Company.Go_home1");
        Assert.Equal(restarted, GameRun.Session("gameuid"));             // the company now runs the new game
        p.Execute("scene Setting");
        p.Execute("click Canvas/Background/Button_Return Game.Game_Return");
        // Return goes back to Companys, dropping the game but keeping the user.
        Assert.Equal("Companys", Scene());
        Assert.Equal(new[] { useruid, "(none)" }, new[] { GameRun.Session("useruid"), GameRun.Session("gameuid") });
        p.Execute("scene Setting");
        p.Execute("click Canvas/Background/Button_Quit Game.Game_quit");
        // Quit goes to Login and drops the user from the session.
        Assert.Equal("Login", Scene());
        Assert.Equal("(none)", GameRun.Session("useruid"));
    }
}
