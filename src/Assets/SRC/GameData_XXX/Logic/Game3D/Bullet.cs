/*
 * Moves a fired bullet each frame, bounces it off the screen edges, and reports the fish it hits.
 * InitData resets the pooled bullet and enables movement. While its follow target is alive and
 * hittable, Update places the bullet on the line from the player group's origin toward that fish;
 * otherwise the bullet flies straight along its heading. On the first fish trigger, OnTriggerEnter
 * calls DestroyBullet, which spawns a net effect, removes the bullet from the group's DicBullets
 * and despawns it. It then sends a hit message, using one message type for the local player and
 * another for robot bullets.
 */
using UnityEngine;
using System.Collections.Generic;
using Game_Fish;
namespace Game_40000108
{
    public class Bullet_40000108 : MonoBehaviour
    {
        private Vector3 MoveDirection;
        private bool IsTwoBullet;
        private byte PowerFlag;

        /// <summary>
        /// Sets the speed of both movement modes: world units per second in straight flight, and
        /// how fast wait_long grows when tracking.
        /// </summary>
        private float BulletSpeed = 2;

        private Transform MyTransform;
        private bool IsMyBullet;
        private ushort BulletID;
        private UIPlayerGroup_40000108 PlayerGroup;
        private float TempTime;
        private Fish_40000108 FollowTargetFish;
        private float MaxDestroyTime;
        private bool ControlValue;
        /// <summary>
        /// The owning group's bullet origin, set in InitData; a tracking bullet is placed again
        /// from this point every frame, not from its own last position.
        /// </summary>
        private Transform BeginPos;
        /// <summary>
        /// Set on the first fish contact, so later trigger events before the pool despawn are
        /// ignored.
        /// </summary>
        private bool HasHit = false;
        /// <summary>
        /// Update does nothing while this is false; InitData sets it and DestroyBullet clears it.
        /// </summary>
        private bool IsCanMove = false;

        /// <summary>
        /// 是否是机器人
        /// </summary>
        private bool IsJiQiRen = false;
        private byte btProcUserChairID;

        /// <summary>
        /// Distance factor for tracking mode, reset to zero in InitData so a reused pooled bullet
        /// starts again at the origin.
        /// </summary>
        private float wait_long = 0f;

        void Awake()
        {
            MyTransform = transform;
        }

        /// <summary>
        /// 扩展参数 JiQiRen 用来区分子弹是否为机器人
        /// </summary>
        public void InitData(Fish_40000108 followTarget, UIPlayerGroup_40000108 playerGroup, Vector3 beginPos, bool isMyBullet, ushort bulletID, byte powerFlag, bool isTwoBullet, bool JiQiRen, byte ChairID)
        {
            // Every per-shot field is reset here because the bullet comes from a spawn pool and
            // would otherwise keep values from its last use; call this right after spawning.
            FollowTargetFish = followTarget;
            PlayerGroup = playerGroup;
            IsMyBullet = isMyBullet;
            BulletID = bulletID;
            PowerFlag = powerFlag;
            IsTwoBullet = isTwoBullet;
            MoveDirection = transform.TransformDirection(Vector3.forward);
            MaxDestroyTime = 0f;
            HasHit = false;
            ControlValue = false;
            BeginPos = playerGroup.Trans_BulletPosition;
            IsCanMove = true;
            TempTime = 0.02f;
            wait_long = 0;
            IsJiQiRen = JiQiRen;
            btProcUserChairID = ChairID;
        }

        void Update()
        {
            if (!IsCanMove) return;

            // Bounce off the left or right edge: negating the Y Euler angle mirrors the heading
            // sideways, then x is clamped to the edge, e.g. with a width of 1280 an x of 650
            // becomes 640.
            if (MyTransform.localPosition.x > GameManager_40000108.Instance.ResolutionWidth / 2 || MyTransform.localPosition.x < -GameManager_40000108.Instance.ResolutionWidth / 2)
            {
                MyTransform.localEulerAngles = new Vector3(MyTransform.eulerAngles.x, -MyTransform.eulerAngles.y, 0f);
                if (MyTransform.localPosition.x > GameManager_40000108.Instance.ResolutionWidth / 2)
                    MyTransform.localPosition = new Vector3(GameManager_40000108.Instance.ResolutionWidth / 2, MyTransform.localPosition.y, MyTransform.localPosition.z);
                if (MyTransform.localPosition.x < -GameManager_40000108.Instance.ResolutionWidth / 2)
                    MyTransform.localPosition = new Vector3(-GameManager_40000108.Instance.ResolutionWidth / 2, MyTransform.localPosition.y, MyTransform.localPosition.z);
            }
            // Same for the top and bottom edges, negating the X Euler angle instead.
            if (MyTransform.localPosition.y > GameManager_40000108.Instance.ResolutionHeigth / 2 || MyTransform.localPosition.y < -GameManager_40000108.Instance.ResolutionHeigth / 2)
            {
                MyTransform.localEulerAngles = new Vector3(-MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0f);
                if (MyTransform.localPosition.y > GameManager_40000108.Instance.ResolutionHeigth / 2)
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, GameManager_40000108.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
                if (MyTransform.localPosition.y < -GameManager_40000108.Instance.ResolutionHeigth / 2)
                    MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, -GameManager_40000108.Instance.ResolutionHeigth / 2, MyTransform.localPosition.z);
            }


            // Tracking holds only while the target is alive, hittable and the state is not
            // Jiesuan; when it fails, the bullet keeps flying straight from where it is.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit && GameManager_40000108.Instance.CurrentGameState != GameState.GameState_Jiesuan)
            {
                Vector3 targetPoint = FollowTargetFish.GetFishLocalPosition();
                // The origin is converted into the bullet pool's local space so that it matches
                // localPosition.
                Vector3 bulletTransParentPos = GamePoolManager_40000108.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);

                // Both points use the bullet's own z, so the direction lies only in the XY plane.
                Vector3 newDir = (new Vector3(targetPoint.x, targetPoint.y, MyTransform.localPosition.z) - new Vector3(bulletTransParentPos.x, bulletTransParentPos.y, MyTransform.localPosition.z)).normalized;
                // Signed angle from the right axis, negated when the direction points upward: for
                // newDir (0,1,0), angle1 is 90 and angle2 is 180, giving -90.
                float angle1 = Vector3.Angle(newDir, Vector3.right);
                float angle2 = Vector3.Angle(newDir, Vector3.down);
                if (angle2 > 90)
                {
                    angle1 = -angle1;
                }

                MyTransform.localEulerAngles = new Vector3(angle1, 90, 0);

                // Grows by 2 per second, so the bullet moves 800 local units per second along the
                // line.
                wait_long += Time.deltaTime * BulletSpeed;

                // The bullet sits 400 × wait_long units out on the line from the origin toward the
                // fish's current position; if the fish moves sideways, the bullet jumps with the
                // line rather than curving.
                transform.localPosition = new Vector3(bulletTransParentPos.x + 400 * newDir.x * wait_long, bulletTransParentPos.y + 400 * newDir.y * wait_long, MyTransform.localPosition.z);
            }
            else
            {
                MyTransform.Translate(transform.TransformDirection(Vector3.forward) * Time.deltaTime * BulletSpeed, Space.World);
            }
        }


        /// <summary>
        /// Signed angle relative to the parent's right axis, negated when the direction lies within
        /// 90 degrees of the parent's up axis.
        /// </summary>
        public float GetBulletRotateAngle(Vector3 moveDirection, Transform parentTrans)
        {
            float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
            float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
            if (angle2 < 90)
            {
                angle = -angle;
            }
            return angle;
        }



        void OnTriggerEnter(Collider other)
        {
            if (HasHit || GameManager_40000108.Instance.CurrentGameState == GameState.GameState_Jiesuan) return;

            if (other.gameObject.layer == LayerMask.NameToLayer("Fish"))
            {
                Fish_40000108 hitTargetFish = other.gameObject.GetComponent<Fish_40000108>();
                // While its target is still valid, a tracking bullet passes through other fish;
                // once the target dies or leaves the screen, any fish stops it.
                if (FollowTargetFish != null && !FollowTargetFish.Equals(hitTargetFish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead) return;
                HasHit = true;
                // The bullet is despawned before the message is built; hitTargetFish is still read
                // afterwards.
                DestroyBullet();
                Vector3 fishLocalPosition = hitTargetFish.GetFishLocalPosition();

                float fishX = fishLocalPosition.x;
                float fishY = fishLocalPosition.y;
                // Only the local player's non-robot bullets report a plain hit, with the fish
                // position converted to screen coordinates and cast to short.
                if (IsMyBullet && !IsJiQiRen)
                {
                    GameManager_40000108.Instance.RealPointToScreenPoint(ref fishX, ref fishY);
                    var hitFish = new CMD_C_HitFish();
                    hitFish.dwBulletID = BulletID;
                    hitFish.dwFishID = hitTargetFish.FishData.dwFishID;
                    hitFish.nCaptureNetX = (short)fishX;
                    hitFish.nCaptureNetY = (short)fishY;
                    GameManager_40000108.Instance.SendGameData<CMD_C_HitFish>(hitFish, 180, 268435458);
                }
                else if((GameUIManager_40000108.Instance.MyPlayerGroup.Direction == GameManager_40000108.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID)) && IsJiQiRen)
                {
                    // Robot bullets are reported only when the local group's direction equals the
                    // direction of PlayerGroup.HelJiQiRen_ID; these coordinates are the fish's
                    // unconverted local position. Other players' bullets send nothing.
                    var RobotHitFishFromUser = new CMD_C_RobotHitFishFromUser();
                    RobotHitFishFromUser.btRobotChairID = btProcUserChairID;
                    RobotHitFishFromUser.dwBulletID = BulletID;
                    RobotHitFishFromUser.dwFishID = hitTargetFish.FishData.dwFishID;
                    RobotHitFishFromUser.nCaptureNetX = (short)fishX;
                    RobotHitFishFromUser.nCaptureNetY = (short)fishY;
                    GameManager_40000108.Instance.SendGameData<CMD_C_RobotHitFishFromUser>(RobotHitFishFromUser, 180, 268435476);
                }
            }
        }

        public void DestroyBullet()
        {
            Transform destroyNet;
            // Picks the net prefab: _2 variants for IsTwoBullet and _3 otherwise; PowerFlag 1 is
            // blue, 2 is red and any other value the plain net.
            if (IsTwoBullet)
            {
                if (PowerFlag == 1)
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_NetBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_NetRed_2);
                }
                else
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Net_2);
                }
            }
            else
            {
                if (PowerFlag == 1)
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_NetBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_NetRed_3);
                }
                else
                {
                    destroyNet = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Net_3);
                }
            }
            destroyNet.localPosition = transform.localPosition;
            // Set to one so a pooled net does not keep its last scale.
            destroyNet.localScale = Vector3.one;
            destroyNet.GetComponent<UINet_40000108>().PlayAni();
            IsCanMove = false;

            // Skips the removal when the key is not in the dictionary.
            if (PlayerGroup.DicBullets.ContainsKey(BulletID))
            {
                PlayerGroup.DicBullets.Remove(BulletID);
            }
            // The net stays 0.75 seconds to play its animation, while the bullet returns to its
            // pool at once.
            GamePoolManager_40000108.Instance.NetSpawnPool.Despawn(destroyNet, 0.75f);
            GamePoolManager_40000108.Instance.BulletSpawnPool.Despawn(transform);
        }
    }
}
