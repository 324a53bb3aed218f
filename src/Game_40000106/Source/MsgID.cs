namespace Game_40000106
{
    /// <summary>
    /// 游戏消息的主ID
    /// </summary>
    public enum MsgID
    {
        enMsgID_GameServer = 180,
    }
}
