// 部门决策（J19-J28）：经由 player 打开部门场景、选决策、拖滑块、按 OK，读游戏自己显示的文字和会话值。
using System;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class DeptTests
{
    /// <summary>
    /// Panel paths take the decision's slot number appended directly, so Vouch + 3 names
    /// Canvas/Tab3/right/DecVouch3; Left is the column of decision buttons and Vouch the matching
    /// panels with slider, blackboard and OK button.
    /// </summary>
    const string Vouch = "Canvas/Tab3/right/DecVouch", Left = "Canvas/Tab3/left/Decision";

    /// <summary>A new game in that year with the department policies loaded (as scene Loading's Config does), then the department scene.</summary>
    internal static Player Open(string dept, string scene, string year = "1", string noderight = null)
    {
        // Each call begins again from the Startup scene and writes a new random gameuid, so the
        // decisions and server log of one test are kept under a key of their own (J27 reads them
        // back by this gameuid).
        Player p = GameRun.Start("Startup");
        DB.Set_Session("gameuid", Guid.NewGuid().ToString());
        DB.Set_Session("GateYear", year);
        // Set only when asked; J19 passes a value that leaves decision slot 4 of the GM scene
        // locked.
        if (noderight != null) DB.Set_Session("Noderight", noderight);
        // The policies of all six departments are loaded, not only the opened one's, because Enter
        // later moves the same game into other departments.
        foreach (string d in new[] { "FN", "GM", "HR", "MR", "OP", "RD" }) Config.LoadDeptPolicy(d);
        p.Wait(0.3f);
        // A scene request is only carried out at the end of a frame, so the half-second wait after
        // the command is what lets the scene's objects be found.
        p.Execute("scene " + scene);
        p.Wait(0.5f);
        return p;
    }

    /// <summary>Another department of the same game, through its menu button (Menu.Dept_*, on the department's camera).</summary>
    internal static void Enter(Player p, string dept)
    {
        // The click names both the button path and the handler it must reach, e.g.
        // Canvas/Menu/Dept_OP with Menu.Dept_OP.
        p.Execute("click Canvas/Menu/Dept_" + dept + " Menu.Dept_" + dept);
        p.Wait(0.5f);
    }

    /// <summary>Selects decision n (its name in Util's list), moves its slider, presses its OK button.</summary>
    internal static void Decide(Player p, int n, string dec, int slider, string ok)
    {
        // Clicking the decision's button in the left column, with its policy name, selects it and
        // fills its panel on the right.
        p.Execute("click " + Left + n + "/Image_designframe/button_decision DepartmentController.RefClick " + dec);
        // A slider value below zero skips the slide, for decisions such as Closeyear and Survey1
        // that are confirmed without choosing an amount.
        if (slider >= 0) p.Execute("slide " + Vouch + n + "/Slider " + slider);
        p.Execute("click " + Vouch + n + "/Button_ok DepartmentController." + ok);
        // The one-second wait lets the answer to the OK press come back and be drawn before the
        // caller reads the board.
        p.Wait(1);
    }

    /// <summary>
    /// Reads a text under the blackboard of panel n, where the saved value, the pending change and
    /// the balances are shown.
    /// </summary>
    static string Board(int n, string text) { return GameRun.Text(Vouch + n + "/Image_blackboard/" + text); }

    [Fact]
    public void J19_OpeningADepartmentShowsItsPolicyLocksAndSelectsTheFirstDecision()
    {
        // The Noderight value given here is what makes slot 4 appear as not yet open.
        Open("GM", "Dept_ceo", "1", "0,RentDevice2,1");
        Assert.Equal("负责公司的厂房与设备。", GameRun.Text("Canvas/Tab1/Text_duty"));
        Assert.Equal("租用厂房", Board(1, "Text_desidename"));
        Assert.Equal("购买设备3", Board(8, "Text_desidename"));
        Assert.Equal("<color=#E16D6DFF>暂未开放</color>", GameRun.Text(Left + "4/Image_designframe/Text_name"));
        // A locked decision has no panel at all.
        Assert.Null(GameObject.Find(Vouch + "4"));
        // Opening the scene selects the first decision, RentPlant, and records it as the last
        // decision name.
        Assert.Equal("RentPlant", GameRun.Session("lastdecname"));
        // A new game here starts with 10,000,000 in cash, the base from which the later balances
        // in these tests are worked out.
        Assert.Equal("10,000,000", Board(1, "Image_money/Text_moneybalance"));
    }

    [Fact]
    public void J19_TheDepartmentTakesTagsOutOfARepliesText()
    {
        Open("RD", "Dept_rd");
        DepartmentModel model = GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
        Assert.Equal("研发费用", model.deltag("<b>研发</b>费用"));      // what Parse_keyvalue does to each reply
        // A lone < with no closing > is left in the text.
        Assert.Equal("产能<上限", model.deltag("产能<上限"));
    }

    [Fact]
    public void J19_ResearchOfProducts2And3OpensInYears2And3()
    {
        Open("RD", "Dept_rd", "1");
        // In year 1 both later research slots show the year they open in, and slot 2's button
        // cannot be pressed.
        Assert.Equal("<color=#E16D6DFF>第2年开放</color>", GameRun.Text(Left + "2/Image_designframe/Text_name"));
        Assert.Equal("<color=#E16D6DFF>第3年开放</color>", GameRun.Text(Left + "3/Image_designframe/Text_name"));
        Assert.False(GameObject.Find(Left + "2/Image_designframe/button_decision").GetComponent<UnityEngine.UI.Button>().interactable);
        // A second game in year 2 unlocks slot 2 while slot 3 still waits for year 3.
        Open("RD", "Dept_rd", "2");
        Assert.True(GameObject.Find(Left + "2/Image_designframe/button_decision").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal("<color=#E16D6DFF>第3年开放</color>", GameRun.Text(Left + "3/Image_designframe/Text_name"));
    }

    [Fact]
    public void J20_ALoanAddsToCashAndUsesCredit()
    {
        Player p = Open("FN", "Dept_fn");
        p.Execute("click " + Left + "1/Image_designframe/button_decision DepartmentController.RefClick Loan1");
        p.Execute("slide " + Vouch + "1/Slider 50");
        // Each loan step is 10,000: 50 steps give 500,000, and the cash shown before saving is
        // already 10,000,000 + 500,000.
        Assert.Equal("500,000", Board(1, "Label_value/Text_add"));
        Assert.Equal("10,500,000", Board(1, "Image_money/Text_moneybalance"));
        p.Execute("click " + Vouch + "1/Button_ok DepartmentController.SetLoan1");
        p.Wait(1);
        Assert.Equal("500,000", Board(1, "Label_value/Text_value"));
        // After OK the pending amount moves into the saved value and the pending field goes back
        // to 0, while cash stays at 10,500,000.
        Assert.Equal("0", Board(1, "Label_value/Text_add"));
        Assert.Equal("10,500,000", Board(1, "Image_money/Text_moneybalance"));
        // Credit falls from 5,000,000 (the figure J20's refused loan leaves untouched) by the
        // 500,000 borrowed.
        Assert.Equal("4,500,000", Board(1, "Image_credit/Text_creditbalance"));
    }

    [Fact]
    public void J20_ALoanOfZeroIsRefused()
    {
        Player p = Open("FN", "Dept_fn");
        Decide(p, 2, "Loan2", 0, "SetLoan2");
        // A zero loan brings an alert and leaves both the saved value and the credit as they were.
        Assert.Equal("贷款额不能为0！", GameRun.Text("Canvas/Tab3/Text_Alert"));
        Assert.Equal("0", Board(2, "Label_value/Text_value"));
        Assert.Equal("5,000,000", Board(2, "Image_credit/Text_creditbalance"));
    }

    [Fact]
    public void J20_ClosingTheYearGoesOnToTheNextYear()
    {
        Player p = Open("FN", "Dept_fn", "2");
        Decide(p, 4, "Closeyear", -1, "SetCloseyear");
        Assert.Equal("Dept_fn", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Closing year 2 moves GateYear to 3 and records the closed year, without leaving the
        // finance scene.
        Assert.Equal("3", GameRun.Session("GateYear"));
        Assert.Equal("2", GameRun.Session("closeyear"));
    }

    [Fact]
    public void J21_RentingAPlantAndDevicesPaysAndUsesItsPlaces()
    {
        Player p = Open("GM", "Dept_ceo");
        Assert.Equal("0", DepartmentModel.Get_4PDecisionHaveSpace(3, 1));      // RentPlant: its policy row names no havespace
        Decide(p, 1, "RentPlant", 1, "SetRentPlant");
        // One plant costs 200,000 (10,000,000 to 9,800,000) and gives 4 device places.
        Assert.Equal("1", Board(1, "Label_value/Text_value"));
        Assert.Equal("9,800,000", Board(1, "Image_money/Text_moneybalance"));
        Assert.Equal("4", Board(1, "Image_plant/Text_plantbalance"));
        p.Execute("click " + Left + "3/Image_designframe/button_decision DepartmentController.RefClick RentDevice1");
        Assert.Equal(4, GameObject.Find(Vouch + "3/Slider").GetComponent<UnityEngine.UI.Slider>().maxValue);   // places, not funds
        p.Execute("slide " + Vouch + "3/Slider 3");
        // Three devices at 50,000 each cost 150,000, shown on the OK button before saving, so cash
        // already reads 9,650,000 ahead of the save.
        Assert.Equal("150,000", GameRun.Text(Vouch + "3/Button_ok/Text_sdvalue"));
        Assert.Equal("9,650,000", Board(3, "Image_money/Text_moneybalance"));
        p.Execute("click " + Vouch + "3/Button_ok DepartmentController.SetRentDevice1");
        p.Wait(1);
        Assert.Equal("3", Board(3, "Label_value/Text_value"));
        // The 3 devices take 3 of the plant's 4 places, leaving 1.
        Assert.Equal("1", Board(3, "Image_plant/Text_plantbalance"));
        Assert.Equal("9,650,000", Board(3, "Image_money/Text_moneybalance"));
    }

    [Fact]
    public void J22_RawMaterialAndProductionUseStockAndDeviceCapacity()
    {
        Player p = Open("GM", "Dept_ceo");
        Decide(p, 1, "RentPlant", 1, "SetRentPlant");
        Decide(p, 3, "RentDevice1", 1, "SetRentDevice1");
        Enter(p, "OP");
        Decide(p, 4, "Raw1Purchase", 30, "SetRaw1Purchase");
        Assert.Equal("30", Board(4, "Label_value/Text_value"));
        Assert.Equal("30", Board(4, "Image_Raw/Text_Balance"));
        // Cash after the plant (200,000), one device (50,000) and 30 raw units: 10,000,000 -
        // 250,000 - 1,500 = 9,748,500, so each raw unit costs 50.
        Assert.Equal("9,748,500", Board(4, "Image_money/Text_moneybalance"));
        p.Execute("click " + Left + "1/Image_designframe/button_decision DepartmentController.RefClick Make1");
        Assert.Equal("产品1的研发费用不能为0!", GameRun.Text("Canvas/Tab3/Text_Alert"));     // no research, no production
        Assert.Equal(0, GameObject.Find(Vouch + "1/Slider").GetComponent<UnityEngine.UI.Slider>().maxValue);
        // Product 1 can be made only once it has a research fee, so the test goes to RD, funds it
        // and returns to OP.
        Enter(p, "RD");
        Decide(p, 1, "Research1", 1, "SetResearch1");
        Enter(p, "OP");
        Decide(p, 1, "Make1", 20, "SetMake1");
        Assert.Equal("20", Board(1, "Label_value/Text_value"));
        // Making 20 uses 20 of the 30 raw units, leaving 10, and draws on the device capacity,
        // which reads 980 after.
        Assert.Equal("10", Board(1, "Image_Raw/Text_Balance"));
        Assert.Equal("980", Board(1, "Image_device/Text_devicebalance"));
        DB.Set_Session("Research1", "5.5");                                     // a research amount with a fraction, below the raw limit
        // CalMaxmake is called directly to recompute the limit from the changed session value; 5.5
        // giving 5 shows the fraction is dropped, not rounded up.
        GameObject.Find("Main Camera").GetComponent<DepartmentModel>().CalMaxmake();
        Assert.Equal("5", GameRun.Session("maxmake1"));
    }

    [Fact]
    public void J22_ProductionOfProduct2IsLimitedByAResearchFeeWithCents()
    {
        Player p = Open("GM", "Dept_ceo", "2");
        Decide(p, 1, "RentPlant", 1, "SetRentPlant");
        Decide(p, 4, "RentDevice2", 1, "SetRentDevice2");
        Enter(p, "OP");
        Decide(p, 4, "Raw1Purchase", 30, "SetRaw1Purchase");
        Enter(p, "RD");
        // Typing into the Research2 field sets product 2's research fee to 5000.5, a value with
        // cents.
        p.Execute("type " + Vouch + "2/InputField 5000.5");
        p.Wait(1);
        Enter(p, "OP");
        p.Execute("click " + Left + "2/Image_designframe/button_decision DepartmentController.RefClick Make2");
        // Despite the fractional fee the limit is 30, the raw stock bought above.
        Assert.Equal(30, GameObject.Find(Vouch + "2/Slider").GetComponent<UnityEngine.UI.Slider>().maxValue);
    }

    [Fact]
    public void J23_ResearchSpendsMoney()
    {
        Player p = Open("RD", "Dept_rd");
        Decide(p, 1, "Research1", 30, "SetResearch1");
        // Research steps are 10,000 each: 30 give 300,000, taken from the 10,000,000.
        Assert.Equal("300,000", Board(1, "Label_value/Text_value"));
        Assert.Equal("9,700,000", Board(1, "Image_money/Text_moneybalance"));
    }

    [Fact]
    public void J24_MarketingSurveysPricesAndOpensShops()
    {
        Player p = Open("MR", "Dept_mr", "3");
        Decide(p, 1, "Survey1", -1, "SetSurvey1");
        // The survey has a fixed cost of 20,000.
        Assert.Equal("20,000", Board(1, "Label_value/Text_value"));
        Assert.Null(GameObject.Find(Vouch + "1/Button_ok"));                       // one survey a year
        p.Execute("click " + Left + "4/Image_designframe/button_decision DepartmentController.RefClick Price1");
        // The price is typed, not slid, and saving it leaves cash alone: the shop step below still
        // starts from 9,980,000.
        p.Execute("type " + Vouch + "4/InputField 88");
        p.Execute("click " + Vouch + "4/Button_ok DepartmentController.SetPrice1");
        p.Wait(1);
        Assert.Equal("88", Board(4, "Label_value/Text_value"));
        p.Execute("type " + Vouch + "4/InputField");                                // an empty price is 0
        p.Execute("click " + Vouch + "4/Button_ok DepartmentController.SetPrice1");
        p.Wait(1);
        Assert.Equal("0", Board(4, "Label_value/Text_value"));
        Decide(p, 7, "Shop1", 2, "SetShop1");
        Assert.Equal("2", Board(7, "Label_value/Text_value"));
        // Two shops take 200,000 from 9,980,000 (after the survey), so each costs 100,000.
        Assert.Equal("9,780,000", Board(7, "Image_money/Text_moneybalance"));
        Decide(p, 3, "Advert", 20, "SetAdvert");
        // Selecting Advert again reloads its panel so the board shows the saved 200,000 and cash
        // of 9,580,000.
        p.Execute("click " + Left + "3/Image_designframe/button_decision DepartmentController.RefClick Advert");
        Assert.Equal("200,000", Board(3, "Label_value/Text_value"));
        Assert.Equal("9,580,000", Board(3, "Image_money/Text_moneybalance"));
    }

    [Fact]
    public void J25_SalaryIsSet()
    {
        Player p = Open("HR", "Dept_hr");
        // Salary steps are 1,000: 50 steps save 50,000 and the pending field returns to 0.
        Decide(p, 2, "salary", 50, "SetSalary");
        Assert.Equal("50,000", Board(2, "Label_value/Text_value"));
        Assert.Equal("0", Board(2, "Label_value/Text_add"));
    }

    [Fact]
    public void J26_APolicyConditionBecomesTheSliderMaximum()
    {
        Player p = Open("MR", "Dept_mr", "3");
        p.Execute("click " + Left + "3/Image_designframe/button_decision DepartmentController.RefClick Advert");
        Assert.Equal(500, GameObject.Find(Vouch + "3/Slider").GetComponent<UnityEngine.UI.Slider>().maxValue);  // "[GL_1002]/10000&&500"
        p.Execute("slide " + Vouch + "3/Slider 20");
        Assert.Equal("200,000", GameRun.Text(Vouch + "3/Button_ok/Text_sdvalue"));                      // the slider's own UGUISlider
        // Lowering GL_1002 to 3,000,000 makes the first part 3,000,000 / 10000 = 300, now below
        // 500, and reselecting Advert recomputes the maximum.
        DB.Set_Session("GL_1002", "3000000");
        p.Execute("click " + Left + "3/Image_designframe/button_decision DepartmentController.RefClick Advert");
        Assert.Equal(300, GameObject.Find(Vouch + "3/Slider").GetComponent<UnityEngine.UI.Slider>().maxValue);
    }

    [Fact]
    public void J26_CalculatLimitReadsYearWordsAndTakesTheLeastOfItsParts()
    {
        GameRun.Start("Startup");
        // With GateYear 4, the year words in the formulas read year 3 (last year, Make1@3 = 120)
        // and year 2 (the year before, Make1@2 = 80).
        DB.Set_Session("GateYear", "4");
        DB.Set_Session("Make1@3", "120");
        DB.Set_Session("Make1@2", "80");
        // 120 / 2 = 60.
        Assert.Equal("60", DB.CalculatLimit("{\"limit\":\"[Make1@上年]/2\"}"));
        // The parts joined by && give 60, 40 and 100, and the least, 40, is the limit.
        Assert.Equal("40", DB.CalculatLimit("{\"limit\":\"[Make1@上年]/2&&[Make1@上上年]/2&&100\"}"));
        Assert.Equal("0", DB.CalculatLimit("{\"limit\":\"[Make1@上年]/\"}"));           // a formula that does not compute
        // (120 - 80) * 2 = 80 and 120 / 2 * 1.5 = 90, together 170.
        Assert.Equal("170", DB.CalculatLimit("{\"limit\":\"([Make1@上年]-[Make1@上上年])*2+[Make1@上年]/2*1.5\"}"));   // brackets, precedence
        // 120 + 0 - 80 = 40.
        Assert.Equal("40", DB.CalculatLimit("{\"limit\":\"[Make1@上年]+-[Make1@上上年]\"}"));   // "+-" becomes "+0-"
    }

    [Fact]
    public void J27_ADecisionIsLoggedAndKeptInTheLocalDatabase()
    {
        Player p = Open("RD", "Dept_rd");
        Decide(p, 1, "Research1", 12, "SetResearch1");
        // 12 steps of 10,000 are kept as 120000 under the upper-case gameuid, year 1 and the key
        // RESEARCH1.
        Assert.Equal("120000", SQLiteDemo.getkeyvalue(DB.gameuid().ToUpper(), "1", "RESEARCH1"));
        // The decision log is also fetched from the game server named in the MAKERGAME_SERVER
        // environment variable, for the same game and year.
        string log = new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("MAKERGAME_SERVER")
            + "/Api/Get_DecLog.ashx?gameuid=" + DB.gameuid() + "&iyear=1").Result;
        Assert.Contains("120000", log);
    }

    [Fact]
    public void J28_DecidePutsItsValueAndShowsWhatItsGetMethodReturns()
    {
        Player p = Open("RD", "Dept_rd");
        // The Decide component on Research2's input field is read directly, to see the value it
        // holds after each entry.
        Decide d = GameObject.Find(Vouch + "2/InputField").GetComponent<Decide>();   // Research2's, as the scene sets it
        p.Execute("type " + Vouch + "2/InputField 70000");
        p.Wait(1);
        Assert.Equal("70000", d.DesideValue);
        p.Execute("type " + Vouch + "2/InputField 5000");
        p.Wait(1);
        // The second entry is added to the first, 70000 + 5000 = 75000, so DesideValue holds what
        // the get method returns rather than the text last typed.
        Assert.Equal("75000", d.DesideValue);
    }
}
