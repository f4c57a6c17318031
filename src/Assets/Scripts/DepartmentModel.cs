using System;
using UnityEngine;
using Newtonsoft.Json;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static Util;

// 增加空间上限数值监听
public delegate void OnValueChange(string content);

public partial class DepartmentModel : WebView
{
    /// <summary>
    /// Department file name: Start and LoadDecisions pass it to Set_ActiveDept, and LoadDecisions
    /// also parses the department's decisions from it, printing a message and doing nothing more
    /// when it is null.
    /// </summary>
    public string FileName;
    /// <summary>
    /// Static, so one value is shared by every instance; DownloadPic reads its own local deptname
    /// from the session instead of this field.
    /// </summary>
    public static string version;
    public static string deptname;
    public static string duty;
    /// <summary>
    /// Backing fields for CloseYear and GateYear, whose setters also copy them into the session
    /// under "closeyear" and "gateyear" without a year-suffixed key.
    /// </summary>
    private string closeyear;
    private string gateyear;
    /// <summary>
    /// Plant and machine figures come in pairs: the plain field holds the current amount and the
    /// matching add field the amount entered this round. Setting a plain property resets its add
    /// field to "0" directly, so the add setter, its cost and Funds recalculation and its callback
    /// do not run.
    /// </summary>
    private string rentplant;
    private string rentplantadd;
    private string purchaseplant;
    private string purchaseplantadd;
    private string rentdevice1;
    private string rentdevice2;
    private string rentdevice3;
    private string rentdevice1add;
    private string rentdevice2add;
    private string rentdevice3add;
    private string purchasedevice1;
    private string purchasedevice2;
    private string purchasedevice3;
    private string purchasedevice1add; 
    private string purchasedevice2add; 
    private string purchasedevice3add;
    private string research1add;
    private string research2add;
    private string research3add; 
    private string survey1;
    private string survey2;
    private string advert; 
    private string price1;
    private string price2;
    private string price3;
    private string shop1;
    private string shop2;
    private string shop3; 
    private string shop1add;
    private string shop2add;
    private string shop3add; 
    private string price1add;
    private string price2add;
    private string price3add; 
    private string make1;
    private string make2;
    private string make3; 
    private string make1add;
    private string make2add;
    private string make3add; 
    private string maxmake1;
    private string maxmake2;
    private string maxmake3; 
    private string advertadd;
    private string purchaseraw1;
    private string purchaseraw2;
    private string research1;
    private string research2;
    private string research3;
    private string research1max;
    private string research2max;
    private string research3max;
    private string credit;
    private string goodwill;
    private string competitive;
    private string purchaseraw1add;
    private string purchaseraw2add;
    private string performance;
    private string salary;
    private string performanceadd;
    private string salaryadd;
    private string p1bidslist;
    private string p2bidslist;
    private string p3bidslist;
    private string island;
    private string questionindex;
    private string questionuid;
    private string question;
    private string answer1;
    private string answer2;
    private string islandscore;
    private string islandreport;
    private string examineequeue;
    /// <summary>
    /// SpaceLimit is derived as spacegross minus spaceused minus spaceuseing; the device add
    /// setters fill spacegross from SpaceNet, pin spaceused to "0" and put the entered quantity in
    /// spaceuseing.
    /// </summary>
    private string space;
    private string spacegross;
    private string spaceused;
    private string spaceuseing;
    private string spacenet;
    private string spacelimit;
    private string raw;
    private string rawgross;
    private string rawused;
    private string rawnet;
    private string device1;
    private string device1net;
    private string device2;
    private string device2net;
    private string device3;
    private string device3net;
    private string command;
    private string producttivity1;
    private string productmaked1;
    private string productcapacity1;
    private string devicecapacity1;
    private string devicecapacity2;
    private string devicecapacity3;
    private string producttivity2;
    private string productmaked2;
    private string productcapacity2;
    private string producttivity3;
    private string productmaked3;
    private string productcapacity3;
    private string salescapacity1;
    private string salescapacity2;
    private string salescapacity3;
    private string spacealert;
    private string decalert;
    private string newdecname;
    /// <summary>
    /// Scratch slot shared by every setter below, each of which copies the outgoing value into it
    /// and swaps null for a default.
    /// </summary>
    private string tempvalue;
    private string questionstatus;
    
    /// <summary>
    /// One slot per property, called from that property's setter with the new value; a slot stays
    /// null until a listener assigns it, so every setter tests it before calling.
    /// </summary>
    public OnValueChange OnSpaceAlertChange;
    public OnValueChange OnDecAlertChange;
    public OnValueChange OnLoan1Change;
    public OnValueChange OnLoan2Change;
    public OnValueChange OnLoan3Change;
    public OnValueChange OnLoan1AddChange;
    public OnValueChange OnLoan2AddChange;
    public OnValueChange OnLoan3AddChange;
    public OnValueChange OnCreditChange;
    public OnValueChange OnCreditnetChange;
    public OnValueChange OnCloseYearChange;
    public OnValueChange OnGateYearChange;
    public OnValueChange OnRentPlantChange;
    public OnValueChange OnRentPlantAddChange;
    public OnValueChange OnPurchasePlantChange;
    public OnValueChange OnPurchasePlantAddChange;
    public OnValueChange OnRentDevice1Change;
    public OnValueChange OnRentDevice2Change;
    public OnValueChange OnRentDevice3Change;
    public OnValueChange OnRentDevice1AddChange;
    public OnValueChange OnRentDevice2AddChange;
    public OnValueChange OnRentDevice3AddChange;
    public OnValueChange OnPurchaseDevice1Change; 
    public OnValueChange OnPurchaseDevice2Change; 
    public OnValueChange OnPurchaseDevice3Change;
    public OnValueChange OnPurchaseDevice1AddChange; 
    public OnValueChange OnPurchaseDevice2AddChange; 
    public OnValueChange OnPurchaseDevice3AddChange;
    public OnValueChange OnDevice1Change;
    public OnValueChange OnDevice2Change;
    public OnValueChange OnDevice3Change;
    public OnValueChange OnSurvey1Change;
    public OnValueChange OnSurvey2Change;
    public OnValueChange OnAdvertChange;
    public OnValueChange OnPrice1AddChange;
    public OnValueChange OnPrice2AddChange; 
    public OnValueChange OnPrice3AddChange;
    public OnValueChange OnPerformanceAddChange;
    public OnValueChange OnSalaryAddChange;
    public OnValueChange OnPrice1Change;
    public OnValueChange OnPrice2Change; 
    public OnValueChange OnPrice3Change;
    public OnValueChange OnP1BidsListChange;
    public OnValueChange OnP2BidsListChange;
    public OnValueChange OnP3BidsListChange;
    public OnValueChange OnPerformanceChange;
    public OnValueChange OnSalaryChange;
    public OnValueChange OnShop1Change;
    public OnValueChange OnShop2Change;
    public OnValueChange OnShop3Change;
    public OnValueChange OnMake1Change;
    public OnValueChange OnMake2Change; 
    public OnValueChange OnMake3Change;
    public OnValueChange OnPurchaseRaw1Change;
    public OnValueChange OnPurchaseRaw2Change;
    public OnValueChange OnPurchaseRaw1AddChange;
    public OnValueChange OnPurchaseRaw2AddChange;
    public OnValueChange OnShop1AddChange; 
    public OnValueChange OnShop2AddChange;
    public OnValueChange OnShop3AddChange; 
    public OnValueChange OnMake1AddChange;
    public OnValueChange OnMake2AddChange; 
    public OnValueChange OnMake3AddChange; 
    public OnValueChange OnMaxMake1Change;
    public OnValueChange OnMaxMake2Change; 
    public OnValueChange OnMaxMake3Change;
    public OnValueChange OnResearch1Change;
    public OnValueChange OnResearch2Change;
    public OnValueChange OnResearch3Change;
    public OnValueChange OnResearch1MaxChange;
    public OnValueChange OnResearch2MaxChange;
    public OnValueChange OnResearch3MaxChange;
    public OnValueChange OnResearch1AddChange;
    public OnValueChange OnResearch2AddChange; 
    public OnValueChange OnResearch3AddChange;
    public OnValueChange OnMoneyChange;
    public OnValueChange OnFundsChange;
    public OnValueChange OnSpaceChange;
    public OnValueChange OnSpaceNetChange;
    public OnValueChange OnSpaceLimitChange;
    public OnValueChange OnRawChange;
    public OnValueChange OnRawNetChange;
    public OnValueChange OnDeviceCapacity1Change;
    public OnValueChange OnDeviceCapacity2Change;
    public OnValueChange OnDeviceCapacity3Change;
    public OnValueChange OnGoodwillChange;
    public OnValueChange OnCompetitiveChange;
    public OnValueChange OnAdvertAddChange;
    public OnValueChange OnQuestionChange;
    public OnValueChange OnQuestionUidChange;
    public OnValueChange OnAnswer1Change;
    public OnValueChange OnAnswer2Change;
    public OnValueChange OnIslandScoreChange;
    public OnValueChange OnIslandReportChange;
    public OnValueChange OnExamineeQueueChange; 
    public OnValueChange OnCommandChange;
    public OnValueChange OnDecCostChange;
    public OnValueChange OnIslandChange;
    public OnValueChange OnQuestionStatusChange;

    public static bool bsliding;
    /// 在DepartmentModel()新建下列决策到数组Decisions中。
    public static Decision[] Decisions;
    /// <summary>
    /// Further static decision tables kept apart from Decisions, one per suffix; LoadDecisions
    /// fills only Decisions.
    /// </summary>
    public static Decision[] Decisions_gm;
    public static Decision[] Decisions_fn;
    public static Decision[] Decisions_mr;
    public static Decision[] Decisions_rd;
    public static Decision[] Decisions_op;
    public static Decision[] Decisions_hr;
    public static Decision[] Decisions_sl;
    public static Decision[] Decisions_4p;
    public static TQuestion[] TQuestions;
    public string[] AnswerAList;
    public string[] AnswerBList;
    
    /// <summary>
    /// Backing field for Instance(); being static, it refers to one object for the whole program
    /// once it has been created.
    /// </summary>
    public static DepartmentModel _instance;

    /// <summary>
    /// Raised by the NewDecname setter; unlike the delegate fields above, this is an event, so
    /// outside code can only add or remove handlers, not invoke or replace it.
    /// </summary>
    public event OnValueChangeEventHandle OnNewDecnameChange;

    /// <summary>
    /// Lazily creates the shared object with new on the first call and returns that same object on
    /// every later call.
    /// </summary>
    public static DepartmentModel Instance()
    {
        if(_instance == null)
        {
           _instance = new DepartmentModel();
        }
        
        return _instance;
    }

    /// <summary>
    /// When Start runs, it activates the department named by whatever FileName holds at that moment
    /// and only then loads decision values, so the values come from that department.
    /// </summary>
    void Start () 
    {  
        Set_ActiveDept(FileName);//在设置窗口文件时需要，但是会造成循环调用。
        Get_DecValues();
    }
    
    // Update is called once per frame
    void Update () {
	
    }

    /// <summary>
    /// Requests the picture for one decision of the session's department. For decindex "3" and
    /// department X the file is X_D3.PNG and the tag is "X_D3", stored under the courseuid/X
    /// folder.
    /// </summary>
    public void DownloadPic(string decindex)
    {
        string courseuid=DB.Get_Session("courseuid");
        // When the session has no course uid, a fixed uid is used so the URL can still be built; a
        // missing deptname is not replaced.
        if(courseuid == null) courseuid="D2E6782E-7093-4F94-AB1D-1E2EF679D033";
        string deptname=DB.Get_Session("deptname");
        string url = "http://www.coursehost.example:7788/Game/Course/"+courseuid+"/"+deptname+"/"+deptname+"_D"+decindex+".PNG";
        string tuid = deptname + "_D"+decindex;
        // The first argument is the course/department folder, the third the tag built above; the
        // final false is passed through unchanged.
        WebPage.AjaxGetPic(courseuid+"/"+deptname,url,tuid,false);
        
    }
    /// <summary>
    /// Runs the refresh steps in a fixed order: competency, decision values, balances and the
    /// lesson-loser state are reloaded before RefreshData is called for the active department's
    /// first decision.
    /// </summary>
    public void LoadDefaultData()
    {
        print("gameuid,useruid:="+DB.gameuid()+","+DB.useruid());
        Refresh_competency();
        Refresh_competency2();
        Get_DecValues();
        Get_Balances();
        Refresh_LessonLoser();
        // Index 0 selects the first decision name of the active department, so the view opens on
        // that decision.
        string decname = Util.Get_DeptDecName(Util.Get_ActiveDept(),0);
        RefreshData(decname);
    }
    
    /// <summary>
    /// Makes FileName's department active, parses its decisions into the static Decisions table and
    /// sets maxDecision to the number of leading entries whose code is present, capped at 9.
    /// </summary>
    public void LoadDecisions()
    {
        if (FileName==null)
        {
            print("FileName 文件爲空！");
        }
        else
        {
            Set_ActiveDept(FileName);//在设置窗口文件时需要，但是会造成循环调用。
            Decisions = ParseDepartmentDecision(FileName);
            // maxDecision is set ahead to i+1 and pulled back to i at the first entry whose code
            // converts to null. With codes at entries 0 and 1 and a null at entry 2, the result is
            // 2; with all twelve of twelve filled, it ends at 12 and is lowered to 9. An empty
            // table leaves maxDecision at its earlier value.
            for (int i = 0; i< Decisions.Length;i++ )
            {
                maxDecision = i+1;
                if (Convert.ToString(Decisions[i].code)==null)
                {
                    maxDecision = i;
                    break;
                }
            }
            //第九个决策特殊(9)
            if(maxDecision>9) maxDecision=9;
            print("maxDecision="+maxDecision.ToString());
        }
    }
    /// <summary>
    /// Scans the Decisions table filled by LoadDecisions for a code equal to decname under an
    /// ordinal, case-insensitive comparison, so "rentplant" matches "RentPlant". Returns false when
    /// nothing matches, including when the table is empty.
    /// </summary>
    public bool isdepthavethedecision(string decname)
    {
        bool isavailable = false;
        for (int i = 0; i< Decisions.Length;i++ )
        {
            if(string.Equals(Decisions[i].code, decname, StringComparison.OrdinalIgnoreCase)) 
            {
                isavailable = true;//如果当前的决策名称，存在于部门的决策中。
                break;
            }
        }

        return isavailable;
    }
    
    #region 数据调用
    /// 警示事件1-1产品设计部:研发费用为负值（分设置了警报）
    public string DecAlert
    {       
        get{return decalert;}
        // Stores the alert text and passes it straight to OnDecAlertChange; nothing is written to
        // the session.
        set
        {
            tempvalue = decalert;
            if (tempvalue == null)
            {
                tempvalue = "0";
            }
            decalert = value;
            if (OnDecAlertChange!=null) OnDecAlertChange(decalert);
        }
    }
    /// 新AddNew的决策名称
    public string NewDecname
    {
        get{return newdecname;}
        // The old name defaults to "" rather than "0" because it is a name, not an amount; the new
        // value is logged and then raised through the OnNewDecnameChange event.
        set
        {
            tempvalue = newdecname;
            if(tempvalue==null){tempvalue="";}
            newdecname = value;
            print("newdecname="+newdecname);
            if (OnNewDecnameChange!=null) OnNewDecnameChange(newdecname);
        }
    }

    /// <summary>
    /// The three capacity properties only store and notify; each passes its getter's value, which
    /// is the value just stored.
    /// </summary>
    public string DeviceCapacity1
    {
        get{return devicecapacity1;}
        set
        {
            tempvalue = devicecapacity1;
            if(tempvalue==null){tempvalue="0";}
            devicecapacity1 = value;
            if (OnDeviceCapacity1Change!=null) OnDeviceCapacity1Change(DeviceCapacity1);
        }
    }
    public string DeviceCapacity2
    {
        get{return devicecapacity2;}
        set
        {
            tempvalue = devicecapacity2;
            if(tempvalue==null){tempvalue="0";}
            devicecapacity2 = value;
            if (OnDeviceCapacity2Change!=null) OnDeviceCapacity2Change(DeviceCapacity2);
        }
    }
    public string DeviceCapacity3
    {
        get{return devicecapacity3;}
        set
        {
            tempvalue = devicecapacity3;
            if(tempvalue==null){tempvalue="0";}
            devicecapacity3 = value;
            if (OnDeviceCapacity3Change!=null) OnDeviceCapacity3Change(DeviceCapacity3);
        }
    }
    /// <summary>
    /// Stores the space alert and notifies OnSpaceAlertChange; no session write or recalculation
    /// happens here.
    /// </summary>
    public string SpaceAlert
    {
        get{return spacealert;}
        set
        {
            tempvalue = spacealert;
            if(tempvalue==null){tempvalue="0";}
            spacealert = value;
            if (OnSpaceAlertChange!=null) OnSpaceAlertChange(spacealert);
        }
    }
    //修改某一借贷金额时，计算其他数值！
    public string Loan1
    {
        get{return loan1;}
        // Setting a whole loan amount clears the pending credit use, re-totals the used credit
        // across all three loans, recomputes Funds from this loan's addition and saves loan1 for
        // the current gate year.
        set
        {
            tempvalue = loan1;
            if(tempvalue==null){tempvalue="0";}
            // Double-quote characters are removed, so a JSON-quoted value such as "\"2000\"" is
            // stored as 2000 and can be parsed below.
            loan1 = value.Replace("\"","").Replace("\"","");
            // Resetting creditusing means a reloaded loan amount carries no pending addition into
            // the credit figures.
            creditusing="0";
            // For loans 1000, 2500 and 0 the total is 3500, stored as "3,500"; a loan still null
            // parses as 0.
            creditused =(System.Convert.ToDouble(Loan1)+System.Convert.ToDouble(Loan2)+System.Convert.ToDouble(Loan3)).ToString("###,###,##0");
            
            print("creditgross="+creditgross+"|creditused="+creditused+"|creditusing="+creditusing);

            // An empty or whitespace-only loan1add becomes "0" so the Funds sum below can parse
            // it.
            if(loan1add.Trim().Length==0) loan1add="0";
            // Funds is Bankroll plus only this loan's pending addition; additions on the other
            // loans are not included in this sum.
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan1add)).ToString("###,###,##0");
            print("Funds change1"+Funds);
            print("Loan1="+value);
            print("creditused="+creditused);
            print("creditnet="+creditnet);
            DB.Set_Session("loan1",loan1);
            // The year-suffixed key keeps a separate copy per gate year next to the plain "loan1"
            // key.
            DB.Set_Session("loan1@"+DB.GateYear() ,loan1);
            if (OnLoan1Change!=null ) OnLoan1Change(Loan1);
            else print("对象OnLoan1Change找不到");
        }
    }
    public string Loan1Add
    {
        // The getter hands loan1add to isnull with "0", unlike the Loan2Add and Loan3Add getters,
        // which return their fields as stored.
        get{return isnull(loan1add,"0");}
        set
        {
            tempvalue = loan1add;
            if(tempvalue==null){tempvalue="0";}
            loan1add = value;
            //加入尚未用额计算
            creditusing = value;
            print("creditgross="+creditgross+"|creditused="+creditused+"|creditusing="+creditusing);
            // With Credit 5000 and an addition of 1200, Creditnet becomes "3,800".
            Creditnet= (System.Convert.ToDouble(Credit)- System.Convert.ToDouble(creditusing)).ToString("###,###,##0");
            // loan1new is the earlier balance plus the addition: 2000 and 1200 give "3,200".
            loan1new= (System.Convert.ToDouble(loan1pre)+System.Convert.ToDouble(loan1add)).ToString("###,###,##0");
            // With Bankroll 10000 and an addition of 1200, Funds becomes "11,200".
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan1add)).ToString("###,###,##0");
            print("Funds change2"+Funds);
            print("loan1add="+loan1add);
            DB.Set_Session("loan1add",loan1add);
            DB.Set_Session("loan1add@"+DB.GateYear() ,loan1add);
            if (OnLoan1AddChange!=null ) OnLoan1AddChange(Loan1Add);
            else print("OnLoan1AddChange 无效!!!!!!!!!!!!");
        }
    }
    public string Loan2
    {
        get{return loan2;}
        // Same flow as Loan1: strip quotes, clear creditusing, re-total credit, recompute Funds
        // from loan2add and save for the gate year; unlike Loan1, no log is printed when no
        // listener is set.
        set
        {
            tempvalue = loan2;
            if(tempvalue==null){tempvalue="0";}
            loan2 = value.Replace("\"","").Replace("\"","");
            creditusing="0";
            // The backing field loan2 is read directly here; the Loan2 getter would return the
            // same value.
            creditused =(System.Convert.ToDouble(Loan1)+System.Convert.ToDouble(loan2)+System.Convert.ToDouble(Loan3)).ToString("###,###,##0");
            if(loan2add.Trim().Length==0) loan2add="0";
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan2add)).ToString("###,###,##0");
            print("Funds change3"+Funds);
            DB.Set_Session("loan2",loan2);
            DB.Set_Session("loan2@"+DB.GateYear() ,loan2);
            if (OnLoan2Change!=null ) OnLoan2Change(Loan2);
        }
    }
    public string Loan2Add
    {
        get{return loan2add;}
        // Mirrors Loan1Add for the second loan: creditusing, Creditnet, loan2new and Funds all
        // come from this addition alone.
        set
        {
            tempvalue = loan2add;
            if(tempvalue==null){tempvalue="0";}
            loan2add = value;
            creditusing = value;
            Creditnet= (System.Convert.ToDouble(Credit)- System.Convert.ToDouble(creditusing)).ToString("###,###,##0");
            loan2new= (System.Convert.ToDouble(loan2pre)+System.Convert.ToDouble(loan2add)).ToString("###,###,##0");
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan2add)).ToString("###,###,##0");
            print("Funds change4"+Funds);
            print("loan2add="+loan2add);
            DB.Set_Session("loan2add",loan2add);
            DB.Set_Session("loan2add@"+DB.GateYear() ,loan2add);
            if (OnLoan2AddChange!=null ) OnLoan2AddChange(Loan2Add);
        }
    }
    public string Loan3
    {
        get{return loan3;}
        // Third-loan counterpart of Loan1's setter, with the same quote stripping, credit re-total
        // and Funds calculation from loan3add.
        set
        {
            tempvalue = loan3;
            if(tempvalue==null){tempvalue="0";}
            loan3 = value.Replace("\"","").Replace("\"","");
            creditusing="0";
            creditused =(System.Convert.ToDouble(Loan1)+System.Convert.ToDouble(Loan2)+System.Convert.ToDouble(loan3)).ToString("###,###,##0");
            if(loan3add.Trim().Length==0) loan3add="0";
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan3add)).ToString("###,###,##0");
            print("Funds change5"+Funds);
            DB.Set_Session("loan3",loan3);
            DB.Set_Session("loan3@"+DB.GateYear() ,loan3);
            if (OnLoan3Change!=null ) OnLoan3Change(Loan3);
        }
    }
    public string Loan3Add
    {
        get{return loan3add;}
        // Third-loan counterpart of Loan1Add: Credit minus this addition gives Creditnet, loan3pre
        // plus it gives loan3new, and Bankroll plus it gives Funds.
        set
        {
            tempvalue = loan3add;
            if(tempvalue==null){tempvalue="0";}
            loan3add = value;
            creditusing = value;
            Creditnet= (System.Convert.ToDouble(Credit)- System.Convert.ToDouble(creditusing)).ToString("###,###,##0");
            loan3new= (System.Convert.ToDouble(loan3pre)+System.Convert.ToDouble(loan3add)).ToString("###,###,##0");
            Funds = (System.Convert.ToDouble(Bankroll)+System.Convert.ToDouble(loan3add)).ToString("###,###,##0");
            print("Funds change6"+Funds);
            print("loan3add="+loan3add);
            DB.Set_Session("loan3add",loan3add);
            DB.Set_Session("loan3add@"+DB.GateYear() ,loan3add);
            if (OnLoan3AddChange!=null ) OnLoan3AddChange(Loan3Add);
        }
    }
    public string CloseYear
    {
        get{return closeyear;}
        // Stores the year and mirrors it to the session before notifying, so session readers see
        // the new value when the callback runs.
        set
        {
            closeyear = value;
            DB.Set_Session("closeyear",closeyear);
            if (OnCloseYearChange!=null ) OnCloseYearChange(CloseYear);
        }
    }
    public string GateYear
    {
        get{return gateyear;}
        // Same pattern as CloseYear, using the "gateyear" session key.
        set
        {
            gateyear = value;
            DB.Set_Session("gateyear",gateyear);
            if (OnGateYearChange!=null ) OnGateYearChange(GateYear);
        }
    }
    /// 1) 租借工厂面积
    public string RentPlant
    {
        get{return rentplant;}
        set
        {
            tempvalue = rentplant;
            if(tempvalue==null){tempvalue="0";}
            // Quotes are stripped as in the loan setters; the PurchasePlant setter does not strip
            // them.
            rentplant = value.Replace("\"","").Replace("\"","");
            // Reloading the rented area discards any pending addition without recomputing Funds or
            // DecCost.
            rentplantadd="0";
            DB.Set_Session("rentplant",rentplant);
            DB.Set_Session("rentplant@"+DB.GateYear() ,rentplant);
            if (OnRentPlantChange!=null ) OnRentPlantChange(RentPlant);
        }
    }
    public string RentPlantAdd
    {
        get{return rentplantadd;}
        // Prices the added area and updates DecCost and Funds. Get_IndexFromDec must return a
        // numeric index, since int.Parse throws otherwise; it is 1-based, so index-1 is passed to
        // GetDecisionCost.
        set
        {
            tempvalue = rentplantadd;
            if(tempvalue==null){tempvalue="0";}
            rentplantadd = value;
            int index = int.Parse(Get_IndexFromDec ("RentPlant"));
            // With a unit cost of 200 and an addition of 5, decost is 1000.
            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(rentplantadd);
            // "#######0" has no group separator, so DecCost reads "1000", unlike Funds, which
            // would read "1,000".
            DecCost=decost.ToString("#######0");
            // Only when Bankroll reads exactly 1000000 is it replaced by the session value
            // GL_1002; a replacement at or below zero sets DB.bLost before Funds is computed from
            // the new Bankroll.
            if(System.Convert.ToDouble(Bankroll)==1000000)
            {
                Bankroll=DB.Get_Session("GL_1002");
                if(System.Convert.ToDouble(Bankroll)<=0)
                {
                    DB.bLost = true;
                }
            }
            // With Bankroll 50000 and decost 1000, Funds becomes "49,000"; a cost larger than
            // Bankroll gives a negative value such as "-1,000".
            Funds= (System.Convert.ToDouble(Bankroll)-decost).ToString("###,###,##0");
            print("Funds change7"+Funds);
            print("rentplantadd="+rentplantadd);
            DB.Set_Session("rentplantadd",rentplantadd);
            DB.Set_Session("rentplantadd@"+DB.GateYear() ,rentplantadd);
            if (OnRentPlantAddChange!=null ) OnRentPlantAddChange(RentPlantAdd);
        }
    }

    /// 2) 购买工厂面积
    public string PurchasePlant
    {
        get{return purchaseplant;}
        set
        {
            tempvalue = purchaseplant;
            if(tempvalue==null){tempvalue="0";}
            // Unlike RentPlant, the value is stored as given, with no quote stripping.
            purchaseplant = value;
            purchaseplantadd="0";
            DB.Set_Session("purchaseplant",purchaseplant);
            DB.Set_Session("purchaseplant@"+DB.GateYear() ,purchaseplant);
            if (OnPurchasePlantChange!=null ) OnPurchasePlantChange(PurchasePlant);

        }
    }
    public string PurchasePlantAdd
    {
        get{return purchaseplantadd;}
        // Prices the purchased area the same way as RentPlantAdd, but without the Bankroll reload
        // check.
        set
        {
            tempvalue = purchaseplantadd;
            if(tempvalue==null){tempvalue="0";}
            purchaseplantadd = value;

            int index = int.Parse(Get_IndexFromDec ("PurchasePlant"));

            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(purchaseplantadd);
            DecCost=decost.ToString("#######0");
            Funds= (System.Convert.ToDouble(Bankroll)-decost).ToString("###,###,##0");
            print("Funds change8"+Funds);
            print("purchaseplantadd="+purchaseplantadd);
            DB.Set_Session("purchaseplantadd",purchaseplantadd);
            DB.Set_Session("purchaseplantadd@"+DB.GateYear() ,purchaseplantadd);
            if (OnPurchasePlantAddChange!=null ) OnPurchasePlantAddChange(PurchasePlantAdd);
        }
    }
    // 3) 租赁机器数量
    public string SpaceLimit
    {
        get{return spacelimit;}
        // Holds the remaining space computed by the device add setters and notifies
        // OnSpaceLimitChange on every assignment.
        set
        {
            tempvalue = spacelimit;
            //设值前，如果spacelimit==空，
            if(tempvalue==null){tempvalue="0";} 
            spacelimit = value;
            if (OnSpaceLimitChange!=null ) OnSpaceLimitChange(SpaceLimit);
        }
    }
    public string RentDevice1
    {
        get{return rentdevice1;}
        // Reloading the rented machine count clears its pending addition and sets SpaceLimit to
        // "0" through the property, so OnSpaceLimitChange fires with "0".
        set 
        {
            tempvalue = rentdevice1;
            if(tempvalue==null){tempvalue="0";}
            rentdevice1 = value;
            rentdevice1add="0";
            SpaceLimit="0";
            DB.Set_Session("rentdevice1",rentdevice1);
            DB.Set_Session("rentdevice1@"+DB.GateYear() ,rentdevice1);
            if (OnRentDevice1Change!=null ) OnRentDevice1Change(RentDevice1);
        }
    }
    public string RentDevice1Add
    {
        get{return rentdevice1add;}
        // Prices the added machines, then recomputes remaining space from SpaceNet. With SpaceNet
        // 20 and an addition of 6, SpaceLimit becomes "14", written with plain ToString and no
        // grouping.
        set 
        {
            tempvalue = RentDevice1Add;
            if(tempvalue==null){tempvalue="0";}
            rentdevice1add = value;
            int index = int.Parse(Get_IndexFromDec ("RentDevice1"));
            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(rentdevice1add);
            DecCost=decost.ToString("#######0");
            spacegross = SpaceNet;
            spaceused="0";
            spaceuseing = rentdevice1add;
            SpaceLimit=(System.Convert.ToDouble(spacegross)-System.Convert.ToDouble(spaceused)-System.Convert.ToDouble(spaceuseing)).ToString();
            // These checks run after SpaceLimit is computed, so replacing a null with "" affects
            // only later reads, not the result above.
            if(spacegross != null)
                print("毛空间："+spacegross.ToString());
            else
                spacegross ="";
            if(spaceused!=null)
                print("空间已经用："+spaceused.ToString());
            else
                spaceused ="";
            if(spaceuseing!=null)
                print("空间正在用："+spaceuseing.ToString());
            else
                spaceuseing ="";
            if(SpaceLimit!=null)
                print("重新计算空降剩余数值为："+SpaceLimit.ToString());
            else
                SpaceLimit = "";
            
            if(SpaceLimit!=null)
                print("空间剩余：="+SpaceLimit.ToString());
            else
                SpaceLimit = "";
            // Funds is Bankroll minus this machine cost only; costs entered through the other add
            // setters are not subtracted here.
            Funds= (System.Convert.ToDouble(Bankroll)-decost).ToString("###,###,##0");
            DB.Set_Session("rentdevice1add",rentdevice1add);
            DB.Set_Session("rentdevice1add@"+DB.GateYear() ,rentdevice1add);
            if (OnRentDevice1AddChange!=null ) OnRentDevice1AddChange(RentDevice1Add);
        }
    }
    public string RentDevice2
    {
        get{return rentdevice2;}
        // Same reset as RentDevice1: the pending addition goes to "0" and SpaceLimit is set to "0"
        // with its notification.
        set 
        {
            tempvalue = RentDevice2;
            if(tempvalue==null){tempvalue="0";}
            rentdevice2 = value;
            rentdevice2add="0";
            SpaceLimit="0";
            DB.Set_Session("rentdevice2",rentdevice2);
            DB.Set_Session("rentdevice2@"+DB.GateYear() ,rentdevice2);
            if (OnRentDevice2Change!=null ) OnRentDevice2Change(RentDevice2);
        }
    }
    public string RentDevice2Add
    {
        get{return rentdevice2add;}
        // Same pricing and space calculation as RentDevice1Add, without the diagnostic logging.
        set 
        {
            tempvalue = rentdevice2add;
            if(tempvalue==null){tempvalue="0";}
            rentdevice2add = value;
            int index = int.Parse(Get_IndexFromDec ("RentDevice2"));
            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(rentdevice2add);
            DecCost=decost.ToString("#######0");
            
            spacegross = SpaceNet;
            spaceused="0";
            spaceuseing = rentdevice2add;
            SpaceLimit= (System.Convert.ToDouble(spacegross)-System.Convert.ToDouble(spaceused)-System.Convert.ToDouble(spaceuseing)).ToString();

            Funds = (System.Convert.ToDouble(Bankroll)- decost).ToString("###,###,##0");
            
            DB.Set_Session("rentdevice2add",rentdevice2add);
            DB.Set_Session("rentdevice2add@"+DB.GateYear() ,rentdevice2add);
            if (OnRentDevice2AddChange!=null ) OnRentDevice2AddChange(RentDevice2Add);
        }
    }
    public string RentDevice3
    {
        get{return rentdevice3;}
        // Third rented-machine counterpart of RentDevice1's reset.
        set 
        {
            tempvalue = rentdevice3;
            if(tempvalue==null){tempvalue="0";}
            rentdevice3 = value;
            rentdevice3add="0";
            SpaceLimit="0";
            DB.Set_Session("rentdevice3",rentdevice3);
            DB.Set_Session("rentdevice3@"+DB.GateYear() ,rentdevice3);
            if (OnRentDevice3Change!=null ) OnRentDevice3Change(RentDevice3);
        }
    }
    public string RentDevice3Add
    {
        get{return rentdevice3add;}
        // Third rented-machine counterpart of RentDevice2Add; SpaceLimit reflects only this
        // addition, because spaceuseing is overwritten by each device add setter.
        set 
        {
            tempvalue = rentdevice3add;
            if(tempvalue==null){tempvalue="0";}
            rentdevice3add = value;
            int index = int.Parse(Get_IndexFromDec ("RentDevice3"));
            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(rentdevice3add);
            DecCost=decost.ToString("#######0");
            
            spacegross = SpaceNet;
            spaceused="0";
            spaceuseing = rentdevice3add;
            SpaceLimit= (System.Convert.ToDouble(spacegross)-System.Convert.ToDouble(spaceused)-System.Convert.ToDouble(spaceuseing)).ToString();
            
            Funds = (System.Convert.ToDouble(Bankroll)- decost).ToString("###,###,##0");
            
            DB.Set_Session("rentdevice3add",rentdevice3add);
            DB.Set_Session("rentdevice3add@"+DB.GateYear() ,rentdevice3add);
            if (OnRentDevice3AddChange!=null ) OnRentDevice3AddChange(RentDevice3Add);
        }
    }
    /// 购买机器数量
    public string PurchaseDevice1
    {
        get{return purchasedevice1;}
        // Storing a new bought-machine count clears its pending addition and sets SpaceLimit to
        // "0", as the rented-machine setters do.
        set 
        {
            tempvalue = purchasedevice1;
            if(tempvalue==null){tempvalue="0";}
            tempvalue = purchasedevice1;
            if(tempvalue==null){tempvalue="0";}
            purchasedevice1 = value;
            purchasedevice1add="0";
            SpaceLimit="0";
            DB.Set_Session("purchasedevice1",purchasedevice1);
            DB.Set_Session("purchasedevice1@"+DB.GateYear() ,purchasedevice1);
            if (OnPurchaseDevice1Change!=null ) OnPurchaseDevice1Change(PurchaseDevice1);
        }
    }
    public string PurchaseDevice1Add
    {
        get{return purchasedevice1add;}
        // Same pricing and remaining-space calculation as the rented-machine add setters, keyed on
        // the "PurchaseDevice1" decision; for example, SpaceNet 20 and an addition of 4 leave
        // SpaceLimit at "16".
        set 
        {
            tempvalue = purchasedevice1add;
            if(tempvalue==null){tempvalue="0";}
            purchasedevice1add = value;
            int index = int.Parse(Get_IndexFromDec ("PurchaseDevice1"));
            double decost = System.Convert.ToDouble(GetDecisionCost(index-1))*System.Convert.ToDouble(purchasedevice1add);
            DecCost=decost.ToString("#######0");
            spacegross = SpaceNet;
            spaceused="0";
            spaceuseing = purchasedevice1add;
            SpaceLimit=(System.Convert.ToDouble(spacegross)-System.Convert.ToDouble(spaceused)-System.Convert.ToDouble(spaceuseing)).ToString();
            print("空间剩余：="+SpaceLimit.ToString());
            Funds= (System.Convert.ToDouble(Bankroll)-decost).ToString("###,###,##0");
            
            DB.Set_Session("purchasedevice1add",purchasedevice1add);
            DB.Set_Session("purchasedevice1add@"+DB.GateYear() ,purchasedevice1add);
            if (OnPurchaseDevice1AddChange!=null ) OnPurchaseDevice1AddChange(PurchaseDevice1Add);
        }
    }
    #endregion
}
