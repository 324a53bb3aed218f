/*
 * Runs the client side of a six-seat fish-shooting table in Unity. It builds the player panels and
 * loads fish prefabs, particles, sounds and popup panels from asset bundles. Each frame it turns
 * mouse and keyboard input into gun rotation, shots, cannon-level changes and fish locks, which go
 * to the server through the game manager. Server results come back through HandleHitFish, which
 * finds the hit fish, plays its death, spawns coins and reward effects and updates the seat's
 * money. FishList is the shared registry of live fish: CreateFish adds to it, DestroyFish removes
 * from it, and the game manager's queued fish data is pruned alongside. InitAsset calls
 * GameBase_StartListenData only after Assets_Fish and the particle table are filled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using Game_Fish;

namespace Game_40000108
{
    /// <summary>
    /// Scene component that other code reaches through the static Instance; game rules and config
    /// come from GameManager_40000108.Instance through m_GameManager, while this class holds the
    /// visual objects and the input state.
    /// </summary>
    public class GameUIManager_40000108 : MonoBehaviour
    {
        #region public memver
        /// <summary>
        /// Awake instantiates the down prefab three times for seats 0 to 2; the up prefab is used
        /// for seats 3 to 5 and is also rotated 180 degrees.
        /// </summary>
        public GameObject Pre_PlayerGroup_Up;
        public GameObject Pre_PlayerGroup_Down;
        public GameObject Pre_MoneyAniDown;
        public GameObject Pre_MoneyAniUp;
        public GameObject Obj_YuZhenNote;
        /// <summary>
        /// Shown once the player has not fired for the configured idle time, and hidden again as
        /// soon as any shot action happens.
        /// </summary>
        public GameObject Obj_ExitNote;
        public GameObject Obj_SceneWave;
        /// <summary>
        /// Turned on by InvokeMaqMsg while a message is shown and off when the message queue is
        /// empty.
        /// </summary>
        public GameObject Obj_ZouMaDeng;

        /// <summary>
        /// Shows the whole seconds left before the idle countdown quits the game.
        /// </summary>
        public UILabel UILbl_ExitTime;
        public UILabel UILbl_ZouMaDeng;
        /// <summary>
        /// Buttons come in pairs: SetIsAutoShot shows UIBtn_AutoShot while auto-shot is on, and
        /// clicking it calls OnBtnCancelAutoShot, so the visible button reflects the current state
        /// and a click switches to the other one.
        /// </summary>
        public UIButton UIBtn_AutoShot;
        public UIButton UIBtn_CancelAutoShot;
        /// <summary>
        /// The lock pair works the same way: UIBtn_LoackFish is visible while locking is allowed,
        /// and its click turns locking off through OnBtnCanSelLockFish.
        /// </summary>
        public UIButton UIBtn_LoackFish;//锁定关闭
        public UIButton UIBtn_CancelLockFish;//锁定打开
        /// <summary>
        /// Speed pair: UIBtn_Speed is visible while isSpeed is true, and its click calls
        /// OnBtnCancelSpeed.
        /// </summary>
        public UIButton UIBtn_Speed;
        public UIButton UIBtn_CancelSpeed;//加速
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
        /// <summary>
        /// Pool of sources for dead-fish sounds; GetFishAudioPathByFishKind plays on the first
        /// source that is not playing and drops the sound when every source is busy.
        /// </summary>
        public AudioSource[] Audio_DeadFishs;

        [NonSerialized]
        public Texture Texture_AimBlue;
        [NonSerialized]
        public Texture Texture_AimGreen;

        /// <summary>
        /// Awake replaces this array with six new panels whose index equals their Direction;
        /// HandleHitFish indexes it with the seat direction and returns early for anything outside
        /// 0 to 5.
        /// </summary>
        public UIPlayerGroup_40000108[] PlayerGroups;//玩家进度条 0-2下面 3-5上面

        public Transform Parent_GameUI;
        public Transform Parent_FirstUI;
        public Transform Parent_SecondUI;
        public Transform Parent_Fish;
        public Transform Trans_WaterWave;
        /// <summary>
        /// Scene-change wipe: ChangeSence puts the new image on backgroundWidget and sets value to
        /// 1, Update lowers the value, and InvokeChangeSceneEnd copies that texture to
        /// foregroundWidget so the wipe ends on the new image.
        /// </summary>
        public UISlider BackgroundSlider;
        public UILabel UILbl_RoomName;
        #endregion

        #region private memver
        /// <summary>
        /// Registry of live fish: CreateFish adds a fish when asked to and DestroyFish removes it,
        /// so loops that may destroy fish iterate over a copy. Entries whose GameObject has been
        /// destroyed compare equal to null in Unity, which is why several loops skip null entries.
        /// </summary>
        public List<Fish_40000108> FishList = new List<Fish_40000108>();
        /// <summary>
        /// Prefabs indexed by fish kind. InitAsset fills slots 1 to 25 and 27; CreateFish's try
        /// block logs and returns null when a slot is empty or a kind is 32 or more.
        /// </summary>
        private UnityEngine.Object[] Assets_Fish = new UnityEngine.Object[32];
        /// <summary>
        /// Seconds left in the scene-change wipe; ChangeSence sets it to 4 and Update counts it
        /// down, starting the end sequence on the frame it reaches zero or below.
        /// </summary>
        private float ChangeSceneTime = 0f;
        /// <summary>
        /// Cooldown before the next shot: IsPlayShotGun sets it to 0.095 or 0.170 seconds and
        /// Update counts it down.
        /// </summary>
        private float ShotGunIntervalTime = 0f;

        //FishStopTime 和 FishStopID ,用于控制钻地炸开半屏鱼。
        [HideInInspector]
        public float FishStopTime = 0f;
        /// <summary>
        /// InvokeChangeSceneEnd resets both FishStopID and FishStopTime to zero; Update counts
        /// FishStopTime down only while it is positive.
        /// </summary>
        [HideInInspector]
        public uint FishStopID = 0;

        private Dictionary<string, UnityEngine.Object> Dic_Assets_FishDead = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// InitAsset fills this with exactly the six particle names listed there; indexing it with
        /// any other name throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> Dic_Assets_Particle = new Dictionary<string, UnityEngine.Object>();

        //玩家自己的捕鱼进度条
        [HideInInspector]
        public UIPlayerGroup_40000108 MyPlayerGroup;
        [HideInInspector]
        public bool IsLock = true;  //玩家是否点击锁定按钮进入锁定状态
        public float TurnGunRate = 3;

        /// <summary>
        /// Unit vector in the xy plane from the player's gun centre to the last mouse point, set by
        /// RotationGun.
        /// </summary>
        private Vector3 MouseDiretion;
        /// <summary>
        /// RotationGun raycasts from this camera at the mouse, so pointing at a collider tagged
        /// paozuo leaves the gun where it is.
        /// </summary>
        public Camera UICamera;
        public Camera FishCamera;

        public bool IsAutoShot = false;  //玩家点击自动射击按钮进入自动射击状态
        /// <summary>
        /// Recomputed every frame in Update from Space (only while chat is closed), IsPressMouse
        /// and IsAutoShot; a true value also resets the idle timer.
        /// </summary>
        public bool IsShotAction = false;  //玩家按下鼠标进入射击状态

        //震动特效
        public CameraShake ShakeControl;

        //玩家点击结算按钮的 UI
        [HideInInspector]
        public UISettlement UI_Settlement;
        [HideInInspector]
        public UIChat UI_Chat;
        [HideInInspector]
        public UIGameSet UI_GameSet;
        [HideInInspector]
        public UIHelp_40000108 UI_Help;
        public UIHelp_40000108 UI_Beilv;

        //标记当前弹出的UI 节点
        private GameObject CurrentBoxObj;
        /*玩家点击鱼阵图标后是否弹出鱼阵图片的，不让玩家射击，等鱼阵图片显示结束后，才可以射击*/
        [HideInInspector]
        public bool IsYuZhenNote = false;
        //玩家是否已经按下鼠标，使用这个标记玩家是否按下鼠标
        [HideInInspector]
        public bool IsPressMouse = false;
        /// <summary>
        /// Seconds since the last frame with IsShotAction set; compared against
        /// ConfigData.iClientNotOperateTipTimes.
        /// </summary>
        private float ShotTimeOut = 0f;
        /// <summary>
        /// Seconds spent in the exit countdown; zero means no countdown is running.
        /// </summary>
        private float ExitTimeOut = 0f;

        private GameObject Obj_DingEffect;

        //按下键盘上的s和w时，被点击到的最大的相应鱼种的ID
        private uint BigFishID;
        /// <summary>
        /// RedFishID does for kind 21 fish what BigFishID does for kinds 14 to 20: it remembers the
        /// ID last locked by S or Down, so the next press moves on to another fish.
        /// </summary>
        private uint RedFishID;
        /// <summary>
        /// CreateCircleFish looks up and removes entries here; InvokeChangeSceneEnd clears it.
        /// </summary>
        private List<Fish_40000108> DeadRedFishList = new List<Fish_40000108>();

        //计算射击角度的函数需要的数据
        private Vector3 OldMouseVect;
        /// <summary>
        /// Compared with OldMouseVect so RotationGun recomputes the mouse angle only on frames
        /// where the pointer moved.
        /// </summary>
        private Vector3 NewMouseVect;

        private bool IsJiaSuShot=false;//是否加速

        //金币特效
        public AudioClip AudioClip_HitCoin;
        public AudioClip AudioClip_Shot;
        public AudioClip AudioClip_Shot2;
        /// <summary>
        /// Loaded from the BigEffect bundle by InitAsset and played by ShowMoneyRewardEffect.
        /// </summary>
        private AudioClip AudioClip_BigEffect;
        public bool IsCanLockFish = true;//锁定开关
        /// <summary>
        /// Played by PlayerChangGunCodeAudio each time ChangGunCode changes the cannon level.
        /// </summary>
        public AudioClip SwitchSilo;
        #endregion

        /// <summary>
        /// 获取唯一的FishLayer
        /// </summary>
        private int FishLayer = 1;
        /// <summary>
        /// Each read has a side effect: it adds 2 to FishLayer and returns the result, so from the
        /// start value 1 reads give 3, 5, 7 and so on. After the read that returns 2001, the next
        /// read resets FishLayer to 30 and renumbers every fish in FishList by reading the property
        /// again, so the first fish gets 32 and the next 34. The caller then gets the last value
        /// handed out, or 30 if nothing was renumbered.
        /// </summary>
        public int GetFishLayer
        {
            get
            {
                if (FishLayer >= 2000)
                {
                    FishLayer = 30;
                    foreach (Fish_40000108 item in FishList)
                    {

                        if (item != null)
                        {
                            if (item.GroupFish1 != null )
                            {
                                // Inside the reset the counter is below 2000 again, so this nested
                                // read just adds 2; the group piece takes that value and its
                                // leader goes 3 below it, the same layout CreateFish uses.
                                int fishlayer = GetFishLayer;
                                item.GroupFish1.GetComponent<Fish_40000108>().SetFishDepth(fishlayer);
                                item.SetFishDepth(fishlayer - 3);
                            }
                            else
                            {
                                item.SetFishDepth(GetFishLayer);
                            }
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

        /// <summary>
        /// Message box created once by CreateShowBox and reused by ShowBoxMsg afterwards.
        /// </summary>
        private UIShowBox UI_ShowBox;
        /// <summary>
        /// True while CreateShowBox is loading, so a ShowBoxMsg call during that time neither
        /// starts another load nor shows its text.
        /// </summary>
        private bool IsCreatingShowBox = false;

        private Dictionary<int, Texture> BgTexture = new Dictionary<int,Texture>();

        /// <summary>
        /// 屏幕大小对显示内容的一个缩放比例
        /// 基础分辨率为1440*900
        /// </summary>
        public bool isSpeed;
        /// <summary>
        /// Awake sets this to (screen aspect divided by 1440/900, 1, 0); normalising the ratio
        /// vector first leaves x/y unchanged. Worked example at 1920x1080: the ratios 1.333 and 1.2
        /// give x = 1.333 / 1.2 = 1.111.
        /// </summary>
        public Vector3 Speed;
        /// <summary>
        /// WuKon_Num goes back to 0 each time this class clears FishList wholesale.
        /// </summary>
        [HideInInspector]
        public int WuKon_Num;

        /// <summary>
        /// Non-null while a dead-fish sound bundle is downloading; GetFishAudioPathByFishKind polls
        /// it, so these downloads run one after another.
        /// </summary>
        WWW AudioAssets = null;
        /// <summary>
        /// Non-null while DownLoadBackgroundIMG is downloading; a call made during that time
        /// returns without loading anything.
        /// </summary>
        WWW BGAssets = null;
        /// <summary>
        /// Builds the six player panels from the two inspector prefabs; this needs neither asset
        /// bundles nor server data.
        /// </summary>
        private void Awake()
        {
            Speed = new Vector3((float)Screen.width / 1440, (float)Screen.height / 900, 0.0f).normalized;
            Speed = new Vector3(Speed.x / Speed.y, 1f, 0.0f);
            
            // Any array assigned in the inspector is replaced, so after Awake PlayerGroups holds
            // exactly these six panels.
            PlayerGroups = new UIPlayerGroup_40000108[6];
            for (int i = 0; i < 3; i++)
            {
                // Lower seats 0, 1 and 2 sit at x = -380, -30 and 320 inside Parent_GameUI.
                float x = 0f;
                if (i == 0)
                {
                    x = -380;
                }
                else if (i == 1)
                {
                    x = -30;
                }
                else if (i == 2)
                {
                    x = 320;
                }
                GameObject newObj = Instantiate(Pre_PlayerGroup_Down) as GameObject;
                // The parent is set before the local position, scale and angles, so those values
                // are relative to Parent_GameUI.
                newObj.transform.parent = Parent_GameUI;
                newObj.transform.localPosition = new Vector3(x, 0, 0);
                newObj.transform.localScale = Vector3.one ;
                newObj.transform.localEulerAngles = Vector3.zero;
                newObj.name = "Player_" + i;
                PlayerGroups[i] = newObj.GetComponent<UIPlayerGroup_40000108>();
                PlayerGroups[i].Init();
                // Direction is the seat index; HandleHitFish indexes panels by it, and its up flag
                // for AddMoneyAnimation is direction > 2.
                PlayerGroups[i].Direction = i;
            }
            for (int i = 0; i < 3; i++)
            {
                float x = 0;
                if (i == 0)
                {
                    // Upper seats 3, 4 and 5 use the same x values in reverse order, so seat 3 is
                    // at 320 and seat 5 at -380.
                    x = 320;
                }
                else if (i == 1)
                {
                    x = -30;
                }
                else if (i == 2)
                {
                    x = -380;
                }
                GameObject newObj = Instantiate(Pre_PlayerGroup_Up) as GameObject;
                newObj.transform.parent = Parent_GameUI;
                newObj.transform.localPosition = new Vector3(x, 0, 0);
                newObj.transform.localScale = Vector3.one ;
                // The 180-degree turn about z puts the upper panels upside down, facing the lower
                // row.
                newObj.transform.localEulerAngles = new Vector3(0,0,180);
                newObj.name = "Player_" + (i + 3);
                PlayerGroups[i + 3] = newObj.GetComponent<UIPlayerGroup_40000108>();
                PlayerGroups[i + 3].Init();
                PlayerGroups[i + 3].Direction = i + 3;
            }
        }

        int OldBGAudioIndex = -1;//上次的背景音乐的索引，不能与下次的索引一样，一样的话就重新换一个背景音乐。
        /// <summary>
        /// Draws an index from 0 to 2 up to five times and keeps the first draw that differs from
        /// the last track; if all five draws repeat the old index, the same track plays again. It
        /// then downloads BG&lt;index&gt;.u3d, plays its main clip at the saved music volume and
        /// unloads the bundle, which leaves the loaded clip usable because Unload gets false.
        /// </summary>
        public IEnumerator PlayBackgroundMusic()
        {
            float bgvolume =  GameSet.BGMusicVolume;

            //随机背景音乐(索引为0，1，2)
            for (int i = 0; i < 5; i++)
            {
                int index = UnityEngine.Random.Range(0, 3);
                if (index != OldBGAudioIndex)
                {
                    OldBGAudioIndex = index;
                    break;
                }
            }

            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/BackGround/" + "BG" + OldBGAudioIndex + ".u3d"));
            // Yielding the WWW resumes the coroutine once the download has finished.
            yield return assets;
            AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;
            this.Audio_GameBG.clip = audioClip;
            this.Audio_GameBG.volume = bgvolume;
            this.Audio_GameBG.Play();
            assets.assetBundle.Unload(false);
        }

        /// <summary>
        /// Fills Assets_Fish from three prefab bundles, then loads the BigEffect clip and the
        /// particle prefabs. Each bundle is unloaded with false before the next one opens, so the
        /// objects already loaded stay valid. The last step starts the game manager's data
        /// listening.
        /// </summary>
        IEnumerator InitAsset()
        {
            UnityEngine.Debug.Log("开始初始化鱼 111111");

            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishA.u3d"));
            yield return assets;

            for (int i = 1; i <= 16; i++)
            {
                // Names are zero-padded to two digits, so i = 5 loads Fish_05 and i = 16 loads
                // Fish_16.
                Assets_Fish[i] = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
                // Yielding an ordinary object resumes on a later frame, so the sixteen loads are
                // spread over frames.
                yield return Assets_Fish[i];

            }

            // Kinds 24 and 25 come from the same FishA bundle and are loaded without a frame wait.
            Assets_Fish[24] = assets.assetBundle.Load("Fish_24");
            Assets_Fish[25] = assets.assetBundle.Load("Fish_25");
            assets.assetBundle.Unload(false);

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishB.u3d"));
            yield return assets;



            // FishB supplies kinds 17, 21, 22, 23 and 27.
            Assets_Fish[17] = assets.assetBundle.Load("Fish_17");
            yield return Assets_Fish[17];

            Assets_Fish[21] = assets.assetBundle.Load("Fish_21");
            yield return Assets_Fish[21];

            Assets_Fish[22] = assets.assetBundle.Load("Fish_22");
            yield return Assets_Fish[22];

            Assets_Fish[23] = assets.assetBundle.Load("Fish_23");
            yield return Assets_Fish[23];

            Assets_Fish[27] = assets.assetBundle.Load("Fish_27");
            yield return Assets_Fish[27];

            assets.assetBundle.Unload(false);

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishC.u3d"));
            yield return assets;

            // FishC supplies kinds 18, 19 and 20.
            Assets_Fish[18] = assets.assetBundle.Load("Fish_18");
            yield return Assets_Fish[18];

            Assets_Fish[19] = assets.assetBundle.Load("Fish_19");
            yield return Assets_Fish[19];

            Assets_Fish[20] = assets.assetBundle.Load("Fish_20");
            yield return Assets_Fish[20];

            assets.assetBundle.Unload(false);

            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Game/BigEffect.u3d"));
            yield return assets;
            AudioClip_BigEffect = assets.assetBundle.mainAsset as AudioClip;
            assets.assetBundle.Unload(false);

            //钻地闪电爆炸的特效
            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/Particles.u3d"));
            yield return assets;
            List<string> particleNameList = new List<string>();
            particleNameList.Add("Particle_Boom");
            particleNameList.Add("Particle_Gem");
            particleNameList.Add("Particle_Hainabaichuan");
            particleNameList.Add("Particle_Sword");
            particleNameList.Add("Particle_Sword_old");
            particleNameList.Add("Particle_Tooth");
            for (int i = 0; i < particleNameList.Count; i++)
            {
                UnityEngine.Object obj_Particle = null;
                obj_Particle = assets.assetBundle.Load(particleNameList[i], typeof(GameObject));
                yield return obj_Particle;
                // Dictionary.Add throws if a key already exists, so this loop finishes only if the
                // name list has no duplicates and the dictionary starts empty.
                Dic_Assets_Particle.Add(particleNameList[i], obj_Particle);
            }
            assets.assetBundle.Unload(false);
            Debug.Log("初始化资源完成!!!!");
            // Called only after the last bundle is unloaded, so data handling that creates fish or
            // particles finds Assets_Fish and Dic_Assets_Particle filled.
            GameManager_40000108.Instance.GameBase_StartListenData();
        }

        /// <summary>
        /// Runs once after Awake. It turns lock mode on, wires the buttons, sets the physics layers
        /// and hides the notes, then starts the music and asset coroutines and sets up the pools.
        /// </summary>
        private void Start()
        {
            // Turns fish locking on and shows the matching button; this path of OnBtnLockFish does
            // not read MyPlayerGroup.
            OnBtnLockFish_ok();
            InitEvent();
            // Fish stop colliding with other fish, and bullets with other bullets.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"), LayerMask.NameToLayer("Fish"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));
            Obj_ZouMaDeng.SetActive(false);
            // The wipe thumb stays hidden until ChangeSence shows it.
            BackgroundSlider.thumb.gameObject.SetActive(false);
            Obj_YuZhenNote.SetActive(false);
            Obj_ExitNote.SetActive(false);

            // Both coroutines run side by side; the music does not wait for the fish assets.
            StartCoroutine(PlayBackgroundMusic());
            StartCoroutine(InitAsset());

            // The pool manager's own assets and its bullet, net, coin and coin-number pools are
            // set up right after the asset coroutine starts, without waiting for it to finish.
            GamePoolManager_40000108.Instance.InitAsset();
            GamePoolManager_40000108.Instance.InitBulletPool();
            GamePoolManager_40000108.Instance.InitNetPool();
            GamePoolManager_40000108.Instance.InitMoneyGoldPool();
            GamePoolManager_40000108.Instance.InitMoneyNumPool();

            if (GameSet.IsOpenHelpOnStart)
            {
                OnBtnHelp();
            }

            // Quality level 0 turns the scene wave object off.
            if (GameSet.QualityLevel == 0)
            {
                Obj_SceneWave.SetActive(false);
            }
        }

        /// <summary>
        /// Each button calls the opposite of the action in its name, which matches how
        /// SetIsAutoShot, OnBtnLockFish and the speed handlers show one button of each pair;
        /// EventDelegate.Set replaces any handler set earlier.
        /// </summary>
        private void InitEvent()
        {
            EventDelegate.Set(UIBtn_AutoShot.onClick, OnBtnCancelAutoShot);
            EventDelegate.Set(UIBtn_CancelAutoShot.onClick, OnBtnAutoShot);
            EventDelegate.Set(UIBtn_JieSuan.onClick, OnBtnJieSuan);
            EventDelegate.Set(UIBtn_GameSet.onClick, OnBtnGameSet);
            EventDelegate.Set(UIBtn_Help.onClick, OnBtnHelp);

            EventDelegate.Set(UIBtn_LoackFish.onClick, OnBtnCanSelLockFish);
            EventDelegate.Set(UIBtn_CancelLockFish.onClick, OnBtnLockFish_ok);

            EventDelegate.Set(UIBtn_Speed.onClick, OnBtnCancelSpeed);
            EventDelegate.Set(UIBtn_CancelSpeed.onClick, OnBtnSpeed);
            EventDelegate.Set(UIBtn_beilv.onClick, OnBtnBeilv);
        }

        /// <summary>
        /// Each frame, the scene-change and timer countdowns run first. Once MyPlayerGroup exists
        /// and the config has arrived, Update then handles the keyboard lock shortcuts, the shot
        /// state, the idle countdown, gun rotation, firing and the cannon-level keys.
        /// </summary>
        private void Update()
        {
            if (ChangeSceneTime > 0)
            {
                ChangeSceneTime -= Time.deltaTime;
                // The slider loses 0.25 per second, so the 4 seconds set by ChangeSence move it
                // from 1 to 0.
                BackgroundSlider.value -= 0.25f * Time.deltaTime;
                if (ChangeSceneTime <= 0)
                {
                    // When the countdown ends, the thumb tween restarts from its beginning and
                    // InvokeChangeSceneEnd runs one second later.
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();
                    Invoke("InvokeChangeSceneEnd", 1f);
                }
            }
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }

            
            // Releasing either mouse button clears IsPressMouse, which drops mouse-driven firing
            // from the next IsShotAction check.
            if (UnityEngine.Input.GetMouseButtonUp(0) || UnityEngine.Input.GetMouseButtonUp(1))
            {
                IsPressMouse = false;
            }

            if (m_GameManager.PaoDianLeftTime > 0)
            {
                m_GameManager.PaoDianLeftTime -= Time.deltaTime;
            }
            if (ShotGunIntervalTime > 0)
            {
                ShotGunIntervalTime -= Time.deltaTime;
            }
            // Input is ignored until the player's own panel is known and the server config has
            // arrived, because the code below reads ConfigData and MyPlayerGroup.
            if (MyPlayerGroup != null && m_GameManager.HasReceiveConfigData)
            {
                // Escape drops any lock and then calls OnBtnJieSuan, which closes the settlement
                // panel if it is open and otherwise opens it.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (MyPlayerGroup.FollowTargetFish != null)
                    {
                        Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                    }
                    OnBtnJieSuan();
                }
                if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && UI_Chat == null)//加这个判断是为了输入框只有输入字符的时候才会get不到值，不这样，开始说话时字符的W也算是lockfish的快捷方式。
                {
                    // W or Up locks a fish of kind 14 to 20. It takes the first such fish in
                    // FishList order whose ID is greater than BigFishID, and wraps to the first
                    // candidate when there is none. Worked example: candidates with IDs 5, 9 and
                    // 12 in list order and BigFishID 9 lock 12; the next press finds nothing above
                    // 12 and wraps to 5.
                    if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        List<Fish_40000108> list = new List<Fish_40000108>();
                        for (int i = 0; i < FishList.Count; i++)
                        {
                            if (FishList[i].FishData.btFishKind >= 14 && FishList[i].FishData.btFishKind <= 20)
                            {
                                list.Add(FishList[i]);
                            }
                        }
                        bool isNew = false;
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].FishData.dwFishID > BigFishID)
                            {
                                isNew = true;
                                BigFishID = list[i].FishData.dwFishID;
                                Send_LockFish(true, list[i].FishData.dwFishID, list[i]);
                                break;
                            }
                        }
                        if (!isNew && list.Count > 0)
                        {
                            BigFishID = list[0].FishData.dwFishID;
                            Send_LockFish(true, list[0].FishData.dwFishID, list[0]);
                        }
                    }
                    else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        List<Fish_40000108> list = new List<Fish_40000108>();
                        for (int i = 0; i < FishList.Count; i++)
                        {
                            if (FishList[i].FishData.btFishKind == 21)
                            {
                                list.Add(FishList[i]);
                            }
                        }
                        bool isNew = false;
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].FishData.dwFishID > RedFishID)
                            {
                                isNew = true;
                                RedFishID = list[i].FishData.dwFishID;
                                Send_LockFish(true, list[i].FishData.dwFishID, list[i]);
                                break;
                            }
                        }
                        if (!isNew && list.Count > 0)
                        {
                            RedFishID = list[0].FishData.dwFishID;
                            Send_LockFish(true, list[0].FishData.dwFishID, list[0]);
                        }
                    }
                }
                if (UI_Chat == null)
                {
                    // Releasing any of the four lock keys drops the current lock, so a keyboard
                    // lock normally ends when the key is let go.
                    if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
                    {
                        if (MyPlayerGroup.FollowTargetFish != null)
                        {
                            Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                        }
                    }
                }

                // Space counts only while chat is closed, so typing a space does not fire.
                IsShotAction = (UI_Chat == null && Input.GetKey(KeyCode.Space)) || IsPressMouse || IsAutoShot;
                    

                #region 当玩家超过一定时间（到服务器去取时间60）不进行射击的时候，弹出退出提示信息，每秒一个弹出框，直到30秒后玩家退出游戏。

                // Worked example of the idle countdown: with iClientNotOperateTipTimes 60 and
                // iClientExitTimes 30, the exit note appears after 60 idle seconds. The label then
                // counts 30 down to 1, and the game quits once 30 more seconds have passed. Any
                // shot action in between hides the note and resets both timers.
                ShotTimeOut += Time.deltaTime;
                if (IsShotAction)
                {
                    ShotTimeOut = 0;
                    if (ExitTimeOut > 0)
                    {//把遮罩弹出框关闭
                        Obj_ExitNote.SetActive(false);
                    }
                    ExitTimeOut = 0;
                }

                if (ShotTimeOut >= m_GameManager.ConfigData.iClientNotOperateTipTimes)
                {
                    // ExitTimeOut is zero only on the first frame of a countdown, so the note is
                    // switched on once per countdown.
                    if (ExitTimeOut <= 0)
                    {
                        ExitTimeOut = 0;
                        Obj_ExitNote.SetActive(true);
                    }
                    ExitTimeOut += Time.deltaTime;
                    int exitTime = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut;
                    if (exitTime <= 0)
                    {
                        // Returning ends this frame's Update right after quitting.
                        m_GameManager.GameBase_QuitGame();
                        return;
                    }
                    UILbl_ExitTime.text = exitTime.ToString();
                }

                #endregion

                #region 控制旋转炮筒

                // Rotation runs every frame, whether or not the player is shooting.
                RotationGun();

                #endregion

                #region 射击方法

                // IsPlayShotGun makes its own state, money and cooldown checks, so holding fire
                // just retries each frame.
                if (IsShotAction)
                {
                    IsPlayShotGun();
                }
                #endregion

                #region 炮筒的升降级
                if (UI_Chat == null)
                {
                    // Scroll down, comma, minus or Page Down lowers the level; scroll up, period,
                    // equals or Page Up raises it. ChangGunCode wraps both directions around.
                    if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma) || Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.PageDown))//下降
                    {
                        ChangGunCode(true);
                    }
                    else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period) || Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.PageUp))//上升
                    {
                        ChangGunCode(false);
                    }
                }

                // Home jumps to the top level and End to level 0; unlike the keys above, these
                // still work while chat is open and play no switch sound.
                if (Input.GetKeyDown(KeyCode.Home))
                {
                    m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
                    MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
                }
                else if (Input.GetKeyDown(KeyCode.End))
                {
                    m_GameManager.MyGunLevel = 0;
                    MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
                }

                #endregion
            }
        }

        /// <summary>
        /// Aims the player's gun. If a ray from UICamera hits a collider tagged paozuo within 100
        /// units, the method stops, and while a target fish is followed it leaves the gun alone.
        /// Otherwise the arrow keys turn the gun at 40 degrees per second; on other frames it
        /// points at the mouse, if the pointer is on screen and has moved.
        /// </summary>
        public void RotationGun()
        {
            Ray ray = UICamera.camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.tag == "paozuo")
                {

                    return;
                }

            }
            if (MyPlayerGroup.FollowTargetFish == null)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    float angle = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
                    angle += Time.deltaTime * 40;
                    // A turn is applied only if the new angle stays within -5 to 90 or 270 to 365
                    // degrees. localEulerAngles reads back in 0 to 360, so the gun stops near 90
                    // on one side and near 270 on the other; from 89.8 with a 0.02 s frame, the
                    // new value 90.6 is rejected.
                    if ((angle >= -5 && angle <= 90) || (angle >= 270 && angle <= 365))
                    {
                        MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle);
                    }
                }
                else if (Input.GetKey(KeyCode.RightArrow))
                {
                    float angle = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
                    angle -= Time.deltaTime * 40;
                    if ((angle >= -5 && angle <= 90) || (angle >= 270 && angle <= 365))
                    {
                        MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle);
                    }
                }
                else
                {
                    NewMouseVect = UnityEngine.Input.mousePosition;
                    if (NewMouseVect.x >= 0 && NewMouseVect.x <= Screen.width && NewMouseVect.y >= 0 && NewMouseVect.y <= Screen.height && !NewMouseVect.Equals(OldMouseVect))
                    {
                        OldMouseVect = NewMouseVect;
                        Vector3 clickPoint = m_GameManager.ScreenPointToRealPoint2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 0);
                        // The centre point gets the mouse point's z, so the direction lies in the
                        // xy plane and Vector3.Angle measures only the on-screen angle.
                        MouseDiretion = (clickPoint - new Vector3(MyPlayerGroup.LocalTransCenterPos.x, MyPlayerGroup.LocalTransCenterPos.y, clickPoint.z)).normalized;
                        // Vector3.Angle is unsigned (0 to 180), so subtracting 90 maps pointing
                        // right to -90, straight up to 0 and left to 90; a point below the centre
                        // gives the same angle as its mirror image above it.
                        float angle = Vector3.Angle(MouseDiretion, Vector3.right);
                        MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
                    }
                }
            }
        }
        /// <param name="UpOrDown">等于true的时候代表下降 等于false的时候代表上升</param>
        public void ChangGunCode(bool UpOrDown)
        {
          
            // Plays the switch sound first, then moves MyGunLevel one step with wrap-around: with
            // nCannonLevelValSize 10, lowering from 0 gives 9 and raising from 9 gives 0. The
            // panel then gets the new level's cannon value and whether that level's show number
            // equals 2.
            PlayerChangGunCodeAudio();
            if (UpOrDown)//下降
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
            else//上升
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
        }

        /// <summary>
        /// The volume is read from GameSet.GameMusicVolume on each call, so a settings change
        /// applies to the next switch sound.
        /// </summary>
        private void PlayerChangGunCodeAudio()
        {
            Audio_Gun.volume = GameSet.GameMusicVolume;
            this.Audio_Gun.PlayOneShot(SwitchSilo);
        }

        /// <summary>
        /// Fires one shot when the state is not GameState_Jiesuan, no IsYuZhenNote image is up and
        /// the cooldown has run out. The shot also needs money of at least the current cannon value
        /// and fewer of the player's bullets on screen than nBulletCountInSereen; otherwise nothing
        /// happens. When IsEnoughMoneyOnStart is false, the low-money message appears instead.
        /// </summary>
        public void IsPlayShotGun()
        {
            if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && !IsYuZhenNote && ShotGunIntervalTime <= 0)
            {
                if (m_GameManager.IsEnoughMoneyOnStart)
                {
                    if (m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel] && MyPlayerGroup.DicBullets.Count < m_GameManager.ConfigData.nBulletCountInSereen)
                    {
                        // Bullet IDs cycle: 60000 becomes 60001, and on the next shot 60001 >
                        // 60000 resets the counter to 0 before the increment sends 1, so IDs run
                        // from 1 to 60001.
                        if (GameManager_40000108.Instance.BulletIDControl > 60000)
                        {
                            GameManager_40000108.Instance.BulletIDControl = 0;
                        }
                        GameManager_40000108.Instance.BulletIDControl++;

                        if (MyPlayerGroup.PowerFlag == 1)
                        {
                            Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                            this.Audio_ShotAudio.PlayOneShot(AudioClip_Shot2);
                        }
                        else
                        {
                            Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                            this.Audio_ShotAudio.PlayOneShot(AudioClip_Shot);
                        }
                        // The bullet is spawned locally before the message is sent, with the same
                        // ID, cannon value and gun angle.
                        MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2, GameManager_40000108.Instance.BulletIDControl, m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z, false, 0);
                        if (UI_Chat == null)
                        {
                            // D or speed mode gives 0.095 s between shots (about 10.5 per second)
                            // instead of 0.170 s (about 5.9); while chat is open, the interval is
                            // 0.170 s even in speed mode.
                            if (Input.GetKey(KeyCode.D) || isSpeed)
                                ShotGunIntervalTime = 0.095f;
                            else
                                ShotGunIntervalTime = 0.170f;
                        }
                        else
                        {
                            ShotGunIntervalTime = 0.170f;
                        }

                        CMD_C_UserShoot ShootMsg = new CMD_C_UserShoot();
                        ShootMsg.byCannonLevelIndex = m_GameManager.MyGunLevel;
                        ShootMsg.dwBulletID = GameManager_40000108.Instance.BulletIDControl;
                        // The angle is sent in tenths of a degree as a short: 45.37 degrees
                        // becomes 454, and the largest value, 3600, fits.
                        ShootMsg.fAngle = (short)Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z * 10);
                        
                        m_GameManager.SendGameData(ShootMsg, 180, 268435457);
                    }
                }
                else
                {
                    ShowBoxMsg("您的富贵豆低于" + m_GameManager.ConfigData.iClientLessMoneyTip + "无法进行射击！");
                }
            }
        }
        /// <param name="isLock">是否锁定该鱼</param>
        /// <param name="fishID">鱼 ID</param>
        /// <param name="lockFish">用于控制瞄准背景变化</param>
        public void Send_LockFish(bool isLock, uint fishID, Fish_40000108 lockFish)
        {
            // The local lock target is updated before the message goes out, and passing null
            // clears it; isLock is sent as 1 or 0 together with the fish ID.
            MyPlayerGroup.SetLockFish(lockFish);
            CMD_C_LockFish lockMsg = new CMD_C_LockFish();
            lockMsg.btLock = isLock ? (byte)1 : (byte)0;
            lockMsg.dwFishID = fishID;
            m_GameManager.SendGameData(lockMsg, 180, 268435465);
        }
        /// <summary>
        /// //处理服务器发来的打死鱼的消息
        /// 进度条加钱 - 子弹移除 - 鱼死亡口 - 金钱变化 - 金钱消失
        /// </summary>
        /// <param name="hitFishMsg">打死鱼的消息</param>
        /// <param name="hitFishItemList">打死组合鱼时，所有子鱼共奖励的，分配到这几条组合鱼身上的金钱集合</param>
        public void HandleHitFish(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList)
        {
            // Validates the seat, plays hit sounds for the local player, finds the fish in
            // FishList and plays its kind-specific death, then updates the seat's money, coins,
            // nets and reward effect. When no fish with the message's ID is in FishList, fish
            // stays null and the later steps use the capture point from the message.
            Fish_40000108 fish = null;
            int direction = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);
            // PlayerGroups holds only seats 0 to 5; any other direction is dropped before any
            // effect plays.
            if (direction < 0 || direction > 5)
            {
                return;
            }
            //如果是本人打死可以有碰撞声，其他人打死没有碰撞声音
            if (GameSet.GameMusicVolume > 0 && hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation)
            {
                Audio_HitAudio.volume = GameSet.GameMusicVolume;
                
                Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);
                StartCoroutine(GetFishAudioPathByFishKind(hitFishMsg.btFishKind));
            }           

            Vector3 targetPos = PlayerGroups[direction].Trans_Center.position;
            List<MoneyPoint> moneyPointList = new List<MoneyPoint>();

            // Default delay for coins and the reward effect; the kind cases below change it, and
            // PlayDeadAnimation uses it as the fish's destroy delay.
            float effectTime = 2.0f;
            // Drawn once per message and passed on only to DestroyRedFishs.
            int randInt = UnityEngine.Random.Range(0, 2);

           //总数: FishList.Count ，为了不影响循环中途加入新鱼的群体，需要提前终止循环
            for (int i = 0, count = FishList.Count; i < count; i++)
            {
                if (FishList[i] == null)
                {
                    continue;
                }
                // The first fish with the message's ID is handled, and the loop then breaks.
                if (FishList[i].FishData.dwFishID == hitFishMsg.dwFishID)
                {
                    fish = FishList[i];
                    switch (hitFishMsg.btFishKind)
                    {
                        // Kind 23 uses the configured base multiple of its own kind (entry kind -
                        // 1, here 22) instead of score divided by cannon value. It then kills
                        // every fish of kind FishKindGroup1 through DestroyRedFishs, 0.1 s ahead
                        // of this fish's own destroy delay.
                        case 23: //红色 雷电鱼    (死后伤害剩余的小鱼)
                            {
                                int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[(fish.FishData.btFishKind) - 1].nBaseMultiple;
                                effectTime = 2.0f;
                                PlayDeadAnimation(fish, targetPos, hitFishMsg.iFishScore, fishBeiLv, moneyPointList, ref effectTime);

                                GameObject swordObj = Instantiate(Dic_Assets_Particle["Particle_Gem"]) as GameObject;
                                swordObj.transform.parent = Parent_FirstUI;
                                swordObj.transform.position = (fish).gameObject.transform.position;
                                swordObj.transform.localScale = Vector3.one;
                                Destroy(swordObj, 5);
                                {
                                    bool isYellowThunder = false;
                                    DestroyRedFishs(hitFishMsg,targetPos, fish.GetFishLocalPosition(), moneyPointList, randInt, effectTime - 0.1f, isYellowThunder);
                                }
                            }
                            break;

                        // Kinds 24 to 26 share one branch: a 2.5 s destroy delay and a multiplier
                        // of score / cannon value, e.g. 3000 / 100 = 30.
                        case 24:////冰冻鱼种
                        case 25:////尖峰冰冻鱼种

                        case 26://闪电鱼种
                            {
                                effectTime = 2.5f;
                                int fishBeiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                                PlayDeadAnimation(fish, targetPos, hitFishMsg.iFishScore, fishBeiLv, moneyPointList, ref effectTime);

                                CMD_S_FishTrace NewFishData = new CMD_S_FishTrace();
                                NewFishData.btFishKind = hitFishMsg.FishKindGroup1;

                                GameObject swordObj = Instantiate(Dic_Assets_Particle["Particle_Gem"]) as GameObject;
                                swordObj.transform.parent = Parent_FirstUI;
                                swordObj.transform.position = (fish).gameObject.transform.position;
                                swordObj.transform.localScale = Vector3.one;
                                Destroy(swordObj, 5);
                            }
                            break;

                        // Kind 27 is destroyed after 0.2 s, and DaSiHaiDan then places a
                        // dead-looking fish of kind FishKindGroup1 at its position for 2.5 s.
                        case 27://仙女鱼种(摔死任何一条仙女须在此创建大四喜) ////////////小修改 摔死仙女鱼后就开始创建大四喜 并且 是小仙女鱼所在的位置
                            {
                                effectTime = 0.2f;
                                int fishBeiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                                PlayDeadAnimation(fish, targetPos, hitFishMsg.iFishScore, fishBeiLv, moneyPointList, ref effectTime);
                                CMD_S_FishTrace NewFishData = new CMD_S_FishTrace();
                                NewFishData.btFishKind = hitFishMsg.FishKindGroup1;
                                StartCoroutine(DaSiHaiDan(NewFishData, fish.GetFishLocalPosition(), 0.2f));
                            }
                            break;

                        // The bomb kinds collect nearby fish and report them to the server instead
                        // of animating. Kind 21 takes fish within 500 local units whose kind is at
                        // most 10; kind 22 takes those within 650 whose kind is at most 15; kind
                        // 21 fish are never counted. The return skips all the money, coin and
                        // effect steps after the switch.
                        case 21:////炸弹鱼种
                        case 22:////炸弹鱼种
                            {
                                int killFishMaxType = 10;
                                float distance = 500;
                                if (hitFishMsg.btFishKind == 22)
                                {
                                    distance = 650;
                                    killFishMaxType = 15;
                                }
                                //把这个鱼的附近有多少鱼都死了的消息发给服务器，让服务器给我加钱。
                                List<uint> idList = new List<uint>();
                                CMD_C_PartBombKilledList killMsg = new CMD_C_PartBombKilledList();
                                killMsg.dwBombFishID = fish.FishData.dwFishID;
                                foreach (Fish_40000108 item in FishList)
                                {
                                    if (item != null && item.FishData.btFishKind != 21 && item.FishData.btFishKind <= killFishMaxType && Vector3.Distance(item.transform.localPosition, fish.transform.localPosition) < distance)
                                    {
                                        idList.Add(item.FishData.dwFishID);
                                    }
                                }
                                killMsg.nListCount = (short)idList.Count;
                                // The message is the struct's bytes followed by 4 bytes per ID
                                // from BitConverter, in machine byte order; three IDs add 12 bytes
                                // and set nListCount to 3.
                                byte[] idByte = new byte[idList.Count * 4];
                                int index = 0;
                                foreach (uint id in idList)
                                {
                                    byte[] temp = System.BitConverter.GetBytes(id);
                                    System.Array.Copy(temp, 0, idByte, index * 4, 4);
                                    index++;
                                }
                                byte[] killMsgByte = DataParse.StructToBytes(killMsg);
                                byte[] killByte = new byte[killMsgByte.Length + idByte.Length];
                                System.Array.Copy(killMsgByte, 0, killByte, 0, killMsgByte.Length);
                                System.Array.Copy(idByte, 0, killByte, killMsgByte.Length, idByte.Length);
                                m_GameManager.SendGameData(killByte, 180, 268435469);
                            }
                            return;

                        // Kind 99 uses a 1 s delay; its particle is Particle_Sword unless
                        // FishKindGroup1 is 22, in which case it is Particle_Gem.
                        case 99: //超级炸弹
                            int fishBeiLv2 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            effectTime = 1.0f;
                          
                            PlayDeadAnimation(fish, targetPos, hitFishMsg.iFishScore, fishBeiLv2, moneyPointList, ref effectTime);
                            //把  巨量炸弹鱼的熊和剑 特效都放在这里默认是 剑 值不同就是熊 classname 不同 用值区分
                            string FishPaticleName = "Particle_Sword";
                            if (hitFishMsg.FishKindGroup1 == 22) FishPaticleName = "Particle_Gem";
                            //播放特效
                            GameObject particleObj = Instantiate(Dic_Assets_Particle[FishPaticleName]) as GameObject;
                            particleObj.transform.parent = Parent_FirstUI;
                            particleObj.transform.position = (fish).gameObject.transform.position;
                            particleObj.transform.localScale = Vector3.one;
                            Destroy(particleObj, 5);
                            break;

                        default:

                            // Other kinds keep the 2 s default, except 18, 19 and 20, which get
                            // 2.5 s.
                            if (hitFishMsg.btFishKind == 18 || hitFishMsg.btFishKind == 19 || hitFishMsg.btFishKind == 20)
                            {
                                effectTime = 2.50f;
                            }
                            int fishBeiLv1 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            PlayDeadAnimation(fish, targetPos, hitFishMsg.iFishScore, fishBeiLv1, moneyPointList, ref effectTime);
                            break;
                    }
                    break;
                }
            }
            //玩家自己死鱼，且进度条自己捕鱼才做的事情。
            if (PlayerGroups[direction].gameObject.activeInHierarchy)
            {  //进度条加钱
                PlayerGroups[direction].ChangeMoney(hitFishMsg.iFishScore);
            }
            
            // The camera shakes here only when the fish was found and is marked IsShake.
            if (fish != null && fish.IsShake)
            {
                ShakeControl.Shake();
            }
            
            // Kind 99 also kills each listed sub-fish. When the main fish was not found, the
            // camera shakes and the delay is 3 s; otherwise it is 2 s. Each match in a copy of
            // FishList dies through waitorforkillfish after a 1 s wait, while a null entry in the
            // copy removes queued FishByteDataList entries with the item's ID.
            if (hitFishMsg.btFishKind == 99)
            {
                Vector3 tempFishLocalPosition ;
                if (fish == null)
                {
                    ShakeControl.Shake();
                     tempFishLocalPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);  
                    effectTime = 3;
                }
                else 
                {
                    effectTime = 2;
                    tempFishLocalPosition = fish.GetFishLocalPosition();
                }
                foreach (HitSubFishItem item in hitFishItemList)
                {
                    List<Fish_40000108> tempFishList = new List<Fish_40000108>(FishList);
                    foreach (Fish_40000108 temp in tempFishList)
                    {
                        if (temp != null)
                        {
                            if (item.dwFishID == temp.FishData.dwFishID)
                            {
                                StartCoroutine(waitorforkillfish(temp, targetPos, hitFishMsg.byCannonLevelIndex, effectTime, 1f));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < GameManager_40000108.Instance.FishByteDataList.Count; i++)
                            {
                                GameManager_40000108.FishDataS data = GameManager_40000108.Instance.FishByteDataList[i];
                                if (data.tempMsg.dwFishID == item.dwFishID)
                                {
                                    GameManager_40000108.Instance.FishByteDataList.Remove(GameManager_40000108.Instance.FishByteDataList[i]);
                                }
                            }
                        }
                    }

                }
            }
            else if (hitFishMsg.btFishKind == 23 && fish == null)
            {
                // A kind 23 fish that is missing locally still kills its FishKindGroup1 fish,
                // starting from the message's capture point, with the yellow thunder flag and a 2
                // s delay.
                Vector3 tempFishLocalPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
                effectTime = 2f;
                bool isYellowThunder = true;
                DestroyRedFishs(hitFishMsg, targetPos, tempFishLocalPosition, moneyPointList, randInt, effectTime, isYellowThunder);
            }
            // Coins fly only when some death added a money point and the main fish was found; they
            // start 0.1 s before the delay ends.
            if (moneyPointList.Count > 0)
            {
                if (effectTime == 0)
                {
                    effectTime = 2;
                }
                if (fish != null)
                {
                    StartCoroutine(CreateMoneyGameObjectList(moneyPointList, effectTime - 0.1f, fish.FishData.btFishKind));
                }
            }

            //如果死掉的鱼不是在画面内，在子弹打中的地方生成网，以及把网从kill鱼的消息里移除掉。
            if (fish == null)
            {
                // A fish that was not found still gets a net at the capture point for 0.75 s, the
                // double net when the cannon level's show number is 2, and its queued spawn data
                // is removed.
                Transform netTrans;
                if (m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2)//炮弹倍率大于1的时候显示双层网
                {
                    netTrans = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Net_2);
                }
                else
                {
                    netTrans = GamePoolManager_40000108.Instance.NetSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Net_3);
                }
                netTrans.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY,-400,false);
                netTrans.localScale = Vector3.one;
                GamePoolManager_40000108.Instance.NetSpawnPool.Despawn(netTrans, 0.75f);
                for (int i = 0; i < GameManager_40000108.Instance.FishByteDataList.Count; i++)
                {
                    GameManager_40000108.FishDataS data = GameManager_40000108.Instance.FishByteDataList[i];
                    if (data.tempMsg.dwFishID == hitFishMsg.dwFishID)
                    {
                        GameManager_40000108.Instance.FishByteDataList.Remove(GameManager_40000108.Instance.FishByteDataList[i]);
                    }
                }
            }
            // Integer multiplier for the seat's money animation: a score of 450 with cannon value
            // 50 gives 9. The last argument marks upper-row seats.
            int bulletBeilv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
            PlayerGroups[direction].AddMoneyAnimation(hitFishMsg.iFishScore, bulletBeilv, direction > 2);

            //2015-01-15 用这个条件控制是否显示奖励特效。
            if (hitFishMsg.btFishKind >= 17 && hitFishMsg.btFishKind!=27)
            {
                // The reward effect runs for kinds 17 and above except 27, after the same delay as
                // the death.
                StartCoroutine(ShowMoneyRewardEffect(direction, hitFishMsg.iFishScore, effectTime));
            }
        }
        /// <summary>
        /// Kills one sub-fish of a kind 99 hit after timeswait seconds. Money is the kind's base
        /// multiple times the cannon value (20 x 50 = 1000); coins start when the destroy delay
        /// from PlayDeadAnimation ends.
        /// </summary>
        private IEnumerator waitorforkillfish(Fish_40000108 fish_List, Vector3 targetPos, byte byCannonLevelIndex, float fishDeadTime, float timeswait)
        {
            yield return new WaitForSeconds(timeswait);
            int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[fish_List.FishData.btFishKind - 1].nBaseMultiple;
            int totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[byCannonLevelIndex];
            List<MoneyPoint> moneyPointList_ = new List<MoneyPoint>();
            PlayDeadAnimation(fish_List, targetPos, totalMoney, fishBeiLv, moneyPointList_, ref fishDeadTime);
            float fishDeadTime_ = fishDeadTime;
            StartCoroutine(CreateMoneyGameObjectList(moneyPointList_, fishDeadTime_, fish_List.FishData.btFishKind));
        }

        /// <summary>
        /// 显示鱼死后动画之后的奖励动画
        /// </summary>
        private IEnumerator ShowMoneyRewardEffect(int direction, int iFishScore, float times)
        {
            // Waits `times` seconds, then plays the big effect at the current game volume and
            // shows the seat's reward effect.
            yield return new WaitForSeconds(times);
            Audio_BigEffect.volume = GameSet.GameMusicVolume;
            this.Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
            PlayerGroups[direction].ShowMoneyRewardEffect(iFishScore, false);
        }
       

        /// <summary>
        /// Waits waitimer seconds, then creates a fish from newFishData at Vect with depth 215,
        /// without movement and without adding it to FishList. It shows only the dead sprite and
        /// destroys the fish after 2.5 s; because the fish is not in FishList, DestroyFish never
        /// sees it.
        /// </summary>
        private IEnumerator DaSiHaiDan(CMD_S_FishTrace newFishData, Vector3 Vect, float waitimer)
        {
            yield return new WaitForSeconds(waitimer);
            List<FishPoint> Fish_Poin = new List<FishPoint>();
            Fish_Poin.Add(new FishPoint() { MovePoint = Vect });
            GameObject FishGone = CreateFish(newFishData, Fish_Poin, 215, false, false);
            Fish_40000108 FishGone_fish = FishGone.GetComponent<Fish_40000108>();
            if (FishGone_fish)
            {
                FishGone_fish.UISprite_Fishs[0].enabled = false;
				FishGone_fish.UISprite_FishDead.gameObject.SetActive(true);
            }
            Destroy(FishGone, 2.5f);
        }

        /// <summary>
        /// 死鱼音效资源
        /// </summary>
        public IEnumerator GetFishAudioPathByFishKind(byte fishKind)
        {
            // Only kinds 10 and above get a sound, chosen from Fish0 to Fish11, since Random.Range
            // with ints excludes 12.
            string deadFishAudioPath = string.Empty;
            if (fishKind >= 10)
            {
                deadFishAudioPath = "Fish" + UnityEngine.Random.Range(0, 12);
            }
            if (!string.IsNullOrEmpty(deadFishAudioPath))
            {
                // Waits in 0.1 s steps while another dead-fish sound bundle is loading.
                if (AudioAssets != null)
                {
                    while (true)
                    {
                        yield return new WaitForSeconds(0.1f);
                        if (AudioAssets == null)
                        {
                            break;
                        }
                    }
                }
                AudioClip audioClip_Fish = null;
                AudioAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Dead/" + deadFishAudioPath + ".u3d"));
                yield return AudioAssets;
                audioClip_Fish = AudioAssets.assetBundle.mainAsset as AudioClip;
                // The bundle is unloaded and AudioAssets cleared before playback, so a waiting
                // call can start its own download right away.
                AudioAssets.assetBundle.Unload(false);
                AudioAssets = null;
                if (audioClip_Fish != null)
                {
                    // Uses the first idle source; if every source is playing, this sound is
                    // skipped.
                    for (int i = 0; i < Audio_DeadFishs.Length; i++)
                    {
                        if (!Audio_DeadFishs[i].isPlaying)
                        {
                            if (audioClip_Fish)
                            {
                                Audio_DeadFishs[i].volume = GameSet.GameMusicVolume;
                                this.Audio_DeadFishs[i].PlayOneShot(audioClip_Fish);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kills every fish whose kind equals the message's FishKindGroup1, working on a copy
        /// because DestroyFish removes from FishList. Visible fish die with money of base multiple
        /// x cannon value; fish out of view are destroyed at once. Queued spawn data of that kind
        /// is removed afterwards.
        /// </summary>
        private void DestroyRedFishs(CMD_S_HitFish hitFishMsg, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime, bool isYellowThunder)
        {
            List<Fish_40000108> tempFishList = new List<Fish_40000108>(FishList);
           
            for (int i = 0; i < tempFishList.Count; i++)
            {
                Fish_40000108 fish = tempFishList[i];
                if (fish.FishData.btFishKind == hitFishMsg.FishKindGroup1)
                {
                    // The component is disabled before the fish dies, so its per-frame callbacks
                    // stop.
                    fish.enabled = false;
                    if (fish.IsCanSeen)
                    {
                        int totalMoney = 0;
                        int fishBeiLv = 0;
                        fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[(fish.FishData.btFishKind) - 1].nBaseMultiple;
                        totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                        PlayDeadAnimation(fish, targetPos, totalMoney, fishBeiLv, moneyPointList, ref effectTime);
                    }
                    else
                    {
                        DestroyFish(fish, 0);
                    }
                }
            }
            // Iterating backward lets Remove shift later entries without any being skipped.
            for (int i = m_GameManager.FishByteDataList.Count - 1; i >= 0; i--)
            {
                GameManager_40000108.FishDataS data = m_GameManager.FishByteDataList[i];
                if (data.tempMsg.btFishKind == hitFishMsg.FishKindGroup1)
                {
                    m_GameManager.FishByteDataList.Remove(m_GameManager.FishByteDataList[i]);
                }
            }
        }

        /// <summary>
        /// Clears the board. After 0.02 s it spawns Particle_Tooth at the world origin, kills every
        /// visible fish and destroys the rest at once, then empties both queued data lists and
        /// FishList and resets WuKon_Num.
        /// </summary>
        private IEnumerator DestroyBombFishs(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime)
        {
            //超级炸弹 及钻地闪电还是一样使用剑的动画 区别就是鱼自己的 重生前消失时间更久 比如 尖峰鱼 2.5
                yield return new WaitForSeconds(0.02f);
                GameObject swordObj = Instantiate(Dic_Assets_Particle["Particle_Tooth"]) as GameObject;
                swordObj.transform.parent = Parent_FirstUI;
                swordObj.transform.position = Vector3.zero;
                swordObj.transform.localScale = Vector3.one;
                Destroy(swordObj, 5);

                List<Fish_40000108> tempFishList = new List<Fish_40000108>(FishList);
                for (int i = 0; i < tempFishList.Count; i++)
                {
                    Fish_40000108 tempFish = tempFishList[i];
                    if (tempFish.IsCanSeen)
                    {
                        //剑鱼 死亡动画立即播放，展示 甩尾的动画
                        //判断hitFishItemList 中有无 相应ID 如果有就按上述的计算无 则emmm 剩下的估计就类似钻地处理
                        bool hasValue = false;
                        int tempBeilv = 0;
                        for (int j = 0; j < hitFishItemList.Count; j++)
                        {
                            // A fish listed in hitFishItemList is paid its listed score, with
                            // multiplier score / cannon value; kind 22 also calls DaSiHaiDan and
                            // is destroyed after 0.2 s.
                            if (hitFishItemList[j].dwFishID == tempFish.FishData.dwFishID)
                            {
                                hasValue = true;
                                tempBeilv =hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                                //改变： 2rong全屏炸弹杀死 红色的剑鱼时 需要触发自己的效果  召唤出大四喜
                                //效果播放时间问题 大四喜整个阶段都是 2.2 消失时则是 0.2
                                if (tempFish.FishData.btFishKind == 22)
                                {
                                    CMD_S_FishTrace NewFishData = new CMD_S_FishTrace();
                                    NewFishData.btFishKind = tempFish.FishData.FishKindGroup1;
                                    StartCoroutine(DaSiHaiDan(NewFishData, tempFish.GetFishLocalPosition(), 0.2f));
                                    float timerHD = 0.2f;
                                    PlayDeadAnimation(tempFish, targetPos, hitFishItemList[j].iFishScore, tempBeilv, moneyPointList, ref timerHD);
                                }
                                else
                                {
                                    PlayDeadAnimation(tempFish, targetPos, hitFishItemList[j].iFishScore, tempBeilv, moneyPointList, ref effectTime);
                                }
                            }
                        }
                        if (!hasValue)
                        {
                            int totalMoney = 0;
                            int fishBeiLv = 0;
                            // Unlisted fish are paid from the config: kinds 21 and 22 use the base
                            // multiple of the kind they carry in FishKindGroup1, and all others
                            // use their own kind.
                            if (tempFish.FishData.btFishKind == 21 || tempFish.FishData.btFishKind == 22)
                            {
                                fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[(tempFish.FishData.FishKindGroup1) - 1].nBaseMultiple;
                                totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            }
                            else
                            {
                                fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                                totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            }
                            if (tempFish.FishData.btFishKind == 22)
                            {
                                CMD_S_FishTrace NewFishData = new CMD_S_FishTrace();
                                NewFishData.btFishKind = tempFish.FishData.FishKindGroup1;
                                StartCoroutine(DaSiHaiDan(NewFishData, tempFish.GetFishLocalPosition(), 0.2f));
                                float timerHD = 0.2f;
                                PlayDeadAnimation(tempFish, targetPos, totalMoney, fishBeiLv, moneyPointList, ref timerHD);
                            }
                            else
                            {
                                PlayDeadAnimation(tempFish, targetPos, totalMoney, fishBeiLv, moneyPointList, ref effectTime);
                            }
                        }
                    }
                    else
                    {
                        DestroyFish(tempFish, 0);
                    }
                }
                m_GameManager.FishByteDataList.Clear();
                m_GameManager.SpecailFishByteDataList.Clear();
                FishList.Clear();
                WuKon_Num = 0;
        }

        /// <summary>
        /// Hides every normal sprite and shows the dead sprite; a fish without a dead sprite is
        /// left unchanged.
        /// </summary>
        private void AddFishDeadAnimation(Fish_40000108 fishItem, bool isGroupFish)
        {

            if (fishItem.UISprite_FishDead != null)
            {
                for (int i = 0; i < fishItem.UISprite_Fishs.Length; i++)
                {
                    if (fishItem.UISprite_Fishs[i])
                    {
                        fishItem.UISprite_Fishs[i].enabled = false;
                    }
                }
                fishItem.UISprite_FishDead.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 播放打死鱼的效果
        /// </summary>
        private void PlayDeadAnimation(Fish_40000108 fishItem,Vector3 targetPos,int totalMoney,int beiLv, List<MoneyPoint> moneyPointList,ref float destroyTime)
        {
            // Plays one fish's death and schedules its destruction. destroyTime works both ways: a
            // positive value is used as given, while zero or less is replaced by the animation
            // length plus 0.3 s (or 1.5 s without an Animation) and written back to the caller.
            if (fishItem == null || fishItem.transform == null)
            {
                return;
            }
            // 2350 is above every value GetFishLayer hands out (at most 2001), so the dying fish
            // draws over live ones; its group pieces go to 2380, above that.
            fishItem.SetFishDepth(2350);
            AddFishDeadAnimation(fishItem, false);
            // Moves the fish back under Parent_Fish if it was parented elsewhere.
            if (!fishItem.transform.parent.Equals(Parent_Fish))
            {
                fishItem.transform.parent = Parent_Fish;
            }
            if (fishItem.GroupFish1 != null)//镇地闪电中单独死去的鱼组合鱼，此时Fish1应该为空，是应为瞬间死去的，被其他24号鱼杀死。
            {
                // Group pieces are created with the component disabled; it is enabled only for the
                // SetFishDepth call and then disabled again.
                Fish_40000108 fish1 = fishItem.GroupFish1.GetComponent<Fish_40000108>();
                fish1.enabled = true;
                fish1.SetFishDepth(2380);
                fish1.enabled = false;
                AddFishDeadAnimation(fish1, true);

                // Starts at 1 because CreateFish fills GroupFish2s from index 1, leaving slot 0
                // empty.
                for (int i = 1; i < fishItem.GroupFish2s.Length; i++)
                {
                    if (fishItem.GroupFish2s[i])
                    {
                        Fish_40000108 fish2 = fishItem.GroupFish2s[i].GetComponent<Fish_40000108>();
                        if (fish2)
                        {
                            fish2.enabled = true;
                            fish2.SetFishDepth(2380);
                            fish2.enabled = false;
                            AddFishDeadAnimation(fish2, true);
                        }
                    }
                    
                }
            }

            if (fishItem.gameObject.animation != null)
            {
                fishItem.gameObject.animation.PlayQueued(fishItem.gameObject.animation.clip.name);
            }

            if (totalMoney > 0)//是炸弹鱼或者闪电鱼的时候本身是没有钱的，所以可以就算钱为0钱的时候还是可以爆炸的，但是不可以在该位置显示数字
            {
                Transform moneyNumTrans = GamePoolManager_40000108.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_MoneyNum);
                
                Vector3 localPos = fishItem.GetFishLocalPosition();
                moneyNumTrans.localPosition = new Vector3(localPos.x,localPos.y,-1100);


                // Label size by kind: up to 6 gives 0.45, 7 to 10 gives 0.6, 11 to 14 gives 0.8,
                // and larger kinds are full size; the label returns to the pool when its animation
                // clip ends.
                if (fishItem.FishData.btFishKind <= 6)//3-4,5-6
                {
                    moneyNumTrans.localScale = Vector3.one * 0.45f;
                }
                else if (fishItem.FishData.btFishKind <= 10)//7-10鳐鱼
                {
                    moneyNumTrans.localScale = Vector3.one * 0.6f;
                }
                else if (fishItem.FishData.btFishKind <= 14)//11-14蓝色鱼的变种
                {
                    moneyNumTrans.localScale = Vector3.one * 0.8f;
                }
                else//15-16,17-20,big
                {
                    moneyNumTrans.localScale = Vector3.one;
                }
                moneyNumTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
                moneyNumTrans.animation.PlayQueued(moneyNumTrans.animation.clip.name);
                GamePoolManager_40000108.Instance.GoldNumSpawnPool.Despawn(moneyNumTrans, moneyNumTrans.animation.clip.length);
            }
            // Only a positive multiplier queues a coin burst in moneyPointList for
            // CreateMoneyGameObjectList.
            if (beiLv > 0)
            {
                MoneyPoint point = new MoneyPoint();
                point.FishPos = fishItem.GetFishLocalPosition();
                point.TargetPos = targetPos;
                point.FishBeilv = beiLv;
                moneyPointList.Add(point);
            }
            if (destroyTime > 0)//钻地闪电的死鱼，需要特效之后才会别销毁
            {
                DestroyFish(fishItem, destroyTime);
                fishItem.DestroyFishTime = destroyTime;
            }
            else
            {
                // Worked example: a 1.2 s clip gives a 1.5 s destroy delay, which the caller then
                // also uses to time its coins.
                if (fishItem.gameObject.animation != null)
                {
                    destroyTime = fishItem.gameObject.animation.clip.length + 0.3f;
                }
                else
                {
                    destroyTime = 1.5f;
                }
                DestroyFish(fishItem, destroyTime);
                fishItem.DestroyFishTime = destroyTime;
            }
        }
        /// <summary>
        /// Marks the fish as stopped and dead and removes it from FishList at once, even when the
        /// GameObject is destroyed later. A fish that is being followed is unlocked first through
        /// Send_LockFish, so Instance.MyPlayerGroup must be set before this is called.
        /// </summary>
        public void DestroyFish(Fish_40000108 fishItem, float time)
        {
            fishItem.IsCanMove = false;
            fishItem.FishStopID = 0;
            fishItem.IsDead = true;
            FishList.Remove(fishItem);
            if (fishItem.Equals(Instance.MyPlayerGroup.FollowTargetFish))
            {
                Instance.Send_LockFish(false, fishItem.FishData.dwFishID, null);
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
        /// 创建金币资源是为了把加钱的飘金币的特效一同进行控制
        /// </summary>
        private IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList ,float waitTime,int FishID)
        {
            // Waits waitTime seconds, then spawns coins for each money point.
            yield return new WaitForSeconds(waitTime);

            for (int j = 0; j < moneyPointList.Count; j++)
            {
                MoneyPoint moneyPoint = moneyPointList[j];
                int moneyNum = moneyPoint.FishBeilv;
                // Multipliers under 10 spawn that many small coins. Multipliers of 10 and above
                // spawn big coins, with a count chosen by fish kind, except kind 23, which uses
                // the multiplier itself. Every caller here passes a fish kind as FishID.
                if (moneyNum >= 10)
                {
                    moneyNum = 3;
                    switch (FishID)
                    {
                        case 10: moneyNum = 2; break;  //钢牙鱼

                        case 11://横铲
                        case 12: moneyNum = 3; break; //橡皮鱼

                        case 13: moneyNum = 4; break; //箭鱼

                        case 14://海马
                        case 15: moneyNum = 5; break; //比目鱼

                        case 16: moneyNum = 6; break; //小丑鱼

                        case 17: moneyNum = 7; break; //灯笼红鱼

                        case 19://海星
                        case 20://老龟
                        case 26: moneyNum = 11; break; //闪电鱼

                        case 23: moneyNum = moneyPoint.FishBeilv; break; //雷电鱼 30-50

                        case 24: moneyNum = 9; break; //冰冻鱼

                        case 18://水水母
                        case 25: moneyNum = 10; break; //尖峰鱼冰冻的是 10个

                        default: moneyNum = 12; break;
                    }
                }
                // Coins are laid out along (1, 0.3, 1) around the fish, small coins 50 apart and
                // big ones 70 apart. With 4 small coins, distance = 50i - 100, giving -100, -50, 0
                // and 50.
                Vector3 newDirect = new Vector3(1.0f, 0.3f, 1.0f);
                for (int i = 0; i < moneyNum; i++)
                {
                    int distance = 0;
                    Transform moneyTrans;

                    if (moneyPoint.FishBeilv >= 10)
                    {
                        moneyTrans = GamePoolManager_40000108.Instance.Money5Assets;
                        distance = 70 * i - moneyNum * 70 / 2;
                    }
                    else
                    {
                        moneyTrans = GamePoolManager_40000108.Instance.Money1Assets;
                        distance = 50 * i - moneyNum * 50 / 2;
                    }

                    Transform moneyGoTrans = GamePoolManager_40000108.Instance.GoldSpawnPool.Spawn(moneyTrans);
                    moneyGoTrans.localScale = Vector3.one;
                    moneyGoTrans.localPosition = newDirect * distance + moneyPoint.FishPos;
                    

                    // Each coin flies to the seat's centre in x and y but keeps its own z.
                    moneyGoTrans.GetComponent<MoneyGold_40000108>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z));
                }
            }

        }
        #region Effect
        /// <summary>
        /// 炸弹鱼
        /// </summary>
        private void PlaySplitAnimation(Fish_40000108 fishItem, int effectType)
        {
             
            // effectType 0 picks the blue bubble particle and any other value the green one; it is
            // placed at the fish's world position and destroyed after 5 s.
            GameObject PopoObj;
            if (effectType == 0)
            {
                PopoObj = Instantiate(Dic_Assets_Particle["Particle_PopoBlue"]) as GameObject;
            }
            else
            {
                PopoObj = Instantiate(Dic_Assets_Particle["Particle_PopoGreen"]) as GameObject;
            }
            PopoObj.transform.parent = Parent_FirstUI;
            PopoObj.transform.localScale = Vector3.one;
            PopoObj.transform.position = (fishItem).gameObject.transform.position;
            Destroy(PopoObj, 5);
        }
        /// <summary>
        /// 闪电鱼
        /// </summary>
        private void PlayThunder(Vector3 sourceVect, Vector3 targetVect, int randInt, float effectTime, bool isYellow)
        {
            // Stretches a thunder effect from sourceVect to targetVect; it is yellow when isYellow
            // is set, otherwise blue for randInt 0 and pink for any other value.
            Vector3 vect = targetVect - sourceVect;
            Transform thunderTrans;
           
            if (isYellow)
            {

                thunderTrans = GamePoolManager_40000108.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_ThunderYellow);
            }
            else if (randInt == 0)
            {
                thunderTrans = GamePoolManager_40000108.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_ThunderBlue);
            }
            else
            {
                thunderTrans = GamePoolManager_40000108.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_ThunderPink);
            }
            thunderTrans.localScale = Vector3.one;
            thunderTrans.localPosition = sourceVect;
            float angle = Vector3.Angle(vect, Vector3.right);
            // Vector3.Angle is unsigned, so the sign comes from comparing y. A source at (0,0) and
            // a target at (100,-100) give 45 degrees and then -45; the effect length is the
            // truncated magnitude, 141.
            float eulerAngleZ = targetVect.y > sourceVect.y ? angle : -angle;
            thunderTrans.localEulerAngles = new Vector3(0, 0, eulerAngleZ);
            EffectThunder_40000108 thunderEffect = thunderTrans.GetComponent<EffectThunder_40000108>();
            thunderEffect.StartEffect((int)(vect.magnitude), effectTime);
        }
        #endregion

        /// <summary>
        /// Finishes a scene change. It switches to GameState_FishZhen, makes the new background
        /// final, resets the stop state and destroys every fish. It then restarts the music,
        /// reloads the fish XML and releases unused assets.
        /// </summary>
        private void InvokeChangeSceneEnd()
        {
            m_GameManager.CurrentGameState = GameState.GameState_FishZhen;
            BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;
            BackgroundSlider.thumb.gameObject.SetActive(false);
            FishStopID = 0;
            FishStopTime = 0;
            if (Obj_DingEffect != null)
            {
                Destroy(Obj_DingEffect);
            }
            //销毁鱼
            List<Fish_40000108> tempFishList = new List<Fish_40000108>(FishList);
            // A copy is iterated because DestroyFish removes each fish from FishList.
            for (int i = 0; i < tempFishList.Count; i++)
            {
                DestroyFish(tempFishList[i], 0);
            }
            FishList.Clear();
            WuKon_Num = 0;
            DeadRedFishList.Clear();

            StartCoroutine(PlayBackgroundMusic());
            StartCoroutine(m_GameManager.LoadFishXml());
            // Unused assets are unloaded and a garbage collection is forced after the old fish
            // have been destroyed.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        /// <summary>
        /// Starts the wipe: the thumb appears, and the 4 s countdown starts before the new image is
        /// downloaded. The slider is set to 1 only when the image arrives, so a 0.5 s download
        /// leaves 3.5 s of wipe, which ends near 0.125 when the thumb tween starts.
        /// </summary>
        public IEnumerator ChangeSence(int imgIndex)
        {
			BackgroundSlider.thumb.gameObject.SetActive(true);
            ChangeSceneTime = 4f;
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Image/BG/Backgroud_" + imgIndex + ".u3d"));
            yield return assets;
            if (assets != null)
            {
                BackgroundSlider.backgroundWidget.mainTexture = assets.assetBundle.mainAsset as Texture;
                BackgroundSlider.value = 1f;
                BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;
                assets.assetBundle.Unload(false);
            }
            // The wave sound plays after the new image is in place.
            assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true, "/Audio/Game/Wave.u3d"));
            yield return assets;
            if (assets != null)
            {
                AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;
                Audio_Wave.volume = GameSet.GameMusicVolume;
                this.Audio_Wave.PlayOneShot(audioClip);
                assets.assetBundle.Unload(false);
            }
        }

        /// <summary>
        /// Puts the asset named Backgroud_&lt;index&gt; from its bundle onto BackgroundSlider's
        /// background. BGAssets acts as the in-progress flag and is cleared at the end whether or
        /// not the bundle loaded.
        /// </summary>
        public IEnumerator DownLoadBackgroundIMG(int imgIndex)
        {
            if (BGAssets != null)
                yield break;

            BGAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Image/BG/Backgroud_" + imgIndex + ".u3d"));
            yield return BGAssets;
            if (BGAssets != null && BGAssets.assetBundle != null)
            {
                BackgroundSlider.backgroundWidget.mainTexture = BGAssets.assetBundle.Load("Backgroud_" + imgIndex) as UnityEngine.Texture;
                BGAssets.assetBundle.Unload(false);
            }
            BGAssets = null;
        }
       
        #region 特殊鱼阵
        /// <summary>
        /// Builds btTotalCircleCount rings of nFishCountEveryCircle fish, each with a two-point
        /// path from the shared centre point to a point 10 units out, one frame apart per ring. IDs
        /// come from FishID at i + j x count, so FishID needs at least rings x count entries.
        /// CreateFish replaces depth with GetFishLayer because these fish are added to FishList.
        /// </summary>
        public IEnumerator CreaterCircleFish_YuZhen(CMD_S_FishSpecialTrace2 msg, int depth, List<uint> FishID)
        {
            Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX, msg.nCenterPY);
            //每次生成的鱼都一样，所以设成不可动，勿继承。
            FishPoint pointCenter = new FishPoint();
            pointCenter.MovePoint = centerPoint;
            pointCenter.MoveSpeed = msg.nSpead * 0.01f;
            for (int j = 0; j < msg.btTotalCircleCount; j++)
            {
                if (msg.nFishCountEveryCircle == 0)
                {
                    continue;
                }
                Vector3 beginDirect = Vector3.left;
                float angle = 360.0f / msg.nFishCountEveryCircle;
                for (int i = 0; i < msg.nFishCountEveryCircle; i++)
                {
                    List<FishPoint> fishPointList = new List<FishPoint>();
                    fishPointList.Add(pointCenter);
                    float degAngle = angle * i * Mathf.Deg2Rad;
                    float sinDegAngle = Mathf.Sin(degAngle);
                    float cosDegAngle = Mathf.Cos(degAngle);

                    // Rotates (-1, 0) by i x 360/count degrees; with 8 fish, i = 2 gives 90
                    // degrees and the direction (0, -1).
                    Vector3 newDirect = new Vector3((beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle), (beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle), beginDirect.z);

                    Vector3 newPoint = newDirect * 10f + centerPoint;
                    FishPoint pointItem = new FishPoint();
                    pointItem.MovePoint = newPoint;
                    pointItem.MoveSpeed = msg.nSpead * 0.01f;
                    fishPointList.Add(pointItem);

                    CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                    fishData.dwFishID = FishID[i + j * msg.nFishCountEveryCircle];
             
                    fishData.btFishKind = msg.btFishKind;

                    fishData.FishKindGroup1 = 0;
                    fishData.FishKindGroup2 = 0;
                    fishData.FishKindGroup3 = 0;
                    fishData.FishKindGroup4 = 0;
                    fishData.nInitCount = 2;
                    CreateFish(fishData, fishPointList, depth, true, true);
                }
                yield return null;
            }
        }

        public IEnumerator CreateCircleFish(CMD_S_FishSpecialTrace2 msg, int depth)
        {
            // While the message's fish ID is in DeadRedFishList, the coroutine waits in 0.1 s
            // steps and stops after 21 steps (about 2.1 s); it then removes that entry.
            Fish_40000108 redFish = DeadRedFishList.Find(item => item.FishData.dwFishID == msg.dwFishID);
            int tempCount = 0;
            while (redFish != null)
            {
                if (tempCount > 20)
                {
                    break;
                }
                tempCount ++;
                yield return new WaitForSeconds(0.1f);
            }
            DeadRedFishList.Remove(redFish);
            
            Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX, msg.nCenterPY);
            float waitTime = 2f;
            // Delay between rings: 1.2 s for kinds up to 4, 1.5 s for kinds 5 to 8, and 2 s
            // otherwise.
            if (msg.btFishKind <= 4)
            {
                waitTime = 1.2f;
            }
            else if (msg.btFishKind > 4 && msg.btFishKind <= 8)
            {
                waitTime = 1.5f;
            }
            //百发百中，添加一个以哪条鱼为中心
            {
                // If a live fish has msg.dwFishID, the rings centre on its current position
                // instead of the message's centre; the last match wins.
                for (int i = 0; i < FishList.Count ; i++)
                {
                    if (FishList[i].FishData.dwFishID == msg.dwFishID)
                    {
                        Debug.LogError(" 查找到了这条百发百中的鱼！");
                        centerPoint = FishList[i].gameObject.transform.localPosition;
                    }
                }
            }
            //每次生成的鱼都一样，所以设成不可动，勿继承。
            FishPoint pointCenter = new FishPoint();
            pointCenter.MovePoint = centerPoint;
            pointCenter.MoveSpeed = msg.nSpead * 0.01f;
            for (int j = 0; j < msg.btTotalCircleCount; j++)
            {
                if (msg.nFishCountEveryCircle == 0)
                {
                    continue;
                }
                Vector3 beginDirect = Vector3.left;
                // Rings are built only in GameState_FishZhen, checked once per ring, so leaving
                // that state stops the remaining rings.
                if (m_GameManager.CurrentGameState == GameState.GameState_FishZhen)
                {
                    float angle = 360.0f / msg.nFishCountEveryCircle;
                    for (int i = 0; i < msg.nFishCountEveryCircle; i++)
                    {
                        List<FishPoint> fishPointList = new List<FishPoint>();
                        fishPointList.Add(pointCenter);
                        float degAngle = angle * i * Mathf.Deg2Rad;
                        float sinDegAngle = Mathf.Sin(degAngle);
                        float cosDegAngle = Mathf.Cos(degAngle);

                        Vector3 newDirect = new Vector3((beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle), (beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle), beginDirect.z);

                        Vector3 newPoint = newDirect * 10f + centerPoint;
                        FishPoint pointItem = new FishPoint();
                        pointItem.MovePoint = newPoint;
                        pointItem.MoveSpeed = msg.nSpead * 0.01f;
                        fishPointList.Add(pointItem);

                        CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                        // IDs count up from dwStartFishID: with start 1000 and 12 fish per ring,
                        // ring 1 fish 3 gets 1015. The fish matching dwRedFishID becomes kind 21
                        // and carries the ring's kind in FishKindGroup1.
                        fishData.dwFishID = (uint)((long)msg.dwStartFishID + i + j * msg.nFishCountEveryCircle);
                        if (fishData.dwFishID == msg.dwRedFishID)
                        {
                            fishData.btFishKind = 21;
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
        #endregion

        #region 普通的鱼
        /// <summary>
        /// 生成小鱼
        /// </summary>
        public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace, List<FishPoint> pointsList, int depth)
        {
            // At least two path points are needed to work out the queue direction.
            if (pointsList.Count < 2)
            {
                Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
                return;
            }
            // Points from the second path point back toward the first, so every fish after the
            // first starts behind the path start.
            Vector3 directNor = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;
            for (uint i = 0; i < specialTrace.nFishCount; i++)
            {
                CMD_S_FishTrace fishTrace = new CMD_S_FishTrace();
                fishTrace.btFishKind = specialTrace.btFishKind;
                fishTrace.dwFishID = specialTrace.dwStartFishID + i;
                fishTrace.nInitCount = (short)pointsList.Count;

                List<FishPoint> tempPointsList = new List<FishPoint>(pointsList);
                if (i != 0)
                {
                    FishPoint temp = new FishPoint();
                    // Fish i gets an extra first point i x nFishDistance back along that
                    // direction, so a distance of 40 puts fish 3 at 120 units before the path
                    // start. nInitCount keeps the original point count.
                    temp.MovePoint = directNor * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
                    temp.MoveSpeed = pointsList[0].MoveSpeed;
                    tempPointsList.Insert(0, temp);
                }

                CreateFish(fishTrace, tempPointsList, depth, true, true);
            }
        }

        /// <summary>
        /// 根据鱼类型，生成一个层级，这样要统一进进行处理的时候，可以通过Depth进行筛选组合.
        /// </summary>
        /// <param name="fishKind">鱼类型</param>
        public int GetFishDepthByFishKind(int fishKind)
        {
            // Random.Range with ints excludes the upper bound. Kinds up to 7 get 49 to 51, kinds 8
            // to 16 and 28 get 47 to 50, kind 29 gets 40, kind 26 gets 11, and all other kinds get
            // 12 or 13.
            if (fishKind <= 7)
            {
                return UnityEngine.Random.Range(49, 52);
            }
            else if ((fishKind > 7 && fishKind <= 16) || (fishKind == 28))
            {
                return UnityEngine.Random.Range(47, 51);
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
                return UnityEngine.Random.Range(12, 14);
            }
        }
        /// <summary>
        /// 鱼阵的图层
        /// </summary>
        public int GetYuZhenFishDepthByFishKind(int fishKind)
        {

            // Kind 23 gets 10; other kinds mirror the normal depth around 60, so kind 3 gets 9 to
            // 11 and kind 29 gets 20.
            if (fishKind == 23)
            {
                return 10;
            }
            return 60 - GetFishDepthByFishKind(fishKind);
        }
        /// <param name="fishData">鱼数据</param>
        /// <param name="pointsList">鱼移动点</param>
        /// <param name="depth">图层</param>
        public GameObject CreateFish(CMD_S_FishTrace fishData, List<FishPoint> pointsList, int depth, bool isInitMove, bool isAddToFishList)
        {
            // When the fish joins FishList, the given depth is ignored and a fresh GetFishLayer
            // value is used.
            if (isAddToFishList)
            {
                depth = GetFishLayer;
            }

            // No fish are created during GameState_Jiesuan or before the config has arrived;
            // callers get null.
            if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan)
            {
                return null;
            }

            if (!m_GameManager.HasReceiveConfigData)
            {
                return null;
            }

            GameObject fishObj = null;
            try
            {
                 fishObj = Instantiate(Assets_Fish[fishData.btFishKind]) as GameObject;
            }
            catch 
            {
                UnityEngine.Debug.LogError("生成鱼时出错   btFishKind:" + fishData.btFishKind);
                return null;
            }
            fishObj.transform.parent = Parent_Fish;
            fishObj.layer = LayerMask.NameToLayer("Fish");
            fishObj.transform.localPosition = pointsList[0].MovePoint;
            fishObj.transform.localScale = Vector3.one;
            // The name has the form Fish_<kind>_<id>, e.g. Fish_23_1015.
            fishObj.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID;
            Fish_40000108 fish = fishObj.GetComponent<Fish_40000108>();
            fish.FishPointList = pointsList;
            fish.FishData = fishData;

            bool hasGroup = false;
            
            // Kinds 24 to 26 carry one FishKindGroup1 piece and one FishKindGroup2 piece for each
            // Parent_GroupFish2s slot from index 1 on.
            if (fishData.btFishKind == 24 || fishData.btFishKind == 25 || fishData.btFishKind == 26)//组合鱼
            {
                hasGroup = true;
                fish.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1, fish.Parent_GroupFish1, false, depth);
                fish.GroupFish2s = new GameObject[fish.Parent_GroupFish2s.Length];
                for (int i = 1; i < fish.Parent_GroupFish2s.Length; i++)
                {
                    fish.GroupFish2s[i] = CreateGroupFish(fishData.FishKindGroup2, fish.Parent_GroupFish2s[i], false, depth);
                }
            }
            // When listed, kind 23 takes a second GetFishLayer value for its piece: 101 and then
            // 103, with the leader at 100.
            if (fishData.btFishKind == 23)
            {
                hasGroup = true;
                if (isAddToFishList)
                {
                    depth = GetFishLayer;
                }
                fish.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1, fish.Parent_GroupFish1, true, depth);
            }
            // A fish with pieces goes 3 below the depth they use, so the pieces draw above it.
            if (!hasGroup)
            {
                fish.SetFishDepth(depth);
            }
            else
            {
                fish.SetFishDepth(depth - 3);
            }

            if (isInitMove)
            {
                fish.InitMoveData();
            }
            if (isAddToFishList)
            {
                FishList.Add(fish);
            }
           
            return fishObj;
        }

        /// <summary>
        /// 创建组合鱼
        /// </summary>
        private GameObject CreateGroupFish(byte groupKind, Transform parentTrans, bool isRed, int depth)
        {
            // Pieces use the same prefabs as full fish. The collider is turned off so only the
            // leader can be hit, and the component is disabled so the piece runs no per-frame
            // logic of its own.
            GameObject fishObj = Instantiate(Assets_Fish[groupKind]) as GameObject;
            fishObj.transform.parent = parentTrans;
            
            if (isRed)
            {
                // A red piece (the one kind 23 creates) sits 25 units left of its parent; other
                // pieces are centred.
                fishObj.transform.localPosition = new Vector3(-25, 0, 0);
            }
            else
            {
                fishObj.transform.localPosition = Vector3.zero;
            }
            fishObj.collider.enabled = false;//这样可以复用大的，不用生成小的，但是需要把碰撞关闭
            Fish_40000108 fish = fishObj.GetComponent<Fish_40000108>();
            fish.SetFishDepth(depth);
            fish.GroupFishKind = groupKind;
            fish.SetGroupFishScale();
            fish.enabled = false;
            return fishObj;
        }
        #endregion

        #region 按钮事件、处理事件
        /// <summary>
        /// Shows UIBtn_AutoShot while auto-shot is on and UIBtn_CancelAutoShot while it is off, and
        /// stores the state in IsAutoShot.
        /// </summary>
        private void SetIsAutoShot(bool isSetAutoShot)
        {
            if (isSetAutoShot)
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
        /// <summary>
        /// A click first dismisses an open settlement panel or other popup; auto-shot is turned on
        /// only when neither is open.
        /// </summary>
        private void OnBtnAutoShot()
        {
            if (UI_Settlement != null)
            {
                UI_Settlement.OnBtnClose();
            }
            else if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }
            else
            {
                // The assignment inside the argument sets IsAutoShot before SetIsAutoShot sets it
                // again.
                SetIsAutoShot(IsAutoShot = true);
            }
            
        }

        private void OnBtnCancelAutoShot()
        {
            SetIsAutoShot(IsAutoShot = false);
        }

        /// <summary>
        /// Toggles the settlement panel: an open one is closed; otherwise any other popup is
        /// destroyed, the lock is dropped and the panel is loaded.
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
            Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            if (MyPlayerGroup.FollowTargetFish != null)
            {
                Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
            }
           
            StartCoroutine(JieSuanLoad());
        }
        /// <summary>
        /// The server request is sent only after the panel exists, and auto-shot is turned off
        /// while the panel is shown.
        /// </summary>
        private IEnumerator JieSuanLoad()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_JS.u3d"));
            yield return assets;
            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one ;
            assets.assetBundle.Unload(false);
            UI_Settlement = CurrentBoxObj.GetComponent<UISettlement>();
            m_GameManager.SendGameData(180, 268435459);
            SetIsAutoShot(IsAutoShot = false);
        }

        /// <summary>
        /// Same toggle pattern for the settings panel, which is removed through
        /// Loading.Instance.DestroyGameObject.
        /// </summary>
        private void OnBtnGameSet()
        {
            if (UI_GameSet != null)
            {
                Loading.Instance.DestroyGameObject(UI_GameSet.gameObject);
                return;
            }
            else if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }
            StartCoroutine(GameSetLoad());
        }
        private IEnumerator GameSetLoad()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_Set.u3d"));
            yield return assets;
            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one ;
            UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();
            assets.assetBundle.Unload(false);
            SetIsAutoShot(IsAutoShot = false);
        }

        private void OnBtnLockFish_ok()
        {
            OnBtnLockFish(true);
        }

        private void OnBtnCanSelLockFish()
        {
            OnBtnLockFish(false);
        }

        //function on click lock fish button
        public void OnBtnLockFish(bool IsCanLock)
        {
            // Turning locking off also sends an unlock for the fish being followed.
            if (IsCanLock)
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
                if (MyPlayerGroup.FollowTargetFish != null)
                {
                    Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                }
            }
        }

        //function on click speed button
        private void OnBtnSpeed()
        {
            // isSpeed shortens the shot interval in IsPlayShotGun.
            isSpeed = true;
                UIBtn_Speed.gameObject.SetActive(true);
                UIBtn_CancelSpeed.gameObject.SetActive(false);
        }

        //function on click cancel speed button
        private void OnBtnCancelSpeed()
        {
            isSpeed = false;
                UIBtn_Speed.gameObject.SetActive(false);
                UIBtn_CancelSpeed.gameObject.SetActive(true);
        }
        
        #endregion

        /// <summary>
        /// Same toggle pattern as the help panel, loading FishBase_Group into UI_Beilv.
        /// </summary>
        private void OnBtnBeilv()
        {
            if (UI_Beilv != null)
            {
                Loading.Instance.DestroyGameObject(UI_Beilv.gameObject);
                return;
            }
            else if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }
            StartCoroutine(BeilvLoad());
        }
        private IEnumerator BeilvLoad()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/FishBase_Group.u3d"));
            yield return assets;
            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;
            UI_Beilv = CurrentBoxObj.GetComponent<UIHelp_40000108>();
            assets.assetBundle.Unload(false);
            SetIsAutoShot(IsAutoShot = false);
        }

        /// <summary>
        /// Toggles the help panel in the same way; Start calls this when GameSet.IsOpenHelpOnStart
        /// is set.
        /// </summary>
        public void OnBtnHelp()
        {
            if (UI_Help != null)
            {
                Loading.Instance.DestroyGameObject(UI_Help.gameObject);
                return;
            }
            else if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }
            StartCoroutine(HelpLoad());
        }
        private IEnumerator HelpLoad()
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_Help.u3d"));
            yield return assets;
            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one ;
            UI_Help = CurrentBoxObj.GetComponent<UIHelp_40000108>();
            assets.assetBundle.Unload(false);
            SetIsAutoShot(IsAutoShot = false);
        }

        /// <summary>
        /// Shows the head of HallManager.MaqMsgList and reschedules itself every 10 s. A message
        /// with iGameID 0 is dropped and the next one is tried at once. A message that fails to
        /// parse is logged and still removed, and with an empty queue the banner is hidden.
        /// </summary>
        public void InvokeMaqMsg()
        {
            if (HallManager.MaqMsgList.Count > 0)
            {
                MSG_MAQ_MSG maqMsg = HallManager.MaqMsgList[0];
                if (maqMsg.iGameID == 0)
                {
                    HallManager.MaqMsgList.RemoveAt(0);
                    InvokeMaqMsg();
                    return;
                }
                try
                {
                    string contentStr = CommonManager.ByteArrayToString(maqMsg.szMsgContent);
                    int index = 0;
                    string newContent = string.Empty;
                    while (true)
                    {
                        // Each <| marker is followed by a colour digit, and the whole marker is 5
                        // characters long. Text before a marker is wrapped as colour + text + [-],
                        // so ab<|1|>cd<|3|> becomes MaqColors[1] ab [-] followed by MaqColors[3]
                        // cd [-]. Digits outside MaqColors use [ffffff].
                        int tempIndex = contentStr.IndexOf("<|", index);
                        if (tempIndex < 0)
                        {
                            break;
                        }
                        int moneyLevel = int.Parse(contentStr.Substring(tempIndex + 2, 1));
                        string subContentStr = string.Empty;
                        if (moneyLevel >= 0 && moneyLevel < HallManager.MaqColors.Length)
                        {
                            subContentStr = HallManager.MaqColors[moneyLevel];
                        }
                        else
                        {
                            subContentStr = "[ffffff]";
                        }
                        string oldStr = contentStr.Substring(index, tempIndex - index);
                        newContent += subContentStr + oldStr + "[-]";
                        index = tempIndex + "<|*|>".Length;// "<|*|>"
                    }
                    // Without any marker the content is shown unchanged.
                    if (string.IsNullOrEmpty(newContent))
                    {
                        newContent = contentStr;
                    }
                    Obj_ZouMaDeng.SetActive(true);
                    // The tween restarts from its beginning for each message.
                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().enabled = true;
                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                    UILbl_ZouMaDeng.text = newContent;
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.ToString());
                }
                HallManager.MaqMsgList.RemoveAt(0);
            }
            else
            {
                Obj_ZouMaDeng.SetActive(false);
            }
            Invoke("InvokeMaqMsg", 10f);
        }
        
        /// <summary>
        /// 显示一个提示的消息对话框
        /// 需要判断用的哪个对话框预设，有的带确定按钮，有的不带。
        /// 还有可能显示对错类型的图片。
        /// </summary>
        /// <param name="msg"></param>
        public void ShowBoxMsg(string msg)
        {
            // The first call while no box exists starts CreateShowBox with this text; calls made
            // while it is loading are dropped.
            if (UI_ShowBox == null)
            {
                if (!IsCreatingShowBox)
                {
                    IsCreatingShowBox = true;
                    StartCoroutine(CreateShowBox(msg));
                }
                return;
            }
            UI_ShowBox.ShowBoxMsg(msg, delegate()
            {
            }, false, false, false);
        }
        private IEnumerator CreateShowBox(string msg)
        {
            // Loaded with room ID 0, unlike the room-specific bundles elsewhere; the box also
            // becomes CurrentBoxObj, so opening the settlement, settings, Beilv or help panel
            // destroys it.
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, true, "/Prefab/NGUI/ShowMsgBox.u3d"));
            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;
            assets.assetBundle.Unload(false);
            UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
            IsCreatingShowBox = false;
            if (UI_ShowBox != null)
            {
                // With UI_ShowBox now set, this call shows the text directly.
                ShowBoxMsg(msg);
            }
        }

        #region public propoty
        static NGUIButtonEvent.ButtonEvent oj;
        
        //分控制游戏初始化数据的管理器和控制界面的管理器
        public GameManager_40000108 m_GameManager
        {
            // Shortcut to the game manager's singleton, read on every use; nothing is cached here.
            get
            {
                return GameManager_40000108.Instance;
            }
        }
        static GameUIManager_40000108 myInstance;
        /// <summary>
        /// Found with FindObjectOfType on first use and cached; it stays null if no such component
        /// is in the scene.
        /// </summary>
        public static GameUIManager_40000108 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameUIManager_40000108)) as GameUIManager_40000108;
                }
                return myInstance;
            }
        }
        #endregion
    }
}
