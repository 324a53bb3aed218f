/*
 * Drives one fish along its list of waypoints and keeps its hit, lock and visibility state up to
 * date. InitMoveData must run after FishData and FishPointList are set; it needs at least two
 * points. Each frame, Update handles the fade before removal, the fade during GameState_Jiesuan,
 * the global freeze by FishStopID, and hittability inside the screen. It removes the fish once it
 * has been on screen and then passes the edge margin, waits out each point's stop time, and then
 * steers toward the current waypoint. OnPress and the lock coroutine feed the player's lock-on and
 * fire input to GameUIManager_40000102.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Game_40000102
{
	public class Fish_40000102 : MonoBehaviour {
		public List<FishPoint> FishPointList;
		public CMD_S_FishTrace FishData;
		Vector3 MoveDirection;
		float MoveSpeed,StopTime;
		int PointIndex;
		Transform MyTransform;
		[HideInInspector]
		public bool IsCanMove;
		[HideInInspector]
		public bool IsCanSeen;
		[HideInInspector]
		public bool IsCanHit;
		public uint FishStopID;
		bool _IsDead;
		public UISprite[] UISprite_Fishs;
		public UISprite[] UISprite_Shadows;
		public UISprite UISprite_FishDead;
		public GameObject MyChildObj;
		[HideInInspector]
		public GameObject GroupFishObj;
		public float GroupFishScale=1f;
		public GameObject[] GroupFish2s;
		public float TargetFishScale=1f;
		public Transform Parent_GroupFish1;
		public Transform[] Parent_GroupFish2s;
		private float OldMagnitude;
		public bool IsShake;
		int HalfFishSize;
		[HideInInspector]
		public float DestroyTime;
		[HideInInspector]
		public byte GroupFishKind;
		TweenAlpha Tween_Alpha;
		bool WaveGo,IsCannotDown;
		public bool ISPlayBgAuodio;
		void Awake()
		{
			Tween_Alpha=GetComponent<TweenAlpha>();
		}
		void OnPress(bool isPress)
		{
			// The first press on a new fish sends the lock request and starts firing after 0.2 s.
			// A press on the fish that is already locked passes straight to the fire input. In
			// lock mode, a press on a fish that cannot be hit does nothing.
			if(GameUIManager_40000102.Instance.IsLock&&isPress)
			{
				if(GameManager_40000102.Instance.CurrentGameState!=GameState.GameState_Jiesuan&&IsCanHit==true)
				{
					if(this.Equals(GameUIManager_40000102.Instance.MyPlayerGroup.FollowTargetFish)==false)
					{
						GameUIManager_40000102.Instance.Send_LockFish(true,FishData.dwFishID,this);
						// The coroutine is started by name so that the release branch can stop it
						// by name before its 0.2 s delay ends.
						StartCoroutine("LockFishAndShoop");
					}
					else
					{
						if(GameUIManager_40000102.Instance.IsAutoShot==false)
						{
							GameUIManager_40000102.Instance.IsPressMouse=isPress;
						}
					}
				}
			}
			else
			{
				StopCoroutine("LockFishAndShoop");
				if(GameUIManager_40000102.Instance.IsAutoShot==false)
				{
					GameUIManager_40000102.Instance.IsPressMouse=isPress;
				}
			}
		}
		IEnumerator LockFishAndShoop()
		{
			yield return new WaitForSeconds(0.2f);
			if(GameUIManager_40000102.Instance.IsAutoShot==false)
			{
				GameUIManager_40000102.Instance.IsPressMouse=true;
			}
		}
		public void InitMoveData()
		{
			MyTransform=transform;
			// Point 0 is the start. SetMoveData aims from point 0 to point 1 and leaves PointIndex
			// at 1, the waypoint being approached.
			PointIndex=0;
			SetMoveData();
			float a=GetFishRotateAngle(MoveDirection,GameUIManager_40000102.Instance.Parent_FirstUI);
			MyTransform.localEulerAngles=new Vector3(a,90,0);
			IsCanSeen=false;
			HalfFishSize=GetHalfFishSize();
			WaveGo=false;
			IsCanMove=true;
			IsCanHit=false;
			_IsDead=false;
			// The collider is re-enabled here because setting IsDead to true disables it and
			// setting it back to false does not.
			GetComponent<Collider>().enabled=true;
			if(IsSpecailFish(FishData.btFishKind))
			{
				IsCannotDown=true;
			}
		}
		public bool IsSpecailFish( int fishKind)
		{
			if(FishData.btFishKind==20||FishData.btFishKind==24)
			{
				return true;
			}
			return false;
		}
		public void SetFishDepth(int depth)
		{
			// Sprites are layered below the given depth, one step per index. For depth 10 with no
			// group parent, the sprites get 9, 8, 7 and the shadows 9. With a group parent, sprite
			// 0 stays at 9 and the shadows drop to 8.
			for(byte i=0;i<UISprite_Fishs.Length;i++)
			{
				if(i==0&&Parent_GroupFish1!=null)
				{
					UISprite_Fishs[i].depth=depth-1;
				}
				else
				{
					if(UISprite_Fishs[i]!=null)
					{
						UISprite_Fishs[i].depth=depth-i-1;
					}
				}
			}
			if(UISprite_FishDead!=null)
			{
				UISprite_FishDead.depth=depth;
			}
			for(byte i=0;i<UISprite_Shadows.Length;i++)
			{
				if(Parent_GroupFish1!=null)
				{
					UISprite_Shadows[i].depth=depth-2;
				}
				else
				{
					UISprite_Shadows[i].depth=depth-1;
				}
			}
		}
		public void ShowOrHideShadow(bool isShow)
		{
			for(byte i=0;i<UISprite_Shadows.Length;i++)
			{
				UISprite_Shadows[i].gameObject.SetActive(isShow);
			}
		}
		public void SetGroupFishScale()
		{
			transform.localScale=new Vector3(1,GroupFishScale,GroupFishScale);
		}
		public void SetTargetFishScale()
		{
			transform.localScale=new Vector3(1,TargetFishScale,TargetFishScale);
		}
		public Vector3 GetFishLocalPosition()
		{
			if(MyTransform!=null)
			{
				// Positions are in Parent_FirstUI's space, the same space the screen bounds are
				// checked in. The transform fallback covers calls made before InitMoveData caches
				// MyTransform.
				return GameUIManager_40000102.Instance.Parent_FirstUI.InverseTransformPoint( ( MyTransform.position));
			}
			return GameUIManager_40000102.Instance.Parent_FirstUI.InverseTransformPoint( ( transform.position));
		}
		public  void  SetRedFish()
		{
			UISprite_Fishs[0].color=new Color(255,0,0);
		}
		private void SetMoveData()
		{
			// Speed and stop time come from the point the segment starts at, not the one it heads
			// to. Resetting OldMagnitude to a huge value makes the next distance check count as
			// approaching.
			MoveDirection=(FishPointList[PointIndex+1].MovePoint-FishPointList[PointIndex].MovePoint).normalized;
			MoveSpeed=FishPointList[PointIndex].MoveSpeed;
			StopTime=FishPointList[PointIndex].StopTime;
			PointIndex++;
			OldMagnitude=9e8f;
		}
		public float GetFishRotateAngle(Vector3 moveDirection,Transform parentTrans)
		{
			// Returns 0 to 180 degrees from the parent's right, negated when the direction lies
			// within 90 degrees of the parent's up: straight up gives -90, straight down gives 90.
			float a=Vector3.Angle(moveDirection,parentTrans.InverseTransformDirection(Vector3.right));
			float b=Vector3.Angle(moveDirection,parentTrans.InverseTransformDirection(Vector3.up));
			if(b<90)
			{
				a=-a;
			}
			return a;
		}
		public bool IsDead
		{
			get{return _IsDead;}
			set
			{
				// Only a true value changes the collider and IsCanHit.
				_IsDead=value;
				if(_IsDead)
				{
					if(collider==null) Debug.LogError("  collider == null");
					collider.enabled=false;
					IsCanHit=false;
				}
			}
		}
		int GetHalfFishSize()
		{
			// Config entries are indexed by fish kind minus one, so kinds start at 1. Kinds 28 and
			// 29 use the width of their FishKindGroup1 kind. A width of 120 gives 60.
			if(FishData.btFishKind==28||FishData.btFishKind==29)
			{
				return GameManager_40000102.Instance.ConfigData.fishTypeBaseMul[FishData.FishKindGroup1-1].nFishWidth/2;
			}
			return GameManager_40000102.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind-1].nFishWidth/2;
		}
		IEnumerator PlayWuKongAudio()
		{
		 	// The counter is set to 1 before loading, so other fish of this kind that arrive
		 	// during the download only increment it.
		 	GameUIManager_40000102.Instance.WuKon_Num=1;
			float bgvolume=0f;
			bgvolume=GameSet.BGMusicVolume;
			WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Audio/BackGround/DaShengGe.u3d"));
			yield return assets;
			GameUIManager_40000102.Instance.Audio_GameBG.clip=assets.assetBundle.mainAsset as AudioClip;
			GameUIManager_40000102.Instance.Audio_GameBG.volume=bgvolume;
			GameUIManager_40000102.Instance.Audio_GameBG.Play(); 
			// Unload(false) frees the bundle but keeps the loaded clip that is now playing.
			assets.assetBundle.Unload(false);
			Debug.LogWarning("播放悟空出场声音");
		}
		void Update()
		{
			// This countdown runs even for dead fish. It starts the alpha fade once, when 0.15 s
			// remain.
			if(DestroyTime>0)
			{
				DestroyTime-=Time.deltaTime;
				if(DestroyTime<=0.15f&&WaveGo==false)
				{
					WaveGo=true;
					if(Tween_Alpha!=null)
					{
						Tween_Alpha.enabled=true;
					}
				}
			}
			if(_IsDead)
			{
				return;
			}
			Vector3 fishPos=GetFishLocalPosition();
			if(GameManager_40000102.Instance.CurrentGameState==GameState.GameState_Jiesuan )
			{
				// During GameState_Jiesuan, the fish fades and loses its collider once it has
				// crossed the water-wave sprite's x position.
				if(fishPos.x>=GameUIManager_40000102.Instance.Trans_WaterWave.localPosition.x&&WaveGo==false)
				{
					if(Tween_Alpha!=null)
					{
						Tween_Alpha.enabled=true;
					}
					collider.enabled=false;
					WaveGo=true;
				}

			}

			// A fish whose FishStopID matches the active freeze skips all later steps, so its
			// movement and hittable state stay as they are until the freeze ends.
			if(GameUIManager_40000102.Instance.FishStopTime>0&&FishStopID==GameUIManager_40000102.Instance.FishStopID)
			{
				return;
			}
			if(fishPos.x>GameManager_40000102.Instance.ResolutionWidth/2||fishPos.x<-GameManager_40000102.Instance.ResolutionWidth/2||fishPos.y>GameManager_40000102.Instance.ResolutionHeigth/2||fishPos.y<-GameManager_40000102.Instance.ResolutionHeigth/2)
			{
				if(this.Equals(GameUIManager_40000102.Instance.MyPlayerGroup.FollowTargetFish))
				{
					// A locked fish that leaves the screen releases the local player's lock.
					GameUIManager_40000102.Instance.Send_LockFish(false,FishData.dwFishID,null);
				}
				IsCanHit=false;
			}
			else 
			{
				
				// For kind 24 this runs once per fish, on its first on-screen frame. Only the
				// first fish while the counter is zero or below starts the audio; later ones add
				// to the count.
				if(FishData.btFishKind==24&&ISPlayBgAuodio==true)
				{
					ISPlayBgAuodio=false;
					if(GameUIManager_40000102.Instance.WuKon_Num<=0)
					{
						StartCoroutine(PlayWuKongAudio());
					}
					else
					{
						GameUIManager_40000102.Instance.WuKon_Num+=1;
					}
					Debug.LogWarning("悟空数量："+GameUIManager_40000102.Instance.WuKon_Num);
				}
				
				IsCanHit=true;
			}
			// Removal uses a margin beyond the screen of half the fish width plus 40. With a width
			// of 1280 and a half size of 60, x must exceed 740. Fish that have not yet entered
			// this area are kept, which is how fish spawning off screen survive.
			if((fishPos.x>(GameManager_40000102.Instance.ResolutionWidth/2+HalfFishSize+40))||(fishPos.x<-(GameManager_40000102.Instance.ResolutionWidth/2+HalfFishSize+40))||(fishPos.y>(GameManager_40000102.Instance.ResolutionHeigth/2+HalfFishSize+40))||(fishPos.y<-(GameManager_40000102.Instance.ResolutionHeigth/2+HalfFishSize+40)))
			{
				if(IsCanSeen)
				{
					GameUIManager_40000102.Instance.DestroyFish(this,0);
					return;
				}
				else if(GameManager_40000102.Instance.CurrentGameState==GameState.GameState_Jiesuan )
				{
					return;
				}
			}
			else if(IsCanSeen==false)
			{
				IsCanSeen=true;
			}
			// The stop time pauses the fish before it starts along the current segment.
			if(StopTime>0)
			{
				StopTime-=Time.deltaTime;
				return;
			}
			if(IsCanMove==false)
			{
				return;
			}
			float currentMagnitude=(MyTransform.localPosition-FishPointList[PointIndex].MovePoint).sqrMagnitude;
			// The fish advances to the next waypoint once its distance to the current one starts
			// growing, meaning it has passed it. After the last point it keeps its heading until
			// the off-screen check removes it.
			if(OldMagnitude-currentMagnitude<0&&PointIndex<FishPointList.Count-1)
			{
				SetMoveData();
			} 
			else
			{
				OldMagnitude=currentMagnitude;
			}
			// Blending the current forward toward the target direction turns the fish smoothly.
			// The blended vector is not normalized, so the fish moves slightly slower while it
			// turns.
			Vector3 targetMoveDirecton=Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward),MoveDirection,Time.deltaTime*4f);
			MyTransform.Translate(Time.deltaTime*MoveSpeed*targetMoveDirecton,Space.World);
			float angle=GetFishRotateAngle(targetMoveDirecton,GameUIManager_40000102.Instance.Parent_FirstUI);
			MyTransform.localEulerAngles=new Vector3(angle,90,0);
			// For kinds with IsCannotDown set, any z rotation is cleared, but kind 20 is excluded
			// here, so only kind 24 is affected.
			if(IsCannotDown==true)
			{
				if(MyTransform.localEulerAngles.z!=0&&FishData.btFishKind!=20)
				{
					MyTransform.localEulerAngles=new Vector3(MyTransform.localEulerAngles.x,MyTransform.localEulerAngles.y,0);
				}
			}
		}
	}
}
