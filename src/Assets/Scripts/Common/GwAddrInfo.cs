//B 服务器 16777251/1 返回的 Z 服务器地址(int 个数 + GwAddrInfo[])
public struct GwAddrInfo
{
    [MyType(50)]
    public byte[] szGwIP;               // IP 或域名
    public int iPort;                   // 端口
}
