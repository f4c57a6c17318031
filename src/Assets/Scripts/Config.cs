/*
 * Loads the game's configuration before the player reaches the Home scene. Start sends one
 * Get_DeptPolicy request for each of eight department keys and one Get_MessageList request, then
 * resets the Web resource counters and queues six department XML resources. The responses come
 * back through Parse_DeptPolicy, which saves the policy array in PlayerPrefs, and
 * Parse_Messagelist, which copies key/value pairs into the DB session. AfterQuery handles the same
 * two method names when a reply arrives through the WebView path. Update checks Web.LoadResourceOK
 * every frame and moves on once it is true.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UC = UnityEngine.Networking.UnityWebRequest;

public class Config : WebView
{
	// Use this for initialization
	int cnt = 0;
	void Start()
	{
        DB.BQuit = false;
		MonoBehaviour.print("Begin config!");

        // Each department key is a separate request, and its reply is handled by Parse_DeptPolicy.
        // The shared form_parameters dictionary is cleared and refilled inside every call.
        LoadDeptPolicy("FN");

        LoadDeptPolicy("GM");

        LoadDeptPolicy("HR");

        LoadDeptPolicy("MR");

        LoadDeptPolicy("OP");

        LoadDeptPolicy("RD");

        LoadDeptPolicy("SL");

        LoadDeptPolicy("4P");

        LoadMessageList();

        // The session flag is "0" while loading is under way; Update sets it to "1" once
        // Web.LoadResourceOK becomes true.
        DB.Set_Session("LoadingCheck_LoadXml", "0");
       
        MonoBehaviour.print("Application.streamingAssets=" + Application.streamingAssetsPath);
		MonoBehaviour.print("Application.persistentDataPath=" + Application.persistentDataPath);
		MonoBehaviour.print("Application.dataPath=" + Application.dataPath);
		MonoBehaviour.print("Application.temporaryCachePath=" + Application.temporaryCachePath);


		// Both values are reset before ReadXMlConfig queues its files, so Update reacts only to
		// this load and not to a flag left over from an earlier one.
		Web.LoadResourceCnt = 0;
		Web.LoadResourceOK = false;

		ReadXMlConfig();
	}

	// Update is called once per frame
	void Update()
	{

		// This block runs on every frame while the flag stays true. The Home scene is loaded only
		// when the stored phone number is non-empty and is not the one literal value tested below;
		// otherwise the scene stays as it is.
		if (Web.LoadResourceOK)
		{
			DB.Set_Session("LoadingCheck_LoadXml", "1");
            string sPhonenumber = DB.Get_Phonenumber();
			if (sPhonenumber == null)
				sPhonenumber = "";
			if (sPhonenumber.Equals(""))
			{
			}else
				if (sPhonenumber.Equals("12345678901"))
                {
				}
            else
            {
				//判斷個人當前所在年，之後跳轉
				Application.LoadLevel("Home");

				string n = DB.Get_SessionDefault("newmenu", "Home");
                // Home is recorded as both the previous and the current menu for code that reads
                // these session keys.
                DB.Set_Session("oldmenu", "Home");
				DB.Set_Session("newmenu", "Home");
			}

		}


	}

	/// <summary>
	/// Coroutine that downloads DB.WebDownloadUrl() plus FileName and stores the body in the
	/// session under the file name. If the download reports an error, it logs and stops early
	/// without counting. An empty FileName skips the download but still logs and counts.
	/// </summary>
	private IEnumerator LoadXML(string FileName)
	{
		string FullFileName = "";
		if (!FileName.Equals(""))
		{
			FullFileName = DB.WebDownloadUrl() + FileName;
			MonoBehaviour.print("sPath=" + FullFileName);
			WWW www = new WWW(FullFileName);//这个文件应该包裹在data里，或者assets

			yield return www;

			MonoBehaviour.print("ParseXml FullFileName =" + FullFileName);
			if (!string.IsNullOrEmpty(www.error))
			{
				MonoBehaviour.print("更新配置文件" + FileName + "失败：" + www.error);
				yield break;
			}

			// The file name itself is the session key, so a later load of the same file replaces
			// this text.
			DB.Set_Session(FileName, www.text);
		}

		MonoBehaviour.print(FileName + "xml:=" + DB.Get_Session(FileName));
		string sShow = "xml 装载成功！";
		DateTime sTime = DateTime.Now;
        sTime = sTime.ToUniversalTime();
        Debug.Log(sShow + sTime.ToString());

		// cnt grows only on a successful download or an empty file name, never on the error path
		// above.
		cnt = cnt + 1;
	}



	public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();//定义名为form_parameters的字典数组，用于存setform数据

	/// <summary>
	/// Requests the server's key/value message list for the current game, user and year.
	/// Parse_Messagelist handles the reply.
	/// </summary>
	public static void LoadMessageList()
    {//从服务器上取到自定义的信息
        form_parameters.Clear();
        form_parameters.Add("gameuid",DB.gameuid());//gameuid
        form_parameters.Add("useruid",DB.useruid());//useruid
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData("Get_MessageList", form_parameters, Parse_Messagelist);
    }

	public static void Parse_Messagelist(string method, string text)
	{
		MonoBehaviour.print(method + " getdata=" + text);
		string sResult = "";
        JsonData jd = JsonMapper.ToObject(text);

        // The reply is an object with code, message and data fields; any code other than "0" is
        // logged and nothing is stored.
        if (jd["code"].ToString() != "0")
        {
            MonoBehaviour.print(method + ":" + jd["message"].ToString());
        }

        else
        {
            string sData = jd["data"] == null ? "" : jd["data"].ToJson();
			MonoBehaviour.print("parsedata=" + sData);
            //这里，之后如果没有数据会导致崩溃
			
            if (sData.Length > 4)
			{
				// Only serialized data longer than four characters is read, which skips an empty
				// array "[]". Each element's key field becomes a session key holding its value
				// field.
				JsonData jd2 = jd["data"];
				MonoBehaviour.print("JsonMessageList=" + sData + "(" + jd2.Count.ToString() + ")");

				for (int i = 0; i < jd2.Count; i++)
				{
					DB.Set_Session(jd2[i]["key"].ToString(), jd2[i]["value"].ToString());
                }
            }
        }
    }

    public static void LoadDeptPolicy(string dept)
    {//从服务器上取到部门信息
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());//gameuid
        form_parameters.Add("useruid", DB.useruid());//useruid
        form_parameters.Add("key", dept);//dept
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData("Get_DeptPolicy", form_parameters, Parse_DeptPolicy);
    }

    public static void Parse_DeptPolicy(string method,string text)
    {//读取部门政策
        string sResult = "";
        JsonData jd = JsonMapper.ToObject(text);

        if (jd["code"].ToString() != "0")
        {
            MonoBehaviour.print(method + ":" + jd["message"].ToString());
        }

        else
        {
            // Quotes are removed from data only for this check, which requires data to serialize
            // to a non-empty array of objects. The raw text is still what gets stored.
            string newjson = jd["data"] == null ? "" : jd["data"].ToJson().Replace("\"", "");
            if (!newjson.StartsWith("[{"))
            {
                MonoBehaviour.print("method=" + method + ",text=" + text + " 数据不存在 ");

            }

            else
            {
                //解析结果
                int t = text.IndexOf("[");

                // Example: for {"code":0,"data":[{"dept":"hr",...}]}, everything from the first
                // '[' is kept and the final character (the outer '}') is dropped. That leaves
                // [{"dept":"hr",...}].
                string sResult2 = text.Substring(t, text.Length - t);
                sResult2 = sResult2.Substring(0, sResult2.Length - 1);
                // Cuts out the text from the first '{' to the first '}', which is the first object
                // of the array, so that its dept field can name the entry.
                string sResult3 = sResult2.Substring(sResult2.IndexOf("{"), sResult2.IndexOf("}") - sResult2.IndexOf("{") + 1);
                JsonData jd2 = JsonMapper.ToObject(sResult3);
                sResult3 = jd2["dept"].ToString();//关键是获取到key值,
                
                if (sResult2.Length > 0)
                {                 
                    // With dept "hr", the whole array text is saved in PlayerPrefs under
                    // "HRPOLICY".
                    PlayerPrefs.SetString((sResult3 + "Policy").ToUpper(), sResult2);
                }
            }


        }
    }

    /// <summary>
    /// WebView hook that receives raw response text by method name. Unlike the Parse_ callbacks, it
    /// writes to the DB session and not to PlayerPrefs.
    /// </summary>
    public override void AfterQuery(string Method, string v)
    {
        if (Method.Equals("Get_DeptPolicy"))
        {
            string s_dept="";
            if (v.Length > 60)
            {
                // The department name comes from a fixed window: up to 60 characters starting at
                // offset 10. The window is cut one character before its first comma and quotes are
                // stripped. A reply of 60 characters or fewer leaves s_dept empty, so it is stored
                // under "Policy".
                s_dept = v.Substring(10, Math.Min(60, v.Length - 10));
                s_dept = s_dept.IndexOf(",") > 0 ? s_dept.Substring(0, s_dept.IndexOf(",") - 1) : "";
                s_dept = s_dept.Replace("\"", "").Trim();

            }
            if (v.Length > 0)
            {
                DB.Set_Session(s_dept+"Policy", v);
            }
        }
        else if (Method.Equals("Get_MessageList"))
        {

            // The raw text is kept under "MessageList" even when it is too short to be parsed
            // below.
            DB.Set_Session("MessageList", v);
            //这里，之后如果没有数据会导致崩溃
            if (v.Length > 4)
            {
                JsonData jd = JsonMapper.ToObject(v);
                MonoBehaviour.print("JsonMessageList=" + v + "(" + jd.Count.ToString() + ")");

                for (int i = 0; i < jd.Count; i++)
                {
                    DB.Set_Session(jd[i]["key"].ToString(), jd[i]["value"].ToString());
                }
            }
        }
    }

	/// <summary>
	/// Queues six department XML files through Web.LoadResource. Update learns that they have
	/// finished through Web.LoadResourceOK.
	/// </summary>
	public static void ReadXMlConfig()
    {
        Web.LoadResource("dept_gm.xml"); Web.LoadResource("dept_fn.xml"); Web.LoadResource("dept_hr.xml");
        Web.LoadResource("dept_mr.xml"); Web.LoadResource("dept_op.xml"); Web.LoadResource("dept_rd.xml");
    }
}
