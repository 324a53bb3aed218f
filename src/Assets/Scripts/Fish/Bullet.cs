/*
 * Moves one pooled bullet, shows a net where it ends, and reports its hit to the server. InitData
 * must run after each spawn, because Update does nothing until IsCanMove is set. Update then
 * either flies the bullet straight, turning it back at the screen edges, or places it along a line
 * from the player's bullet spawn point to the locked fish. The first valid fish trigger, or the 60
 * second lifetime running out, calls DestroyBullet. That spawns a net, takes the bullet out of
 * PlayerGroup.DicBullets, and gives it back to the pool.
 */
using UnityEngine;
using Game_Fish;
using Game_40000100;

namespace Game_40000100 {
public class Bullet_40000100 : MonoBehaviour {

    /// <summary>
    /// World-space heading used by the straight-line Translate; the edge handling reverses or
    /// mirrors it.
    /// </summary>
    Vector3 MoveDirection;
    /// <summary>
    /// Scales both the straight-line step per second and the growth of wait_long while homing.
    /// </summary>
    float BulletSpeed = 3;
    bool IsTwoBullet;
    byte PowerFlag;
    Transform MyTransform;
    bool IsMyBullet;
    ushort BulletID;
    UIPlayerGroup_40000100 PlayerGroup;
    float TempTime;
    Fish_40000100 FollowTargetFish;
    float MaxDestroyTime;
    /// <summary>
    /// Latch so a bounce happens once per trip outside the screen; without it the direction would
    /// flip every frame while the bullet stays outside.
    /// </summary>
    bool ControlValue;
    Transform BeginPos;
    bool HasHit=false;  //防止鱼死了以后还碰撞到这个子弹
	bool IsCanMove=false;
	bool IsJiQiRen=false;//是不是机器人
	byte btProcUserChairID=100;//对应机器人背后的玩家的ID    只针对机器人

    /// <summary>
    /// Caches the transform once; pooled reuse keeps the same component, so InitData does not need
    /// to refresh it.
    /// </summary>
    void Awake() {
        MyTransform = transform;
    }
    

    /// <summary>
    /// Resets all per-shot state, since bullets are reused from the pool; the heading is read from
    /// the current rotation, so the caller must rotate the bullet first.
    /// </summary>
    public void InitData(Fish_40000100 followTarget,UIPlayerGroup_40000100 playerGroup,Vector3 beginPos,bool isMyBullet,ushort bulletID, byte powerFlag, bool isTwoBullet,bool JiQiRen,byte ChairID) {
        FollowTargetFish = followTarget;
        PlayerGroup = playerGroup;
        IsMyBullet = isMyBullet;
        BulletID = bulletID;
        PowerFlag = powerFlag;
        IsTwoBullet = isTwoBullet;      
        MoveDirection = transform.TransformDirection(Vector3.forward);//获取子弹最初方向
        MaxDestroyTime = 60;
        HasHit=false;
        ControlValue = false;
        // A Transform reference, not a copy of a point, so the homing origin is read again every
        // frame.
        BeginPos = playerGroup.Trans_BulletPosition;
		IsCanMove=true;
		TempTime=0.02f;
		wait_long=0;
		IsJiQiRen=JiQiRen;
		btProcUserChairID=ChairID;
    }

	/// <summary>
	/// Homing progress: the offset from the origin is 250 * direction * wait_long. With BulletSpeed
	/// 3, after 0.5 s wait_long is 1.5, which gives an offset of 375 local units.
	/// </summary>
	float wait_long;
    void Update() {
		if(!IsCanMove)
		   return;
        // Lifetime countdown; a bullet that never hits anything is destroyed after 60 seconds.
        if (MaxDestroyTime > 0) {
            MaxDestroyTime -= Time.deltaTime;
            if (MaxDestroyTime <= 0) {
                DestroyBullet();
                return;
            }
        }

        // Outside the left or right edge, in local units; with a width of 1280 this means x > 640
        // or x < -640.
        if (MyTransform.localPosition.x > GameManager_40000100.Instance.ResolutionWidth / 2 || MyTransform.localPosition.x < -GameManager_40000100.Instance.ResolutionWidth / 2) {
            if (ControlValue == false) {
                // Both coordinates out means the bullet is in a corner, so the whole direction is
                // reversed instead of mirrored.
                if (MyTransform.localPosition.x < -GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || (MyTransform.localPosition.x > GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y < -GameManager_40000100.Instance.ResolutionHeigth / 2)) {
                    MoveDirection = -MoveDirection;
                }
                else if (MyTransform.localPosition.x > GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || (MyTransform.localPosition.x < -GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y < -GameManager_40000100.Instance.ResolutionHeigth / 2)) {
                    MoveDirection = -MoveDirection;
                }
                else {
                    // Mirroring about Vector3.left flips only x; for example (1,1,0) becomes
                    // (-1,1,0).
                    MoveDirection = Vector3.Reflect(MoveDirection, Vector3.left);
                }
                ControlValue = true;
                // Re-aims the sprite along the new heading.
                float angle=GetBulletRotateAngle(MoveDirection, GameUIManager_40000100.Instance.Parent_FirstUI);
                MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            }
        }
        else if (MyTransform.localPosition.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || MyTransform.localPosition.y < -GameManager_40000100.Instance.ResolutionHeigth / 2) {
            if (ControlValue == false) {
                if (MyTransform.localPosition.x < -GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || (MyTransform.localPosition.x > GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y < -GameManager_40000100.Instance.ResolutionHeigth / 2)) {
                    MoveDirection = -MoveDirection;
                }
                else if (MyTransform.localPosition.x > GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || (MyTransform.localPosition.x < -GameManager_40000100.Instance.ResolutionWidth / 2 && MyTransform.localPosition.y < -GameManager_40000100.Instance.ResolutionHeigth / 2)) {
                    MoveDirection = -MoveDirection;
                }
                else {
                    // Mirroring about Vector3.up flips only y, which bounces the bullet off the
                    // top or bottom edge.
                    MoveDirection = Vector3.Reflect(MoveDirection, Vector3.up);
                }
                ControlValue = true;
                float angle=GetBulletRotateAngle(MoveDirection, GameUIManager_40000100.Instance.Parent_FirstUI);
                MyTransform.localEulerAngles = new Vector3(angle, 90, 0);
            }

        }
        else {
            // Back inside the screen, so the next exit may bounce again.
            ControlValue = false;
        }

        // Homing only while the target is alive and hittable and the game is not in the Jiesuan
        // state; otherwise the bullet keeps its straight heading.
        if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit && GameManager_40000100.Instance.CurrentGameState!=GameState.GameState_Jiesuan) {
            Vector3 fishLocalPos = FollowTargetFish.GetFishLocalPosition();
            // Brings the spawn point into the bullet pool's local space; the bullet's own z is
            // kept so that only the x/y line matters.
            Vector3 trueBeginPos = GamePoolManager_40000100.Instance.BulletSpawnPool.transform.InverseTransformPoint(BeginPos.position);
            Vector3 normalDirection = (new Vector3(fishLocalPos.x, fishLocalPos.y, MyTransform.localPosition.z) - new Vector3(trueBeginPos.x, trueBeginPos.y, MyTransform.localPosition.z)).normalized;
            float angle = Vector3.Angle(normalDirection, Vector3.right);
            float angle2 = Vector3.Angle(normalDirection, Vector3.down);
            // Negates the angle when the direction points upward, so that up and down directions
            // get rotations of opposite sign.
            if (angle2 > 90) {
                angle = -angle;
            }
            MyTransform.localEulerAngles = new Vector3(angle, 90, 0);

            wait_long += Time.deltaTime * BulletSpeed;
            // The position is set from the origin on every frame, so any edge bounce has no effect
            // while homing.
            transform.localPosition= new Vector3(trueBeginPos.x + 250 * normalDirection.x * wait_long, trueBeginPos.y + 250 * normalDirection.y * wait_long, MyTransform.localPosition.z);
        }
        else {
            MyTransform.Translate(MoveDirection * Time.deltaTime * BulletSpeed, Space.World);
        }
    }

    //parentTrans用来获取父级相对自己的坐标轴
    public float GetBulletRotateAngle(Vector3 moveDirection,Transform parentTrans) {
        float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
        float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
        if (angle2 < 90) {
            angle = -angle;
        }
        return angle;
    }

    void OnTriggerEnter(Collider other) {
        // HasHit blocks a second trigger on the same shot, and nothing is processed during the
        // Jiesuan state.
        if (HasHit || GameManager_40000100.Instance.CurrentGameState==GameState.GameState_Jiesuan)
            return;
        if (other.gameObject.layer == LayerMask.NameToLayer("Fish")) {
            Fish_40000100 hitFish = other.gameObject.GetComponent<Fish_40000100>();
            // While a locked target is still alive and hittable, the bullet passes through any
            // other fish.
            if (FollowTargetFish != null && !FollowTargetFish.Equals(hitFish) && FollowTargetFish.IsCanHit && !FollowTargetFish.IsDead) {//光追踪钩子才锁定 
                return;
            }
            // Set before DestroyBullet so that overlapping triggers in the same frame are ignored.
            HasHit = true;
            // For this fish kind, the hit starts the fish sprite animation, and the shadow
            // animation too if the fish animation was not already playing.
            if (hitFish.FishData.btFishKind == 29) {
				UISpriteAnimation ani = hitFish.UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
				ani.enabled = true;
				if (ani && !ani.isPlaying) {
					ani.Play();
					UISpriteAnimation ani2 = hitFish.UISprite_Shadows[0].GetComponent<UISpriteAnimation>();
					if (ani2) {
						ani2.enabled = true;
						ani2.Play();
					}
				}
            }
         
            // The net is shown at the bullet; the reported point is the fish's position.
            DestroyBullet();
            Vector3 nowPos = hitFish.GetFishLocalPosition();
            float posX = nowPos.x, posY = nowPos.y;
            if (IsMyBullet) {
                // Only own bullets convert the point to screen coordinates; the robot branch casts
                // the fish's local coordinates as they are.
                GameManager_40000100.Instance.RealPointToScreenPoint(ref posX, ref posY);
				CMD_C_HitFish canSend=new CMD_C_HitFish();
				canSend.dwBulletID=BulletID;
				canSend.dwFishID=hitFish.FishData.dwFishID;
				// The cast to short drops the fractional part of the coordinate.
				canSend.nCaptureNetX=(short)posX;
				canSend.nCaptureNetY=(short)posY;
                GameManager_40000100.Instance.SendGameData<CMD_C_HitFish>(canSend, 180, 268435458);
			}
			else if(GameUIManager_40000100.Instance.MyPlayerGroup.Direction==GameManager_40000100.Instance.GetFishPlayerDirection(PlayerGroup.HelJiQiRen_ID)&&IsJiQiRen){//如果是机器人发射的子弹
				//只有玩家和给玩家机器人玩游戏的人才发送 因为需要更新玩家的金币 给玩家玩游戏的机器人玩家会自己处理子弹打中的情况（扣分）
				CMD_C_RobotHitFishFromUser canSend=new CMD_C_RobotHitFishFromUser();
				// The chair ID stored in InitData tells the server which robot fired the shot.
				canSend.btRobotChairID=btProcUserChairID;
				canSend.dwBulletID=BulletID;
				canSend.dwFishID=hitFish.FishData.dwFishID;
				canSend.nCaptureNetX=(short)posX;
				canSend.nCaptureNetY=(short)posY;
				GameManager_40000100.Instance.SendGameData<CMD_C_RobotHitFishFromUser>(canSend, 180, 268435476);
			
			}
        
        }

    }

    /// <summary>
    /// Called on hit and on timeout. The net prefab depends on IsTwoBullet (the _2 or _3 set) and
    /// on PowerFlag: 1 gives blue, 2 gives red, and any other value gives the default.
    /// </summary>
    public void DestroyBullet() {
        Transform netTrans;
        if (IsTwoBullet) {
            if (PowerFlag == 1) {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_NetBlue_2);
            }
            else if (PowerFlag == 2) {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_NetRed_2);
            }
            else {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Net_2);
            }
        }
        else {
            if (PowerFlag == 1) {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_NetBlue_3);
            }
            else if (PowerFlag == 2) {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_NetRed_3);
            }
            else {
                netTrans = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Net_3);
            }
        }
        // Copies the bullet's local position into the net's and resets the net's scale.
        netTrans.localPosition = transform.localPosition;
        netTrans.localScale = Vector3.one;
        if (netTrans == null) {
            Debug.LogError("netTrans==null");
        }
        else {
            if (netTrans.GetComponent<UINet_40000100>()==null) {
                Debug.LogError("netTrans.GetComponent<UINet_40000100>()==null");
            }
        }
        netTrans.GetComponent<UINet_40000100>().PlayAni();//此脚本需要启用
        // Stops Update from moving the bullet while it sits in the pool.
        IsCanMove=false;
        if (PlayerGroup.DicBullets.ContainsKey(BulletID)) {
            PlayerGroup.DicBullets.Remove(BulletID);
        }
        // The net stays visible for 0.75 s, while the bullet goes back to the pool at once.
        GamePoolManager_40000100.Instance.NetSpawnPool.Despawn(netTrans, 0.75f);
        GamePoolManager_40000100.Instance.BulletSpawnPool.Despawn(transform);
    }
}

}
