using System;
using UnityEngine;

/// <summary>
/// 订单钱袋（标书）组件：挂在 Province.playerprefab 上，实例化到超市摊位时记录这笔订单。
/// Province 按 Starttime 清理超时的钱袋，按 Guid 从 BidsList2 中删除已接的订单。
/// </summary>
public class Bid : MonoBehaviour
{
    public int Quantity;            //订单数量
    public string Guid;             //订单uid（biduid）
    /// <summary>
    /// Province removes the bag once this time is shuaxinpinlv seconds old.
    /// </summary>
    public DateTime Starttime;      //放到摊位上的时间
    public string Questionuid;      //答题抢单的题目uid
}
