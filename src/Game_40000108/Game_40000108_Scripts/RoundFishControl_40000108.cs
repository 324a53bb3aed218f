/*
 * Spins a group of fish as one object, then sends each living fish off on its own straight exit
 * path. InitData stores the rotation time, rotation speed, exit speed and axis, and it enables
 * Update. Update rotates this transform in world space each frame and counts RotateTime down. When
 * RotateTime reaches zero, ChangeFishParent moves each fish that is neither null nor dead under
 * the shared fish parent, gives it a two-point path at LeaveSpeed and restarts its movement. It
 * destroys this group object half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;

namespace Game_40000108
{
    public class RoundFishControl_40000108 : MonoBehaviour
    {
        public List<Fish_40000108> MyFishList = new List<Fish_40000108>();
        Transform MyTransform;

        public float RotateTime = 0;
        public float RotateSpeed = 0;
        public float LeaveSpeed = 0;
        public Vector3 RotateDirection;

        public bool CanStartMove = false;

        void Start() 
        {
        }

        public void InitData(float rotateTime, float rotateSpeed, float leaveSpeed, Vector3 rotateDirection) 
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
            // The RotateTime > 0 check starts the coroutine only once. After the countdown drops
            // to zero or below, Update does nothing more.
            if (CanStartMove == true && RotateTime > 0)
            {
                MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.World);
                RotateTime -= Time.deltaTime;
                if (RotateTime <= 0)
                {
                    StartCoroutine(ChangeFishParent());
                }
            }
        }
        IEnumerator ChangeFishParent() 
        {
            for (int a = 0; a < MyFishList.Count; a++)
            {
                Fish_40000108 fish = MyFishList[a];
                if (fish == null || fish.IsDead == true)
                {
                    continue;
                }
                fish.transform.parent = GameUIManager_40000108.Instance.Parent_Fish;
                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint fishPoint1 = new FishPoint();
                fishPoint1.MovePoint = fish.transform.localPosition;
                fishPoint1.MoveSpeed = LeaveSpeed;

                FishPoint fishPoint2 = new FishPoint();
                fishPoint2.MoveSpeed = LeaveSpeed;
                // Converts the fish's world forward direction into the local space of this group's
                // parent. The second path point lies 10 units along that direction from the fish's
                // local position.
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10;
               
                fishPointList.Add(fishPoint1);
                fishPointList.Add(fishPoint2);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);
        }
    }
}
