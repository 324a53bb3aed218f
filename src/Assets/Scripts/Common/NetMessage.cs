using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NetMessageHead
{
    public uint dwMessageSize;					// 消息包大小，包头 + 包体	
    public uint dwMainID;						// 主消息 ID	
    public uint dwAssistantID;					// 辅助消息 ID	
    public uint dwHandleCode;					// 约定的效验值，暂时没用	
    public uint dwClientIP;						// 连接服务器的地址
    public uint dwCheck;						// 发送包体前做效验
}
