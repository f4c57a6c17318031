/*
 * Runs the sales side of the game UI: bid objects placed in anchor slots, a shared bid-view dialog
 * (Image_ViewBids), and direct sales orders. Clicking a bid calls PurchaseBids, which fills the
 * dialog through viewbids and writes the bid's own name into SalesOrder/bidsuid. The dialog's own
 * Sales component later reads that text back in AcceptBids or AbandonBids, and uses findbidsuid to
 * find and destroy the matching bid. Accepting a bid or an order adds money to the top-bar balance
 * text, to the SalesMoney session value, and to the sales record through the DepartmentModel on
 * the Main Camera. Per-province values are chosen by the Province session key (P1 to P3), with P1
 * as the default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class Sales : MonoBehaviour
{
    public GameObject money;
    public GameObject hr;
    public GameObject opportunity;
    public GameObject goodwill;
    /// <summary>
    /// AbandonOrder and AcceptOrder destroy the object held here, and PurchaseBids logs its name,
    /// so it must be assigned before any of them runs.
    /// </summary>
    public GameObject gameobject;
    public GameObject BidsVouch;
    public GameObject DialogBox;
    public GameObject ViewBids;  

    /// <summary>
    /// PostHandler sets this to false when a request starts. It becomes true once the error branch
    /// or ParsingXml has handled the response.
    /// </summary>
    private bool isGetDone = false;
    private string DecName = "";

    /// <summary>
    /// PostHandler appends this method name to DB.WebServerUrl() for SUBMIT requests. Qry_Method
    /// plays the same role for QUERY requests and is set by DecExec_ViewBids.
    /// </summary>
    private string Exec_Method = "";
    private string Qry_Method = "";

    private string value = "0";
    private int getmoney = 0;
    // 声明一个字典
    private Dictionary<string, string> form_parameters = new Dictionary<string, string>();
    /// <summary>
    /// Holds the province's recorded sales plus the current bid. viewbids sets it from Sales1/2/3,
    /// and AcceptBids adds the accepted quantity to it.
    /// </summary>
    public int SumQty = 0;
    private int maxproductquantity = 0;

	private	DepartmentModel model;
	bool isPostback = false;

	/// <summary>
	/// Shows this bid's view button. SetAsLastSibling moves the object to the end of its parent's
	/// children, so it draws above its sibling UI elements.
	/// </summary>
	public void ClickGoldbag(){
		transform.Find ("Button_MakeMoney/Button_View").gameObject.SetActive(true);
		transform.SetAsLastSibling();

	}
	void Awake () {
		model = GetComponent<DepartmentModel> ();
	}

	public void hideOrder(){
		print ("hide order!");
		// FindGameObjectsWithTag returns only active objects. The null check skips tagged objects
		// that have no OrderBackground child.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Vouch");

		for (int i = 0; i < objs.Length; ++i) {
			if (objs[i].transform.Find("Button_MakeMoney/OrderBackground") != null ) objs[i].transform.Find("Button_MakeMoney/OrderBackground").gameObject.SetActive(false);
		}
	}

	public void AbandonOrder(){
		print ("放弃订单:"+DateTime.Now.ToShortTimeString());
		this.transform.Find("Button_MakeMoney/Button_View").gameObject.SetActive(false);
		// This destroys the object in the gameobject field, not necessarily this one. The dialog
		// two levels up is then hidden, so this.transform.parent.parent must exist and contain
		// Image_ViewBids.
		Destroy (gameobject);
		print ("3parentname:="+this.transform.parent.parent.name);
		GameObject currentObject = this.transform.parent.parent.Find("Image_ViewBids").gameObject;
		currentObject.SetActive(false);
	}
    /// <summary>
    /// 根据bidsuid 获得当前bidsuid的 gameobject
    /// </summary>
    /// <param name="bidsuid"></param>
    /// <returns></returns>
    public GameObject findbidsuid(string bidsuid)
    {
        // Checks Anchor1 through Anchor10 in order and returns the first child named bidsuid, or
        // null if none matches. Each AnchorN must exist under the parent's Image/Anchorlist,
        // because Find is called directly on its result. This method runs on the dialog, so the
        // dialog's parent is the one that holds the anchor list.
        if (this.transform.parent.Find("Image/Anchorlist/Anchor1").Find(bidsuid) != null)
        {
            print("找到："+ this.transform.parent.Find("Image/Anchorlist/Anchor1").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor1").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor2").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor2").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor2").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor3").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor3").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor3").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor4").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor4").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor4").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor5").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor5").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor5").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor6").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor6").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor6").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor7").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor7").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor7").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor8").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor8").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor8").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor9").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor9").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor9").Find(bidsuid).gameObject;
        }
        else if (this.transform.parent.Find("Image/Anchorlist/Anchor10").Find(bidsuid) != null)
        {
            print("找到：" + this.transform.parent.Find("Image/Anchorlist/Anchor10").Find(bidsuid).gameObject.name);
            return this.transform.parent.Find("Image/Anchorlist/Anchor10").Find(bidsuid).gameObject;
        }
        else
        {
            return null;
        }
    }
	public void AbandonBids(){
		//放弃标段：
		//1、隐藏SalesOrder
		//2、清除对应标段的gameobject
		string bidsuid = this.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;
   		print ("放弃本标段:"+bidsuid+" | "+DateTime.Now.ToShortTimeString());
		//清除当前SalesOrder
        this.gameObject.SetActive(false);


        GameObject bidsobj;
        
        
        bidsobj = findbidsuid(bidsuid);
      

        // If no anchor holds the bid, the dialog is still hidden and nothing is destroyed.
        if (bidsobj != null)
            {
                Destroy(bidsobj);
               
            }
	}

	public void PurchaseBids(){
		//购买标书
		print ("bigname="+this.name);
		print ("gameobjectname="+gameobject.name);
		print ("购买标书！");
        // The bid object's name acts as its id. viewbids copies it into the dialog, and
        // findbidsuid later looks it up by that name.
        string bidsuid = this.name;
		transform.Find ("Button_MakeMoney/Button_View").gameObject.SetActive(false);
		// The label is expected to read like "label:qty". Everything after the first colon is the
		// quantity; with no colon, IndexOf gives -1 and the whole text is kept.
		string qty = this.transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text;
		qty = qty.Substring(qty.IndexOf (":") + 1);
		print("数量："+qty);

        viewbids(bidsuid);

    }

	public void AcceptOrder(){
		print ("接单！");
		int getmoney = 100;
		string productuid = "";
		string orderquty = "";
		string deliveryquty = "";
		string price = "";
		string currency = "";
		string accept = "";
        // Direct orders are always recorded against product 1 and the Sales1 key, whatever the
        // Province session value is.
        productuid = DB.product1uid();
        orderquty = this.transform.Find("Button_MakeMoney/OrderBackground/SalesOrder/Text_qty").GetComponent<Text>().text;
        deliveryquty = orderquty;
        price = this.transform.Find("Button_MakeMoney/OrderBackground/SalesOrder/Text_pric").GetComponent<Text>().text;
        // The full amount goes to the company and accept stays "0". For example, qty 10 at price 5
        // gives currency "50", so both the balance and SalesMoney go up by 50.
        currency = (float.Parse(orderquty) * float.Parse(price)) .ToString ("######0");
        accept = "0";

		if (currency.Trim().Length > 0) {
			getmoney = int.Parse (currency);
		}

        // The order panel stays shown while the object in the gameobject field is destroyed a few
        // lines below.
        this.transform.Find("Button_MakeMoney/OrderBackground").gameObject.SetActive(true);
        //更新销售订单
        GameObject balance = GameObject.Find ("Canvas/Top/Resource/Button_money/Text_money");
		//从文本框获取到的数据我们需要转换成float型，然后再加上金钱数量。
		string newbalance = (float.Parse(balance.GetComponent<Text>().text) + getmoney).ToString ("#,###,###,##0");
		balance.GetComponent<Text> ().text = newbalance;
        Destroy(gameobject);

		DB.Set_Session ("SalesMoney", ((float.Parse( DB.Get_SessionDefault("SalesMoney","0")))+float.Parse(currency)+float.Parse(accept)).ToString());

		//告诉系统更新销售表
		_Model().Set_Sales ("Set_Sales", "Sales1",productuid,orderquty,deliveryquty,price,currency,accept);
		//更新session
		_Model().Get_KeyValue ("Get_Sales1", "Sales1");
		_Model().Get_KeyValue ("Get_Sales2", "Sales2");
		_Model().Get_KeyValue ("Get_Sales3", "Sales3");
		// Keeps the stored balance under code 1002 equal to the text just shown in the top bar.
		DB.Set_CodeBalance ("1002",newbalance);
		print("金额:"+currency+" newbalance="+newbalance);
	}

	public void AcceptBids(){
		print ("投标！");
        //获取市场上每天，国外可供销售的产品的总量
        _Model().Refresh_ResourceBalances();
       


        int getmoney = 100;
		// The province selects the product id, the Make and Sales session keys, the
		// Set_SetSessionSaleN call and the Sales table key. A value other than P1 to P3 leaves
		// productuid empty and SumQty unchanged.
		string province = DB.Get_SessionDefault ("Province", "P1");

		string productuid = "";

        if (province.Equals("P1"))
        {
            productuid = DB.product1uid();
        }
        else if (province.Equals("P2"))
        {
            productuid = DB.product2uid();
        }
        else if (province.Equals("P3"))
        {
            productuid = DB.product3uid();
        }


        string orderquty = "";
		string deliveryquty = "";
		string price = "";
		string currency = "";
		string accept = "";
        string salesbidsuid = "";

        salesbidsuid = this.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text;
        //用于哪个部分更新
        GameObject parentbids = findbidsuid(salesbidsuid);
        // If the bid object has already been removed from the anchors, nothing is recorded and the
        // dialog stays open.
        if (parentbids != null)
        {
            //假设甲是2，那么加工乙的时候，每天生产的数量为571/2=285
            //比如是3，那么为数为571/3=190
            //如果为2，那么数量为571/2=285.5
            //如果为3，那么数量为571/3=190.666
            int tt = 571;
            int Make1 = 0;
            if (province.Equals("P1"))
            {
                Make1 = int.Parse(DB.Get_SessionDefault("Make1", "0"));
            }
            else if (province.Equals("P2"))
            {
                Make1 = int.Parse(DB.Get_SessionDefault("Make2", "0"));
            }
            else if (province.Equals("P3"))
            {
                Make1 = int.Parse(DB.Get_SessionDefault("Make3", "0"));
            }


            float keynum = 0;
            if (Make1 != 0)
            {
                keynum = tt / Make1;
            }

            int max = int.Parse(Math.Floor(keynum).ToString());

            orderquty = this.transform.Find("SalesOrder/Text_qty").GetComponent<Text>().text;

                if (province.Equals("P1"))
                {
                    // Adds this bid's quantity to the province's previously recorded sales. For
                    // example, Sales1 = 100 and a bid of 50 give SumQty = 150, which is written to
                    // "Sales" and to the province's sale counter.
                    SumQty = int.Parse(DB.Get_SessionDefault("Sales1", "0")) + int.Parse(orderquty);

                }
                else if (province.Equals("P2"))
                {
                    SumQty = int.Parse(DB.Get_SessionDefault("Sales2", "0")) + int.Parse(orderquty);
                }
                else if (province.Equals("P3"))
                {
                    SumQty = int.Parse(DB.Get_SessionDefault("Sales3", "0")) + int.Parse(orderquty);
                }
                DB.Set_Session("Sales", SumQty.ToString());
                if (province.Equals("P1"))
                {

                    if (SumQty > 0)
                    {
                        DB.Set_SessionSale1(SumQty.ToString());
                    }

                }
                else if (province.Equals("P2"))
                {


                    if (SumQty > 0)
                    {
                        DB.Set_SessionSale2(SumQty.ToString());
                    }

                }
                else if (province.Equals("P3"))
                {
                    if (SumQty > 0)
                    {
                        DB.Set_SessionSale3(SumQty.ToString());
                    }

                }
                deliveryquty = orderquty;

                price = this.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text;
                if (price.Length == 0) price = "0";   // 如果为空
                if (price.Equals("")) price = "0";    // 如果为空,防止报错
                // A zero price stops the method only when the message text exists to explain why.
                // In that case the bid and the dialog are left in place.
                if (float.Parse(price) == 0)
                {
                    if (GameObject.Find("Canvas/Message/Text") != null)
                    {
                        GameObject.Find("Canvas/Message/Text").GetComponent<Text>().text = "单价为0，请进入市场部进行定价！";
                        return;
                    }
                }
                // The sale is split 60/40. For example, qty 10 at price 5 gives currency "30" for
                // the company and accept "20". The "#######" format used for accept has no
                // required digit, so a zero amount becomes "", which the checks below turn back
                // into "0".
                currency = (float.Parse(orderquty) * float.Parse(price) * 0.6).ToString("######0");
                accept = (float.Parse(orderquty) * float.Parse(price) * 0.4).ToString("#######");

                if (currency.Trim().Length > 0)
                {
                    getmoney = int.Parse(currency);
                }

                string lasysalesmoney = DB.Get_SessionDefault("SalesMoney", "0");
                if (lasysalesmoney.Length == 0) lasysalesmoney = "0";   // 如果为空
                if (lasysalesmoney.Equals("")) lasysalesmoney = "0";    // 如果为空,防止报错
                if (currency.Length == 0) currency = "0";   // 如果为空
                if (currency.Equals("")) currency = "0";    // 如果为空,防止报错
                if (accept.Length == 0) accept = "0";   // 如果为空
                if (accept.Equals("")) accept = "0";    // 如果为空,防止报错

                // SalesMoney receives the full sale (30 + 20 = 50 in the example), while the
                // on-screen balance below rises only by getmoney, the company's 60% share.
                DB.Set_Session("SalesMoney", (float.Parse(lasysalesmoney) + float.Parse(currency) + float.Parse(accept)).ToString());
                //更新销售订单
                GameObject balance = GameObject.Find("Canvas/Top/Resource/Button_money/Text_money");
                //从文本框获取到的数据我们需要转换成float型，然后再加上金钱数量。
                string newbalance = (float.Parse(balance.GetComponent<Text>().text) + getmoney).ToString("#,###,###,##0");
                balance.GetComponent<Text>().text = newbalance;
                //告诉系统更新销售表
                if (province.Equals("P1"))
                {
                    _Model().Set_Sales("Set_Sales", "Sales1", productuid, orderquty, deliveryquty, price, currency, accept);

                }
                else if (province.Equals("P2"))
                {
                    _Model().Set_Sales("Set_Sales", "Sales2", productuid, orderquty, deliveryquty, price, currency, accept);
                }
                else if (province.Equals("P3"))
                {
                    _Model().Set_Sales("Set_Sales", "Sales3", productuid, orderquty, deliveryquty, price, currency, accept);
                }

                DB.Set_CodeBalance("1002", newbalance);
                // The bid is destroyed and the dialog hidden only after the sale is recorded, so a
                // second click cannot find the bid again.
                Destroy(parentbids);
                this.gameObject.SetActive(false);
                print("金额:" + currency + " newbalance=" + newbalance);
        }
        _Model().Refresh_ResourceBalances();
	}
   

	public void DecExec_Sales(string productuid,string orderquty,string deliveryquty,string price,string currency,string accept){
		print ("click get "+DateTime.Now.ToLongTimeString());
		print ("销售金额上缴公司财务："+DecName+":数量="+orderquty);



        // Posts through the shared Web form instead of this component's own form_parameters.
        // Commas are removed so that amounts formatted with group separators go out as plain
        // numbers.
        Web.form_parameters.Clear();
		Web.form_parameters.Add ("gameuid", DB.gameuid());
		Web.form_parameters.Add ("useruid", DB.useruid());
		Web.form_parameters.Add ("productuid", productuid);
		Web.form_parameters.Add ("iyear", DB.GateYear());
		Web.form_parameters.Add ("orderquty", orderquty.Replace(",",""));
		Web.form_parameters.Add ("deliveryquty", deliveryquty.Replace(",",""));		
		Web.form_parameters.Add ("price", price.Replace(",",""));
		Web.form_parameters.Add ("currency", currency.Replace(",",""));
		Web.form_parameters.Add ("accept", accept.Replace(",",""));
		Web.PostData ("Set_Sales");

	}
	public void DecExec_ViewBids(string bidsuid,string productuid,string fee){
        //此标段涉及到的，此价格涉及到的，目前暂时都用P1的，因为不同的省份几乎都是传输箱子的，可以无参考价格
        print("购买标书：" + DecName);
        // The fee argument is always replaced by "0" before it is posted.
        fee = "0";
        value = "0"; 
        DecName = "ViewBids";
        // Must be set before PostHandler starts, because PostHandler builds the QUERY URL from it.
        Qry_Method = "Set_ViewBids";
        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("bidsuid", bidsuid);
        form_parameters.Add("productuid", productuid);//订单中涉及到的产品，通常是P1
        form_parameters.Add("iyear", DB.GateYear());//当前年份
        form_parameters.Add("fee", fee);
        StartCoroutine(PostHandler(Click_Type.QUERY, DecName));

    }
    /// <summary>
    /// 产生一个窗口，玩家可以选择
    /// </summary>
    /// <param name="bidsuid"></param>
    private void viewbids(string bidsuid)
    {
        int currentmake1 = 0;
        int soldqty = 0;
        // The current production (Make) and the quantity already sold for the selected province
        // decide below whether the accept button is offered.
        if (DB.Get_SessionDefault("Province", "P1").Equals("P1"))
        {
            currentmake1 = int.Parse(DB.Get_SessionMake1());
            soldqty = int.Parse(DB.Get_SessionSale1());

        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P2"))
        {
            currentmake1 = int.Parse(DB.Get_SessionMake2());
            soldqty = int.Parse(DB.Get_SessionSale2());

        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P3"))
        {
            currentmake1 = int.Parse(DB.Get_SessionMake3());
            soldqty = int.Parse(DB.Get_SessionSale3());

        }

        if (DB.Get_SessionDefault("Province", "P1").Equals("P1"))
        {
            SumQty = int.Parse(DB.Get_SessionDefault("Sales1", "0"));
        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P2"))
        {
            SumQty = int.Parse(DB.Get_SessionDefault("Sales2", "0"));
        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P3"))
        {
            SumQty = int.Parse(DB.Get_SessionDefault("Sales3", "0"));
        }

        // The dialog is found four levels up from the bid, the same Image_ViewBids that
        // AbandonOrder reaches two levels up from its own object.
        GameObject BidsVouch = this.transform.parent.parent.parent.parent.Find("Image_ViewBids").gameObject;
        BidsVouch.transform.Find("SalesOrder/bidsuid").GetComponent<Text>().text = bidsuid;

        BidsVouch.SetActive(true);
        BidsVouch.transform.Find("SalesOrder/OrderTitle").GetComponent<Text>().text = DB.Get_SessionDefault("Province", "P1");

        string thebidqty = transform.Find("Button_MakeMoney/Text").GetComponent<Text>().text;
        thebidqty = thebidqty.Substring(thebidqty.IndexOf(":") + 1);
        BidsVouch.transform.Find("SalesOrder/Text_qty").GetComponent<Text>().text = thebidqty;
        BidsVouch.transform.Find("SalesOrder/Text_deliveryquty").GetComponent<Text>().text = thebidqty;

        if (DB.Get_SessionDefault("Province", "P1").Equals("P1"))
        {

            BidsVouch.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text = DB.Get_SessionDefault("Price1", "0");

        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P2"))
        {

            BidsVouch.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text = DB.Get_SessionDefault("Price2", "0");

        }
        else if (DB.Get_SessionDefault("Province", "P1").Equals("P3"))
        {

            BidsVouch.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text = DB.Get_SessionDefault("Price3", "0");

        }

        //公司收款金额



        GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_currency").GetComponent<Text>().text = (float.Parse(GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_pric").GetComponent<Text>().text) * float.Parse(GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_qty").GetComponent<Text>().text) * 0.6).ToString("###########.##");
        BidsVouch.transform.Find("SalesOrder/Text_currency").GetComponent<Text>().text = (float.Parse(BidsVouch.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text) * float.Parse(BidsVouch.transform.Find("SalesOrder/Text_qty").GetComponent<Text>().text) * 0.6).ToString("###########.##");

        //合作方收款金额
        GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_accept").GetComponent<Text>().text = (float.Parse(GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_pric").GetComponent<Text>().text) * float.Parse(GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Text_qty").GetComponent<Text>().text) * 0.4).ToString("###########.##");
        BidsVouch.transform.Find("SalesOrder/Text_accept").GetComponent<Text>().text = (float.Parse(BidsVouch.transform.Find("SalesOrder/Text_pric").GetComponent<Text>().text) * float.Parse(BidsVouch.transform.Find("SalesOrder/Text_qty").GetComponent<Text>().text) * 0.4).ToString("###########.##");

        //如果玩家的产量高于当前的生产能力切已经销售的产能，那么接标按钮无法使用
        if ((soldqty + int.Parse(thebidqty)) > currentmake1)
        {
            GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok").SetActive(false);
        }
        else
        {
            //判定销售是否超过最大产能
            int n = 0;
            n = int.Parse(DB.Get_Session("salemax"));
            if ((soldqty + int.Parse(thebidqty)) > n)
            {
                GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok").SetActive(false);
            }
            else
            {
                BidsVouch.transform.Find("SalesOrder/Button_ok").gameObject.SetActive(true);   //关着的按钮 GameObject.Find 找不到
            }
        }

        // This runs last, so a zero price for the province hides the accept button even after the
        // capacity checks have shown it.
        string province = DB.Get_SessionDefault("Province", "P1");
        if (province.Equals("P1"))
        {
            if (DB.Get_SessionFloat("Price1") == 0) { GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok").SetActive(false); }
        }
        else if (province.Equals("P2"))
        {
            if (DB.Get_SessionFloat("Price2") == 0) { GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok").SetActive(false); }
        }
        else if (province.Equals("P3"))
        {
            if (DB.Get_SessionFloat("Price3") == 0) { GameObject.Find("Canvas/Image_ViewBids/SalesOrder/Button_ok").SetActive(false); }
        }
    }

    IEnumerator PostHandler(Click_Type _type,string DecName){
		isGetDone = false;
		WWWForm form = new WWWForm();
		// Copies the current form_parameters into a new form each time, so the caller must fill
		// them before starting the coroutine.
		foreach (KeyValuePair<string,string> kvp in form_parameters) {
			form.AddField(kvp.Key, kvp.Value);		
		}
		string url = "www.baidu.com";
		// Click_Type picks the server method. QUERY uses Qry_Method and SUBMIT uses Exec_Method,
		// each appended to DB.WebServerUrl().
		if (_type == Click_Type.QUERY) {
			url = DB.WebServerUrl()+"/"+Qry_Method;
		} else if (_type == Click_Type.SUBMIT) {
			url = DB.WebServerUrl()+"/"+Exec_Method;
		}
			print ("url:="+url);
		WWW w = new WWW(url, form);
		yield return w;

		// Only a non-empty error message counts as a failure. That case is logged and marks the
		// request done; otherwise the response text is parsed.
		if (w.isDone) {
			if (w.error != null) {
				if (w.error.Length > 0) {
					print (w.error);
					print (w.text);
					isGetDone = true;
				} else {
					ParsingXml (w.text, _type,DecName);
				}
			} else {
				ParsingXml (w.text, _type,DecName);
			}
		}
	}

    void ParsingXml(string _xml, Click_Type _type,string DecName){

		string s = _xml;
		s = s.Replace (" ", "");   	// tm的程序过滤字符串，导致无法正常读取数据
		s = s.Replace (" />", "/>");	// /> 与 " />"  截然两个东西
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		// The XML is loaded from the raw response text.
		doc.LoadXml (_xml);
		string xmlPathPattern = "/";
		XmlNode xn = doc.SelectSingleNode (xmlPathPattern);
		// Walks the document's top-level nodes. The check on "version" skips the XML declaration,
		// whose inner text holds its version attribute.
		foreach (XmlNode i in xn){
			if (i.InnerText.IndexOf("version") < 0){
				print ("parsingxml s:="+i.InnerText );
				if (_type == Click_Type.SUBMIT) { //Qry

                        //购买标书的标准
				}else if (_type == Click_Type.QUERY) { //Qry
						string result = i.InnerText;
						// The QUERY answer is a single value. TRUE or FALSE leaves the screen
						// unchanged; any other text is formatted as a grouped number, and
						// non-numeric text falls back to "0".
						if (result.ToUpper ().Equals ("TRUE")) {
							//保本，不动画面
						} else {
							if (result.ToUpper ().Equals ("FALSE")) {
							} else {
								try {
									result = float.Parse (result).ToString ("###,###,##0");
								} catch (Exception e) {
									print ("结果非数字型：" + result);
									result = "0";
								}
								isGetDone = true;
							}
						}
                    isGetDone = true;
                }
                isGetDone = true;
			}
			isGetDone = true;
		}
		// Every path through the parse ends with isGetDone set to true.
		isGetDone = true;
	}

    // Use this for initialization
    void Start()
    {
        // A missing or empty Make1 value counts as 0, so int.Parse always gets a number string
        // here.
        string make1 = DB.Get_SessionDefault("Make1", "0");
        if (make1 == null) make1 = "";
        if (make1.Equals("")) make1 = "0";
        maxproductquantity = int.Parse(make1);
        // Loads the three province sales totals into the session when the component starts, so
        // viewbids and AcceptBids read current values.
        _Model().Get_KeyValue("Get_Sales1", "Sales1");
        _Model().Get_KeyValue("Get_Sales2", "Sales2");
        _Model().Get_KeyValue("Get_Sales3", "Sales3");

    }

    // Update is called once per frame
    void Update()
    {
        
    }

	/// <summary>
	/// Looks up the Main Camera by name on every call, so that object must exist and carry a
	/// DepartmentModel.
	/// </summary>
	DepartmentModel _Model(){
		//返回当前组件的隶属对象
		return GameObject.Find("Main Camera").GetComponent<DepartmentModel>();		
	}
		 
	/// <summary>
	/// Selects which server method name PostHandler uses to build its URL.
	/// </summary>
	private enum Click_Type {
		SUBMIT,
		QUERY
	};


}
