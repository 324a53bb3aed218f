namespace enUMG2
{
    /// <summary>
    /// 12201100 的游戏框架消息：游戏状态(进入时)和状态切换
    /// </summary>
    public enum ASS_GM_MSG
    {
        ASS_GM_GAME_STATION = 2,
        ASS_GAMESTATE_UPDATE = 53,
    }

    /// <summary>
    /// 12201100 服务器对下注、续押、取消下注、彩金选择的回复
    /// </summary>
    public enum _EnumTypeGB
    {
        ASS_PLAYER_NOTE = 56,
        ASS_PLAYER_CONTINUE_NOTE = 57,
        ASS_PLAYER_CANCEL_NOTE = 59,
        ASS_SECOND_PRIZE = 62,
    }

    /// <summary>
    /// 所有人的下注(UserBetInfo 加 UserBetIterm 列表)
    /// </summary>
    public enum GB_MAIN_CODE
    {
        ASS_GAME_INFO = 61,
    }
}
