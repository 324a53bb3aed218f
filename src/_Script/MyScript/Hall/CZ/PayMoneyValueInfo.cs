/*
 * Sorts price tiers by price, and by ID when prices tie, through the non-generic IComparable.
 */
using System;

/// <summary>
/// 苹果支付面额(ApplePay_Money 返回的一项)，按价格升序排列
/// </summary>
public class PayMoneyValueInfo : IComparable
{
    public int ID;                      // 面额 ID
    public int Wallet;                  // 得到的钱(x100 游戏币)
    public int MoneyValue;              // 价格(元)
    public string ProductID;            // 苹果商品 ID
    public string ProductName;          // 商品名称

    public int CompareTo(object obj)
    {
        PayMoneyValueInfo other = obj as PayMoneyValueInfo;
        if (other == null)
        {
            // A null argument, or one of another type, sorts before this instance.
            return 1;
        }
        int result = MoneyValue.CompareTo(other.MoneyValue);
        // For example, equal prices with this ID 3 and the other ID 1 give a positive result, so
        // ID 1 comes first.
        return result != 0 ? result : ID.CompareTo(other.ID);
    }
}
