/*
 * Spins a group of fish as one ring for RotateTime seconds and then releases each living fish onto
 * the shared fish parent. Each released fish gets a two-point straight path along its current
 * facing, and this container destroys itself half a second later. Update does nothing until
 * InitData has cached the transform and set CanStartMove. The leave path reuses the fish's own
 * InitMoveData, so released fish move like any other fish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game_40000102
{
    public class RoundFishControl_40000102 : MonoBehaviour
    {
        public List<Fish_40000102> MyFishList = new List<Fish_40000102>();

        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        public Vector3 RotateDirection;
        public bool CanStartMove;

        private Transform MyTransform;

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
            // The coroutine is started only on the frame RotateTime first drops to zero or below.
            // After that the RotateTime > 0 test keeps it from starting again.
            if (CanStartMove && RotateTime > 0)
            {
                MyTransform.Rotate(RotateDirection * Time.deltaTime * RotateSpeed, Space.Self);
                RotateTime -= Time.deltaTime;
                if (RotateTime <= 0)
                {
                    StartCoroutine(ChangeFishParent());
                }
            }
        }

        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count; i++)
            {
                Fish_40000102 fish = MyFishList[i];
                if (fish == null || fish.IsDead)
                    continue;
                fish.transform.parent = GameUIManager_40000102.Instance.Parent_Fish;
                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = fish.transform.localPosition;
                fishPoint.MoveSpeed = LeaveSpeed;
                fishPointList.Add(fishPoint);
                FishPoint fishPoint2 = new FishPoint();
                fishPoint2.MoveSpeed = LeaveSpeed;
                // The fish's forward axis is taken into world space and then into the local axes
                // of this ring's parent. The exit point lies 10 units along that direction from
                // the fish's new local position.
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));//天哪 刚刚换了坐标系。。
                fishPoint2.MovePoint = fish.transform.localPosition + forwordDirct * 10f;
                fishPointList.Add(fishPoint2);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
            yield return new WaitForSeconds(0.5f);
            // Fish reparented above survive this Destroy. Null or dead entries that were skipped
            // stay children and are destroyed with the ring.
            Destroy(gameObject);
        }
    }
}
