/*
 * Moves a pooled bullet across the screen, bouncing it off the edges and steering it at a locked
 * fish when one is set, and turns it into a net when it touches a fish. InitData must run after
 * each spawn, because it resets the hit, movement and travel state that a reused bullet keeps from
 * its last flight. On a fish trigger, OnTriggerEnter calls DestroyBullet, which spawns the net,
 * removes the bullet from its player group's DicBullets and despawns both. It then reports the hit
 * to the server for the local player's own bullets, or for a robot bullet when the local seat
 * direction matches the robot's.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game_40000110
{
    public class Bullet_40000110 : MonoBehaviour
    {
        private Vector3 MoveDirection;
        //移动速度
        private float BulletSpeed = 2.0f;

        //双炮子弹
        private bool IsTwoBullet;
        /// <summary>
        /// Chooses the net prefab's colour in DestroyBullet; any value other than 1 or 2 gives the
        /// plain net.
        /// </summary>
        private byte PowerFlag; // 0:普通 1：蓝色 2：红色

        private Transform MyTransform;
        private bool IsMyBullet;
        private ushort BulletID;
        private UIPlayerGroup_40000110 PlayerGroup;
        private float TempTime;
        /// <summary>
        /// The locked fish. While it is alive, hittable and the game is not in settlement, Update
        /// homes on it and OnTriggerEnter ignores every other fish.
        /// </summary>
        private Fish_40000110 FollowTargetFish;
        private float MaxDestroyTime; // 最大销毁时间
        private bool ControlValue; // 控制值

        //新添加的鱼的追踪 初始位置
        private Transform BeginPos;
        //新添加的鱼的追踪 
        private bool HasHit;

        private bool IsCanMove;
        private bool IsJiQiRen;
        private byte btProcUserChairID;

        /// <summary>
        /// Travel factor along the homing line. It grows by deltaTime * BulletSpeed each frame and
        /// is multiplied by 300 in Update; InitData sets it back to zero.
        /// </summary>
        private float wait_long = 0;
        // Use this for initialization
        void Awake()
        {
            // Cached so that Update does not fetch the transform on every frame.
            MyTransform = transform;
        }

        public void InitData(Fish_40000110 followTarget, UIPlayerGroup_40000110 playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, bool isTwoBullet, bool JiQiRen, byte ChairID)
        {
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            PowerFlag = powerFlag;
            IsTwoBullet = isTwoBullet;
            MoveDirection = transform.TransformDirection(Vector3.forward);
            MaxDestroyTime = 0;
            HasHit = false;
            ControlValue = false;


            // Homing paths start from the player group's muzzle transform, read again each frame,
            // not from the bullet's current position.
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;

            TempTime = 0.02f;

            wait_long = 0;

            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;
        }

        // Update is called once per frame
        void Update()
        {
            // DestroyBullet clears this, and only the next InitData sets it again.
            if (!IsCanMove)
            {
                return;
            }


            //两个方向的反弹计算
            if (MyTransform.localPosition.x > GameManager_40000110.Instance.ResolutionWidth / 2f || MyTransform.localPosition.x < -GameManager_40000110.Instance.ResolutionWidth / 2f)
            {
                // Negating the y angle reflects the heading off a side edge. The position is then
                // clamped to that edge so the next frame does not flip the heading back while the
                // bullet is still outside.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.x > GameManager_40000110.Instance.ResolutionWidth / 2f)
                {
                    MyTransform.localPosition = new Vector3(GameManager_40000110.Instance.ResolutionWidth / 2f, MyTransform.localPosition.y, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.x < -GameManager_40000110.Instance.ResolutionWidth / 2f)
                {
                    MyTransform.localPosition = new Vector3(-GameManager_40000110.Instance.ResolutionWidth / 2f, MyTransform.localPosition.y, MyTransform.localPosition.z);
                }
            }

            if (MyTransform.localPosition.y > GameManager_40000110.Instance.ResolutionHeigth / 2f || MyTransform.localPosition.y < -GameManager_40000110.Instance.ResolutionHeigth / 2f)
            {
                // The same reflection off the top or bottom edge, done by negating the x angle.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
                if (MyTransform.localPosition.y > GameManager_40000110.Instance.ResolutionHeigth / 2f)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, GameManager_40000110.Instance.ResolutionHeigth / 2f, MyTransform.localPosition.z);
                }
                if (MyTransform.localPosition.y < -GameManager_40000110.Instance.ResolutionHeigth / 2f)
                {
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, -GameManager_40000110.Instance.ResolutionHeigth / 2f, MyTransform.localPosition.z);
                }
            }

            // Homing only runs while the target is alive, can be hit and the game is not in
            // settlement; otherwise the bullet flies straight.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit && GameManager_40000110.Instance.CurrentGameState != Game_Fish.GameState.GameState_Jiesuan)
            {
                Vector3 FishPosition_T = FollowTargetFish.GetFishLocalPosition();



                // Converts the muzzle's world position into the bullet pool's local space.
                Vector3 _BulletPos = GamePoolManager_40000110.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);

                // Both points take the bullet's own z, so the direction lies only in the x/y
                // plane.
                Vector3 BulletDirection_T = (new Vector3(FishPosition_T.x, FishPosition_T.y, MyTransform.localPosition.z) - new Vector3(_BulletPos.x, _BulletPos.y, MyTransform.localPosition.z)).normalized;


                float Angle_T = Vector3.Angle(BulletDirection_T, Vector3.right);
                float YiAngle_T = Vector3.Angle(BulletDirection_T, Vector3.down);

                // Angle_T alone is 0 to 180, so its sign comes from the vertical part. For
                // example, direction (0, 1) gives 90 to the right and 180 to down, so the angle
                // becomes -90; direction (0, -1) gives 0 to down and keeps +90.
                if (YiAngle_T > 90)
                {
                    Angle_T = -Angle_T;
                }

                MyTransform.localEulerAngles = new Vector3(Angle_T, 90, 0);

                // The position is rebuilt from the muzzle each frame. With BulletSpeed 2, after
                // 0.5 s wait_long is 1 and the bullet sits 300 units along the line, which is 600
                // units per second. If the fish moves, the bullet jumps onto the new line at the
                // same distance.
                wait_long += Time.deltaTime * BulletSpeed;
                MyTransform.transform.localPosition = new Vector3(_BulletPos.x + 300 * BulletDirection_T.x * wait_long,
                                                                      _BulletPos.y + 300 * BulletDirection_T.y * wait_long,
                                                                      MyTransform.localPosition.z);


            }
            else
            {
                // Straight flight along the current forward, moved in world space at BulletSpeed
                // per second.
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }


        }

        /// <summary>
        /// Returns the signed angle between a direction and the parent's right axis, negated when
        /// the direction lies within 90 degrees of the parent's up. For example, a direction equal
        /// to the parent's up gives -90.
        /// </summary>
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float ss = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));

            if (ss < 90)
            {
                angle = -angle;
            }
            return angle;
        }

        private void OnTriggerEnter(Collider other)
        {

            // HasHit stops a second trigger from creating another net and report before the bullet
            // is despawned.
            if (HasHit || GameManager_40000110.Instance.CurrentGameState == Game_Fish.GameState.GameState_Jiesuan)
            {
                return;
            }

            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {
                Fish_40000110 fish = other.gameObject.GetComponent<Fish_40000110>();
                // While the locked target is still alive and hittable, the bullet passes through
                // other fish. Once the target dies or becomes unhittable, any fish stops it.
                if (FollowTargetFish != null && !FollowTargetFish.Equals(fish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
                {
                    return;
                }

                // Set before anything else so no other trigger can act on this bullet.
                HasHit = true;
                DestroyBullet();
                Vector3 fishPos = fish.GetFishLocalPosition();
                float _x = fishPos.x;
                float _y = fishPos.y;

                // Only this client's own non-robot bullets send SUB_C_HIT_FISH. The fish position
                // is converted by RealPointToScreenPoint and then truncated to short.
                if (IsMyBullet && !IsJiQiRen)
                {
                    GameManager_40000110.Instance.RealPointToScreenPoint(ref _x, ref _y);
                    Game_Fish.CMD_C_HitFish req;
                    req = new Game_Fish.CMD_C_HitFish();
                    req.dwBulletID = BulletID;
                    req.dwFishID = fish.FishData.dwFishID;
                    req.nCaptureNetX = (short)_x;
                    req.nCaptureNetY = (short)_y;
                    GameManager_40000110.Instance.SendGameData(req, (int)(Game_Fish.Business.BusinessMain), (uint)Game_Fish.SubGameId.SUB_C_HIT_FISH);
                }
                else if (GameUIManager_40000110.Instance.MyPlayerGroup.Direction == GameManager_40000110.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID) && IsJiQiRen)
                {
                    // A robot bullet's hit is sent by the client whose player group has the same
                    // direction as PlayerGroup.HelJiQiRen_ID, and it carries the robot's chair ID.
                    CMD_C_RobotHitFishFromUser req;
                    req = new CMD_C_RobotHitFishFromUser();
                    req.btRobotChairID = btProcUserChairID;
                    req.dwBulletID = BulletID;
                    req.dwFishID = fish.FishData.dwFishID;
                    req.nCaptureNetX = (short)_x;
                    req.nCaptureNetY = (short)_y;
                    GameManager_40000110.Instance.SendGameData(req, (int)(Game_Fish.Business.BusinessMain), (uint)Game_Fish.SubGameId.SUB_C_ROBOT_HIT_FISH);
                }

            }

        }

        /// <summary>
        /// Picks the net prefab from IsTwoBullet (the _2 set if true, the _3 set if false) and
        /// PowerFlag (1 blue, 2 red, otherwise plain). For example, IsTwoBullet true with PowerFlag
        /// 2 spawns Trans_NetRed_2.
        /// </summary>
        public void DestroyBullet()
        {
            Transform t;
            if (IsTwoBullet)
            {
                if (PowerFlag == 1)
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_NetBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_NetRed_2);
                }
                else
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Net_2);
                }
            }
            else
            {
                if (PowerFlag == 1)
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_NetBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_NetRed_3);
                }
                else
                {
                    t = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Net_3);
                }
            }
            // The net appears where the bullet was, and its scale is reset because the instance
            // comes from a pool.
            t.localPosition = this.transform.localPosition;
            t.localScale = Vector3.one;
            t.GetComponent<UINet_40000110>().PlayAni();
            // Stops Update from moving the bullet until the next InitData.
            IsCanMove = false;

            // The player group stops tracking this bullet ID once it has turned into a net.
            if (PlayerGroup.DicBullets.ContainsKey(BulletID))
            {
                PlayerGroup.DicBullets.Remove(BulletID);
            }

            // The net stays for 0.75 s so its animation can play; the bullet goes back to its pool
            // at once.
            GamePoolManager_40000110.Instance.NetSpawnPool.Despawn(t, 0.75f);
            GamePoolManager_40000110.Instance.BulletSpawnPool.Despawn(transform);
        }
    }
}
