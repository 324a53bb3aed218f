namespace Game_11000800
{
    /// <summary>
    /// 游戏消息的辅助 ID(主 ID 为 C_ASSID_GAME.ASS_XIAZHU)，与 Data.cs 的 ASS_GAME_MSG_TYPE 同值
    /// </summary>
    public enum EnumGameCmd
    {
        ASS_GAME_STATION = 2,               //游戏场景(进入时的游戏状态)
        ASS_GAME_UPDATE = 53,               //游戏状态改变：下注、开奖、结算
        ASS_GAME_XIAZHU = 56,               //下注
        ASS_GAME_CONTINUE_XIAZHU = 58,      //重复上局下注
        ASS_GAME_CANCEL_XIAZHU = 59,        //取消下注
        ASS_GAME_SUPERCTRL = 60,            //超级控制(Suppertag)
        ASS_GAME_USER_INFO = 61,            //用户下注信息
        ASS_GAME_SEND = 75,                 //同桌玩家的下注(UserNoteInfotag + UserNoteInfo[])
        ASS_GAME_SHANGZHUANG = 76,          //上庄
        ASS_GAME_CANCEL_SHANGZHUANG = 77,   //取消上庄
    }
}
