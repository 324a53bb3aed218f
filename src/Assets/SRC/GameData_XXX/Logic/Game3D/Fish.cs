/*
 * Drives one fish along a path of points and decides when it can be hit and when it is removed.
 * InitMoveData must run after FishPointList and FishData are set. Each frame, Update runs in order
 * the group-destroy fade countdown, the dead check, the Jiesuan water-wave fade, the freeze check,
 * the screen-bounds hit and despawn tests, the stop time at each point, and then the steering. The
 * fish turns to the next point once its distance to the current target starts to grow. OnPress
 * locks the fish for the local player through GameUIManager_40000108. IsDead turns off the
 * collider and IsCanHit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;
namespace Game_40000108
{
    public class Fish_40000108 : MonoBehaviour
    {
        [HideInInspector]
        public List<FishPoint> FishPointList;
        [HideInInspector]
        public CMD_S_FishTrace FishData;
        private Vector3 MoveDirection;
        private float MoveSpeed;
        private float StopTime;
        /// <summary>
        /// Index of the path point the fish is currently heading toward.
        /// </summary>
        private int PointIndex;

        private Transform MyTransform;

        [HideInInspector]
        public bool IsCanMove = false;
        [HideInInspector]
        public bool IsCanSeen = false;
        [HideInInspector]
        public bool IsCanHit = false;

        public bool ISPlayBgAuodio = false;

        [HideInInspector]
        public uint FishStopID;

        private bool _IsDead = false;
        /// <summary>
        /// Makes sure the fade tween starts at most once per life; InitMoveData clears it.
        /// </summary>
        private bool WaveGo = false;

        public UISprite[] UISprite_Fishs;
        public UISprite[] UISprite_Shadows;
        public UISprite UISprite_FishDead;
        public GameObject MyChildObj;

        [HideInInspector]
        public GameObject GroupFish1;
        //鱼组
        public GameObject[] GroupFish2s;
        //子鱼
        public Transform Parent_GroupFish1;
        public Transform[] Parent_GroupFish2s;
        public float GroupFishScale = 1;
        public float TargetFishScale = 1;
        /// <summary>
        /// Squared distance to the target point on the previous frame, used to find when the fish
        /// has passed that point.
        /// </summary>
        private float OldMagnitude;
        public bool IsShake = false;
        /// <summary>
        /// Half the configured width of this fish kind; it widens the despawn margin so the fish
        /// leaves fully before removal.
        /// </summary>
        private int HalfFishSize = 0;
        [HideInInspector]
        public float DestroyFishTime = 0;
        [HideInInspector]
        public byte GroupFishKind;
        TweenAlpha Tween_Alpha;

        private bool IsCannotDown = false;

        void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
        }

        public void SetFishLayer(int Layout)
        {
            // The main child sprite is drawn one depth above all shadows.
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;
            foreach (var item in UISprite_Shadows)
                item.depth = Layout;
        }

        //压住鱼进入自动射击锁定
        void OnPress(bool isPress)
        {
            // NGUI press callback; pressing a hittable fish that is not the current target sends a
            // lock and starts firing only after 0.2 seconds, so a short tap only locks.
            if (GameUIManager_40000108.Instance.IsCanLockFish && isPress)
            {
                if (GameManager_40000108.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit)
                {
                    if (!this.Equals(GameUIManager_40000108.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        GameUIManager_40000108.Instance.Send_LockFish(true, FishData.dwFishID, this);
                        StartCoroutine("LockFishAndShoop");
                    }
                    else if(!GameUIManager_40000108.Instance.IsAutoShot)
                    {
                        // Pressing the fish already locked starts firing at once, unless auto-shot
                        // is on.
                        GameUIManager_40000108.Instance.IsPressMouse = isPress;
                    }
                }
            }
            else
            {
                // On release, or when locking is off, the pending delayed press is cancelled.
                StopCoroutine("LockFishAndShoop");
                if (!GameUIManager_40000108.Instance.IsAutoShot)
                {
                    GameUIManager_40000108.Instance.IsPressMouse = isPress;
                }
            }
        }
        IEnumerator LockFishAndShoop()
        {
            yield return new WaitForSeconds(0.2f);
            if (!GameUIManager_40000108.Instance.IsAutoShot)
            {
                GameUIManager_40000108.Instance.IsPressMouse = true;
            }
        }
        /// <summary>
        /// Needs at least two path points, because SetMoveData reads the point after PointIndex.
        /// </summary>
        public void InitMoveData()
        {
            MyTransform = transform;
            PointIndex = 0;
            SetMoveData();
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager_40000108.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();
            WaveGo = false;
            IsCanMove = true;
            IsCanHit = false;
            IsDead = false;
            // Turned back on because setting IsDead true turns it off, and pooled fish are reused.
            collider.enabled = true;

            if (IsSpecailFish(FishData.btFishKind))
            {
                IsCannotDown = true;
            }
        }

        public bool IsSpecailFish(int fishKind)
        {
            return false;
        }

        public void SetFishDepth(int depth)
        {
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                // For a group fish, index 0 is written without the null check; every other null
                // entry is skipped. With depth 10 and two sprites, the depths are 10 and 9.
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                    continue;
                }
                if (UISprite_Fishs[i] == null) continue;
                UISprite_Fishs[i].depth = depth - i;
            }
            if (UISprite_FishDead != null)
            {
            	UISprite_FishDead.depth = depth;
            }

            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                // Shadows go below the sprites: 9, 8 for a plain fish and 8, 7 for a group fish
                // when depth is 10.
                if (Parent_GroupFish1 != null)
                    UISprite_Shadows[i].depth = depth - i - 2;
                else
                    UISprite_Shadows[i].depth = depth - i - 1;
                // Shadows are hidden unless QualityLevel is 2.
                if (GameSet.QualityLevel != 2)
                {
                    UISprite_Shadows[i].gameObject.SetActive(false);
                }
                
            }
        }
        public void ShowOrHideShadow(bool isShow)
        {
            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                UISprite_Shadows[i].gameObject.SetActive(isShow);
            }
        }
        public void SetGroupFishScale()
        {
            transform.localScale = new Vector3(GroupFishScale, GroupFishScale, GroupFishScale);
        }
        public void SetTargetFishScale()
        {
            // Keeps x at 1 and scales only y and z.
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }

        public Vector3 GetFishLocalPosition()
        {
            // Uses the transform itself until InitMoveData has cached MyTransform.
            if (MyTransform != null)
            {
                return GameUIManager_40000108.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            return GameUIManager_40000108.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
        }

        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }

        private void SetMoveData()
        {
            // Heads from point PointIndex to the next one with that point's speed and stop time,
            // then moves PointIndex on to the new target.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex++;
            // A very large start value, so the first distance check cannot see the distance as
            // growing.
            OldMagnitude = 900000000;
        }

        /// <summary>
        /// Same signed angle as the bullet's: negated when the direction lies within 90 degrees of
        /// the parent's up axis.
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angle2 < 90)
            {
                angle = -angle;
            }
            return angle;
        }

        public bool IsDead
        {
            get
            {
                return _IsDead;
            }
            set
            {
                _IsDead = value;
                // Only setting true has effects; setting false does not turn the collider back on,
                // which InitMoveData does.
                if (_IsDead)
                {
                    if (collider == null)
                    {
                        Debug.LogError("  collider == null");
                    }
                    collider.enabled = false;
                    IsCanHit = false;
                }
            }
        }

        int GetHalfFishSize()
        {
            // The config table is indexed by btFishKind - 1, so fish kinds must start at 1 and
            // stay within the table.
            return GameManager_40000108.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }

        void Update()
        {
            // Runs before the dead check, so the fade also plays for fish that are already dead.
            if (DestroyFishTime > 0)//团灭倒计时
            {
                DestroyFishTime -= Time.deltaTime;

                if (DestroyFishTime <= 0.15f)
                {
                    if (!WaveGo)
                    {
                        WaveGo = true;

                        if (Tween_Alpha != null)
                            Tween_Alpha.enabled = true;
                    }
                }
            }

            if (_IsDead)
            {
                return;
            }

            Vector3 localPos = GetFishLocalPosition();


            if (GameManager_40000108.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                // In Jiesuan, a fish fades and stops colliding once its x reaches the water wave's
                // x.
                if (localPos.x >= GameUIManager_40000108.Instance.Trans_WaterWave.localPosition.x && !WaveGo)
                {
                    if (Tween_Alpha != null)
                        Tween_Alpha.enabled = true;
                    collider.enabled = false;
                    WaveGo = true;
                }
            }


            // Frozen fish whose FishStopID matches skip all later steps, so they keep their
            // current hit state.
            if (GameUIManager_40000108.Instance.FishStopTime > 0 && FishStopID == GameUIManager_40000108.Instance.FishStopID)
            {
                return;
            }


            // A fish can be hit only inside the screen rectangle; leaving it also releases the
            // local player's lock on it.
            if (localPos.x > GameManager_40000108.Instance.ResolutionWidth / 2 ||
                localPos.x < -GameManager_40000108.Instance.ResolutionWidth / 2 ||
                localPos.y > GameManager_40000108.Instance.ResolutionHeigth / 2 ||
                localPos.y < -GameManager_40000108.Instance.ResolutionHeigth / 2)
            {
                if (this.Equals(GameUIManager_40000108.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager_40000108.Instance.Send_LockFish(false, FishData.dwFishID, null);
                }
                IsCanHit = false;
            }
            else
            {
                IsCanHit = true;
            }

            // The despawn bound adds half the fish width plus 40: with a width of 1280 and a fish
            // width of 200, x must pass 780.
            if (localPos.x > GameManager_40000108.Instance.ResolutionWidth / 2 + HalfFishSize + 40 ||
                localPos.x < -(GameManager_40000108.Instance.ResolutionWidth / 2 + HalfFishSize + 40) ||
                localPos.y > GameManager_40000108.Instance.ResolutionHeigth / 2 + HalfFishSize + 40 ||
                localPos.y < -(GameManager_40000108.Instance.ResolutionHeigth / 2 + HalfFishSize + 40))
            {
                if (IsCanSeen)
                {
                    GameUIManager_40000108.Instance.DestroyFish(this, 0f);
                    return;
                }
                else if (GameManager_40000108.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                {//死亡必须行动到视野后才能销毁
                    // In Jiesuan, a fish that has not yet been seen and is outside this bound
                    // skips movement for the frame.
                    return;
                }
            }
            else
            {
                if (!IsCanSeen)
                    IsCanSeen = true;
            }

            // The stop time from SetMoveData pauses the fish at each point before it goes on.
            if (StopTime > 0)
            {
                StopTime -= Time.deltaTime;
                return;
            }

            if (!IsCanMove) return;

            // When the squared distance grows, the fish has passed its target point and turns to
            // the next one; at the last point it keeps its direction until it is despawned off
            // screen.
            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            if (OldMagnitude - magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }
            // Blends the current heading toward MoveDirection by Time.deltaTime × 4, about 0.067
            // at 60 fps, so turns are gradual; the result is then scaled per axis by the UI Speed.
            Vector3 dire = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);
            Vector3 moveDir = new Vector3(dire.x * GameUIManager_40000108.Instance.Speed.x, dire.y * GameUIManager_40000108.Instance.Speed.y, dire.z);
            MyTransform.Translate(Time.deltaTime * MoveSpeed * moveDir, Space.World);
            float angle = GetFishRotateAngle(dire, GameUIManager_40000108.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);

            if (IsCannotDown)
            {
                // Clears the z rotation for fish with IsCannotDown set, except fish kind 20.
                if (MyTransform.localEulerAngles.z != 0 && FishData.btFishKind != 20)
                {
                    MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0);
                }
            }

        }
    }
}
