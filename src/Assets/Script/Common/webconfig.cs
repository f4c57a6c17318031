/// <summary>
/// 服务器配置：ashx 接口的根地址。
/// 调用方拼接 webconfig.Get_ServerUrl() + "/" + Method + ".ashx..."，所以结尾不带 "/"。
/// </summary>
public static class webconfig
{
    public static string Get_ServerUrl()
    {
        //WebPage.ConnectHttpServer / GetHost 探测到的服务器地址（ConnectHttpServer 存的是 ToJson 结果，带引号）
        string url = DB.Get_SessionDefault("ServerUrl", "");
        if (url == null)
        {
            url = "";
        }
        url = url.Replace("\"", "").Replace("\\/", "/").Trim();

        string upper = url.ToUpper();
        if (url.Equals("") || url.Equals("0") || upper.Equals("NULL")
            || !(upper.StartsWith("HTTP://") || upper.StartsWith("HTTPS://")))
        {
            //没有探测结果时用默认服务器：Host.ashx 等接口都在 /Api 下
            url = DB.MakerGameUrl() + "/Api";
        }
        return url.TrimEnd('/');
    }
}
