// 岛屿地图与对手（J16）、岛屿答题（J17）、通知（J18）：经由 player 和游戏自己的代码。
using System;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class IslandsTests
{
    const string Game1 = "10000000-0000-0000-0000-000000000001";   // start.json: the zero-GUID user's game
    /// <summary>
    /// Path prefix of the map buttons, numbered from 1; the fourth one is a rival company, not an
    /// island.
    /// </summary>
    const string Islands = "Viewport/Content/Islands/Button_";

    /// <summary>A player in the scene, the session pointing at the game (a fresh one when null).</summary>
    static Player At(string scene, string gameuid = null, string islanduid = null)
    {
        // Starts at Gamer, puts the game, year one and, if given, the island into the session, and
        // only then loads the scene. A fresh gameuid gives a game with no answers yet.
        Player p = GameRun.Start("Gamer");
        DB.Set_Session("gameuid", gameuid ?? Guid.NewGuid().ToString());
        DB.Set_Session("GateYear", "1");
        if (islanduid != null) DB.Set_Session("islanduid", islanduid);
        p.Execute("scene " + scene);
        return p;
    }

    static string Para(string path, int n)
    {
        ParameterList pl = GameObject.Find(path).GetComponent<ParameterList>();
        // Reads a parameter of the object's ParameterList: 1 and 3 read those parameters, and any
        // other number reads para4.
        return n == 1 ? pl.get_para1() : n == 3 ? pl.get_para3() : pl.get_para4();
    }

    [Fact]
    public void J16_IslandMapListsTheIslandsAndARivalLeadsToItsCompany()
    {
        Player p = At("Islands", Game1);
        // Three islands come first, then the rival company.
        Assert.Equal(new[] { "财务岛", "营销岛", "生产岛", "蓝海贸易" },
            new[] { 1, 2, 3, 4 }.Select(n => GameRun.Text(Islands + n + "/Text")));
        // An island button opens Question and records the island's id in the session.
        p.Execute("click " + Islands + "1 Menu.Menu_Question");
        Assert.Equal("Question", SceneManagerName());
        Assert.Equal("I-01", GameRun.Session("islanduid"));

        p = At("Islands", Game1);
        p.Execute("click Canvas/Scroll View/" + Islands + "4 Menu.Menu_Question");   // the whole path, with its space
        // The rival's button opens Gamer on that company's tab instead of the questions.
        Assert.Equal("Gamer", SceneManagerName());
        Assert.Equal("蓝海贸易", GameRun.Text("Canvas/Tab3/Text_company"));
    }

    [Fact]
    public void Islands_CapturedIslandIsMarkedAndRivalsComeAfterTheIslands()
    {
        string game = Guid.NewGuid().ToString();
        // Answering I-02's only question right captures the island for this game.
        Player p = At("Question", game, "I-02");                       // the one question of 营销岛, answered right
        p.Execute("click Canvas/Button_Next DepartmentModel.Get_NewQuestion");
        p.Execute("click Canvas/Button_A DepartmentModel.Set_Answer1Value");
        p = At("Islands", game);
        // A captured island's label turns red and gains the captured mark.
        Assert.Equal("<color=#FF0000>营销岛（已占领！）</color>", GameRun.Text(Islands + "2/Text"));
        Assert.Equal("1", GameRun.Session("I-02_QuestionStatus"));
        Assert.Equal("财务岛", GameRun.Text(Islands + "1/Text"));
        // Para4 is null for an island and names the rival list for a company, whose para3 holds
        // the company name.
        Assert.Null(Para(Islands + "1", 4));
        Assert.Equal("蓝海贸易", GameRun.Text(Islands + "4/Text"));
        Assert.Equal("gamers", Para(Islands + "4", 4));
        Assert.Equal("蓝海贸易", Para(Islands + "4", 3));
    }

    [Fact]
    public void Islands_DragAndCoordinatesKeepTheMapWithinItsBoundsAndEscapeGoesHome()
    {
        Player p = At("Islands", Game1);
        // A drag of 300,-300 goes past both bounds; the map clamps to 208,-74, and the X field
        // keeps its clamped value too.
        p.Execute("drag Canvas/Scroll View/Viewport/Content 300 -300");   // both out: x must not slip back at the y edge
        Assert.Equal("208", Field("X"));
        Assert.Equal("-74", Field("Y"));
        // Y is typed first and clamped from 999 to 328; X at -40 is in bounds, so the content sits
        // at -40,328.
        p.Execute("type Canvas/Button_Find/InputField_Y 999");
        p.Execute("type Canvas/Button_Find/InputField_X -40");
        Assert.Equal(new Vector3(-40, 328, 0), GameObject.Find("Canvas/Scroll View/Viewport/Content").transform.localPosition);
        Assert.Equal("328", Field("Y"));
        p.Execute("key Escape");                                          // backtohome
        Assert.Equal("Home", SceneManagerName());
    }

    [Fact]
    public void J17_AnsweringAQuestionSendsTheAnswerAndBringsTheNextWithScoreAndReport()
    {
        Player p = At("Islands", Guid.NewGuid().ToString());                    // one run: the map, an island, the map again, another island
        p.Execute("click " + Islands + "1 Menu.Menu_Question");
        p.Execute("click Canvas/Button_Next DepartmentModel.Get_NewQuestion");
        // Get_NewQuestion stores the question, and each option under answerN@questionuid, in the
        // session.
        Assert.Equal("现金流断裂会导致企业破产吗？", GameRun.Session("question"));
        Assert.Equal("会", GameRun.Session("answer1@Q-01-1"));
        // A right answer moves on to Q-01-2, adds 10 to the score and counts it in the report.
        p.Execute("click Canvas/Button_A DepartmentModel.Set_Answer1Value");
        Assert.Equal("Q-01-2", GameRun.Session("questionuid"));
        Assert.Equal("短期贷款的期限通常超过五年吗？", GameRun.Session("question"));
        Assert.Equal("10", GameRun.Session("islandscore"));
        Assert.Contains("答对1题", GameRun.Session("islandreport"));
        // After the second right answer the score is 20, with 2 of 2 right.
        p.Execute("click Canvas/Button_B DepartmentModel.Set_Answer2Value");    // the last question, answered right
        Assert.Equal("20", GameRun.Session("islandscore"));
        Assert.Contains("答对2题，共2题", GameRun.Session("islandreport"));

        // With every question right, island 1 shows as captured on the map; the others stay plain.
        p.Execute("click Canvas/Btn_island Menu.Menu_IslandMap");
        Assert.Equal(new[] { "<color=#FF0000>财务岛（已占领！）</color>", "营销岛", "生产岛", "蓝海贸易" },
            new[] { 1, 2, 3, 4 }.Select(n => GameRun.Text(Islands + n + "/Text")));
        p.Execute("click " + Islands + "2 Menu.Menu_Question");
        p.Execute("click Canvas/Button_Next DepartmentModel.Get_NewQuestion");
        Assert.Equal("广告投放可以提升产品竞争力吗？", GameRun.Session("question"));
    }

    [Fact]
    public void Questions_AWrongAnswerStillBringsTheNextQuestionAndScoresNothing()
    {
        Player p = At("Question", null, "I-01");
        p.Execute("click Canvas/Button_Next DepartmentModel.Get_NewQuestion");
        // B is the wrong option for the first question, which was answered right with A above.
        p.Execute("click Canvas/Button_B DepartmentModel.Set_Answer2Value");
        Assert.Equal("Q-01-2", GameRun.Session("questionuid"));
        Assert.Equal("0", GameRun.Session("islandscore"));
        Assert.Contains("答对0题", GameRun.Session("islandreport"));
        // The report marks the island as not captured.
        Assert.Contains("未占领", GameRun.Session("islandreport"));
    }

    [Fact]
    public void J18_NoticesListedADetailShownMarkedReadAndAnotherAfterReturning()
    {
        Player p = At("Note");
        string game = DB.gameuid();
        Assert.Equal("欢迎参加企业经营模拟", GameRun.Text("Content/N1/Button/Text_Title"));
        p.Execute("click Content/N2/Button");
        Assert.Equal("岛屿测评已开放", GameRun.Text("Canvas/Background/NoteDetail/Title"));
        Assert.Equal("请到岛屿地图答题。全部答对即可占领岛屿。", GameRun.Text("Canvas/Background/NoteDetail/Memo"));
        // Opening a notice records its id on the server as read.
        Assert.Equal("N-02", ServerValue("ReadNote", game));
        p.Execute("click Canvas/Background/NoteDetail/Button_Return Note.ReturnList");
        // ReturnList removes the detail object, so another notice can open a new one.
        Assert.Null(GameObject.Find("Canvas/Background/NoteDetail"));
        p.Execute("click Content/N1/Button");
        Assert.Equal("欢迎参加企业经营模拟", GameRun.Text("Canvas/Background/NoteDetail/Title"));
        // 取一条通知的全文（Get_Notes：标题<mengyue1>信息）：存进会话，信息写到以标题命名的对象上
        p.Execute("click Canvas/Button_Notes Note.Get_Notes N-01");
        p.Wait(1);
        Assert.Equal("欢迎参加企业经营模拟<mengyue1>本次模拟共六年。请按任务列表完成每年的决策。", GameRun.Session("Notes"));
        Assert.Equal("本次模拟共六年。请按任务列表完成每年的决策。", GameRun.Text("Canvas/Note/Background/欢迎参加企业经营模拟/Text"));
    }

    [Fact]
    public void J18_ListItemViewShowsTheNoticesOfItsSession()
    {
        Player p = At("NoteList");
        string game = DB.gameuid();
        p.Execute("click Canvas/Button_Refresh DepartmentModel.Get_Note");
        Assert.Equal("岛屿测评已开放", GameRun.Text("Content/N-02/Button/Text_Title"));
        // Here the list comes from the Note session that Get_Note fills, and the rows are named by
        // notice id.
        p.Execute("click Content/N-02/Button");
        Assert.Equal("请到岛屿地图答题。全部答对即可占领岛屿。", GameRun.Text("Canvas/Background/NoteDetail/Memo"));
        p.Execute("click Canvas/Background/NoteDetail/Button_Return ListItemView.ReturnList");
        // After opening and returning, the server has N-02 as read.
        Assert.Equal("N-02", ServerValue("ReadNote", game));
        p.Execute("click Content/N-01/Button");
        Assert.Equal("欢迎参加企业经营模拟", GameRun.Text("Canvas/Background/NoteDetail/Title"));
        // 会话里还存着上一局的通知时进来：取回的通知换下旧的
        DB.Set_Session("Note", "[{\"cuid\":\"N-09\",\"title\":\"上一局的通知\",\"memo\":\"已过期\"}]");
        p.Execute("scene NoteList");
        p.Wait(1);
        // The rows follow the server's order, and the stale N-09 from the session is gone.
        Assert.Equal(new[] { "N-01", "N-02" },
            GameObject.Find("Canvas/Background/Scroll View/Viewport/Content").transform.Cast<Transform>().Select(t => t.name));
    }

    static string Field(string xy) { return GameObject.Find("Canvas/Button_Find/InputField_" + xy).GetComponent<UnityEngine.UI.InputField>().text; }

    static string SceneManagerName() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    /// <summary>What the server stand-in keeps for the game under key (its generic Get_ answer).</summary>
    static string ServerValue(string key, string gameuid)
    {
        // Result blocks until the server answers; the value is the data field of its JSON reply.
        string json = new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("MAKERGAME_SERVER")
            + "/Api/Get_" + key + ".ashx?rand=1&gameuid=" + gameuid).Result;
        return LitJson.JsonMapper.ToObject(json)["data"].ToString();
    }
}
