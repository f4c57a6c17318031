/*
 * Drives the market screen. Each frame it reads DB session values to show funds, competitive
 * power, goodwill, ranking and the capacity of the product chosen in the "Province" key (P1, P2 or
 * P3). Start sets the product, calls the DepartmentModel found on "Main Camera" and sends balance
 * and market-queue requests, whose replies come back through Parse_MarketQueue. While the session
 * BidsList is empty, Update calls RefreshBids every three seconds. Once it is filled,
 * RefreshMarket builds the order bags under the Anchorlist children one time and a 90-tick
 * countdown starts. The static bstop flag ends the countdown, set by SetProgress when orders reach
 * capacity or by LeftSecond when time runs out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Unity component built on WebView; it uses the base GetWebData call and a sibling Queue component
/// that takes keyed hint messages through push, while Update calls pop once per frame.
/// </summary>
public class Marketing : WebView {
	
	///<summary>
	/// 倒计时时间设定为90秒
	/// </summary>  
	private  string  maxsecond = "90";	
	/// <summary>
	/// Production capacity of the current product, read from session key Make1, Make2 or Make3 in
	/// M_GetMaxValue.
	/// </summary>
	public  	int max_make = 0;						//可生产最大量
	/// <summary>
	/// Sales capacity from the department policy expression; the smaller of this and max_make is
	/// the progress bar maximum.
	/// </summary>
	public  	int max_sales = 0;						//最大销售能力
	/// <summary>
	/// Orders already taken for the current product, read from Sales1, Sales2 or Sales3; it is the
	/// progress bar value.
	/// </summary>
	public  	int now_sales = 0;						//已接订单数量	
	/// <summary>
	/// Seconds since the last countdown tick; it is reset to 0 after each tick, so ticks come a
	/// little over one second apart.
	/// </summary>
	private float  timer = 0;						// 倒计时时间计数器
	/// <summary>
	/// Seconds waited while the session bid list is empty; past 3 it triggers RefreshBids and
	/// resets.
	/// </summary>
	private float refreshinterval=0;
    /// <summary>
    /// Countdown left, kept as text and read back with int.Parse on each tick, so it must stay
    /// plain integer text.
    /// </summary>
    string daojishi;            //倒计时秒
    private bool processend = true;                //收取返回结果处理结束{或超时、异常处理结束}
    private int i = 0;

	/// <summary>
	/// Static, so one flag serves every instance; while true, Update only pins the display to 0 and
	/// LeftSecond is not called. Start sets it back to false.
	/// </summary>
	public static bool bstop;                //是否终止循环标识
	public GameObject victory;               //胜利标识符
	public GameObject fail;                  //失败标识符
    public GameObject noworder;               //没有订单标识

    private float money1;                     //现有资金
    /// <summary>
    /// Index into the parsed order quantities for the next bag. NextGoldbag increments it after
    /// each anchor and nothing here resets it, so on the first RefreshMarket anchor i shows order
    /// i.
    /// </summary>
    private int goldindex=0;                        //市场订单序号
    private bool getBidsdone;               //市场订单GET处理标识
    public GameObject ViewBids;               //购物袋
    public GameObject Label_power;
    public GameObject Label_goodwill;
    public GameObject Label_money;
    public GameObject Label_queue;           //市场队列
    public GameObject Label_maxmake; 
    public GameObject Label_maxsale; 
    public GameObject Label_Position;
    public GameObject progressbar_step;
    public GameObject progressbar_sum;
    public GameObject Messagebox;

    private  string marketproduct;             
    public GameObject playerprefab;   
    /// <summary>
    /// Parsed JSON array of orders; each element read needs a "quantity" field whose text parses as
    /// int.
    /// </summary>
    private JsonData JsonBids;                      //订单列表
    /// <summary>
    /// Static product code from session "Province", reloaded in Start and each Update; the bid, bag
    /// and queue methods branch on it.
    /// </summary>
    public static string para;
    /// <summary>
    /// False until RefreshMarket runs, so Update builds the market bags once per visit to the
    /// screen.
    /// </summary>
    private bool isPostBack;
    public GameObject Team_User;                   //用户及组别名称
    /// <summary>
    /// Taken in Awake from this object's DepartmentModel; the other methods reach a model through
    /// _Model() instead.
    /// </summary>
    private DepartmentModel model;                    //数据模型

	/// <summary>
	/// Running angle used by ChangeArray; Start resets it to 0.
	/// </summary>
	private float xuanzhuanjiaodu=0f;

  // 初始化取得资源情况
	void Start () {
		
        processend = true;
		// Queued under key closeyearhint, so a later push with the same key can be told apart by
		// the Queue component.
		base.GetComponent<Queue> ().push ("closeyearhint", "退出后请进入财务部年度结账，自动进入下一个年度！");	

		Config.LoadDeptPolicy ("SL");
		//判断当前产品
        string CurrentProduct = DB.Get_Session("Province").ToUpper();
        // An empty or "0" Province means no product chosen: P1 is set, and the menu move is
        // recorded from the previous newmenu (Home if none) to Province.
        if (CurrentProduct.Equals("") || DB.Get_Session("Province").Equals("0"))
        {
            DB.Set_Session("Province", "P1");
            CurrentProduct = "P1";
            DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
            DB.Set_Session("newmenu", "Province");
        }
        // Only P1, P2 and P3 load shop data; any other code loads none.
        if (CurrentProduct.Equals("P1"))
        {
            _Model().Get_Shop1();
        }
        else if (CurrentProduct.Equals("P2"))
        {
            _Model().Get_Shop2();

        }
        else if (CurrentProduct.Equals("P3"))
        {
            _Model().Get_Shop3();
        }

        //获取余额
        RefreshBalance();
        Vector2 nativeResolution;
        nativeResolution = DB.NativeResolution;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float aspect = screenWidth / screenHeight;
        Vector3 offset = Vector3.zero;

        // If the screen is narrower than the native layout, width sets the scale, else height.
        // E.g. native 1280x720 on a 1024x768 screen: 1.333 < 1.778, so the factor is 1024/1280 =
        // 0.8, also saved to session as text.
        if (aspect < nativeResolution.x / nativeResolution.y)
        {
            //This indicates the screen is taller than the aspect
            print("screen is taller");
            DB._guiScaleFactor = (Screen.width / nativeResolution.x);
            DB.Set_Session("guiScaleFactor", DB._guiScaleFactor.ToString());
            print("aspect:=" + aspect.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());

            // In that example the vertical margin is (768 - 720*0.8)/2 = 96 pixels.
            offset.y += (Screen.height - nativeResolution.y * DB._guiScaleFactor) * 0.5f;
        }
        else
        {
            //This indicates the screen is wider than the aspect.
            print("screen is wider");
            DB._guiScaleFactor = Screen.height / nativeResolution.y;
            DB.Set_Session("guiScaleFactor", DB._guiScaleFactor.ToString());
            print("aspect:=" + aspect.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());
            offset.x += (Screen.width - nativeResolution.x * DB._guiScaleFactor) * 0.5f;
        }
        //Vector3 offset: Isn't used in rest this example, doesn't produce any change in this example.

        float myScreenWidth = Screen.width;
        print("width:=" + myScreenWidth.ToString());



		// Per-visit reset: BidsList is cleared so Update waits for a new bid list before building
		// bags, and the countdown restarts at 90.
		xuanzhuanjiaodu=0f;
        para = DB.Get_SessionDefault("Province", "");    
		getBidsdone = false;
		DB.Set_Session("BidsList","");
        refreshinterval = 0f;
        isPostBack = false;
        //已接单
        DB.Set_SessionSale1("0");
        daojishi = maxsecond;
        bstop = false;
        // GameObject.Find only returns active objects, so both images must be active in the scene
        // when Start runs; they are hidden right after.
        victory = GameObject.Find("Canvas/Image_best");
        victory.SetActive(false);
        fail = GameObject.Find("Canvas/Image_gameover");
        fail.SetActive(false);
        // The balance under code 1002 must be numeric text; the format adds grouping and rounds to
        // a whole number, e.g. 1234567.8 shows as 1,234,568.
        money1 = float.Parse(DB.Get_CodeBalance("1002", "0"));
        GameObject.Find("Canvas/Top/Resource/Button_money/Text_money").GetComponent<Text>().text = money1.ToString("###,###,###,##0");
        if (ViewBids != null) { ViewBids.gameObject.SetActive(false); }
        DB.Set_Session("CompetitorQueue", "");
		// Called now so the first bid request does not wait for the three-second retry in Update.
		RefreshBids();
        // The user text is only written when the competitive power label exists in this layout.
        if (GameObject.Find("Canvas/Top/Userinformation/Text_CompetitivePower") != null)
        {
            //获取项目名称
            string lessonname = DB.Get_SessionDefault("LessonName", "");
            GameObject.Find("Canvas/Top/Userinformation/Text").GetComponent<Text>().text = DB.Get_SessionDefault("username", "") + " " + DB.Get_SessionCompany();
            GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser").GetComponent<Text>().text = lessonname + DB.Get_SessionDefault("teamname", "");

        }
        if (Label_Position != null)
        {
            Label_Position.GetComponent<Text>().text = DB.Get_SessionDefault("Ranking", "");
        }
	
    }

    //用户信息
    private void Set_Userinformation()
    {
        // Runs every frame from Update; Team_User must be assigned or this call fails.
        string lessonname = DB.Get_SessionDefault("LessonName", "");
        this.Team_User.GetComponent<Text>().text = lessonname;
        if (GameObject.Find("Canvas/Top/Userinformation/Text") != null)
        {
            GameObject.Find("Canvas/Top/Userinformation/Text").GetComponent<Text>().text = DB.Get_SessionDefault("username", "") + " " + DB.Get_SessionCompany();
        }
    }
	/// <summary>
	/// Awake runs before Start, so model is set before any other method here runs.
	/// </summary>
	private void Awake() {
		model = GetComponent<DepartmentModel> ();
	}

    // Update is called once per frame
    void Update()
    {
        // Labels are refreshed each frame from session values rather than from replies directly,
        // so whatever writes the session also updates the screen.
        Set_Userinformation();		//用户信息
        if (Label_Position != null)
        {
            Label_Position.GetComponent<Text>().text = DB.Get_SessionDefault("Ranking", "");
        }

        //获取余额
        money1 = float.Parse(DB.Get_CodeBalance("1002", "0"));
        Label_money.GetComponent<Text>().text = money1.ToString("###,###,###,##0");         //资金余额  

        //竞争力
        para = DB.Get_SessionDefault("Province", "");
        // Only the current product's power is shown; a code other than P1 to P3 leaves the label
        // as it was.
        if (para.Equals("P1"))
        {
            Label_power.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower1", "0"));
        }
        else if (para.Equals("P2"))
        {
            Label_power.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower2", "0"));
           
        }
        if (para.Equals("P3"))
        {
            Label_power.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower3", "0")); ;
           
        }
        Label_goodwill.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("GoodWill", "0"));
        // 刷新市场订单列表
        string BidsList;
		// Start clears this key; while it stays empty the retry branch below runs instead of the
		// countdown.
		BidsList = DB.Get_SessionDefault("BidsList","");
        //刷新最大销售能力
        GetMaxSales();        
        //显示队列
        if (DB.Get_SessionDefault("CompetitorQueue", "").Length > 0)
        {
            Label_queue.GetComponent<Text>().text = "领先者：\r\n" + DB.Get_SessionDefault("CompetitorQueue", "");
        }
        else
        {
            Label_queue.GetComponent<Text>().text = "";
        }
      
        // At 60 frames per second deltaTime is about 0.0167, so the sum passes 3 after about 181
        // frames.
        if (BidsList.Length == 0)
        {
			refreshinterval=refreshinterval+Time.deltaTime;
			if(refreshinterval>3)
            {
				refreshinterval=0;
                RefreshBids();

            }

        }
        // 处理市场订单列表
        else if (BidsList.Length > 0)             //1市场订单
        {
            //若当前为重入画面
            if (!isPostBack) 
            {
				// Runs only while isPostBack is false; RefreshMarket sets it, so bags are built
				// once and the queue label is blanked at that moment.
				print ("MoneyBalance 当前值为："+DB.Get_SessionDefault("MoneyBalance","0"));
				money1 = float.Parse(DB.Get_CodeBalance("1002", "0"));
				Label_money.GetComponent<Text>().text = money1.ToString("#,###,###,##0");         //资金余额   
				RefreshMarket();   //刷新市场
                Label_queue.GetComponent<Text>().text = "";
            }

            //定时器控制器
            timer += Time.deltaTime;
            // One tick per second of accumulated time: LeftSecond takes one from the countdown.
            if (!bstop)
            {
                if (timer > 1)
                {

                    timer = 0;
                    //倒计时                                       
                    LeftSecond();
                    // While no price is set for any of the three products, each tick refetches
                    // decision values and balances, including the three market-queue requests.
                    if ((DB.Get_SessionFloat("Price1") + DB.Get_SessionFloat("Price2") + DB.Get_SessionFloat("Price3")) == 0)
                    {
                      _Model().Ref_DecValues();
                      RefreshBalance();
                    }
                }
            }
            else
            {
                // Once stopped, the countdown text is pinned to 0 every frame.
                timer = 0;
                daojishi = "0";
                bstop = true;
                GameObject.Find("Canvas/Image/Text_Leftsecond").GetComponent<Text>().text = "0秒";
            }
        }

        //价格
        Alert_price_pdata();
		base.GetComponent<Queue> ().pop ();
    }
    /// <summary>
    /// 计算最大销售能力
    /// </summary>
    public void M_GetMaxValue()
    {
        // Picks capacity, taken orders and the limit expression for the current product, with any
        // unknown code treated as P1, then evaluates the expression into max_sales.
        string sales = "0";     //总数量
        marketproduct = DB.Get_SessionDefault("Province", "P1");
        // Decisions 0, 1 and 2 serve P1, P2 and P3, so the parsed file must give at least three
        // entries.
        DepartmentModel.Decision[] d_dept = DepartmentModel.ParseDepartmentDecision("dept_sl.xml");

		string limitexp="";

        sales = DB.Get_SessionDefault("Sales", "0");

        if (marketproduct.Equals("P1"))
        {
            //获取产能
            max_make = int.Parse(DB.Get_SessionDefault("Make1", "0"));
            //获取已接单
            now_sales = int.Parse(DB.Get_SessionDefault("Sales1", "0"));
			limitexp=d_dept[0].conditions_limit1;                                           //市场部最大销售能力1
        }
        else if (marketproduct.Equals("P2"))
        {
            //获取产能
            max_make = int.Parse(DB.Get_SessionDefault("Make2", "0"));
            //获取已接单
            now_sales = int.Parse(DB.Get_SessionDefault("Sales2", "0"));
			limitexp=d_dept[1].conditions_limit1;                                         //市场部部门决策中可达最大销售能力2
        }
        else if (marketproduct.Equals("P3"))
        {
            //获取产能
            max_make = int.Parse(DB.Get_SessionDefault("Make3", "0"));
            //获取已接单
            now_sales = int.Parse(DB.Get_SessionDefault("Sales3", "0"));
			limitexp=d_dept[2].conditions_limit1;                                        //市场部部门决策中可达最大销售能力3
        }
        else
        {
            //获取产能
            max_make = int.Parse(DB.Get_SessionDefault("Make1", "0"));
            //获取已接单
            now_sales = int.Parse(DB.Get_SessionDefault("Sales1", "0"));
			limitexp=d_dept[0].conditions_limit1;                                           //市场部最大销售能力1
        }

        // Copies the model's Shop2 into session on every call, whatever the product.
        DB.Set_Session("Shop2", _Model().Shop2);

  		print("最大销售能力计算公式："+limitexp);
        // CalculatLimit must return integer text such as "120", or int.Parse throws; the value is
        // saved under both salemax and maxsale.
        max_sales = int.Parse(DB.CalculatLimit(limitexp));
        DB.Set_Session("salemax", max_sales.ToString());
        DB.Set_Session("maxsale", max_sales.ToString());
        print("最大销售能力=" + max_sales.ToString());
    }
    /// <summary>
    /// 取得最大产能及销售能力并显示
    /// </summary>
    public void GetMaxSales()
    {
        // Refreshes max_make, max_sales and now_sales, then the labels and bar; Update calls this
        // every frame.
        M_GetMaxValue();
        marketproduct = DB.Get_SessionDefault("Province", "P1");
        if (marketproduct.Equals("P1"))
        {
            now_sales = int.Parse(DB.Get_SessionDefault("Sales1", "0"));        //选择了产品

        }
        else if (marketproduct.Equals("P2"))
        {
            now_sales = int.Parse(DB.Get_SessionDefault("Sales2", "0"));        //选择了产品
        }
        else if (marketproduct.Equals("P3"))
        {
            now_sales = int.Parse(DB.Get_SessionDefault("Sales3", "0"));        //选择了产品3
        }
        else
        {
            now_sales = int.Parse(DB.Get_SessionDefault("Sales1", "0"));        //未选择产品，默认为产品1
        }

        Label_maxmake.GetComponent<Text>().text = "最大产能：" + max_make.ToString();
        Label_maxsale.GetComponent<Text>().text = "最大销售能力：" + max_sales.ToString();
        // The bar maximum is the smaller capacity: make 100 and sales 80 give 80, so the bar fills
        // at 80 orders.
        SetProgress(now_sales, (max_make < max_sales ? max_make : max_sales));
    }

    /// <summary>
    /// 价格输入失败信息
    /// </summary>
    public void Alert_price_view() { 
        // Only the first of Price1, Price2, Price3 present is shown, in red rich text; if none is
        // present the box is cleared.
        if (Message.MessageList.ContainsKey("Price1")) {
            Messagebox.GetComponent<Text>().text = "<color=#FF0000>" + Message.MessageList["Price1"] + "</color>";
        }else if (Message.MessageList.ContainsKey("Price2")) {
            Messagebox.GetComponent<Text>().text ="<color=#FF0000>"+ Message.MessageList["Price2"]+"</color>";
        }else if (Message.MessageList.ContainsKey("Price3")) {
            Messagebox.GetComponent<Text>().text ="<color=#FF0000>"+ Message.MessageList["Price3"]+"</color>";
        }else {
            Messagebox.GetComponent<Text>().text = "";
        }                
    }

	/// <summary>
	/// Each call adds 30 to the angle and then rotates by the new total about point (-139, 11, 0)
	/// on the z axis, so successive calls turn 30, 60, 90 degrees, 180 in all after three.
	/// </summary>
	public void ChangeArray(){
		xuanzhuanjiaodu += 30f;
		GameObject.Find("Canvas/Image/Array1").transform.RotateAround(new Vector3(-139f,11f,0f),Vector3.forward,-xuanzhuanjiaodu);
		
	}
    /// <summary>
    /// 退出并保存
    /// </summary>
    public void QuitAndSave()
    {
        string sales = DB.Get_SessionDefault("Sales", "0");         //过去单子

        // Sales must be integer text; above zero the year close is posted before leaving,
        // otherwise the scene is left directly.
        if (int.Parse(sales) > 0)
        {
            if (Messagebox != null)
            { Messagebox.GetComponent<Text>().text = "提交成功后，请进入财务部门进行年度结账！"; }

            //提交年度结账
            WebPage.form_parameters.Clear();
            // form_parameters is one shared dictionary, cleared and refilled before each request
            // here.
            WebPage.form_parameters.Add("gameuid", DB.gameuid());
            WebPage.form_parameters.Add("useruid", DB.useruid());
            WebPage.form_parameters.Add("iyear", DB.GateYear());
            // After this call GateYear in session goes up by one (1 becomes 2) with no check of
            // the reply.
            GetWebData("Set_Closeyear", WebPage.form_parameters);
            //处理年度信息
            DB.Set_Session("GateYear", (int.Parse(DB.Get_SessionDefault("GateYear", "1")) + 1).ToString());            
            Web.UserlLog("Market");         //退出记录  
            // Loads the Market scene with the older LoadLevel API, then records the menu move.
            Application.LoadLevel("Market");
            DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
            DB.Set_Session("newmenu", "Market");
        }
        else
        {
            if (Messagebox != null)
            { Messagebox.GetComponent<Text>().text = ""; }
            Web.UserlLog("Market");         //退出记录  
            Application.LoadLevel("Market");
            DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
            DB.Set_Session("newmenu", "Market");
        }
    }
    /// <summary>
    /// 刷新余额
    /// </summary>
    public void RefreshBalance() {

        // Refetches balances, competitive power and goodwill, then sends all three market-queue
        // requests.
        print("刷新余额!"); 
        _Model().Get_Balances();                //资金余额刷新

		WSIO.WSR_CompetitivePower();
		WSIO.WSR_CompetitivePower1();
		WSIO.WSR_CompetitivePower2();
		WSIO.WSR_CompetitivePower3();
		WSIO.WSR_GoodWill();

        // All three products are requested; Parse_MarketQueue keeps only the reply for the current
        // product.
        Get_MarketQueue1();
        Get_MarketQueue2();
        Get_MarketQueue3();
    }


    /// <summary>
    /// Each Get_MarketQueue method differs only in product uid and key code; the key code lets the
    /// shared callback tell replies apart.
    /// </summary>
    public void Get_MarketQueue1()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product1uid());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData3("Get_MarketQueue", "MarketQueue1", WebPage.form_parameters, Parse_MarketQueue);
    }
    public void Get_MarketQueue2()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product2uid());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData3("Get_MarketQueue", "MarketQueue2", WebPage.form_parameters, Parse_MarketQueue);
    }
    public void Get_MarketQueue3()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product3uid());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.AjaxGetData3("Get_MarketQueue", "MarketQueue3", WebPage.form_parameters, Parse_MarketQueue);
    }
    /// <summary>
    /// Parse_MarketQueue
    /// </summary>
    public void Parse_MarketQueue(string Method, string KeyCode, string resultdata)
    {
        Debug.Log(Method + "-->data:=" + resultdata);
        print("市场排名:" + resultdata);
        // The reply must be a JSON object with a "data" field.
        JsonData jsonObject = JsonMapper.ToObject(resultdata);
        string resultstring = jsonObject["data"].ToString();
        // The result of Util.zhuanma is what gets stored and later shown after the leader heading.
        resultstring = Util.zhuanma(resultstring);

        // E.g. para "P2" accepts only "MarketQueue2"; an empty para gives "MarketQueue", which
        // matches none. Empty data keeps the previous queue.
        if (resultstring.Length > 0 && KeyCode.Equals("MarketQueue" + para.Replace("P", "")))   //只留当前产品的市场队列
        {
            //市场队列
            DB.Set_Session("CompetitorQueue", resultstring);          //市场队列	
            DB.Set_Session("MarketQueue", resultstring);          //市场队列	
        }
    }
    //实例对象
    private DepartmentModel _Model()
    {
        // Looked up by name on every call, so an active object named Main Camera with a
        // DepartmentModel must exist.
        return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
    }
    /// <summary>
    /// Requests the bid list for the current product, P1 when the code is unknown, then decision
    /// values, then checks the price hint.
    /// </summary>
    public void RefreshBids()
    {
        string BidsList = "";
        if (para.Equals("P1"))
        {
            _Model().Get_BidsList1();
        }
        else if (para.Equals("P2"))
        {
            _Model().Get_BidsList2();
        }
        else if (para.Equals("P3"))
        {
            _Model().Get_BidsList3();
        }
        else
        {
            _Model().Get_BidsList1();
        }
        _Model().Get_DecValues();

        Alert_price_pdata();
    }
    /// <summary>
    /// 设置接单进度条
    /// </summary>
    public void SetProgress(int value, int max)
    {
        string strsale = value.ToString();
        // Full bar width; the filled width is scaled against it.
        int sum = 571;
        int iMax = max;
        float step = 0.0f;
        if (iMax != 0) step = sum / iMax;							//进度条长度变化值
        int stepfloor = int.Parse(System.Math.Floor(step).ToString());
        int leftstep = sum;

        // Filled width is value*571/max rounded, e.g. 30 of 120 gives 142.75, shown as 143. With
        // max 0 or less it stays 571.
        if (iMax > 0) leftstep = int.Parse(((float.Parse(strsale) * sum / iMax).ToString("#######0")));			//进度条长度 
        // More orders than the maximum would overflow the bar, so the width is capped at 571.
        if (leftstep > sum) { leftstep = sum; }
        progressbar_step.GetComponent<RectTransform>().sizeDelta = new Vector2(leftstep, 33);				//设置进度条长度
        // With width 143: 71 - 285 = -214, so the bar center moves left as the bar shrinks.
        int steploc = Mathf.FloorToInt(leftstep / 2) - sum / 2;

        progressbar_step.transform.localPosition = new Vector3(steploc, 1, 0);						//设置进度条键位置
        progressbar_sum.GetComponent<Text>().text = strsale + "/" + max.ToString();
        // Reaching the maximum sets bstop, which halts the countdown without showing the fail
        // image.
        if (max > 0)
            if (value >= max) {
                if (Messagebox != null)
                { Messagebox.GetComponent<Text>().text = "接单已满！请财务结账进入下一年度！"; }
                bstop = true;
            }
        //价格
        Alert_price_pdata();
    }
    /// <summary>
    /// Writes a message only when the current product has no production; otherwise the box is left
    /// as it was.
    /// </summary>
    public void Alert_make() {
        string para = DB.Get_SessionDefault("Province", "P1");
        if (para.Equals("P1"))
        {
            if (DB.Get_SessionFloat("Make1") == 0)
            {
                Messagebox.GetComponent<Text>().text = "您尚未生产产品1，请先进行生产！";
            }
        }
        else if (para.Equals("P2"))
        {
            if (DB.Get_SessionFloat("Make2") == 0)
            {
                Messagebox.GetComponent<Text>().text = "您尚未生产产品2，请先进行生产！";
            }
        }
        else if (para.Equals("P3"))
        {
            if (DB.Get_SessionFloat("Make3") == 0)
            {
                Messagebox.GetComponent<Text>().text = "您尚未生产产品3，请先进行生产！";
            }
        }
        else 
        {
            if (DB.Get_SessionFloat("Make1") == 0)
            {
                Messagebox.GetComponent<Text>().text = "您尚未生产产品1，请先进行生产！";
            }
        }
    }
    /// <summary>
    /// Pushes a keyed hint when the current product has price 0; called every frame from Update as
    /// well as from RefreshBids and SetProgress.
    /// </summary>
    public void Alert_price_pdata()
    {
        string para = DB.Get_SessionDefault("Province", "P1");
        if (para.Equals("P1"))
        {
            if (DB.Get_SessionFloat("Price1") == 0)
            {
                base.GetComponent<Queue>().push("Price1", "您尚未对产品1定价，请先进行定价！");
            }
        }
        else if (para.Equals("P2"))
        {
            if (DB.Get_SessionFloat("Price2") == 0)
            {
                base.GetComponent<Queue>().push("Price2", "您尚未对产品2定价，请先进行定价！");
            }
        }
        else if (para.Equals("P3"))
        {
            if (DB.Get_SessionFloat("Price3") == 0)
            {
                base.GetComponent<Queue>().push("Price3", "您尚未对产品3定价，请先进行定价！");
            }
        }
        else
        {
            if (DB.Get_SessionFloat("Price1") == 0)
            {
                base.GetComponent<Queue>().push("Price1", "您尚未对产品1定价，请先进行定价！");
            }
        }
    }
    /// <summary>
    /// 左侧倒计时
    /// </summary>
    public  void  LeftSecond()
    {
        int myvalue = int.Parse(DB.Get_SessionMake1());
        float balanceamount = float.Parse(DB.Get_CodeBalance("1002", "0"));
        // Starting from 90, the 90th tick reaches 0 and the next tick takes this path.
        if (int.Parse(daojishi) > 0)
        {
            daojishi = (int.Parse(daojishi) - 1).ToString();
        }
        else
        {
            timer = 0;
            daojishi = "0";
            bstop = true;

            // SetAsLastSibling draws the fail image on top of its siblings before it is shown.
            fail.transform.SetAsLastSibling(); fail.SetActive(true);
        }
        // Written on every tick, including the one that shows the fail image.
        GameObject.Find("Canvas/Image/Text_Leftsecond").GetComponent<Text>().text = daojishi+"秒";
    }
	
    /// <summary>
    /// Builds one order bag under the named anchor, showing the quantity of order goldindex for the
    /// current product.
    /// </summary>
    public void CreateNewGoldbag(string bagname)
    {        
        string BidsList = "";
        if (para.Equals("P1"))
        {
            BidsList = _Model().P1BidsList;            
        }
        else if (para.Equals("P2"))
        {
            BidsList = _Model().P2BidsList;
        }
        else if (para.Equals("P3"))
        {
            BidsList = _Model().P3BidsList;
        }
        // Text with only quotes or spaces counts as no orders, and nothing is built.
        if (BidsList.Replace("\"", "").Trim().Length == 0) return;
        print("BidsList=" + BidsList.Replace("\"", "").Trim());
        JsonBids = JsonMapper.ToObject(BidsList);
        // Fifty fixed slots; slots past the order count stay 0.
        int[] quantity = new int[50];                           //数量
        int count = quantity.Length;
        if (JsonBids.Count < count)
            count = JsonBids.Count;
        for (int i=0;i< count; i++)
        {
            quantity[i] = int.Parse(JsonBids[i]["quantity"].ToString());

        }

        // An index past the last order hits a 0 slot and returns, so extra anchors get no bag.
        if (quantity[goldindex] == 0) return;                       //市场无订单时返回
        // GameObject.Find searches the whole scene by name, so anchor names must be unique among
        // active objects.
        GameObject myObj = GameObject.Find(bagname);                //产生对象
        float x = myObj.transform.position.x;
        float y = myObj.transform.position.y;
        Vector3 position = new Vector3();                           //位置
        position.x = System.Math.Abs(x);
        int L = 82;
        // Local x becomes parent local x plus 41, e.g. 100 gives 141.
        position.x = myObj.transform.parent.transform.localPosition.x + Mathf.RoundToInt(L / 2);
        position.y = 0;
        position.z = 0.0f;
        float yangle = 0;                                           //摄像机指向 Y角
        int indexrnd = 0;
        indexrnd = 10;
        double height = (float)indexrnd / 10;       //长度
        // Button size scales with the GUI factor, e.g. 0.8 gives 100.8 by 106.8.
        float w = float.Parse(System.Convert.ToString(126 * DB.Get_GuiScaleFactor()));
        float h = float.Parse(System.Convert.ToString(133.5 * DB.Get_GuiScaleFactor()));
        //产生实例
        GameObject myPrefab = Instantiate(playerprefab, position, Quaternion.AngleAxis(yangle, Vector3.up));
        myPrefab.transform.parent = GameObject.Find(bagname).transform;
        // A new GUID gives each instance a distinct name.
        myPrefab.name = System.Guid.NewGuid().ToString();                           //产生唯一编码      
        myPrefab.transform.localPosition = position;                                //相对按钮位置
        myPrefab.layer = myObj.layer;       //设置层
        myPrefab.GetComponentInChildren<Button>().GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);//设置按钮大小
        //设置圈圈里的数据显示
        myPrefab.transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text = para + ":" + quantity[goldindex];
        //设置市场订单按钮大小        
        myPrefab.transform.Find("Button_MakeMoney/Button_View").transform.localScale = new Vector3(1*DB.Get_GuiScaleFactor(), 1 * DB.Get_GuiScaleFactor(), 1.0f);      
        // The view button starts hidden while the bag is collapsed.
        myPrefab.transform.Find("Button_MakeMoney/Button_View").gameObject.SetActive(false);       //折叠时按钮不可使用
    }

	/**
	市场刷新
	*/
	public void RefreshMarket(){
        // Set first, so Update does not build the bags a second time.
        isPostBack = true;
        int i = 0;
        // Anchors 0 to 9 are used, so Anchorlist needs at least ten children or GetChild throws.
        while (i < 10)
        {
            NextGoldbag(i);
            i++;
        }
	}
    /// <summary>
    /// 顺序产生物体
    /// </summary>
    public void NextGoldbag(int i)
    {
        GameObject ParentObject = GameObject.Find("Anchorlist");
        Transform tChild = ParentObject.transform.GetChild(i);
        CreateNewGoldbag(tChild.name);
        // Incremented even when no bag is made, keeping anchor i paired with order i.
        goldindex++;
    }
    /// <summary>
    ///市场辐射
    /// </summary>
    public void RandomMarket()
    {
        GameObject ParentObject = GameObject.Find("Anchorlist");
        // The integer Range excludes its maximum, so with 10 children ix falls in 0 to 8.
        int ix = UnityEngine.Random.Range(0, ParentObject.transform.childCount - 1);        //位置随机
        int ixL = 0;
        while (ixL < ParentObject.transform.childCount)
        {            
            if (ixL == ix)
            {
                Transform tChild = ParentObject.transform.GetChild(ixL);
                print("parent: " + ParentObject.name + "child: " + ixL + " " + tChild.name);
                // Uses the current goldindex without advancing it, so the random bag repeats the
                // quantity of that order.
                CreateNewGoldbag(tChild.name);
            }
            ixL++;
        }

    }
	
}
