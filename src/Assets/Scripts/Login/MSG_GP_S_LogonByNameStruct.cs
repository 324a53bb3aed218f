//用户名登录 Z 服务器，100/1
public struct MSG_GP_S_LogonByNameStruct
{
    public uint uRoomVer;               // 大厅版本
    [MyTypeAttribute(61)]
    public byte[] szName;               // 登录名
    [MyTypeAttribute(128)]
    public byte[] TML_SN;               // 数字签名(设备标识_平台名)
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;            // 登录密码 MD5
    [MyTypeAttribute(64)]
    public byte[] szMathineCode;        // 本机机器码
    public int gsqPs;                   // 区域 ID(混服)，-1 不分区
};
