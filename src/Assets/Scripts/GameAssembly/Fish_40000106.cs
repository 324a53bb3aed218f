/*
 * Moves a fish along a list of path points, turns it to face its heading, and each frame decides
 * from its screen position whether it can be hit, should fade out or should be removed.
 * InitMoveData must run after FishPointList and FishData are set: it resets the path index and
 * flags. Update then consumes each point's stop time and advances segments through SetMoveData. It
 * reads game state and resolution from GameManager_40000106 and asks GameUIManager_40000106 to
 * lock, unlock or destroy the fish. OnPress turns presses into lock requests and a delayed press
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Game_40000106
{
    public class Fish_40000106 : MonoBehaviour
    {
        // Public
        [HideInInspector]
        public List<Game_Fish.FishPoint> FishPointList;
        [HideInInspector]
        public CMD_S_FishTrace FishData;

        // Private
        Vector3 MoveDirection;
        float MoveSpeed;
        /// <summary>
        /// Seconds during which Update holds the fish still before moving on; taken from the point
        /// the fish is leaving.
        /// </summary>
        float StopTime;
        /// <summary>
        /// Index of the point being approached; SetMoveData advances it, so it always names the
        /// current segment's end.
        /// </summary>
        int PointIndex;
        Transform MyTransform;

        [HideInInspector]
        public bool IsCanMove;
        [HideInInspector]
        public bool IsCanSeen;
        [HideInInspector]
        public bool IsCanHit;

        public  bool ISPlayBgAuodio;

        [HideInInspector]
        public uint FishStopID;

        private bool _IsDead = false;
        public bool IsDead
        {
            get { return _IsDead; }
            // Setting true disables the collider and hitting; setting false re-enables neither, so
            // InitMoveData turns the collider back on itself.
            set
            {
                _IsDead = value;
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

        /// <summary>
        /// Makes sure the fade tween starts once per life, either from the DestroyFishTime
        /// countdown or from crossing the water wave during settlement; InitMoveData resets it.
        /// </summary>
        bool WaveGo = false;

        public UISprite[] UISprite_Fishs;

        public UISprite[] UISprite_Shadows;

        public UISprite UISprite_FishDead;

        public GameObject MyChildObj;

        [HideInInspector]
        public GameObject GroupFish1;
        public GameObject[] GroupFish2s;

        public Transform Parent_GroupFish1;
        public Transform[] Parent_GroupFish2s;

        public float GroupFishScale = 1.0f;

        public float TargetFishScale = 1.0f;

        // Fish sqrMagnitude
        float OldMagnitude;

        public bool IsShake = false;

        /// <summary>
        /// Half the configured fish width; it widens the removal bounds so the fish is fully off
        /// screen before removal.
        /// </summary>
        int HalfFishSize;

        [HideInInspector]
        public float DestroyFishTime = 0f;

        [HideInInspector]
        public byte GroupFishKind = 0;

        TweenAlpha Tween_Alpha;

        private void Awake()
        {
            Tween_Alpha = GetComponent<TweenAlpha>();
        }


        /// <summary>
        /// 设置鱼层级
        /// </summary>
        /// <param name="Layout">Layout.</param>
        public  void SetFishLayer(int Layout)
        {

            // Body sprite sits one depth above the shadows so the shadows draw underneath it.
            MyChildObj.GetComponent<UISprite>().depth = Layout + 1;

            foreach (UISprite aspire in UISprite_Shadows)
            {
                aspire.depth = Layout;
            }
        }




        /// <summary>
        /// Press on a hittable fish that is not yet the target: send a lock request and set the
        /// press flag after a delay. Press on the current target: set the flag at once. A release,
        /// or a press while locking is disallowed, cancels the delay and passes the state straight
        /// through. Auto shot leaves the flag untouched.
        /// </summary>
        void OnPress(bool isPress)
        {

            if (GameUIManager_40000106.Instance.IsCanLockFish && isPress)
            {
                if (GameManager_40000106.Instance.CurrentGameState.Equals(Game_Fish.GameState.GameState_Jiesuan))
                {
                    return;
                }

                if (IsCanHit == false)
                {
                    return;
                }

                {
                    if (!this.Equals(GameUIManager_40000106.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        GameUIManager_40000106.Instance.Send_LockFish(true, FishData.dwFishID,this);

                        StartCoroutine("LockFishAndShoop");
                    }
                    else
                    {

                        if (!GameUIManager_40000106.Instance.IsAutoShot)
                        {
                            GameUIManager_40000106.Instance.IsPressMouse = isPress;
                        }

                    }

                }
            }
            else
            {
                // Stopping by name works because the coroutine was started with the string
                // overload, so a release within 0.2 seconds cancels the delayed press.
                StopCoroutine("LockFishAndShoop");

                if (!GameUIManager_40000106.Instance.IsAutoShot)
                {
                    GameUIManager_40000106.Instance.IsPressMouse = isPress;
                }
            }
        }



        IEnumerator LockFishAndShoop()
        {
            yield return new WaitForSeconds(0.2f);

            if (!GameUIManager_40000106.Instance.IsAutoShot)
            {
                GameUIManager_40000106.Instance.IsPressMouse = true;
            }
        }

        /// <summary>
        /// 初始化鱼的移动属性
        /// </summary>
        public void InitMoveData()
        {
            MyTransform = transform;
            PointIndex = 0;

            SetMoveData();

            // Initial facing is set directly rather than lerped, so the fish spawns already
            // pointing along its first segment.
            float rotateAngle = GetFishRotateAngle(MoveDirection, GameUIManager_40000106.Instance.Parent_FirstUI);
            MyTransform.localEulerAngles = new Vector3(rotateAngle, 90, 0);

            // Stays false until the fish enters the removal bounds, so a fish spawned off screen
            // is not destroyed at once.
            IsCanSeen = false;

            HalfFishSize = GetHalfFishSize();
            WaveGo = false;

            IsCanMove = true;
            IsCanHit = false;

            IsDead = false;

            collider.enabled = true;

            // Kind 19 has its z rotation forced to zero in Update.
            if(IsSpecailFish(FishData.btFishKind)){

                IsCannotDown = true;
            }
            
            
        }

        bool IsCannotDown = false;
        /// <summary>
        /// 是否为特殊鱼，单独处理转身
        /// </summary>
        /// <param name="fishKind">Fish kind.</param>
        public  bool IsSpecailFish(int fishKind)
        {
            if (FishData.btFishKind == 19)
                return true;

            

            return false;
        }

        /// <summary>
        /// 设置鱼深度
        /// </summary>
        /// <param name="depth">Depth.</param>
        public void SetFishDepth(int depth)
        {
            // The body sprites count down from depth. With depth 10 and three sprites, they get
            // 10, 9 and 8. Shadows get 8, 7 with a group parent, or 9, 8 without one. Index 0 is
            // not null-checked when a group parent exists.
            for (byte i = 0; i < UISprite_Fishs.Length; i += 1)
            {
                if (i == 0 && Parent_GroupFish1 != null)
                {
                    UISprite_Fishs[i].depth = depth - i;
                }
                else
                {
                    if (UISprite_Fishs[i] != null)
                    {
                        UISprite_Fishs[i].depth = depth - i;
                    }
                }
            }

            if (UISprite_FishDead != null)
            {
                UISprite_FishDead.depth = depth;
            }

            for (byte j = 0; j < UISprite_Shadows.Length; j += 1)
            {
                if (Parent_GroupFish1 != null)
                {
                    UISprite_Shadows[j].depth = depth - j - 2;
                }
                else
                {
                    UISprite_Shadows[j].depth = depth - j - 1;
                }

                // Shadows are hidden unless the quality level is 2, each time depths are set.
                if (GameSet.QualityLevel != 2)
                {
                    UISprite_Shadows[j].gameObject.SetActive(false);
                }
            }
        }





        /// <summary>
        /// 显示或者隐藏阴影
        /// </summary>
        /// <param name="isShow">If set to <c>true</c> is show.</param>
        public void ShowOrHideShadow(bool isShow)
        {
            for (byte j = 0; j < UISprite_Shadows.Length; j += 1)
            {
                UISprite_Shadows[j].gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 缩放大图
        /// </summary>
        public void SetGroupFishScale()
        {
            // X stays 1 because the 90-degree Y rotation points local x along the view depth, so y
            // and z carry the visible size.
            transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
        }

        /// <summary>
        /// 设置目标鱼缩放
        /// </summary>
        public void SetTargetFishScale()
        {
            transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
        }

        public Vector3 GetFishLocalPosition()
        {
            if (MyTransform != null)
            {
                // Uses the same Parent_FirstUI space as the resolution bounds in Update; falls
                // back to transform before InitMoveData has cached MyTransform.
                return GameUIManager_40000106.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
            }
            return GameUIManager_40000106.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);
        }

        public void SetRedFish()
        {
            UISprite_Fishs[0].color = new Color(255, 0, 0);
        }


		/// <summary>
		/// 设置移动数据
		/// </summary>
		void SetMoveData()
        {
            // Direction runs from the current point to the next; the index then advances so
            // PointIndex names the target.
            MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
            MoveSpeed = FishPointList[PointIndex].MoveSpeed;

            StopTime = FishPointList[PointIndex].StopTime;

            PointIndex += 1;

            // A large value, so the first distance check on a new segment never reads as moving
            // away.
            OldMagnitude = 900000000.0f;
        }

        /// <summary>
        /// 获取移动方向绕Y轴旋转值
        /// </summary>
        /// <returns>The fish rotate angle.</returns>
        /// <param name="moveDirection">Move direction.</param>
        public float GetFishRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            // Vector3.Angle is unsigned (0 to 180), so the sign comes from the up axis. Straight
            // down gives 90 with angles2 at 180, so the result is 90. Straight up gives angles2 at
            // 0, so the result is -90.
            float angles1 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angles2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (angles2 < 90.0f)
            {
                angles1 = -angles1;
            }

            return angles1;
        }

        int GetHalfFishSize()
        {
            // Kind 1 reads entry 0; a width of 120 gives 60.
            return GameManager_40000106.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }

        void Update()
        {
            // The countdown runs before the IsDead check, so dead fish still fade.
            if (DestroyFishTime > 0)
            {
                DestroyFishTime -= Time.deltaTime;

                if (DestroyFishTime <= 0.15f && WaveGo == false)
                {
                    WaveGo = true;
                    if (Tween_Alpha != null)
                    {
                        Tween_Alpha.enabled = true;
                    }
                }
            }

            if (IsDead)
            {
                return;
            }

            Vector3 currentFishPosition = GetFishLocalPosition();

            // During settlement, a fish whose x passes the water wave fades out and loses its
            // collider, once.
            if (GameManager_40000106.Instance.CurrentGameState == Game_Fish.GameState.GameState_Jiesuan)
            {
                if (currentFishPosition.x >= GameUIManager_40000106.Instance.Trans_WaterWave.localPosition.x)
                {
                    if (WaveGo == false)
                    {
                        if (Tween_Alpha != null)
                        {
                            Tween_Alpha.enabled = true;
                        }

                        collider.enabled = false;
                        WaveGo = true;
                    }
                }
            }

            if (GameUIManager_40000106.Instance.FishStopTime > 0)
            {
                if (FishStopID == GameUIManager_40000106.Instance.FishStopID)
                {
                    return;
                }
            }

								
            // Fish Can Hit
			if (currentFishPosition.x > (GameManager_40000106.Instance.ResolutionWidth/2.0f) || currentFishPosition.x < -(GameManager_40000106.Instance.ResolutionWidth / 2.0f) || currentFishPosition.y > (GameManager_40000106.Instance.ResolutionHeigth / 2.0f) || currentFishPosition.y < -(GameManager_40000106.Instance.ResolutionHeigth / 2.0f))
            {
                // Outside the half-resolution rectangle the fish cannot be hit and drops the lock
                // if it was the target; at 1280 wide, it is hittable only for |x| up to 640.
                if (this.Equals(GameUIManager_40000106.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    GameUIManager_40000106.Instance.Send_LockFish(false, this.FishData.dwFishID, null);
                }

                IsCanHit = false;
            }
            else
            {
                IsCanHit = true;
            }

            // Fish Remove
            if (currentFishPosition.x > (GameManager_40000106.Instance.ResolutionWidth / 2.0f + HalfFishSize + 40f) || currentFishPosition.x < -(GameManager_40000106.Instance.ResolutionWidth / 2.0f + HalfFishSize + 40f) || currentFishPosition.y > (GameManager_40000106.Instance.ResolutionHeigth / 2.0f + HalfFishSize + 40f) || currentFishPosition.y < -(GameManager_40000106.Instance.ResolutionHeigth / 2.0f + HalfFishSize + 40f))
            {
                // Removal bounds add HalfFishSize plus 40, so a fish 120 wide at 1280 is removed
                // past |x| of 740. An unseen fish is kept, so it can swim in, but it freezes
                // during settlement.
                if (IsCanSeen)
                {
                    GameUIManager_40000106.Instance.DestroyFish(this, 0);
                    return;
                }
                else
                {
                    if (GameManager_40000106.Instance.CurrentGameState == Game_Fish.GameState.GameState_Jiesuan)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (!IsCanSeen)
                {
                    IsCanSeen = true;
                }
            }

            // Pausing at a point returns before any movement or turning.
            if (StopTime > 0)
            {
                StopTime -= Time.deltaTime;
                return;
            }

            if (IsCanMove == false)
            {
                return;
            }

            // Once the distance starts growing, the target has been passed and the next segment
            // begins. The last point never switches, so the fish keeps its last direction until
            // removed.
            float magnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
            if (OldMagnitude - magnitude < 0 && PointIndex < FishPointList.Count - 1)
            {
                SetMoveData();
            }
            else
            {
                OldMagnitude = magnitude;
            }
            
			// Fish Move
            Vector3 targetDirection = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);
			// Scales movement for the screen's aspect against 1440 by 900. At 1440 by 900 the x
			// factor is 1; at 1920 by 1080 it is about 1.11. Y is always scaled by 1.1.
			Vector3 fixDirection = new Vector3 (((float)Screen.width) / 1440, ((float)Screen.height) / 900, 0).normalized;
			fixDirection = new Vector3 (fixDirection.x / fixDirection.y, 1.1f, 0f);
			Vector3 temp = new Vector3(targetDirection.x*(fixDirection.x),targetDirection.y*(fixDirection.y),targetDirection.z);
			// Speed comes from the segment's start point and is applied in world space.
			MyTransform.Translate(Time.deltaTime * MoveSpeed * temp, Space.World);
			
            // Fish Turn
            float rotateAngle = GetFishRotateAngle(targetDirection, GameUIManager_40000106.Instance.Parent_FirstUI);
            // Heading uses the lerped direction, so turns are spread over several frames at a rate
            // of deltaTime times 4.
            MyTransform.localEulerAngles = new Vector3(rotateAngle, 90, 0);

            if(IsCannotDown){

                if(MyTransform.localEulerAngles.z != 0){
                    MyTransform.localEulerAngles = new Vector3(MyTransform.localEulerAngles.x,MyTransform.localEulerAngles.y,0);
                }
            }
        }
    }
}
