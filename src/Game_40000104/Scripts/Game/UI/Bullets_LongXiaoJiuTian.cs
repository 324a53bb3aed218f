/*
 * Moves toward the fish given to ChatTheFish at Speed units per second. When it comes within 0.01
 * units, it marks the fish dead, removes it from the UI fish list and reparents the fish under
 * itself so the fish is carried along.
 */
using UnityEngine;

namespace Game_40000104
{
    /// <summary>
    /// 龙啸九天的子弹：飞向要抓的鱼，抓住后带着它
    /// </summary>
    public class Bullets_LongXiaoJiuTian : MonoBehaviour
    {
        private float Speed = 3f;
        private Fish_40000104 TargetFish;

        /// <summary>
        /// 飞向鱼并抓住它
        /// </summary>
        public void ChatTheFish(Fish_40000104 targetFish)
        {
            TargetFish = targetFish;
        }

        void Update()
        {
            // Being this object's child is the caught flag, so movement and capture run only once
            // per fish.
            if (TargetFish == null || TargetFish.transform.parent == transform)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, TargetFish.transform.position, Time.deltaTime * Speed);
            // A sqrMagnitude below 0.0001 means a distance below 0.01.
            if ((transform.position - TargetFish.transform.position).sqrMagnitude < 0.0001f)
            {
                TargetFish.IsDead = true;
                GameUIManager_40000104.Instance.RemoveFishInFishList(TargetFish);
                TargetFish.transform.parent = transform;
            }
        }
    }
}
