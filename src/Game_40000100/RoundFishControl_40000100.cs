/*
 * Spins a group of fish as one body and then releases them to swim straight out. InitData sets the
 * spin axis, speed, duration and exit speed, and starts the spin. Update rotates this object each
 * frame until the duration runs out. ChangeFishParent then moves every live fish in MyFishList
 * under the shared fish parent, gives each a two-point straight path, and destroys this controller
 * half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;

namespace Game_40000100
{
    public class RoundFishControl_40000100 : MonoBehaviour
    {
        public float RotateTime;
        public float RotateSpeed;
        public float LeaveSpeed;
        public Vector3 RotateDirection;
        public bool CanStartMove = false;
        Transform MyTransform;
        public List<Fish_40000100> MyFishList = new List<Fish_40000100>();
        void Start()
        {

        }
        public void InitData(float rotateTime,float rotateSpeed,float leaveSpeed,Vector3 rotateDirection)
        {
            RotateTime = rotateTime;
            RotateSpeed = rotateSpeed;
            LeaveSpeed = leaveSpeed;
            this.RotateDirection = rotateDirection;
            MyTransform = transform;
            CanStartMove = true;
        }
        void Update()
        {
            // Once RotateTime reaches zero or below, this branch is skipped, so the coroutine is
            // started only once.
            if (CanStartMove && RotateTime >0)
            {
                MyTransform.Rotate(this.RotateDirection * Time.deltaTime * RotateSpeed); 
                RotateTime -= Time.deltaTime;
                if (RotateTime <= 0)
                {
                    StartCoroutine(ChangeFishParent());
                }
            }
        }
        IEnumerator ChangeFishParent()
        {
            for (int i = 0; i < MyFishList.Count;i++ )
            {
                Fish_40000100 fish = MyFishList[i];
                // Dead or destroyed fish are skipped, so they keep their current parent and path.
                if (fish == null || fish.IsDead || fish.transform == null)
                {
                    continue;
                }
                // The fish is reparented first, so the localPosition read below is relative to the
                // shared fish parent.
                fish.transform.parent = GameUIManager_40000100.Instance.Parent_Fish;

                List<FishPoint> fishPointList = new List<FishPoint>();
                FishPoint firstPoint = new FishPoint();
                firstPoint.MovePoint = fish.transform.localPosition;
                firstPoint.MoveSpeed = this.LeaveSpeed;
                FishPoint secondPoint = new FishPoint();
                secondPoint.MoveSpeed = this.LeaveSpeed;

                // The fish's current world forward is converted into the space of this object's
                // parent, and the exit point lies 10 units along it from the start point.
                Vector3 forwordDirct = MyTransform.parent.InverseTransformDirection(fish.transform.TransformDirection(Vector3.forward));
                secondPoint.MovePoint = fish.transform.localPosition+forwordDirct*10;

                fishPointList.Add(firstPoint);
                fishPointList.Add(secondPoint);
                fish.FishPointList = fishPointList;
                fish.InitMoveData();
            }
             // The controller outlives the release by 0.5 s before destroying its own GameObject.
             yield return new WaitForSeconds(0.5f);
            GameObject.Destroy(this.gameObject);
        }
    }
}
