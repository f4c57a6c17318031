/*
 * Tracks three completion flags for a named control (parameters posted, parameters fetched, screen
 * refreshed) and keeps them in the DB session under "CG_" plus the control name, as a "p,g,r"
 * string of 0/1 digits. Each *Ok method first reloads the flags from the session, then sets one
 * flag and writes all three back. Because of that reload, flags already stored under the same name
 * are kept. IsPassed also reloads first, then reports whether all three flags are set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
public class ControlGroup : MonoBehaviour
{
    private string _controlname;//控件名字
    private bool DecPost;//参数投递完毕
    private bool DecGet;//参数获取完毕
    private bool Refresh;//界面刷新完毕

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public ControlGroup(string controlname)
    {
        _controlname = controlname;
    }

    public void Clear()
    {
        DecPost = false;
        DecGet = false;
        Refresh = false;
        SaveStatus();
    }
    public void PostOk()
    {
        GetStatus();
        print(_controlname + ":PostOk");
        DecPost = true;
        SaveStatus();
        print(_controlname + " 状态 " + GetStatus()); ;
    }
    public void GetOk()
    {
        GetStatus();
        print(_controlname + ":GetOk");
        DecGet = true;
        SaveStatus();
        print(_controlname + " 状态 " + GetStatus()); ;
    }

    public void RefreshOk()
    {
        GetStatus();
        print(_controlname + ":RefreshOk");
        Refresh = true;
        SaveStatus();
        print(_controlname + " 状态 " + GetStatus()); ;
    }

    public void SaveStatus()
    {
        // Example: with only DecPost true, the stored string is "1,0,0".
        string temp = "";
        if (DecPost)
        {
            temp += "1,";
        }
        else
        {
            temp += "0,";
        }
        if (DecGet)
        {
            temp += "1,";
        }
        else
        {
            temp += "0,";
        }
        if (Refresh)
        {
            temp += "1";
        }
        else
        {
            temp += "0";
        }
        DB.Set_Session("CG_" + _controlname, temp);
    }

    public string GetStatus()
    {
        string temp = DB.Get_Session("CG_" + _controlname);
        if (temp == null)
        {
            temp = "";
        }
        // A stored "0" counts as missing and falls through to the all-false default below.
        if (temp.Equals("0"))
        {
            temp = "";
        }
        if (temp.Length == 0)
        {
            temp = "0,0,0";//默认全否
        }
        // Expects at least three comma-separated integers; Convert.ToBoolean treats any nonzero
        // integer as true.
        DecPost = Convert.ToBoolean(int.Parse(temp.Split(',')[0]));
        DecGet = Convert.ToBoolean(int.Parse(temp.Split(',')[1]));
        Refresh = Convert.ToBoolean(int.Parse(temp.Split(',')[2]));
        return temp;
    }

    public bool IsPassed()
    {
        GetStatus();
        return DecPost && DecGet && Refresh;
    }

}
