/// <summary>
/// 所有游戏管理类的基类：在房间中收发游戏消息，接收房间用户的变化
/// </summary>
public class GameBase : CommonBase
{
    /// <summary>
    /// 自己的金币等信息有变化
    /// </summary>
    public virtual void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
    }
}
