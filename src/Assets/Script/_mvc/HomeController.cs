/*
 * Runs the Home scene. Start binds each HomeModel change event to a HomeView setter. It then sends
 * one keyed request per value through Get_KeyValue and loads seven department policies. Each reply
 * comes back through Parse_keyvalue, which checks the JSON code and chooses, by method name,
 * whether to set a model property or a session entry. Setting a property triggers its event, which
 * refreshes the view. Every frame, Update clears the view's text fields, works out the bankrupt
 * flag from the session "bankroll" value, pops the Queue component, and shows the bankruptcy
 * message or the end-of-game message.
 */
using LitJson;
using System;
using System.Net.Sockets;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class HomeController : MonoBehaviour
{
    private HomeModel model;
    private HomeView view;
    public static HomeController _instance;
    /// <summary>
    /// Shared by all instances; Get_KeyValue clears and refills it for every request.
    /// </summary>
    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    void Awake()
    {
        _instance = this;
        model = GetComponent<HomeModel>();
        view = GetComponent<HomeView>();
    }

    void Start()
    {
        print("home 启动：:" + DateTime.Now.ToLongTimeString());
        model.OnUsernameChange += new OnValueChangeEventHandle(view.SetUsername);
        model.OnLessonnameChange += new OnValueChangeEventHandle(view.SetLessonname);
        model.OnTeamnameChange += new OnValueChangeEventHandle(view.SetTeamname);
        model.OnMoneyChange += new OnValueChangeEventHandle(view.SetMoney);
        model.OnGoodwillChange += new OnValueChangeEventHandle(view.SetGoodwill);
        // OnCompetitiveChange and OnProductMarketChange both drive SetPower, and both ranking
        // events drive SetPosition.
        model.OnCompetitiveChange += new OnValueChangeEventHandle(view.SetPower);
        model.OnTasklistChange += new OnValueChangeEventHandle(view.SetTask);
        model.OnNotelistChange += new OnValueChangeEventHandle(view.SetNote);
        model.OnRankingChange += new OnValueChangeEventHandle(view.SetPosition);
        model.OnRankingListChange += new OnValueChangeEventHandle(view.SetPosition);
        model.OnProductMarketChange += new OnValueChangeEventHandle(view.SetPower);
        model.OnQueueChange += new OnValueChangeEventHandle(view.SetQueue);

        // Each call sends one request; the second argument is posted as "key" and comes back to
        // the callback as KeyCode.
        Get_KeyValue("Get_User", "User");
        Get_KeyValue("Get_LessonName", "LessonName");
        Get_KeyValue("Get_Competitive", "Competitive");
        Get_KeyValue("Get_Goodwill", "Goodwill");
        Get_KeyValue("Get_Ranking", "Ranking");
        Get_KeyValue("Get_RankingList", "RankingList");
        Get_KeyValue("Get_TaskList", "TaskList");
        Get_KeyValue("Get_ProductMarket", "ProductMarket");
        Get_KeyValue("Get_Noderight", "Noderight");
        Get_KeyValue("Get_NoteList", "NoteList");
        Get_KeyValue("Get_IslandList", "IslandList");
        // The key "1002" matches the field that the Get_Balance branch reads from data.
        Get_KeyValue("Get_Balance", "1002");
        Get_KeyValue("Get_Gate", "Gate"); //年度关卡
        Config.LoadDeptPolicy("FN");
        Config.LoadDeptPolicy("GM");
        Config.LoadDeptPolicy("HR");
        Config.LoadDeptPolicy("MR");
        Config.LoadDeptPolicy("OP");
        Config.LoadDeptPolicy("RD");
        Config.LoadDeptPolicy("SL");

        print("debug1:" + DateTime.Now.ToLongTimeString());
    }

    /// <summary>
    /// Posts gameuid, useruid, iyear, token and key, all taken from DB except key.
    /// </summary>
    public void Get_KeyValue(string method, string key)
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());
        form_parameters.Add("key", key);
        WebPage.AjaxGetData3(method, key, form_parameters, new WebPage.callback3(Parse_keyvalue));
    }

    /// <summary>
    /// Expects a reply like {"code":...,"message":...,"data":...}; a code other than "0" prints the
    /// message and stops.
    /// </summary>
    public void Parse_keyvalue(string Method,string KeyCode,string resultdata)
    {
        UnityEngine.Debug.Log(Method+"-->data:=" + resultdata+"@" + DateTime.Now.ToLongTimeString());
        string errcode = "";
        JsonData results = JsonMapper.ToObject(resultdata);
        if (results["code"].ToString() != "0")
        {
            print(Method + ":" + results["message"].ToString());
        }
        else
        {
            switch (Method)
            {
                case "Get_User":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    JsonData data1 = JsonMapper.ToObject(resultdata);
                    // HomeModel is fetched again before its properties are set.
                    model = GetComponent<HomeModel>();
                    print(data1["data"]["cusername"].ToJson());
                    // ToJson returns JSON text, so a string value keeps its quotes when it is
                    // passed to Util.UnicodeToString.
                    model.Username = Util.UnicodeToString(data1["data"]["cusername"].ToJson());
                    model.Teamname = Util.UnicodeToString(data1["data"]["teamname"].ToJson());
                    break;
                case "Get_LessonName":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    model.Lessonname = Util.UnicodeToString(JsonMapper.ToObject(resultdata)["data"].ToJson());
                    break;
                case "Get_Competitive":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    model.Competitive = JsonMapper.ToObject(resultdata)["data"].ToJson();
                    break;
                case "Get_Goodwill":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    model.Goodwill = JsonMapper.ToObject(resultdata)["data"].ToJson();
                    break;
                case "Get_Ranking":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    // Quotes are trimmed: data "3" gives "\"3\"" from ToJson, then "3"; an empty
                    // data string becomes "" and the rank falls back to "1".
                    string ranking1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Trim(new char[] { '"' });
                    if (ranking1.Length == 0)
                    {
                        ranking1 = "1";
                    }
                    model.Ranking = ranking1;
                    break;
                case "Get_TaskList":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    string tl_tmp;
                    tl_tmp = Util.UnicodeToString(JsonMapper.ToObject(resultdata)["data"].ToJson());
                    print("TaskList=" + tl_tmp);
                    // The data is parsed a second time here; tl_tmp is only printed.
                    model.Tasklist = Util.UnicodeToString(JsonMapper.ToObject(resultdata)["data"].ToJson());
                    break;
                case "Get_RankingList":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    string rankinglist = Util.UnicodeToString(JsonMapper.ToObject(resultdata)["data"].ToJson());
                    print("RankingList=" + rankinglist);
                    model.RankingList = rankinglist;
                    // Also stored in the session under "RankingList".
                    DB.Set_Session("RankingList", rankinglist);
                    break;
                case "Get_ProductMarket":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    model.ProductMarket = JsonMapper.ToObject(resultdata)["data"].ToJson();
                    break;
                case "Get_NoteList":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    model.Notelist = Util.UnicodeToString(JsonMapper.ToObject(resultdata)["data"].ToJson());
                    break;
                case "Get_Balance":
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim(new char[] { '"' }).Equals("0"))
                    {
                        // data is an object keyed by account code; its "1002" value is stored in
                        // the session as "bankroll", which Update reads every frame.
                        model.Bankroll = JsonMapper.ToObject(resultdata)["data"]["1002"].ToJson();
                        DB.Set_Session("1002", model.Bankroll);
                        DB.Set_Session("bankroll", model.Bankroll);
                    }
                    else
                    {
                        print(JsonMapper.ToObject(resultdata)["message"].ToJson().Trim(new char[] { '"' }));
                    }
                    break;
                case "Get_Gate":
                    print("年度关卡！");
                    // Quotes are removed so GateYear holds plain digits; Update passes it to
                    // int.Parse.
                    DB.Set_Session("GateYear", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", ""));
                    break;
                // Start does not request this method; the branch runs only if such a reply
                // arrives.
                case "Get_CloseYear":
                    print("年度关卡2！");
                    DB.Set_Session("CloseYear", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", ""));
                    break;
                default:
                    print("解析数据，跟踪...." + Method + "===" + resultdata);
                    if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim(new char[] { '"' }).Equals("0"))
                    {
                        // Stores data under the lowercased key, so "Noderight" is saved as
                        // "noderight" and "IslandList" as "islandlist".
                        DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Trim(new char[] { '"' }));
                    }
                    break;
            }

        }
    }

    void Update()
    {
        view.SetUsername("");
        view.SetLessonname("");
        view.SetTeamname("");
        view.SetMoney("");
        view.SetGoodwill("");
        view.SetPower("");
        view.SetPosition("");
        view.SetPower("");
        view.SetYear("");

        // Adding "" turns a null session value into "", and blank text then becomes "0"; for
        // example "-1500.5" gives a negative number and sets bLost.
        string balance = DB.Get_Session("bankroll") + "";

        if (balance == null) { balance = ""; }

        if (balance.Trim().Length == 0)
        {
            balance = "0";
        }
        if (Convert.ToDouble(balance) < 0)
        {
            DB.bLost = true;
        }
        else
        {
            DB.bLost = false;
        }

        // While bankrupt, the message is queued again on every frame.
        if (DB.bLost == true)
        {
            view.SetQueue("资金链断裂，你已经破产了！");
            DB.AddMessage("Lost", "资金链断裂，你已经破产了！");
            DB.AddMessage("Lost", "资金链断裂，你已经破产了！");
        }

        // A Queue component must be on this GameObject, or this call throws each frame.
        GetComponent<Queue>().pop();

        if (DB.BQuit == true)
        {
            UnityEngine.Application.LoadLevel("Loading");
        }

        // The bankruptcy message takes priority; otherwise GateYear 7 or higher shows the message
        // that the six-year run is over.
        if (DB.bLost == true)
        {
            view.SetQueue("<color=#FF0000>资金链断裂，你已经破产了！</color>");
        }
        else if (int.Parse(DB.GateYear()) >= 7)
        {
            view.SetQueue("<color=#FF0000>六年经营模拟经营已经结束！</color>");
        }

    }
    public void DebugLog(string s)
    {
        print(s);
    }


}
