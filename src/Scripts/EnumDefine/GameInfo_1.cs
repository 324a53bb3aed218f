/*
 * Declares a plain struct with no behaviour; callers check mReset before using the other fields.
 */
namespace Game_12101100
{
    /// <summary>
    /// 断线重连后恢复的游戏(ASS_GAMEINFO_1)，在游戏信息(ASS_GAMEINFO)之前收到：mReset 大于 0 时恢复免费游戏的次数、
    /// 赢分和自动方式(AutoMode)
    /// </summary>
    public struct GameInfo_1
    {
        public byte mReset;
        public byte mFreeGameCount;
        public int mWinMoney;
        public byte mAutoKind;
    }
}
