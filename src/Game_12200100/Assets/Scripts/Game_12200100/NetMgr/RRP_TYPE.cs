/*
 * Values 0 to 2 run in order; MAX (3) equals the number of outcomes.
 */
namespace Game_12200100
{
    /// <summary>
    /// 庄、和、闲(下注区域 12-14)
    /// </summary>
    public enum RRP_TYPE
    {
        RRP_RANKER = 0,
        RRP_PEACE = 1,
        RRP_PLAYER = 2,
        RRP_MAX = 3,
    }
}
