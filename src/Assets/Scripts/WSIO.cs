using System.Collections.Generic;

/// <summary>
/// WebService 刷新请求（WSR = WebService Request）：
/// 通过 Web.GetWebData 向 ASMX 服务查询，返回结果由 Web.AfterQuery_new 按方法名存入 session。
/// 每次请求用自己的参数表，不动共用的 Web.form_parameters（调用方常在其后继续填它）。
/// </summary>
public static class WSIO
{
    /// <summary>
    /// 年度决策值：After_Get_DecValues 写入 Sales1-3、Shop、Make、Price、Research、设备、4P、
    /// Opportunity1、upt1、maxsales1、bidlistcount、userlevel、income，并完成 ControlGroup 的刷新
    /// </summary>
    public static void WSR_DecValues()
    {
        Web.GetWebData("Get_DecValues", Parameters());
    }

    /// <summary>
    /// 订单（标书）清单：存入 session BidsList2（Province、Dept4P 读取），
    /// 与 Province.Get_Fastbidlist 一样取产品1的清单
    /// </summary>
    public static void WSR_BidsList12()
    {
        Dictionary<string, string> p = Parameters();
        p.Add("productuid", DB.product1uid());
        Web.GetWebData("Get_BidsList2", p);
    }

    /// <summary>
    /// 竞争力：存入 session ResourceCompetitivePower
    /// </summary>
    public static void WSR_CompetitivePower()
    {
        Web.GetWebData("Get_CompetitivePower", Parameters());
    }

    /// <summary>
    /// 产品1竞争力：存入 session ResourceCompetitivePower1
    /// </summary>
    public static void WSR_CompetitivePower1()
    {
        Web.GetWebData("Get_CompetitivePower1", Parameters());
    }

    /// <summary>
    /// 产品2竞争力：存入 session ResourceCompetitivePower2
    /// </summary>
    public static void WSR_CompetitivePower2()
    {
        Web.GetWebData("Get_CompetitivePower2", Parameters());
    }

    /// <summary>
    /// 产品3竞争力：存入 session ResourceCompetitivePower3
    /// </summary>
    public static void WSR_CompetitivePower3()
    {
        Web.GetWebData("Get_CompetitivePower3", Parameters());
    }

    /// <summary>
    /// 商誉：Web.AfterQuery_new 的通用 Get_ 分支存入 session GOODWILL（session 键不分大小写，即 GoodWill）
    /// </summary>
    public static void WSR_GoodWill()
    {
        Web.GetWebData("Get_GoodWill", Parameters());
    }

    //当前游戏、用户、年度
    private static Dictionary<string, string> Parameters()
    {
        Dictionary<string, string> p = new Dictionary<string, string>();
        p.Add("gameuid", DB.gameuid());
        p.Add("useruid", DB.useruid());
        p.Add("iyear", DB.GateYear());
        return p;
    }
}
