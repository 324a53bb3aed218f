/// <summary>
/// 游戏房间信息(Z 服务器 101/3 MSG_GP_SR_GetRoomStruct 之后的数组)
/// </summary>
public struct ComRoomInfo
{
    public uint uComType;               // 游戏类型
    public uint uKindID;                // 游戏类型 ID
    public uint uNameID;                // 游戏名称 ID(游戏 ID)
    public uint uRoomID;                // 房间 ID
    public uint uPeopleCount;           // 在线人数
    public uint uDeskPeople;            // 每桌人数
    public uint uDeskCount;             // 桌子数目
    public uint uServicePort;           // 房间服务端口
    [MyTypeAttribute(25)]
    public byte[] szServiceIP;          // 服务器 IP
    [MyTypeAttribute(61)]
    public byte[] szGameRoomName;       // 房间名称
    public uint uVirtualUser;           // 虚拟人数
    public uint uVirtualGameTime;
    public uint uVer;                   // 版本
    public int dwRoomRule;              // 房间规则
    public byte bVIPRoom;               // 是否 VIP 房间 1 是
    public int iLessPoint;
    public int iBasePoint;
    public int iLessMoney2Enter;        // 进入房间最少游戏币
    public int iMaxMoney2Enter;         // 进入房间最多游戏币
    public uint uBattleRoomID;
    public uint uBattleIndex;
    public int iMatchID;
    public int iMatchTpye;
    public int iContestType;
    public int iContesPropID;
    public int iContesPropCount;
    public int iContesMoney;
    public int iContestID;
    public int iContestMaxPeople;
    public int iContestStatus;
    [MyTypeAttribute(10)]
    public uint[] szProxySrvIP;         // 代理服务器 IPv4(小端，首字节在低位；0 为空)
    public int iRoomLevel;              // 房间等级(场次)
};
