/*
 * Runs the in-game screen of a six-seat fish shooting table. It builds the player seats, loads
 * asset bundles for fish, death animations, particles and audio, turns local input into gun
 * rotation and shot messages, and plays visuals and coin effects when the server reports a hit.
 * InitAsset calls GameBase_StartListenData only after its loads finish, because CreateFish
 * instantiates from FishAssets by fish kind. FishList holds the live fish, and DestroyFish removes
 * from it, so loops that destroy fish walk a copy of the list. Pop-up panels share CurrentBoxObj,
 * and the static Instance finds the scene object lazily.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;
using WelneTix;
namespace Game_40000102 {
public class GameUIManager_40000102 : MonoBehaviour {
	
	public GameObject Pre_PlayerGroup_Up;
	public GameObject Pre_PlayerGroup_Down;
	public GameObject Obj_YuZhenNote;
	public GameObject Obj_ExitNote;

    public GameObject Obj_SceneWave;
	public GameObject Obj_ZouMaDeng;
	public UILabel UILbl_ExitTime;
	public UILabel UILbl_ZouMaDeng;
	public UIButton UIBtn_GameExit;
	public UIButton UIBtn_AutoShot;
	public UIButton UIBtn_CancelAutoShot;
	public UIButton UIBtn_JiaSu;
	public UIButton UIBtn_CancelJiaSu;
	public UIButton UIBtn_Lock;
	public UIButton UIBtn_CancelLock;
	public UIButton UIBtn_GameSet;
	public UIButton UIBtn_Shop;
	public UIButton UIBtn_PaoDian;
	public UIButton UIBtn_BeiLv;
	public UIButton UIBtn_JieSuan;
	
	public AudioSource Audio_GameBG;
	public AudioSource Audio_HitAudio;
	public AudioSource Audio_ShotAudio;
	public AudioSource Audio_BigEffect;
	public AudioSource Audio_Wave;
	/// <summary>
	/// Pool of sources for fish death sounds. PlayFishDeathAudioClip uses the first one that is not
	/// playing, so when every source is busy the sound is dropped.
	/// </summary>
	public AudioSource[] Audio_DeadFishs;
	
	/// <summary>
	/// Registry of live fish that the hit handlers search by dwFishID. CreateFish adds to it only
	/// when isAddToFishList is true, and DestroyFish removes from it.
	/// </summary>
	public List<Fish_40000102> FishList = new List<Fish_40000102>();
	/// <summary>
	/// Indexed directly by btFishKind. InitAsset fills kinds 1 to 27 and 29. Slot 28 is left empty
	/// because CreateFish builds a kind 28 fish from its FishKindGroup1 prefab instead.
	/// </summary>
	Object[]  FishAssets = new Object[32];
	/// <summary>
	/// Keyed by "FishDead" plus the two-digit fish kind, for example "FishDead07".
	/// AddFishDeadAnimation looks up clips here when a fish dies.
	/// </summary>
	Dictionary<string,Object> Dic_Assets_FishDead = new Dictionary<string, Object>();
	Dictionary<string,Object> Dic_Assets_Particle = new Dictionary<string, Object>();

	public Texture Texture_AimBlue;
	public Texture Texture_AimGreen;
	
	public UIPlayerGroup_40000102[] PlayerGroups;
	public Transform Parent_GameUI;
	public Transform Parent_FirstUI;
	public Transform Parent_SecondUI;
	public Transform Parent_Fish;
	public Transform Trans_WaterWave;
	
	public UISlider BackgroundSlider;
	public UILabel UILbl_RoomName;
	/// <summary>
	/// Seconds left in the background change started by ChangeSence. Update counts it down and ends
	/// the change when it reaches zero.
	/// </summary>
	float ChangeSceneTime = 0;
	
	public float TurnGunRate = 3.0f;
	/// <summary>
	/// Starts at -1, so the first random pick in PlayBackgroundMusic never equals it and is always
	/// accepted.
	/// </summary>
	int OldBGAudioIndex=-1;
	public GameObject MoneyAnimation_1;
	public GameObject MoneyAnimation_2;
	
	/// <summary>
	/// Cooldown between local shots. Update counts it down, and a shot is only allowed once it is
	/// at or below zero.
	/// </summary>
	float ShotGunIntervalTime;
	/// <summary>
	/// Seconds left of the freeze started by a kind 20 catch. Update counts it down, and
	/// InvokeChangeSceneEnd clears it together with FishStopID.
	/// </summary>
	[HideInInspector]
	public float FishStopTime = 0.0f;
	[HideInInspector]
	public uint FishStopID;
	
	[HideInInspector]
	public UIPlayerGroup_40000102 MyPlayerGroup;
	Vector3 MouseDiretion;
	public Camera UICamera;
	public Camera FishCamera;
	
	public bool IsAutoShot = false;
	public bool IsShotAction=false;
	public bool IsJiaSuShot = false;
	public bool IsLock = false;
	public CameraShake ShakeControl;
	
	
	[HideInInspector]
	public Game_Fish.UISettlement UI_Settlement;
	[HideInInspector]
	public UIGameSet UI_GameSet;
	[HideInInspector]
	public Game_Fish.UIHelp UI_Help;
	
	GameObject CurrentBoxObj;
	
	[HideInInspector]
	public bool IsYuZhenNote=false;
	[HideInInspector]
	public bool IsPressMouse = false;
	/// <summary>
	/// Seconds since the player last shot with enough money for the current cannon level. It drives
	/// the idle warning in Update.
	/// </summary>
	float ShotTimeOut;
	/// <summary>
	/// Seconds the idle warning has been showing. Zero means the warning is not yet active.
	/// </summary>
	float ExitTimeOut;
	GameObject Obj_DingEffect;
	
	uint BigFishID;
	uint RedFishID;
	/// <summary>
	/// Kind 29 fish whose death animation has started. CreateCircleFish looks up the fish that
	/// triggered a circle here and removes it.
	/// </summary>
	private List<Fish_40000102> DeadRedFishList = new List<Fish_40000102>();
	
	/// <summary>
	/// Running depth counter used by GetFishLayer. It grows by 2 for each fish and is rebuilt from
	/// zero after it reaches 2000.
	/// </summary>
	private int FishLayer = 1;
	
	/// <summary>
	/// Each read hands out the next depth, 2 higher than the last. Once the counter reaches 2000 it
	/// restarts at 0 and gives every fish in FishList a fresh depth, by reading this property again
	/// for each one. It then returns the value reached after that pass.
	/// </summary>
	public int GetFishLayer
    {
        get
        {
            
            if (FishLayer >= 2000)//超过2000的时候，就会把深度标记低的复原
            {
                // Each fish reads GetFishLayer again here, so with three plain fish they get 2, 4
                // and 6, and the outer call returns 6. A fish with a group child gives the child
                // the new layer and sets itself 3 lower, so a layer of 2 puts the fish at -1.
                FishLayer=0;
                foreach (Fish_40000102 fishItem in FishList)
                {
                    if (fishItem.GroupFishObj != null)
                    {
                        int layer = GetFishLayer;
                        fishItem.GroupFishObj.GetComponent<Fish_40000102>().SetFishDepth(layer);
                        fishItem.SetFishDepth(layer - 3);
                    }
                    else
                    {
                        fishItem.SetFishDepth(GetFishLayer);
                    }
                }
            }
            else
            {
                FishLayer += 2;
            }
            return FishLayer;
        }
    }
	
	

	
	Vector3 OldMouseVect;
	Vector3 NewMouseVect;
	public AudioClip AudioClip_HitCoin;
	public AudioClip AudioClip_Shot;
	public AudioClip AudioClip_BigEffect;
	
	#region 游戏初始化

	/// <summary>
	/// Shortcut to the game manager singleton. It is read again on every access, not cached.
	/// </summary>
	private GameManager_40000102 m_GameManager{
		get{ return GameManager_40000102.Instance;}
	}
	
	private void Awake()
    {
        // Six seats: indices 0 to 2 are the bottom row and 3 to 5 the top row. Each seat's
        // Direction equals its index, and HandleHitFish uses that index to choose the seat.
        PlayerGroups  = new UIPlayerGroup_40000102[6];
        for(int i = 0; i < 3; i++)
		{
			float posx = 0;
			if( i == 0 ){
				// Bottom seats sit at x = -380, 0 and 380 under Parent_GameUI.
				posx = -380;
			}
			else if( i == 1){
				posx = 0;
			}
			else if( i == 2){
				posx = 380;
			}
			GameObject go = Instantiate(Pre_PlayerGroup_Down) as GameObject;
			go.transform.parent = Parent_GameUI;
			go.transform.localPosition = new Vector3(posx,0,0);
			go.transform.localScale = Vector3.one;
			go.transform.localEulerAngles = Vector3.zero;
			go.name = "Player_" + i.ToString();
			
			PlayerGroups[i] = go.GetComponent<UIPlayerGroup_40000102>();
			PlayerGroups[i].Init();
			PlayerGroups[i].Direction = i;
		}
		for(int i = 0; i < 3; i++)
		{
			float posx = 0;
			if( i == 0 ){
				// Top seats run from x = 400 to -400, the reverse of the bottom row, and are
				// turned 180 degrees around z.
				posx = 400.0f;
			}
			else if( i == 1){
				posx = 0;
			}
			else if( i == 2){
				posx = -400.0f;
			}
			
			GameObject go = Instantiate(Pre_PlayerGroup_Up) as GameObject;
			go.transform.parent = Parent_GameUI;
			go.transform.localPosition = new Vector3(posx,0,0);
			go.transform.localScale = Vector3.one;
			go.transform.localEulerAngles = new Vector3(0,0,-180);
			go.name = "Player_" + (i + 3).ToString();
			
			PlayerGroups[i + 3] = go.GetComponent<UIPlayerGroup_40000102>();
			PlayerGroups[i + 3].Init();
			PlayerGroups[i + 3].Direction = i + 3;
		}
	}
	
	// Use this for initialization
	void Start() {
		
		// Button handlers are wired before any other setup, so the buttons respond as soon as the
		// scene starts.
		InitEvent();
		
		// Fish never collide with fish and bullets never collide with bullets. Only contacts
		// between the two layers, or with other layers, are reported.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"),LayerMask.NameToLayer("Fish"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"),LayerMask.NameToLayer("Bullet"));

		// The cancel buttons start hidden because auto shot, speed-up and lock start off. The
		// OnBtnLock call at the end of Start then switches lock on.
		Obj_ZouMaDeng.SetActive(false);
		BackgroundSlider.thumb.gameObject.SetActive(false);
		UIBtn_CancelAutoShot.gameObject.SetActive(false);
		UIBtn_CancelJiaSu.gameObject.SetActive(false);
		UIBtn_CancelLock.gameObject.SetActive(false);
		Obj_YuZhenNote.SetActive(false);
		Obj_ExitNote.SetActive(false);

		//播放背景音乐
		StartCoroutine(PlayBackgroundMusic());
		//1.加载鱼相关的prefab文件
		StartCoroutine(InitAsset());
		
		// Pools are set up here in the same frame. The fish prefabs still load asynchronously in
		// InitAsset.
		GamePoolManager_40000102.Instance.InitAsset();
		GamePoolManager_40000102.Instance.InitBulletPool();
		GamePoolManager_40000102.Instance.InitNetPool();
		GamePoolManager_40000102.Instance.InitMoneyGoldPool();
		GamePoolManager_40000102.Instance.InitThunderPool();
		GamePoolManager_40000102.Instance.InitMoneyNumPool();
		
		if(GameSet.IsOpenHelpOnStart){
		}
		
		if(!GameSet.IsOpenEffect){
			Obj_SceneWave.SetActive(false);
		}
		// Lock mode is on from the start: the lock button is hidden and its cancel button is
		// shown.
		OnBtnLock();
	}
	
	/// <summary>
	/// Picks one of three background tracks, avoiding the one played last when possible. It loads
	/// the track from the room's asset bundle, applies the music volume from settings and plays it.
	/// </summary>
	public IEnumerator PlayBackgroundMusic()
	{
		float bgvolume = 0.0f;
		
		bgvolume = GameSet.BGMusicVolume;
		
		// Up to five tries with Random.Range(0,3), which gives 0, 1 or 2. If all five tries repeat
		// the previous index, OldBGAudioIndex is kept and the same track plays again.
		for(int i = 0; i < 5; i++)
		{
			int index = Random.Range(0,3);
			if( index != OldBGAudioIndex)
			{
				OldBGAudioIndex = index;
				break;
			}
		}
		
		
		// The bundle path combines the room's uNameID with "/Audio/BackGround/BG" and the index.
		// For index 2 the relative part is "/Audio/BackGround/BG2.u3d".
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Audio/BackGround/BG" + OldBGAudioIndex + ".u3d"));
		
		yield return assets;
		AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;
		Audio_GameBG.clip = audioClip;
		Audio_GameBG.volume = GameSet.BGMusicVolume;
		Audio_GameBG.Play();
		// Unload(false) releases the bundle but keeps the loaded clip, so playback continues.
		assets.assetBundle.Unload(false);
	}
	
	/// <summary>
	/// Loads the fish prefab bundles, then the death animation clips, then the particle prefabs,
	/// one after another, yielding on each load. Only when all of them are done does it start the
	/// game data flow.
	/// </summary>
	IEnumerator InitAsset(){
		Debug.Log("开始初始化鱼 111111");
		Debug.LogError("开始初始化鱼,游戏ID号码： "+NetWServer.Instance.CurrentRoomInfo.uNameID);
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/FishA.u3d"));
		
		yield return assets;
		
		// FishA holds kinds 1 to 18 except 16. Names are zero-padded to two digits, so kind 5
		// loads "Fish_05".
		for( int i = 1; i <= 18; i++){
			if(i!=16){
				Object a;
				FishAssets[i] = a = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
				yield return a;
			}
		}
		assets.assetBundle.Unload(false);
		
		assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/FishB.u3d"));
		yield return assets;
		
		// FishB holds kinds 19 to 29 except 24 and 28, plus kind 16, which is loaded from it
		// below.
		for( int i = 19; i <= 29; i++){
			if(i!=28&&i!=24){
				Object a;
				FishAssets[i] = a = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}",i));
				yield return a;
			}
		}
		FishAssets[16] = assets.assetBundle.Load("Fish_16");
		assets.assetBundle.Unload(false);
		
		assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/FishC.u3d"));
		yield return assets;
		//触发器鱼
		FishAssets[24] = assets.assetBundle.Load("Fish_24");
		assets.assetBundle.Unload(false);
		
		assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Animations.u3d"));
		yield return assets;
		
		if(assets != null)
		{
			// Death clips for kinds 1 to 31 except 30. A fish without a clip here keeps no death
			// animation, and PlayDeadAnimation falls back to a fixed destroy delay.
			for( int i = 1; i <= 31; i++){
				if(i != 30)
				{
					string fishDeadName = "FishDead" + string.Format("{0:D2}",i);
					Dic_Assets_FishDead.Add(fishDeadName,assets.assetBundle.Load(fishDeadName));
				}
			}
			assets.assetBundle.Unload(false);
		}

		assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/Particles.u3d"));
		
		yield return assets;
		
		if(assets != null)
		{
			// These names are the keys that CreateXiao looks up. A name not in this list produces
			// no effect.
			List<string> particleNameList = new List<string>();
			particleNameList.Add("Particle_BFBZ");
			particleNameList.Add("Particle_BigYuanBao");
			particleNameList.Add("Particle_Boom");
			particleNameList.Add("Particle_Ding");
			particleNameList.Add("Particle_Haidan");
			particleNameList.Add("Particle_Lighting");
			particleNameList.Add("Particle_PaoPao");
			particleNameList.Add("Particle_PopoBlue");
			particleNameList.Add("Particle_PopoGreen");
			particleNameList.Add("Particle_SmallYuanBao");
			particleNameList.Add("Particle_Sword");
			particleNameList.Add("Particle_Water");
			
			for(int i = 0; i < particleNameList.Count; i++)
			{
				Object obj_Particle = null;
                obj_Particle = assets.assetBundle.Load(particleNameList[i],typeof(GameObject));
				yield return obj_Particle;
				Dic_Assets_Particle.Add(particleNameList[i],obj_Particle);
			}
			assets.assetBundle.Unload(false);
		}

		Debug.Log("初始化资源完成!!!!");
		
		// Called only after every bundle above has loaded, so incoming fish data finds FishAssets
		// already filled.
		GameManager_40000102.Instance.GameBase_StartListenData();
		
	}
	
	void InitEvent(){
		// EventDelegate.Set replaces any handlers already on the button's click list, so each
		// button runs exactly the handler given here.
		EventDelegate.Set(UIBtn_AutoShot.onClick, OnBtnAutoShot);
		EventDelegate.Set(UIBtn_CancelAutoShot.onClick, OnBtnCancelAutoShot);
		
		EventDelegate.Set(UIBtn_JiaSu.onClick, OnBtnJiaSu);
		EventDelegate.Set(UIBtn_CancelJiaSu.onClick, OnBtnCancelJiaSu);

		EventDelegate.Set(UIBtn_GameSet.onClick, OnBtnGameSet);

		EventDelegate.Set(UIBtn_Lock.onClick, OnBtnLock);
		EventDelegate.Set(UIBtn_CancelLock.onClick, OnBtnCancelLock);
		
		// These two buttons are optional. Their handlers are only wired when they are assigned.
		// The BeiLv button opens the help panel.
		if(UIBtn_BeiLv){
			EventDelegate.Set(UIBtn_BeiLv.onClick, OnBtnHelp);
		}
		if(UIBtn_JieSuan){
			EventDelegate.Set(UIBtn_JieSuan.onClick, OnBtnJieSuan);
		}
	}
	
	#endregion
	#region Update
	
	// Update is called once per frame
	void Update() {
		
		// Runs the background change started by ChangeSence. The slider starts at 1 and drops by
		// 0.25 per second, so over the 4 seconds it reaches 0. The thumb tween then plays and
		// InvokeChangeSceneEnd runs 1 second later.
		if( ChangeSceneTime > 0) {
			ChangeSceneTime -= Time.deltaTime;
			BackgroundSlider.value -= 0.25f * Time.deltaTime;
			
			if(ChangeSceneTime <=0) {
				BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
				BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
				BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();
				
				Invoke("InvokeChangeSceneEnd",1);
			}
		}
		
		if(FishStopTime>0) {
			FishStopTime -= Time.deltaTime;
		}
		
		// Releasing either mouse button stops the held-fire state. IsPressMouse is set to true
		// outside this method.
		if(Input.GetMouseButtonUp(0)||Input.GetMouseButtonUp(1))
		{
			IsPressMouse=false;
		}

		// Escape toggles the settlement panel in every frame, even before config data arrives. The
		// block below also releases any lock on the same key press.
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnBtnJieSuan();
		}
		
		if(m_GameManager.PaoDianLeftTime > 0)
		{
			m_GameManager.PaoDianLeftTime-=Time.deltaTime;
		}
		
		if(ShotGunIntervalTime > 0 ){
			ShotGunIntervalTime -= Time.deltaTime;
		}
		
		
		// All input and shooting waits until the local seat is known and the room config has been
		// received, because the checks below index the config lists.
		if(MyPlayerGroup != null && m_GameManager.HasReceiveConfigData)
		{
			if(Input.GetKeyDown(KeyCode.Escape)){
				
				if(MyPlayerGroup.FollowTargetFish != null){
					Send_LockFish(false,MyPlayerGroup.FollowTargetFish.FishData.dwFishID,null);
				}
			}
			
			// A shot is requested while Space is held, while the mouse is pressed, or while auto
			// shot is on.
			IsShotAction = Input.GetKey(KeyCode.Space) || IsPressMouse || IsAutoShot;
			
			
			
			ShotTimeOut+=Time.deltaTime;
			
			// The idle timer resets only when the player is trying to shoot and can pay for the
			// current cannon level. Holding fire without enough money does not count as activity.
			if(IsShotAction && m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel] )
			{
				ShotTimeOut=0;
				if(ExitTimeOut>0){
					Obj_ExitNote.SetActive(false);
				}
				ExitTimeOut=0;
			}
			// Once idle time reaches iClientNotOperateTipTimes, the exit note appears and counts
			// down from iClientExitTimes. For example, with 30 and 12.7 seconds of warning the
			// label shows 18, and the game quits when the count reaches 0.
			if(ShotTimeOut>=m_GameManager.ConfigData.iClientNotOperateTipTimes)
			{
				if(ExitTimeOut<=0){
					ExitTimeOut = 0;
					Obj_ExitNote.SetActive(true);
				}
				ExitTimeOut += Time.deltaTime;
				int exitTime = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut;
				if(exitTime<=0)
				{
					m_GameManager.GameBase_QuitGame();
					return ;
				}
				else
				{
					UILbl_ExitTime.text = exitTime.ToString();
				}
			}
			
			GunRotate();
			// Firing is blocked during settlement, while the YuZhen note is showing, during the
			// cooldown, and when the manager reports not enough money at the start.
			if( m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && 
				! IsYuZhenNote &&
				IsShotAction && 
				ShotGunIntervalTime <=0 && 
				m_GameManager.IsEnoughMoneyOnStart)
			{
				// A shot also needs money for the current level and fewer of this player's bullets
				// on screen than nBulletCountInSereen.
				if( m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel]&&
				   MyPlayerGroup.DicBullets.Count <  m_GameManager.ConfigData.nBulletCountInSereen)
				{
					//发射子弹相关
					if(GameManager_40000102.Instance.BulletIDControl > 60000)
					{
						GameManager_40000102.Instance.BulletIDControl=0;
					}
					GameManager_40000102.Instance.BulletIDControl++;
					
					Audio_ShotAudio.volume = GameSet.GameMusicVolume;
					Audio_ShotAudio.PlayOneShot(AudioClip_Shot);
					// Shows the local bullet right away, before the server answers. The
					// double-barrel form is chosen when nCannonShowNumList for the level equals 2.
					MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2,
						                  GameManager_40000102.Instance.BulletIDControl, 
					                      m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],
						                  MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z,
						                  false,
						                  0
					                      );
					
					// Local shot counter that wraps back to 0 at 90000000.
					if(BulletCount>=90000000)
					{
						BulletCount = 0;
					}
					BulletCount++;
					// The speed-up button or holding D sets a 0.095 second cooldown, about 10.5
					// shots per second. Otherwise the cooldown is 0.17 seconds, about 5.9 shots
					// per second.
					if(IsJiaSuShot || Input.GetKey(KeyCode.D)) {
						ShotGunIntervalTime = 0.095f;
					} else {
						ShotGunIntervalTime = 0.17f;
					}
					
					CMD_C_UserShoot looseFish;
					looseFish = new CMD_C_UserShoot();
					looseFish.byCannonLevelIndex = m_GameManager.MyGunLevel;
					looseFish.dwBulletID = GameManager_40000102.Instance.BulletIDControl;
					// The gun's local z angle is sent in tenths of a degree as a short. For
					// example, 45.26 degrees is sent as 453.
					looseFish.fAngle =	(short) Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z * 10);
					
					m_GameManager.SendGameData<CMD_C_UserShoot>(looseFish,180,268435457);
				}
			}
			// Scroll down, comma, minus or Page Down lowers the cannon level, and the opposite
			// keys raise it. Both directions wrap around through ChangeGunLevel.
			if(Input.GetAxis("Mouse ScrollWheel") < 0 ||
			   Input.GetKeyDown(KeyCode.Comma) ||
			   Input.GetKeyDown(KeyCode.Minus) ||
			   Input.GetKeyDown(KeyCode.PageDown) ){
				ChangeGunLevel(false);
			}
			else if(Input.GetAxis("Mouse ScrollWheel") > 0 ||
			        Input.GetKeyDown(KeyCode.Period) ||
			        Input.GetKeyDown(KeyCode.Equals) ||
			        Input.GetKeyDown(KeyCode.PageUp) ){
				ChangeGunLevel(true);
			}
			// Home jumps straight to the highest cannon level and End to level 0, without
			// wrapping.
			if(Input.GetKeyDown(KeyCode.Home)){
				m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
				MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
			}
			else if(Input.GetKeyDown(KeyCode.End)){
				m_GameManager.MyGunLevel = 0;
				MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
			}
		}

	}
	void GunRotate()
	{
		// The ray uses UICamera. If it first hits an object tagged "paozuo" within 100 units, the
		// gun keeps its angle.
		Ray ray1 = UICamera.camera.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		
		if(Physics.Raycast(ray1, out hit, 100))
		{
			if(hit.transform.tag == "paozuo"){
				return;
			}
		}
		
		
		// While a fish is locked, the gun is not turned from the mouse. Mouse aiming only runs
		// with no target.
		if(MyPlayerGroup.FollowTargetFish==null)
		{
			NewMouseVect = Input.mousePosition;
			// Only moves inside the screen rectangle that differ from the last handled position
			// cause a recalculation.
			if(NewMouseVect.x>=0 && NewMouseVect.x<=Screen.width && NewMouseVect.y>=0 && NewMouseVect.y<=Screen.height)
			{
				if(!NewMouseVect.Equals(OldMouseVect))
				{
					OldMouseVect = NewMouseVect;
					Vector3 mouseRealPoint = m_GameManager.ScreenPointToRealPoint2(Input.mousePosition.x,
						                                                           Input.mousePosition.y,
						                                                           0f);
					MouseDiretion = (mouseRealPoint - new Vector3(MyPlayerGroup.LocalTransCenterPos.x,
						                                              MyPlayerGroup.LocalTransCenterPos.y,
						                                              mouseRealPoint.z)).normalized;
					
					
					// Vector3.Angle has no sign and returns 0 to 180. The gun's local z ends up
					// between -90 and 90: a pointer straight above the seat centre gives 90 - 90 =
					// 0, and one straight to the right gives -90.
					float angle = Vector3.Angle(MouseDiretion,Vector3.right);
					MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0,0,angle - 90);
				}
			}
		}
		
	}
	/// <summary>
	/// Moves MyGunLevel one step and wraps at both ends. With nCannonLevelValSize 10, raising from
	/// 9 gives 0 and lowering from 0 gives 9. The seat is then updated with the new level value and
	/// barrel count.
	/// </summary>
	public void ChangeGunLevel (bool isAdd)
	{
		if(isAdd) {
			if(m_GameManager.MyGunLevel < m_GameManager.ConfigData.nCannonLevelValSize - 1) {
				m_GameManager.MyGunLevel ++;
			} else {
				m_GameManager.MyGunLevel = 0;
			}
			MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],
				m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
		} else {
			if(m_GameManager.MyGunLevel > 0) {
				m_GameManager.MyGunLevel --;
			} else {
				m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
			}
			
			MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel],
				m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
		}	
	}
	
	/// <summary>
	/// Updates the local seat's target first and then tells the server. btLock is 1 to lock and 0
	/// to release. Release calls pass a null fish.
	/// </summary>
	public void Send_LockFish(bool isLock, uint fishID,Fish_40000102 lockFish)
	{
		MyPlayerGroup.SetLockFish(lockFish);
		
		CMD_C_LockFish looseFish;
		looseFish = new CMD_C_LockFish();
		looseFish.btLock = (byte)(isLock ? 1 : 0);
		looseFish.dwFishID = fishID;
		m_GameManager.SendGameData<CMD_C_LockFish>(looseFish,180,268435465);
	}
	#endregion
	
	/// <summary>
	/// Returns 5 for any vipLevel; the argument is not read.
	/// </summary>
	public int GetGunLevelByVIPLevel(int vipLevel)
	{
		return 5;
	}
	
	/// <summary>
	/// Applies one server hit result. It credits the seat, plays sounds, finds the hit fish in
	/// FishList, and runs the death effects for its kind. Bomb kinds also clear or chain-kill other
	/// fish. If the fish is not found, a net is shown at the capture point instead.
	/// </summary>
	public void HandleHitFish(CMD_S_HitFish hitFishMsg,List<HitSubFishItem> hitFishItemList)
	{
		Fish_40000102 destroyNextFish=null;
		int direction = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);
		// The seat index must be 0 to 5 to match the six PlayerGroups. Any other value drops the
		// whole message.
		if(direction<0||direction>5)
		{
			return;
		}
		if(PlayerGroups[direction].gameObject.activeInHierarchy)
		{
			PlayerGroups[direction].ChangeMoney(hitFishMsg.iFishScore);
		}
		
		if(GameSet.GameMusicVolume>0)
		{
			// Kinds 26 and 27 also queue the sound for kind 99, which selects the Bomb clip, on
			// top of their own kind's sound below.
			if( hitFishMsg.btFishKind == 27 )
			{
				GetFishAudioPathByFishKind(99);
			}
			if( hitFishMsg.btFishKind == 26 )
			{
				GetFishAudioPathByFishKind(99);
			}
			
			
			// The coin hit sound plays only for hits at this player's own seat. The other sounds
			// play for every seat.
			if(hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation )
			{
				Audio_HitAudio.volume = GameSet.GameMusicVolume;
				Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);
			}
			
			
			GetFishAudioPathByFishKind(hitFishMsg.btFishKind);

		}
		
		Vector3 targetVect = PlayerGroups[direction].Trans_Center.position;
		
		List<MoneyPoint> moneyPointList = new List<MoneyPoint>();

		float destroyTime = 0;
		// One random choice of 0 or 1 per message. It picks the bubble and thunder colour so that
		// all effects from one hit match.
		int randInt = Random.Range(0,2);
		// The loop stops at the first fish with the matching id.
		for(int i = 0,count = FishList.Count; i < count; i++)
		{
			if(FishList[i] == null)
			{
				continue;
			}
			if(FishList[i].FishData.dwFishID == hitFishMsg.dwFishID )
			{
				destroyNextFish = FishList[i];
				switch(hitFishMsg.btFishKind)
				{
				case 17:
				case 18:
				case 19:
				{
					// bien is the catch multiplier: score divided by the value of the cannon level
					// that fired. For example, 500 / 10 = 50.
					int bien = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					PlayDeadAnimation(destroyNextFish,targetVect,hitFishMsg.iFishScore,bien, moneyPointList, ref destroyTime);
					if(GameSet.IsOpenEffect)
					{
						StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_SmallYuanBao",0f,5f));
					}
					break;
				}
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				{
					int bien = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					// Fish flagged IsShake use a fixed 2 second destroy delay instead of their
					// animation length.
					if(destroyNextFish.IsShake)
					{
						destroyTime = 2;
					}
					PlayDeadAnimation(destroyNextFish,targetVect,hitFishMsg.iFishScore,bien, moneyPointList,ref destroyTime);
					
					if(GameSet.IsOpenEffect)
					{
						StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_BigYuanBao",0f,5f));
					}

					break;
				}
				case 26:
				{
					int bien = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					PlayDeadAnimation(destroyNextFish,targetVect,hitFishMsg.iFishScore,bien, moneyPointList, ref destroyTime);
					if(GameSet.IsOpenEffect)
					{
						StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_Haidan",0f,3f));
					}

					break;
				}
				
				case 20:
				{
					int bien = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					PlayDeadAnimation(destroyNextFish,targetVect,hitFishMsg.iFishScore,bien, moneyPointList,ref destroyTime);
					StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_Ding",0f,m_GameManager.ConfigData.btFixTimes));
					if(GameSet.IsOpenEffect)
					{
						StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_Sword",0f,5f));
					}
					// Starts the freeze: FishStopTime runs for btFixTimes seconds and each fish in
					// the list gets this fish's id as FishStopID.
					FishStopTime = m_GameManager.ConfigData.btFixTimes;
					FishStopID = hitFishMsg.dwFishID;

					for(int j = 0 ; j<FishList.Count;j++)
					{
						FishList[j].FishStopID = FishStopID;
					}

					break;
				}
				case 27:
				{
					
					// For kind 27 the shown score comes from the config base multiple times the
					// cannon value, not from the message. fishTypeBaseMul is indexed by kind - 1.
					int baseScore = m_GameManager.ConfigData.fishTypeBaseMul[destroyNextFish.FishData.btFishKind - 1].nBaseMultiple;
					
					int treasureScore= baseScore * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					destroyTime = 3;
					
					PlayDeadAnimation(destroyNextFish,targetVect,treasureScore,baseScore, moneyPointList,ref destroyTime);
					// Stops circle spawning in two ways: StopCoroutine by name, and a higher
					// CircleFishGeneration, which makes any running CreateCircleFish exit at its
					// next loop check.
					StopCoroutine("CreateCircleFish");
					CircleFishGeneration++;
					// The other fish die 0.2 seconds before the bomb fish. With destroyTime 3 they
					// use 2.8 seconds.
					DestroyBombFishs(hitFishMsg,hitFishItemList,targetVect,destroyNextFish.GetFishLocalPosition(),moneyPointList,randInt,destroyTime - 0.2f);
					
					if(GameSet.IsOpenEffect)
					{
						StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_Boom",0f,5f));
					}
					break;
				}
				case 28:
				case 29:
				{
					int baseScore = m_GameManager.ConfigData.fishTypeBaseMul[destroyNextFish.FishData.btFishKind - 1].nBaseMultiple;
					int treasureScore= baseScore * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					if(hitFishMsg.btFishKind == 28)
					{
						destroyTime = 2;
					}
					else
					{
						destroyTime = 2;
					}
					PlayDeadAnimation(destroyNextFish,targetVect,treasureScore,baseScore, moneyPointList, ref destroyTime);
					
					bool isYellow=false;
					
					// A kind 29 death stores its id and position in Fish_point, so the circle
					// formation that follows can start from here. Kind 28 plays the split bubbles
					// instead.
					if(hitFishMsg.btFishKind == 29)
					{
						if(GameSet.IsOpenEffect)
						{
							StartCoroutine(CreateXiao(destroyNextFish.gameObject.transform.position,"Particle_BFBZ",0f,5f));
						}
						isYellow=true;
						BaiFaBaiZhong BaiFa;
						BaiFa = new BaiFaBaiZhong();
						BaiFa.dwFishID = hitFishMsg.dwFishID;
						BaiFa.Fish_point = destroyNextFish.transform.localPosition;
						Fish_point.Add(BaiFa);
					}
					else
					{
						PlaySplitAnimation(destroyNextFish,randInt);
						

					}
					//特殊处理：杀死红色鱼多条
					DestroyRedFishs(hitFishMsg,targetVect,destroyNextFish.GetFishLocalPosition(),moneyPointList,randInt, destroyTime - 0.1f ,isYellow);
					break;
				}
					default:
					{
						int bien = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						PlayDeadAnimation(destroyNextFish,targetVect,hitFishMsg.iFishScore,bien, moneyPointList, ref destroyTime);
						break;
					}
				}
				break;
			}
		}
		
		if(destroyNextFish!=null && destroyNextFish.IsShake){
			
			ShakeControl.Shake();
		}
		// Full screen clear. If the bomb fish itself was not on this client, the chain kill is run
		// from the capture point. Then the queued fish data is dropped and every remaining fish is
		// destroyed at once.
		if(hitFishMsg.btFishKind == 27) {
			
			if(destroyNextFish==null){
				ShakeControl.Shake();
				Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX,hitFishMsg.nCaptureNetY);
				destroyTime = 3;
				DestroyBombFishs(hitFishMsg,hitFishItemList,targetVect,centerPoint,moneyPointList,randInt,destroyTime);
			}
			
			m_GameManager.FishByteDataList.Clear();
			m_GameManager.SpecailFishByteDataList.Clear();
			List<Fish_40000102> copyFishList = new List<Fish_40000102>(FishList);
			
			for(int i = 0; i < copyFishList.Count; i++) {
				DestroyFish(copyFishList[i],0);
			}
			
			WuKon_Num=0;
			FishList.Clear();
			
		}else if(hitFishMsg.btFishKind == 28 || hitFishMsg.btFishKind == 29)
		{
			// The red or yellow chain still runs when the source fish is missing, using the net
			// capture point as the thunder origin.
			if(destroyNextFish==null){
				
				
				Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX
				                                                           ,hitFishMsg.nCaptureNetY);
				if(hitFishMsg.btFishKind == 28)
				{
					destroyTime = 2;
				}
				else
				{
					destroyTime = 1.3f;
				}
				bool isYellow=false;
				if(hitFishMsg.btFishKind == 28)
				{
					isYellow=false;
				}
				else
				{
					isYellow=true;
				}
				DestroyRedFishs(hitFishMsg,targetVect,centerPoint,moneyPointList,randInt,destroyTime,isYellow);
			}
		}
		// Coins fly only when the hit fish was found here, and they start 0.1 second before it is
		// removed. A destroyTime still at 0 means 2 seconds.
		if(moneyPointList.Count>0)
		{
			if(destroyTime==0)
			{
				destroyTime= 2;
			}
			
			if(destroyNextFish != null ){
				StartCoroutine(CreateMoneyGameObjectList(moneyPointList,destroyTime - 0.1f));	
			}
		}
		// Kind 2 cannons use the Trans_Net_2 net and all others use Trans_Net_3. The net returns
		// to the pool after 0.75 seconds.
		if(destroyNextFish==null)
		{
			Transform netTrans;
			if(m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2 )
			{
				netTrans = GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Net_2);
			}
			else
			{
				netTrans = GamePoolManager_40000102.Instance.NetSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Net_3);
			}
			
			netTrans.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX,
				                                                           hitFishMsg.nCaptureNetY,
				                                                           -400f,false);
			
			netTrans.localScale = Vector3.one;
			GamePoolManager_40000102.Instance.NetSpawnPool.Despawn(netTrans,0.75f);
		}
		// Seats 3 to 5 are the upside-down top row, so direction > 2 tells the seat to flip its
		// money animation.
		int bien2=hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
		PlayerGroups[direction].AddMoneyAnimation(hitFishMsg.iFishScore,bien2,direction>2);
		
		bool isPlayEffect = false;
		// Kinds 17 to 20 and 26 show the smaller reward effect. Other kinds from 21 up show the
		// larger one. Both also play the big effect sound.
		if( hitFishMsg.btFishKind >= 17 && hitFishMsg.btFishKind <= 20 || hitFishMsg.btFishKind == 26 )
		{
			isPlayEffect = true;
			PlayerGroups[direction].ShowMoneyRewardEffect(hitFishMsg.iFishScore,false);
		}
		else if( hitFishMsg.btFishKind >= 21 )
		{
			isPlayEffect = true;
			PlayerGroups[direction].ShowMoneyRewardEffect(hitFishMsg.iFishScore,true);
		}
		
		if(isPlayEffect)
		{
			Audio_BigEffect.volume = GameSet.GameMusicVolume;
			Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
		}
	}
	
	/// <summary>
	/// Waits timeout seconds, then spawns the named particle at a world position under
	/// Parent_FirstUI and destroys it after TimeToDele. A name not yet loaded into
	/// Dic_Assets_Particle gives no effect.
	/// </summary>
	IEnumerator CreateXiao(Vector3 ParticleVector,string ParticlePath,float timeout,float TimeToDele)
	{
		yield return new WaitForSeconds(timeout);
        if (Dic_Assets_Particle.ContainsKey(ParticlePath))
        {
            GameObject obj = Instantiate(Dic_Assets_Particle[ParticlePath]) as GameObject;
            obj.transform.parent = Parent_FirstUI;
            obj.transform.position = ParticleVector;
            obj.transform.localScale = Vector3.one;
            Destroy(obj, TimeToDele);
        }
		
	}
	
	/// <summary>
	/// Sets the half-width and half-height of the coin scatter box from the multiplier. For
	/// example, beiLv 50 gives 200 and 150, and exactly 100 gives 250 and 180. Zero and negative
	/// values fall in the first band.
	/// </summary>
	void GetDistanceByBeiLv(int beiLv,ref int xDis,ref int yDis)
	{
		if(beiLv<=5)
		{
			xDis = 20;
			yDis = 15;
		}
		else if(beiLv>5 && beiLv<=10)
		{
			xDis = 60;
			yDis = 40;
		}
		else if(beiLv>10 && beiLv<=20)
		{
			xDis = 100;
			yDis = 70;
		}
		else if(beiLv>20 && beiLv<100)
		{
			xDis = 200;
			yDis = 150;
		}
		else if(beiLv>=100 && beiLv<=200)
		{
			xDis = 250;
			yDis = 180;
		}
		else if(beiLv>200)
		{
			xDis = 350;
			yDis = 250;
		}
	}
	/// <summary>
	/// Maps a fish kind to a death sound path. Random.Range(0,9) gives Fish0 to Fish8 for kinds 8
	/// to 20 and 26. Kinds below 8 get an empty path and no sound, and kind 27 takes the BigFish
	/// branch.
	/// </summary>
	public void GetFishAudioPathByFishKind(byte fishKind)
	{
		string audioPath = string.Empty;
		if(fishKind >= 8 && fishKind <= 20 || fishKind == 26)
		{
			audioPath = "/Audio/Dead/Fish" + Random.Range(0,9) + ".u3d";
		}
		else if(fishKind == 28 || fishKind == 29)
		{
			audioPath = "/Audio/Dead/RedFish.u3d";
		}
		else if(fishKind >= 21 && fishKind != 99)
		{
			audioPath = "/Audio/Dead/BigFish.u3d";
		}
		else if(fishKind == 99)
		{
			audioPath = "/Audio/Dead/Bomb.u3d";
		}
		
		StartCoroutine(PlayFishDeathAudioClip(audioPath));
	}
	
	/// <summary>
	/// Non-null while a death sound bundle is downloading. PlayFishDeathAudioClip uses it to make
	/// later calls wait.
	/// </summary>
	WWW AudioAssets;
	
	/// <summary>
	/// Waits in 0.1 second polls while another death sound is downloading. It then loads the clip
	/// into the first idle source in Audio_DeadFishs and clears AudioAssets.
	/// </summary>
	IEnumerator PlayFishDeathAudioClip(string fishPath)
	{
		if(!string.IsNullOrEmpty(fishPath))
		{
			if(AudioAssets != null)
			{
				while(true)
				{
					yield return new WaitForSeconds(0.1f);
					
					if(AudioAssets == null)
					{
						break;
					}
				}
			}
			
			for(int i = 0; i < Audio_DeadFishs.Length; i++)
			{
				if( ! Audio_DeadFishs[i].isPlaying)
				{
					AudioAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,fishPath));
					yield return AudioAssets;
					AudioClip audioClip = AudioAssets.assetBundle.mainAsset as AudioClip;
					AudioAssets.assetBundle.Unload(false);
					Audio_DeadFishs[i].volume = GameSet.GameMusicVolume;
					Audio_DeadFishs[i].PlayOneShot(audioClip);
					AudioAssets = null;
					break;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Chain kill for a red or yellow fish. Every fish whose kind equals the message's
	/// FishKindGroup1 is stopped. Visible ones score base multiple times cannon value and get a
	/// thunder bolt from fishLocalPos. Hidden ones are removed at once.
	/// </summary>
	void DestroyRedFishs(CMD_S_HitFish hitFishMsg,Vector3 targetPos,Vector3 fishLocalPos,List<MoneyPoint> moneyPointList,int effectType, float effectTime,bool isYellowThunder)
	{
		List<Fish_40000102> copyFishList = new List<Fish_40000102>(FishList);
		
		
		for(int i = 0; i < copyFishList.Count; i++) {
			Fish_40000102 fish_40000104 = copyFishList[i];
			
			// Walks a copy because DestroyFish, reached from PlayDeadAnimation, removes entries
			// from FishList.
			if(fish_40000104.FishData.btFishKind == hitFishMsg.FishKindGroup1)
			{
				
				
				fish_40000104.enabled=false;
				
				// effectTime is passed by ref. If it starts at 0, the first fish's animation
				// length is written back and then reused for every later fish in this chain.
				if(fish_40000104.IsCanSeen) {
					
					//需要销毁的是红色的鱼、保证次变量为非负数
					
					int treasureScore = 0;
					int baseScore = 0;
					
					baseScore = m_GameManager.ConfigData.fishTypeBaseMul[fish_40000104.FishData.btFishKind - 1].nBaseMultiple;
					treasureScore= baseScore * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					
					
					PlayDeadAnimation(fish_40000104,targetPos,treasureScore, baseScore, moneyPointList, ref effectTime);
					PlayThunder(fishLocalPos,fish_40000104.GetFishLocalPosition(),effectType,effectTime,isYellowThunder);
				} else {
					DestroyFish(fish_40000104,0);
					
				}
			}
		}

	}
	
	/// <summary>
	/// Full screen bomb. Each visible fish dies with the server score when it appears in
	/// hitFishItemList, or with a score from config otherwise, and gets a yellow thunder bolt. Fish
	/// that cannot be seen are destroyed at once.
	/// </summary>
	void DestroyBombFishs(CMD_S_HitFish hitFishMsg,
	                      List<HitSubFishItem> hitFishItemList,
	                      Vector3 targetPos,
	                      Vector3 fishLocalPos,
	                      List<MoneyPoint> moneyPointList,
	                      int effectType,
	                      float effectTime){
		
		//循环所有的鱼，然后出发鱼的死亡动画，并添加到金币列表中。
		List<Fish_40000102> copyFishList = new List<Fish_40000102>(FishList);
		
		for(int i = 0; i < copyFishList.Count; i++) {
			Fish_40000102 destroyFishItem = copyFishList[i];
			
			if(destroyFishItem.IsCanSeen) {
				//1.子弹击杀的鱼的时候，会发消息
				bool isInHitList = false;
				int realFishScore = 0;
				// The multiplier for a listed fish is its server score divided by the value of the
				// cannon level that fired.
				for(int j = 0; j < hitFishItemList.Count; j++ )
				{
					if(hitFishItemList[j].dwFishID == destroyFishItem.FishData.dwFishID)
					{
						isInHitList = true;
						realFishScore = hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
						PlayDeadAnimation(destroyFishItem,targetPos,hitFishItemList[j].iFishScore,realFishScore, moneyPointList, ref effectTime);
					}
				}
				//2.全屏类炸弹命中的鱼
				if(! isInHitList)
				{
					int treasureScore = 0;
					int baseScore = 0;
					// Red and yellow fish take the base multiple of their group kind, not of their
					// own kind.
					if(destroyFishItem.FishData.btFishKind == 28 || destroyFishItem.FishData.btFishKind == 29)
					{
						baseScore = m_GameManager.ConfigData.fishTypeBaseMul[destroyFishItem.FishData.FishKindGroup1 - 1 ].nBaseMultiple;
						treasureScore= baseScore * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					}
					else
					{
						baseScore = m_GameManager.ConfigData.fishTypeBaseMul[destroyFishItem.FishData.btFishKind - 1 ].nBaseMultiple;
						treasureScore= baseScore * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
					}
					PlayDeadAnimation(destroyFishItem,targetPos,treasureScore, baseScore, moneyPointList, ref effectTime);
				}
				
				//添加特效：
				PlayThunder(fishLocalPos,destroyFishItem.GetFishLocalPosition(),effectType,effectTime,true);
				
			} else {
				DestroyFish(destroyFishItem,0);
				
			}
		}

	}
	
	/// <summary>
	/// Adds a new Animation component holding the "FishDeadNN" clip for the fish, without playing
	/// it. Group fish use GroupFishKind. A fish that already has an Animation component only gets
	/// an error log.
	/// </summary>
	void AddFishDeadAnimation(Fish_40000102 fishItem,bool isGroupFish)
	{
		if(fishItem.gameObject.animation == null)
		{
			
			byte fishKind = 0 ;
			if(isGroupFish)
			{
				fishKind = fishItem.GroupFishKind ;
			}
			else
			{
				fishKind = fishItem.FishData.btFishKind ;
			}
			
			if(fishKind != 0)
			{
				string fishDeadName = "FishDead" + string.Format ("{0:D2}", fishKind);
				if(Dic_Assets_FishDead.ContainsKey(fishDeadName))
				{
					AnimationClip deadAni = Dic_Assets_FishDead[fishDeadName] as AnimationClip;
					Animation fishDeadAni = fishItem.gameObject.AddComponent<Animation>();
					fishDeadAni.AddClip(deadAni,fishDeadName);
					fishDeadAni.clip = deadAni;
					fishDeadAni.playAutomatically = false;
				}
			}
		}
		else
		{
			Debug.LogError("有鱼死亡的动画文件了！ fishItem;" + fishItem.gameObject.name + "  btFishKind:" + fishItem.FishData.btFishKind);
		}
	}
	
	/// <summary>
	/// Starts a fish's death. It raises the depth, adds and queues death clips for the fish and its
	/// group children, spawns the score label, adds a coin point when beiLv &gt; 0, and schedules
	/// destruction. A destroyTime of 0 is replaced by the clip length plus 0.3 seconds, or 1.5
	/// seconds without a clip, and written back to the caller.
	/// </summary>
	void PlayDeadAnimation(Fish_40000102 fishItem,Vector3 targetPos,int totalMoney,int beiLv,List<MoneyPoint> moneyPointList,ref float destroyTime)
	{
		fishItem.SetFishDepth(105);
		
		//1.添加死亡动画
		if(fishItem.FishData.btFishKind == 28)
		{
			// Kind 28 bodies come from their group kind's prefab, so the death clip is looked up
			// by GroupFishKind.
			AddFishDeadAnimation(fishItem,true);
		}
		else
		{
			AddFishDeadAnimation(fishItem,false);
		}
		
		//2.把鱼的父节点为Parent_Fish
		if(! fishItem.transform.parent.Equals(Parent_Fish))
		{
			// Fish that die while attached elsewhere are moved under Parent_Fish before their
			// effects are placed.
			fishItem.transform.parent = Parent_Fish;
		}
		
		//3.添加群鱼动画
		if(fishItem.GroupFishObj != null)
		{
			
			// The group fish component is only enabled for the SetFishDepth call and left disabled
			// afterwards.
			Fish_40000102 groupFish1 = fishItem.GroupFishObj.GetComponent<Fish_40000102>();
			if(   groupFish1 == null)
			{
				Debug.LogError ("groupFish1 == null btFishKind:"+ fishItem.FishData.btFishKind + "  gameObject.name:" + fishItem.gameObject.name );
			}
			
			groupFish1.enabled = true;
			groupFish1.SetFishDepth(108);
			groupFish1.enabled = false;
			AddFishDeadAnimation(groupFish1,true);
			if(fishItem.GroupFishObj.animation != null)
			{
				fishItem.GroupFishObj.animation.PlayQueued(fishItem.GroupFishObj.animation.clip.name);
			}
		}
		
		for(int i = 0; i < fishItem.GroupFish2s.Length; i++)
		{
			Fish_40000102 groupFish2 = fishItem.GroupFish2s[i].GetComponent<Fish_40000102>();
			groupFish2.enabled = true;
			groupFish2.SetFishDepth(108);
			groupFish2.enabled = false;
			AddFishDeadAnimation(groupFish2,true);
			if(fishItem.GroupFish2s[i].animation != null)
			{
				fishItem.GroupFish2s[i].animation.PlayQueued(fishItem.GroupFish2s[i].animation.clip.name);
			}
		}
		
		if(fishItem.gameObject.animation != null)
		{
			fishItem.gameObject.animation.PlayQueued(fishItem.gameObject.animation.clip.name);
		}
		
		//4.钱数动画
		if(totalMoney > 0 )
		{
			
			// The score label comes from the pool and is placed at the fish's x and y with z
			// -1100. It goes back to the pool when its clip ends.
			Transform goldNumTrans = GamePoolManager_40000102.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_MoneyNum);
			Vector3 temPos = fishItem.GetFishLocalPosition();
			
			goldNumTrans.localPosition = new Vector3(temPos.x,temPos.y,-1100);
			goldNumTrans.localScale = Vector3.one;
			goldNumTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
			goldNumTrans.animation.PlayQueued(goldNumTrans.animation.clip.name);
			GamePoolManager_40000102.Instance.GoldNumSpawnPool.Despawn(goldNumTrans,goldNumTrans.animation.clip.length);
		}
		
		//5.金币动画
		if(beiLv > 0)
		{
			// Collected here and spawned later by CreateMoneyGameObjectList, so all coins from one
			// hit share a single delay.
			MoneyPoint moneyPoint = new MoneyPoint();
			moneyPoint.FishPos = fishItem.GetFishLocalPosition();
			moneyPoint.TargetPos = targetPos;
			moneyPoint.FishBeilv = beiLv;
			moneyPointList.Add(moneyPoint);

		}
		
		//6.销毁鱼
		if(destroyTime > 0)
		{
			DestroyFish(fishItem,destroyTime);
			fishItem.DestroyTime = destroyTime;
		}
		else
		{
			
			// With no death clip, the fish lasts 1.5 seconds. For example, a 1.2 second clip gives
			// 1.5 seconds as well.
			if(fishItem.gameObject.animation != null) {
				destroyTime = fishItem.gameObject.animation.clip.length + 0.3f;
			} else {
				destroyTime = 1.5f;
			}
			
			DestroyFish(fishItem,destroyTime);
			
			fishItem.DestroyTime = destroyTime;
		}
		
		// Kind 29 deaths are tracked so that CreateCircleFish can find the fish that started a
		// circle.
		if(fishItem.FishData.btFishKind==29)
		{
			DeadRedFishList.Add(fishItem);
		}
	}
	
	/// <summary>
	/// Marks the fish dead and still and removes it from FishList. It releases the lock if this was
	/// the followed fish, updates the kind 24 counter, and destroys the object now or after time
	/// seconds.
	/// </summary>
	public void DestroyFish(Fish_40000102 fishItem,float time)
	{
		fishItem.IsCanMove = false;
		fishItem.FishStopID = 0;
		fishItem.IsDead  = true;
		
		
		FishList.Remove(fishItem);
		
		
		if(fishItem.Equals(Instance.MyPlayerGroup.FollowTargetFish)){
			Instance.Send_LockFish(false,fishItem.FishData.dwFishID,null);
		}
		
		// WuKon_Num counts kind 24 fish. When the last one dies (count 1 or less) the counter is
		// set to 0 and the background music is restarted.
		if(fishItem.FishData.btFishKind == 24){
			
			if(Instance.WuKon_Num<=1){
				Debug.LogWarning("停止播放悟空出场声音");
				StartCoroutine(Instance.PlayBackgroundMusic());
				Instance.WuKon_Num = 0;
			}else{
				Instance.WuKon_Num--;
				Debug.LogWarning("悟空数量(减1)："+WuKon_Num);
			}
			
		}
		
		if(time > 0) {
			Destroy(fishItem.gameObject,time);
		} else {
			Destroy(fishItem.gameObject);
		}
	}
	
	/// <summary>
	/// Waits waitTime, then spawns flying coins. With 5 points or fewer, coins go out in mirrored
	/// pairs along one random line per point. With more points, each point scatters up to 100 coins
	/// at random in a box that grows with the multiplier.
	/// </summary>
	IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList,float waitTime) {
		yield return new WaitForSeconds(waitTime);
        if (moneyPointList.Count <= 5)
        {
            for (int i = 0; i < moneyPointList.Count; i++)
            {
                MoneyPoint moneyPoint = moneyPointList[i];

                int moneyNum = moneyPoint.FishBeilv;
                // Multipliers above 5 are clamped to 100, halved and then reduced. For example, 30
                // becomes 15, then 10 + round(10/2) = 15. A multiplier of 100 becomes 50 and then
                // 25.
                if (moneyNum > 5)
                {
                    moneyNum = Mathf.Clamp(moneyNum, 0, 100) / 2;
                    if (moneyNum > 5 && moneyNum <= 10)
                    {
                        moneyNum = 5 + Mathf.RoundToInt((moneyNum - 5) / 2f);
                    }
                    else if (moneyNum > 10 && moneyNum <= 40)
                    {
                        moneyNum = 10 + Mathf.RoundToInt((moneyNum - 5) / 2f);
                    }
                    else if (moneyNum >= 40 && moneyNum < 100)
                    {
                        moneyNum = 25;
                    }
                    else if (moneyNum >= 100)
                    {
                        moneyNum = 30;
                    }
                }
                Vector3 beginDirect = Vector3.left;
                // One random direction per point, made by rotating Vector3.left a whole number of
                // degrees from 0 to 359 around z.
                Vector3 newDirect = Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward) * beginDirect;

                // The count is halved because each step spawns two coins. For example, 15 gives 7
                // pairs, or 14 coins, and a multiplier of 1 gives none.
                moneyNum = moneyNum / 2;
                for (int j = 0; j < moneyNum; j++)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        Transform moneyTrans;
                        // Points with a multiplier of 10 or more use the Money10 coin, and the
                        // rest use Money5.
                        if (moneyPoint.FishBeilv >= 10)
                        {
                            moneyTrans = GamePoolManager_40000102.Instance.Money10Assets;
                        }
                        else
                        {
                            moneyTrans = GamePoolManager_40000102.Instance.Money5Assets;
                        }
                        Transform moneyGoTrans = GamePoolManager_40000102.Instance.GoldSpawnPool.Spawn(moneyTrans);

                        moneyGoTrans.localScale = Vector3.one;

                        // Pair j sits at ±(60j + 30) along the line, so the pairs sit at 30, 90,
                        // 150 and so on from the fish.
                        int distance = 60 * j + 30;
                        if (k == 0)
                        {
                            distance = -distance;
                        }
                        moneyGoTrans.localPosition = newDirect * distance + moneyPoint.FishPos;
                        moneyGoTrans.GetComponent<MoneyGold_40000102>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z));

                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < moneyPointList.Count; i++)
            {
                MoneyPoint moneyPoint = moneyPointList[i];

                int xDis = 0, yDis = 0;
                GetDistanceByBeiLv(moneyPoint.FishBeilv, ref xDis, ref yDis);
                // One coin per multiplier step, capped at 100.
                int moneyNum = Mathf.Clamp(moneyPoint.FishBeilv, 0, 100);

                for (int j = 0; j < moneyNum; j++)
                {
                    Transform moneyTrans;
                    if (moneyPoint.FishBeilv >= 10)
                    {
                        moneyTrans = GamePoolManager_40000102.Instance.Money10Assets;
                    }
                    else
                    {
                        moneyTrans = GamePoolManager_40000102.Instance.Money5Assets;
                    }
                    Transform moneyGoTrans = GamePoolManager_40000102.Instance.GoldSpawnPool.Spawn(moneyTrans);

                    moneyGoTrans.localScale = Vector3.one;

                    // Random.Range with ints excludes the upper bound. This Vector3 has no z
                    // argument, so z is 0.
                    moneyGoTrans.localPosition = new Vector3(
                        moneyPoint.FishPos.x + Random.Range(-xDis, xDis),
                        moneyPoint.FishPos.y + Random.Range(-yDis, yDis));

                    moneyGoTrans.GetComponent<MoneyGold_40000102>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z));


                   
                }
            }
        }
		
	}
	
	/// <summary>
	/// Split bubbles for kind 28 deaths, blue for effect type 0 and green otherwise. They are only
	/// shown when effects are enabled.
	/// </summary>
	void PlaySplitAnimation( Fish_40000102 fishItem,int effectType)
	{
		if(GameSet.IsOpenEffect)
		{
			if( effectType == 0 )
			{
				StartCoroutine(CreateXiao(fishItem.gameObject.transform.position,"Particle_PopoBlue",0f,5f));
			}
			else
			{
				StartCoroutine(CreateXiao(fishItem.gameObject.transform.position,"Particle_PopoGreen",0f,5f));
			}
		}
	}
	
	/// <summary>
	/// Draws a pooled thunder bolt from sourceVect to targetVect: yellow when requested, otherwise
	/// blue for 0 and pink for any other value. It is skipped when effects are off.
	/// </summary>
	void PlayThunder(Vector3 sourceVect,Vector3 targetVect,int randInt, float effectTime,bool isYellow)
	{
		if(!GameSet.IsOpenEffect)
		{
			return;
		}
		Vector3 deltaVect = targetVect - sourceVect;
		
		Transform thunderTransform;
		if(isYellow)
		{
			thunderTransform = GamePoolManager_40000102.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_ThunderYellow);
		}
		else if(randInt == 0)
		{
			thunderTransform = GamePoolManager_40000102.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_ThunderBlue);
		}
		else
		{
			thunderTransform = GamePoolManager_40000102.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_ThunderPink);
		}
		
		thunderTransform.localScale = Vector3.one;
		thunderTransform.localPosition = sourceVect;
		// Vector3.Angle has no sign, so the sign is restored from the y comparison. For example,
		// source (0,0) and target (0,-10) give 90, which becomes -90.
		float angle = Vector3.Angle(deltaVect,Vector3.right);
		
		float result = angle;
		if(targetVect.y > sourceVect.y)
		{
			result = angle;
		}
		else
		{
			result = - angle;
		}
		thunderTransform.localEulerAngles = new Vector3(0,0,result);
		
		EffectThunder_40000102 thunder = thunderTransform.GetComponent<EffectThunder_40000102>();
		// The bolt length is the distance between the two points, truncated to an int.
		thunder.StartEffect((int)deltaVect.magnitude,effectTime);
	}
	
	#region Room Config
	/// <summary>
	/// Finishes a background change. It sets the state to FishZhen, makes the new texture the
	/// foreground, cancels any freeze, destroys every fish and clears the per-scene lists. It then
	/// restarts music, reloads the fish config and frees unused assets.
	/// </summary>
	void InvokeChangeSceneEnd()
	{
		m_GameManager.CurrentGameState = GameState.GameState_FishZhen;
		BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;
		BackgroundSlider.thumb.gameObject.SetActive(false);
		
		FishStopID = 0;
		FishStopTime = 0;
		
		if(Obj_DingEffect!=null){
			Destroy(Obj_DingEffect);
		}
		
		// Each DestroyFish call removes from FishList, so the loop walks a copy. The Clear after
		// it empties whatever remains.
		List<Fish_40000102> copyFishList = new List<Fish_40000102>(FishList);

		for(int i = 0; i < copyFishList.Count; i++) {
			DestroyFish(copyFishList[i],0);
		}
		FishList.Clear();
		Fish_point.Clear();
		WuKon_Num=0;
		
		DeadRedFishList.Clear();
		
		StartCoroutine(PlayBackgroundMusic());

		// The fish config is reloaded for each new scene.
		StartCoroutine(m_GameManager.LoadFishXml());//重新读取鱼的配置

		// Unloads unused assets and forces a collection after each scene change.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// Starts a background change. It shows the thumb, sets ChangeSceneTime to 4, loads the new
	/// image behind the slider at value 1, and plays the wave sound. Update then drives the rest.
	/// </summary>
	public IEnumerator ChangeSence(int imgIndex)
	{
		BackgroundSlider.thumb.gameObject.SetActive(true);
		ChangeSceneTime = 4;
		
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Image/BG/Backgroud_" + imgIndex + ".u3d"));
		
		yield return assets;
		
		if(assets != null)
		{
			BackgroundSlider.backgroundWidget.mainTexture = assets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
			BackgroundSlider.value = 1f;
			BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;
			assets.assetBundle.Unload(false);
		}
		assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Audio/Game/Wave.u3d"));
		
		yield return assets;
		
		if(assets != null)
		{
			AudioClip audioClip = assets.assetBundle.Load("Wave") as AudioClip;
			Audio_Wave.volume = GameSet.GameMusicVolume;
			Audio_Wave.PlayOneShot(audioClip);
			assets.assetBundle.Unload(false);
		}
		
	}
	
	WWW BGAssets;

	
	public IEnumerator DownLoadBackgroundIMG(int imgIndex)
	{
		// While a download is in progress, further calls return at once, so only the first image
		// index is applied.
		if(BGAssets != null)
		{
			yield break;
		}
		
		BGAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Image/BG/Backgroud_" + imgIndex + ".u3d"));
		
		yield return BGAssets;
		
		if(BGAssets != null && BGAssets.assetBundle != null)
		{
			BackgroundSlider.backgroundWidget.mainTexture = BGAssets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
			BGAssets.assetBundle.Unload(false);
		}
		
		
		BGAssets = null;
	}
	#endregion
	
	public void CreateFish()
	{
	}

	/// <summary>
	/// Holds the id and local position of a kind 29 fish at its death. CreateCircleFish uses it as
	/// the circle centre.
	/// </summary>
	public struct BaiFaBaiZhong
	{
		public uint dwFishID;
		public Vector3 Fish_point;
	}
    public List<BaiFaBaiZhong> Fish_point = new List<BaiFaBaiZhong>();
	/// <summary>
	/// Raised by a kind 27 catch. Running CreateCircleFish loops compare it with the value they
	/// started with and stop when it changes.
	/// </summary>
	private int CircleFishGeneration = 0;
	/// <summary>
	/// Spawns a formation of btTotalCircleCount rings. Each ring has nFishCountEveryCircle fish
	/// that swim from a centre point out along evenly spaced directions, with a wait between rings
	/// that depends on fish kind. The fish whose id matches dwRedFishID is made a kind 28 red fish.
	/// </summary>
	public IEnumerator CreateCircleFish(CMD_S_FishSpecialTrace2 msg,int depth)
	{
		int generation = CircleFishGeneration;
		// The fish that triggered this circle is looked up among dead kind 29 fish. redFish is not
		// reassigned inside the loop below, so a match means about 21 waits of 0.1 seconds,
		// roughly 2.1 seconds, before the rings start.
		Fish_40000102 redFish = DeadRedFishList.Find(
			delegate(Fish_40000102 item)
			{
				return item.FishData.dwFishID == msg.dwFishID;
			});
		int tempCount=0;
		while (redFish != null)
		{
			if(tempCount>20){
				break;
			}
			tempCount++;
			yield return new WaitForSeconds(0.1f);
		}
		DeadRedFishList.Remove(redFish);
				
		Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX,msg.nCenterPY);
		// Ring spacing: 1.2 seconds for kinds up to 4, 1.5 seconds for kinds 5 to 8, and 2 seconds
		// otherwise.
		float waitTime = 2;
		if(msg.btFishKind <= 4)
		{
			waitTime = 1.2f;
		}
		else if(msg.btFishKind > 4 && msg.btFishKind <= 8)
		{
			waitTime = 1.5f;
		}
		

		// If the triggering kind 29 fish stored its position on death, that local position
		// replaces the server centre.
		for(int l = 0; l < Fish_point.Count; l++)
		{
			if(Fish_point[l].dwFishID == msg.dwFishID)
			{
				Debug.LogError(" 查找到了这条百发百中的鱼！");
				centerPoint = Fish_point[l].Fish_point;
				Fish_point.Remove(Fish_point[l]);
				break;
			}
		}

        // All fish share this first point, so every fish of every ring starts at the centre.
        FishPoint fishPoint0 = new FishPoint();
            fishPoint0.MovePoint = centerPoint;
            fishPoint0.MoveSpeed = (float)(msg.nSpead * 0.01);
		for (int i = 0; i < msg.btTotalCircleCount;i++)
		{
			// Checked before each ring, so a kind 27 catch stops spawning at the next ring.
			if(generation != CircleFishGeneration)
			{
				yield break;
			}
			
			if(msg.nFishCountEveryCircle == 0)
			{
				continue;
			}
			Vector3 beginDirect = Vector3.left;
			//场景进行中的时候：鱼阵不显示
			if(m_GameManager.CurrentGameState == GameState.GameState_FishZhen)
			{
				float angle = 360 / msg.nFishCountEveryCircle;
				
				
				
				for(int j = 0; j < msg.nFishCountEveryCircle; j++)
				{
					
					List<FishPoint> fishPointList = new List<FishPoint>();
					fishPointList.Add(fishPoint0);	
					
					
					float degAngle = angle * j * Mathf.Deg2Rad;
					float sinDegAngle = Mathf.Sin(degAngle);
					float cosDegAngle = Mathf.Cos(degAngle);
					//绕Z轴为中心的旋转矩阵：x1 = x0 * cosAngle - y0 *sinAngle; y1 = x0 * sinAngle + y0 * cosAngle
					Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle,beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle,beginDirect.z);
					
					// The second point lies 10 units from the centre in the rotated direction.
					// With two points the fish keeps that heading.
					Vector3 newPoint = newDirect * 10 + centerPoint;
					
                    FishPoint fishPoint1 = new FishPoint();
                    fishPoint1.MovePoint = newPoint;
                    fishPoint1.MoveSpeed = (float)(msg.nSpead * 0.01);
					fishPointList.Add(fishPoint1);
					
					CMD_S_FishTrace fishData;
					fishData = new CMD_S_FishTrace();
					// Ids run in order across rings. For example, start 1000 with 12 fish per ring
					// puts ring 2, fish 3 at 1027.
					fishData.dwFishID = (uint)(msg.dwStartFishID + i * msg.nFishCountEveryCircle + j);
					if(fishData.dwFishID == msg.dwRedFishID)
					{
						
						fishData.btFishKind = 28;
						fishData.FishKindGroup1 = msg.btFishKind;
						fishData.FishKindGroup2 = 0;
					}
					else
					{
						fishData.btFishKind = msg.btFishKind;
						fishData.FishKindGroup1 = 0;
						fishData.FishKindGroup2 = 0;
								
					}
					
					fishData.nInitCount = 2; //只能是两个点，这样鱼保证始终走直线

					CreateFish(fishData,fishPointList,depth,true,true);
					
				}
				yield return new WaitForSeconds(waitTime);
			}
		}
	}
	
	/// <summary>
	/// Spawns nFishCount fish of one kind in a line along the same path. Fish i gets an extra first
	/// point set back by nFishDistance * i along the path direction, so later fish trail behind.
	/// Paths with fewer than two points are rejected with an error log.
	/// </summary>
	public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace,List<FishPoint> pointsList,int depth)
	{
		if(pointsList.Count < 2 )
		{
			Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
			return;
		}
		// Points from the second path point back to the first. Adding it to the first point moves
		// the start further back along the line of travel.
		Vector3 direct = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;
		
		for(uint i = 0; i < specialTrace.nFishCount;i++)
		{
			CMD_S_FishTrace fishData;
			fishData = new CMD_S_FishTrace();
			fishData.btFishKind = specialTrace.btFishKind;
			fishData.dwFishID = specialTrace.dwStartFishID + i;
			fishData.nInitCount = (short)pointsList.Count;
			
			List<FishPoint> tempPointList = new List<FishPoint>(pointsList);
			if(i != 0)
			{
                FishPoint tempFishPoint = new FishPoint();
                // For example, with distance 50, fish 2 starts 100 units before the first point.
                // nInitCount still holds the original point count.
                tempFishPoint.MovePoint = direct * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
                tempFishPoint.MoveSpeed = pointsList[0].MoveSpeed;
				tempPointList.Insert(0,tempFishPoint);
			}
			
			CreateFish(fishData,tempPointList,depth,true,true);
		}
	}

    /// <summary>
    /// Base depth by kind. Random.Range with ints excludes its upper bound, so kinds up to 7 get 49
    /// to 51, kinds 8 to 16 and 28 get 47 to 50, kind 29 gets 40, kind 26 gets 11, and all others
    /// get 12 or 13.
    /// </summary>
    public int GetFishDepthByFishKind(int fishKind)
    {
        if (fishKind <= 7)
        {
            return Random.Range(49, 52);
        }
        else if (fishKind > 7 && fishKind <= 16 || fishKind == 28)
        {
            return Random.Range(47, 51);
        }
        else if (fishKind == 29)
        {
            return 40;
        }
        else if (fishKind == 26)
        {
            return 11;
        }
        else
        {
            return Random.Range(12, 14);
        }

    }


    /// <summary>
    /// Formation depths are mirrored from 60. For example, a kind 3 fish at 50 gets 10. Kind 23 is
    /// fixed at 10.
    /// </summary>
    public int GetYuZhenFishDepthByFishKind(int fishKind)
    {
        if (fishKind == 23) 
        {
            return 10;
        }
        else
        {
            return 60 - GetFishDepthByFishKind(fishKind);
        }
    }

	/// <summary>
	/// Instantiates one fish from FishAssets, places it at the first path point, attaches its data
	/// and path, and sets its depth. It adds group children for kind 29 and red styling for kind
	/// 28. It returns null during settlement or before config data arrives.
	/// </summary>
	public GameObject CreateFish(CMD_S_FishTrace fishData,
			List<FishPoint> pointsList, int depth, bool isInitMove, bool isAddToFishList)
	{
        // Fish that go into FishList ignore the depth argument and take the next GetFishLayer
        // value.
        if (isAddToFishList)
        {
            depth = GetFishLayer;
        }
        if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan )
		{
			return null;
		}
		
		if(! m_GameManager.HasReceiveConfigData)
		{
			return null;
		}
		
		GameObject fishObj;
		if(fishData.btFishKind != 28)
		{
			fishObj = Instantiate(FishAssets[fishData.btFishKind]) as GameObject;
		}
		else
		{
			fishObj = Instantiate(FishAssets[fishData.FishKindGroup1]) as GameObject;
		}
		
		fishObj.transform.parent = Parent_Fish;
		fishObj.layer = LayerMask.NameToLayer("Fish");
		fishObj.transform.localPosition = pointsList[0].MovePoint;
		fishObj.transform.localScale = Vector3.one;
		fishObj.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID.ToString();
		Fish_40000102 fish = fishObj.GetComponent<Fish_40000102>();
		fish.FishPointList = pointsList;
		fish.FishData = fishData;
		bool isGroupFish = false;
		
		if(fishData.btFishKind == 28)
		{
			//群鱼需要出发动画
			fish.SetRedFish();
			// A red fish keeps its group kind, which AddFishDeadAnimation needs to find the death
			// clip.
			fish.GroupFishKind = fishData.FishKindGroup1;
		}
		//群鱼
		if(fishData.btFishKind == 29)
		{
			isGroupFish = true;
            if (isAddToFishList)
            {
                // Kind 29 reads GetFishLayer again for its child. For example, 100 for the first
                // read and 102 here puts the child at 102 and the fish itself at 99.
                depth = GetFishLayer;
            }
 
            fish.GroupFishObj = CreateGroupFish(fishData.FishKindGroup1, fish.Parent_GroupFish1, true, depth);
		}
		
		if(! isGroupFish)
		{
			fish.SetFishDepth(depth);
		}
		else
		{
			fish.SetFishDepth(depth - 3);
		}
		
		
		if(isInitMove)
		{
			fish.InitMoveData();
		}
		if(isAddToFishList)
		{
			FishList.Add(fish);
		}
		return fishObj;
	}
	
	/// <summary>
	/// Builds the child fish shown inside a group fish. Its collider is off so it takes no hits,
	/// its script is disabled, and it is scaled and optionally made red.
	/// </summary>
	private GameObject CreateGroupFish(byte groupKind,Transform parentTrans,bool isRed,int depth)
	{
		GameObject fishObj = Instantiate(FishAssets[groupKind]) as GameObject ;
		fishObj.transform.parent = parentTrans;
		fishObj.transform.localPosition = Vector3.zero;
		fishObj.transform.localEulerAngles = Vector3.zero;
		fishObj.collider.enabled = false;
		Fish_40000102 groupFish = fishObj.GetComponent<Fish_40000102>();
		groupFish.SetFishDepth(depth);
		groupFish.GroupFishKind = groupKind;
		groupFish.SetGroupFishScale();
		if(isRed)
		{
			groupFish.SetRedFish();
		}
		groupFish.enabled = false;
		return fishObj;
	}
	
	#region 按钮事件
	

	void OnToggleQuanPing() {
	}

	// 设置是否显示自动射击按钮
	void SetIsAutoShot(bool isSetAutoShot)
	{
		
		
		// Keeps the two buttons exclusive: only the one that changes the current state is shown,
		// and IsAutoShot follows it.
		if(isSetAutoShot)
		{
			UIBtn_AutoShot.gameObject.SetActive(false);
			UIBtn_CancelAutoShot.gameObject.SetActive(true);
			IsAutoShot = true;
		}
		else
		{
			UIBtn_AutoShot.gameObject.SetActive(true);
			UIBtn_CancelAutoShot.gameObject.SetActive(false);
			IsAutoShot = false;
		}
	}

	/// <summary>
	/// 自动射击按钮
	/// </summary>
	void OnBtnAutoShot() {
		SetIsAutoShot(true);
	}

	/// <summary>
	/// 取消自动射击
	/// </summary>
	void OnBtnCancelAutoShot() {
		SetIsAutoShot(false);
	}

	void OnBtnGameExit() {
	}

	/// <summary>
	/// 子弹加速
	/// </summary>
	void OnBtnJiaSu() {
		SetIsJiaSu(true);
	}

	/// <summary>
	/// 取消子弹加速
	/// </summary>
	void OnBtnCancelJiaSu() {
		SetIsJiaSu(false);
	}

	/// <summary>
	/// Same exclusive button pair for speed-up. IsJiaSuShot is read by Update to pick the 0.095
	/// second cooldown.
	/// </summary>
	void SetIsJiaSu(bool isSetJiaSu)
	{
		if(isSetJiaSu)
		{
			UIBtn_JiaSu.gameObject.SetActive(false);
			UIBtn_CancelJiaSu.gameObject.SetActive(true);
			IsJiaSuShot = true;
		}
		else
		{
			UIBtn_JiaSu.gameObject.SetActive(true);
			UIBtn_CancelJiaSu.gameObject.SetActive(false);
			IsJiaSuShot = false;
		}
	}

	/// <summary>
	/// 锁定鱼
	/// </summary>
	void OnBtnLock() {
		SetIsLock(true);
		
	}

	void OnBtnCancelLock() {
		SetIsLock(false);
		
	}
	
	/// <summary>
	/// Exclusive button pair for lock mode. It sets IsLock, which is read outside the code shown
	/// here.
	/// </summary>
	void SetIsLock(bool isSetLock)
	{
		if(isSetLock){
			UIBtn_Lock.gameObject.SetActive(false);
			UIBtn_CancelLock.gameObject.SetActive(true);
			IsLock = true;
		}else	{
			UIBtn_Lock.gameObject.SetActive(true);
			UIBtn_CancelLock.gameObject.SetActive(false);
			IsLock = false;
		}
	}
	
	/// <summary>
	/// Works as a toggle: if the settlement panel exists it is closed. Otherwise any open panel is
	/// destroyed, the settlement request is sent and the panel is loaded.
	/// </summary>
	public void OnBtnJieSuan(){
		if(UI_Settlement!=null){
			UI_Settlement.OnBtnClose();
			return ;
		}
		
		if(CurrentBoxObj!=null){
			Destroy(CurrentBoxObj);
		}
		Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		m_GameManager.SendGameData(180,268435459);
		
		StartCoroutine(CreateJieSuan());
	}
	
	/// <summary>
	/// Loads the settlement panel into Parent_SecondUI, keeps its UISettlement in UI_Settlement,
	/// and turns auto shot off while it is open.
	/// </summary>
	IEnumerator CreateJieSuan(){
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/NGUI/Game_JS.u3d"));
		
		yield return assets;
		CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
		CurrentBoxObj.transform.parent = Parent_SecondUI;
		CurrentBoxObj.transform.localPosition = Vector3.zero;
		CurrentBoxObj.transform.localScale = Vector3.one;
		
		
		UI_Settlement = CurrentBoxObj.GetComponent<Game_Fish.UISettlement>();

		if(IsAutoShot){
			OnBtnCancelAutoShot();
		}

		assets.assetBundle.Unload(false);
            Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            m_GameManager.SendGameData(180, 268435459);
	}

	/// <summary>
	/// Works as a toggle for the settings panel. An open panel of another kind in CurrentBoxObj is
	/// destroyed first.
	/// </summary>
	void OnBtnGameSet(){
		if(UI_GameSet!=null){
			UI_GameSet.OnClosePress();
			return ;
		}
		if(CurrentBoxObj!=null){
			Destroy(CurrentBoxObj);
		}
		
		StartCoroutine(CreateGameSet());
		
	}
	
	/// <summary>
	/// Loads the settings panel and keeps its UIGameSet, which OnBtnGameSet uses to close it on the
	/// next press.
	/// </summary>
	IEnumerator CreateGameSet(){
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/NGUI/Game_Set.u3d"));
		
		yield return assets;
		CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
		CurrentBoxObj.transform.parent = Parent_SecondUI;
		CurrentBoxObj.transform.localPosition = Vector3.zero;
		CurrentBoxObj.transform.localScale = Vector3.one;
		UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();
		assets.assetBundle.Unload(false);
		
		if(IsAutoShot){
			OnBtnCancelAutoShot();
		}
	}

	/// <summary>
	/// Works as a toggle for the help panel, following the same pattern as settings.
	/// </summary>
	public void OnBtnHelp(){
		if(UI_Help!=null){
			UI_Help.OnBtnClosePress();
			return ;
		}
		if(CurrentBoxObj!=null){
			Destroy(CurrentBoxObj);
		}
		
		StartCoroutine(CreateGameHelp());
	}
	
	IEnumerator CreateGameHelp(){
		WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/NGUI/Game_Help.u3d"));
		
		yield return assets;
		CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
		CurrentBoxObj.transform.parent = Parent_SecondUI;
		CurrentBoxObj.transform.localPosition = Vector3.zero;
		CurrentBoxObj.transform.localScale = Vector3.one;
		UI_Help = CurrentBoxObj.GetComponent<Game_Fish.UIHelp>();
		assets.assetBundle.Unload(false);
		if(IsAutoShot){
			OnBtnCancelAutoShot();
		}
	}
	#endregion
	#region 滚动框
	/// <summary>
	/// Shows the next scrolling message and schedules itself again every 10 seconds. With nothing
	/// queued it hides the bar.
	/// </summary>
	public void InvokeMaqMsg(){
		if(HallManager.MaqMsgList.Count>0)
		{
			MSG_MAQ_MSG msg = HallManager.MaqMsgList[0];
			
			// Messages with iGameID 0 are dropped and the next one is tried right away, in the
			// same call.
			if(msg.iGameID == 0)
			{
				HallManager.MaqMsgList.RemoveAt(0);
				InvokeMaqMsg();
				return ;
			}

			try
			{
				string str = CommonManager.ByteArrayToString(msg.szMsgContent);
				
				
				
				int startIndex=0;
				string strTemp=string.Empty;
				while(true){
					
					// Each "<|" marker is followed by one digit that picks an entry from
					// MaqColors, or white when the digit is out of range. That colour wraps the
					// text before the marker.
					int index = str.IndexOf("<|",startIndex);
					if(index<0){
						break;
					}
					
					int colIndex =int.Parse(str.Substring(index+2,1));
					
					string temStr = string.Empty;
					if(colIndex>=0 &&colIndex<HallManager.MaqColors.Length){
						temStr = HallManager.MaqColors[colIndex];
					}else{
						temStr = "[ffffff]";
					}
					
					string mid = str.Substring(startIndex,index-startIndex);
					strTemp += temStr + mid+"[-]";
					// Each marker takes five characters, so scanning resumes five characters after
					// its start.
					startIndex=index+5;
				}
				// A message with no markers is shown unchanged.
				if(string.IsNullOrEmpty(strTemp)){
					strTemp=str;
				}
				
				Obj_ZouMaDeng.SetActive(true);
				UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().enabled = true;
				UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				
				UILbl_ZouMaDeng.text = strTemp;
			}
			catch (System.Exception e)
			{
				// A parse error is only logged. The message is still removed below, so a bad entry
				// does not block the queue.
				Debug.LogError(e.ToString());
			}
			
			HallManager.MaqMsgList.RemoveAt(0);
		}
		else
		{
			Obj_ZouMaDeng.SetActive(false);
		}
		Invoke("InvokeMaqMsg",10);
	}
	#endregion	
	/// <summary>
	/// Counts local shots fired. Update wraps it at 90000000.
	/// </summary>
	int BulletCount=0;
	UIShowBox UI_ShowBox;
	/// <summary>
	/// Loads the message box once and keeps it in UI_ShowBox, then shows each message through it.
	/// While loading, it also replaces CurrentBoxObj with the box.
	/// </summary>
	public IEnumerator ShowBoxMsg(string msg){
		if(UI_ShowBox==null){
			
			
			WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/NGUI/ShowMsgBox.u3d"));
			
			yield return assets;
			CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent = Parent_SecondUI;
			CurrentBoxObj.transform.localPosition = Vector3.zero;
			CurrentBoxObj.transform.localScale = Vector3.one;
			
			
			UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
			
			assets.assetBundle.Unload(false);
		}
		
		UI_ShowBox.ShowBoxMsg(msg,delegate(){
			return ;
		},false,false,false);

	}
	/// <summary>
	/// Number of live kind 24 fish. DestroyFish lowers it, and full clears reset it to 0.
	/// </summary>
	[HideInInspector]
	public int WuKon_Num=0;

	static GameUIManager_40000102 myInstance = null;
	
	/// <summary>
	/// Found lazily with FindObjectOfType on first use and cached after that. Static methods and
	/// other scripts reach the scene's manager through it.
	/// </summary>
	public static GameUIManager_40000102 Instance
	{
		get
		{
			if (myInstance == null) 
			{
				myInstance = FindObjectOfType(typeof(GameUIManager_40000102)) as GameUIManager_40000102;
			}
			return myInstance;
		}
	}
}
}
