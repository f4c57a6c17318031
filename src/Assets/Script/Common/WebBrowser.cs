/*
 * Sends HTTP requests to a game server and delivers the replies to delegates or to overridable
 * hook methods. Each of the two MonoBehaviour classes keeps one static instance, which Awake
 * registers or which the request methods create on a new GameObject when none exists, and that
 * instance runs every request coroutine. WebBrowser posts a form to DB.WebServerUrl() plus the
 * method name with WWW, reads the reply as XML and hands its text to AfterQuery. WebPage appends
 * the parameters to webconfig.Get_ServerUrl() + "/" + Method + ".ashx" and sends GET requests with
 * UnityWebRequest, passing the body to a callback or, for Exec1, to AfterQuery. It also probes
 * configuration endpoints, downloads images to persistentDataPath, and records the outcomes in DB
 * session keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

/// <summary>
/// Subclasses override AfterQuery to receive replies, because replies go to whichever object holds
/// the static instance.
/// </summary>
public class WebBrowser : MonoBehaviour {

    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    /// <summary>
    /// Reset to "" in every Awake, including the Awake of a duplicate that is then destroyed.
    /// </summary>
    public static string wwwresult;
    private static WebBrowser localInstance;

    public static WebBrowser webbrowser { get { return localInstance; } }

    // 按钮状态
    private enum Click_Type { SUBMIT, QUERY };

    void Awake()
    {
        wwwresult = "";
        // localInstance is shared by WebBrowser and all its subclasses, so only the first
        // component to wake survives and any later one destroys its whole GameObject.
        if (localInstance != null && localInstance != this)
        {
            Destroy(gameObject);
            return;
        }else
        {
            localInstance = this;
        }
    }


    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }


    /// <summary>
    /// The coroutine runs on the static instance, not on this, so AfterQuery is called on
    /// webbrowser. A host created here is a plain WebBrowser whose AfterQuery only prints.
    /// </summary>
    public void GetWebData(string Method, Dictionary<string, string> _form_parameters)
    {
        if (webbrowser  == null)
        {
            Debug.Log("Script not attached to anything");
            GameObject browser = new GameObject("WebBrowser1");
            localInstance = browser.AddComponent<WebBrowser>();
            Debug.Log("Automatically Attached Script to a GameObject");
        }

        webbrowser.StartCoroutine(webbrowser.PostHandler(Method, _form_parameters));
    }

    /// <summary>
    /// Each pair goes into the POST form and into the log string; {a:"1", b:"2"} gives canshu
    /// ",a:1,b:2".
    /// </summary>
    IEnumerator PostHandler(string Method, Dictionary<string, string> _form_parameters)
    {
        WWWForm form = new WWWForm();

        // Add parameters
        string canshu = "";
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            // Add form variables here
            form.AddField(kvp.Key, kvp.Value);

            canshu = canshu + "," + kvp.Key + ":" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        // For Method "Login" the request goes to DB.WebServerUrl() + "/Login", with no extension
        // added.
        url = DB.WebServerUrl()  + "/" + Method;
        print("url:=" + url + " para[" + canshu + "]");


        WWW w = new WWW(url, form);

        // The coroutine resumes only after the WWW has finished, whether it succeeded or failed.
        yield return w;
        if (w.isDone)
        {
            // A null error counts as success. A non-empty error is only logged and AfterQuery is
            // not called. An empty error string is treated the same as success.
            if (w.error != null)
            {
                if (w.error.Length > 0)
                {
                    print("异常：" + url + "  \r\n[" + w.error + "|\r\n" + w.text + "]");

                }
                else if (w.error.Trim().Length == 0)
                {
                    ParsingXml2(w.text, Method);

                }
            }
            else
            {
                print("返回:" + url + " 结果[" + w.text + "]");
                ParsingXml2(w.text, Method);
            }
        }
    }

    /// <summary>
    /// Reads the reply as XML and passes its text to AfterQuery. A body that is not well-formed XML
    /// makes LoadXml throw, which ends the coroutine before AfterQuery runs.
    /// </summary>
    private void ParsingXml2(string _xml, string Method)
    {
        string _selectXML = _xml;
        _selectXML = _selectXML.Replace(" ", "");
        _selectXML = _selectXML.Replace(" />", "/>");

        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities named in the reply are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(_xml);

        string s = "/";

        // "/" selects the document node, so InnerText joins all text in the reply;
        // <r><a>1</a><b>2</b></r> gives "12".
        XmlNode xn = doc.SelectSingleNode(s);

        AfterQuery(Method, xn.InnerText);
    }

    /// <summary>
    /// Default handler; it only logs the method and value when no subclass replaces it.
    /// </summary>
    public virtual void AfterQuery(string Method, string v)
    {
        print("如果覆盖过，此处不该被执行！查询web后，开始执行虚函数" + Method + "...." + v);
    }


}

/// <summary>
/// Static Ajax methods send requests through the static instance. That instance is the plain
/// WebPage they create, or the last component whose Awake ran outside the ProvinceFast scene.
/// </summary>
public class WebPage : MonoBehaviour
{

    public static Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    public static string wwwresult;
    private static WebPage localInstance;

    public static WebPage webpage { get { return localInstance; } }

    // 按钮状态
    private enum Click_Type { SUBMIT, QUERY };


    /// <summary>
    /// Get and Post call this as call(Method, body), so the first argument receives the method name
    /// and the second the response body.
    /// </summary>
    public delegate void callback(string text, string method);
    /// <summary>
    /// Get1 calls this with the response body alone.
    /// </summary>
    public delegate void callback1(string method);

    /// <summary>
    /// Get3 passes the method name, the caller's keycode and the response body, in that order.
    /// </summary>
    public delegate void callback3(string para1, string para2, string para3);

    /// <summary>
    /// In the ProvinceFast scene the existing static instance and wwwresult are left as they are,
    /// so a previously registered page keeps receiving replies. In every scene Init still runs.
    /// </summary>
    void Awake()
    {
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;


        if (!sceneName.Equals("ProvinceFast"))
        {

            //资讯，信道史详情会丢失，因为是web取值，不能重复执行

            wwwresult = "";

            localInstance = this;
        }
        Init();
    }


    /// <summary>
    /// Only null falls back to b; an empty string a is returned unchanged.
    /// </summary>
    public string isnull(string a, string b)
    {
        if (a == null)
        {
            return b;
        }
        else
        {
            return a;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Both probes run at the same time. Each successful one writes ServerUrl, so when both
    /// succeed, the one that finishes last wins.
    /// </summary>
    public static void InitHttpServer()
    {
        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.ConnectHttpServer("http://www.config-primary.example/httpserver.json"));
        webpage.StartCoroutine(webpage.ConnectHttpServer("http://www.config-backup.example/httpserver.json"));
    }

    /// <summary>
    /// Sends an empty form to a configuration address and expects JSON with a "url" field. It
    /// records reachability in the session under the probed URL on failure and under the returned
    /// url on success.
    /// </summary>
    IEnumerator ConnectHttpServer(string url)
    {

        WWWForm form = new WWWForm();
        WWW w = new WWW(url, form);

        yield return w;
        if (w.isDone)
        {
            string error = w.error == null ? "" : w.error;   // 成功时 WWW.error 为 null（有的平台为空串）
            if (error != null)
            {
                if (error.Length > 0)
                {
                    print("网络不通：" + url);   // 失败时没有可解析的应答，记下探测的配置地址
                    // On failure there is no reply to read, so the probed config address itself
                    // becomes the session key.
                    DB.Set_Session(url, "ERROR");   // 测试联通             

                }
                else if (error.Trim().Length == 0)
                {
                    print("网络测通：" + LitJson.JsonMapper.ToObject(w.text)["url"].ToJson());

                    DB.Set_Session("ServerUrl", LitJson.JsonMapper.ToObject(w.text)["url"].ToJson());   //默认是第一个，有错误喊更换
                    DB.Set_Session(LitJson.JsonMapper.ToObject(w.text)["url"].ToJson(), "OK");   // 测试联通
                }
            }
            else
            {
                print("WWW解析:" + w.text);
                print("网络不通：" + LitJson.JsonMapper.ToObject(w.text)["url"].ToJson());
                DB.Set_Session(LitJson.JsonMapper.ToObject(w.text)["url"].ToJson(), "NULL");   // 测试联通      
            }
        }
    }



    /// <summary>
    /// Nothing is returned to the caller. Exec1 delivers a successful reply to AfterQuery on the
    /// current static instance.
    /// </summary>
    public static void AjaxExecData(string Method, Dictionary<string, string> _form_parameters)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.Exec1(Method, _form_parameters));
    }


    /// <summary>
    /// 调用远程服务检索域名
    /// </summary>

    public static void AjaxGetHost()

    {

        // Creates the host here because a static method has no instance to run the coroutine on.
        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.GetHost());
    }


    /// <summary>
    /// Asks a fixed service for the server address. On success the whole body, unparsed, becomes
    /// ServerUrl; on failure ServerUrl is left as it was.
    /// </summary>
    IEnumerator GetHost()
    {
        string url = "http://www.config-backup.example:7788/Api/Host.ashx";

        print("url:=" + url);

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);

        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + "    \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);

            DB.Set_Session("ServerUrl", webRequest.downloadHandler.text);

        }
    }


    /// <summary>
    /// 读取数据
    /// </summary>
    public static void AjaxGetData(string Method, Dictionary<string, string> _form_parameters, callback call)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        // The callback receives the method name first and the body second, and is called only on
        // success.
        webpage.StartCoroutine(webpage.Get(Method, _form_parameters, call));
    }
    /// <summary>
    /// 下载图片
    /// </summary>
    public static void AjaxGetPic(string course, string url, string filename, bool force)

    {
        // Downloads when the file is missing, or when it exists and force is set. For course "c1"
        // and filename "logo" the path is persistentDataPath/Resources/download/c1/logo.png.
        string localpath = GetLocalPath(course);
        string filePath = localpath + "/" + filename + ".png";
        print("文件路径=" + filePath);

        bool sw = false;

        if (System.IO.File.Exists(filePath))
        {
            if (force)
            {
                sw = true;
            }
        }
        else
        {
            sw = true;
        }

        if (sw)
        {
            if (webpage == null)
            {
                GameObject browser = new GameObject("WebBrowserPage");
                localInstance = browser.AddComponent<WebPage>();
            }

            // The session key "c1_logo" stays "0" while downloading and becomes "1" only after
            // GetPic writes the file, so a failed download leaves "0".
            DB.Set_Session(course + "_" + filename, "0");  //访问阻塞

            webpage.StartCoroutine(webpage.GetPic(course, url, filename));
        }
        else
        {
            // When the download is skipped, the session key is not touched.
            print("文件已经存在，不需要重新下载！");
        }
    }



    public static void AjaxLoadPic(GameObject img, string url)
    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }
    }



    /// <summary>
    /// 读取数据
    /// </summary>
    public static void AjaxGetData1(string Method, Dictionary<string, string> _form_parameters, callback1 call)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        // The callback receives only the response body, and only on success.
        webpage.StartCoroutine(webpage.Get1(Method, _form_parameters, call));
    }



    /// <summary>
    /// 读取数据
    /// </summary>
    public static void AjaxGetData3(string Method, string keycode, Dictionary<string, string> _form_parameters, callback3 call)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }
        // Sends the same request as AjaxSetData: both run Get3 as a GET, and the callback gets
        // Method, keycode and body.
        webpage.StartCoroutine(webpage.Get3(Method, keycode, _form_parameters, call));
    }


    /// <summary>
    /// 读取数据
    /// </summary>
    public static void AjaxSetData(string Method, string keycode, Dictionary<string, string> _form_parameters, callback3 call)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }
        webpage.StartCoroutine(webpage.Get3(Method, keycode, _form_parameters, call));
    }



    /// <summary>
    /// 读取数据
    /// </summary>
    public static void AjaxSetData1(string Method, string keycode, Dictionary<string, string> _form_parameters, callback1 call)

    {
        // Paired with the end-time log in the keycode overload of Get1, the two lines give the
        // duration of the query.
        print("debug_查询" + Method + "开始:" + DateTime.Now.ToLongTimeString());
        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }
        webpage.StartCoroutine(webpage.Get1(Method, keycode, _form_parameters, call));
    }



    public static void AjaxExec1(string Method, string keycode, Dictionary<string, string> _form_parameters)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.Exec1(Method, _form_parameters));
    }



    /// <summary>
    /// Instance method, but it runs on the static instance, so the reply reaches webpage.AfterQuery
    /// rather than this object.
    /// </summary>
    public void GetWebData(string Method, Dictionary<string, string> _form_parameters)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.Exec1(Method, _form_parameters));
    }

    /// <summary>
    /// Static counterpart of GetWebData; it sends the same request.
    /// </summary>
    public static void ExecWebData(string Method, Dictionary<string, string> _form_parameters)

    {

        if (webpage == null)
        {
            GameObject browser = new GameObject("WebBrowserPage");
            localInstance = browser.AddComponent<WebPage>();
        }

        webpage.StartCoroutine(webpage.Exec1(Method, _form_parameters));
    }


    /// <summary>
    /// Builds the query string by appending each pair to a fixed rand=1. Method "GetUser" with
    /// {id:"5", name:"a"} gives server/GetUser.ashx?rand=1&amp;id=5&amp;name=a.
    /// </summary>
    IEnumerator Get1(string Method, Dictionary<string, string> _form_parameters, callback1 call)
    {
        // Add parameters
        string para = "";
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            para = para + "&" + kvp.Key + "=" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        // The constant rand=1 is the first parameter, so every appended pair can start with "&".
        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?rand=1" + para;

        print("url:=" + url);




        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);


        yield return webRequest.SendWebRequest();
        // HTTP status errors and network errors are only logged, and the callback is not invoked.
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            call(webRequest.downloadHandler.text);

        }
    }


    /// <summary>
    /// Same URL building as Get1, but the callback also receives the method name.
    /// </summary>
    IEnumerator Get(string Method, Dictionary<string, string> _form_parameters, callback call)
    {
        // Add parameters
        string para = "";
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            para = para + "&" + kvp.Key + "=" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?rand=1" + para;

        print("url:=" + url + "@" + DateTime.Now.ToLongTimeString());


        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);


        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            call(Method, webRequest.downloadHandler.text);

        }
    }

    /// <summary>
    /// Fetches the image as a texture and writes it back as PNG under the course folder, replacing
    /// any existing file. It then sets the session key to "1".
    /// </summary>
    IEnumerator GetPic(string course, string url, string filename)
    {
        string savePath = GetLocalPath(course);
        string filePath = savePath + "/" + filename + ".png";
        print("文件路径=" + filePath);


        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequestTexture.GetTexture(url);


        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
            Debug.Log(www.error);
        else
        {

            // The texture is decoded from whatever format the server sends, and EncodeToPNG
            // re-encodes it so the file on disk is always PNG.
            Texture2D myTexture = ((UnityEngine.Networking.DownloadHandlerTexture)www.downloadHandler).texture;
            byte[] bytes = myTexture.EncodeToPNG();
            System.IO.File.WriteAllBytes(filePath, bytes);
            print("下载图片，写入本地完毕！");
            DB.Set_Session(course + "_" + filename, "1");
        }
    }


    /// <summary>
    /// Creates the course folder if it is missing, so callers can write into the returned path at
    /// once.
    /// </summary>
    public static string GetLocalPath(string course)
    {
        string dir = Application.persistentDataPath + "/Resources/download/" + course;
        if (!System.IO.Directory.Exists(dir))
        {
            System.IO.Directory.CreateDirectory(dir);
        }
        return dir;
    }


    /// <summary>
    /// The pairs travel in the POST body; para is built only for the log lines.
    /// </summary>
    IEnumerator Post(string Method, Dictionary<string, string> _form_parameters, callback call)
    {
        // Add parameters
        string para = "";
        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            // Add form variables here
            form.AddField(kvp.Key, kvp.Value);
            para = para + "&" + kvp.Key + "=" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        // The URL ends at "?" with no query. The "rand=2" and pairs are added only to the logged
        // text.
        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?";
        print("url:=" + url+"rand=2"+para);


        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Post(url, form);


        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            call(Method, webRequest.downloadHandler.text);

        }
    }


    /// <summary>
    /// Sends the pairs in the query string with GET and reads the reply as a JSON object with
    /// "code" and "data" fields. AfterQuery is called only when code equals "0".
    /// </summary>
    IEnumerator Exec1(string Method, Dictionary<string, string> _form_parameters)
    {
        string para = "";
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            // Add form variables here
            form.AddField(kvp.Key, kvp.Value);
            para = para + "&" + kvp.Key + "=" + kvp.Value;  // 兼容iso
        }

        // Request
        string url = "www.baidu.com";

        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?rand=1" + para;

        print("url:=" + url);

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            Newtonsoft.Json.Linq.JObject jd = Newtonsoft.Json.Linq.JObject.Parse(webRequest.downloadHandler.text);
            // A string data value is passed as is; any other value is passed as compact JSON, so
            // {"code":"0","data":{"a":1}} passes {"a":1}. A missing code reads as null and skips
            // the call, and a body that is not a JSON object makes Parse throw.
            if ((string)jd["code"] == "0") AfterQuery(Method, jd["data"].Type == Newtonsoft.Json.Linq.JTokenType.String ? (string)jd["data"] : jd["data"].ToString(Newtonsoft.Json.Formatting.None));
        }
    }

    /// <summary>
    /// Posts the pairs as form fields to Method.ashx and only logs the reply; no callback or hook
    /// is invoked.
    /// </summary>
    IEnumerator Exec2(string Method, Dictionary<string, string> _form_parameters)
    {
        string para = "";
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            // Add form variables here
            form.AddField(kvp.Key, kvp.Value);
            para = para + "&" + kvp.Key + "=" + kvp.Value;  // 兼容iso
        }

        // Request
        string url = "www.baidu.com";

        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx";

        print("url:=" + url);

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Post(url, form);
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
        }
    }


    /// <summary>
    /// Same request as the other Get1 overload, and the callback receives only the body. It also
    /// logs the end time.
    /// </summary>
    IEnumerator Get1(string Method, string keycode, Dictionary<string, string> _form_parameters, callback1 call)
    {
        // Add parameters
        string para = "";
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            para = para + "&" + kvp.Key + "=" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?rand=1" + para;

        print("url:=" + url);

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);


        yield return webRequest.SendWebRequest();
        // Logged right after the request completes, before success is checked, so failed queries
        // are timed too.
        print("debug_查询" + Method + "结束:" + DateTime.Now.ToLongTimeString());
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            call(webRequest.downloadHandler.text);
        }
    }


    /// <summary>
    /// The keycode does not go into the URL; it is handed back to the callback so the caller can
    /// match the reply.
    /// </summary>
    IEnumerator Get3(string Method, string keycode, Dictionary<string, string> _form_parameters, callback3 call)
    {
        // Add parameters
        string para = "";
        foreach (KeyValuePair<string, string> kvp in _form_parameters)
        {
            para = para + "&" + kvp.Key + "=" + kvp.Value;
        }

        // Request
        string url = "www.baidu.com";

        url = webconfig.Get_ServerUrl() + "/" + Method + ".ashx?rand=1" + para;

        print("url:=" + url);

        UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(url);


        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            print("异常：" + "url=" + url + " \r\n" + "  canshu=" + para + " \r\n" +
                        "[" + "|\r\n" + webRequest.error + "]");
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            call(Method, keycode, webRequest.downloadHandler.text);
        }
    }



    /// <summary>
    /// Empty hook for subclasses to override.
    /// </summary>
    public virtual void AfterSet(string Method, string v)
    {
    }


    public virtual void AfterGet(string Method, string v)
    {
    }

    /// <summary>
    /// Fills the open report table only when the reply method matches the title on screen.
    /// "Get_BankJournal" needs the title "资金流水账" and "Get_DecLog" needs "决策记录"; in any other case
    /// nothing happens.
    /// </summary>
    public virtual void AfterQuery_Report(string Method, string v)
    {
        //每个报表执行，赋值目前报表

        if (Method.Equals("Get_BankJournal"))
        {
            string title = "";
            // Without the title object, title stays "" and matches neither report.
            if (GameObject.Find("Canvas/Report/Text_title") != null)
            {
                title = GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;
            }

            if (title.Equals("资金流水账"))
            {
                // Logs which object received the reply, since replies go to the static instance.
                print("i am who?:" + this.name);
                GameObject.Find("Canvas").GetComponent<Report>().SetTable(v);
            }
        }
        else if (Method.Equals("Get_DecLog"))
        {

            string title = "";
            if (GameObject.Find("Canvas/Report/Text_title") != null)
            {
                title = GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;
            }

            if (title.Equals("决策记录"))
            {
                GameObject.Find("Canvas").GetComponent<Report>().SetTable(v);
            }

        }
    }


    public virtual void AfterQuery2(string Method, string v)
    {
    }

    /// <summary>
    /// Hook for subclasses; the default only logs.
    /// </summary>
    public virtual void AfterQuery22()
    {
        print("afterquery22...");
    }


    /// <summary>
    /// Default handling for Exec1 replies: it refreshes the DB session and ignores the method and
    /// value.
    /// </summary>
    public virtual void AfterQuery(string Method, string v)
    {
        DB.RefreshSession();
    }


    /// <summary>
    /// Loads the scene named "Loading".
    /// </summary>
    private void Reloading()
    {
        Application.LoadLevel("Loading");
    }



    /// <summary>
    /// Hook that runs at the end of every Awake, including in ProvinceFast where the instance is
    /// not registered.
    /// </summary>
    public virtual void Init()
    {

    }
}
