/*
 * Handles replies to web requests made through the WebPage base. AfterQuery receives each method
 * name with its result string and dispatches on that name. Get_ results go into the DB session or
 * balance tables, and Set_ results are followed by further GetWebData requests. Every request
 * builder clears and refills the shared form_parameters dictionary, so the next call carries
 * whatever was added last. Named cases are tested before the generic SET_ and GET_ prefix
 * branches, so a new special case must sit above them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using LitJson;



   
public class WebView : WebPage
{
     
       


    // Use this for initialization
    void Start() {
        

    }

    // Update is called once per frame
    void Update() {

    }

 

   
     public delegate void AfterClickRefreshDelegate(string decname);


    /// <summary>
    /// An empty Method does nothing; any other name goes straight to GetWebData with the caller's
    /// dictionary.
    /// </summary>
    public void ExecDecMethod(string Method, Dictionary<string, string> _form_parameters) {

        if (Method.Equals(""))
        {
            
        }else                
        GetWebData(Method, _form_parameters);

    }



    #region 公用函数
    //日志函数
    public static void LogDec(string dec, string value)
    {
         
            // Replace removes every "Set_", so "Set_Sales" is logged as "Sales"; the entry goes
            // out as a Set_DecLog call carrying game, user and year.
            dec = dec.Replace("Set_", "");
            form_parameters.Clear();
            form_parameters.Add("gameuid", DB.gameuid());
            form_parameters.Add("useruid", DB.useruid());
            form_parameters.Add("iyear", DB.GateYear());
            form_parameters.Add("dec", dec);
            form_parameters.Add("value", value);
            ExecWebData("Set_DecLog", form_parameters);

             
    }

    /// <summary>
    /// Reloads the task list; its reply reaches the Get_TaskList branch of AfterQuery and lands in
    /// session key TaskList.
    /// </summary>
    public void After_Set_TaskDone() {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        GetWebData("Get_TaskList", form_parameters);
    }

    public void After_Set_Sales()
    {
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear());
        // No dedicated branch handles Get_Sales, so its reply falls to the generic GET_ case and
        // is stored under session key Sales.
        GetWebData("Get_Sales", form_parameters);
    }

    //获得流水账
    public void After_Get_BankJournal(string v)
    {
        print("After_Get_BankJournal@webwiew");
        string t = "";
        if (GameObject.Find("Canvas/Report/Text_title") !=null)
        {
            t = GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;
        }

        if (t.Equals("资金流水账"))
        {

        }
    }

    public void After_Get_DecLog(string v)
    {
        string t = "";
        if (GameObject.Find("Canvas/Report/Text_title") != null)
        {
            t = GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;
        }

        if (t.Equals("决策记录"))
        {
            // Turns the list into display form: "a|1,b|2" becomes "a\t\t1\r\nb\t\t2".
            v = v.Replace(",", "\r\n");
            v = v.Replace("|", "\t\t");
        }

    }

    /// <summary>
    /// Expects comma-separated code:value pairs; "1002:500,2202:30" stores "500" for 1002 and "30"
    /// for 2202, and a pair without a colon throws IndexOutOfRangeException.
    /// </summary>
    public void After_Get_GLBalance(string v) {
        print("存储科目余额:" + v);
        string[] a = v.Split(',');
        for (int i=0;i< a.Length; i++) {
            string ccode = a[i].Split(':')[0];
            string cvalue = a[i].Split(':')[1];
            DB.Set_CodeBalance(ccode, cvalue);
        }
        //记录已经加载完成
        DB.Set_Session("LoadingCheck_Balance", "1");
    }

   //图表分析需要的的科目余额
    public void After_Get_ResourceBalances(string v)
    {
         
        // Same code:value format as After_Get_GLBalance, written to the resource balances and
        // without setting the loading flag.
        string[] a = v.Split(',');
        for (int i = 0; i < a.Length; i++)
        {
            string ccode = a[i].Split(':')[0];
            string cvalue = a[i].Split(':')[1];
             
            DB.Set_ResourceBalance(ccode, cvalue);
        }

    }

    public void After_Get_GLChange(string v)
    {
        print("存储科目发生额:" + v);
        string[] a = v.Split(',');
        for (int i = 0; i < a.Length; i++)
        {
            string ccode = a[i].Split(':')[0];
            string cvalue = a[i].Split(':')[1];
            DB.Set_CodeChange(ccode, cvalue);
        }
    }


    //获取部门方针策略 
    public void After_Get_DeptPolicy(string v)
    {
        string deptname = "";
        if (v.Length > 60)
        {
            // Reads up to 60 characters from offset 10 and keeps what precedes the character
            // before the first comma, so a window starting ABC", gives ABC. A window with no
            // comma, or with a comma at its start, throws ArgumentOutOfRangeException.
            deptname = v.Substring(10, Math.Min(60, v.Length - 10));
            deptname = deptname.Substring(0, deptname.IndexOf(",") - 1);

            deptname = deptname.Replace("\"", "");
            deptname = deptname.Trim();
        }

        // Replies of 60 characters or fewer keep an empty name, so they are stored under the key
        // Policy alone.
        if (v.Length > 0)
        {
            print("已经获得部门策略：" + deptname + "Policy=" + v);
            DB.Set_Session(deptname + "Policy", v);
        }
    }




    public void After_Set_Dec(string Method)
    {

        // LogDec itself sends Set_DecLog, so that method is left out of logging.
        if (!Method.Equals("Set_DecLog"))
        {
            LogDec(Method, "");
        }

             // Here form_parameters holds what LogDec just put in, including dec and value, so the
             // matching Get_ request carries those; for Set_DecLog it carries whatever the
             // dictionary held before.
             GetWebData(Method.Replace("Set_", "Get_"), form_parameters);



            form_parameters.Clear();
            form_parameters.Add("gameuid", DB.gameuid());
            form_parameters.Add("useruid", DB.useruid());
            form_parameters.Add("iyear", DB.GateYear());
            // The balance of account 1002 is re-read after every decision, and the reply goes
            // through After_Get_GLBalance.
            form_parameters.Add("ccode", "1002");

            GetWebData("Get_GLBalance", form_parameters);

        


    }


    #endregion



    #region 重载函数

    public override void AfterQuery_Report(string Method, string v) {

    }

    public override void AfterQuery(string Method, string v)
    {
        print("webview 测试 AfterQuery");


        print("  AfterQuery @webview " + Method + "=" + v);
       


        if (Method.Equals("Set_TaskDone"))
        {
            After_Set_TaskDone();

        }else



        if (Method.Equals("Set_Sales"))
        {
            After_Set_Sales();
        
        }else

        if (Method.Equals("Set_Closeyear"))
        {
            // Year closing is read back without iyear; the Get_Closeyear reply then replaces the
            // session GateYear.
            form_parameters.Clear();
            form_parameters.Add("gameuid", DB.gameuid());
            form_parameters.Add("useruid", DB.useruid());
            GetWebData("Get_Closeyear", form_parameters);
        }else

        if (Method.Equals("Get_Closeyear"))
        {
            DB.Set_Session("GateYear", v);
        }else
        if (Method.Equals("Game_New"))
        {
            GameObject.Find("Canvas/Background/Text_Status").GetComponent<Text>().text = "您已经成功新开一局游戏，马上退出重进游戏！";
            // Invoke calls Reloading by name after five seconds, so renaming that method silently
            // stops the reload.
            Invoke("Reloading", 5);
        }
        else {



            if (Method.Equals("Set_Session"))
            {
                return;                
            }
            else if (Method.Equals("Set_DecValue"))
            {
                // The decision name comes from the UI object selected when the reply arrives; with
                // nothing selected go is null and this throws.
                var go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                string decname = go.name;
                int iTabIndex = int.Parse(Util.Get_TabIndexFromDec(decname));

                print("决策按钮111是:" + go.name);
                form_parameters.Clear();
                form_parameters.Add("deccode", decname);
                string para = "";
                // Tab 3 sends advert parameters, tab 2 channel types, and every other tab a quoted
                // list such as 'g1','u1',2.
                if (iTabIndex == 3)
                {
                    para = DB.Get_parameters_Advert();
                }
                else if (iTabIndex == 2)
                {
                    para = DB.Get_parameters_ChanelTypes();
                }
                else
                {
                    para = " '" + DB.gameuid() + "','" + DB.useruid() + "'," + DB.GateYear() + "";
                }
                form_parameters.Add("parameters", para);
                GetWebData("Get_DecQuery", form_parameters);
            }

            else if (Method.Substring(0, 4).ToUpper().Equals("SET_")) //点击 执行
            {
                After_Set_Dec(Method);
            }

            else if (Method.Equals("User_Add"))
            {
                // Both registration replies store the returned user name and switch to the Home
                // scene.
                DB.Set_Session("username", v);
                print("验证通过！");
                GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text = "";
                Application.LoadLevel("Home");

            }
            else if (Method.Equals("User_Add2"))
            {
                DB.Set_Session("username", v);
                print("验证通过！");
                GameObject.Find("Canvas/Background/Text_Tips").GetComponent<Text>().text = "";
                Application.LoadLevel("Home");

            }

            else if (Method.Equals("Get_GLBalance")) {
                After_Get_GLBalance(v);
            }
            else if (Method.Equals("Get_GLChange"))
            {
                After_Get_GLChange(v);
            }
            else if (Method.Equals("Get_ResourceBalances"))
            {
                After_Get_ResourceBalances(v);
            }          
            else if (Method.Equals("Get_TaskList"))
            {
                DB.Set_Session("TaskList",v);
            }
            else if (Method.Equals("Get_CompetitivePower"))
            {
                print("竞争力=" + v);
                DB.Set_Session("ResourceCompetitivePower", v);
            }
            else if (Method.Equals("Get_CompetitivePower1"))
            {
                print("竞争力1=" + v);
                DB.Set_Session("ResourceCompetitivePower1", v);
            }
            else if (Method.Equals("Get_CompetitivePower2"))
            {
                print("竞争力2=" + v);
                DB.Set_Session("ResourceCompetitivePower2", v);
            }
            else if (Method.Equals("Get_CompetitivePower3"))
            {
                print("竞争力3=" + v);
                DB.Set_Session("ResourceCompetitivePower3", v);
            }
            else if (Method.Equals("Get_BankJournal"))
            {
                After_Get_BankJournal(v);
            }
            else if (Method.Equals("Get_DecLog"))
            {
                After_Get_DecLog(v);
            }
            else if (Method.Equals("Get_DeptPolicy"))
            {
                After_Get_DeptPolicy(v);
            }
            else
            {
                // Unmatched Get_ replies are stored under the name without its prefix, case kept,
                // so Get_Sales becomes Sales. RefreshSession then runs for every unmatched method,
                // whether Get_ or not.
                if (Method.Substring(0, 4).ToUpper().Equals("GET_"))
                {
                    string _objname = Method.Substring(4, Method.Length - 4);
                    DB.Set_Session(_objname, v); 
                }

                print("按照公式刷新下存储数据");
                DB.RefreshSession();
            }

        }

     
    }
#endregion

    public void Refresh_Session() {
        WSIO.WSR_DecValues();
    }

    void Reloading()
    {
        Application.LoadLevel("Loading");
    }
    
  }
