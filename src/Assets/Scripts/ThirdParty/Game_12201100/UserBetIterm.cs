/*
 * Pack = 1 lays out the user ID, the seat and the 15 bet ints back to back.
 */
using System.Runtime.InteropServices;

namespace Game_12201100
{
    /// <summary>
    /// 一个玩家在 15 个区域的下注
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBetIterm
    {
        public uint mUserID;
        public int mDeskStation;
        [MyType(15)]
        public int[] mUserBet;
    }
}
