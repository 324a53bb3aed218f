/// <summary>
/// 注册游戏框架消息的解析
/// </summary>
public class GameFrameMgr
{
    /// <summary>
    /// Created by the Instance getter on the first read, then returned unchanged on every later
    /// read.
    /// </summary>
    private static GameFrameMgr instance;

    public static GameFrameMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameFrameMgr();
            }
            return instance;
        }
    }

    public void RegParseFun()
    {
    }
}
