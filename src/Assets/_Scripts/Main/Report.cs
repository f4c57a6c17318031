/*
 * Shows one of four per-year accounting reports on a Unity canvas, chosen by the text of the
 * Canvas/Report/Text_title label: a balance sheet, an income statement, a cash journal table or a
 * decision log table. Each Refresh_ method first draws any copy cached in DB session storage under
 * a "<kind>@<year>" key, then sends a request through WebPage. Parse_report takes the JSON "data"
 * field from the reply, caches it and hands it to the matching SetView_ method. The two statement
 * views store "code:amount" pairs through DB and compute subtotals from them, while the two list
 * views build table rows from Row3.
 */
using System;
using LitJson;

using UnityEngine;
using UnityEngine.UI;
 

using ZXing;
using ZXing.QrCode;

/// <summary>
/// Row3 and Table are assigned from outside the class, for example in the Inspector. All other UI
/// is reached by fixed paths under Canvas, so renaming a scene object makes the matching Find
/// return null and the next line throw.
/// </summary>
public class Report : WebView 
{      //决策记录的表格行tr

	/// <summary>
	/// Template for one table row; SetTable clones it per entry and expects children named Cell1,
	/// Cell2 and Cell3 that carry Text components.
	/// </summary>
	public GameObject Row3;
	/// <summary>
	/// Parent of the generated rows; SetTable keeps its first child and destroys the rest before
	/// each rebuild.
	/// </summary>
	public GameObject Table;//tbody


	/// <summary>
	/// The balance-sheet labels below are looked up by path on every SetView_GLBalance call rather
	/// than found once.
	/// </summary>
	private GameObject ReportItem_1002;//现金
    private GameObject ReportItem_2121;// 暂借款 
    private GameObject ReportItem_3101;// 股本
    private GameObject ReportItem_3131;// 利润

    private GameObject ReportItem_1131;// 应收帐款
    private GameObject ReportItem_1211;// 存货 
    private GameObject ReportItem_1243;// 应收代理费

    private GameObject ReportItem_150101;// 机器设备
    private GameObject ReportItem_150102;// 厂房

    private GameObject ReportItem_flowassests;// 流动资产小计
    private GameObject ReportItem_fixassests;// 固定资产小计
    private GameObject ReportItem_sum1;// 资产总计

    private GameObject ReportItem_debt;// 负债
    private GameObject ReportItem_capital;// 权益

    private GameObject ReportItem_sum2;//负债和权益合计


	//损益表
    private GameObject ReportText_4101;//sales 销售
    /// <summary>
    /// Income-statement labels, also looked up again on each SetView_GLChange call.
    /// </summary>
    private GameObject ReportText_4105;//punish 罚款
    private GameObject ReportText_5101;//gpm 毛利

    private GameObject ReportText_5301;//loan_interest 长贷利息
    private GameObject ReportText_5501;//maintenance 维护费
    private GameObject ReportText_5502;//depr_amt 设备折旧

    private GameObject ReportText_5503;//loss_amt 设备净损失
    private GameObject ReportText_5601;//tax_amt 所得税
    //计算结果
    private GameObject ReportText_sum1;// sales-gmp
    private GameObject ReportText_sum2;// sales-gmp-punish-maintenance-depr_amt-loss_amt
    private GameObject ReportText_sum3;// sales-gmp-punish-maintenance-depr_amt-loss_amt+loan_interest-tax_amt

    /// <summary>
    /// Report title, read once in Start. Refresh_ChangeYear compares against it, so Start must run
    /// before that method is called or the comparison throws on null.
    /// </summary>
    private string title;
    /// <summary>
    /// Currently selected year as a string, e.g. "3". Request callbacks compare their own year with
    /// it and ignore the reply if the two differ, and Parse_report uses it in the cache key.
    /// </summary>
    private string iyear;
    private bool isPostback;


	/// <summary>
	/// First load: clears the list text, picks the starting year, highlights its toggle, then
	/// dispatches on the title.
	/// </summary>
	void Start()
    {
        //********************************************************
        if (GameObject.Find("Canvas/Report/Text_List") != null)
        {
            // Text_List may sit directly under Report or inside a scroll view, so both paths are
            // tried, and either may be absent.
            GameObject.Find("Canvas/Report/Text_List").GetComponent<Text>().text = "";
        }
        if (GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_List") != null)
        {
            GameObject.Find("Canvas/Report/Scroll View/Viewport/Content/Text_List").GetComponent<Text>().text = "";
        }
 

        //填充年份：变卡。。。要加载账套文件，万恶的查询系统，还是先整进存储吧。
        iyear=DB.GateYear();
        // A year of "7" is mapped to "6"; there are six year toggles below.
        if(iyear.Equals("7")) {  iyear ="6";   }

        // Unity UI draws later siblings on top, so moving every Button0 to the last sibling brings
        // all six toggles' Button0 to the front.
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle1/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle2/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle3/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle4/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle5/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle6/Button0").transform.SetAsLastSibling();
 		// The chosen year's Button1 is then moved last so it draws over that toggle's Button0; for
 		// iyear "3" this is ButtonToggle3/Button1. A year with no matching toggle makes Find
 		// return null and SetAsLastSibling throw.
 		String tname="Canvas/ButtonToggleList/ButtonToggle"+iyear+"/Button1";
        GameObject.Find(tname).transform.SetAsLastSibling();

        
        isPostback=false;
		title= GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;      



		// Titles must match the label text exactly; any other title loads nothing.
		if(title.Equals("资产负债表")){	
            Refresh_GLBalance(iyear);
		}
        else if(title.Equals("损益表")){
            Refresh_GLChange(iyear);
		}

        else if(title.Equals("资金流水账")){
            Refresh_BankJournal(iyear);
		}
		else if(title.Equals("决策记录")){
            Refresh_Declog(iyear);
		}
		
		
 	}
    /// <summary>
    /// Called with a toggle index such as "4". It repeats the highlighting from Start for that
    /// index, then reloads the current report, using the index as the year string.
    /// </summary>
    public   void ChangButtonToggle(string index)
	{
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle1/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle2/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle3/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle4/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle5/Button0").transform.SetAsLastSibling();
        GameObject.Find("Canvas/ButtonToggleList/ButtonToggle6/Button0").transform.SetAsLastSibling();
 		String tname="Canvas/ButtonToggleList/ButtonToggle"+index+"/Button1";
        GameObject.Find(tname).transform.SetAsLastSibling();
        Refresh_ChangeYear(index);
 	}

    void Update()
    {
    }



    /// <summary>
    /// Sets iyear before any request, so replies still pending for the previous year are dropped by
    /// their callbacks. For the income statement, Msg_Alert is set here before the request, and
    /// SetView_GLChange sets it again when data arrives.
    /// </summary>
    public void Refresh_ChangeYear(string year)//year是字符串
    {
		iyear=year; 
		if(title.Equals("资产负债表")){	
			Refresh_GLBalance(year);
		}
		else if(title.Equals("损益表")){
		 
			// Example: if DB.GateYear() returns "4", years 4 and later show the alert and years 1
			// to 3 hide it. Both strings must parse as integers or Int32.Parse throws.
			if(Int32.Parse(year) >= Int32.Parse(DB.GateYear())) { 
				GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(true);
            }			
			else{
				GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(false);
            }			
			Refresh_GLChange(year);
		}
		else if(title.Equals("资金流水账")){
			Refresh_BankJournal(year);
    	}
		else if(title.Equals("决策记录")){
			Refresh_Declog(year);
		}
	}
    /// <summary>
    /// Dropdown values are zero-based, so option 0 requests year "1" and option 2 requests year
    /// "3".
    /// </summary>
    public void Refresh_Log()//下拉选择决策年度，时不带值太麻烦了，直接计算
    {
        print(" 决策记录");
    	Dropdown choise = GameObject.Find("Canvas/Report/Dropdown").GetComponent<Dropdown>();//下拉列表
 		string tyear= (choise.value+1).ToString();
 		iyear = tyear;
 		Refresh_Declog(tyear);
	}

	//***************************************************
	public void Refresh_Declog(string year){

		// The cached copy is drawn at once so the table is not empty while the request runs; the
		// reply redraws it.
		string response = DB.Get_Session("DecLog@"+year);
			if (response != null)
				if (response.Length > 0) {
		            SetView_DecLog(response);
		        }
		//发送请求，http请求？
		WebPage.form_parameters.Clear();
		WebPage.form_parameters.Add("gameuid",DB.gameuid());
		WebPage.form_parameters.Add("useruid", DB.useruid());
		WebPage.form_parameters.Add("iyear", year);
		WebPage.form_parameters.Add("token", DB.GateToken());
		// The callback captures year; if iyear has changed by the time the reply arrives, nothing
		// is cached or drawn.
		WebPage.AjaxGetData("Get_DecLog", WebPage.form_parameters, delegate (string m, string r) { if (year.Equals(iyear)) Parse_report(m, r); });//回复到时已换了年份，就不按新年份存、不显示
	}	
	/// <summary>
	/// Same cache-then-request sequence as Refresh_Declog, for the cash journal under the
	/// "BankJournal@" session key.
	/// </summary>
	public void Refresh_BankJournal(string year){

        string response = DB.Get_Session("BankJournal@" + year);
        if (response != null)
             if (response.Length > 0) {
                  SetView_BankJournal(response);
                 }
        //发送请求，http请求？
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", year);
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData("Get_BankJournal", WebPage.form_parameters, delegate (string m, string r) { if (year.Equals(iyear)) Parse_report(m, r); });//回复到时已换了年份，就不按新年份存、不显示
    }



 


    /// <summary>
    /// Shows the cached balance-sheet pairs, then asks the server for the balances of the accounts
    /// listed in codes.
    /// </summary>
    public void Refresh_GLBalance(string year){

              print(" 刷新科目余额");

		//优先读取Session
                string response = DB.Get_Session("GLBalance@"+year);
                if (response != null)
                         if (response.Length > 0) {
                              SetView_GLBalance(response);
                         }
         //发送请求，http请求？
         		string codes= "1002,1131,1211,1243,150101,150102,2121,3101,3131,4105,5101,5501,5502";//操作员余额表，关注的科目清单，
                // The shared parameter list is cleared before it is filled, so keys from an
                // earlier request do not travel with this one.
                WebPage.form_parameters.Clear();
                WebPage.form_parameters.Add("gameuid",DB.gameuid());
                WebPage.form_parameters.Add("useruid", DB.useruid());
                WebPage.form_parameters.Add("iyear", year);
                WebPage.form_parameters.Add("token", DB.GateToken());
                // key carries the comma-separated account list; the reply is read as "code:amount"
                // pairs, which SetView_GLBalance splits.
                WebPage.form_parameters.Add("key",codes);
                WebPage.AjaxGetData("Get_GLBalance", WebPage.form_parameters, delegate (string m, string r) { if (year.Equals(iyear)) Parse_report(m, r); });//回复到时已换了年份，就不按新年份存、不显示
	}
 
	//*************************************************************************	
    public void Refresh_GLChange(string year){
 		//优先读取Session
        string response = DB.Get_Session("GLChange@"+year);
        if (response != null)
            if (response.Length > 0) {
                SetView_GLChange(response);
            }

		 print(" 刷新损益表");
       //发送请求，http请求？
        string codes= "4101,4105,5101,5301,5501,5502,5503,5601";//操作员统计发生额
		WebPage.form_parameters.Clear();
		WebPage.form_parameters.Add("gameuid",DB.gameuid());
		WebPage.form_parameters.Add("useruid", DB.useruid());
		WebPage.form_parameters.Add("iyear", year);
		WebPage.form_parameters.Add("token", DB.GateToken());
		// Same request shape as Refresh_GLBalance, but with the income-statement accounts, which
		// are read back through Get_CodeChange.
		WebPage.form_parameters.Add("key",codes);
		WebPage.AjaxGetData("Get_GLChange", WebPage.form_parameters, delegate (string m, string r) { if (year.Equals(iyear)) Parse_report(m, r); });//回复到时已换了年份，就不按新年份存、不显示
	}

	
	/// <summary>
	/// Callback for every request above, branching on the method name. Each branch goes on only
	/// when the raw text contains "data". If the text also contains "code" and that field equals
	/// "1", the message is printed and nothing is cached or drawn. Otherwise the data field is
	/// stored under "&lt;kind&gt;@" plus iyear and passed to the view. Method names other than
	/// these four are ignored.
	/// </summary>
	public void Parse_report(string Method, string resultdata) {
	
		if (Method.Equals("Get_BankJournal" )){//post回调
			JsonData resultjson= JsonMapper.ToObject(resultdata);//解析json
			// These are plain substring tests on the raw reply, so "data" appearing anywhere in
			// the text passes the check.
			if(!resultdata.Contains("data")){
				print("resultdata="+resultdata);
			}else{
				if (resultdata.Contains("code")) {
		            if (resultjson["code"].ToString().Equals("1")){         
		              print( "message="+resultjson["message"].ToString());
		              return; 
		            }else{}
		        }	
				
				string value= resultjson["data"].ToString();
                // iyear equals the request's year here, because the callback only calls in when
                // the two match.
                DB.Set_Session("BankJournal@" + iyear, value);
                SetView_BankJournal(value);

		    	}
		}
		else if (Method.Equals("Get_DecLog" )){//post回调
			JsonData resultjson= JsonMapper.ToObject(resultdata);//解析json
			if(!resultdata.Contains("data")){
				print("resultdata="+resultdata);
			}else{
				if (resultdata.Contains("code")) {
		            if (resultjson["code"].ToString().Equals("1")){         
		              print( "message="+resultjson["message"].ToString());
		              return; 
		            }else{}
		        }	
				
				string value= resultjson["data"].ToString();
		        DB.Set_Session("Declog@" + iyear, value);
                SetView_DecLog(value);

		    	}
		}

		else if (Method.Equals("Get_GLBalance" )){//post回调
            print(iyear.ToString() + "年的资金余额:=" + resultdata);
			JsonData resultjson= JsonMapper.ToObject(resultdata);//解析json
			if(!resultdata.Contains("data")){
				print("resultdata="+resultdata);
			}else{
				if (resultdata.Contains("code")) {
		            if (resultjson["code"].ToString().Equals("1")){         
		              print( "message="+resultjson["message"].ToString());
		              return; 
		            }else{}
		        }	
				
				string value= resultjson["data"].ToString();
		         DB.Set_Session("GLBalance@" + iyear, value);
                SetView_GLBalance(value);

		    	}
		}
 
		else if (Method.Equals("Get_GLChange" )){//post回调
			JsonData resultjson= JsonMapper.ToObject(resultdata);//解析json
			if(!resultdata.Contains("data")){
				print("resultdata="+resultdata);
			}else{
				if (resultdata.Contains("code")) {
		            if (resultjson["code"].ToString().Equals("1")){         
		              print( "message="+resultjson["message"].ToString());
		              return; 
		            }else{}
		        }	
				
				string value= resultjson["data"].ToString();
		         DB.Set_Session("GLChange@" + iyear, value);
                SetView_GLChange(value);
	    		}
		}
 
	}



	/// <summary>
	/// Draws the cash journal only while the title still names it, since a cached or late reply can
	/// arrive after the panel has switched report. The table is filled through the Report component
	/// on the Canvas object, not necessarily this instance.
	/// </summary>
	public void SetView_BankJournal(string value)
    {//决策记录:
        string title = "";
        if (GameObject.Find("Canvas/Report/Text_title") != null)
        {
            title = GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text;
        }
        if (title.Equals("资金流水账"))
        {
            print("i am who?:" + name);
            print("资金流水账数据：" + value);
            GameObject.Find("Canvas").GetComponent<Report>().SetTable(value);
        }
    }

    /// <summary>
    /// Stores each "code:amount" pair as an account change through DB.Set_CodeChange, then fills
    /// the income-statement labels from that store.
    /// </summary>
    public void SetView_GLChange(string value)
    {
        print("存储科目发生额:" + value);
        // A value with no comma, or whose first comma is at index 0, returns before anything is
        // stored. So a reply holding one pair like "4101:500" is ignored, while "4101:500,4105:20"
        // stores two entries. An entry without a colon throws on index 1.
        if (value.IndexOf(",") <= 0)  return;
        string[] liste = (value).Split(',');// 
        for (int i = 0; i < liste.Length; i++)
        {
            string _code = liste[i].Split(':')[0];
            string _balance = liste[i].Split(':')[1];
            DB.Set_CodeChange(_code, _balance);
        }

        ReportText_4101 = GameObject.Find("Canvas/Report/Right_text/Text_4101");
        ReportText_4105 = GameObject.Find("Canvas/Report/Right_text/Text_4105");
        ReportText_5101 = GameObject.Find("Canvas/Report/Right_text/Text_5101");
        ReportText_5301 = GameObject.Find("Canvas/Report/Right_text/Text_5301");
        ReportText_5501 = GameObject.Find("Canvas/Report/Right_text/Text_5501");
        ReportText_5502 = GameObject.Find("Canvas/Report/Right_text/Text_5502");
        ReportText_5503 = GameObject.Find("Canvas/Report/Right_text/Text_5503");
        ReportText_5601 = GameObject.Find("Canvas/Report/Right_text/Text_5601");
        ReportText_sum1 = GameObject.Find("Canvas/Report/Right_text/Text_sum1");
        ReportText_sum2 = GameObject.Find("Canvas/Report/Right_text/Text_sum2");
        ReportText_sum3 = GameObject.Find("Canvas/Report/Right_text/Text_sum3");
        //本年决策未完成，不显示本年损益
        if (Int32.Parse(iyear) >= Int32.Parse(DB.GateYear()) && (Int32.Parse(DB.Get_CodeBalance("1002", "0")) > 0))
            {
                // Reached when the shown year is the current year or later and the cash balance,
                // account 1002 read with the "0" argument, parses as a positive integer. Every
                // label then shows 0.00.
                GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(true);
                ReportText_4101.GetComponent<Text>().text = "0.00";
                ReportText_4105.GetComponent<Text>().text = "0.00";
                ReportText_5101.GetComponent<Text>().text = "0.00";
                ReportText_5301.GetComponent<Text>().text = "0.00";
                ReportText_5501.GetComponent<Text>().text = "0.00";
                ReportText_5502.GetComponent<Text>().text = "0.00";
                ReportText_5503.GetComponent<Text>().text = "0.00";
                ReportText_5601.GetComponent<Text>().text = "0.00";
                ReportText_sum1.GetComponent<Text>().text = "0.00";
                ReportText_sum2.GetComponent<Text>().text = "0.00";
                ReportText_sum3.GetComponent<Text>().text = "0.00";
            }
            else
            {
                // Past years, or a cash balance of zero or less: labels show the stored changes as
                // returned by Get_CodeChange with "W".
                GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(false);
                string tsales = DB.Get_CodeChange("4101", "W");
                string tpunish = DB.Get_CodeChange("4105", "W");
                string tgpm = DB.Get_CodeChange("5101", "W");
                string tloan_interest = DB.Get_CodeChange("5301", "W");
                string tdepr_amt = DB.Get_CodeChange("5501", "W");
                string tmaintenance = DB.Get_CodeChange("5502", "W");
                string tloss_amt = DB.Get_CodeChange("5503", "W");
                string ttax_amt = DB.Get_CodeChange("5601", "W");
                ReportText_4101.GetComponent<Text>().text = tsales;//Sales 销售
                ReportText_4105.GetComponent<Text>().text = tpunish;//Punish 产能罚款
                ReportText_5101.GetComponent<Text>().text = tgpm;//GPM 毛利
                ReportText_5301.GetComponent<Text>().text = tloan_interest;// Loan_Interest 长贷利息
                ReportText_5501.GetComponent<Text>().text = tdepr_amt;//depr_amt 设备折旧
                ReportText_5502.GetComponent<Text>().text = tmaintenance;//Maintenance 维护费
                ReportText_5503.GetComponent<Text>().text = tloss_amt;//loss_amt 设备净损失
                ReportText_5601.GetComponent<Text>().text = ttax_amt;//tax_amt :所得税
                // Subtotals are recomputed from the store as floats and formatted with at least
                // one integer digit and two decimals. Example: 5101 = 1000 and 4101 = 400 give
                // sum1 = 600.00.
                ReportText_sum1.GetComponent<Text>().text = (float.Parse(DB.Get_CodeChange("5101", "W")) - float.Parse(DB.Get_CodeChange("4101", "W"))).ToString("############0.00");//销售-毛利
                // sum2 subtracts 4105, 5501, 5502 and 5503 from that difference; with 10, 20, 30
                // and 0 it becomes 540.00.
                ReportText_sum2.GetComponent<Text>().text = (float.Parse(DB.Get_CodeChange("5101", "W"))
                                                        - float.Parse(DB.Get_CodeChange("4101", "W"))
                                                        - float.Parse(DB.Get_CodeChange("4105", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5501", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5502", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5503", "W"))).ToString("############0.00");
                // sum3 adds 5301 and subtracts 5601; with 15 and 50, 540 becomes 505.00. Any
                // stored value that float.Parse rejects throws here and leaves the later labels
                // unchanged.
                ReportText_sum3.GetComponent<Text>().text = (float.Parse(DB.Get_CodeChange("5101", "W"))
                                                        - float.Parse(DB.Get_CodeChange("4101", "W"))
                                                        - float.Parse(DB.Get_CodeChange("4105", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5501", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5502", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5503", "W"))
                                                        + float.Parse(DB.Get_CodeChange("5301", "W"))
                                                        - float.Parse(DB.Get_CodeChange("5601", "W"))).ToString("############0.00");
            }

        
		
	}
	/// <summary>
	/// Stores "code:amount" pairs as balances through DB.Set_CodeBalance, with the same comma and
	/// colon rules as SetView_GLChange, then fills the balance sheet.
	/// </summary>
	public void SetView_GLBalance(string value){//操作员资产负债表数据
 
      if (value.IndexOf(",") <= 0)  return ;
	  string[] liste = (value).Split(',');// 
      for (int i=0;i<liste.Length;i++){
        string _code=liste[i].Split(':')[0];
        string _balance=liste[i].Split(':')[1];
        DB.Set_CodeBalance(_code,_balance);
      }     
     
        ReportItem_1002 = GameObject.Find("Canvas/Report/Text_1002");
        ReportItem_2121 = GameObject.Find("Canvas/Report/Text_2121");
        ReportItem_3101 = GameObject.Find("Canvas/Report/Text_3101");
        ReportItem_3131 = GameObject.Find("Canvas/Report/Text_3131");

        ReportItem_1131 = GameObject.Find("Canvas/Report/Text_1131");
        ReportItem_1211 = GameObject.Find("Canvas/Report/Text_1211");
        ReportItem_1243 = GameObject.Find("Canvas/Report/Text_1243");

        ReportItem_150101 = GameObject.Find("Canvas/Report/Text_150101");
        ReportItem_150102 = GameObject.Find("Canvas/Report/Text_150102");

        ReportItem_flowassests = GameObject.Find("Canvas/Report/Text_flowassests");
        ReportItem_fixassests = GameObject.Find("Canvas/Report/Text_fixassests");
        ReportItem_sum1 = GameObject.Find("Canvas/Report/Text_sum1");

        ReportItem_debt = GameObject.Find("Canvas/Report/Text_debt");
        ReportItem_capital = GameObject.Find("Canvas/Report/Text_capital");

        ReportItem_sum2 = GameObject.Find("Canvas/Report/Text_sum2");

        //本年决策未完成，不显示本年损益
        if (Int32.Parse(iyear) >= Int32.Parse(DB.GateYear()) && (Int32.Parse(DB.Get_CodeBalance("1002","0")) > 0))
        {
          // Same rule as the income statement: for the current or a later year with positive cash,
          // every figure reads 0.00 and Msg_Alert is shown.
          GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(true);             
          ReportItem_1002.GetComponent<Text>().text = "0.00";
          ReportItem_2121.GetComponent<Text>().text = "0.00";
          ReportItem_3101.GetComponent<Text>().text = "0.00";

          ReportItem_1131.GetComponent<Text>().text = "0.00";
          ReportItem_1211.GetComponent<Text>().text = "0.00";
          ReportItem_1243.GetComponent<Text>().text = "0.00";

          ReportItem_150101.GetComponent<Text>().text = "0.00";
          ReportItem_150102.GetComponent<Text>().text = "0.00";

          ReportItem_flowassests.GetComponent<Text>().text = "0.00";
          ReportItem_fixassests.GetComponent<Text>().text = "0.00";
          ReportItem_sum1.GetComponent<Text>().text = "0.00";

          ReportItem_debt.GetComponent<Text>().text = "0.00";
          ReportItem_sum2.GetComponent<Text>().text = "0.00";
          ReportItem_3131.GetComponent<Text>().text = "0.00";
          ReportItem_capital.GetComponent<Text>().text = "0.00";
        }
        else
        {
            GameObject.Find("Canvas/Report").transform.Find("Msg_Alert").gameObject.SetActive(false);             


          ReportItem_1002.GetComponent<Text>().text = DB.Get_CodeBalance("1002", "W");//D 借方 ,C 贷方  ,W 方向决定的  
          ReportItem_2121.GetComponent<Text>().text = DB.Get_CodeBalance("2121", "W");
          ReportItem_3101.GetComponent<Text>().text = DB.Get_CodeBalance("3101", "W");
          ReportItem_1131.GetComponent<Text>().text = DB.Get_CodeBalance("1131", "W");
          ReportItem_1211.GetComponent<Text>().text = DB.Get_CodeBalance("1211", "W");
          ReportItem_1243.GetComponent<Text>().text = DB.Get_CodeBalance("1243", "W");
          ReportItem_150101.GetComponent<Text>().text = DB.Get_CodeBalance("150101", "W");
          ReportItem_150102.GetComponent<Text>().text = DB.Get_CodeBalance("150102", "W");

          // Current assets add accounts 1002, 1131, 1211 and 1243; for example, 100 + 50 + 30 + 20
          // gives 200.00.
          ReportItem_flowassests.GetComponent<Text>().text = (float.Parse(DB.Get_CodeBalance("1002", "W"))
                                                      + float.Parse(DB.Get_CodeBalance("1131", "W"))
                                                      + float.Parse(DB.Get_CodeBalance("1211", "W"))
                                                      + float.Parse(DB.Get_CodeBalance("1243", "W"))).ToString("##########0.00");
          // Fixed assets add 150101 and 150102. sum1 below adds all six asset accounts, which
          // equals both subtotals together.
          ReportItem_fixassests.GetComponent<Text>().text = (float.Parse(DB.Get_CodeBalance("150101", "W")) + float.Parse(DB.Get_CodeBalance("150102", "W"))).ToString("##########0.00");
          ReportItem_sum1.GetComponent<Text>().text = (float.Parse(DB.Get_CodeBalance("1002", "W")) + float.Parse(DB.Get_CodeBalance("1131", "W"))
                                                                                      + float.Parse(DB.Get_CodeBalance("1211", "W")) + float.Parse(DB.Get_CodeBalance("1243", "W"))
                                                                                      + float.Parse(DB.Get_CodeBalance("150101", "W")) + float.Parse(DB.Get_CodeBalance("150102", "W"))).ToString("##########0.00");//总资产


          ReportItem_debt.GetComponent<Text>().text = (float.Parse(DB.Get_CodeBalance("2121", "W"))).ToString("##########0.00");
          // The liabilities-and-equity total is copied from total assets rather than summed, so
          // the two totals always match on screen.
          ReportItem_sum2.GetComponent<Text>().text = ReportItem_sum1.GetComponent<Text>().text;
          // Profit is the amount that makes the sheet balance: total assets minus 2121 minus 3101,
          // reparsed from the sum1 label text. Example: assets 1000, 2121 = 300 and 3101 = 600
          // give a profit of 100.00.
          string tprofit= (float.Parse(ReportItem_sum1.GetComponent<Text>().text) - float.Parse(DB.Get_CodeBalance("2121", "W")) - float.Parse(DB.Get_CodeBalance("3101", "W"))).ToString("############0.00");//这样算着看着没危机感
          ReportItem_3131.GetComponent<Text>().text = tprofit;//会有4101行的累计数，要重新计算
          // Equity is 3101 plus that profit, 600 + 100 = 700.00, so 2121 plus equity equals the
          // total.
          string tcapital = (float.Parse(DB.Get_CodeBalance("3101", "W")) + float.Parse(tprofit)).ToString("##########0.00");
          ReportItem_capital.GetComponent<Text>().text = tcapital;
        }
        print(" 刷新科目余额完毕！");
	
    }
	/// <summary>
	/// Draws the decision log only while the title still names it, guarding against cached and late
	/// replies the same way SetView_BankJournal does.
	/// </summary>
	public void SetView_DecLog(string value)
    {//决策记录
    	string title="";
    	if(GameObject.Find("Canvas/Report/Text_title")!=null){
    		title=GameObject.Find("Canvas/Report/Text_title").GetComponent<Text>().text; 
    	}
        if (title.Equals("决策记录"))
        {
            SetTable(value);
        }
	}

    /// <summary>
    /// Rebuilds the table from comma-separated rows whose fields are split by '|': the first field
    /// is a label, and the second and third are optional numbers.
    /// </summary>
    public void SetTable(string tabledata){
  
    	// Starts at 1 so the first child stays. Destroy takes effect after the current frame's
    	// update, so childCount and the child indices stay stable during the loop.
    	for(int i=1;i<Table.transform.childCount;i++){//防止出现非Row3对象
                GameObject.Destroy(Table.transform.GetChild (i).gameObject);    
        }
    	// Rows are created at the origin with no rotation, since theAngle stays 0.
    	Vector3 thepos=new Vector3();
  		thepos.x =0;
        thepos.y =0;
        thepos.z =0;
        float theAngle=0;
		   
            // An empty string clears the table and adds no rows. An empty entry between two commas
            // still produces a row, with blank number cells.
            if (tabledata.Length == 0) return;
            string[] strArray = tabledata.Split(',');
            int len = strArray.Length;

            for (int i = 0; i < len; i++)
            {
                GameObject row = GameObject.Instantiate(Row3, thepos, Quaternion.AngleAxis(theAngle, Vector3.up));
                
                // Setting transform.parent keeps the row's world position rather than its local
                // position.
                row.transform.parent = Table.transform;//记住名称，转成GameObject或Transform
                string[] tArray = strArray[i].Split('|');
               row.transform.Find("Cell1").GetComponent<Text>().text = tArray[0];
                row.transform.Find("Cell1").GetComponent<Text>().alignment = TextAnchor.UpperRight;
                if (tArray.Length < 2)
                {
                    row.transform.Find("Cell2").GetComponent<Text>().text = "";
                }
                else
                {
                    // Numbers use the "N" format of the current culture; in en-US, "1000" shows as
                    // 1,000.00. A non-numeric field makes Convert.ToDecimal throw and stops the
                    // rebuild partway through.
                    row.transform.Find("Cell2").GetComponent<Text>().text = string.Format("{0:N}", Convert.ToDecimal(tArray[1])); ;
                    row.transform.Find("Cell2").GetComponent<Text>().alignment = TextAnchor.UpperRight;
                }

                if (tArray.Length < 3)
                {
                    row.transform.Find("Cell3").GetComponent<Text>().text = "";
                }
                else
                { 
                    // The third column gets trailing spaces after the formatted number, so under
                    // right alignment it ends short of the cell's right edge.
                    row.transform.Find("Cell3").GetComponent<Text>().text = string.Format("{0:N}", Convert.ToDecimal(tArray[2]))+"      ";      
                    row.transform.Find("Cell3").GetComponent<Text>().alignment = TextAnchor.UpperRight;
                }
                // Each row's first cell gets an underline drawn as a child Text; see SetUnderline.
                SetUnderline(row.transform.Find("Cell1").GetComponent<Text>());  
            }

        }

    //多Text之间添加横线
    /// <summary>
    /// 添加下划线
    /// </summary>
    /// <param name="text"></param>
    public static void SetUnderline(Text text)
    {
        // Clones the whole Text object, with its font, size and current text, as the underline.
        // The clone is then stretched over the original and its text is replaced by underscores.
        Text underline = Instantiate(text);
        underline.name = "Underline";
        underline.transform.SetParent(text.transform);

        RectTransform rectTransform = underline.rectTransform;

        // Zero offsets with anchors from 0 to 1 make the clone fill the parent's rectangle
        // exactly.
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.anchorMin = Vector2.zero;

        underline.text = "_";
        float underlineWidth = underline.preferredWidth;
        Debug.Log(underlineWidth);
        float originWidth = text.preferredWidth;
        // The number of underscores is the original text's preferred width divided by the width of
        // one underscore, rounded. Example: 50 / 8 = 6.25 rounds to 6; the text starts with one
        // '_' and the loop adds 5 more. A result of 0 or 1 leaves a single underscore.
        int underlineCountRequired = (int)Mathf.Round(originWidth / underlineWidth);

        for (int i = 1; i < underlineCountRequired; i++)
        {
            underline.text += "_";
        }
    }


}
