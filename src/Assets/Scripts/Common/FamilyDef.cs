/// <summary>
/// Family-module payloads: init data with a gateway IP text and port, a show flag and screen
/// position for the family hall, a join-status byte, and login and quit requests that carry only a
/// source ID.
/// </summary>
public struct SFAMILY_IPC_INIT_DATA
{
    public uint uiUserID;	// 用户
    public int iVipLevel;	//VIP等级
    [MyTypeAttribute(122)]
    public byte[] szNickName;	// 昵称
    [MyTypeAttribute(20)]
    public byte[] szFriendGwIPAddr;	// IP
    public int iFriendGwPort;	// 端口
};

public struct SFAMILY_IPC_SHOW_FG_MAIN
{
    public byte btShow;//是否显示家族大厅0:不显示，1显示；
    public int iShowPosX; //家族大厅位置；
    public int iShowPosY; //家族大厅位置；
};

public struct SFAMILY_IPC_NOTIFY_JOIN_STATUS
{
    public byte btJoinStatus;//加入状态；
};

public struct MSG_C_LOGIN_FAMILY_SVR_REQ
{
    public int iSourceID;
};

public struct MSG_C_QUTI_FAMILY_SVR_REQ
{
    public int iSourceID;
};
