using System.Collections.Generic;

/// <summary>
/// 消息。
/// 静态部分：MessageList 是各场景当前要提醒的消息（键 -> 内容，如 "Price1"、"Bids"、"advertprompt"），
/// 场景检查它并交给 Queue 组件逐条显示；onclick 表示用户刚点了菜单，Home 据此显示对应的提醒。
/// 实例部分：Province 从 session "MessageList" 读入的服务器自定义消息（键、内容、参数）。
/// </summary>
public class Message
{
    public static Dictionary<string, string> MessageList = new Dictionary<string, string>();

    //菜单被点击后置为 true，Home 在 10 秒后复位
    public static bool onclick = false;

    public string Key;
    public string Value;
    public string Parameters;

    /// <summary>
    /// 增加消息，键已存在时更新为最新内容
    /// </summary>
    public static void Message_Add(string key, string value)
    {
        if (key == null) return;
        MessageList[key] = value;
    }

    /// <summary>
    /// 删除消息，键不存在时什么都不做
    /// </summary>
    public static void Message_Del(string key)
    {
        if (key == null) return;
        MessageList.Remove(key);
    }

    /// <summary>
    /// 取消息内容，没有时返回 ""
    /// </summary>
    public static string GetMsg(string key)
    {
        string value;
        if (key != null && MessageList.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
        return "";
    }
}
