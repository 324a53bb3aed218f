/*
 * Runs the client side of a six-seat fish shooting table. It builds the seat UI, loads the fish,
 * particle and audio bundles, and turns keyboard and mouse input into cannon rotation, level
 * changes, lock requests and shot messages. It also plays out the hit results the server sends
 * back. Start launches asset loading, and the game manager is told to listen for network data only
 * after the fish prefabs, effect clip and particles are loaded. Live fish are tracked in FishList:
 * CreateFish fills it, and hit handling, bomb and red-fish chains and scene changes all remove
 * fish through DestroyFish. The settings, help, multiplier and settlement panels share the single
 * CurrentBoxObj slot, so opening one destroys whichever box is open.
 */
using UnityEngine;
using Game_Fish;
using System.Collections;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

namespace Game_40000106
{
	public class GameUIManager_40000106 : MonoBehaviour
	{

		/// <summary>
		/// Reads the game manager singleton on every access instead of caching it, so it always
		/// reflects the current instance.
		/// </summary>
		public GameManager_40000106 m_GameManager{
			get{
				return GameManager_40000106.Instance;
			}
		}

		/// <summary>
		/// Fish that can be hit, locked and chained. CreateFish adds a fish only when asked to, and
		/// DestroyFish removes it. Loops that destroy fish iterate over a copy, because DestroyFish
		/// changes this list.
		/// </summary>
		public List<Fish_40000106> FishList = new List<Fish_40000106>();
		public float TurnGunRate = 3;//一帧转的度数

		public GameObject Pre_PlayerGroup_Up;
		public GameObject Pre_PlayerGroup_Down;

		public GameObject Pre_MoneyAniDown;
		public GameObject Pre_MoneyAniUp;

		public GameObject Obj_YuZhenNote;
		public GameObject Obj_ExitNote;

		public GameObject Obj_SceneWave;
		public GameObject Obj_ZouMaDeng;

		public UILabel UILbl_ExitTime;
		public UILabel UILbl_ZouMaDeng;
		public UIButton	UIBtn_AutoShot;
		public UIButton UIBtn_CancelAutoShot;
		public UIButton UIBtn_LoackFish;
		public UIButton UIBtn_CancelLockFish;
		public UIButton UIBtn_Speed;
		public UIButton UIBtn_CancelSpeed;
		public UIButton UIBtn_beilv;
		public UIButton UIBtn_JieSuan;
		public UIButton UIBtn_GameSet;
		public UIButton UIBtn_Help;

		public AudioSource Audio_GameBG;
		public AudioSource Audio_HitAudio;
		public AudioSource Audio_ShotAudio;
		public AudioSource Audio_BigEffect;
		public AudioSource Audio_Wave;
		public AudioSource Audio_Gun;
		public AudioSource[] Audio_DeadFishs;

		/// <summary>
		/// Filled in Awake. Indices 0 to 2 are the bottom seats and 3 to 5 the rotated top seats,
		/// and each index doubles as the seat's Direction.
		/// </summary>
		public UIPlayerGroup_40000106[] PlayerGroups;//0,1,2,3,4,5

		public Transform Parent_GameUI;
		public Transform Parent_FirstUI;
		public Transform Parent_SecondUI;
		public Transform Parent_Fish;
		public Transform Trans_WaterWave;

		public UISlider BackgroundSlider;
		public UILabel UILbl_RoomName;

		/// <summary>
		/// Seconds left in the background wipe. ChangeSence sets it to 4, and Update counts it down
		/// and ends the wipe when it reaches zero.
		/// </summary>
		float ChangeSceneTime = 0.0f;
		/// <summary>
		/// Cooldown between local shots, set by IsPlayShotGun and counted down in Update. A shot is
		/// allowed only once it is at or below zero.
		/// </summary>
		float ShotGunIntervalTime = 0f;//射击间隔
		[HideInInspector]
		public float FishStopTime;
		[HideInInspector]
		public uint FishStopID;

		[HideInInspector]
		public UIPlayerGroup_40000106 MyPlayerGroup;

		Vector3 MouseDiretion;

		public  Camera UICamera;
		public  Camera FishCamera;

		public bool IsAutoShot = false;
		public bool IsShotAction = false;  

		public CameraShake ShakeControl;


		[HideInInspector]
		public UISettlement UI_Settlement;//UI结算
		[HideInInspector]
		public UIChat UI_Chat;
		[HideInInspector]
		public UIGameSet UI_GameSet;
		[HideInInspector]
		public UIHelp_40000106 UI_Help;
		public UIHelp_40000106 UI_Beilv;
		GameObject CurrentBoxObj;
		[HideInInspector]
		public bool IsYuZhenNote = false;
		[HideInInspector]
		public bool IsPressMouse = false;

		/// <summary>
		/// Seconds since the last shot action. Once it reaches the configured idle time, the exit
		/// countdown starts.
		/// </summary>
		private float ShotTimeOut = 0.0f;
		/// <summary>
		/// Seconds the exit prompt has been shown. Zero or less means the prompt is not running.
		/// </summary>
		private float ExitTimeOut = 0.0f;

		GameObject Obj_DingEffect;
		[HideInInspector]
		public bool IsLock = true;
		public bool IsCanLockFish = true;

		/// <summary>
		/// Fish prefabs indexed directly by fish kind. InitAsset fills slots 1 to 22, so slot 0 and
		/// slots above 22 stay null.
		/// </summary>
		private Object[] Assets_Fish = new Object[32];
		Dictionary<string,Object> Dic_Assets_FishDead = new Dictionary<string, Object>();
		Dictionary<string,Object> Dic_Assets_Particle = new Dictionary<string, Object>();

		/// <summary>
		/// Last fish IDs locked with the up and down keys. Update uses them to step to a different
		/// target on each press.
		/// </summary>
		private uint BigFishID = 0;
		private uint RedFishID = 0;

		/// <summary>
		/// Mouse position at the last rotation update. The mouse aims the cannon only when the
		/// position has changed since then.
		/// </summary>
		private Vector3 OldMouseVect;
		private Vector3 NewMouseVect;

		private bool IsJiaSuShot = false;

		/// <summary>
		/// Index of the last background track, or -1 before any has played. PlayBackgroundMusic
		/// tries to avoid repeating it.
		/// </summary>
		int OldBGAudioIndex = -1;

		/// <summary>
		/// Rolling depth counter handed out by GetFishLayer in steps of 2.
		/// </summary>
		private int FishLayer = 1;
		/// <summary>
		/// Each read advances the counter by 2 and returns it. When the counter reaches 2000, it
		/// resets to 0 and renumbers every live fish by reading this property again. For example,
		/// with three plain fish, they get 2, 4 and 6, and the outer call then returns 6. A fish
		/// carrying a group fish gives the group fish the new depth and takes that depth minus 3
		/// itself, so it draws beneath its passenger.
		/// </summary>
		public int GetFishLayer{
			get{
				if(FishLayer >= 2000){
					FishLayer = 0;
					//刷新一下的深度
					foreach(Fish_40000106 tempFish in FishList){
						if(tempFish.GroupFish1 != null){
							int Depth = GetFishLayer;
							tempFish.GroupFish1.GetComponent<Fish_40000106>().SetFishDepth(Depth);
							tempFish.SetFishDepth(Depth - 3);
						}else{
							tempFish.SetFishDepth(GetFishLayer);
						}
					}
				}else{
					FishLayer += 2;
				}
				return FishLayer;
			}
		}
		
		public AudioClip AudioClip_HitCoin;
		public AudioClip AudioClip_Shot;
		public AudioClip AudioClip_Shot2;
		public AudioClip AudioClip_SwitGun;
		AudioClip AudioClip_BigEffect;

		private Dictionary<string,AudioClip> FishAudio = new Dictionary<string, AudioClip>();
		private Dictionary<int,Texture> BgTexture = new Dictionary<int, Texture>();


		/// <summary>
		/// Red fish that CreateCircleFish checks before spawning its ring. It is cleared on every
		/// scene change.
		/// </summary>
		private List<Fish_40000106> DeadRedFishList = new List<Fish_40000106>();

		private UIShowBox UI_ShowBox;
		/// <summary>
		/// True while the message box bundle loads. ShowBoxMsg drops messages during that time
		/// instead of starting a second load.
		/// </summary>
		private bool IsCreatingShowBox = false;

		public bool isSpeed = false;//加速射击

		[HideInInspector]
		public int WuKon_Num;

		/// <summary>
		/// Creates the six seat groups. Their order fixes which PlayerGroups index is which screen
		/// position.
		/// </summary>
		void Awake()
		{
			PlayerGroups = new UIPlayerGroup_40000106[6]; 
			// Bottom row: instances of the down prefab at x = -380, -30 and 320, unrotated, as
			// indices 0, 1 and 2.
			for(int i = 0; i < 3;i ++){
				float posX = 0;
				if(i == 0){
					posX = -380;
				}else if(i == 1){
					posX = -30;
				}else if(i == 2){
					posX = 320;
				}
				GameObject playerGourpObj = Instantiate(Pre_PlayerGroup_Down) as GameObject;
				playerGourpObj.transform.parent = Parent_GameUI;
				playerGourpObj.transform.localPosition = new Vector3(posX,0,0);
				playerGourpObj.transform.localScale = Vector3.one;
				playerGourpObj.transform.localEulerAngles = Vector3.zero;
				playerGourpObj.name = "Player_" + i;

				PlayerGroups[i] = playerGourpObj.GetComponent<UIPlayerGroup_40000106>();
				PlayerGroups[i].Init(i);
				PlayerGroups[i].Direction = i;//0,1,2：下左中右
			}

			// Top row: the up prefab rotated 180 degrees, with x running 320, -30, -380. The
			// rotation mirrors the layout, so on screen index 3 sits above index 2 and index 5
			// above index 0.
			for(int i = 0; i < 3;i ++){
				float posX = 0;
				if(i == 0){
					posX = 320;
				}else if(i == 1){
					posX = -30;
				}else if(i == 2){
					posX = -380;
				}
				GameObject playerGourpObj = Instantiate(Pre_PlayerGroup_Up) as GameObject;
				playerGourpObj.transform.parent = Parent_GameUI;
				playerGourpObj.transform.localPosition = new Vector3(posX,0,0);
				playerGourpObj.transform.localScale = Vector3.one;
				playerGourpObj.transform.localEulerAngles = new Vector3(0,0,180);
				playerGourpObj.name = "Player_" + (i + 3);

				PlayerGroups[i + 3] = playerGourpObj.GetComponent<UIPlayerGroup_40000106>();
				PlayerGroups[i + 3].Init(i + 3);
				PlayerGroups[i + 3].Direction = i + 3;//3,4,5：上右中左 
			}
		}
		/// <summary>
		/// Start the specified GameSetconfig.
		/// </summary>
		void Start()
		{	
			// Starts in lock mode. This branch of OnBtnLockFish never touches MyPlayerGroup, which
			// is still unset at this point.
			OnBtnLockFish_ok();
			InitEvent();
			//同鱼层碰撞无效  
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"), LayerMask.NameToLayer("Fish"));
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));          
			Obj_ZouMaDeng.SetActive(false);
			BackgroundSlider.thumb.gameObject.SetActive(false);//过场时启动
			Obj_YuZhenNote.SetActive(false);
			Obj_ExitNote.SetActive(false);

			StartCoroutine(PlayBackgroundMusic());//创建游戏背景音乐
			// InitAsset runs as a coroutine, so the pool setup below runs before the fish prefabs
			// finish loading.
			StartCoroutine(InitAsset());
			//初始化渔网的子弹池
			GamePoolManager_40000106.Instance.InitAsset();
			GamePoolManager_40000106.Instance.InitBulletPool();
			GamePoolManager_40000106.Instance.InitNetPool();
			GamePoolManager_40000106.Instance.InitMoneyGoldPool();
			GamePoolManager_40000106.Instance.InitMoneyNumPool();

			if(GameSet.IsOpenHelpOnStart){
				OnBtnHelp();//进来就点开帮助按钮
			}
			if(GameSet.QualityLevel == 0)
				Obj_SceneWave.SetActive(false);
		}
		
		public IEnumerator PlayBackgroundMusic(){
			float bgvolume = 0;
			bgvolume = GameSet.BGMusicVolume;
			// Makes up to five random draws from 0 to 2 and keeps the first one that differs from
			// the last track. If all five draws match the last track, OldBGAudioIndex stays
			// unchanged and that track repeats. On the first call, -1 never matches, so the first
			// draw is used.
			for(int i = 0; i < 5; i ++){//三首背景乐曲
				int index = UnityEngine.Random.Range(0,3);
				if(index != OldBGAudioIndex){
					OldBGAudioIndex = index;
					break;
				}
			}
			// The bundle name is built from the chosen index, for example BG1.u3d for index 1.
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Audio/BackGround/BG"+ OldBGAudioIndex +".u3d"));
			yield return assets;

			AudioClip audioClip =(assets.assetBundle.mainAsset as AudioClip);

			Audio_GameBG.clip = audioClip;
			Audio_GameBG.volume = bgvolume;
			Audio_GameBG.Play();

			// Unload(false) releases the bundle but keeps the clip already extracted from it, so
			// the music keeps playing.
			assets.assetBundle.Unload(false);
		}
		private IEnumerator InitAsset()
		{
			Debug.Log("开始初始化鱼 111111");
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/FishA.u3d"));
			yield return assets;
			Object asset;
			// Prefab names are zero-padded to two digits, for example Fish_07, and each one goes
			// into the slot matching its kind.
			for (int i = 1; i <=14; i++) {
				Assets_Fish[i] = asset = assets.assetBundle.Load ("Fish_" + string.Format ("{0:D2}", i));
				yield return asset;
			}

			assets.assetBundle.Unload(false);

			// The second bundle holds kinds 15 and 16. The third holds kinds 17 to 22.
			assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/FishB.u3d"));
			yield return assets;
			Assets_Fish[15] = asset = assets.assetBundle.Load ("Fish_" + string.Format ("{0:D2}", 15));;
			yield return asset;
			Assets_Fish[16] = asset = assets.assetBundle.Load ("Fish_" + string.Format ("{0:D2}", 16));;
			yield return asset;

			assets.assetBundle.Unload(false);

			assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/FishC.u3d"));
			yield return assets;
			for (int i = 17; i <=22; i++) {
				Assets_Fish[i] = asset = assets.assetBundle.Load ("Fish_" + string.Format ("{0:D2}", i));
				yield return asset;
			}

			assets.assetBundle.Unload(false);

			assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Audio/Game/BigEffect.u3d"));
			yield return assets;
			AudioClip_BigEffect = (assets.assetBundle.mainAsset as AudioClip);

			assets.assetBundle.Unload(false);

			assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/Particles.u3d"));
			yield return assets;
			// The particles are stored by name in Dic_Assets_Particle. HandleHitFish and
			// DestroyBombFishs look them up by these exact keys.
			List<string> particleNameList = new List<string>();
			particleNameList.Add("Particle_Boom");
			particleNameList.Add("Particle_Hainabaichuan");
			particleNameList.Add("Particle_Tooth");
			
			for(int i = 0;i < particleNameList.Count;i ++){
				Object obj_Particle = null;
				obj_Particle = assets.assetBundle.Load (particleNameList[i] ,typeof(GameObject));
				yield return obj_Particle;
				
				Dic_Assets_Particle.Add(particleNameList[i],obj_Particle);
				
			}
			assets.assetBundle.Unload(false);
			

			Debug.Log("初始化资源完成!!!!");

			// Network listening starts only here, after every load above has finished, so incoming
			// fish and hit messages find their prefabs and particles ready.
			GameManager_40000106.Instance.GameBase_StartListenData();//监听网络数据
		}

		/// <summary>
		/// 初始化各按钮事件
		/// </summary>
		void InitEvent()
		{
			// Each mode has a button pair, and the visible button reflects the current mode.
			// SetIsAutoShot(true) shows UIBtn_AutoShot, so clicking that button cancels auto
			// shooting, and clicking the cancel button turns it back on. The lock and speed pairs
			// follow the same pattern.
			EventDelegate.Set(UIBtn_AutoShot.onClick,OnBtnCancelAutoShot);
			EventDelegate.Set(UIBtn_CancelAutoShot.onClick,OnBtnAutoShot);
			EventDelegate.Set(UIBtn_JieSuan.onClick,OnBtnJieSuan);
			EventDelegate.Set(UIBtn_GameSet.onClick,OnBtnGameSet);
			EventDelegate.Set(UIBtn_Help.onClick,OnBtnHelp);
			EventDelegate.Set(UIBtn_LoackFish.onClick,OnBtnCanSelLockFish);
			EventDelegate.Set(UIBtn_CancelLockFish.onClick,OnBtnLockFish_ok);

			EventDelegate.Set(UIBtn_Speed.onClick,OnBtnCancelSpeed);
			EventDelegate.Set(UIBtn_CancelSpeed.onClick,OnBtnSpeed);
			EventDelegate.Set(UIBtn_beilv.onClick,OnBtnBeilv);
		}

		void Update ()
		{
			// The slider moves 0.25 per second over the 4 seconds set by ChangeSence, taking it
			// from 1 to 0 as the new background is revealed. When the time runs out, the thumb
			// tween replays, and the scene ends one second later in InvokeChangeSceneEnd.
			if (ChangeSceneTime > 0)
			{
				ChangeSceneTime -= Time.deltaTime;
				BackgroundSlider.value -= 0.25f * Time.deltaTime;
				if (ChangeSceneTime <= 0f){
					BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
					BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
					BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();
					Invoke("InvokeChangeSceneEnd",1f);
				}			
			}
			
			if(FishStopTime > 0f){
				FishStopTime -= Time.deltaTime;
			}
			
			// IsPressMouse is set elsewhere. Releasing either mouse button clears it, which ends
			// mouse-held shooting.
			if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)){
				IsPressMouse = false;
			}
			
			if (m_GameManager.PaoDianLeftTime > 0) {
				m_GameManager.PaoDianLeftTime -= Time.deltaTime;
			}
			if (ShotGunIntervalTime > 0) {
				ShotGunIntervalTime -= Time.deltaTime;
			}
			
			// Input is processed only after this client knows its seat and has the server config,
			// since the cannon values and timeouts below come from that config.
			if(MyPlayerGroup != null && m_GameManager.HasReceiveConfigData){
				//判断退出游戏
				if (Input.GetKeyDown(KeyCode.Escape)){
					if(MyPlayerGroup.FollowTargetFish != null)
						Send_LockFish(false,MyPlayerGroup.FollowTargetFish.FishData.dwFishID,null);//发送锁定鱼
					OnBtnJieSuan();
				}
				//锁定鱼
				if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && UI_Chat == null){
					if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)){
						// Up or W cycles through big fish, meaning kinds 14 to 20. It takes the
						// first fish in list order whose ID exceeds the last one locked, and wraps
						// to the first fish when none does. For example, with IDs [5, 9, 12] in
						// order and BigFishID 9, it locks 12. The next press finds nothing above
						// 12 and locks 5.
						List<Fish_40000106> BigFishList = new List<Fish_40000106>();
						for (int i = 0; i < FishList.Count; i++)
						{
							if (FishList[i].FishData.btFishKind >= 14 && FishList[i].FishData.btFishKind <= 20)
							{
								BigFishList.Add(FishList[i]);
							}				
						}
						bool IsHaveFish = false;
						for (int i = 0; i < BigFishList.Count; i++){
							if (BigFishList[i].FishData.dwFishID > BigFishID){
								IsHaveFish = true;
								BigFishID = BigFishList[i].FishData.dwFishID;
								Send_LockFish(true, BigFishList[i].FishData.dwFishID, BigFishList[i]);
								break;
							}
						}
						if (!IsHaveFish){
							if (BigFishList.Count > 0){
								BigFishID =BigFishList[0].FishData.dwFishID;
								Send_LockFish(true, BigFishList[0].FishData.dwFishID, BigFishList[0]);
							}				
						}
					}else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)){
						List<Fish_40000106> RedFishList = new List<Fish_40000106>();
						for (int i = 0; i < FishList.Count; i++){
							if (FishList[i].FishData.btFishKind == 21){
								RedFishList.Add(FishList[i]);
							}
						}
						bool IsHaveFish = false;
						for (int i = 0; i < RedFishList.Count; i++){
							if (RedFishList[i].FishData.dwFishID > RedFishID){
								IsHaveFish = true;
								RedFishID = RedFishList[i].FishData.dwFishID;
								Send_LockFish(true, RedFishList[i].FishData.dwFishID, RedFishList[i]);
								break;
							}
						}
						if (!IsHaveFish){
							if (RedFishList.Count > 0){
								RedFishID =RedFishList[0].FishData.dwFishID;
								Send_LockFish(true, RedFishList[0].FishData.dwFishID, RedFishList[0]);
							}	
						}
					}
				}
				if (UI_Chat == null){
					// Releasing any of the lock keys unlocks the current target, so a hotkey lock
					// lasts only while the key is held.
					if (Input.GetKeyUp(KeyCode.S) ||Input.GetKeyUp(KeyCode.DownArrow) ||Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow)){
						if(MyPlayerGroup.FollowTargetFish != null)
							Send_LockFish(false,MyPlayerGroup.FollowTargetFish.FishData.dwFishID,null);//发送锁定鱼
					}
				}
				//射击
				IsShotAction = ( UI_Chat == null && Input.GetKey(KeyCode.Space) || IsPressMouse || IsAutoShot);
				// Any shot action resets the idle timer and hides the exit prompt.
				ShotTimeOut += Time.deltaTime;
				if (IsShotAction){
					ShotTimeOut = 0;
					if (ExitTimeOut > 0){
						Obj_ExitNote.SetActive(false);
					}
					ExitTimeOut = 0f;
				}
				
				// After the idle limit, the prompt shows a countdown of whole seconds. For
				// example, with iClientExitTimes 10 and 3.4 s elapsed, (int)3.4 = 3, so the label
				// reads 7. At zero the game quits, and the return skips the rest of this frame's
				// input.
				if (ShotTimeOut >= m_GameManager.ConfigData.iClientNotOperateTipTimes){
					
					if (ExitTimeOut <= 0){
						ExitTimeOut = 0;
						Obj_ExitNote.SetActive(true);
					}
					
					ExitTimeOut += Time.deltaTime;
					int temp = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut;
					if (temp <= 0){
						m_GameManager.GameBase_QuitGame();
						return;
					}
					
					UILbl_ExitTime.text = temp.ToString();
				}
				
				// Aiming runs every frame. Shooting runs only on frames with a shot action and is
				// further gated by IsPlayShotGun.
				RotationGun();
				if (IsShotAction){
					IsPlayShotGun();
				}
				// 改炮
				if (UI_Chat == null){
					// Scrolling down, comma, minus or PageDown steps the cannon level down. The
					// opposite inputs step it up, with wrap-around in ChangGunCode.
					if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma) || Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.PageDown))
						ChangGunCode(true);
					else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period) || Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.PageUp))
						ChangGunCode(false);
				}

				//改炮倍数
				if(Input.GetKeyDown(KeyCode.Home)){
					m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
					MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
				}else if(Input.GetKeyDown(KeyCode.End)){
					m_GameManager.MyGunLevel = 0;
					MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
				}
			}
		}
		
		public void RotationGun()
		{
			// If the cursor is over an object tagged paozuo, aiming is skipped for this frame.
			Ray ray = UICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,100) && hit.transform.tag == "paozuo")//检测鼠标附近有无炮座,防止转一半遮住了炮座立马有转回去
			{
				return;
			}
			
			// Manual aiming applies only while no fish is locked.
			if(MyPlayerGroup.FollowTargetFish == null){
				if(Input.GetKey(KeyCode.LeftArrow)){
					// The arrow keys turn the cannon at 40 degrees per second. localEulerAngles
					// reports 0 to 360, so the accepted ranges are 0 to 90 and 270 to 365. A step
					// that would leave that cone is rejected, leaving the cannon at its last
					// angle. For example, at z = 89.8 a left step to 90.5 is ignored.
					float zValue = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
					zValue += Time.deltaTime * 40;
					if((zValue>=-5f&&zValue<=90f) ||(zValue >= 270 && zValue <= 365)){
						MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0,0,zValue);
					}
				}else if(Input.GetKey(KeyCode.RightArrow)){
					float zValue = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
					zValue -= Time.deltaTime * 40;
					if((zValue >= -5f && zValue <= 90f) || (zValue >= 270 && zValue <= 365)){
						MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0,0,zValue);
					}
				}else{
					NewMouseVect = Input.mousePosition;
					// Mouse aiming updates only when the cursor is inside the window and has moved
					// since the last update.
					if (NewMouseVect.x >= 0 && NewMouseVect.x <= Screen.width && NewMouseVect.y >= 0 && NewMouseVect.y <= Screen.height &&  !NewMouseVect.Equals(OldMouseVect)){
						//上一个点击的位置，和当前点击的位置不能有偏移角度，如果有一个角度范围的话才会做移动相继的处理
						OldMouseVect = NewMouseVect;
						Vector3 mousePos = m_GameManager.ScreenPointToRealPoint2(Input.mousePosition.x,Input.mousePosition.y,0);
						MouseDiretion =(mousePos - new Vector3(MyPlayerGroup.LocalTransCenterPos.x,MyPlayerGroup.LocalTransCenterPos.y,mousePos.z)).normalized;
						// Vector3.Angle is unsigned, from 0 to 180, so z ends up between -90 and
						// 90. Aiming straight up gives 90 - 90 = 0, and aiming right gives -90.
						float degreeAngle  = Vector3.Angle(MouseDiretion,Vector3.right);
						MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0,0,degreeAngle-90);
					}
				}
			}
		}
		
		
		/// <summary>
		/// 改变炮,每调用一次改一次炮  UP向上
		/// </summary>
		/// <param name="UpOrDown">Up or down.</param>
		public void ChangGunCode(bool UpOrDown)
		{
			// The switch sound plays even when the level then wraps around.
			PlayerChangGunCodeAudio();
			// true steps down and wraps to the top. For example, with four levels, level 0 goes to
			// 3. false steps up, and level 3 wraps to 0.
			if (UpOrDown){
				if (m_GameManager.MyGunLevel > 0){
					m_GameManager.MyGunLevel--;
				}else{
					m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
				}
				MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
			}else{
				if (m_GameManager.MyGunLevel < m_GameManager.ConfigData.nCannonLevelValSize - 1){
					m_GameManager.MyGunLevel++;
				}else{
					m_GameManager.MyGunLevel = 0;
				}
				MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
			}
		}
		
		private void PlayerChangGunCodeAudio(){
			Audio_Gun.volume = GameSet.GameMusicVolume;
			Audio_Gun.PlayOneShot(AudioClip_SwitGun);			
		}
		
		/// <summary>
		/// 是否可以射击炮弹
		/// </summary>
		public void IsPlayShotGun()
		{
			// A shot needs the game outside settlement, no YuZhen notice shown, the cooldown
			// expired, and the start-of-game money check passed.
			if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && !IsYuZhenNote) {
				if (ShotGunIntervalTime <= 0){
					if(m_GameManager.IsEnoughMoneyOnStart){
						// The player must afford the current cannon value and have fewer live
						// bullets than the configured on-screen cap. Otherwise the frame passes
						// silently.
						if(m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel]
						   && MyPlayerGroup.DicBullets.Count < m_GameManager.ConfigData.nBulletCountInSereen){
							// Bullet IDs run from 1 to 60001. At 60000 the check fails and the ID
							// becomes 60001. On the next shot it is reset to 0 and then
							// incremented to 1.
							if (GameManager_40000106.Instance.BulletIDControl > 60000) {
								GameManager_40000106.Instance.BulletIDControl = 0;
							}
							GameManager_40000106.Instance.BulletIDControl ++;
							// Groups with PowerFlag 1 use the alternate shot sound.
							if(MyPlayerGroup.PowerFlag == 1){
								Audio_ShotAudio.volume = GameSet.GameMusicVolume;
								Audio_ShotAudio.PlayOneShot(AudioClip_Shot2);
							}
							else{
								Audio_ShotAudio.volume = GameSet.GameMusicVolume;
								Audio_ShotAudio.PlayOneShot(AudioClip_Shot);
							}
							//调用客户端射击子弹
							MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2,
							                      GameManager_40000106.Instance.BulletIDControl ,
							                      m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],
							                      MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z,
							                      false,
							                      0);

							// Holding D or having speed mode on gives a 0.095 s interval,
							// otherwise 0.17 s. While the chat UI exists, speed mode is ignored.
							if(UI_Chat == null){
								if(Input.GetKey(KeyCode.D) || isSpeed){//加速射击
									ShotGunIntervalTime = 0.095f;
								}else{
									ShotGunIntervalTime = 0.17f;
								}
								
							}else{
								ShotGunIntervalTime = 0.17f;
							}

							//发送射击子弹信息包到服务端
							CMD_C_UserShoot msg = new CMD_C_UserShoot();
							msg.byCannonLevelIndex = m_GameManager.MyGunLevel;
							msg.dwBulletID = GameManager_40000106.Instance.BulletIDControl;
							// The angle is sent in tenths of a degree. For example, 45.34 degrees
							// becomes 453.
							msg.fAngle = (short)Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z*10);
							m_GameManager.SendGameData(msg,(int)MsgID.enMsgID_GameServer,(int)GameServerMsgID.enSubID_C_Shoot);
						}
					}else{
						// Shown only when the start-of-game money check failed. ShowBoxMsg drops
						// repeats while the box is loading.
						ShowBoxMsg("您的富贵豆低于"+m_GameManager.ConfigData.iClientLessMoneyTip+"无法进行射击！");
					}
				}
			}
		}
		
		/// <summary>
		/// Updates the local lock target immediately, then informs the server. Unlocking passes
		/// null, which clears the local target.
		/// </summary>
		public void Send_LockFish(bool isLock,uint fishID,Fish_40000106 lockFish)//发送锁定鱼
		{
			MyPlayerGroup.SetLockFish(lockFish);
			CMD_C_LockFish msg = new CMD_C_LockFish ();
			msg.btLock = isLock ? (byte)1 : (byte)0;
			msg.dwFishID = fishID;
			m_GameManager.SendGameData(msg,(int)MsgID.enMsgID_GameServer,(int)GameServerMsgID.enSubID_C_LockFish);
		}
		
		//处理命中鱼
		public void HandleHitFish(CMD_S_HitFish hitFishMsg,List<HitSubFishItem> hitFishItemList)
		{
			
			Fish_40000106 hitFish = null;
			// Maps the server chair to a seat index. Results outside 0 to 5 abort the hit, since
			// they would index past PlayerGroups.
			int direction = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);
			if(direction < 0 || direction > 5)
				return;
			// Seat money is updated only for a seat whose group is active.
			if(PlayerGroups[direction].gameObject.activeInHierarchy){
				PlayerGroups[direction].ChangeMoney(hitFishMsg.iFishScore);
			}
			// 播放捕捉到鱼的声音
			if(GameSet.GameMusicVolume > 0 && hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation){
				//我打死了鱼根据自己的配置文件来
				StartCoroutine (GetFishAudioPathByFishKind (hitFishMsg.btFishKind));
			}
			Vector3 moneyPos = PlayerGroups[direction].Trans_Center.position;
			
			// 钱的每一个点
			List<MoneyPoint> moneyPointList = new List<MoneyPoint>();
			float destroyTime = 0f;
			
			// A random 0 or 1 passed down to the bomb chain.
			int effectType = UnityEngine.Random.Range(0,2);
			// Only the first fish with the hit ID is handled. The break at the end of the match
			// stops the search.
			for(int i = 0,len=FishList.Count;i < len;i ++){
				if(FishList[i]==null)
					continue;
				if (FishList[i].FishData.dwFishID == hitFishMsg.dwFishID){
					hitFish = FishList[i];

					switch (hitFishMsg.btFishKind)
					{
					// For a bomb, the payout is the kind's base multiple times the cannon value of
					// the shot. It takes 3 s, then starts the screen-wide chain in
					// DestroyBombFishs.
					case 19://炸弹
						int fishBeiLv1 = m_GameManager.ConfigData.fishTypeBaseMul[hitFish.FishData.btFishKind-1].nBaseMultiple;
						int baoMoney = fishBeiLv1 * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						destroyTime = 3f;
						PlayDeadAnimation(hitFish,moneyPos,baoMoney,fishBeiLv1,moneyPointList,ref destroyTime);
						
						// Bumping the generation makes any running circle spawner stop at its next
						// circle check, so no new fish appear while the bomb clears the board.
						StopCoroutine("CreateCircleFish");
						CircleFishGeneration++;
						StartCoroutine(DestroyBombFishs(hitFishMsg,hitFishItemList, moneyPos,hitFish.GetFishLocalPosition(), moneyPointList, effectType,destroyTime));

						GameObject particleObj1 = Instantiate(Dic_Assets_Particle["Particle_Boom"]) as GameObject;
						particleObj1.transform.parent =Parent_FirstUI;
						particleObj1.transform.position = hitFish.gameObject.transform.position;
						particleObj1.transform.localScale = Vector3.one;
						Destroy(particleObj1,5);
						break;
					// For a red fish, every fish of its carried kind dies with it through
					// DestroyRedFishs, using the 2 s time minus 0.1 s.
					case 21:
						int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[hitFish.FishData.btFishKind-1].nBaseMultiple;
						int money = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						destroyTime = 2f;
						PlayDeadAnimation(hitFish,moneyPos,money,fishBeiLv,moneyPointList,ref destroyTime);
						
						GameObject particleObj2 = Instantiate(Dic_Assets_Particle["Particle_Hainabaichuan"]) as GameObject;
						particleObj2.transform.parent =Parent_FirstUI;
						particleObj2.transform.position = hitFish.gameObject.transform.position;
						particleObj2.transform.localScale = Vector3.one;
						Destroy(particleObj2,5);
						bool isYellowThunder = false;
						DestroyRedFishs(hitFishMsg,moneyPos,hitFish.GetFishLocalPosition(),moneyPointList,effectType,destroyTime - 0.1f,isYellowThunder);
						break;
					// The multiplier is score divided by cannon value. For example, 3000 / 10 =
					// 30. Only the carried urchin is shown afterwards, through DaSiHaiDan.
					case 22://大四喜
						destroyTime = 0.2f;
						int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						PlayDeadAnimation(hitFish,moneyPos,hitFishMsg.iFishScore,beiLv,moneyPointList,ref destroyTime);
						//只播放大四喜海胆
						CMD_S_FishTrace newFishData = new CMD_S_FishTrace(); 
						newFishData.btFishKind = hitFishMsg.FishKindGroup1;
						StartCoroutine(DaSiHaiDan(newFishData,hitFish.GetFishLocalPosition(),destroyTime));
						break;
					// destroyTime is 0 here, so PlayDeadAnimation derives it from the fish's
					// animation and writes it back through ref.
					default://如果是其它的则根据原来的方式创建
						int beiLv1 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						PlayDeadAnimation(hitFish,moneyPos,hitFishMsg.iFishScore,beiLv1,moneyPointList,ref destroyTime);
						break;
					}
					//捕获到鱼之后马上得到鱼的爆炸时间
					break;
				}
			}
			
			if(hitFish != null && hitFish.IsShake){
				ShakeControl.Shake();//摄像头抖动
			}
			
			// If the bomb or red fish is not in this client's list, the chain still runs from the
			// capture-net position in the message, with the same timings as above. The red-fish
			// chain then uses yellow thunder.
			if(hitFishMsg.btFishKind == 19){//只转炸弹
				if(hitFish == null){
					ShakeControl.Shake();//摄像头抖动
					Vector3 fishLocalPos = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX,hitFishMsg.nCaptureNetY);
					destroyTime = 3f;
					StartCoroutine(DestroyBombFishs(hitFishMsg,hitFishItemList,moneyPos,fishLocalPos, moneyPointList, effectType,destroyTime));
				}
			}else if(hitFishMsg.btFishKind == 21){
				if(hitFish == null){
					Vector3 fishLocalPos = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX,hitFishMsg.nCaptureNetY);
					destroyTime = 2f;
					bool isYellowThunder = true;
					DestroyRedFishs(hitFishMsg,moneyPos,fishLocalPos,moneyPointList,effectType,destroyTime,isYellowThunder);
				}
			}
			
			
			// A destroyTime still at 0 defaults to 2 s. Coins fly 0.1 s before the fish is
			// destroyed, and only when the hit fish was found, since its kind chooses the coin
			// count.
			if(moneyPointList.Count > 0){
				if(destroyTime == 0)
					destroyTime = 2f;
				if(hitFish != null)
					StartCoroutine(CreateMoneyGameObjectList(moneyPointList,destroyTime - 0.1f,hitFish.FishData.btFishKind));
			}
			// When the fish is not found, only a pooled net is shown at the capture point, sized
			// by the cannon's show number, and returned after 0.75 s.
			if(hitFish == null){
				Transform netTrans = null;
				if(m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2)
					netTrans = GamePoolManager_40000106.Instance.NetSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_Net_2);
				else{
					netTrans = GamePoolManager_40000106.Instance.NetSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_Net_3);
				}
				netTrans.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX,hitFishMsg.nCaptureNetY,-400,false);
				netTrans.localScale = Vector3.one;
				GamePoolManager_40000106.Instance.NetSpawnPool.Despawn(netTrans,0.75f);
			}
			// Integer multiplier for the seat's money banner. For example, 450 / 20 = 22.
			// direction > 2 tells the banner it belongs to a top seat.
			int fishBeiLv2 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
			PlayerGroups[direction].AddMoneyAnimation (hitFishMsg.iFishScore,fishBeiLv2,direction > 2);
			//音效
			bool isPlayEffectAudio = false;
			
			// Kinds 18 to 21 also trigger the reward effect and the big-effect sound.
			if(hitFishMsg.btFishKind ==18 || hitFishMsg.btFishKind == 19 || hitFishMsg.btFishKind == 20 || hitFishMsg.btFishKind == 21){
				isPlayEffectAudio = true;
				PlayerGroups[direction].ShowMoneyRewardEffect(hitFishMsg.iFishScore,false);
			}
			if(isPlayEffectAudio){
				Audio_BigEffect.volume = GameSet.GameMusicVolume;
				Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
			}
		}
		private IEnumerator DaSiHaiDan(CMD_S_FishTrace newFishData,Vector3 Vect,float waitimer)
		{
			// Waits so the urchin appears as the hit fish's death starts.
			yield return new WaitForSeconds(waitimer);

			List<FishPoint> Fish_Poin = new List<FishPoint>();

			Fish_Poin.Add(new FishPoint(){MovePoint = Vect});
			//创建海胆
			GameObject FishGone = CreateFish(newFishData,Fish_Poin,215,false,false);
			Fish_40000106 FishGone_fish = FishGone.GetComponent<Fish_40000106>();
			if(FishGone_fish){
				FishGone_fish.UISprite_Fishs[0].enabled = false;
				FishGone_fish.UISprite_FishDead.gameObject.SetActive(true);
			}
			Destroy(FishGone,2.5f); //2.5秒自动销毁
		}
		public IEnumerator GetFishAudioPathByFishKind(byte fishKind){//播放死亡的音效	

			// Every catch plays the coin sound. Kinds below 10 get nothing more.
			Audio_HitAudio.volume = GameSet.GameMusicVolume;
			Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);			

			string deadFishAudioPath = string.Empty;
			// Kinds 10 and above pick a random death clip, Fish0 to Fish11, because Random.Range
			// excludes the upper bound 12.
			if(fishKind >= 10){//小于10的鱼音效一样

				deadFishAudioPath = "Fish" + UnityEngine.Random.Range(0,12);
			}
			if(!string.IsNullOrEmpty(deadFishAudioPath)){
				// AudioAssets is non-null while another death clip is loading. This call polls
				// every 0.1 s until it clears, so bundle loads never overlap.
				if(AudioAssets != null){
					while(true){
						yield return new WaitForSeconds(0.1f);
						if(AudioAssets == null)
							break;
					}
				}
				AudioClip audioClip_Fish = null;
				AudioAssets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Audio/Dead/"+ deadFishAudioPath +".u3d"));
				yield return AudioAssets;
				
				audioClip_Fish =(AudioAssets.assetBundle.mainAsset as AudioClip);
				
				AudioAssets.assetBundle.Unload(false);
				AudioAssets = null;
				
				// Plays on the first idle death source. If every source is busy, the clip is
				// dropped.
				for(int i = 0;i < Audio_DeadFishs.Length;i ++){
					if(!Audio_DeadFishs[i].isPlaying){
						if(audioClip_Fish){
							Audio_DeadFishs[i].volume = GameSet.GameMusicVolume;
							Audio_DeadFishs[i].PlayOneShot(audioClip_Fish);
						}
						break;
					}
				}
			}
		}
		
		private AudioClip audioClip_Wave;
		/// <summary>
		/// The in-flight death-clip request, or null when no load is running.
		/// GetFishAudioPathByFishKind uses it as its one-at-a-time guard.
		/// </summary>
		WWW AudioAssets;
		
		//死红鱼引起全屏的鱼都死亡
		void DestroyRedFishs(CMD_S_HitFish hitFishMsg,Vector3 targetPos,Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime, bool isYellowThunder)
		{
			// PlayDeadAnimation and DestroyFish remove fish from FishList, so the loop walks a
			// copy.
			List<Fish_40000106> tempFishList = new List<Fish_40000106>(FishList);
			for (int i = 0; i < tempFishList.Count; i++){
				Fish_40000106 tempFish = tempFishList[i];
				if (tempFish.FishData.btFishKind == hitFishMsg.FishKindGroup1){
					// Disabling the component stops the fish's own per-frame logic while its death
					// plays.
					tempFish.enabled = false;
					if(tempFish.IsCanSeen){
						int money = 0;
						int beiLv = 0;
						beiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind-1].nBaseMultiple;					           
						money = beiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						PlayDeadAnimation(tempFish,targetPos,money,beiLv,moneyPointList,ref effectTime);
					}else{
						DestroyFish(tempFish,0f);
					}
				}
			}
			// Drops queued fish of the same kind so they never spawn. i-- keeps the index on the
			// element that shifted into the removed slot. For example, after removing index 3, the
			// next check is index 3 again.
			for (int i = 0; i < GameManager_40000106.Instance.FishByteDataList.Count; i++){
				GameManager_40000106.FishDataS fishData = GameManager_40000106.Instance.FishByteDataList[i];
				if (fishData.tempMsg.btFishKind == hitFishMsg.FishKindGroup1){
					GameManager_40000106.Instance.FishByteDataList.Remove(GameManager_40000106.Instance.FishByteDataList[i]);
					i--;
				}
			}
		}
		
		private IEnumerator DestroyBombFishs(CMD_S_HitFish hitFishMsg,List<HitSubFishItem> hitFishItemList,Vector3 targetPos,Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime)
		{
			// Short delay before the screen-wide effect, so the bomb's own death setup in
			// HandleHitFish runs first.
			yield return new WaitForSeconds(0.02f);
			GameObject swordObj = Instantiate(Dic_Assets_Particle["Particle_Tooth"]) as GameObject;
			swordObj.transform.parent = Parent_FirstUI;
			swordObj.transform.position = Vector3.zero;
			swordObj.transform.localScale = Vector3.one;			
			Destroy(swordObj,5f);
			List<Fish_40000106> tempFishList = new List<Fish_40000106>(FishList);
			
			for (int i = 0; i < tempFishList.Count; i++){
				Fish_40000106 tempFish = tempFishList[i];
				// 如果他是正常显示
				if(tempFish.IsCanSeen){
					bool hasValue = false;
					int tempBeilv = 0;
					for(int j = 0;j < hitFishItemList.Count;j ++){
						if(hitFishItemList[j].dwFishID == tempFish.FishData.dwFishID){
							hasValue = true;
							// The multiplier is the listed score divided by the shot's cannon
							// value.
							tempBeilv = hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
							
							// Kind 22 spawns its urchin and uses its own 0.2 s time, leaving the
							// shared effectTime untouched.
							if(tempFish.FishData.btFishKind == 22){
								//死亡时只创建海胆
								CMD_S_FishTrace newFishData = new CMD_S_FishTrace(); 
								newFishData.btFishKind = tempFish.FishData.FishKindGroup1;
								StartCoroutine(DaSiHaiDan(newFishData,tempFish.GetFishLocalPosition(),0.2f));
								float destroyTimeHD = 0.2f;
								PlayDeadAnimation(tempFish,targetPos,hitFishItemList[j].iFishScore,tempBeilv,moneyPointList,ref destroyTimeHD);
							}else
								PlayDeadAnimation(tempFish,targetPos,hitFishItemList[j].iFishScore,tempBeilv,moneyPointList,ref effectTime);
						}
					}
					// 不删除这条鱼没有任何值
					if(!hasValue){
						int totalMoney = 0;
						int fishBeiLv = 0;
						if(tempFish.FishData.btFishKind == 21 || tempFish.FishData.btFishKind == 22){
							fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.FishKindGroup1-1].nBaseMultiple;
							totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						}else{
							fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind-1].nBaseMultiple;
							totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						}

						if(tempFish.FishData.btFishKind == 22){
							//死亡时只创建海胆
							CMD_S_FishTrace newFishData = new CMD_S_FishTrace(); 
							newFishData.btFishKind = tempFish.FishData.FishKindGroup1;
							StartCoroutine(DaSiHaiDan(newFishData,tempFish.GetFishLocalPosition(),0.2f));
							float destroyTimeHD = 0.2f;
							PlayDeadAnimation(tempFish,targetPos,totalMoney,fishBeiLv,moneyPointList,ref destroyTimeHD);
						}else{
							PlayDeadAnimation(tempFish,targetPos,totalMoney,fishBeiLv,moneyPointList,ref effectTime);
						}
					}
					
				}else{
					DestroyFish(tempFish,0f);
				}
			}
			
			// After the chain, every fish list and both queued-spawn lists are emptied. No fish
			// survives a bomb, and none already queued appears afterwards.
			m_GameManager.FishByteDataList.Clear();
			m_GameManager.SpecailFishByteDataList.Clear();
			FishList.Clear();
			WuKon_Num = 0;
		}
		/// <summary>
		/// 添加死亡动画
		/// </summary>
		private void AddFishDeadAnimation(Fish_40000106 fishItem,bool isGroupFish)
		{
			// Fish with a dead sprite hide all normal sprites and show it. Otherwise, red and bomb
			// fish hide their main sprite, and other fish queue their default animation clip.
			if(fishItem.UISprite_FishDead != null){
				foreach(UISprite sp in fishItem.UISprite_Fishs){
					if(sp)
						sp.enabled = false;
				}
				fishItem.UISprite_FishDead.gameObject.SetActive(true);
			}else{ 
				int fishKind = 0;
				fishKind = fishItem.FishData.btFishKind;
				
				if(fishKind == 21 || fishKind == 19){
					fishItem.UISprite_Fishs[0].enabled = false;
				}
				else{
					if(fishItem.gameObject.GetComponent<Animation>() != null && fishItem.gameObject.GetComponent<Animation>().clip != null)
						fishItem.gameObject.GetComponent<Animation>().PlayQueued(fishItem.gameObject.GetComponent<Animation>().clip.name);
					
				}
			}
		}

		/// <summary>
		/// 是否播放死亡动画
		/// </summary>
		/// <param name="fishItem">鱼</param>
		/// <param name="targetPos">目标点</param>
		/// <param name="totalMoney">总钱数</param>
		/// <param name="beiLv">倍率</param>
		/// <param name="moneyPointList">钱的Point每个点都创建加一</param>
		/// <param name="destroyTime">死亡时间</param>
		private void PlayDeadAnimation(Fish_40000106 fishItem,Vector3 targetPos,int totalMoney,int beiLv,List<MoneyPoint> moneyPointList,ref float destroyTime)
		{
			//放到鱼层
			fishItem.SetFishDepth(2350);

			AddFishDeadAnimation(fishItem,false);
			
			// Fish may sit under another parent, such as a group slot. Reparenting keeps the death
			// effect in fish space.
			if(!fishItem.transform.parent.Equals(Parent_Fish))
				fishItem.transform.parent = Parent_Fish;


			//组合鱼就先创建组合鱼
			if(fishItem.GroupFish1 != null){
				Fish_40000106 groupFishItem1 = fishItem.GroupFish1.GetComponent<Fish_40000106>();
				groupFishItem1.enabled = true;
				groupFishItem1.SetFishDepth(2350);
				groupFishItem1.enabled = false;
				AddFishDeadAnimation(groupFishItem1,true);
			}
			
			if(fishItem.gameObject.animation != null){
				fishItem.gameObject.animation.PlayQueued(fishItem.gameObject.animation.clip.name);
			}
			
			// The floating score label scales by kind: kinds up to 6 use 0.45, up to 10 use 0.6,
			// up to 14 use 0.8, and larger kinds use full size. It returns to the pool when its
			// animation clip ends.
			if(totalMoney > 0){//创建升天的金币
				Transform moneyNumTrans = GamePoolManager_40000106.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_MoneyNum);
				Vector3 fishLocalPos = fishItem.GetFishLocalPosition();
				moneyNumTrans.localPosition = new Vector3(fishLocalPos.x,fishLocalPos.y,-1100f);				
				if (fishItem.FishData.btFishKind <= 6){
					moneyNumTrans.localScale = Vector3.one * 0.45f;	
				}
				else if (fishItem.FishData.btFishKind <= 10){
					moneyNumTrans.localScale = Vector3.one * 0.6f;	
				}
				else if (fishItem.FishData.btFishKind <= 14){
					moneyNumTrans.localScale = Vector3.one * 0.8f;	
				}
				else{
					moneyNumTrans.localScale = Vector3.one;	
				}
				moneyNumTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
				moneyNumTrans.animation.PlayQueued(moneyNumTrans.animation.clip.name);
				
				
				GamePoolManager_40000106.Instance.GoldNumSpawnPool.Despawn(moneyNumTrans,moneyNumTrans.animation.clip.length);
				
			}
			
			// A coin burst is recorded only for a positive multiplier. CreateMoneyGameObjectList
			// spawns it later.
			if(beiLv > 0){//需要产生金币对象
				MoneyPoint moneyPoint = new MoneyPoint();
				moneyPoint.FishPos = fishItem.GetFishLocalPosition();
				moneyPoint.TargetPos = targetPos;
				moneyPoint.FishBeilv = beiLv;
				moneyPointList.Add(moneyPoint);	
			}
			// Bombs are destroyed immediately whatever time is passed in.
			if(fishItem.FishData.btFishKind == 19){//炸弹
				DestroyFish(fishItem,0f);
			}else if(destroyTime > 0f){//大于0秒则死亡
				DestroyFish(fishItem,destroyTime);					
				fishItem.DestroyFishTime = destroyTime;
			}else{
				// With no time given, the death takes the animation length plus 0.3 s, or 1.5 s
				// without an animation. The value is written back through ref, so later fish in
				// the same chain reuse it.
				if(fishItem.gameObject.animation != null){
					destroyTime = fishItem.gameObject.animation.clip.length + 0.3f;//再加0.3f保证特效播放完毕
				}else{
					destroyTime = 1.5f;//默认声音时间--鱼动作1.2f冻结 加0.3毁灭时间
				}
				DestroyFish(fishItem,destroyTime);//大于0秒则死亡
				fishItem.DestroyFishTime = destroyTime;
			}	
		}
		public void DestroyFish(Fish_40000106 fishItem,float time)
		{
			// Marks the fish dead and stopped before removal, for any code still holding a
			// reference during the delayed Destroy.
			fishItem.IsCanMove = false;
			fishItem.FishStopID = 0;
			fishItem.IsDead = true;
			
			FishList.Remove(fishItem);
			// If this fish is the locked target, an unlock is sent so the cannon does not keep
			// following a dead fish.
			if(fishItem.Equals(Instance.MyPlayerGroup.FollowTargetFish)){
				Instance.Send_LockFish(false,fishItem.FishData.dwFishID,null);
			}
			if(time > 0f){//大于0秒则死亡
				Destroy(fishItem.gameObject,time);
			}else{
				Destroy(fishItem.gameObject);
			}
		}

		/// <summary>
		/// FishID receives the fish kind from HandleHitFish.
		/// </summary>
		private IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList,float waitTime, int FishID)
		{
			yield return new WaitForSeconds(waitTime);
			for(int i = 0;i < moneyPointList.Count;i ++){
				MoneyPoint moneyPoint = moneyPointList[i];
				int moneyNum = moneyPoint.FishBeilv;
				// Multipliers below 10 spawn that many small coins. From 10 up, the count comes
				// from the kind, with 3 as the default for kinds not listed.
				if(moneyNum >= 10){
					moneyNum = 3;
					switch(FishID){
					case 10://2
						moneyNum = 2;
						break;
					case 11://3
						moneyNum = 3;
						break;
					case 12://3
						moneyNum = 3;
						break;
					case 13://4
						moneyNum = 4;
						break;
					case 14://5
						moneyNum = 5;
						break;
					case 15://5
						moneyNum = 5;
						break;
					case 16://6
						moneyNum = 6;
						break;
					case 17://8
						moneyNum = 8;
						break;
					case 18://11
						moneyNum = 11;
						break;
					case 20://11
						moneyNum = 11;
						break;
					}
				}
				
				Vector3 newDirect = new Vector3(1,0.3f,1);
				for(int j = 0;j < moneyNum;j ++){
					
					int distance = 0;
					Transform moneyTrans = null;
					if(moneyPoint.FishBeilv >= 10){
						moneyTrans = GamePoolManager_40000106.Instance.Money5Assets;//5万金币
						// Coins are spread evenly around the fish along newDirect. For example, 5
						// large coins at spacing 70 give offsets -175, -105, -35, 35 and 105, with
						// 5*70/2 = 175 using integer division. Small coins use spacing 50.
						distance = 70 * j - moneyNum * 70 / 2;
					}else{
						moneyTrans = GamePoolManager_40000106.Instance.Money1Assets;//1万金币
						distance = 50 * j - moneyNum * 50 / 2; 
					}
					Transform moneyGoTrans = GamePoolManager_40000106.Instance.GoldSpawnPool.Spawn(moneyTrans);
					moneyGoTrans.localScale = Vector3.one;
					moneyGoTrans.localPosition = newDirect * distance + moneyPoint.FishPos;
					// Each coin flies to the seat's centre, keeping its own z.
					moneyGoTrans.GetComponent<MoneyGold_40000106>().Init(new Vector3(moneyPoint.TargetPos.x,moneyPoint.TargetPos.y,moneyGoTrans.position.z));
				}
			}
		}
		private void PlaySplitAnimation(Fish_40000106 fishItem,int effectType)
		{
			GameObject obj;
			if(effectType == 0){
				obj = Instantiate(Dic_Assets_Particle["Particle_PopoBlue"]) as GameObject;
			}
			else{
				obj = Instantiate(Dic_Assets_Particle["Particle_PopoGreen"]) as GameObject;	
			}
			obj.transform.parent = Parent_FirstUI;
			obj.transform.localScale = Vector3.one;
			obj.transform.position = fishItem.gameObject.transform.position;
			Destroy(obj,5f);
			
		}
		
		private void PlayThunder(Vector3 sourceVect,Vector3 targetVect,int randInt,float effectTime,bool isYellow)
		{
			// The thunder is placed at the source and stretched to the target distance.
			Vector3 offset = targetVect - sourceVect;
			
			Transform effectThunder = null;
			if(isYellow){
				effectThunder = GamePoolManager_40000106.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_ThunderYellow);
			}else{
				if(randInt == 0){
					effectThunder = GamePoolManager_40000106.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_ThunderBlue);				
				}else{
					effectThunder = GamePoolManager_40000106.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_ThunderPink);
				}			
			}
			effectThunder.localScale = Vector3.one;
			effectThunder.localPosition = sourceVect;
			float angle = Vector3.Angle(offset,Vector3.right);
			// Vector3.Angle is unsigned, so the sign is taken from whether the target lies above
			// the source. A target down and to the right gives a negative z.
			angle = targetVect.y > sourceVect.y ? angle:-angle;
			effectThunder.localEulerAngles = new Vector3(0,0,angle);
			EffectThunder_40000106 thunderControl = effectThunder.GetComponent<EffectThunder_40000106>();
			thunderControl.StartEffect((int)offset.magnitude,effectTime);
		}
		
		private void InvokeChangeSceneEnd()
		{
			// Runs one second after the wipe finishes. It enters the fish formation state and
			// resets the board for the new scene.
			m_GameManager.CurrentGameState = GameState.GameState_FishZhen;
			// The foreground takes on the new background, so the scene stays correct when the
			// slider is hidden.
			BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;
			BackgroundSlider.thumb.gameObject.SetActive(false);
			FishStopID = 0;
			FishStopTime = 0f;
			if(Obj_DingEffect != null)
				Destroy(Obj_DingEffect);
			// Iterates a copy, because DestroyFish removes from FishList.
			List<Fish_40000106> FishTempList = new List<Fish_40000106>( FishList);
			for (int i = 0; i < FishTempList.Count; i++)
			{
				DestroyFish(FishTempList[i],0);
			}
			FishList.Clear();
			WuKon_Num = 0;
			DeadRedFishList.Clear();
			StartCoroutine(PlayBackgroundMusic());//背景音乐
			StartCoroutine(m_GameManager.LoadFishXml());//读取新的鱼

			// Unloads unused assets and forces a collection after every fish object has been
			// destroyed.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		/// <summary>
		/// Changes the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		public IEnumerator ChangeSence(int imgIndex)
		{
			// Shows the wipe and arms the 4 s countdown that Update runs. The new image goes
			// behind the slider at value 1, so lowering the value reveals it.
			BackgroundSlider.thumb.gameObject.SetActive(true);
			ChangeSceneTime = 4;
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Image/BG/Backgroud_"+ imgIndex+".u3d"));
			yield return assets;
			if(assets != null){
				BackgroundSlider.backgroundWidget.mainTexture = (assets.assetBundle.mainAsset as Texture);
				BackgroundSlider.value = 1;
				BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;
				assets.assetBundle.Unload(false);
			}
			
			assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Audio/Game/Wave.u3d"));
			yield return assets;
			if(assets != null)
			{
				AudioClip audioClip =(assets.assetBundle.mainAsset as AudioClip);
				
				Audio_Wave.volume = GameSet.GameMusicVolume;
				Audio_Wave.PlayOneShot(audioClip);
				
				assets.assetBundle.Unload(false);
			}
		}
		
		WWW BGAssets;
		/// <summary>
		/// Downs the load backgroundIM.
		/// </summary>
		/// <returns>The load backgroun dim.</returns>
		/// <param name="imgIndex">Image index.</param>
		public IEnumerator DownLoadBackgroundIMG(int imgIndex)
		{
			// BGAssets is non-null while a download is in progress, so a second call during the
			// download returns at once.
			if(BGAssets != null)
				yield break;
			BGAssets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Image/BG/Backgroud_"+ imgIndex+".u3d"));
			yield return BGAssets;
			if(BGAssets != null && BGAssets.assetBundle != null){
				BackgroundSlider.backgroundWidget.mainTexture = (BGAssets.assetBundle.Load("Backgroud_"+ imgIndex) as Texture);
				BGAssets.assetBundle.Unload(false);
			}
			BGAssets = null;
		}
		public void CreateFish()
		{
		}
		
		/// <summary>
		/// Spawns btTotalCircleCount rings of fish, one frame apart. FishID must hold at least
		/// btTotalCircleCount × nFishCountEveryCircle IDs, taken ring by ring.
		/// </summary>
		public IEnumerator CreaterCircleFish_YuZhen (CMD_S_FishSpecialTrace2 msg,int depth,List<uint> FishID)
		{
			
			Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX,msg.nCenterPY);
			
			FishPoint fishPoint0 = new FishPoint();
			fishPoint0.MovePoint = centerPoint;
			fishPoint0.MoveSpeed = msg.nSpead*0.01f;
			
			for (int i = 0; i < msg.btTotalCircleCount; i++) {
				if(msg.nFishCountEveryCircle == 0)
					continue;

				Vector3 beginDirect = Vector3.left;
				
				// The 360f float literal gives fractional steps. For example, 7 fish give about
				// 51.43 degrees each.
				float angle = 360f/msg.nFishCountEveryCircle;
				for(int j = 0;j < msg.nFishCountEveryCircle;j ++){
					List<FishPoint> fishPointList = new List<FishPoint>();
					fishPointList.Add(fishPoint0);
					
					// Converts degrees to radians.
					float degAngle = angle * j * 0.017453292f;
					//正弦函数
					float sinDegAngle = Mathf.Sin(degAngle);
					float cosDegAngle = Mathf.Cos(degAngle);
					// Rotates Vector3.left in the XY plane. With 8 fish, j = 1 gives 45 degrees,
					// so the direction is about (-0.707, -0.707, 0).
					Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle,beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle,beginDirect.z);
					//新方向
					Vector3 newPoint = newDirect * 10 +  centerPoint;
					
					
					FishPoint fishPoint1 = new FishPoint();
					fishPoint1.MovePoint = newPoint;
					fishPoint1.MoveSpeed = msg.nSpead*0.01f;
					
					fishPointList.Add(fishPoint1);
					
					CMD_S_FishTrace fishData = new CMD_S_FishTrace();
					fishData.dwFishID = FishID[i * msg.nFishCountEveryCircle + j];
					fishData.btFishKind = msg.btFishKind;
					fishData.FishKindGroup1= 0;
					fishData.FishKindGroup2= 0;
					fishData.FishKindGroup3= 0;
					fishData.FishKindGroup4= 0;
					
					fishData.nInitCount = 2;
					CreateFish(fishData,fishPointList,depth,true,true);
				}
				//每条切换延迟
				yield return null;
			}
		}
		/// <summary>
		/// Counts bomb hits. A circle spawner exits once this no longer matches the value it
		/// captured at start.
		/// </summary>
		private int CircleFishGeneration = 0;
		//经典，百发百中
		public IEnumerator CreateCircleFish (CMD_S_FishSpecialTrace2 msg,int depth)
		{
			int generation = CircleFishGeneration;
			//是否有红鱼死亡
			Fish_40000106 redFish = DeadRedFishList.Find(item=>{
				return item.FishData.dwFishID == msg.dwFishID;
			});
			int tempCount = 0;
			while(redFish != null){
				if(tempCount > 20)
					break;
				tempCount ++;
				yield return new WaitForSeconds(0.1f);
			}
			DeadRedFishList.Remove(redFish);
			
			Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX,msg.nCenterPY);
			// Delay between rings: 1.2 s for kinds up to 4, 1.5 s for kinds 5 to 8, and 2 s
			// otherwise.
			float waitTime = 2f;
			if(msg.btFishKind <= 4)
				waitTime = 1.2f;
			else if(msg.btFishKind > 4 && msg.btFishKind <= 8)
				waitTime = 1.5f;
			
			// If the triggering fish is still alive, the ring centres on its local position
			// instead of the message point. The last match wins.
			for(int i = 0;i < FishList.Count;i++){
				if(FishList[i].FishData.dwFishID == msg.dwFishID){							
					Debug.LogError (" 查找到了这条百发百中的鱼！");
					centerPoint = FishList[i].gameObject.transform.localPosition;
				}
			}
			
			FishPoint fishPoint0 = new FishPoint();
			fishPoint0.MovePoint = centerPoint;
			fishPoint0.MoveSpeed = msg.nSpead*0.01f;
			
			for (int i = 0; i < msg.btTotalCircleCount; i++) {
				if(generation != CircleFishGeneration){
					yield break;
				}
				if(msg.nFishCountEveryCircle == 0)
					continue;

				Vector3 beginDirect = Vector3.left;
				// Rings spawn only in the fish formation state. In any other state the loop skips
				// without waiting.
				if(m_GameManager.CurrentGameState == GameState.GameState_FishZhen){
					float angle = 360/msg.nFishCountEveryCircle;
					for(int j = 0;j < msg.nFishCountEveryCircle;j ++){
						List<FishPoint> fishPointList = new List<FishPoint>();
						fishPointList.Add(fishPoint0);
						
						float degAngle = angle * j * 0.017453292f;
						//正弦函数
						float sinDegAngle = Mathf.Sin(degAngle);
						float cosDegAngle = Mathf.Cos(degAngle);
						Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle,beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle,beginDirect.z);
						//新方向
						Vector3 newPoint = newDirect * 10 +  centerPoint;
						
						
						FishPoint fishPoint1 = new FishPoint();
						fishPoint1.MovePoint = newPoint;
						fishPoint1.MoveSpeed = msg.nSpead*0.01f;
						
						fishPointList.Add(fishPoint1);
						
						CMD_S_FishTrace fishData = new CMD_S_FishTrace();
						// IDs run consecutively from dwStartFishID, ring by ring. For example,
						// with 10 per ring, ring 1 and fish 3 get start + 13.
						fishData.dwFishID = msg.dwStartFishID + (uint)(i * msg.nFishCountEveryCircle + j);

						// The one ID equal to dwRedFishID becomes a red fish carrying the ring's
						// kind, so killing it later takes out the whole ring.
						if(fishData.dwFishID == msg.dwRedFishID){
							fishData.btFishKind = 21;
							fishData.FishKindGroup1 = msg.btFishKind;
							fishData.FishKindGroup2 = 0;
						}else{
							fishData.btFishKind = msg.btFishKind;
							fishData.FishKindGroup1= 0;
							fishData.FishKindGroup2= 0;
						}
						
						fishData.nInitCount = 2;
						CreateFish(fishData,fishPointList,depth,true,true);
					}
					yield return new WaitForSeconds(waitTime);
				}
			}
		}
		
		public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace, List<FishPoint> pointsList, int depth)
		{
			if(pointsList.Count < 2){
				Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
				return ;
			}

			//存放处理后的移动方向
			Vector3 dirVect = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;
			
			for(uint i = 0;i < specialTrace.nFishCount;i ++){
				CMD_S_FishTrace fishData = new CMD_S_FishTrace();
				fishData.btFishKind = specialTrace.btFishKind;
				fishData.dwFishID = specialTrace.dwStartFishID + i;
				fishData.nInitCount = (short)pointsList.Count;
				
				List<FishPoint> newPointList = new List<FishPoint>(pointsList);
				// Fish i gets an extra first waypoint i × nFishDistance further back, so the fish
				// file in one after another along the same path. For example, with points (0,0)
				// and (10,0) and distance 50, fish 2 starts at (-100,0).
				if(i != 0){
					FishPoint newPoint = new FishPoint();
					newPoint.MovePoint = dirVect * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
					newPoint.MoveSpeed = pointsList[0].MoveSpeed;
					newPointList.Insert(0,newPoint);
				}
				CreateFish(fishData,newPointList,depth,true,true);
			}
		}
		
		/// <summary>
		/// 依据鱼的种类，获取鱼能出现的深度范围【策划需求】
		/// </summary>
		/// <returns>深度</returns>
		/// <param name="fishKind">鱼种类</param>
		public int GetFishDepthByFishKind(int fishKind){
			if(fishKind <= 7)
				return UnityEngine.Random.Range(49,52);
			else if(fishKind > 7 && fishKind <= 16 || fishKind == 28)
				return UnityEngine.Random.Range(47,51);
			else if(fishKind == 29)
				return 40;
			else if(fishKind == 26)
				return 11;
			else
				return UnityEngine.Random.Range(12,14);
		}	
		//边看边赚的鱼深度不一样
		public int GetYuZhenFishDepthByFishKind(int fishKind){
			if(fishKind == 23)
				return 10;
			else{
				return 60 - GetFishDepthByFishKind( fishKind );
			}
		}
		// 放入鱼的父对象中,
		public GameObject CreateFish(CMD_S_FishTrace fishData,List<FishPoint> pointsList,int depth,bool isInitMove,bool isAddToFishList)
		{
			// The depth argument is ignored for listed fish. They take the next GetFishLayer
			// value, so later fish draw above earlier ones.
			if(isAddToFishList){
				depth = GetFishLayer;
			}

			// No fish are created during settlement or before the config arrives. Callers then
			// receive null.
			if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan)
				return null;


			if (!m_GameManager.HasReceiveConfigData)
				return null;
			
			// The prefab is chosen by kind from Assets_Fish, which has slots only for kinds 1 to
			// 22.
			GameObject fishObj = Instantiate(Assets_Fish[fishData.btFishKind]) as GameObject;
			fishObj.transform.parent = Parent_Fish;
			fishObj.layer = LayerMask.NameToLayer("Fish");
			fishObj.transform.localPosition = pointsList[0].MovePoint;
			fishObj.transform.localScale = Vector3.one;
			fishObj.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID;
			Fish_40000106 fish = fishObj.GetComponent<Fish_40000106>();				
			fish.FishPointList = pointsList;
			fish.FishData = fishData;
			bool isGroupFish = false;
			// A red fish draws a second layer number for its carried fish, then sits 3 below it.
			// For example, the layer goes to 12, so the carried fish gets 12 and the red fish 9.
			if(fishData.btFishKind == 21)
			{
				isGroupFish = true;
				if(isAddToFishList){
					depth = GetFishLayer;
				}
				fish.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1,fish.Parent_GroupFish1,true,depth);
			}
			
			if(!isGroupFish){
				fish.SetFishDepth(depth);
			}else{
				fish.SetFishDepth(depth-3);
			}
			// Moving fish start on their waypoint path at once. Static ones, such as the urchin,
			// stay where they are placed.
			if(isInitMove){
				fish.InitMoveData();
			}
			//只有未购买的鱼我们才添加到鱼数组里面
			if(isAddToFishList)
				FishList.Add (fish);
			return fishObj;
		}
		
		private GameObject CreateGroupFish(byte groupKind,Transform parentTrans,bool isRed,int depth)
		{
			// The carried fish's collider is off, so hits register only on its host. Its component
			// is disabled after setup, so it rides along and does not move itself.
			GameObject groupFishObj = Instantiate(Assets_Fish[groupKind]) as GameObject; 
			groupFishObj.transform.parent = parentTrans;
			groupFishObj.transform.localPosition = Vector3.zero;
			groupFishObj.transform.localEulerAngles = Vector3.zero;
			groupFishObj.collider.enabled = false;
			Fish_40000106 groupFishItem = groupFishObj.GetComponent<Fish_40000106>();
			groupFishItem.SetFishDepth(depth);
			
			groupFishItem.GroupFishKind = groupKind;
			groupFishItem.SetGroupFishScale();
			groupFishItem.enabled = false;	
			return groupFishObj;
		}

		private void SetIsAutoShot(bool isSetAutoShot)
		{
			// Shows the button that reflects the current mode and stores the flag Update reads for
			// continuous shooting.
			if(isSetAutoShot)
			{
				UIBtn_AutoShot.gameObject.SetActive(true);
				UIBtn_CancelAutoShot.gameObject.SetActive(false);
				IsAutoShot = true;
			}
			else
			{
				UIBtn_AutoShot.gameObject.SetActive(false);
				UIBtn_CancelAutoShot.gameObject.SetActive(true);
				IsAutoShot = false;
			}
			
		}
		#region Button
		/// <summary>
		/// The first press closes an open settlement panel, or else removes any open box, and only
		/// then enables auto shooting.
		/// </summary>
		private void OnBtnAutoShot()
		{
			if(UI_Settlement != null)
			{
				UI_Settlement.OnBtnClose();
			}
			else if (CurrentBoxObj != null)
			{
				Destroy(CurrentBoxObj);
			}
			else
			{
				SetIsAutoShot(true);            
			}
		}
		
		private void OnBtnCancelAutoShot()
		{
			SetIsAutoShot(false);
		}
		
		/// <summary>
		/// Toggles the settlement panel. Opening it also releases any lock before loading.
		/// </summary>
		public void OnBtnJieSuan()
		{
			if (UI_Settlement != null)
			{
				UI_Settlement.OnBtnClose();
				return;
			}
			else if (CurrentBoxObj != null)
			{
				Destroy(CurrentBoxObj);			
			}
			Debug.Log("请求结算信息 time:" +DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			if(MyPlayerGroup.FollowTargetFish != null)
				Send_LockFish(false,MyPlayerGroup.FollowTargetFish.FishData.dwFishID,null);//发送锁定鱼
			StartCoroutine(CreateJieSuan());
		}
		
		/// <summary>
		/// The game-end request is sent only after the panel exists, and auto shooting is turned
		/// off while it is shown.
		/// </summary>
		private IEnumerator CreateJieSuan()
		{
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/NGUI/Game_JS.u3d"));
			yield return assets;

			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one;
			UI_Settlement = CurrentBoxObj.GetComponent<UISettlement>();		
			SetIsAutoShot(false);
			assets.assetBundle.Unload(false);

			Debug.Log("请求结算信息 time:" +DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			m_GameManager.SendGameData((int)MsgID.enMsgID_GameServer,(int)GameServerMsgID.enSubID_C_GameEnd);
		}

		/// <summary>
		/// A second press closes the settings panel. Otherwise, any other open box is replaced.
		/// </summary>
		private void OnBtnGameSet()
		{
			if (UI_GameSet != null){
				
				Loading.Instance.DestroyGameObject(UI_GameSet.gameObject);
				return;
			} 
			else if (CurrentBoxObj != null) {
				Destroy(CurrentBoxObj);			
			}
			
			StartCoroutine(CreateGameSet());
		}
		
		private IEnumerator CreateGameSet()
		{
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/NGUI/Game_Set.u3d"));
			yield return assets;

			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one;
			UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();
			assets.assetBundle.Unload(false);
			SetIsAutoShot(false);
		}

		private void OnBtnLockFish_ok(){
			OnBtnLockFish(true);
		}

		private void OnBtnCanSelLockFish()
		{
			OnBtnLockFish(false);
		}

		/// <summary>
		/// Turning lock mode off also releases the current target.
		/// </summary>
		public void OnBtnLockFish(bool IsCanLock)
		{
			if(IsCanLock)
			{
				UIBtn_LoackFish.gameObject.SetActive(true);
				UIBtn_CancelLockFish.gameObject.SetActive(false);
				IsCanLockFish = true;
			}
			else
			{
				UIBtn_LoackFish.gameObject.SetActive(false);
				UIBtn_CancelLockFish.gameObject.SetActive(true);
				IsCanLockFish = false;
				//发送鱼的消息
				if(MyPlayerGroup.FollowTargetFish != null)
					Send_LockFish(false,MyPlayerGroup.FollowTargetFish.FishData.dwFishID,null);//发送锁定鱼
			}
		}

		/// <summary>
		/// Speed mode shortens the shot interval in IsPlayShotGun to 0.095 s.
		/// </summary>
		private void OnBtnSpeed()
		{
			isSpeed = true;
			UIBtn_Speed.gameObject.SetActive(true);
			UIBtn_CancelSpeed.gameObject.SetActive(false);
		}
		private void OnBtnCancelSpeed()
		{
			isSpeed = false;
			UIBtn_Speed.gameObject.SetActive(false);
			UIBtn_CancelSpeed.gameObject.SetActive(true);
		}
		/// <summary>
		/// A second press closes the multiplier panel. Otherwise, any other open box is replaced by
		/// a freshly loaded one.
		/// </summary>
		private void OnBtnBeilv()
		{
			if (UI_Beilv != null)
			{
				
				UI_Beilv.DestroyGameObject();
				return;
			}
			else if (CurrentBoxObj != null)
			{
				Destroy(CurrentBoxObj);
			}

			StartCoroutine(CreateBeilv());
		}

		private IEnumerator  CreateBeilv()
		{
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/NGUI/FishBase.u3d"));
			yield return assets;
			
			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one; 
			UI_Help = CurrentBoxObj.GetComponent<UIHelp_40000106>();
			assets.assetBundle.Unload(false);
			// Auto shooting is turned off whenever this panel opens.
			SetIsAutoShot (false);
		}

		/// <summary>
		/// Toggles help. Start calls this when GameSet asks for help on entry.
		/// </summary>
		public void OnBtnHelp()
		{
			if (UI_Help != null)
			{
				
				UI_Help.DestroyGameObject();
				return;
			}
			else if (CurrentBoxObj != null)
			{
				Destroy(CurrentBoxObj);
			}
			
			StartCoroutine(CreateGameHelp());
		}

		private IEnumerator CreateGameHelp()
		{
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Prefab/NGUI/FishBase.u3d"));
			yield return assets;
			
			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one; 
			UI_Help = CurrentBoxObj.GetComponent<UIHelp_40000106>();
			assets.assetBundle.Unload(false);

			SetIsAutoShot(false);
		}

		/// <summary>
		/// The first message loads the box. Messages arriving while it loads are dropped. Once the
		/// box exists, the text is shown in it directly.
		/// </summary>
		public void ShowBoxMsg(string msg)
		{
			if(IsCreatingShowBox)
				return;
			if(UI_ShowBox == null)
				StartCoroutine(CreateShowBox(msg));
			else
			UI_ShowBox.ShowBoxMsg(msg, delegate() {
				return;
			}, false, false, false);
		}
		private IEnumerator CreateShowBox(string msg)
		{
			IsCreatingShowBox = true;
			WWW assets = new WWW (CommonManager.GetAssetBundleFilePath (0,true, "/Prefab/NGUI/ShowMsgBox.u3d"));
			yield return assets;
			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one;
			
			
			assets.assetBundle.Unload(false);
			
			UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
			IsCreatingShowBox = false;
			// After loading, this call goes back through ShowBoxMsg, now with the box present, to
			// display the message that triggered the load.
			ShowBoxMsg(msg);
		}

		#endregion Button
		private static GameUIManager_40000106 myInstance;
		/// <summary>
		/// Lazily finds the scene's instance and caches it. DestroyFish reaches the player group
		/// through this property.
		/// </summary>
		public static GameUIManager_40000106 Instance
		{
			get {
				if (myInstance == null) {
					myInstance = FindObjectOfType (typeof(GameUIManager_40000106)) as GameUIManager_40000106;
				}
				return myInstance;
			}
		}

		private static NGUIButtonEvent.ButtonEvent og;
	}
}
