/*
 * Runs one timed sales round for a region in the Unity scene. Start picks the countdown length and
 * bid lifetime from the "startupgate" value, resets cached messages and labels, and sends the
 * first web requests. The Parse_* callbacks store the replies under keys such as "BidsList2" and
 * "Sales1", and the property setters fire the OnXxxChange delegates. Update ticks about once a
 * second: it counts down, destroys bids that have sat on an anchor for shuaxinpinlv seconds, and
 * refills empty anchors from the BidsList JSON array in order, tracked by bid_index. A player
 * opens a bid through PurchaseBids and viewbids, and Click_A or Click_B then either books it
 * through AcceptBids or drops it through AbandonBids. The round stops through the static bstop
 * flag, either when the countdown reaches zero or when SetProgress sees sales reach the lesser of
 * capacity and the sales limit, and a victory or failure panel is then shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Several members reach the Province on transform.root, such as bid_index in Update and viewbids
/// from PurchaseBids. PurchaseBids reads its own name and Button_MakeMoney child, so this script
/// also works as the click handler on objects that carry that child, like the bid objects made from
/// playerprefab.
/// </summary>
public class Province: WebView
{
    /// <summary>
    /// Start sets it again: 160 when startupgate is "1", 80 when it is "3", otherwise 120. Start
    /// then copies it into daojishi, which LeftSecond counts down.
    /// </summary>
    private int maxsecond = 120;//最大倒计时时间
    /// <summary>
    /// Seconds a bid may stay on an anchor before Update destroys it, and the spacing at which
    /// LeftSecond bumps goldbatch_index. Start sets 20 for startupgate "1" and 10 for "3".
    /// </summary>
    private int shuaxinpinlv = 15;//订单刷新频率
    /// <summary>
    /// Gathers Time.deltaTime; once it is above one second it is reset to zero and one countdown
    /// tick runs, so the excess is dropped. With 0.4 s frames it reads 0.4, 0.8, 1.2 and ticks
    /// every 1.2 s.
    /// </summary>
    private float timer = 0.0f;//实际倒计时值

    /// <summary>
    /// Number of anchor slots in use. Update reloads it every frame from the "Shop1" value and
    /// clamps it to the child count of Anchorlist before looping, so a Shop1 of 12 with 10 anchors
    /// uses 10.
    /// </summary>
    private int AnchorMax = 1;//最大摊位个数
    /// <summary>
    /// Bids still to be placed (list length minus bid_index), capped by the "Opportunity1" value; a
    /// value of 0 makes Update queue the advert prompt.
    /// </summary>
    public int max_customers = 0;//最大客户数目
    /// <summary>
    /// Make1, Make2 or Make3 for the current province, multiplied by xishu in M_GetMaxValue.
    /// </summary>
    public int max_make = 0;//最大生产能力
    /// <summary>
    /// The "maxsales1" value times xishu. It is recomputed every frame and written to "salemax",
    /// which viewbids reads back.
    /// </summary>
    public int max_sales = 0;//最大销售能力
    /// <summary>
    /// Sales1, Sales2 or Sales3 rounded to a whole number; it is the progress value passed to
    /// SetProgress.
    /// </summary>
    public int now_sales = 0;//当前销量
    public int max_Opportunity1 = 0;//最大商机数
    /// <summary>
    /// Only displayed; Update reloads it from "upt1" every frame.
    /// </summary>
    public int max_upt = 0;//最大客单量
	/// <summary>
	/// Position in the BidsList JSON array of the next bid to place. Only NextGoldbag_Random
	/// changes it, adding one after each placement, so each array position is placed at most once.
	/// Update reads the copy held by the Province on the root object.
	/// </summary>
	public int bid_index = 0;//摊位索引编号初始化为0
    /// <summary>
    /// Multiplies max_make and max_sales, and the P1 figures in viewbids. Start writes 1 into it
    /// only for startupgate "1".
    /// </summary>
    public int xishu = 1;//比赛难度系数
    /// <summary>
    /// Remaining seconds kept as a string. LeftSecond parses it, decrements it, writes it back and
    /// shows it with a 秒 suffix.
    /// </summary>
    private string daojishi;//实际倒计时时间
    /// <summary>
    /// Static, so every Province instance sees the same value; Start clears it. It is set when the
    /// countdown runs out or when SetProgress sees the target reached. While it is true, Update
    /// skips ticking and SetProgress does not run the end check again, so the result is shown once.
    /// </summary>
    public static bool bstop;//倒计时关闭标志

	/// <summary>
	/// Builds up only while BidsList is empty. After more than 3 s it is reset and RefreshBids is
	/// called again, so an empty list is polled every 3 s.
	/// </summary>
	private float refreshinterval = 0.0f;//订单更新时间

	/// <summary>
	/// Start overwrites the inspector values of victory and fail with Canvas/Image_best and
	/// Canvas/Image_gameover and hides both. LeftSecond and GiveResult make one of them the last
	/// sibling so it draws on top.
	/// </summary>
	public GameObject victory;//胜利画面
	public GameObject fail;//失败画面
    public GameObject noworder;//无订单画面

	/// <summary>
	/// Update fills its Text with the comma-separated RankingList, one entry per line.
	/// </summary>
	public GameObject Obj_rankinglist;//市场排行榜

	//声音效果
	public AudioSource mp3_success;
    public AudioSource mp3_fail;
    public AudioSource mp3_abandon;
    public AudioSource mp3_victory;
    public AudioSource mp3_lost;

    private int goldindex = 0;
    /// <summary>
    /// Running total that ChangeArray raises by 30 before each rotation. Each call rotates by the
    /// whole total, so three calls turn the arrow 30 + 60 + 90 = 180 degrees.
    /// </summary>
    private float xuanzhuanjiaodu = 0.0f;//每一笔订单旋转角度
    /// <summary>
    /// LeftSecond adds one each time the remaining seconds are a multiple of shuaxinpinlv.
    /// </summary>
    private int goldbatch_index = 0;//金条批次

    /// <summary>
    /// JSON array text whose entries carry biduid, quantity and questionuid. Update reloads it
    /// every frame from "BidsList2", which Parse_bidlist fills and AcceptBids shrinks.
    /// </summary>
    private string BidsList;//标书清单
    private string QuestionList;//问题清单
    /// <summary>
    /// Balance of code "1002" as a float, used for the money label in Start and on the first frame
    /// that bids arrive.
    /// </summary>
    private float money1;//当前资金
    private bool getBidsdone = false;//获得标书完成

    /// <summary>
    /// Bid detail panel. The text at SalesOrder/bidsuid names the bid that AcceptBids,
    /// AbandonBidsSelf, Click_A and Click_B act on, so viewbids must have set it first.
    /// </summary>
    public GameObject ViewBidsObj;//标书detail物体预制

    private string DecName = "";//决策名称

    /// <summary>
    /// Instantiated once per placed bid. It needs a Bid component and Button_MakeMoney/Text and
    /// Button_MakeMoney/Button_View children, which CreateNewGoldbag2 and CreateNewGoldbag3 use.
    /// </summary>
    public GameObject playerprefab;//预制金钱包

    private JsonData JsonBids;

    /// <summary>
    /// ShowDec sets it and HideDec clears it. While it is true, the countdown and the anchor
    /// cleanup and refill stop. The 3 s ranking refresh and the end check in SetProgress still run.
    /// </summary>
    public bool pause = false;//决策时，停止倒计时及停止更新订单
    /// <summary>
    /// Shown by making it the last sibling, so it draws above the rest, and hidden by making it the
    /// first.
    /// </summary>
    public GameObject Obj_Dec4P;//4P决策页面

    /// <summary>
    /// Start sets it from "Make1", reading an empty or null value as 0; viewbids uses a local of
    /// the same name instead.
    /// </summary>
    private int maxproductquantity = 0;//最大生产产品数量

	/// <summary>
	/// Built once by init_message. While it stays null, because no MessageList longer than four
	/// characters has arrived yet, init_message retries every frame.
	/// </summary>
	private Message[] msglist;

	/// <summary>
	/// Targets of the Set* handlers and of Set_Userinformation.
	/// </summary>
	public GameObject Team_User;
	public GameObject Text_Ranking;
	public GameObject Text_Money;
	public GameObject Text_Goodwill;
	public GameObject Text_Power;
	public GameObject Text_Level;
	private bool isPostback;
	public GameObject DialogBox;


	/// <summary>
	/// Income thresholds and texts for the end message, checked from v5 down in SetProgress;
	/// init_message replaces them with the Victory1 to Victory5 entries. With the defaults, an
	/// income of 3,200,000 passes 3,000,000 but not 4,000,000 and gets v3message, and below
	/// 1,500,000 no message is added. They are static, so replacements persist for later rounds in
	/// the same run.
	/// </summary>
	private static string v5message = "本局结束，营销大师，我是你的粉丝！";
	private static float v5parameters = 5000000;

	private static string v4message = "本局结束，老板，我将来就跟着你混了！";
	private static float v4parameters = 4000000;


	private static string v3message = "本局结束，营销总监，你是我朋友圈最牛的朋友！";
	private static float v3parameters = 3000000;


	private static string v2message = "本局结束，营销专家，很高兴认识你！";
	private static float v2parameters = 2000000;


	private static string v1message = "本局结束，营销经理，可否分享一些经验？";
	private static float v1parameters = 1500000;


	/// <summary>
	/// Start pushes it to Tips as the first tip, before pretips31 to pretips33.
	/// </summary>
	private static string purpose = "根据4P理论，请抢夺尽可能多的订单！";//营销目的

	/// <summary>
	/// Default texts. init_message runs in Start before the tips are pushed, so entries named
	/// pretips31 to pretips33 replace them in time to be shown.
	/// </summary>
	private static string pretips31 = "价格与潜在客户数负相关。价格越低，商机越多。价格越高，毛利越大。";
	private static string pretips32 = "增加渠道提高获客能力，渠道可获客总数不超过商机数。";
	private static string pretips33 = "通过促销吸引客户成交，促销力度越大，客单量越大！";

    /// <summary>
    /// Separate clock for work done every 3 s: the cached message entries are deleted and the
    /// ranking list is requested again.
    /// </summary>
    private float timerx = 0.0f;//设置计时器

	/// <summary>
	/// Start sets it, so the first Update calls RefreshBids once more after the call in Start. It
	/// is public so other code can ask for another refresh.
	/// </summary>
	public bool _bneed_refresh_bidlist = false;//是否需要刷新标单

    /// <summary>
    /// Shared by all request builders in this class. Each builder clears it first, so a request
    /// carries only the keys that builder adds.
    /// </summary>
    private Dictionary<string, string> form_parameters = new Dictionary<string, string>();
	/// <summary>
	/// Start reads it from "startupgate".
	/// </summary>
	private string startupgate = "0";//0是研究版刷新频率正常，1是记忆版，2是学生版正常；3是组织版刷新频率加快50%			

	/// <summary>
	/// Static copy of the "Province" value, for example "P1", read in Start. RefreshBids picks the
	/// product by it, and bid labels show it as "P1:30".
	/// </summary>
	public static string para;
	/// <summary>
	/// False until RefreshMarket2 runs. Update calls RefreshMarket2 on the first frame in which
	/// BidsList has text, and this flag keeps it from running again.
	/// </summary>
	private bool isPostBack = false;



    /// <summary>
    /// AcceptBids sets it to Sales1, Sales2 or Sales3 plus the accepted quantity; viewbids sets it
    /// to the stored total alone.
    /// </summary>
    public int SumQty = 0;//累加本期销量

    /// <summary>
    /// Sets the round up once, before the first Update. In order, it applies the startupgate
    /// tuning, a default province of P1, the GUI scale factor, cleared message entries and sales,
    /// hidden end panels and the money label. It then sends the bid, decision-value, model and
    /// ranking requests, and pushes the four tips last. Unity calls Awake before Start, so the
    /// change handlers are already subscribed.
    /// </summary>
    void Start()
    {
        print("gameuid=" + DB.gameuid());
        print("useruid=" + DB.useruid());
      
		// M_GetMaxValue indexes entries 0 to 2, so dept_sl.xml must yield at least three
		// decisions.
		SL_Decisions = DepartmentModel.ParseDepartmentDecision("dept_sl.xml"); 
        startupgate = DB.Get_Session("startupgate");//获取等级设置
		string PEST = DB.Get_Session ("PEST");//进入游戏的途径

		// Any value other than "1" or "3" keeps 15 s and 120 s. With "3", a round lasts 80 s and
		// each bid expires after 10 s.
		if(startupgate.Equals("1"))//记忆版
		{
			shuaxinpinlv=20;
			maxsecond=160;
            xishu = 1;
		}
		else if(startupgate.Equals("3"))//组织版刷新频率加快50%
		{
            shuaxinpinlv = 10;
            maxsecond = 80;
        }
        _bneed_refresh_bidlist = true;
        GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "";
        print("gameuid=" + DB.gameuid());
        this.AnchorMax = 1;

        DB.bLost = false;
        this.pause = false;
		print("start province");

        Obj_Dec4P.transform.SetAsFirstSibling();

        Config.LoadDeptPolicy("SL");
        Config.LoadDeptPolicy("4P");
        //初始化地区信息
        if (DB.Get_Session("Province").Equals("") || DB.Get_Session("Province").Equals("0"))
        {
            // An empty or "0" province defaults to P1, and the menu keys record the move into this
            // scene.
            DB.Set_Session("Province", "P1");
            DB.Set_Session("oldmenu", DB.Get_SessionDefault("newmenu", "Home"));
            DB.Set_Session("newmenu", "Province");
        }
        Vector3 tmpscaleFactor = Vector3.zero;
		Vector2 currentResolution = DB.NativeResolution;
        float width = Screen.width;
        float height = Screen.height;
        float myAspect_screen = width / height;
        // A screen narrower than the native aspect gets a vertical letterbox offset. For a 1920 x
        // 1080 native size on a 1080 x 1080 screen, the factor is 1080 / 1920 = 0.5625, the scaled
        // height is 607.5, and the offset is (1080 - 607.5) / 2 = 236.25.
        if (myAspect_screen < currentResolution.x / currentResolution.y)
        {
            print("screen is taller");
            DB._guiScaleFactor = (Screen.width) / currentResolution.x;
            DB.Set_Session("guiScaleFactor", DB._guiScaleFactor.ToString());
            print("aspect:=" + myAspect_screen.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());
            tmpscaleFactor.y += ((Screen.height) - ((currentResolution.y) * DB._guiScaleFactor)) * 0.5f;
        }
        else
        {
            print("screen is wider");
            // Here the factor goes only to the "guiScaleFactor" key, and the horizontal offset
            // uses whatever DB._guiScaleFactor already holds.
            DB.Set_Session("guiScaleFactor", ((Screen.width) / currentResolution.x).ToString());
            print("aspect:=" + myAspect_screen.ToString());
            print("_guiScaleFactor:=" + DB._guiScaleFactor.ToString());
            tmpscaleFactor.x += ((Screen.width) - ((currentResolution.x) * DB._guiScaleFactor)) * 0.5f;

        }
        print("width:=" + width.ToString());
        this.xuanzhuanjiaodu = 0.0f;

        // Empty if no province is stored.
        para = DB.Get_SessionDefault("Province","");
        getBidsdone = false;
        // An empty BidsList2 makes Update treat the list as empty and poll for bids until
        // Parse_bidlist fills it.
        DB.Set_Session("BidsList2", "");
        init_message();
        // Deleting these cached entries keeps Alert_price_view from showing a popup left over from
        // an earlier round.
        Message.Message_Del("Bids");
        Message.Message_Del("AnswerOK");
        Message.Message_Del("AnswerError");
        Message.Message_Del("Price1");
        Message.Message_Del("Price2");
        Message.Message_Del("Price3");
		Message.Message_Del("GameVictor");
		Message.Message_Del("Victory5");
		Message.Message_Del("Victory4");
		Message.Message_Del("Victory3");
		Message.Message_Del("Victory2");
		Message.Message_Del("Victory1");
        refreshinterval = 0.0f;
        isPostBack = false;

        // Current-period sales for this round start at "0".
        DB.Set_SessionSale1("0");

        daojishi = maxsecond.ToString();

        bstop = false;
        //初始化界面
        this.victory = GameObject.Find("Canvas/Image_best");
        this.victory.SetActive(false);                         //关闭胜利画面
        this.fail = GameObject.Find("Canvas/Image_gameover");
        this.fail.SetActive(false);                         //关闭失败画面


        //读取资金初始值
        money1 = float.Parse(DB.Get_CodeBalance("1002", "0"));
        // float.Parse on the line above throws if the balance is not numeric. The trailing 0 in
        // the format shows 0, not an empty string, for a zero balance.
        GameObject.Find("Canvas/Top/Resource/Button_money/Text_money").GetComponent<Text>().text = money1.ToString("###,###,###,##0");

        //关闭标书明细
        if (this.ViewBidsObj != null)
        {
            // The panel stays hidden until viewbids opens it.
            this.ViewBidsObj.gameObject.SetActive(false);
        }
        // Cleared so the wait text stays empty until Parse_CompetitorQueue stores a new queue.
        DB.Set_Session("CompetitorQueue", "");
        RefreshBids();

        Get_FastDecValues();
        if (GameObject.Find("Canvas/Top/Userinformation/Text_CompetitivePower") != null)
        {
            string lessonname = DB.Get_SessionDefault("LessonName", "");
            GameObject.Find("Canvas/Top/Userinformation/Text").GetComponent<Text>().text = DB.Get_SessionCompany();
            GameObject.Find("Canvas/Top/Userinformation/Text_TeamUser").GetComponent<Text>().text = lessonname;
        }
        if (GameObject.Find("Canvas/Top/Userinformation/Text_Position") != null)
        {
            GameObject.Find("Canvas/Top/Userinformation/Text_Position").GetComponent<Text>().text = DB.Get_SessionDefault("Ranking","");
        }

        // A missing or empty Make1 becomes "0" so that int.Parse does not throw.
        string str_make1 = DB.Get_SessionDefault("Make1","0");
        if (str_make1 == null) { str_make1 = ""; }
        if (str_make1.Equals("")) { str_make1 = "0"; }
        maxproductquantity = int.Parse(str_make1);


        // These requests go through the DepartmentModel on Main Camera, not the one found in
        // Awake.
        _Model().Get_KeyValue("Get_Sales1", "Sales1");
        _Model().Get_Make1();
        _Model().Get_Make2();
        _Model().Get_Make3();
        _Model().Get_Shop1();
        _Model().Get_Shop2();
        _Model().Get_Shop3();
        _Model().Get_KeyValue("Get_Upt1", "Upt1");
      	
        
        Get_FastDecValues();
        Get_RankingList();
        base.GetComponent<Tips>().push("欢迎参加营销大赛！",purpose);
        base.GetComponent<Tips>().push("提示1/3", pretips31);
        base.GetComponent<Tips>().push("提示2/3", pretips32);
        base.GetComponent<Tips>().push("提示3/3", pretips33);
    }

	/// <summary>
	/// Each setter below stores the value and then invokes its delegate with it, if any handler is
	/// attached. Awake attaches handlers only for Power, Level, GoodWill, Money and Ranking.
	/// </summary>
	public string BidList
    {
        get { return bidlist; }
        set { 
            bidlist = value;
			if (OnBidListChange != null)
			{
				OnBidListChange(BidList);
            }
        }
    }
    
	/// <summary>
	/// Parse_CompetitorQueue sets it together with the "CompetitorQueue" key that Update displays.
	/// </summary>
	public string CompetitorQueue
		{
			get { return competitorqueue; }
			set { 
				competitorqueue = value;
				if (OnCompetitorQueueChange != null)
				{
					OnCompetitorQueueChange(CompetitorQueue);
    			}
    		}
    	}
    	
   	/// <summary>
   	/// Comma-separated text from Parse_RankingList.
   	/// </summary>
   	public string RankingList
		{
			get { return rankinglist; }
			set { 
				rankinglist = value;
				if (OnRankingListChange != null)
				{
					OnRankingListChange(RankingList);
    			}
    		}
     	}
     	
   	public string Power
		{
			get { return power; }
			set { 
				power = value;
				if (OnPowerChange != null)
				{
					OnPowerChange(Power);
    			}
    		}
     	}
     	
   	public string GoodWill
		{
			get { return goodwill; }
			set { 
				goodwill = value;
				if (OnGoodWillChange != null)
				{
					OnGoodWillChange(GoodWill);
    			}
    		}
     	}
     	
   	public string Level
		{
			get { return level; }
			set { 
				level = value;
				if (OnLevelChange != null)
				{
					OnLevelChange(Level);
    			}
    		}
     	}
     	
   	public string Money
		{
			get { return money; }
			set { 
				money = value;
				if (OnMoneyChange != null)
				{
					OnMoneyChange(Money);
    			}
    		}
     	}	
     	
   	public string Ranking
		{
			get { return ranking; }
			set { 
				ranking = value;
				if (OnRankingChange != null)
				{
					OnRankingChange(Ranking);
    			}
    		}
     	}	
     	
   	/// <summary>
   	/// Parse_Shop1 sets it with the data node serialized as JSON.
   	/// </summary>
   	public string Shop1
		{
			get { return shop1; }
			set { 
				shop1 = value;
				if (OnShop1Change != null)
				{
					OnShop1Change(Shop1);
    			}
    		}
     	}	
     	
    private string bidlist;
    private string competitorqueue;
    private string rankinglist;
    private string   power;
	private string   goodwill;
	private string   level;
	private string   money;
	private string   ranking;
	private string   shop1;
	
	/// <summary>
	/// Public delegates; a setter skips a delegate that is null.
	/// </summary>
	public OnValueChange OnPowerChange;
	public OnValueChange OnLevelChange;
	public OnValueChange OnGoodWillChange;
	public OnValueChange OnMoneyChange;
	public OnValueChange OnRankingChange;
	public OnValueChange OnBidListChange;
	public OnValueChange OnCompetitorQueueChange;
	public OnValueChange OnRankingListChange;
	public OnValueChange OnShop1Change;
	
	
	/// <summary>
	/// Taken from this GameObject. RefreshBalance uses it, while other model calls go through
	/// _Model() on Main Camera.
	/// </summary>
	private DepartmentModel model;
	public DepartmentModel.Decision[] SL_Decisions;
    
    /// <summary>
    /// Subscribes five handlers. Each re-reads its stored value instead of using the argument it is
    /// given.
    /// </summary>
    private void Awake(){
		
		model = GetComponent<DepartmentModel>();
		
		OnPowerChange += SetPower;
		OnLevelChange += SetLevel;
		OnGoodWillChange += SetGoodwill;
		OnMoneyChange += SetMoney;
		OnRankingChange += SetRanking;
		
	}

	/// <summary>
	/// Looks the camera up by name on every call, so it returns the component of whatever object is
	/// named "Main Camera" at that moment.
	/// </summary>
	private DepartmentModel _Model()
    {
        return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
    }
    
    
    /// <summary>  
    /// 初始化数据
    /// </summary>  
    private void init_message()
    {
        // Applies message overrides once. After msglist exists the list is not read again, so
        // later changes to "MessageList" have no effect here.
        if (this.msglist != null)
        {
            return;
        }
        string message = DB.Get_Session("MessageList");
        // Text of four characters or fewer, such as "", "0" or "[]", counts as no list.
        if (message.Length > 4)
        {
            JsonData jd = JsonMapper.ToObject(message);
            // Array.Resize on a null array allocates a new one of this size.
            Array.Resize(ref msglist, jd.Count);
            // Each row gives key, value and parameters in columns 0, 1 and 2, in the same order as
            // the JSON entries.
            string[,] tmpresult = DepartmentModel.Json2Array2_new(message);

            for (int i = 0; i < jd.Count; i++)
            {
                if (msglist[i] == null)
                {
                    msglist[i] = new Message();
                }
                msglist[i].Key = tmpresult[i, 0].ToString();
                msglist[i].Value = tmpresult[i, 1].ToString();
                msglist[i].Parameters = tmpresult[i, 2].ToString();
                // Victory entries carry the income threshold in Parameters, which must parse as a
                // float, for example "3000000". The other keys only replace text.
                if (msglist[i].Key.Equals("Victory5"))
                {
                	v5message = msglist[i].Value;
                    v5parameters = float.Parse( msglist[i].Parameters);
         
                }
                else if (msglist[i].Key.Equals("Victory4"))
                {
                    v4message = msglist[i].Value;
                    v4parameters =  float.Parse( msglist[i].Parameters);
                   
                }
                else if (msglist[i].Key.Equals("Victory3"))
                {
                    v3message = msglist[i].Value;
                    v3parameters = float.Parse( msglist[i].Parameters);
                   
                }
                else if (msglist[i].Key.Equals("Victory2"))
                {
                    v2message = msglist[i].Value;
                   v2parameters =  float.Parse( msglist[i].Parameters);
                }
                else if (msglist[i].Key.Equals("Victory1"))
                {
                    v1message = msglist[i].Value;
                   v1parameters =  float.Parse( msglist[i].Parameters);
                }

                else if (msglist[i].Key.Equals("pretips31"))
                {
                    pretips31= msglist[i].Value;
                }

                else if (msglist[i].Key.Equals("pretips32"))
                {
                   pretips32 = msglist[i].Value;
                }

                else if (msglist[i].Key.Equals("pretips33"))
                {
                   pretips33 = msglist[i].Value;
                }
            }
       
        }
    }


    // Update is called once per frame
    void Update()
    {

        // Runs every frame. It refreshes bids when asked, recomputes limits and progress, and
        // shows the wait queue. It polls for bids while none exist and ticks the countdown and
        // anchors while they do. It then updates the capacity labels and ranking and lets the
        // popup queue show one message. The init_message call costs little once msglist is built.
        init_message();//初始化决策参数

	   print("当前队列:"+DB.Get_SessionDefault("CompetitorQueue",""));

   		// One-shot refresh requested through the flag.
   		if(_bneed_refresh_bidlist)
   		{
   			RefreshBids();//刷新订单数
   			_bneed_refresh_bidlist=false;
   		}

        bool changed=false;

        // Runs every frame, so the max values, the progress bar and the end check follow the
        // latest stored sales.
        GetMaxSales();//计算最大销售量

        // Reloading every frame picks up AcceptBids' removals and new lists from Parse_bidlist.
        BidsList = DB.Get_SessionDefault("BidsList2", "");
        if (BidsList.Length > 4){
		}
		float money_price1=DB.Get_SessionFloat("Price1");
		if(money_price1==0)
		{
		money_price1=100000;
		}

        // Reset from "Shop1" each frame; the clamp to the real anchor count happens later in the
        // tick.
        AnchorMax = DB.Get_SessionInt("Shop1");


		// Shows the queue while other players are ahead of this one, otherwise clears the text.
		if(DB.Get_SessionDefault("CompetitorQueue","").Length>0){
         if (GameObject.Find("Canvas/Text_queue") != null)
            {
                GameObject.Find("Canvas/Text_queue").GetComponent<Text>().text = "请等待：\r\n" + DB.Get_SessionDefault("CompetitorQueue", "");
            }
		}
		else
		{
            if (GameObject.Find("Canvas/Text_queue") != null)
            {
                GameObject.Find("Canvas/Text_queue").GetComponent<Text>().text =  "";
            }
		}


        // No bids yet: ask again every 3 s.
        if (BidsList.Length == 0)
        {
			refreshinterval += Time.deltaTime;
            if (refreshinterval > 3f)
			{
				refreshinterval = 0f;
				RefreshBids();
			}

        }
        else
        if (BidsList.Length > 0)
        {
            // First frame with bids: refresh the money label and start placing bids.
            if (!isPostBack)
            {
                print("MoneyBalance 当前值为：" + DB.Get_SessionDefault("MoneyBalance", "0"));

                string objname = "Top/Resource/Button_money/Text_money";
                GameObject o = GameObject.Find(objname);

                money1 = float.Parse(DB.Get_CodeBalance("1002", "0"));

                o.GetComponent<Text>().text = money1.ToString("#,###,###,##0");
                RefreshMarket2();
                if (GameObject.Find("Canvas/Text_queue") != null)
                {
                    GameObject.Find("Canvas/Text_queue").GetComponent<Text>().text =  "";
                }
            }
            this.timer += Time.deltaTime;
            this.timerx += Time.deltaTime;//增加新的定时器，每3秒更新一次界面
            // Every 3 s the cached message entries are removed and the ranking is requested again,
            // so a popup entry lasts at most about 3 s unless it is added again.
            if (this.timerx > 3f)
            {
                Message.Message_Del("Bids");
                Message.Message_Del("AnswerOK");
                Message.Message_Del("AnswerError");
                Message.Message_Del("Price1");
                Message.Message_Del("Price2");
                Message.Message_Del("Price3");
                Message.Message_Del("GameVictor");
                Message.Message_Del("Victory5");
                Message.Message_Del("Victory4");
                Message.Message_Del("Victory3");
                Message.Message_Del("Victory2");
                Message.Message_Del("Victory1");
                Get_RankingList();

                timerx = 0.0f;
            }
            if (!bstop)
            {
                // Body of one tick, about once a second.
                if ((this.timer) > 1)
                {
                    this.timer = 0.0f;

                    //倒计时
                    if (!pause){
                    LeftSecond();//实际倒计时剩余时间数(秒)
					}

                    // While all three prices are 0, decision values and balances are requested
                    // again on each tick until a price appears.
                    if (DB.Get_SessionFloat("Price1") + DB.Get_SessionFloat("Price2") + DB.Get_SessionFloat("Price3")== 0)
                    {
                        Get_FastDecValues();
                        RefreshBalance();
                    }

                    if (!pause)
                    {
                       
                        GameObject anchorlist = GameObject.Find("Anchorlist");

                        // Keeps the loops below within the anchors that exist.
                        if (AnchorMax > anchorlist.transform.childCount)
						{
							AnchorMax = anchorlist.transform.childCount;
						}
						//清理摊位
                        for (int i = 0; i < AnchorMax; i++)//清理超市摊位
                        {
                            // Bid age comes from wall-clock time since Bid.Starttime, so time
                            // spent paused still counts. After a 30 s pause with shuaxinpinlv 15,
                            // every bid placed before the pause is removed on the first tick after
                            // it.
                            Transform anchor = anchorlist.transform.GetChild(i);//获取摊位
                            if (anchor.transform.childCount > 0)
                            {
                                GameObject tmpOb = anchor.transform.GetChild(0).gameObject;
                                DateTime Now = System.DateTime.Now;
                                DateTime tStart = tmpOb.GetComponent<Bid>().Starttime;
                                TimeSpan Ts = Now - tStart;
                                int seconds = (int)Ts.TotalSeconds;
                                if (seconds >=  shuaxinpinlv)
                                {
                                    // Destroy takes effect at the end of the frame. The refill
                                    // coroutines wait 2 s, so by the time they run the anchor is
                                    // empty.
                                    UnityEngine.Object.Destroy(tmpOb);//清理摊位
                                    int index = this.goldbatch_index * AnchorMax + i - 1;
                                    if (index < 0)
                                    {
                                        index = 0;
                                    }
                                }
                            }
                        }
                        // Starts one delayed fill per anchor each tick. Each fill takes the first
                        // empty anchor when it runs, so fills land on different anchors and do
                        // nothing once all anchors are full or the list is used up.
                        for (int i = 0; i < AnchorMax; i++)
                        {
                            this.StartCoroutine(this.WaitAndViewBig2(2f));
                        }
                    }
                }

                //报警
                max_Opportunity1 = DB.Get_SessionInt("Opportunity1");
                // Remaining customers: for 12 bids with bid_index 5 and Opportunity1 4, 12 - 5 = 7
                // is capped to 4.
                JsonData jd = JsonMapper.ToObject(this.BidsList);
                int j = this.transform.root.GetComponent<Province>().bid_index;
                max_customers = (JsonMapper.ToObject(this.BidsList).Count - j);
                if (max_customers > max_Opportunity1)
                {
                    max_customers = max_Opportunity1;
                }
                // With no customers left, the stored advert prompt is queued; if there is none, a
                // default text is added so a later frame can queue it.
                if (max_customers.ToString().Equals("0"))
                {
                    if (Message.MessageList.ContainsKey("advertprompt"))
                    {
                        base.GetComponent<Queue>().push("advertprompt", ((Message.MessageList["advertprompt"]).ToString()));
                    }
                    else
                    {
                        Message.Message_Add("advertprompt", "请投放广告开展促销!");

                    }
                }
                else
                {
                    Message.Message_Del("advertprompt");
                }


            }
            else
            {
                // After the round ends, the tick clock is held at 0 and the time label shows 0秒.
                this.timer = 0;
                daojishi = "0";
                bstop = true;
                GameObject.Find("Canvas/Image/Text_Leftsecond").GetComponent<Text>().text = "0秒";

            }

        }

        // These labels refresh every frame, even before any bids arrive.
        GameObject.Find("Canvas/Max/Max_make").GetComponent<Text>().text = "最大产能：" + max_make.ToString();
        GameObject.Find("Canvas/Max/Max_shop").GetComponent<Text>().text = "渠道总量：" + AnchorMax.ToString();

        GameObject.Find("Canvas/Max/Max_sale").GetComponent<Text>().text = "最大销量：" + max_sales.ToString();

        GameObject.Find("Canvas/Max/Max_customers").GetComponent<Text>().text = "潜在客户：" + max_customers.ToString();
        max_Opportunity1 = DB.Get_SessionInt("Opportunity1");
        GameObject.Find("Canvas/Max/Max_opportunity").GetComponent<Text>().text = "商机总数：" + max_Opportunity1.ToString();
        max_upt = DB.Get_SessionInt("upt1");
        GameObject.Find("Canvas/Max/Max_upt").GetComponent<Text>().text = "最大客单量：" + max_upt.ToString();

        #region 排行榜
        string new_rankinglist = "";
        string result_rakinglist = DB.Get_Session("RankingList");

        // "0" counts as no ranking, in which case the panel keeps its previous text. "A,B" becomes
        // "\nA\nB", one name per line.
        if (result_rakinglist.Equals("0")) { result_rakinglist = "";  }
        if (result_rakinglist.Length > 0)//填写添加新进行项目
        {
            string[] str_rkss = result_rakinglist.Split(',');
            for (int i = 0; i < str_rkss.Length; i++)
            {
                new_rankinglist += "\n" + str_rkss[i];
            }
            Obj_rankinglist.GetComponent<Text>().text = new_rankinglist;
        }

        #endregion

        // At most one message key is pushed per frame; the queue's pop runs right after.
        Alert_price_view();

        base.GetComponent<Queue>().pop();
    }
	
	/// <summary>
	/// Not wired in Awake. Like the handlers below, it ignores v1 and reads the stored value.
	/// </summary>
	public void SetName(string v1){
		string teamuser = DB.Get_SessionDefault("LessonName","");
		Team_User.GetComponent<Text>().text = teamuser;
	
	}
	
	
	/// <summary>
	/// Handlers for the change delegates. Each ignores v1 and re-reads the stored value, so the
	/// label shows what is stored even if it differs from the value that was passed.
	/// </summary>
	public void SetRanking(string v1){
		Text_Ranking.GetComponent<Text>().text = DB.Get_SessionDefault("Ranking","");
	}
	
	public void SetMoney(string v1){
	
		Text_Money.GetComponent<Text>().text = float.Parse(DB.Get_CodeBalance("1002","0")).ToString("###,###,###,##0");
	
	}
	
    public void SetPower(string v1){
		Text_Power.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower","0"));
	}
	
	public void SetGoodwill(string v1){
		Text_Goodwill.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("GoodWill","0"));
	}
	
	public void SetLevel(string v1){
           Text_Level.GetComponent<Text>().text = DB.Get_SessionStr("userlevel");
	}

	/// <summary>
	/// Fills all the info labels at once. Text_Level is written twice and keeps the "userlevel"
	/// value, which is written last.
	/// </summary>
	private void Set_Userinformation()
	{
	
			string teamuser = DB.Get_SessionDefault("LessonName","");
			Team_User.GetComponent<Text>().text = teamuser;
			Text_Level.GetComponent<Text>().text = DB.Get_SessionCompany();
			Text_Ranking.GetComponent<Text>().text = DB.Get_SessionDefault("Ranking","");
			Text_Money.GetComponent<Text>().text = float.Parse(DB.Get_CodeBalance("1002","0")).ToString("###,###,###,##0");
        Text_Level.GetComponent<Text>().text = DB.Get_SessionStr("userlevel");
        Text_Power.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("ResourceCompetitivePower","0"));
			Text_Goodwill.GetComponent<Text>().text = DB.Get_Moneyformat(DB.Get_SessionDefault("GoodWill","0"));
	}



    //------------------------数据请求、返回和赋值----
    public void Get_FastDecValues()
    {
		// Requests the "DecValues" key; Parse_decvalues handles the reply and copies its fields
		// under named keys.
		form_parameters.Clear();
		form_parameters.Add("gameuid",DB.gameuid());
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("token",DB.GateToken());
		
		form_parameters.Add("key",("DecValues"));
		WebPage.AjaxGetData3("Get_DecValues","DecValues",form_parameters,new WebPage.callback3(Parse_decvalues));

    }


    /// <summary>
    /// Get_Shop1 to Get_Shop3 all reply to Parse_Shop1. It stores under "Shop1" and sets the Shop1
    /// property, whichever request produced the reply.
    /// </summary>
    public void Get_Shop1()
    {
		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear", DB.GateYear());
		form_parameters.Add("token",DB.GateToken());
		WebPage.AjaxGetData3("Get_Shop1","Shop1",form_parameters,new WebPage.callback3(Parse_Shop1));

    }

    public void Get_Shop2()
    {
		form_parameters.Clear();
		form_parameters.Add("gameuid",DB.gameuid());
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("token",DB.GateToken());
		WebPage.AjaxGetData3("Get_Shop2","Shop2",form_parameters,new WebPage.callback3(Parse_Shop1));

    }

    public void Get_Shop3()
    {
		form_parameters.Clear();
		form_parameters.Add("gameuid",DB.gameuid());
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("token",DB.GateToken());
		WebPage.AjaxGetData3("Get_Shop3","Shop3",form_parameters,new WebPage.callback3(Parse_Shop1));

    }




	//获取标书,
	public void Get_Fastbidlist(string productuid)
	{

		// Uses the product that RefreshBids chose from para; Parse_bidlist handles the reply.
		form_parameters.Clear();
		form_parameters.Add("gameuid",DB.gameuid());
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
		form_parameters.Add("productuid",productuid);
		form_parameters.Add("token",DB.GateToken());
		
		form_parameters.Add("key",("BidsList1"));

		WebPage.AjaxGetData3("Get_BidsList1","P1BidsList",form_parameters,new WebPage.callback3(Parse_bidlist));
	}
	


  //获取竞争对手队列
  public void Get_CompetitorQueue(){
  
		// Parse_CompetitorQueue handles the reply.
		form_parameters.Clear();
		form_parameters.Add("gameuid",DB.gameuid());
		form_parameters.Add("useruid",DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
     	form_parameters.Add("token",DB.GateToken());
		
		WebPage.AjaxGetData3("Get_RivalQueue","CompetitorQueue",form_parameters,new WebPage.callback3(Parse_CompetitorQueue));
  }
  
  
  
  
  //获取队列个数
	public void Get_MarketQueue1()
	{

        // The three market-queue requests differ only in product and all reply to
        // Parse_CompetitorQueue, so their replies overwrite the same CompetitorQueue value.
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
        form_parameters.Add("productuid",  DB.product1uid());
		form_parameters.Add("token",DB.GateToken());

		WebPage.AjaxGetData3("Get_MarketQueue","MarketQueue",form_parameters,new WebPage.callback3(Parse_CompetitorQueue));
	}
	
	
	public void Get_MarketQueue2()
	{

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
        form_parameters.Add("productuid", DB.product2uid());
		form_parameters.Add("token",DB.GateToken());

		WebPage.AjaxGetData3("Get_MarketQueue","MarketQueue",form_parameters,new WebPage.callback3(Parse_CompetitorQueue));
    }
	
	public void Get_MarketQueue3()
	{

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear",DB.GateYear());
        form_parameters.Add("productuid",  DB.product3uid());
		form_parameters.Add("token",DB.GateToken());

		WebPage.AjaxGetData3("Get_MarketQueue","MarketQueue",form_parameters,new WebPage.callback3(Parse_CompetitorQueue));
    }
    
    public void Get_GoodWill()
	{

		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear", DB.GateYear());
		form_parameters.Add("token",DB.GateToken());

		WebPage.AjaxGetData3("Get_GoodWill","GoodWill",form_parameters,new WebPage.callback3(Parse_GoodWill));
    }



    /// <summary>
    /// Update also sends this every 3 s while bids exist.
    /// </summary>
    public void Get_RankingList()
	{

		form_parameters.Clear();
		form_parameters.Add("gameuid", DB.gameuid());
		form_parameters.Add("useruid", DB.useruid());
		form_parameters.Add("iyear", DB.GateYear());
		form_parameters.Add("token",DB.GateToken());

		WebPage.AjaxGetData3("Get_RankingList","RankingList",form_parameters,new WebPage.callback3(Parse_RankingList));
    }	


	/// <summary>
	/// A reply whose code is not "0" is only logged. Otherwise fields are copied under their own
	/// names, except maxOpportunity1, maxupt1 and maxbidlistcount, which become Opportunity1, upt1
	/// and bidlistcount. Fields read without a check must be present: a missing one throws, the
	/// catch logs the reply, and later fields are not copied.
	/// </summary>
	public void Parse_decvalues(string Method,string KeyCode,string resultdata)
	{
		Debug.Log(Method+"-->data:="+resultdata);
		string result="";
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
		if(json["code"].ToString()!="0"){
			print (json["message"].ToString());
		}
		else
		{
			try{

				if(Method.Equals("Get_DecValues"))
				{
	                DB.Set_Session("Sales1", json["data"]["Sales1"].ToString());
	                DB.Set_Session("Sales2", json["data"]["Sales2"].ToString());
	                DB.Set_Session("Sales3", json["data"]["Sales3"].ToString());
	                DB.Set_Session("Shop", json["data"]["Shop"].ToString());
					string tmpshop1 = json["data"]["Shop1"].ToString();
					if(tmpshop1.Equals("0")){
					}
	                DB.Set_Session("Shop1", tmpshop1);
	                DB.Set_Session("Shop2", json["data"]["Shop2"].ToString());
	                DB.Set_Session("Shop3", json["data"]["Shop3"].ToString());
	                DB.Set_Session("Make1", json["data"]["Make1"].ToString());
	                DB.Set_Session("Make2", json["data"]["Make2"].ToString());
	                DB.Set_Session("Make3", json["data"]["Make3"].ToString());
	                DB.Set_Session("Price1", json["data"]["Price1"].ToString());
	                DB.Set_Session("Price2", json["data"]["Price2"].ToString());
	                DB.Set_Session("Price3", json["data"]["Price3"].ToString());
					
					// Optional fields are first looked for in the raw text. The reply starts with
					// "{", so position 0 cannot occur and > 0 means found. The checks up to
					// GL_1002 ignore case; the later GL_ checks compare exactly.
					if(resultdata.ToUpper().IndexOf("RentPlant".ToUpper())>0){
						DB.Set_Session("RentPlant", json["data"]["RentPlant"].ToString());
					}
					if(resultdata.ToUpper().IndexOf("PurchasePlant".ToUpper())>0){
						DB.Set_Session("PurchasePlant", json["data"]["PurchasePlant"].ToString());
					}
					if(resultdata.ToUpper().IndexOf("Plantquantity".ToUpper())>0){
						DB.Set_Session("Plantquantity", json["data"]["Plantquantity"].ToString());
					}
					if(resultdata.ToUpper().IndexOf("Salary".ToUpper())>0){
						DB.Set_Session("Salary", json["data"]["Salary"].ToString());
					}
					if(resultdata.ToUpper().IndexOf("Performance".ToUpper())>0){
						DB.Set_Session("Performance", json["data"]["Performance"].ToString());
					}
				
					if(resultdata.ToUpper().IndexOf("GL_1002\"".ToUpper())>0){
						DB.Set_Session("GL_1002", json["data"]["GL_1002"].ToString());
					}
					if(resultdata.IndexOf("GL_1131\"")>0){
						DB.Set_Session("GL_1131", json["data"]["GL_1131"].ToString());
					}
					if(resultdata.IndexOf("GL_1211")>0){
						DB.Set_Session("GL_1211", json["data"]["GL_1211"].ToString());
					}
					if(resultdata.IndexOf("GL_1243\"")>0){
						DB.Set_Session("GL_1243", json["data"]["GL_1243"].ToString());
					}
					if(resultdata.IndexOf("GL_1501\"")>0){
						DB.Set_Session("GL_1501", json["data"]["GL_1501"].ToString());
					}
					if(resultdata.IndexOf("GL_150101\"")>0){
						DB.Set_Session("GL_150101", json["data"]["GL_150101"].ToString());
					}
					if(resultdata.IndexOf("GL_150102\"")>0){
						DB.Set_Session("GL_150102", json["data"]["GL_150102"].ToString());
					}
					if(resultdata.IndexOf("GL_2121\"")>0){
						DB.Set_Session("GL_2121", json["data"]["GL_2121"].ToString());
					}
					if(resultdata.IndexOf("GL_3101\"")>0){
						DB.Set_Session("GL_3101", json["data"]["GL_3101"].ToString());
					}
					if(resultdata.IndexOf("GL_3131\"")>0){
						DB.Set_Session("GL_3131", json["data"]["GL_3131"].ToString());
					}
					if(resultdata.IndexOf("GL_4101\"")>0){
						DB.Set_Session("GL_4101", json["data"]["GL_4101"].ToString());
					}
					if(resultdata.IndexOf("GL_4105\"")>0){
						DB.Set_Session("GL_4105", json["data"]["GL_4105"].ToString());
					}
					if(resultdata.IndexOf("GL_5101\"")>0){
						DB.Set_Session("GL_5101", json["data"]["GL_5101"].ToString());
					}
					if(resultdata.IndexOf("GL_5501\"")>0){
						DB.Set_Session("GL_5501", json["data"]["GL_5501"].ToString());
					}
					if(resultdata.IndexOf("GL_5502\"")>0){
						DB.Set_Session("GL_5502", json["data"]["GL_5502"].ToString());
					}
					if(resultdata.IndexOf("GL_5503\"")>0){
						DB.Set_Session("GL_5503", json["data"]["GL_5503"].ToString());
					}
	                // From here on, every field is required.
	                DB.Set_Session("Research1", json["data"]["Research1"].ToString());
	                DB.Set_Session("Research2", json["data"]["Research2"].ToString());
	                DB.Set_Session("Research3", json["data"]["Research3"].ToString());

	                DB.Set_Session("Device1quantity", json["data"]["Device1quantity"].ToString());
	                DB.Set_Session("Device2quantity", json["data"]["Device2quantity"].ToString());
	                DB.Set_Session("Device3quantity", json["data"]["Device3quantity"].ToString());

	                DB.Set_Session("cutprice", json["data"]["cutprice"].ToString());
	                DB.Set_Session("DM", json["data"]["DM"].ToString());
	                DB.Set_Session("NewsPaper", json["data"]["NewsPaper"].ToString());
	                DB.Set_Session("TV", json["data"]["TV"].ToString());
	                DB.Set_Session("BUS", json["data"]["BUS"].ToString());
	                DB.Set_Session("Baidu", json["data"]["Baidu"].ToString());
	                DB.Set_Session("Youku", json["data"]["Youku"].ToString());
	                DB.Set_Session("EShop", json["data"]["EShop"].ToString());
	                DB.Set_Session("Taobao", json["data"]["Taobao"].ToString());
	                DB.Set_Session("Agent", json["data"]["Agent"].ToString());
	
	                // Renamed keys used elsewhere: Opportunity1 in Update, upt1 for the label, and
	                // maxsales1 in M_GetMaxValue.
	                DB.Set_Session("Opportunity1", json["data"]["maxOpportunity1"].ToString());
	                DB.Set_Session("upt1", json["data"]["maxupt1"].ToString());
					DB.Set_Session("maxsales1", json["data"]["maxsales1"].ToString());
	                DB.Set_Session("bidlistcount", json["data"]["maxbidlistcount"].ToString());
	                // "income" picks the end message in SetProgress.
	                DB.Set_Session("userlevel", json["data"]["userlevel"].ToString());
	                DB.Set_Session("income", json["data"]["income"].ToString());
	                
	                // Runs last, after every key from this reply is set.
	                DB.SaveYearSession(DB.GateYear());
		
					string LastSetClick_Main = DB.Get_Session("LastSetClick");
					if(LastSetClick_Main == null){LastSetClick_Main="";}
	            }

				

			}
			catch(Exception ex)
			{
				print("报错原因:" + resultdata);
				System.Console.WriteLine("{0} Exception caught.", ex);
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Stores the data node serialized with ToJson, so BidsList holds array text. A non-empty
	/// result replaces both the field and "BidsList2".
	/// </summary>
	public void Parse_bidlist(string Method,string KeyCode,string resultdata){
		Debug.Log(Method+"-->data:="+resultdata);
		print("问题包:" + resultdata);
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
	    string result = json["data"].ToJson();

		if (result.Length > 0)
        {
            BidsList = result;
            DB.Set_Session("BidsList2",result);
        }
	}


	/// <summary>
	/// ToString gives a string node's raw text without JSON quotes, so Update can show the queue
	/// text as it is.
	/// </summary>
	public void Parse_CompetitorQueue(string Method,string KeyCode,string resultdata){
 		Debug.Log(Method+"-->data:="+resultdata);
 		print("问题包:" + resultdata);
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
	    string result = json["data"].ToString();
	    if (result.Length > 0)
        {
            CompetitorQueue = result;
            DB.Set_Session("CompetitorQueue",result);
        }
	}
	
	/// <summary>
	/// ToJson keeps the quotes around a string node, unlike the ToString used for the queue and the
	/// ranking.
	/// </summary>
	public void Parse_Shop1(string Method,string KeyCode, string resultdata){
		Debug.Log(Method+"-->data:="+resultdata);
		print("问题包:" + resultdata);
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
	    string result = json["data"].ToJson();
	    if (result.Length > 0)
        {
            Shop1 = result;
            DB.Set_Session("Shop1",result);
        }
	}
	
	
	public void Parse_GoodWill(string Method,string KeyCode, string resultdata){
		Debug.Log(Method+"-->data:="+resultdata);
		print("问题包:" + resultdata);
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
	    string result = json["data"].ToJson();
	    if (result.Length > 0)
        {
            GoodWill = result;
            DB.Set_Session("GoodWill",result);
        }
	}

    /// <summary>
    /// Update splits this text on commas for the ranking panel.
    /// </summary>
    public void Parse_RankingList(string Method, string KeyCode, string resultdata)
    {
        Debug.Log(Method + "-->data:=" + resultdata);
        print("问题包:" + resultdata);
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(resultdata);
        string result = json["data"].ToString();
        if (result.Length > 0)
        {
            RankingList = result;
            DB.Set_Session("RankingList", result);
        }
    }
	

    //计算最大销售量
    public void M_GetMaxValue()
    {
        // Picks capacity, sales and a limit by province; an unknown province falls back to P1.
        // With Make1 300, Sales1 124.6, maxsales1 250 and xishu 1, it sets now_sales 125, max_make
        // 300 and max_sales 250. The sales limit comes from "maxsales1" for every province, and
        // int.Parse throws if that value is empty.
        print("计算最大销售量！！！！！！！！！！！");
        float _sales = 0;
        string strprovince = DB.Get_SessionDefault("Province", "P1");
        string limit = "";
        _sales = DB.Get_SessionFloat("Sales");
        if (strprovince.Equals("P1"))
        {
            max_make = DB.Get_SessionInt("Make1");
            _sales = DB.Get_SessionFloat("Sales1");
            limit = SL_Decisions[0].conditions_limit1;
        }
        else if (strprovince.Equals("P2"))
        {
            max_make = DB.Get_SessionInt("Make2");
            _sales = DB.Get_SessionFloat("Sales2");
            limit = SL_Decisions[1].conditions_limit1;
        }
        else if (strprovince.Equals("P3"))
        {
            max_make = DB.Get_SessionInt("Make3");
            _sales = DB.Get_SessionFloat("Sales3");
            limit = SL_Decisions[2].conditions_limit1;
        }
        else
        {
            max_make = DB.Get_SessionInt("Make1");
            _sales = DB.Get_SessionFloat("Sales1");
            limit = SL_Decisions[0].conditions_limit1;
        }

        // The "#####0" format rounds to a whole number, so 124.6 becomes 125.
        now_sales = System.Convert.ToInt32(_sales.ToString("#####0"));
        max_make = max_make*xishu;
        string result = DB.Get_Session("maxsales1");
        max_sales = int.Parse(result) * xishu;
        print("最大销售能力：" + max_sales.ToString());
        // viewbids reads this back to decide whether the order button shows.
        DB.Set_Session("salemax", max_sales.ToString());

    }

    /// <summary>
    /// The target is the smaller of capacity and sales limit: with 300 and 250, the bar runs to
    /// 250.
    /// </summary>
    public void GetMaxSales()
    {
        M_GetMaxValue();
        SetProgress(now_sales, (int.Parse( max_make.ToString()) < int.Parse(max_sales.ToString())) ? int.Parse(max_make.ToString()) : int.Parse(max_sales.ToString()));
    }



    /// <summary>  
    /// 弹出信息,优先级：Price 1/2/3>Bids>AnswerOK>AnswerError>GameVictor>Victory5...>Victory1>advertprompt
    /// </summary>  
    public void Alert_price_view()
    {
        // Pushes only the highest-priority key present. A Price1, Price2 or Price3 entry pushes
        // nothing but blocks every lower key, and with no key present nothing is queued.
        if (Message.MessageList.ContainsKey("Price1"))
        {
        }
        else
        if (Message.MessageList.ContainsKey("Price2"))
        {
        }
        else
        if (Message.MessageList.ContainsKey("Price3"))
        {
        }

        else
        if (Message.MessageList.ContainsKey("Bids"))
        {
            base.GetComponent<Queue>().push("Bids", ((Message.MessageList["Bids"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("AnswerOK"))
        {
            base.GetComponent<Queue>().push("AnswerOK", ((Message.MessageList["AnswerOK"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("AnswerError"))
        {
            base.GetComponent<Queue>().push("AnswerError", ((Message.MessageList["AnswerError"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("GameVictor"))
        {
            base.GetComponent<Queue>().push("GameVictor", ((Message.MessageList["GameVictor"]).ToString()));
        }

        else
        if (Message.MessageList.ContainsKey("Victory5"))
        {
            base.GetComponent<Queue>().push("Victory5", ((Message.MessageList["Victory5"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("Victory4"))
        {
            base.GetComponent<Queue>().push("Victory4", ((Message.MessageList["Victory4"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("Victory3"))
        {
            base.GetComponent<Queue>().push("Victory3", ((Message.MessageList["Victory3"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("Victory2"))
        {
            base.GetComponent<Queue>().push("Victory2", ((Message.MessageList["Victory2"]).ToString()));
        }
        else
        if (Message.MessageList.ContainsKey("Victory1"))
        {
            base.GetComponent<Queue>().push("Victory1", ((Message.MessageList["Victory1"]).ToString()));
        }
        else
            if (Message.MessageList.ContainsKey("advertprompt"))
        {
            base.GetComponent<Queue>().push("advertprompt", ((Message.MessageList["advertprompt"]).ToString()));
        }
        else
        {

        }

    }
	///<summary>
	///旋转箭头的角度
	///</summary>
	public void ChangeArray()
	{
		// Rotates about the fixed point (-139, 11, 0) around the z axis by the negated running
		// total.
		xuanzhuanjiaodu += 30.0f;
        GameObject.Find("Canvas/Image/Array1").transform.RotateAround(new Vector3(-139f, 11f, 0f), Vector3.forward, -xuanzhuanjiaodu);
	}
	
	/// <summary>
	/// Both paths load the Market scene. Only a positive "Sales" posts Set_Closeyear and adds one
	/// to GateYear, for example "1" to "2". LoadScene completes after this frame, so the menu keys
	/// set after it are still written.
	/// </summary>
	public void QuitAndSave()
	{
	    string result = DB.Get_SessionDefault("Sales", "0"); 
        // int.Parse throws on a fractional or empty sales text.
        if (int.Parse(result) > 0)
		{
            if (GameObject.Find("Canvas/Message/Text") != null)
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "提交成功后，请进入财务部门进行年度结账！";
            }
			form_parameters.Clear();
			form_parameters.Add("gameuid", DB.gameuid());
			form_parameters.Add("useruid", DB.useruid());
			form_parameters.Add("iyear", DB.GateYear());
             
			GetWebData("Set_Closeyear",form_parameters);
			
			DB.Set_Session("GateYear",(int.Parse(DB.Get_SessionDefault("GateYear","1"))+1).ToString());
			Web.UserlLog("Market");//userlog
			UnityEngine.SceneManagement.SceneManager.LoadScene("Market");
			DB.Set_Session("oldmenu",DB.Get_SessionDefault("newmenu","Home"));
			DB.Set_Session("newmenu","Market");
		}
		else
		{
            if (GameObject.Find("Canvas/Message/Text") != null)
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "" ;
            }
			Web.UserlLog("Market");//userlog
			UnityEngine.SceneManagement.SceneManager.LoadScene("Market");
			DB.Set_Session("oldmenu",DB.Get_SessionDefault("newmenu","Home"));
			DB.Set_Session("newmenu","Market");
		}

	
	}

    /// <summary>
    /// Balances go through the DepartmentModel found in Awake; the queue and goodwill replies
    /// arrive later.
    /// </summary>
    public void RefreshBalance()
    {
        model.Get_Balances();
        Get_CompetitorQueue();
		Get_GoodWill();
    }
    /// <summary>
    /// 更新标书信息
    /// </summary>
    public void RefreshBids()
    {
        // Sends the queue, bid-list and decision-value requests. Replies arrive later, so nothing
        // here changes BidsList directly. An unknown para uses product 1.
        Get_CompetitorQueue();

        string sql_bidslist = "";//init.

        string strprovince = para;
        if (strprovince.Equals("P1"))
        {
            Get_Fastbidlist(DB.product1uid());
        }
        else
        if (strprovince.Equals("P2"))
        {
            Get_Fastbidlist(DB.product2uid());
        }
        else
        if (strprovince.Equals("P3"))
        {
            Get_Fastbidlist( DB.product3uid());
        }
        else
        {
            Get_Fastbidlist(DB.product1uid());
        }

        Get_FastDecValues();
        Alert_price_pdata();
    }

   
    /// <summary>
	/// 动态改变进度条的长度
	/// </summary>
	/// <param name="value">当前值</param>
	/// <param name="max">最大值</param>
	public void SetProgress(int value,int max){
		// Scales value onto a 571-pixel bar and writes "value/max" into Text_Sum, which LeftSecond
		// and GiveResult parse back. For value 100 and max 250, 100 × 571 / 250 = 228.4 rounds to
		// 228. With max 0 the bar is full and no end check runs.
		string tmp_val = value.ToString();//当前值：如10
        int ProgressBarMax = 571;//单个超市摊位最大值
		int Max =  max;//最大值，如100

		float expandrate = 0;
		if(Max!=0)
		{
			expandrate = (float)ProgressBarMax/Max;//计算膨胀系数 1
		}
		int newexpandrate = int.Parse(Math.Floor(expandrate).ToString());
		int tmp_normal = ProgressBarMax;
		if(Max > 0){//最大值大于0进行计算
			tmp_normal = int.Parse((float.Parse(tmp_val) * ProgressBarMax/Max).ToString("#######0"));
		}
		// Sales above the target still draw a full bar, not a wider one.
		if(tmp_normal > ProgressBarMax){
			tmp_normal = ProgressBarMax;
		}

        GameObject.Find("Canvas/Image_process/Image_step")
            .GetComponent<RectTransform>().sizeDelta
            = new Vector2(tmp_normal, 33);//重新设定image的长度
		
		// Integer halves keep the left edge in place: a width of 228 gives 114 - 285 = -171.
		int tmp_left = Mathf.FloorToInt(tmp_normal / 2)-ProgressBarMax/2; 
               //计算剩余值的一半，并减去初始位置的一半，就等到新的Image一半位置
        GameObject.Find("Canvas/Image_process/Image_step")
                .transform.localPosition = new Vector3(tmp_left, 1, 0);//重新定位Image 
		
		GameObject.Find("Canvas/Image_process/Text_Sum")
                .GetComponent<Text>().text = tmp_val + "/" + max.ToString();//设置text值
		// Runs once per round. Reaching the target while bstop is false adds the end message
		// chosen by income, sets bstop, and shows the result through GiveResult.
		if(max > 0)if (value >= max && !bstop){
            if (max > 0)
            {
                // The end message is added only when Canvas/Message/Text exists; bstop and
                // GiveResult run either way.
                if (GameObject.Find("Canvas/Message/Text") != null)
                {
                    int tmpincome = DB.Get_SessionInt("income");
					if (tmpincome >= v5parameters) {
						Message.Message_Add("GameVictor", v5message);
					} else if (tmpincome >= v4parameters) {
						Message.Message_Add("GameVictor", v4message);
					} else if (tmpincome >= v3parameters) {
						Message.Message_Add("GameVictor", v3message);
					} else if (tmpincome >= v2parameters) {
						Message.Message_Add("GameVictor", v2message);
					} else if (tmpincome >= v1parameters) {
						Message.Message_Add("GameVictor", v1message);
					}

                }
                bstop = true;//结束倒计时

                //停止倒计时，清理订单
                GiveResult();

            }
            else
            {
                if (GameObject.Find("Canvas/Message/Text") != null)
                {
                    Alert_make();

                }
                bstop = true;//结束倒计时
            }
		}
		Alert_price_pdata();
	}

    /// <summary>
    /// Static. It writes the text only when the stored production for the province is 0 and
    /// otherwise leaves the text as it is.
    /// </summary>
    public static void Alert_make()
    {
        string province = DB.Get_SessionDefault("Province", "P1");
        if (province.Equals("P1"))
        {
            if (DB.Get_SessionFloat("Make1") == 0)//当第一地区的产品为0的时候
            {
               GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "您尚未生产产品1，请先进行生产！";
            }
        }
        else
        if (province.Equals("P2"))
        {
            if (DB.Get_SessionFloat("Make2") == 0)
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "您尚未生产产品2，请先进行生产！";
            }
        }
        else
        if (province.Equals("P3"))
        {
            if (DB.Get_SessionFloat("Make3") == 0)
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "您尚未生产产品3，请先进行生产！";
            }
        }
        else
        {
            if (DB.Get_SessionFloat("Make1") == 0)//当第一地区的产品为0的时候
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "您尚未生产产品1，请先进行生产！";
            }
        }
    }

    public static void Alert_price_pdata()
    {
        string province = DB.Get_SessionDefault("Province", "P1");
       
      
    }
	
    /// <summary>  
    /// 倒计时方法
    /// </summary>  
    public void LeftSecond()
    {
        // Subtracts one second per call while the count is above zero. With 120 s and shuaxinpinlv
        // 15, goldbatch_index rises at 105, 90 and so on down to 0, eight times. The call that
        // finds 0 ends the round. Victory needs the two sides of Text_Sum to be the same text, so
        // "250/250" wins and "249/250" fails, unlike GiveResult's 80 % rule. Both values parsed
        // here must be numeric, or the tick throws before it counts down.
        int ProductQuantity = int.Parse(DB.Get_SessionMake1());//建议采购量
        float money = float.Parse(DB.Get_CodeBalance("1002","0"));//取得现有资金


        
         if ((int.Parse(daojishi) > 0))
         {
                daojishi = (int.Parse(daojishi) - 1).ToString();
				if ((int.Parse(daojishi) % shuaxinpinlv) == 0)
                {
                    this.goldbatch_index++;
                }
         }
         else
         {
                this.timer = 0;
                daojishi = "0";
                bstop = true;
                string jindu =  GameObject.Find("Canvas/Image_process/Text_Sum").GetComponent<Text>().text;
                // Without a slash in the text, no panel is shown.
                if (jindu.IndexOf("/") > 0)
                {
                    if (jindu.Split('/')[0].Equals(jindu.Split('/')[1]))
                    {
                        this.victory.transform.SetAsLastSibling();
                        this.victory.SetActive(true);                         //打开胜利界面
                        mp3_victory.Play();

                    }
                    else
                    {
                        this.fail.transform.SetAsLastSibling();
                        this.fail.SetActive(true);                         //打开失败界面
                        mp3_lost.Play();

                    }
                }

         }

         GameObject.Find("Canvas/Image/Text_Leftsecond").GetComponent<Text>().text = daojishi + "秒";


    }

 
    /// <summary>
    /// 客户叫号造包过程
    /// </summary>
    /// <param name="bagname">摊位名称</param>
    /// <param name="biduid">标书编号</param>
    /// <param name="quantity">数量</param>
    public void CreateNewGoldbag2(string bagname,string biduid, int quantity)
    {
        // Builds a bid object under the named anchor. It is named after biduid so findbidsuid can
        // find it, labelled "para:quantity", and given a button scaled by the GUI factor (126 ×
        // 133.5 at factor 1) with the view button hidden. Bid.Starttime is set to now, and the
        // Update cleanup expires the bid from it.
        GameObject anchor = GameObject.Find(bagname);
        float px = anchor.transform.position.x;
		float py = anchor.transform.position.y;
        Vector3 Position;
        Position.x = System.Math.Abs(px);
        int newwidth = 82;
        // x is the anchor parent's local x plus 41, half of 82 by integer division; the same
        // vector is later applied as localPosition.
        Position.x = anchor.transform.parent.transform.localPosition.x + Mathf.RoundToInt((float)(newwidth / 2));
        Position.y = 0;
        Position.z = 0;
        float angle = 0f;
        int num10 = 0;

        num10 = 10;
        double Scatter = (float)num10/10;
        float buttonx = float.Parse (System.Convert.ToString(126*DB.Get_GuiScaleFactor()));
        float buttony = float.Parse (System.Convert.ToString(133.5*DB.Get_GuiScaleFactor()));
        GameObject aBag = UnityEngine.Object.Instantiate(this.playerprefab, Position, Quaternion.AngleAxis(angle, Vector3.up));

        aBag.transform.parent = GameObject.Find(bagname).transform;

        aBag.name = biduid;
        aBag.transform.localPosition = Position;
        aBag.layer = anchor.layer;
        aBag.GetComponentInChildren<Button>().GetComponent<RectTransform>().sizeDelta = new Vector2(buttonx, buttony);
        aBag.transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text = para + ":" + quantity;
        aBag.transform.Find("Button_MakeMoney/Button_View").transform.localScale = new Vector3((float)1 * DB.Get_GuiScaleFactor(), 1 * DB.Get_GuiScaleFactor(), 1);
        bool asVisual = true;
        aBag.GetComponent<Bid>().Quantity = quantity;
          aBag.GetComponent<Bid>().Guid = biduid;
        aBag.GetComponent<Bid>().Starttime = System.DateTime.Now;
        print("创建标书成功：bag_index=" + bagname + " |bid_index=" + bid_index.ToString() + "|biduid=" + biduid);


        aBag.transform.Find("Button_MakeMoney/Button_View").gameObject.SetActive(false);


    }
    /// <summary>
    /// Places the bid the same way as CreateNewGoldbag2 and also links the question. It first
    /// stores a one-entry JSON array under the biduid key; for biduid "b1", quantity 30 and
    /// questionuid "q9" that is [{"biduid":"b1","quantity":"30","questionuid":"q9"}], which
    /// AcceptBids reads back after stripping the brackets.
    /// </summary>
    public void CreateNewGoldbag3(string bagname, string biduid, int quantity,string questionuid)
    {
        string newjson = "[{\"biduid\":\"" + biduid+ "\",\"quantity\":\"" + quantity + "\",\"questionuid\":\"" + questionuid + "\"}]";
        DB.Set_Session(biduid, newjson);
        GameObject anchor = GameObject.Find(bagname);
        float px = anchor.transform.position.x;
        float py = anchor.transform.position.y;
        Vector3 Position;
        Position.x = System.Math.Abs(px);
        int newwidth = 82;
        Position.x = anchor.transform.parent.transform.localPosition.x + Mathf.RoundToInt((float)(newwidth / 2));
        Position.y = 0;
        Position.z = 0;
        float angle = 0f;
        int num10 = 0;
        num10 = 10;
        double Scatter = (float)num10/10;
        float buttonx = float.Parse (System.Convert.ToString(126*DB.Get_GuiScaleFactor()));
        float buttony = float.Parse (System.Convert.ToString(133.5*DB.Get_GuiScaleFactor()));
        GameObject aBag = UnityEngine.Object.Instantiate(this.playerprefab, Position, Quaternion.AngleAxis(angle, Vector3.up));
        aBag.transform.parent = GameObject.Find(bagname).transform;

        aBag.name = biduid;
        aBag.transform.localPosition = Position;
        aBag.layer = anchor.layer;
        aBag.GetComponentInChildren<Button>().GetComponent<RectTransform>().sizeDelta = new Vector2(buttonx, buttony);
        aBag.transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text = para + ":" + quantity;
        aBag.transform.Find("Button_MakeMoney/Button_View").transform.localScale = new Vector3((float)1 * DB.Get_GuiScaleFactor(), 1 * DB.Get_GuiScaleFactor(), 1);
        bool asVisual = true;

        aBag.GetComponent<Bid>().Quantity = quantity;
        aBag.GetComponent<Bid>().Guid = biduid;
        aBag.GetComponent<Bid>().Starttime = System.DateTime.Now;
        aBag.GetComponent<Bid>().Questionuid = questionuid;
        form_parameters.Clear(); form_parameters.Add("gameuid", DB.gameuid()); form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("iyear", DB.GateYear()); form_parameters.Add("key", questionuid);
        // The question request goes out as soon as the bid is shown, before the player opens it;
        // Click_A and Click_B later look for the question under the questionuid key.
        Web.GetWebData("Get_Question2", form_parameters);//取得答题抢单的题目

        aBag.transform.Find("Button_MakeMoney/Button_View").gameObject.SetActive(false);


    }

   
    /// <summary>
    /// 从标书列表中选出个数并投放在超市摊位上
    /// </summary>
    public void  RefreshMarket2()
    {
        // Setting isPostBack first makes this a one-time start. One placement follows after 0.5 s,
        // and the per-tick fills in Update do the rest.
        isPostBack = true;

        print("开始：" + System.DateTime.Now.ToString());
        int i = 0;
        this.StartCoroutine(this.WaitAndViewBig2(0.5f));

    }
    /// <summary>
    /// 投放超市摊位之间的间隔时间
    /// </summary>
    /// <param name="i">当前摊位个数</param>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    private IEnumerator WaitAndViewBig(int i, int j, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (i < this.AnchorMax)
        {

            NextGoldbag(i, i);


        }
        if (i < this.AnchorMax - 1)
        {
            i++;
            StartCoroutine(this.WaitAndViewBig(i, i, 0.1f));
        }

    }


    /// <summary>
    /// Each coroutine places at most one bid, after the delay.
    /// </summary>
    private IEnumerator WaitAndViewBig2( float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        
            NextGoldbag_Random();


        

    }


    /// <summary>  
    /// 实际投放超市摊位方法
    /// bag_index=goldbag，bid_index=bid
    /// 从标书中取金额、标书编码存入session,并运算
    /// </summary>  
    public void NextGoldbag(int bag_index, int bid_index)
    {
        GameObject anchorlist = GameObject.Find("Anchorlist");//超市摊位
        if (bag_index > (anchorlist.transform.childCount - 1))
        {
            print("goldbag越界：" + bag_index.ToString() + " | " + bid_index.ToString());
        }
        else
        {
            Transform anchor = anchorlist.transform.GetChild(bag_index);
            JsonBids = LitJson.JsonMapper.ToObject(BidsList);//BidsList为完整的标书
            print("BidsList=" + BidsList + "(" + JsonBids.Count.ToString() + ")");//标书个数
            if (bid_index < JsonBids.Count)
            {
                int quantity = int.Parse(JsonBids[bid_index]["quantity"].ToString());
                string biduid = JsonBids[bid_index]["biduid"].ToString();
                CreateNewGoldbag2(anchor.name, biduid, quantity);
                print("NextGoldbag=" + bag_index.ToString() + " | " + bid_index.ToString() + "=" + quantity + " @" + System.DateTime.Now.ToString());
            }

        }
    }
    /// <summary>
    /// Takes the lowest-index empty anchor among the first AnchorMax and returns if all are full.
    /// It places the bid at bid_index and then advances it. With anchor 0 full, anchor 1 empty and
    /// bid_index 4 of 10, entry 4 goes to anchor 1 and bid_index becomes 5. Once bid_index reaches
    /// the list length, nothing more is placed.
    /// </summary>
    public void NextGoldbag_Random()
    {
        int aIndex = -1;
        GameObject anchorlist = GameObject.Find("Anchorlist");//超市摊位
        if (AnchorMax > anchorlist.transform.childCount)
        {
            AnchorMax = anchorlist.transform.childCount;
        }
        for (int i = 0; i < AnchorMax; i++)
        {
            if (anchorlist.transform.GetChild(i).transform.childCount == 0)
            {
                aIndex = i;
                break;
            }
        }
        if (aIndex==-1)
        {
            return;
        }
        if (aIndex > (anchorlist.transform.childCount - 1))
            {
            print("goldbag越界：" + aIndex.ToString() + " | " + bid_index.ToString());
            return;
        }
       
        else
        {
            Transform anchor = anchorlist.transform.GetChild(aIndex);

            // Four characters or fewer counts as no list.
            if (BidsList != null) if (BidsList.Length > 4)//将标书中的金额取出来，求和
                {
                    JsonBids = LitJson.JsonMapper.ToObject(BidsList);
                    if (bid_index < JsonBids.Count)
                    {
                        int quantity = int.Parse(JsonBids[bid_index]["quantity"].ToString());
                        string biduid = JsonBids[bid_index]["biduid"].ToString();
                        string questionuid = JsonBids[bid_index]["questionuid"].ToString();
                        CreateNewGoldbag3(anchor.name, biduid, quantity, questionuid);
                        this.bid_index++;
                    }
                }


        }
    }



    ///////////////////////////////////////////////////////////////////////////////
    //以下是处理各种业务逻辑的入口
    /// <summary>  
    /// 隐藏4P
    /// </summary>  
    public void HideDec()
    {
        // Moving the panel back and clearing pause lets the countdown and anchor work resume at
        // the next tick.
        Obj_Dec4P.transform.SetAsFirstSibling();

        pause = false;
    }
    /// <summary>  
    /// 显示4P
    /// </summary>  
    public void ShowDec()
    {
        // Pauses first, then reloads the 4P policy and starts the Dept4P component on Main Camera
        // with Qidong1 and Qidong2 after clearing its hide flag.
        pause = true;

        Config.LoadDeptPolicy("4P");
        Obj_Dec4P.transform.SetAsLastSibling();
        GameObject.Find("Main Camera").GetComponent<Dept4P>().hide = false;

        GameObject.Find("Main Camera").GetComponent<Dept4P>().Qidong1();

        GameObject.Find("Main Camera").GetComponent<Dept4P>().Qidong2();
        if (BidsList == null) { BidsList = ""; }
        if (BidsList.Length > 4)
        {
            print("决策前：  BidsList=" + BidsList + "(" + JsonMapper.ToObject(BidsList).Count.ToString() + ")");
        }

          
    }



	/// <summary>
	/// Abandons the bid whose uid the detail panel shows.
	/// </summary>
	public void AbandonBidsSelf(){
          string bidsuid = ViewBidsObj.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;
          AbandonBids(bidsuid);
		  }
    /// <summary>
    /// 放弃标书
    /// </summary>
    public void AbandonBids(string bidsuid)//放弃标书
    {
        // Deactivating first hides the object at once, since Destroy takes effect at the end of
        // the frame. The bid stays in BidsList2, but bid_index has already passed it, so it is not
        // placed again.
        print("放弃本标段:" + bidsuid + " | " + System.DateTime.Now.ToShortTimeString());

		GameObject test = findbidsuid(bidsuid) ;
		if(test != null){
        test.gameObject.SetActive(false);
		Destroy(test);}
        ViewBidsObj.SetActive(false);
    }
    /// <summary>
    /// 接受不同类型问题
    /// </summary>
    public void Click_A()//精确校验答案显示
    {
        // Finds the bid's questionuid by scanning BidsList, where the last match wins, and reads
        // the question stored under that key. A positive answer1value means correct; it is
        // truncated to int first, so "0.5" counts as wrong. If no question is stored yet, nothing
        // happens and the panel stays open.
        print("我选了A:" + BidsList);
        string bidsuid = ViewBidsObj.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;
        JsonData jsonbid = JsonMapper.ToObject(BidsList);
        string questionuid = "";
        for (int i = 0; i < jsonbid.Count; i++)
        {
            if (jsonbid[i]["biduid"].ToString().Equals(bidsuid))
            {
                questionuid = jsonbid[i]["questionuid"].ToString();
            }
        }
        print("我选了：" + questionuid);
        string result = DB.Get_SessionDefault(questionuid, "");
        print("问题内容是：：" + result);
        if (result.Length > 0)
        {
            JsonData jsonquestion = JsonMapper.ToObject(result);
            string answer1value = jsonquestion["answer1value"].ToString();
            print("我的回答：" + answer1value);
            if ((int)float.Parse(answer1value) > 0)
            {
                // AcceptBids books the sale and closes the panel; the message uses the para3
                // amount that viewbids set.
                AcceptBids();
                mp3_success.Play();
                Message.Message_Add("AnswerOK", "回答正确，获得收入" + ViewBidsObj.GetComponent<ParameterList>().get_para3() + "元");
            }
            else
            {
                AbandonBids(bidsuid);
                mp3_fail.Play();
                Message.Message_Add("AnswerError", "回答错误，你丢单了");
            }
        }

    }

    /// <summary>
    /// Same flow as Click_A, but it judges answer2value.
    /// </summary>
    public void Click_B()
    {
        print("我选了B");
        string bidsuid = ViewBidsObj.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;
        JsonData jsonbid = JsonMapper.ToObject(BidsList);
        string questionuid = "";
        for (int i = 0; i < jsonbid.Count; i++)
        {
            if (jsonbid[i]["biduid"].ToString().Equals(bidsuid))
            {
                questionuid = jsonbid[i]["questionuid"].ToString();
            }
        }
        string result = DB.Get_SessionDefault(questionuid, "");
        if (result.Length > 0)
        {
            JsonData jsonquestion = JsonMapper.ToObject(result);
            string answer2value = jsonquestion["answer2value"].ToString();
            if ((int)float.Parse(answer2value) > 0)
            {
                AcceptBids();
                mp3_success.Play();
                Message.Message_Add("AnswerOK", "回答正确，获得收入" + ViewBidsObj.GetComponent<ParameterList>().get_para3() + "元");
            }
            else
            {
                AbandonBids(bidsuid);
                mp3_fail.Play();
                Message.Message_Add("AnswerError", "回答错误，你丢单了");
            }
        }
    }
    /// <summary>
    /// 接受投标
    /// </summary>
    public void AcceptBids()
    {
        // Books the bid named on the detail panel; if no anchor holds that bid, nothing is booked.
        // It reads the stored quantity and the province price, stopping when the price is 0. It
        // then adds to the sales totals and SalesMoney, updates the money label and balance
        // "1002", and reports the sale. Last, it removes the bid from BidsList2, destroys its
        // object and hides the panel.
        print("投标！");
		_Model().Refresh_ResourceBalances();
        int qty = 100;//资金数额
		string province = DB.Get_SessionDefault ("Province", "P1");
        string productuid = "";//产品名称编号
        string quantity = "";//订单量
        string deliveryquty = "";//交付量
        string price = "";//销售价格
        string j_sum = "";//销售金额
        string zero = ""; // 0

        // An unknown province leaves productuid empty; the sales updates below also handle only P1
        // to P3.
        if(province.Equals("P1")){
			productuid = DB.product1uid();
		}
		else if(province.Equals("P2")){
			productuid = DB.product2uid();
		}
		else if(province.Equals("P3")){
			productuid = DB.product3uid();
		}
        string bidsuid = ViewBidsObj.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;

        GameObject bidObj = findbidsuid(bidsuid);
        if (bidObj != null)//找到调入参数
		    {
        int buttonx = 571;
        int valunit = 0;
		if(province.Equals("P1")){
				valunit = int.Parse(DB.Get_SessionDefault("Make1","0"));
		}
		else if(province.Equals("P2")){
				valunit = int.Parse(DB.Get_SessionDefault("Make2","0"));
		}
		else if(province.Equals("P3")){
				valunit = int.Parse(DB.Get_SessionDefault("Make3","0"));
		}

        float expandrate = 0;
		if(valunit!=0)
		{
			expandrate = (float)buttonx / valunit;//计算膨胀系数 1
		}

		int newexpandrate = int.Parse(Math.Floor(expandrate).ToString());
		string tmpjson = DB.Get_SessionDefault(bidsuid,"");
		// Removing the brackets turns the one-entry array written by CreateNewGoldbag3 into a
		// single object.
		tmpjson =tmpjson.Replace("[","");
		tmpjson =tmpjson.Replace("]","");
		
		JsonData results=LitJson.JsonMapper.ToObject(tmpjson.Trim());

		quantity = results["quantity"].ToString();
		if(quantity ==null){quantity = "";}
		if(quantity.Length==0){quantity="0";}

        // Delivery equals the order quantity. The price is read next from "Price" plus the
        // province digit, so "P2" reads "Price2".
        deliveryquty = quantity;
		//获取当前价格
        price = DB.Get_SessionFloat("Price" + province.Substring(1)).ToString();
        if (price ==null){ price ="0"; }
        if (price.Equals("")){ price ="0"; }

        // The early return sits inside the lookup, so it happens only when Canvas/Message/Text
        // exists.
        if ( float.Parse( price) == 0)
        {
            if (GameObject.Find("Canvas/Message/Text") != null)
            {
                GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "单价为0，请进入市场部进行定价！";
                return;
            }
        }
		//取当期总交付量
		if(province.Equals("P1")){
        	// Example: Sales1 "120" plus quantity "30" gives a SumQty of 150, written to "Sales"
        	// and through Set_SessionSale1.
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales1","0")) + int.Parse(quantity);//total qty from 1-3 quarter
		}
		else if(province.Equals("P2")){
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales2","0")) + int.Parse(quantity);

		}
		else if(province.Equals("P3")){
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales3","0")) + int.Parse(quantity);//total qty from 1-3 quarter
		}

        DB.Set_Session("Sales", SumQty.ToString());


		if(province.Equals("P1")){
        	if (SumQty > 0)
        	{
            	DB.Set_SessionSale1(SumQty.ToString());  //更新当期销量值
        	}
		}
		else if(province.Equals("P2")){
        	if (SumQty > 0)
        	{
            	DB.Set_SessionSale2(SumQty.ToString());  //更新当期销量值
        	}
		}

		else if(province.Equals("P3")){
        	if (SumQty > 0)
        	{
            	DB.Set_SessionSale3(SumQty.ToString());  //更新当期销量值
        	}
		}


        // "#######" rounds and prints nothing for 0. So 30 × 12.5 gives "375", and zero, always 0,
        // gives "", which is replaced by "0" below.
        j_sum = (float.Parse(quantity) * float.Parse(price) * 1).ToString("#######");
        zero = (float.Parse(quantity) * float.Parse(price) * 0).ToString("#######");
        
        if (j_sum.Trim().Length > 0)
        {
            qty = int.Parse(j_sum);
        }

		string income = DB.Get_SessionDefault("SalesMoney", "0");

			if(income==null){income="0";}
			if(income.Equals("")){income="0";}
			if(j_sum==null){j_sum="0";}
			if(j_sum.Equals("")){j_sum="0";}
			if(zero==null){zero="0";}
			if(zero.Equals("")){zero="0";}
        	DB.Set_Session("SalesMoney",(float.Parse(income) + float.Parse(j_sum) + float.Parse(zero)).ToString());
        


        GameObject Balanceobject = GameObject.Find("Canvas/Top/Resource/Button_money/Text_money");
        // The label carries group separators, which float.Parse's default styles accept. Under a
        // comma-grouping culture, "1,200" plus 375 gives "1,575".
        string newbalance = (float.Parse(Balanceobject.GetComponent<Text>().text) + qty).ToString("#,###,###,##0");//更新现在的剩余资金

        Balanceobject.GetComponent<Text>().text = newbalance;//更新图形界面金额

		// Reported under the province's sales key; only P1 to P3 are sent.
		if(province.Equals("P1")){
			_Model().Set_Sales("Set_Sales","Sales1", productuid, quantity, deliveryquty, price, j_sum, zero);
		}
		else if(province.Equals("P2")){
        	_Model().Set_Sales("Set_Sales","Sales2", productuid, quantity, deliveryquty, price, j_sum, zero);

		}
		else if(province.Equals("P3")){
        	_Model().Set_Sales("Set_Sales","Sales3", productuid, quantity, deliveryquty, price, j_sum, zero);
		}

	      //从标书列表中删除当前的
        string bidguid = bidObj.GetComponent<Bid>().Guid;
        string biddinglist = DB.Get_SessionDefault("BidsList2", "");
        print("放弃前的Biduid(" + JsonMapper.ToObject(biddinglist).Count + ")=" + biddinglist);

        // Removes the entry with this biduid; Update reloads BidsList from here on the next frame.
        biddinglist = Util.DelJsondata(biddinglist, "biduid", bidguid);
        DB.Set_Session("BidsList2", biddinglist);
        print("放弃后的Biduid(" + JsonMapper.ToObject(biddinglist).Count + ")=" + biddinglist);

        // The stored balance follows the label's new text.
        DB.Set_CodeBalance("1002", newbalance);
        UnityEngine.Object.Destroy(bidObj);
        ViewBidsObj.gameObject.SetActive(false);
        print("金额:" + j_sum + " newbalance=" + newbalance);

        
    }
    	_Model().Refresh_ResourceBalances();

    }
    /// <summary>
    /// 发送订单请求,销售金额上缴公司财务
    /// </summary>
    ///<param name="productuid">产品编码</param>
    /// <param name="orderquty">订单量</param>
	/// <param name="deliveryquty">交付量</param>
	/// <param name="price">价格</param>
	/// <param name="currency">订单金额</param>
    public void DecExec_Sales(string productuid, string orderquty,string deliveryquty,string price,string currency, string accept)
    {

        // Posts through Web's shared form_parameters, not this class's dictionary. Commas are
        // stripped from the numbers, so "1,250" goes out as "1250".
        print("click get " + System.DateTime.Now.ToLongTimeString());
        print("销售金额上缴公司财务：" + this.DecName + ":数量=" + orderquty);

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("productuid", productuid);
		Web.form_parameters.Add("iyear",DB.GateYear());
        Web.form_parameters.Add("orderquty", orderquty.Replace(",", ""));
        Web.form_parameters.Add("deliveryquty", deliveryquty.Replace(",", ""));
        Web.form_parameters.Add("price", price.Replace(",", ""));
        Web.form_parameters.Add("currency", currency.Replace(",", ""));
        Web.form_parameters.Add("accept", accept.Replace(",", ""));
        Web.PostData("Set_Sales");
    }
    /// <summary>
    /// Opens the detail panel under the root for bidsuid. It fills the title and shows the amount
    /// as price × quantity with the factors in brackets. It sets ParameterList para1 to para3 to
    /// quantity, price and rounded amount. The OK button shows only if stored sales plus this
    /// quantity stay within both production and the "salemax" limit. Only the P1 branch multiplies
    /// by xishu.
    /// </summary>
    public void viewbids(string bidsuid)
    {
        print("viewbids_name=" + base.name);

        int maxproductquantity = 0;//最大生产产品数量
        int totalsales = 0;//总生产量
        if (DB.Get_SessionDefault("Province", "P1").Equals("P1"))
        {
			maxproductquantity = int.Parse(DB.Get_SessionMake1()) * xishu;
			totalsales = int.Parse(DB.Get_SessionSale1()) * xishu;
        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P2"))
        {
           maxproductquantity = int.Parse(DB.Get_SessionMake2());
			totalsales = int.Parse(DB.Get_SessionSale2());
        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P3"))
        {
            maxproductquantity = int.Parse(DB.Get_SessionMake3());
			totalsales = int.Parse(DB.Get_SessionSale3());
        }

		if(DB.Get_SessionDefault("Province","P1").Equals("P1")){
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales1","0"));
		}
		else if(DB.Get_SessionDefault("Province","P1").Equals("P2")){
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales2","0"));
		}
		else if(DB.Get_SessionDefault("Province","P1").Equals("P3")){
        	SumQty = int.Parse(DB.Get_SessionDefault("Sales3","0"));
		}		

        GameObject Obj_ViewBids = this.transform.root.Find("Image_ViewBids").gameObject;
        Obj_ViewBids.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text = bidsuid;
		Obj_ViewBids.SetActive(true);
        //显示标号
        Obj_ViewBids.transform.Find("SalesOrder/OrderTitle").GetComponent<Text>().text =  DB.Get_SessionDefault("Province","P1");
        bool asVisual = true;


        JsonData jd = JsonMapper.ToObject(BidsList);
        string quantity = "0";
        for (int i = 0; i < jd.Count; i++)
        {
            if (jd[i]["biduid"].ToString().Equals(bidsuid))
            {
                quantity = jd[i]["quantity"].ToString();
            }
        }
        // Keeps the text after a colon. Without a colon IndexOf gives -1 and the whole string
        // stays, so "30" and "P1:30" both yield "30".
        quantity = quantity.Substring(quantity.IndexOf(":") + 1);
        string pricekey = "Price" + DB.Get_SessionDefault("Province", "P1").Substring(1);//本地区产品的价格
        Obj_ViewBids.transform.Find("SalesOrder/Text_qty").GetComponent<Text>().text = (float.Parse(DB.Get_SessionDefault(pricekey, "0")) * float.Parse(quantity) * 1).ToString("###########.##") + "(" + DB.Get_SessionDefault(pricekey, "0") + "*" + quantity + ")";
        //向标记对象投递参数
        Obj_ViewBids.GetComponent<ParameterList>().set_para1(quantity);
        Obj_ViewBids.GetComponent<ParameterList>().set_para2(DB.Get_SessionDefault(pricekey,"0"));
        Obj_ViewBids.GetComponent<ParameterList>().set_para3((float.Parse(DB.Get_SessionDefault(pricekey, "0")) * float.Parse(quantity) * 1).ToString("#############"));

        //	检查是否大于最大上限
        if (totalsales + int.Parse(quantity) > maxproductquantity)
        {
            // Example: production 300, sales so far 280 and quantity 30 give 310 > 300, so the
            // button is hidden.
            Obj_ViewBids.transform.Find("SalesOrder/Button_ok").gameObject.SetActive(false);
        }
        else
        {
            //检查是否大于销售上限

			max_sales = int.Parse(DB.Get_Session("salemax"));
            // The salemax value read into max_sales is written by M_GetMaxValue every frame;
            // int.Parse throws if it is empty.
            if (totalsales + int.Parse(quantity) > max_sales)
            {
                Obj_ViewBids.transform.Find("SalesOrder/Button_ok").gameObject.SetActive(false);
            }
            else
            {
                Obj_ViewBids.transform.Find("SalesOrder/Button_ok").gameObject.SetActive(true);
            }
        }
		string province = DB.Get_SessionDefault("Province","P1");
		if(province.Equals("P1")){
			if( DB.Get_SessionFloat("Price1")==0){
			}
		}
		else if(province.Equals("P2")){
			if( DB.Get_SessionFloat("Price2")==0){
			}
		}
		else if(province.Equals("P3")){
			if( DB.Get_SessionFloat("Price3")==0){
			}
		}


    }
    /// <summary>  
    /// 购买标书
    /// </summary>  
    public void PurchaseBids()
    {
        // Runs on a bid object: its name is the bid uid. It hides its own view button and then
        // opens the detail panel through the root Province.
        print("bigname=" + base.name);
        print("购买标书！");

            string bidsuid = base.name;//名称即uid

            //得订单数量
            this.transform.Find("Button_MakeMoney/Button_View").gameObject.SetActive(false);
            string text = this.transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text;
            // "P1:30" becomes "30".
            text = text.Substring(text.IndexOf(":") + 1);
            print("数量：" + text);
            
            string result = "FD1EB3CE-8B23-4B63-9742-611DF9DD7673";

            this.transform.root.GetComponent<Province>().viewbids(bidsuid);


    }


    //按所属地区查找
    public GameObject findbidsuid(string bidsuid){
		// Checks Anchor1 to Anchor10 in order and returns the first child named bidsuid, or null.
		// All ten anchors must exist under Image/Anchorlist, because Transform.Find returns null
		// for a missing one and the chained Find would then throw.
		if(base.transform.root.Find("Image/Anchorlist/Anchor1").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor1").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor1").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor2").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor2").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor2").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor3").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor3").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor3").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor4").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor4").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor4").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor5").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor5").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor5").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor6").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor6").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor6").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor7").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor7").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor7").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor8").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor8").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor8").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor9").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor9").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor9").Find(bidsuid).gameObject;
		}
		else if(base.transform.root.Find("Image/Anchorlist/Anchor10").Find(bidsuid)!=null){
			print("找到：" + base.transform.root.Find("Image/Anchorlist/Anchor10").Find(bidsuid).gameObject.name);
			return base.transform.root.Find("Image/Anchorlist/Anchor10").Find(bidsuid).gameObject;
		}
		else return null;
	}


    /// <summary>
    /// Shows the message in red for 2 s. Overlapping calls share one label, so a call made at 0 s
    /// clears, at its own 2 s mark, a message shown at 1.5 s.
    /// </summary>
    public void AlertMessage(string message)
    {
        this.StartCoroutine(this.WaitAndViewAlert(message, 2f));

    }
    private IEnumerator WaitAndViewAlert(string message,float waitTime)
    {
        if (GameObject.Find("Canvas/Message/Text") != null)
        {
            GameObject.Find("Canvas/Message/Text").transform.GetComponent<Text>().text =
                "<color=#FF0000>" +
                message
                + "</color>";
        }
        yield return new WaitForSeconds(waitTime);
        if (GameObject.Find("Canvas/Message/Text") != null)
        {
            // Leaves only empty color tags, which display as nothing.
            GameObject.Find("Canvas/Message/Text").transform.GetComponent<Text>().text =
                "<color=#FF0000>" +
                ""
                + "</color>";
        }

    }

    /// <summary>
    /// Victory when sales reach at least 80 % of the target read from Text_Sum: 200/250 = 0.8 wins,
    /// and 199/250 = 0.796 fails. Without a slash in the text, no panel is shown. SetProgress calls
    /// this only with a positive max, so the divisor is positive there.
    /// </summary>
    public void GiveResult()
    {
        string jindu = GameObject.Find("Canvas/Image_process/Text_Sum").GetComponent<Text>().text;
        if (jindu.IndexOf("/") > 0)
        {
            float ratio = float.Parse(jindu.Split('/')[0]) / float.Parse(jindu.Split('/')[1]);
            if (  ratio >= 0.8f)
            {
                this.victory.transform.SetAsLastSibling();
                this.victory.SetActive(true);                         //打开胜利界面
                mp3_victory.Play();

            }
            else
            {
                this.fail.transform.SetAsLastSibling();
                this.fail.SetActive(true);                         //打开失败界面
                mp3_lost.Play();

            }
        }
        
    }
}
