/*
 * A pooled bullet that moves itself each frame in its pool's local space. It flies either straight
 * along its facing or along a line from the owner's muzzle toward a locked fish. When it crosses
 * the half-resolution bounds it bounces by mirroring one rotation angle and clamping back onto the
 * edge. InitData must run after every spawn to reset hit, movement and timer state. A trigger hit
 * on a Fish-layer collider calls DestroyBullet, which spawns a net, unregisters the bullet from
 * its player group and despawns it. The local player's bullets, and robot bullets handled by this
 * client, also send the hit to the server.
 */
using UnityEngine;

namespace Game_40000104
{
    /// <summary>
    /// 子弹：沿炮管方向飞行，碰到屏幕边缘反弹；锁定鱼时飞向锁定的鱼；碰到鱼时撒网，自己的子弹把击中的鱼发给服务器
    /// </summary>
    public class Bullet_40000104 : MonoBehaviour
    {
        /// <summary>
        /// In straight flight this is world units per second; in follow mode it scales how fast
        /// wait_long grows.
        /// </summary>
        private float BulletSpeed = 3f;
        private bool IsTwoBullet;
        private byte PowerFlag;
        private Transform MyTransform;
        private bool IsMyBullet;
        private ushort BulletID;
        private UIPlayerGroup_40000104 PlayerGroup;
        private Fish_40000104 FollowTargetFish;
        /// <summary>
        /// 在屏幕外的时间
        /// </summary>
        private float MaxDestroyTime;
        /// <summary>
        /// Muzzle transform of the owning group; follow mode recomputes the path start from its
        /// current position every frame.
        /// </summary>
        private Transform BeginPos;
        /// <summary>
        /// Set on the first counted hit so later trigger events before the despawn report nothing
        /// more.
        /// </summary>
        private bool HasHit;
        /// <summary>
        /// Cleared by DestroyBullet so Update stops moving a bullet that is being recycled;
        /// InitData sets it again.
        /// </summary>
        private bool IsCanMove;
        /// <summary>
        /// 是否机器人的子弹
        /// </summary>
        private bool IsJiQiRen;
        /// <summary>
        /// Sent as btRobotChairID when a robot bullet's hit is reported.
        /// </summary>
        private byte btProcUserChairID;
        /// <summary>
        /// Distance factor in follow mode: position = start + 250 * direction * wait_long; after
        /// 0.5 s at speed 3 it is 1.5, so the bullet sits 375 local units along the path.
        /// </summary>
        private float wait_long;

        void Awake()
        {
            MyTransform = transform;
        }

        /// <summary>
        /// A pooled instance keeps its old fields, so this must run after each spawn before the
        /// first Update.
        /// </summary>
        public void InitData(Fish_40000104 followTarget, UIPlayerGroup_40000104 playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, bool isTwoBullet, bool JiQiRen, byte ChairID)
        {
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            PowerFlag = powerFlag;
            IsTwoBullet = isTwoBullet;
            MaxDestroyTime = 0;
            HasHit = false;
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;
            wait_long = 0;
            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;
        }

        void Update()
        {
            if (!IsCanMove)
            {
                return;
            }
            float halfWidth = GameManager_40000104.Instance.ResolutionWidth / 2;
            float halfHeight = GameManager_40000104.Instance.ResolutionHeigth / 2;
            // The timer only counts up while the bullet is outside the bounds, and inside resets
            // it, so only continuous time outside adds up to the 60 s that destroys it.
            if (MaxDestroyTime < 60f)
            {
                if (MyTransform.localPosition.x > halfWidth || MyTransform.localPosition.x < -halfWidth || MyTransform.localPosition.y > halfHeight || MyTransform.localPosition.y < -halfHeight)
                {
                    MaxDestroyTime += Time.deltaTime;
                }
                else
                {
                    MaxDestroyTime = 0;
                }
                if (MaxDestroyTime >= 60f)
                {
                    DestroyBullet();
                    return;
                }
            }
            //碰到左右边缘反弹
            if (MyTransform.localPosition.x > halfWidth || MyTransform.localPosition.x < -halfWidth)
            {
                // Horizontal bounce: negating the Y angle mirrors the heading, and clamping x back
                // onto the edge keeps the next frame from bouncing again.
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0);
                MyTransform.localPosition = new Vector3(Mathf.Clamp(MyTransform.localPosition.x, -halfWidth, halfWidth), MyTransform.localPosition.y, MyTransform.localPosition.z);
            }
            //碰到上下边缘反弹
            if (MyTransform.localPosition.y > halfHeight || MyTransform.localPosition.y < -halfHeight)
            {
                // Vertical bounce works the same way, mirroring the X angle and clamping y.
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0);
                MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, Mathf.Clamp(MyTransform.localPosition.y, -halfHeight, halfHeight), MyTransform.localPosition.z);
            }
            // Follows only while the target is alive, hittable and the game is not in settlement;
            // otherwise the bullet keeps its current rotation and flies straight.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit && GameManager_40000104.Instance.CurrentGameState != Game_Fish.GameState.GameState_Jiesuan)
            {
                //飞向锁定的鱼
                Vector3 fishPos = FollowTargetFish.GetFishLocalPosition();
                // Puts the muzzle into the bullet pool's local space so it is comparable with
                // fishPos and localPosition.
                Vector3 beginPos = GamePoolManager_40000104.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);
                Vector3 direction = (new Vector3(fishPos.x, fishPos.y, MyTransform.localPosition.z) - new Vector3(beginPos.x, beginPos.y, MyTransform.localPosition.z)).normalized;
                // Vector3.Angle is unsigned (0 to 180), so the check against down picks the sign:
                // direction (0,1) gives 90 and an angle of 180 with down, so the result becomes
                // -90; direction (0,-1) stays 90.
                float angle = Vector3.Angle(direction, Vector3.right);
                if (Vector3.Angle(direction, Vector3.down) > 90)
                {
                    angle = -angle;
                }
                MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
                wait_long += Time.deltaTime * BulletSpeed;
                // The position is rebuilt from the start point each frame, not stepped, so if the
                // fish moves, the bullet lands on the new line at the same distance.
                MyTransform.localPosition = new Vector3(beginPos.x + 250f * direction.x * wait_long, beginPos.y + 250f * direction.y * wait_long, MyTransform.localPosition.z);
            }
            else
            {
                // Straight flight along the bullet's own forward axis at BulletSpeed world units
                // per second.
                MyTransform.Translate(MyTransform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Ignores every contact after the first counted hit, and all contacts during
            // settlement.
            if (HasHit || GameManager_40000104.Instance.CurrentGameState == Game_Fish.GameState.GameState_Jiesuan)
            {
                return;
            }
            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {
                Fish_40000104 fish = other.gameObject.GetComponent<Fish_40000104>();
                //锁定了别的鱼时穿过这条鱼
                if (FollowTargetFish != null && !FollowTargetFish.Equals(fish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead)
                {
                    return;
                }
                HasHit = true;
                // The net is placed at the bullet's position, but the reported coordinates below
                // are the fish's, converted in place by RealPointToScreenPoint and truncated to
                // short.
                DestroyBullet();
                Vector3 fishPos = fish.GetFishLocalPosition();
                float actualX = fishPos.x;
                float actualY = fishPos.y;
                GameManager_40000104.Instance.RealPointToScreenPoint(ref actualX, ref actualY);
                // Bullets from other players only show a net here and send nothing.
                if (IsMyBullet)
                {
                    CMD_C_HitFish hitInfo = new CMD_C_HitFish();
                    hitInfo.dwBulletID = BulletID;
                    hitInfo.dwFishID = fish.FishData.dwFishID;
                    hitInfo.nCaptureNetX = (short)actualX;
                    hitInfo.nCaptureNetY = (short)actualY;
                    // Main ID 180 is the same value as MsgMainId.MSG_MAIN_BUYU.
                    GameManager_40000104.Instance.SendGameData(hitInfo, 180, (int)ASS_GAME_TYPE.SUB_C_HIT_FISH);
                }
                else if (IsJiQiRen && GameUIManager_40000104.Instance.MyPlayerGroup.Direction == GameManager_40000104.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID))
                {
                    //我代管的机器人的子弹
                    CMD_C_RobotHitFishFromUser hitInfo = new CMD_C_RobotHitFishFromUser();
                    hitInfo.btRobotChairID = btProcUserChairID;
                    hitInfo.dwBulletID = BulletID;
                    hitInfo.dwFishID = fish.FishData.dwFishID;
                    hitInfo.nCaptureNetX = (short)actualX;
                    hitInfo.nCaptureNetY = (short)actualY;
                    GameManager_40000104.Instance.SendGameData(hitInfo, 180, (int)ASS_GAME_TYPE.SUB_C_ROBOT_HIT_FISH);
                }
            }
        }

        /// <summary>
        /// 撒网，回收子弹
        /// </summary>
        public void DestroyBullet()
        {
            Transform netPrefab;
            // Net colour follows PowerFlag: 1 is blue, 2 is red, and any other value uses the
            // default net; IsTwoBullet picks the _2 variant, otherwise _3.
            if (PowerFlag == 1)
            {
                netPrefab = IsTwoBullet ? GamePoolManager_40000104.Instance.Trans_NetBlue_2 : GamePoolManager_40000104.Instance.Trans_NetBlue_3;
            }
            else if (PowerFlag == 2)
            {
                netPrefab = IsTwoBullet ? GamePoolManager_40000104.Instance.Trans_NetRed_2 : GamePoolManager_40000104.Instance.Trans_NetRed_3;
            }
            else
            {
                netPrefab = IsTwoBullet ? GamePoolManager_40000104.Instance.Trans_Net_2 : GamePoolManager_40000104.Instance.Trans_Net_3;
            }
            Transform net = GamePoolManager_40000104.Instance.NetSpawnPool.Spawn(netPrefab);
            net.localPosition = MyTransform.localPosition;
            // Pooled nets may come back with another scale, so it is reset before playing.
            net.localScale = Vector3.one;
            net.GetComponent<UINet_40000104>().PlayAni();
            IsCanMove = false;
            // Removes this bullet from the owner group's bullet dictionary by its ID.
            PlayerGroup.DicBullets.Remove(BulletID);
            // The net stays 0.75 s for its animation, while the bullet returns to the pool at
            // once.
            GamePoolManager_40000104.Instance.NetSpawnPool.Despawn(net, 0.75f);
            GamePoolManager_40000104.Instance.BulletSpawnPool.Despawn(MyTransform);
        }
    }
}
