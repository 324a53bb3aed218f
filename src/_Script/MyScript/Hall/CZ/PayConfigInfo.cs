/*
 * Keeps payment state in static fields that every caller shares for the whole run, so values stay
 * until code overwrites them.
 */
using System.Collections.Generic;

/// <summary>
/// 充值的当前选择和面额缓存
/// </summary>
public static class PayConfigInfo
{
    public static PAYBYWAY SelectPayWay;                                // 当前选择的支付方式
    /// <summary>
    /// Starts empty, before any order is placed.
    /// </summary>
    public static string Current_orderId = string.Empty;                // 当前订单号(查询是否支付完成)
    public static bool isChange2Pay = false;                            // 是否已跳去支付(回到游戏时查询订单)
    /// <summary>
    /// The lists start empty rather than null, so code can read them before any amounts are loaded.
    /// </summary>
    public static List<PayItem> PayItemListByAlipay = new List<PayItem>();          // 支付宝面额
    public static List<PayItem> PayItemListByWX = new List<PayItem>();              // 微信面额
    public static List<PayItem> PayItemListByBankUnion = new List<PayItem>();       // 银联面额
    public static List<PayMoneyValueInfo> PayMoneyValueInfoList = new List<PayMoneyValueInfo>();   // 苹果支付面额
}
