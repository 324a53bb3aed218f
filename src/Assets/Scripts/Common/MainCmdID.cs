//道具消息的主消息号和辅助消息号(购买道具 140/3，回复也是 140/3)
public enum MainCmdID
{
    ZPS_PROP = 140,                     // 道具相关 (MDM_GP_PROP)
}

public enum ChildCmdID
{
    ASS_PROP_BUY = 3,                   // 购买道具
}
