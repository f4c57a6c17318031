/*
 * Resets session state when the scene starts, pings the web service and derives the GUI scale
 * factor from the screen size. Start sends the ping, CheckPing sets DB.ServiceConnect when the
 * reply arrives, and Update polls that flag every frame to show or hide a tip.
 */
using UnityEngine;
using LitJson;
using System;
using UnityEngine.UI;

public class FirstStart : MonoBehaviour {
	void Start () {
		DB.Set_Session ("LessonName", "");
		DB.Set_Session ("IslandList", "");
		DB.bLost = false;
		TaskService.ClearAll ();        
		TestWebService ();
        Vector2 nativeSize = DB.NativeResolution;

        float screenRadio = (float)Screen.width / Screen.height;
        Vector3 position = Vector3.zero;
        // Compares aspect ratios to choose which axis limits the fit. If the native size were
        // 1920x1080 (1.78), a 1080x2400 screen (0.45) is taller, so the factor is 1080/1920 =
        // 0.5625. A 2560x1080 screen (2.37) is wider, so the factor is 1080/1080 = 1.
        if (screenRadio < nativeSize.x / nativeSize.y)
        {
            print("screen is taller");
            //screen is taller
            DB._guiScaleFactor = Screen.width / nativeSize.x;
            DB.Set_Session("guiScaleFactor", DB._guiScaleFactor.ToString());
            print("aspect:=" + screenRadio.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());
        }
        else {
            print("screen is wider");
            //screen is wider
            DB._guiScaleFactor = Screen.height / nativeSize.y;
            DB.Set_Session("guiScaleFactor", DB._guiScaleFactor.ToString());
            print("aspect:=" + screenRadio.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());

        }
    }
	void Update () {
		print ("网络连接测试....");
        GameObject tips = GameObject.Find("Canvas/Background/Text_Tips");
        // GameObject.Find only finds active objects, so once the tip has been hidden the lookup
        // returns null and the method exits early every frame.
        if (tips == null) {
            return;
        }
        if (!DB.ServiceConnect) {
            tips.GetComponent<Text>().text = "网络连接失败，请检查网络！";
         } else {
            tips.SetActive (false); 
        }
    }
	public void TestWebService() {
		DB.ServiceConnect = false;//未应答之前视为未连通
		Web.form_parameters.Clear ();
		Web.form_parameters.Add ("strsql", "");
		WebPage.AjaxGetData3 ("Get_Ping", "Ping", Web.form_parameters, CheckPing);

    }

    public void CheckPing(string Method, string KeyCode, string resultdata) { 
		Debug.Log (Method + "-->data:=" + resultdata);
		JsonData jsonEveData = JsonMapper.ToObject (resultdata);
		// Serializing the field and then stripping quotes makes both a string "1" and a number 1
		// read as 1. Any other reply leaves the flag false.
		string nowversion = jsonEveData["data"].ToJson ().Replace("\"", "");
		print ("ping 结果:" + nowversion);
		DB.ServiceConnect = false;
		if (nowversion.Equals("1")) {//成功标识
			DB.ServiceConnect = true;
		}
	}
}
