/*
 * Spins a group of fish for a set time, then detaches each living fish and sends it straight ahead
 * so the group breaks apart. InitData must be called before anything happens, since it caches the
 * transform and sets CanStartMove. Update then rotates the group by RotateDirection times
 * RotateSpeed per second while RotateTime counts down. When the timer runs out, a coroutine moves
 * the fish under the shared fish parent, gives each a two-point leave path and destroys this group
 * object half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Game_40000104
{
    /// <summary>
    /// 环形鱼群控制器，旋转结束后让鱼离开
    /// </summary>
    public class RoundFishControl_40000104 : MonoBehaviour
    {
        public List<Fish_40000104> MyFishList = new List<Fish_40000104>();
        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        public Vector3 RotateDirection = Vector3.zero;
        private Transform MyTransform;

        void Start()
        {
            
        }	

        public bool CanStartMove = false;
        public void InitData(float rotateTime, float rotateSpeed,float leaveSpeed, Vector3 rotateDirection)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            RotateDirection = rotateDirection;

            MyTransform = transform;

            CanStartMove = true;
        }

        void Update()
        {
            if (CanStartMove)
            {
                if (RotateTime > 0)
                {
                    MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed);
                    RotateTime -= Time.deltaTime;
                    // This check is true only on the frame the countdown crosses zero. After that,
                    // RotateTime stays at or below zero and the outer check stops the coroutine
                    // from starting again.
                    if (RotateTime <= 0)
                    {
                        StartCoroutine(ChangeFishParent());
                    }
                }
            }
        }

        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish_40000104 fish = MyFishList[i];
                // Null or dead fish are skipped and stay where they are.
                if (fish == null || fish.IsDead)
                {
                    continue;
                }
                fish.transform.parent = GameUIManager_40000104.Instance.Parent_Fish;
                List<Game_Fish.FishPoint> fishPointList = new List<Game_Fish.FishPoint>();
                Game_Fish.FishPoint fishPoint1 = new Game_Fish.FishPoint();
                fishPoint1.MovePoint = fish.transform.localPosition;
                fishPoint1.MoveSpeed = LeaveSpeed;
                Game_Fish.FishPoint fishPoint2 = new Game_Fish.FishPoint();
                fishPoint2.MoveSpeed = LeaveSpeed;
                // The fish's world forward axis is converted into the space of this group's
                // parent. The second path point lies 10 units along it from the fish's current
                // position.
                Vector3 forwordDirct =  MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10;
                fishPointList.Add(fishPoint1);
                fishPointList.Add(fishPoint2);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            // Destroying this object also destroys any fish still parented under it, such as the
            // skipped ones.
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);
        }
    }
}
