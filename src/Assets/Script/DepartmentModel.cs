/*
 * Serves a department's decision screens in a business-simulation game. It reads decision
 * attributes from the shared Decisions table, either by position or by a tab and id pair, and
 * turns empty values into defaults. It works out upper limits for plant space, device capacity,
 * credit and production quantity from session values. It builds request parameters for the game
 * server and sends them. Write calls come back through Refresh_keyvalue, which re-reads the
 * changed key and then refreshes the balances it affects. The Parse_ methods split server replies
 * into session and balance entries.
 */
using System;

using UnityEngine;
using LitJson;
public partial class DepartmentModel : WebView
{

    /*---------------------以下是静态原方法，现在要做改变-------------*/

    //获得产品原材料单价
    public static int GetProductRawCost(string i)
    {
        // int.Parse throws on empty or non-numeric text, so callers must pass a plain integer
        // string.
        return int.Parse(i);
    }



    //获得决策项目的成本
    public string GetDecisionCost_new(int i)
    {
        // Reads from the static Decisions table, bounded by maxDecision. Null and empty costs both
        // become "0", so callers can always parse the result.
        string costvalue = "";

        // Only the upper bound is checked. An index at or past maxDecision yields "0" instead of a
        // lookup.
        if (i < DepartmentModel.maxDecision)
        {
            costvalue = Decisions[i].cost;
            if (costvalue == null) { costvalue = ""; }
            if (costvalue.Length == 0) { costvalue = "0"; }
            return costvalue;
        }
        else
        {
            return "0";
        }
    }

    /// <summary>
    /// Same as the instance overload, but it is bounded by the passed array's Length instead of
    /// maxDecision, so it works on any Decision array.
    /// </summary>
    public static string GetDecisionCost_new(Decision[] dec, int i)
    {
        string costvalue = "";

        if (i < dec.Length)
        {
            costvalue = dec[i].cost;
            if (costvalue == null) { costvalue = ""; }
            if (costvalue.Length == 0) { costvalue = "0"; }
            return costvalue;
        }
        else
        {
            return "0";
        }
    }

    /// <summary>
    /// Finds the decision whose groupid matches the tab and whose id matches the decision index,
    /// comparing both as decimal strings. If none matches, it returns "0".
    /// </summary>
    public static string Get_4PDecisionCost(int tabindex, int decindex)
    {
        string costvalue = "0";


        // There is no break, so if several entries match, the last one wins. Every Get_4P lookup
        // below scans the same way.
        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    costvalue = Decisions[i].cost;
                }

        }

        return costvalue;
    }


   



    public void Get_Opportunity1()
    {
        // WebPage.form_parameters is shared by every request builder in this class, so each one
        // clears it before adding its own fields.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        // The second argument is the key code passed along with the method name. The reply is
        // handed to Parse_keyvalue.
        WebPage.AjaxGetData3("Get_Opportunity1", "Opportunity1", WebPage.form_parameters, Parse_keyvalue);

    }


    public void Get_BidsList1()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product1uid());
        WebPage.form_parameters.Add("token", DB.GateToken());

        // The three bid-list requests differ only in which product uid they send and in the key
        // code ("P1BidsList" to "P3BidsList") that tags the reply.
        WebPage.form_parameters.Add("key", "BidsList");


        WebPage.AjaxGetData3("Get_BidsList", "P1BidsList", WebPage.form_parameters, Parse_keyvalue);

    }
    public void Get_BidsList2()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product2uid());
        WebPage.form_parameters.Add("token", DB.GateToken());

        WebPage.form_parameters.Add("key", "BidsList");


        WebPage.AjaxGetData3("Get_BidsList", "P2BidsList", WebPage.form_parameters, Parse_keyvalue);

    }
    public void Get_BidsList3()
    {
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("productuid", DB.product3uid());
        WebPage.form_parameters.Add("token", DB.GateToken());

        WebPage.form_parameters.Add("key", "BidsList");


        WebPage.AjaxGetData3("Get_BidsList", "P3BidsList", WebPage.form_parameters, Parse_keyvalue);

    }







    public void Get_NewQuestion()
    {
        // Asks for the question after the one stored in the session. For example, "4" requests
        // index "5", and a missing or empty index requests "1".
        string islanduid = DB.Get_Session("islanduid");
        string index = DB.Get_Session("questionindex");
        if (index == null) { index = "0"; }
        if (index.Equals("")) { index = "0"; }
        // Convert.ToInt32 throws if the session holds non-numeric text.
        index = Convert.ToString(Convert.ToInt32(index) + 1);
        Get_NextValue("Get_QuestionNext", "QuestionNext", islanduid, index);
    }


    //获得决策项目的最多容纳数量
    public static string GetDecisionHaveSpace(int i)
    {
        // Null, empty and out-of-range cases all come back as "0", so the result is always
        // parseable text.
        string space = "";
        if (i < DepartmentModel.maxDecision)
        {
            space = Decisions[i].havespace;
        }
        else
        {
            space = "0";
        }

        if (space == null) { space = ""; }
        if (space.Equals("")) { space = "0"; }
        return space;
    }

    /// <summary>
    /// Looks up havespace by tab and id. It falls back to "0" both when nothing matches and when
    /// the match has no value.
    /// </summary>
    public static string Get_4PDecisionHaveSpace(int tabindex, int decindex)
    {
        string space = "0";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    space = Decisions[i].havespace;
                }

        }

        // A matched entry with a null or empty havespace is normalized here, just like a missed
        // lookup.
        if (space == null) { space = ""; }
        if (space.Equals("")) { space = "0"; }
        return space;
    }

    //获得决策项目需要占用的空间
    public static string GetDecisionUseSpace(int i)
    {
        // Uses the same normalization as GetDecisionHaveSpace, applied to the usespace field.
        string space = "";
        if (i < DepartmentModel.maxDecision)
        {
            space = Decisions[i].usespace;
        }
        else
        {
            space = "0";
        }

        if (space == null) { space = ""; }
        if (space.Equals("")) { space = "0"; }
        return space;
    }
    /// <summary>
    /// Unlike the havespace lookup, this one does not normalize the result. A match with a null or
    /// empty usespace is returned as it is, and only a miss gives "0".
    /// </summary>
    public static string Get_4PDecisionUseSpace(int tabindex, int decindex)
    {
        string space = "0";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    space = Decisions[i].usespace;
                }

        }

        // Can return null or "" when the matched decision stores no usespace.
        return space;
    }


    /// <summary>
    /// Returns "" past maxDecision. The id is returned as stored, with no normalization.
    /// </summary>
    public static string GetDecisionId(int i)
    {
        if (i < DepartmentModel.maxDecision)
        {
            return Decisions[i].id;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// Works on the supplied array and returns "" when i is at or past its Length.
    /// </summary>
    public static string GetDecisionId_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            return dec[i].id;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// A match requires id == decindex.ToString(), so the result is either that same text or ""
    /// when no entry in the tab has this id.
    /// </summary>
    public static string Get_4PDecisionId(int tabindex, int decindex)
    {
        string decisionid = "";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    decisionid = Decisions[i].id;
                }

        }

        return decisionid;
    }

    /// <summary>
    /// This is the only positional getter here that also rejects negative indexes, returning "" for
    /// them.
    /// </summary>
    public static string GetDecisionCode(int i)
    {
        if (i < DepartmentModel.maxDecision && i >= 0)
        {
            return Decisions[i].code;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Returns the last matching entry's code, or "" when the tab and id pair is absent.
    /// </summary>
    public static string Get_4PDecisionCode(int tabindex, int decindex)
    {
        string code = "";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    code = Decisions[i].code;
                }

        }

        return code;
    }

    /// <summary>
    /// Returns "" past maxDecision. A null name is returned as it is.
    /// </summary>
    public static string GetDecisionName(int i)
    {
        if (i < DepartmentModel.maxDecision)
        {
            return Decisions[i].name;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// Reads the name from the given array, bounded by its Length.
    /// </summary>
    public static string GetDecisionName_new(Decision[] dec, int i)
    {
        if (i < dec.Length)
        {
            return dec[i].name;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// Returns the name of the last entry matching the tab and id, or "".
    /// </summary>
    public static string Get_4PDecisionName(int tabindex, int decindex)
    {
        string name = "";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    name = Decisions[i].name;
                }

        }

        return name;
    }


    /// <summary>
    /// Returns the stored current level text, or "" past maxDecision.
    /// </summary>
    public static string GetDecisionLevel_now(int i)
    {
        if (i < DepartmentModel.maxDecision)
        {
            return Decisions[i].level_now;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// Returns the current level of the last matching entry, or "" when there is no match.
    /// </summary>
    public static string Get_4PDecisionLevel_now(int tabindex, int decindex)
    {
        string level_now = "";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    level_now = Decisions[i].level_now;
                }

        }

        return level_now;
    }



    /// <summary>
    /// Returns the stored maximum level text, or "" past maxDecision.
    /// </summary>
    public static string GetDecisionLevel_max(int i)
    {
        if (i < DepartmentModel.maxDecision)
        {
            return Decisions[i].level_max;
        }
        else
        {
            return "";
        }

    }

    /// <summary>
    /// Returns the maximum level of the last matching entry, or "" when there is no match.
    /// </summary>
    public static string Get_4PDecisionLevel_max(int tabindex, int decindex)
    {
        string level_max = "";


        for (int i = 0; i < DepartmentModel.maxDecision; i++)
        {
            if (Decisions[i].groupid == tabindex.ToString())
                if (Decisions[i].id == decindex.ToString())
                {
                    level_max = Decisions[i].level_max;
                }

        }

        return level_max;
    }




    //获得仓库空间--传进来的参数是仓库索引和对应的设备上限

    public static string GetSpace(int i)
    {
        // The per-plant limit for warehouse i scales the plant count. An empty limit makes the
        // whole result "0".
        string perdevice = GetPerlimit_plant(i);

        if (perdevice.Length == 0)
        {
            return "0";
        }

        // Total capacity is the rented plus purchased plant count times the per-plant limit. For
        // example, 1 rented plus 1 purchased with a limit of 4 gives 8.
        float totalspace = (DB.Get_SessionFloat("RentPlant") + DB.Get_SessionFloat("PurchasePlant")) * int.Parse(perdevice);
        float usedpace = 0;
        string PurchaseDevice1 = DB.Get_SessionDefault("PurchaseDevice1", "0");
        string PurchaseDevice2 = DB.Get_SessionDefault("PurchaseDevice2", "0");
        string PurchaseDevice3 = DB.Get_SessionDefault("PurchaseDevice3", "0");
        if (PurchaseDevice1.Equals("")) { PurchaseDevice1 = "0"; }
        if (PurchaseDevice2.Equals("")) { PurchaseDevice2 = "0"; }
        if (PurchaseDevice3.Equals("")) { PurchaseDevice3 = "0"; }
        string RentDevice1 = DB.Get_SessionDefault("RentDevice1", "0");
        string RentDevice2 = DB.Get_SessionDefault("RentDevice2", "0");
        string RentDevice3 = DB.Get_SessionDefault("RentDevice3", "0");
        if (RentDevice1.Equals("")) { RentDevice1 = "0"; }
        if (RentDevice2.Equals("")) { RentDevice2 = "0"; }
        if (RentDevice3.Equals("")) { RentDevice3 = "0"; }

        // Used space is the sum of all six device counts, purchased and rented. Continuing the
        // example, devices 2+1+0 purchased and 1+0+0 rented use 4, so "4" is returned. The result
        // can go negative.
        usedpace = usedpace + float.Parse(PurchaseDevice1)
                            + float.Parse(PurchaseDevice2)
                            + float.Parse(PurchaseDevice3);
        usedpace = usedpace + float.Parse(RentDevice1)
                            + float.Parse(RentDevice2)
                            + float.Parse(RentDevice3);

        // Returned as float text, so a fractional device count shows up in the result.
        return (totalspace - usedpace).ToString();
    }


    public int GetMaxValue_RawCost(int index)
    {

        float rawtotal = 0;//这是当年期初库存（本年采购+期初库存）
        // index is 1-based, while GetStep_new and GetMax_new take a 0-based index.
        int findex = index - 1;

        //取出当前库存
        string rawStock_tmp = Raw;
        print("材料转浮点型:[" + rawStock_tmp + "]");

        // Raw is filled by Parse_Resources from the "I01" entry. A missing or blank value counts
        // as 0 stock.
        if (rawStock_tmp == null) { rawStock_tmp = "0"; }
        if (rawStock_tmp.Trim().Length == 0) { rawStock_tmp = "0"; }
        //计算最大购买原材料数量
        rawtotal = DB.StrToInt(rawStock_tmp);
        // A negative stock is treated as zero so the quotient below can't go negative.
        if (rawtotal < 0) { rawtotal = 0; }

        //计算最大购买原材料数量 【工时定额*一个产品所需要的原材料数量*产能 <= 原材料库存】得到真正的能进行生产的计划量*工时定额*一个产品所需要的
        float perraw = 0;


        string perRow1 = "1";

        // The work-time quota is fixed at "1", so the per-unit need comes down to the step value
        // alone.
        string worktimequota_out = "1";
        if (worktimequota_out == null) { worktimequota_out = ""; }
        if (worktimequota_out.Trim().Length == 0) { worktimequota_out = "0"; }
        //取出一个产品所需要的原材料数量
        string perStep = GetStep_new(findex);
        if (perStep == null) { perStep = ""; }
        // A missing step defaults to 1 unit of raw material per product.
        if (perStep.Equals("")) { perStep = "1"; }

        perraw = float.Parse(worktimequota_out) * float.Parse(perStep);
        //计算出真正的能写入决策内容的上限
        int maxraw = 0;
        // A step of 0 would mean dividing by zero, so it gives no production allowance.
        if (perraw == 0)
        {
            maxraw = 0;
        }
        else
        {
            // Rounds down to whole products. For example, 25 in stock with a step of 2 gives
            // floor(12.5) = 12.
            maxraw = Mathf.FloorToInt(rawtotal / perraw);
        }
        // A maximum of "0" means there is no cap. Any other value limits the result; in the
        // example, a max of "10" turns 12 into 10.
        string maxlimit = GetMax_new(findex);
        if (!maxlimit.Equals("0"))
        {
            if (maxraw > int.Parse(maxlimit))
            {
                maxraw = int.Parse(maxlimit);
            }

        }
        return maxraw;

    }

    public int GetMaxValue_CapacityCost(int index)
    {


        float maxcap = 0;
        int findex = index - 1;

        string capacityW = "0";
        // The last decision name chooses which device capacity applies. It is compared
        // case-insensitively, and any name other than make1 or make2 uses DeviceCapacity3.
        string make_out = DB.Get_Session("lastdecname");
        if (make_out.ToLower().Equals("make1"))
        {
            capacityW = DeviceCapacity1;
        }
        else if (make_out.ToLower().Equals("make2"))
        {
            capacityW = DeviceCapacity2;
        }
        else
        {
            capacityW = DeviceCapacity3;
        }

        maxcap = DB.StrToInt(capacityW);
        if (maxcap < 0) { maxcap = 0; }
        //计算最大根据当季产能小于企业生产能力

        //计算最大购买原材料数量 【工时定额*产品的产能】
        float perraw = 0;

        //取出工时定额
        string worktimequota_out = "1";
        if (worktimequota_out == null) { worktimequota_out = ""; }
        if (worktimequota_out.Trim().Length == 0) { worktimequota_out = "0"; }

        // Uses the same per-unit step as the raw-material limit, with 1 as the default when it is
        // empty.
        string perCap = GetStep_new(findex);
        if (perCap == null) { perCap = ""; }
        if (perCap.Equals("")) { perCap = "1"; }

        perraw = float.Parse(worktimequota_out) * float.Parse(perCap);
        //计算出真正的能写入决策内容的上限
        int maxraw = 0;
        if (perraw == 0)
        {
            maxraw = 0;
        }
        else
        {
            // For example, a capacity of 30 with a step of 4 gives floor(7.5) = 7, which may then
            // be capped by GetMax_new as in GetMaxValue_RawCost.
            maxraw = Mathf.FloorToInt(maxcap / perraw);
        }
        string maxlimit = GetMax_new(findex);
        if (!maxlimit.Equals("0"))
        {
            if (maxraw > int.Parse(maxlimit))
            {
                maxraw = int.Parse(maxlimit);
            }

        }

        return maxraw;
    }

    public void CalMaxLoan()
    {
        // Logs the current Credit and assigns the same value back to it, so the value does not
        // change.
        string maxdec = Credit;
        print("信用额度刷新为：" + maxdec);
        Credit = maxdec;
    }

    public void CalMaxmake()
    {
        print("计算产品123的最大产量限制");
        // Only make1, make2 and make3 (any case) update a MaxMake field. A name of "0" is skipped,
        // and other names leave every MaxMake unchanged.
        string make_out = DB.Get_Session("lastdecname");

        string lastdecname = make_out;
        print("这是什么鬼？" + lastdecname);
        if (lastdecname.Equals("0"))
        {//暂时不处理公共的决策

        }
        else
        {
            // Util maps the decision name to its 1-based position, which both limit helpers
            // expect.
            int dindex = DB.StrToInt(Util.Get_DeptDecIndex(lastdecname));
            int findex = 0;
            findex = dindex - 1;
            string stepname = lastdecname;
            string perline = GetStep_new(findex);
            if (perline == null) { perline = ""; }
            if (perline.Equals("")) { perline = "1"; }
            int maxmakerow = 0;
            //原材料可以生产出多少能力
            maxmakerow = GetMaxValue_RawCost(dindex);
            Debug.Log("原材料限制：" + maxmakerow);

            int maxmakecapacity = 0;
            //用设备、产能可以产出多少能力

            maxmakecapacity = GetMaxValue_CapacityCost(dindex);
            Debug.Log("产能限制：" + maxmakecapacity);

            //取两个的小值

            int maxmake = 0;
            // Production is bounded by whichever is smaller, raw material or device capacity. For
            // example, raw 12 and capacity 7 give 7.
            maxmake = DB.MinInt(maxmakerow, maxmakecapacity);

            //增加本季研发金额限制最大值
            int knowledge1 = (int)DB.Get_SessionFloat("Research1");
            int knowledge2 = (int)DB.Get_SessionFloat("Research2");
            int knowledge3 = (int)DB.Get_SessionFloat("Research3");
            string alertMessage = "";
            // Cleared first, so a warning from an earlier run disappears once research is
            // non-zero.
            DecAlert = ""; //决策警告界面


            if (make_out.ToLower().Equals("make1"))
            {

                maxmake = DB.MinInt(maxmake, knowledge1);
                // Zero research means nothing can be made: a warning is raised and the maximum is
                // forced to "0". Otherwise, research of 5 would turn the example's 7 into 5.
                if (knowledge1 == 0)
                {
                    DecAlert = "产品1的研发费用不能为0!"; //决策警告
                    Debug.Log(stepname + alertMessage);
                    MaxMake1 = "0";  
                }
                else
                {
                    // This format prints a plain integer with at least one digit and no group
                    // separators.
                    string showmaxmake = maxmake.ToString("########0");
                    print("计算出产品1的最大产能为：" + showmaxmake);
                    MaxMake1 = showmaxmake;
                }
            }
            else if (make_out.ToLower().Equals("make2"))
            {
                maxmake = DB.MinInt(maxmake, knowledge2);
                if (knowledge2 == 0)
                {                    
                    alertMessage = "产品2的研发费用不能为0!";
                    DecAlert = alertMessage; //决策警告
                    Debug.Log(stepname + alertMessage);
                    MaxMake2 = "0";
                }
                else
                {
                    string showmaxmake = maxmake.ToString("########0");
                    print("计算出产品2的最大产能为：" + showmaxmake);
                    MaxMake2 = showmaxmake;
                }
            }
            else if (make_out.ToLower().Equals("make3"))
            {

                maxmake = DB.MinInt(maxmake, knowledge3);
                if (knowledge3 == 0)
                {
                    alertMessage = "产品3的研发费用不能为0!"; 
                    DecAlert = alertMessage; //决策警告
                    Debug.Log(stepname + alertMessage);
                    MaxMake3 = "0";
                }
                else
                {
                    string showmaxmake = maxmake.ToString("########0");
                    print("计算出产品3的最大产能为：" + showmaxmake);
                    MaxMake3 = showmaxmake;
                }
            }

        }

    }

    public static string GetCapacity(int i)
    {
        // An empty per-device limit gives "0", like GetSpace.
        string perdevice = GetPerlimit_device(i);

        if (perdevice.Length == 0)
        {
            return "0";
        }

        float totalspace = 0;
        float usedpace = 0;
        string Make1 = DB.Get_SessionDefault("Make1", "0");
        string Make2 = DB.Get_SessionDefault("Make2", "0");
        string Make3 = DB.Get_SessionDefault("Make3", "0");
        if (Make1.Equals("")) { Make1 = "0"; }
        if (Make2.Equals("")) { Make2 = "0"; }
        if (Make3.Equals("")) { Make3 = "0"; }

        totalspace = 0;
        usedpace = 0;
        if (i == 0)
        {
            if (DB.GateYear().Equals("1"))
            {
                totalspace = DB.Get_SessionFloat("Device1quantity") * int.Parse(perdevice);
            }
            else
            {

                // The loop starts and ends at year minus one, so it runs exactly once. For
                // example, in year "3" it reads "Device1quantity@2". In year 1 the unsuffixed key
                // is used instead.
                for (int y = int.Parse(DB.GateYear()) - 1; y >= int.Parse(DB.GateYear()) - 1; y--)
                {
                    totalspace = totalspace + DB.Get_SessionFloat("Device1quantity@" + y) * int.Parse(perdevice);
                }
            }

            // Capacity already planned for production on this line is subtracted from the total.
            usedpace = usedpace + float.Parse(Make1);
        }
        if (i == 1)
        {
            if (DB.GateYear().Equals("1"))
            {
                totalspace = DB.Get_SessionFloat("Device2quantity") * int.Parse(perdevice);

            }
            else
            {

                for (int y = int.Parse(DB.GateYear()) - 1; y >= int.Parse(DB.GateYear()) - 1; y--)
                {
                    totalspace = totalspace + DB.Get_SessionFloat("Device2quantity@" + y) * int.Parse(perdevice);
                }
            }
            usedpace = usedpace + float.Parse(Make2);
        }
        if (i == 2)
        {
            if (DB.GateYear().Equals("1"))
            {
                totalspace = DB.Get_SessionFloat("Device3quantity") * int.Parse(perdevice);
            }
            else
            {

                for (int y = int.Parse(DB.GateYear()) - 1; y >= int.Parse(DB.GateYear()) - 1; y--)
                {
                    totalspace = totalspace + DB.Get_SessionFloat("Device3quantity@" + y) * int.Parse(perdevice);
                }
            }

            usedpace = usedpace + float.Parse(Make3);
        }


        // Returned as float text. It can be negative when planned production exceeds device
        // capacity.
        return (totalspace - usedpace).ToString();

    }


    public static string GetCredit(int i)
    {
        // The index is not range-checked here, unlike the positional getters above.
        string CreditMoney = Decisions[i].conditions_limit1;
        print("信用额度=" + CreditMoney);
        // A null or empty limit gives a credit of "0".
        if (CreditMoney == null) { CreditMoney = ""; }
        float maxvalue = 0;
        if (CreditMoney.Length > 0)
        {

            // The limit expression goes through DB.CalculatLimit, and the result is truncated
            // toward zero. For example, "1234.7" becomes 1234.
            maxvalue = (int)float.Parse(DB.CalculatLimit(CreditMoney));

        }
        return maxvalue.ToString();
    }

    /// <summary>
    /// The Refresh_ methods below are thin wrappers that request one key through Get_KeyValue.
    /// </summary>
    public void Refresh_LoanSum()
    {
        Get_KeyValue("Get_Loan", "LoanSum");
    }

    public void Refresh_Noderight()
    {
        Get_KeyValue("Get_Noderight", "Noderight");
    }

    public void Refresh_Device1quantity()
    {
        Get_KeyValue("Get_Device1quantity", "Device1quantity");
    }

    public void Refresh_Device2quantity()
    {
        Get_KeyValue("Get_Device2quantity", "Device2quantity");
    }

    public void Refresh_Device3quantity()
    {
        Get_KeyValue("Get_Device3quantity", "Device3quantity");
    }

    public void Refresh_CompetitivePower()
    {

        Get_KeyValue("Get_Competitive", "Competitive");
    }


    /// <summary>
    /// Only logs; it sends no request.
    /// </summary>
    public void Refresh_LessonName()
    {
        print("刷新lessonname");
    }

    public void Get_KeyValue(string Method, string KeyCode)
    {

        // This is a generic single-key read: the key code is sent as "key" and also passed to
        // AjaxGetData3, whose reply goes to Parse_keyvalue.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.form_parameters.Add("key", KeyCode);
        WebPage.AjaxGetData3(Method, KeyCode, WebPage.form_parameters, Parse_keyvalue);
    }

    //获得岛屿的单个字段的汇总值
    public void Get_IslandValue(string Method, string KeyCode, string uid)
    {

        // Same as Get_KeyValue, except the "key" field carries the given uid while KeyCode only
        // labels the reply.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.form_parameters.Add("key", uid);
        WebPage.AjaxGetData3(Method, KeyCode, WebPage.form_parameters, Parse_keyvalue);
    }



    //获得下一个题
    public void Get_NextValue(string method, string keycode, string keyvalue, string index)
    {

        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        // The index field tells the server which question position to return for the given key.
        WebPage.form_parameters.Add("index", index);
        WebPage.form_parameters.Add("key", keyvalue);
        WebPage.AjaxGetData3(method, keycode, WebPage.form_parameters, Parse_keyvalue);
    }

    //获得选项的单个字段的值，可能为一个列表
    public void Get_QuestionValue(string method, string keycode, string questionuid)
    {

        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.form_parameters.Add("key", questionuid); //第一次是问题ID
        WebPage.AjaxGetData3(method, keycode, WebPage.form_parameters, Parse_keyvalue);
    }

    //刷新选项的值：
    public void Set_QuestionValue(string Method, string KeyCode, string questionuid, string KeyValue)
    {

        // Writes an answer: "key" is the question uid and "value" is the selected option. The
        // session's paper and exam uids are attached.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.form_parameters.Add("key", questionuid); //第一次是问题ID
        WebPage.form_parameters.Add("value", KeyValue); //如果是列表，只要更新一个值，并记录到表里就可以了。
        WebPage.form_parameters.Add("paperuid", DB.Get_Session("paperuid")); //更新考试的试卷UID
        WebPage.form_parameters.Add("examuid", DB.Get_Session("examuid")); //更新考试的UID
        WebPage.AjaxGetData3(Method, KeyCode, WebPage.form_parameters, Parse_keyvalue);
    }

    public void Set_KeyValue(string Method, string KeyCode, string KeyValue)
    {

        // The server write comes first, with its reply going to Refresh_keyvalue. After that the
        // value is stored locally and logged.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());        //获得token字段
        WebPage.form_parameters.Add("key", KeyCode);
        WebPage.form_parameters.Add("value", KeyValue);
        WebPage.AjaxSetData(Method, KeyCode, WebPage.form_parameters, Refresh_keyvalue);
        // The local copy is updated right away, before Refresh_keyvalue has handled the server's
        // reply.
        DB.Set_data(KeyCode, KeyValue);
        // Set_DecLog rebuilds form_parameters from scratch after the AjaxSetData call.
        Set_DecLog(KeyCode, KeyValue);//联机考核时，提交决策日志
    }


    public void Set_DecLog(string Decname, string value)
    {

        // Same fields as the write, sent to a separate log endpoint.
        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("key", Decname);
        WebPage.form_parameters.Add("value", value);
        WebPage.form_parameters.Add("token", DB.GateToken());

        // AjaxExecData takes no callback, so no reply is handled here.
        WebPage.AjaxExecData("Set_DecLog", WebPage.form_parameters);
    }


    /* 以下为销售部独有的操作内容  */
    public void Set_Sales(string method, string key, string productuid, string orderquty, string deliveryquty, string price, string currency, string accept)
    {

        print("click get " + DateTime.Now.ToLongTimeString());
        print("销售金额上缴公司财务：" + DecName + ":数量=" + orderquty);
        string value; //新的方法--通过添加数据到value里面来搞

        // Commas are removed from every field, so the server can split value on commas into
        // exactly five parts. For example, "1,000", "950", "12.5", "1" and "0" become
        // "1000,950,12.5,1,0".
        value = orderquty.Replace(",", "") + "," + deliveryquty.Replace(",", "") + "," + price.Replace(",", "") + "," + currency.Replace(",", "") + "," + accept.Replace(",", "");


        WebPage.form_parameters.Clear();
        WebPage.form_parameters.Add("gameuid", DB.gameuid());
        WebPage.form_parameters.Add("useruid", DB.useruid());
        WebPage.form_parameters.Add("iyear", DB.GateYear());
        WebPage.form_parameters.Add("token", DB.GateToken());
        WebPage.form_parameters.Add("key", key);
        WebPage.form_parameters.Add("value", value); //value里面包括了数量和价格
        // The method parameter is not used: the endpoint is chosen from the key. A key other than
        // Sales1 to Sales3 sends no write but is still logged below.
        if (key == "Sales1")
        {
            WebPage.AjaxSetData("Set_Sales1", key, WebPage.form_parameters, Refresh_keyvalue);

        }
        else if (key == "Sales2")
        {
            WebPage.AjaxSetData("Set_Sales2", key, WebPage.form_parameters, Refresh_keyvalue);

        }
        else if (key == "Sales3")
        {
            WebPage.AjaxSetData("Set_Sales3", key, WebPage.form_parameters, Refresh_keyvalue);

        }

        Set_DecLog(key, value);//联机考核时，提交决策日志


    }




    //-----接口数据数据处理
    public void Refresh_keyvalue(string Method, string KeyCode, string resultdata)
    {

        // This is the callback for AjaxSetData. resultdata is expected to be JSON with a "code"
        // field, and "message" is read when code is not "0".
        print("method=" + Method + "|keycode=" + KeyCode);
        string lastdecname_data = DB.Get_Session("lastdecname");
        Debug.Log(Method + "-->data:=" + resultdata);
        string userinfos = "";
        JsonData jsonObj_data = JsonMapper.ToObject(resultdata);
        // Any non-zero code is logged and stops here, so no refresh happens after a failed write.
        if (jsonObj_data["code"].ToString() != "0")
        {
            print(Method + ":" + jsonObj_data["message"].ToString());
        }
        else
        {
            string json_data = jsonObj_data["data"].ToString();
            // Re-reads the key just written by changing the method prefix. For example,
            // "Set_Price1" becomes "Get_Price1". The branches below add the dependent refreshes.
            Get_KeyValue(Method.Replace("Set_", "Get_"), KeyCode);
            if (Method == "Set_PurchaseRaw1")
            {
                print("debug purchaseraw1 ");
                Get_PurchaseRaw1();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_PurchaseRaw2")
            {
                print("debug purchaseraw2 ");
                Get_PurchaseRaw2();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_RentPlant")
            {

                Get_RentPlant();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_PurchasePlant")
            {

                Get_PurchasePlant();
                Get_Balance();
                Get_GLBalance();

            }

            else if (Method == "Set_RentDevice1")
            {

                print("设置Set_RentDevice1完成，现在改做查询Get_RentDevice1");
                Get_RentDevice1();
                Get_SpaceNet();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_RentDevice2")
            {
                Get_RentDevice2();

                // For device 2 and 3 rentals, space and balances are refreshed only when the
                // session's last decision name matches this rental, compared case-insensitively.
                // Device 1 rentals always refresh them.
                if (lastdecname_data.ToLower().Equals(("RentDevice2".ToLower())))
                {
                    Get_SpaceNet();
                    Get_Balance();
                    Get_GLBalance();
                }

            }
            else if (Method == "Set_RentDevice3")
            {
                Get_RentDevice3();
                if (lastdecname_data.ToLower().Equals(("RentDevice3".ToLower())))
                {
                    print("重新刷新设备租赁3！");
                    Get_SpaceNet();
                    Get_Balance();
                    Get_GLBalance();
                }

            }
            else if (Method == "Set_PurchaseDevice1")
            {

                Get_PurchaseDevice1();
                Get_SpaceNet();
                Get_Balance();
                Get_GLBalance();


            }
            else if (Method == "Set_PurchaseDevice2")
            {

                Get_PurchaseDevice2();
                Get_SpaceNet();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_PurchaseDevice3")
            {

                Get_PurchaseDevice3();
                Get_SpaceNet();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Make1")
            {

                // A production change affects raw stock and that line's device capacity rather
                // than cash balances.
                Get_Make1();

                Get_Raw();
                Get_DeviceCapacity1();
            }
            else if (Method == "Set_Make2")
            {

                Get_Make2();

                Get_Raw();
                Get_DeviceCapacity2();
            }
            else if (Method == "Set_Make3")
            {

                Get_Make3();

                Get_Raw();
                Get_DeviceCapacity3();
            }
            else if (Method == "Set_Shop1")
            {

                Get_Shop1();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Shop2")
            {

                Get_Shop2();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Shop3")
            {

                Get_Shop3();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Price1")
            {
                // Price and salary changes refresh only their own value.
                Get_Price1();
            }
            else if (Method == "Set_Price2")
            {
                Get_Price2();
            }
            else if (Method == "Set_Price3")
            {
                Get_Price3();
            }

            else if (Method == "Set_Research1")
            {

                Get_Research1();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Research2")
            {

                Get_Research2();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Research3")
            {

                Get_Research3();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Performance")
            {
                Get_Performance();
                Get_Balance();
                Get_GLBalance();
            }
            else if (Method == "Set_Salary")
            {
                Get_Salary();

            }
            else if (Method == "Set_Sales")
            {
                // A combined Set_Sales reply is routed by KeyCode to the matching product's
                // refresh.
                if (KeyCode == "Sales1")
                {
                    Get_Sales1();
                    Get_Balance();
                    Get_GLBalance();
                }
                else if (KeyCode == "Sales2")
                {
                    Get_Sales2();
                    Get_Balance();
                    Get_GLBalance();
                }
                else if (KeyCode == "Sales3")
                {
                    Get_Sales3();
                    Get_Balance();
                    Get_GLBalance();
                }
            }
            else if (Method == "Set_Sales1")
            {
                Get_Sales1();
                Get_Balance();
                Get_GLBalance();
            }
            else if (Method == "Set_Sales2")
            {
                Get_Sales2();
                Get_Balance();
                Get_GLBalance();
            }
            else if (Method == "Set_Sales3")
            {
                Get_Sales3();
                Get_Balance();
                Get_GLBalance();
            }
            else if (Method == "Set_Survey1")
            {

                Get_Survey1();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Survey2")
            {

                Get_Survey2();
                Get_Balance();
                Get_GLBalance();

            }
            else if (Method == "Set_Loan1")
            {

                // Loan changes refresh the remaining credit and the general ledger, but not
                // Get_Balance.
                Get_Loan1();
                Get_Credit();
                Get_GLBalance();
            }
            else if (Method == "Set_Loan2")
            {

                Get_Loan2();
                Get_Credit();
                Get_GLBalance();
            }
            else if (Method == "Set_Loan3")
            {

                Get_Loan3();
                Get_Credit();
                Get_GLBalance();
            }
        }
    }


    //解析余额
    public void Parse_GLBlance(string v)
    {
        // Expects text like "1002":"500","1122":"300". Input with no comma after the first
        // character, such as a single entry, is ignored entirely.
        if (v.Trim().Length > 0)
            if (v.IndexOf(",") > 0)
            {
                string[] vs = v.Split(',');
                for (int i = 0; i < vs.Length; i++)
                {
                    // Each entry must contain a colon, or indexing [1] throws. Only the text
                    // between the first and second colon is kept as the value.
                    string newkey = vs[i].Split(':')[0];
                    string newvalue = vs[i].Split(':')[1];
                    newkey = newkey.Trim().Replace("\"", "");
                    newvalue = newvalue.Trim().Replace("\"", "");
                    DB.Set_CodeBalance(newkey, newvalue);
                    // Account "1002" feeds both Funds and Bankroll. They receive the value before
                    // the empty-to-"0" normalization below.
                    if (newkey == "1002")
                    {
                        Funds = newvalue;  
                        Bankroll = newvalue;
                    }
                    // Empty values become "0" so float.Parse cannot fail on them.
                    if (newvalue.Length == 0) { newvalue = "0"; }
                    if (newvalue.Equals("")) { newvalue = "0"; }
                    // A "1002" balance of zero or less sets DB.bLost, and a positive one clears
                    // it. For example, "-50" sets it to true.
                    if (newkey.Equals("1002") && float.Parse(newvalue) <= 0)
                    {
                        DB.bLost = true;
                    }
                    else if (newkey.Equals("1002"))
                    {
                        DB.bLost = false;
                    }
                }
                // Funds is set to "0" and then back to the value it held after the loop, so it
                // ends unchanged.
                string bankroll_tmp = Funds;
                Funds = "0";
                Funds = bankroll_tmp;
            }
    }

    //原料库存数据的解析
    public void Parse_Resources(string v)
    {
        print("解析数据，跟踪  Parse_Resources：" + v);

        // Quotes are removed only for this emptiness test. The keys and values below keep any
        // quotes and spaces they arrive with.
        if (v.Replace("\"", "").Trim().Trim().Length > 0)
        {
            if (v.IndexOf(",") > 0)
            {
                string[] vs = v.Split(',');
                for (int i = 0; i < vs.Length; i++)
                {
                    // Each "key:value" pair is saved as a resource balance. An entry without a
                    // colon throws on [1].
                    string key = vs[i].Split(':')[0];
                    string value = vs[i].Split(':')[1];
                    //向本地存储器里面存储单个年度的期初值和期末余额  
                    DB.Set_ResourceBalance(key, value);
                    print("原材料" + key + "更新库存量:" + value);
                    // Raw material "I01" is mirrored into three session keys and into Raw, which
                    // GetMaxValue_RawCost reads. The match needs the bare key, with no quotes.
                    if (key.Equals("I01"))
                    {
                        DB.Set_Session("RawBalance", value);
                        DB.Set_Session("Raw", value);
                        DB.Set_Session("Raw1", value);
                        Raw = value;
                    }
                }
            }
            else
            {//第一行数据
                // A single entry with no comma takes this branch, and it is handled only if it
                // contains a colon after its first character.
                if (v.IndexOf(":") > 0)
                {
                    string key = v.Split(':')[0];
                    string value = v.Split(':')[1];

                    DB.Set_ResourceBalance(key, value);
                    print("原材料 " + key + "更新库存量:" + value);

                    if (key.Equals("I01"))
                    {
                        DB.Set_Session("RawBalance", value);
                        DB.Set_Session("Raw", value);
                        DB.Set_Session("Raw1", value);
                        Raw = value;
                    }
                }
            }

        }

    }

    //解析竞争力
    public void Parse_Competitive(string resultdata)
    {
        // The "data" node is serialized and its quotes are stripped. For example, a string data of
        // "85" ends up as 85.
        Competitive = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Competitive", Competitive);
    }

    //解析商誉
    public void Parse_Goodwill(string resultdata)
    {
        // Uses the same extraction as Parse_Competitive, storing the goodwill figure in the field
        // and in the session.
        Goodwill = JsonMapper.ToObject(resultdata)["data"].ToJson().Replace("\"", "").Replace("\"", "");
        DB.Set_Session("Goodwill", Goodwill);
    }
}
