/// <summary>
/// 注册游戏框架消息的解析
/// </summary>
public class GameBaseMgr
{
    /// <summary>
    /// Created on the first read of Instance and returned on every later read.
    /// </summary>
    private static GameBaseMgr instance;

    public static GameBaseMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameBaseMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// The body is empty, so a call registers nothing.
    /// </summary>
    public void RegParseFun()
    {
    }
}
