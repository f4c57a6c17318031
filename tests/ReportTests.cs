// J32-J36: reports, lessons, screen helpers, pay, alerts — through the player and the game's own code.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReportTests
{
    /// <summary>A report scene of a game in its second year (year 1 closed, cash on hand as the home screen keeps it), showing the year asked.</summary>
    static Player Report(string scene, string year)
    {
        Player p = GameRun.Start(scene);
        DB.Set_Session("GateYear", "2");
        DB.Set_CodeBalance("1002", "10000000");
        p.Execute("click Canvas/ButtonToggleList/ButtonToggle" + year + "/Button0 Report.ChangButtonToggle " + year);
        return p;
    }

    static GameObject[] Rows() { return GameObject.Find("Canvas/Report/Table").transform.Cast<Transform>().Skip(1).Select(t => t.gameObject).ToArray(); }

    [Fact]
    public void BalanceSheetShowsTheClosedYearInTenThousands()
    {
        Report("Report_BS", "1");
        Assert.Equal("1000.00", GameRun.Text("Canvas/Report/Text_1002"));
        Assert.Equal("1000.00", GameRun.Text("Canvas/Report/Text_flowassests"));
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Text_fixassests"));
        Assert.Equal("1000.00", GameRun.Text("Canvas/Report/Text_sum2"));
        Assert.Equal("1000.00", GameRun.Text("Canvas/Report/Text_capital"));
        Assert.Equal("0", GameRun.Session("GL_150101"));        // the fixed-asset sub-accounts are asked for and kept
    }

    [Fact]
    public void ProfitAndLossHidesTheOpenYearAndShowsAClosedOneAgain()
    {
        Player p = Report("Report_PL", "2");                   // the open year: zeros and the alert
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Right_text/Text_4101"));
        Assert.True(GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.activeSelf);
        p.Execute("click Canvas/ButtonToggleList/ButtonToggle1/Button0 Report.ChangButtonToggle 1");
        Assert.False(GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.activeSelf);
        Assert.Equal("320.00", GameRun.Text("Canvas/Report/Right_text/Text_4101"));
        Assert.Equal("160.00", GameRun.Text("Canvas/Report/Right_text/Text_sum1"));   // 5101 - 4101
        Assert.Equal("140.00", GameRun.Text("Canvas/Report/Right_text/Text_sum2"));   // - 4105 - 5501 - 5502 - 5503
        Assert.Equal("136.00", GameRun.Text("Canvas/Report/Right_text/Text_sum3"));   // + 5301 - 5601
    }

    [Fact]
    public void BankJournalRowsAreFormattedAsNumbers()
    {
        Report("Report_BANK", "1");
        GameObject row = Assert.Single(Rows());
        Assert.Equal("期初资金", row.transform.Find("Cell1").GetComponent<Text>().text);
        Assert.Equal("10,000,000.00", row.transform.Find("Cell2").GetComponent<Text>().text);
        Assert.Equal("0.00      ", row.transform.Find("Cell3").GetComponent<Text>().text);
        Assert.Equal("____", row.transform.Find("Cell1/Underline").GetComponent<Text>().text);
    }

    [Fact]
    public void DecisionLogFollowsTheDropdownAndTheSwipe()
    {
        Player p = GameRun.Start("Report");
        DB.Set_Session("GateYear", "2");
        WebView.LogDec("Set_Loan1", "500000");
        p.Wait(0.5f);
        p.Execute("choose Canvas/Report/Dropdown 1");         // 第2年
        Assert.Equal("Loan1", Assert.Single(Rows()).transform.Find("Cell1").GetComponent<Text>().text);
        Assert.Equal("500,000.00", Rows()[0].transform.Find("Cell2").GetComponent<Text>().text);
        Assert.Equal("Loan1|500000", GameRun.Session("DecLog@2"));
        Assert.Equal("", GameRun.Session("DecLog@1"));          // kept under the year shown, not the year before
        p.Execute("swipe -3");                                 // back to 第1年: no decisions
        Assert.Equal(0, GameObject.Find("Canvas/Report/Dropdown").GetComponent<Dropdown>().value);
        Assert.Empty(Rows());
    }

    /// <summary>The text of the QR code a sprite shows (rows flipped: Unity's row 0 is the bottom).</summary>
    static string DecodeQr(Sprite sprite)
    {
        int w = (int)sprite.rect.width, h = (int)sprite.rect.height;
        Color[] px = sprite.texture.GetPixels((int)sprite.rect.x, (int)sprite.rect.y, w, h);
        byte[] gray = new byte[w * h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                Color c = px[(h - 1 - y) * w + x];
                gray[y * w + x] = (byte)((c.r + c.g + c.b) / 3f * 255f);
            }
        var result = new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(gray, w, h, ZXing.RGBLuminanceSource.BitmapFormat.Gray8));
        return result?.Text;
    }

    [Fact]
    public void NewLessonShowsItsCodeAndAQrCodeOfItsUid()
    {
        GameServer.Server server = GameServer.Server.Start(0);
        Player p = GameRun.Start("Lesson", server.BaseUrl);
        p.Execute("type Canvas/Panel/PanelR/Panel1/InputField 30");
        p.Execute("toggle Canvas/Panel/PanelR/Panel2/Toggle3 on");
        p.Execute("click Canvas/Panel/PanelR/Button_Create Lesson.CreateNewLesson");
        string code = GameRun.Text("Canvas/Text");
        Assert.Matches("^动态码：[0-9]{4}$", code);
        string qr = DecodeQr(GameObject.Find("Canvas/Image_QR").GetComponent<Image>().sprite);
        Assert.StartsWith("lessonuid:", qr);
        Assert.Equal(code.Substring(4) + "|30,2,3|" + DB.useruid(), server.ReadExact("lesson:" + qr.Substring(10), "", "Lesson"));
        server.Stop();
    }

    [Fact]
    public void NewLessonGamesStartAtTheirDifficultyKeepingTheTokenAndCompany()
    {
        GameServer.Server server = GameServer.Server.Start(0);
        Player p = GameRun.Start("Lesson", server.BaseUrl);
        DB.Set_Session("token", "T-1");
        DB.Set_Session("company", "星海科技");
        p.Execute("click Canvas/Background/Panel/Gate123/Button_Hard Lesson.CreateNewLessonGame3");
        string hard = DB.gameuid();
        Assert.Equal("3,3,3,1,2", server.ReadExact(hard, "", "LessonParameters"));
        Assert.Equal("3,3,,3,1", GameRun.Session("PEST"));
        Assert.Equal(1, server.FindGame(hard).iyear);

        p.Execute("click Canvas/Background/Panel/Gate123/Button_SelfDefine Lesson.SelfDefine");   // the custom form instead of the presets
        Assert.Null(GameObject.Find("Canvas/Background/Panel/Gate123"));
        p.Execute("toggle Canvas/Background/Panel/PanelR/Panel1/Toggle1 on");     // custom: Def1 = 1, devices = 3 (Start's default)
        p.Execute("click Canvas/Background/Panel/PanelR/Button_Custom Lesson.CreateNewLessonGame");
        Assert.NotEqual(hard, DB.gameuid());
        Assert.Equal("2,2,1,2,3", server.ReadExact(DB.gameuid(), "", "LessonParameters"));
        Assert.Equal("0", GameRun.Session("startupgate"));
        Assert.Equal("T-1", GameRun.Session("token"));
        Assert.Equal("星海科技", GameRun.Session("company"));
        server.Stop();
    }

    [Fact]
    public void FullScreenMatchesTheCanvasToTheScreensAspect()
    {
        Screen.SetResolution(2560, 1080, true);                 // wider than 2:1 -> match the height
        try
        {
            GameRun.Start("Report_BS");
            Assert.Equal(1f, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
        }
        finally { Screen.SetResolution(1920, 1080, true); }
        GameRun.Start("Report_BS");
        Assert.Equal(0f, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
    }

    [Fact]
    public void SceneButtonsReachTheirScenesAndKeysChangeTheResolution()
    {
        Player p = GameRun.Start("Startup");
        DB.Set_Session("gameuid", "10000000-0000-0000-0000-000000000001");
        p.Execute("scene Home");
        p.Execute("key B");
        Assert.Equal((1366, 768), (Screen.width, Screen.height));
        p.Execute("key A");                                      // the largest mode, full screen
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        p.Execute("click Canvas/Btn_report UGUIOnClick.OnbtnReport_Click");
        Assert.Equal("Report", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("决策记录", GameRun.Text("Canvas/Report/Text_title"));
        p.Execute("click Canvas/Btn_back Menu.Menu_GoBack");                 // a report leads back
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ImagePlusHitsOnlyInsideItsPolygon()
    {
        GameRun.Start("Startup");
        GameObject go = new GameObject("china_clickarea");
        go.transform.position = new Vector3(100, 100, 0);
        go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(0, 100) };
        UGUIImagePlus image = go.AddComponent<UGUIImagePlus>();
        Assert.True(image.IsRaycastLocationValid(new Vector2(120, 120), null));
        Assert.False(image.IsRaycastLocationValid(new Vector2(180, 180), null));   // inside the bounds, outside the triangle
        Assert.False(image.IsRaycastLocationValid(new Vector2(20, 20), null));
    }

    [Fact]
    public void TabSheetAndPanelsBringTheChosenOneToTheFront()
    {
        Player p = GameRun.Start("Startup");
        p.Execute("scene Dept_rd");                             // a department's tab buttons
        Transform tabs = GameObject.Find("Canvas").transform;
        p.Execute("click Canvas/TabButtonList/Btn_Tab2 TabSheet.ChangeTab");
        Assert.Equal(new[] { "Tab3", "Tab1", "Tab2" }, tabs.Cast<Transform>().Select(t => t.name).Intersect(new[] { "Tab1", "Tab2", "Tab3" }));

        p.Execute("scene Dept_4P");
        p.Execute("click Canvas/DecOption/Panels/Design_option3 UGUIPanels.ChangePanel");
        Assert.Equal("Design_option3", GameObject.Find("Canvas/DecOption/Panels").transform.GetChild(8).name);
        Assert.Equal(2, GameObject.Find("Canvas/DecOption/Panels/Design_option3").GetComponent<UGUIPanels>().panelindex);
    }

    [Fact]
    public void ControlGroupKeepsItsStatusAcrossInstances()
    {
        GameRun.Start("Startup");
        new ControlGroup("Loan1").PostOk();
        new ControlGroup("Loan1").RefreshOk();
        Assert.Equal("1,0,1", GameRun.Session("CG_Loan1"));
        ControlGroup cg = new ControlGroup("Loan1");
        Assert.False(cg.IsPassed());
        cg.GetOk();
        Assert.True(new ControlGroup("Loan1").IsPassed());
        cg.Clear();
        Assert.Equal("0,0,0", GameRun.Session("CG_Loan1"));
    }

    [Fact]
    public void PayOpensTheShop()
    {
        Player p = GameRun.Start("Setting");
        p.Execute("click Canvas/Background/Button_Pay Pay.pay");
        Assert.Equal("http://www.shop.example/", Application.LastOpenedUrl);
    }

    [Fact]
    public void AlertsShowInTheDepartmentOffAndroid()
    {
        Assert.NotEqual(RuntimePlatform.Android, Application.platform);
        Player p = GameRun.Start("Startup");
        GameObject cam = GameObject.Find("Main Camera");
        cam.AddComponent<DepartmentModel>();
        cam.AddComponent<DepartmentView>();
        cam.AddComponent<DepartmentController>();
        p.Wait(0.5f);                                            // the department has started
        p.Execute("click Canvas/Tab3/right/DecVouch1/Button_ok DepartmentController.ShowAlert 贷款额不能为0！");
        Assert.Equal("贷款额不能为0！", GameRun.Text("Tab3/Text_Alert"));

        System.IO.TextWriter stdout = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        try { DepartmentController.MakeToast("已提交"); }         // printed, no Java bridge
        finally { System.Console.SetOut(stdout); }
        Assert.Contains("已提交", printed.ToString());
    }
}
