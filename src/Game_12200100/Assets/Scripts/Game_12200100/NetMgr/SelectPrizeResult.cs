/*
 * Pack = 1 makes this a two-byte payload: the seat, then the choice index.
 */
using System.Runtime.InteropServices;

namespace Game_12200100
{
    /// <summary>
    /// 彩金选奖(ASS_SECOND_PRIZE)：选的第几个奖
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResult
    {
        public byte nDeskStation;
        public byte mIndex;
    }
}
