/// <summary>
/// 房间登录成功(MDM_GR_LOGON / ASS_GR_LOGON_SUCCESS)：房间规则和自己的用户资料
/// </summary>
public struct MSG_GR_R_LogonResult
{
    /// <summary>
    /// DataParse maps these fields to bytes in declaration order with no padding, so reordering
    /// them changes the message format.
    /// </summary>
    public int dwGamePower;
    public int dwMasterPower;
    public int dwRoomRule;
    public int uLessPoint;
    public UserInfoStruct pUserInfoStruct;
    public int nVirtualUser;
    public int nPresentCoinNum;
    public uint uTaskAwardType;
    public uint uTaskAwardUnit;
}
