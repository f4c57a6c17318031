/*
 * Drives the department decision screen. Start loads the decisions and defaults through
 * DepartmentModel and sets up DepartmentView, then opens either the task saved in session
 * "lasttask" or the model's default first decision. RefClick selects a decision by name, stores
 * that name as session "lastdecname" and fetches that decision's data. OnSdValueChange then writes
 * slider values into the model's matching "Add" field, using that stored name. The Set* methods
 * show a short-lived DialogBox copy on the decision's DecVouch panel and call the matching model
 * Set_ method. Model, view and menu are looked up on "Main Camera" at each use.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class DepartmentController : MonoBehaviour
{
    public GameObject DialogBox;
    private bool GateLimit;
    public GameObject DecAlert;
    public GameObject Toast;
    private string tempRawBalance;
    private bool isPost;
    private bool getwebdone;
    private GameObject Moneybalanceobj, Lastvalueobj;
    private DepartmentModel model;
    private DepartmentView view;
    private Menu menu;
    /// <summary>
    /// Holds the instance that most recently ran Awake.
    /// </summary>
    public static DepartmentController _instance;
    private string alert_product1research = "你3年内没有研发产品1，暂时不能生产1！赶快去研发产品1吧";
    private string alert_product2research = "你3年内没有研发产品2，暂时不能生产2！赶快去研发产品2吧";
    private string alert_product3research = "你3年内没有研发产品3，暂时不能生产3！赶快去研发产品3吧";
    public static string SpaceAlert = "";//短信提示
    /// <summary>
    /// The latest DialogBox copy; each Set* handler overwrites it and schedules its destruction two
    /// seconds later.
    /// </summary>
    GameObject newTip;
    DateTime dt = new DateTime();
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        GateLimit = true;
        getwebdone = false;
        isPost = false;
        dt = System.DateTime.Now;
        int willDec = 1;//预备要进入的面板
        // These loads and the view setup run before any RefClick below, so the first decision is
        // selected on a prepared model and view.
        _Model().LoadDecisions();
        _Model().LoadDefaultData();
        _View().DecViews_init();
        _Model().Get_Balances();
        string lasttask = DB.Get_Session("lasttask");
        if (lasttask == null)
        {
            lasttask = "";
        }
        print("最后的任务是什么=" + lasttask);

        print("强制切换");
        // A saved task longer than two characters after trimming wins over the default decision.
        // It is cleared afterwards, so it runs only once. Tab3 is moved to sibling index 2 first.
        if (lasttask.Trim().Length > 2)
        {
            print("执行任务:" + lasttask);
            GameObject.Find("Canvas/Tab3").transform.SetSiblingIndex(2);
            RefClick(lasttask);
            DB.Set_Session("lasttask", "");
        }
        else
        {
            string defaultfirstdecname = DepartmentModel.Get_DefaultFirstDecname();
            print("调用默认第一个决策" + defaultfirstdecname);
            RefClick(defaultfirstdecname);//点击第一个决策
        }
        // In the finance department (deptname "FN"), Loan2 and Loan3 are also selected after the
        // first decision, so "loan3" ends up as lastdecname.
        if (DB.Get_Session("deptname").Equals("FN"))
        {
            print("默认财务部");
            RefClick("Loan2");
            RefClick("Loan3");
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backtohome();
        }
    }

    /// <summary>
    /// Clears cached node rights, then requests fresh user information and node rights for the
    /// current game, user and year before loading Home. Web.form_parameters is shared, so it is
    /// cleared before each request's parameters are added.
    /// </summary>
    private void backtohome()
    {

        DB.Set_Session("Noderight", "");
        string uid = DB.gameuid();
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.GetData("Get_UserInformation");
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.GetData("Get_Noderight");
        Web.UserlLog("Home");
        SceneManager.LoadScene("Home");
        // The previous menu (Home if none) becomes oldmenu, and newmenu is set to Home.
        string newmneu = DB.Get_SessionDefault("newmenu", "Home");
        DB.Set_Session("oldmenu", newmneu);
        DB.Set_Session("newmenu", "Home");
    }
    /// <summary>
    /// 获取DepartmentModel
    /// </summary>
    /// <returns></returns>
    DepartmentModel _Model()
    {
        // Looked up by name on every call, so an object called "Main Camera" carrying these
        // components has to exist in the scene.
        return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();
    }
    DepartmentView _View()
    {
        return GameObject.Find("Main Camera").GetComponent<DepartmentView>();
    }
    Menu _Menu()
    {
        return GameObject.Find("Main Camera").GetComponent<Menu>();
    }
    /// <summary>
    /// Selects a decision: clears any alert and stops sliding, remembers the name, reloads its
    /// session data, runs the decision-specific fetches, then refreshes both balances and brings
    /// the decision's panel to the front.
    /// </summary>
    public void RefClick(string Decname)
    {
        _Model().DecAlert = "";
        _View().SetDecAlert("");
        print("点击事件");
        DepartmentModel.bsliding = false;
        // Stored before anything else, because OnSdValueChange reads lastdecname to decide which
        // model field receives slider values.
        DB.Set_Session("lastdecname", Decname);
        // Util.Get_IndexFromDec has to return a numeric string here, or int.Parse throws before
        // any data is loaded.
        int decindex = int.Parse(Util.Get_IndexFromDec(Decname));

        //更新数据
        _Model().RegetDatafromSession(Decname);
        {
            if (Decname == null)
            {
                print("decname is null");
            }
            else
            {
                // Matching ignores case. Loan decisions also fetch credit, and raw purchases and
                // makes switch the stock view. Names not listed here (research, salary,
                // performance) get no specific fetch.
                switch (Decname.ToLower())
                {
                    case "loan1":
                        _Model().Get_Loan1();
                        _Model().Get_Credit();
                        break;
                    case "loan2":
                        _Model().Get_Loan2();
                        _Model().Get_Credit();
                        break;
                    case "loan3":
                        _Model().Get_Loan3();
                        _Model().Get_Credit();
                        break;
                    case "closeyear":
                        _Model().Get_CloseYear();
                        break;
                    case "rentplant":
                        _Model().Get_RentPlant();
                        break;
                    case "purchaseplant":
                        _Model().Get_PurchasePlant();
                        break;
                    case "purchasedevice1":
                        _Model().Get_PurchaseDevice1();
                        break;
                    case "purchasedevice2":
                        _Model().Get_PurchaseDevice2();
                        break;
                    case "purchasedevice3":
                        _Model().Get_PurchaseDevice3();
                        break;
                    case "rentdevice1":
                        _Model().Get_RentDevice1();
                        break;
                    case "rentdevice2":
                        _Model().Get_RentDevice2();
                        break;
                    case "rentdevice3":
                        _Model().Get_RentDevice3();
                        break;
                    case "raw1purchase":
                        _Model().Get_PurchaseRaw1();
                        _View().SetStockView("raw1");
                        break;
                    case "raw2purchase":
                        _Model().Get_PurchaseRaw2();
                        _View().SetStockView("raw2");
                        break;
                    case "make1":
                        // Loads raw stock and this product's device capacity together with the
                        // make data, then shows the stock view for that product.
                        _Model().Get_Raw();
                        _Model().Get_DeviceCapacity1();
                        _Model().Get_Make1();
                        _View().SetStockView("P1");
                        break;
                    case "make2":
                        _Model().Get_Raw();
                        _Model().Get_DeviceCapacity2();
                        _Model().Get_Make2();
                        _View().SetStockView("P2");
                        break;
                    case "make3":
                        _Model().Get_Raw();
                        _Model().Get_DeviceCapacity3();
                        _Model().Get_Make3();
                        _View().SetStockView("P3");
                        break;
                    case "price1":
                        _Model().Get_Price1();
                        break;
                    case "price2":
                        _Model().Get_Price2();
                        break;
                    case "price3":
                        _Model().Get_Price3();
                        break;
                    case "shop1":
                        _Model().Get_Shop1();
                        break;
                    case "shop2":
                        _Model().Get_Shop2();
                        break;
                    case "shop3":
                        _Model().Get_Shop3();
                        break;
                    case "survey1":
                        _Model().Get_Survey1();
                        break;
                    case "survey2":
                        _Model().Get_Survey2();
                        break;
                    case "advert":
                        _Model().Get_Advert();
                        break;
                    default:
                        break;
                }
                // Runs for every non-null decision name, whether it matched a case or not.
                _Model().Get_Balance();
                _Model().Get_GLBalance();
                _View().SetDecFront(Decname);
            }

        }
    }

    /// <summary>
    /// Converts the slider at index into the pending amount for the decision last chosen by
    /// RefClick, by multiplying the slider's integer value by the ratio stored as para3 on its
    /// ParameterList. Example: value 5 with para3 "100" stores "500". A null or empty para3 counts
    /// as 1.
    /// </summary>
    public void OnSdValueChange(int index)
    {
        bool temp1 = true;

        int ratio = 0;
        if (ratio == 0)//用于计量倍数的值
        {
            ratio = 1;
        }
        string paravalue = (DepartmentView.S_Slider(index)).GetComponent<ParameterList>().get_para3();
        if (paravalue == null)
        {
            paravalue = "";
        }
        if (paravalue.Equals(""))
        {
            paravalue = "1";
        }
        ratio = int.Parse(paravalue);
        // Convert.ToInt32 rounds the float slider value to the nearest integer, with ties going to
        // the even number.
        int value1 = Convert.ToInt32(DepartmentView.S_Slider(index).value);
        print("实时刷新最大值:" + DepartmentView.S_Slider(index).maxValue);

        string addvalue = (value1 * ratio).ToString();//从选择滑块中取出倍数代入计算
        print("进度条：=" + addvalue);
        // Names without a branch below, such as closeyear or the surveys, leave the model
        // unchanged.
        string decname = DB.Get_Session("lastdecname");
        if (decname.ToLower().Equals("loan1"))
        {
            _Model().Loan1Add = addvalue;
        }
        else if (decname.ToLower().Equals("loan2"))
        {
            _Model().Loan2Add = addvalue;
        }
        else if (decname.ToLower().Equals("loan3"))
        {
            _Model().Loan3Add = addvalue;
        }
        else if (decname.ToLower().Equals("rentplant"))
        {
            _Model().RentPlantAdd = addvalue;
        }
        else if (decname.ToLower().Equals("purchaseplant"))
        {//人力资源部分
            _Model().PurchasePlantAdd = addvalue;
        }
        else if (decname.ToLower().Equals("purchasedevice1"))
        {//固定资产1
            _Model().PurchaseDevice1Add = addvalue;
        }
        else if (decname.ToLower().Equals("purchasedevice2"))
        {//固定资产2
            _Model().PurchaseDevice2Add = addvalue;
        }
        else if (decname.ToLower().Equals("purchasedevice3"))
        {//固定资产3
            _Model().PurchaseDevice3Add = addvalue;
        }
        else if (decname.ToLower().Equals("rentdevice1"))
        {//租赁设备1
            print("租赁设备1，滑动值:" + addvalue);
            _Model().RentDevice1Add = addvalue;
        }
        else if (decname.ToLower().Equals("rentdevice2"))
        {
            print("rentdevice2add:=" + addvalue);
            _Model().RentDevice2Add = addvalue;
        }
        else if (decname.ToLower().Equals("rentdevice3"))
        {
            _Model().RentDevice3Add = addvalue;
        }
        else if (decname.ToLower().Equals("raw1purchase"))
        {
            _Model().PurchaseRaw1Add = addvalue;
        }
        else if (decname.ToLower().Equals("raw2purchase"))
        {
            _Model().PurchaseRaw2Add = addvalue;
        }
        else if (decname.ToLower().Equals("make1"))
        {
            _Model().Make1Add = addvalue;
        }
        else if (decname.ToLower().Equals("make2"))
        {
            _Model().Make2Add = addvalue;
        }
        else if (decname.ToLower().Equals("make3"))
        {
            _Model().Make3Add = addvalue;
        }
        else if (decname.ToLower().Equals("shop1"))
        {
            _Model().Shop1Add = addvalue;
        }
        else if (decname.ToLower().Equals("shop2"))
        {
            _Model().Shop2Add = addvalue;
        }
        else if (decname.ToLower().Equals("shop3"))
        {
            _Model().Shop3Add = addvalue;
        }
        else if (decname.ToLower().Equals("advert"))
        {
            _Model().AdvertAdd = addvalue;
        }
        else if (decname.ToLower().Equals("price1"))
        {
            _Model().Price1Add = addvalue;
        }
        else if (decname.ToLower().Equals("price2"))
        {
            _Model().Price2Add = addvalue;
        }
        else if (decname.ToLower().Equals("price3"))
        {
            _Model().Price3Add = addvalue;
        }

        else if (decname.ToLower().Equals("research1"))
        {
            _Model().Research1Add = addvalue;
        }
        else if (decname.ToLower().Equals("research2"))
        {
            _Model().Research2Add = addvalue;
        }
        else if (decname.ToLower().Equals("research3"))
        {
            _Model().Research3Add = addvalue;
        }
        else if (decname.ToLower().Equals("performance"))
        {
            _Model().PerformanceAdd = addvalue;
        }
        else if (decname.ToLower().Equals("salary"))
        {
            _Model().SalaryAdd = addvalue;
        }
    }
    /// <summary>
    /// On Android, builds a long native toast and shows it through runOnUiThread, since Android
    /// widgets have to be used on the UI thread. On other platforms the text is only printed.
    /// </summary>
    public static void MakeToast(string info)
    {
        if (Application.platform.ToString().ToUpper().Equals("ANDROID"))
        {
            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").
                GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                Toast.CallStatic<AndroidJavaObject>("makeText", currentActivity, info, Toast.GetStatic<int>("LENGTH_LONG")).Call("show");
            }));
        }
        else
        {
            print(info);
        }
    }
    /// <summary>
    /// Android shows a native toast; on other platforms the message goes to the view's decision
    /// alert.
    /// </summary>
    public void ShowAlert(string message)
    {
        if (Application.platform.ToString().ToUpper().Equals("ANDROID"))
        {
            MakeToast(message);
        }
        else
        {
            _View().SetDecAlert(message);
        }
    }
    /// <summary>
    /// Rejects a zero loan amount with an alert. Otherwise it shows a DialogBox copy on DecVouch1
    /// for two seconds and submits the loan through the model.
    /// </summary>
    public void SetLoan1()
    {
        // Loan1Add has to parse as an integer; an empty or non-numeric value throws here.
        if (int.Parse(_Model().Loan1Add) == 0)
        {
            ShowAlert("贷款额不能为0！");
        }
        else
        {
            print("执行_loan1:" + System.DateTime.Now.ToLongTimeString());
            newTip = Instantiate(DialogBox);
            string temp = "1";
            // The position is set after reparenting, so (203, -97) is relative to the decision
            // panel. SetAsLastSibling draws the copy above the panel's other children.
            newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
            newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
            newTip.transform.SetAsLastSibling();
            _Model().Set_Loan1();
            Destroy(newTip, 2);
        }
    }

    /// <summary>
    /// Same flow as SetLoan1, for Loan2 on panel DecVouch2.
    /// </summary>
    public void SetLoan2()
    {
        if (int.Parse(_Model().Loan2Add) == 0)
        {
            ShowAlert("贷款额不能为0！");
        }
        else
        {
            newTip = Instantiate(DialogBox);
            string temp = "2";
            newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
            newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
            newTip.transform.SetAsLastSibling();
            _Model().Set_Loan2();
            Destroy(newTip, 2);
        }
    }

    /// <summary>
    /// Same flow as SetLoan1, for Loan3 on panel DecVouch3.
    /// </summary>
    public void SetLoan3()
    {
        if (int.Parse(_Model().Loan3Add) == 0)
        {
            ShowAlert("贷款额不能为0！");
        }
        else
        {
            newTip = Instantiate(DialogBox);
            string temp = "3";
            newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
            newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
            newTip.transform.SetAsLastSibling();
            _Model().Set_Loan3();
            Destroy(newTip, 2);
        }
    }

    /// <summary>
    /// Submits closeyear for the current gate year, then advances GateYear in session. Example:
    /// with GateYear "3", "3" is submitted and the session then holds "4". Finally the menu moves
    /// to Home and then to the finance department.
    /// </summary>
    public void SetCloseyear()
    {
        newTip = Instantiate(DialogBox);
        string temp = "4";
        newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
        newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
        newTip.transform.SetAsLastSibling();
        string gateyear = DB.GateYear();
        _Model().Set_KeyValue("Set_Closeyear", "closeyear", gateyear);
        Destroy(newTip, 2);
        // The increment comes after the submission, so the model receives the year being closed,
        // not the next one.
        gateyear = (int.Parse(gateyear) + 1).ToString();
        DB.Set_Session("GateYear", gateyear);//设置年份加1正式generate年份
        _Menu().Menu_Home();
        _Menu().Dept_FN();
    }
    /// <summary>
    /// Only shows the dialog on the panel whose index Util.Get_DecIndex gives for deccode. Unlike
    /// the other Set* methods, it submits nothing to the model.
    /// </summary>
    public void SetDecValues(string deccode)
    {
        print("执行_" + deccode + ":" + System.DateTime.Now.ToLongTimeString());
        newTip = Instantiate(DialogBox);
        int temp = Util.Get_DecIndex(deccode);
        newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + (temp).ToString()).transform;
        newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
        newTip.transform.SetAsLastSibling();
        Destroy(newTip, 2);
    }
    //人力资源部分
    public void SetRentPlant()
    {
        print("执行_rentplant:" + System.DateTime.Now.ToLongTimeString());
        newTip = Instantiate(DialogBox);
        string temp = "1";
        newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
        newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
        newTip.transform.SetAsLastSibling();
        _Model().Set_RentPlant();
        Destroy(newTip, 2);
    }
    public void SetPurchasePlant()
    {
        print("执行_purchaseplant:" + System.DateTime.Now.ToLongTimeString());
        newTip = Instantiate(DialogBox);
        string temp = "2";
        newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
        newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
        newTip.transform.SetAsLastSibling();
        _Model().Set_PurchasePlant();
        Destroy(newTip, 2);
    }
    //庫存部分
    public void SetRaw1Purchase()
    {
        // Dumps the session contents before and after the purchase is submitted, so the two dumps
        // bracket its effect.
        Util.DebugSessions();
        print("执行_Raw1Purchase:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Raw1Purchase");
        _Model().Set_PurchaseRaw1();
        Destroy(newTip, 2);
        Util.DebugSessions();
    }
    public void SetRaw2Purchase()
    {
        print("执行_Raw2Purchase:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Raw2Purchase");
        _Model().Set_PurchaseRaw2();
        Destroy(newTip, 2);
    }

    /// <summary>
    /// Used by most Set* methods. It places a DialogBox copy on the DecVouch panel whose index
    /// Util.Get_IndexFromDec returns for decname, and leaves it in newTip for the caller to
    /// destroy.
    /// </summary>
    public void StartDonghua(string decname)
    {
        newTip = Instantiate(DialogBox);
        string temp = Util.Get_IndexFromDec(decname);
        newTip.transform.parent = GameObject.Find("Tab3/right/DecVouch" + temp).transform;
        newTip.GetComponent<RectTransform>().localPosition = new Vector3(203, -97, 0);
        newTip.transform.SetAsLastSibling();
    }

    //固定资产部分
    public void SetPurchaseDevice1()
    {
        print("执行_purchasedevice1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("purchasedevice1");
        _Model().Set_PurchaseDevice1();
        Destroy(newTip, 2);
    }
    /// <summary>
    /// Device purchases and rentals all follow the same pattern: dialog, then model Set_ call, then
    /// destruction two seconds later.
    /// </summary>
    public void SetRentDevice1()
    {
        print("执行_rentdevice1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("rentdevice1");
        _Model().Set_RentDevice1();
        Destroy(newTip, 2);
    }
    public void SetPurchaseDevice2()
    {
        print("执行_purchasedevice2:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("purchasedevice2");
        _Model().Set_PurchaseDevice2();
        Destroy(newTip, 2);
    }
    public void SetRentDevice2()
    {
        print("执行_rentdevice2:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("rentdevice2");
        _Model().Set_RentDevice2();
        Destroy(newTip, 2);
    }
    public void SetPurchaseDevice3()
    {
        print("执行_purchasedevice3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("purchasedevice3");
        _Model().Set_PurchaseDevice3();
        Destroy(newTip, 2);
    }
    public void SetRentDevice3()
    {
        print("执行_rentdevice3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("rentdevice3");
        _Model().Set_RentDevice3();
        Destroy(newTip, 2);
    }
    public void SetMake1()
    {
        print("执行   Make1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Make1");
        _Model().Set_Make1();
        Destroy(newTip, 2);
    }
    public void SetMake2()
    {
        print("执行   Make2:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Make2");
        _Model().Set_Make2();
        Destroy(newTip, 2);
    }
    public void SetMake3()
    {
        print("执行   Make3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Make3");
        _Model().Set_Make3();
        Destroy(newTip, 2);
    }
    //营销部分
    public void SetShop1()
    {
        print("执行   Shop1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Shop1");
        _Model().Set_Shop1();
        Destroy(newTip, 2);
    }
    public void SetShop2()
    {
        print("执行   Shop2:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Shop2");
        _Model().Set_Shop2();
        Destroy(newTip, 2);
    }
    public void SetShop3()
    {
        print("执行   Shop3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Shop3");
        _Model().Set_Shop3();
        Destroy(newTip, 2);
    }
    //新产品研发
    public void SetResearch1()
    {
        print("执行   Research1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Research1");
        _Model().Set_Research1();
        _Model().Research1Add = "0";
        Destroy(newTip, 2);
    }
    public void SetResearch2()
    {
        print("执行   Research1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Research2");
        _Model().Set_Research2();
        _Model().Research2Add = "0";
        Destroy(newTip, 2);
    }
    public void SetResearch3()
    {
        print("执行   Research3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Research3");
        _Model().Set_Research3();
        _Model().Research3Add = "0";
        Destroy(newTip, 2);
    }

    /// <summary>
    /// Price1 to Price3 use view indexes 4, 5 and 6 respectively.
    /// </summary>
    public void OnChangePrice1()
    {
        print("设置   Price1:" + System.DateTime.Now.ToLongTimeString());
        _View().InputPrice(4);
    }
    public void OnChangePrice2()
    {
        print("设置   Price2:" + System.DateTime.Now.ToLongTimeString());
        _View().InputPrice(5);
    }
    public void OnChangePrice3()
    {
        print("设置   Price3:" + System.DateTime.Now.ToLongTimeString());
        _View().InputPrice(6);
    }
    /// <summary>
    /// InputPrice(4) runs before Set_Price1, so the view step completes before the model submits.
    /// </summary>
    public void SetPrice1()
    {
        print("执行   Price1:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Price1");
        _View().InputPrice(4);
        _Model().Set_Price1();
        Destroy(newTip, 2);
    }
    public void SetPrice2()
    {
        print("执行   Price2:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Price2");
        _View().InputPrice(5);
        _Model().Set_Price2();
        Destroy(newTip, 2);
    }
    public void SetPrice3()
    {
        print("执行   Price3:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Price3");
        _View().InputPrice(6);
        _Model().Set_Price3();
        Destroy(newTip, 2);
    }
    /// <summary>
    /// 隐藏某个决策条目
    /// </summary>
    /// <param name="decname"></param>
    public void HideDec(string decname)
    {
        string tempbutton = "Tab3/right/DecVouch" + System.Convert.ToString(Util.Get_DecIndex(decname)) + "/Button_ok";
    }
    /// <summary>
    /// When Util.HaveTrueData reports that the model's Survey1 already holds data, an alert
    /// refusing a repeat survey is shown and nothing is submitted.
    /// </summary>
    public void SetSurvey1()
    {
        if (Util.HaveTrueData(_Model().Survey1))
        {
            _View().SetDecAlert("不允许重复调研！");
        }
        else
        {
            print("执行   Survey1:" + System.DateTime.Now.ToLongTimeString());
            StartDonghua("Survey1");
            _Model().Set_Survey1();
            Destroy(newTip, 2);
        }
    }
    /// <summary>
    /// Same duplicate check and flow as SetSurvey1, using Survey2.
    /// </summary>
    public void SetSurvey2()
    {
        if (Util.HaveTrueData(_Model().Survey2))
        {
            _View().SetDecAlert("不允许重复调研！");
        }
        else
        {
            print("执行   Survey2:" + System.DateTime.Now.ToLongTimeString());
            StartDonghua("Survey2");
            _Model().Set_Survey2();
            Destroy(newTip, 2);
        }
    }

    /// <summary>
    /// Submits the advert decision, with its dialog on the advert's DecVouch panel.
    /// </summary>
    public void SetAdvert()
    {
        print("执行   Advert:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Advert");
        _Model().Set_Advert();
        Destroy(newTip, 2);
    }

    /// <summary>
    /// After submitting, PerformanceAdd is reset to "0".
    /// </summary>
    public void SetPerformance()
    {
        print("执行   Performance:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Performance");
        _Model().Set_Performance();
        _Model().PerformanceAdd = "0";
        Destroy(newTip, 2);
    }


    public void SetSalary()
    {
        print("执行   Salary:" + System.DateTime.Now.ToLongTimeString());
        StartDonghua("Salary");
        _Model().Set_Salary();
        _Model().SalaryAdd = "0";
        Destroy(newTip, 2);
    }

    /// <summary>
    /// Creates a Toast prefab copy under trans, at its origin with unit scale. It writes str into
    /// the copy's lab_toast child and destroys the copy after two seconds.
    /// </summary>
    public void ShowToastUI(string str, Transform trans)
    {
        GameObject toast = Instantiate(Toast, null, true);
        toast.transform.parent = trans;
        toast.transform.localScale = Vector3.one;
        toast.transform.localPosition = Vector3.zero;
        RectTransform toastRect = toast.transform.GetComponent<RectTransform>();
        Text text = toast.transform.Find("lab_toast").GetComponent<Text>();
        text.text = str;
        Destroy(toast, 2f);
    }
}
