// J32-J36: reports, lessons, screen helpers, pay, alerts — through the player and the game's own code.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests here start scenes without a server URL of their own, except the two lesson tests, which
/// each start and stop their own server.
/// </summary>
public class ReportTests
{
    /// <summary>A first year with a loan of 230,000 and a plant bought, then closed (through the department scenes).</summary>
    static Player LoanAndPlant()
    {
        // Decisions go through the department scenes in order: the loan of 23 (230,000 in the bank
        // journal) in FN, the plant in GM, then back to FN to close the year. Both decisions
        // therefore land in year 1 before it closes.
        Player p = DeptTests.Open("FN", "Dept_fn");
        DeptTests.Decide(p, 1, "Loan1", 23, "SetLoan1");
        DeptTests.Enter(p, "GM");
        DeptTests.Decide(p, 2, "PurchasePlant", 1, "SetPurchasePlant");
        DeptTests.Enter(p, "FN");
        DeptTests.Decide(p, 4, "Closeyear", -1, "SetCloseyear");
        return p;
    }

    /// <summary>The report scene, showing the year asked.</summary>
    static void Report(Player p, string scene, string year)
    {
        // The half-second waits let the scene load and the chosen year's figures fill in before
        // the caller reads them.
        p.Execute("scene " + scene);
        p.Wait(0.5f);
        p.Execute("click Canvas/ButtonToggleList/ButtonToggle" + year + "/Button0 Report.ChangButtonToggle " + year);
        p.Wait(0.5f);
    }

    /// <summary>
    /// Transform enumerates its children as object, hence Cast. Skip(1) drops the table's first
    /// child, so row 0 is the first row after it.
    /// </summary>
    static GameObject[] Rows() { return GameObject.Find("Canvas/Report/Table").transform.Cast<Transform>().Skip(1).Select(t => t.gameObject).ToArray(); }

    /// <summary>
    /// Cells are found by name under the row, so Cell(0, 1) reads Cell1 of the first row Rows
    /// returns.
    /// </summary>
    static string Cell(int row, int cell) { return Rows()[row].transform.Find("Cell" + cell).GetComponent<Text>().text; }

    [Fact]
    public void BalanceSheetShowsTheClosedYearInTenThousands()
    {
        Player p = LoanAndPlant();
        Report(p, "Report_BS", "1");
        // Figures are in ten-thousands: cash is 10,000,000 + 230,000 − 1,000,000 = 9,230,000,
        // shown as 923.00.
        Assert.Equal("923.00", GameRun.Text("Canvas/Report/Text_1002"));
        Assert.Equal("100.00", GameRun.Text("Canvas/Report/Text_150102"));       // the plant
        Assert.Equal("100.00", GameRun.Text("Canvas/Report/Text_fixassests"));
        // Total assets are 923 + 100 = 1023, and the capital of 1000.00 below is the starting
        // 10,000,000.
        Assert.Equal("1023.00", GameRun.Text("Canvas/Report/Text_sum2"));
        Assert.Equal("23.00", GameRun.Text("Canvas/Report/Text_2121"));          // the loan is debt,
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Text_3131"));           // not profit
        Assert.Equal("1000.00", GameRun.Text("Canvas/Report/Text_capital"));
    }

    [Fact]
    public void ProfitAndLossHidesTheOpenYearAndShowsAClosedOneAgain()
    {
        Player p = DeptTests.Open("FN", "Market");             // one market order won (40 x 500: 60% now, 40% later), then the year closed
        p.Wait(0.5f);
        string bag = "Canvas/Image/Anchorlist/Anchor1/" + GameObject.Find("Canvas/Image/Anchorlist/Anchor1").transform.GetChild(0).name + "/Button_MakeMoney";
        p.Execute("click " + bag + " Sales.ClickGoldbag");
        p.Execute("click " + bag + "/Button_View Sales.PurchaseBids");
        p.Execute("click Canvas/Image_ViewBids/SalesOrder/Button_ok Sales.AcceptBids");
        p.Wait(1);
        p.Execute("click Canvas/Button_quit Marketing.QuitAndSave");
        // QuitAndSave closed year 1, so year 2 is the open year here.
        Report(p, "Report_PL", "2");                           // the open year: zeros and the alert
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Right_text/Text_5101"));
        Assert.True(GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.activeSelf);
        p.Execute("click Canvas/ButtonToggleList/ButtonToggle1/Button0 Report.ChangButtonToggle 1");
        Assert.False(GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.activeSelf);
        // 40 × 500 = 20,000 in sales, booked in full although only 60% came in as cash, is shown
        // as 2.00 in ten-thousands.
        Assert.Equal("2.00", GameRun.Text("Canvas/Report/Right_text/Text_5101"));   // the sales
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Right_text/Text_4101"));   // nothing else booked
        Assert.Equal("0.00", GameRun.Text("Canvas/Report/Right_text/Text_5501"));
        Assert.Equal("2.00", GameRun.Text("Canvas/Report/Right_text/Text_sum1"));   // 5101 - 4101
        Assert.Equal("2.00", GameRun.Text("Canvas/Report/Right_text/Text_sum3"));
        Report(p, "Report_BANK", "1");
        // The bank journal shows only the 12,000 actually received: 60% of 20,000.
        Assert.Equal(("销售产品1", "12,000.00"), (Cell(1, 1), Cell(1, 2)));       // the cash received
    }

    [Fact]
    public void BankJournalRowsAreFormattedAsNumbers()
    {
        Player p = LoanAndPlant();
        Report(p, "Report_BANK", "1");
        // There is one row each for the opening cash, the loan and the plant.
        Assert.Equal(3, Rows().Length);
        // Amounts are formatted with thousands separators and two decimals. The third cell's text
        // carries six trailing spaces, which the comparison must include.
        Assert.Equal(("期初资金", "10,000,000.00", "0.00      "), (Cell(0, 1), Cell(0, 2), Cell(0, 3)));
        Assert.Equal(("短期贷款", "230,000.00", "0.00      "), (Cell(1, 1), Cell(1, 2), Cell(1, 3)));
        Assert.Equal(("购买厂房", "0.00", "1,000,000.00      "), (Cell(2, 1), Cell(2, 2), Cell(2, 3)));
        Assert.Equal("____", Rows()[0].transform.Find("Cell1/Underline").GetComponent<Text>().text);
    }

    [Fact]
    public void DecisionLogFollowsTheDropdownAndTheSwipe()
    {
        Player p = GameRun.Start("Report");
        // GateYear is set before LogDec, so the entry is stored under year 2, as DecLog@2.
        DB.Set_Session("GateYear", "2");
        WebView.LogDec("Set_Loan1", "500000");
        p.Wait(0.5f);
        // Dropdown option 1 is the second year. The log shows the one entry, with the Set_ prefix
        // gone and 500000 formatted as 500,000.00.
        p.Execute("choose Canvas/Report/Dropdown 1");         // 第2年
        Assert.Equal("Loan1", Assert.Single(Rows()).transform.Find("Cell1").GetComponent<Text>().text);
        Assert.Equal("500,000.00", Rows()[0].transform.Find("Cell2").GetComponent<Text>().text);
        Assert.Equal("Loan1|500000", GameRun.Session("DecLog@2"));
        Assert.Equal("", GameRun.Session("DecLog@1"));          // kept under the year shown, not the year before
        // A swipe of -3 moves the dropdown back to option 0, the first year, whose log is empty.
        p.Execute("swipe -3");                                 // back to 第1年: no decisions
        Assert.Equal(0, GameObject.Find("Canvas/Report/Dropdown").GetComponent<Dropdown>().value);
        Assert.Empty(Rows());
    }

    /// <summary>The text of the QR code a sprite shows (rows flipped: Unity's row 0 is the bottom).</summary>
    static string DecodeQr(Sprite sprite)
    {
        // The sprite may sit in a larger texture, so pixels are read from its rect rather than
        // from the whole texture.
        int w = (int)sprite.rect.width, h = (int)sprite.rect.height;
        Color[] px = sprite.texture.GetPixels((int)sprite.rect.x, (int)sprite.rect.y, w, h);
        byte[] gray = new byte[w * h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                // GetPixels returns rows bottom first; reading source row h − 1 − y puts the top
                // row first, as the decoder expects.
                Color c = px[(h - 1 - y) * w + x];
                // Averages the three colour channels and scales the 0–1 result to a 0–255 gray
                // byte; alpha is ignored.
                gray[y * w + x] = (byte)((c.r + c.g + c.b) / 3f * 255f);
            }
        // ZXing reads the gray buffer as an 8-bit luminance image of w by h. Decode gives null
        // when no code is found, and the method then returns null.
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
        // The code is four digits after a four-character prefix, which Substring(4) removes below.
        Assert.Matches("^动态码：[0-9]{4}$", code);
        string qr = DecodeQr(GameObject.Find("Canvas/Image_QR").GetComponent<Image>().sprite);
        Assert.StartsWith("lessonuid:", qr);
        // qr.Substring(10) strips the ten-character "lessonuid:" prefix to get the lesson uid. The
        // stored record joins the code, the settings that include the 30 typed above, and the user
        // uid with '|'.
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
        // The Hard preset's parameters are checked on the server and in the session, and the new
        // game starts in year 1 there.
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
        // 2560 / 1080 ≈ 2.37 is wider than 2:1, so the scaler matches the height (1). After
        // finally restores 1920 × 1080, 1920 / 1080 ≈ 1.78 is narrower, and the restarted scene
        // matches the width (0).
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
        // With the object at (100, 100), the triangle covers world points (100, 100), (200, 100)
        // and (100, 200). So (120, 120) lies inside, (180, 180) is in the bounding square but past
        // the edge where x + y = 300, and (20, 20) is outside.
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
        // Clicking Tab2 leaves it as the last of the three tabs, the one Unity UI draws on top.
        // Intersect keeps the children's order while dropping everything but the three tabs.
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
        // Every ControlGroup reads and writes its status in the session under CG_ plus its name,
        // so separate instances share it; PostOk then RefreshOk give 1,0,1.
        new ControlGroup("Loan1").PostOk();
        new ControlGroup("Loan1").RefreshOk();
        Assert.Equal("1,0,1", GameRun.Session("CG_Loan1"));
        ControlGroup cg = new ControlGroup("Loan1");
        // With status 1,0,1 IsPassed is false. After GetOk a fresh instance reports passed, so the
        // change was written to the shared status.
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
        // The test relies on the non-Android path, so it first checks the platform.
        Assert.NotEqual(RuntimePlatform.Android, Application.platform);
        Player p = GameRun.Start("Startup");
        GameObject cam = GameObject.Find("Main Camera");
        // The department is built on the camera from model, view and controller, then given half a
        // second to start before the alert is shown.
        cam.AddComponent<DepartmentModel>();
        cam.AddComponent<DepartmentView>();
        cam.AddComponent<DepartmentController>();
        p.Wait(0.5f);                                            // the department has started
        p.Execute("click Canvas/Tab3/right/DecVouch1/Button_ok DepartmentController.ShowAlert 贷款额不能为0！");
        Assert.Equal("贷款额不能为0！", GameRun.Text("Tab3/Text_Alert"));

        System.IO.TextWriter stdout = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        // Console output is redirected to a StringWriter and restored in finally, so later tests
        // print as before even if MakeToast throws.
        System.Console.SetOut(printed);
        try { DepartmentController.MakeToast("已提交"); }         // printed, no Java bridge
        finally { System.Console.SetOut(stdout); }
        Assert.Contains("已提交", printed.ToString());
    }
}
