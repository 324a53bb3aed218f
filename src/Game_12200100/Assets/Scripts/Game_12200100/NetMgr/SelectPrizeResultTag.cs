/*
 * Pack = 1 puts winLoseMoney at offset 1, right after the seat byte, with no padding.
 */
using System.Runtime.InteropServices;

namespace Game_12200100
{
    /// <summary>
    /// 彩金选奖的结果：赢的钱和每个奖的倍率
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResultTag
    {
        public byte nDeskStation;
        public int winLoseMoney;
        [MyType(12)]
        public int[] nBase;
    }
}
