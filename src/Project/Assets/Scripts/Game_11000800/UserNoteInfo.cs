/*
 * A player's ID, seat and bets, one amount per area.
 */
namespace Game_11000800
{
    /// <summary>
    /// 一个玩家在 12 个区域的下注
    /// </summary>
    public struct UserNoteInfo
    {
        public int mUserID;
        public int mDeskStation;
        [MyType(12)]
        public int[] mNote;
    }
}
