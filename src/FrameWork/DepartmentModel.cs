/*
 * Partial view model for the department screens, built on WebView. The Set_ wrappers send a
 * pending "Add" amount or a cost to the server through Set_KeyValue, and the Get_ wrappers ask for
 * values through Get_KeyValue. AfterGetData takes a method name, a key code and the raw JSON
 * reply. Its switch cases match the Method names used by the Get_ wrappers, and it writes the
 * parsed data into properties such as Loan1 or Bankroll, or into DB session keys. The static
 * fields are shared by every instance, so decision state carries across scenes and objects.
 */
using UnityEngine;
using LitJson;
using System;
using UnityEngine.SceneManagement;

public partial class DepartmentModel : WebView
{
    public enum Click_Type { SUBMIT, QUERY };
 
    public static  float steplength = 1.0f;
    /// <summary>
    /// Static, so a single flag is shared by every DepartmentModel instance.
    /// </summary>
    public static  bool isGetDone = false;//标记默认判断是否post完成
    public static  string DecName = "";
	public static string Exec_Method = "";
	public static string Qry_Method = "";
	static public string value = "0";
	public static int DecIndex=1;
	/// <summary>
	/// Starts at 0, so no decision count is known until something sets it.
	/// </summary>
	public static int maxDecision=0;//最单决策的个数
    //公共结构：决策内容
    public struct Decision
    {
        /// <summary>
        /// Every field is a string, including prices, costs and limits, so callers must parse
        /// numbers themselves.
        /// </summary>
        public string id, groupid, code, name, level_now, level_max, time, rate, price, cost, step, max, limit, havespace, usespace;
        public string desc, duty, parameters, competitivepower, opportunity, goodwill, experience;
        public string conditions, conditions_limit1, conditions_limit2, conditions_limit3, conditions_limit4, conditions_limit5;
        public string perlimit_money, perlimit_plant, perlimit_device, perlimit_raw, perlimit_shop, perlimit_staff;
    }
    //公共结构：岛屿实训题目
    public struct TQuestion
    {
        /// <summary>
        /// Question and answer values are held as text too. The two answers each carry a value
        /// string alongside their label.
        /// </summary>
        public string islanduid, questionuid, paperuid, itemno, iseq;
        public string question, answer1, answer1value, answer2, answer2value;
        public string correctanswer, checkedanswer, checkedscole;
    }

    /// <summary>
    /// Both totals are static and start at 0, so they accumulate across instances until something
    /// resets them.
    /// </summary>
    public static float Resource_moneychange=0;//累计的资金变化
    public static float Resource_rawchange=0;//累计的原材料变化
    /// <summary>
    /// Reads the "data" member of the reply and then dispatches on Method. If the reply cannot be
    /// parsed, or has no "data" member, the method logs and returns before any state is touched.
    /// </summary>
    public void AfterGetData(string Method, string KeyCode, string resultdata)
    {
        string strdata = "";
        try
        {
            // The data is re-serialised and every double quote is removed. A string payload such
            // as "1002:500,1211:0" becomes 1002:500,1211:0, ready for the split below.
            strdata = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
			print("解析数据，跟踪...."+Method+"==="+resultdata);
        }
        catch (Exception e)
        {
            print("解析报错报错报错报错报错报错报错报错报错报错报错报错:"+Method+","+KeyCode);
            Console.WriteLine("{0} Exception caught.", e);
            return;
        }
        string strresult = "";
        switch (Method)
        {
            case "Get_GLBalance":
                // Empty data skips the whole update, so Bankroll keeps its previous value.
                if (strdata.Length > 0)
                {
                    string[] arrkeyvalue = strdata.Split(',');
                    for (int i = 0; i < arrkeyvalue.Length; i++)
                    {
                        // Each entry must contain a colon. An entry without one makes
                        // Split(':')[1] throw, and that exception is not caught in this method.
                        // Only the text between the first and second colon is used as the value.
                        string key = arrkeyvalue[i].Split(':')[0];
                        string value = arrkeyvalue[i].Split(':')[1];
                        // The balance is stored before the empty-to-"0" step, so that step only
                        // affects the bankruptcy check below.
                        DB.Set_CodeBalance(key, value);//字典保存
                        if (value.Length == 0)
                            value = "0";
                        if (value.Equals(""))
                            value = "0";
						// Only account 1002 decides DB.bLost. For example, "1002:-5" gives -5 <=
						// 0, so bLost is true, while "1002:500" sets it false. A non-numeric value
						// makes float.Parse throw.
						if (key.Equals("1002"))
						{
							if(float.Parse(value)<=0)//检查是否破产
							{
								DB.bLost=true;
							}else
								DB.bLost=false;
						}
                    }

                    // Bankroll is read back from the session key GL_1002, not from the value
                    // parsed in the loop.
                    Bankroll = DB.Get_Session("GL_1002");
                }
                break;
            case "Get_Resources":
                if (strdata.Length > 0)
                {
                    // Same key:value format as the balance case, but without a bankruptcy check or
                    // a Bankroll update.
                    string[] arrkeyvalue = strdata.Split(',');
                    for (int i = 0; i < arrkeyvalue.Length; i++)
                    {
                        string key = arrkeyvalue[i].Split(':')[0];
                        string value = arrkeyvalue[i].Split(':')[1];
                        DB.Set_ResourceBalance(key, value);

                    }
                }
                break;
            case "Get_Competitive":
                {
                    // This gives the same quote-stripped text as strdata. No "result" check is
                    // made, so a failed reply still overwrites Competitive.
                    Competitive = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");

                }
                break;
            case "Get_Goodwill":
                {
                    Goodwill = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");

                }
                break;
            case "Get_Loan1":
                // A new loan amount clears the pending increment. Only loan 1 also moves its
                // slider back to 0. Loans 2 and 3 reset only their Add value.
                Loan1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");

                //当金额改变时，回到0
                Loan1Add = "0";
                if (DepartmentView.S_Slider(1) != null)
                {
                    DepartmentView.S_Slider(1).value = 0;
                }



                break;
            case "Get_Loan2":
                Loan2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                Loan2Add = "0";

                break;
            case "Get_Loan3":
                Loan3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                Loan3Add = "0";

                break;
            case "Get_Balance":
                // Trim('"') turns the serialised "true" into true. Any other result is only
                // printed, and Bankroll and the session are left as they were.
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    
                    // The 1002 member of the data object is written both to the property and to
                    // the session keys "1002" and "bankroll".
                    Bankroll = JsonMapper.ToObject(resultdata)["data"]["1002"].ToJson().Replace("\"", "").Replace("\"", "");
                    DB.Set_Session("1002", Bankroll);
                    DB.Set_Session("bankroll", Bankroll);
                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_RentPlant":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    // The rent, purchase and device cases all follow the same pattern. On a "true"
                    // result they store the new amount and reset the matching Add value to "0".
                    // Otherwise they only print the result.
                    RentPlant = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    RentPlantAdd = "0";
                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_PurchasePlant":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    PurchasePlant = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    PurchasePlantAdd = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;

            case "Get_PurchaseDevice1":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    PurchaseDevice1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    PurchaseDevice1Add = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_PurchaseDevice2":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    PurchaseDevice2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    PurchaseDevice2Add = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_PurchaseDevice3":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    PurchaseDevice3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    PurchaseDevice3Add = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_RentDevice1":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    RentDevice1 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    RentDevice1Add = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_RentDevice2":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    RentDevice2 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    RentDevice2Add = "0";

                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_RentDevice3":
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    RentDevice3 = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                    RentDevice3Add = "0";
                }
                else
                {
                    print(JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"'));
                }
                break;
            case "Get_Space":
                // Like the loan cases, this has no "result" check.
                Space = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
                break;

            case "Get_DecValues":
                // This empty instance is replaced by the parse below.
                JsonData jd = new JsonData();
                strdata = JsonMapper.ToObject(resultdata)["data"].ToJson();//保留引号：按JSON解析，科目以 GL_xxxx" 查找

                print("decvalues=" + strdata);
                try
                {
                    // Unlike the other cases, strdata here still has its quotes, so it parses back
                    // into an object.
                    jd = JsonMapper.ToObject(strdata);

                    // These keys are required. A missing key makes the indexer throw, and control
                    // jumps to the catch below. Any keys stored earlier in this list stay stored,
                    // and none of the later ones are written.
                    DB.Set_Session("Sales1", jd["Sales1"].ToString());
                    DB.Set_Session("Sales2", jd["Sales2"].ToString());
                    DB.Set_Session("Sales3", jd["Sales3"].ToString());

                    DB.Set_Session("Shop", jd["Shop"].ToString());

                    DB.Set_Session("Shop1", jd["Shop1"].ToString());
                    DB.Set_Session("Shop2", jd["Shop2"].ToString());
                    DB.Set_Session("Shop3", jd["Shop3"].ToString());

                    DB.Set_Session("Make1", jd["Make1"].ToString());
                    DB.Set_Session("Make2", jd["Make2"].ToString());
                    DB.Set_Session("Make3", jd["Make3"].ToString());

                    DB.Set_Session("Price1", jd["Price1"].ToString());
                    DB.Set_Session("Price2", jd["Price2"].ToString());
                    DB.Set_Session("Price3", jd["Price3"].ToString());
                    // Optional keys are detected by an upper-cased substring search. The test is >
                    // 0 because a key can never start at index 0, which is the opening brace. For
                    // example, {"RentPlant":5} finds RENTPLANT at index 2.
                    if (strdata.ToUpper().IndexOf("RentPlant".ToUpper()) > 0)
                    {
                        DB.Set_Session("RentPlant", jd["RentPlant"].ToString());
                    }
					if (strdata.ToUpper().IndexOf("PurchasePlant".ToUpper()) > 0)
                    {
                        DB.Set_Session("PurchasePlant", jd["PurchasePlant"].ToString());
                    }
					if (strdata.ToUpper().IndexOf("Plantquantity".ToUpper()) > 0)
                    {
                        DB.Set_Session("Plantquantity", jd["Plantquantity"].ToString());
                    }
                    if (strdata.ToUpper().IndexOf("Salary".ToUpper()) > 0)
                    {
                        DB.Set_Session("Salary", jd["Salary"].ToString());
                    }
                    if (strdata.ToUpper().IndexOf("Performance".ToUpper()) > 0)
                    {
                        DB.Set_Session("Performance", jd["Performance"].ToString());
                    }

                    //这里得到资产负债表数据
                    if (strdata.ToUpper().IndexOf("GL_1002\"".ToUpper()) > 0)
                    {
                        DB.Set_Session("GL_1002", jd["GL_1002"].ToString());
                    }

                    if (strdata.IndexOf("GL_1131\"") > 0)
                    {
                        DB.Set_Session("GL_1131", jd["GL_1131"].ToString());
                    }
                    // This check has no trailing quote, so any key that starts with GL_1211 also
                    // passes it.
                    if (strdata.IndexOf("GL_1211") > 0)
                    {
                        DB.Set_Session("GL_1211", jd["GL_1211"].ToString());
                    }
                    if (strdata.IndexOf("GL_1243\"") > 0)
                    {
                        DB.Set_Session("GL_1243", jd["GL_1243"].ToString());
                    }
                    if (strdata.IndexOf("GL_1501\"") > 0)
                    {
                        DB.Set_Session("GL_1501", jd["GL_1501"].ToString());
                    }
                    if (strdata.IndexOf("GL_150101\"") > 0)
                    {

                        DB.Set_Session("GL_150101", jd["GL_150101"].ToString());
                    }
                    if (strdata.IndexOf("GL_150102\"") > 0)
                    {
                        DB.Set_Session("GL_150102", jd["GL_150102"].ToString());
                    }
                    if (strdata.IndexOf("GL_2121\"") > 0)
                    {
                        DB.Set_Session("GL_2121", jd["GL_2121"].ToString());
                    }
                    if (strdata.IndexOf("GL_3101\"") > 0)
                    {
                        DB.Set_Session("GL_3101", jd["GL_3101"].ToString());
                    }
                    if (strdata.IndexOf("GL_3131\"") > 0)
                    {
                        DB.Set_Session("GL_3131", jd["GL_3131"].ToString());
                    }
                    if (strdata.IndexOf("GL_4101\"") > 0)
                    {
                        DB.Set_Session("GL_4101", jd["GL_4101"].ToString());
                    }
                    if (strdata.IndexOf("GL_4105\"") > 0)
                    {
						
                        DB.Set_Session("GL_4105", jd["GL_4105"].ToString());
                    }
                    if (strdata.IndexOf("GL_5101\"") > 0)
                    {
                        DB.Set_Session("GL_5101", jd["GL_5101"].ToString());
                    }
                    //以下两个项目是利润表科目
                    if (strdata.IndexOf("GL_5501\"") > 0)
                    {
                        DB.Set_Session("GL_5501", jd["GL_5501"].ToString());
                    }
                    if (strdata.IndexOf("GL_5502\"") > 0)
                    {
                        DB.Set_Session("GL_5502", jd["GL_5502"].ToString());
                    }
                    //再加管理费
                    if (strdata.IndexOf("GL_5503\"") > 0)
                    {
                        DB.Set_Session("GL_5503", jd["GL_5503"].ToString());
                    }
					// These keys, and every key down to "income", are required again. If any one
					// is missing, SaveYearSession below is skipped.
					DB.Set_Session ("Research1", jd["Research1"].ToString());
					DB.Set_Session ("Research2", jd["Research2"].ToString());
					DB.Set_Session ("Research3", jd["Research3"].ToString());
					DB.Set_Session ("Device1quantity", jd["Device1quantity"].ToString());
					DB.Set_Session ("Device2quantity", jd["Device2quantity"].ToString());
					DB.Set_Session ("Device3quantity", jd["Device3quantity"].ToString());
                    // Device amounts go to properties rather than to the session. Unlike the
                    // Get_PurchaseDevice and Get_RentDevice cases, their Add values are not reset
                    // here.
                    PurchaseDevice1 = jd["PurchaseDevice1"].ToString();
                    PurchaseDevice2 = jd["PurchaseDevice2"].ToString();
                    PurchaseDevice3 = jd["PurchaseDevice3"].ToString();
                    RentDevice1 = jd["RentDevice1"].ToString();
                    RentDevice2 = jd["RentDevice2"].ToString();
                    RentDevice3 = jd["RentDevice3"].ToString();
                    DB.Set_Session("cutprice", jd["cutprice"].ToString());
                    DB.Set_Session("DM", jd["DM"].ToString());

                    DB.Set_Session("NewsPaper", jd["NewsPaper"].ToString());
                    DB.Set_Session("TV", jd["TV"].ToString());
                    DB.Set_Session("BUS", jd["BUS"].ToString());

                    DB.Set_Session("Baidu", jd["Baidu"].ToString());
                    DB.Set_Session("Youku", jd["Youku"].ToString());
                    DB.Set_Session("EShop", jd["EShop"].ToString());
                    DB.Set_Session("Taobao", jd["Taobao"].ToString());
                    DB.Set_Session("Agent", jd["Agent"].ToString());
                    //最大机会
                    DB.Set_Session("Opportunity1", jd["maxOpportunity1"].ToString());
                    DB.Set_Session("upt1", jd["maxupt1"].ToString());
                    //新品上市
                    DB.Set_Session("maxsales1", jd["maxsales1"].ToString());
                    //竞价个数
                    DB.Set_Session("bidlistcount", jd["maxbidlistcount"].ToString());
                    //学生高中低
                    DB.Set_Session("userlevel", jd["userlevel"].ToString());
                    //是否有用资金购买收入
                    DB.Set_Session("income", jd["income"].ToString());
					// This is reached only when every required key was found. It saves the session
					// values for the year returned by DB.GateYear().
					DB.SaveYearSession(DB.GateYear());	
                    
					string lastsetclick=DB.Get_Session("LastSetClick");
					if(lastsetclick==null)
						lastsetclick="";
                
				}
				catch (Exception e)
				{
					// Only strdata is logged. Session writes made before the failing key remain in
					// place.
					print("报错报错报错报错报错报错报错报错报错报错报错报错报错报错原因："+strdata);
					Console.WriteLine("{0} Exception caught.", e);
				}
				break;

            default:
                // Every method without its own case lands here, for example Get_Credit, Get_Make1
                // or an answer reply. On a "true" result the quote-stripped data is stored under
                // the lower-cased KeyCode. For example, KeyCode "Make1" with data "30" sets
                // session "make1" to 30. Other results are ignored silently.
                string result = JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"');
                if (JsonMapper.ToObject(resultdata)["result"].ToJson().Trim('"').Equals("true"))
                {
                    DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim('"'));
                }

                break;

        }

    }

    /// <summary>
    /// Each Set_ wrapper sends the pending Add value under a fixed method name and key. Most keys
    /// are lower case, while the Research keys keep a capital R.
    /// </summary>
    public void Set_Loan1()//第一项决策卡 人力资源
    {
        Set_KeyValue(Method: "Set_Loan1", KeyCode: "loan1", KeyValue: Loan1Add);
    }
    public void Set_Loan2()//第一项决策卡 人力资源
    {
        Set_KeyValue(Method: "Set_Loan2", KeyCode: "loan2", KeyValue: Loan2Add);
    }
    public void Set_Loan3()//第一项决策卡 人力资源
    {
        Set_KeyValue(Method: "Set_Loan3", KeyCode: "loan3", KeyValue: Loan3Add);
    }
    public void Set_RentPlant()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_RentPlant", KeyCode: "rentplant", KeyValue: RentPlantAdd);
    }
    public void Set_PurchaseRaw1()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchaseRaw1", KeyCode: "purchaseraw1", KeyValue: PurchaseRaw1Add);
    }
    public void Set_PurchaseRaw2()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchaseRaw2", KeyCode: "purchaseraw2", KeyValue: PurchaseRaw2Add);
    }

    public void Set_PurchasePlant()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchasePlant", KeyCode: "purchaseplant", KeyValue: PurchasePlantAdd);
    }

    public void Set_PurchaseDevice1()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchaseDevice1", KeyCode: "purchasedevice1", KeyValue: PurchaseDevice1Add);
    }
    public void Set_PurchaseDevice2()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchaseDevice2", KeyCode: "purchasedevice2", KeyValue: PurchaseDevice2Add);
    }
    public void Set_PurchaseDevice3()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_PurchaseDevice3", KeyCode: "purchasedevice3", KeyValue: PurchaseDevice3Add);
    }
    public void Set_RentDevice1()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_RentDevice1", KeyCode: "rentdevice1", KeyValue: RentDevice1Add);
    }
    public void Set_RentDevice2()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_RentDevice2", KeyCode: "rentdevice2", KeyValue: RentDevice2Add);
    }
    public void Set_RentDevice3()//第二项决策卡 厂房设备
    {
        Set_KeyValue(Method: "Set_RentDevice3", KeyCode: "rentdevice3", KeyValue: RentDevice3Add);
    }
    public void Set_Make1()//第三项决策卡 投资采购
    {
        Set_KeyValue(Method: "Set_Make1", KeyCode: "make1", KeyValue: Make1Add);
    }
    public void Set_Make2()//第三项决策卡 投资采购
    {
        Set_KeyValue(Method: "Set_Make2", KeyCode: "make2", KeyValue: Make2Add);
    }
    public void Set_Make3()//第三项决策卡 投资采购
    {
        Set_KeyValue(Method: "Set_Make3", KeyCode: "make3", KeyValue: Make3Add);
    }
    public void Set_Shop1()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Shop1", KeyCode: "shop1", KeyValue: Shop1Add);
    }
    public void Set_Shop2()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Shop2", KeyCode: "shop2", KeyValue: Shop2Add);
    }
    public void Set_Shop3()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Shop3", KeyCode: "shop3", KeyValue: Shop3Add);
    }
    public void Set_Research1()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Research1", KeyCode: "Research1", KeyValue: Research1Add);
    }
    public void Set_Research2()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Research2", KeyCode: "Research2", KeyValue: Research2Add);
    }
    public void Set_Research3()//第四项决策卡
    {
        Set_KeyValue(Method: "Set_Research3", KeyCode: "Research3", KeyValue: Research3Add);
    }
    public void Set_Price1()//第五项决策卡
    {

        print("cun jiage:" + Price1Add);
        Set_KeyValue(Method: "Set_Price1", KeyCode: "price1", KeyValue: Price1Add);
    }
    public void Set_Price2()//第五项决策卡
    {
        Set_KeyValue(Method: "Set_Price2", KeyCode: "price2", KeyValue: Price2Add);
    }
    public void Set_Price3()//第五项决策卡
    {
        Set_KeyValue(Method: "Set_Price3", KeyCode: "price3", KeyValue: Price3Add);
    }
    public void Set_Advert()//第五项决策卡
    {
        Set_KeyValue(Method: "Set_Advert", KeyCode: "advert", KeyValue: AdvertAdd);
    }
    public void Set_Performance()
    {
        Set_KeyValue(Method: "Set_Performance", KeyCode: "performance", KeyValue: PerformanceAdd);
    }
    public void Set_Salary()
    {
        Set_KeyValue(Method: "Set_Salary", KeyCode: "salary", KeyValue: SalaryAdd);
    }
    /// <summary>
    /// The survey wrappers send the cost of decision 0, 1 or 2 from GetDecisionCost rather than an
    /// Add value.
    /// </summary>
    public void Set_Survey1()
    {
        string cost = GetDecisionCost(0);
        Set_KeyValue(Method: "Set_Survey1", KeyCode: "survey1", KeyValue: cost);
    }
    public void Set_Survey2()
    {
        string cost = GetDecisionCost(1);
        Set_KeyValue(Method: "Set_Survey2", KeyCode: "survey2", KeyValue: cost);
    }
    public void Set_Survey3()
    {
        string cost = GetDecisionCost(2);
        Set_KeyValue(Method: "Set_Survey3", KeyCode: "survey3", KeyValue: cost);
    }

    //回答问题（共用）
    public void Set_AnswerValue(string questionuid, string answerunumber)
    {
        print("questionuid=" + questionuid);
        // Answers go out as method "Set_Answer" with key "Answer" and carry the question uid as
        // well.
        Set_QuestionValue(Method: "Set_Answer", KeyCode: "Answer", questionuid: questionuid, KeyValue: answerunumber);
    }

    //回答问题【是】
    public void Set_Answer1Value()
    {

        // The uid is taken from the session key QuestionUid. That key must be set for the current
        // question before either answer button is used.
        string questionuid = DB.Get_Session("QuestionUid");
        print("问题uid：" + questionuid + "被回答-是");
        // "1" stands for the yes answer and "2" for the no answer.
        Set_AnswerValue(questionuid: questionuid, answerunumber: "1");
    }
    //回答问题【否】
    public void Set_Answer2Value()
    {

        string questionuid = DB.Get_Session("QuestionUid");
        print("问题uid：" + questionuid + "被回答-否");
        Set_AnswerValue(questionuid: questionuid, answerunumber: "2");
    }


    public void Get_Loan1()
    {
        // The Get_ wrappers pass the KeyCode in mixed case. Those without a named case in
        // AfterGetData are saved under the lower-cased KeyCode, such as "credit" for Get_Credit.
        Get_KeyValue(Method: "Get_Loan1", KeyCode: "Loan1");
    }
    public void Get_Loan2()
    {
        Get_KeyValue(Method: "Get_Loan2", KeyCode: "Loan2");
    }
    public void Get_Loan3()
    {
        Get_KeyValue(Method: "Get_Loan3", KeyCode: "Loan3");
    }
    public void Get_Credit()
    {
        print("重新计算信用额度");
        Get_KeyValue(Method: "Get_Credit", KeyCode: "Credit");
    }
    public void Get_Credit1()
    {
        Get_KeyValue(Method: "Get_Credit1", KeyCode: "Credit1");
    }
    public void Get_Credit2()
    {
        Get_KeyValue(Method: "Get_Credit2", KeyCode: "Credit2");
    }
    public void Get_Credit3()
    {
        Get_KeyValue(Method: "Get_Credit3", KeyCode: "Credit3");
    }
    public void Get_CloseYear()
    {
        Get_KeyValue(Method: "Get_CloseYear", KeyCode: "CloseYear");
    }
    public void Get_RentPlant()
    {
        Get_KeyValue(Method: "Get_RentPlant", KeyCode: "RentPlant");
    }
    public void Get_PurchasePlant()
    {
        Get_KeyValue(Method: "Get_PurchasePlant", KeyCode: "PurchasePlant");
    }
    public void Get_PurchaseDevice1()
    {
        Get_KeyValue(Method: "Get_PurchaseDevice1", KeyCode: "PurchaseDevice1");
    }
    public void Get_PurchaseDevice2()
    {
        Get_KeyValue(Method: "Get_PurchaseDevice2", KeyCode: "PurchaseDevice2");
    }
    public void Get_PurchaseDevice3()
    {
        Get_KeyValue(Method: "Get_PurchaseDevice3", KeyCode: "PurchaseDevice3");
    }
    public void Get_RentDevice1()
    {
        Get_KeyValue(Method: "Get_RentDevice1", KeyCode: "RentDevice1");
    }
    public void Get_RentDevice2()
    {
        Get_KeyValue(Method: "Get_RentDevice2", KeyCode: "RentDevice2");
    }
    public void Get_RentDevice3()
    {
        Get_KeyValue(Method: "Get_RentDevice3", KeyCode: "RentDevice3");
    }
    public void Get_PurchaseRaw1()
    {
        Get_KeyValue(Method: "Get_PurchaseRaw1", KeyCode: "PurchaseRaw1");
    }
    public void Get_PurchaseRaw2()
    {
        Get_KeyValue(Method: "Get_PurchaseRaw2", KeyCode: "PurchaseRaw2");
    }

    public void Get_Make1()
    {
        Get_KeyValue(Method: "Get_Make1", KeyCode: "Make1");
    }
    public void Get_Raw()
    {
        Get_KeyValue(Method: "Get_Raw", KeyCode: "Raw");
    }




    //获取设备决策 并保存在session中
    public void Get_Device1()
    {

        Get_KeyValue(Method: "Get_Device1", KeyCode: "Device1");
    }
    public void Get_Device2()
    {

        Get_KeyValue(Method: "Get_Device2", KeyCode: "Device2");
    }
    public void Get_Device3()
    {

        Get_KeyValue(Method: "Get_Device3", KeyCode: "Device3");
    }

    public void Get_DeviceCapacity1()
    {
        print("计算设备1的产能");
        Get_KeyValue(Method: "Get_DeviceCapacity1", KeyCode: "DeviceCapacity1");
    }
    public void Get_DeviceCapacity2()
    {

        Get_KeyValue(Method: "Get_DeviceCapacity2", KeyCode: "DeviceCapacity2");
    }
    public void Get_DeviceCapacity3()
    {

        Get_KeyValue(Method: "Get_DeviceCapacity3", KeyCode: "DeviceCapacity3");
    }
    public void Get_Make2()
    {

        Get_KeyValue(Method: "Get_Make2", KeyCode: "Make2");
    }
    public void Get_Make3()
    {

        Get_KeyValue(Method: "Get_Make3", KeyCode: "Make3");
    }
    public void Get_Shop1()
    {

        Get_KeyValue(Method: "Get_Shop1", KeyCode: "Shop1");
    }
    public void Get_Shop2()
    {

        Get_KeyValue(Method: "Get_Shop2", KeyCode: "Shop2");
    }
    public void Get_Shop3()
    {

        Get_KeyValue(Method: "Get_Shop3", KeyCode: "Shop3");
    }
    public void Get_Price1()
    {

        Get_KeyValue(Method: "Get_Price1", KeyCode: "Price1");
    }
    public void Get_Price2()
    {

        Get_KeyValue(Method: "Get_Price2", KeyCode: "Price2");
    }
    public void Get_Price3()
    {

        Get_KeyValue(Method: "Get_Price3", KeyCode: "Price3");
    }

    public void Get_Survey1()
    {

        Get_KeyValue(Method: "Get_Survey1", KeyCode: "Survey1");
    }
    public void Get_Survey2()
    {

        Get_KeyValue(Method: "Get_Survey2", KeyCode: "Survey2");
    }

    public void Get_Advert()
    {

        Get_KeyValue(Method: "Get_Advert", KeyCode: "Advert");
    }
    public void Get_Research1()
    {
        Get_KeyValue(Method: "Get_Research1", KeyCode: "Research1");
    }
    public void Get_Research2()
    {
        Get_KeyValue(Method: "Get_Research2", KeyCode: "Research2");
    }
    public void Get_Research3()
    {
        Get_KeyValue(Method: "Get_Research3", KeyCode: "Research3");
    }
    public void Get_Performance()
    {
        Get_KeyValue(Method: "Get_Performance", KeyCode: "Performance");
    }
    public void Get_Salary()
    {
        Get_KeyValue(Method: "Get_Salary", KeyCode: "Salary");
    }
    public void Get_Note()
    {
        Get_KeyValue(Method: "Get_Note", KeyCode: "Note");
    }

    public void Get_MarketInformation()
    {
        Get_KeyValue(Method: "Get_MarketInformation", KeyCode: "MarketInformation");
    }

    public void Get_GLBalance()
    {
        // The account codes go in one comma-separated KeyCode. The reply is parsed by the
        // Get_GLBalance case as code:value pairs.
        Get_KeyValue(Method: "Get_GLBalance", KeyCode: "1002,1211,1501,2121,3101,3131,4105,5101,5501,5502");
    }

    public void Get_Resources()
    {
        Get_KeyValue(Method: "Get_Resources", KeyCode: "Resources");
    }


    public void Get_Space()
    {
        Get_KeyValue(Method: "Get_Space", KeyCode: "Space");
    }
    public void Get_SpaceNet()
    {
        Get_KeyValue(Method: "Get_SpaceNet", KeyCode: "SpaceNet");
    }

    //当前部门 和场景名称的对应表，应该采用映射机制实现，不应该采用数组机制实现
    /*
     *部门缩写：
     *HR - 人力资源
     *GM 总经理
     *MR 市场
     *OP 运营
     *RD 研技
     *FN 财务
     *4P 销售管理（区域与岛屿分配）
     */
    public static void Set_ActiveDept(string filename)
    {
        // Maps a department file name to its code and stores it in the session key "deptname". For
        // example, "dept_fn.xml" gives FN. Any unknown name falls back to GM and logs a warning.
        string str = "";
        switch (filename)
        {
            case "dept_gm.xml": str = "GM"; break;
            case "dept_hr.xml": str = "HR"; break;
            case "dept_fn.xml": str = "FN"; break;
            case "dept_mr.xml": str = "MR"; break;
            case "dept_rd.xml": str = "RD"; break;
            case "dept_op.xml": str = "OP"; break;
            case "dept_4p.xml": str = "4P"; break;
            default:
                str = "GM";
                Debug.Log("报警：部门 对象不存在！");
                break;
        }
        Debug.Log("切换到新部门：" + str);
        DB.Set_Session("deptname", str);
    }

   
    public void downloadisland(string islandlist)
    {
        // Entries are separated by '|', and the first comma field of each entry is used as the
        // uid. For example, "g1,a|g2,b" sends two requests, with uid g1 and then g2. An empty list
        // still sends one request with an empty uid.
        string[] islands = islandlist.Split('|');
        for (int i = 0; i < islands.Length; i++)
        {
            string group = islands[i].Split(',')[0];
            Get_IslandValue(Method: "Get_QuestionBatchList", KeyCode: "QuestionBatchList", uid: group);

        }
    }
  
	// 全局刷新一次视图数据
    public void Get_Balance()
    {
       
        // Sends four requests in this order. Their replies set Bankroll, the resource balances,
        // Space and the session value for SpaceNet.
        Get_GLBalance();
        Get_Resources();
        Get_Space();
        Get_SpaceNet();
    }

    public static string Get_DefaultFirstDecname()
    {
        // Returns the name at index 0 in the decision list of the active department.
        return Util.Get_DeptDecName(Util.Get_ActiveDept(), 0);
    }

    /// <summary>
    /// Amounts are held as strings, and every loan value starts at "0".
    /// </summary>
    private string loan1pre = "0";
    private string loan2pre = "0";
    private string loan3pre = "0";//短期贷款
    private string loan1add = "0";
    private string loan2add = "0";
    private string loan3add = "0";

    private string deccost = "0";
    private string loan1new = "0";
    private string loan2new = "0";
    private string loan3new = "0";

    private string loan1 = "0";
    private string loan2 = "0";
    private string loan3 = "0";
    /// <summary>
    /// Both totals start at 1000000, and the total credit line starts at 1500000.
    /// </summary>
    private string bankroll = "1000000";//总资金
    private string funds = "1000000";//可用资金

    private string creditgross = "1500000";//授信总额度
    private string creditused = "0";//已经被占用的信用额度
    private string creditusing = "0";//当前决策占用的信用额
    private string creditnet = "1000000";//上期信用额度- 已经被占用的信用额度+新决策占用的信用额-当前决策占用的信用额


}
