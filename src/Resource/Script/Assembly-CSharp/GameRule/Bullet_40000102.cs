/*
 * Moves a pooled bullet on the fish-game UI plane and turns its hits into network messages.
 * InitData must run after each spawn from the pool, because it resets all per-shot state. Update
 * then either steers the bullet along a straight line toward a locked fish or flies it forward,
 * bouncing off the screen edges. OnTriggerEnter decides whether a fish collision counts.
 * DestroyBullet, reached from a hit or from the off-screen timeout, spawns the capture net,
 * removes the bullet from its player's bullet dictionary and returns both objects to their pools.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Game_40000102
{
	public class Bullet_40000102 : MonoBehaviour {
		private float BulletSpeed=3f;
		private Vector3 MoveDirection;
		private bool IsTwoBullet;
		private byte PowerFlag;
		private Transform MyTransform;
		private bool IsMyBullet;
		private ushort BulletID;
		private UIPlayerGroup_40000102 PlayerGroup;
		private float TempTime;
		private Fish_40000102 FollowTargetFish;
		private float MaxDestroyTime;
		private  bool ControlValue=false;
		private Transform BeginPos;
		bool HasHit;
		bool IsCanMove;
		private bool IsJiQiRen;
		private byte btProcUserChairID;
		private float wait_long;
		void Awake()
		{
			MyTransform=transform;
		}
		/// <summary>
		/// Resets every field a previous use of this pooled bullet may have changed. The start
		/// point is the player group's bullet position transform, not the argument beginPos, and
		/// followTarget may be null for a free-flying shot.
		/// </summary>
		public void InitData(Fish_40000102 followTarget,UIPlayerGroup_40000102 playerGroup,Vector3 beginPos,bool isMyBullet,ushort bulletID, byte powerFlag,bool isTwoBullet,bool JiQiRen,byte ChairID)
		{
			FollowTargetFish=followTarget;
			PlayerGroup=playerGroup;
			IsMyBullet=isMyBullet;
			BulletID=bulletID;
			PowerFlag=powerFlag;
			IsTwoBullet=isTwoBullet;
			MoveDirection=transform.TransformDirection(Vector3.forward);
			MaxDestroyTime=0;
			HasHit=false;
			ControlValue=false;
			BeginPos=playerGroup.Trans_BulletPosition;
			IsCanMove=true;
			TempTime=0.02f;
			wait_long = 0;
			IsJiQiRen=JiQiRen;
			btProcUserChairID=ChairID;
		}
		void Update()
		{
			if(IsCanMove ==false) return;
			// The timer counts only while the bullet is outside the half-resolution bounds and
			// resets to zero as soon as it is back inside, so the bullet is destroyed only after
			// 60 continuous seconds outside.
			if(MaxDestroyTime<60f)
			{
				if(MyTransform.localPosition.x>GameManager_40000102.Instance.ResolutionWidth/2||MyTransform.localPosition.x<-GameManager_40000102.Instance.ResolutionWidth/2||MyTransform.localPosition.y>GameManager_40000102.Instance.ResolutionHeigth/2||MyTransform.localPosition.y<-GameManager_40000102.Instance.ResolutionHeigth/2)
				{
					MaxDestroyTime+=Time.deltaTime;
				}
				else
				{
					MaxDestroyTime=0;
				}
				if(MaxDestroyTime>=60f)
				{
					DestroyBullet();
					return;
				}
			}
			// Bounce off a side edge: negating the y euler angle mirrors the heading, and the
			// position is clamped back onto the edge so the bullet does not keep leaving the
			// screen.
			if(MyTransform.localPosition.x>GameManager_40000102.Instance.ResolutionWidth/2||MyTransform.localPosition.x<-GameManager_40000102.Instance.ResolutionWidth/2)
			{
				MyTransform.localEulerAngles=new Vector3(MyTransform.eulerAngles.x,-MyTransform.eulerAngles.y,0);
				if(MyTransform.localPosition.x>GameManager_40000102.Instance.ResolutionWidth/2)
				{
					MyTransform.localPosition=new Vector3(GameManager_40000102.Instance.ResolutionWidth/2,MyTransform.localPosition.y,MyTransform.localPosition.z);
				}
				if(MyTransform.localPosition.x<-GameManager_40000102.Instance.ResolutionWidth/2)
				{
					MyTransform.localPosition=new Vector3(-GameManager_40000102.Instance.ResolutionWidth/2,MyTransform.localPosition.y,MyTransform.localPosition.z);
				}
			}
			// Same bounce for the top and bottom edges, mirroring through the x euler angle
			// instead.
			if(MyTransform.localPosition.y>GameManager_40000102.Instance.ResolutionHeigth/2||MyTransform.localPosition.y<-GameManager_40000102.Instance.ResolutionHeigth/2)
			{
				MyTransform.localEulerAngles=new Vector3(-MyTransform.eulerAngles.x,MyTransform.eulerAngles.y,0);
				if(MyTransform.localPosition.y>GameManager_40000102.Instance.ResolutionHeigth/2)
				{
					MyTransform.localPosition=new Vector3(MyTransform.localPosition.x,GameManager_40000102.Instance.ResolutionHeigth/2,MyTransform.localPosition.z);
				}
				if(MyTransform.localPosition.y<-GameManager_40000102.Instance.ResolutionHeigth/2)
				{
					MyTransform.localPosition=new Vector3(MyTransform.localPosition.x,-GameManager_40000102.Instance.ResolutionHeigth/2,MyTransform.localPosition.z);
				}
			}
			// Follow mode runs only while the locked fish is alive, hittable and the state is not
			// GameState_Jiesuan; otherwise the bullet falls back to straight flight from where it
			// is.
			if(FollowTargetFish!=null&&!FollowTargetFish.IsDead&&FollowTargetFish.IsCanHit&&GameManager_40000102.Instance.CurrentGameState!=GameState.GameState_Jiesuan)
			{
				Vector3 faishpos = FollowTargetFish.GetFishLocalPosition();
				Vector3 beginpos= GamePoolManager_40000102.Instance.BulletSpawnPool.transform.InverseTransformPoint( BeginPos.position);
				// Unit direction in the x-y plane from the cannon's start point to the fish,
				// keeping the bullet's own z.
				Vector3 NewDistance = (new Vector3(faishpos.x,faishpos.y,MyTransform.localPosition.z)-new Vector3(beginpos.x,beginpos.y,MyTransform.localPosition.z)).normalized;

				float angle = Vector3.Angle (NewDistance, Vector3.right);
				float angley = Vector3.Angle (NewDistance, Vector3.down);
				// Vector3.Angle only returns 0 to 180 degrees, so the angle to down picks the
				// sign: direction (0,1,0) gives 90 to right and 180 to down, so the angle becomes
				// -90.
				if (angley > 90)
				{
					angle = -angle;
				}

				MyTransform.localEulerAngles=new Vector3(angle,90,0);
				// The position is recomputed from the start point each frame rather than stepped,
				// so the bullet stays on the line even as the fish moves. wait_long grows by 3 per
				// second, giving 750 units per second; after 0.5 s it is 1.5, or 375 units from
				// the start.
				wait_long+=Time.deltaTime*BulletSpeed;
				transform.localPosition=new Vector3(beginpos.x+250f*NewDistance.x*wait_long,beginpos.y+250f*NewDistance.y*wait_long,MyTransform.localPosition.z);
			}
			else
			{
				MyTransform.Translate(transform.TransformDirection( Vector3.forward)*Time.deltaTime*BulletSpeed,Space.World);
			}
		}
		public float GetBulletRotateAngle(Vector3 moveDirection,Transform parentTrans)
		{
			// Same sign rule as in Update, but measured against the parent's right and up axes: a
			// direction within 90 degrees of up gets a negative angle.
			float a=Vector3.Angle(moveDirection,parentTrans.InverseTransformDirection(Vector3.right));
			float b=Vector3.Angle(moveDirection,parentTrans.InverseTransformDirection(Vector3.up));
			if(b<90)
			{
				a=-a;
			}
			return a;
		}
		void OnTriggerEnter(Collider other)
		{	
			// HasHit makes sure a bullet reports at most one fish, even if several triggers fire
			// before it is despawned.
			if(HasHit||GameManager_40000102.Instance.CurrentGameState==GameState.GameState_Jiesuan)
			{
				return;
			}
            if (other.gameObject.layer==LayerMask.NameToLayer("Fish"))
            {	
                Fish_40000102 fish = other.gameObject.GetComponent<Fish_40000102>();
				// A bullet locked on a fish passes through other fish while its target is still
				// alive and hittable.
				if(FollowTargetFish!=null&&!FollowTargetFish.Equals(fish)&&FollowTargetFish.IsCanHit&&!FollowTargetFish.IsDead)
				{
					return;
				}
				// The bullet is despawned before the message is built. The fish position is read
				// afterwards from the fish, not from the bullet.
				HasHit=true;
				DestroyBullet();
                Vector3 faishpos =  fish.GetFishLocalPosition();
                float actualX = faishpos.x;
                float actualY = faishpos.y;
				if(IsMyBullet)
				{
					// Only the local player's hits convert the fish position to screen
					// coordinates. In both messages the coordinates are truncated to short.
					GameManager_40000102.Instance.RealPointToScreenPoint(ref actualX,ref actualY);
					CMD_C_HitFish Hitinfo=new CMD_C_HitFish();
					Hitinfo.dwBulletID=BulletID;
					Hitinfo.dwFishID=fish.FishData.dwFishID;
					Hitinfo.nCaptureNetX=(short)actualX;
					Hitinfo.nCaptureNetY=(short)actualY;
					GameManager_40000102.Instance.SendGameData(Hitinfo,180,268435458);
				}
				else if(GameUIManager_40000102.Instance.MyPlayerGroup.Direction==GameManager_40000102.Instance.GetFishPlayerDirection( PlayerGroup.HelJiQiRen_ID)&&IsJiQiRen==true)
				{
					CMD_C_RobotHitFishFromUser Hitinfo=new CMD_C_RobotHitFishFromUser();
					Hitinfo.btRobotChairID=btProcUserChairID;
					Hitinfo.dwBulletID=BulletID;
					Hitinfo.dwFishID=fish.FishData.dwFishID;
					Hitinfo.nCaptureNetX=(short)actualX;
					Hitinfo.nCaptureNetY=(short)actualY;
					GameManager_40000102.Instance.SendGameData(Hitinfo,180,268435476);
				}
            }
		}
		public void DestroyBullet()
		{
			Transform net=null;
			// The net prefab depends on both the shot type and PowerFlag: 1 selects the blue net,
			// 2 the red net, and any other value the default net. The _2 variants go with
			// IsTwoBullet and the _3 variants with the rest.
			if(IsTwoBullet)
			{
				if(PowerFlag==1)
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_NetBlue_2);
				}
				else if(PowerFlag==2)
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_NetRed_2);
				}
				else
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Net_2);
				}
			}
			else
			{
				if(PowerFlag==1)
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_NetBlue_3);
				}
				else if(PowerFlag==2)
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_NetRed_3);
				}
				else
				{
					net=GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Net_3);
				}
			}
			net.localPosition=transform.localPosition;
			net.localScale=Vector3.one;
			net.GetComponent<UINet_40000102>().PlayAni();
			// Stopping movement first keeps Update from running again on this instance. Removing
			// the ID is guarded, so calling this twice for one bullet does not fail on the
			// dictionary.
			IsCanMove=false;
			if(PlayerGroup.DicBullets.ContainsKey(BulletID))
			{
				PlayerGroup.DicBullets.Remove(BulletID);
			}
			// The net stays visible for 0.75 s for its animation, while the bullet returns to its
			// pool at once.
			GamePoolManager_40000102.Instance.NetSpawnPool.Despawn(net,0.75f);
			GamePoolManager_40000102.Instance.BulletSpawnPool.Despawn(transform);
		}
	}
}
