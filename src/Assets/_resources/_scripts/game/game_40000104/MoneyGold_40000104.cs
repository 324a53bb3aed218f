/*
 * Plays a coin sprite animation and, after a delay, slides the object toward a target at one world
 * unit per second, then returns it to the gold spawn pool. Init must be called first: it caches
 * the transform, restarts the animation and schedules InvokeStartMove, and Update moves the coin
 * only after that sets the flag.
 */
using UnityEngine;
using Game_Common;
namespace Game_40000104
{
    //金币动画，移动
    public class MoneyGold_40000104 : MonoBehaviour
    {
        private UISpriteAnimation SpriteAni;
        private Vector3 TargetPos;
        private bool IsCanMove = false;

        private Transform MyTransform;

        public void Init(Vector3 targetPos,float waittime)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;

            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", waittime);
        }

        void InvokeStartMove()
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 1);
                // Despawns within 0.1 units (squared distance under 0.01), and the flag is cleared
                // first so Update stops moving an object that is back in the pool.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager_40000104.Instance.GoldSpawnPool.Despawn(this.transform);
                }
            }
        }
    }
}
