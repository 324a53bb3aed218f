/*
 * Pack = 1 keeps the five ints in declared order, 20 bytes in all with no padding.
 */
using System.Runtime.InteropServices;

namespace Game_12200100
{
    /// <summary>
    /// 下注(ASS_PLAYER_NOTE)：客户端发区域、筹码序号和 1(下注)或 -1(退注)；服务器回同一结构，NoteMoney 为增减的金额
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoteMoneyData
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
        public int State;
    }
}
