/*
 * Runs one department's decision screen in a multi-year business simulation, on top of the
 * DepartmentModel base it extends. The screen is rebuilt by DecView_init, which fills every
 * decision panel, sizes its slider through SetSliderMaxValue and picks its balance frame with
 * SetBalanceFrame. OnSdValueChange turns slider moves into previewed costs and gains. DecClick
 * validates a decision, posts it, saves the year session and refreshes the screen. Server replies
 * come back through AfterQuery, which dispatches on the method name: Set_ replies trigger the
 * matching Get_ request, and Get_ replies land in DB session keys. State is shared through static
 * DepartmentModel fields (DecIndex, DecName, value, bsliding, Resource_moneychange, steplength)
 * and session keys such as TabIndex and TaskList, so ChangePanel must run before the calls that
 * read TabIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using LitJson;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Department : DepartmentModel
{
	string[] panellist=new string[]{"Design_option1","Design_option2","Design_option3","Design_option4","Design_option5","Design_option6","Design_option7","Design_option8","Design_option9"};

	/// <summary>
	/// Start time for ChangePanel's timing log; ChangePanel overwrites it on every call.
	/// </summary>
	System.DateTime dt = new System.DateTime();

	string alert_product1research="你3年内没有研发产品1，暂时不能生产1！赶快去研发产品1吧";
	string alert_product2research="你3年内没有研发产品2，暂时不能生产2！赶快去研发产品2吧";
	string alert_product3research="你3年内没有研发产品3，暂时不能生产3！赶快去研发产品3吧";
	
	public static string SpaceAlert="";
	/// <summary>
	/// Snapshot of the raw-balance label taken by ResourceAdd; SetOutView's RawBalance branch
	/// writes this snapshot back.
	/// </summary>
	private string tempRawBalance="";
	
	public delegate void SayHello(string otherName);
	public delegate void AfterClick2Query(string otherName);
	
	/// <summary>
	/// isPost is cleared by ChangePanel and set by ResourceAdd; OnSdValueChange checks it before
	/// reading the RawBalance session value.
	/// </summary>
	private bool isPost=false ,getwebdone=false;
	public string defaultfirstdecname;
	/// <summary>
	/// Prefab that DecClick instantiates as a short-lived confirmation after a decision is
	/// executed; each copy is destroyed two seconds later.
	/// </summary>
	public GameObject DialogBox;
	/// <summary>
	/// Optional label; Get_decvalue clears it only when it is assigned.
	/// </summary>
	public GameObject DecAlert;
	private GameObject Moneybalanceobj;
	private GameObject Lastvalueobj;
	//----
	public static  DepartmentModel.Decision[] Decisions;
	
	
	
	bool GateLimit=false; //是否限制操作
	//====

	DepartmentModel model; //模型

	/// <summary>
	/// Fetched in Awake from the same GameObject; a null result here surfaces only when the field
	/// is used.
	/// </summary>
	DepartmentController Controller; //控制器
	/// <summary>
	/// Created with new rather than fetched as a component, so it has no scene object of its own;
	/// most drawing goes through DepartmentView's static helpers.
	/// </summary>
	DepartmentView view; //视图

	private delegate void MyDele(string str);    //声明一个代理MyDele
	private event MyDele MyEvent;    //声明一个事件

	
	/// <summary>
	/// Resolves the collaborators once, before Start. Because Department itself derives from
	/// DepartmentModel, GetComponent&lt;DepartmentModel&gt;() can return this very component when
	/// no other DepartmentModel sits on the GameObject.
	/// </summary>
	void Awake()
	{
		model = GetComponent<DepartmentModel>();
		view = new DepartmentView();
		Controller = GetComponent<DepartmentController>();
	}

	// Use this for initialization
	void Start () {
		
	}

	public void HelloInEnglish(string otherName)
	{
		print("Hello : " + otherName);
	}

	public void HelloInChinese(string otherName)
	{
		print("你好 :  " + otherName);
	}

	/// <summary>
	/// Calls whichever SayHello method is passed, so the greeting language depends on the delegate
	/// (HelloInEnglish or HelloInChinese), not on this method.
	/// </summary>
	public void Hello(SayHello hello, string otherName)
	{
		hello(otherName);
	}
	/// <summary>
	/// Same pattern as Hello: the caller picks the click handler and this method only invokes it
	/// with the name.
	/// </summary>
	public void AfterClick(AfterClick2Query ClickMethod, string otherName)
	{
		ClickMethod(otherName);
	}
	public void AfterTv(string otherName){
		
		print("Tv:"+otherName);
	}
	public void MyMethod(string str)
	{
		print("方法参数为：" + str);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so these labels follow changes to the stored balance and
		// competitiveness without an explicit refresh, at the cost of several GameObject.Find
		// calls per frame. The format groups thousands and rounds away decimals: 1234567.8 becomes
		// "1,234,568".
		string Balance=float.Parse(DB.Get_CodeBalance("1002","")).ToString("###,###,##0");
		GameObject.Find("Tab2/Panel_competency/Image_Resource/Image_money/Text_moneybalance").GetComponent<Text>().text =""+Balance;
		
		// ResourceCompetitivePower is written by AfterQuery when a Get_CompetitivePower reply
		// arrives; this line is where that reply becomes visible.
		string competitive=float.Parse(DB.Get_Session("ResourceCompetitivePower")).ToString("###,###,##0");
		GameObject.Find("Tab2/Panel_competency/Image_Resource/Image_competitive/Text_moneybalance").GetComponent<Text>().text =""+competitive;
		
		// For the MR department the staff label is the sum of the three shop session values plus
		// one, for example shop1=2, shop2=1, shop3=0 gives "4".
		if(Util.Get_ActiveDept().ToUpper().Equals("MR"))
		{
			string newvalue= ((DB.Get_SessionFloat("shop1")+DB.Get_SessionFloat("shop2")+DB.Get_SessionFloat("shop3")) * 1.0f+1.0f).ToString();
			GameObject.Find("Tab2/Panel_competency/Image_Resource/Image_staff/Text_staffbalance").GetComponent<Text>().text =""+newvalue;
		}
		else if(Util.Get_ActiveDept().ToUpper().Equals("OP"))
		{
			// For the OP department each mak value m contributes floor(m/(m-1)), and one is added
			// to the sum. For example mak1=2, mak2=3, mak3=5 gives 2 + floor(1.5)=1 +
			// floor(1.25)=1 + 1 = 5.
			string newvalue=((int.Parse(Math.Floor(DB.Get_SessionFloat("mak1")/(DB.Get_SessionFloat("mak1")-1)).ToString("########0")))+
			int.Parse(Math.Floor(DB.Get_SessionFloat("mak2")/(DB.Get_SessionFloat("mak2")-1)).ToString("########0"))+
			int.Parse(Math.Floor(DB.Get_SessionFloat("mak3")/(DB.Get_SessionFloat("mak3")-1)).ToString("########0"))+1).ToString("########0");
			GameObject.Find("Tab2/Panel_competency/Image_Resource/Image_staff/Text_staffbalance").GetComponent<Text>().text =""+newvalue;
		}
	}

	//获取默认任务
	protected void GetDefaultTask()
	{
		 // Fetches the task list as a JSON string and only logs it; nothing is stored here.
		 string jsonStr=TaskService.GetTaskList();
		 

		// The three checks map the bracket-only replies "]", "[" and "[]" to an empty string, so
		// the log line below prints only a list that has content.
		if(jsonStr.Equals("]"))
		{
			jsonStr="";
		}
		
		if(jsonStr.Equals("["))
		{
			jsonStr="";
		}
		
		if(jsonStr.Equals("[]"))
		{
			jsonStr="";
		}
		
		if(jsonStr.Length!=0)
		{
			print("tasklist==="+jsonStr);
		}
		
	}
	
	/// <summary>
	/// Panel-facing entry point that only forwards to RefClick.
	/// </summary>
	public void DecView_Ref(string Decname)
	{
		RefClick(Decname);
	}
	
	/// <summary>
	/// Clears any alert text first so a stale message does not stay next to freshly reloaded data.
	/// </summary>
	public void Get_decvalue(string Decname)
	{
		if(DecAlert != null) 
		{
			DecAlert.GetComponent<Text>().text="";
		}
		
		model.RefreshData(Decname);
		
		print("后面的可以取代掉"+Decname);
	}
	
	/// <summary>
	/// Order matters: the sliding flag is cleared before values are reloaded, the decision name is
	/// kept under lastdecname, and the decision is brought to the front only after model data is
	/// refreshed. The two Get_KeyValue calls then ask the server for Noderight and TaskList;
	/// AfterQuery stores a Get_TaskList reply under the TaskList session key.
	/// </summary>
	public void RefClick_m(string Decname)
	{
		DepartmentModel.bsliding=false;
		DB.Set_Session("lastdecname",Decname);
		Get_DecValues();
		model.RefreshData(Decname);
		view.SetDecFront(Decname);
		Get_KeyValue("Get_Noderight","Noderight");
		Get_KeyValue("Get_TaskList","TaskList");
	}
	
	/// <summary>
	/// Thin wrapper so buttons and DecClick share the RefClick_m sequence.
	/// </summary>
	public void RefClick(string Decname)
	{
		RefClick_m(Decname);
	}
	
	/// <summary>
	/// Button entry point; all work happens in DecClick.
	/// </summary>
	public void DecView_Exec(string Decname)
	{
		
		DecClick(Decname);
	}
	
	
	/// <summary>
	/// Executes one decision by name. A negative code 1002 balance or a game year of 7 or later
	/// blocks everything. Otherwise the pending increment is added to the running total, the
	/// decision-specific rules are checked, and the value is posted with
	/// Set_KeyValue("Set_"+Decname, …). The year session is then saved and the whole panel set is
	/// rebuilt.
	/// </summary>
	public void DecClick(string Decname)
	{
		// Runs before any balance or year check, on every click, even when the decision is later
		// rejected.
		Refresh_LessonLoser();
		
		bool bok=true;
		// DB.bLost is recomputed from the balance on each click: any negative balance marks the
		// game lost, while exactly zero still allows decisions.
		float bankbalance=float.Parse(DB.Get_CodeBalance("1002","0"));
		if(bankbalance<0)
		{
			DB.bLost=true;
		}
		else
		{
			DB.bLost=false;
		}
		if(DB.bLost)
		{
			if(GameObject.Find("Canvas/Tab3/Text_Alert") != null)
			{
                GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";
			}

			if (GameObject.Find ("Canvas/Message/Text") != null)
			{
				GameObject.Find ("Canvas/Message/Text").GetComponent<Text> ().text ="<color=#FF0000>资金链断裂，你已经破产了！</color>";
			}
			
		}
		else{
			// Year 7 means six simulated years have passed; from then on a click only shows the
			// end-of-game notice.
			if(int.Parse(DB.GateYear())>=7)
			{
				if(GameObject.Find("Canvas/Tab3/Text_Alert") != null)
				{
					GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>六年经营模拟经营已经结束！</color>";
				}

				if (GameObject.Find ("Canvas/Message/Text") != null)
				{
					GameObject.Find ("Canvas/Message/Text").GetComponent<Text> ().text ="<color=#FF0000>六年经营模拟经营已经结束！</color>";
				}
			}
			else
			{
				// Both shared flags are reset before this decision runs, so a preview left by
				// OnSdValueChange does not leak into the new state.
				DepartmentModel.bsliding=false;
				
				DepartmentModel.Resource_moneychange=0.0f;
				// bMulti is set to true just here, so both accumulation blocks below always run.
				bool bMulti=true;
				
				// vstr is the running total label and cstr the pending increment with thousands
				// commas removed. Both are read at DepartmentModel.DecIndex, which at this point
				// still holds whatever an earlier call set; it is reassigned from Decname only
				// further down.
				string vstr= DepartmentView.T_Value(DepartmentModel.DecIndex).GetComponent<Text>().text;
				string cstr=DepartmentView.T_Add(DepartmentModel.DecIndex).GetComponent<Text>().text.Replace(",","");
				
				if(bMulti)
				{
					// Blank labels count as zero, so float.Parse below gets a number; for example
					// vstr "1200" and cstr "300" display as "1,500".
					if(vstr==null){vstr="";}
					if(vstr.Equals("")){vstr="0";}
					if(cstr==null){cstr="";}
					if(cstr.Equals("")){cstr="0";}
					
					print("监测数据：T_value="+(float.Parse(vstr)+float.Parse(cstr)).ToString("###,###,###,###,##0"));
					
					// This label is already updated before the rules below are checked, so a
					// rejected decision that returns early leaves the updated total on screen.
					DepartmentView.T_Value(DepartmentModel.DecIndex).GetComponent<Text>().text=(float.Parse(vstr)+float.Parse(cstr)).ToString("###,###,###,###,##0");
					
				}
				DepartmentModel.DecName=Decname;
				
							print("执行决策:"+Decname);
							try{
								// Reads the amount from the decision's data label. If the object
								// is missing, the exception is logged and DepartmentModel.value
								// keeps its previous content.
								DepartmentModel.value=GameObject.Find(DepartmentView.Data_objname(Decname)).GetComponent<Text>().text;

							}
							catch(Exception e)
							{
								print("没有找到对象："+Decname+"->"+DepartmentView.Data_objname(Decname)+":"+e.Message);
							}
							// An empty label becomes "0" so the float.Parse calls in the branches
							// below have a number to parse.
							if(DepartmentModel.value.Length==0)
							{
								DepartmentModel.value="0";
								print("value 为空！");
							}
			
			
							// In UGUI the last sibling is drawn on top, so this brings the
							// decision's voucher panel to the front.
							GameObject.Find(DepartmentView.Dec_Vouch(Decname)).transform.SetAsLastSibling();
					
							// Year closing needs Sales1+Sales2+Sales3 above zero and LessonLoser
							// at zero or below; either failure alerts and returns before anything
							// is saved. On success the posted Set_Closeyear is answered through
							// AfterQuery, which requests Get_Closeyear, and that reply is what
							// advances GateYear.
							if(Decname.Equals("Closeyear"))
							{
								//必须经过销售后才可以进入下年度
								string sales1=DB.Get_SessionDefault("Sales1","0");
								string sales2=DB.Get_SessionDefault("Sales2","0");
								string sales3=DB.Get_SessionDefault("Sales3","0");
								string lessonloser=DB.Get_SessionDefault("LessonLoser","0");
								
								if((float.Parse(sales1)+float.Parse(sales2)+float.Parse(sales3))>0)
								{
								}
								else
								{
									AlertMessage("您还没有销售过产品，暂时不能结账！请您赶快销售点商品吧！");
									return;
								}
							
								if(float.Parse(lessonloser)>0)
								{
									AlertMessage("还有队友没开始销售，请稍等！");
									return;
								}
								
								DB.SaveYearSession(DB.GateYear());
								Set_KeyValue("Set_"+Decname,"closeyear",DB.GateYear());
							}
							else if(Decname.Equals("Loan1"))
							{
								if(float.Parse(DepartmentModel.value.Replace(",",""))<=0){
									if(GameObject.Find("Canvas/Tab3/Text_Alert") != null){
										AlertMessage("请拖动滑动条贷点款试试。你要贷款0元？信贷员要哭了！");
										print( "请拖动滑动条贷点款试试。你要贷款0元？信贷员要哭了！");
									}
									bok=false;
									return ;
								}
								
								// bok can only be false on the return path just above, so this
								// block runs whenever execution gets here.
								if(bok)
								{
									Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
									WebView.LogDec(Decname,DepartmentModel.value);
								}
								// Refresh_LoanSum runs after the post and before the year session
								// is saved, the same order the Loan2 and Loan3 branches use.
								Refresh_LoanSum();
								
								DB.SaveYearSession(DB.GateYear());
								
							}
							else if(Decname.Equals("Loan2")){
								// Same rule as Loan1, except the alert is shown without first
								// checking for the alert label.
								if(float.Parse(DepartmentModel.value.Replace(",",""))<=0)
								{
									AlertMessage("请拖动滑动条贷点款试试。你要贷款0元？信贷员要哭了！");
									return ;
								}
								
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								WebView.LogDec(Decname,DepartmentModel.value);
								Refresh_LoanSum();
								
								DB.SaveYearSession(DB.GateYear());
							}
							else if(Decname.Equals("Loan3")){
								if(float.Parse(DepartmentModel.value.Replace(",",""))<=0)
								{
									AlertMessage("请拖动滑动条贷点款试试。你要贷款0元？信贷员要哭了！");
									return ;
								}
								
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								WebView.LogDec(Decname,DepartmentModel.value);
								Refresh_LoanSum();
								
								DB.SaveYearSession(DB.GateYear());
							}
							else if(Decname.Equals("Make1")){
								// Production needs at least one unit of product 1 equipment and
								// some product 1 research in the last three years.
								if(DB.Get_SessionFloat("Device1quantity")<=0)
								{
									AlertMessage("你的产能不足，请购买或者租赁一些产品1的设备！");
									return ;
								}
								
								// The research window sums the value stored for two years back,
								// the previous year and the current one. For example 0 + 50 + 0 =
								// 50 passes, while all zeros blocks production.
								float p1research=DB.Get_SessionFloat("Research1@"+DB.GetPreYear("上上年"))+DB.Get_SessionFloat("Research1@"+DB.GetPreYear("上年"))+DB.Get_SessionFloat("Research1");
								if(p1research<=0)
								{
									AlertMessage("你3年内没有研发产品1，暂时不能生产1！赶快去研发产品1吧！");
									return ;
								}
								
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								WebView.LogDec(Decname,DepartmentModel.value);
								DB.SaveYearSession(DB.GateYear());
							}
							else if(Decname.Equals("Make2")){
								// Same two gates as Make1, applied to product 2's equipment and
								// research keys.
								if(DB.Get_SessionFloat("Device2quantity")<=0)
								{
									AlertMessage("你的产能不足，请购买或者租赁一些产品2的设备！");
									return ;
								}
								
								float p2research=DB.Get_SessionFloat("Research2@"+DB.GetPreYear("上上年"))+DB.Get_SessionFloat("Research2@"+DB.GetPreYear("上年"))+DB.Get_SessionFloat("Research2");
								if(p2research<=0)
								{
									AlertMessage("你3年内没有研发产品2，暂时不能生产！赶快去研发产品2吧！");
									return ;
								}
								
								
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								WebView.LogDec(Decname,DepartmentModel.value);
								DB.SaveYearSession(DB.GateYear());
							}
							else if(Decname.Equals("Make3")){
								// Same two gates as Make1, applied to product 3's keys; this
								// branch posts and saves without a WebView.LogDec call.
								if(DB.Get_SessionFloat("Device3quantity")<=0)
								{
									AlertMessage("你的产能不足，请购买或者租赁一些产品3的设备！");
									return ;
								}
								float p3research=DB.Get_SessionFloat("Research3@"+DB.GetPreYear("上上年"))+DB.Get_SessionFloat("Research3@"+DB.GetPreYear("上年"))+DB.Get_SessionFloat("Research3");
								if(p3research<=0)
								{
									AlertMessage("你3年内没有研发产品3，暂时不能生产！赶快去研发产品3吧！");
									return ;
								}
								
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								
								DB.SaveYearSession(DB.GateYear());
							}
							else if(Decname.ToLower().Equals("salary"))
							{
								float sales1=DB.Get_SessionFloat("sales1");
								float sales2=DB.Get_SessionFloat("sales2");
								float sales3=DB.Get_SessionFloat("sales3");
								if((sales1+sales2+sales3)>0){
									AlertMessage("已经开展销售，工资不能修改了！");
									return ;
								}
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								DB.SaveYearSession(DB.GateYear());
							}
							else
							{
								// Every other decision must have a positive amount. After posting,
								// the three equipment quantities are re-requested because a
								// generic decision can change them.
								if(float.Parse(DepartmentModel.value.Replace(",",""))<=0){
									AlertMessage("请拖动滑动条试试。做一毛不拔的0元决策不是合格的老板哦！");
									return ;
								}
								Set_KeyValue("Set_"+Decname,Decname,DepartmentModel.value.Replace(",",""));
								WebView.LogDec(Decname,DepartmentModel.value); 

								Get_KeyValue("Get_Device1quantity","Device1quantity");
								Get_KeyValue("Get_Device2quantity","Device2quantity");
								Get_KeyValue("Get_Device3quantity","Device3quantity");
								
								DB.SaveYearSession(DB.GateYear());
							}
							// bok is still true at this point on every path that reaches it, so
							// the confirmation dialog always appears after a successful branch.
							if(bok)
							{
								// The dialog is parented under the voucher of the current TabIndex
								// session value (default "1"), placed at a fixed local position,
								// and destroyed after two seconds.
								GameObject DIALOG=GameObject.Instantiate(DialogBox) ;
								DIALOG.transform.parent = GameObject.Find("Tab3/right/DecVouch"+DB.Get_SessionDefault("TabIndex","1")).transform; 
								
								DIALOG.GetComponent<RectTransform>().localPosition= new Vector3(203,-97,0);
								DIALOG.transform.SetAsLastSibling();
								
								Destroy(DIALOG,2.0f);
							}
							// RefClick reloads the data first, then DecIndex is recomputed from
							// the decision's name so the label updates below target this
							// decision's panel.
							RefClick(Decname);
							DepartmentModel.DecIndex = int.Parse(Util.Get_IndexFromDec(Decname));
							//将一次决策的结果累加起来
							
							DepartmentView.T_Add(DepartmentModel.DecIndex).GetComponent<Text>().text="";
							
							if(bMulti)
							{
								print("监测数据：T_value="+(float.Parse(vstr)+float.Parse(cstr)).ToString("###,###,###,###,##0"));
								DepartmentView.T_Value(DepartmentModel.DecIndex).GetComponent<Text>().text=(float.Parse(vstr)+float.Parse(cstr)).ToString("###,###,###,###,##0");
								// The session keeps the total without separators or decimals, for
								// example 1500.4 is stored as "1500", while the label shows
								// "1,500".
								DB.Set_Session(Decname,(float.Parse(vstr)+float.Parse(cstr)).ToString("##############0"));
							}

							// Rebuilds every panel from model data; the slider reset below happens
							// afterwards so the fresh maximum is already in place.
							DecView_init();

							model.Get_Balances();

							//重新把拖动条到归0位置
							if(DepartmentView.S_Slider(DepartmentModel.DecIndex) !=null)
							{
								DepartmentView.S_Slider(DepartmentModel.DecIndex).value=0;
							}
							
							// A second RefClick_m after the rebuild puts this decision back in
							// front and re-requests node rights and tasks.
							RefClick_m(Decname);
				// Marks any task tied to this decision as done, then refreshes tasks and
				// competitiveness from the server.
				TagTaskdone(Decname);
				Get_KeyValue("Get_TaskList","TaskList");
				Get_KeyValue("Get_CompetitivePower","CompetitivePower");
				
			}
			
		}
	} 
	
	/// <summary>
	/// Overrides the base hook with an empty body, so replies routed to AfterQuery2 have no effect
	/// on this screen.
	/// </summary>
	public override void AfterQuery2(string Method,string v )
	{
		
	}
	
	//匹配任务id
	public static void TagTaskdone(string _Decname)
	{
		// Reads the TaskList session value that AfterQuery stores from Get_TaskList replies. An
		// empty value depends on DB.JsonString2TableDict's handling.
		string jsonStr=DB.Get_SessionDefault("TaskList","");
		
		Dictionary<int, Dictionary<string,string>> list=DB.JsonString2TableDict(jsonStr);
		
			// Indexes the dictionary by k from Count-1 down to 0, so it relies on the keys being
			// exactly those consecutive integers; a gap would raise KeyNotFoundException.
			for(int k=list.Count-1;k>=0;k--)
			{
				// Every task whose defaultdec equals the decision name gets its own Set_TaskDone
				// post, so two matching tasks produce two posts. The parameters are cleared before
				// each one so a previous task's iid is not resent.
				if(list[k]["defaultdec"].Equals(_Decname))
				{
					print("任务"+_Decname+"已经完成！");
					 string iid=list[k]["iid"]+"";
					Web.form_parameters.Clear();
					Web.form_parameters.Add("gameuid",  DB.gameuid()   );
					Web.form_parameters.Add("useruid", DB.useruid()  );
					Web.form_parameters.Add("iyear", DB.GateYear()  );
					Web.form_parameters.Add("iid",iid.Replace(",",""));

					Web.PostData("Set_TaskDone");
				}
			}
		
	}
	
	
	/// <summary>
	/// Handles every server reply by method name. The first chain covers competencies and task
	/// completion. A second, independent chain starts at Set_Sales, so replies handled in the first
	/// chain also pass through it: Set_Competencys and Set_TaskDone reach the SET_ branch, and
	/// Get_Competency and Get_Competencys reach the final else.
	/// </summary>
	public override void AfterQuery(string Method,string v)
	{
		if(Method.Equals("Set_Competencys"))
		{
			// After buying a competency, the levels, balances and competitive power are all
			// refreshed; the power reply is stored by the Get_CompetitivePower branch below.
			Refresh_competency2();//刷新提拔情况

							
							Get_Balances();
							WebPage.form_parameters.Clear();
							WebPage.form_parameters.Add("gameuid",DB.gameuid());
							WebPage.form_parameters.Add("useruid",DB.useruid());
							WebPage.form_parameters.Add("iyear",DB.GateYear());
							GetWebData("Get_CompetitivePower",WebPage.form_parameters);
			
		}
		else if(Method.Equals("Get_Competency"))
		{

			// The reply is "name:cost:growth" entries joined by '|', and entry k fills
			// Button_(k+1). For example "Training:500:3" shows funds minus 500 and competitiveness
			// plus 3. Each entry needs all three parts.
			if(v.Length>0)
			{
			string[] list=v.Split('|');
			for(int k=0;k<list.Length;k++)
			{
				string iname=list[k].Split(':')[0];
				string cost=list[k].Split(':')[1];
				string growth=list[k].Split(':')[2];
				
				string B_path="Canvas/Tab2/Panel_competency/competencygroup/Button_"+System.Convert.ToString(k+1);
				GameObject button=GameObject.Find(B_path);
				if(button != null)
				{
					button.transform.Find("Text_name").GetComponent<Text>().text=iname;
					button.transform.Find("Text_change").GetComponent<Text>().text="资金-"+cost+",竞争力+"+growth;
				}
			}
			
			}
			
		}
		else if(Method.Equals("Get_Competencys"))
		{
			
			// The reply is "iid:level" entries joined by '|'. An entry fills the button named by
			// its iid, not by its position, and its grade label becomes " <level>级" (级 = level).
			// Entries without a colon after the first character are skipped.
			if(v.Length>0)
			{
			string[] list=v.Split('|');
			for(int k=0;k<list.Length;k++)
			{
				
				if(list[k].Length>0)
				{
					
					if(list[k].IndexOf(':')>0)
					{
					string iid=list[k].Split(':')[0];
					string level=list[k].Split(':')[1];
					
					string B_path="Canvas/Tab2/Panel_competency/competencygroup/Button_"+iid;
					GameObject button=GameObject.Find(B_path);
					if(button != null)
					{
						button.transform.Find("Text_grade").GetComponent<Text>().text=" "+level+"级";
					}
					else
					{
						print("list [k] 缺少 ':'！");
					}
					}
				}
				else
				{
					print("list [k]=為空 ！");
				}
				
				
			}
			
			}
			
		}
		else if(Method.Equals("Set_TaskDone"))
		{

			// A finished task changes the list, so it is fetched again; the Get_TaskList branch
			// below stores it.
			WebPage.form_parameters.Clear();
			WebPage.form_parameters.Add("gameuid",  DB.gameuid()   );
			WebPage.form_parameters.Add("useruid", DB.useruid()  );
			WebPage.form_parameters.Add("iyear", DB.GateYear()  );
			
			GetWebData("Get_TaskList",WebPage.form_parameters);
		}
	
		
		
		// Reached by every reply, including those already handled above.
		if(Method.Equals("Set_Sales"))
		{
			
							WebPage.form_parameters.Clear();
							WebPage.form_parameters.Add("gameuid",DB.gameuid());
							WebPage.form_parameters.Add("useruid",DB.useruid());
							WebPage.form_parameters.Add("iyear",DB.GateYear());
			
			GetWebData("Get_Sales",WebPage.form_parameters);
		}
		else if(Method.Equals("Set_Closeyear"))
		{
							// Requests the closing result with only gameuid and useruid; the year
							// is not sent.
							WebPage.form_parameters.Clear();
							WebPage.form_parameters.Add("gameuid",DB.gameuid());
							WebPage.form_parameters.Add("useruid",DB.useruid());
							GetWebData("Get_Closeyear",WebPage.form_parameters);
		}
		else if(Method.Equals("Get_Closeyear"))
		{
							
							WebView.LogDec("Closeyear","");
							
							// An empty reply is treated as "0". Any positive result advances the
							// year, for example GateYear "3" becomes "4", and the result is stored
							// under GateYear and Closeyear. The raw reply is kept under
							// Closeyear@<game uid> before the Home scene is loaded. A zero or
							// negative result marks the game lost instead.
							string str=v;
							if(str.Length==0){str="0";}
							if(str.Equals("")){str="0";}
							if(float.Parse(str)>0)
							{
								print("准备进入下一个年度！");
								string gateyear=DB.Get_SessionDefault("GateYear","1");
								string nextyear=(int.Parse(gateyear)+1).ToString();
								DB.Set_Session("GateYear",nextyear);
								DB.Set_Session("Closeyear",nextyear);
								DB.Set_Session("Closeyear@"+DB.Get_GameUid(),v);
								print("年份加1，现在结果是："+DB.GateYear());
								// The Closeyear panel's total label shows the new year number
								// rather than an amount.
								DepartmentView.T_Value(Util.Get_DecIndex("Closeyear")).GetComponent<Text>().text=nextyear;
								//决策文件发生了变化，需要重新加载决策界面
								

									Application.LoadLevel("Home");
									
							}else
							{
								DB.bLost=true;
								if(GameObject.Find("Canvas/Tab3/Text_Alert") != null)
								{
									GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>资金链断裂，你已经破产了！</color>";
								}
								
								if (GameObject.Find ("Canvas/Message/Text") != null)
								{
									GameObject.Find ("Canvas/Message/Text").GetComponent<Text> ().text ="<color=#FF0000>资金链断裂，你已经破产了！</color>";
								}	
								//进入下一个年度失败！
							}
		}
				else if(Method.Equals("Game_New"))
		{
				// Shows the new-game notice and reloads through Reloading after five seconds,
				// giving the message time to be read.
				GameObject.Find ("Canvas/Background/Text_Status").GetComponent<Text> ().text ="您已经成功新开一局游戏，马上退出重进游戏！";
				WebView.LogDec("Game_New","");
					Invoke ("Reloading", 5);
		}
		else if(Method.Equals("Set_Session"))
		{
			// Returns early so session writes do not fall into the generic SET_ branch and trigger
			// a Get_ request of their own.
			return;
		}
		else if(Method.Substring(0,4).ToUpper().Equals("SET_"))
		{
			// Every Set_ reply except Set_DecLog is logged as a decision.
			if(Method.Equals("Set_DecLog"))
			{
				
			}
			else{
				WebView.LogDec(Method,"");
			}
			
			// Requests the Get_ counterpart, for example Set_Loan1 leads to Get_Loan1. It passes
			// form_parameters as the caller left them, before the dictionary is cleared and
			// refilled for the code 1002 balance request below.
			GetWebData(Method.Replace("Set_","Get_"),WebPage.form_parameters);
			
			
			WebPage.form_parameters.Clear();
			WebPage.form_parameters.Add("gameuid",DB.gameuid());
			WebPage.form_parameters.Add("useruid",DB.useruid());
			WebPage.form_parameters.Add("iyear",DB.GateYear());
			WebPage.form_parameters.Add("ccode","1002");
			GetWebData("Get_GLBalance",WebPage.form_parameters);

			Refresh_RawBalance();
			RefreshDecView(DepartmentModel.DecName);
		}
		else if(Method.Equals("Get_GLBalance"))
		{
			print("存储科目余额:"+v);

			// The reply is "code:balance" pairs joined by commas; each pair updates the stored
			// balance for that code.
			string[] list=v.Split(',');
			for(int k=0;k<list.Length;k++)
			{
				string CCode=list[k].Split(':')[0];
				string Balance=list[k].Split(':')[1];
				
				DB.Set_CodeBalance(CCode,Balance);
			}
			

			// Flags that at least one balance reply has been stored.
			DB.Set_Session("LoadingCheck_Balance","1");
		}
		else if(Method.Equals("Get_ResourceBalances"))
		{
			// Same "name:value" comma-separated format as the balance reply, written to the
			// resource balances instead.
			string[] list=v.Split(',');
			for(int k=0;k<list.Length;k++)
			{
				string cname=list[k].Split(':')[0];
				string cvalue=list[k].Split(':')[1];
				DB.Set_ResourceBalance(cname,cvalue);
			}
			
		}
		else if(Method.Equals("Get_TaskList"))
		{
			// Stored as raw JSON; TagTaskdone parses it when a decision completes.
			DB.Set_Session("TaskList",v);

		}
		else if(Method.Equals("Get_CompetitivePower"))
		{
			print("竞争力="+v);
			// Update reads this session key every frame to show competitiveness.
			DB.Set_Session("ResourceCompetitivePower",v);
		}
        else if (Method.Equals("User_Add"))
        {
			// Both user replies store the returned user name, clear the tip text and go to the
			// Home scene.
			DB.Set_Session("username",v);
            print("验证通过！");
			GameObject.Find ("Canvas/Background/Text_Tips").GetComponent<Text> ().text="";
			Application.LoadLevel("Home");
        }
		else if (Method.Equals("User_Add2"))
		{
			DB.Set_Session("username",v);
			print("验证通过！");
			GameObject.Find ("Canvas/Background/Text_Tips").GetComponent<Text> ().text="";
			Application.LoadLevel("Home");
		}
		else
		{
			// A generic Get_X reply is stored under X, for example Get_Noderight is stored under
			// Noderight. DB.RefreshSession then runs for every reply that reaches this else,
			// whether or not it starts with GET_.
			if(Method.Substring(0,4).ToUpper().Equals("GET_"))
			{
				string field=Method.Substring(4,Method.Length-4);
				DB.Set_Session(field,v);
			}
			print("按照公式刷新下存储数据");
			//在读取余额成功后，对部分科目余额需要叠加该年度决策中的产生金额、存货、发运等的判断数据
			DB.RefreshSession();
		}

	}
	
	
	public static void RefreshDecView(string DecName)
	{
		print("实时刷新结果....");
		int i=0;
		while(i<DepartmentModel.maxDecision)
		{
			
			i++;
		}
	}
	
	/// <summary>
	/// 隐藏未开放的决策按钮
	/// </summary>
	public  void HideGateDecision()
	{
		// Disables and relabels decisions the user lacks authority for and hides their voucher
		// panels, then applies year-based locks per department file. GameObject.Find returns only
		// active objects, so a voucher hidden here can no longer be found by its path afterwards.
		print("关卡隐藏的控制！");
				for(int i=0;i<DepartmentModel.maxDecision;i++)
				{
					string path="Tab3/right/DecVouch"+System.Convert.ToString(i+1);
					
					if(Menu.Get_Authority(DepartmentModel.GetDecisionCode(i)))
					{
					}
					else 
					{
							GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(i+1)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
							GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(i+1)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>暂未开放</color>";
							
							GameObject.Find(path).SetActive(false);
						
					}
				}
				
				// Year locks use 1-based decision numbers. In dept_rd, year 1 locks decisions 2
				// and 3 and year 2 locks 3. In dept_mr, year 1 locks 3, 5 and 6, with 5 opening in
				// year 2, and year 2 locks 3 and 6. In dept_op, year 1 locks 2 and 3 and year 2
				// locks 3. From year 3 nothing is locked here.
				int v=int.Parse(DB.GateYear());
				if(FileName.Equals("dept_rd.xml"))
				{
					if(v<=1)
					{
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(2)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(2)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第2年开放</color>";
						
						
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
					}
					else if(v<=2)
					{
						
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
					}
				}
				else if(FileName.Equals("dept_mr.xml"))
				{
					if(v<=1)
					{
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(5)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(6)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(5)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第2年开放</color>";
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(6)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
						
					}
					else if(v<=2)
					{
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(6)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(6)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
						
					}
				}
				else if(FileName.Equals("dept_op.xml"))
				{
					if(v<=1)
					{
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(2)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(2)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第2年开放</color>";
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
						
					}
					else if(v<=2)
					{
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
						GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(3)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>第3年开放</color>";
					}
				}
				
	}

	public void DecView_init()
	{
		
		string Decname="";
		// Caps the loop at nine decisions, the number of DecVouch panel paths the screen
		// addresses.
		if(DepartmentModel.maxDecision>9){DepartmentModel.maxDecision=9;}
		
		DepartmentView.T_Duty_SetValue(0, DepartmentModel.GetDuty(0));
		//竞争力
		Refresh_competency();
		Refresh_competency2();
		
		// Model values and balances are loaded before the loop because the labels and slider
		// limits below read them.
		model.Get_DecValues();
		model.Get_Balances();
		
		//输赢记录
		Refresh_LessonLoser();
		
		// Model getters and T_*_SetValue take the 0-based i, while scene paths and S_Slider use
		// i+1.
		for(int i=0;i<DepartmentModel.maxDecision;i++)
		{
			Decname =DepartmentModel.GetDecisionName(i);
			
			// The OK buttons are hidden only when GateYear is exactly "7", the year after the
			// sixth simulated year.
			if(DB.GateYear().Equals("7"))
			{
				
				if(GameObject.Find("Tab3/right/DecVouch"+(i+1).ToString()+"/Button_ok")!=null)
				{
					GameObject.Find("Tab3/right/DecVouch"+(i+1).ToString()+"/Button_ok").SetActive(false);
				}
			}
				
			DepartmentView.T_TimePercent_hide(i+1);

				
				
				DepartmentView.T_Desidename_SetValue(i,DepartmentModel.GetDecisionName(i));
				// The time label gets the suffix 分钟 (minutes) and the rate label a percent sign.
				DepartmentView.T_Time_SetValue(i, DepartmentModel.GetDecisionTime(i)+"分钟");
				DepartmentView.T_Rate_SetValue(i, DepartmentModel.GetDecisionRate(i)+"%");
				DepartmentView.T_DecisionDesc_SetValue(i,DepartmentModel.GetDecisionDesc(i));
				DepartmentView.T_CompetitivePower_SetValue(i, DepartmentModel.GetDecisionCompetitivePower(i));
				DepartmentView.T_Opportunity_SetValue(i, DepartmentModel.GetDecisionOpportunity(i));
				DepartmentView.T_Goodwill_SetValue(i,DepartmentModel.GetDecisionGoodwill(i));
				
				DepartmentView.T_Value_SetValue(i);
				
				string DecborderName="Tab3/right/DecVouch"+System.Convert.ToString(i+1)+"/Image_blackboard/Image_border/ResourcePara";
				
				
				
				if(GameObject.Find(DecborderName)!=null)
				{
					GameObject.Find(DecborderName).SetActive(false);
				}
				
				
				// Same authority rule as HideGateDecision, repeated so panels are gated each time
				// the screen is rebuilt.
				if(Menu.Get_Authority(DepartmentModel.GetDecisionCode(i)))
				{
				}
				else 
				{
					
					GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(i+1)+"/Image_designframe/button_decision").GetComponent<Button>().interactable=false;
					GameObject.Find("Tab3/left/Decision"+System.Convert.ToString(i+1)+"/Image_designframe/Text_name").GetComponent<Text>().text="<color=#E16D6DFF>暂未开放</color>";
					
						GameObject.Find("Tab3/right/DecVouch"+System.Convert.ToString(i+1)).SetActive(false);
				}
				
				// Decisions with a slider get a computed maximum; fixed-cost decisions show their
				// cost directly, formatted so "2500" displays as "2,500".
				if(DepartmentView.S_Slider(i+1)!=null)
				{
					SetSliderMaxValue(i+1);
				}
				else
				{
					DepartmentView.T_Change_SetValue(i,DepartmentModel.GetDecisionCost(i));
					DepartmentView.T_Add_SetValue(i,float.Parse(DepartmentModel.GetDecisionCost(i)).ToString("####,###,##0"));
				}

				SetBalanceFrame(i);
						
			
		}
		
	}

	//设置余额框
	private void SetBalanceFrame(int i){
		// Decisions without a limit show the code 1002 money balance and hide the raw-material
		// frame, and the pending money change is reset. Limited decisions show the raw frame
		// instead. The name checks below then override both cases.
		if (DepartmentModel.GetLimit (i).Length == 0)
		{
			DepartmentModel.Resource_moneychange = 0;
			DepartmentView.Set_MoneyBalance(i+1,DB.Get_CodeBalance("1002", ""));
			if(DepartmentView.T_MoneyBalanceFrame(i+1) != null)
			{
				DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(true);
			}
			
			if(DepartmentView.T_RawBalance(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(false);
			}
		}
		else{ 
			if(DepartmentView.T_RawBalance(i+1) != null)
			{
				DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(true);
			}
		}
		
		// Price decisions show neither frame; Make decisions always hide the money frame and show
		// the raw-material frame when it exists.
		string DecName= Util.Get_DeptDecName(Util.Get_ActiveDept(),i);
		if(DecName.Equals("Price1"))
		{
			if(DepartmentView.T_MoneyBalanceFrame(i+1) != null)
			{
				DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			}
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(false);
			}
		}
		else if(DecName.Equals("Price2"))
		{
			if(DepartmentView.T_MoneyBalanceFrame(i+1) != null)
			{
				DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			}
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(false);
			}
		}
		else if(DecName.Equals("Price3"))
		{
			if(DepartmentView.T_MoneyBalanceFrame(i+1) != null)
			{
				DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			}
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(false);
			}
		}
		else if(DecName.Equals("Make1"))
		{
			DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(true);
			}
		}
		else if(DecName.Equals("Make2"))
		{
			DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(true);
			}
		}
		else if(DecName.Equals("Make3"))
		{
			DepartmentView.T_MoneyBalanceFrame(i+1).SetActive(false);
			
			if(DepartmentView.T_RawBalanceFrame(i+1) != null)
			{
				DepartmentView.T_RawBalanceFrame(i+1).SetActive(true);
			}
		}
				
	}
	
	/// <summary>
	/// 设置拖动条，根据余额、限额、倍数和步长计算最大值
	/// </summary>

	public static void SetSliderMaxValue(int index)
	{

		// index is the 1-based panel number and decIndex the 0-based model index. Sliderless
		// decisions just receive their fixed cost price in T_Add and its ParameterList.
		int decIndex=index-1;
		string DecName=Util.Get_DeptDecName(Util.Get_ActiveDept(),decIndex);
		if(DepartmentView.S_Slider(index)==null)
		{
			DepartmentView.T_Add(index).GetComponent<Text>().text=DepartmentModel.GetDecisionCostPrice(decIndex);
			DepartmentView.T_Add(index).GetComponent<ParameterList>().set_para1(DepartmentModel.GetDecisionCostPrice(decIndex));
		}
		else
		{
			
			// The slider's ParameterList carries para1 (unit cost), para2 (price) and para3 (step)
			// to OnSdValueChange; it is reset first so a stale cost cannot survive an early exit.
			DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para1("0");
			DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para2("0");
			
			
			string step=DepartmentModel.GetStep(decIndex);
			
			if(step==null){step="";}
			if(step.Equals("")){step="1";}
			
			DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para3(step); 
			
			
			// The budget is the code 1002 money balance when the decision has no limit. With a
			// limit and a raw-balance label it is the I01 resource balance. A "plant" limit
			// without that label leaves the budget at zero. A negative budget is clamped to zero.
			float TotalBalance=0;
			if(DepartmentModel.GetLimit(decIndex).Length==0)
			{
				TotalBalance=float.Parse(DB.StrToMoney(DB.Get_CodeBalance("1002","")));
			}
			else{
				if(DepartmentView.T_RawBalance(index) != null)
				{
					TotalBalance=float.Parse(DB.StrToMoney(DB.Get_ResourceBalance("I01","")));
				} 
				else if(DepartmentModel.GetLimit(decIndex).Equals("plant"))
				{
				}
			}
			
			
			if(TotalBalance<0)
			{
				TotalBalance=0;
			}

			
			float decisioncost=0 ;
			int tempvalue=0;
			
			string vcost=DepartmentModel.GetDecisionCost(decIndex);
			if(vcost==null){vcost="";}
			if(vcost.Trim().Length==0){vcost="0";}
			
			// A zero cost means the slider counts quantity: the maximum defaults to 100 or comes
			// from the limit formula, and para1 "0" with para2 "1" make OnSdValueChange report
			// cost equal to quantity.
			if(vcost.Equals("0"))
			{
				//数量为0时，余额和最大替换为上限
				tempvalue=100;
				
				string LimitDesc=DepartmentModel.Getlimit1(decIndex);
				if(LimitDesc.Length>0)
				{
					tempvalue=(int)float.Parse(DB.CalculatLimit(LimitDesc));
				}
				
				DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para1("0");//onebalance
				DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para2("1");//rawbalance1
				
				DepartmentView.T_Add(index).GetComponent<ParameterList>().set_para1(DepartmentModel.GetDecisionPrice(decIndex));
			}
			else
			{
				// Each slider tick costs cost × step, so the maximum is how many ticks the budget
				// covers. For example a budget of 10,000 with cost 300 and step 2 gives
				// floor(10000/600) = 16. A "plant" limit uses the whole budget as the count
				// instead.
				decisioncost=float.Parse(DepartmentModel.GetDecisionCost(index-1))*float.Parse(step);
				if(decisioncost==0)
				{
					tempvalue=0;
				}
				else
				{
					tempvalue=Mathf.FloorToInt(TotalBalance/decisioncost);
				}
				
				if(DepartmentModel.GetLimit(decIndex).Equals("plant"))
				{
					tempvalue=Mathf.FloorToInt(TotalBalance);
				}
				
				
				string vmax=DepartmentModel.GetMax(decIndex);
				// A max of "0" means uncapped; otherwise the count is clipped, so 16 with a max of
				// 10 becomes 10.
				if(!vmax.Equals("0"))
				{
					if(tempvalue>int.Parse(vmax))
					{
						tempvalue=int.Parse(vmax);
					}
				}


				//限额

				string Limit=DepartmentModel.Getlimit1(decIndex);
				// A blank limit or one whose limit, ratio and adjust are all empty is skipped. A
				// positive limit caps a positive count and replaces a zero count, so a budget of 0
				// with limit 5 still allows 5. A limit of zero or below forces the maximum to 0.
				if(Limit.Trim().Length>0&&!Limit.Trim().Equals("{\"limit\":\"\",\"ratio\":\"\",\"adjust\":\"\"}"))
				{
					int limitValue=(int)float.Parse(DB.CalculatLimit(Limit));
					if(limitValue>0)
					{
						if(tempvalue>0)
						{
							if(tempvalue>limitValue)
							{
								tempvalue=limitValue;
							}
						}else
						{
							tempvalue=limitValue;
						}
					}
					else
					{
						tempvalue=0;
					}
				}
				
				
				DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para1(DepartmentModel.GetDecisionCost(decIndex));//onebalance
				
				DepartmentView.S_Slider(index).GetComponent<ParameterList>().set_para2(DepartmentModel.GetDecisionPrice(index-1));//rawbalance1
				
				DepartmentView.T_Add(index).GetComponent<ParameterList>().set_para1(DepartmentModel.GetDecisionPrice(decIndex));
			}
			
			
			string interim=tempvalue.ToString("########0");
			
			// maxValue is counted in ticks; OnSdValueChange multiplies the tick count by the step.
			DepartmentView.S_Slider(index).maxValue=tempvalue;
			Debug.Log("SetSliderMaxValue最大值="+interim);
		}
		
		
		
	}
	
	/// <summary>
	/// index is the 1-based tab number as a string. It is stored as TabIndex, which DecClick,
	/// OnSdValueChange and SetOutView read later, and it selects DecName from the 0-based list
	/// before the panel is raised.
	/// </summary>
	public void ChangePanel(string index)
	{
		//select index
		//设置TabIndex
		DB.Set_Session("TabIndex",index);
		
		isPost=false;

      DepartmentModel.DecName =  Util.Get_DeptDecName(Util.Get_ActiveDept(),int.Parse(index)-1);
		
		//第（x+1）的tab按钮被点击
		//打开对应的决策界面并各种赋值
		
		GameObject curPanel=GameObject.Find(DepartmentView.DecVouch_url(int.Parse(index)));
		dt=System.DateTime.Now;
		Debug.Log("change panel:"+curPanel.name);
 								curPanel.transform.SetAsLastSibling();
		
								curPanel.transform.SetAsLastSibling();
		
		// The measured span covers only the two SetAsLastSibling calls; Duration makes it positive
		// even though Now is subtracted from the earlier time.
		TimeSpan ts=dt.Subtract(System.DateTime.Now).Duration();
		
		
		string s="Debug:切换"+index+"完毕"+System.DateTime .Now .ToUniversalTime() .ToString ()+" 耗时："+System.Convert.ToString(ts);
		
		Debug.Log(s);
	}
	
	public void OnSdValueChange(int index)
	{
		//获取决策改变后最终的耗费产品的结果
		DepartmentModel.bsliding=true;

		//滑动条滑动时，获取当前拖动条位置对应的 类型(如：商品品牌名称)、和价格等参数
		if(DepartmentModel.steplength==0) //拖动条再次被点击时，防止拖动条真实值与拖动条的步长参数冲突
		{
			DepartmentModel.steplength=1;
		}
		// steplength comes from the slider's para3 set by SetSliderMaxValue, with a blank value
		// read as 1.
		string newstep=DepartmentView.S_Slider(index).GetComponent<ParameterList>().get_para3();
		if(newstep==null){newstep="";}
		if(newstep.Equals("")){newstep="1";}
		DepartmentModel.steplength=int.Parse(newstep);
		
		// Converts slider ticks to units, for example 4 ticks with step 25 gives "100".
		int tempvalue=Convert.ToInt32(DepartmentView.S_Slider(index).value);
		string sliderTotal=(tempvalue*DepartmentModel.steplength).ToString();
		
	
			string decValuesName=DepartmentView.Add_objname(DB.Get_SessionDefault("TabIndex","1"));
			string Product=DepartmentView.S_Slider(index).GetComponent<ParameterList>().get_para1();
			
			string RawBalance=DepartmentView.S_Slider(index).GetComponent<ParameterList>().get_para2();
			
			
			if(Product==null){Product="";}
			if(Product.Equals("")){Product="0";}
			
			if(RawBalance==null){RawBalance="";}
			if(RawBalance.Equals("")){RawBalance="0";}
			
			// Product is compared as a string, so only exactly "0" selects the quantity mode;
			// "0.0" would take the cost branch.
			if(Product.Equals("0"))
			{
				if(DepartmentView.T_Change(index)!=null)
				{
					// In quantity mode the amount is units × price, for example 100 × 1 = "100".
					// The money change is recorded as positive and T_Add shows the same amount for
					// every decision.
					DepartmentView.T_Change(index).GetComponent<Text>().text=
						(float.Parse(sliderTotal)*float.Parse(RawBalance)).ToString("###,###,##0");
				}
				
				//添加的数量 
				if(DepartmentView.T_MoneyBalance(index)!=null)
				{
					DepartmentModel.Resource_moneychange=float.Parse(sliderTotal)*float.Parse(RawBalance);
				}
				
				if(DepartmentView.T_Add(index)!=null)
				{
					if(DepartmentModel.DecName.Equals("Price1")||DepartmentModel.DecName.Equals("Price2")||DepartmentModel.DecName.Equals("Price3")){
						DepartmentView.T_Add(index).GetComponent<Text>().text=
						(float.Parse(sliderTotal)*float.Parse(RawBalance)).ToString("###,###,##0");
					}else{
						DepartmentView.T_Add(index).GetComponent<Text>().text=
						(float.Parse(sliderTotal)*float.Parse(RawBalance)).ToString("###,###,##0");
					}
					//决策的金额显示
				}
			}
			else
			{
				if(DepartmentView.T_Change(index)!=null)
				{
					DepartmentView.T_Change(index).GetComponent<Text>().text=
						(float.Parse(sliderTotal)*float.Parse(Product)).ToString("###,###,##0");
				}
				
				if(DepartmentView.T_MoneyBalance(index)!=null)
				{
					// In cost mode the money change is negative and the preview is balance plus
					// change, for example 10,000 − 100 × 30 shows "7,000". T_Add shows only the
					// unit count here.
					DepartmentModel.Resource_moneychange=-float.Parse(sliderTotal)*float.Parse(Product);
					DepartmentView.Set_MoneyBalance(index,(float.Parse(DB.Get_CodeBalance("1002","0"))+DepartmentModel.Resource_moneychange).ToString("###,###,##0"));

					//余额减去决策值
				}
				
				 
				//T_Rawbalance原料库存余额
				if(DepartmentView.T_RawBalance(index)!=null)
				{
					if(!isPost)
					{
					float tempRawvalue=float.Parse(DB.StrToMoney(DB.Get_SessionDefault("RawBalance","0")));
					}
				}
				
				if(DepartmentView.T_Add(index)!=null)
				{
					DepartmentView.T_Add(index).GetComponent<Text>().text=
						(float.Parse(sliderTotal)).ToString("###,###,##0");
				}
			}
			
			// The model getters below are 0-based, while index addresses the 1-based panel.
			int tempdecindex = index-1;

			if(DepartmentView.T_CompetitivePower(index)!=null)
			{
				//决策的竞争力变化
				DepartmentView.T_CompetitivePower(index).GetComponent<Text>().text=
				"+"+(float.Parse(sliderTotal)*float.Parse(DepartmentModel.GetDecisionCompetitivePower(tempdecindex))).ToString("###,###,##0");
			}
			
			
			if(DepartmentView.T_Opportunity(index)!=null)
			{
				DepartmentView.T_Opportunity(index).GetComponent<Text>().text=
				"+"+(float.Parse(sliderTotal)*float.Parse(DepartmentModel.GetDecisionOpportunity(tempdecindex))).ToString("###,###,##0");
			}
			
			if(DepartmentView.T_Goodwill(index)!=null)
			{
				DepartmentView.T_Goodwill(index).GetComponent<Text>().text=
				"+"+(float.Parse(sliderTotal)*float.Parse(DepartmentModel.GetDecisionGoodwill(tempdecindex))).ToString("###,###,##0");
			}

	}
	
	public void ResourceAdd()
	{
		// Takes the raw-balance label of the current DecIndex as the value SetOutView restores
		// later, and marks that a resource post is under way.
		tempRawBalance=DepartmentView.T_RawBalance(DepartmentModel.DecIndex).GetComponent<Text>().text;
		isPost=true;
	}
	
	public void ResourceBalance()
	{
		Refresh_CompetitivePowerBalance();
		Refresh_OpportunityBalance();
		Refresh_GoodwillBalance();
		Refresh_RawBalance();
	}
	
	/// <summary>
	/// Writes one result into its display. The resource branches read from the session rather than
	/// from value, the RawBalance branch restores ResourceAdd's snapshot, and the MoneyBalance
	/// branch resets the pending change before showing the balance on the current tab. Afterwards
	/// the slider is zeroed and the OK button is shown again.
	/// </summary>
	private void SetOutView(string DecName, string value)
	{
		if(value==null){value="";}
		if(value.Equals("")){value="0";}

		string tabIndex=DB.Get_SessionDefault("TabIndex","1");
		if(tabIndex == null){tabIndex="";}
		if(tabIndex.Equals("")){tabIndex="1";}
		
		//是否有没有拖动条的决策
		if(DecName.Equals("ResourceCompetitivePower"))
		{
			string dIndex=System.Convert.ToString(Util.Get_DecIndex(DecName));
			DepartmentView.T_CompetitivePower(int.Parse(dIndex)).GetComponent<Text>().text=DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower","0"));
			//竞争力来源
		}
		else if(DecName.Equals("ResourceOpportunity"))
		{
			string dIndex=System.Convert.ToString(Util.Get_DecIndex(DecName));
			DepartmentView.T_Opportunity(int.Parse(dIndex)).GetComponent<Text>().text=DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceOpportunity","0"));

			
		}
		else if(DecName.Equals("ResourceGoodwill"))
		{
			string dIndex=System.Convert.ToString(Util.Get_DecIndex(DecName));
			DepartmentView.T_Goodwill(int.Parse(dIndex)).GetComponent<Text>().text=DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceGoodwill","0"));

		}
		else if(DecName.Equals("ResourceExperience"))
		{
			string ObjURL="Tab3/right/DecVouch"+Util.Get_DeptDecIndex(Util.Get_ActiveDept())+"/Image_blackboard/Image_border/ResourcePara"+"/Button_experience/Text";
			
			GameObject GameObj1=GameObject.Find(ObjURL);
			
			if(GameObj1!=null)
			{
				GameObj1.GetComponent<Text>().text=float.Parse(DB.Get_SessionDefault("ResourceExperience","0")).ToString("###,###,##0");
			}
		}
		else if(DecName.Equals("RawBalance"))
		{
							print("RawBalance:="+DB.Get_SessionDefault("RawBalance","0"));
							string vstr=DB.Get_SessionDefault("RawBalance","0");
							print("为什么总是执行不到？");
							DepartmentView.T_RawBalance(DepartmentModel.DecIndex).GetComponent<Text> ().text = tempRawBalance;
		}
		else if(DecName.Equals("MoneyBalance"))
		{
			print("Debug4:金钱余额为："+float.Parse(value).ToString("###,###,##0"));
			DepartmentModel.Resource_moneychange = 0;
			DepartmentView.Set_MoneyBalance(int.Parse(tabIndex),float.Parse(value).ToString("###,###,##0"));
		}
		else
		{
			//显示字段对象
			GameObject GameObj=GameObject.Find(DepartmentView.View_objname(DecName));
			GameObj.GetComponent<Text>().text=float.Parse(value).ToString("###,###,##0");
		}
		
		if(DepartmentView.Slider_objname(DecName)!=null)
		{
			Slider borderObj=GameObject.Find(DepartmentView.Slider_objname(DecName)).GetComponent<Slider>();
			borderObj.value=0;
		}
		
		Debug.Log("显示："+DB.Get_SessionDefault("TabIndex","1")+" value="+value);
		GameObject.Find ("Tab3/right/DecVouch"+DB.Get_SessionDefault("TabIndex","1")+"/Button_ok").SetActive(true);
		
		//简单决策的对话框
		if(DecName.Equals("Survey1")||DecName.Equals("Survey2")||DecName.Equals("Survey3")||DecName.Equals("Advert"))
		{
			Debug.Log("隐藏："+DB.Get_SessionDefault("TabIndex","1")+" value="+value);
			if(float.Parse(value)>0)
			{
				GameObject.Find ("Tab3/right/DecVouch"+DB.Get_SessionDefault("TabIndex","1")+"/Button_ok").SetActive(false);
			}
		}
		
		Debug.Log("显示/隐藏："+DB.Get_SessionDefault("TabIndex","1")+" value="+value);
		string SpenObjectName =DepartmentView.Add_objname(DB.Get_SessionDefault("TabIndex","1"));
		Debug.Log("清空增加值:"+SpenObjectName);
 
		// For sliderless decisions the pending amount is copied into the spend label; for slider
		// decisions the pending amount is cleared.
		GameObject spenObj= GameObject.Find(SpenObjectName);
		if(spenObj!=null) {
			if(DepartmentView.Slider_objname(DecName)==null){
				Debug.Log("spend="+DecName+":"+DepartmentView.Spend_objname(DecName));
				if(GameObject.Find(DepartmentView.Spend_objname(DecName))!=null)
					GameObject.Find(DepartmentView.Spend_objname(DecName)).GetComponent<Text>().text=spenObj.GetComponent<Text>().text;
			}else{
			spenObj.GetComponent<Text>().text="";
			}
		}
	}

	/// <summary>
	/// Shows the message in red and clears it after two seconds. Overlapping calls share one label,
	/// so a message shown at t=1 is cleared at t=2 by the coroutine started at t=0.
	/// </summary>
	public void AlertMessage(string message){
			StartCoroutine (WaitAndViewAlert(message, 2.0f));
	}

	IEnumerator WaitAndViewAlert(string message,float waitTime){
		if(GameObject.Find("Canvas/Tab3/Text_Alert") != null)
		{
			GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="<color=#FF0000>"+message+"</color>";
		}

		yield return new WaitForSeconds (waitTime);
		
		if(GameObject.Find("Canvas/Tab3/Text_Alert") != null)
		{
			GameObject.Find("Canvas/Tab3/Text_Alert").GetComponent<Text>().text="";
		}
	}

	/// <summary>
	/// Only Price1 to Price3 mirror the typed price into T_Add, for example "1234.6" shows as
	/// "1,235". float.Parse throws FormatException on text that is not a number, such as an empty
	/// field.
	/// </summary>
	public void InputPrice(int index){
		InputField obj =GameObject.Find (DepartmentView.DecVouch_url(index)+"/InputField").GetComponent<InputField> ();
		string price = obj.text;
		if(DepartmentView.T_Add(index)!=null)
				{
					if(DepartmentModel.DecName.Equals("Price1")||DepartmentModel.DecName.Equals("Price2")||DepartmentModel.DecName.Equals("Price3")){
						DepartmentView.T_Add(index).GetComponent<Text>().text=
						(float.Parse(price)).ToString("###,###,##0");
					}
				}
	}

	/// <summary>
	/// Called by name through Invoke in AfterQuery's Game_New branch, so renaming this method
	/// silently stops the reload.
	/// </summary>
	private void Reloading()
	{
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// 购买能力
	/// </summary>
	/// <param name="index">Index.</param>
	public void Set_competencys(string index){
		// Posts a competency purchase for slot index with a fixed cost of "1" and the session
		// department name; AfterQuery's Set_Competencys branch handles the reply.
		WebPage.form_parameters.Clear();
				WebPage.form_parameters.Add("gameuid",DB.gameuid());
				WebPage.form_parameters.Add("useruid",DB.useruid());
				WebPage.form_parameters.Add("dept",DB.Get_Session("deptname"));
				WebPage.form_parameters.Add("iyear",DB.GateYear());
				WebPage.form_parameters.Add("iseq",index);
				WebPage.form_parameters.Add("cost","1");
			GetWebData("Set_Competencys",WebPage.form_parameters);
	}
	
	
	/// <summary>
	/// i is 0-based and the label is panel i+1. The label shows balance plus v, so a balance of
	/// "5000" with v = -1200 displays "3,800", and a blank balance counts as 0.
	/// </summary>
	public static void T_MoneyBalance_SetValue(int i, float v)
	{
			string BALANCE_ACCOUNT1002=DB.Get_CodeBalance("1002","");
			if(BALANCE_ACCOUNT1002.Equals(""))
			{
				BALANCE_ACCOUNT1002 = "0";
			}
			if(DepartmentView.T_MoneyBalance(i+1) != null)
			{
				 DepartmentView.T_MoneyBalance(i+1).GetComponent<Text>().text=(float.Parse(BALANCE_ACCOUNT1002)+v).ToString("###,###,##0");
			}
		
	}

}
