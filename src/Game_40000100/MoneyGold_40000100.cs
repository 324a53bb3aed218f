/*
 * Plays a coin sprite animation, waits 0.08 s, then slides the object toward a target position at
 * 1 unit per second and returns it to the gold spawn pool when it arrives. Init must be called on
 * every spawn because it resets the animation and the target.
 */
using UnityEngine;

namespace Game_40000100
{
    public class MoneyGold_40000100 : MonoBehaviour
    {
        UISpriteAnimation SpriteAni;
        Vector3 TargetPos;
        bool IsCanMove = false;
        Transform MyTransform;
        public void Init(Vector3 targetPos)
        {
            // The animation component is looked up once and then reused each time the pooled
            // object is spawned again.
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", 0.08f);
        }
        void InvokeStartMove()
        {
            IsCanMove = true;
        }
        void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 1f);
                // A squared distance below 0.01 means the coin is closer than 0.1 units, and
                // MoveTowards never overshoots, so this test is eventually met.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager_40000100.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
