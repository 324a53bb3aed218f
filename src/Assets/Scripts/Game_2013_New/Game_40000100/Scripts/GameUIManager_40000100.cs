/*
 * Runs the client side of one fish-shooting table. Awake builds six seat panels, and Start loads
 * fish prefabs, death clips, particles and sounds from asset bundles; only after that finishes
 * does it tell GameManager_40000100 to start listening for game data. Each frame, Update turns
 * mouse, Space or auto-fire input into gun rotation and shoot messages, and runs the idle-exit
 * countdown. Server events come back through HandleHitFish, CreateFish, CreateCircleFish and
 * CreateSpecialFish, which share FishList as the list of live fish that DestroyFish removes from.
 * Settlement, settings, help, shop and message windows are loaded on demand under Parent_SecondUI
 * and share CurrentBoxObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Game_Fish;

namespace Game_40000100
{
    public class GameUIManager_40000100 : MonoBehaviour
    {
        //资源预设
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
        public UIButton UIBtn_BeiLV;
        public UIButton UIBtn_JieSuan;

        public UIPaoDian UI_PaoDian;
        public AudioSource Audio_GameBG;
        public AudioSource Audio_HitAudio;       
        public AudioSource Audio_ShotAudio;
        public AudioSource Audio_BigEffect;
        public AudioSource Audio_Wave;
        public AudioSource[] Audio_DeadFishs;
        public Texture Texture_AimBlue;
        public Texture Texture_AimGreen;
        /// <summary>
        /// Awake fills this with six entries indexed by seat direction: 0 to 2 are the bottom row
        /// and 3 to 5 the top row. HandleHitFish looks panels up by that direction and rejects any
        /// value outside 0..5.
        /// </summary>
        public UIPlayerGroup_40000100[] PlayerGroups;

        public Transform Parent_GameUI;//所有NGUI的父物体
        public Transform Parent_FirstUI;
        public Transform Parent_SecondUI;
        public Transform Parent_Fish;//所有鱼的父节点
        public Transform Trans_WaterWave;
        public UISlider BackgroundSlider;
        public UILabel  UILbl_RoomName;

        /// <summary>
        /// ChangeSence sets this to 4. Update counts it down and drains the background slider at
        /// the same time, and the frame it crosses zero schedules InvokeChangeSceneEnd.
        /// </summary>
        private float ChangeSceneTime = 0;                 //用于显示转场时间
        /// <summary>
        /// Cooldown in seconds between the local player's shots. IsPlayShotGun sets it to 0.09 or
        /// 0.2, Update counts it down, and a new shot is allowed only once it is at or below zero.
        /// </summary>
        private float ShotGunIntervalTime = 0;          //玩家射击间隔时间
        /// <summary>
        /// Set to the configured btFixTimes when a kind 28 fish is killed, counted down in Update,
        /// and zeroed by InvokeChangeSceneEnd.
        /// </summary>
        [HideInInspector]
        public float FishStopTime = 0;                 //用于显示冰冻时间
        /// <summary>
        /// Holds the ID of the kind 28 fish whose death froze the others. HandleHitFish copies it
        /// onto every live fish, DestroyFish clears it on the fish being removed, and
        /// InvokeChangeSceneEnd resets it to 0.
        /// </summary>
        [HideInInspector]
        public uint FishStopID;

        /// <summary>
        /// The local player's seat panel. Update ignores all input until this is set and the game
        /// manager reports that config data has arrived.
        /// </summary>
        [HideInInspector]
        public UIPlayerGroup_40000100 MyPlayerGroup;
        private Vector3 MouseDiretion;

        public Camera UICamera;
        public Camera FishCamera;

        public bool IsAutoShot = false;//场景中的自动射击标示，当单发子弹是自动射击仍然为false！
        public bool IsShotAction = false;//场景中的射击标示，包括玩家按下空格，鼠标左或者右键，自动射击，射击的标示都为true

        /// <summary>
        /// While true, or while D is held with no chat window open, IsPlayShotGun uses a 0.09 s
        /// cooldown instead of 0.2 s.
        /// </summary>
        public bool IsJiaSuShot = false;
        /// <summary>
        /// Toggled only through SetIsLock. Start calls OnBtnLock, so it begins as true.
        /// </summary>
        public bool IsCanLockFish = false;
        public CameraShake ShakeControl;

        
        public float TurnGunRate = 3.0F;

        [HideInInspector]
        public UISettlement UI_Settlement;
        [HideInInspector]
        public UIChat UI_Chat;
        [HideInInspector]
        public UIGameSet UI_GameSet;
        [HideInInspector]
        public UIHelp UI_Help;

        private GameObject CurrentBoxObj;//当前打开的窗口预设（通用的，只要打开窗口都可以用）

        [HideInInspector]
        public bool IsYuZhenNote = false;//标示场景中是否有警告鱼
         [HideInInspector]
        public bool IsPressMouse = false;//标示鼠标是否按下，射击

        
        /// <summary>
        /// ShotTimeOut counts seconds since the last shot action. ExitTimeOut counts seconds since
        /// the idle exit note appeared, and Update quits the game once it reaches the configured
        /// exit time.
        /// </summary>
        private float ShotTimeOut = 0;
        private float ExitTimeOut = 0;

        /// <summary>
        /// Registry of live fish. DestroyFish removes entries from it, which is why every loop that
        /// destroys fish walks over a copy of this list.
        /// </summary>
        public List<Fish_40000100> FishList = new List<Fish_40000100>();
        /// <summary>
        /// Indexed directly by fish kind 0..31. InitAsset fills every slot except 0 and 30; a kind
        /// 30 fish is instantiated from the prefab of its FishKindGroup1.
        /// </summary>
        private Object[] Assets_Fish = new Object[32]; //用于初始化游戏的鱼预设
        /// <summary>
        /// Keys are "FishDead" followed by the two-digit kind, for example "FishDead07". Kind 30
        /// has no entry, so kind 30 fish look up their group kind instead.
        /// </summary>
        private Dictionary<string, Object> Dic_Assets_FishDead = new Dictionary<string, Object>(); //用于初始化游戏的鱼死亡动画
        /// <summary>
        /// Particle prefabs keyed by the names listed in InitAsset. HandleHitFish and
        /// PlaySplitAnimation index this directly, so a name missing from that list would throw.
        /// </summary>
        private Dictionary<string, Object> Dic_Assets_Particle = new Dictionary<string, Object>();        

        
        private GameObject Obj_DingEffect;
        private uint BigFishID = 0;
        private uint RedFishID = 0;

        /// <summary>
        /// Index 0..2 of the last background track. It starts at -1 so that the first random pick
        /// is always accepted.
        /// </summary>
        private int OldBGAudioIndex = -1;

        /// <summary>
        /// Last mouse position used to aim. RotationGun re-aims only when the new position differs,
        /// which saves work on frames where the mouse is still.
        /// </summary>
        private Vector3 OldMouseVect;
        private Vector3 NewMouseVect;

        //声音文件
        public AudioClip AudioClip_HitCoin;
        public AudioClip AudioClip_Shot;
        private AudioClip AudioClip_BigEffect;
        
        /// <summary>
        /// The message box is created lazily by ShowBoxMsg. IsCreatingShowBox stops a second
        /// coroutine from starting another creation while the bundle is still loading.
        /// </summary>
        private UIShowBox UI_ShowBox;
        private bool IsCreatingShowBox = false;

        /// <summary>
        /// Kind 31 fish that have died are added here by PlayDeadAnimation. CreateCircleFish looks
        /// up its message's fish ID here and removes the entry.
        /// </summary>
        private List<Fish_40000100> DeadRedFishList = new List<Fish_40000100>();

        /// <summary>
        /// Pairs a killed kind 31 fish's ID with its local position. HandleHitFish adds one entry
        /// per such kill, and CreateCircleFish uses the matching entry as the ring centre and then
        /// removes it.
        /// </summary>
        public struct BaiFaBaiZhong
        {
            public uint dwFishID;
            public Vector3 Fish_point;
        }

        public List<BaiFaBaiZhong> Fish_point = new List<BaiFaBaiZhong>(); 

        /// <summary>
        /// Counts shots the local player has sent. It wraps back to 1 after reaching 90000000, so
        /// the int never overflows.
        /// </summary>
        private int BulletCount = 0;

        /// <summary>
        /// Non-null only while PlayFishDeadAudio is downloading a sound bundle. Other calls poll
        /// until it is null again, so only one death-sound bundle loads at a time.
        /// </summary>
        private WWW AudioAssets;

        /// <summary>
        /// Non-null while DownLoadBackgroundIMG is loading. A second call made during that time
        /// returns at once without loading anything.
        /// </summary>
        private WWW BGAssets;

        #region 全局参数
        private GameManager_40000100 m_GameManager
        {
            get { return GameManager_40000100.Instance; }
        }

        private static GameUIManager_40000100 myInstance;

        /// <summary>
        /// Lazily finds the scene's component on first access and caches it. Static helpers such as
        /// DestroyFish reach MyPlayerGroup through this property.
        /// </summary>
        public static GameUIManager_40000100 Instance
        {
            get
            {
                if (myInstance == null)
                    myInstance = (GameUIManager_40000100)FindObjectOfType(typeof(GameUIManager_40000100));

                return myInstance;
            }
        }
        #endregion

        /// <summary>
        /// Creates the six seat panels under Parent_GameUI and calls Init on each. It runs in Awake
        /// so that PlayerGroups is complete before Start or any game message uses it.
        /// </summary>
        void Awake()
        {         
           PlayerGroups = new UIPlayerGroup_40000100[6];

           // Bottom row: seats 0, 1 and 2 sit at x = -350, 0 and 350, unrotated.
           for (int i = 0; i < 3; i++)
            {
                float xPos = 0;

                if (i == 0)
                {
                    xPos = -350;
                }
                else if(i == 1)
                {
                    xPos = 0;
                }
                else if (i == 2)
                {
                    xPos = 350;
                }

                GameObject obj_Player = Instantiate(Pre_PlayerGroup_Down) as GameObject;

                obj_Player.transform.parent = Parent_GameUI;
                obj_Player.transform.localPosition = new Vector3(xPos, 0, 0);
                obj_Player.transform.localScale = Vector3.one;
                obj_Player.transform.localEulerAngles = Vector3.zero;

                obj_Player.name = "Player_" + i;

                PlayerGroups[i] = obj_Player.GetComponent<UIPlayerGroup_40000100>();
                PlayerGroups[i].Init();

                // Direction equals the array index, so code that has only a direction can index
                // PlayerGroups with it.
                PlayerGroups[i].Direction = i;
            }

           // Top row: seats 3, 4 and 5 are mirrored right to left and rotated 180 degrees to face
           // down the screen.
           for (int i = 0; i < 3; i++)
           {
               float xPos = 0;

               if (i == 0)
               {
                   xPos = 350;
               }
               else if (i == 1)
               {
                   xPos = 0;
               }
               else if (i == 2)
               {
                   xPos = -350;
               }

               GameObject obj_Player = Instantiate(Pre_PlayerGroup_Up) as GameObject;

               obj_Player.transform.parent = Parent_GameUI;
               // Subtracting 5 gives final x values of 345, -5 and -355 for seats 3, 4 and 5.
               obj_Player.transform.localPosition = new Vector3(xPos - 5, 0, 0);
               obj_Player.transform.localScale = Vector3.one;
               obj_Player.transform.localEulerAngles = new Vector3(0, 0, -180);

               obj_Player.name = "Player_" + (i + 3);

               PlayerGroups[i + 3] = obj_Player.GetComponent<UIPlayerGroup_40000100>();
               PlayerGroups[i + 3].Init();

               PlayerGroups[i + 3].Direction = (i + 3);
           }
        }

        /// <summary>
        /// Wires button handlers, hides the toggle buttons and notes, and starts the asset and
        /// music loads. It ends by turning lock mode on through OnBtnLock.
        /// </summary>
        void Start()
        {
            InitEvent();

            // Fish never collide with fish and bullets never collide with bullets; only collisions
            // between the two layers count.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"), LayerMask.NameToLayer("Fish"));//鱼碰撞忽略
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));//子弹碰撞忽略

            Obj_ZouMaDeng.SetActive(false);

            BackgroundSlider.thumb.gameObject.SetActive(false);   
            UIBtn_CancelAutoShot.gameObject.SetActive(false);
            UIBtn_CancelJiaSu.gameObject.SetActive(false);
            UIBtn_CancelLock.gameObject.SetActive(false);
            Obj_YuZhenNote.SetActive(false);
            Obj_ExitNote.SetActive(false);
            // Both coroutines run side by side. InitAsset is the one that finally starts data
            // listening.
            StartCoroutine(PlayBackgroundMusic());
            StartCoroutine(InitAsset());

            // Creates the pooled bullets, nets, coins, thunder lines and money labels that
            // HandleHitFish and the shot code later spawn from these pools.
            GamePoolManager_40000100.Instance.InitAsset();
            GamePoolManager_40000100.Instance.InitBulletPool();
            GamePoolManager_40000100.Instance.InitNetPool();
            GamePoolManager_40000100.Instance.InitMoneyGoldPool();
            GamePoolManager_40000100.Instance.InitThunderPool();
            GamePoolManager_40000100.Instance.InitMoneyNumPool();

            // With effects switched off in GameSet the scene wave stays hidden. The particle
            // spawns in HandleHitFish check the same flag.
            if (!GameSet.IsOpenEffect)
            {
                Obj_SceneWave.SetActive(false);          
            }

            OnBtnLock();
        }

        /// <summary>
        /// Picks a background track that differs from the last one, loads it from its bundle and
        /// plays it at GameSet.BGMusicVolume. InvokeChangeSceneEnd calls it again on every scene
        /// change.
        /// </summary>
        public IEnumerator PlayBackgroundMusic()
        {
            float bgvolume = 0;

            bgvolume = GameSet.BGMusicVolume;

            //去重
            {
                // Up to five random draws in 0..2 look for an index different from the previous
                // one. If all five draws match it, the previous track is simply played again.
                for (int i = 0; i < 5; i++)
                {
                    int index = Random.Range(0, 3);

                    if (index != OldBGAudioIndex)
                    {
                        OldBGAudioIndex = index;

                        break;
                    }
                }
            }

            // Loads the bundle "BG" + index, for example BG2 for index 2, from this room's
            // independent asset path.
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Audio/BackGround/BG" + OldBGAudioIndex + ".u3d"));
            yield return assets;

            AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;

            Audio_GameBG.clip = audioClip;
            Audio_GameBG.volume = bgvolume;

            Audio_GameBG.Play();

            // Unload(false) frees the bundle but keeps the clip already handed to Audio_GameBG
            // playing.
            assets.assetBundle.Unload(false);
        }

        /// <summary>
        /// 初始化资源
        /// </summary>
        /// <returns></returns>
        IEnumerator InitAsset()
        {
            // Loads every asset the table needs, one bundle after another, and only then starts
            // listening for game data. This way no fish message can arrive before Assets_Fish,
            // Dic_Assets_FishDead and Dic_Assets_Particle are filled.
            Debug.Log("开始初始化鱼 111111");
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/FishA.u3d"));
            yield return assets;

            Object _obj = null;
            {
                // Bundle A supplies kinds 1 to 15, 19, 20 and 23; kind 28 is taken from it just
                // below.
                for (int i = 1; i <= 23; i++)
                {                   
                    if (i != 16 && i != 17 && i != 18 && i != 21 && i != 22)
                    {
                        // The D2 format pads to two digits, so i = 7 loads "Fish_07". Yielding the
                        // loaded object waits one frame, which spreads the loads across frames.
                        Assets_Fish[i] = _obj = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
                        yield return _obj;
                    }
                    
                }
            }

            Assets_Fish[28] = _obj = assets.assetBundle.Load("Fish_28");
            yield return _obj;


            assets.assetBundle.Unload(false);


            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/FishB.u3d"));
            yield return assets;

            // Bundle B supplies only kinds 21 and 22.
            Assets_Fish[21] = _obj = assets.assetBundle.Load("Fish_21");
            yield return _obj;

            Assets_Fish[22] = _obj = assets.assetBundle.Load("Fish_22");
            yield return _obj;

            assets.assetBundle.Unload(false);


            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/FishC.u3d"));
            yield return assets;

            {
                // Bundle C supplies kinds 16, 17, 18, 24 and 25.
                for (int i = 16; i <= 25; i++)
                {                    
                    if (i != 19 && i != 20 && i != 21 && i != 22 && i != 23)
                    {
                        Assets_Fish[i] = _obj = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
                        yield return _obj;
                    }
                }
            }

            assets.assetBundle.Unload(false);


            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/FishD.u3d"));
            yield return assets;

            {
                // Bundle D supplies kinds 26, 27, 29 and 31. Kind 30 is never loaded because red
                // fish reuse their group kind's prefab.
                for (int i = 26; i <= 31; i++)
                {
                    if (i != 28 && i != 30)
                    {
                        Assets_Fish[i] = _obj = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
                        yield return _obj;
                    }

                }
            }
            assets.assetBundle.Unload(false);


            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Animations.u3d"));
            yield return assets;

            {
                // Death clips FishDead01 to FishDead31, skipping 30. Dictionary.Add throws if the
                // same key is added twice, so this loop is meant to run once per component.
                for (int i = 1; i <= 31; i++)
                {
                    if (i != 30) //30是红鱼第二条动画
                    {
                        string fishDeadName = "FishDead" + string.Format("{0:D2}", i);
                        Dic_Assets_FishDead.Add(fishDeadName, assets.assetBundle.Load(fishDeadName));
                    }
                }
            }
            assets.assetBundle.Unload(false);

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Audio/Game/BigEffect.u3d"));
            yield return assets;
            AudioClip_BigEffect = assets.assetBundle.mainAsset as AudioClip;

            assets.assetBundle.Unload(false);

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/Particles.u3d"));
            yield return assets;

            // These names are the only keys in Dic_Assets_Particle and must match the literal keys
            // used in HandleHitFish and PlaySplitAnimation.
            List<string> particleNameList = new List<string>();
            particleNameList.Add("Particle_BFBZ");
            particleNameList.Add("Particle_BigYuanBao");
            particleNameList.Add("Particle_Boom");
            particleNameList.Add("Particle_Ding");
            particleNameList.Add("Particle_Haidan");
            particleNameList.Add("Particle_Lighting");
            particleNameList.Add("Particle_MoneyBoom");
            particleNameList.Add("Particle_MoneyBoom2");
            particleNameList.Add("Particle_PaoPao");
            particleNameList.Add("Particle_PopoBlue");
            particleNameList.Add("Particle_PopoGreen");
            particleNameList.Add("Particle_SmallYuanBao");
            particleNameList.Add("Particle_Sword");
            particleNameList.Add("Particle_Water");
            {
                for (int i = 0; i < particleNameList.Count; i++)
                {
                    Object obj_Particle = null;
                    // Each particle is loaded as a GameObject so it can later be instantiated and
                    // cast with "as GameObject".
                    obj_Particle = _obj = assets.assetBundle.Load(particleNameList[i], typeof(GameObject));
                    yield return _obj;
                    Dic_Assets_Particle.Add(particleNameList[i], obj_Particle);
                }
            }
            assets.assetBundle.Unload(false);
            Debug.Log("初始化资源完成!!!!");

            // Data listening starts only here, at the end of the asset chain. CreateFish and
            // HandleHitFish depend on the tables filled above.
            GameManager_40000100.Instance.GameBase_StartListenData();
        }

        /// <summary>
        /// Binds each NGUI button to its handler. EventDelegate.Set replaces any handlers already
        /// on the button, so each click reaches exactly one method.
        /// </summary>
        void InitEvent()
        {
            EventDelegate.Set(UIBtn_GameExit.onClick, OnBtnGameExit);
            EventDelegate.Set(UIBtn_AutoShot.onClick, OnBtnAutoShot);
            EventDelegate.Set(UIBtn_CancelAutoShot.onClick, OnBtnCancelAutoShot);
            EventDelegate.Set(UIBtn_JiaSu.onClick, OnBtnJiaSu);
            EventDelegate.Set(UIBtn_CancelJiaSu.onClick, OnBtnCancelJiaSu);
            EventDelegate.Set(UIBtn_GameSet.onClick, OnBtnGameSet);
            EventDelegate.Set(UIBtn_Lock.onClick,OnBtnLock);
            EventDelegate.Set(UIBtn_CancelLock.onClick, OnBtnCancelLock);            
            EventDelegate.Set(UIBtn_Shop.onClick, OnBtnGameShop);
            EventDelegate.Set(UIBtn_BeiLV.onClick,OnBtnBeiLV);
            EventDelegate.Set(UIBtn_JieSuan.onClick, OnBtnJieSuan);
        }        

        #region update

        /// <summary>
        /// Advances the scene-change and freeze timers, then handles Escape, the shot decision, the
        /// idle-exit countdown, gun aiming and firing for the local player.
        /// </summary>
        void Update()
        {
            if (ChangeSceneTime > 0)
            {
                ChangeSceneTime -= Time.deltaTime;
                // At 0.25 per second the slider drains from 1 to 0 over the 4 seconds ChangeSence
                // sets, revealing the new background.
                BackgroundSlider.value -= 0.25f * Time.deltaTime;

                // This block runs only on the frame the timer crosses zero. It plays the thumb
                // tween and ends the scene change one second later through InvokeChangeSceneEnd.
                if (ChangeSceneTime <= 0)
                {
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();

                    Invoke("InvokeChangeSceneEnd",1.0F);                    
                }
            }

            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }     

            // Releasing either the left or right button clears IsPressMouse. This code only clears
            // the flag; it never sets it.
            if(Input.GetMouseButtonUp(0) ||  Input.GetMouseButtonUp(1))
            {
                IsPressMouse = false;
            }              
            
            if (ShotGunIntervalTime > 0)
            {
                ShotGunIntervalTime -= Time.deltaTime;
            }

            // Until the local panel exists and the config has arrived, no aiming, shooting or idle
            // handling happens.
            if (MyPlayerGroup != null && m_GameManager.HasReceiveConfigData)
            {
                {          
                    // Escape first releases any locked fish on the server, then toggles the
                    // settlement window through OnBtnJieSuan.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        if (MyPlayerGroup.FollowTargetFish != null)
                        {
                            Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                        }

                        OnBtnJieSuan();
                    }
                                        
                    // Space counts only while no chat window exists, so typing in chat does not
                    // fire. Mouse hold and auto fire always count.
                    IsShotAction = ((UI_Chat == null && Input.GetKey(KeyCode.Space))
                                            || IsPressMouse
                                            || (IsAutoShot));

                    // The idle clock grows every frame and is reset by any shot action. A shot
                    // action also hides the exit note and resets its countdown.
                    ShotTimeOut += Time.deltaTime;  

                    if(IsShotAction)
                    {
                        ShotTimeOut = 0;

                        if(ExitTimeOut > 0)
                        {
                            Obj_ExitNote.SetActive(false);
                        }

                        ExitTimeOut = 0;
                    }                          

                    // Once idle time reaches iClientNotOperateTipTimes seconds, the exit note is
                    // shown on the first such frame while ExitTimeOut is still 0, and the
                    // countdown runs from then on.
                    if (ShotTimeOut >= m_GameManager.ConfigData.iClientNotOperateTipTimes)
                    {                        
                        if(ExitTimeOut <= 0)
                        {
                            ExitTimeOut = 0;

                            Obj_ExitNote.SetActive(true);
                        }                  
                        
                        ExitTimeOut += Time.deltaTime;

                        // With iClientExitTimes = 10, the label shows 10, 9 and so on down to 1.
                        // When ExitTimeOut reaches 10 s, showTime becomes 0 and the game quits,
                        // skipping the rest of Update.
                        int showTime = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut ;

                        if(showTime <= 0)
                        {
                            m_GameManager.GameBase_QuitGame();

                            return;
                        }
                        else
                        {
                            UILbl_ExitTime.text = showTime.ToString();
                        }

                        
                    }

                    // Aiming runs every frame before the shot so that a bullet fired this frame
                    // uses the newly set gun angle.
                    RotationGun();

                    if (IsShotAction)
                    {   
                        IsPlayShotGun();
                    }
                }
            }
        } 
      
        /// <summary>
        /// Points the local gun at the mouse. It is skipped when the pointer raycast within 100
        /// units hits an object tagged "paozuo", and also while the panel follows a locked fish.
        /// </summary>
        private void RotationGun()
        {
            Ray ray = UICamera.camera.ScreenPointToRay(Input.mousePosition); 
            RaycastHit rayInfo;

            if (Physics.Raycast(ray, out rayInfo, 100))
            {
                if (rayInfo.transform.tag == "paozuo")
                {
                    return;
                }
            }

            if (MyPlayerGroup.FollowTargetFish == null)
            {
                {
                    NewMouseVect = Input.mousePosition;

                    // Mouse positions outside the game window are ignored, so the gun keeps its
                    // last angle.
                    if (NewMouseVect.x >= 0 && NewMouseVect.x <= Screen.width && NewMouseVect.y >= 0 && NewMouseVect.y <= Screen.height)
                    {
                        if (!NewMouseVect.Equals(OldMouseVect))
                        {

                            OldMouseVect = NewMouseVect;

                            Vector3 mousePosVector = m_GameManager.ScreenPointToRealPoint2(Input.mousePosition.x, Input.mousePosition.y, 0);

                            // Direction from the panel centre to the mouse in game space. The z
                            // value is copied from the mouse point, so only x and y affect the
                            // angle.
                            MouseDiretion = (mousePosVector - new Vector3(MyPlayerGroup.LocalTransCenterPos.x, MyPlayerGroup.LocalTransCenterPos.y, mousePosVector.z)).normalized;

                            // Vector3.Angle is unsigned, 0..180 degrees, so the gun's z rotation
                            // ranges from -90 to 90. A mouse straight above the centre gives angle
                            // 90 and z = 0; a mouse directly to the right gives angle 0 and z =
                            // -90.
                            float angle = Vector3.Angle(MouseDiretion, Vector3.right);

                            MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires one local shot if the game is not in settlement, no warning note is active and the
        /// cooldown has expired. It spends nothing locally: it spawns the bullet, plays the sound,
        /// sets the cooldown and sends the shoot message.
        /// </summary>
        public void IsPlayShotGun()
        {
            

            if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && !IsYuZhenNote && ShotGunIntervalTime <= 0)
            {
                // If the start-money check fails, a message box is shown instead. If the money
                // check below fails, nothing is shown at all.
                if (m_GameManager.IsEnoughMoneyOnStart)
                {
                    // A shot also needs money of at least the current cannon level's value, and
                    // fewer of the player's bullets on screen than nBulletCountInSereen.
                    if (m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel]
                       && MyPlayerGroup.DicBullets.Count < m_GameManager.ConfigData.nBulletCountInSereen)
                    {
                        // Bullet IDs wrap after 60000: the counter goes 60000 then 60001, then
                        // resets to 0 and increments, so IDs run from 1 to 60001 and never reach
                        // 0.
                        if (GameManager_40000100.Instance.BulletIDControl > 60000)
                        {
                            GameManager_40000100.Instance.BulletIDControl = 0;
                        }

                        GameManager_40000100.Instance.BulletIDControl++;

                        Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                        Audio_ShotAudio.PlayOneShot(AudioClip_Shot);

                        // The first argument is true when the current cannon level's show count is
                        // 2. The angle passed is the gun's current z rotation, so the bullet
                        // leaves along the aimed direction.
                        MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2, GameManager_40000100.Instance.BulletIDControl,
                                                                   m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], 
                                                                   MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z, false,0);

                        if (BulletCount >= 90000000)
                        {
                            BulletCount = 0;
                        }

                        BulletCount++;

                        // The fast 0.09 s cooldown applies only with no chat window open, through
                        // IsJiaSuShot or by holding D. Otherwise it is 0.2 s.
                        if (UI_Chat == null)
                        {
                            if (IsJiaSuShot || Input.GetKey(KeyCode.D))
                            {
                                ShotGunIntervalTime = 0.09f;
                            }
                            else
                            {
                                ShotGunIntervalTime = 0.2f;
                            }
                        }
                        else
                        {
                            ShotGunIntervalTime = 0.2f;
                        }

                        //给服务器发送消息

                        CMD_C_UserShoot shootMsg = new CMD_C_UserShoot();
                        shootMsg.byCannonLevelIndex = m_GameManager.MyGunLevel;
                        shootMsg.dwBulletID = GameManager_40000100.Instance.BulletIDControl;                    
                        // The angle travels as tenths of a degree in a short. For example, 45.26
                        // degrees becomes 453; because eulerAngles.z lies in 0..360, the value
                        // never exceeds 3600.
                        shootMsg.fAngle = (short)(Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z * 10.0F));
                        m_GameManager.SendGameData<CMD_C_UserShoot>(shootMsg, 180, 268435457);
                    }
                }
                else
                {
                    StartCoroutine(ShowBoxMsg("您的富贵豆低于" + m_GameManager.ConfigData.iClientLessMoneyTip  + "无法进行射击！"));
                }
            }
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// Steps the local cannon level up or down with wrap-around, then refreshes the panel with
        /// the new cost and show count. With nCannonLevelValSize = 5, adding at level 4 gives 0,
        /// and subtracting at level 0 gives 4.
        /// </summary>
        public void ChangeGunLevel(bool isAdd)
        {

            if (isAdd == true)
            {
                if (m_GameManager.MyGunLevel < m_GameManager.ConfigData.nCannonLevelValSize - 1)
                {
                    m_GameManager.MyGunLevel++;
                }
                else
                {
                    m_GameManager.MyGunLevel = 0;
                }

                MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
            }
            else
            {
                if (m_GameManager.MyGunLevel > 0)
                {
                    m_GameManager.MyGunLevel--;
                }
                else
                {
                    m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
                }

                MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
            }
        }

        /// <summary>
        /// Updates the local panel's lock target first, so aiming reacts at once, then tells the
        /// server with btLock 1 to lock or 0 to release. Pass null for lockFish when releasing.
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish_40000100 lockFish)
        {
            MyPlayerGroup.SetLockFish(lockFish);

            CMD_C_LockFish lockFishMsg = new CMD_C_LockFish();
            lockFishMsg.btLock = isLock ? (byte)1 : (byte)0;
            lockFishMsg.dwFishID = fishID;

            m_GameManager.SendGameData<CMD_C_LockFish>(lockFishMsg, 180, 268435465);
        }

        #region 炮台vip等级处理

        /// <summary>
        /// Maps a VIP level to a gun level in pairs: 0 gives 0, 1-2 give 1, and so on up to 9-10,
        /// which give 5. For example, VIP 7 gives 4. Any value below 0 or above 10 falls through
        /// and returns 0.
        /// </summary>
        public int GetGunLevelByVIPLevel(int vipLevel)
        {
            int level = 0;

            if (vipLevel == 0)
            {
                level = 0;
            }
            else if (vipLevel >= 1 && vipLevel <= 2)
            {
                level = 1;
            }
            else if (vipLevel >= 3 && vipLevel <= 4)
            {
                level = 2;
            }
            else if (vipLevel >= 5 && vipLevel <= 6)
            {
                level = 3;
            }
            else if (vipLevel >= 7 && vipLevel <= 8)
            {
                level = 4;
            }
            else if (vipLevel >= 9 && vipLevel <= 10)
            {
                level = 5;
            }

            return level;
        }        

        #endregion

        #region 打中鱼
        //打中鱼对应的处理方式和 播放的声音
        //28 钉子 捕捉后 范围 定身动画
        //29 炸弹 捕捉后  大爆炸
        public IEnumerator HandleHitFish(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList)
        {
            // Plays the full client response to a server hit: credits the seat, plays sounds,
            // kills the hit fish with its kind-specific effect, spawns coins and money labels, and
            // shows the reward effect. fishDeadTime is passed by ref through PlayDeadAnimation,
            // which fills it in when it is 0, so the coin delay follows the death animation.
            Fish_40000100 fishItem = null;         
            int direction = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);

            // A chair that maps outside the six seats ends the coroutine before any effect or
            // money change.
            if (direction < 0 || direction > 5)
            {
                yield break;
            }

            if (PlayerGroups[direction].gameObject.activeInHierarchy)
            {
                PlayerGroups[direction].ChangeMoney(hitFishMsg.iFishScore);
            }
            
            // Kind 29 always gets its own sound, whoever fired. For other kinds, only the local
            // player's hits pick a kind-based sound; other players' hits leave the path empty, and
            // PlayFishDeadAudio then plays nothing.
            string deadFishAudioPath = string.Empty;

            if(hitFishMsg.btFishKind == 29)
            {
                deadFishAudioPath = "Audio/Dead/Bomb";
            }

            if (hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation)
            {
                Audio_HitAudio.volume = GameSet.GameMusicVolume;
                Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);

                //爆炸播放爆炸声音
                if (hitFishMsg.btFishKind != 29)
                {
                    deadFishAudioPath = GetFishAudioPathByFishKind(hitFishMsg.btFishKind);
                }               
            }

            StartCoroutine(PlayFishDeadAudio(deadFishAudioPath));      

            // Coins produced by this hit fly toward this world position at the centre of the
            // firing seat's panel.
            Vector3 targetPos = PlayerGroups[direction].Trans_Center.position;

            List<MoneyPoint> moneyPointList = new List<MoneyPoint>();
            float fishDeadTime = 0.0F; //用于控制鱼的死亡时间
            // Random.Range with int arguments excludes the maximum, so this is 0 or 1. It chooses
            // between paired particle and thunder styles for the whole hit.
            int effctType = Random.Range(0, 2);
            int fishCount = FishList.Count;
            // Only the first fish with the message's ID is handled; the break after the switch
            // ends the search.
            for (int i = 0; i < fishCount; i++)
            {
                if(FishList[i] == null)
                {
                    continue;
                }

                if (FishList[i].FishData.dwFishID == hitFishMsg.dwFishID)
                {
                    fishItem = FishList[i];

                    switch (hitFishMsg.btFishKind)
                    {
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
						case 24:
						case 25:
						case 26:
						case 27:
                            {
                                // Rate = score / cannon value. For example, 900 points with a
                                // 30-point cannon gives 30, which decides how many coins spawn and
                                // how far they spread.
                                int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                // Shaking fish stay for 2 s. Other fish keep 0, so
                                // PlayDeadAnimation uses their clip length plus 0.3 s, or 1.5 s if
                                // they have no clip.
                                if(fishItem.IsShake)
                                {
                                    fishDeadTime = 2.0F;
                                }
                                PlayDeadAnimation(fishItem, targetPos, hitFishMsg.iFishScore, beiLv, moneyPointList, ref fishDeadTime);
                                
                            }

                            if(GameSet.IsOpenEffect)
                            {
                                GameObject createObj;
                                if (effctType == 0)
                                {
                                    createObj = Instantiate(Dic_Assets_Particle["Particle_MoneyBoom"]) as GameObject;
                                }
                                else
                                {
                                    createObj = Instantiate(Dic_Assets_Particle["Particle_MoneyBoom2"]) as GameObject;
                                }


                                createObj.transform.parent = Parent_FirstUI;
                                createObj.transform.position = fishItem.gameObject.transform.position;
                                createObj.transform.localScale = Vector3.one;

                                Destroy(createObj, 2.5f);
                            }


                            break;
                        // Kind 23 uses the same score and rate maths but a different particle,
                        // which lasts 3 s.
                        case 23:
                            {
                                //处理闪电鱼，（多条）
                                int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                PlayDeadAnimation(fishItem, targetPos, hitFishMsg.iFishScore, beiLv, moneyPointList, ref fishDeadTime);
                            }

                            if (GameSet.IsOpenEffect)
                            {

                                GameObject createObj = Instantiate(Dic_Assets_Particle["Particle_Haidan"]) as GameObject;

                                createObj.transform.parent = Parent_FirstUI;
                                createObj.transform.position = fishItem.gameObject.transform.position;
                                createObj.transform.localScale = Vector3.one;

                                Destroy(createObj, 3.0f);

                            }

                            break;
                        case 28:
                            {
                                //处理钉子鱼，几秒内所有鱼冻结
                                int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                PlayDeadAnimation(fishItem, targetPos, hitFishMsg.iFishScore, beiLv, moneyPointList, ref fishDeadTime);                               
                            }

                            // This particle is spawned even with effects switched off, and it
                            // lives for btFixTimes seconds, the same length as the freeze.
                            GameObject Obj_DingEffect = Instantiate(Dic_Assets_Particle["Particle_Ding"]) as GameObject;
                            Obj_DingEffect.transform.parent = Parent_FirstUI;
                            Obj_DingEffect.transform.position = fishItem.gameObject.transform.position;
                            Obj_DingEffect.transform.localScale = Vector3.one;
                            Destroy(Obj_DingEffect, m_GameManager.ConfigData.btFixTimes);

                            if (GameSet.IsOpenEffect)
                            {
                                GameObject swordObj = Instantiate(Dic_Assets_Particle["Particle_Sword"]) as GameObject;
                                swordObj.transform.parent = Parent_FirstUI;
                                swordObj.transform.position = fishItem.gameObject.transform.position;
                                swordObj.transform.localScale = Vector3.one;
                                Destroy(swordObj, 5.0f);
                            }
                            // Every live fish gets the same FishStopID, and FishStopTime counts
                            // the freeze down in Update. DestroyFish clears the ID on any fish it
                            // removes.
                            FishStopTime = m_GameManager.ConfigData.btFixTimes;
                            FishStopID = hitFishMsg.dwFishID;

                            for (int j = 0; j < FishList.Count; j++)
                            {
                                FishList[j].FishStopID = FishStopID;
                            }

                            break;

                        case 29:
                            {
                                //处理炸弹鱼，大爆炸  屏幕震动

                                int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[fishItem.FishData.btFishKind - 1].nBaseMultiple;

                                // For kind 29 the payout shown is the fish kind's base multiple
                                // times the cannon value, not the message score. For example, a
                                // base of 100 with a 10-point cannon gives 1000.
                                int totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];


                                fishDeadTime = 3.0f;

                                //转换大炸弹的样式
                                fishItem.UISprite_Fishs[0].gameObject.SetActive(false);
                                // Swaps the fish to its second sprite and restarts that sprite
                                // animation from the start, if one is present, before the death
                                // sequence runs.
                                fishItem.UISprite_Fishs[1].gameObject.SetActive(true);

                                UISpriteAnimation Ani = fishItem.UISprite_Fishs[1].GetComponent<UISpriteAnimation>();

                                if (Ani)
                                {
                                    Ani.enabled = true;
                                    Ani.ResetToBeginning();
                                    Ani.Play();
                                }                               

                                PlayDeadAnimation(fishItem, targetPos, totalMoney, fishBeiLv, moneyPointList, ref fishDeadTime);

                            }
                            PlaySplitAnimation(fishItem, effctType);//爆炸动画

                            // Raising CircleFishGeneration makes every running CreateCircleFish
                            // loop exit at its next ring check, so no new ring fish spawn after
                            // this hit.
                            StopCoroutine("CreateCircleFish");
                            CircleFishGeneration++;
                            // Uses 3.0 - 0.2 = 2.8 s so that the other fish in the list finish
                            // slightly before the hit fish. This call covers every fish in
                            // FishList.
                            DestroyBombFishs(hitFishMsg, hitFishItemList, targetPos, fishItem.GetFishLocalPosition(), moneyPointList, effctType, fishDeadTime - 0.2f);//杀死范围中的鱼，播放死亡动画

                            break;

                        case 30:
                        case 31:
                            {
                                //处理红鱼，百发百中，（多条）
                                int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[fishItem.FishData.btFishKind - 1].nBaseMultiple;

                                // Red fish pay their base multiple times the cannon value. Kind 30
                                // stays 2.0 s and kind 31 stays 1.5 s, and the group kills use 0.2
                                // s less.
                                int totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                if (hitFishMsg.btFishKind == 30)
                                {
                                    fishDeadTime = 2.0F;
                                }
                                else
                                {
                                    fishDeadTime = 1.5F;
                                }
                                
                                PlayDeadAnimation(fishItem, targetPos, totalMoney, fishBeiLv, moneyPointList, ref fishDeadTime);

                            }
                            PlaySplitAnimation(fishItem, effctType);//爆炸动画     

                            // Kills every live fish whose kind equals the message's
                            // FishKindGroup1, with thunder lines drawn from this fish to each one.
                            DestroyRedFishs(hitFishMsg, targetPos, fishItem.GetFishLocalPosition(), moneyPointList, effctType, fishDeadTime - 0.2f);//杀死范围中的鱼，播放死亡动画

                            // A kind 31 death records its local position so that a later ring
                            // message with this fish ID can be centred on it.
                            if(hitFishMsg.btFishKind == 31)
                            {
                                BaiFaBaiZhong _list;
                                _list.dwFishID = hitFishMsg.dwFishID;
                                _list.Fish_point = fishItem.transform.localPosition;
                                Fish_point.Add(_list);
                            }

                            break;

                        default:
                            {
                                int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                PlayDeadAnimation(fishItem, targetPos, hitFishMsg.iFishScore, beiLv, moneyPointList, ref fishDeadTime);
                            }

                            break;
                    }

                    break;
                }
            }

            if (fishItem != null && fishItem.IsShake)
            {
                ShakeControl.Shake();
            }

            // After a kind 29 hit, all pending fish data is dropped and any fish still listed is
            // destroyed immediately. If the hit fish was not on screen, the explosion is centred
            // on the capture point from the message instead.
            if (hitFishMsg.btFishKind == 29)
            {
                if (fishItem == null)
                {
                    ShakeControl.Shake();

                    Vector3 fishLocalPos = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
                    fishDeadTime = 3.0f;
                    DestroyBombFishs(hitFishMsg, hitFishItemList, targetPos, fishLocalPos, moneyPointList, effctType, fishDeadTime);//杀死范围中的鱼，播放死亡动画
                }
                
                m_GameManager.FishByteDataList.Clear();
                m_GameManager.SpecailFishByteDataList.Clear();

                // Iterates a copy because DestroyFish removes each fish from FishList while the
                // loop runs.
                List<Fish_40000100> tempFishList = new List<Fish_40000100>(FishList);
                for( int i = 0; i < tempFishList.Count; i++ )
                {
                    DestroyFish(tempFishList[i], 0.0f);
                }

                FishList.Clear();

            }
            else if (hitFishMsg.btFishKind == 30 || hitFishMsg.btFishKind == 31)
            {
                //找到红鱼，处理所有红鱼（愤怒的红鱼但不爆炸）
                if (fishItem == null)
                {
                    // If the red fish was not found, its group kills are centred on the capture
                    // point, with 2.0 s for kind 30 and 1.3 s for kind 31.
                    Vector3 fishLocalPos = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);

                    //停留在屏幕上时间
                    if (hitFishMsg.btFishKind == 30)
                    {
                        fishDeadTime = 2.0F;
                    }
                    else
                    {
                        fishDeadTime = 1.3F;
                    }
                    

                    DestroyRedFishs(hitFishMsg, targetPos, fishLocalPos, moneyPointList, effctType, fishDeadTime);//杀死范围中的鱼，播放死亡动画
                }
            }

            // A fishDeadTime still at 0 falls back to 2 s. Coins are spawned only when the hit
            // fish itself was found, 0.1 s before its death time ends.
            if (moneyPointList.Count > 0)
            {
                if (fishDeadTime == 0)
                {
                    fishDeadTime = 2.0F;
                }

                if (fishItem != null)
                {
                    StartCoroutine(CreateMoneyGameObjectList(moneyPointList, fishDeadTime - 0.1f));
                }
            }

            #region 没打中鱼
            // For a miss on screen, a pooled net is shown at the capture point (z = -400) for 0.75
            // s. The net type follows the cannon level's show count: 2 selects Trans_Net_2,
            // anything else Trans_Net_3.
            if (fishItem == null)
            {
                Transform trans_net;

                if (m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2)
                {
                    trans_net = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Net_2);
                }
                else
                {
                    trans_net = GamePoolManager_40000100.Instance.NetSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Net_3);
                }

                trans_net.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY, -400);
                trans_net.localScale = Vector3.one;

                GamePoolManager_40000100.Instance.NetSpawnPool.Despawn(trans_net, 0.75f);
            }
            #endregion

            // Every seat gets the score animation. The third argument is true for the top row,
            // directions 3 to 5.
            int rateNum = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
            PlayerGroups[direction].AddMoneyAnimation(hitFishMsg.iFishScore, rateNum, direction > 2);

            //显示大金钱特效
            bool playBigEffectAudio = false;
            // Kinds 23, 30 and 31 show the reward effect with false, other kinds from 17 up show
            // it with true, and all of these also play the big-effect sound.
            if (hitFishMsg.btFishKind == 23 || hitFishMsg.btFishKind == 30 ||  hitFishMsg.btFishKind == 31)
            {
                playBigEffectAudio = true;
                PlayerGroups[direction].ShowMoneyRewardEffect(hitFishMsg.iFishScore, false);
            }
            else if (hitFishMsg.btFishKind >= 17)//17之后都是珍鱼
            {
                playBigEffectAudio = true;
                PlayerGroups[direction].ShowMoneyRewardEffect(hitFishMsg.iFishScore, true);
            }
            if (playBigEffectAudio)
            {
                Audio_BigEffect.volume = GameSet.GameMusicVolume;
                Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
            }
        }       

        /// <summary>
        /// Returns the random spread around the fish position used when scattering coins. It covers
        /// every rate: up to 5 gives ±20/±15, 6-10 gives ±60/±40, 11-20 gives ±100/±70, 21-99 gives
        /// ±200/±150, 100-200 gives ±250/±180, and above 200 gives ±350/±250.
        /// </summary>
        void GetDistanceByBeiLv(int beiLv, ref int xDis, ref int yDis)
        {
            if (beiLv <= 5)
            {
                xDis = 20;
                yDis = 15;
            }
            else if (beiLv > 5 && beiLv <= 10)
            {
                xDis = 60;
                yDis = 40;
            }
            else if (beiLv > 10 && beiLv <= 20)
            {
                xDis = 100;
                yDis = 70;
            }
            else if (beiLv > 20 && beiLv < 100)
            {
                xDis = 200;
                yDis = 150;
            }
            else if (beiLv >= 100 && beiLv <= 200)
            {
                xDis = 250;
                yDis = 180;
            }
            else if (beiLv > 200)
            {
                xDis = 350;
                yDis = 250;
            }
        }

        /// <summary>
        /// Maps a fish kind to a death-sound bundle path. Kinds below 9, 28, 29 and any kind above
        /// 31 return an empty path, which means no sound.
        /// </summary>
        public string GetFishAudioPathByFishKind(byte fishKind)
        {
            string audioPath = string.Empty;

            if (fishKind < 9)
            {
                return audioPath;
            }
            else if ((fishKind >= 9 && fishKind <= 18) || (fishKind >= 23 && fishKind <= 27))
            {
                //普通鱼死亡声音
                return "Audio/Dead/Fish" + Random.Range(0, 9);
            }
            else if (fishKind >= 19 && fishKind <= 22)
            {
                //大鱼死亡声音
                audioPath = "Audio/Dead/BigFish";
            }
            else if (fishKind == 30 || fishKind == 31) 
            {
                //红鱼死亡声音
                audioPath = "Audio/Dead/RedFish";
            }

            return audioPath;
        }

        /// <summary>
        /// Plays one death sound on the first idle Audio_DeadFishs source. If every source is busy,
        /// the sound is dropped; an empty path also does nothing.
        /// </summary>
        IEnumerator PlayFishDeadAudio(string fishPath)
        {
            if (string.IsNullOrEmpty(fishPath) == false)
            {
                // Waits in 0.1 s steps while another call is loading, so that AudioAssets belongs
                // to one load at a time.
                while (AudioAssets != null)
                {
                    yield return new WaitForSeconds(0.1f);

                    if (AudioAssets == null)
                    {
                        break;
                    }
                }


                // Loading happens only after a free source is found, and AudioAssets is cleared
                // afterwards to let the next waiting call proceed.
                for (int i = 0; i < Audio_DeadFishs.Length; i++)
                {
                    if (!Audio_DeadFishs[i].isPlaying)
                    {
                        AudioAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/" + fishPath + ".u3d"));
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
        /// Kills every live fish of the red fish's group kind, given as FishKindGroup1 in the
        /// message. Visible ones pay out with a death animation and a thunder line; fish off screen
        /// are removed at once.
        /// </summary>
        void DestroyRedFishs(CMD_S_HitFish hitFishMsg, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime)
        {
            List<Fish_40000100> tempFishList = new List<Fish_40000100>(FishList);

            for (int i = 0; i < tempFishList.Count; i++)
            {
                Fish_40000100 tempFish = tempFishList[i];

                if (tempFish.FishData.btFishKind == hitFishMsg.FishKindGroup1)
                {                    
                    // Disabling the component stops that fish's Update during the death sequence.
                    tempFish.enabled = false;

                    if (tempFish.IsCanSeen)
                    {
                        int realMoney = 0;//打中真正的鱼 获得的分数
                        int fishBeiLv = 0;

                        // Payout = base multiple of the fish's own kind times the cannon value.
                        // effectTime is passed by ref and is always above 0 from the callers, so
                        // it becomes each fish's destroy delay.
                        fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                        realMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                        PlayDeadAnimation(tempFish, targetPos, realMoney, fishBeiLv, moneyPointList, ref effectTime);

                        PlayThunder(fishLocalPos, tempFish.GetFishLocalPosition(), effectType, effectTime);
                    }
                    else
                    {
                        DestroyFish(tempFish, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Kills every live fish after a kind 29 explosion. A visible fish that the server listed
        /// in hitFishItemList uses the server score; other visible fish get a payout computed from
        /// base multiples. All visible fish get a thunder line from the blast point, and fish off
        /// screen are removed at once.
        /// </summary>
        void DestroyBombFishs(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime)
        {
            List<Fish_40000100> tempFishList = new List<Fish_40000100>(FishList);

            for (int i = 0; i < tempFishList.Count; i++)
            {
                Fish_40000100 tempFish = tempFishList[i];

                if (tempFish.IsCanSeen)
                {
                    bool isAdd = false;
                    int realMoney = 0;
                    for (int j = 0; j < hitFishItemList.Count; j++)
                    {
                        if (hitFishItemList[j].dwFishID == tempFish.FishData.dwFishID)
                        {
                            isAdd = true;
                            // The value passed as the rate is the listed score divided by the
                            // cannon value. For example, 600 with a 20-point cannon gives 30.
                            realMoney = hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            PlayDeadAnimation(tempFish, targetPos, hitFishItemList[j].iFishScore, realMoney, moneyPointList, ref effectTime);
                        }
                    }

                    if (isAdd == false)
                    {
                        int realMoney2 = 0;//打中真正的鱼 获得的分数
                        int beiLv = 0;

                        //判断是否红鱼或者红鱼组合
                        if (tempFish.FishData.btFishKind == 30 || tempFish.FishData.btFishKind == 31)
                        {
                            // Red fish of kind 30 or 31 pay by their group kind's base multiple
                            // rather than their own kind.
                            beiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.FishKindGroup1 - 1].nBaseMultiple;
                            realMoney2 = beiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        }
                        else
                        {
                            beiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                            realMoney2 = beiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        }

                        PlayDeadAnimation(tempFish, targetPos, realMoney2, beiLv, moneyPointList, ref effectTime);
                    }

                    PlayThunder(fishLocalPos, tempFish.GetFishLocalPosition(), effectType, effectTime);
                }
                else
                {
                    DestroyFish(tempFish, 0.0f);
                }
            }
        }

        /// <summary>
        /// Adds an Animation component holding the FishDeadNN clip for the fish's own kind, or for
        /// GroupFishKind when isGroupFish is true. A kind of 0 adds nothing, and a fish that
        /// already has an Animation only logs an error.
        /// </summary>
        void AddFishDeadAnimation(Fish_40000100 fishItem, bool isGroupFish)
        {
            if (fishItem.gameObject.animation ==null)
            {
                byte fishKind = 0;
                if (isGroupFish)
                {
                    fishKind = fishItem.GroupFishKind;
                }
                else
                {
                    fishKind = fishItem.FishData.btFishKind;
                }

                if (fishKind != 0)
                {
                    // Kind 7 gives "FishDead07". Because there is no "FishDead30" entry, kind 30
                    // fish must come through the group path, and the dictionary indexer throws on
                    // a missing key.
                    string fishDeadName = "FishDead" + string.Format("{0:D2}", fishKind);
                    AnimationClip fishDeadObj = Dic_Assets_FishDead[fishDeadName] as AnimationClip;

                    Animation ani = fishItem.gameObject.AddComponent<Animation>();
                    ani.AddClip(fishDeadObj, fishDeadName);
                    ani.clip = fishDeadObj;
                    ani.playAutomatically = false;
                }
            }
            else
            {
                Debug.LogError("有鱼死亡的动画文件了！ fishItem;"+ fishItem.gameObject.name +"  btFishKind:" + fishItem.FishData.btFishKind);
            }
        }

        /// <summary>
        /// Starts a fish's death: raises its depth to 105, attaches and queues death clips for it
        /// and any group children, spawns a money label and a coin point, and schedules
        /// destruction. When destroyTime is 0 on entry, it is written back through ref as clip
        /// length + 0.3 s, or 1.5 s with no clip.
        /// </summary>
        void PlayDeadAnimation(Fish_40000100 fishItem, Vector3 targetPos, int totalMoney, int beiLv, List<MoneyPoint> moneyPointList, ref float destroyTime)
        {
            if(fishItem == null)
            {
                Debug.LogError("没有这个鱼 fishItem == null");
                return;
            }
            fishItem.SetFishDepth(105);

            if (fishItem.FishData.btFishKind == 30)//红鱼是2条组合鱼，所以用组合死亡动画播放
            {
                AddFishDeadAnimation(fishItem, true);
            }
            else//其余鱼死亡动画都一样
            {
                AddFishDeadAnimation(fishItem, false);
            }

            // Group children are parented under their main fish. Reparenting this fish to
            // Parent_Fish keeps it in the shared fish container while it dies.
            if (!fishItem.transform.parent.Equals(Parent_Fish))
            {
                fishItem.transform.parent = Parent_Fish;
            }            

            // Child fish are enabled only while SetFishDepth(108) runs and are then disabled
            // again. Depth 108 places them above the main fish's 105.
            if (fishItem.GroupFish1 != null)
            {
                Fish_40000100 groupItem = fishItem.GroupFish1.GetComponent<Fish_40000100>();
                groupItem.enabled = true;
                groupItem.SetFishDepth(108);
                groupItem.enabled = false;

                AddFishDeadAnimation(groupItem, true);

                if (fishItem.GroupFish1.animation != null)
                {
                    fishItem.GroupFish1.animation.PlayQueued(fishItem.GroupFish1.animation.clip.name);
                }
            }

            for (int i = 0; i < fishItem.GroupFish2s.Length; i++)
            {
                Fish_40000100 groupItem = fishItem.GroupFish2s[i].GetComponent<Fish_40000100>();
                groupItem.enabled = true;
                groupItem.SetFishDepth(108);
                groupItem.enabled = false;

                AddFishDeadAnimation(groupItem,true);

                if (fishItem.GroupFish2s[i].animation != null)
                {
                    fishItem.GroupFish2s[i].animation.PlayQueued(fishItem.GroupFish2s[i].animation.clip.name);
                }
            }

            if (fishItem.gameObject.animation != null)
            {
                fishItem.gameObject.animation.PlayQueued(fishItem.gameObject.animation.clip.name);
            }

            // A score label from the pool appears at the fish's centre at z = -1100 and is
            // returned to the pool when its own clip has finished.
            if (totalMoney > 0)
            {
                //种鱼死亡钱
                Transform trans_MoneyNum = GamePoolManager_40000100.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_MoneyNum);
                Vector3 centerPos = fishItem.GetFishLocalPosition();
                trans_MoneyNum.localPosition = new Vector3(centerPos.x, centerPos.y, -1100.0F);
                trans_MoneyNum.localScale = Vector3.one;
                trans_MoneyNum.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();

                trans_MoneyNum.animation.PlayQueued(trans_MoneyNum.animation.clip.name);

                GamePoolManager_40000100.Instance.GoldNumSpawnPool.Despawn(trans_MoneyNum, trans_MoneyNum.animation.clip.length);
            }

            // A zero rate adds no coin point, so CreateMoneyGameObjectList spawns nothing for this
            // fish.
            if (beiLv > 0)
            {
                MoneyPoint point = new MoneyPoint();
                point.FishPos = fishItem.GetFishLocalPosition();
                point.TargetPos = targetPos;
                point.FishBeilv = beiLv;
                moneyPointList.Add(point);
            }

            if (destroyTime > 0)
            {
                DestroyFish(fishItem, destroyTime);
                fishItem.DestroyFishTime = destroyTime;
            }
            else
            {
                if(fishItem.gameObject.animation != null)
                {
                    destroyTime = fishItem.gameObject.animation.clip.length + 0.3F;
                }
                else
                {
                    destroyTime = 1.5F;
                }
                
                DestroyFish(fishItem, destroyTime);
                fishItem.DestroyFishTime = destroyTime;
            }

            // Kind 31 deaths are kept so that CreateCircleFish can find them by ID.
            if (fishItem.FishData.btFishKind == 31)
            {
                DeadRedFishList.Add(fishItem);
            }
        }

       
        /// <summary>
        /// Removes a fish from play: stops its movement, clears its freeze ID, marks it dead and
        /// takes it out of FishList. If the local panel was following it, a release is sent to the
        /// server. A time of 0 or less destroys it this frame; otherwise destruction is delayed by
        /// that time.
        /// </summary>
        public void DestroyFish(Fish_40000100 fishItem, float time)
        {
            fishItem.IsCanMove = false;
            fishItem.FishStopID = 0;
            fishItem.IsDead = true;
            FishList.Remove(fishItem);

            if(fishItem.Equals(GameUIManager_40000100.Instance.MyPlayerGroup.FollowTargetFish))
            {
                GameUIManager_40000100.Instance.Send_LockFish(false, fishItem.FishData.dwFishID, null);
            }

            if (time > 0)
            {
                Destroy(fishItem.gameObject, time);
            }
            else
            {
                Destroy(fishItem.gameObject);
            }
        }

        /// <summary>
        /// After waiting, scatters pooled coins around each recorded fish position and sends each
        /// coin toward its target panel. This must run after PlayDeadAnimation has filled
        /// moneyPointList.
        /// </summary>
        IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList, float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            for (int i = 0; i < moneyPointList.Count; i++)
            {
                MoneyPoint moneyPoint = moneyPointList[i];               

                int xDis = 0;
                int yDis = 0;
                GetDistanceByBeiLv(moneyPoint.FishBeilv, ref xDis, ref yDis);

                // One coin per rate point, capped at 100. For example, a rate of 30 gives 30
                // Money10 coins spread by ±200/±150; a rate of 4 gives 4 Money5 coins spread by
                // ±20/±15.
                int moneyNum = Mathf.Clamp(moneyPoint.FishBeilv, 0, 100);
                for (int ii = 0; ii < moneyNum; ii++)
                {
                    Transform moneyTrans;
                    if (moneyPoint.FishBeilv >= 10)
                    {
                        moneyTrans = GamePoolManager_40000100.Instance.Money10Assets;
                    }
                    else
                    {
                        moneyTrans = GamePoolManager_40000100.Instance.Money5Assets;
                    }

                    Transform moneyGoTrans = GamePoolManager_40000100.Instance.GoldSpawnPool.Spawn(moneyTrans);

                    moneyGoTrans.localScale = Vector3.one;
                    moneyGoTrans.localPosition = new Vector3(moneyPoint.FishPos.x + Random.Range(-xDis, xDis), moneyPoint.FishPos.y + Random.Range(-yDis, yDis));
                    // The coin flies to the target's x and y but keeps its own z, so it stays on
                    // its spawn depth.
                    moneyGoTrans.GetComponent<MoneyGold_40000100>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z));
                }
            }
        }

        /// <summary>
        /// Plays a water or lightning splash at the fish for 5 s, chosen by the hit's effect type 0
        /// or 1. It does nothing when effects are off.
        /// </summary>
        void PlaySplitAnimation(Fish_40000100 fishItem, int effectType)
        {
            if(GameSet.IsOpenEffect)
            {
                GameObject waterObj;
                if (effectType == 0)
                {
                    waterObj = Instantiate(Dic_Assets_Particle["Particle_Water"]) as GameObject;
                }
                else
                {
                    waterObj = Instantiate(Dic_Assets_Particle["Particle_Lighting"]) as GameObject;
                }

                waterObj.transform.parent = Parent_FirstUI;
                waterObj.transform.localScale = Vector3.one;
                waterObj.transform.position = fishItem.gameObject.transform.position;

                Destroy(waterObj, 5.0f);
            }           
        }

        /// <summary>
        /// Draws a pooled thunder line from sourceVect to targetVect: blue for randInt 0, pink
        /// otherwise. The effect gets the distance as an int length and runs for effectTime.
        /// </summary>
        void PlayThunder(Vector3 sourceVect, Vector3 targetVect, int randInt, float effectTime)
        {
            if(!GameSet.IsOpenEffect)
            {
                return;
            }

            Vector3 direction = targetVect - sourceVect;

            Transform thunder;
            if (randInt == 0)
            {
                thunder = GamePoolManager_40000100.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_ThunderBlue);
            }
            else
            {
                thunder = GamePoolManager_40000100.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_ThunderPink);
            }

            thunder.localScale = Vector3.one;
            thunder.localPosition = sourceVect;         

            float thunderAngle = Vector3.Angle(direction, Vector3.right);

            // Vector3.Angle is unsigned, so the sign is restored from the y difference. For a
            // target straight below the source, the angle is 90 and the rotation becomes -90.
            float sss = (targetVect.y > sourceVect.y) ? thunderAngle : -thunderAngle;



            thunder.localEulerAngles = new Vector3(0, 0, sss);

            EffectThunder_40000100 script = thunder.GetComponent<EffectThunder_40000100>();
            script.StartEffect((int)direction.magnitude, effectTime);
            
        }               

        /// <summary>
        /// 改变场景结束回调
        /// </summary>
        void InvokeChangeSceneEnd()
        {
            // Runs one second after the scene-change slider empties. It enters the
            // GameState_FishZhen state, makes the new background permanent, clears freeze state
            // and every fish, then reloads music and the fish data and frees unused memory.
            m_GameManager.CurrentGameState = GameState.GameState_FishZhen;

            // Copying the new texture into the foreground means a later slider reset no longer
            // shows the old background.
            BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;
            BackgroundSlider.thumb.gameObject.SetActive(false);

            FishStopID = 0;
            FishStopTime = 0;

            if (Obj_DingEffect != null)
            {
                Destroy(Obj_DingEffect);
            }

            // Destroys from a copy because DestroyFish edits FishList. The list is still cleared
            // afterwards, along with ring centres and dead red fish.
            List<Fish_40000100> tempFishList = new List<Fish_40000100>(FishList);

            for (int i = 0; i < tempFishList.Count; i++)
            {
                DestroyFish(tempFishList[i], 0);
            }
            FishList.Clear();
            Fish_point.Clear();
            DeadRedFishList.Clear();

            StartCoroutine(PlayBackgroundMusic());
            StartCoroutine(m_GameManager.LoadFishXml());
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        /// <summary>
        /// Starts a scene change: shows the slider thumb, starts the 4 s timer that Update drains,
        /// loads background "Backgroud_" + imgIndex as the slider's back image and plays the wave
        /// sound.
        /// </summary>
        public IEnumerator ChangeSence(int imgIndex)
        {
            BackgroundSlider.thumb.gameObject.SetActive(true);

            ChangeSceneTime = 4.0F;

            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Image/BG/Backgroud_" + imgIndex + ".u3d"));

            yield return assets;

            if (assets != null)
            {
                BackgroundSlider.backgroundWidget.mainTexture = assets.assetBundle.mainAsset as Texture;
                // Setting the value to 1 shows the old foreground in full; Update then drains it
                // toward 0 to reveal the new image.
                BackgroundSlider.value = 1;
                BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;

                assets.assetBundle.Unload(false);
            }

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Audio/Game/Wave.u3d"));
            yield return assets;
            if (assets != null)
            {
                AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;

                Audio_Wave.volume = GameSet.GameMusicVolume;
                Audio_Wave.PlayOneShot(audioClip);

                assets.assetBundle.Unload(false);
            }
        }

        /// <summary>
        /// Loads the background image with the given index straight into the slider's back widget,
        /// without the scene-change animation. It is ignored while a previous call is still
        /// loading.
        /// </summary>
        public IEnumerator DownLoadBackgroundIMG(int imgIndex)
        {
            if (BGAssets != null)
            {
                yield break;
            }

            BGAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Image/BG/Backgroud_" + imgIndex + ".u3d"));

            yield return BGAssets;

            if (BGAssets != null && BGAssets.assetBundle != null)
            {
                // The texture is loaded by its asset name "Backgroud_" + index from inside the
                // bundle, rather than as the main asset.
                BackgroundSlider.backgroundWidget.mainTexture = BGAssets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;

                BGAssets.assetBundle.Unload(false);
            }

            BGAssets = null;           
           
        }

        #endregion

        #endregion

        #region 根据接受到的消息来实现游戏进度

        //游戏进度控制

        public void CreateFish()
        {
        }

        /// <summary>
        /// Incremented by each kind 29 hit. Each CreateCircleFish copies it at start and stops once
        /// it changes.
        /// </summary>
        private int CircleFishGeneration = 0;
        /// <summary>
        /// Spawns the fish of a ring formation around a centre point: one ring of
        /// nFishCountEveryCircle fish, then a wait, repeated btTotalCircleCount times. A ring is
        /// created only while the game is in GameState_FishZhen, and the loop stops early if
        /// CircleFishGeneration changes.
        /// </summary>
        public IEnumerator CreateCircleFish(CMD_S_FishSpecialTrace2 msg, int depth)
        {
            int generation = CircleFishGeneration;
            Fish_40000100 redFish = DeadRedFishList.Find(delegate(Fish_40000100 item){
                return item.FishData.dwFishID == msg.dwFishID;
            });

            int tempCount = 0;
            // redFish does not change inside this loop, so when a dead kind 31 fish with this ID
            // exists, the coroutine waits 21 steps of 0.1 s (about 2.1 s) before spawning. When
            // none exists, it goes on at once.
            while(redFish != null)
            {
                if (tempCount > 20)
                {
                    break;
                }
                tempCount++;
                yield return new WaitForSeconds(0.1f);
            }
            DeadRedFishList.Remove(redFish);            

            Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX, msg.nCenterPY);

            float waitTime = 2.0F;
            // Time between rings: 1.2 s for kinds up to 4, 1.5 s for kinds 5-8, and 2.0 s
            // otherwise.
            if (msg.btFishKind <= 4)
            {
                waitTime = 1.2F;
            }
            else if ( msg.btFishKind > 4 && msg.btFishKind <= 8)
            {
                waitTime = 1.5F;
            }


            // A recorded kind 31 death position replaces the message's centre and is then removed,
            // so it is used only once.
            for( int i = 0; i < Fish_point.Count; i++ )
            {
                if (Fish_point[i].dwFishID == msg.dwFishID)
                {
                    Debug.LogError(" 查找到了这条百发百中的鱼！");
                    centerPoint = Fish_point[i].Fish_point;
                    Fish_point.Remove(Fish_point[i]);
                    break;
                }
            }

            FishPoint fishPoint0 = new FishPoint();
            fishPoint0.MovePoint = centerPoint;
            // Speeds arrive in hundredths, so nSpead 250 gives 2.5.
            fishPoint0.MoveSpeed = (float)(msg.nSpead * 0.01);
            

            for( int i = 0; i < msg.btTotalCircleCount; i++ )
            {
                if (generation != CircleFishGeneration)
                {
                    yield break;
                }
                // A count of 0 skips every ring without waiting, which also avoids the division by
                // zero below.
                if(msg.nFishCountEveryCircle == 0)
                {
                    continue;
                }

                Vector3 beginDirect = Vector3.left;               

                // In any other game state, the ring is skipped along with its wait.
                if((int)m_GameManager.CurrentGameState == (int)GameState.GameState_FishZhen)
                {
                    // For a count of 4 the step is 90 degrees, and the start direction (-1, 0)
                    // rotates counter-clockwise: j = 0 points left, j = 1 down, j = 2 right, j = 3
                    // up.
                    float angle = 360f / msg.nFishCountEveryCircle;

                    for (int j = 0; j < msg.nFishCountEveryCircle; j++)
                    {
                        List<FishPoint> fishPointList = new List<FishPoint>();
                        fishPointList.Add(fishPoint0);

                        float degAngle = angle * j * Mathf.Deg2Rad;
                        float sinDegAngle = Mathf.Sin(degAngle);
                        float cosDegAngle = Mathf.Cos(degAngle);

                        Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle, beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle, beginDirect.z);
                        // Each fish gets a two-point path: from the centre to a point 10 units out
                        // along its direction.
                        Vector3 newPoint =  newDirect * 10 + centerPoint;

                        FishPoint fishPoint1 = new FishPoint();
                        fishPoint1.MovePoint = newPoint;
                        fishPoint1.MoveSpeed = (float)(msg.nSpead * 0.01);

                        fishPointList.Add(fishPoint1);
					
                        CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                        // IDs count up across rings. With start 1000 and 12 fish per ring, ring i
                        // = 2 and slot j = 5 give 1000 + 24 + 5 = 1029.
                        fishData.dwFishID = (uint)(msg.dwStartFishID + i * msg.nFishCountEveryCircle + j);
                        // The one fish matching dwRedFishID becomes a kind 30 red fish that looks
                        // like the ring's kind.
                        if (fishData.dwFishID == msg.dwRedFishID)
                        {
                            fishData.btFishKind = 30;
                            fishData.FishKindGroup1 = msg.btFishKind;
                            fishData.FishKindGroup2 = 0;
                        }
                        else
                        {
                            fishData.btFishKind = msg.btFishKind;
                            fishData.FishKindGroup1 = 0;
                            fishData.FishKindGroup2 = 0;
                        }
                        fishData.nInitCount = 2;

                        CreateFish(fishData, fishPointList, depth, true, true);                        
                    }

                    yield return new WaitForSeconds(waitTime);
                }
                
            }
        }

        /// <summary>
        /// Spawns nFishCount fish of one kind on the same path, spaced out behind one another.
        /// Paths with fewer than two points are rejected and logged.
        /// </summary>
        public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace, List<FishPoint> pointsList, int depth)
        {
            if (pointsList.Count < 2)
            {
                Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
                return;
            }
            // Unit vector from the second point back to the first, pointing away from the
            // direction the path runs.
            Vector3 direction = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;

            for (uint i = 0; i < specialTrace.nFishCount; i++)
            {
                CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                fishData.btFishKind = specialTrace.btFishKind;
                fishData.dwFishID = specialTrace.dwStartFishID + i;
                // nInitCount keeps the original point count even when an extra leading point is
                // inserted below.
                fishData.nInitCount = (short)pointsList.Count;

                List<FishPoint> tempFishPointList = new List<FishPoint>(pointsList);
                if (i != 0)
                {
                    FishPoint fishPoint0 = new FishPoint();
                    // Fish i starts i × nFishDistance further back. For example, with a distance
                    // of 80, fish 3 begins 240 units behind the path start and moves in line with
                    // the others.
                    fishPoint0.MovePoint = direction * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
                    fishPoint0.MoveSpeed = pointsList[0].MoveSpeed;

                    tempFishPointList.Insert(0, fishPoint0);
                }
                
                CreateFish(fishData, tempFishPointList, depth, true, true);
            }
        }

        /// <summary>
        /// Chooses a draw depth by fish kind. Kinds 1-16 and 30 get 48 or 49 (the int max is
        /// excluded), kinds 24-27 get 20, 25, 30 and 35, kind 31 gets 40, kind 23 gets 20, and
        /// everything else gets 47.
        /// </summary>
        public int GetFishDepthByFishKind(int fishKind)
        {
            int _depth = 47;
            if (fishKind <= 16 || fishKind == 30)
            {
                _depth = Random.Range(48, 50);
            }
            else
            {
                if (fishKind >= 24 && fishKind <= 27)//24（分热带鱼小） 25（分热带鱼大）(分体银龙) 26（银龙） 27（双尾龙）
                {
                    _depth = 20 + (fishKind - 24) * 5;
                }
                else if (fishKind == 31)
                {
                    _depth = 40;
                }
                else if (fishKind == 23)
                {
                    _depth = 20;
                }
                else
                {
                    _depth = 47;
                }
            }

            return _depth;
        }

        /// <summary>
        /// Formation depth is 60 minus the normal depth, which reverses the layering: kind 25 gives
        /// 35 and a small fish gives 11 or 12. Kind 23 is fixed at 10.
        /// </summary>
        public int GetYuZhenFishDepthByFishKind(int fishKind)
        {
            if (fishKind == 23)
            {
                return 10;
            }

            return 60 - GetFishDepthByFishKind(fishKind);
        }

        /// <summary>
        /// Instantiates a fish of the message's kind at the first path point under Parent_Fish,
        /// attaches its path and data, builds any child fish, sets its depth and optionally starts
        /// movement and registers it in FishList. It returns null, with nothing created, on an
        /// unknown kind, in settlement or before config.
        /// </summary>
        public GameObject CreateFish(CMD_S_FishTrace fishData, List<FishPoint> pointsList, int depth, bool isInitMove, bool isAddToFishList)
        {
            if (fishData.btFishKind < 0 || fishData.btFishKind > 31)
            {
                Debug.LogError("找不到鱼！");
                return null;
            }

            if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan)
            {
                return null;
            }

            if (!m_GameManager.HasReceiveConfigData)
            {
                return null;
            }

            GameObject fishObj;
            // Kind 30 has no prefab of its own; it uses the FishKindGroup1 prefab and is marked
            // red below.
            if (fishData.btFishKind != 30)
            {
                if (Assets_Fish[fishData.btFishKind] == null)
                {
                    Debug.LogError("找不到鱼！ btFishKind:" + fishData.btFishKind);
                    return null;
                }
                fishObj = Instantiate(Assets_Fish[fishData.btFishKind]) as GameObject;
            }
            else
            {
                if (Assets_Fish[fishData.FishKindGroup1] == null)
                {
                    Debug.LogError("找不到鱼！ FishKindGroup1:" + fishData.FishKindGroup1);
                    return null;
                }
                fishObj = Instantiate(Assets_Fish[fishData.FishKindGroup1]) as GameObject;
            }

            fishObj.transform.parent = Parent_Fish;
            fishObj.transform.localPosition = pointsList[0].MovePoint;
            fishObj.transform.localScale = Vector3.one;

            fishObj.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID;

            Fish_40000100 fishScript = fishObj.GetComponent<Fish_40000100>();
            fishScript.FishPointList = pointsList;


            fishScript.FishData = fishData;

            bool isGroupFish = false;              


            // Kinds 24 and 25 get one child of FishKindGroup1 in each Parent_GroupFish2s slot.
            if (fishData.btFishKind == 24 || fishData.btFishKind == 25)
            {                
                isGroupFish = true;              

                fishScript.GroupFish2s = new GameObject[fishScript.Parent_GroupFish2s.Length];

                for (int i = 0; i < fishScript.Parent_GroupFish2s.Length; i++)
                {
                    fishScript.GroupFish2s[i] = CreateGroupFish(fishData.FishKindGroup1, fishScript.Parent_GroupFish2s[i], false, depth);
                }
            }

            // Kinds 26 and 27 get a FishKindGroup1 child in Parent_GroupFish1, plus FishKindGroup2
            // children in every Parent_GroupFish2s slot.
            if (fishData.btFishKind == 26 || fishData.btFishKind == 27)
            {                
                isGroupFish = true;

                fishScript.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1, fishScript.Parent_GroupFish1, false, depth);

                fishScript.GroupFish2s = new GameObject[fishScript.Parent_GroupFish2s.Length];

                for (int i = 0; i < fishScript.Parent_GroupFish2s.Length; i++)
                {
                    fishScript.GroupFish2s[i] = CreateGroupFish(fishData.FishKindGroup2, fishScript.Parent_GroupFish2s[i], false, depth);
                }
            }
            else if (fishData.btFishKind == 30)
            {
                fishScript.SetRedFish();
                fishScript.GroupFishKind = fishData.FishKindGroup1;
            }

            // Kind 31 gets a single red child of FishKindGroup1.
            if (fishData.btFishKind == 31)
            {              
                isGroupFish = true;

                fishScript.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1, fishScript.Parent_GroupFish1, true, depth);
            }  

            // Main fish with children are drawn 3 below the given depth, while their children use
            // the depth itself and therefore draw above the main fish.
            if (!isGroupFish)
            {
                fishScript.SetFishDepth(depth);
            }
            else
            {
                fishScript.SetFishDepth(depth - 3);
            }            

            // Callers can create a fish without moving or registering it. Only registered fish
            // take part in hits, freezes and scene clearing.
            if (isInitMove)
            {               
                fishScript.InitMoveData();
            }

            if (isAddToFishList)
            {
                FishList.Add(fishScript);
            }

            return fishObj;
        }

        /// <summary>
        /// Builds a child fish for a group at the parent slot's origin. It rejects kind 30 and
        /// kinds over 31 because they have no prefab.
        /// </summary>
        private GameObject CreateGroupFish(byte groupKind, Transform parentTrans, bool isRed, int depth)
        {
            if (groupKind < 0 || groupKind > 31 || groupKind == 30)
            {
                Debug.LogError("创建组合鱼中的副鱼出错！");
                return null;
            }

            if (Assets_Fish[groupKind] == null)
            {
                Debug.LogError("找不到鱼！");
                return null;
            }

            GameObject fishObj = Instantiate(Assets_Fish[groupKind]) as GameObject;
            fishObj.transform.parent = parentTrans;
            fishObj.transform.localPosition = Vector3.zero;
            fishObj.transform.localEulerAngles = Vector3.zero;
            // Disabling the collider keeps physics collisions and raycasts on the main fish only.
            fishObj.collider.enabled = false;

            Fish_40000100 fishScript = fishObj.GetComponent<Fish_40000100>();
            fishScript.SetFishDepth(depth);
            fishScript.GroupFishKind = groupKind;
            fishScript.SetGroupFishScale();               

            if (isRed)
            {
                fishScript.SetRedFish();
            }

            // The component is left disabled so its Update does not run; the child simply moves
            // with its parent slot.
            fishScript.enabled = false;

            return fishObj;
        }

        #endregion

        #region 按钮事件处理

        void OnToggleQuanPing()
        {
        }

        void OnBtnChat()
        {
        }


         /// <summary>
         /// Shows whichever of the paired buttons undoes the current mode and sets the matching
         /// flag. SetIsJiaSu and SetIsLock follow the same pattern.
         /// </summary>
         void SetIsAutoShot(bool isSetAutoShot)
         {
             if (isSetAutoShot)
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

         void SetIsJiaSu(bool isSetJiaSu)
         {
             if (isSetJiaSu)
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

         void SetIsLock(bool isSetLock)
         {
             if(isSetLock)
             {
                 UIBtn_Lock.gameObject.SetActive(false);
                 UIBtn_CancelLock.gameObject.SetActive(true);

                 IsCanLockFish = true;
             }
             else
             {
                 UIBtn_Lock.gameObject.SetActive(true);
                 UIBtn_CancelLock.gameObject.SetActive(false);

                 IsCanLockFish = false;
             }
         }

        void OnBtnAutoShot()
        {
            SetIsAutoShot(true);
        }

        void OnBtnCancelAutoShot()
        {
            SetIsAutoShot(false);
        }

        /// <summary>
        /// Asks for confirmation and quits only when the box's callback runs.
        /// </summary>
        void OnBtnGameExit()
        {
            m_GameManager.ShowBoxMsg("确定要退出游戏吗？", delegate()
            {
                m_GameManager.GameBase_QuitGame();
            }, false);
        }

        void OnBtnJiaSu()
        {
            SetIsJiaSu(true);
        }

        void OnBtnCancelJiaSu()
        {
            SetIsJiaSu(false);
        }

       
        void OnBtnLock()
        {
            SetIsLock(true);
        }

        void OnBtnCancelLock()
        {            
            SetIsLock(false);
        }

        /// <summary>
        /// Replaces any open window with the shop, loaded under Parent_SecondUI, and switches auto
        /// fire off.
        /// </summary>
        void OnBtnGameShop()
        {
            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }

            StartCoroutine(CommonManager.LoadMainGameObject(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/Hall/Hall_Shop.u3d", parent: Parent_SecondUI));

            if (IsAutoShot)
            {
                OnBtnCancelAutoShot();
            }
        }

        /// <summary>
        /// Toggles the settlement window: if one exists it is closed, otherwise the current window
        /// is replaced by a new one.
        /// </summary>
        public void OnBtnJieSuan()
        {
            if (UI_Settlement != null)
            {
                UI_Settlement.OnBtnClose();
            }
            else
            {
                if (CurrentBoxObj != null)
                {
                    Destroy(CurrentBoxObj);
                }

                StartCoroutine(CreateJieSuan());
            }
        }

        /// <summary>
        /// Loads and shows the settlement window, turns auto fire off, and only then asks the
        /// server for settlement data, so the window exists when the reply arrives.
        /// </summary>
        IEnumerator CreateJieSuan()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/NGUI/Game_JS.u3d"));

            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;

            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;

            UI_Settlement = CurrentBoxObj.GetComponent<UISettlement>();

            if (IsAutoShot)
            {
                OnBtnCancelAutoShot();
            }

            assets.assetBundle.Unload(false);

            Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            m_GameManager.SendGameData(180, 268435459);
        }

        /// <summary>
        /// Same toggle pattern as settlement, for the settings window.
        /// </summary>
        void OnBtnGameSet()
        {
            if (UI_GameSet != null)
            {
                UI_GameSet.OnClosePress();
            }
            else
            {                
                if (CurrentBoxObj != null)
                {
                    Destroy(CurrentBoxObj);
                }

                StartCoroutine(CreateGameSet());
            }
        }

        IEnumerator CreateGameSet()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/NGUI/Game_Set.u3d"));

            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;

            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;

            UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();

            assets.assetBundle.Unload(false);

            if (IsAutoShot)
            {
                OnBtnCancelAutoShot();
            }
        }

        /// <summary>
        /// Same toggle pattern, for the help window.
        /// </summary>
        public void OnBtnBeiLV()
        {
            if (UI_Help != null)
            {
                UI_Help.OnBtnClosePress();
            }
            else
            {
                if (CurrentBoxObj != null)
                {
                    Destroy(CurrentBoxObj);
                }

                StartCoroutine(CreateGameHelp());
            }
        }

        IEnumerator CreateGameHelp()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, isIndependentRoom: true, assetBundleFilePath: "/Prefab/NGUI/Game_Help.u3d"));

            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;

            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;

            UI_Help = CurrentBoxObj.GetComponent<UIHelp>();

            assets.assetBundle.Unload(false);

            if (IsAutoShot)
            {
                OnBtnCancelAutoShot();
            }
        }

        /// <summary>
        /// Shows the panel and fills it from the game manager's config and user data, but only if
        /// it is hidden. A second press does not refresh it.
        /// </summary>
        void OnBtnPaoDianPress()
        {
            if(UI_PaoDian.gameObject.activeInHierarchy == false)
            {
                UI_PaoDian.gameObject.SetActive(true);

                UI_PaoDian.ShowInfo(m_GameManager.PaoDian_Config, m_GameManager.PaoDian_UserData);
            }

        }

        #endregion

        /// <summary>
        /// Shows the next scrolling message every 10 seconds. It takes the head of
        /// HallManager.MaqMsgList, converts its color markers to NGUI color tags and restarts the
        /// scroll tween; with an empty list it hides the bar. Each call schedules the next through
        /// Invoke.
        /// </summary>
        public void InvokeMaqMsg()
        {
            if(HallManager.MaqMsgList.Count > 0)
            {                
                MSG_MAQ_MSG goldMaqMsg = HallManager.MaqMsgList[0];

                // Entries with iGameID 0 are dropped and the next one is tried at once. Each of
                // those recursive calls also schedules its own Invoke.
                if(goldMaqMsg.iGameID == 0)
                {
                    HallManager.MaqMsgList.RemoveAt(0);
                    InvokeMaqMsg();
                    return;
                }

                try
                {
                    string str = CommonManager.ByteArrayToString(goldMaqMsg.szMsgContent);
                    int tempInt = 0;
                    string newStr = string.Empty;
                    while (true)
                    {
                        // Each "<|" marker spans five characters. The digit after "<|" picks
                        // MaqColors[digit], falling back to white, and wraps the text since the
                        // previous marker in that color and "[-]". The output is built only from
                        // segments that come before a marker.
                        int index = str.IndexOf("<|", tempInt);
                        if (index < 0)
                        {
                            break;
                        }

                        // int.Parse throws on a non-digit. The catch below logs the error and
                        // skips the display, but the entry is still removed.
                        int colorValue = int.Parse(str.Substring(index + 2, 1));
                        string colorString = string.Empty;
                        if (colorValue >= 0 && colorValue < HallManager.MaqColors.Length)
                        {
                            colorString = HallManager.MaqColors[colorValue];
                        }
                        else
                        {
                            colorString = "[ffffff]";
                        }
                        
                        string str2 = str.Substring(tempInt, index - tempInt);
                        newStr = newStr + colorString + str2 + "[-]";

                        tempInt = index + 5;
                    }

                    // A message with no markers builds nothing and is shown as it is.
                    if(string.IsNullOrEmpty(newStr))
                    {
                        newStr = str;
                    }

                    Obj_ZouMaDeng.SetActive(true);
                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().enabled = true;
                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().ResetToBeginning();                   
                    UILbl_ZouMaDeng.text = newStr;                   
                }
                catch(System.Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
                               
                HallManager.MaqMsgList.RemoveAt(0);

                
            }
            else
            {
                Obj_ZouMaDeng.SetActive(false);
            }

            // The next check runs 10 s later, whether or not a message was shown.
            Invoke("InvokeMaqMsg", 10.0f);

        }

        #region 显示窗口消息 点击回调
        /// <summary>
        /// 显示小窗口警告信息
        /// </summary>
        /// <param name="msg">信息</param>
        public IEnumerator ShowBoxMsg(string msg)
        {
            // Creates the message box on first use, then shows msg with a callback that does
            // nothing and switches auto fire off. A call made while the box is still being created
            // returns without showing its message.
            if (UI_ShowBox == null)
            {
                if (IsCreatingShowBox)
                {
                    yield break;
                }
                IsCreatingShowBox = true;
                yield return StartCoroutine(CreateShowBox());
                IsCreatingShowBox = false;
                
            }

            UI_ShowBox.ShowBoxMsg(msg, delegate()
            {
                return;
            }, false,false,false);

            if (IsAutoShot)
            {
                OnBtnCancelAutoShot();
            }
        }

        IEnumerator CreateShowBox()
        {
            // Loads the box bundle with room ID 0 rather than the current room. The box also
            // becomes CurrentBoxObj, so opening another window destroys it.
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, isIndependentRoom: true, assetBundleFilePath: "/Prefab/NGUI/ShowMsgBox.u3d"));
            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;

            assets.assetBundle.Unload(false);

            UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
        }
        #endregion
    }
}
