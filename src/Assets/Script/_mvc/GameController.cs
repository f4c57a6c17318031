/*
 * Wires GameModel change events to GameView setters and starts a new game on the server. newgame
 * saves the session values it needs, clears PlayerPrefs and task state, writes those values back,
 * and sends Set_AddGame through WebPage.AjaxGetData. Parse_AddGame then loads the Home scene if
 * the JSON reply's code is "0". Unity runs Awake before Start, so the model and view fields are
 * set before Start subscribes to the events. IEGetData_newgame sends a plain GET instead and
 * passes the reply to AfterNewGame, which also goes to Home.
 */
using System.Collections;
using LitJson;
using System;
using System.Net.Sockets;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    private GameModel model;
    private GameView view;
    /// <summary>
    /// Set in Awake, so it points at the most recently woken GameController.
    /// </summary>
    public static GameController _instance;
    /// <summary>
    /// Static, so every GameController shares it; newgame clears and refills it before each
    /// request.
    /// </summary>
    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    void Awake()
    {
        _instance = this;
        model = GetComponent<GameModel>();
        view = GetComponent<GameView>();
    }

    void Start()
    {
        // view is used without a check, so a GameModel on this object needs a GameView beside it.
        if (model != null)
        {
            model.OnGameuidChange += new OnValueChangeEventHandle(view.SetGameuid);
            model.OnIYearChange += new OnValueChangeEventHandle(view.SetIYear);
        }
    }

    public void newgame()
    {
        DB.bLost = false;
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string CompUid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        // These values are read before the wipe below so they can be written back after it.
        string token = DB.Get_Session("token");

        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();

        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");
        DB.Set_Session("token", token);

        // This overwrites the zero GUID from a few lines up, so the request carries the selected
        // company; the zero GUID is set again after the request is queued.
        DB.Set_Session("compuid", CompUid);
        DB.Set_Session("company", company);
        DB.Set_Session("comptype", comptype);

        string gameuid = DB.Get_NewGameUid();
        string token1 = DB.GateToken();

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("compuid", CompUid);
        form_parameters.Add("company", company);
        form_parameters.Add("comptype", comptype);
        form_parameters.Add("iyear", "1");
        form_parameters.Add("token", token1);
        // The reply goes to the static Parse_AddGame, which gets the method name and the raw
        // response text.
        WebPage.AjaxGetData("Set_AddGame", form_parameters, new WebPage.callback(Parse_AddGame));

        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
    }

    public static void Parse_AddGame(string method,string text)
    {
        UnityEngine.Debug.Log("data:=" + text);
        string errcode = "";
        JsonData results = JsonMapper.ToObject(text);
        // Only "code" and "message" are read; a non-zero code is printed and the current scene
        // stays.
        if (results["code"].ToString() != "0")
        {
            print(method + ":" + results["message"].ToString());
        }
        else
        {
            DB.bLost = false;
            print("启动home开始：" + DateTime.Now.ToLongDateString());
            SceneManager.LoadScene("Home");
        }
    }

    void Update()
    {
        // Negative forward turns clockwise; at 300 degrees per second and 60 frames per second,
        // that is 5 degrees per frame.
        Waiting.transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
    }

    public float rotateSpeed = 300f;
    public GameObject Waiting;

    private IEnumerator IEGetData_newgame(string webapi,string gameuid)
    {
        using (UnityWebRequest www=new UnityWebRequest())
        {
            www.url = webconfig.Get_ServerUrl()+"/"+webapi+".ashx";
            // The query always asks for year 1, and the values are appended as they are.
            www.url = www.url + "?gameuid=" + gameuid + "&useruid=" + DB.useruid()+"&iyear=1";
            www.method = "GET";
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();
            print("debug:" + www.url);
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log("data:=" + www.downloadHandler.data+"");//打印二进制数据
                string resultdata = www.downloadHandler.text;
                // Network errors are only logged; only a successful reply reaches AfterNewGame.
                AfterNewGame(webapi, gameuid, resultdata);
            }
        }
    }

    /// <summary>
    /// resultdata is not read; any method name except "xxx" clears bLost and loads Home.
    /// </summary>
    public void AfterNewGame(string Method, string gameuid, string resultdata)
    {
        switch (Method)
        {
            case "xxx":
                break;
            default:
                DB.bLost = false;
                print("启动home开始：" + DateTime.Now.ToLongDateString());
                SceneManager.LoadScene("Home");
                break;
        }
    }


    public void DebugLog(string s)
    {
        print(s);
    }
}
