//大厅列表主消息号
public static class NetUnityLogonMainID
{
    /// <summary>
    /// Sent with assistant ID 3 to request one game's room list.
    /// </summary>
    public const int MDM_GP_LIST = 101;                 // 游戏列表
}
