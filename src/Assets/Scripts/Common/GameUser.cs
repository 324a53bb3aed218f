/// <summary>
/// 游戏内玩家列表的一项(UserInfoMgr.UserList)
/// </summary>
public class GameUser
{
    public uint uiUserID;               // 用户 ID
    public string szNickName;           // 昵称
    public byte bBoy;                   // 性别 1 男
    public int iDeskNO;                 // 桌子号 255 未坐下
    public int iDeskStation;            // 座位号 255 未坐下
}
