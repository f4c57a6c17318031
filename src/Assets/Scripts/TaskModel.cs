/*
 * Fetches the task list from the server, caches it in the session, and turns the cached JSON array
 * into task structs. GetData posts game, user, year and token with key "TaskList" through
 * WebPage.AjaxSetData1 and names ParseData as the reply handler. ParseData stores only the reply's
 * "data" member under the "TaskList" session key. GetTaskList later reads that key back, so it
 * needs ParseData to have run first.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using LitJson;

public class TaskModel : MonoBehaviour {

	public struct TTaskItem{
		public string iseq;
		public string decode;
		public string decname;
		public string taskname;
		public string taskmenu;
		public string defaultdec;
		public string taskdesc;
	}

	/// <summary>
	/// 以下代码用处为执行拉取tasktask任务数据。业务逻辑上来说不应该放在客户端，需要更动态性。
	/// 本次还是把拉取的数据放在客户端执行。以便兼容。
	/// 以下成员皆为暂时用法。
	/// 获取数据太多。没有办法单个获取提高效率。只好整批存储然后利用UI进行选择
	/// </summary>
	public void PutData(string value)
	{

    }

    // Use this for initialization
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {

    }


    public void GetData(string resultdata)
	{
		System.Collections.Generic.Dictionary<string,string> formdata = new System.Collections.Generic.Dictionary<string, string>();
		formdata.Clear ();
		formdata.Add ("gameuid", DB.gameuid ());
		formdata.Add ("useruid", DB.useruid ());
		formdata.Add ("iyear", DB.GateYear ());
		formdata.Add ("token", DB.GateToken ());
		formdata.Add ("key", "TaskList");
		WebPage.AjaxSetData1 ("Get_TaskList", "TaskList", formdata, this.ParseData);
	}

	public void ParseData(string resultdata)
	{
		print ("解析数据，跟踪...." + resultdata);
		// The reply must be a JSON object with a "data" member; that member is re-serialized to
		// text before it goes into the session.
		JsonData js1 = LitJson.JsonMapper.ToObject (resultdata);
		DB.Set_Session ("TaskList", js1 ["data"].ToJson ());
	}

    /// <summary>
    /// Builds one struct per array element, copying five string fields by name. An element that
    /// lacks one of those names fails on its ToString call. TaskService also writes a comma-joined
    /// string under this same session key.
    /// </summary>
    public TaskModel.TTaskItem[] GetTaskList()
    {
        string tasklist = DB.Get_Session("TaskList");

        Newtonsoft.Json.Linq.JArray js2 = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(tasklist);

        TaskModel.TTaskItem[] TaskItems = new TaskModel.TTaskItem[js2.Count];

        for (int i = 0; i < js2.Count; i++)
        {
            TaskItems[i].iseq = js2[i]["iseq"].ToString();
            TaskItems[i].taskname = js2[i]["taskname"].ToString();
            TaskItems[i].taskmenu = js2[i]["taskmenu"].ToString();
            TaskItems[i].defaultdec = js2[i]["defaultdec"].ToString();
            TaskItems[i].taskdesc = js2[i]["taskdesc"].ToString();
        }

		return TaskItems;
	}

}
