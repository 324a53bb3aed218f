namespace Game_40000104
{
    /// <summary>
    /// 游戏消息的主 ID
    /// </summary>
    public enum MsgMainId
    {
        MSG_MAIN_GAME = 150,        //游戏框架
        MSG_MAIN_BUYU = 180,        //捕鱼的游戏消息
    }
}
