/*
 * Drives a car sprite around a loop of 28 track points by chaining NGUI tweens, blinking the icon
 * at each point it passes and reporting the special prize index when it stops. PlayMove builds
 * carPointList with one StopCarPoint (target, tween duration, angle) per step, then starts
 * MoveCar. MoveCar plays a single step and registers itself as that tween's finish callback, so
 * Index walks up to listCount and the callback fires once at the end. MoveCarToPrizePos instead
 * places the car directly at a result. A separate frame-driven path in Update moves the car by
 * speed and distance while CarCurState is 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_12200100
{
    public class PlayMoveCar : MonoBehaviour
    {
        /// <summary>
        /// Receives the prizeSpecial value once the run completes.
        /// </summary>
        public delegate void CallBackEvent(int prizeSpecial);
        private CallBackEvent CallBack;
        public List<GameObject> Icon_Lists;
        public Transform[] TransformList;
        private List<StopCarPoint> carPointList = new List<StopCarPoint>();
        public GameObject Move_Car;
        public Transform StartMovePoint;
        private float MoveSpeed = 0.05f;
        private int listCount;
        private bool IsSpeedUp;
        /// <summary>
        /// Points per lap; each step i uses the per-point tables at i % 28.
        /// </summary>
        private const int RoationCount = 28;

        /// <summary>
        /// Base tween durations in seconds per point, which PlayMove scales differently for the
        /// start, the middle and the final ten steps.
        /// </summary>
        float[] timeList = { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.03f, 0.03f, 0.1f, 0.1f, 0.1f, 0.1f, 0.03f, 0.03f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.03f, 0.03f, 0.1f, 0.1f, 0.1f, 0.1f, 0.03f, 0.03f, 0.2f };
        /// <summary>
        /// Per-point rotation targets for the tween path; a zero entry means the step moves without
        /// rotating.
        /// </summary>
        int[] angleList = { 0, 0, 0, 0, -10, -45, -70, -90, 0, 0, -250, -225, -190, -180, 0, 0, 0, 0, 190, 225, 250, 270, 0, 0, 290, 315, 350, 360 };
        /// <summary>
        /// Z angle set when a run resumes from endIndex, indexed by the point the car is placed at.
        /// </summary>
        int[] startangleList = { 0, 0, 0, 0, -10, -45, -70, -90, -90, -90, 250, 225, 190, -180, -180, -180, -180, -180, -190, -225, -250, -270, -270, -270, -290, -315, -350, -360 };
        /// <summary>
        /// Z angles used by the frame-driven path, interpolated between consecutive points.
        /// </summary>
        int[] RoationAngle = { 0, 0, 0, 0, -10, -45, -70, -90, -90, -90, -110, -135, -170, -180, -180, -180, -180, -180, -190, -225, -250, -270, -270, -270, -290, -315, -350, -360 };
        private int CarCurIndex;
        private int CarCurState = 3; //0:SPEEDUP   1:SPEEDCONSTANT    2:SPEEDDOWN      3: SPEEDZERO 
        public GameMainView_12200100 Main_View;
        /// <summary>
        /// In the frame-driven path, the point count after which the car stops; the last 20 points
        /// before it decelerate.
        /// </summary>
        private int CarStopIndex = 90; //停止的索引值
        private float CarSpeedup = 2.5f;//开始加速度
        private float CarSpeedDown = 1.87f;//停止加速度
        private float CarCurSpeed = 0f;
        private float OldMagnitude = float.PositiveInfinity;
        int LastIndex = 27;
        float MaxSpeed = 3f; //车子移动最大速度

        float MinRotSpeed = 180;
        float MaxRotSpeed = 360;

        float MoveDistance;
        float MoveTime;
        float CurTime;
        Vector3 LastMoveDiretion = Vector3.right;
        private int Index;
        private int prizeSpecial = -1;
        /// <summary>
        /// Moves the requested prize index back by two with wraparound, so 5 becomes 3 and 1
        /// becomes 27. The car is then snapped to that point, and the point and any special's icon
        /// blink for 5000.
        /// </summary>
        public void MoveCarToPrizePos(int prizeIndex,int prizeZHX,int prizeSpecial)
        {
            prizeIndex = (prizeIndex - 2) >= 0 ? (prizeIndex - 2) : (prizeIndex + 26);
            Move_Car.transform.localPosition = TransformList[prizeIndex].localPosition;
            Move_Car.transform.localRotation = TransformList[prizeIndex].localRotation;
            int boomindex = CommonTool.GetIconIndexBySpecialIndex(prizeSpecial);
            if(boomindex>0)
            {
                Main_View.PlayIconBlinksByIndex(boomindex,5000);
            }
                Main_View.PlayIconBlinksByIndex(prizeIndex,5000);

        }
        /// <summary>
        /// Without endIndex, steps run from 0 to lenght and the car starts at StartMovePoint with
        /// no rotation. With endIndex, steps run from endIndex - lenght to endIndex; for example
        /// lenght 60 and endIndex 80 give Index 20 and listCount 80. All 80 points are built even
        /// though only steps 20 onward are played.
        /// </summary>
        public void PlayMove(int lenght, CallBackEvent callback,int prizeSpecialIndex, int endIndex = -1, float speedDown = 0.04f, float speedUp = 0.05f)
        {
            Index = 0;
            carPointList.Clear();
            listCount = lenght;
            if (endIndex >= 0)
            {
                Index = endIndex - lenght;
                listCount = endIndex;
            }
            for (int i = 0; i < listCount; i++)
            {
                int prizeIndex = i % RoationCount;
                // The first four steps use a fifth of the base time for a quick start; this branch
                // wins even when a short run overlaps the final ten.
                if (i <= 3)
                    carPointList.Add(new StopCarPoint(TransformList[prizeIndex], timeList[prizeIndex] * 0.2f, angleList[prizeIndex]));
                else if (i >= listCount - 10)
                {
                    float baseSpdUp = 0;
                    if (i == listCount - 10)
                    {
                        baseSpdUp = (timeList[prizeIndex] + 0.02f) * 2;
                    }

                    else if (prizeIndex - 1 == 12 || prizeIndex - 1 == 26)
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed * 20 / 3 + speedDown;//迟缓
                    }
                    else if (prizeIndex - 1 == 6 || prizeIndex - 1 == 20)
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed * 10 / 3 + speedDown * 0.5f;
                    }
                    else if (prizeIndex - 1 == 4 || prizeIndex - 1 == 18)
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed * 0.3f + speedDown * 0.15f;//加速
                    }
                    else if (prizeIndex - 1 == 10 || prizeIndex - 1 == 24) //转弯点
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed * 0.3f + speedDown * 0.15f;
                    }
                    else if (prizeIndex - 1 == 5 || prizeIndex - 1 == 11 || prizeIndex - 1 == 19 || prizeIndex - 1 == 25) //最快
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed + speedDown * 0.15f;
                    }
                    else if (prizeIndex - 1 >= 26 || prizeIndex - 1 < 4 || (prizeIndex - 1 > 12 && prizeIndex - 1 < 18))
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed + speedDown;
                    }
                    else if ((prizeIndex - 1 > 6 && prizeIndex - 1 < 10) || (prizeIndex - 1 > 20 && prizeIndex - 1 < 24))
                    {
                        baseSpdUp = carPointList[i - 1].moveSpeed + speedDown * 0.5f;
                    }
                    carPointList.Add(new StopCarPoint(TransformList[prizeIndex], baseSpdUp, angleList[prizeIndex]));
                }
                else
                {
                    // Middle steps use 70% of the base time.
                    carPointList.Add(new StopCarPoint(TransformList[prizeIndex], timeList[prizeIndex] * 0.7f, angleList[prizeIndex]));
                }
            }
            MoveSpeed = speedUp;
            CallBack = callback;
            prizeSpecial =prizeSpecialIndex;
            OldMagnitude = float.PositiveInfinity;
            // The point just before the starting step, wrapped, so Index 0 gives 27; the car is
            // placed there when resuming.
            int index = Index - 1 < 0 ? (Index + RoationCount - 1) % RoationCount : (Index - 1) % RoationCount;
            Main_View.PlayIconBlinksByIndex(index, -2);
            if (endIndex !=-1)
            {
                Move_Car.transform.localPosition = TransformList[index].transform.localPosition;
                Move_Car.transform.localEulerAngles = new Vector3(0, 0, startangleList[index]);
            }
            else
            {
                Move_Car.transform.localPosition = StartMovePoint.localPosition;
                Move_Car.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            MoveCar();
            GameMainView_12200100.Instance.PlayLoopAudio("loop");
        }

        /// <summary>
        /// Each call consumes one step and schedules itself through the tween's OnFinished, so the
        /// loop is driven by tween completions, not by recursion on the stack. Clearing CallBack
        /// ensures a later pass past the end cannot invoke it again.
        /// </summary>
        void MoveCar()
        {
            if (Index >= listCount)
            {
                if (CallBack != null)
                {
                    GameMainView_12200100.Instance.PlayEffect("result");
                    CallBack(prizeSpecial);
                    CallBack = null;
                }
                prizeSpecial = -1;
                return;
            }

            // Four steps before the end, the looping sound is swapped for the "end" effect.
            if (Index == listCount - 4)
            {
                AudioManager.StopAudio("loop");
                GameMainView_12200100.Instance.PlayEffect("end");
            }
            int iconIndex = Index % RoationCount;
            int blinkCount = -2;
            // The first four steps only translate; the very first blink is delayed 0.5 s through a
            // coroutine.
            if (Index <= 3)
            {
                IsSpeedUp = true;
                if (Index == 0)
                {
                    StartCoroutine(CommonMonoMgr.Instance.DelayToAction(() =>
                    {
                        Main_View.PlayIconBlinksByIndex(iconIndex, blinkCount);
                    }, 0.5f));
                }
                else
                {
                    Main_View.PlayIconBlinksByIndex(iconIndex, blinkCount);
                }
                TweenPosition startTp = TweenPosition.Begin(Move_Car, carPointList[Index].moveSpeed, carPointList[Index].transform.localPosition);
                startTp.method = UITweener.Method.Linear;
                Index += 1;
                startTp.SetOnFinished(new EventDelegate.Callback(MoveCar));
                    return;
            }

            // Of these ranges, only the final nine steps (Index > listCount - 10) do anything.
            if (Index >= listCount - 40&&Index<= listCount-24)
            {
            }
            else if (Index > listCount - 24 && Index <= listCount - 16)
            {
            }
            else if (Index < listCount - 40)
            {

            }
            else if (Index > listCount - 10)
            {
                // In the final steps, blinks are long and the previous point's light is switched
                // off, unless that point is the special's icon, which stays lit.
                blinkCount = 1000;
                int stopIconLightIndex = iconIndex - 1 < 0 ? iconIndex + 27 : iconIndex - 1;
                if (prizeSpecial < 0 || prizeSpecial > 3)
                {
                    Main_View.StopIconBlinksByIndex(stopIconLightIndex);
                }
                else
                {
                int boomIconLightIndex =
                CommonTool.GetIconIndexBySpecialIndex(prizeSpecial);

                if (boomIconLightIndex != stopIconLightIndex)
                {
                Main_View.StopIconBlinksByIndex(stopIconLightIndex);
                }
                }
            }
            // Within the last 28 steps (one lap), passing the special's icon plays the bomb effect
            // and uses a 3000 blink.
            if (Index >= listCount - 28 && prizeSpecial >= 0 && prizeSpecial <= 3)
            {
                int boomIconLightIndex =
                CommonTool.GetIconIndexBySpecialIndex(prizeSpecial);
                if (boomIconLightIndex == iconIndex)
                {
                    GameMainView_12200100.Instance.PlayEffect("bomb");
                    blinkCount = 3000;
                }
            }
            Main_View.PlayIconBlinksByIndex(iconIndex, blinkCount);
            if (angleList[iconIndex] != 0)
            {
                // Points 0–9 rotate about forward and later points about back. At point 4 the
                // angle is first set to -0.1 so the rotation tween starts from that value.
                Vector3 rotoationDir = iconIndex <= 9 ? Vector3.forward : Vector3.back;
                if (iconIndex == 4)
                {
                    Move_Car.transform.localEulerAngles = new Vector3(0, 0, -0.1f);
                }
                Quaternion rotationAngle = Quaternion.AngleAxis(carPointList[Index].rotationAngle, rotoationDir);
                TweenRotation rotaionTween = TweenRotation.Begin(Move_Car, carPointList[Index].moveSpeed, rotationAngle);
                rotaionTween.method = UITweener.Method.Linear;
                TweenPosition tp = TweenPosition.Begin(Move_Car, carPointList[Index].moveSpeed, carPointList[Index].transform.localPosition);
                tp.method = UITweener.Method.Linear;
                Index += 1;
                tp.SetOnFinished(new EventDelegate.Callback(MoveCar));
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(Move_Car, carPointList[Index].moveSpeed, carPointList[Index].transform.localPosition);
                tp.method = UITweener.Method.Linear;
                Index += 1;
                tp.SetOnFinished(new EventDelegate.Callback(MoveCar));
            }
        }


        #region car speed
        /// <summary>
        /// Sets the idle state, in which Update does no work.
        /// </summary>
        private void Start()
        {
            CarCurState = 3;
        }

        private void Update()
        {
            switch (CarCurState)
            {
                case 0: CarSpeedUp(); break;
                case 1: break;
                case 2: break;
                case 3: break;
            }
        }

        void CarSpeedUp()
        {
            // Any frame of 0.05 s or longer is treated as roughly 1/60 s, so a hitch cannot throw
            // the car far off the track.
            float deltaTime = Time.deltaTime >= 0.05f ? 0.01656666f : Time.deltaTime;
            bool cruveMoveFlag = true;
            // Accelerates at 2.5 per second, capped at 3, during the first 8 points.
            if (CarCurIndex < 8 && CarCurSpeed < MaxSpeed)
            {
                CarCurSpeed += CarSpeedup * deltaTime;
                CarCurSpeed = Mathf.Min(MaxSpeed, CarCurSpeed);
            }
            else if (CarCurIndex > CarStopIndex - 20)
            {
                cruveMoveFlag = false;
                // Lerps from 3 down to 0.01 across the last 20 points; for example CarCurIndex 80
                // gives t = (20 + 80 - 90) / 20 = 0.5, so the speed is about 1.5.
                CarCurSpeed = Linear(MaxSpeed, 0.01f, (20 + CarCurIndex - CarStopIndex) / 20f);

            }

            float toAngle;
            //计算车子该何时转弯
            float CarMagnitude = (TransformList[Index].localPosition - Move_Car.transform.localPosition).magnitude;
            // Within 15 units of the target, the car counts the point as reached and advances; it
            // stops once CarCurIndex passes CarStopIndex.
            if (CarMagnitude < 15)
            {
                CarCurIndex += 1;
                if (CarCurIndex > CarStopIndex)
                {
                    CarCurState = 3;
                    return;
                }
                Index = CarCurIndex % RoationCount;
                OldMagnitude = float.PositiveInfinity;
                LastIndex = Index - 1 < 0 ? Index + 27 : Index - 1;
                // Only when the angle changes between points is the segment length taken, with
                // MoveTime = distance / current speed, for time-based turning.
                if(RoationAngle[Index]!=RoationAngle[LastIndex]%360)
                {
                MoveDistance = (TransformList[Index].localPosition - TransformList[LastIndex].localPosition).magnitude;
                CurTime = 0;
                MoveTime = MoveDistance/CarCurSpeed;
            }
                toAngle = RoationAngle[LastIndex];
                Move_Car.transform.localEulerAngles = new Vector3(0, 0, toAngle);
            }
            else
            {
                OldMagnitude = CarMagnitude;
            }
            Vector3 MoveDirection = (TransformList[Index].localPosition - TransformList[LastIndex].localPosition).normalized;
            // C# % keeps the sign, so -1 % 28 is -1; adding 28 wraps it to 27.
            int LastTwoIndex = (CarCurIndex - 2) % RoationCount >=0? (CarCurIndex - 2) % RoationCount:((CarCurIndex - 2) % RoationCount+RoationCount);
            Vector3 lastMoveDirection = (TransformList[LastIndex].localPosition - TransformList[LastTwoIndex].localPosition).normalized;
            float currentMagnitude = (Move_Car.transform.localPosition - TransformList[LastIndex].localPosition).magnitude;
            // Blends the previous segment's direction into the current one as the car covers the
            // segment.
            Vector3 currentMoveDirection = Vector3.Lerp(lastMoveDirection, MoveDirection, currentMagnitude / MoveDistance);
            Debug.Log("MoveDirection" + MoveDirection+"currentMoveDirection" + currentMoveDirection+"CurTime/MoveTime"+CurTime/MoveTime);
            float curAngle = Vector3.Angle(LastMoveDiretion, currentMoveDirection);
            LastMoveDiretion = MoveDirection;
            Vector3 CarMoveDirection =
                (TransformList[Index].localPosition - Move_Car.transform.localPosition).normalized;
            Move_Car.transform.Translate(CarMoveDirection * CarCurSpeed * deltaTime, Space.World);
            // During deceleration (cruveMoveFlag false), the turn follows elapsed time over
            // MoveTime; otherwise it follows the distance covered.
            if (RoationAngle[Index] != RoationAngle[LastIndex]%360)
            {
                if (cruveMoveFlag)
                {
                    toAngle = Linear(RoationAngle[LastIndex], RoationAngle[Index], currentMagnitude / MoveDistance);
                }
                else
                {
                    CurTime += deltaTime;
                    toAngle = Linear(RoationAngle[LastIndex], RoationAngle[Index], CurTime /MoveTime);
                }
                Move_Car.transform.localEulerAngles = new Vector3(0, 0, toAngle);
                Debug.Log("toAngle"+toAngle+"RoationAngle[LastIndex]"+RoationAngle[LastIndex] +" RoationAngle[Index]"+ RoationAngle[Index] +" CurTime / MoveTime"+ CurTime /MoveTime);
            }
        }


        /// <summary>
        /// Takes the angle between the direction and the parent's local right axis, negated when
        /// the direction lies within 90° of local up; a direction straight up gives -90.
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float rotateAngle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float rotateAngle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (rotateAngle2 < 90)
            {
                rotateAngle = -rotateAngle;
            }
            return rotateAngle;
        }

        /// <summary>
        /// Mathf.Lerp clamps value to 0–1, so overshooting the segment cannot push the angle or
        /// speed past end.
        /// </summary>
        private float Linear(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, value);
        }

        #endregion
    }

    /// <summary>
    /// One tween step: the point to move to, the value passed as the tween duration, and the
    /// rotation target, which defaults to 0 with the two-argument constructor.
    /// </summary>
    public class StopCarPoint
    {
        public Transform transform;
        public float moveSpeed;
        public float rotationAngle;
        public StopCarPoint(Transform transform, float moveSpeed)
        {
            this.transform = transform;
            this.moveSpeed = moveSpeed;
        }

        public StopCarPoint(Transform transform, float moveSpeed, float rotationAngle)
        {
            this.transform = transform;
            this.moveSpeed = moveSpeed;
            this.rotationAngle = rotationAngle;
        }
    }
}
