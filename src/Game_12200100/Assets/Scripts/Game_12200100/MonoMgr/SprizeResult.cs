using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 结算界面显示用的数据
    /// </summary>
    public class SprizeResult
    {
        /// <summary>
        /// 结算界面类型
        /// </summary>
        public int PrizeSpecial;
        /// <summary>
        /// 赛车类型
        /// </summary>
        public CAR_TYPE type1;
        public CAR_TYPE type2;
        public CAR_TYPE type3;
        public CAR_TYPE type4;
        public int BetCar1;
        public int BetCar2;
        public int BetCar3;
        public int BetCar4;

        /// <summary>
        /// 冠亚和类型
        /// </summary>
        public RRP_TYPE rrp;
        public int BetRRp;

        /// <summary>
        /// 剩余的防卫金额
        /// </summary>
        public int PlayerScore;
    }
}
