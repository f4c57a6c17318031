/*
 * Loads department decision definitions and sends or refreshes department decisions for the game
 * client. ParseDepartment reads a department XML config from the session into the shared static
 * Decisions array, then hands that array to a per-department field chosen by file name.
 * ParseDepartmentDecision instead builds the array from a JSON policy stored in the session. The
 * resource input methods and the shop queries each clear the shared Web.form_parameters
 * collection, fill it, and then post or query. IEGetData is a coroutine that sends a GET to a
 * server handler and passes the reply text to AfterGetData, while RegetDatafromSession and
 * RefreshData map a case-insensitive decision name to a session read or to Get_ refresh calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Xml;
using UnityEngine.EventSystems;


// 部门
public partial class DepartmentModel : WebView
{
    //.......商机商誉投入决策
    public void ResourceOpportunity_add(String value)
    {
        value = "0";
        // DecName, Exec_Method and Qry_Method are class fields; setting them tags the decision
        // this post belongs to, and DecName also forms the handler name Set_ResourceOpportunity
        // used at the end.
        DecName = "ResourceOpportunity";
        Exec_Method = "Set_ResourceAdd";
        Qry_Method = "Get_ResourceBalance";

        // 初始化投入
        value = DepartmentView.T_Opportunity(DecIndex).GetComponent<Text>().text;
        // The amount sent is taken from the opportunity text field for DecIndex; parsing and
        // reformatting normalises it, e.g. "12.50" becomes "12.5", and a non-numeric text makes
        // float.Parse throw so nothing is posted.
        value = (float.Parse(value) * 1).ToString();
        print("初始化" + "参数" + DecName + "!");

        // Web.form_parameters is a shared static collection that the shop queries also fill, so it
        // is cleared before this request's five fields are added.
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        // itemuid selects the opportunity resource; the goodwill method below differs only in this
        // id, the text field read and DecName.
        Web.form_parameters.Add("itemuid", DB.Get_OpportunityUid());
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.form_parameters.Add("value", value);

        Web.PostData("Set_"+DecName);
    }

    //.......商机商誉投入决策
    public void ResourceGoodwill_add(String value)
    {
        value = "0";
        // Same flow as ResourceOpportunity_add, but with the goodwill text field, the goodwill
        // item id and the handler Set_ResourceGoodwill.
        DecName = "ResourceGoodwill";
        Exec_Method = "Set_ResourceAdd";
        Qry_Method = "Get_ResourceBalance";

        // 初始化投入
        value = DepartmentView.T_Goodwill(DecIndex).GetComponent<Text>().text;
        // Same normalisation as for opportunity, e.g. a field showing "300.0" is posted as "300".
        value = (float.Parse(value) * 1).ToString();
        print("初始化" + "参数" + DecName + "!");

        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("itemuid", DB.Get_GoodwillUid());
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.form_parameters.Add("value", value);

        Web.PostData("Set_"+DecName);
    }

    /// <summary>
    /// Reads the department XML stored in the session under FileName, sets version, deptname and
    /// duty from it, fills up to nine Decision slots from the children of its Decision element, and
    /// publishes the array to the matching department field.
    /// </summary>
    public static void ParseDepartment(String FileName)
    {
        // A fresh array on each call keeps the array already handed to Decisions_gm or another
        // department field from being overwritten by the next department's parse.
        Decisions = new Decision[9];

        // An empty or absent session entry starts a reload through Menu.Menu_Loading, but the
        // method still goes on: LoadXml on an empty string throws, the catch below returns, and no
        // department field is updated on this call.
        string xmlStr = DB.Get_Session(FileName);
        if (xmlStr == null) xmlStr = "";
        if (xmlStr.Equals(""))
        {
            print("重新载入配置文件！");
            Menu.Menu_Loading();
        }
        print("部门配置文件：" + xmlStr);

        // XML解析
        XmlDocument xml = new XmlDocument();
        try
        {
            xml.LoadXml(xmlStr);
        }
        catch (Exception ex)
        {
            print("ParseXml   Exception :" + ex.Message + " : " + xmlStr);
            return;
        }
        print("部门配置参数表：" + xml.InnerText);

        // The root element must be named department; its children are walked in order, so if
        // version or duty appears twice the later one wins.
        XmlNode departmentNode = xml.SelectSingleNode("department");
        foreach (XmlNode xn in departmentNode) //遍历DecisionsConfig
        {
            XmlElement xe = (XmlElement)xn;
            //读取子节点
            if (xe.Name.Equals("version"))
            {
                version = xe.InnerText;
            }
            else if (xe.Name.Equals("deptname"))
            {
                deptname = xe.InnerText;
            }
            else if (xe.Name.Equals("duty"))
            {
                duty = xe.InnerText;
            }
            else if (xe.Name.Equals("Decision"))
            {
                XmlNodeList nodeList = xe.ChildNodes; // 读取所有子节点
                // m counts the child nodes of this Decision element and restarts at 0 for each
                // Decision element, so a second Decision element writes over the first one's slots
                // from slot 0.
                int m = 0;
                foreach (XmlNode xn1 in nodeList)//遍历元素
                {
                    // Only the first nine children are stored, matching the nine slots allocated
                    // above; children after that are still counted in maxDecision.
                    if (m < 9)
                    {
                        XmlElement xe1 = (XmlElement)xn1;

                        // id, code and name come from attributes; GetAttribute returns an empty
                        // string for a missing attribute, so an absent one leaves empty text
                        // rather than null.
                        Decisions[m].id = xe1.GetAttribute("id");
                        Decisions[m].code = xe1.GetAttribute("code");
                        Decisions[m].name = xe1.GetAttribute("name");

                        // Each known child tag copies its text into the field of the same name;
                        // unknown tags are ignored, and fields with no tag keep whatever the new
                        // slot held.
                        foreach (XmlElement child in xe1.ChildNodes)
                        {
                            if (child.Name.Equals("level_now"))
                            {
                                Decisions[m].level_now = child.InnerText;
                            }
                            else if (child.Name.Equals("level_max"))
                            {
                                Decisions[m].level_max = child.InnerText;
                            }
                            else if (child.Name.Equals("rate"))
                            {
                                Decisions[m].rate = child.InnerText;
                            }
                            else if (child.Name.Equals("time"))
                            {
                                Decisions[m].time = child.InnerText;
                            }
                            else if (child.Name.Equals("price"))
                            {
                                Decisions[m].price = child.InnerText;
                            }
                            else if (child.Name.Equals("cost"))
                            {
                                Decisions[m].cost = child.InnerText;
                            }
                            else if (child.Name.Equals("step"))
                            {
                                Decisions[m].step = child.InnerText;
                            }
                            else if (child.Name.Equals("max"))
                            {
                                Decisions[m].max = child.InnerText;
                            }
                            else if (child.Name.Equals("limit"))
                            {
                                Decisions[m].limit = child.InnerText;
                            }
                            else if (child.Name.Equals("havespace")) // 厂房可用总空间
                            {
                                Decisions[m].havespace = child.InnerText;
                            }
                            else if (child.Name.Equals("usespace")) // 厂房已用空间
                            {
                                Decisions[m].usespace = child.InnerText;
                            }
                            else if (child.Name.Equals("desc"))
                            {
                                Decisions[m].desc = child.InnerText;
                            }
                            else if (child.Name.Equals("parameters"))
                            {
                                // The parameters tag has two forms, told apart by its first child
                                // node: plain text is kept whole in parameters, while nested
                                // elements are split into the competitivepower, experience,
                                // opportunity and goodwill fields.
                                if (child.HasChildNodes && child.ChildNodes != null && child.ChildNodes.GetEnumerator() != null)
                                {

                                    // NodeType is compared by its enum name, so a first child that
                                    // is a comment or CDATA matches neither branch and nothing is
                                    // stored for this tag.
                                    if (child.ChildNodes[0].NodeType.ToString().Equals("Text")) //存放文本
                                    {
                                        Decisions[m].parameters = child.InnerText;
                                    }
                                    else if (child.ChildNodes[0].NodeType.ToString().Equals("Element"))//存放元素
                                    {
                                        // 遍历所有程序节点
                                        foreach (XmlElement child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals("competitivepower")) // 竞争力权重
                                            {
                                                Decisions[m].competitivepower = child1.InnerText;
                                            }
                                            else if (child1.Name.Equals("experience"))  // 经验
                                            {
                                                Decisions[m].experience = child1.InnerText;
                                            }
                                            else if (child1.Name.Equals("opportunity")) // 商机
                                            {
                                                Decisions[m].opportunity = child1.InnerText;
                                            }
                                            else if (child1.Name.Equals("goodwill")) // 商誉
                                            {
                                                Decisions[m].goodwill = child1.InnerText;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // An empty parameters tag has no child nodes and lands here,
                                    // storing its empty InnerText.
                                    Decisions[m].parameters = child.InnerText;
                                }
                            }
                            else if (child.Name.Equals("perlimit_money"))
                            {
                                Decisions[m].perlimit_money = child.InnerText;
                            }
                            else if (child.Name.Equals("perlimit_plant"))
                            {
                                Decisions[m].perlimit_plant = child.InnerText;
                            }
                            else if (child.Name.Equals("perlimit_device"))
                            {
                                Decisions[m].perlimit_device = child.InnerText;
                            }
                            else if (child.Name.Equals("perlimit_raw"))
                            {
                                Decisions[m].perlimit_raw = child.InnerText;
                            }
                            else if (child.Name.Equals("perlimit_shop"))
                            {
                                Decisions[m].perlimit_shop = child.InnerText;
                            }
                            else if (child.Name.Equals("condition"))
                            {
                                // A condition tag with nested limit1 to limit3 elements turns each
                                // of them into a small JSON text holding limit, ratio and adjust.
                                if (child.HasChildNodes && child.ChildNodes != null && child.ChildNodes.GetEnumerator() != null)
                                {
                                    if (child.ChildNodes[0].NodeType.ToString().Equals("Text")) //存放文本
                                    {
                                        Decisions[m].parameters = child.InnerText;
                                    }
                                    else if (child.ChildNodes[0].NodeType.ToString().Equals("Element"))//存放元素
                                    {
                                        // 遍历所有程序节点
                                        foreach (XmlElement child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals("limit1"))
                                            {
                                                // Missing ratio and adjust attributes default to 1
                                                // and 0, so <limit1 ratio="0.5">200</limit1> yields
                                                // {"limit":"200","ratio":"0.5","adjust":"0"} in
                                                // conditions_limit1.
                                                String ratio = child1.GetAttribute("ratio");
                                                String adjust = child1.GetAttribute("adjust");
                                                if (ratio == null) ratio = "";
                                                if (ratio.Equals("")) ratio = "1";
                                                if (adjust == null) adjust = "";
                                                if (adjust.Equals("")) adjust = "0";
                                                Decisions[m].conditions_limit1 = "{\"limit\":\"" + child1.InnerText + "\",\"ratio\":\"" + ratio + "\",\"adjust\":\"" + adjust + "\"}";
                                            }
                                            else if (child1.Name.Equals("limit2"))
                                            {
                                                // limit2 and limit3 follow the same rule with the
                                                // same defaults, each going into its own conditions
                                                // field.
                                                String ratio = child1.GetAttribute("ratio");
                                                String adjust = child1.GetAttribute("adjust");
                                                if (ratio == null) ratio = "";
                                                if (ratio.Equals("")) ratio = "1";
                                                if (adjust == null) adjust = "";
                                                if (adjust.Equals("")) adjust = "0";
                                                Decisions[m].conditions_limit2 = "{\"limit\":\"" + child1.InnerText + "\",\"ratio\":\"" + ratio + "\",\"adjust\":\"" + adjust + "\"}";
                                            }
                                            else if (child1.Name.Equals("limit3"))
                                            {
                                                String ratio = child1.GetAttribute("ratio");
                                                String adjust = child1.GetAttribute("adjust");
                                                if (ratio == null) ratio = "";
                                                if (ratio.Equals("")) ratio = "1";
                                                if (adjust == null) adjust = "";
                                                if (adjust.Equals("")) adjust = "0";
                                                Decisions[m].conditions_limit3 = "{\"limit\":\"" + child1.InnerText + "\",\"ratio\":\"" + ratio + "\",\"adjust\":\"" + adjust + "\"}";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Decisions[m].parameters = child.InnerText;
                                }
                            }
                        }
                    }
                    // After the loop maxDecision equals the number of children walked, e.g. a
                    // Decision element with four decisions leaves slots 0 to 3 filled and
                    // maxDecision at 4.
                    maxDecision = m + 1;
                    m++;
                }
            }
        }
        //自定义区	/*以下为自己的代码*/
        if (FileName.Equals(""))
        {
        }else{
            print("初始化tab3");
        }

        // The array is published by exact, case-sensitive file name; any other name leaves every
        // department field untouched, and only the shared Decisions refers to the result.
        if (FileName.Equals("dept_gm.xml"))
        {
            Decisions_gm = Decisions;
        }
        else if (FileName.Equals("dept_fn.xml"))
        {
            Decisions_fn = Decisions;
        }
        else if (FileName.Equals("dept_mr.xml"))
        {
            Decisions_mr = Decisions;
        }
        else if (FileName.Equals("dept_rd.xml"))
        {
            Decisions_rd = Decisions;
        }
        else if (FileName.Equals("dept_op.xml"))
        {
            Decisions_op = Decisions;
        }
        else if (FileName.Equals("dept_hr.xml"))
        {
            Decisions_hr = Decisions;
        }
        else if (FileName.Equals("dept_sl.xml"))
        {
            Decisions_sl = Decisions;
        }
        else if (FileName.Equals("dept_4p.xml"))
        {
            Decisions_4p = Decisions;
        }
    }

    /// <summary>
    /// Builds a department's decision list from the JSON policy kept in the session under the
    /// department code plus Policy, e.g. dept_fn.xml reads FNPolicy, and returns the shared
    /// Decisions array, which it also sets.
    /// </summary>
    public static Decision[] ParseDepartmentDecision(String FileName)
    {
        // An unknown file name keeps the code empty, so the session key read is just Policy.
        String deptcode = "";
        if (FileName.Equals("dept_gm.xml"))
        {
            deptcode = "GM";
        }
        else if (FileName.Equals("dept_fn.xml"))
        {
            deptcode = "FN";

        }
        else if (FileName.Equals("dept_mr.xml"))
        {
            deptcode = "MR";

        }
        else if (FileName.Equals("dept_rd.xml"))
        {
            deptcode = "RD";

        }
        else if (FileName.Equals("dept_op.xml"))
        {
            deptcode = "OP";

        }
        else if (FileName.Equals("dept_hr.xml"))
        {
            deptcode = "HR";

        }
        else if (FileName.Equals("dept_sl.xml"))
        {
            deptcode = "SL";

        }
        else if (FileName.Equals("dept_4p.xml"))
        {
            deptcode = "4P";
        }

        // With an empty policy the method returns this 100-slot array with maxDecision at 0, so
        // callers must loop to maxDecision rather than to the array length.
        maxDecision = 0;
        Decisions = new Decision[100];

        string jDataStr = DB.Get_SessionDefault(deptcode + "Policy", "");
        // An empty policy string skips parsing and only logs a warning.
        if (jDataStr.Length > 0)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(jDataStr);
                // The array is cut to the number of entries; the loop then reads them by index, so
                // the policy text is expected to be a JSON array of objects.
                System.Array.Resize(ref Decisions, jsonData.Count);

                for (int m = 0; m < jsonData.Count; m++)
                {
                    Decisions[m].id = jsonData[m]["decid"].ToString();
                    Decisions[m].code = jsonData[m]["deccode"].ToString();
                    Decisions[m].name = jsonData[m]["decname"].ToString();
                    Decisions[m].desc = jsonData[m]["describe"].ToString();
                    Decisions[m].groupid = jsonData[m]["decgroupid"].ToString();
                    // Only the first entry carries the department duty text; its placeholders
                    // 《douhao》 and 《shuangyinhao》 are turned back into a comma and a double quote,
                    // and later entries get an empty duty.
                    if (m == 0)
                    {
                        Decisions[m].duty = jsonData[m]["duty"].ToString();
                        Decisions[m].duty = Decisions[m].duty.Replace("《douhao》", ",");
                        Decisions[m].duty = Decisions[m].duty.Replace("《shuangyinhao》", "\"");
                    }
                    else
                    {
                        Decisions[m].duty = "";
                    }

                    // Every key read here must exist in each entry; LitJson throws on a missing
                    // key, and the catch below then ends the loop.
                    Decisions[m].perlimit_money = jsonData[m]["perlimit_money"].ToString();
                    Decisions[m].perlimit_plant = jsonData[m]["perlimit_plant"].ToString();
                    Decisions[m].perlimit_device = jsonData[m]["perlimit_device"].ToString();
                    Decisions[m].perlimit_raw = jsonData[m]["perlimit_raw"].ToString();
                    Decisions[m].perlimit_shop = jsonData[m]["perlimit_shop"].ToString();

                    Decisions[m].price = jsonData[m]["price"].ToString();
                    Decisions[m].cost = jsonData[m]["cost"].ToString();
                    Decisions[m].step = jsonData[m]["step"].ToString();
                    // Unlike the XML path, ratio and adjust stay empty here instead of defaulting
                    // to 1 and 0, so code reading conditions_limit1 sees both forms.
                    Decisions[m].conditions_limit1 = "{\"limit\":\"" + jsonData[m]["condition"].ToString() + "\",\"ratio\":\"\",\"adjust\":\"\"}";
                }
                // maxDecision is set only after every entry has been read; on an exception it
                // stays 0, while the resized array may hold partly filled entries.
                maxDecision = jsonData.Count;
            }
            catch (Exception e)
            {
                Debug.Log("policy 转换JsonData出错：" + e.Message);
            }
        }
        else
        {
            print("警报：" + deptcode+ "部门配置参数表为空！");
        }

        return Decisions;
    }

    // 获取原材料采购-原材料购买单价
    private void T_RawBalance_SetValue(int i)
    {
        // View rows are addressed from 1, so the caller's row i is looked up as i+1.
        int index = i + 1;
        if (DepartmentView.T_RawBalance(i + 1) != null)
        {
            // The slider value is rounded to an int and scaled by steplength; the text shown is
            // the session RawBalance minus that amount, e.g. a balance of 50000 with slider 3 and
            // steplength 1000 shows 47,000.
            int sliderValue = Convert.ToInt32(DepartmentView.S_Slider(index).value);
            string sliderTotal = (sliderValue * steplength).ToString();
            float initdata = float.Parse(DB.StrToMoney(DB.Get_SessionDefault("RawBalance", "0")));
            if (DepartmentView.T_RawBalance(index) != null)
            {
                // Only when bsliding is set is the slider amount subtracted; otherwise the label
                // shows the session balance as it is.
                if (bsliding)
                {
                    // The format "###,###,##0" adds thousands separators and drops decimals, and a
                    // zero result still shows as 0.
                    DepartmentView.T_RawBalance(index).GetComponent<Text>().text = (initdata - float.Parse(sliderTotal) * (float.Parse("1"))).ToString("###,###,##0");
                }
                else
                {
                    DepartmentView.T_RawBalance(index).GetComponent<Text>().text = initdata.ToString("###,###,##0");
                }
            }
        }
    }

    // 销售决策-渠道建设
    // 刷新销售决策—渠道建设
    public static void Ref_Shop()
    {
        String deccode = "Shop";

        // 重构查询数据
        Web.form_parameters.Clear();
        // Only deccode and the channel-type parameters are sent; clearing first drops fields left
        // by an earlier post such as the resource inputs.
        Web.form_parameters.Add("deccode", deccode);
        String parameters = DB.Get_parameters_ChanelTypes();
        Web.form_parameters.Add("parameters", parameters);

        //! 执行
        Web.GetWebData("Get_DecQuery", Web.form_parameters);

    }

    /// <summary>
    /// Same query as Ref_Shop, but with deccode Shop1; both leave the handling of the reply to
    /// Web.GetWebData.
    /// </summary>
    public static void Ref_Shop1()
    {
        String deccode = "Shop1";

        // 重构查询数据
        Web.form_parameters.Clear();
        Web.form_parameters.Add("deccode", deccode);
        String parameters = DB.Get_parameters_ChanelTypes();
        Web.form_parameters.Add("parameters", parameters);

        //! 执行
        Web.GetWebData("Get_DecQuery", Web.form_parameters);

    }

    // 销售决策-产品价格
    public void Ref_Sales()
    {
        // The handler name is Get_ plus the key, a pattern that every Sales, Price and Make
        // refresh below follows.
        Get_KeyValue("Get_Sales", "Sales");
    }
    public void Ref_Sales1()
    {
        Get_KeyValue("Get_Sales1", "Sales1");
    }
    public void Ref_Sales2()
    {
        Get_KeyValue("Get_Sales2", "Sales2");
    }
    public void Ref_Sales3()
    {
        Get_KeyValue("Get_Sales3", "Sales3");
    }
    /// <summary>
    /// Get_Sales to Get_Sales3 repeat Ref_Sales to Ref_Sales3 exactly, so either name triggers the
    /// same Get_KeyValue request.
    /// </summary>
    public void Get_Sales()
    {
        Get_KeyValue("Get_Sales", "Sales");
    }
    public void Get_Sales1()
    {
        Get_KeyValue("Get_Sales1", "Sales1");
    }
    public void Get_Sales2()
    {
        Get_KeyValue("Get_Sales2", "Sales2");
    }
    public void Get_Sales3()
    {
        Get_KeyValue("Get_Sales3", "Sales3");
    }
    // 销售决策-售价/产品
    public void Ref_Price1()
    {
        Get_KeyValue("Get_Price1", "Price1");
    }
    public void Ref_Price2()
    {
        Get_KeyValue("Get_Price2", "Price2");
    }
    public void Ref_Price3()
    {
        Get_KeyValue("Get_Price3", "Price3");
    }
    // 生产决策-生产/产品
    public void Ref_Make1()
    {
        Get_KeyValue("Get_Make1", "Make1");
    }
    public void Ref_Make2()
    {
        Get_KeyValue("Get_Make2", "Make2");
    }
    public void Ref_Make3()
    {
        Get_KeyValue("Get_Make3", "Make3");
    }
    // 查看各部门输出决策数据
    public void Ref_DecValues()
    {
        // The request goes through a new DepartmentModel instance rather than this one, so any
        // instance state set by Get_KeyValue lands on that new object.
        DepartmentModel dept1 = new DepartmentModel();
        dept1.Get_KeyValue("Get_DecValues", "DecValues");
    }

    //IEnumerator协模
    IEnumerator IEGetData(String webapi, String keycode)
    {
        // The using block disposes the request once the reply has been handled, after AfterGetData
        // returns.
        using (UnityWebRequest www = new UnityWebRequest())
        {
            //规定数据提交的URL和请求方式
            www.url = webconfig.Get_ServerUrl()+"/" + webapi + ".ashx";
            // Query values are appended as they are, e.g. webapi Get_Sales with key Sales gives
            // <server>/Get_Sales.ashx?gameuid=..&useruid=..&iyear=..&key=Sales; iyear carries
            // DB.GatePeriod here, while the resource posts send DB.GateYear.
            www.url += "?gameuid=" + DB.gameuid() + "&useruid=" + DB.useruid() + "&iyear=" + DB.GatePeriod() + "&key="+ keycode;
            // A request built with the parameterless constructor has no download handler, so the
            // buffer assigned next is what keeps the reply body available as downloadHandler.text.
            www.method = "GET";

            //不明白为什么一定要创建DownloadHandlerBuffer类型实例
            www.downloadHandler = new DownloadHandlerBuffer();

            //向服务器提交数据，请求数据返回值
            yield return www.Send();

            //显示完整数据
            print("debug:" + www.url);

            // Only transport failures are caught here; a reply with an HTTP error status is not a
            // network error, so its body still reaches AfterGetData.
            if (www.isNetworkError)
            {
                //显示错误信息
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(keycode + ":=" + www.downloadHandler.text); //显示json文本

                string resultdata = www.downloadHandler.text;

                AfterGetData(webapi, keycode, resultdata);
            }
        }

    }

    /// <summary>
    /// Only waits waitTime seconds and then ends; a coroutine that yields on it is delayed by that
    /// long.
    /// </summary>
    IEnumerator RefreshSecond(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    /// <summary>
    /// Starts one coroutine per step from 0 to value inclusive, all in the same frame, so each
    /// waits the same one second and they finish together; e.g. "3" starts four of them. A negative
    /// value starts none, and a non-numeric one makes Convert.ToInt32 throw.
    /// </summary>
    public void SetProgessValue(object obj, String value)
    {
        //方法2，使用IEnumertor和StartCoroutine来实现：
        print("动态增加数值1!" + ".............." + value);
        for (int i = 0; i <= Convert.ToInt32(value); i++)
        {
            StartCoroutine(SetDelayValue(obj, Convert.ToString(i)));
        }

    }

    IEnumerator SetDelayValue(object obj, String value)
    {
        // Logs its step at once, then waits one second before the assignment.
        print("动态增加数值2!" + ".............." + value);
        yield return new WaitForSeconds(1);

        obj = value;
    }

    // 重新载入决策
    public void RegetDatafromSession(String decname)
    {
        print("初始化,从session取值");

        // A null name is only logged; any other name is lowered first, so Loan1 and LOAN1 both
        // match loan1.
        if (decname == null)
        {
            print("decname is null");
        }
        else
        {
            // Each case copies the session entry of the same name into its field; names without a
            // case, such as closeyear, change nothing.
            switch (decname.ToLower())
            {
                case "loan1":
                    Loan1 = DB.Get_Session(decname);
                    break;
                case "loan2":
                    Loan2 = DB.Get_Session(decname);
                    break;
                case "loan3":
                    Loan3 = DB.Get_Session(decname);
                    break;
                case "rentplant":
                    RentPlant = DB.Get_Session(decname);
                    break;
                case "purchaseplant":
                    PurchasePlant = DB.Get_Session(decname);
                    break;
                case "purchasedevice1":
                    PurchaseDevice1 = DB.Get_Session(decname);
                    break;
                case "purchasedevice2":
                    PurchaseDevice2 = DB.Get_Session(decname);
                    break;
                case "purchasedevice3":
                    PurchaseDevice3 = DB.Get_Session(decname);
                    break;
                case "rentdevice1":
                    RentDevice1 = DB.Get_Session(decname);
                    break;
                case "rentdevice2":
                    RentDevice2 = DB.Get_Session(decname);
                    break;
                case "rentdevice3":
                    RentDevice3 = DB.Get_Session(decname);
                    break;
                // raw1purchase and purchaseraw1 both fill PurchaseRaw1, while raw2purchase has
                // only one spelling.
                case "raw1purchase":
                    PurchaseRaw1 = DB.Get_Session(decname);
                    break;
                case "purchaseraw1":
                    PurchaseRaw1 = DB.Get_Session(decname);
                    break;
                case "raw2purchase":
                    PurchaseRaw2 = DB.Get_Session(decname);
                    break;
                case "make1":
                    Make1 = DB.Get_Session(decname);
                    break;
                case "make2":
                    Make2 = DB.Get_Session(decname);
                    break;
                case "make3":
                    Make3 = DB.Get_Session(decname);
                    break;
                case "price1":
                    Price1 = DB.Get_Session(decname);
                    break;
                case "price2":
                    Price2 = DB.Get_Session(decname);
                    break;
                case "price3":
                    Price3 = DB.Get_Session(decname);
                    break;
                case "shop1":
                    Shop1 = DB.Get_Session(decname);
                    break;
                case "shop2":
                    Shop2 = DB.Get_Session(decname);
                    break;
                case "shop3":
                    Shop3 = DB.Get_Session(decname);
                    break;
                case "survey1":
                    Survey1 = DB.Get_Session(decname);
                    break;
                case "survey2":
                    Survey2 = DB.Get_Session(decname);
                    break;
                case "advert":
                    Advert = DB.Get_Session(decname);
                    break;
            }
        }
    }

    // 重新载入决策
    public void RefreshData(String decname)
    {
        if (decname == null)
        {
            print("decname is null");
        }
        else
        {
            // Each name calls its Get_ refresh; closeyear is handled here but not in
            // RegetDatafromSession, while purchaseraw1 is recognised only there.
            switch (decname.ToLower())
            {
                case "loan1":
                    Get_Loan1();
                    break;
                case "loan2":
                    Get_Loan2();
                    break;
                case "loan3":
                    Get_Loan3();
                    break;
                case "closeyear":
                    Get_CloseYear();
                    break;
                case "rentplant":
                    Get_RentPlant();
                    break;
                case "purchaseplant":
                    Get_PurchasePlant();
                    break;
                case "purchasedevice1":
                    Get_PurchaseDevice1();
                    break;
                case "purchasedevice2":
                    Get_PurchaseDevice2();
                    break;
                case "purchasedevice3":
                    Get_PurchaseDevice3();
                    break;
                case "rentdevice1":
                    Get_RentDevice1();
                    break;
                case "rentdevice2":
                    Get_RentDevice2();
                    break;
                case "rentdevice3":
                    Get_RentDevice3();
                    break;
                case "raw1purchase":
                    Get_PurchaseRaw1();
                    break;
                case "raw2purchase":
                    Get_PurchaseRaw2();
                    break;
                case "make1":
                    // The make cases refresh raw materials and then the matching device capacity
                    // before the make decision itself.
                    Get_Raw();
                    Get_DeviceCapacity1();
                    Get_Make1();
                    break;
                case "make2":
                    Get_Raw();
                    Get_DeviceCapacity2();
                    Get_Make2();
                    break;
                case "make3":
                    Get_Raw();
                    Get_DeviceCapacity3();
                    Get_Make3();
                    break;
                case "price1":
                    Get_Price1();
                    break;
                case "price2":
                    Get_Price2();
                    break;
                case "price3":
                    Get_Price3();
                    break;
                case "shop1":
                    Get_Shop1();
                    break;
                case "shop2":
                    Get_Shop2();
                    break;
                case "shop3":
                    Get_Shop3();
                    break;
                case "survey1":
                    Get_Survey1();
                    break;
                case "survey2":
                    Get_Survey2();
                    break;
                case "advert":
                    Get_Advert();
                    break;
                default:
                    break;
            }

            // Balances are refreshed after any non-null name, including unknown ones that fall
            // through to the empty default.
            Get_Balance();
            Get_GLBalance();
        }
    }

}
