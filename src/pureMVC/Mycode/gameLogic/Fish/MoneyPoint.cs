/*
 * Holds data only and has no behaviour of its own.
 */
using UnityEngine;

namespace Game_Fish
{
    /// <summary>
    /// 一条死鱼飞向座位的金币：鱼的位置、目标位置和倍率
    /// </summary>
    public class MoneyPoint
    {
        public Vector3 FishPos;
        public Vector3 TargetPos;
        public int FishBeilv;
    }
}
