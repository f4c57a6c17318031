using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using System.Xml;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;

#if UNITY_4_6
using UnityEngine.UI;
#endif
public class Game : MonoBehaviour
{
    int cnt = 0;
    bool isGetDone = false;

    string DecName = "";
    string Exec_Method = "";
    string Qry_Method = "";

    string value = "0";
    Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    void Start()
    {

    }

    void Update()
    {
    }

    DepartmentModel model;

    void Awake()
    {
        model = GetComponent<DepartmentModel>();
    }

    public void Game_AI()
    {
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.GetData("AI");
    }

    public void Game_Return()
    {
        string useruid = DB.useruid();
        string token = DB.GateToken();
        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();

        DB.Set_Session("useruid", useruid);
        DB.Set_Session("token", token);

        UnityEngine.Application.LoadLevel("Companys");
    }

    public void Game_new_m()
    {
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string CompUid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();

        DB.Set_Session("compuid", CompUid);
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.Get_NewGameUid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("compuid", CompUid);
        Web.GetWebData("Game_New2", form_parameters);

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        Web.GetWebData("Get_TaskList", form_parameters);

        model.Get_Balances();
        DB.bLost = false;

        DB.Set_Session("compuid", CompUid);
        DB.Set_Session("company", company);
        DB.Set_Session("comptype", comptype);
    }

    public void Game_new()
    {
        Game_new_m();
        DB.Set_Session("company", "");
        UnityEngine.Application.LoadLevel("Home");
    }

    public void Game_new0_m()
    {
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string CompUid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();

        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.Get_NewGameUid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        WebPage.ExecWebData("Game_New", form_parameters);

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        WebPage.ExecWebData("Get_TaskList", form_parameters);

        model.Get_Balances();
        DB.bLost = false;

        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
    }

    public void Game_new0()
    {
    }

    private enum Click_Type
    {
        SUBMIT = 0,
        QUERY = 1,
    }

    IEnumerator PostHandler(Click_Type _type)
    {
        isGetDone = false;
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> kvp in form_parameters)
        {
            form.AddField(kvp.Key, kvp.Value);
        }

        string url = "www.baidu.com";
        if (_type == Click_Type.QUERY)
        {
            url = DB.WebServerUrl() + "/" + Qry_Method;
        }
        else if (_type == Click_Type.SUBMIT)
        {
            url = DB.WebServerUrl() + "/" + Exec_Method;
        }

        WWW w = new WWW(url, form);
        yield return w;

        if (w.isDone)
        {
            if (w.error != null)
            {
                if (w.error.Length > 0)
                {
                    Debug.Log(w.error);
                    Debug.Log(w.text);
                    isGetDone = true;
                }
                else if (w.error.Trim().Length == 0)
                {
                    ParsingXml(w.text, _type);
                }
            }
            else
            {
                ParsingXml(w.text, _type);
            }
        }
        cnt++;
    }

    private void ParsingXml(string _xml, Game.Click_Type _type)
    {
        string newXml = _xml;
        newXml = newXml.Replace(" ", "");
        newXml = newXml.Replace(" />", "/>");
        XmlDocument Doc = new XmlDocument();
        Doc.XmlResolver = null;
        Doc.LoadXml(_xml);
        string node = "/";

        XmlNode xn = Doc.SelectSingleNode(node);
        foreach (XmlNode xe in xn)
        {
            if (xe.InnerText.IndexOf("version") < 0)
            {
                string v = xe.InnerText;
                if (v.ToUpper().Equals("TRUE"))
                {

                }
                else if (v.ToUpper().Equals("FALSE"))
                {

                }
                else
                {
                    print("parse v:=" + v + "");
                    isGetDone = true;

                    GameObject ges;
                    ges = GameObject.Find("Canvas/Background/Text_Status");
                    ges.GetComponent<Text>().text = "您已经成功新开一局游戏，马上退出重进游戏！";

                    StartCoroutine(Reloading());
                }
            }
            isGetDone = true;
            isGetDone = true;
        }
        isGetDone = true;
    }

    IEnumerator Reloading()
    {
        yield return new WaitForSeconds(5);
        UnityEngine.Application.LoadLevel("Loading");
    }

    public void Game_quit()
    {
        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();
        UnityEngine.Application.LoadLevel("Login");
        UnityEngine.Application.Quit();
    }
}
