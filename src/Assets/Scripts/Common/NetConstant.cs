//游戏断线信息消息号
public static class NetConstant
{
    public const int MDM_GolluCut = 16777266;           // 游戏异常断线信息 (MDM_GP_GAME_NET_CUT_INFO)
    public const int ASS_Gollu_CutInfo = 1;             // 请求断线信息(回复也在辅助号 1)
}
