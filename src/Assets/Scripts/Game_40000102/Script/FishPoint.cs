/*
 * Plain data holder. UnityEngine is imported only for the Vector3 position.
 */
using UnityEngine;

namespace Game_40000102
{
    /// <summary>
    /// 鱼的路径上的一个点：位置、到这个点的速度和停留时间
    /// </summary>
    public class FishPoint
    {
        public Vector3 MovePoint;
        public float MoveSpeed;
        public float StopTime;
    }
}
