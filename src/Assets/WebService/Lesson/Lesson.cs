/*
 * Builds new lessons and lesson games for a Unity scene. Each create method reads choices from
 * named UI toggles and input fields, or uses fixed values, and joins them into a comma-separated
 * parameter string. It posts that string with a fresh GUID through the shared Web.form_parameters
 * dictionary. The game variants first read user, token, policy and message values from the
 * session, wipe PlayerPrefs and task state, and write those values back; they then reload
 * department policies, and three of the four also refresh balances through the DepartmentModel
 * found in Awake. The QR path turns a lesson id into a texture and a sprite on the canvas, and
 * Parse_GLBalance and Parse_ResourceBalances unpack server replies into DB state.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using ZXing;
using ZXing.QrCode;
using LitJson;
using System.IO;
using System.Text;

public partial class Lesson : MonoBehaviour
{
    /// <summary>
    /// QR target texture. UpdateQrCode sizes the code to its width and height, then reads a 200x220
    /// block from it starting at (30,30), so it must exist and be at least 230 by 250 pixels before
    /// that call; CreateNewLesson makes it 256 by 256.
    /// </summary>
    public   Texture2D encoded;
    /// <summary>
    /// Rebuilt on every UpdateQrCode call as a 200x220 crop of encoded; only its lower 200x200 area
    /// becomes the sprite.
    /// </summary>
    public   Texture2D encoded1;
    /// <summary>
    /// Taken from this same GameObject in Awake and used by the game-creation methods to fetch
    /// balances and the lesson name and to refresh values; those calls fail if no DepartmentModel
    /// is attached.
    /// </summary>
    private  DepartmentModel model;
    /// <summary>
    /// Custom-settings panel, shown by SelfDefine and hidden by ReturnGate.
    /// </summary>
    public   GameObject selfdefine_obj;
    /// <summary>
    /// Preset panel, the counterpart of selfdefine_obj; SelfDefine and ReturnGate always set the
    /// two to opposite states.
    /// </summary>
    public GameObject gate123_obj;

    void Start()
    {
        // Seeds a counter only when its input field exists in the current canvas, so the component
        // works in scenes that have just one of the two panels; the lesson counter starts at 1 and
        // the device counter at 3.
        if (GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField") != null)
        {
            GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text = "1";
        }
        if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField") != null)
        {
            GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text = "3";
        }
    }

    void Awake()
    {
        // Awake runs before Start, so model is set before any button handler can use it.
        model = this.GetComponent<DepartmentModel>();
    }

	void Update () {

	}

    private DepartmentModel _Model()
    {
        // Looks up the model on the object named Main Camera instead of this object; Find returns
        // null if no such active object exists, and the GetComponent call then throws.
        return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
    }

    public  void UpdateQrCode(string QRSting)
    {
        // Null or empty text is replaced by a fixed fallback address, so the encoder always
        // receives content.
        if (QRSting == null || QRSting == "")
        {
            Debug.LogWarning(QRSting + "  ");
            QRSting = "www.baidu.com";
        }
        var textForEncoding = QRSting;

        if (textForEncoding != null)
        {
            // The encoder returns one Color32 per pixel of a width-by-height image, which matches
            // what SetPixels32 expects for encoded; Apply uploads the change to the GPU.
            var color32 = Encode(textForEncoding, encoded.width, encoded.height);
            encoded.SetPixels32(color32);
            encoded.Apply();
        }
        // The crop starts 30 pixels in from the lower-left corner; with a 256x256 source it covers
        // x 30 to 229 and y 30 to 249.
        encoded1 = new Texture2D(200, 220);
        encoded1.SetPixels(encoded.GetPixels(30, 30, 200, 220));
        encoded1.Apply();
        // Only the first 200 rows of the 220-row crop are used, and the pivot sits at the
        // bottom-left corner.
        Sprite encoded2 = Sprite.Create(encoded1, new Rect(0, 0, 200, 200), Vector2.zero);

        // Each call replaces the sprite on Canvas/Image_QR; earlier textures are not destroyed
        // here.
        GameObject.Find("Canvas/Image_QR").GetComponent<Image>().sprite = encoded2;
    }

    /// <summary>
    /// Last QR payload; each create method overwrites it with lessonuid: followed by the new GUID.
    /// </summary>
    private string url = "www.baidu.com";
    private int xysize = 128;

    /// <summary>
    /// Renders text as a QR code pixel array of the given size and leaves the texture upload to the
    /// caller.
    /// </summary>
    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };
        return writer.Write(textForEncoding);
    }

    public void CreateNewLesson()
    {
        // The four-digit random code is both shown on screen and sent as randcode, so the
        // displayed value and the posted value match.
        string rand1 = NewRandnumber();
        GameObject.Find("Canvas/Text").GetComponent<UnityEngine.UI.Text>().text = "动态码：" + rand1;
        // One GUID serves as both the QR payload, with the lessonuid: prefix, and the lessonuid
        // form field.
        string s1 = Guid.NewGuid().ToString();
        url = "lessonuid:" + s1;
        encoded = new Texture2D(256, 256);
        this.UpdateQrCode(url);

        // Lesson count comes from the counter field; an empty field is sent as 0.
        string Def2 = GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (Def2.Length == 0) Def2 = "0";
        // Each toggle group defaults to 2 when none is on; the first toggle found on wins, so
        // Toggle1 takes priority over Toggle2 and Toggle3.
        string Def1 = "2";
        if (GameObject.Find("Canvas/Panel/PanelR/Panel2/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "1";
        }
        else if (GameObject.Find("Canvas/Panel/PanelR/Panel2/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "2";
        }
        else if (GameObject.Find("Canvas/Panel/PanelR/Panel2/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "3";
        }

        string Def3 = "2";
        if (GameObject.Find("Canvas/Panel/PanelR/Panel3/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "1";
        }
        else if (GameObject.Find("Canvas/Panel/PanelR/Panel3/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "2";
        }
        else if (GameObject.Find("Canvas/Panel/PanelR/Panel3/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "3";
        }

        // Order is count, Panel3 choice, Panel2 choice. For example, count 5 with Panel2 Toggle1
        // on and nothing on in Panel3 gives Def1 1 and Def3 2, so the string is 5,2,1.
        string rd_parameters = Def2 + "," + Def3 + "," + Def1;
        // The shared dictionary is cleared first, so keys from any earlier request are not sent
        // along.
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("lessonuid", s1);
        Web.form_parameters.Add("randcode", rand1);
        Web.form_parameters.Add("parameters", rd_parameters);
        Web.PostData("Create_Lesson2");
    }

    public  void CreateNewLessonGame()
    {
        // Values that must survive the reset are read first, because PlayerPrefs.DeleteAll below
        // wipes stored preferences.
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string token = DB.Get_Session("token");
        string compuid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        string p4s = DB.Get_Session("4PPolicy");
        string msgs = DB.Get_Session("MessageList");

        // After the wipe, the saved values are written back and compuid is set to the all-zero
        // GUID; startupgate is 0 here, while the preset variants use 1, 2 and 3.
        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();
        DB.Set_Session("startupgate", "0");
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");
        DB.Set_Session("4PPolicy", p4s);
        DB.Set_Session("MessageList", msgs);
        DB.Set_Session("token", token);
        print("4PPolicy:=" + p4s);

        string s1 = Guid.NewGuid().ToString();
        url = "lessonuid:" + s1;

        // Same toggle rule as CreateNewLesson: default 2 and the first toggle found on wins,
        // checked for Panel3, Panel2, Panel1 and Panel4 in turn.
        string Def3 = "2";
        if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel3/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "1";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel3/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "2";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel3/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def3 = "3";
        }

        string Def2 = "2";
        if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel2/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def2 = "1";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel2/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def2 = "2";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel2/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def2 = "3";
        }

        string Def1 = "2";
        if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel1/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "1";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel1/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "2";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel1/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def1 = "3";
        }

        string Def4 = "2";
        if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel4/Toggle1").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def4 = "1";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel4/Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def4 = "2";
        }
        else if (GameObject.Find("Canvas/Background/Panel/PanelR/Panel4/Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn == true)
        {
            Def4 = "3";
        }

        // Device count field; an empty field is sent as 1, and Device_Add and Device_Reduce keep
        // it between 1 and 6.
        string Def5 = GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (Def5.Length == 0)
        {
            Def5 = "1";
        }

        // Order is Panel3, Panel2, Panel1, Panel4, then device count. For example, Panel3 Toggle1,
        // no Panel2 toggle, Panel1 Toggle3, Panel4 Toggle2 and a count of 4 give 1,2,3,2,4.
        string rd_parameters = Def3 + "," + Def2 + "," + Def1 + "," + Def4 + "," + Def5;

        Web.form_parameters.Clear();
        // The create request uses a newly issued game id from DB.Get_NewGameUid, while the
        // lesson-name request below uses DB.gameuid(); clearing the dictionary between them means
        // the second request carries only its own keys.
        Web.form_parameters.Add("gameuid", DB.Get_NewGameUid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("lessonuid", s1);
        Web.form_parameters.Add("parameters", rd_parameters);
        Web.PostData("Create_Lesson3");

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.GetData("Get_LessonName");

        // compuid, comptype and company are set again after the requests, then all eight
        // department policies load before Ref_DecValues refreshes the model values.
        model.Get_Balances();
        DB.bLost = false;
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
        DB.Set_Session("company", company);
        Config.LoadDeptPolicy("FN");
        Config.LoadDeptPolicy("GM");
        Config.LoadDeptPolicy("HR");
        Config.LoadDeptPolicy("MR");
        Config.LoadDeptPolicy("OP");
        Config.LoadDeptPolicy("RD");
        Config.LoadDeptPolicy("SL");
        Config.LoadDeptPolicy("4P");
        model.Ref_DecValues();
    }

    /// <summary>
    /// Preset variant with fixed parameters 1,1,1,3,2 and startupgate 1. Unlike CreateNewLessonGame
    /// it reads no UI, writes the PEST session value, and calls neither Get_Balances nor
    /// Ref_DecValues.
    /// </summary>
    public  void CreateNewLessonGame1()
    {
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string token = DB.Get_Session("token");
        string compuid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        string p4s = DB.Get_Session("4PPolicy");
        string msgs = DB.Get_Session("MessageList");

        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();
        DB.Set_Session("startupgate", "1");
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");
        DB.Set_Session("4PPolicy", p4s);
        DB.Set_Session("MessageList", msgs);
        DB.Set_Session("token", token);

        string s1 = Guid.NewGuid().ToString();
        url = "lessonuid:" + s1;

        string Def3 = "1";
        string Def2 = "1";
        string Def1 = "1";
        string Def4 = "3";
        string Def5 = "2";

        string rd_parameters = Def3 + "," + Def2 + "," + Def1 + "," + Def4 + "," + Def5;

        // PEST keeps the first four values and leaves the third field empty, here giving 1,1,,1,3;
        // the device count 2 is not included.
        DB.Set_Session("PEST", Def3+","+Def2+",," + Def1 + "," + Def4);

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.Get_NewGameUid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("lessonuid", s1);
        Web.form_parameters.Add("parameters", rd_parameters);
        Web.PostData("Create_Lesson3");

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.GetData("Get_LessonName");

        DB.bLost = false;
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
        DB.Set_Session("company", company);
        Config.LoadDeptPolicy("FN");
        Config.LoadDeptPolicy("GM");
        Config.LoadDeptPolicy("HR");
        Config.LoadDeptPolicy("MR");
        Config.LoadDeptPolicy("OP");
        Config.LoadDeptPolicy("RD");
        Config.LoadDeptPolicy("SL");
        Config.LoadDeptPolicy("4P");
    }

    /// <summary>
    /// Handles a balance reply: the data member is serialized back to JSON, its quotes are
    /// stripped, and the text is split into comma-separated items.
    /// </summary>
    public void Parse_GLBalance(string Method,string KeyCode,string resultdata)
    {
        Debug.Log(Method + "-->data:=" + resultdata);
        JsonData json = LitJson.JsonMapper.ToObject(resultdata);
        string jsondata = json["data"].ToJson().Replace("\"", "");
        if (jsondata.Length>0)
        {
            string[] listarray = jsondata.Split(',');
            for (int i = 0; i < listarray.Length; i++)
            {
                string listitem = listarray[i];
                // Each item is split at colons, with the first part as the code and the second as
                // the balance; an item with no colon throws here.
                string Code = listitem.Split(':')[0];
                string Balance = listitem.Split(':')[1];
                // The raw balance is stored before the empty-to-0 substitution below, so an empty
                // balance is stored as empty.
                DB.Set_CodeBalance(Code, Balance);
                if (Balance.Length == 0 ) Balance = "0";
                if (Balance.Equals("")) Balance = "0";
                // Only code 1002 changes bLost: a balance of 0 or -20 sets it true, 150 clears it,
                // and other codes leave it as is; float.Parse throws on text that is not a number.
                if (Code.Equals("1002") && float.Parse(Balance) <= 0)
                {
                    DB.bLost = true;
                }
                else if (Code.Equals("1002"))
                {
                    DB.bLost = false;
                }
            }
        }
    }

    /// <summary>
    /// For each comma-separated id:value:value item in the data member, looks for a session slot
    /// RESA0 to RESA10 whose fourth pipe-separated field equals the id. It then passes the matched
    /// slot, the item values and the item index to User_Resources_Code.
    /// </summary>
    public void Parse_ResourceBalances(string Method, string KeyCode, string resultdata)
    {
        
        JsonData json = LitJson.JsonMapper.ToObject(resultdata);
        string jsondata = json["data"].ToJson().Replace("\"", "");
        string resinfo = "";
        bool isfind = false;
        if (jsondata.Length > 0)
        {
            string[] listarray = jsondata.Split(',');
            for (int i = 0; i < listarray.Length; i++)
            {
                isfind = false;
                string listitem = listarray[i];
                string resuid = listitem.Split(':')[0];
                // Exactly eleven slots are scanned; slots with fewer than four fields are skipped,
                // and the scan stops at the first match, so resinfo holds that slot.
                for (int j = 0; j < 11; j++)
                {
                    resinfo = DB.Get_SessionDefault("RESA" + j.ToString(), "");
                    string[] resouarray = resinfo.Split('|');
                    if (resouarray.Length >= 4)
                    {
                        if (resouarray[3].Equals(resuid))
                        {
                            isfind = true;
                            break;
                        }
                    }
                }
                if (isfind)
                {
                    if (listitem.Split(':').Length >= 3)
                    {
                        // Example: item abc:5:7 at index 2 matching slot text a|b|c|abc produces
                        // a|b|c|abc|abc,5,7,2; items with fewer than three colon parts are
                        // ignored.
                        User_Resources_Code(resinfo + "|" + resuid + "," + listitem.Split(':')[1] + "," + listitem.Split(':')[2] + "," + i.ToString());
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Preset variant with every parameter set to 2 and startupgate 2. It fetches the lesson name
    /// through model.Get_KeyValue instead of Web.GetData, then refreshes balances and values.
    /// </summary>
    public void CreateNewLessonGame2()
    {
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string token = DB.Get_Session("token");
        string compuid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        string p4s = DB.Get_Session("4PPolicy");
        string msgs = DB.Get_Session("MessageList");

        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();
        DB.Set_Session("startupgate", "2");
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("token", token);
        DB.Set_Session("GateYear", "1");
        DB.Set_Session("4PPolicy", p4s);
        DB.Set_Session("MessageList", msgs);
        print("4PPolicy:=" + p4s);

        string s1 = Guid.NewGuid().ToString();
        url = "lessonuid:" + s1;

        string Def3 = "2";
        string Def2 = "2";
        string Def1 = "2";
        string Def4 = "2";
        string Def5 = "2";

        string rd_parameters = Def3 + "," + Def2 + "," + Def1 + "," + Def4 + "," + Def5;
        // PEST here becomes 2,2,,2,2.
        DB.Set_Session("PEST", Def3 + "," + Def2 + ",," + Def1 + "," + Def4);

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.Get_NewGameUid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("lessonuid", s1);
        Web.form_parameters.Add("parameters", rd_parameters);
        Web.PostData("Create_Lesson3");

        model.Get_KeyValue("Get_LessonName", "LessonName");
        model.Get_Balances();

        DB.bLost = false;
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
        DB.Set_Session("company", company);
        Config.LoadDeptPolicy("FN");
        Config.LoadDeptPolicy("GM");
        Config.LoadDeptPolicy("HR");
        Config.LoadDeptPolicy("MR");
        Config.LoadDeptPolicy("OP");
        Config.LoadDeptPolicy("RD");
        Config.LoadDeptPolicy("SL");
        Config.LoadDeptPolicy("4P");
        model.Ref_DecValues();
    }

    /// <summary>
    /// Preset variant with parameters 3,3,3,1,2, startupgate 3 and PEST 3,3,,3,1; otherwise it
    /// follows CreateNewLessonGame2 step by step.
    /// </summary>
    public void CreateNewLessonGame3()
    {
        string useruid = DB.useruid();
        string username = DB.Get_SessionDefault("username", "");
        string compuid = DB.Get_Session("compuid");
        string company = DB.Get_Session("company");
        string comptype = DB.Get_Session("comptype");
        string p4s = DB.Get_Session("4PPolicy");
        string msgs = DB.Get_Session("MessageList");
        string token = DB.Get_Session("token");

        PlayerPrefs.DeleteAll();
        TaskService.ClearAll();
        DB.Set_Session("startupgate", "3");
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("useruid", useruid);
        DB.Set_Session("username", username);
        DB.Set_Session("GateYear", "1");
        DB.Set_Session("4PPolicy", p4s);
        DB.Set_Session("MessageList", msgs);
        DB.Set_Session("token", token);
        print("4PPolicy:=" + p4s);

        string s1 = Guid.NewGuid().ToString();
        url = "lessonuid:" + s1;

        string Def3 = "3";
        string Def2 = "3";
        string Def1 = "3";
        string Def4 = "1";
        string Def5 = "2";

        string rd_parameters = Def3 + "," + Def2 + "," + Def1 + "," + Def4 + "," + Def5;

        DB.Set_Session("PEST", Def3 + "," + Def2 + ",," + Def1 + "," + Def4);

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.Get_NewGameUid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("lessonuid", s1);
        Web.form_parameters.Add("parameters", rd_parameters);
        Web.PostData("Create_Lesson3");

        model.Get_KeyValue("Get_LessonName", "LessonName");
        model.Get_Balances();

        DB.bLost = false;
        DB.Set_Session("compuid", "00000000-0000-0000-0000-000000000000");
        DB.Set_Session("comptype", comptype);
        DB.Set_Session("company", company);
        Config.LoadDeptPolicy("FN");
        Config.LoadDeptPolicy("GM");
        Config.LoadDeptPolicy("HR");
        Config.LoadDeptPolicy("MR");
        Config.LoadDeptPolicy("OP");
        Config.LoadDeptPolicy("RD");
        Config.LoadDeptPolicy("SL");
        Config.LoadDeptPolicy("4P");
        model.Ref_DecValues();
    }

    /// <summary>
    /// Builds four decimal digits from a cryptographic generator, each the remainder of a random
    /// 32-bit value divided by 10; the result is a string, so leading zeros are kept, as in 0371.
    /// </summary>
    public static string NewRandnumber()
    {
        string s1 = "";
        int length = 4;// 定义随机数的位数
        using (System.Security.Cryptography.RandomNumberGenerator ran = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < length; i++)
            {
                ran.GetBytes(buffer);
                // String concatenation appends the digit as text rather than adding numbers.
                s1 = s1 + (BitConverter.ToUInt32(buffer, 0) % 10);
            }
        }
        return s1;
    }

    public void Cnt_Add()
    {
        // Increments the lesson counter with no upper limit. Empty counts as 0, so the first press
        // gives 1, and non-numeric text makes int.Parse throw.
        string count = GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (count.Length == 0) count = "0";
        count = (int.Parse(count) + 1).ToString();
        GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text = count;
    }

    public void Cnt_Reduce()
    {
        string count = GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (count.Length == 0) count = "2";
        // Traced: 5 becomes 4 and 3 becomes 2, while 2 and 1 stay unchanged and an empty field
        // becomes 2.
        if (int.Parse(count) > 3)
        {
            count = (int.Parse(count) - 1).ToString();
        }
        else if (int.Parse(count) > 2)//2 以下（开始时是 1）减少时保持原值，不再变成 2
        {
            count = "2";
        }
        GameObject.Find("Canvas/Panel/PanelR/Panel1/InputField").GetComponent<UnityEngine.UI.InputField>().text = count;
    }

    public void Device_Add()
    {
        string count = GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (count.Length == 0) count = "0";
        // Increments only while the value is 5 or less, so 5 becomes 6 and 6 stays 6; an empty
        // field counts as 0 and becomes 1.
        if (!(int.Parse(count) > 5))
        {
            count = (int.Parse(count) + 1).ToString();
        }
        GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text = count;
    }

    public void Device_Reduce()
    {
        string count = GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text;
        if (count.Length == 0) count = "1";
        // Values above 2 drop by one; 2, 1, anything lower and an empty field all become 1.
        if (int.Parse(count) > 2)
        {
            count = (int.Parse(count) - 1).ToString();
        }
        else
        {
            count = "1";
        }
        GameObject.Find("Canvas/Background/Panel/PanelR/Panel5/InputField").GetComponent<UnityEngine.UI.InputField>().text = count;
    }

    /// <summary>
    /// Shows the custom-settings panel in place of the preset panel; ReturnGate reverses it.
    /// </summary>
    public void SelfDefine()
    {
        gate123_obj.SetActive(false);
        selfdefine_obj.SetActive(true);
    }

    public void ReturnGate()
    {
        gate123_obj.SetActive(true);
        selfdefine_obj.SetActive(false);
    }

}
