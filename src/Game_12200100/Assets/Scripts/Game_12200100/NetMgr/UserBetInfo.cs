using System.Runtime.InteropServices;

namespace Game_12200100
{
    /// <summary>
    /// 所有人的下注(ASS_SEND_ALL_NOTEINFO)的头：后面跟 nCount 个 UserBetIterm
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBetInfo
    {
        public int nCount;
    }
}
