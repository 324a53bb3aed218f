//游戏列表辅助消息号
public static class NetListAssistantID
{
    public const int ASS_GP_LIST_GET_ROOM = 3;          // 获取房间列表(回复也在 3，同 ASS_GP_LIST_ROOM = 3)
}
