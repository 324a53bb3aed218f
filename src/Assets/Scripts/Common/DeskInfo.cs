/// <summary>
/// 房间里一张桌子(NetWServer.DicDeskList 的值)
/// </summary>
public class DeskInfo
{
    public SUserBaseInfo[] DeskUsers;   // 按座位号，null 为空位
}
