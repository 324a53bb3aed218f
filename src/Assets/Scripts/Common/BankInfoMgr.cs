/// <summary>
/// 注册游戏框架消息的解析
/// </summary>
public class BankInfoMgr
{
    /// <summary>
    /// Created by the Instance getter on the first read, then returned unchanged on every later
    /// read.
    /// </summary>
    private static BankInfoMgr instance;

    public static BankInfoMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BankInfoMgr();
            }
            return instance;
        }
    }

    public void RegParseFun()
    {
    }
}
