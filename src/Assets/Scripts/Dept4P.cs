/*
 * Drives the 4P department's decision panel in a Unity scene. Start loads the decision list from
 * an XML file into the static _4P_Decisions array and takes a baseline of session counters.
 * Qidong2 then builds the three tabs and leaves the price tab in front. A click goes through
 * RefClick and RefClick_m, which query the web backend for that decision and refresh balances and
 * voucher text. DecClick checks the amount, posts Set_DecValue, saves the year session and redraws
 * every tab. HideDec and ClickTips compare the session counters with the stored old values, push a
 * tip for each increase and then overwrite the old values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.XPath;
using UnityEngine.EventSystems;

/// <summary>
/// Specializes DepartmentModel for the 4P decision set; FileName, DecIndex, DecName, value,
/// Resource_moneychange and bsliding come from the base class and are shared by the methods below.
/// </summary>
public class Dept4P: DepartmentModel{

	private DateTime dt = new DateTime();
	
	/// <summary>
	/// Current session counters, reloaded from the session by the get_ methods each time HideDec or
	/// ClickTips runs.
	/// </summary>
	public static int max_customers=0;// 客户除
	public static int max_make=0;//国合除
	public static int max_sales=0;// 销除
	public static int max_Opportunity1=0; // 商机
	public static int max_upt=0;//客户销除
	/// <summary>
	/// Baseline values for the tip comparison; while a baseline is 0, that counter produces no tip
	/// line, so the first comparison only records the value.
	/// </summary>
	public static int _old_max_customers=0;// 老客户
	public static int _old_max_make=0;
	public static int _old_max_sales=0;
	public static int _old_max_Opportunity1=0; //老商机
	public static int _old_max_upt=0;//老客户销除

	/// <summary>
	/// Decision code that Update redraws every frame; ChangeTab, RefClick and DecClick set it.
	/// </summary>
	private string lastclickdeccode;// 点击的决策
	/// <summary>
	/// Tab number kept as a string ("1" to "3") and read back with int.Parse; a null or blank value
	/// falls back to tab 3 in RefClick_m, while Qidong2 selects tab 2 instead.
	/// </summary>
	private string lastclickdectabindex;//最后点击的tab
	public static string SpaceAlert="";//空间不足提示
	public static int _maxDecision=0;//最大决策数
	private string[] panellist = new string[]{"Design_option1", "Design_option2", "Design_option3", "Design_option4","Design_option5","Design_option6","Design_option7","Design_option8","Design_option9"};//面板集合
	/// <summary>
	/// ChangeTab walks the first tabcount names of a three-name list; at the default of 0 it
	/// switches no tab at all.
	/// </summary>
	public int tabcount=0;//tab数量
	private string tempRawBalance;//临时原始资金
	private bool isPost;//是否提交
	private bool getwebdone;
	/// <summary>
	/// Prefab that DecClick instantiates under the voucher after a successful post and destroys
	/// after 2 seconds.
	/// </summary>
	public GameObject DialogBox;//提示框的参照物件
	public bool hide;//是否隐藏
	private GameObject Moneybalanceobj;//资金
	private GameObject Lastvalueobj;//最后的值
	/// <summary>
	/// Root of the panel; its parent must carry a Province component, which RefClick, DecClick and
	/// HideDec pause or resume, and Qidong2 counts the children of Tab3/right under it.
	/// </summary>
	public GameObject Dec4P;
	/// <summary>
	/// Static, so every instance and the static tip methods see the list last parsed by Qidong1.
	/// </summary>
	public static Decision[] _4P_Decisions; //所有决策项的声明
	/// <summary>
	/// Qidong1 sets this to true, so a Qidong2 that runs after it always applies HideGateDecision.
	/// </summary>
	private bool GateLimit;//闸门限制

	/// <summary>
	/// Calls RefreshOldMax after Qidong1 so that the baseline is taken from the session that
	/// Qidong1 has just refreshed.
	/// </summary>
	void Start() {
		hide = true;
		Qidong1();//初始化
		RefreshOldMax();//更新老商机
		DB.bLost = false; 
	}

	/// <summary>
	/// Copies the current session counters into the _old_ fields, so that a later HideDec or
	/// ClickTips reports only growth after this point; RefClick calls it after every click.
	/// </summary>
	public static void RefreshOldMax(){
		_old_max_customers = get_max_customers();
		_old_max_make = get_max_make();
		_old_max_sales = get_max_sales();
		_old_max_Opportunity1 = get_max_Opportunity1();
		_old_max_upt = get_max_upt();
	}

	public  static int get_max_customers(){
		int max_customers = DB.Get_SessionInt("bidlistcount");//先将game_counter中bidlistcount的值赋给max_customers
		return max_customers;
	}

	/// <summary>
	/// Each getter reads the session directly with no caching, so it reflects any change as soon as
	/// the session changes.
	/// </summary>
	public  static int get_max_make(){
		return DB.Get_SessionInt("Make1");
	}

	public  static int get_max_sales(){
		return DB.Get_SessionInt("maxsales1");
	}

	public  static int get_max_Opportunity1(){
		return DB.Get_SessionInt("Opportunity1");
	}

	public  static int get_max_upt(){
		return DB.Get_SessionInt("upt1");
	}
	//启动
	public void Qidong1() {
		// Loads the department policy before deptname is written to the session and before the
		// decision file is parsed.
		Config.LoadDeptPolicy("4P");//启动，4传入
		print("啓動:4p");
		DB.Set_Session("deptname","4P");	
		GateLimit = true;
		getwebdone = false;//还没有得到web数据
		isPost = false;//是否可以决策 false可以决策
		dt = System.DateTime.Now;//当前时间对象
		DecIndex = 1;//决策id
		if (FileName == null) {//如果决策文件为空
			print("FileName 文件爲空！");
		}
		// FileName comes from the base class; a name that is already set, for example in the
		// Inspector, is kept, and only null falls back to dept_4p.xml.
		if (FileName == null) {//重新设置
			FileName = "dept_4p.xml";
		}
		print("4p 解析 文件");
		_4P_Decisions = ParseDepartmentDecision(FileName);//获取4p决策选项
		_maxDecision = 1;//设置决策从1开始
		// _maxDecision ends as the array length, or as one past the first entry whose string form
		// is null; for example, 9 entries with none null give 9, and an empty array leaves it at
		// 1.
		for (int ci = 0; ci < _4P_Decisions.Length; ci++) {//最大决策加1
			_maxDecision = ci + 1;
			if (Convert.ToString(_4P_Decisions[ci]) == null) {//如果第ci个决策为空，则标识partment内无选项
				break;
			}
		}

		// These fill the session and the balances that the views in Qidong2 and Show_TabDecView
		// read, so they must run before the panel is drawn.
		Refresh_LessonName();//刷新课件名
		Refresh_Session();//刷新存储，将决策的所有选项都加到session中
		Get_Balances ();//获取资源余额，拿到财务层余额和资金余额并放在session中
		
		GameObject SpaceAlert = GameObject.Find("Canvas/DecOption");//那个提示效果
		if (SpaceAlert == null) {
		}
	}

	public void Qidong2() {
		DepartmentModel.Set_ActiveDept(FileName);//激活控制组件，显示参数配置面板
		if (GateLimit) {
			HideGateDecision();//隐藏闸门决策项
		}
		UnityEngine.MonoBehaviour.print("_maxDecision=" + _maxDecision);
		GameObject jc3=GameObject.Find("Canvas/DecOption/Tab1");
		// d is the child count of Tab3/right; moving DecVouch1 to index d-1 puts it last among
		// those children, so with 6 children it goes to index 5.
		int d=Dec4P.transform.Find("Tab3/right").transform.childCount;//第三个tab的right的子对象的个数
		GameObject firstvouch=GameObject.Find("DecVouch1");//第一个识量单
		firstvouch.transform.SetSiblingIndex(d-1);//放在最后
			
		RefreshDecView();//刷新决策界面，主要是当前值和改变数
		Refresh_CompetitivePower();//刷新竞争力
		Refresh_LoanSum();//刷新贷款

		// Restores the last stored tab if there is one, otherwise opens tab 2.
		int index=3;//tab的index为3
		if(lastclickdectabindex==null){
			lastclickdectabindex="";
		}
		if(lastclickdectabindex.Trim().Length>0){
			index=int.Parse(lastclickdectabindex);
			ChangeTab(index);
		}else{
			ChangeTab(2);//一共3个tab
		}
		// Draws all three tabs, then calls ChangeTab(2) again, so the price tab ends up in front
		// whatever tab was restored above; ChangeTab draws its selected tab once more.
		Show_TabDecView(1);//显示action选项（广告）
		Show_TabDecView(2);//显示价格选项
		Show_TabDecView(3);//显示place选项（渠道）
		ChangeTab(2);//把tab为2的价格选项放到最前，因为默认第二个价格tab符合逻辑

		RefreshDecView();//刷新决策界面

		// 本该先刷新上方栏，但是由于web返回需要时间，因此先点击优酷刷新左侧栏面板，再更新上方栏(因此更新bidlist审查--20200616)
		RefClick_m("Youku");
	}

	/// <summary>
	/// Redraws the selected decision every frame while the panel is visible, which means several
	/// GameObject.Find lookups per frame.
	/// </summary>
	void Update() {
		if (hide) {
			return;
		}else if(lastclickdeccode!=null){
			RefreshDecViewNow(lastclickdeccode);//刷新当前决策
		}
	}

    /**
    * 显示某个tab的决策界面
    * @tab_index tab的索引
    **/
	public void Show_TabDecView(int tab_index) {
        // Fills the slots of one tab: for each of the first _maxDecision decisions whose group id
        // equals tab_index, it writes that decision's fields into the slot keyed by its decision
        // id did, not by the loop index; a non-numeric group id or decision id makes int.Parse
        // throw.
        string name = "";

		// The competency values are refreshed before any slot is filled, so the values written
		// below use current data.
		Refresh_competency();
		Refresh_competency2();
		
		
		if (_maxDecision > 9) {
			
		}
		for (int i = 0; i < _maxDecision; i++) {
			int groupid= int.Parse(GetGroupid_new(_4P_Decisions, i));//获取4p决策的分组组号
			if (groupid == tab_index) {//如果是当前的组
				int did = int.Parse(GetDecisionId_new(_4P_Decisions, i));//决策id
                name = GetDecisionName_new(_4P_Decisions, i);//获取决策名字
                string desc = GetDecisionDesc_new(_4P_Decisions, i);//获取决策选项的描述

                DepartmentView.T4P_TimePercent_hide(tab_index, did);//隐藏显示时间百分比
                DepartmentView.T4P_Desidename_SetValue(tab_index, did, name);//设置决策名字
                DepartmentView.T4P_Time_SetValue(tab_index, did, GetDecisionTime_new(_4P_Decisions, i) + "分钟");//设置决策时间
                DepartmentView.T4P_Rate_SetValue(tab_index, did, GetDecisionRate_new(_4P_Decisions, i) + "%");//设置时间百分比
                DepartmentView.T4P_DecisionDesc_SetValue(tab_index, did, desc);//设置决策选项描述
                DepartmentView.T4P_CompetitivePower_SetValue(tab_index, did, GetDecisionCompetitivePower_new(_4P_Decisions, i));//设置竞争力提升
                DepartmentView.T4P_Opportunity_SetValue(tab_index, did, GetDecisionOpportunity_new(_4P_Decisions, i));//设置商机提升
                DepartmentView.T4P_Goodwill_SetValue(tab_index, did, GetDecisionGoodwill_new(_4P_Decisions, i));//设置商誉提升
                DepartmentView.T4P_Value_SetValue(tab_index, did, i);//设置额

                string vouchid = DepartmentView.DecVouch4P_url(tab_index, did);//获取决策单链接
                string refid = DepartmentView.DecRef4P_url(tab_index, did);//获取决策项目链接
				
				// The ResourcePara part of the voucher is hidden whenever it exists.
				if(GameObject.Find(vouchid + "/Image_blackboard/Image_border/ResourcePara") != null) {
					GameObject.Find (vouchid + "/Image_blackboard/Image_border/ResourcePara").SetActive (false);
				}
				// A decision without authority gets a disabled button, a red "not yet open" label
				// and a hidden voucher; the two Find calls need both objects to exist.
				if (!Menu.Get_Authority(GetDecisionCode(i))){//决策不能做时
                    Button btn1 = GameObject.Find(refid + "/Image_designframe/button_decision").GetComponent<Button>();//拿到button
                    btn1.interactable = false;//点击不了
					GameObject.Find(refid + "/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>暂未开放</color>";
					GameObject.Find(vouchid).SetActive(false);//隐藏
				}
				// The cost is parsed as a float and grouped, so "1234567" becomes "1,234,567" and
				// 0 becomes "0"; the separator follows the current culture.
				string cost=float.Parse(GetDecisionCost_new(_4P_Decisions, i)).ToString("####,###,##0");

				DepartmentView.T4P_Add_SetValue(tab_index, did, cost);//设置额
				DepartmentView.T4P_Change_SetValue(tab_index, did, cost);//刷额
				
				// Unlike the setters above, this call passes the loop index i, and the frames are
				// addressed as i+1.
				Set4P_BalanceFrame(tab_index,i);
			}

		}
	}

    //更新决策页面,包括当前值和决策额
    public void RefreshDecView() {
        // Redraws every decision, whatever its tab: it shows the current session value and the
        // funds balance adjusted by the pending Resource_moneychange.
        for (int i = 0; i < _maxDecision; i++) {
			string _deccode = _4P_Decisions [i].code;
			// The tab is derived from the decision code, not from the selected tab, so all three
			// tabs are updated.
			int _tabindex= int.Parse(Util.Get_TabIndexFromDec(_deccode));
			int did = int.Parse(GetDecisionId_new(_4P_Decisions, i));
            string vouchid = DepartmentView.DecVouch4P_url(_tabindex, did);//识量单链接
            string refid = DepartmentView.DecRef4P_url(_tabindex, did);//决策链接

			if (!Menu.Get_Authority(GetDecisionCode(i))){//决策不能做时
                Button btn1 = GameObject.Find(refid + "/Image_designframe/button_decision").GetComponent<Button>();
				btn1.interactable = false;
				GameObject.Find(refid + "/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>暂未开放</color>";
                GameObject.Find(vouchid).SetActive(false);
			}
			
			// A stored empty string is mapped to "0" as well as a missing key, so float.Parse does
			// not fail; for example, "2500" is shown as "2,500".
			string dec_value = DB.Get_SessionDefault(_deccode, "0");
			if (dec_value.Equals("")) {//如果决策值为空，则置0
				dec_value = "0";
			}

			int i11 = i + 1;
			
			if (DepartmentView.T4P_Value(_tabindex, did) != null) {
				DepartmentView.T4P_Value(_tabindex, did).GetComponent<Text>().text = (float.Parse(dec_value)).ToString("###,###,##0");//把当前值赋給单量
			}
			string add = ""; //加的识量
			if (DepartmentView.T4P_Add(_tabindex, did) != null) {
				add = DepartmentView.T4P_Add(_tabindex, did).GetComponent<Text>().text;//获取当前的识量
			}

			if (add == null) {
				add = "";
			}
			if (add.Equals("")) {//没有识量时
				add = "0";
			}
			// dec_value is reused here for the funds balance read with code 1002.
			dec_value = DB.Get_CodeBalance("1002", "");//1002原始资金
			if (dec_value.Equals("")) {//为空时，置0
				dec_value = "0";
			}
			if (DepartmentView.T4P_MoneyBalance(_tabindex, did) != null) {
				// Adds the pending change that is not yet posted; for example, a balance of
				// "10000" with a change of -2000 shows "8,000".
				DepartmentView.T4P_MoneyBalance(_tabindex, did).GetComponent<Text>().text = (float.Parse(dec_value)+Resource_moneychange).ToString("###,###,##0");
			}

		}
		
		int  index2=3;//tab=3
			if(lastclickdectabindex==null){
			lastclickdectabindex="";
		}
		if(lastclickdectabindex.Trim().Length>0){
			index2=int.Parse(lastclickdectabindex);
		}
	}

    /* 刷新单量值*/
    public void RefreshDecViewNow(string _deccode) {
        // Does the same work as one pass of the RefreshDecView loop, but only for entries whose
        // code equals _deccode; null returns at once, and a code that matches no entry changes
        // nothing.
        if (_deccode == null) {
            return;
        }
        for (int i = 0; i < _maxDecision; i++) {
            if (_deccode.Equals(_4P_Decisions[i].code)) {
                int _tabindex = int.Parse(Util.Get_TabIndexFromDec(_deccode));
                int did = int.Parse(GetDecisionId_new(_4P_Decisions, i));//最终点击的决策
                string vouchid = DepartmentView.DecVouch4P_url(_tabindex, did);//单量狭义
                string refid = DepartmentView.DecRef4P_url(_tabindex, did);//点击的决策项

                if (!Menu.Get_Authority(GetDecisionCode(i)))
                {//决策不能做时
                    Button btn1 = GameObject.Find(refid + "/Image_designframe/button_decision").GetComponent<Button>();
                    btn1.interactable = false;
                    GameObject.Find(refid + "/Image_designframe/Text_name").GetComponent<Text>().text = "<color=#E16D6DFF>暂未开放</color>";
                    GameObject.Find(vouchid).SetActive(false);
                }

                string dec_value = DB.Get_SessionDefault(_deccode, "0");
                if (dec_value.Equals(""))
                {//如果决策值为空，则置0
                    dec_value = "0";
                }

                int i11 = i + 1;
                if (DepartmentView.T4P_Value(_tabindex, did) != null) {
                    DepartmentView.T4P_Value(_tabindex, did).GetComponent<Text>().text = (float.Parse(dec_value)).ToString("###,###,##0");//把当前值赋給单量
                }

                string add = ""; //加的识量
                if (DepartmentView.T4P_Add(_tabindex, did) != null)
                {
                    add = DepartmentView.T4P_Add(_tabindex, did).GetComponent<Text>().text;//获取当前的识量
                }
                if (add == null)
                {
                    add = "";
                }
                if (add.Equals(""))
                {//没有识量时
                    add = "0";
                }
                dec_value = DB.Get_CodeBalance("1002", "");//1002原始资金
                if (dec_value.Equals(""))
                {//为空时，置0
                    dec_value = "0";
                }
                if (DepartmentView.T4P_MoneyBalance(_tabindex, did) != null)//资金余额
                {
                    DepartmentView.T4P_MoneyBalance(_tabindex, did).GetComponent<Text>().text = (float.Parse(dec_value) + Resource_moneychange).ToString("###,###,##0");
                }

            }

        }

        int index2 = 3;//tab=3
        if (lastclickdectabindex == null)
        {
            lastclickdectabindex = "";
        }
        if (lastclickdectabindex.Trim().Length > 0)
        {
            index2 = int.Parse(lastclickdectabindex);
        }
    }

	/// <summary>
	/// Chooses which balance frame the slot for decision i shows; the frames are numbered i+1.
	/// </summary>
	private void Set4P_BalanceFrame(int tab_index,int i){
		// With no limit, Resource_moneychange is reset to 0 and the funds balance is written;
		// since that field is shared, any later RefreshDecView shows the balance without a pending
		// change.
		if (GetLimit(i).Length == 0) {		
			Resource_moneychange = 0;
			DepartmentView.Set4P_MoneyBalance(tab_index,i+1, DB.Get_CodeBalance("1002", ""));
			if (DepartmentView.T_MoneyBalanceFrame (i+1) != null) {
				DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (true);
			}
			if (DepartmentView.T_RawBalance (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (false);
			}
		} else {
			if (DepartmentView.T_RawBalance (i+1) != null) {
				DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (true);
			}
		}
		
		// Name overrides applied after the limit check: Price1 to Price3 hide both frames, and
		// Make1 to Make3 force the raw-balance frame on and the money frame off.
		string name=_4P_Decisions[i].name;
		if(name.Equals("Price1")){
			if (DepartmentView.T_MoneyBalanceFrame (i+1) != null) {
				DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			}
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (false);
			}
		}else if(name.Equals("Price2")){
			if (DepartmentView.T_MoneyBalanceFrame (i+1) != null) {
				DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			}
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (false);
			}
		}else if(name.Equals("Price3")){
			if (DepartmentView.T_MoneyBalanceFrame (i+1) != null) {
				DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			}
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (false);
			}
		}else if(name.Equals("Make1")){
			DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (true);
			}
		}else if(name.Equals("Make2")){
			DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (true);
			}
		}else if(name.Equals("Make3")){
			DepartmentView.T_MoneyBalanceFrame (i+1).SetActive (false);
			if (DepartmentView.T_RawBalanceFrame (i+1) != null) {
				DepartmentView.T_RawBalanceFrame (i+1).SetActive (true);
			}
		}
		
	}
    /* 闸门隐藏决策项*/
	public void HideGateDecision(){
		// The first pass disables decisions without authority by their position in Tab3 (Decision
		// and DecVouch numbered i+1), not by their decision id.
		for (int i = 0; i < _maxDecision; i++) {
			string DecVouch = "Tab3/right/DecVouch" + Convert.ToString(i + 1);
			if (!Menu.Get_Authority(GetDecisionCode(i))) {//决策不能做时
				Button btn1=GameObject.Find ("Tab3/left/Decision" + Convert.ToString (i + 1)+"/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable=false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (i + 1)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>暂未开放</color>";
				GameObject.Find (DecVouch).SetActive (false);
			}
		}

		// Gate-year locks depend on FileName: for dept_rd, dept_mr or dept_op, fixed slots are
		// locked with "opens in year 2/3" labels; for example, dept_mr in year 1 locks slots 3, 5
		// and 6, in year 2 it locks 3 and 6, and from year 3 on it locks none; any other file name
		// gets only the authority pass.
		int gateyear=int.Parse(DB.GateYear());
		if (FileName.Equals ("dept_rd.xml")) {
			if (gateyear <= 1) {
				Button btn1 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (2) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable = false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (2) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第2年开放</color>";
				Button btn2 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn2.interactable = false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			} else if(gateyear <= 2){
				Button btn2=GameObject.Find ("Tab3/left/Decision"+Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button> ();
				btn2.interactable=false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			}
		} else if (FileName.Equals ("dept_mr.xml")) {
			if (gateyear <= 1) {
				Button btn1 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable = false;
				Button btn2 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (5) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn2.interactable = false;
				Button btn3 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (6) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn3.interactable = false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (5) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第2年开放</color>";
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (6) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			} else if(gateyear <= 2){
				Button btn1=GameObject.Find ("Tab3/left/Decision"+Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable=false;
				Button btn2=GameObject.Find ("Tab3/left/Decision"+Convert.ToString(6)+"/Image_designframe/button_decision").GetComponent<Button> ();
				btn2.interactable=false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (6) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			}
		} else if (FileName.Equals ("dept_op.xml")) {
			if (gateyear <= 1) {
				Button btn1 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (2) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable = false;
				Button btn2 = GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/button_decision").GetComponent<Button> ();
				btn2.interactable = false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (2) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第2年开放</color>";
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			} else if(gateyear <= 2){
				Button btn1=GameObject.Find ("Tab3/left/Decision"+Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button> ();
				btn1.interactable=false;
				GameObject.Find ("Tab3/left/Decision" + Convert.ToString (3) + "/Image_designframe/Text_name").GetComponent<Text> ().text = "<color=#E16D6DFF>第3年开放</color>";
			}
		}
	}

    /* 切换决策页面*/
	public void ChangeTab(int _index) {
		// The selected tab is moved to sibling index tabcount-1, which draws it over the others,
		// and is then drawn and given the selected sprite; every other tab goes to index 0 and
		// gets the unselected sprite. For example, ChangeTab(2) with tabcount 3 leaves Tab2 last.
		lastclickdectabindex=_index.ToString();
		string[] TabList = new string[]{"Tab1", "Tab2", "Tab3"};
		for (int i = 0; i <= tabcount - 1; i++) {
			GameObject TabNumberTemp = GameObject.Find ("Canvas/DecOption/"+ (TabList [i])); 
			if (i == _index - 1) {
				TabNumberTemp.transform.SetSiblingIndex(tabcount-1);//将当前的面板放在最前面
				Show_TabDecView(_index);//显示tab的index选项
				string btn_index=(i+1).ToString();
				GameObject TabButton=GameObject.Find("Canvas/DecOption/TabButtonList/Btn_Tab"+btn_index).gameObject;
				Image image=TabButton.GetComponent<Image>();//获取button的材质，实现tab标签的切换显示
				image.overrideSprite=Resources.Load<Sprite>("image/tabselnew");
				// The tracked decision becomes the first decision of the chosen tab; T4P_TabDec
				// takes the zero-based tab i.
				lastclickdeccode=DepartmentView.T4P_TabDec(i,1);//最终有的决策
			}else{
				TabNumberTemp.transform.SetSiblingIndex(0);//将当前之外的面板全部放到最后面
				string btn_index=(i+1).ToString();
				GameObject TabButton=GameObject.Find("Canvas/DecOption/TabButtonList/Btn_Tab"+btn_index).gameObject;
				Image image=TabButton.GetComponent<Image>();//获取button的材质，实现tab标签的切换显示
				image.overrideSprite=Resources.Load<Sprite>("image/tabunselnew");
			}
		}	
	}
	//对决策的一系列操作
    public void RefClick(string Deccode) {
		// Needs EventSystem.current.currentSelectedGameObject to be a button with a ParameterList
		// component; after RefClick_m it resets the tip baseline to the session after the click.
		lastclickdeccode =Deccode;
		Dec4P.transform.parent.GetComponent<Province>().pause = true;//暂停Province脚本
		GameObject objself = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;//以后的都是获取的这个Deccode，并进行一系列操作
		objself.transform.GetComponent<ParameterList> ().set_para1 (Deccode);//执行带参数的方法
		print("点击：" + Deccode);
		RefClick_m(Deccode);
        RefreshOldMax();//更新老商机备份，因为现在已经更新数据了
    }

	public void RefClick_m(string Deccode) {
		// The decision index comes from the code, but the voucher is looked up in the last
		// selected tab, which is "3" when nothing has been selected yet.
		int _decindex = int.Parse(Util.Get_IndexFromDec(Deccode));
		if(lastclickdectabindex==null){
			lastclickdectabindex="";
		}
		if (lastclickdectabindex.Equals("")) {//最后点击的决策项为空，则置为3
			lastclickdectabindex = "3";
		}
		int _tabindex = int.Parse (lastclickdectabindex);
        Refresh_Noderight();//刷新营销活动列表，将有value的且未使用的放在节点列表中
		bsliding = false;
		Web.YunDebug("RawBalance");
		// Caches the money and value text objects of the voucher addressed by index only, for use
		// by later refreshes.
		Moneybalanceobj = GameObject.Find (DepartmentView.DecVouch_url (_decindex)+ "/Image_blackboard/Image_money/Text_moneybalance");//获取决策单的黑板上的资金静态控件
		Lastvalueobj =GameObject.Find (DepartmentView.DecVouch_url (_decindex) + "/Image_blackboard/Label_value/Text_value");//获取决策单的黑板上的资金值控件
		GameObject objself = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;//以后的都是获取的这个Deccode
		DecName = Deccode;
		DecIndex= int.Parse(Util.Get_IndexFromDec(Deccode));//决策项索引，从1开始
		string tempvouchid = DepartmentView.DecVouch4P_url (_tabindex,DecIndex);
		// Returns when the voucher for this tab and index does not exist, so neither the web query
		// nor the refreshes below run.
		if(GameObject.Find(tempvouchid)==null){
			return;
		}
		GameObject.Find(tempvouchid).transform.SetAsLastSibling();//决策单放到最后
		
		// form_parameters is shared, so it is cleared before each request to keep keys from a
		// previous call out of this one.
		Web.form_parameters.Clear();//清空web参数
		Web.form_parameters.Add("deccode", Deccode);//添加当前选项的编码
		string parameter="";
		// The parameter string depends on the tab: advert parameters for tab 3, channel types for
		// tab 2, and otherwise the quoted game and user ids followed by the gate year.
		if(_tabindex==3){
		   parameter=DB.Get_parameters_Advert();//拿到广告参数
		}else if(_tabindex==2){//价格项目
		   parameter=DB.Get_parameters_ChanelTypes();
		}else{
		   parameter=" '"+DB.gameuid()+"','"+DB.useruid()+"',"+DB.GateYear();
		}
		Web.form_parameters.Add("parameters", parameter);
		Web.GetWebData("Get_DecQuery", Web.form_parameters);//获取某个决策的大致结果值
		// Refreshes the ledger balances for this fixed list of account codes before the voucher is
		// redrawn.
		Refresh_GLBalance("1002,1131,1211,1243,1501,2121,3101,3131,4105,5101,5501,5502");
		Refresh_ResourceBalances();
		RefreshDecViewNow(Deccode);
		Web.YunDebug("RawBalance");
		Get_DecValues ();
		Get_BidsList1();
	}

    /* 拖动后执行决策之后的操作*/
	public void DecClick(string Deccode) {
		// Runs after the slider is dragged: it checks for bankruptcy and a positive amount, posts
		// the decision, then redraws the tabs and counters.
		Dec4P.transform.parent.GetComponent<Province>().pause = true;//暂停Province脚本
		GameObject objself = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;//以后的都是获取的这个Deccode
		objself.transform.GetComponent<ParameterList> ().set_para1 (Deccode);//执行带参数的方法
		lastclickdeccode = Deccode;//最后点击的决策项
		int _tabindex = int.Parse(Util.Get_TabIndexFromDec(Deccode));//拿到决策项的标签名
		lastclickdectabindex = _tabindex.ToString();//拿到决策项的标签索引
		int _detindex = int.Parse (Util.Get_IndexFromDec(Deccode));//拿到决策id值
		bool dialog=true;//是否对话
        //资金链断裂，你已经破产
		float balance=float.Parse(DB.Get_CodeBalance("1002", "0"));//如果账面资金小于0，则闸门判定为负，不能决策
		if(balance<0){
			DB.bLost=true;
		}else{
			DB.bLost=false;
		}
		// When bankrupt, the code only writes a red message to the tab and the message box;
		// nothing is posted.
		if (DB.bLost) {//如果你破产
			if(GameObject.Find ("Canvas/DecOption/Tab" + _tabindex.ToString () + "/Text_Alert")!=null){
				GameObject.Find ("Canvas/DecOption/Tab" + _tabindex.ToString () + "/Text_Alert").GetComponent<Text> ().text ="<color=#FF0000>资金链断裂，你已经破产了！</color>";
			}
			if(GameObject.Find ("Canvas/DecOption/Message/Text")!=null){
				GameObject.Find ("Canvas/DecOption/Message/Text").GetComponent<Text> ().text ="<color=#FF0000>资金链断裂，你已经破产了！</color>";
			}
		} else {
			bsliding = false;
			Resource_moneychange = 0;//重置
			bool dview = true;
			if (dview) {//决策视图
				// Shows value plus amount right away; for example, "2,500" plus "1,000" gives
				// "3,500". This text is replaced later from the session.
				string dtempvalue = DepartmentView.T4P_Value (_tabindex, _detindex).GetComponent<Text> ().text;
				string dtempadd = DepartmentView.T4P_Add (_tabindex, _detindex).GetComponent<Text> ().text.Replace (",","");
				if (dview && true) {
					if (dtempvalue == null) {
						dtempvalue = "";
					}
					if (dtempvalue.Equals ("")) {
						dtempvalue = "0";
					}
					if (dtempadd == null) {
						dtempadd = "";
					}
					if (dtempadd.Equals ("")) {
						dtempadd = "0";
					}
					DepartmentView.T4P_Value (_tabindex, _detindex).GetComponent<Text> ().text = (float.Parse (dtempvalue) + float.Parse (dtempadd)).ToString ("###,###,###,###,##0");//合计
				}
				DecName = Deccode;//决策用参数
				print("执行决策:" + Deccode);
				// If the lookup throws, value keeps whatever the base field held before, and only
				// the error is logged.
				try {
					value = DepartmentView.T4P_Add (_tabindex, _detindex).GetComponent<Text> ().text;//获取识量节点的识量
				} catch (Exception e2) {
					print("没有找到对象：" + Deccode + "->" + DepartmentView.Data_objname(Deccode) + ":" + e2.Message);
				}

				if (value.Length == 0) {//如果识量值长度为空
					value = "0";//综合值为0
					print("value 为空！");
				}
				string ddectemp = DepartmentView.DecVouch4P_url (_tabindex,_detindex);
				GameObject.Find (ddectemp).transform.SetAsLastSibling();//决策单放到最后
				//识量为0时，决策的时候给出提示
				if (float.Parse(value.Replace(",","")) <= 0) {//决策为空
					AlertMessage(_tabindex,"请拖动滑动条试试。做一毛不拔的0元决策不是合格的老板哦！");
				} else {
					//保存web数据
					Web.form_parameters.Clear();//清空web参数
					Web.form_parameters.Add("deccode", Deccode);//决策编码
					string parameter="";//web参数
					if(_tabindex==3){
						parameter=DB.Get_parameters_Advert();//获取广告参数
					}else if(_tabindex==2){//价格项目
						parameter=DB.Get_parameters_ChanelTypes();
					}else{
						// Unlike RefClick_m, this fallback string also includes the product uid
						// before the gate year.
						parameter=" '"+DB.gameuid()+"','"+DB.useruid()+"','"+DB.product1uid()+"',"+DB.GateYear();
					}
					Web.form_parameters.Add("parameters", parameter);//拼装上各种web参数
						// The posted value is fixed for two tabs: tab 2 always sends "1", tab 1
						// sends "0.9", and only tab 3 sends the slider amount with its commas
						// removed.
						if(_tabindex==2){
							value="1";
						}else if (_tabindex==1){
							value="0.9";
						}
					Web.form_parameters.Add("value",value.Replace(",",""));//详情作为web参数
					Web.GetWebData("Set_DecValue", Web.form_parameters);//执行某个决策参数
					WebView.LogDec(Deccode, value);//点击后才进行刷新，得到决策参数
					// The year session is saved right after the decision is logged, so the saved
					// session holds the state after this decision.
					DB.SaveYearSession(DB.GateYear());//保存本年session
					if (dialog) {//dialog
						GameObject dialogbox = GameObject.Instantiate(DialogBox);//dialog提示框摆放的参照物
						dialogbox.transform.parent =GameObject.Find (ddectemp).transform;
						(dialogbox.GetComponent<RectTransform> ()).localPosition = new Vector3 (203f, -97f, 0f);
						(dialogbox.GetComponent<RectTransform> ()).localScale = new Vector3 (1f, 1f, 1f);
						// Placed last under the voucher so the tip is drawn on top; it is
						// destroyed after 2 seconds.
						dialogbox.transform.SetAsLastSibling();//放到最后（保证简单提示框也是第一）
						UnityEngine.Object.Destroy(dialogbox, 2f);//决策执行提示框，2秒后消失
					}
					// RefClick queries the decision again and moves the tip baseline to the
					// session after the post.
					RefClick(Deccode);//刷新值			
					DecIndex=int.Parse(Util.Get_IndexFromDec(Deccode));//决策参数
					Show_TabDecView(1);//显示action选项
					Show_TabDecView(2);//显示价格选项
					Show_TabDecView(3);//显示place选项
					Get_Balances ();

					// The slider is reset to 0 so the next drag starts from no amount.
					if (DepartmentView.S_Slider(DecIndex) != null) {
						DepartmentView.S_Slider(DecIndex).value = 0;//召集时点滑动条
					}
                    // Replaces the provisional sum shown earlier with the value that is now stored
                    // in the session.
                    string temp = DB.Get_SessionDefault(Deccode, "0");
                    if (temp.Equals(""))
                    {//如果决策值为空，则置0
                        temp = "0";
                    }
                    if (DepartmentView.T4P_Value(_tabindex, _detindex) != null) {
                        DepartmentView.T4P_Value(_tabindex, _detindex).GetComponent<Text>().text = (float.Parse(temp)).ToString("###,###,##0");//把当前值赋給单量
                    }
					Refresh_CompetitivePower();//刷新竞争力
					Get_BidsList1();//刷新
					Get_Opportunity1();//刷新商机

				}
			}
		}
	}

	/* 提示警告信息*/
	public void AlertMessage(int tab_index,string message){
		// Each call starts its own coroutine; when alerts overlap, the earlier coroutine clears
		// the text when its timer ends, even if a later message is showing.
		StartCoroutine (WaitAndViewAlert (tab_index,message,2.0f));
	}
	IEnumerator WaitAndViewAlert(int tab_index,string message,float waitTime){
		if (GameObject.Find ("Canvas/DecOption/Tab" + tab_index.ToString () + "/Text_Alert")!=null){
			GameObject.Find ("Canvas/DecOption/Tab" + tab_index.ToString () + "/Text_Alert").GetComponent<Text> ().text ="<color=#FF0000>"+message+"</color>";
		}
		yield return new WaitForSeconds (waitTime);
		if(GameObject.Find ("Canvas/DecOption/Tab" + tab_index.ToString () + "/Text_Alert")!=null){
			GameObject.Find ("Canvas/DecOption/Tab" + tab_index.ToString () + "/Text_Alert").GetComponent<Text> ().text ="";
		}
	}

	/**********************抽象方法重载**************************/

	public override void AfterQuery22()//抽象虚方法，在具体的决策类中实现
	{

		// These base-class hooks only log here, or do nothing for AfterQuery, so web results get
		// no extra handling in this class.
		print ("override AfterQuery22  ");
	}
	public override void AfterSet(string Method,string v)//抽象虚方法，在具体的决策类中实现
	{
		print ("override after set ttttttttttttttttt");

		
	}
	/* 查询web后，正确执行AfterQuery*/
	public override void AfterQuery(string Method,string v)//抽象虚方法，在具体的决策类中实现
	{
	}
	public override void AfterQuery2(string Method,string v)//抽象虚方法，在具体的决策类中实现
	{
		print ("override 查询web后，正確執行AfterQuery2....");
	}

	/* 隐藏决策*/
	public void HideDec() {
		// Refreshes the bid list and opportunity data, sends the panel to the back, marks Province
		// to refresh its bid list and resumes it.
		Get_BidsList1();//刷新基数确定方框
		Get_Opportunity1();//刷新商机
		Dec4P.transform.SetAsFirstSibling();
		Dec4P.transform.parent.GetComponent<Province>()._bneed_refresh_bidlist=true;//一旦有决策行为，就应该个更新bidlist
		Dec4P.transform.parent.GetComponent<Province>().pause = false;//继续Province脚本运行

		string TempBidList2 = DB.Get_SessionDefault ("BidsList2","");
		// Reloads all counters from the session before the comparison; max_make is reloaded but
		// not compared.
		max_customers=get_max_customers();//获取潜在客户
		max_make=get_max_make();
		max_sales=get_max_sales();//获取高额营销额
		max_Opportunity1 = get_max_Opportunity1();
		max_upt = get_max_upt();
		//判断是否显示提示框
		string temp = "";
		if (_old_max_Opportunity1 > 0) {//添加了限制条件:由于 _old_max_Opportunity1 只在隐藏dec4p时被更改，但游戏开始时，_old_max_Opportunity1
										// 默认值可能不是0，这样会导致在切换tab的时候，该SmallTips只要满足 max_Opportunity1 != _old_max_Opportunity1 
										// 就会弹出 （20200209）
			if (max_Opportunity1 > _old_max_Opportunity1) {
			// Adds a line only when the value grows from a baseline above 0; for example, an old
			// value of 5 and a new value of 8 add "商机增加3". After the check the baseline always
			// becomes the new value, including when it fell.
			temp =temp+ "商机增加" + (max_Opportunity1 - _old_max_Opportunity1).ToString()+"\n";
			}
		   
		}
		_old_max_Opportunity1 = max_Opportunity1;
		if (_old_max_sales > 0)
		if (max_sales > _old_max_sales) {
			temp =temp+ "最大销量增加" + (max_sales - _old_max_sales).ToString()+"\n";
		   
		}
		_old_max_sales = max_sales;
		if (_old_max_customers > 0)//添加了限制条件
		if (max_customers > _old_max_customers) {
			temp =temp+ "潜在客户增加" + (max_customers - _old_max_customers).ToString()+"\n";
		    					  
		}
		_old_max_customers = max_customers;
		if (_old_max_upt > 0)//添加了限制条件
		if (max_upt > _old_max_upt) {
			temp =temp+ "最大客单量增加"+(max_upt- _old_max_upt).ToString()+"\n";			
		}
		_old_max_upt = max_upt;

		// A tip is pushed only if at least one counter grew; it needs a Tips component on Canvas.
		if (temp.Length > 0) {
			GameObject.Find ("Canvas").GetComponent<Tips> ().push ("恭喜！",temp);
		}
	}

	/// <summary>
	/// Static version of HideDec's comparison with the same rules; it leaves the panel and Province
	/// alone and logs the text. The deccode parameter is not read.
	/// </summary>
	public static void ClickTips(string deccode)
	{
		max_customers = get_max_customers();
		max_make = get_max_make();
		max_sales = get_max_sales();
		max_Opportunity1 = get_max_Opportunity1();
		max_upt = get_max_upt();
		//判断是否显示提示框
		string temp = "";
		if (_old_max_Opportunity1 > 0)
		{//添加了限制条件:由于 _old_max_Opportunity1 只在隐藏dec4p时被更改，但游戏开始时，_old_max_Opportunity1
		 // 默认值可能不是0，这样会导致在切换tab的时候，该SmallTips只要满足 max_Opportunity1 != _old_max_Opportunity1 
		 // 就会弹出 （20200209）
			if (max_Opportunity1 > _old_max_Opportunity1)
			{
				temp = temp + "商机增加" + (max_Opportunity1 - _old_max_Opportunity1).ToString() + "\n";
			}

		}
		_old_max_Opportunity1 = max_Opportunity1;
		if (_old_max_sales > 0)
			if (max_sales > _old_max_sales)
			{
				temp = temp + "最大销量增加" + (max_sales - _old_max_sales).ToString() + "\n";

			}
		_old_max_sales = max_sales;
		if (_old_max_customers > 0)//添加了限制条件
			if (max_customers > _old_max_customers)
			{
				temp = temp + "潜在客户增加" + (max_customers - _old_max_customers).ToString() + "\n";

			}
		_old_max_customers = max_customers;
		if (_old_max_upt > 0)//添加了限制条件
			if (max_upt > _old_max_upt)
			{
				temp = temp + "最大客单量增加" + (max_upt - _old_max_upt).ToString() + "\n";
			}
		_old_max_upt = max_upt;
		UnityEngine.MonoBehaviour.print("恭喜:" + temp);
		if (temp.Length > 0)
		{
			GameObject.Find("Canvas").GetComponent<Tips>().push("恭喜！", temp);
		}
	}

	public void ShowDec()//显示决策
	{
		// Becoming the last sibling draws the panel over its siblings; HideDec reverses this with
		// SetAsFirstSibling.
		Dec4P.transform.SetAsLastSibling();
	}

	public override void Init()
	{
		// The override only logs, so the base Init behaviour does not run for this department.
		print ("ceshi 虚函数");
	}
}
