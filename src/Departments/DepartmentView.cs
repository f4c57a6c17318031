/*
 * Keeps the decision panels under "Tab3/right/DecVouchN" in step with the DepartmentModel
 * component found on the "Main Camera" object. Awake subscribes string handlers to the model's
 * change events, and each handler turns a value into formatted text on a panel found by hierarchy
 * path. Most handlers pick the panel from a decision name, often the "lastdecname" value that
 * ExecCommand stores through DB.Set_Session, so that name must be set before the model raises
 * events. When a panel is brought to the front (SetDecFront) or the money or space changes, slider
 * maxima are worked out from funds, raw material, capacity, plant space, credit, research and
 * per-decision limits taken from the model. The static T_ and T4P_ helpers build the object paths;
 * the T4P variants address "Canvas/DecOption/TabN" instead of "Tab3".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/*
 * DepartmentView
 * 主要完成对slider状态的操作，
 * param1:金额或原材料限制条件
 * param2:增加金额或将材料
 * param3:智能滑动步长
 */
public class DepartmentView : MonoBehaviour {
    //消息提示框
    public GameObject DecAlert;

    private DepartmentModel model;
	// Use this for initialization
	void Awake() {
        print("gameuid=" + DB.gameuid() + ",useruid=" + DB.useruid());

        // Each _Model() call does its own GameObject.Find, so Awake needs an active "Main Camera"
        // that carries DepartmentModel. For ordinary delegate-backed events, handlers added with
        // += run in the order they were added, and several events below depend on that order.
        _Model().OnLoan1Change += SetNowLoan1;
        _Model().OnLoan2Change += SetNowLoan2;
        _Model().OnLoan3Change += SetNowLoan3;

        //add value
        _Model().OnLoan1AddChange += SetAddLoan1;
        _Model().OnLoan2AddChange += SetAddLoan2;
        _Model().OnLoan3AddChange += SetAddLoan3;

        //credit balance
        _Model().OnCreditChange += SetCreditBalance_Loan1;
        _Model().OnCreditChange += SetCreditBalance_Loan2;
        _Model().OnCreditChange += SetCreditBalance_Loan3;

        // SetMaxLoan runs after the three balance views on the same credit event; it rescales the
        // credit and applies it as the slider maximum of the last-executed decision.
        _Model().OnCreditChange += SetMaxLoan;

        // A net-credit change redraws the same three credit boxes but leaves the slider maximum
        // alone.
        _Model().OnCreditnetChange += SetCreditBalance_Loan1;
        _Model().OnCreditnetChange += SetCreditBalance_Loan2;
        _Model().OnCreditnetChange += SetCreditBalance_Loan3;

        _Model().OnRentPlantChange += SetNowRentPlant;
        _Model().OnRentPlantAddChange += SetAddRentPlant;

        _Model().OnPurchasePlantChange += SetNowPurchasePlant;
        _Model().OnPurchasePlantAddChange += SetAddPurchasePlant;

        _Model().OnRentDevice1Change += SetNowRentDevice1;
        // A rent change both rewrites the panel value and redraws the plant-space balance, because
        // devices use up plant space.
        _Model().OnRentDevice1Change += SetPlantBalance_RentDevice1;
        _Model().OnRentDevice1AddChange += SetAddRentDevice1;

        _Model().OnRentDevice2Change += SetNowRentDevice2;
        _Model().OnRentDevice2Change += SetPlantBalance_RentDevice2;
        _Model().OnRentDevice2AddChange += SetAddRentDevice2;

        _Model().OnRentDevice3Change += SetNowRentDevice3;
        _Model().OnRentDevice3Change += SetPlantBalance_RentDevice3;
        _Model().OnRentDevice3AddChange += SetAddRentDevice3;

        // Purchased devices follow the same pattern as rented ones. Their Add handlers also redraw
        // plant space from the model's SpaceNet (see SetAddPurchaseDevice1).
        _Model().OnPurchaseDevice1Change += SetNowPurchaseDevice1;
        _Model().OnPurchaseDevice1Change += SetPlantBalance_PurchaseDevice1;
        _Model().OnPurchaseDevice1AddChange += SetAddPurchaseDevice1;

        _Model().OnPurchaseDevice2Change += SetNowPurchaseDevice2;
        _Model().OnPurchaseDevice2Change += SetPlantBalance_PurchaseDevice2;
        _Model().OnPurchaseDevice2AddChange += SetAddPurchaseDevice2;

        _Model().OnPurchaseDevice3Change += SetNowPurchaseDevice3;
        _Model().OnPurchaseDevice3Change += SetPlantBalance_PurchaseDevice3;
        _Model().OnPurchaseDevice3AddChange += SetAddPurchaseDevice3;

        _Model().OnPurchaseRaw1Change += SetNowRaw1Purchase;
        _Model().OnPurchaseRaw1AddChange += SetAddRaw1Purchase;
        // A decision cost change is shown on the OK button text of whichever decision ran last,
        // not on a fixed panel.
        _Model().OnDecCostChange += SetButtonChange;

        _Model().OnPurchaseRaw2Change += SetNowRaw2Purchase;
        _Model().OnPurchaseRaw2AddChange += SetAddRaw2Purchase;

        
        // Capacity changes write the device balance on the matching Make panel. The same events
        // feed CalMaxmake below so that the model recomputes production maxima.
        _Model().OnDeviceCapacity1Change += SetCapacity1Balance_View;
        _Model().OnDeviceCapacity2Change += SetCapacity2Balance_View;
        _Model().OnDeviceCapacity3Change += SetCapacity3Balance_View;


        //注册产能限制条件
        _Model().OnDeviceCapacity1Change += CalMaxmake;
        _Model().OnDeviceCapacity2Change += CalMaxmake;
        _Model().OnDeviceCapacity3Change += CalMaxmake;
        
        // Per make event the order is raw balance, then panel value, then stock view.
        // SetRawBalance stores "RawBalance" in the session before SetStockView reads it.
        _Model().OnMake1Change += SetRawBalance; //更改产品产量的原材料余量
        _Model().OnMake1Change += SetNowMake1;
        _Model().OnMake1Change += SetStockView;

        _Model().OnMake2Change += SetRawBalance;
        _Model().OnMake2Change += SetNowMake2;
        _Model().OnMake2Change += SetStockView;

        _Model().OnMake3Change += SetRawBalance;
        _Model().OnMake3Change += SetNowMake3;
        _Model().OnMake3Change += SetStockView;

        _Model().OnMake1AddChange += SetAddMake1;
        // A change in the planned make quantity redraws remaining capacity as the DeviceCapacity
        // session value minus the model's MakeNAdd.
        _Model().OnMake1AddChange += SetCapacity1Balance_S; //add会更改产品产量，从而影响产品剩余产能余额

        _Model().OnMake2AddChange += SetAddMake2;
        _Model().OnMake2AddChange += SetCapacity2Balance_S;

        _Model().OnMake3AddChange += SetAddMake3;
        _Model().OnMake3AddChange += SetCapacity3Balance_S;

        // On a raw change, SetRawBalance writes the "RawBalance" session value,
        // SetRawBalance_Static then draws it for raw-purchase panels, and CalMaxmake recomputes
        // production limits last.
        _Model().OnRawChange += SetRawBalance;  //注册材料余额的变动事件
        _Model().OnRawChange += SetRawBalance_Static;   //购买原材料和原材料库存

        _Model().OnRawChange += CalMaxmake; //注册原材料影响产能的事件

        _Model().OnPrice1AddChange += SetAddPrice1;
        _Model().OnPrice1Change += SetPrice1;

        _Model().OnPrice2AddChange += SetAddPrice2;
        _Model().OnPrice2Change += SetPrice2;

        _Model().OnPrice3AddChange += SetAddPrice3;
        _Model().OnPrice3Change += SetPrice3;

        // A change to the active decision name runs SetDecFront, which locks or unlocks the panel
        // and recomputes its slider maximum.
        _Model().OnNewDecnameChange += SetDecFront;  //设置当前活动的决策frame，就要设置相应的最大值

        // Commands from the model go to ExecCommand, which records "lastdecname" before anything
        // else reads it.
        _Model().OnCommandChange += ExecCommand; //执行决策指令

        _Model().OnDecAlertChange += SetDecAlert;   //显示决策提示信息

        // Shop, research, performance and salary events only pair a decision name with SetAddValue
        // (the Text_add box) or SetNowValue (the Text_value box).
        _Model().OnShop1AddChange += SetAddShop1;   //商铺的个数
        _Model().OnShop1Change += SetShop1;

        _Model().OnShop2AddChange += SetAddShop2;
        _Model().OnShop2Change += SetShop2;

        _Model().OnShop3AddChange += SetAddShop3;
        _Model().OnShop3Change += SetShop3;

        _Model().OnResearch1AddChange += SetAddResearch1;
        _Model().OnResearch1Change += SetResearch1;

        _Model().OnResearch2AddChange += SetAddResearch2;
        _Model().OnResearch2Change += SetResearch2;

        _Model().OnResearch3AddChange += SetAddResearch3;
        _Model().OnResearch3Change += SetResearch3;

        _Model().OnPerformanceAddChange += SetAddPerformance;
        _Model().OnPerformanceChange += SetPerformance;
        _Model().OnSalaryAddChange += SetAddSalary;
        _Model().OnSalaryChange += SetSalary;
        // The gate year is shown on the panel of the decision named "Closeyear".
        _Model().OnGateYearChange += SetGateYear;//Closeyear
        _Model().OnSurvey1Change += SetSurvey1;
        _Model().OnSurvey2Change += SetSurvey2;
        //资金余额
        _Model().OnFundsChange += SetMoney;
        // Funds and money changes both go to SetMoney, so each rewrites the money box of the
        // last-executed decision.
        _Model().OnMoneyChange += SetMoney;
        //发现空间余额
        _Model().OnSpaceChange += SetSpace;
        _Model().OnSpaceNetChange += SetSpaceNet;
        // A change to the starting space limit redraws the net plant space with the value carried
        // by that event.
        _Model().OnSpaceLimitChange += SetSpaceNet; //更改期初空间后重新计算剩余空间
        // A net-space change also reruns SetMaxDevice, which does nothing unless the last decision
        // name contains "device" after its first character.
        _Model().OnSpaceNetChange += SetMaxDevice; //设备设置最大值
        //在更改资金余额后，重新计算设备Maxvalue
        _Model().OnMoneyChange += SetMaxValue;

        //刷新最大产能
        _Model().OnMaxMake1Change+= SetMaxMake1;
        // A change to the model's MaxMakeN becomes the maximum of the fixed MakeN slider,
        // whichever decision is active.
        _Model().OnMaxMake2Change+= SetMaxMake2;
        _Model().OnMaxMake3Change+= SetMaxMake3;
    }
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	}
    public string isnull(string a,string b)
    {
        // Only null is replaced. An empty string passes through, which is why callers also test
        // for "" themselves.
        return(a==null)?b:a;
    }

    //声明一个获取Model类的方法
    DepartmentModel _Model()
    {
        // The GetComponent call throws if no active object named "Main Camera" exists. Every
        // handler goes through here, so that object must outlive this view.
        return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
    }
    /// <summary>
    /// Fills every decision panel with static data from DepartmentModel, hides parts that are not
    /// used, locks decisions by authority and gate year, then reorders the panels. Decision indices
    /// run from 0 here, while panel names run from 1.
    /// </summary>
    public void DecViews_init()
    {
        // T_Duty_SetValue ignores its index argument and always writes "Canvas/Tab1/Text_duty".
        T_Duty_SetValue(0, DepartmentModel.GetDuty(0));

        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            string decname = DepartmentModel.GetDecisionName(i);
            // The gate year is compared as the string "7". In that year every panel's OK button
            // that exists is deactivated, so no decision can be submitted.
            if (DB.GateYear().Equals("7"))
            {
                if (GameObject.Find("Tab3/right/DecVouch" + (i + 1) + "/Button_ok") != null)
                {
                    GameObject.Find("Tab3/right/DecVouch" + (i+1) + "/Button_ok").SetActive(false);
                }

            }
            // i + 1 is passed because panel names start at DecVouch1. The _SetValue helpers below
            // take the 0-based i and add 1 themselves.
            T_TimePercent_hide(i+1); //隐藏timepercent
            T_Desidename_SetValue(i, DepartmentModel.GetDecisionName(i));  //设置决策名称
            T_Time_SetValue(i, DepartmentModel.GetDecisionTime(i)+"分钟");  //设置决策时间
            T_Rate_SetValue(i, DepartmentModel.GetDecisionRate(i) + "%");  //设置比例
            T_DecisionDesc_SetValue(i, DepartmentModel.GetDecisionDesc(i));  //设置上部描述
            T_CompetitivePower_SetValue(i, DepartmentModel.GetDecisionCompetitivePower(i)); //设置优势力
            T_Opportunity_SetValue(i, DepartmentModel.GetDecisionOpportunity(i));  //设置机会
            T_Goodwill_SetValue(i, DepartmentModel.GetDecisionGoodwill(i)); //设置声誉
            // Draws the stored session value of the decision on its Text_value box, defaulting to
            // 0.
            T_Value_SetValue(i); //设置决策选项价值并显示

            string frame = string.Format("Tab3/right/DecVouch{0}", Convert.ToString(i + 1));
            // ResourcePara is deactivated on every panel that has it. Once inactive,
            // GameObject.Find no longer returns it, so the T_CompetitivePower, T_Opportunity and
            // T_Goodwill lookups on this panel return null afterwards.
            if(GameObject.Find(frame+ "/Image_blackboard/Image_border/ResourcePara")!=null)
            {
                GameObject.Find(frame+ "/Image_blackboard/Image_border/ResourcePara").SetActive(false);
            }
            
            // Panels without a slider take a fixed cost instead of a chosen amount, so their cost
            // and add boxes are filled here once.
            if (S_Slider(i+1) == null)
            {
                //不配置滑动条
                T_Change_SetValue(i, DepartmentModel.GetDecisionCost(i));  //设置滑动价值
                // Single.Parse throws if the cost is empty or not numeric. The format groups
                // digits and rounds to a whole number, so "1500.4" becomes "1,500".
                T_Add_SetValue(i, Single.Parse(DepartmentModel.GetDecisionCost(i)).ToString("####,###,##0"));  //设置累加器余额
            }

        }

        // Runs after the loop so that the authority and gate-year locks override the text and
        // state just written.
        HideGateDecision();

        //调整决策面板顺序
        GameObject Chart = GameObject.Find("Tab1");
        // Moves Tab1 to sibling position 2 under its parent. This changes the draw order, because
        // later siblings are drawn over earlier ones in UI.
        Chart.transform.SetSiblingIndex(2);

        //找出决策面板的个数
        int ibrothers = GameObject.Find("Tab3/right").transform.childCount;

        //将第一个显示成最后一个
        GameObject firstvouch = GameObject.Find("DecVouch1");
        // Moving DecVouch1 to childCount − 1 makes it the last child, drawn on top; with 8 panels
        // its sibling index becomes 7.
        firstvouch.transform.SetSiblingIndex(ibrothers-1);

    }
    public void SetNow(string v1)
    {
        //获取最后执行的决策是哪个?
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);
        //根据编号确定决策的界面
        GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Label_value/Text_value");
        if (nowObject != null)
        {
            // Example: "1234567.8" is shown as "1,234,568".
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
    }
    /// <summary>
    /// Writes v1 to the named decision's value box. An empty value is only logged and changes
    /// nothing on screen. A null v1 throws at the Length check.
    /// </summary>
    public void SetNowValue(string decname,string v1)
    {
        print("给" + decname + "设置值SetNowValue=" + v1);
        if (v1.Length == 0)
        {
            print("给" + decname + "设置值,值为空");
        }
        else
        {
            //根据决策名称获取编号
            string index = Util.Get_IndexFromDec(decname);
            print(decname + "的index=" + index);

            //根据编号确定决策的界面
            GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Label_value/Text_value");
            if (nowObject != null)
            {
                nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
            }
            else
            {
                print("没有找到" + decname + "的对象");
            }

            //如果执行的decname，就要更改决策页上的余额显示
            string lastdecname = DB.Get_Session("lastdecname");
            // The names are compared case-insensitively. When the updated decision is the active
            // one, SetDecFront recomputes its slider maximum and resets the slider to 0, so the
            // user's pending slider position is lost.
            if (lastdecname.ToLower().Equals(decname.ToLower()))
            {
                print("lastdecname=" + lastdecname);
                SetDecFront(decname); //DecisionName=decname
            }

        }
        
    }
    /// <summary>
    /// Same as SetNow but for the Text_add box that shows the pending change, on the last-executed
    /// decision.
    /// </summary>
    public void SetAdd(string v1)
    {

        //获取最后执行的决策是哪个?
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        //根据决策名称给滑块增添标题提示
        print(lastdecname+"(add)="+v1);

        //根据编号确定决策的界面
        GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Label_value/Text_add");
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
        
    }
    public void SetAddValue(string decname, string v1)
    {

        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(decname);

        //根据决策名称给滑块增添标题提示
        print(decname + "(add)=" + v1);

        //根据编号确定决策的界面
        GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Label_value/Text_add");
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
        else
        {
            print("没有发现:" + decname);
        }

    }
    public void SetNowLoan1(string v1)
    {
        SetNowValue("Loan1",v1);
    }
    public void SetNowLoan2(string v1)
    {
        SetNowValue("Loan2", v1);
    }
    /// <summary>
    /// Shows the loan as committed plus pending. Loan2 "100" with Loan2Add "20" becomes "120",
    /// which SetNowValue parses and formats again. Its parameter is not read.
    /// </summary>
    public void SetNowLoan2_temp(string v)
    {
        string now=_Model().Loan2;
        string add = _Model().Loan2Add;
        now = (Convert.ToDouble(now)+Convert.ToDouble(add)).ToString("###,###,##0");
        
        SetNowValue("Loan2", now);
    }
    public void SetNowLoan3(string v1)
    {
        SetNowValue("Loan3", v1);
    }
    /// <summary>
    /// Same as SetNowLoan2_temp, using Loan3 and Loan3Add.
    /// </summary>
    public void SetNowLoan3_temp(string v)
    {
        string now = _Model().Loan3;
        string add = _Model().Loan3Add;
        now = (Convert.ToDouble(now) + Convert.ToDouble(add)).ToString("###,###,##0");
        SetNowValue("Loan3", now);
    }
    public void SetAddLoan1(string v1)
    {
        print("SetAddLoan1=============" + v1);
        SetAddValue("Loan1", v1);
    }
    public void SetAddLoan2(string v1)
    {
        SetAddValue("Loan2", v1);
    }
    public void SetAddLoan3(string v1)
    {
        SetAddValue("Loan3", v1);
    }
    public void SetNowRentPlant(string v1)
    {
        SetNowValue("RentPlant", v1);
    }
    public void SetAddRentPlant(string v1)
    {
        SetAddValue("RentPlant", v1);
    }
    /// <summary>
    /// Uses Util.Get_DecIndex, not Get_IndexFromDec, to choose the panel. The raw-balance text
    /// object must exist and be active, because the Find result is used directly.
    /// </summary>
    public void SetRawTempBalance(string decname,string temprawbalance)
    {
        int index = Util.Get_DecIndex(decname);

        string url = DecVouch_url(index) + "/Image_blackboard/Image_Raw/Text_Balance";
        GameObject.Find(url).GetComponent<Text>().text = Convert.ToDouble(temprawbalance).ToString("###,###,###,##0");
    }
    /// <summary>
    /// Shows the pending Make1 change and previews the raw material left after it. A null or empty
    /// v1 is treated as "0" before any parsing.
    /// </summary>
    public void SetAddMake1(string v1)
    {
        print("Make change ,add ...........");
        v1 = isnull(v1, "0");
        if (v1 == "") v1 = "0";
        print("SetAddMake1=============" + v1);
        SetAddValue("Make1", v1);


        //显示材料余额变动情况

        string add= v1;
        string advalue = _Model().Make1;
        if (advalue == "") advalue = "0";

        print("v1=" + add);
        print("v2=" + advalue);
        //数字变空，报错
        print("数字跟踪:" + _Model().Raw + "-" + v1);
        // Example: Raw "500" and v1 "120" preview a raw balance of 380 on the make1 panel. The
        // whole pending amount is subtracted once, with no per-unit factor.
        int temprawbalance = DB.StrToInt(_Model().Raw) - DB.StrToInt(v1);

        SetRawTempBalance("make1", temprawbalance.ToString());

    }
    /// <summary>
    /// Same preview as SetAddMake1 for product 2: the pending amount is subtracted from the model's
    /// Raw and shown on the make2 panel.
    /// </summary>
    public void SetAddMake2(string v1)
    {
        v1 = isnull(v1, "0");
        if (v1 == "") v1="0";
        SetAddValue("Make2", v1);

        //显示材料余额变动情况
        string add = v1;
        string advalue = _Model().Make2;
        if (advalue == "") advalue = "0";

        int temprawbalance = DB.StrToInt(_Model().Raw) - DB.StrToInt(v1);

        SetRawTempBalance("make2", temprawbalance.ToString());

    }
    /// <summary>
    /// Same preview for product 3, drawn on the make3 panel.
    /// </summary>
    public void SetAddMake3(string v1)
    {
        v1 = isnull(v1, "0");
        if (v1 == "") v1 = "0";
        SetAddValue("Make3", v1);

        //显示材料余额变动情况
        string add = v1;
        string advalue = _Model().Make2;
        if (advalue == "") advalue = "0";

        int temprawbalance = DB.StrToInt(_Model().Raw) - DB.StrToInt(v1);

        SetRawTempBalance("make3", temprawbalance.ToString());
    }
    /// <summary>
    /// The shop, research, performance, salary and price handlers below only forward a fixed
    /// decision name. That name must be one that Util.Get_IndexFromDec resolves to a panel.
    /// </summary>
    public void SetAddShop1(string v1)
    {
        SetAddValue("Shop1", v1);
    }
    public void SetShop1(string v1)
    {
        SetNowValue("Shop1", v1);
    }
    public void SetAddShop2(string v1)
    {
        SetAddValue("Shop2", v1);
    }
    public void SetShop2(string v1)
    {
        SetNowValue("Shop2", v1);
    }
    public void SetAddShop3(string v1)
    {
        SetAddValue("Shop3", v1);
    }
    public void SetShop3(string v1)
    {
        SetNowValue("Shop3", v1);
    }
    public void SetAddResearch1(string v1)
    {
        SetAddValue("Research1", v1);
    }
    public void SetResearch1(string v1)
    {
        SetNowValue("Research1", v1);
    }
    public void SetAddResearch2(string v1)
    {
        SetAddValue("Research2", v1);
    }
    public void SetResearch2(string v1)
    {
        SetNowValue("Research2", v1);
    }
    public void SetAddResearch3(string v1)
    {
        SetAddValue("Research3", v1);
    }
    public void SetResearch3(string v1)
    {
        SetNowValue("Research3", v1);
    }
    public void SetAddPerformance(string v1)
    {
        SetAddValue("Performance", v1);
    }
    public void SetPerformance(string v1)
    {
        SetNowValue("Performance", v1);
    }
    public void SetAddSalary(string v1)
    {
        SetAddValue("Salary",v1);
    }
    public void SetSalary(string v1)
    {
        SetNowValue("Salary", v1);
    }
    //将gateyear反射到决策面板
    public void SetGateYear(string v1)
    {
        SetNowValue("Closeyear", v1);
    }
    //第7年，survey1不能获取
    public void SetSurvey1(string v1)
    {
        print("设置survey1:"+v1);
        SetNowValue("Survey1", v1);
 
        // After the survey value is shown, its OK button stays visible only while DB.havedone
        // returns false for "SURVEY1".
        sethidedec("SURVEY1");
    }
    //第9年，Survey2不能获取
    public void SetSurvey2(string v1)
    {
        print("设置survey2:" + v1);
        SetNowValue("Survey2", v1);

        // Same as SetSurvey1, for "SURVEY2".
        sethidedec("SURVEY2");
    }
    public void SetAddPrice1(string v1)
    {
        SetAddValue("Price1", v1);
    }
    public void SetPrice1(string v1)
    {
        SetNowValue("Price1", v1);
    }
    public void SetAddPrice2(string v1)
    {
        SetAddValue("Price2", v1);
    }
    public void SetPrice2(string v1)
    {
        SetNowValue("Price2", v1);
    }
    public void SetAddPrice3(string v1)
    {
        SetAddValue("Price3", v1);
    }
    public void SetPrice3(string v1)
    {
        SetNowValue("Price3", v1);
    }
    //购买厂房
    public void SetNowPurchasePlant(string v1)
    {
        SetNowValue("PurchasePlant", v1);
    }
    public void SetAddPurchasePlant(string v1)
    {
        SetAddValue("PurchasePlant", v1);
    }
   
    //租赁设备
    public void SetNowRentDevice1(string v1)
    {
        SetNowValue("RentDevice1", v1);
    }
    public void SetAddRentDevice1(string v1)
    {
        SetAddValue("RentDevice1", v1);

    }

    public void SetNowRentDevice2(string v1)
    {
        SetNowValue("RentDevice2", v1);
    }
    public void SetAddRentDevice2(string v1)
    {
        print("跟踪rentdevice2=" + v1);
        SetAddValue("RentDevice2", v1);
    }
    public void SetNowRentDevice3(string v1)
    {
        SetNowValue("RentDevice3", v1);
    }
    public void SetAddRentDevice3(string v1)
    {
        SetAddValue("RentDevice3", v1);
    }

    //购置设备
    //购买设备1
    public void SetNowPurchaseDevice1(string v1)
    {
        SetNowValue("PurchaseDevice1", v1);
    }
    public void SetAddPurchaseDevice1(string v1)
    {
        SetAddValue("PurchaseDevice1", v1);
        
        // Redraws the plant-space box from the model's SpaceNet after the pending device change is
        // shown. SpaceNet must parse as a number, or Single.Parse throws.
        SetPlantBalance_temp("PurchaseDevice1"); //设置厂房余额
    }
    public void SetNowPurchaseDevice2(string v1)
    {
        SetNowValue("PurchaseDevice2", v1);
    }
    public void SetAddPurchaseDevice2(string v1)
    {
        SetAddValue("PurchaseDevice2", v1);
        SetPlantBalance_temp("PurchaseDevice2"); //设置厂房余额
    }
    public void SetNowPurchaseDevice3(string v1)
    {
        SetNowValue("PurchaseDevice3", v1);
    }
    public void SetAddPurchaseDevice3(string v1)
    {
        SetAddValue("PurchaseDevice3", v1);
        SetPlantBalance_temp("PurchaseDevice3"); //设置厂房余额
    }

    //生产线设置
    public void SetNowMake1(string v1)
    {
        print("set now make1=" + v1);
        SetNowValue("Make1", v1);
    }
    public void SetNowMake2(string v1)
    {
        print("set now make2=" + v1);
        SetNowValue("Make2", v1);
    }
    public void SetNowMake3(string v1)
    {
        print("set now make3=" + v1);
        SetNowValue("Make3", v1);
    }

    //产品采购

    public void SetNowRaw1Purchase(string v1)
    {
        // Shows the purchase on both the Raw1Purchase and the Raw1 panels, then has the model
        // recompute the current raw balance, which can raise its raw events in turn.
        print("set now raw1purchase=" + v1);
        SetNowValue("Raw1Purchase", v1);

        //产品原材料采购资源、当前余额、期初余额
        //当前余额
        string raw1startbalance = DB.Get_Session("raw1");
        SetNowValue("Raw1", v1);
        _Model().Get_Raw(); //计算当前原材料余额
    }
    /// <summary>
    /// Draws a decision cost on the OK button text of the last-executed decision; a missing button
    /// is skipped.
    /// </summary>
    public void SetButtonChange(string v1)
    {
        //获取最后执行的决策是哪个?
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        //根据编号确定决策的界面
        GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Button_ok/Text_sdvalue");
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
    }
    public void SetAddRaw1Purchase(string v1)
    {
        print("set add raw1puchase=" + v1);
        SetAddValue("Raw1Purchase", v1);
    }
    public void SetNowRaw2Purchase(string v1)
    {
        SetNowValue("Raw2Purchase", v1);
    }
    public void SetAddRaw2Purchase(string v1)
    {
        SetAddValue("Raw2Purchase", v1);
    }
    //根据当前报名，在Raw资源余额显示处设置产品采购金额和资源余额
    public void SetDeviceBalance_Make1(string value)
    {
        // The value argument is not read. The balance is always recomputed from the Make1 slider
        // position.
        print("debug SetDeviceBalance_Make1");
        SetDeviceBalance_change("Make1");
    }
    public void SetDeviceBalance_Make2(string value)
    {
        SetDeviceBalance_change("Make2");
    }
    public void SetDeviceBalance_Make3(string value)
    {
        SetDeviceBalance_change("Make3");
    }
    /// <summary>
    /// A null or blank value is shown as 0 in the device-balance box of the last-executed decision.
    /// </summary>
    public void SetDeviceBalance_Value(string v1)
    {
        //获取最后执行的决策是哪个?
        string v = v1;
        if (v == null) v = "";
        if (v.Trim().Length == 0)
        {
            v = "0";
        }

        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        int iindex = DB.StrToInt(index);

        print(lastdecname + "(device capacity balance)=" + v);

        //根据编号确定决策的界面
        if (T_DeviceBalance(DB.StrToInt(index)) != null)
        {
            print("SetDeviceBalance_Value=" + v);
            T_DeviceBalance(DB.StrToInt(index)).GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }

    public void SetCapacity1Balance_S(string v)
    {

        // Remaining capacity is the DeviceCapacity1 session value minus the pending Make1Add; 1000
        // − 300 shows 700. The event argument is ignored.
        string value = (DB.StrToInt(DB.Get_Session("DeviceCapacity1")) - DB.StrToInt(_Model().Make1Add)).ToString();
        
        SetCapacity1Balance_View(value);
        print("刷新最大产能:"+value);
    }
    public void SetCapacity2Balance_S(string v)
    {
        string value = (DB.StrToInt(DB.Get_Session("DeviceCapacity2")) - DB.StrToInt(_Model().Make2Add)).ToString();
        SetCapacity2Balance_View(value);

        print("刷新最大产能:" + value);
    }
    public void SetCapacity3Balance_S(string v)
    {
        string value = (DB.StrToInt(DB.Get_Session("DeviceCapacity3")) - DB.StrToInt(_Model().Make3Add)).ToString();

        SetCapacity3Balance_View(value);
        print("刷新最大产能:" + value);
    }
    /// <summary>
    /// Writes to the Make1 panel whatever decision is active. A null or blank value is shown as 0.
    /// </summary>
    public void SetCapacity1Balance_View(string v1)
    {
        string v = v1;
        if (v == null) v = "";
        if (v.Trim().Length == 0)
        {
            v = "0";
        }
        string decname = "Make1";
        

        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(decname);

        int iindex = DB.StrToInt(index);

        print(decname + "(device1 capacity balance)=" + v);

        //根据编号确定决策的界面
        if (T_DeviceBalance(DB.StrToInt(index)) != null)
        {
            print("SetCapacity1Balance_Value=" + v);
            T_DeviceBalance(DB.StrToInt(index)).GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    public void SetCapacity2Balance_View(string v1)
    {
        string v = v1;
        if (v == null) v = "";
        if (v.Trim().Length == 0)
        {
            v = "0";
        }
        string decname = "Make2";

        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(decname);

        int iindex = DB.StrToInt(index);

        print(decname + "(device2 capacity balance)=" + v);

        //根据编号确定决策的界面
        if (T_DeviceBalance(DB.StrToInt(index)) != null)
        {
            T_DeviceBalance(DB.StrToInt(index)).GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    /// <summary>
    /// The decision name is only logged; the model recomputes the production maxima from its own
    /// state.
    /// </summary>
    public void CalMaxmake(string decname)
    {
        print("重新计算"+decname);
        _Model().CalMaxmake();
    }
    public void SetCapacity3Balance_View(string v1)
    {
        string v = v1;
        if (v == null) v = "";
        if (v.Trim().Length == 0)
        {
            v = "0";
        }
        string decname = "Make3";

        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(decname);

        int iindex = DB.StrToInt(index);

        print(decname + "(device3 capacity balance)=" + v);

        //根据编号确定决策的界面
        if (T_DeviceBalance(DB.StrToInt(index)) != null)
        {
            T_DeviceBalance(DB.StrToInt(index)).GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    //设置设备余额
    public void SetDeviceBalance_change(string decname)
    {
        //根据决策名称获取编号
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));

        //获取设备Slider

        Slider s = S_Slider(index);
        // The slider lookups below use i + 1, which is the same index again; i exists only for the
        // 0-based GetCapacity call.
        int i = index - 1;

        //获取当前点击数量
        string decvalue = S_Slider(i + 1).value.ToString();
        if (decvalue.Equals("")) decvalue = "0";

        //获取当前charge价值
        string capacity= S_Slider(i + 1).GetComponent<ParameterList>().get_para3();
        if (capacity.Equals("")) capacity = "0";

        // Used capacity = slider count × per-unit capacity from ParameterList para3; 3 units with
        // para3 "50" give "150".
        string result = (DB.StrToInt(decvalue)*DB.StrToInt(capacity)).ToString("####0");

        // The balance is this decision's capacity minus the usage; a capacity of 1000 leaves 850.
        // The result can go negative and is shown with a minus sign.
        float balance = Single.Parse(DepartmentModel.GetCapacity(i)) - Single.Parse(result);
        print("SetDeviceBalance_change=" + balance);

        //根据编号确定决策的界面
        T_DeviceBalance(i + 1).GetComponent<Text>().text = balance.ToString("###,###,##0"); ;
        ;
    }

    /// <summary>
    /// The three purchase-device wrappers and the rent-device wrappers below ignore their value
    /// argument and redraw plant space for a fixed decision name.
    /// </summary>
    public void SetPlantBalance_PurchaseDevice1(string value)
    {
        SetPlantBalance("PurchaseDevice1");
    }
    public void SetPlantBalance_PurchaseDevice2(string value)
    {
        SetPlantBalance("PurchaseDevice2");
    }
    public void SetPlantBalance_PurchaseDevice3(string value)
    {
        SetPlantBalance("PurchaseDevice3");
    }
    //租赁厂房主动变化
    public void SetPlantBalance_RentDevice1(string value)
    {
        SetPlantBalance("RentDevice1");
    }
    //被动改变效果
    public void SetChangePlantBalance_RentDevice1(string addvalue)
    {
        SetPlantBalance("RentDevice1");
    }
    public void SetPlantBalance_RentDevice2(string value)
    {
        SetPlantBalance("RentDevice2");
    }
    public void SetPlantBalance_RentDevice3(string value)
    {
        SetPlantBalance("RentDevice3");
    }
    //根据当前决策更新厂房余额显示
    public void SetPlantBalance(string decname)
    {
        // The space shown is the decision's starting space from DepartmentModel.GetSpace, without
        // any pending slider change.
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));
        

        //获取期初剩余空间
        float balance =Single.Parse(DepartmentModel.GetSpace(index-1));



        // Zero or negative space sets the model's space alert, and positive space clears it, so
        // this message reflects only the most recent call.
        if (balance <= 0)
        {
            _Model().SpaceAlert = "厂房空间不足，请增加厂房！";
        }
        else
        {
            _Model().SpaceAlert = "";
        }

        //消耗厂房资源
        if (T_PlantBalance(index) != null)
        {
            T_PlantBalance(index).GetComponent<Text>().text = balance.ToString("###,###,##0");
        }
    }
    //获取设备的厂房消耗
    public string Get_DeviceSpacecost(string decname, string addvalue)
    {

        // Reads the per-device space cost from the slider's ParameterList para3. The decision must
        // have a slider, or s is null and GetComponent throws.
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));

        //获取Slider
        Slider s = S_Slider(index);
        
        //得到1个设备需要消耗的厂房空间
        string singlespavalue = s.GetComponent<ParameterList>().get_para3();
        // A null or empty para3 is treated as "0".
        if (singlespavalue == null) singlespavalue = "0";
        if (singlespavalue.Equals("")) singlespavalue = "0";
        //厂房消耗
        string spacevalue = (DB.StrToInt(addvalue) * DB.StrToInt(singlespavalue)).ToString("####0");

        return singlespavalue;
    }

    //根据减法实时更新order转厂房空间消耗
    public void SetPlantBalance_temp(string decname)
    {
        // Unlike SetPlantBalance, this reads the model's running SpaceNet, so it includes changes
        // already applied. The plant-balance object must exist.
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));
        print("厂房净容量：="+_Model().SpaceNet);

        //获取期初剩余空间
        float balance = Single.Parse(_Model().SpaceNet);

        if (balance <= 0)
        {
            _Model().SpaceAlert = "厂房空间不足，请增加厂房！";
        }
        else
        {
            _Model().SpaceAlert = "";
        }
        //消耗厂房资源
        T_PlantBalance(index).GetComponent<Text>().text = balance.ToString("###,###,##0"); ;
    }

    //增加厂房余额显示
    public void SetAddPlantBalance(string decname,string addvalue)
    {
        // Same as SetPlantBalance_temp. The space figure comes only from SpaceNet, and the
        // addvalue argument does not take part in it.
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));
        print("厂房净容量：=" + _Model().SpaceNet);

        //获取期初剩余空间
        float balance = Single.Parse(_Model().SpaceNet);

        if (balance <= 0)
        {
            _Model().SpaceAlert = "厂房空间不足，请增加厂房！";
        }
        else
        {
            _Model().SpaceAlert = "";
        }
        print("监测T_PlantBalance2=" + balance);

        //消耗厂房资源
        T_PlantBalance(index).GetComponent<Text>().text = balance.ToString("###,###,##0"); ;
    }
    /// <summary>
    /// Forwards to SetRawBalance only when the last decision is one of the make decisions.
    /// SetRawBalance reads "lastdecname" itself, so the name passed here only decides whether it
    /// runs.
    /// </summary>
    public void SetRawBalance_S(string value)
    {
        if (DB.Get_Session("lastdecname").ToLower().Equals("make1"))
        {
            SetRawBalance("Make1");
        }
        else if (DB.Get_Session("lastdecname").ToLower().Equals("make2"))
        {
            SetRawBalance("Make2");
        }
        else if (DB.Get_Session("lastdecname").ToLower().Equals("make3"))
        {
            SetRawBalance("Make3");
        }
    }
    /// <summary>
    /// Runs the raw-balance redraw only when Make2 was the last-executed decision.
    /// </summary>
    public void SetRawBalance_Make2(string value)
    {
        if (DB.Get_Session("lastdecname").ToLower().Equals("make2"))
        {
            SetRawBalance("Make2");
        }
    }
    /// <summary>
    /// Runs the raw-balance redraw only when Make3 was the last-executed decision.
    /// </summary>
    public void SetRawBalance_Make3(string value)
    {
        if (DB.Get_Session("lastdecname").ToLower().Equals("make3"))
        {
            SetRawBalance("Make3");
        }
    }
    //根据最后执行的决策刷新决策面板上的原材料余额
    public void SetRawBalance(string decvalue)
    {
        // The argument is not used; the panel is chosen from "lastdecname". The value "0" means no
        // decision has been selected, and the method returns.
        string decname = DB.Get_Session("lastdecname");
        print("decname=" + decname);
        if (decname.Equals("0")) return;
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));

        // The slider position is turned into an integer count, so the active decision must have a
        // slider.
        int iindex = DB.StrToInt(Convert.ToString(S_Slider(index).value));

        // Units to subtract = count × DepartmentModel.steplength; 4 steps of 10 give 40.
        string minusvalue = (iindex * DepartmentModel.steplength).ToString();

        // Stores the model's Raw for the handlers that run next on the same event. SetStockView
        // and SetRawBalance_Static read "RawBalance" from the session rather than from the model.
        DB.Set_Session("RawBalance", _Model().Raw);


        print("rawbalance=" + DB.Get_SessionDefault("RawBalance", "0"));
        print("raw=" + _Model().Raw);

        string rawvalue = isnull(_Model().Raw, "0");
        if (rawvalue.Equals("")) rawvalue = "0";
        float fvalue = Single.Parse(DB.StrToMoney(rawvalue));

        if (T_RawBalance(index) != null)
        {
            // While bsliding is set, the preview subtracts the slider amount: Raw 500 − 40 shows
            // 460. Otherwise the raw balance is shown unchanged. ExecCommand clears bsliding.
            if (DepartmentModel.bsliding)
            {
                T_RawBalance(index).GetComponent<Text>().text = (fvalue - Single.Parse(minusvalue) * Single.Parse("1")).ToString("###,###,##0");
            }
            else
            {
                T_RawBalance(index).GetComponent<Text>().text = (fvalue).ToString("###,###,##0");
            }
        }
        else
        {
            print("没有发现" + decname);
        }
    }
    /// <summary>
    /// 根据最后执行的决策显示产品或原材料的库存
    /// </summary>
    /// <param name="value"></param>
    public void SetStockView(string value)
    {
        // Maps the last decision to a stock key: make1 to p1, make2 to p2, make3 to p3, and the
        // four raw-purchase names to "raw". Any other name leaves the prefix empty and nothing is
        // drawn.
        string decprefix = "";

        //获取决策工序
        string lastdecname = DB.Get_Session("lastdecname");
        if (lastdecname.ToLower().Equals("make1"))
        {
            decprefix = "p1";
        }
        else if (lastdecname.ToLower().Equals("make2"))
        {
            decprefix = "p2";
        }
        else if (lastdecname.ToLower().Equals("make3"))
        {
            decprefix = "p3";
        }
        else if(lastdecname.ToLower().Equals("raw1purchase"))
        {
            decprefix = "raw";
        }
        else if (lastdecname.ToLower().Equals("raw2purchase"))
        {
            decprefix = "raw";
        }
        else if (lastdecname.ToLower().Equals("purchaseraw1"))
        {
            decprefix = "raw";
        }
        else if (lastdecname.ToLower().Equals("purchaseraw2"))
        {
            decprefix = "raw";
        }
        print("decname=" + lastdecname);
        if (lastdecname.ToLower().Equals("make1") || lastdecname.ToLower().Equals("make2") || lastdecname.ToLower().Equals("make3"))
        {
            int index = DB.StrToInt(Util.Get_IndexFromDec(lastdecname));

            //独立获取库存数量
            string balance = DB.Get_ResourceBalance(decprefix, "").Replace("\"","");
            print("productbalance=" + balance);
            if (T_StockBalance(index) != null)
            {
                T_StockBalance(index).GetComponent<Text>().text = balance;
            }
            else
            {
                print("没有发现" + lastdecname);
            }
        }
        else if (decprefix.ToLower().Equals("raw"))
        {
            int index = DB.StrToInt(Util.Get_IndexFromDec(lastdecname));

            // Raw-purchase panels show the "RawBalance" session value, which SetRawBalance stores
            // earlier on the same make and raw events.
            string balance = DB.Get_Session("RawBalance");
            print("RawBalance=" + balance);
            if (T_StockBalance(index) != null)
            {
                T_StockBalance(index).GetComponent<Text>().text = balance;
            }
            else
            {
                print("没有发现" + lastdecname);
            }
        }
    }
    /// <summary>
    /// Redraws the raw balance only when a raw-purchase decision is active; for any other decision
    /// nothing happens.
    /// </summary>
    public void SetRawBalance_Static(string decvalue)
    {
        string decname = DB.Get_Session("lastdecname");
        print("decname=" + decname);

        //显示原材料库存
        if (decname.ToLower().Equals("raw1purchase") || decname.ToLower().Equals("raw2purchase") || decname.ToLower().Equals("purchaseraw1")
            || decname.ToLower().Equals("purchaseraw2"))
        {
            int index = DB.StrToInt(Util.Get_IndexFromDec(decname));

            string rawbalance = DB.Get_Session("RawBalance");

            print("rawbalance=" + DB.Get_SessionDefault("RawBalance", "0"));
            print("raw=" + _Model().Raw);

            string rawvalue = isnull(_Model().Raw, "0");
            if (rawvalue.Equals("")) rawvalue = "0";
            float fvalue = Single.Parse(DB.StrToMoney(rawvalue));

            if (T_RawBalance(index) != null)
            {
                if (DepartmentModel.bsliding)
                {
                    // Here the float slider value is used directly, not an integer count: Raw 500
                    // with slider 3 and steplength 10 while sliding shows 470.
                    T_RawBalance(index).GetComponent<Text>().text = (fvalue - S_Slider(index).value * DepartmentModel.steplength * Single.Parse("1")).ToString("###,###,##0");
                }
                else
                {
                    T_RawBalance(index).GetComponent<Text>().text = (fvalue).ToString("###,###,##0");
                }
            }
            else
            {
                print("没有发现" + decname);
            }
        }
    }
    //刷新原材料
    public void SetRaw1Balance_View(string decname)
    {
        // Same calculation as SetRawBalance, but for an explicit decision name, and it does not
        // update the "RawBalance" session value.
        int index = DB.StrToInt(Util.Get_IndexFromDec(decname));

        //获取当前原材料余额
        int iindex = DB.StrToInt(Convert.ToString(S_Slider(index).value));

        string minusvalue = (iindex * DepartmentModel.steplength).ToString();

        print("rawbalance=" + DB.Get_SessionDefault("RawBalance", "0"));
        print("raw=" + _Model().Raw);
        string rawvalue = isnull(_Model().Raw, "0");
        if (rawvalue.Equals("")) rawvalue = "0";
        float fvalue = Single.Parse(DB.StrToMoney(rawvalue));

        if (T_RawBalance(index) != null)
        {
            if (DepartmentModel.bsliding)
            {
                T_RawBalance(index).GetComponent<Text>().text = (fvalue - Single.Parse(minusvalue) * Single.Parse("1")).ToString("###,###,##0");
            }
            else
            {
                T_RawBalance(index).GetComponent<Text>().text = (fvalue).ToString("###,###,##0");
            }
        }
        else
        {
            print("没有发现" + decname);
        }
    }
    //显示决策提示信息
    public void SetDecAlert(string _decalert)
    {
        //清空信息
        if (_decalert.Length == 0)
        {
            // An empty message clears the shared alert text under Tab3; this branch expects that
            // object to exist. A non-empty message is written only if the object is found.
            GameObject.Find("Tab3/Text_Alert").GetComponent<Text>().text = "";
        }
        else
        {
            print("报警信息:" + _decalert);

            //设置文本框

            //铁律3：只有当系统已经决策产品1后，产品2和产品3才允许决策，否则显示暂不允许决策的文本提示。
            //所以，会出现决策面板本身异动的情况
            if (GameObject.Find("Tab3/Text_Alert") != null)
            {
                if (_decalert.Length > 0)
                {
                    GameObject.Find("Tab3/Text_Alert").GetComponent<Text>().text = _decalert;
                }
                else
                {
                    GameObject.Find("Tab3/Text_Alert").GetComponent<Text>().text = "";
                }
            }
            
        }
    }
    /*
铁律2：只有当系统已经决策厂房后，设备才允许决策，否则显示暂不允许决策的文本提示。
铁律3：只有当系统已经决策产品1后，产品2和产品3才允许决策，否则显示暂不允许决策的文本提示。
    */
    //根据更新损失的余额显示
    public void SetCreditBalance_Loan1(string value)
    {
        print("信用余额111:" + value);
        int index = DB.StrToInt(Util.Get_IndexFromDec("Loan1"));
        //信用额度
        string balance = value;

        SetCreditBalance_View("Loan1", balance);
    }
    public void SetCreditBalance_Loan2(string value)
    {
        print("信用余额222:" + value);
        int index = DB.StrToInt(Util.Get_IndexFromDec("Loan2"));

        string balance = value;

        SetCreditBalance_View("Loan2", balance);
    }
    public void SetCreditBalance_Loan3(string value)
    {
        print("信用余额333:" + value);
        int index = DB.StrToInt(Util.Get_IndexFromDec("Loan3"));
        //信用额度
        string balance = value;

        SetCreditBalance_View("Loan3", balance);
    }
    //计算信用余额，只有贷款是按万点击的，别的都是真是货币点击
    public void SetCreditBalance(string decname)
    {
        // Decisions that this department does not have are skipped without any change.
        if (_Model().isdepthavethedecision(decname) == false)
        {
            //给非第一管理员或教学班密码进入系统没有此项目，忽略
        }
        else
        {

            print("SetCreditBalance decname=" + decname);
            //根据决策名称获取编号
            int index = DB.StrToInt(Util.Get_IndexFromDec(decname));
            int i = index - 1;
            //获取当前点击数量
            string decvalue = S_Slider(i + 1).value.ToString();
            if (decvalue.Equals("")) decvalue = "0";

            // ParameterList para3 holds the loan step per slider unit; null or empty counts as 0,
            // so the balance then equals the full credit.
            string capacity = S_Slider(i + 1).GetComponent<ParameterList>().get_para3();
            if (capacity == null) capacity = "0";
            if (capacity.Equals("")) capacity = "0";

            // Amount used = slider count × step; 3 steps of 10000 give "30000".
            string result = (DB.StrToInt(decvalue) * DB.StrToInt(capacity)).ToString("####0");

            // The model's credit is scaled by 10000 before the used amount is subtracted: credit
            // "50" becomes 500000 and leaves 470000.
            float balance = Single.Parse(DepartmentModel.GetCredit(i))*10000 - Single.Parse(result);
            print("信用余额1:" + balance.ToString("###,###,##0"));

            //根据编号确定决策的界面
            T_CreditBalance(i + 1).GetComponent<Text>().text = balance.ToString("###,###,##0"); ;
        }

    }
    /// <summary>
    /// Only resolves the last decision and logs the value; nothing is stored or drawn.
    /// </summary>
    public void SaveLoan1(string v1)
    {

        //获取最后执行的决策是哪个?
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        //根据决策名称给滑块增添标题提示
        print(lastdecname + "(add)=" + v1);
    }
    //资金更新
    public void SetMoney(string v1)
    {
        // Money always goes to the last-executed decision's money box. If that panel has no money
        // box, the value is dropped.
        string lastdecname = DB.Get_Session("lastdecname");

        int index = DB.StrToInt(Util.Get_IndexFromDec(lastdecname));

        GameObject nowObject = T_MoneyBalance(index);
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
    }
    //计算资金是通过期初-消耗
    public void SetFunds(string v1)
    {
        //获取最后执行的决策是哪个?
        string v = v1;
        // A blank value is shown as 0; a null v1 throws at Trim. The money text of the
        // last-executed decision is written only if found.
        if (v.Trim().Length == 0)
        {
            v = "0";
        }
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        int iindex = DB.StrToInt(index);

        print(lastdecname + "(funds)=" + v);

        //根据编号确定决策的界面
        GameObject nowObject = GameObject.Find(DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Image_money/Text_moneybalance");
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    public void SetRawBalance_Value(string v1)
    {
        //获取最后执行的决策是哪个?
        string v = v1;
        // A null or blank value becomes 0 before it is written to the raw box of the last-executed
        // decision.
        if (v == null) v = "";
        if (v.Trim().Length == 0)
        {
            v = "0";
        }
        string lastdecname = DB.Get_Session("lastdecname");
        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);

        int iindex = DB.StrToInt(index);

        print(lastdecname + "(raw)=" + v);

        //根据编号确定决策的界面
        if (T_RawBalance(DB.StrToInt(index)) != null)
        {
            T_RawBalance(DB.StrToInt(index)).GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    //显示临时货币资金情况
    public void SetTempMoney(string v1)
    {
        string lastdecname = DB.Get_Session("lastdecname");

        //根据决策名称获取编号
        int index = DB.StrToInt(Util.Get_IndexFromDec(lastdecname));
        print(lastdecname + "(money)=" + v1);

        // The displayed money is the DB.Get_CodeBalance figure plus
        // DepartmentModel.Resource_moneychange; "200000" plus −15000 shows "185,000". An empty
        // balance counts as 0.
        string valuestr = DB.Get_CodeBalance("1002", "");
        if (valuestr.Equals("")) valuestr = "0";

        GameObject nowObject = T_MoneyBalance(index);
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = (Single.Parse(valuestr) + DepartmentModel.Resource_moneychange).ToString("###,###,##0");
        }
    }
    public void SetSpace(string v1)
    {
    }
    public void SetSpaceNet(string v1)
    {
        // The net plant space is drawn on the last-executed decision's plant box. A blank value is
        // shown as 0, while a null one throws at Trim.
        print("设置spacenet的view：" + v1);
        string v = v1;
        if (v.Trim().Length == 0)
        {
            v = "0";
        }

        string lastdecname = DB.Get_Session("lastdecname");

        //根据决策名称获取编号
        string index = Util.Get_IndexFromDec(lastdecname);
        print(lastdecname + "(space)=" + v);

        GameObject nowObject = T_PlantBalance(DB.StrToInt(index));
        if (nowObject != null)
        {
            nowObject.GetComponent<Text>().text = Convert.ToDouble(v).ToString("###,###,###,##0");
        }
    }
    /// <summary>
    /// 显示信用余额
    /// </summary>
    /// <param name="v1"></param>
    public void SetCreditBalance_View(string decname, string v1)
    {
        // A null or blank credit value is shown as 0 in the named loan panel's credit box.
        string index = Util.Get_IndexFromDec(decname);

        print(decname + "(credit)=" + v1);

        if (v1 == null) v1 = "";
        if (v1.Trim().Length == 0)
        {
            v1 = "0";
        }

        string url = DecVouch_url(DB.StrToInt(index)) + "/Image_blackboard/Image_credit/Text_creditbalance";
        GameObject g1 = GameObject.Find(url);
        if (g1 != null)
        {
            g1.GetComponent<Text>().text = Convert.ToDouble(v1).ToString("###,###,###,##0");
        }
    }
    public void SetDecValue(string _decname)
    {
        // Get_DecIndex gives a panel number starting at 1, and T_Value_SetValue adds 1 back, so
        // the subtraction keeps the same panel.
        int index = Util.Get_DecIndex(_decname) - 1;
        T_Value_SetValue(index);
    }
    public static string DecVouch_url(int index)
    {
        // Index 3 gives "Tab3/right/DecVouch3". Callers that resolve an unknown name to index 0
        // get "DecVouch0", which Find does not return, so the write is skipped.
        return "Tab3/right/DecVouch" + Convert.ToString(index);
    }
    public static string DecVouch4P_url(int tab_index, int dec_index)
    {
        // (2, 5) gives "Canvas/DecOption/Tab2/right/DecVouch5", the panel of decision 5 on tab 2.
        return "Canvas/DecOption/Tab" + tab_index + "/right/DecVouch" + Convert.ToString(dec_index);
    }
    public static string DecRef4P_url(int tab_index, int dec_index)
    {
        // Path of the left-hand decision button for a tab and decision number.
        return "Canvas/DecOption/Tab" + tab_index + "/left/Decision" + Convert.ToString(dec_index);
    }
    public static GameObject T_Desidename(int index)
    {
        // GameObject.Find returns only active objects, so each lookup helper returns null for
        // hidden or missing panels. Callers that test for null skip hidden panels without error.
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Text_desidename");
    }
    public static GameObject T4P_Desidename(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Text_desidename");
    }
    public static GameObject T_TimePercent(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/TimePercent");
    }
    public static GameObject T4P_TimePercent(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/TimePercent");
    }
    public static GameObject T_Time(int decindex)
    {
        return GameObject.Find(DecVouch_url(decindex) + "/Image_blackboard/TimePercent/Image_time/Text_time");
    }
    public static Button Button_OK(int decindex)
    {
        // Unlike the other lookups, this calls GetComponent directly, so the OK button must exist
        // and be active.
        return GameObject.Find(DecVouch_url(decindex) + "/Button_ok").GetComponent<Button>();
    }
    public static GameObject T4P_Time(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/TimePercent/Image_time/Text_time");
    }
    public static GameObject T_Rate(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/TimePercent/Image_rate/Text_rate");
    }
    public static GameObject T4P_Rate(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/TimePercent/Image_rate/Text_rate");
    }
    public static GameObject T_CompetitivePower(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_border/ResourcePara/Button_power/Text");
    }
    public static GameObject T4P_CompetitivePower(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_border/ResourcePara/Button_power/Text");
    }
    public static GameObject T_Opportunity(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_border/ResourcePara/Button_opportunity/Text");
    }
    public static GameObject T4P_Opportunity(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_border/ResourcePara/Button_opportunity/Text");
    }
    public static GameObject T_Goodwill(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_border/ResourcePara/Button_goodwill/Text");
    }
    public static GameObject T4P_Goodwill(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_border/ResourcePara/Button_goodwill/Text");
    }
    //获取货币资金模型

    public static GameObject T_MoneyBalanceFrame(int index)
    {
        // Parent frame of the money balance; SetBalanceFrame shows or hides it as a whole.
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_money");
    }
    public static GameObject T4P_MoneyBalanceFrame(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_money");
    }
    public static GameObject T_MoneyBalance(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_money/Text_moneybalance");
    }
    public static GameObject T4P_MoneyBalance(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_money/Text_moneybalance");
    }

    //厂房资源余额
    public static GameObject T_PlantBalance(int index)
    {
        // Plant-space text inside a panel; it is read by the plant and space handlers above.
        string url = (DecVouch_url(index) + "/Image_blackboard/Image_plant/Text_plantbalance");
        return GameObject.Find(url);
    }
    public static GameObject T4P_PlantBalance(int tabindex, int decindex)
    {
        string url = (DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_plant/Text_plantbalance");
        return GameObject.Find(url);
    }
    //设备资源余额
    public static GameObject T_DeviceBalance(int index)
    {
        // Device-capacity text inside a panel; the Make panels use it for remaining capacity.
        string url = (DecVouch_url(index) + "/Image_blackboard/Image_device/Text_devicebalance");
        return GameObject.Find(url);
    }
    public static GameObject T4P_DeviceBalance(int tabindex, int decindex)
    {
        string url = (DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_device/Text_devicebalance");
        return GameObject.Find(url);
    }
    //信用余额
    public static GameObject T_CreditBalance(int index)
    {
        // Credit-balance text inside a loan panel.
        string url = (DecVouch_url(index) + "/Image_blackboard/Image_credit/Text_creditbalance");
        return GameObject.Find(url);
    }
    public static GameObject T4P_CreditBalance(int tabindex, int decindex)
    {
        string url = (DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_credit/Text_creditbalance");
        return GameObject.Find(url);
    }
    public static GameObject T_RawBalanceFrame(int index)
    {
        // Parent frame of the raw-material balance; it is toggled against the money frame.
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_Raw");
    }
    public static GameObject T4P_RawBalanceFrame(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_Raw");
    }
    public static GameObject T_RawBalance(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Image_Raw/Text_Balance");
    }
    //存货余额

    public static GameObject T_StockBalance(int index)
    {
        // Stock text, drawn by SetStockView.
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Label_value/Text_stock");
    }
    public static GameObject T4P_RawBalance(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_Raw/Text_Balance");
    }
    public static GameObject T_Add(int index)
    {
        // Text_add holds the pending change, and its ParameterList para1 is set to the unit price
        // by the max-value setters.
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Label_value/Text_add");
    }
    public static GameObject T4P_Add(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Label_value/Text_add");
    }
    //变化值对象
    public static GameObject T_Change(int index)
    {
        // Value text on the OK button, used for costs and for sliderless panels.
        return GameObject.Find(DecVouch_url(index) + "/Button_ok/Text_sdvalue");
    }
    public static GameObject T4P_Change(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Button_ok/Text_sdvalue");
    }

    public static GameObject T_Value(int index)
    {
        return GameObject.Find(DecVouch_url(index) + "/Image_blackboard/Label_value/Text_value");
    }
    public static GameObject T4P_Value(int tabindex, int decindex)
    {
        return GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Label_value/Text_value");
    }
    //隐藏对象
    public static void T_TimePercent_hide(int index)
    {
        // Hides the time and rate block. Once it is inactive, Find stops returning it, so T_Time
        // and T_Rate return null for this panel.
        if (T_TimePercent(index) != null)
        {
            T_TimePercent(index).SetActive(false);
        }

    }
    public static void T4P_TimePercent_hide(int tabindex, int decindex)
    {
        if (T4P_TimePercent(tabindex, decindex) != null)
        {
            T4P_TimePercent(tabindex, decindex).SetActive(false);
        }
    }
    public static void T_Time_SetValue(int i, string v)
    {
        // i starts at 0 here; panel i + 1 is written.
        if (T_Time(i + 1) != null)
        {
            T_Time(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Time_SetValue(int tabindex, int decindex, string v)
    {
        // This T4P setter adds 1 to decindex, while the other T4P setters use decindex as given.
        if (T4P_Time(tabindex, decindex + 1) != null)
        {
            T4P_Time(tabindex, decindex + 1).GetComponent<Text>().text = v;
        }
    }

    public static void T_Desidename_SetValue(int i, string v)
    {
        if (T_Desidename(i + 1) != null)
        {
            T_Desidename(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Desidename_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Desidename(tabindex, decindex) != null)
        {
            T4P_Desidename(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_Rate_SetValue(int i, string v)
    {
        if (T_Rate(i + 1) != null)
        {
            T_Rate(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Rate_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Rate(tabindex, decindex) != null)
        {
            T4P_Rate(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_DecisionDesc_SetValue(int i, string v)
    {
        string url = DecVouch_url(i + 1) + "/Image_blackboard/Image_border/Text_hint";

        if (GameObject.Find(url) != null)
        {
            GameObject.Find(url).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_DecisionDesc_SetValue(int tabindex, int decindex, string v)
    {
        string url = DecVouch4P_url(tabindex, decindex) + "/Image_blackboard/Image_border/Text_hint";
        if (GameObject.Find(url) != null)
        {
            GameObject.Find(url).GetComponent<Text>().text = v;
        }
    }
    //获取website的决策框名称
    public static string T4P_TabDec(int tabindex, int decindex)
    {
        //找决策按钮中文描述ParameterList.get_para1()
        string leftbutton = "Canvas/DecOption/Tab" + tabindex + "/left/Decision" + Convert.ToString(decindex);
        // Returns the ParameterList para1 of the left decision button on the given tab, or "" when
        // the button is not found.
        string decname = "";
        if (GameObject.Find(leftbutton) != null)
        {
            decname = GameObject.Find(leftbutton).GetComponent<ParameterList>().get_para1();
        }
        return decname;
    }
    public static void T_CompetitivePower_SetValue(int i, string v)
    {
        if (T_CompetitivePower(i + 1) != null)
        {
            T_CompetitivePower(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_CompetitivePower_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_CompetitivePower(tabindex, decindex) != null)
        {
            T4P_CompetitivePower(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_Opportunity_SetValue(int i, string v)
    {
        if (T_Opportunity(i + 1) != null)
        {
            T_Opportunity(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Opportunity_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Opportunity(tabindex, decindex) != null)
        {
            T4P_Opportunity(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_Goodwill_SetValue(int i, string v)
    {
        if (T_Goodwill(i + 1) != null)
        {
            T_Goodwill(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Goodwill_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Goodwill(tabindex, decindex) != null)
        {
            T4P_Goodwill(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_Duty_SetValue(int i, string v)
    {
        //设置角色名
        if (GameObject.Find("Canvas/Tab1/Text_duty")!=null)
        {
            // Writes the role text on Tab1; the index argument is not used.
            GameObject.Find("Canvas/Tab1/Text_duty").GetComponent<Text>().text = v;
        }
    }
    public static void T_Change_SetValue(int i, string v)
    {
        if (T_Change(i + 1) != null)
        {
            T_Change(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Change_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Change(tabindex, decindex) != null)
        {
            T4P_Change(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static void T_Add_SetValue(int i, string v)
    {
        if (T_Add(i + 1) != null)
        {
            T_Add(i + 1).GetComponent<Text>().text = v;
        }
    }
    public static void T4P_Add_SetValue(int tabindex, int decindex, string v)
    {
        if (T4P_Add(tabindex, decindex) != null)
        {
            T4P_Add(tabindex, decindex).GetComponent<Text>().text = v;
        }
    }
    public static Slider S_Slider(int index)
    {
        Slider s1=null;
        // Returns null when the panel has no active Slider child. Callers use that case to tell
        // fixed-cost panels, which show their figure through T_Add, from slider panels.
        if(GameObject.Find(DecVouch_url(index) + "/Slider")==null)
        {
            return null;
        }
        else
        {
            s1 = GameObject.Find(DecVouch_url(index) + "/Slider").GetComponent<Slider>();
            return s1;
        }
        
    }
    public Slider S_Slider_new(int index)
    {
        // Instance copy of S_Slider with the same lookup and null rule.
        Slider s1 = null;
        if (GameObject.Find(DecVouch_url(index) + "/Slider") == null)
        {
            return null;
        }
        else
        {
            s1 = GameObject.Find(DecVouch_url(index) + "/Slider").GetComponent<Slider>();
            return s1;
        }

    }
    public static Slider S4P_Slider(int tabindex, int decindex)
    {
        // Slider lookup for the DecOption tabs; it returns null when not found.
        Slider s1 = null;
        if (GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Slider") == null)
        {
            return null;
        }
        else
        {
            s1 = GameObject.Find(DecVouch4P_url(tabindex, decindex) + "/Slider").GetComponent<Slider>();
            return s1;
        }
    }
    public static void T_Value_SetValue(int i)
    {
        // The session key is the active department's decision name at index i. A missing or empty
        // value shows 0, and a non-numeric one throws in Single.Parse.
        string decname = Util.Get_DeptDecName(Util.Get_ActiveDept(), i);
        string value = DB.Get_SessionDefault(decname, "0");
        if (value.Equals("")) value = "0";

        if (T_Value(i + 1) != null)
        {
            print("监测数据：" + decname + "T_value="+Single.Parse(value).ToString("###,###,##0"));
            T_Value(i + 1).GetComponent<Text>().text = Single.Parse(value).ToString("###,###,##0");
        }
    }
    public static void T4P_Value_SetValue(int tabindex, int decindex, int i)
    {
        // Same lookup as T_Value_SetValue; i selects the session key, while tabindex and decindex
        // select the panel.
        string decname = Util.Get_DeptDecName(Util.Get_ActiveDept(), i);
        string value = DB.Get_SessionDefault(decname, "0");
        if (value.Equals("")) value = "0";

        if (T4P_Value(tabindex, decindex) != null)
        {
            T4P_Value(tabindex, decindex).GetComponent<Text>().text = Single.Parse(value).ToString("###,###,##0");
        }
    }
    public static void Set_MoneyBalance(int index, string v)
    {
        // An empty value is drawn as 0; it must otherwise be numeric for Single.Parse.
        if (v.Equals("")) v = "0";
        if (T_MoneyBalance(index) != null)
        {
            T_MoneyBalance(index).GetComponent<Text>().text = Single.Parse(v).ToString("###,###,##0");
        }
    }
    public static void Set4P_MoneyBalance(int tabindex, int decindex, string v)
    {
        if (v.Equals("")) v = "0";
        if (T4P_MoneyBalance(tabindex, decindex) != null)
        {
            T4P_MoneyBalance(tabindex, decindex).GetComponent<Text>().text = Single.Parse(v).ToString("###,###,##0");
        }
    }
    //根据DecisionName设置前端页面，比如普通框，green框，red框
    public void SetDecFront(string Decname)
    {
        // Brings a decision's panel forward and recomputes its slider limit. A decision without
        // authority instead gets its left button disabled, its name replaced by the red "not yet
        // open" text, and its panel deactivated.
        Util.Genzong("当前点击决策" + Decname);
        string v1 = DB.Get_Session("lastdecname");
       
        //根据决策名称获取编号,判断是否可以操作决策
        int index = int.Parse(Util.Get_IndexFromDec(Decname));
        int i = index - 1;
        if (Menu.Get_Authority(DepartmentModel.GetDecisionCode(i)) == false)
        {

            //决策标准DecVouch对应的index
            string decframe = string.Format("Tab3/right/DecVouch{0}",Convert.ToString(i + 1));

            //通用变化1：交互点击设置为false
            GameObject.Find("Tab3/left/Decision" + Convert.ToString(i + 1) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;

            //通用变化2：禁用描述文字改为红色
            GameObject.Find("Tab3/left/Decision" + Convert.ToString(i + 1) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>暂未开放</color>";

            //通用变化3：隐藏具体的决策面板
            GameObject.Find(decframe).SetActive(false);
        }
        else
        {

            // "0" is the value used for no decision. Only the log is written, and no panel is
            // touched.
            if (Decname.Equals("0"))
            {
                print("当前决策不存在！");
            }
            else
            {
                //根据决策名称找到引用
                SetDecValue(Decname);

                //当前决策面板浮到最上面
                GameObject.Find(Dec_Vouch(Decname)).transform.SetAsLastSibling();

                /*
                 * 动态更新滑动条数值
                 */
                if (S_Slider(index) != null)
                {
                    // Loans, rented devices and raw purchases first redraw the money box from the
                    // model's Funds, then apply their own maximum rule. Make1 sets nothing here,
                    // and Make2 and Make3 assign MaxMake2 and MaxMake3 on the model, whose change
                    // events Awake routes to SetMaxMake2 and SetMaxMake3.
                    if (Decname.ToLower() == "loan1")
                    {
                        print("loan1");
                        SetMoney(_Model().Funds);
                        //loan1、2、3特殊处理，因为有改动
                        this.SetSliderMaxValue_loan("loan1");


                    }
                    else if (Decname.ToLower() == "loan2")
                    {
                        print("loan2");
                        SetMoney(_Model().Funds);

                        this.SetSliderMaxValue_loan("loan2");
                    }
                    else if (Decname.ToLower() == "loan3")
                    {
                        print("loan3");
                        //loan1、2、3特殊处理，因为有改动
                        SetMoney(_Model().Funds);
                        this.SetSliderMaxValue_loan("loan3");
                    }
                    else if (Decname.ToLower() == "rentdevice1")
                    {
                        print("rentdevice1");
                        SetMoney(_Model().Funds);
                        this.SetMaxDevice("rentdevice1");

                    }
                    else if (Decname.ToLower() == "rentdevice2")
                    {
                        print("rentdevice2");
                        SetMoney(_Model().Funds);
                        this.SetMaxDevice("rentdevice2");
                    }
                    else if (Decname.ToLower() == "rentdevice3")
                    {
                        print("rentdevice3");
                        SetMoney(_Model().Funds);
                        this.SetMaxDevice("rentdevice3");
                    }
                    else if (Decname.ToLower() == "raw1purchase")
                    {
                        print("raw1purchase");
                        SetMoney(_Model().Funds);
                        this.SetSliderMaxValue_raw("raw1purchase");
                    }
                    else if (Decname.ToLower() == "raw2purchase")
                    {
                        print("raw2purchase");
                        SetMoney(_Model().Funds);
                        this.SetSliderMaxValue_raw("raw2purchase");
                    }
                    else if (Decname.ToLower() == "make1")
                    {
                    }

                    else if (Decname.ToLower() == "make2")
                    {
                        _Model().MaxMake2 = GetMaxValue_MakeCapacity(Decname);
                    }

                    else if (Decname.ToLower() == "make3")
                    {
                        _Model().MaxMake3 = GetMaxValue_MakeCapacity(Decname);
                    }
                    else
                    {
                        // Every other slider decision uses the general rule based on balance, unit
                        // cost, step, maximum and limit.
                        SetSliderMaxValue(index);
                    }



                }
                else
                {
                    // Sliderless panels return here, before the reset below.
                    return;
                }

                //清空slider的值
                if (S_Slider(index) != null)
                {
                    // Setting Slider.value clamps it to the new range and, when the value changes,
                    // fires onValueChanged. Resetting to 0 clears any leftover selection from a
                    // previous visit.
                    S_Slider(index).value = 0;
                }
                


            }
        }
    }
    /// <summary>
    /// 设置贷款滑块的最大值
    /// 算法：净剩余信用额度 / 步长
    /// </summary>
    /// <param name="decname"></param>
    public void SetSliderMaxValue_loan(string decname)
    {
        // Loan maximum = floor(remaining credit / step). The ParameterList para1 and para2 are
        // reset to "0", and para3 receives the step (default "1") that the credit view later
        // multiplies.
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        int i = index - 1;
        string v1 = decname;
        if (S_Slider(index) == null)
        {
            T_Add(index).GetComponent<Text>().text = _Model().GetDecisionCostPrice_new(i);
            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCostPrice_new(i)); //设置财政比例
        }
        else
        {
            S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置原材料限制条件
            S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置货币单价的价格
            string step = _Model().GetStep_new(i);
            if (step == null) step = "";
            if (step.Equals("")) step = "1";
            S_Slider(index).GetComponent<ParameterList>().set_para3(step);

            string credit = _Model().Credit; //净剩余额度
            print("净剩余信用额度为1：" + credit);
            // A null credit leaves the slider untouched. A non-numeric credit throws in
            // float.Parse.
            if (credit == null) return;

            float fcredit = 0;
            fcredit = float.Parse(credit);
            if (fcredit < 0)
            {
                fcredit = 0;
            }

            print("净剩余信用额度为2：" + fcredit.ToString());



            //获取步长
            float fvalue = 0; //0作为分母是无解
            // Example: credit "95" with step "10" gives a maximum of 9. Negative credit is raised
            // to 0 first, and a step of 0 gives 0 instead of dividing.
            fvalue = float.Parse(step);
            int imax = 0;
            if (fvalue == 0)
            {
                imax = 0;
            }
            else
            {
                imax = Mathf.FloorToInt(fcredit / fvalue);
            }

            string s_max = imax.ToString("########0");
            print("贷款的最大值是：" + imax);
            // The value is reset before the maximum here, whereas the other setters set the
            // maximum first.
            S_Slider(index).value = 0;
            S_Slider(index).maxValue = imax;
        }
    }
    /// <summary>
    /// 获取当前的材料最大值
    /// </summary>
    /// <param name="index">参数决策id</param>
    /// <returns></returns>
    public int GetMaxValue_CapacityCost(int index)
    {
        return _Model().GetMaxValue_CapacityCost(index);
    }

        //算法：余额/单价/限制上限=[产能]
    public int GetMaxValue_RawCost(int index)
    {
        // Raw-material limit on production: floor(raw units / step), after a cost fixed at 1, then
        // capped by the decision maximum. With Raw 530 and step 50 the result is 10, and a maximum
        // of "8" makes it 8.
        float fcapacity = 0;
        int i = index - 1;

        string s_value = "";

        s_value = _Model().Raw;

        print("材料转浮点型:[" + s_value + "]");

        if (s_value == null) s_value = "0";
        if (s_value.Trim().Length == 0)
        {
            s_value = "0";
        }
        fcapacity = DB.StrToInt(s_value);
        // Negative raw stock is treated as 0.
        if (fcapacity < 0) fcapacity = 0;


        //单价
        float fvalue = 0;

        string cost = "1";
        // step、cost有不同的价值，单价必须有意义
        int unit = 1;
        cost = unit.ToString();
        if (cost == null) cost = "";
        if (cost.Trim().Length == 0)
        {
            cost = "0";
        }
        string step = _Model().GetStep_new(i);
        if (step == null) step = "";
        if (step.Equals("")) step = "1";

        fvalue = Single.Parse(cost) * Single.Parse(step);


        int imax = 0;
        if (fvalue == 0)
        {
            imax = 0;
        }
        else
        {
            imax = Mathf.FloorToInt(fcapacity / fvalue);
        }

        //决策制定最大值
        string dec_max = _Model().GetMax_new(i);
        // A maximum of "0" means no cap. Any other value must parse as an int, or int.Parse
        // throws.
        if (!dec_max.Equals("0"))
        {
            //max含义是值
            if (imax > int.Parse(dec_max))
            {
                imax = int.Parse(dec_max);
            }
        }


        return imax;
    }
    /// <summary>
    /// 计算资金能够支持的最大投入产品或原材料的投入量
    /// 算法：资金余额 / (单价*步长)，并受决策最大值限制
    /// </summary>
    /// <param name="index">滑块id</param>
    /// <returns>返回具体数值</returns>
    public int GetMaxValue_Cost(int index)
    {
        //获取期初货币资金
        float fbalance = 0;

        // Money limit on quantity. Only decisions with an empty limit read the Bankroll; otherwise
        // the balance stays 0 and the result is 0 before the cap.
        int i = index - 1;
        if (_Model().GetLimit_new(i).Length == 0)
        {
            fbalance = Single.Parse(DB.StrToMoney(_Model().Bankroll));
        }
        //负数处理
        if (fbalance < 0)
        {
            fbalance = 0;
        }

        //单价
        float fvalue = 0;
        int imax = 0;
        //获取单价
        string s1 = _Model().GetDecisionCost_new(i);
        if (s1 == null) s1 = "";
        if (s1.Trim().Length == 0)
        {
            s1 = "0";
        }
        string step = _Model().GetStep_new(i);

        //step、cost有不同的价值，单价必须有意义
        if (step == null) step = "";
        if (step.Equals("")) step = "1";

        // Example: Bankroll 100000, cost 250, step 4 → 100000 / 1000 = 100. A zero cost × step
        // gives 0 rather than dividing.
        fvalue = Single.Parse(s1) * Single.Parse(step);
        if (fvalue == 0)
        {
            imax = 0;
        }
        else
        {
            imax = Mathf.FloorToInt(fbalance / fvalue);
        }

        // For the "plant" limit the cost is ignored and the balance itself becomes the maximum.
        if (_Model().GetLimit_new(i).Equals("plant"))
        {
            imax = Mathf.FloorToInt(fbalance);
        }

        //决策制定最大值
        string dec_max = _Model().GetMax_new(i);
        if (!dec_max.Equals("0"))
        {
            //max含义是值
            if (imax > int.Parse(dec_max))
            {
                imax = int.Parse(dec_max);
            }
        }

        return imax;
    }

    /// <summary>
    /// 根据限制条件计算滑块的最大值
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetMaxValue_Limit(int index)
    {
        // Returns the value worked out by DB.CalculatLimit. An empty limit, or the exact template
        // with limit, ratio and adjust all empty, gives 0. The (int) cast drops any fraction.
        int result = 0;
        int i = index - 1;

        string strlimit = _Model().Getlimit1_new(i);
        if (strlimit.Trim().Length > 0 && !strlimit.Trim().Equals("{\"limit\":\"\",\"ratio\":\"\",\"adjust\":\"\"}"))
        {

            result = (int)Single.Parse(DB.CalculatLimit(strlimit));
        }
        return result;
    }
    /// <summary>
    /// 设置原材料采购滑块最大值
    /// 计算公式：资金余额/单价/限制上限=[订单范围]
    /// </summary>
    /// <param name="decname"></param>
    public void SetSliderMaxValue_raw(string decname)
    {
        // Raw-purchase maximum. The ParameterList para1 and para2 are reset before
        // GetMaxValue_Cost runs, then set to cost and price. Text_add's ParameterList para1 gets
        // the price. The slider must exist.
        print("根据原材料设置最大值");
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        int i = index - 1;
        string v1 = decname;


        //设置决策制定参数 取值重新计算后无限制条件和比例为0，单位成本的默认值为1，防止单价为0
        S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置资金限制条件
        S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置原材料单价的价格

        string step = _Model().GetStep_new(i);
        if (step == null) step = "";
        if (step.Equals("")) step = "1";
        S_Slider(index).GetComponent<ParameterList>().set_para3(step);


        //a-1计算按照约束后的决策最大值
        int smax1 = 0;
        smax1 = GetMaxValue_Cost(index);
        S_Slider(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCost_new(i)); //设置原材料限制条件

        string s1 = _Model().GetDecisionPrice_new(index - 1);
        S_Slider(index).GetComponent<ParameterList>().set_para2(s1); //设置原材料单价的价格

        T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionPrice_new(i)); //设置货币单价的价格


        //订单量
        string s_max = smax1.ToString("########0");
        print("slider maxvalue=" + s_max);
        // Maximum first, then the value, so the reset 0 is clamped against the new range.
        S_Slider(index).maxValue = smax1;
        S_Slider(index).value = 0;

        Debug.Log(v1 + "的最大值是：" + s_max);
    }
    public string GetMaxValue_MakeCapacity(string decname)
    {
        // Production maximum = the smallest of the raw limit, the capacity limit and the research
        // spent on the product. It is returned as a string for the model's MaxMakeN.
        Debug.Log(decname + "产能的最大值两个限制，原材料限制+产能限制");
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        int i = index - 1;
        string v1 = decname;

        //设置决策制定参数 取值重新计算后无限制条件和比例为0，单位成本的默认值为1，防止单价为0
        S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置资金限制条件
        S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置原材料单价的价格

        string step = _Model().GetStep_new(i);
        
        if (step == null) step = "";
        if (step.Equals("")) step = "1";
        S_Slider(index).GetComponent<ParameterList>().set_para3(step);


        //原材料数量限制
        int smax1 = 0;
        smax1 = GetMaxValue_RawCost(index);
        Debug.Log("原材料限制：" + smax1);
        //判断产能限制smax2
        int smax2 = 0;
        smax2 = GetMaxValue_CapacityCost(index);
        Debug.Log("产能限制：" + smax2);
        //取两个限制的最小值
        int smax3 = 0;
        // Example: a raw limit of 10 and a capacity limit of 7 give 7 before the research cap.
        smax3 = DB.MinInt(smax1, smax2);

        //判断研发费用限制
        int research1 = (int)DB.Get_SessionFloat("Research1");
        int research2 = (int)DB.Get_SessionFloat("Research2");
        int research3 = (int)DB.Get_SessionFloat("Research3");
        string alert = "";
        // The alert is cleared first, so a message from an earlier product does not stay on
        // screen.
        _Model().DecAlert = "";
        string lastdecname = DB.Get_Session("lastdecname");

        // The research cap follows "lastdecname", not the decname argument. Research1 of 5 lowers
        // 7 to 5, and research of 0 sets the maximum to 0 and raises the alert.
        if (lastdecname.ToLower().Equals("make1"))
        {
            //研发费用是0，那么将会报错：必须先研发费用才能有产能
            smax3 = DB.MinInt(smax3, research1);
            if (research1 == 0)
            {
                _Model().DecAlert = "产品1的研发费用不能为0!";

                Debug.Log(decname + alert);
            }
        }
        else if (lastdecname.ToLower().Equals("make2"))
        {
            smax3 = DB.MinInt(smax3, research2);
            if (research2 == 0)
            {
                alert = "产品2的研发费用不能为0!";
                _Model().DecAlert = alert;
                Debug.Log(decname + alert);
            }
        }
        else if (lastdecname.ToLower().Equals("make3"))
        {
            smax3 = DB.MinInt(smax3, research3);
            if (research3 == 0)
            {
                alert = "产品3的研发费用不能为0!";
                _Model().DecAlert = alert;
                Debug.Log(decname + alert);
            }
        }

            string s_max = smax3.ToString("########0");
        print(decname+" slider maxvalue=" + s_max);

        return s_max;
    }
    /// <summary>
    /// loan按照目前余额情况反射贷款的最大值
    /// loan1\loan2\loan3           贷款增益
    /// </summary>
    /// <param name="v"></param>
    public void SetMaxLoan(string v)
    {
        //将"100000000"变更为10000
        v = (DB.StrToInt(v) / 10000).ToString("#######");

        // Before this, the credit was divided by 10000 with integer division: 1000000 becomes
        // "100". The "#######" format gives an empty string for 0. The limit goes to whichever
        // decision ran last.
        string lastdecname = DB.Get_Session("lastdecname");
        print(lastdecname + "最大贷款额度是:" + v);

        int index = DB.StrToInt(Util.Get_DeptDecIndex(lastdecname));
        if (S_Slider(index) != null)
        {
            S_Slider(index).maxValue = DB.StrToInt(v);
        }
        print("设置贷款的最大值" + v);
    }
    public void SetMaxMake1(string v)
    {
        // Always targets the Make1 slider. Awake wires this to OnMaxMake1Change, so a new MaxMake1
        // on the model becomes the slider maximum.
        string decname = "Make1";

        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        if (S_Slider(index) != null)
        {
            S_Slider(index).maxValue = DB.StrToInt(v);
        }
        print("给产品1设置最大值" + v);
    }
    public void SetMaxMake2(string v)
    {
        // Same as SetMaxMake1 for the Make2 slider.
        print("给产品2设置最大值:"+v);

        string decname = "Make2";

        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        if (S_Slider(index) != null)
        {
            S_Slider(index).maxValue = DB.StrToInt(v);
        }
    }
    //执行决策指令
    public void ExecCommand(string _command)
    {
        // Clears the alert, ends sliding-preview mode and records the command as "lastdecname"
        // before RefreshData runs. The handlers that run off model events read that name, so this
        // order matters.
        Util.Genzong("执行命令:" + _command);
        _Model().DecAlert = "";
        _Model().DecAlert = "";
        DepartmentModel.bsliding = false;
        DB.Set_Session("lastdecname", _command);
        // int.Parse throws when the command has no numeric decision index, and it does so before
        // any refresh happens.
        int index = int.Parse(Util.Get_IndexFromDec(_command));
        _Model().RefreshData(_command);
    }
    public void SetMaxMake3(string v)
    {
        // Same as SetMaxMake1 for the Make3 slider.
        print("给产品3设置最大值");

        string decname = "Make3";

        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        if (S_Slider(index) != null)
        {
            S_Slider(index).maxValue = DB.StrToInt(v);
        }
    }
    //设置生产线的最大值
    /// <summary>
    /// 生产产品和原材料根据原材料余额设置最大值
    /// </summary>
    /// <param name="value"></param>
    public void SetMax_make1(string value)
    {
        // Recomputes the Make1 maximum only when Make1 is the last-executed decision; for any
        // other decision nothing happens.
        if (DB.Get_Session("lastdecname").ToLower().Equals("make1"))
        {
            print("要给产品1设置最大值");
            SetSliderMaxValue_make("make1");
        }
    }
    public void SetMax_make2(string value)
    {
        // Recomputes the Make2 maximum only when Make2 is active.
        if (DB.Get_Session("lastdecname").ToLower().Equals("make2"))
        {
            SetSliderMaxValue_make("make2");
        }
    }
    public void SetMax_make3(string value)
    {
        // Recomputes the Make3 maximum only when Make3 is active.
        if (DB.Get_Session("lastdecname").ToLower().Equals("make3"))
        {
            SetSliderMaxValue_make("make3");
        }
    }
    public void SetSliderMaxValue_make(string decname)
    {
        print("设置"+decname+"最大值");
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));


        // The computed maximum is stored on the model as MaxMake1, MaxMake2 or MaxMake3. Awake
        // routes those change events to the SetMaxMake handlers, which set the slider.
        string smax = GetMaxValue_MakeCapacity(decname); //获取制造的最大值
        print(decname + "_maxmake=" + smax);
        if (decname.ToLower().Equals("make1"))
        {
            _Model().MaxMake1 = smax;
        }
        else if (decname.ToLower().Equals("make2"))
        {
            _Model().MaxMake2 = smax;
        }
        else if (decname.ToLower().Equals("make3"))
        {
            _Model().MaxMake3 = smax;
        }
    }
    /// <summary>
    /// 设置slider可滑动的最大值
    /// 添加研发费用限制：看是不是产品1、产品2或产品3等
    /// 添加产能限制：产能未计入原材料消耗的最大值
    /// </summary>
    public void SetMaxValue(string decname)
    {
        print("abc".IndexOf("a").ToString()+"测试测试测试");
        // The decname argument is replaced by "lastdecname", so the event value only triggers the
        // method. An index of 0 means the name did not resolve, and the method returns.
        string lastdecname = DB.Get_Session("lastdecname");
        decname = lastdecname;
        print("执行SetMaxValue"+decname);
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        
        //添加条件
        if (index == 0)
        {
            return;
        }

        /*
         * 目前控制决策滑动条的逻辑
         * 
         1、资金余额判断;
         2、原材料余额判断;
         3、单个企业消耗货币资金限制
         * 
         */
        if (DepartmentModel.IsSpaceLimit(index - 1) && !DepartmentModel.IsMakeLimit(index - 1) && !decname.ToLower().Equals("rentdevice1") && !decname.ToLower().Equals("rentdevice2") && !decname.ToLower().Equals("rentdevice3"))
        {
            SetMaxDevice(decname);
        }
        else if (decname.ToLower().IndexOf("research") >= 0)
        {
            //SurVEY的归类错误，导致被独立归类
            print("注入设备限制条件" + decname);
            SetMaxDefault(decname);
        }
        else
        {
            //不需要重复设置最大值
            
            if (decname.ToLower().IndexOf("make") >= 0)
            {
                print("什么都不做！");
            }
            else if(decname.ToLower().IndexOf("loan")>=0)
            {
                
                return ;
            }
            else if (decname.ToLower().IndexOf("raw") >= 0)
            {

                SetMaxDefault(decname);
            }

        }
    }
    //设置设备最大值
    /// <summary>
    /// 设备的两个限制条件：净厂房充足数量/设备最大可购置数量
    /// </summary>
    /// <param name="decname"></param>
    public void SetMaxDevice(string decname)
    {
        
        print("设备设置最大值");
        string lastdecname = DB.Get_Session("lastdecname");
        // This also uses "lastdecname" instead of its argument. The method returns unless "device"
        // occurs after the first character, as in "rentdevice1" at position 4.
        decname = lastdecname;
        int index = DB.StrToInt(Util.Get_DeptDecIndex(decname));
        print("index=" + index);
        if(index==0)
        {
            return;
        }
        if (decname.ToLower().IndexOf("device")<=0)
        {
            return ;
        }
        //从0计算的
        int i = index - 1;
        // Sliderless device decisions only show their fixed cost and price.
        if (S_Slider(index) == null)
        {
            T_Add(index).GetComponent<Text>().text = _Model().GetDecisionCostPrice_new(i);
            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCostPrice_new(i)); //设置财政比例
        }
        else
        {
            S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置原材料限制条件
            S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置原材料单价的价格

            string step = _Model().GetStep_new(i); 
            if (step == null) step = "";
            if (step.Equals("")) step = "1";
            S_Slider(index).GetComponent<ParameterList>().set_para3(step);
            //设置最大值
            int ifunds = 0;
            //a-1计算按照约束后的设备最大值
            ifunds = GetMaxValue_Cost(index);

            //b空间约束条件
            int ispace = 0;

            //获取厂房净余额
            ispace = DB.StrToInt(_Model().SpaceNet);
            
            print("价格限制:" + ifunds.ToString());
            print("空间限制:" + ispace.ToString());

            // Device maximum = the smaller of the money limit and the net plant space. Funds 12
            // and space 5 give 5, funds 0 with space 5 gives 5, and space of 0 or less gives 0
            // whatever the funds.
            if (ispace > 0)
            {
                if (ifunds > 0)
                {
                    if (ifunds > ispace)
                    {
                        ifunds = ispace;
                    }
                }
                else
                {
                    ifunds = ispace;
                }
            }
            else
            {
                ifunds = 0;
            }

            //滑动条需要设置最大值以前，必须先设置的参数，这里设置决策制定参数param1=限制条件，param2=（单位价格）

            //设置原材料个数
            S_Slider(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCost_new(i));

            //设置单位单价（注：这是一个隐含数值，参数3用于调整滑块的速度或者步长）
            string s1 = _Model().GetDecisionPrice_new(index - 1);
            S_Slider(index).GetComponent<ParameterList>().set_para2(s1); //设置原材料单价的价格

            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionPrice_new(i)); //设置财政比例


            //订单量
            string s_max = ifunds.ToString("########0");
            print("slider maxvalue=" + s_max);
            S_Slider(index).maxValue = ifunds;

            S_Slider(index).value = 0;
            Util.Genzong("设备最大的限制：" + ifunds.ToString());
            print("滑动条最大限制："+ifunds);
        }
    }
    /// <summary>
    /// 给决策设置默认最大值
    /// </summary>
    public void SetMaxDefault(string decname)
    {
        // Takes the maximum from the model's GetMaxValue for the decision. The ParameterList
        // parameters are reset and refilled as in SetMaxDevice.
        print("给决策设置默认最大值");
        // int.Parse throws if the decision name has no numeric index.
        int index = int.Parse(Util.Get_IndexFromDec(decname));
        int i = index - 1;
        string v1 = Util.Get_DeptDecName(Util.Get_ActiveDept(), i);


        //设置决策制定参数 取值重新计算后无限制条件和比例为0，单位成本的默认值为1，防止单价为0
        if (S_Slider(index) == null)
        {
            T_Add(index).GetComponent<Text>().text = _Model().GetDecisionCostPrice_new(i);
            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCostPrice_new(i)); //设置财政比例
        }
        else
        {
            S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置原材料限制条件
            S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置原材料单价的价格

            string step = _Model().GetStep_new(i);
            if (step == null) step = "";
            if (step.Equals("")) step = "1";
            S_Slider(index).GetComponent<ParameterList>().set_para3(step);
            //设置最大值
            int ifunds = 0;
            
            ifunds = _Model().GetMaxValue(decname);

            //滑动条需要设置最大值以前，必须先设置的参数，这里设置决策制定参数param1=限制条件，param2=（单位价格）

            //设置原材料个数
            S_Slider(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCost_new(i));

            //设置单位单价（注：这是一个隐含数值，参数3用于调整滑块的速度或者步长）
            string s1 = _Model().GetDecisionPrice_new(index - 1);
            S_Slider(index).GetComponent<ParameterList>().set_para2(s1); //设置原材料单价的价格

            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionPrice_new(i)); //设置财政比例


            //订单量
            string s_max = ifunds.ToString("########0");
            S_Slider(index).maxValue = ifunds;

            S_Slider(index).value = 0;

            Debug.Log(v1 + "的最大值是：" + s_max);
        }
    }
    /// <summary>
    /// 根据资金余额、单价和限制条件设置slider的最大值
    /// </summary>
    /// <param name="index"></param>
    public void SetSliderMaxValue(int index)
    {

        // General slider maximum for decisions without a special rule. It sets para3 to the step,
        // picks a balance by limit type, divides it by cost × step, then applies the decision
        // maximum and the limit formula.
        print("给slider"+index+"设置最大值");
        int i = index - 1;
        string v1 = Util.Get_DeptDecName(Util.Get_ActiveDept(), i);
        if (S_Slider(index) == null)
        {
            T_Add(index).GetComponent<Text>().text = _Model().GetDecisionCostPrice_new(i);
            T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCostPrice_new(i)); //设置财政比例
        }
        else
        {
            S_Slider(index).GetComponent<ParameterList>().set_para1("0"); //设置原材料限制条件
            S_Slider(index).GetComponent<ParameterList>().set_para2("0"); //设置原材料单价的价格

            string step = _Model().GetStep_new(i);
            if (step == null) step = "";
            if (step.Equals("")) step = "1";
            S_Slider(index).GetComponent<ParameterList>().set_para3(step);

            //获取期初货币资金
            float fbalance = 0;
            // An empty limit uses the DB.Get_CodeBalance figure. A non-empty limit uses the
            // DB.Get_ResourceBalance figure only when the panel has a raw box; otherwise the
            // balance stays 0.
            if (_Model().GetLimit_new(i).Length == 0)
            {
                fbalance = Single.Parse(DB.StrToMoney(DB.Get_CodeBalance("1002", "")));
            }
            else
            {
                if (T_RawBalance(index) != null)
                {
                    fbalance = Single.Parse(DB.StrToMoney(DB.Get_ResourceBalance("I01", "")));
                }
                else if (_Model().GetLimit_new(i).Equals("plant"))
                {

                }

            }

            if (fbalance<0)
            {
                fbalance = 0;
            }
            
            //单价
            float fvalue = 0;
            int imax = 0;
            //获取单价
            
            string cost = _Model().GetDecisionCost_new(i);
            if (cost == null) cost = "";
            if (cost.Trim().Length == 0)
            {
                cost = "0";
            }
            // A zero cost means the amount is not bought per unit. The maximum defaults to 100
            // unless a limit formula is set, and para2 is set to "1" so any per-unit multiply
            // keeps the slider value unchanged.
            if(cost.Equals("0"))
            {
                imax = 100;
                //imax范围由资金决定
                string strlimit = "";
                float fdiv = 0;
                strlimit = _Model().Getlimit1_new(i);
                print("资金限制条件：" + strlimit);

                if (strlimit.Length > 0)
                { 
                    imax = (int)Single.Parse(DB.CalculatLimit(strlimit));
                }

                S_Slider(index).GetComponent<ParameterList>().set_para1("0");
                S_Slider(index).GetComponent<ParameterList>().set_para2("1");

                T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionPrice_new(i));
            }
            else
            {
                fvalue = Single.Parse(_Model().GetDecisionCost_new(index - 1)) * Single.Parse(step);

                //最大值=余额/(单价*步长)
                if (fvalue == 0)
                {
                    imax = 0;
                }
                else
                {
                    // Example: a balance of 50000, cost 200 and step 5 give 50; a decision maximum
                    // of "40" lowers it to 40.
                    imax = Mathf.FloorToInt(fbalance / fvalue);
                }

                if (_Model().GetLimit_new(i).Equals("plant"))
                {
                    imax = Mathf.FloorToInt(fbalance);
                }

                //决策制定最大值
                string dec_max = _Model().GetMax_new(i);
                if (!dec_max.Equals("0"))
                {
                    //max含义是值
                    if (imax > int.Parse(dec_max))
                    {
                        imax = int.Parse(dec_max);
                    }
                }

                //限制条件
                string strlimit = "";
                strlimit = _Model().Getlimit1_new(i);
                // A positive limit caps the maximum (30 turns 40 into 30) and replaces a maximum
                // of 0. A limit of 0 or less forces 0.
                if (strlimit.Trim().Length > 0 && !strlimit.Trim().Equals("{\"limit\":\"\",\"ratio\":\"\",\"adjust\":\"\"}"))
                {
                    int ilimit = (int)Single.Parse(DB.CalculatLimit(strlimit));
                    if (ilimit > 0)
                    {
                        if (imax > 0)
                        {
                            if (imax > ilimit)
                            {
                                imax = ilimit;
                            }
                        }
                        else
                        {
                            imax = ilimit;
                        }
                    }
                    else
                    {
                        imax = 0;
                    }
                }

                S_Slider(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionCost_new(i));

                //设置单位单价（注：这是一个隐含数值，参数3用于调整滑块的速度或者步长）
                string s1 = _Model().GetDecisionPrice_new(index - 1);
                S_Slider(index).GetComponent<ParameterList>().set_para2(s1);

                T_Add(index).GetComponent<ParameterList>().set_para1(_Model().GetDecisionPrice_new(i));
            }


            string s_max = imax.ToString("########0");
            print(v1+"的最大值是:"+ imax.ToString());
            // Maximum first, then the value reset, as in the other setters.
            S_Slider(index).maxValue = imax;
            S_Slider(index).value = 0;
        }
    }

    //设置资金和原材料余额框的显示
    public void SetBalanceFrame(int i)
    {
        // An empty limit shows the money frame with its balance, resets the pending money change
        // to 0 and hides the raw frame. Other limits swap to the raw frame when the panel has one.
        if (DepartmentModel.GetLimit(i).Length == 0)
        {
            DepartmentModel.Resource_moneychange = 0;
            Set_MoneyBalance(i + 1, DB.Get_CodeBalance("1002", ""));

            if (T_MoneyBalanceFrame(i + 1) != null)
            {
                T_MoneyBalanceFrame(i + 1).SetActive(true);
            }

            if (T_RawBalance(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(false);
            }
        }
        else
        {
            if (T_RawBalance(i + 1) != null)
            {
                T_MoneyBalanceFrame(i + 1).SetActive(false);
                T_RawBalanceFrame(i + 1).SetActive(true);
            }
        }
        //隐藏价格的余额框，因为与资金量无关
        string lastdecname = Util.Get_DeptDecName(Util.Get_ActiveDept(), i);
        // Price decisions hide both frames, while make decisions hide money and show raw. The make
        // branches expect a money frame to exist.
        if (lastdecname.Equals("Price1"))
        {
            if (T_MoneyBalanceFrame(i + 1) != null)
            {
                T_MoneyBalanceFrame(i + 1).SetActive(false);
            }

            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(false);
            }
        }
        else if (lastdecname.Equals("Price2"))
        {
            if (T_MoneyBalanceFrame(i + 1) != null)
            {
                T_MoneyBalanceFrame(i + 1).SetActive(false);
            }

            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(false);
            }
        }
        else if (lastdecname.Equals("Price3"))
        {
            if (T_MoneyBalanceFrame(i + 1) != null)
            {
                T_MoneyBalanceFrame(i + 1).SetActive(false);
            }

            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(false);
            }
        }
        else if (lastdecname.Equals("Make1"))
        {
            T_MoneyBalanceFrame(i + 1).SetActive(false);
            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(true);
            }
        }
        else if (lastdecname.Equals("Make2"))
        {
            T_MoneyBalanceFrame(i + 1).SetActive(false);
            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(true);
            }
        }
        else if (lastdecname.Equals("Make3"))
        {
            T_MoneyBalanceFrame(i + 1).SetActive(false);
            if (T_RawBalanceFrame(i + 1) != null)
            {
                T_RawBalanceFrame(i + 1).SetActive(true);
            }
        }
    }

    //已经完成的决策隐藏执行按钮
    public void sethidedec(string decname)
    {
        // The full "Canvas/..." path is used here. The OK button stays active only while
        // DB.havedone returns false for the decision, and the panel must be found, or GetComponent
        // throws.
        GameObject item=GameObject.Find("Canvas/Tab3/right/DecVouch" + Util.Get_IndexFromDec(decname) + "/Button_ok");
        item.GetComponent<Button>().transform.gameObject.SetActive(!DB.havedone(decname));
    }

    //根据gateyear和权限设置决策面板是否开放
    public void HideGateDecision()
    {
        // Locks every decision without authority, then applies gate-year locks per department
        // file. In dept_rd, gate year 1 locks decisions 2 and 3, year 2 locks only 3, and year 3
        // or later locks none.
        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {

            string decframe = string.Format("Tab3/right/DecVouch{0}", Convert.ToString(i + 1));

            if (Menu.Get_Authority(DepartmentModel.GetDecisionCode(i)) == false)
            {

                //通用变化1：交互点击设置为false
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(i + 1) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;

                //通用变化2：禁用描述文字改为红色
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(i + 1) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>暂未开放</color>";

                //通用变化3：隐藏具体的决策面板
                GameObject.Find(decframe).SetActive(false);
            }
        }

        // int.Parse throws if DB.GateYear() is not numeric. The locks below disable buttons and
        // relabel names, but the panels themselves stay active.
        int gateyear = int.Parse(DB.GateYear());
        if (_Model().FileName.Equals("dept_rd.xml"))
        {
            //2年及以后Research2开放
            if (gateyear <= 1)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(2) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(2) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第2年开放</color>";

                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }
            //3年及以后Research3开放
            else if (gateyear <= 2)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }
        }
        else if(_Model().FileName.Equals("dept_mr.xml"))
        {
            if (gateyear <= 1)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(5) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(6) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(5) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第2年开放</color>";
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(6) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }
            else if (gateyear <= 2)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(6) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(6) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }

            

            // In dept_mr the survey OK buttons are refreshed in every year, after the year locks.
            sethidedec("SURVEY1");
            sethidedec("SURVEY2");
        }
        else if (_Model().FileName.Equals("dept_op.xml"))
        {
            if (gateyear <= 1)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(2) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(2) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第2年开放</color>";
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }
            else if (gateyear <= 2)
            {
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/button_decision").GetComponent<Button>().interactable = false;
                GameObject.Find("Tab3/left/Decision" + Convert.ToString(3) + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>第3年开放</color>";
            }
        }

    }
    /// <summary>
    /// 获取开销决策的页面对象
    /// </summary>
    /// <param name="dec"></param>
    /// <returns></returns>
    public static string Spend_objname(string dec)
    {
        // Resolves the OK button's value text for a decision. A non-zero index is stored as the
        // "TabIndex" session value. Find on a UnityEngine object converts to false when null, so a
        // missing object is logged and the path is still returned.
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        string objname = "Tab3/right/DecVouch" + decindex + "/Button_ok/Text_sdvalue";

        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }
    public static string View_objname(string dec)
    {
        // Same pattern for the value text of a decision panel.
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        string objname = "Tab3/right/DecVouch" + decindex + "/Image_blackboard/Label_value/Text_value";
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }
    //获取添加的决策值对象
    public static string Data_objname(string dec)
    {
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        // Builds the pending-change path through Add_objname, so index "0" falls back to
        // DecVouch1.
        string objname = Add_objname(decindex);
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }

    public static string Slider_objname(string dec)
    {
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        string objname = "Tab3/right/DecVouch" + decindex + "/Slider";
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
            // Unlike the other path helpers, this returns null when the slider is not found.
            return null;
        }
        return objname;
    }
    public static string Dec_Vouch(string dec)
    {
        string decindex = Util.Get_DeptDecIndex(dec);

        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        // This path starts with "Canvas/". SetDecFront passes it to Find, so the panel must be
        // active, or SetAsLastSibling throws.
        string objname = "Canvas/Tab3/right/DecVouch" + decindex;
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }
    //获取执行按钮对象Button_ok
    public static string DecExec_objname(string dec)
    {
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        string objname = "Tab3/right/DecVouch" + decindex + "/Button_ok";
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }
    //获取决策指令名的对象
    public static string DecRef_objname(string dec)
    {
        string decindex = Util.Get_DeptDecIndex(dec);
        if (!decindex.Equals("0")) DB.Set_Session("TabIndex", decindex);
        // Path of the left-hand decision button for a decision name.
        string objname = "Tab3/left/Decision" + decindex + "/Image_designframe/button_decision";
        if (!GameObject.Find(objname))
        {
            Debug.Log("报警：" + objname + "对象不存在！");
        }
        return objname;
    }
    //获取 决策滑块里面代表delta的对象
    public static string Add_objname(string index)
    {

        string objname = "Tab3/right/DecVouch" + index + "/Image_blackboard/Label_value/Text_add";
        // Int32.Parse throws on a non-numeric index. Index 0 maps to DecVouch1's Text_add, so
        // unresolved names write to the first panel.
        if (Int32.Parse(index) == 0)
        {
            return "Tab3/right/DecVouch1/Image_blackboard/Label_value/Text_add";
        }
        else
        {
            return objname;
        }
    }
    //自定义输入值
    public void InputPrice(int index)
    {
        // Reads typed text from the panel's InputField. Only Price1, Price2 and Price3 show it and
        // store it in the model's PriceNAdd; any other decision name is ignored.
        InputField inputfield = GameObject.Find(DecVouch_url(index) + "/InputField").GetComponent<InputField>();
        // The typed text goes through DB.StrToFloat and back to a string before Single.Parse
        // formats it, so "1234.6" would be shown as "1,235".
        string v = DB.StrToFloat(inputfield.text).ToString();
        string decname = Util.Get_DecFromIndex(index);
        if (T_Add(index) != null)
        {
            if (decname.Equals("Price1"))
            {
                T_Add(index).GetComponent<Text>().text = Single.Parse(v).ToString("###,###,##0");
                _Model().Price1Add = v;
                print("input Price1:"+v);
            }
            else if (decname.Equals("Price2"))
            {
                T_Add(index).GetComponent<Text>().text = Single.Parse(v).ToString("###,###,##0");
                _Model().Price2Add = v;
            }
            else if (decname.Equals("Price3"))
            {
                T_Add(index).GetComponent<Text>().text = Single.Parse(v).ToString("###,###,##0");
                _Model().Price3Add = v;
            }
        }
    }
}
