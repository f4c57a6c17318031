/*
 * Routes the player between Unity scenes in response to menu actions, and keeps a two-entry
 * navigation history in the DB session under "oldmenu" and "newmenu". Most handlers log the visit
 * through Web.UserlLog, call SceneManager.LoadScene, then move the previous "newmenu" into
 * "oldmenu" and record the new target. LoadScene only switches scenes on the next frame, so those
 * session writes still run. Menu_GoBack reads that history to return, and a DB.GateYear value of
 * "7" blocks several simulation screens with a red warning. Menu_Market checks prices, research
 * and salary before opening the market, and Get_Authority answers permission checks from the
 * cached "Noderight" string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    //切换到市场调查
	public void Menu_Market()
	{
		// Captured before any load, so each blocked case below can skip reloading Home when the
		// player is already on it.
		string sceneName = SceneManager.GetActiveScene().name;
        string role = DB.Get_SessionDefault("role", "");
        if (role == null) role = "";

        // When GateYear returns "7", the end-of-game warning is shown and the player is sent back
        // to Home instead of the market.
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

            if (!sceneName.Equals("Home")) SceneManager.LoadScene("Home");
        }
        else
        {
            // Each price and research value falls back to "0" when missing, null or empty, so the
            // float.Parse calls below always get a number; for example an empty Price1 becomes "0"
            // and counts as unpriced.
            string Price1 = DB.Get_SessionDefault("Price1", "0");
            if (Price1 == null) Price1 = "0";
            if (Price1.Equals("")) Price1 = "0";
            string Price2 = DB.Get_SessionDefault("Price2", "0");
            if (Price2 == null) Price2 = "0";
            if (Price2.Equals("")) Price2 = "0";
            string Price3 = DB.Get_SessionDefault("Price3", "0");
            if (Price3 == null) Price3 = "0";
            if (Price3.Equals("")) Price3 = "0";

            string Research1 = DB.Get_SessionDefault("Research1", "0");
            if (Research1 == null) Research1 = "0";
            if (Research1.Equals("")) Research1 = "0";
            string Research2 = DB.Get_SessionDefault("Research2", "0");
            if (Research2 == null) Research2 = "0";
            if (Research2.Equals("")) Research2 = "0";
            string Research3 = DB.Get_SessionDefault("Research3", "0");
            if (Research3 == null) Research3 = "0";
            if (Research3.Equals("")) Research3 = "0";

            bool flag = true;

            // Product 1 blocks navigation when its research value is above zero, its price is
            // zero, and "P1" appears in the ProductMarket session string; e.g. Research1 "1500",
            // Price1 "0" and ProductMarket "P1,P3" stop here.
            if (float.Parse(Research1) > 0 &&  float.Parse(Price1) == 0 && DB.Get_Session("ProductMarket").IndexOf("P1")>=0)
            {

                // The block applies only when the current scene has Canvas/Message/Text; without
                // it this check is skipped and navigation can go on.
                if (GameObject.Find("Canvas/Message/Text") != null)
                {
                    Message.onclick = true;

                    GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>请先对产品1进行定价！</color>";

                        // The warning is also recorded through DB.AddMessage under "noprice1",
                        // using the field text declared near the end of the class.
                        DB.AddMessage("noprice1", alert_product1price);

                        // Sets processend on the Queue component attached to the same GameObject
                        // as this Menu.
                        transform.GetComponent<Queue>().processend = true;

                    flag = false;

                    //产品1需定价，返回大屏

                    if (!sceneName.Equals("Home")) SceneManager.LoadScene("Home");

                    // Returning here means only the first failing product is reported per click,
                    // and the salary check is not reached.
                    return;

                }
            }
                // Same rule for product 2 and "P2"; here the on-screen text comes from
                // alert_product2price rather than an inline string.
                if (float.Parse(Research2) > 0 && float.Parse(Price2) == 0 && DB.Get_Session("ProductMarket").IndexOf("P2") >= 0)
                {
                    if (GameObject.Find("Canvas/Message/Text") != null)
                    {
                        Message.onclick = true;
                        GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>" + alert_product2price + "</color>";
                        print(alert_product2price);

                        DB.AddMessage("noprice2", alert_product2price);

                        transform.GetComponent<Queue>().processend = true;

                        flag = false;

                        //产品2需定价，返回大屏
                        if (!sceneName.Equals("Home")) SceneManager.LoadScene("Home");

                        return;

                    }
                }

                // Same rule for product 3 and "P3".
                if (float.Parse(Research3) > 0 && float.Parse(Price3) == 0 && DB.Get_Session("ProductMarket").IndexOf("P3") >= 0)
                {
                    if (GameObject.Find("Canvas/Message/Text") != null)
                    {
                        Message.onclick = true;

                        GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>请先对产品3进行定价！</color>";

                        DB.AddMessage("noprice3", alert_product3price);

                        transform.GetComponent<Queue>().processend = true;

                        flag = false;

                        //产品3需定价，返回大屏

                        if (!sceneName.Equals("Home")) SceneManager.LoadScene("Home");

                        return;

                    }
                }

            // A salary of zero or below blocks the market in the same way as an unpriced product.
            float salary = DB.Get_SessionFloat("salary");
            if (salary <= 0)
            {
                if (GameObject.Find("Canvas/Message/Text") != null)
                {
                    // The "salary" entry is added to Message.MessageList only when absent, so
                    // repeated clicks do not add it twice; Home.HomeMessageList is guarded the
                    // same way by ContainsKey.
                    if (!Message.MessageList.ContainsKey("salary"))
                    {
                        Message.Message_Add("salary", "管理层工资不能为0，请设定管理层平均工资！");
                        if (!Home.HomeMessageList.ContainsKey("salary"))
                        {
                            Home.HomeMessageList.Add("salary", "管理层工资不能为0，请设定管理层平均工资！");
                        }
                        DB.AddMessage("nosalary", "管理层工资不能为0，请设定管理层平均工资！");
                    }

                    Message.onclick = true;

                    GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>管理层工资不能为0，请设定管理层平均工资！</color>";

                    if (!Home.HomeMessageList.ContainsKey("salary"))
                    {
                        Home.HomeMessageList.Add("salary", "管理层工资不能为0，请设定管理层平均工资！");
                    }
                    DB.AddMessage("nosalary", "管理层工资不能为0，请设定管理层平均工资！");

                    flag = false;

                    //管理层平均工资，跳转到大屏
                    if (!sceneName.Equals("Home")) SceneManager.LoadScene("Home");
                    return;


                }
            }
            else
            {
                // A positive salary removes any earlier "salary" entry from Message.MessageList.
                Message.MessageList.Remove("salary");
            }

            // Reached only when no check above returned: the message text is cleared, the visit is
            // logged, and Market is loaded with the history updated.
            if (flag)
            {
                if (GameObject.Find("Canvas/Message/Text") != null)
                {
                    GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "";
                }

                Web.UserlLog("Market");

                SceneManager.LoadScene("Market");

                // Shifts the history: the previous "newmenu" (Home when unset) becomes "oldmenu",
                // which is where Menu_GoBack will return.
                DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
                DB.Set_Session("newmenu", "Market");

            }
        }

        
    }

	//切换到大屏
	public void Menu_Home()
	{
        // With Noderight empty, Get_Authority returns true for every node until a new value is
        // stored.
        DB.Set_Session("Noderight","");   //清除权限配置

        //重新加载权限
        string Gateuid = DB.gameuid();

        // form_parameters is cleared before each request so each Web.GetData call carries only its
        // own fields.
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.GetData("Get_UserInformation");

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        // Permissions are requested per game, user and the current year from GateYear.
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.GetData("Get_Noderight");

        Web.UserlLog("Home");

        SceneManager.LoadScene("Home");
        
        string newMenu = DB.Get_SessionDefault("newmenu","Home");
        DB.Set_Session("oldmenu",newMenu);
        DB.Set_Session("newmenu","Home");
        
	}

	//切换到地图
	public void Menu_Province(string para)
	{
        
        Web.UserlLog("Province");

        // The para argument is stored as "Province" before the scene loads, so the loaded scene
        // can read it from the session.
        DB.Set_Session("Province", para);
        SceneManager.LoadScene("Province");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Province");
        
  
	}

    //岛屿
    //切换到地图
    public void Menu_ProvinceF(string para)
    {
        Web.UserlLog("ProvinceFast");

        DB.Set_Session("Province", para);
        SceneManager.LoadScene("ProvinceFast");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "ProvinceFast");


    }

    public void Menu_Companys()
	{
        Web.UserlLog("Companys");

        SceneManager.LoadScene("Companys");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Companys");
	}
    public void Menu_Companys_new()
    {
        Web.UserlLog("Companys_new");

        SceneManager.LoadScene("Companys_new");
        // Unlike the other handlers, the fallback previous page here is Companys rather than Home.
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Companys"));
        DB.Set_Session("newmenu", "Companys_new");
    }

    //切换综合报告
    public void Menu_Report()
	{
        Web.UserlLog("Report");

        SceneManager.LoadScene("Report");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Report");

	}

    //切换综合报告
    public void Menu_Report_BS()
    {
        Web.UserlLog("Report");

        SceneManager.LoadScene("Report_BS");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Report_BS");

    }

    //切换到集团
    public void Menu_Report_Bank()
	{

        Web.UserlLog("ReportBank");

        // LoadScene switches on the next frame, so GetActiveScene below still returns the scene
        // being left, and that name becomes "oldmenu".
        SceneManager.LoadScene("Report_BANK");

        string oldmenu = SceneManager.GetActiveScene().name;
        DB.Set_Session("oldmenu", oldmenu);
		DB.Set_Session("newmenu", "Report_BANK");

	}
    //切换到集团 --点击异步加载
    public void Menu_Report_Bank2()
    {
        // Pauses the Province component on this GameObject while Report_BANK is shown on top.
        this.transform.GetComponent<Province>().pause = true;

        string oldmenu = SceneManager.GetActiveScene().name;

        Web.UserlLog("ReportBank");

        // Report_BANK is loaded additively and asynchronously, so the current scene stays loaded
        // and active underneath; when "oldmenu" is ProvinceFast, Menu_GoBack unloads Report_BANK
        // instead of loading a scene.
        SceneManager.LoadSceneAsync("Report_BANK", LoadSceneMode.Additive);
        DB.Set_Session("oldmenu", oldmenu);
        DB.Set_Session("newmenu", "Report_BANK");

    }

    //切换到液晶PL报告
    public void Menu_Report_PL()
	{
        Web.UserlLog("ReportPL");

        SceneManager.LoadScene("Report_PL");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
         DB.Set_Session("newmenu", "Report_PL");
	}

	//切换到液晶DEC报告
	public void Menu_Report_DEC()
	{
        Web.UserlLog("ReportDEC");
        SceneManager.LoadScene("Report_DEC");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Report_DEC");
	}

	//切换到岛屿
	public void Menu_IslandMap()
    {
        // A year of "7" only shows the warning here; unlike Menu_Market it does not switch to
        // Home.
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";
        }
        else
        {
            // A missing or blank IslandList is normalised to the all-zero GUID string, and that
            // value keeps the Islands scene from loading.
            string islandList = DB.Get_SessionDefault("IslandList", "00000000-0000-0000-0000-000000000000");

            if (islandList.Trim().Length == 0) islandList = "00000000-0000-0000-0000-000000000000";

            if (islandList.Equals("00000000-0000-0000-0000-000000000000"))
            {

                // The Question reminder goes into Home.HomeMessageList only when
                // Message.MessageList has no "Question" entry and Home does not already hold one.
                if (!Message.MessageList.ContainsKey("Question"))
                {
                    if (!Home.HomeMessageList.ContainsKey("Question"))
                    {
                        Home.HomeMessageList.Add("Question", "请提醒老师布置测评题目！");
                    }
                }
                Message.onclick = true;
            }

            else
            {
                // Once an island list exists, any earlier "Question" entry in Message.MessageList
                // is removed before Islands loads.
                Message.MessageList.Remove("Question");

                Web.UserlLog("Islands");

                SceneManager.LoadScene("Islands");
                DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
                DB.Set_Session("newmenu", "Islands");

            }
        }
    }

    //切换到提问室
    public void Menu_Question()
    {
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {

            string islanduid;
            string name;

            // Parameters come from the UI object the EventSystem currently has selected; an object
            // without a ParameterList makes this method do nothing.
            GameObject gameobject = EventSystem.current.currentSelectedGameObject;


            if ((gameobject.GetComponent<ParameterList>()) != null)
            {
                string strQueFlag = gameobject.GetComponent<ParameterList>().get_para4();

                if (strQueFlag == null) strQueFlag = "";

                // para4 "gamers" picks the other-player view: para1 to para3 are saved as
                // gameuid1, useruid1 and company1 and Gamer is loaded, without logging or updating
                // the navigation history.
                if (strQueFlag.Equals("gamers"))
                {
                    string gameuid1 = gameobject.GetComponent<ParameterList>().get_para1();
                    string useruid1 = gameobject.GetComponent<ParameterList>().get_para2();
                    string company1 = gameobject.GetComponent<ParameterList>().get_para3();

                    DB.Set_Session("gameuid1", gameuid1);
                    DB.Set_Session("useruid1", useruid1);
                    DB.Set_Session("company1", company1);

                    SceneManager.LoadScene("Gamer");

                }
                else
                {


                    // Otherwise para1 is the island uid and para3 its display name; a null or
                    // empty uid leaves the scene unchanged.
                    islanduid = gameobject.GetComponent<ParameterList>().get_para1();

                    name = gameobject.GetComponent<ParameterList>().get_para3();

                    if (islanduid == null) islanduid = "";

                    if (islanduid.Length > 0)
                    {
                        DB.Set_Session("islanduid", islanduid);
                        // questionindex is reset to "0" each time an island is entered.
                        DB.Set_Session("questionindex", "0");
                        DB.Set_Session("islandname", name);
                        Web.UserlLog("Question");
                        SceneManager.LoadScene("Question");
                        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
                        DB.Set_Session("newmenu", "Question");
                    }
                }
            }
        }
    }

    //切换扫描呼叫
    public void Menu_QRCode()
    {
        Web.UserlLog("QRCode");

        SceneManager.LoadScene("QRCode");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "QRCode");
    }

	//切换课程（ppt）
	public void Menu_NewLesson()
	{
        Web.UserlLog("Lesson");

        SceneManager.LoadScene("Lesson");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Lesson");

	}

	//切换得分排行
	public void Menu_Ranklist()
	{
        Web.UserlLog("RankingList");

        SceneManager.LoadScene("RankingList");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "RankingList");

	}

	//切换到作业
	public void Menu_Task()
	{
        Web.UserlLog("Task");

        SceneManager.LoadScene("Task");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Task");

	}

	//切换到市场笔记
	public void Menu_Note()
	{
        Web.UserlLog("Note");

        SceneManager.LoadScene("Note");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Note");

	}

	//切换到设置
	public void Menu_Setting()
	{
        Web.UserlLog("Setting");

        SceneManager.LoadScene("Setting");
        string oldmenu = DB.Get_SessionDefault("newmenu","Home");
        DB.Set_Session("oldmenu",oldmenu);
		DB.Set_Session("newmenu", "Setting");
	}

	//切换到注册页面
	public void Menu_Register()
	{
        Web.UserlLog("Register");
        SceneManager.LoadScene("Register");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Register");
    }

	//切换到登录页面
	public void Menu_Login()
	{
        Web.UserlLog("Login");

        SceneManager.LoadScene("Login");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Login");

	}

	//切换到Loading页面
	public static void Menu_Loading()
	{
        // Static, so it can be called without a Menu instance; it follows the same logging and
        // history steps as the other handlers.
        Web.UserlLog("Loading");

        SceneManager.LoadScene("Loading");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Loading");

	}

	//切换到找回密码
	public void Menu_RetrievePassword()
	{
        Web.UserlLog("RetrievePassword");

        SceneManager.LoadScene("RetrievePassword");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "RetrievePassword");

	}
    //切换到用户信息
    public void Menu_UserInformation()
    {
        Web.UserlLog("UserInformation");

        SceneManager.LoadScene("UserInformation");
        // Leaves "oldmenu" untouched and copies it into "newmenu", so Menu_GoBack from this screen
        // still targets the page that was previous before it.
        string oldmenu = DB.Get_SessionDefault("oldmenu","Home");
        DB.Set_Session("newmenu",oldmenu);
    }

    //返回
    public void Menu_GoBack()
    {

        // The target is the stored "oldmenu" (Home when unset) and the page being left is the
        // active scene's name.
        string newmenu = DB.Get_SessionDefault("oldmenu", "Home");

        string oldmenu = SceneManager.GetActiveScene().name;

        // If the target is the scene already showing, Home is used instead; ProvinceFast is
        // excepted because the additive Report_BANK leaves ProvinceFast as the active scene.
        // Example: oldmenu "Report" with active scene "Report" goes to Home.
        if (!newmenu.Equals("ProvinceFast") && newmenu.Equals(oldmenu))
        {
            newmenu = "Home";
        }

        // Login is never used as a back target; Home is loaded instead.
        if (newmenu.Equals("Login"))
        {
            newmenu = "Home";
        }

        //发货价格页面异步加载专用，返回时直接注销
        if (newmenu.Equals("ProvinceFast"))
        {
            // Only the additive Report_BANK overlay is removed, and the session history is left as
            // it was.
            Application.UnloadLevel("Report_BANK");
        }
        else
        {
            // After the switch the two entries swap roles, so pressing back again toggles between
            // the same two pages.
            SceneManager.LoadScene(newmenu);
            DB.Set_Session("oldmenu", oldmenu);
            DB.Set_Session("newmenu", newmenu);
        }

    }

    //设置为4p部门
	public void Menu_Sales4P()
	{
        // The policy and the active department file are both set before LoadScene, so they are in
        // place when Dept_4P opens.
        Config.LoadDeptPolicy("4P");  //装载4p政策
        DepartmentModel.Set_ActiveDept("dept_4p.xml");

        Web.UserlLog("Dept_4P");

		SceneManager.LoadScene("Dept_4P");
        DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
        DB.Set_Session("newmenu", "Dept_4P");
	}

    //首页切换到桌面模式
    public void Menu_Desktop()
    {
        Web.UserlLog("Desktop");

        SceneManager.LoadScene("Desktop");
        // Only "newmenu" is updated, so "oldmenu" keeps its earlier value.
        DB.Set_Session("newmenu", "Desktop");
    }

    //跳转到起始页
    public void Menu_Startup()
    {
        Web.UserlLog("Startup");

        SceneManager.LoadScene("Startup");
        // As in Menu_Desktop, "oldmenu" is left unchanged.
        DB.Set_Session("newmenu", "Startup");
    }

    //仅限岛屿
    public void Menu_ProvinceFast()
    {
        Config.LoadDeptPolicy("4P");  //装载4p政策

        // Navigation goes through Menu_ProvinceF with "P1", which stores the Province value, logs
        // the visit and loads ProvinceFast; that method reads no instance fields.
        Menu menu = new Menu();
        menu.Menu_ProvinceF("P1");
    }

    //总经理
    public void Dept_GM()  
	{
        // Each department handler has this shape: the year "7" warning, otherwise set the
        // department XML through DepartmentModel and load its scene, with no logging or history
        // update.
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            string role = DB.Get_SessionDefault("role", "");
            if (role == null) role = "";

            DepartmentModel.Set_ActiveDept("dept_gm.xml");
            SceneManager.LoadScene("Dept_ceo");
        }
    }

    //财务
    public void Dept_FN()
    {
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            string role = DB.Get_SessionDefault("role", "");
            if (role == null) role = "";

            DepartmentModel.Set_ActiveDept("dept_fn.xml");
            SceneManager.LoadScene("Dept_fn");
        }
    }

    //市场营销
    public void Dept_MR()
	{
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            string role = DB.Get_SessionDefault("role", "");
            if (role == null) role = "";

            DepartmentModel.Set_ActiveDept("dept_mr.xml");
            SceneManager.LoadScene("Dept_mr");
        }
    }

    //人力资源
    public void Dept_HR()
	{
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            // HR is the only department handler that also stores "deptname".
            DB.Set_Session("deptname", "HR");
            DepartmentModel.Set_ActiveDept("dept_hr.xml");
            SceneManager.LoadScene("Dept_hr");
        }
    }

    //研发
    public void Dept_RD()
	{
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            string role = DB.Get_SessionDefault("role", "");
            if (role == null) role = "";

            DepartmentModel.Set_ActiveDept("dept_rd.xml");
            SceneManager.LoadScene("Dept_rd");
        }
    }

    //运营经理
    public void Dept_OP()
	{
        if (DB.GateYear().Equals("7"))
        {
            GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "<color=#FF0000>6年模拟经营已经结束，请在设置里重开一局！</color>";

        }
        else
        {
            string role = DB.Get_SessionDefault("role", "");
            if (role == null) role = "";

            DepartmentModel.Set_ActiveDept("dept_op.xml");
            SceneManager.LoadScene("Dept_op");
        }
    }

        
        
    /// <summary>
    /// Texts stored through DB.AddMessage under "noprice1" to "noprice3" in Menu_Market; product
    /// 2's text is also the one shown on screen.
    /// </summary>
    private string alert_product1price = "请先对产品1进行定价！";
    private string alert_product2price = "请先对产品2进行定价！";
    private string alert_product3price = "请先对产品3进行定价！";

    /// <summary>
    /// Returns false when the "Noderight" session string contains the node followed by ",1", and
    /// true otherwise, including when the string is empty. Example: Noderight "Market,1|Report,0"
    /// gives false for "Market" and true for "Report".
    /// </summary>
    public static bool Get_Authority(string node)
    {
        string AuthorityList = DB.Get_SessionDefault("Noderight","");

        print("菜单权限 Noderight=" + AuthorityList);

        if (AuthorityList.IndexOf(node+",1")>=0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
        
}
