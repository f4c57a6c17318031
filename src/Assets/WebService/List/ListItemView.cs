/*
 * Shows a list of notes for the current game, user and year. Get_List asks the server for them and
 * the reply lands in the Note session value. Update polls that value every frame and rebuilds the
 * list through RefreshList whenever its text differs from what was last drawn. Clicking an entry
 * opens a detail panel via ShowDetail, and ReturnList marks that note read, hides the panel and
 * requests the list again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class ListItemView : WebView
{
    public GameObject playerprefab;
    public GameObject listframeobj;

    private int taskcount = 0;
    private bool isPostBack = false;
    private bool isviewed = false;
    private string taskliststr = "";
    private string viewedliststr = "";   // 列表上画着的通知（会话 Note 的内容）
    public bool submitok = true;
    /// <summary>
    /// Session key that holds the note list; Start sets it to Note.
    /// </summary>
    private string sessionname;
    void Start()
    {
        sessionname = "Note";
        Get_List();
        // The flags are reset after the request is sent, so Update redraws once the session holds
        // data; Set_Liststr sets isPostBack again if a list is already in the session.
        isPostBack = false;
        isviewed = false;
        taskliststr = "";
        Set_Liststr();
    }

    public void Get_List()
    {
        submitok = false;
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        GetWebData("Get_Note", WebPage.form_parameters);
    }

    public void Get_Details(string noteuid)
    {
        submitok = false;
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("noteuid", noteuid);
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        // Requests one note by id through Get_Notes, sending the same game, user and year fields
        // as Get_List.
        GetWebData("Get_Notes", WebPage.form_parameters);
    }

    void Update()
    {
        Set_Liststr();
        if (!taskliststr.Equals(viewedliststr)) isviewed = false;   // 会话里的通知换了（新的回发），列表要重画
        if (isPostBack) //当isPostBack==true回发结束时 
        {
            if (!isviewed)
            {
                // Once any list text has been seen, isPostBack stays true, so later session
                // changes redraw as soon as isviewed is cleared.
                isPostBack = true;
                viewedliststr = taskliststr;
                RefreshList();
                isviewed = true;
            }
        }
    }

    public void Set_Liststr()
    {
        taskliststr = DB.Get_SessionDefault(sessionname, "");
        // A value of just ] becomes [], and any non-empty value marks a reply as arrived.
        if (taskliststr.Equals("]"))
        {
            taskliststr = "[" + taskliststr;
        }
        if (taskliststr.Length > 0)
        {
            isPostBack = true;
        }
    }

    public void ShowDetail()
    {
        GameObject.Find("Canvas/Background").transform.Find("NoteDetail").gameObject.SetActive(true);
        print("xxx");
        // The clicked button carries the note id in para1 and its description in para2, both set
        // by RefreshList.
        string iid = EventSystem.current.currentSelectedGameObject.transform.GetComponent<ParameterList>().get_para1();
        string ititle = EventSystem.current.currentSelectedGameObject.transform.Find("Text_Title").GetComponent<Text>().text;
        string idesc = EventSystem.current.currentSelectedGameObject.transform.GetComponent<ParameterList>().get_para2();
        
            GameObject.Find("Canvas/Background/NoteDetail/Title").GetComponent<Text>().text = ititle;
            GameObject.Find("Canvas/Background/NoteDetail/Memo").GetComponent<Text>().text = idesc;
            // The id is kept on the detail panel so ReturnList can tell the server which note was
            // read.
            GameObject.Find("Canvas/Background/NoteDetail").GetComponent<ParameterList>().set_para1(iid);
            GameObject.Find("Canvas/Background/NoteDetail").transform.SetAsLastSibling();
            GameObject.Find("Canvas/Background/NoteDetail").SetActive(true);
            // Relies on RefreshList naming each item after its note id, so the path Content/ plus
            // the id resolves.
            GameObject.Find("Canvas/Background/Scroll View/Viewport/Content/" + iid+"/Button/Icon_Open").transform.SetAsLastSibling();
    }

    public void DoTaskDesc()
    {
        print("DoTaskDesc...");
    }

    // 【图标列表显示――刷新Post-Back列表】
    public void RefreshList()
    {
        taskliststr = DB.Get_SessionDefault(sessionname, "");
        string[][] jsonarray = DB.JsonString2TableArray(taskliststr);
        // Each row is read as id, title and description at indexes 0, 1 and 2.
        taskcount = jsonarray.Length;
        print("abc");
        // 修改：以List视图形式显示出来
        Vector3 startpos = new Vector3();
        startpos.x = 0;
        startpos.y = -699;
        startpos.z = 0;

        float angle = 0;
        foreach (Transform olditem in listframeobj.transform) Destroy(olditem.gameObject);   // 重画：先清掉旧的通知
        if (taskliststr.Length == 0)
        {

        }
        else
        {
            for (int i = 0; i < taskcount; i++)
            {
                // Every item is created at (0, -699, 0) with zero rotation before it is parented.
                GameObject NewListItem = GameObject.Instantiate(playerprefab, startpos, Quaternion.AngleAxis(angle, Vector3.up));
                string listframeobjpath = "Canvas/Background/Scroll View/Viewport/Content";
                
                // Assigning transform.parent keeps the world transform, which is why the local
                // scale is reset to 1 afterwards.
                NewListItem.transform.parent = listframeobj.transform;
                NewListItem.transform.Find("Button/Text_Title").GetComponent<Text>().text = jsonarray[i][1].ToString();
                NewListItem.transform.Find("Button").GetComponent<ParameterList>().set_para1(jsonarray[i][0].ToString());
                NewListItem.transform.Find("Button").GetComponent<ParameterList>().set_para2(jsonarray[i][2].ToString());
                NewListItem.name = jsonarray[i][0].ToString();
                // Every button's click runs ShowDetail, which finds its note from the currently
                // selected object.
                NewListItem.transform.Find("Button").GetComponent<ButtonEvents>().ClickButton += ShowDetail;
                NewListItem.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void ReturnList()
    {
        string iid = GameObject.Find("Canvas/Background/NoteDetail").GetComponent<ParameterList>().get_para1();
        print("iid=" + iid);
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("iid", iid);
        // Set_ReadNote is issued before the panel closes and Get_List requests a fresh list.
        WebPage.AjaxExec1("Set_ReadNote", "", WebPage.form_parameters);
        GameObject.Find("Canvas/Background/NoteDetail").SetActive(false);
        Get_List();
    }



}
