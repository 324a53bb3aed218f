//聊天消息(消息头同 MSG_GR_RS_NormalTalk2，后跟聊天内容)
public struct MSG_GR_RS_NormalTalk
{
    public int crColor;                 // 字体颜色
    public short iLength;               // 内容长度
    public int dwSendID;                // 发送者 ID
    public int dwTargetID;              // 目标 ID
    public int nDefaultIndex;           // 默认聊天语句序号
    [MyTypeAttribute(501)]
    public byte[] szMessage;            // 聊天内容
};
