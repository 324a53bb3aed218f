//等级和 VIP 的主消息号，VIP 请求的辅助消息号
public static class NetVIPAssistantID
{
    public const int MDM_GR_LEVEL = 16777224;           // 等级
    /// <summary>
    /// The VIP main ID is one above MDM_GR_LEVEL.
    /// </summary>
    public const int MSG_VIP_MAIN_ID = 16777225;        // VIP
    /// <summary>
    /// This assistant ID belongs under MSG_VIP_MAIN_ID.
    /// </summary>
    public const int MSG_C_REFRASH_VIP_INFO = 18;       // 查询 VIP 状态(回复 19，取 ASS_REFRASH_VIP_INFO_REQ = 18)
}
