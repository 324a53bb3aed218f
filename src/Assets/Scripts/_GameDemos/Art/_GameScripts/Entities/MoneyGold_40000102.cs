/*
 * A pooled gold coin that restarts its sprite animation when initialised and, after a 0.08 second
 * delay, slides toward the target position at one world unit per second. Once it is within 0.1
 * units of the target, it hands its transform back to the gold spawn pool.
 */
using UnityEngine;

namespace Game_40000102
{
    public class MoneyGold_40000102 : MonoBehaviour
    {
        private UISpriteAnimation SpriteAni;
        private Vector3 TargetPos;

        private bool IsCanMove = false;
        private Transform MyTransform;

        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            if (MyTransform == null)
                MyTransform = transform;
            SpriteAni.ResetToBeginning();

            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove",0.08f);
        }

        private void InvokeStartMove()
        {
            IsCanMove = true;
        }

        private void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 1f);
                // A squared distance under 0.01 means a real distance under 0.1 units. IsCanMove
                // is cleared before despawning, so the coin stays still until the next Init
                // schedules movement again.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager_40000102.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
