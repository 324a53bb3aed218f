using System.Net;

/// <summary>
/// 服务器地址(B/Z/W 服务器候选列表的一项)
/// </summary>
public class ServerAddress
{
    public IPAddress ServerIPAddress;   // IP
    public int ServerPort;              // 端口
}
