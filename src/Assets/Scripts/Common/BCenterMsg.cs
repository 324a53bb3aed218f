//B 服务器 102/0 返回的中心服务器信息：Z 服务器和家族(F)服务器地址
public struct BCenterMsg
{
    public int m_is_haveZhuanZhang;             // 是否有转账
    [MyTypeAttribute(20)]
    public byte[] m_strGameSerialNO;            // 游戏序列号
    [MyTypeAttribute(50)]
    public byte[] m_strMainserverIPAddr;        // Z 服务器 IP 或域名
    public int m_iMainserverPort;               // Z 服务器端口
    [MyTypeAttribute(50)]
    public byte[] m_strMainserverIPAddrCnc;     // Z 服务器 IP(网通)
    public int m_iMainserverPortCnc;            // Z 服务器端口(网通)
    [MyTypeAttribute(50)]
    public byte[] m_strFriendGwIPAddr;          // 家族服务器 IP
    public int m_iFriendGwPort;                 // 家族服务器端口
};
