/// <summary>
/// 充值面额(Pay_Money 返回的一项)
/// </summary>
public class PayItem
{
    public int ID;                      // 面额 ID
    public int Value;                   // 价格(元)
    public int Wallet;                  // 得到的钱(x100 游戏币)
}
