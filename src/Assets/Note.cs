/*
 * Fetches notices from a server and shows them as a list and a detail panel on a Unity canvas.
 * Start clears state and requests the list. Each request fills the shared form_parameters with
 * identity and token values and passes Parse_keyvalue to WebPage as the callback. Parse_keyvalue
 * strips tags, checks the JSON reply and routes it by method name. A list reply builds one prefab
 * row per notice, each carrying its row number, id and memo in a ParameterList; clicking a row
 * opens the detail panel and sends a read mark for that id.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

using LitJson;
using System;


public class Note : WebView
{
    private bool isGetDone = false;
    private string DecName = "";
    private JsonData taskjson;
    private string Exec_Method = "";
    private string Qry_Method = "";
    private string value = "0";
    private string maxsecond = "10";
    private int taskcount = 0;
    /// <summary>
    /// Every request method clears this dictionary before adding its keys, so keys from an earlier
    /// call never carry into the next one.
    /// </summary>
    Dictionary<string, string> form_parameters = new Dictionary<string, string>();
    Dictionary<string, string> NoteList = new Dictionary<string, string>();
    public GameObject playerprefab;
    public GameObject tasklistframeobj;
    private bool isPostBack = false;
    public bool submitok = true;
    private int noteindex = 0;
    JsonData jsdata = new JsonData();

    private enum Click_Type
    {
        SUBMIT = 0,
        QUERY = 1,
    }

    void Start()
    {
        print("显示公告！");
        NoteList.Clear();
        // The reply arrives later through Parse_keyvalue, which builds the rows.
        Get_NoteList();

    }

    // Update is called once per frame
    void Update()
    {
        if (!isPostBack)
        {

        }
    }
    public void ReturnList()
    {
        GameObject.Find("Canvas/Background/NoteDetail").SetActive(false);
    }
    public void ViewDetail(string emailindex)
    {
        // The dictionary indexer throws KeyNotFoundException when emailindex has no entry; the
        // value names the child under Canvas/Note/Background whose text is copied into the detail
        // panel.
        string keyvalue = NoteList[emailindex];
        GameObject.Find("Canvas/Note/Background/NoteDetail/Text").GetComponent<Text>().text= GameObject.Find("Canvas/Note/Background/" + keyvalue + "/Text").GetComponent<Text>().text;
        GameObject.Find("Canvas/Note/Background/NoteDetail").transform.SetAsLastSibling();
        GameObject.Find("Canvas/Note/Background/NoteDetail").SetActive(true);

        // Moving Icon_Open to the last sibling draws it above the other children of the row.
        GameObject.Find("Canvas/Background/" + keyvalue + "/Icon_Open").transform.SetAsLastSibling();
    }
    public void test()
    {
        print("test");
    }
    public void ViewDetails()
    {
        print("ViewDetails");
        // The clicked button is taken from the EventSystem, so this only works as a click handler;
        // Text_Title holds the values RefreshNoteList stored: para1 the 1-based row number, para2
        // the notice id, para3 the memo.
        string title = EventSystem.current.currentSelectedGameObject.transform.Find("Text_Title").GetComponent<Text>().text;
        string indexstr = EventSystem.current.currentSelectedGameObject.transform.Find("Text_Title").GetComponent<ParameterList>().get_para1();
        string noteid = EventSystem.current.currentSelectedGameObject.transform.Find("Text_Title").GetComponent<ParameterList>().get_para2();
        string memo = EventSystem.current.currentSelectedGameObject.transform.Find("Text_Title").GetComponent<ParameterList>().get_para3();
        GameObject.Find("Canvas/Background").transform.Find("NoteDetail").gameObject.SetActive(true);
        GameObject.Find("Canvas/Background/NoteDetail/Title").GetComponent<Text>().text = title.Replace("\"", "");
        GameObject.Find("Canvas/Background/NoteDetail/Memo").GetComponent<Text>().text = memo.Replace("\"", "");
        GameObject.Find("Canvas/Background/NoteDetail").transform.SetAsLastSibling();
        GameObject.Find("Canvas/Background/NoteDetail").SetActive(true);
        // Rows are named N plus their row number, so row 3 is found at Content/N3.
        GameObject.Find("Canvas/Background/Scroll View/Viewport/Content/N" + indexstr + "/Button/Icon_Open").transform.SetAsLastSibling();
        // The server reply comes back through Parse_keyvalue and falls into its default branch.
        Set_NoteRead(noteid);

    }
    #region 获取消息数据
    public void Get_NoteList()
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData3("Get_NoteList", "", form_parameters, Parse_keyvalue);
    }
    public void Set_NoteRead(string noteuid)
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());
        // key carries the notice id read from para2 of the clicked row.
        form_parameters.Add("key", noteuid);
        WebPage.AjaxSetData("Set_ReadNote", "", form_parameters, Parse_keyvalue);
    }

    //-----获取最新通知--
    public void Get_Notes(string noteuid)
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());     
        // Same identity fields as Get_NoteList plus the notice id; the reply is routed to
        // Parse_Notes.
        form_parameters.Add("key", noteuid);
        WebPage.AjaxGetData3("Get_Notes", "", form_parameters, Parse_keyvalue);
    }
    #endregion

    #region 数据解析
    //--解析从服务器端返回的信息---
    public void Parse_keyvalue(string Method, string KeyCode, string resultdata)
    {
        Debug.Log(Method + "-->data:=" + resultdata);
        string rawdata = resultdata;//未清除标签的整个回复：Get_Notes 的标题与信息以 <mengyue1> 分隔
        resultdata = deltag(resultdata);//清除所有标签

        // IndexOf returns 0 for a match at the very start, so only a match after the first
        // character counts; a reply with result false is logged and dropped.
        if (resultdata.IndexOf("\"result\":\"false\"") > 0)
        {
            print("数据无效");
        }
        else
        {
            JsonData jd = JsonMapper.ToObject(resultdata);
            // A nonzero code is logged with the server's message and nothing else happens.
            if (jd["code"].ToString() != "0")
            {
                print(Method + ":" + jd["message"].ToString());
            }
            else
            {

                string rd = "";
                try
                {
                    rd = jd["data"].ToJson();
                    rd = zhuanma(rd);
                }
                catch (Exception e)
                {
                    print("解析报错报错报错报错报错报错报错报错报错报错报错报错:" + Method + "," + KeyCode);
                    Console.WriteLine("{0} Exception caught.", e);
                    // Processing stops here when reading or serializing data throws.
                    return;
                }
                rd = deltag(rd);//清除所有标签
                // Once quotes are removed, data that is exactly [], ] or [ is treated as empty and
                // only logged; for example a data value of "[]" becomes [] and is rejected.
                if (rd.Replace("\"", "").Replace("\"", "") == "[]")
                {
                    print("解析数据异常");
                }
                else if (rd.Replace("\"", "").Replace("\"", "") == "]")
                {
                    print("解析数据异常");
                }
                else if (rd.Replace("\"", "").Replace("\"", "") == "[")
                {
                    print("解析数据异常");
                }
                else
                {
                    print("解析" + Method + "后的数据是：" + rd);
                    switch (Method)
                    {
                        case "Get_NoteList":
                            Parse_NoteList(rd);
                            break;
                        case "Get_Notes":
                            // The raw reply is passed, not rd, so the separator that SetNotes
                            // splits on has not been removed by deltag.
                            Parse_Notes(rawdata);
                            break;
                        default:
                            {

                                // Any other method, such as Set_ReadNote, stores its data with all
                                // quotes removed in the session under the lower-cased KeyCode when
                                // code is 0.
                                if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
                                {
                                    DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim('\"'));
                                }
                            }
                            break;
                    }

                } 
            }
        }

    }


    public void Parse_NoteList(string resultdata)
    {
        SetNoteList(resultdata);
    }

    public void Parse_Notes(string resultdata)
    {
        if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim('\"').Equals("0"))
        {
            // data is unescaped and stripped of quotes, cached in the session as Notes, then split
            // into title and text.
            string notes = zhuanma(JsonMapper.ToObject(resultdata)["data"].ToJson()).Replace("\"", "").Replace("\"", "");
            DB.Set_Session("Notes", notes);
            SetNotes(notes);
        }
        else
        {
            print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('\"'));
        }

    }
    public void SetNoteList(string v1)
    {
        print("解析note=" + v1);
        RefreshNoteList(v1);
    }
    public void SetNotes(string v1)
    {
        // With no marker the array has one element and nothing is shown; for "A<mengyue1>B" the
        // text of Canvas/Note/Background/A/Text becomes B.
        string[] vv = v1.Split(new string[] { "<mengyue1>" }, StringSplitOptions.None);
        if (vv.Length > 1)
        {
            string key = vv[0];//标题
            string notes = vv[1];//信息
            GameObject.Find("Canvas/Note/Background/" + key + "/Text").GetComponent<Text>().text = notes;
        }
    }
    //------------------刷新公告列表------------
    public void RefreshNoteList(string ItemString)
    {

        // ItemString is read as a JSON array of objects with title, cuid and memo fields.
        JsonData Detail = JsonMapper.ToObject(ItemString);
        // Every row is instantiated at this same position with zero rotation.
        Vector3 pos = new Vector3(850f, -258f, 0f);
        float rotate = 0;
        if (ItemString.Length > 0)
        {

        }
        else
        {
            return;
        }
        int pCount = Detail.Count;
        for (int i = 0; i < pCount; i++)
        {
            GameObject Empty = GameObject.Instantiate(playerprefab, pos, Quaternion.AngleAxis(rotate, Vector3.up));

            string p = "Canvas/Background/Scroll View/Viewport/Content";

            // Assigning parent keeps the world transform, so localScale is reset to 1 afterwards.
            Empty.transform.parent = GameObject.Find(p).transform;
            Empty.transform.localScale = new Vector3(1f, 1f, 1f);
            // Row numbers start at 1, so the first notice becomes N1 with para1 "1".
            noteindex = i + 1;

            Empty.transform.Find("Button/Text_Title").GetComponent<Text>().text = zhuanma(Detail[i]["title"].ToJson().ToString().Replace("\"", ""));
            Empty.transform.Find("Button/Text_Title").GetComponent<ParameterList>().set_para1(noteindex.ToString());
            Empty.transform.Find("Button/Text_Title").GetComponent<ParameterList>().set_para2(Detail[i]["cuid"].ToJson().ToString().Replace("\"", ""));
            // memo keeps its JSON quotes here; ViewDetails removes them when showing it.
            Empty.transform.Find("Button/Text_Title").GetComponent<ParameterList>().set_para3(zhuanma(Detail[i]["memo"].ToJson().ToString()));

            Empty.name = "N" + noteindex.ToString();
            // Each row's ButtonEvents calls ViewDetails on click, which reads these values back
            // from the selected object.
            Empty.transform.Find("Button").GetComponent<ButtonEvents>().ClickButton += new ButtonEvents.ButtonDelegate(ViewDetails);

        }



    }

    //--清除尖括号标签----
    public string deltag(string s)
    {
        int iss;
        int jss = 0;
        // Each pass cuts from the first < to the next > after it; for "a<b>c" those sit at 1 and
        // 3, giving "ac". The loop runs only while a < sits after the first character, and stops
        // when a < has no closing >.
        while (s.IndexOf("<") > 0)
        {
            iss = s.IndexOf("<");
            jss = s.IndexOf(">", iss);
            if (jss < 0)
            {
                break;
            }
            s = s.Substring(0, iss) + s.Substring(jss + 1, s.Length - jss - 1);
        }
        return s;
    }

    public string zhuanma(string s)
    {
        System.Text.RegularExpressions.Regex reUnicode = new System.Text.RegularExpressions.Regex(@"(?i)\\[uU]([0-9a-f]{4})");

        s = reUnicode.Replace(s, m =>
        {
            return ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
        });
        return s;
    }
    #endregion

    public void ShowTaskDesc()
    {
        print("ShowTaskDesc....");

    }

}
