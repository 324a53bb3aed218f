/*
 * Moves a pooled gold coin toward a target point and hands it back to the gold spawn pool when it
 * arrives. Init restarts the coin's sprite animation and stores the target. After a 0.1 second
 * Invoke delay, Update moves the coin at 0.8 units per second.
 */
using UnityEngine;

namespace Game_40000108
{
    public class MoneyGold_40000108 : MonoBehaviour
    {

        UISpriteAnimation SpriteAni;
        Vector3 TargetPos;
        bool IsCanMove = false;
        Transform MyTransform;

        public void Init(Vector3 targetPos)
        {
            if (SpriteAni == null)
            {
                SpriteAni = GetComponent<UISpriteAnimation>();
            }
            MyTransform = transform;
            SpriteAni.ResetToBeginning();
            TargetPos = targetPos;
            SpriteAni.enabled = true;
            Invoke("InvokeStartMove", 0.1f);
        }

        void InvokeStartMove() 
        {
            IsCanMove = true;
        }

        void Update()
        {
            if (IsCanMove == true)
            {
                MyTransform.position = Vector3.MoveTowards(MyTransform.position, TargetPos, Time.deltaTime * 0.8f);
                // A squared distance below 0.01 means the coin is within 0.1 units of the target.
                // IsCanMove is cleared before the despawn, so the coin stays still until a later
                // Init's delayed call sets it again.
                if ((MyTransform.position - TargetPos).sqrMagnitude < 0.01f)
                {
                    IsCanMove = false;
                    GamePoolManager_40000108.Instance.GoldSpawnPool.Despawn(transform);
                }
            }
        }
    }
}
