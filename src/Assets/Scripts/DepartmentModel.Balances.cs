/*
 * Handles the JSON replies to a set of server queries and the few requests that start them.
 * Parse_keyvalue checks a reply's code and strips and converts its data node. It then routes the
 * reply by method name to a Parse_ handler, to a follow-up query, or to storage through
 * DB.Set_Session under the lower-cased key and DB.Set_data under the key as given. Parse_decvalue
 * unpacks one reply holding many decision values into session keys, saves them for the current
 * year with DB.SaveYearSession, and then finishes a pending click recorded in LastSetClick. The
 * Refresh_ and Get_ methods only start queries through Get_KeyValue, and the two _add methods fill
 * Web.form_parameters and post a Set_ request.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System;
using LitJson;

//describes DepartmentModel
public partial class DepartmentModel : WebView
{
    //更新科目余额  --gl --resource
    public void Parse_keyvalue(string Method,string KeyCode, string resultdata)
    {
        // Replies are expected to have a code, a message and a data node, as in the sample below.
        // Every reply passes three gates, and any of them ends the method with only a log: a
        // result false marker, a code other than 0, and a data node that converts to an empty or
        // broken array. Only then does the switch route it by Method. Most handlers get the whole
        // resultdata, while Get_GLBalance, Get_Resources and Get_IslandReport get the converted
        // data node held in balance.
        Debug.Log(KeyCode + ">>" + Method + "-->data:=" + resultdata);
        //类似这样的结构：{"code":"0","message":"执行成功","data":[{"itemuid":"1127","endbalance":"10000000.000"}]}
        resultdata = deltag(resultdata);
        //1-判断data是否有数值
        if (resultdata.IndexOf("\"result\":\"false\"") > 0)
        {
            print("数据无效");
            return;
        }
        // This parse is outside the try block, so text that is not JSON throws out to the caller.
        // A missing code or message key also throws from the LitJson indexer.
        JsonData data = JsonMapper.ToObject(resultdata);
        if (data["code"].ToString() != "0")
        { print(Method + ":" + data["message"].ToString()); return; }


        // balance holds the data node serialised again with ToJson and passed through zhuanma. If
        // either step throws, the catch returns, so the switch never runs on a reply whose data
        // cannot be converted.
        string balance = "";
        try
        {//转换
            balance = data["data"].ToJson();
             balance = zhuanma(balance);
        }
        catch (Exception e)
        {
            print("解析报错报错报错报错报错报错报错报错报错报错报错报错:" + Method+","+KeyCode );
            Console.WriteLine("{0} Exception caught.", e);
            return;
        }

        //去除不需要的标签
        balance = deltag(balance);

        // Quotes are removed before comparing, so a data node of [] or a converted text that is
        // only a bracket counts as empty. For example, data [] gives balance [] and the method
        // returns here, so no handler below ever receives an empty list and nothing is stored for
        // that reply.
        if (balance.Replace("\"", "").Replace("\"", "") == "[]") { print("解析数据异常"); return; }
        else if (balance.Replace("\"", "").Replace("\"", "") == "]") { print("解析数据异常"); return; }
        else if (balance.Replace("\"", "").Replace("\"", "") == "[") { print("解析数据异常"); return; }

        //当返回结果不为空的情况下------------开始--------------
        switch (Method)
        {
            //global function
            case "Get_GLBalance":
                //financal
                Parse_GLBlance(balance);//资源查询解析
                break;
            // This case and Get_GLBalance above are the two that hand their parser balance, the
            // converted data array, instead of the raw reply. The other Parse_ calls receive
            // resultdata and do their own extraction.
            case "Get_Resources":
                //financal
                Parse_Resources(balance);//资源查询解析
                break;
			case "Get_Competitive":
                //Market
                Parse_Competitive(resultdata);
                break;
			case "Get_Goodwill":
                //Market
                Parse_Goodwill (resultdata);
                break;
			// Each of the three loan replies is followed by a Get_Credit query, so the credit
			// figure is requested again after any loan is read. A reply under the name Get_Credit
			// is handled by the case further down.
			case "Get_Loan1":
                //Finance
                Parse_Loan1(resultdata);
                Get_Credit();
                break;
			case "Get_Loan2":
                //Finance
                Parse_Loan2(resultdata);
                Get_Credit();
                break;
			case "Get_Loan3":
                //Finance
                Parse_Loan3(resultdata);
                Get_Credit();
                break;
            case "Get_Credit":
                //Finance
                print("解析信用额度");
                Parse_Credit(resultdata);
                break;
			case "Get_Credit1":
                //Finance
                Parse_Credit1(resultdata);
                break;
			case "Get_Credit2":
                //Finance
                Parse_Credit2(resultdata);
                break;
			case "Get_Credit3":
                //Finance
                Parse_Credit3(resultdata);
                break;
			case "Get_CloseYear"://生产
                Parse_CloseYear(resultdata);
                break;
            case "Get_Balance":
                //Financial
                Parse_Balance(resultdata);
                break;


            //产能决策
            case "Get_RentPlant":
                Parse_RentPlant(resultdata);
                break;
            case "Get_PurchasePlant":
                Parse_PurchasePlant(resultdata);
                break;
            case "Get_PurchaseDevice1":
                Parse_PurchaseDevice1(resultdata);
                break;

            case "Get_PurchaseDevice2":
                Parse_PurchaseDevice2(resultdata);
                break;
            case "Get_PurchaseDevice3":
                Parse_PurchaseDevice3(resultdata);
                break;
            case "Get_RentDevice1":
                Parse_RentDevice1(resultdata);
                break;
            case "Get_RentDevice2":
                Parse_RentDevice2(resultdata);
                break;
            case "Get_RentDevice3":
                Parse_RentDevice3(resultdata);
                break;
			case "Get_Space":
                Parse_Space(resultdata);
                break;
			case "Get_SpaceNet":
                Parse_SpaceNet(resultdata);
                break;


            //initial year-2019
			case "Get_DecValues":
                Parse_DecValues(resultdata);
                break;
            // Get_Raw1Purchase and Get_PurchaseRaw1 share one parser, as do the two Raw2 names
            // below, so either method name works for the same reply.
            case "Get_Raw1Purchase":
                //Get_Purchase
                Parse_PurchaseRaw1(resultdata);
                break;
            case "Get_PurchaseRaw1":
                //Get_Purchase
                Parse_PurchaseRaw1(resultdata);
                break;
            case "Get_Raw2Purchase":
                //Get_Purchase
                Parse_PurchaseRaw2(resultdata);
                break;
            case "Get_PurchaseRaw2":
                //Get_Purchase
                Parse_PurchaseRaw2(resultdata);
                break;
             //---------------
			case "Get_Make1":
                //Get_Plant
                Parse_Make1(resultdata);
                break;
			case "Get_Make2":
                //Get_Plant
                Parse_Make2(resultdata);
                break;
			case "Get_Make3":
                //Get_Plant
                Parse_Make3(resultdata);
                break;
			case "Get_Raw":
                //Get_Plant
                Parse_Raw(resultdata);
                break;
			case "Get_Raw1":
                //Get_Plant
                Parse_Raw1(resultdata);
                break;
			case "Get_Raw2":
                //Get_Plant
                Parse_Raw2(resultdata);
                break;
			case "Get_Device1":
                //Get_Plant
                Parse_Device1(resultdata);
                break;
			case "Get_Device2":
                //Get_Plant
                Parse_Device2(resultdata);
                break;
			case "Get_Device3":
                //Get_Plant
                Parse_Device3(resultdata);
                break;


            // From here on, many cases also store the data node. Quotes are stripped from its
            // JSON, so a data value of "120" is stored as 120 and an array [{"a":"1"}] as [{a:1}].
            // The session copy uses the lower-cased KeyCode and Set_data uses the KeyCode as
            // given.
            case "Get_DeviceCapacity1":
				print("解析 Get_DeviceCapacity1 ");
                // In the three capacity cases the store comes before the parser call. In the
                // price, shop, survey, advert, research and HR cases it comes after, so only the
                // capacity parsers run with the new value already stored.
                DB.Set_Session(KeyCode.ToLower(),JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                Parse_DeviceCapacity1(resultdata);
                break;
			case "Get_DeviceCapacity2":
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                Parse_DeviceCapacity2(resultdata);
                break;
			case "Get_DeviceCapacity3":
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                Parse_DeviceCapacity3(resultdata);
                break;



             //研发
			case "Get_Price1":
                //Get_RD
                Parse_Price1(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

			case "Get_Price2":
                //Get_RD
                Parse_Price2(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

			case "Get_Price3":
                //Get_RD
                Parse_Price3(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
		
            //market
			case "Get_Shop1":
                //Get_Market
                Parse_Shop1(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
			case "Get_Shop2":
                //Get_Market
                Parse_Shop2(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
			case "Get_Shop3":
                //Get_Market
                Parse_Shop3(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_Survey1":
                //Get_Market
                Parse_Survey1(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
            case "Get_Survey2":
                //Get_Market
                Parse_Survey2(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_Advert":
                //Get_Market
                Parse_Advert(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

			case "Get_Research1":
                //Get_Market
                Parse_Research1(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
			case "Get_Research2":
                //Get_Market
                Parse_Research2(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
			case "Get_Research3":
                //Get_Market
                Parse_Research3(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

             //HR
			case "Get_Performance":
                //Get_HR
                Parse_Performance(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
			case "Get_Salary":
                //Get_HR
                Parse_Salary(resultdata);
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;
           
			case "Get_Note":
                //decs_data_exec
                DB.Set_Session(KeyCode.ToLower(), zhuanma(JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' })));
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));

                break;
                //岛屿
			case "Get_IslandList":
                // The island list is stored as the whole raw reply, code and message included,
                // rather than as the stripped data node. The printed count is the number of
                // elements in data.
                print(KeyCode + "=" + resultdata);
                print("发现" + JsonMapper.ToObject(resultdata)["data"].Count.ToString() + "个岛屿");
                DB.Set_Session(KeyCode.ToLower(), resultdata);
                DB.Set_data(KeyCode, resultdata);

                break;
			case "Get_IslandReport":
                // The session key IslandReport holds only its own name as a marker. The report
                // text itself goes into the IslandReport member, taken from balance, the converted
                // data node.
                DB.Set_Session("IslandReport", "IslandReport");
                IslandReport = balance;

                break;
			case "Get_IslandScore":
                print(KeyCode + "=" + resultdata);
                // The score is the stripped data node. A positive score sets QuestionStatus to 1,
                // while zero, a negative value or an empty score leaves it unchanged. IslandScore
                // uses a pattern with no decimal part, so 85.6 is rounded to a whole number; an
                // empty score gives 0. Only emptiness is checked, so non-numeric text makes
                // float.Parse throw.
                string islandscore = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' });
                DB.Set_Session(KeyCode.ToLower(), islandscore);
                DB.Set_data(KeyCode, resultdata);
                print("islandscore=" + islandscore);
                if (islandscore.Trim().Length > 0) { if (float.Parse(islandscore) > 0) { QuestionStatus = "1"; } }

                if (islandscore.Trim().Length > 0) { IslandScore = string.Format("{0:0##}", float.Parse(islandscore)); }
                else { IslandScore = "0"; }

                break;

                //Get_QuestionList
            case "Get_QuestionList":
                //--  Island
                print(KeyCode + "=" + resultdata);
                // After the list is parsed, three follow-up queries go out: island score, island
                // report and the Get_Question2 question. Each takes this reply's stripped data
                // node as its third argument, the same argument that the Get_QuestionNext case
                // fills from the islanduid session value for score and report.
                Parse_QuestionList(resultdata);

                Get_IslandValue("Get_IslandScore", "IslandScore", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                Get_IslandValue("Get_IslandReport", "IslandReport", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                Get_QuestionValue("Get_Question2", "Question", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_QuestionBatchList":
                //--  Island
                print(KeyCode + "=" + resultdata);
                Parse_QuestionBatchList(resultdata);
                break;

            case "Get_QuestionNext":
                //--  Island
                print(KeyCode + "=" + resultdata);
                Parse_QuestionNext(resultdata);
                // questionindex is a running counter kept in the session. Null or empty counts as
                // 0, so the first Get_QuestionNext reply stores 1 and the next stores 2.
                // Convert.ToInt32 throws if the stored text is not an integer.
                string questionindex = DB.Get_Session("questionindex");
                if (questionindex == null) { questionindex = "0"; }
                if (questionindex.Length == 0) { questionindex = "0"; }
                questionindex = Convert.ToString(Convert.ToInt32(questionindex) + 1);
                DB.Set_Session("questionindex", questionindex);
                // Score and report are requested for the island in the islanduid session value,
                // and the question with this reply's data node, so every Get_QuestionNext reply
                // refreshes all three.
                Get_IslandValue("Get_IslandScore", "IslandScore", DB.Get_Session("islanduid"));
                Get_IslandValue("Get_IslandReport", "IslandReport", DB.Get_Session("islanduid"));

                Get_QuestionValue("Get_Question2", "Question", JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_Question2":
                //--  Island
                print(KeyCode + "=" + resultdata);
                Parse_Question(resultdata);
                break;
            case "Get_AnswerQueue":
                //--  Island
                print(KeyCode + "=" + resultdata);
                // ExamineeQueue keeps the stripped data node as plain text; nothing is written to
                // the session or DB in this case.
                ExamineeQueue = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' });
                break;

            case "Set_Answer":
                //--  Island
                print(KeyCode + "=" + resultdata);
                // A Set_Answer reply is not parsed; its only effect is to call Get_NewQuestion.
                Get_NewQuestion();
                break;

            case "Get_MarketInformation":
                //Get_Market
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_Opportunity1":
                //Get_Market
                DB.Set_data(KeyCode, JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                DB.Set_Session(KeyCode.ToLower(), JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                break;

            case "Get_BidsList":
                //Get_Market
            if (KeyCode.ToLower() == "p1bidslist") { Parse_P1BidsList(resultdata); }
            else if (KeyCode.ToLower() == "p2bidslist") { Parse_P2BidsList(resultdata); }
            else if (KeyCode.ToLower() == "p3bidslist") { Parse_P3BidsList(resultdata); }

            // The raw reply, with only its outer quotes trimmed, is kept under the lower-cased
            // KeyCode and also under bidslist, so bidslist holds whichever list arrived last. A
            // KeyCode other than p1bidslist, p2bidslist or p3bidslist reaches here without any
            // parser having run, but is still stored.
            DB.Set_Session(KeyCode.ToLower(), resultdata.Trim(new char[] { '"' }));
            DB.Set_Session("bidslist", resultdata.Trim(new char[] { '"' }));

            break;


            default:
                // Any method name without its own case lands here and is stored generically, under
                // the lower-cased KeyCode in the session and the KeyCode in DB. ToJson of a string
                // code gives quoted text, hence the quote Trim before comparing with 0.
                if (JsonMapper.ToObject(resultdata)["code"].ToJson().Trim(new char[] { '"' }).Equals("0"))
                {
                    //通用查询语句
                    DB.Set_Session(KeyCode.ToLower(),JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                    DB.Set_data(KeyCode,JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "").Trim(new char[] { '"' }));
                }
                break;


        }




    }


    public void Get_DecValues()
    {
        // Requests the decision values with method Get_DecValues and key DecValues; a reply under
        // that method name matches the Get_DecValues case of Parse_keyvalue.
        Get_KeyValue("Get_DecValues", "DecValues");
    }

    //Get_DecValues its queue

    public void Parse_decvalue(string Method, string keycode ,string resultdata)
    {

        // Unlike Parse_keyvalue, this handler does no tag stripping or empty-data check. The data
        // node is read with ToString and parsed again, so it must carry the decision values as
        // JSON text inside a string. Each value is copied to a session key, the values are saved
        // for the current year, and a pending click is then finished. A missing mandatory key
        // throws into the catch, and every key after it, the year save and the click step are
        // skipped.
        Debug.Log(Method + "-->data:=" + resultdata);
        string balance = "";
        JsonData data = JsonMapper.ToObject(resultdata);
        if (data["code"].ToString() != "0")
        { print(Method + ":" + data["message"].ToString()); return; }

        // For a string node ToString returns the string itself, which the try block parses next.
        // If data were an object node, its ToString would not give JSON text, and that parse would
        // fail into the catch.
        string json = data["data"].ToString();

        JsonData listdata = new JsonData();
        print("decvalues=" + json);

        try
        {
            listdata = JsonMapper.ToObject(json);

            // The Sales, Shop, Make and Price keys are read without a presence check, so the reply
            // must contain all of them; each is stored under its own name.
            DB.Set_Session("Sales1", listdata["Sales1"].ToString());
            DB.Set_Session("Sales2", listdata["Sales2"].ToString());
            DB.Set_Session("Sales3", listdata["Sales3"].ToString());
            DB.Set_Session("Shop", listdata["Shop"].ToString());
            DB.Set_Session("Shop1", listdata["Shop1"].ToString());
            DB.Set_Session("Shop2", listdata["Shop2"].ToString());
            DB.Set_Session("Shop3", listdata["Shop3"].ToString());
            DB.Set_Session("Make1", listdata["Make1"].ToString());
            DB.Set_Session("Make2", listdata["Make2"].ToString());
            DB.Set_Session("Make3", listdata["Make3"].ToString());
            //make
            DB.Set_Session("Price1", listdata["Price1"].ToString());
            DB.Set_Session("Price2", listdata["Price2"].ToString());
            DB.Set_Session("Price3", listdata["Price3"].ToString());

            // These optional keys are written only when their name appears in the text, compared
            // in upper case. A reply without them leaves the earlier session values as they were
            // instead of throwing.
            if (json.ToUpper().IndexOf(("RentPlant").ToUpper()) > 0) { DB.Set_Session("RentPlant", listdata["RentPlant"].ToString()); }
            if (json.ToUpper().IndexOf(("PurchasePlant").ToUpper()) > 0) { DB.Set_Session("PurchasePlant", listdata["PurchasePlant"].ToString()); }
            if (json.ToUpper().IndexOf(("Plantquantity").ToUpper()) > 0) { DB.Set_Session("Plantquantity", listdata["Plantquantity"].ToString()); }
            if (json.ToUpper().IndexOf(("Salary").ToUpper()) > 0) { DB.Set_Session("Salary", listdata["Salary"].ToString()); }
            if (json.ToUpper().IndexOf(("Performance").ToUpper()) > 0) { DB.Set_Session("Performance", listdata["Performance"].ToString()); }


            //financialresult
            if (json.ToUpper().IndexOf(("GL_1002\"").ToUpper()) > 0) { DB.Set_Session("GL_1002", listdata["GL_1002"].ToString()); }
            if (json.IndexOf("GL_1131\"") > 0) { DB.Set_Session("GL_1131", listdata["GL_1131"].ToString()); }
            if (json.IndexOf("GL_1211") > 0) { DB.Set_Session("GL_1211", listdata["GL_1211"].ToString()); }
            if (json.IndexOf("GL_1243\"") > 0) { DB.Set_Session("GL_1243", listdata["GL_1243"].ToString()); }
            if (json.IndexOf("GL_1501\"") > 0) { DB.Set_Session("GL_1501", listdata["GL_1501"].ToString()); }
            if (json.IndexOf("GL_150101\"") > 0) { DB.Set_Session("GL_150101", listdata["GL_150101"].ToString()); }
            if (json.IndexOf("GL_150102\"") > 0) { DB.Set_Session("GL_150102", listdata["GL_150102"].ToString()); }
            if (json.IndexOf("GL_2121\"") > 0) { DB.Set_Session("GL_2121", listdata["GL_2121"].ToString()); }
            if (json.IndexOf("GL_3101\"") > 0) { DB.Set_Session("GL_3101", listdata["GL_3101"].ToString()); }
            if (json.IndexOf("GL_3131\"") > 0) { DB.Set_Session("GL_3131", listdata["GL_3131"].ToString()); }
            if (json.IndexOf("GL_4101\"") > 0) { DB.Set_Session("GL_4101", listdata["GL_4101"].ToString()); }
            if (json.IndexOf("GL_4105\"") > 0) { DB.Set_Session("GL_4105", listdata["GL_4105"].ToString()); }
            if (json.IndexOf("GL_5101\"") > 0) { DB.Set_Session("GL_5101", listdata["GL_5101"].ToString()); }
            if (json.IndexOf("GL_5501\"") > 0) { DB.Set_Session("GL_5501", listdata["GL_5501"].ToString()); }
            if (json.IndexOf("GL_5502\"") > 0) { DB.Set_Session("GL_5502", listdata["GL_5502"].ToString()); }
            if (json.IndexOf("GL_5503\"") > 0) { DB.Set_Session("GL_5503", listdata["GL_5503"].ToString()); }

            //Research
            DB.Set_Session("Research1", listdata["Research1"].ToString());
            DB.Set_Session("Research2", listdata["Research2"].ToString());
            DB.Set_Session("Research3", listdata["Research3"].ToString());
            DB.Set_Session("Device1quantity", listdata["Device1quantity"].ToString());
            DB.Set_Session("Device2quantity", listdata["Device2quantity"].ToString());
            DB.Set_Session("Device3quantity", listdata["Device3quantity"].ToString());


            DB.Set_Session("PurchaseDevice1", listdata["PurchaseDevice1"].ToString()); //采购机器
            DB.Set_Session("PurchaseDevice2", listdata["PurchaseDevice2"].ToString());
            DB.Set_Session("PurchaseDevice3", listdata["PurchaseDevice3"].ToString());
            DB.Set_Session("RentDevice1", listdata["RentDevice1"].ToString());
            DB.Set_Session("RentDevice2", listdata["RentDevice2"].ToString());
            DB.Set_Session("RentDevice3", listdata["RentDevice3"].ToString());

            //====新增2020
            DB.Set_Session("cutprice", listdata["cutprice"].ToString());
            DB.Set_Session("DM", listdata["DM"].ToString());
            DB.Set_Session("NewsPaper", listdata["NewsPaper"].ToString());
            DB.Set_Session("TV", listdata["TV"].ToString());
            DB.Set_Session("BUS", listdata["BUS"].ToString());
            DB.Set_Session("Baidu", listdata["Baidu"].ToString());
            DB.Set_Session("Youku", listdata["Youku"].ToString());
            DB.Set_Session("EShop", listdata["EShop"].ToString());
            DB.Set_Session("Taobao", listdata["Taobao"].ToString());
            DB.Set_Session("Agent", listdata["Agent"].ToString());

            // Three keys are renamed on the way: maxOpportunity1 is stored as Opportunity1,
            // maxupt1 as upt1 and maxbidlistcount as bidlistcount, while maxsales1 keeps its name.
            DB.Set_Session("Opportunity1", listdata["maxOpportunity1"].ToString());
            DB.Set_Session("upt1", listdata["maxupt1"].ToString());
            DB.Set_Session("maxsales1", listdata["maxsales1"].ToString());
            DB.Set_Session("bidlistcount", listdata["maxbidlistcount"].ToString());

            DB.Set_Session("userlevel", listdata["userlevel"].ToString());
            DB.Set_Session("income", listdata["income"].ToString());

            // The year save runs only after every mandatory key was copied, because a missing key
            // throws before this line.
            DB.SaveYearSession(DB.GateYear());
            // LastSetClick holds the name of a control group or nothing; null is treated as empty,
            // so no group is built.
            string lastclick = DB.Get_Session("LastSetClick");
            if (lastclick == null) { lastclick = ""; }
            if (lastclick.Length > 0)
            {
                ControlGroup cobj = new ControlGroup(lastclick);
                // The pending click is finished only when its status reads exactly 1,1,0. The
                // steps are RefreshOk, Clear, a tip through Dept4P.ClickTips, and then
                // LastSetClick is emptied so the tip shows once. With any other status
                // LastSetClick is kept, and the check runs again on the next reply handled here.
                if (cobj.GetStatus().Equals("1,1,0"))
                {
                    cobj.RefreshOk();
                    cobj.Clear();
                    print("最新单数:" + Dept4P.get_max_customers());

                    print("弹窗消息提醒！" + lastclick);
                    Dept4P.ClickTips(lastclick);
                    DB.Set_Session("LastSetClick", "");
                    print(lastclick + " 决策进展：post 1,get 1,refresh 1");
                }

            }

        }
        catch (Exception e)
        {
            // The log prints the json text that failed, while the exception itself goes to
            // Console.WriteLine.
            print("报错报错报错报错报错报错报错报错报错报错报错报错报错报错原因：" + json);
            Console.WriteLine("{0} Exception caught.", e);
        }
    }
    
    //计算经营指标 summary of Balances
    public void Cal_Balances()
    {

        // Runs Get_Balance and then Get_Balances, which sends the Get_GLBalance and Get_Resources
        // queries.
        Get_Balance();
        Get_Balances();
    }

    //loan balances;
    public void Get_Balances()
    {
        // LoadingCheck_Balance is set to 0 in the session before the GL balance query and then the
        // resource balance query are sent.
        DB.Set_Session("LoadingCheck_Balance", "0");
        Refresh_GLBalance("1002,1211,1501,2121,3101,3131,4105,5101,5501,5502");
        Refresh_ResourceBalances();
    }
    //==---financialflow

    //无效账户警示
    public void Refresh_LessonLoser()
    {

        // Parse_keyvalue has no case for Get_LessonLoser, so a reply under that name reaching it
        // is stored by the default branch, under lessonloser in the session and LessonLoser in DB.
        Get_KeyValue("Get_LessonLoser", "LessonLoser");
    }
    //==---financial

    public void Refresh_GLBalance(string glcode)
    {
        // Sends the Get_GLBalance query under key GLBalance; the matching case of Parse_keyvalue
        // passes its converted data array to Parse_GLBlance.
        Get_KeyValue("Get_GLBalance", "GLBalance");
    }
    //==---financial
    public void Refresh_ResourceBalances()
    {
        // Get_Resources replies are handled like GL balances, with the converted data array going
        // to Parse_Resources.
        Get_KeyValue("Get_Resources", "ResourceBalances");

    }

    //经营指标
    public void Refresh_ItemBalance(string iyear)
    {
        // No case in Parse_keyvalue matches Get_ItemBalance, so such a reply falls to the generic
        // store under itembalance and ItemBalance.
        Get_KeyValue("Get_ItemBalance", "ItemBalance");
    }


    //---POST rawstocks generate
    public void Refresh_RawBalance()
    {
        // Get_ResourceBalance also has no case of its own, so its data node ends up under
        // resourcebalance and ResourceBalance through the default branch.
        Get_KeyValue("Get_ResourceBalance", "ResourceBalance");
    }

    public void Refresh_CompetitivePowerBalance()
    {
        // The switch looks only at the method name, so this reply goes to Parse_Competitive with
        // the whole resultdata whatever key is given here.
        Get_KeyValue("Get_Competitive", "ResourceCompetitivePower");
    }

    public void Refresh_OpportunityBalance()
    {
        // Only logs the query name; no request is sent.
        print("执行查询：Refresh_OpportunityBalance");
    }
    public void Refresh_GoodwillBalance()
    {
        // Goodwill replies reach Parse_Goodwill with the whole reply, not the converted data node.
        Get_KeyValue("Get_Goodwill", "Goodwill");
    }

    public void Refresh_competency()
    {
        // Get_Competency and Get_Competencys have no case of their own, so each is stored by the
        // default branch under its lower-cased key and its key as given.
        Get_KeyValue("Get_Competency", "Competency");
    }

    public void Refresh_competency2()
    {
        Get_KeyValue("Get_Competencys", "Competencys");
    }


    public void ResourceExperience_add(string value)
    {
        value = "0";
        // DecName, Exec_Method and Qry_Method are members, so they stay set after this call. The
        // post name is built from DecName, giving Set_ResourceExperience.
        DecName = "ResourceExperience";
        Exec_Method = "Set_ResourceAdd";
        Qry_Method = "Get_ResourceBalance";
        value = ((float.Parse(value) * 1.0f)).ToString();

        print("初始化参数" + DecName + "!");
        // The form is cleared first so fields from an earlier post are not sent along; the four
        // fields added next make up the whole form.
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        Web.form_parameters.Add("itemuid", DB.Get_ExperienceUid());
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.PostData("Set_" + DecName);
    }

    public void ResourceCompetitivePower_add(string value)
    {
        value = "0";
        DecName = "ResourceCompetitivePower";
        Exec_Method = "Set_ResourceAdd";
        Qry_Method = "Get_ResourceBalance";
        // The text of the competitive power field at DecIndex is read and parsed. float.Parse
        // throws on empty or non-numeric text, which ends the method before any form field is set
        // or anything is posted.
        value = DepartmentView.T_CompetitivePower(DecIndex).GetComponent<Text>().text;
        value = ((float.Parse(value) * 1.0f)).ToString();

        print("初始化参数" + DecName + "!");
        Web.form_parameters.Clear();
        Web.form_parameters.Add("gameuid", DB.gameuid());
        Web.form_parameters.Add("useruid", DB.useruid());
        // The form matches the experience post except that the item uid comes from
        // DB.Get_CompetitivePowerUid and the request name is Set_ResourceCompetitivePower.
        Web.form_parameters.Add("itemuid", DB.Get_CompetitivePowerUid());
        Web.form_parameters.Add("iyear", DB.GateYear());
        Web.PostData("Set_" + DecName);
    }
}
