namespace Game_11000800
{
    /// <summary>
    /// 游戏框架消息：坐下后请求游戏信息的主 ID(MDM_GM_GAME_FRAME，辅助 ID 1)
    /// </summary>
    public static class MSG_GameData
    {
        public enum MSG_GR_S_GameData
        {
            ConfigInfo = 150,
        }
    }
}
