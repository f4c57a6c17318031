/*
 * Drives a single order card: showing and hiding its pop-up, discarding it, or accepting it.
 * Accepting reads quantity and price from the card's texts, credits 60% of the value to the
 * on-screen money counter, destroys the card and posts the sale to the web server. DecExec_Sales
 * fills the shared form_parameters and Qry_Method, then the PostHandler coroutine posts them as a
 * form and hands the reply to ParsingXml. isGetDone is reset when a request starts and set once
 * its reply has been handled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Proc_Destroy : MonoBehaviour
{

    /// <summary>
    /// gameobject is the object that abandonOrder and destroygameobject destroy.
    /// </summary>
    public GameObject gameobject;	//当前订单的游戏对象
    public GameObject money;		//金额图标
    public GameObject hr;			//人力资源图标
    public GameObject opportunity;	//机会图标
    public GameObject goodwill;		//信任度图标
    public GameObject DialogBox;	//提示窗口。

    //点击弹出消息的方法
    public void showOrder()
    {
        transform.Find("Button_MakeMoney/OrderBackground").gameObject.SetActive(true);
    }

    //点击放弃，退回的方法
    public void abandonOrder()
    {

        Destroy(gameobject);
    }

    //点击其他地方，关闭弹出消息的方法
    public void hideOrder()
    {
        print("hide order!");
        // Hides the pop-up on every object tagged "Vouch" that has one, so a click elsewhere
        // closes any open order, not only this one.
        GameObject[] tmpGameObject = GameObject.FindGameObjectsWithTag("Vouch");

        for (int loop = 0; loop < tmpGameObject.Length; loop++)
        {
            if (tmpGameObject[loop].transform.Find("Button_MakeMoney/OrderBackground") != null)
                tmpGameObject[loop].transform.Find("Button_MakeMoney/OrderBackground").gameObject.SetActive(false);
        }
    }

    //销毁自己，接单的方法 .
    public void destroygameobject()
    {

            print("接单！");
            int sum = 100;

            string productuid = "";
            string ordersqty = "";
            string deliveryquty = "";
            string price = "";
            string aprice = "";
            string naprice = "";

            // Every accepted order is booked against product 1's uid from DB.product1uid.
            productuid = DB.product1uid();
            ordersqty = transform.Find("Button_MakeMoney/OrderBackground/SalesOrder/Text_qty").GetComponent<Text>().text;
            deliveryquty = ordersqty;
            price = transform.Find("Button_MakeMoney/OrderBackground/SalesOrder/Text_pric").GetComponent<Text>().text;


            // The order value is split, with 60% recognised now and 40% deferred. Example:
            // quantity 3 at price 7 is 21, giving aprice "13" (12.6 rounded) and naprice "8"
            // (8.4); naprice's format has no 0 placeholder, so a zero amount formats as an empty
            // string.
            aprice = (float.Parse(ordersqty) * float.Parse(price) * 0.6).ToString("######0");      //确收部分60%
            naprice = (float.Parse(ordersqty) * float.Parse(price) * 0.4).ToString("#######");     //递延部分40%

            print("金额:" + aprice);
            // int.Parse accepts aprice because it was formatted with no decimals and no group
            // separators.
            sum = int.Parse(aprice);
            transform.Find("Button_MakeMoney/OrderBackground").gameObject.SetActive(true);

            GameObject tmp = GameObject.Find("Canvas/Top/Resource/Button_money/Text_money");
            // The money text is parsed, raised by the recognised part only, and written back with
            // thousands separators; the same string is later saved as the balance of code "1002".
            string s = (float.Parse(tmp.GetComponent<Text>().text) + sum).ToString("#,###,###,##0");
            tmp.GetComponent<Text>().text = s;

            // Destroy takes effect at the end of the frame, so the remaining lines of this method
            // still run.
            Destroy(gameobject);

            //上缴公司
            DecExec_Sales(productuid,ordersqty,deliveryquty,price,aprice,naprice);

            DB.Set_CodeBalance("1002", s);
    }

    //待上缴部分
    public void DecExec_Sales(string productuid, string orderquty, string deliveryquty ,string price, string currency , string accept)
    {
        Debug.Log("click get " + DateTime.Now.ToLongTimeString());
        print("销售金额上缴公司财务：" + DecName);
        value = "0";

        // Qry_Method names the server method that PostHandler appends to WebServerUrl for QUERY
        // requests.
        DecName = "Sales";
        Qry_Method = "Set_Sales";

        form_parameters.Clear();
        form_parameters.Add("gameuid", DB.gameuid());
        form_parameters.Add("useruid", DB.useruid());
        form_parameters.Add("productuid", productuid);
        form_parameters.Add("iyear", DB.GateYear());
        form_parameters.Add("orderquty", orderquty);
        form_parameters.Add("deliveryquty", deliveryquty);
        form_parameters.Add("price", price);
        // currency receives the recognised amount (aprice) and accept the deferred amount
        // (naprice).
        form_parameters.Add("currency", currency);
        form_parameters.Add("accept", accept);
        StartCoroutine(PostHandler(Click_Type.QUERY, DecName));
    }

    //网络协程
    enum Click_Type { SUBMIT, QUERY };

    //判断协程是否执行完，由外部调用
    private bool isGetDone = false;

    private string DecName = "";
    private string Exec_Method = "";
    private string Qry_Method = "";
    private string value = "0";


    /// <summary>
    /// Fields for the next request, cleared and refilled by DecExec_Sales before each post.
    /// </summary>
    private Dictionary<string, string> form_parameters = new Dictionary<string, string>();

    private IEnumerator PostHandler(Click_Type _type, string DecName)
    {
        isGetDone = false;

        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> kvp in form_parameters)
        {
            form.AddField(kvp.Key, kvp.Value);
            print("参数 " + kvp.Key + ":" + kvp.Value);
        }

        // Both Click_Type values replace this starting value with WebServerUrl plus a method name,
        // e.g. ".../Set_Sales" for a sale.
        string url = "www.baidu.com";
        if (_type == Click_Type.QUERY)
        {
            url = DB.WebServerUrl() + "/" + Qry_Method;
        }
        else if (_type == Click_Type.SUBMIT)
        {
            url = DB.WebServerUrl() + "/" + Exec_Method;
        }

        print("url:=" + url);

        WWW w = new WWW(url, form);
        yield return w;
        // A non-empty error is logged and ends the request without parsing; a null or empty error
        // hands the body to ParsingXml.
        if (w.isDone)
        {
            if (w.error != null)
            {
                if (w.error.Length > 0)
                {
                    print(w.error);
                    print(w.text);
                    this.isGetDone = true;
                }
                else
                {
                    ParsingXml(w.text, _type, DecName);
                }
            }
            else
            {
                ParsingXml(w.text, _type, DecName);
            }
        }
    }

    //2. 解析XML
    private void ParsingXml(string _xml, Click_Type _type, string DecName)
    {

        string sxml = _xml;
        sxml = sxml.Replace(" ", "");
        sxml = sxml.Replace(" />", @"/>");

        XmlDocument doc = new XmlDocument();
        // With XmlResolver set to null, loading does not resolve external resources referenced by
        // the document.
        doc.XmlResolver = null;
        doc.LoadXml(_xml);

        print("result xml:=" + _xml);

        string path = @"/";
        // Selecting "/" returns the document node, so the loop walks its top-level children, such
        // as an XML declaration and the root element.
        XmlNode root = doc.SelectSingleNode(path);

        foreach (XmlNode node in root)
        {
            
            // Nodes whose text contains "version", as an XML declaration's text does, are skipped.
            if (node.InnerText.IndexOf("version") < 0)
            {
                print("parsingxml s:=" + node.InnerText);

                if (_type == Click_Type.SUBMIT)
                {

                }
                else if (_type == Click_Type.QUERY)
                {
                    string innerText = node.InnerText;

                    // For query replies, TRUE or FALSE in any letter case is left as is; any other
                    // text is reformatted as a grouped whole number, e.g. "1234567.8" becomes
                    // "1,234,568", and non-numeric text becomes "0".
                    if (innerText.ToUpper().Equals("TRUE"))
                    {
                    }
                    else if (innerText.ToUpper().Equals("FALSE"))
                    {
                    }

                    else
                    {
                        //数值类型
                        try
                        {
                            innerText = (float.Parse(innerText)).ToString("###,###,##0");
                        }
                        catch (Exception)
                        {
                            print("结果非数字型：" + innerText);
                            innerText = "0";
                        }

                        this.isGetDone = true;
                    }

                    this.isGetDone = true;
                }

                this.isGetDone = true;
            }

            this.isGetDone = true;
        }

        this.isGetDone = true;
    }
}
