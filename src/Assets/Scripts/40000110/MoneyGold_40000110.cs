/*
 * Flies a pooled gold sprite to a target point and returns it to the pool on arrival. Init
 * restarts the animation and enables movement 0.1 seconds later, then Update moves it 0.8 units
 * per second until within 0.1 units.
 */
using UnityEngine;

namespace Game_40000110
{
    public class MoneyGold_40000110 : MonoBehaviour
    {
        private UISpriteAnimation SpriteAni;
        private Vector3 TargetPos;
        private bool IsCanMove;

        private Transform MyTransform;

        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            // Restarts the animation from its first frame each time a pooled instance is reused.
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", 0.1f);
        }
        private void InvokeStartMove()
        {
            IsCanMove = true;
        }
        private void Update()
        {
            if (IsCanMove)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 0.8f);
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    // Cleared before despawning so a reused instance stays still until Init
                    // schedules movement again.
                    IsCanMove = false;
                    GamePoolManager_40000110.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
