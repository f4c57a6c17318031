using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one decision's settings as strings and keeps DesideValue in step with a server: PutData
/// sends a value, its reply triggers GetData, and GetData's reply is parsed into DesideValue.
/// </summary>
public class Decide : MonoBehaviour
{
    //全局變量
    public string id;
    public string groupid;
    public string code;
    public string name;
    public string ResourceCode;
    public string ResourceName;
    /// <summary>
    /// The only field this class writes, set by ParseData from the server reply.
    /// </summary>
    public string DesideValue;
    public string level_now;
    public string level_max;
    public string time;
    public string rate;
    public string price;
    public string cost;
    public string step;
    public string max;
    public string limit;
    public string havespace;
    public string usespace;
    public string desc;
    public string duty;
    public string parameters;
    public string competitivepower;
    public string opportunity;
    public string goodwill;
    public string experience;
    public string conditions;
    public string conditions_limit1;
    public string conditions_limit2;
    public string conditions_limit3;
    public string conditions_limit4;
    public string conditions_limit5;
    public string perlimit_money;
    public string perlimit_plant;
    public string perlimit_device;
    public string perlimit_raw;
    public string perlimit_shop;
    public string perlimit_staff;
    /// <summary>
    /// PutMethod and GetMethod name the remote calls handed to AjaxSetData1, which also receives
    /// ResourceCode.
    /// </summary>
    public string PutMethod;
    public string GetMethod;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PutData(string value)
    {
        Dictionary<string, string> myformData = new Dictionary<string, string>();
        // Dictionary.Add throws on a duplicate key, so each form key must be added only once.
        myformData.Clear();
        myformData.Add("gameuid", DB.gameuid());
        myformData.Add("useruid", DB.useruid());
        myformData.Add("iyear", DB.GateYear());
        myformData.Add("token", DB.GateToken());
        myformData.Add("key", ResourceCode);
        myformData.Add("value", value);
        // The read is started from the callback, so it follows the write's response instead of
        // racing it.
        WebPage.AjaxSetData1(PutMethod, ResourceCode, myformData, (string resultdata) =>
        {
            GetData(resultdata);
        });

    }

    public void GetData(string resultdata)
    {

        Dictionary<string, string> myformData = new Dictionary<string, string>();
        myformData.Clear();
        myformData.Add("gameuid", DB.gameuid());
        myformData.Add("useruid", DB.useruid());
        myformData.Add("iyear", DB.GateYear());
        myformData.Add("token", DB.GateToken());
        // Same session fields and key as PutData, but no value is sent.
        myformData.Add("key", ResourceCode);
        WebPage.AjaxSetData1(GetMethod, ResourceCode, myformData, (string getresult) =>
        {
            ParseData(getresult);
        });

    }

    /// <summary>
    /// 解析參數
    /// </summary>
    public void ParseData(string resultdata)
    {
        // Serializes the reply's data member back to JSON and strips every double quote, so a data
        // of "5" arrives as the text 5, and an object such as {"a":"b"} becomes {a:b}.
        DesideValue = LitJson.JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");

    }
}
