namespace Game_11000800
{
    /// <summary>
    /// 游戏消息的主 ID：游戏通知(MDM_GM_GAME_NOTIFY)
    /// </summary>
    public enum C_ASSID_GAME
    {
        ASS_XIAZHU = 180,
    }
}
