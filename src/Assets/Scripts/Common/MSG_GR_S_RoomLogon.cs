/// <summary>
/// 登录房间(MDM_GR_LOGON / ASS_GR_LOGON_BY_ID)
/// </summary>
public struct MSG_GR_S_RoomLogon
{
    public uint uNameID;                // 游戏 ID
    public int dwUserID;                // 用户 ID
    public uint uRoomVer;               // 大厅版本
    public uint uGameVer;               // 游戏版本
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;            // 登录密码 MD5

    public MSG_GR_S_RoomLogon(int a)
    {
        uNameID = 0;
        dwUserID = 0;
        uRoomVer = 0;
        uGameVer = 0;
        szMD5Pass = new byte[50];
    }
}
