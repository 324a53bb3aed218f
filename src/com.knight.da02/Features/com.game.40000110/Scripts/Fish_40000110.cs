/*
 * Drives one pooled fish along a path of points, tracks whether it is on screen and can be hit or
 * locked, and handles presses that lock it as the player's target. InitMoveData must run after
 * FishPointList and FishData are set. It aims the fish from the first point toward the second and
 * resets its visibility, hit and death flags. Each Update then runs, in order, the death fade
 * timer, the settlement fade, the global freeze check, the screen-bound checks that set IsCanHit
 * and destroy fish that have left, the per-point stop time, and steering toward the current point.
 * Setting IsDead to true disables the collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;

namespace Game_40000110
{
    public class Fish_40000110 : MonoBehaviour
    {
        [HideInInspector]
        public List<FishPoint> FishPointList;
        [HideInInspector]
        public CMD_S_FishTrace FishData;

        private Vector3 MoveDirection;
        private float MoveSpeed;
        private float StopTime;
        private int PointIndex;
        private Transform MyTransform;
        [HideInInspector]
        public bool IsCanMove;
        [HideInInspector]
        public bool IsCanSeen;
        [HideInInspector]
        public bool IsCanHit;
        public UISprite[] UISprite_Fishs;
        public UISprite[] UISprite_Shadows;
        public UISprite UISprite_FishDead;
        public GameObject MyChildObj;
        public bool ISPlayBgAuodio;

        [HideInInspector]
        public uint FishStopID;
        private bool _IsDead;


        private bool WaveGo;

        [HideInInspector]
        public GameObject GroupFish1;  //第一层的
        public GameObject[] GroupFish2s;

        public float GroupFishScale = 1.0f;
        public float TargetFishScale = 1.0f;

        public Transform Parent_GroupFish1;
        public Transform[] Parent_GroupFish2s;




        /// <summary>
        /// Squared distance to the current path point on the previous frame. Update compares it
        /// with the new distance to tell when the point has been passed.
        /// </summary>
        private float OldMagnitude;

        /// <summary>
        /// 当前是否已经死亡的flag
        /// </summary>
        public bool IsDead
        {
            get
            {
                return _IsDead;
            }
            set
            {
                // When the fish dies, the collider and IsCanHit are turned off so no bullet
                // trigger or lock can reach it. Setting the value to false does not re-enable
                // them; InitMoveData does that.
                _IsDead = value;
                if (_IsDead)
                {
                    
                    if (collider == null)
                    {
                        UnityEngine.Debug.LogError("  collider == null");
                    }
                    collider.enabled = false;
                    IsCanHit = false;
                }
            }
        }

        public bool IsShake;

        private int HalfFishSize;
        [HideInInspector]
        public float DestroyFishTime;

        [HideInInspector]
        public byte GroupFishKind; //群组形鱼的种类型

        //是否可跌落
        private bool IsCannotDown;
        private TweenAlpha Tween_Alpha;
        void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
        }
        public void SetFishLayer(int Layout)
        {

            // The body sprite draws one depth above the shadows, which all share Layout.
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;

            for (int i = 0; i < UISprite_Shadows.Length; i++)
            {
                UISprite_Shadows[i].depth = Layout;
            }
        }
        private void OnPress(bool isPress)
        {
            // A press starts a lock only when locking is allowed, the game is not in settlement
            // and the fish is hittable. Every other press or release falls to the else branch.
            if (GameUIManager_40000110.Instance.IsCanLockFish && isPress)
            {
                if (GameManager_40000110.Instance.CurrentGameState != GameState.GameState_Jiesuan)
                {
                    if (IsCanHit)
                    {
                        // Pressing a new fish sends the lock and starts firing after 0.2 s.
                        // Pressing the fish that is already locked starts firing at once.
                        if (!this.Equals(GameUIManager_40000110.Instance.MyPlayerGroup.FollowTargetFish))
                        {
                            GameUIManager_40000110.Instance.Send_LockFish(true, FishData.dwFishID, this);
                            StartCoroutine("LockFishAndShoop");
                        }
                        else
                        {
                            if (!GameUIManager_40000110.Instance.IsAutoShot)
                            {
                                GameUIManager_40000110.Instance.IsPressMouse = isPress;
                            }
                        }
                    }
                }
            }
            else
            {
                // A release within 0.2 s cancels the delayed fire, so a quick tap only locks the
                // fish. When locking is not allowed, a press still sets IsPressMouse here.
                StopCoroutine("LockFishAndShoop");
                if (!GameUIManager_40000110.Instance.IsAutoShot)
                {
                    GameUIManager_40000110.Instance.IsPressMouse = isPress;
                }
            }
        }

        private IEnumerator LockFishAndShoop()
        {
            // The delay that separates a tap (lock only) from a hold (lock and fire).
            yield return new WaitForSeconds(0.2f);

            if (!GameUIManager_40000110.Instance.IsAutoShot)
            {
                GameUIManager_40000110.Instance.IsPressMouse = true;
            }
        }

        public void InitMoveData()
        {
            MyTransform = transform;
            // SetMoveData raises PointIndex to 1, so Update first heads for the second path point;
            // the list needs at least two points.
            PointIndex = 0;
            SetMoveData();
            float angle = GetFishRotateAngle(MoveDirection, GameUIManager_40000110.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            IsCanSeen = false;
            HalfFishSize = GetHalfFishSize();

            WaveGo = false;

            IsCanMove = true;
            // The fish stays unhittable until Update finds it inside the screen bounds.
            IsCanHit = false;
            IsDead = false;
            collider.enabled = true;

            // IsSpecailFish returns false for every kind, so this leaves IsCannotDown unchanged.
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
            // Each further sprite layer draws one depth lower. For example, depth 100 with two
            // sprites gives 100 and 99.
            for (byte i = 0; i < UISprite_Fishs.Length; i++)
            {
                if (i == 0 && Parent_GroupFish1 != null)//这一层是联合的  gTmpBig
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else
                {
                    if (UISprite_Fishs[i] != null)
                        UISprite_Fishs[i].depth = depth - i;
                }
            }

            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }

            for (byte i = 0; i < UISprite_Shadows.Length; i++)
            {
                // With a group parent the shadows start two depths below depth, otherwise one. For
                // depth 100 that gives 98, 97 or 99, 98.
                if (Parent_GroupFish1 != null)
                {
                    UISprite_Shadows[i].depth = depth - i - 2;
                }
                else
                {
                    UISprite_Shadows[i].depth = depth - i - 1;
                }
                // Shadows stay visible only when GameSet.QualityLevel is 2.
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
            // The x scale stays 1. With the fish yawed 90 degrees, local x points along depth, so
            // only y and z change its size on screen.
            transform.localScale = new Vector3(1f, GroupFishScale, GroupFishScale);
        }

        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1f, TargetFishScale, TargetFishScale);
        }

        public Vector3 GetFishLocalPosition()
        {
            // Before InitMoveData caches MyTransform, the position is read from transform
            // directly. Either way it is returned in Parent_FirstUI space.
            if (MyTransform != null)
            {
                return GameUIManager_40000110.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            return GameUIManager_40000110.Instance.Parent_FirstUI.InverseTransformPoint(this.transform.position);
        }

        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }

        private void SetMoveData()
        {
            // Heads from the point just reached toward the next one, using that point's speed and
            // stop time. PointIndex must be below Count - 1.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;
            StopTime = FishPointList[PointIndex].StopTime;
            PointIndex++;
            // A very large value, so the first distance check after switching points always
            // records rather than advances.
            OldMagnitude = 900000000;
        }

        /// <summary>
        /// Signed angle from the parent's right axis, negated when the direction lies within 90
        /// degrees of the parent's up. For example, moving straight up gives -90 and straight down
        /// gives +90. Update uses it as the x rotation with yaw 90.
        /// </summary>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float ss = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (ss < 90)
            {
                angle = -angle;
            }

            return angle;
        }

        private int GetHalfFishSize()
        {
            // The config table is indexed by kind - 1, so btFishKind must be at least 1. For
            // example, a width of 200 gives 100.
            return GameManager_40000110.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }

        // Update is called once per frame
        void Update()
        {
            // The death timer keeps running after the fish is dead; the fade tween starts once,
            // when 0.15 s remain.
            if (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;
                if (DestroyFishTime <= 0.15f && !WaveGo)
                {
                    WaveGo = true;
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;//水波
                    }
                }
            }

            // Dead fish neither move nor change their hit or visibility state.
            if (_IsDead)
            {
                return;
            }
            Vector3 v = GetFishLocalPosition();
            if (GameManager_40000110.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                // During settlement, each fish fades and loses its collider once its x passes the
                // water wave's position.
                if (v.x >= GameUIManager_40000110.Instance.Trans_WaterWave.localPosition.x)
                {
                    if (!WaveGo)
                    {

                        if (Tween_Alpha != null)
                        {
                            Tween_Alpha.enabled = true;//水波
                        }
                        collider.enabled = false;
                        WaveGo = true;
                    }
                }
            }

            // While the global freeze time runs, fish with the matching FishStopID stay in place.
            if (GameUIManager_40000110.Instance.FishStopTime > 0 && FishStopID == GameUIManager_40000110.Instance.FishStopID)
            {
                return;
            }

            if (transform.localPosition.x > GameManager_40000110.Instance.ResolutionWidth / 2f ||
                transform.localPosition.x < -GameManager_40000110.Instance.ResolutionWidth / 2f ||
                transform.localPosition.y > GameManager_40000110.Instance.ResolutionHeigth / 2f ||
                transform.localPosition.y < -GameManager_40000110.Instance.ResolutionHeigth / 2f)
            {
                //不可锁定
                if (this.Equals(GameUIManager_40000110.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    // A locked fish that leaves the screen asks to be unlocked, and the request
                    // repeats each frame until the lock is released.
                    GameUIManager_40000110.Instance.Send_LockFish(false, this.FishData.dwFishID, null);
                }
                IsCanHit = false;
            }
            else
            {
                IsCanHit = true;
            }

            // The destroy margin is half the screen plus half the fish width plus 40. For example,
            // with a width of 1280 and a fish width of 200, the limit is 640 + 100 + 40 = 780.
            if (transform.localPosition.x > (GameManager_40000110.Instance.ResolutionWidth / 2f + HalfFishSize + 40f) ||
                transform.localPosition.x < -(GameManager_40000110.Instance.ResolutionWidth / 2f + HalfFishSize + 40f) ||
                transform.localPosition.y > (GameManager_40000110.Instance.ResolutionHeigth / 2f + HalfFishSize + 40f) ||
                transform.localPosition.y < -(GameManager_40000110.Instance.ResolutionHeigth / 2f + HalfFishSize + 40f))
            {

                // Only a fish that has been inside the margin is destroyed. A fish spawned outside
                // keeps moving until it enters, except during settlement, when it stops updating.
                if (IsCanSeen)
                {
                    GameUIManager_40000110.Instance.DestroyFish(this, 0);
                    return;
                }
                else if (GameManager_40000110.Instance.CurrentGameState == GameState.GameState_Jiesuan)
                {
                    return;
                }
            }
            else if (!IsCanSeen)
            {
                IsCanSeen = true;
            }
            if (StopTime > 0)
            {
                // Each path point can hold the fish in place for its StopTime before it moves on.
                StopTime -= Time.deltaTime;
                return;
            }
            if (!IsCanMove)
            {
                return;
            }

            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            // The fish has passed the current point once the distance grows. It then switches to
            // the next segment, unless this is the last point, where it keeps heading the same way
            // until it leaves the screen.
            if (OldMagnitude - magnitude < 0 && PointIndex < (FishPointList.Count - 1))
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }

            // Blends the current heading toward MoveDirection by deltaTime * 4, so turns are
            // smooth. The Speed vector then scales the x and y movement.
            Vector3 dir = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);
            Vector3 finalMoveDir = new Vector3(dir.x * GameUIManager_40000110.Instance.Speed.x, dir.y * GameUIManager_40000110.Instance.Speed.y, dir.z);
            MyTransform.Translate(Time.deltaTime * MoveSpeed * (finalMoveDir), Space.World);

            // The facing uses the unscaled blended heading, so the Speed scaling changes only how
            // far the fish moves.
            float angle = GetFishRotateAngle(dir, GameUIManager_40000110.Instance.Parent_FirstUI);

            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            if (IsCannotDown)
            {
                // Fish of kind 20 are left out of this reset of the z rotation.
                if (MyTransform.localEulerAngles.z != 0 && FishData.btFishKind != 20)
                {
                    MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x, MyTransform.localEulerAngles.y, 0);
                }
            }


        }
    }
}
