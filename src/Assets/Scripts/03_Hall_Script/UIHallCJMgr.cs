/// <summary>
/// 大厅抽奖(转盘)：登录后向 Z 服务器请求转盘配置
/// </summary>
public class UIHallCJMgr
{
    /// <summary>
    /// Created eagerly when the class is first used, and never replaced.
    /// </summary>
    private static readonly UIHallCJMgr instance = new UIHallCJMgr();

    public static UIHallCJMgr Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// 请求转盘配置：MDM_GR_ACTIVE 活动消息，辅助 ID 客户端中没有给出，取 1
    /// </summary>
    public void ResquestCJConfig()
    {
        MSG_C_DW_ROULETTE_GETINFO msg = new MSG_C_DW_ROULETTE_GETINFO();
        msg.iUsreID = CommonBase._MyUserInfo.uiUserID;
        // Sent on the Z server socket with main type MDM_GR_ACTIVE and sub id 1; iUsreID carries
        // the local user id.
        NetZServer.Instance.ZServerSocket.SendData<MSG_C_DW_ROULETTE_GETINFO>(msg, (int)MAIN_MSG_TYPE.MDM_GR_ACTIVE, 1);
    }
}
