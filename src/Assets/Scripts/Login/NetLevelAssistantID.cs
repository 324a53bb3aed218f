//等级辅助消息号(主消息号 NetVIPAssistantID.MDM_GR_LEVEL)
public static class NetLevelAssistantID
{
    public const int ASS_LEVELLIST_REQ = 1;             // 请求等级列表(回复 2/3/5，取 ASS_LEVEL_REQ = 1)
}
