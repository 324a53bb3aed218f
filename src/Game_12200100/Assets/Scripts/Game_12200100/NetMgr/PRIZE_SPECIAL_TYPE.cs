/*
 * Values 0 to 3 are the four special prizes; MAX (4) equals their count.
 */
namespace Game_12200100
{
    /// <summary>
    /// 特殊奖：彩金、大三元(飞机)、翻倍、大四喜(炸弹)；MAX 为普通开奖
    /// </summary>
    public enum PRIZE_SPECIAL_TYPE
    {
        CARD_SPECIAL_PRIZE = 0,
        CARD_SPECIAL_AIRPLANE = 1,
        CARD_SPECIAL_DOUBLE = 2,
        CARD_SPECIAL_BOMB = 3,
        CARD_SPECIAL_MAX = 4,
    }
}
