/*
 * Runs the client scene for one fishing room. Awake builds six player seats, and Start loads fish,
 * particle and sound bundles; only after those loads does it tell the game manager to start
 * listening for server data. Each frame, Update reads keyboard and mouse to aim, fire, lock
 * targets, change the cannon level and count down an idle-quit timer, sending shoot and lock
 * messages through the game manager. Server hit results arrive in HandleHitFish, which finds the
 * fish in the kind-keyed FishList, picks a death branch by fish kind and hands off to coroutines
 * for coins, particles, sounds and removal. Menus and message boxes load from bundles on demand
 * under Parent_SecondUI, and CurrentBoxObj refers to the most recently opened box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game_Fish;
using Object = UnityEngine.Object;

namespace Game_40000104
{
    /// <summary>
    /// Reached through the static Instance property; several methods below go through Instance, not
    /// this, to reach shared counters and the local seat.
    /// </summary>
    public class GameUIManager_40000104 : MonoBehaviour
    {
        /// <summary>
        /// 游戏预制件
        /// </summary>
        public GameObject Pre_PlayerGroup_Up;              //游戏预制件_北
        /// <summary>
        /// Awake instantiates this prefab for seats 0–2 and the Up prefab for seats 3–5, replacing
        /// whatever PlayerGroups held in the inspector.
        /// </summary>
        public GameObject Pre_PlayerGroup_Down;            //游戏预制件_南
        /// <summary>
        /// Hidden in Start; the flag IsYuZhenNote, not this object, is what stops firing in
        /// IsPlayShotGun.
        /// </summary>
        public GameObject Obj_YuZhenNote;                  //鱼阵提示对象
        /// <summary>
        /// Shown by Update once the player has not fired for iClientNotOperateTipTimes seconds, and
        /// hidden again by the next shot action.
        /// </summary>
        public GameObject Obj_ExitNote;                    //退出提示对象
        /// <summary>
        /// Start turns this off when GameSet.QualityLevel is 0.
        /// </summary>
        public GameObject Obj_SceneWave;                    //海浪和涟漪
        /// <summary>
        /// Toggled by InvokeMaqMsg: shown while a ticker message is displayed, hidden when the
        /// queue is empty.
        /// </summary>
        public GameObject Obj_ZouMaDeng;                    //走马灯对象
        /// <summary>
        /// Update writes the whole seconds left before the idle quit into this label.
        /// </summary>
        public UILabel UILbl_ExitTime;                  //退出时间
        /// <summary>
        /// Receives the colour-tagged text built by InvokeMaqMsg.
        /// </summary>
        public UILabel UILbl_ZouMaDeng;                  //走马灯内容
        public UIButton UIBtn_Chat;                  //聊天
        /// <summary>
        /// The two auto-shot buttons act as one toggle: InitEvent wires each to the opposite
        /// action, and SetIsAutoShot shows one and hides the other.
        /// </summary>
        public UIButton UIBtn_AutoShot;                  //自动射击
        public UIButton UIBtn_CancelAutoShot;            //取消自动射击
        /// <summary>
        /// Same toggle pattern as the auto-shot pair, driven by OnBtnLockFish.
        /// </summary>
        public UIButton UIBtn_LoackFish;                //锁定鱼
        public UIButton UIBtn_CancelLockFish;            //取消锁定鱼
        /// <summary>
        /// Same toggle pattern again, driven by OnBtnSpeed and OnBtnCancelSpeed.
        /// </summary>
        public UIButton UIBtn_Speed;                //加速射击
        public UIButton UIBtn_CancelSpeed;            //取消加速射击
        /// <summary>
        /// Opens the rate panel through OnBtnBeilv.
        /// </summary>
        public UIButton UIBtn_beilv;
        /// <summary>
        /// Wired to OnBtnJieSuan, which the Escape key in Update also calls.
        /// </summary>
        public UIButton UIBtn_JieSuan;                  //结算
        public UIButton UIBtn_GameSet;                  //游戏设置
        public UIButton UIBtn_Help;                   //游戏帮助
        /// <summary>
        /// 声音组件
        /// </summary>
        public AudioSource Audio_GameBG;
        /// <summary>
        /// Plays AudioClip_HitCoin in HandleHitFish only when the hit belongs to the local seat.
        /// </summary>
        public AudioSource Audio_HitAudio;
        /// <summary>
        /// Plays AudioClip_Shot once for each bullet that IsPlayShotGun fires.
        /// </summary>
        public AudioSource Audio_ShotAudio;
        /// <summary>
        /// Used by PlayBigEffectAudio for the kind 20–22 rewards.
        /// </summary>
        public AudioSource Audio_BigEffect;
        /// <summary>
        /// Plays the wave clip loaded in ChangeSence.
        /// </summary>
        public AudioSource Audio_Wave;
        public AudioSource Audio_tiane;
        /// <summary>
        /// Plays AudioClip_SwitchSilo when ChangGunCode changes the cannon level.
        /// </summary>
        public AudioSource Audio_Gun;
        /// <summary>
        /// Sources for death sounds; PlayFishDeathAudioClip uses the first one that is not playing.
        /// </summary>
        public AudioSource[] Audio_DeadFishs;

        /// <summary>
        /// 声音资源
        /// </summary>
        public AudioClip AudioClip_HitCoin;
        public AudioClip AudioClip_Shot;
        public AudioClip AudioClip_SwitchSilo;
        public AudioClip AudioClip_BigEffect;


        /// <summary>
        /// 资源
        /// </summary>
        public Object[] FishAssets = new Object[32];                              //鱼资源
        private Dictionary<string, Object> Dic_Assets_FishDead = new Dictionary<string, Object>();
        /// <summary>
        /// Filled in InitAsset with particle prefabs keyed by asset name. CreateXiao and the freeze
        /// and thaw effects instantiate only keys found here, and do nothing for other names.
        /// </summary>
        private Dictionary<string, Object> Dic_Assets_Particle = new Dictionary<string, Object>();   //特效资源
        [HideInInspector]
        public Texture Texture_AimBlue;                   //练习场的瞄准图标
        [HideInInspector]
        public Texture Texture_AimGreen;                  //练习场的瞄准图标
        public UIToggle UIToggle_QuanPing;                  //全屏Toggle

        /// <summary>
        /// 游戏组件
        /// </summary>
        public UIPlayerGroup_40000104[] PlayerGroups;     //玩家组件列表
        /// <summary>
        /// Registry of live fish keyed by btFishKind. Lookups, hit handling, target hotkeys and
        /// full-screen effects all scan it, so a fish that is not added here cannot be found by a
        /// hit message. The four helpers below lock on it; the loops elsewhere in this class read
        /// it directly.
        /// </summary>
        public Dictionary<int, List<Fish_40000104>> FishList = new Dictionary<int, List<Fish_40000104>>();   //游戏场景里的鱼列表
        /// <summary>
        /// An entry is added when a kind-23 fish dies outside GameState_FishZhen. CreateCircleFish
        /// consumes it, matching on dwFishID and using the stored position as the formation centre.
        /// </summary>
        public List<BaiFaBaiZhong> Fish_point = new List<BaiFaBaiZhong>();// 百发百中的鱼列表 
        /// <summary>
        /// Kind-30 fish that PlayDeadAnimation has started to kill. CreateCircleFish looks up and
        /// removes the entry whose ID matches its message; InvokeChangeSceneEnd clears the list.
        /// </summary>
        private List<Fish_40000104> DeadRedFishList = new List<Fish_40000104>();
        public Transform Parent_GameUI;              //游戏UI父对象
        public Transform Parent_FirstUI;                  //一级UI，父对象：鱼，子弹，特效等
        public Transform Parent_SecondUI;                  //二级UI，父对象：退出，设置，结算等
        /// <summary>
        /// CreateFish parents new fish here, and the death paths move fish back here before
        /// animating them.
        /// </summary>
        public Transform Parent_Fish;                   //鱼的父对象
        public Transform Trans_WaterWave;                   //水波
        /// <summary>
        /// During a scene change the new image sits in backgroundWidget while Update lowers value
        /// from 1; InvokeChangeSceneEnd then copies the image into foregroundWidget.
        /// </summary>
        public UISlider BackgroundSlider;                   //用于背景图切换的UISlider
        public UILabel UILbl_RoomName;                 //房间名

        /// <summary>
        /// 等待资源加载时间
        /// </summary>
        private float ChangeSceneTime = 0;
        /// <summary>
        /// Loaded from the FishH bundle in InitAsset, together with Bullets_LongXiaoJiuTian_.
        /// </summary>
        [HideInInspector]
        public GameObject LongXiaoJiutian;
        public GameObject Partical_LXJT_GetFish_DSY; // 播放得分
        [HideInInspector]
        public GameObject Bullets_LongXiaoJiuTian_;


        /// <summary>
        /// 死亡动画对象
        /// </summary>
        public GameObject Object_Fish_E0101;

        /// <summary>
        /// 金币特效对象
        /// </summary>
        public GameObject MoneyAnimation_1;
        public GameObject MoneyAnimation_2;

        /// <summary>
        /// 射击间隔时间
        /// </summary>
        private float ShotGunIntervalTime = 0;

        /// <summary>
        /// 鱼停止游动的时间
        /// </summary>
        [HideInInspector]
        public float FishStopTime = 0;

        /// <summary>
        /// 鱼停止的ID
        /// </summary>
        [HideInInspector]
        public uint FishStopID = 0;

        /// <summary>
        /// 当前玩家
        /// </summary>
        [HideInInspector]
        public UIPlayerGroup_40000104 MyPlayerGroup;

        /// <summary>
        /// 鼠标方向
        /// </summary>
        private Vector3 MouseDiretion;

        /// <summary>
        /// RotationGun casts a ray from this camera to detect when the pointer is over an object
        /// tagged paozuo.
        /// </summary>
        public Camera UICamera;

        public Camera FishCamera;
        /// <summary>
        /// 是否自动射击
        /// </summary>
        public bool IsAutoShot = false;

        /// <summary>
        /// 是否进行射击操作
        /// </summary>
        public bool IsShotAction = false;

        /// <summary>
        /// 震动控制组件
        /// </summary>
        public CameraShake ShakeControl;

        /// <summary>
        /// 结算对象
        /// </summary>
        [HideInInspector]
        public UISettlement UI_Settlement;

        /// <summary>
        /// 游戏设置对象
        /// </summary>
        [HideInInspector]
        public UIGameSet UI_GameSet;

        /// <summary>
        /// 游戏帮助对象
        /// </summary>
        [HideInInspector]
        public UIHelp UI_Help;
        /*
         * 游戏倍率对象
         * 
        */ 
        public UIHelp UI_Beilv;

        /// <summary>
        /// 信息提示对话框
        /// </summary>
        private UIShowBox UI_ShowBox;
        /// <summary>
        /// Set while ShowBoxMsg downloads the box prefab; calls that arrive during that download
        /// return without showing their text.
        /// </summary>
        private bool IsCreatingShowBox = false;

        /// <summary>
        /// 当前的盒子组件
        /// </summary>
        private GameObject CurrentBoxObj;

        /// <summary>
        /// 鱼阵提示
        /// </summary>
        [HideInInspector]
        public bool IsYuZhenNote = false;

        /// <summary>
        /// 是否长按鼠标
        /// </summary>
        [HideInInspector]
        public bool IsPressMouse = false;

        #region 状态

        /// <summary>
        /// Seconds since the last shot action. Update resets it to 0 whenever the player fires and
        /// compares it with iClientNotOperateTipTimes.
        /// </summary>
        private float ShotTimeOut = 0;

        /// <summary>
        /// Seconds the idle warning has been visible. Example with iClientExitTimes 30: after 12.4
        /// s the label shows 30 - 12 = 18, and at 30 s GameBase_QuitGame is called.
        /// </summary>
        private float ExitTimeOut = 0;

        /// <summary>
        /// 终点效果对象
        /// </summary>
        private GameObject Obj_DingEffect;

        /// <summary>
        /// 鼠标星星效果对象
        /// </summary>
        private Transform Trans_MouseStarEffect;

        #endregion

        /// <summary>
        /// Start sets this to true through OnBtnLockFish_ok; the lock buttons change it afterwards.
        /// </summary>
        public bool IsCanLockFish = true;	//是否可以锁定鱼 
        /// <summary>
        /// Rolling draw-order counter read through GetFishLayer. Each read steps it by 2, and it
        /// wraps at 2000.
        /// </summary>
        private int FishLayer = 1;	//鱼深度值

        /// <summary>
        /// Cache for Instance; it stays null until a lookup finds a component in the scene.
        /// </summary>
        private static GameUIManager_40000104 myInstance;

        /// <summary>
        /// If no GameUIManager_40000104 is in the scene, this returns null and repeats the type
        /// search on the next access.
        /// </summary>
        public static GameUIManager_40000104 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameUIManager_40000104)) as GameUIManager_40000104;
                }
                return myInstance;
            }
        }

        /// <summary>
        /// Reads GameManager_40000104.Instance on every access, so it follows whatever object that
        /// property currently returns.
        /// </summary>
        public GameManager_40000104 m_GameManager
        {
            get
            {
                return GameManager_40000104.Instance;
            }
        }

        /// <summary>
        /// Scans only the list for btFishKind, so the caller must pass the kind the fish was stored
        /// under; HandleHitFish maps kind 99 to 25 for this lookup. Returns null when the kind has
        /// no list or no ID matches.
        /// </summary>
        public Fish_40000104 GetInFishList(int btFishKind, uint dwFishID)
        {
            lock (FishList)
            {
                if (FishList.ContainsKey(btFishKind))
                {
                    foreach (Fish_40000104 tempFish in FishList[btFishKind])
                    {
                        if (tempFish.FishData.dwFishID == dwFishID)
                        {
                            return tempFish;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the fish was in the list for its own kind; AddFishToPool uses
        /// this result to choose between a coroutine wait and a delayed Destroy. A list that
        /// becomes empty stays in the dictionary under its key.
        /// </summary>
        public bool RemoveFishInFishList(Fish_40000104 aFish)
        {
            lock (FishList)
            {
                if (FishList.ContainsKey(aFish.FishData.btFishKind))
                {
                    bool isRemove = FishList[aFish.FishData.btFishKind].Remove(aFish);
                    if (!isRemove)
                    {
                        Debug.LogError("没删除,或没找到 : " + aFish.FishData.btFishKind);
                    }
                    return isRemove;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the list on the first fish of a kind. There is no duplicate check, so adding the
        /// same fish twice stores two entries, and one RemoveFishInFishList call leaves the other
        /// behind.
        /// </summary>
        public void AddFishInFishList(Fish_40000104 aFish)
        {
            lock (FishList)
            {
                if (FishList.ContainsKey(aFish.FishData.btFishKind))
                {
                    FishList[aFish.FishData.btFishKind].Add(aFish);
                }
                else
                {
                    List<Fish_40000104> tempFish = new List<Fish_40000104>();
                    tempFish.Add(aFish);
                    FishList.Add(aFish.FishData.btFishKind, tempFish);
                }
            }
        }

        /// <summary>
        /// Destroys every fish GameObject still alive, then empties the dictionary under the same
        /// lock. The Unity bool test skips entries whose objects were already destroyed.
        /// </summary>
        public void CrearAllFishInFishList()
        {
            lock (FishList)
            {
                foreach (List<Fish_40000104> FF in FishList.Values)
                {
                    foreach (Fish_40000104 item in FF)
                    {
                        if (item)
                        {
                            Destroy(item.gameObject);
                        }
                    }
                }
                FishList.Clear();
            }
        }

        /// <summary>
        /// 从鱼队列获取一个索引
        /// </summary>
        public int GetFishLayer
        {
            // Each read adds 2 to FishLayer and returns the new value, so 10 becomes 12. Once the
            // counter reaches 2000, it restarts at 0 and re-layers every listed fish before
            // returning. Ordinary fish read this getter recursively and get 2, 4, 6 and so on.
            // Kinds 20–22 use one read, giving that value to their GroupFish1 and that value minus
            // 3 to themselves. Kinds 23, 24, 29 and 30 receive fixed depths above the rolling
            // range. With three ordinary fish listed, they get 2, 4 and 6, and the getter returns
            // 6.
            get
            {
                if (FishLayer >= 2000)
                {
                    FishLayer = 0;
                    foreach (List<Fish_40000104> aaFF in FishList.Values)
                    {
                        foreach (Fish_40000104 FF in aaFF)
                        {
                            switch (FF.FishData.btFishKind)
                            {
                                case 20:
                                case 21:
                                case 22:
                                    int needFishLayer = GetFishLayer;
                                    if (FF.GroupFish1)
                                    {
                                        FF.GroupFish1.GetComponent<Fish_40000104>().SetFishDepth(needFishLayer);
                                        FF.SetFishDepth(needFishLayer - 3);
                                    }
                                    break;
                                case 23:
                                    FF.SetFishDepth(2005);
                                    break;
                                case 24:
                                    FF.SetFishDepth(2020);
                                    break;
                                case 29:
                                    FF.SetFishDepth(2006);
                                    break;
                                case 30:
                                    FF.SetFishDepth(2007);
                                    break;
                                default:
                                    FF.SetFishDepth(GetFishLayer);
                                    break;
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
        /// Builds the six seats before any Start runs, so later code can index PlayerGroups by seat
        /// direction 0–5; each seat's Direction equals its array index.
        /// </summary>
        void Awake()
        {
            #region 强行创建玩家组件

            PlayerGroups = new UIPlayerGroup_40000104[6];

            //创建Down对象
            for (int i = 0; i < 3; i++)
            {
                // Bottom row x positions from left to right: seat 0 at -380, seat 1 at -30, seat 2
                // at 320.
                float X = 0;
                if (i == 0)
                {
                    X = -380;
                }
                else if (i == 1)
                {
                    X = -30;
                }
                else if (i == 2)
                {
                    X = 320;
                }

                GameObject go = Instantiate(Pre_PlayerGroup_Down) as GameObject;
                go.transform.parent = Parent_GameUI;
                go.transform.localPosition = new Vector3(X, 0, 0);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.name = "Player_" + i;
                PlayerGroups[i] = go.GetComponent<UIPlayerGroup_40000104>();
                PlayerGroups[i].Init();
                PlayerGroups[i].Direction = i;
            }

            //创建Up对象
            for (int i = 0; i < 3; i++)
            {
                // The top row reverses the order, so seat 3 sits at x 320 above seat 2, and seat 5
                // sits at -380 above seat 0.
                float X = 0;
                if (i == 0)
                {
                    X = 320;
                }
                else if (i == 1)
                {
                    X = -30;
                }
                else if (i == 2)
                {
                    X = -380;
                }

                GameObject go = Instantiate(Pre_PlayerGroup_Up) as GameObject;
                go.transform.parent = Parent_GameUI;
                go.transform.localPosition = new Vector3(X, 0, 0);
                go.transform.localScale = Vector3.one;
                // Top seats are turned 180° about z, which flips the whole seat relative to the
                // bottom row.
                go.transform.localEulerAngles = new Vector3(0, 0, 180);
                go.name = "Player_" + (i + 3);
                PlayerGroups[(i + 3)] = go.GetComponent<UIPlayerGroup_40000104>();
                PlayerGroups[(i + 3)].Init();
                PlayerGroups[(i + 3)].Direction = (i + 3);
            }
            #endregion 创建玩家组件
        }

        void Start()
        {
            // Runs before InitEvent, so it only sets the lock state and button visibility; the
            // click bindings are added next.
            OnBtnLockFish_ok();//默认是启用锁鱼功能
            InitEvent();//事件绑定
            // Needs layers named Fish and Bullet. After these calls fish pass through fish and
            // bullets pass through bullets; collisions between fish and bullets are not affected.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"), LayerMask.NameToLayer("Fish"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));

            // The overlays start hidden; InvokeMaqMsg, ChangeSence and Update show them later.
            Obj_ZouMaDeng.SetActive(false);
            BackgroundSlider.thumb.gameObject.SetActive(false);
            Obj_YuZhenNote.SetActive(false);
            Obj_ExitNote.SetActive(false);

            //开始播放背景前情处理
            StartCoroutine(PlayBackgroundMusic());
            // The two coroutines run spread over later frames, while the pool setup below finishes
            // in this frame. InitAsset calls GameBase_StartListenData only after its last bundle,
            // so that call comes after FishAssets and the particle table are filled.
            StartCoroutine(InitAsset());

            GamePoolManager_40000104.Instance.InitAsset();	//对象池资源初始化
            GamePoolManager_40000104.Instance.InitBulletPool();	//子弹对象池初始化
            GamePoolManager_40000104.Instance.InitNetPool();	//网对象池初始化
            GamePoolManager_40000104.Instance.InitMoneyGoldPool();	//金币对象池初始化
            GamePoolManager_40000104.Instance.InitThunderPool();	//闪电对象池初始化
            GamePoolManager_40000104.Instance.InitMoneyNumPool();

            if (GameSet.QualityLevel == 0)
            {
                Obj_SceneWave.SetActive(false);
            }
        }

        /// <summary>
        /// Index of the last background track played; -1 before the first pick.
        /// </summary>
        private int OldBGAudioIndex = -1;
        /// <summary>
        /// Picks a track from 0–2 that differs from the last one, downloads its bundle, plays the
        /// main asset at BGMusicVolume and unloads the bundle while keeping the clip. Started from
        /// Start, from InvokeChangeSceneEnd and from the kind-24 death paths.
        /// </summary>
        public IEnumerator PlayBackgroundMusic()
        {
            int num = 0;
            // Up to five random draws. If all five repeat the previous index, OldBGAudioIndex
            // stays unchanged and the same track plays again. Example: previous 1 and draws 1, 1,
            // 2 pick track 2.
            while (num < 5)
            {
                int index = UnityEngine.Random.Range(0, 3);
                if (index != OldBGAudioIndex)
                {
                    OldBGAudioIndex = index;
                    break;
                }
                num++;
            }
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/BackGround/BG" + OldBGAudioIndex + ".u3d"));
            yield return assets;
            if (assets != null)
            {
                AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;
                Audio_GameBG.clip = audioClip;
                Audio_GameBG.volume = GameSet.BGMusicVolume;
                Audio_GameBG.Play();
                // Unload(false) frees the bundle but keeps the loaded clip, which Audio_GameBG is
                // still playing.
                assets.assetBundle.Unload(false);
            }
            else
            {
                Debug.LogError("assets==null@@@@ OldBGAudioIndex:" + OldBGAudioIndex);
            }
            assets.Dispose();
        }

        /// <summary>
        /// Downloads ten fish bundles one after another and fills FishAssets by kind: A 1–9, B
        /// 10–13, C 14–16, D 17, E 24, F 18, G 19 and 28, H 20–23, 29 and 30 plus the two
        /// LongXiaoJiuTian bullet prefabs, I 25 and 31, J 26 and 27. It then loads eleven particle
        /// prefabs into Dic_Assets_Particle and starts server data listening.
        /// </summary>
        IEnumerator InitAsset()
        {
            Debug.Log("开始初始化鱼 111111");
            Object temp;
            #region 资源加载
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishA.u3d")))
            {
                yield return assets;
                // Prefab names are zero-padded to two digits, so index 5 loads Fish_05 and index
                // 12 loads Fish_12.
                for (int index = 1; index <= 9; index++)
                {
                    Debug.Log("Fish_" + string.Format("{0:D2}", index));
                    FishAssets[index] = temp = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", index));
                    // Yielding the loaded object waits one frame, which spreads the loads over
                    // several frames.
                    yield return temp;
                }
                // Each bundle is unloaded with false, so the prefabs already stored in FishAssets
                // stay usable.
                assets.assetBundle.Unload(false);
            }

            #region 鱼资源初始化

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishB.u3d")))
            {
                yield return assets;
                for (int index = 10; index <= 13; index++)
                {
                    Debug.Log("Fish_" + string.Format("{0:D2}", index));
                    FishAssets[index] = temp = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", index));
                    yield return temp;
                }
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishC.u3d")))
            {
                yield return assets;
                for (int index = 14; index <= 16; index++)
                {
                    Debug.Log("Fish_" + string.Format("{0:D2}", index));
                    FishAssets[index] = temp = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", index));
                    yield return temp;
                }
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishD.u3d")))
            {
                yield return assets;
                Debug.Log("Fish_17");
                FishAssets[17] = temp = assets.assetBundle.Load("Fish_17");
                yield return temp;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishE.u3d")))
            {
                yield return assets;
                Debug.Log("Fish_24");
                FishAssets[24] = temp = assets.assetBundle.Load("Fish_24");
                yield return temp;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishF.u3d")))
            {
                yield return assets;
                Debug.Log("Fish_18");
                FishAssets[18] = temp = assets.assetBundle.Load("Fish_18");
                yield return temp;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishG.u3d")))
            {
                yield return assets;
                FishAssets[19] = temp = assets.assetBundle.Load("Fish_19");
                yield return temp;
                FishAssets[28] = temp = assets.assetBundle.Load("Fish_28");
                yield return temp;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishH.u3d")))
            {
                yield return assets;
                for (int index = 20; index <= 23; index++)
                {
                    Debug.Log("Fish_" + string.Format("{0:D2}", index));
                    FishAssets[index] = temp = assets.assetBundle.Load("Fish_" + string.Format("{0:D2}", index));
                    yield return temp;
                }
                FishAssets[29] = temp = assets.assetBundle.Load("Fish_29");
                yield return temp;
                FishAssets[30] = temp = assets.assetBundle.Load("Fish_30");
                yield return temp;

                // Both outcomes are logged with LogError: one reports that the prefab resolved,
                // the other that it did not.
                LongXiaoJiutian = assets.assetBundle.Load("Bullets_LongXiaoJiuTianBig") as GameObject;
                if (LongXiaoJiutian == null)
                {
                    Debug.LogError("LongXiaoJiutian    ---------:  isnull");
                }
                else
                {
                    Debug.LogError("LongXiaoJiutian    ---------:  isNOTnull");
                }
                Bullets_LongXiaoJiuTian_ = assets.assetBundle.Load("Bullets_LongXiaoJiuTian") as GameObject;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishI.u3d")))
            {
                yield return assets;
                FishAssets[25] = temp = assets.assetBundle.Load("Fish_25");
                yield return temp;
                FishAssets[31] = temp = assets.assetBundle.Load("Fish_31");
                yield return temp;
                assets.assetBundle.Unload(false);
            }

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishJ.u3d")))
            {
                yield return assets;
                FishAssets[26] = temp = assets.assetBundle.Load("Fish_26");
                yield return temp;
                FishAssets[27] = temp = assets.assetBundle.Load("Fish_27");
                yield return temp;
                assets.assetBundle.Unload(false);
            }
            #endregion 鱼资源初始化

            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/Particles.u3d")))
            {
                yield return assets;
                // These names become the keys that CreateXiao and the freeze effects later look
                // up.
                List<string> particleNameList = new List<string>();
                particleNameList.Add("Partical_Frozen_DSY");
                particleNameList.Add("Partical_ThawFish_DSY");
                particleNameList.Add("Particle_3Y_DSY");
                particleNameList.Add("Particle_4X_DSY");
                particleNameList.Add("Particle_Boom_DSY");
                particleNameList.Add("Particle_ChinaFish_DSY");
                particleNameList.Add("Particle_IceBoom_DSY");
                particleNameList.Add("Particle_IceFrozen_DSY");
                particleNameList.Add("Particle_LXJT_DSY");
                particleNameList.Add("Particle_Muchuan_DSY");
                particleNameList.Add("Particle_Yuanpan_DSY");

                for (int i = 0; i < particleNameList.Count; i++)
                {
                    Debug.Log(particleNameList[i]);
                    Object obj_Particle = null;
                    // Loaded as type GameObject so CreateXiao and the freeze effects can
                    // instantiate it and cast the result.
                    obj_Particle = temp = assets.assetBundle.Load(particleNameList[i], typeof(GameObject));
                    yield return temp;
                    // Dictionary.Add throws on a repeated key, so a second run of InitAsset on the
                    // same instance would stop here.
                    Dic_Assets_Particle.Add(particleNameList[i], obj_Particle);
                }
                assets.assetBundle.Unload(false);
            }
            #endregion 资源加载
            Debug.LogError("初始化资源完成!!!!");
            // Reached only after every bundle above has loaded; an exception in any download ends
            // the coroutine before this call.
            m_GameManager.GameBase_StartListenData();
        }

        #region 事件绑定
        /// <summary>
        /// EventDelegate.Set replaces any existing handlers. Each on/off pair is wired crosswise:
        /// the button shown while a mode is on switches it off, and its partner switches it on.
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
        #endregion 事件绑定

        #region 关键逻辑处理
        /// <summary>
        /// ID of the last big fish locked by the W/Up key; the next press picks the first candidate
        /// with a larger ID.
        /// </summary>
        private uint BigFishID = 0; //大炮锁定鱼ID 标识
        /// <summary>
        /// Same role as BigFishID, for the S/Down key and kind-30 fish.
        /// </summary>
        private uint RedFishID = 0;   //大炮锁定红色鱼ID  标识
        /// <summary>
        /// Last mouse position used for aiming; RotationGun recomputes the gun angle only when the
        /// position differs.
        /// </summary>
        private Vector3 OldMouseVect = Vector3.zero;
        private Vector3 NewMouseVect = Vector3.zero;
        private bool IsJiaSuShot;
        /// <summary>
        /// The timers at the top count down every frame whatever the seat state. Everything that
        /// reads input runs only once MyPlayerGroup is set and the game manager has its config
        /// data.
        /// </summary>
        void Update()
        {
            // ChangeSence sets ChangeSceneTime to 4 s. The slider drops 0.25 per second, so from 1
            // it reaches 0 as the wait ends. The thumb tween then replays from its start, and
            // InvokeChangeSceneEnd runs one second later.
            if (ChangeSceneTime > 0)
            {
                ChangeSceneTime -= Time.deltaTime;
                BackgroundSlider.value -= 0.25f * Time.deltaTime;
                if (ChangeSceneTime <= 0)
                {
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();
                    Invoke("InvokeChangeSceneEnd", 1);
                }
            }

            // Counted down here and zeroed by InvokeChangeSceneEnd.
            if (FishStopTime > 0)
            {
                FishStopTime -= Time.deltaTime;
            }

            //松开鼠标
            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                // Releasing either mouse button stops press-and-hold firing.
                IsPressMouse = false;
            }

            // The game manager's PaoDianLeftTime is decremented here each frame while positive.
            if (m_GameManager.PaoDianLeftTime > 0)
            {
                m_GameManager.PaoDianLeftTime -= Time.deltaTime;
            }

            // Cooldown set by IsPlayShotGun; firing waits until it is 0 or below.
            if (ShotGunIntervalTime > 0)
            {
                ShotGunIntervalTime -= Time.deltaTime;
            }

            if (MyPlayerGroup != null && m_GameManager.HasReceiveConfigData)
            {
                // Escape first sends an unlock for the current target, then calls OnBtnJieSuan,
                // which closes an open settlement panel or opens a new one.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (MyPlayerGroup.FollowTargetFish != null)
                    {
                        //取消锁定鱼
                        Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                    }
                    //关闭界面
                    OnBtnJieSuan();
                }

                // Target hotkeys are ignored during GameState_Jiesuan, which ChangeSence also sets
                // for the length of a scene change.
                if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan)
                {
                    // W/Up cycles through big fish of kinds 17–28 and 30, with candidates kept in
                    // dictionary and list order, not ID order. It locks the first candidate whose
                    // ID exceeds BigFishID, and otherwise wraps to the first candidate. Example:
                    // candidates in order 40, 12, 55 with BigFishID 40 give 55; the next press
                    // finds nothing above 55 and locks 40.
                    if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))//打出最大的鱼
                    {
                        List<Fish_40000104> FishList_ = new List<Fish_40000104>();
                        foreach (List<Fish_40000104> item in FishList.Values)
                        {
                            foreach (Fish_40000104 aFish in item)
                            {
                                if ((aFish.FishData.btFishKind >= 17 && aFish.FishData.btFishKind <= 28) || aFish.FishData.btFishKind == 30)
                                {
                                    FishList_.Add(aFish);
                                }
                            }
                        }
                        bool Isok = false;
                        for (int i = 0; i < FishList_.Count; i++)
                        {
                            if (FishList_[i].FishData.dwFishID > BigFishID)
                            {
                                Isok = true;
                                BigFishID = FishList_[i].FishData.dwFishID;
                                Send_LockFish(true, FishList_[i].FishData.dwFishID, FishList_[i]);
                                break;
                            }
                        }
                        // No candidate had a larger ID, so selection wraps to the first in list
                        // order; with no candidates, nothing is locked.
                        if (!Isok)
                        {
                            if (FishList_.Count > 0)
                            {
                                BigFishID = FishList_[0].FishData.dwFishID;
                                Send_LockFish(true, FishList_[0].FishData.dwFishID, FishList_[0]);
                            }
                        }
                    }
                    else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))//打出最大的红色鱼
                    {
                        // S/Down runs the same cycle over kind-30 fish only, tracked with
                        // RedFishID.
                        List<Fish_40000104> FishList_ = new List<Fish_40000104>();
                        foreach (List<Fish_40000104> item in FishList.Values)
                        {
                            foreach (Fish_40000104 aFish in item)
                            {
                                if (aFish.FishData.btFishKind == 30)
                                {
                                    FishList_.Add(aFish);
                                }
                            }
                        }
                        bool Isok = false;
                        for (int i = 0; i < FishList_.Count; i++)
                        {
                            if (FishList_[i].FishData.dwFishID > RedFishID)
                            {
                                Isok = true;
                                RedFishID = FishList_[i].FishData.dwFishID;
                                Send_LockFish(true, FishList_[i].FishData.dwFishID, FishList_[i]);
                                break;
                            }
                        }
                        if (!Isok)
                        {
                            if (FishList_.Count > 0)
                            {
                                RedFishID = FishList_[0].FishData.dwFishID;
                                Send_LockFish(true, FishList_[0].FishData.dwFishID, FishList_[0]);
                            }
                        }
                    }
                }
                // Releasing any target key unlocks, so a hotkey lock lasts only while the key is
                // held.
                if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
                {
                    if (MyPlayerGroup.FollowTargetFish != null)
                    {
                        //取消锁定鱼
                        Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                    }
                }

                // Space, a held mouse button or auto-shot each count as firing this frame.
                IsShotAction = Input.GetKey(KeyCode.Space) || IsPressMouse || IsAutoShot;

                ShotTimeOut += Time.deltaTime;

                if (IsShotAction)
                {
                    // A shot action restarts the idle timer, hides the exit note if it was showing
                    // and resets its countdown.
                    ShotTimeOut = 0;

                    if (ExitTimeOut > 0)
                    {
                        Obj_ExitNote.SetActive(false);
                    }
                    ExitTimeOut = 0;
                }

                // After iClientNotOperateTipTimes idle seconds, the exit note appears and
                // ExitTimeOut starts counting toward iClientExitTimes.
                if (ShotTimeOut >= m_GameManager.ConfigData.iClientNotOperateTipTimes)
                {
                    // ExitTimeOut is still 0 only on the first idle frame past the threshold, so
                    // the note is activated once per idle stretch.
                    if (ExitTimeOut <= 0)
                    {
                        ExitTimeOut = 0;
                        Obj_ExitNote.SetActive(true);
                    }

                    ExitTimeOut += Time.deltaTime;

                    // The cast truncates, so with iClientExitTimes 10 and 3.7 s elapsed the label
                    // shows 7.
                    int second = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut;

                    if (second <= 0)
                    {
                        // Quitting returns at once, so aiming, firing and the level keys are
                        // skipped in this last frame.
                        m_GameManager.GameBase_QuitGame();
                        return;
                    }

                    UILbl_ExitTime.text = second.ToString();

                }

                // Aiming runs before firing, so a bullet fired this frame uses the updated gun
                // angle.
                RotationGun();//旋转炮台

                if (IsShotAction)
                {
                    IsPlayShotGun();//是否可以发送子弹，并射击
                }

                //炮台升级事件
                if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma) || Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.PageDown))
                {
                    // Scroll down, comma, minus or PageDown lower the cannon level; scroll up,
                    // period, equals or PageUp raise it. ChangGunCode wraps the level in both
                    // directions.
                    ChangGunCode(true);
                }
                else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period) || Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.PageUp))
                {
                    ChangGunCode(false);
                }

                // Home jumps straight to the highest level and End to level 0, without the switch
                // sound. The second argument is true when the level's nCannonShowNumList entry
                // equals 2.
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
            }
        }

        /// <summary>
        /// 旋转炮台 
        /// </summary>
        public void RotationGun()
        {
            // A ray that hits an object tagged paozuo within 100 units stops all aiming for this
            // frame.
            Ray mRay = UICamera.camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            RaycastHit touchHitTarget;
            if (Physics.Raycast(mRay, out touchHitTarget, 100.0F))
            {
                GameObject targetObject = touchHitTarget.transform.gameObject;
                if (targetObject.CompareTag("paozuo"))
                {
                    return;
                }
            }

            // While the seat follows a locked fish, neither the keys nor the mouse rotate the gun
            // here.
            if (MyPlayerGroup.FollowTargetFish == null)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    float angle = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
                    // Arrow keys turn the gun at 40° per second: left counter-clockwise, right
                    // clockwise.
                    angle += Time.deltaTime * 40;
                    // localEulerAngles.z reads back in 0–360, so the usable arcs are 0–90 and
                    // 270–360. A step that lands outside them is dropped and the gun stays put.
                    // Example: 89.5 plus a 0.8 step gives 90.3, which is rejected.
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
                    //如果鼠标在屏幕内且坐标值发生变化  鼠标坐标信息由游戏窗口给的  窗口的左下角(0,0)  右上角（window.widt,windows.height）
                    NewMouseVect = Input.mousePosition;
                    // The mouse aims only while it is inside the game window and only after it has
                    // moved, so a still mouse does not snap back a gun turned by the arrow keys.
                    if (NewMouseVect.x >= 0 && NewMouseVect.x <= Screen.width && NewMouseVect.y >= 0 && NewMouseVect.y <= Screen.height)
                    {
                        if (!NewMouseVect.Equals(OldMouseVect))
                        {
                            OldMouseVect = NewMouseVect;
                            Vector3 mousePos = m_GameManager.ScreenPointToRealPoint2(Input.mousePosition.x, Input.mousePosition.y, 0);
                            // Direction from the seat centre to the pointer; z is copied from the
                            // pointer, so only x and y contribute.
                            MouseDiretion = (mousePos - new Vector3(MyPlayerGroup.LocalTransCenterPos.x, MyPlayerGroup.LocalTransCenterPos.y, mousePos.z)).normalized;

                            // Vector3.Angle returns 0–180 measured from +x, and subtracting 90
                            // turns it into the gun's z rotation. A pointer straight above the
                            // centre gives 90, so z is 0; a pointer straight to the right gives 0,
                            // so z is -90.
                            float angle = Vector3.Angle(MouseDiretion, Vector3.right);// MouseDiretion X轴正方向  夹角度

                            MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 升降级炮台 UpOrDown : true 升级-  false 升级 + 
        /// </summary>
        public void ChangGunCode(bool UpOrDown)
        {
            // The switch sound plays before the level changes, wraps included.
            PlayerChangGunCodeAudio();
            // true lowers the level and false raises it, each wrapping around. With
            // nCannonLevelValSize 5, lowering level 0 gives 4 and raising level 4 gives 0.
            if (UpOrDown)
            {
                if (m_GameManager.MyGunLevel > 0)
                {
                    m_GameManager.MyGunLevel--;
                }
                else
                {
                    m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
                }
                // The seat display receives the level's cannon value and whether its
                // nCannonShowNumList entry equals 2.
                MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
            }
            else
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

        void PlayerChangGunCodeAudio()
        {
            // Volume is reread from GameSet on each call, so a settings change applies to the next
            // switch; PlayOneShot lets rapid switches overlap.
            Audio_Gun.volume = GameSet.GameMusicVolume;
            Audio_Gun.PlayOneShot(AudioClip_SwitchSilo);
        }

        /// <summary>
        /// 是否可以射击
        /// </summary>
        public void IsPlayShotGun()
        {
            // Firing must pass a chain of gates in order: not in GameState_Jiesuan, no formation
            // note, cooldown expired, IsEnoughMoneyOnStart, money at least the current cannon
            // value, and fewer of the seat's bullets on screen than nBulletCountInSereen. Only a
            // failed IsEnoughMoneyOnStart tells the player; the other gates skip the shot
            // silently.
            if (m_GameManager.CurrentGameState != GameState.GameState_Jiesuan)
            {
                if (!IsYuZhenNote)
                {
                    if (ShotGunIntervalTime <= 0)
                    {
                        if (m_GameManager.IsEnoughMoneyOnStart)                                                 //如果金币大于0,可射击
                        {
                            if (m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel])
                            {
                                if (MyPlayerGroup.DicBullets.Count < m_GameManager.ConfigData.nBulletCountInSereen)
                                {
                                    // The shared bullet ID wraps: a value above 60000 drops to 0
                                    // before the increment, so IDs run from 1 to 60001 and then
                                    // restart at 1.
                                    if (GameManager_40000104.Instance.BulletIDControl > 60000)
                                    {
                                        GameManager_40000104.Instance.BulletIDControl = 0;
                                    }
                                    GameManager_40000104.Instance.BulletIDControl++;
                                    Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                                    Audio_ShotAudio.PlayOneShot(AudioClip_Shot);
                                    // The bullet is spawned locally first, with the same ID and
                                    // angle that the server message below carries.
                                    MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2, GameManager_40000104.Instance.BulletIDControl, m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z, false, 0);
                                    // Holding D or speed mode gives a 0.095 s interval, about 10.5
                                    // shots per second; otherwise the interval is 0.17 s, about
                                    // 5.9.
                                    if (Input.GetKey(KeyCode.D) || isSpeed)
                                    {
                                        ShotGunIntervalTime = 0.095f;
                                    }
                                    else
                                    {
                                        ShotGunIntervalTime = 0.17f;
                                    }
                                    CMD_C_UserShoot msg = new CMD_C_UserShoot();
                                    msg.byCannonLevelIndex = (byte)m_GameManager.MyGunLevel;
                                    msg.dwBulletID = GameManager_40000104.Instance.BulletIDControl;
                                    // The angle travels as rounded tenths of a degree: 273.46°
                                    // becomes 2735, which fits in a short since z stays within
                                    // 0–360.
                                    msg.fAngle = (short)Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z * 10);
                                    m_GameManager.SendGameData<CMD_C_UserShoot>(msg, 180, 268435457);
                                }
                            }
                        }
                        else
                        {
                            // ShowBoxMsg loads the box once; while it is loading, repeated calls
                            // from held-down firing return without showing anything.
                            StartCoroutine(ShowBoxMsg(
                                "您的" + CommonManager.GetMoneyName() + "低于" + m_GameManager.ConfigData.iClientLessMoneyTip + "无法进行射击！"
                                ));                                                                                         //否则输出小于最低射击信息
                        }
                    }
                }
            }
        }
        #endregion

        #region 与游戏服务器端数据交流
        /// <summary>
        /// 发送锁定鱼数据
        /// </summary>
        public void Send_LockFish(bool isLock, uint fishID, Fish_40000104 lockFish = null)
        {
            // The seat's local target changes first, then the server is told. Callers that unlock
            // pass null here, together with the old target's ID.
            MyPlayerGroup.SetLockFish(lockFish);

            CMD_C_LockFish msg = new CMD_C_LockFish();
            // Convert.ToByte maps true to 1 and false to 0.
            msg.btLock = Convert.ToByte(isLock);
            msg.dwFishID = fishID;
            m_GameManager.SendGameData<CMD_C_LockFish>(msg, 180, 268435465);
        }

        /// <summary>
        /// 根据VIP级别获取vip炮台等级
        /// </summary>
        public int GetGunLevelByVIPLevel(int vipLevel)
        {
            // Returns 5 for any vipLevel.
            return 5;
        }
        #endregion

        #region 元素处理

        /// <summary>
        /// 鱼被打死的处理
        /// </summary>
        public void HandleHitFish(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList)
        {
            // Handles one server hit result: resolves the seat, plays sounds, finds the fish, runs
            // a death branch chosen by kind, then credits money, shakes the camera, handles
            // chained kills, shows a net for fish not found and starts the coin animation. Kinds
            // 25, 24 and 27 return from inside the switch and skip everything after it. For kinds
            // 1–30 it first counts hits in dasideyu; when that count no longer matches
            // GameManager_40000104.dasiyuNum, it logs an error and sets both to 0.
            if ((int)hitFishMsg.btFishKind <= 30 && (int)hitFishMsg.btFishKind > 0)
            {
                dasideyu++;
                if (GameManager_40000104.dasiyuNum != dasideyu)
                {
                    Debug.LogError("@@@@@@@@@@@@@@@@@@@@@@@@@@++");
                    dasideyu = 0;
                    GameManager_40000104.dasiyuNum = 0;
                }
            }

            //死亡的鱼
            Fish_40000104 hitFish = null;

            //获取玩家方向
            int playerDirection = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);
            // A chair that maps outside 0–5 drops the whole message, before any sound, lookup or
            // money change.
            if (playerDirection < 0 || playerDirection > 5)
            {
                return;
            }

            if (GameSet.GameMusicVolume > 0)
            {
                string audioPath = string.Empty;

                // A kind-26 hit also plays the kind-99 sound, before its own.
                if (hitFishMsg.btFishKind == 26)
                {
                    GetFishAudioPathByFishKind(99);
                }
                // The coin sound plays only for hits credited to the local seat; the kind sound
                // below plays for any seat.
                if (hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation)
                {
                    Audio_HitAudio.volume = GameSet.GameMusicVolume;
                    Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);
                }
                GetFishAudioPathByFishKind(hitFishMsg.btFishKind);
            }

            //目标位置
            Vector3 targetPos = PlayerGroups[playerDirection].Trans_Center.position;
            List<MoneyPoint> moneyPointList = new List<MoneyPoint>();

            float effectTime = 0;
            // Range with int bounds excludes the top, so effectType is 0 or 1.
            int effectType = UnityEngine.Random.Range(0, 2);

            // Kind 99 results refer to a fish stored under kind 25 in FishList.
            if (hitFishMsg.btFishKind == 99) //如果是闪电炮行为
            {
                hitFish = GetInFishList(25, hitFishMsg.dwFishID);
            }
            else
            {
                hitFish = GetInFishList(hitFishMsg.btFishKind, hitFishMsg.dwFishID);
            }

            if (hitFish != null)
            {
                switch (hitFishMsg.btFishKind)
                {
                    case 17:
                    case 18:
                    case 19:
                        // The multiplier is the score divided by the cannon value at the fired
                        // level, in integer division: score 900 at cannon 30 gives 30.
                        int beiLv17 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], hitFishMsg.iFishScore, beiLv17, moneyPointList, ref effectTime);
                        StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_ChinaFish_DSY", 0, 5));
                        break;
                    case 21:
                    case 22:
                        int beiLv2122 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        // PlayDeadAnimation keeps a positive effectTime as the destroy time
                        // instead of the animation length.
                        effectTime = 0.1f;
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], hitFishMsg.iFishScore, beiLv2122, moneyPointList, ref effectTime);
                        if (hitFishMsg.btFishKind == 21)
                        {
                            StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_3Y_DSY", 0, 5));
                        }
                        else
                        {
                            StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_4X_DSY", 0, 5));
                        }
                        break;


                    #region 炸弹鱼 视图和数据匹配
                    case 25:
                        // Only the owner's client answers a kind-25 bomb. It gathers the IDs of
                        // every other listed fish within 1.2 world units of the bomb and sends
                        // them. Other clients do nothing here, and every client returns before the
                        // money and coin steps.
                        if (PlayerGroups[playerDirection].IsMyGroup)
                        {
                            List<uint> deadFishIDList = new List<uint>();
                            CMD_C_PartBombKilledList msg = new CMD_C_PartBombKilledList();
                            msg.dwBombFishID = hitFish.FishData.dwFishID;
                            foreach (List<Fish_40000104> FishList_ in FishList.Values)
                            {
                                foreach (Fish_40000104 fishItem in FishList_)
                                {
                                    if (fishItem)
                                    {
                                        if (hitFish.FishData.dwFishID != fishItem.FishData.dwFishID)
                                        {
                                            if (Vector3.Distance(fishItem.transform.position, hitFish.transform.position) < 1.2f)
                                            {
                                                deadFishIDList.Add(fishItem.FishData.dwFishID);
                                            }
                                        }
                                    }
                                }
                            }
                            msg.nListCount = (short)deadFishIDList.Count;
                            // Payload layout: the struct bytes, followed by nListCount IDs of 4
                            // bytes each in BitConverter's machine byte order; three IDs add 12
                            // bytes.
                            byte[] ListFish = new byte[deadFishIDList.Count * 4];
                            int ListIndex = 0;
                            foreach (uint item in deadFishIDList)
                            {
                                byte[] itemBytes = System.BitConverter.GetBytes(item);
                                System.Array.Copy(itemBytes, 0, ListFish, ListIndex * 4, 4);
                                ListIndex++;
                            }
                            byte[] msg2bytes = DataParse.StructToBytes(msg);
                            byte[] bytes = new byte[msg2bytes.Length + ListFish.Length];
                            Array.Copy(msg2bytes, 0, bytes, 0, msg2bytes.Length);
                            Array.Copy(ListFish, 0, bytes, msg2bytes.Length, ListFish.Length);
                            m_GameManager.SendGameData(bytes, 180, 268435469);
                        }
                        return;
                    #endregion

                    #region 全屏炸弹
                    case 26:

                        // fishTypeBaseMul is indexed by kind minus 1. The amount shown is the base
                        // multiple times the cannon value, for example 50 × 20 = 1000.
                        int baseMultipleNumber26 = m_GameManager.ConfigData.fishTypeBaseMul[hitFish.FishData.btFishKind - 1].nBaseMultiple;
                        int beiLv26 = baseMultipleNumber26 * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                        effectTime = 0.2f;
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], beiLv26, baseMultipleNumber26, moneyPointList, ref effectTime);

                        // StopCoroutine by name halts formations started with that string. Bumping
                        // CircleFishGeneration makes any other CreateCircleFish holding the old
                        // value stop at its next ring.
                        StopCoroutine("CreateCircleFish");
                        CircleFishGeneration++;
                        StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_IceFrozen_DSY", 0, 5));
                        // The bomb position is the fish's local position; QuanPingZhaDan runs the
                        // freeze sequence for the other fish.
                        StartCoroutine(QuanPingZhaDan(hitFishMsg, hitFishItemList, PlayerGroups[playerDirection], hitFish.GetFishLocalPosition(), moneyPointList, effectType, effectTime));
                        break;
                    #endregion 全屏炸弹

                    #region 炸弹鱼
                    case 20:
                    case 30:

                        bool isShandian = true;

                        int baseMultipleNumber30 = m_GameManager.ConfigData.fishTypeBaseMul[hitFish.FishData.btFishKind - 1].nBaseMultiple;
                        int beiLv30 = baseMultipleNumber30 * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                        // The bomb itself keeps 2 s, and its chain below uses 1.9 s.
                        effectTime = 2;
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], beiLv30, baseMultipleNumber30, moneyPointList, ref effectTime);

                    string PartPath = string.Empty;
                        // Kind 30 pairs with the fire-line chain effect and kind 20 with
                        // lightning; isShandian carries that choice into DestroyRedFishs and
                        // PlayThunder.
                        if (hitFishMsg.btFishKind == 30)
                        {
                            PartPath = "Prefabs/Particles/Particle_Muchuan_DSY";
                            StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, PartPath, 1.5f, 5));
                            isShandian = false;
                        }
                        else
                        {
                            PartPath = "Prefabs/Particles/Particle_Yuanpan_DSY";
                            StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, PartPath, 1.5f, 5));
                            isShandian = true;
                        }
                        // Sound code 255 selects the lightning sound.
                        GetFishAudioPathByFishKind((byte)255);  //播放声音

                        // Kills the fish stored under the message's FishKindGroup1 kind, with
                        // bolts drawn from this fish's position.
                        DestroyRedFishs(hitFishMsg, PlayerGroups[playerDirection], hitFish.GetFishLocalPosition(), moneyPointList, effectType, effectTime - 0.1f, isShandian);
                        break;
                    #endregion 炸弹鱼

                    #region 宝箱鱼
                    case 23:
                        int baseMultipleNumber23 = m_GameManager.ConfigData.fishTypeBaseMul[hitFish.FishData.btFishKind - 1].nBaseMultiple;
                        int beiLv23 = baseMultipleNumber23 * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        effectTime = 2;
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], beiLv23, baseMultipleNumber23, moneyPointList, ref effectTime);

                        // Outside a formation, a kind-23 death records its position so a later
                        // formation with the same dwFishID can start there.
                        if (GameManager_40000104.Instance.CurrentGameState == GameState.GameState_FishSet)
                        {
                            string PartPath2 = "Prefabs/Particles/Particle_Muchuan_DSY";
                            StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, PartPath2, 0, 5));
                        }
                        if (GameManager_40000104.Instance.CurrentGameState != GameState.GameState_FishZhen)
                        {
                            BaiFaBaiZhong BBZZ = new BaiFaBaiZhong();
                            BBZZ.dwFishID = hitFishMsg.dwFishID;
                            BBZZ.Fish_point = hitFish.transform.localPosition;
                            Fish_point.Add(BBZZ);
                        }

                        break;
                    #endregion 宝箱鱼
                    #region 激光鱼
                    case 24:
                    case 27:
                        // Kinds 24 and 27 leave here with no effect, money display or net.
                        return;
                    #endregion 激光鱼
                    #region 龙小九天鱼
                    case 28:
                        // This branch does not call PlayDeadAnimation; HitLongXiaoJiuTian removes
                        // and destroys the fish itself.
                        StartCoroutine(HitLongXiaoJiuTian(hitFish, PlayerGroups[playerDirection],hitFishMsg.byCannonLevelIndex));
                        StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_LXJT_DSY", 0, 5));
                        break;
                    #endregion 龙小九天鱼
                    #region 闪电鱼
                    case 99:
                        int beiLv99 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        effectTime = 1;
                        PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], hitFishMsg.iFishScore, beiLv99, moneyPointList, ref effectTime);
                        StartCoroutine(CreateXiao(hitFish.gameObject.transform.position, "Particle_Boom_DSY", 0, 5));
                        break;
                    #endregion 闪电鱼
                    #region 金银炮弹
                    // Kind 100 shows money and queues coins at the fish position, without killing
                    // or removing the fish.
                    case 100:  //金银炮弹
                        int beiLv100 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        PlayGoldAnimation(hitFish.GetFishLocalPosition(), PlayerGroups[playerDirection], hitFishMsg.iFishScore, beiLv100, moneyPointList);
                        break;
                    #endregion 金银炮弹
                    default:
                        // An exception in the default branch, such as a bad level index, is logged
                        // with the fish kind and does not stop the money steps below.
                        try
                        {
                            int beiLv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                            PlayDeadAnimation(hitFish, PlayerGroups[playerDirection], hitFishMsg.iFishScore, beiLv, moneyPointList, ref effectTime);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("打死鱼出错了：" + hitFishMsg.btFishKind);
                            Debug.LogError(e.Message);
                        }
                        break;
                }
            }
            else
            {
                // The fish is not on screen locally, so the game manager is asked to drop any
                // stored data for this ID.
                GameManager_40000104.Instance.RemoveOnFishByteDataList(hitFishMsg.dwFishID);
                Debug.LogError("!@@@@没找到打死的鱼" + hitFishMsg.btFishKind + "没找到打死的鱼ID: " + hitFishMsg.dwFishID);
            }
            //金币数量显示
            if (PlayerGroups[playerDirection].gameObject.activeInHierarchy)
            {
                // Money is credited to a seat only while its object is active in the hierarchy.
                PlayerGroups[playerDirection].ChangeMoney(hitFishMsg.iFishScore);
            }

            // A found fish flagged IsShake shakes the camera.
            if ((hitFish != null) && hitFish.IsShake)
            {
                ShakeControl.Shake();
            }

            if (hitFishMsg.btFishKind == 26)
            {
                // A kind-26 bomb that was not on screen still shakes the camera and freezes the
                // other fish, starting from the capture point with a 3 s effect time.
                if (hitFish == null)
                {
                    ShakeControl.Shake();
                    Vector3 fishVector26 = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
                    effectTime = 3;
                    StartCoroutine(QuanPingZhaDan(hitFishMsg, hitFishItemList, PlayerGroups[playerDirection], fishVector26, moneyPointList, effectType, effectTime));
                }
                // After any kind-26 result, both pending fish data lists in the game manager are
                // emptied.
                m_GameManager.FishByteDataList.Clear();
                m_GameManager.SpecailFishByteDataList.Clear();

            }
            else if (hitFishMsg.btFishKind == 99 || hitFishMsg.btFishKind == 101)
            {
                //全屏闪电炸弹爆炸须剩下的鱼
                Vector3 fishDeciathlonVector99;
                // Chained kills for kinds 99 and 101 start from the fish position when the fish is
                // found, otherwise from the capture point with a longer 3 s effect.
                if (hitFish == null)
                {
                    ShakeControl.Shake();
                    fishDeciathlonVector99 = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
                    effectTime = 3;
                }
                else
                {
                    effectTime = 2;
                    fishDeciathlonVector99 = hitFish.GetFishLocalPosition();
                }


                if (hitFishMsg.btFishKind == 101)  //打死了十连闪电鱼
                {
                    GetFishAudioPathByFishKind((byte)255);
                }

                // Each sub-fish ID from the server is matched against every listed fish. For 101,
                // visible fish get base-multiple money and a lightning bolt, kind 28 is removed
                // and destroyed at once, and fish not yet visible are destroyed with no effect.
                // For 99, matches play the death animation with no money label.
                foreach (HitSubFishItem aCMD_S_HitSubFish in hitFishItemList)
                {
                    bool isFind = false;
                    Dictionary<int, List<Fish_40000104>>.ValueCollection FishList2 = FishList.Values;
                    foreach (List<Fish_40000104> aFF in FishList2)
                    {
                        for (int i = 0; i < aFF.Count; i++)
                        {
                            if (aFF[i] != null && aFF[i].FishData.dwFishID == aCMD_S_HitSubFish.dwFishID)
                            {
                                //捕获的不是普通鱼是十元时播放的特效
                                if (hitFishMsg.btFishKind == 101)
                                {
                                    if (aFF[i].IsCanSeen)
                                    {
                                        int totalMoney = 0;
                                        int beilv = 0;
                                        // The money here comes from the config table, not from the
                                        // server score: base multiple × cannon value at the fired
                                        // level.
                                        beilv = m_GameManager.ConfigData.fishTypeBaseMul[aFF[i].FishData.btFishKind - 1].nBaseMultiple;
                                        totalMoney = beilv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                                        PlayThunder(fishDeciathlonVector99, aFF[i].GetFishLocalPosition(), effectType, effectTime - 0.2f, true);

                                        if (aFF[i].FishData.btFishKind == 28)
                                        {
                                            RemoveFishInFishList(aFF[i]);
                                            GameObject.Destroy(aFF[i].gameObject);
                                        }
                                        else
                                        {
                                            PlayDeadAnimation(aFF[i], PlayerGroups[playerDirection], totalMoney, beilv, moneyPointList, ref effectTime);
                                        }

                                    }
                                    else // 十连闪电鱼
                                    {
                                        DestroyFish(aFF[i], 0);
                                    }
                                }
                                else
                                {
                                    PlayDeadAnimation(aFF[i], PlayerGroups[playerDirection], 0, 0, moneyPointList, ref effectTime);
                                }

                            }
                        }
                    }
                    if (!isFind)
                    {
                        GameManager_40000104.Instance.RemoveOnFishByteDataList(aCMD_S_HitSubFish.dwFishID);
                    }
                }
            }
            else if (hitFishMsg.btFishKind == 20 || hitFishMsg.btFishKind == 30)
            {

                // Kinds 20 and 30 that were not found locally still kill their linked fish from
                // the capture point: kind 20 with lightning and 2 s, kind 30 with the fire line
                // and 1.3 s.
                if (hitFish == null)
                {
                    Vector3 fishVector = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
                    if (hitFishMsg.btFishKind == 20)
                    {
                        effectTime = 2;
                    }
                    else
                    {
                        effectTime = 1.3f;
                    }

                    bool isShandian = false;
                    if (hitFishMsg.btFishKind == 30)
                    {
                        isShandian = false;
                    }
                    else
                    {
                        isShandian = true;
                    }
                    DestroyRedFishs(hitFishMsg, PlayerGroups[playerDirection], fishVector, moneyPointList, effectType, effectTime, isShandian);
                }
            }

            //取得的网子  1  2  3  
            if (hitFish == null)
            {
                // A net appears only for fish that were not found. It uses Trans_Net_2 when the
                // level's show number is 2 and Trans_Net_3 otherwise, and goes back to the pool
                // after 0.75 s.
                Transform net;
                if (m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2)
                {
                    net = GamePoolManager_40000104.Instance.NetSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_Net_2);
                }
                else
                {
                    net = GamePoolManager_40000104.Instance.NetSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_Net_3);
                }
                net.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY, -400, false);
                net.localScale = Vector3.one;
                GamePoolManager_40000104.Instance.NetSpawnPool.Despawn(net, 0.75f);
            }
            // Every message that reaches this point starts the seat's money animation; the last
            // argument is true for the top seats 3–5.
            int beiLv2 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
            PlayerGroups[playerDirection].AddMoneyAnimation(hitFishMsg.iFishScore, beiLv2, playerDirection > 2);

            #region 播放大鱼特效

            // Kinds 20–22 add the big reward sound and effect on top.
            if (hitFishMsg.btFishKind == 20)
            {
                PlayBigEffectAudio();
                PlayerGroups[playerDirection].ShowMoneyRewardEffect(hitFishMsg.iFishScore, false);
            }
            else if (hitFishMsg.btFishKind == 21)
            {
                PlayBigEffectAudio();
                PlayerGroups[playerDirection].ShowMoneyRewardEffect(hitFishMsg.iFishScore, false);
            }
            else if (hitFishMsg.btFishKind == 22)
            {
                PlayBigEffectAudio();
                PlayerGroups[playerDirection].ShowMoneyRewardEffect(hitFishMsg.iFishScore, false);
            }
            #endregion
        }

        #region 音效

        void PlayBigEffectAudio()
        {
            // Volume is reread from GameSet before each big-effect clip.
            Audio_BigEffect.volume = GameSet.GameMusicVolume;
            Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
        }

        /// <summary>
        /// 根据鱼类型播放死亡声音
        /// </summary>
        /// <param name="fishKind">鱼类型</param>
        public void GetFishAudioPathByFishKind(byte fishKind)
        {
            // Kinds without a case leave the path empty, and PlayFishDeathAudioClip then returns
            // without loading anything.
            string audioPath = string.Empty;
            switch (fishKind)
            {
                case 9:
                    audioPath = "/Audio/Dead/Fish_qingwa.u3d";
                    break;
                case 17:
                    audioPath = "/Audio/Dead/Fish_haitun.u3d";
                    break;
                case 18:
                    audioPath = "/Audio/Dead/Fish_wawayu.u3d";
                    break;
                case 20:
                    // Int Range excludes the top: kind 20 picks Fish0–Fish2, kind 21 Fish3–Fish5
                    // and kind 22 Fish6–Fish8.
                    audioPath = "/Audio/Dead/Fish" + UnityEngine.Random.Range(0, 3) + ".u3d";
                    break;
                case 21:
                    audioPath = "/Audio/Dead/Fish" + UnityEngine.Random.Range(3, 6) + ".u3d";
                    break;
                case 22:
                    audioPath = "/Audio/Dead/Fish" + UnityEngine.Random.Range(6, 9) + ".u3d";
                    break;
                case 23:
                    audioPath = "/Audio/Dead/Fish_Damuchuan.u3d";
                    break;
                case 24:
                    audioPath = "/Audio/Dead/Fish_tiane.u3d";
                    break;
                case 25:
                    audioPath = "/Audio/Dead/Bomb.u3d";
                    break;
                case 26:
                    audioPath = "/Audio/Dead/Fish_quanpingzha.u3d";
                    break;
                case 27:
                    audioPath = "/Audio/Dead/Fish_baoxiang.u3d";
                    break;
                case 28:
                    audioPath = "/Audio/Dead/Fish_Longxiaojiutian.u3d";
                    break;
                case 29:
                    audioPath = "/Audio/Dead/Fish_Xiaomuchuan.u3d";
                    break;
                case 30:
                    audioPath = "/Audio/Dead/Fish_teshumuchuan.u3d";
                    break;
                case 99:
                    audioPath = "/Audio/Dead/Bomb.u3d";
                    break;
                case 254:
                    audioPath = "/Audio/Game/Gun.u3d";
                    break;
                case 255:
                    audioPath = "/Audio/Dead/Lighting.u3d";
                    break;
            }
            StartCoroutine(PlayFishDeathAudioClip(audioPath));
        }

        /// <summary>
        /// 加载并播放鱼死亡声音
        /// </summary>
        /// <param name="fishPath">声音资源路径</param>
        private IEnumerator PlayFishDeathAudioClip(string fishPath)
        {
            if (string.IsNullOrEmpty(fishPath))
            {
                yield break;
            }
            //等待上一个声音加载完成
            while (AudioAssets != null)
            {
                // Sounds load one at a time: AudioAssets stays non-null while a download runs, and
                // later calls poll every 0.1 s until it clears.
                yield return new WaitForSeconds(0.1f);
            }
            // The first idle source plays the clip; when every source is busy, the sound is
            // dropped without downloading.
            for (int i = 0; i < Audio_DeadFishs.Length; i++)
            {
                if (!Audio_DeadFishs[i].isPlaying)
                {
                    // AudioAssets is set before the yield and cleared after playback, which keeps
                    // the downloads one at a time.
                    AudioAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, fishPath));
                    yield return AudioAssets;
                    AudioClip audioClip = AudioAssets.assetBundle.mainAsset as AudioClip;
                    AudioAssets.assetBundle.Unload(false);
                    Audio_DeadFishs[i].volume = GameSet.GameMusicVolume;
                    // Volume is read at play time, so it follows the current setting.
                    Audio_DeadFishs[i].PlayOneShot(audioClip);
                    AudioAssets = null;
                    break;
                }
            }
        }

        #endregion 音效

        /// <summary>
        /// 创建特效
        /// </summary>
        /// <param name="ParticleVector">特效的坐标</param>
        /// <param name="ParticlePath"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public IEnumerator CreateXiao(Vector3 ParticleVector, string ParticlePath, float timeout = 0, float timeOver = 5, Transform panrent = null)
        {
            // Waits timeout seconds, then instantiates the named particle under Parent_FirstUI or
            // the given parent at a world position, and destroys it timeOver seconds later. Names
            // missing from Dic_Assets_Particle produce nothing.
            yield return new WaitForSeconds(timeout);
            if (Dic_Assets_Particle.ContainsKey(ParticlePath))
            {
                GameObject obj = Instantiate(Dic_Assets_Particle[ParticlePath]) as GameObject;
                if (panrent == null)
                {
                    obj.transform.parent = Parent_FirstUI;
                }
                else
                {
                    obj.transform.parent = panrent;
                }
                // The position is set after parenting and in world space, so the choice of parent
                // does not move the effect.
                obj.transform.position = ParticleVector;
                obj.transform.localScale = Vector3.one;
                Destroy(obj, timeOver);
            }
        }

        /// <summary>
        /// 全屏爆炸死鱼群执行函数
        /// </summary>
        /// <param name="hitFishMsg">炸弹鱼死亡信息</param>
        /// <param name="hitFishItemList">被炸的鱼列表信息</param>
        /// <param name="targetPos">死鱼玩家转动</param>
        /// <param name="fishLocalPos">死亡的全屏炸弹炮位置</param>
        /// <param name="moneyPointList"></param>
        /// <param name="effectType"></param>
        /// <param name="effectTime"></param>
        /// <returns></returns>
        IEnumerator QuanPingZhaDan(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList, UIPlayerGroup_40000104 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime)
        {
            // One frame passes before the sweep, and WuKon_Num is reset so the swan count starts
            // from zero for this blast.
            yield return null;
            WuKon_Num = 0;
            // Every listed fish except kinds above 30 and the bomb itself is frozen. A fish named
            // in the server list is paid its server score, so score 600 at cannon 20 gives
            // multiplier 30; any other fish is priced from the config table.
            Dictionary<int, List<Fish_40000104>>.ValueCollection FishList_ = FishList.Values;
            foreach (List<Fish_40000104> fish_List in FishList_)
            {
                for (int i = 0; i < fish_List.Count; i++)
                {
                    Fish_40000104 tempFish = fish_List[i];
                    //不炸自身
                    if (tempFish.FishData.btFishKind > 30 || tempFish.FishData.dwFishID == hitFishMsg.dwFishID)
                    {
                        continue;
                    }
                    if (tempFish != null)
                    {
                        bool isHaveValue = false;
                        int tempBeilv = 0;
                        for (int j = 0; j < hitFishItemList.Count; j++)
                        {
                            if (hitFishItemList[j].dwFishID == tempFish.FishData.dwFishID)
                            {
                                isHaveValue = true;
                                tempBeilv = (hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex]);
                                // Each fish runs its own freeze coroutine, so this sweep finishes
                                // within the frame.
                                StartCoroutine(DestroyQuanPingZhaDan_Fish(tempFish, targetPos, hitFishItemList[j].iFishScore, tempBeilv, moneyPointList, effectTime));//destry
                            }
                        }
                        if (!isHaveValue)
                        {
                            int fishBeiLv = 0;

                            // Kinds beyond the config table are skipped, since fishTypeBaseMul is
                            // indexed by kind minus 1.
                            if (tempFish.FishData.btFishKind > m_GameManager.ConfigData.fishTypeBaseMul.Length)
                            {
                                continue;
                            }
                            //取鱼信息表里的倍数
                            if (tempFish.FishData.btFishKind == 20) //如果炸到炸弹鱼
                            {
                                // A kind-20 fish is priced by its FishKindGroup1 entry instead of
                                // its own kind.
                                fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.FishKindGroup1 - 1].nBaseMultiple;
                            }
                            else
                            {
                                fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                            }
                            int totalMoney = (fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex]);

                            StartCoroutine(DestroyQuanPingZhaDan_Fish(tempFish, targetPos, totalMoney, fishBeiLv, moneyPointList, effectTime));
                        }
                    }
                }
            }
            #region 全屏炸弹，手动置空
            foreach (UIPlayerGroup_40000104 PlayerGun in PlayerGroups)
            {
                targetPos.SetLockFish(null);
            }
            #endregion 全屏炸弹，手动置空(特别注意，有开销)
            // 0.5 s after the sweep, the seat's JDSH_Object is shown for 3 s in total.
            yield return new WaitForSeconds(0.5f);
            #region 颤鱼效果   转动炮托
            targetPos.JDSH_Object.SetActive(true);
            yield return new WaitForSeconds(2f);
            #endregion
            yield return new WaitForSeconds(1);
            targetPos.JDSH_Object.SetActive(false);
        }
        /// <summary>
        /// 全屏爆炸否应鱼的死亡动画
        /// </summary>
        /// <param name="fishItem">鱼对象</param>
        /// <param name="targetPos">目标位置</param>
        /// <param name="totalMoney">鱼的总倍数</param>
        /// <param name="fishBeiLv">鱼的倍率</param>
        /// <param name="moneyPointList"></param>
        /// <param name="effectTime"></param>
        /// <returns></returns>
        IEnumerator DestroyQuanPingZhaDan_Fish(Fish_40000104 fishItem, UIPlayerGroup_40000104 targetPos, int totalMoney, int fishBeiLv, List<MoneyPoint> moneyPointList, float effectTime)
        {
            // Freeze-and-thaw sequence for one fish. It stops the fish, removes it from FishList,
            // halts its sprite animations and frosts any group children. After 1 s it frosts the
            // fish itself for 2 s, then thaws it, shows the money label and destroys it 1 s later,
            // about 4 s in all. fishItem is rechecked after each wait because the object may be
            // destroyed in the meantime.
            yield return null;

            #region  鱼执行冰块爆炸动画
            if (fishItem)
            {
                fishItem.IsCanMove = false;
                fishItem.FishStopID = 0;
                fishItem.IsDead = true;
                // Removal comes before the effects, so later hit messages no longer find this
                // fish.
                RemoveFishInFishList(fishItem);
                //冰冻动画（鱼）
                foreach (UISprite aa in fishItem.UISprite_Fishs)
                {
                    // Kinds 20–22 animate with TweenRotation and the rest with UISpriteAnimation;
                    // disabling either one freezes the pose.
                    if (fishItem.FishData.btFishKind == 20 || fishItem.FishData.btFishKind == 21 || fishItem.FishData.btFishKind == 22)
                    {
                        TweenRotation FishAnima = aa.GetComponent<TweenRotation>();
                        if (FishAnima)
                        {
                            FishAnima.enabled = false;
                        }
                    }
                    else
                    {
                        UISpriteAnimation FishAnima = aa.GetComponent<UISpriteAnimation>();
                        if (FishAnima)
                        {
                            FishAnima.enabled = false;
                        }
                    }
                }
                #region 组合鱼处理（鱼）
                for (int i = 0; i < fishItem.GroupFish2s.Length; i++)
                {
                    Fish_40000104 aFish = fishItem.GroupFish2s[i].GetComponent<Fish_40000104>();
                    UISpriteAnimation FishAnima = aFish.UISprite_Fishs[0].GetComponent<UISpriteAnimation>();
                    if (FishAnima)
                    {
                        FishAnima.enabled = false;
                    }
                    #region 增加冰块特效
                    if (Dic_Assets_Particle.ContainsKey("Partical_Frozen_DSY"))
                    {
                        GameObject tempPartical = Instantiate(Dic_Assets_Particle["Partical_Frozen_DSY"]) as GameObject;
                        tempPartical.transform.parent = Parent_FirstUI;
                        tempPartical.transform.position = aFish.gameObject.transform.position;
                        //获取下鱼的尺寸 长 宽  最小的值作为围绕动画的直径大小
                        float length_tempPartical = aFish.UISprite_Fishs[0].width < aFish.UISprite_Fishs[0].height ? aFish.UISprite_Fishs[0].width : aFish.UISprite_Fishs[0].height;
                        // The frost is scaled by the smaller sprite side divided by 100: width 200
                        // and height 120 give 1.2.
                        tempPartical.transform.transform.localScale = new Vector3(length_tempPartical / 100, length_tempPartical / 100, 1);
                        Destroy(tempPartical, 2);
                    }
                    #endregion 增加冰块特效
                }
                #endregion 组合鱼处理（核弹kill鱼）
            }

            #endregion 鱼执行冰块爆炸动画

            yield return new WaitForSeconds(1);

            if (fishItem)
            {
                if (Dic_Assets_Particle.ContainsKey("Partical_Frozen_DSY"))
                {
                    GameObject tempPartical = Instantiate(Dic_Assets_Particle["Partical_Frozen_DSY"]) as GameObject;
                    tempPartical.transform.parent = Parent_FirstUI;
                    tempPartical.transform.position = fishItem.gameObject.transform.position;
                    float length = fishItem.UISprite_Fishs[0].width < fishItem.UISprite_Fishs[0].height ? fishItem.UISprite_Fishs[0].width : fishItem.UISprite_Fishs[0].height;  //获取下鱼的尺寸 长 宽  最小的值作为围绕动画的直径大小
                    tempPartical.transform.transform.localScale = new Vector3(length / 100, length / 100, 1);
                    // This wait holds the coroutine, so the thaw effect below starts 2 s after the
                    // frost.
                    yield return new WaitForSeconds(2);
                    Destroy(tempPartical);
                }
            }
            #region 全屏冰冻动画
            if (fishItem)
            {
                //融化动画
                if (Dic_Assets_Particle.ContainsKey("Partical_ThawFish_DSY"))
                {
                    GameObject tempPartical2 = Instantiate(Dic_Assets_Particle["Partical_ThawFish_DSY"]) as GameObject;
                    tempPartical2.transform.parent = Parent_FirstUI;
                    tempPartical2.transform.position = fishItem.gameObject.transform.position;
                    tempPartical2.transform.localScale = Vector3.one;
                    Destroy(tempPartical2, 1);
                }
                if (fishItem.transform.parent != Parent_Fish)
                {
                    fishItem.transform.parent = Parent_Fish;    //改变父对象 
                }
                // A zero total shows no label; the label comes from the money pool and goes back
                // when its clip ends.
                if (totalMoney > 0)
                {
                    Transform tempMoney = GamePoolManager_40000104.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_MoneyNum);
                    Vector3 fishLocalPos = fishItem.GetFishLocalPosition();
                    // z of -1100 matches the depth PlayDeadAnimation uses for its money labels.
                    tempMoney.localPosition = new Vector3(fishLocalPos.x, fishLocalPos.y, -1100);
                    tempMoney.localScale = Vector3.one;
                    tempMoney.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
                    tempMoney.animation.PlayQueued(tempMoney.animation.clip.name);

                    GamePoolManager_40000104.Instance.GoldNumSpawnPool.Despawn(tempMoney, tempMoney.animation.clip.length);
                }
                #region 鱼死亡声音
                // Kind 24 follows the same counter rule as DestroyFish: at 1 or below the
                // background music restarts and the count is zeroed; otherwise it drops by one.
                if (fishItem.FishData.btFishKind == 24)
                {
                    if (Instance.WuKon_Num <= 1)
                    {
                        Debug.LogWarning("停止播放天鹅出场声音");
                        StartCoroutine(Instance.PlayBackgroundMusic());
                        Instance.WuKon_Num = 0;
                    }
                    else
                    {
                        Instance.WuKon_Num--;
                        Debug.LogWarning("天鹅数量(减1)：" + WuKon_Num);
                    }
                }
                #endregion



                Destroy(fishItem.gameObject, 1);
            }
            #endregion

        }

        /// <summary>
        /// 启动龙小九天炮
        /// </summary>
        /// <param name="A">死亡的龙小九天鱼</param>
        /// <param name="PlayerGun">炮台</param>
        /// <param name="byCannonLevelIndex">炮台等级索引</param>
        /// <returns></returns>
        IEnumerator HitLongXiaoJiuTian(Fish_40000104 A, UIPlayerGroup_40000104 PlayerGun,int byCannonLevelIndex)
        {
            // After one frame, the seat starts its LongXiaoJiuTian effect with the fired level,
            // and its object moves to the dead fish's x and y while keeping its own z. The fish is
            // then removed and destroyed, and any lock on it is released.
            yield return null;
            PlayerGun.StartLongXiaoJiuTian(byCannonLevelIndex);
            PlayerGun.LongXiaoJiutian.transform.parent = Instance.Parent_Fish;
            PlayerGun.LongXiaoJiutian.transform.position = new Vector3(A.transform.position.x, A.transform.position.y, PlayerGun.LongXiaoJiutian.transform.position.z);
            RemoveFishInFishList(A);
            Destroy(A.gameObject);
            // Destroy takes effect at the end of the frame, so A's data is still readable for this
            // check.
            if (PlayerGun.FollowTargetFish)
            {
                if (PlayerGun.FollowTargetFish.FishData.dwFishID == A.FishData.dwFishID)
                {
                    Send_LockFish(false, A.FishData.dwFishID, null);
                }
            }
            //死亡龙小九天鱼飞向目标时间
            float translatetime = 0;
            Vector3 GunLonXiaoJiuTian_vector = PlayerGun.LongXiaoJiutian.transform.position;
            while (true)
            {
                if (translatetime < 1)
                {
                    // translatetime grows by deltaTime per step and caps the lerp at 1, so the
                    // move spans roughly one second. WaitForSeconds(Time.deltaTime) can stretch
                    // individual steps, and the final position is snapped exactly.
                    PlayerGun.LongXiaoJiutian.transform.position = Vector3.Lerp(GunLonXiaoJiuTian_vector, PlayerGun.LongXiaoJiutian_vector, translatetime);
                    translatetime += Time.deltaTime;
                    yield return new WaitForSeconds(Time.deltaTime);
                }
                else
                {
                    PlayerGun.LongXiaoJiutian.transform.position = PlayerGun.LongXiaoJiutian_vector;
                    break;
                }
            }
        }

        /// <summary>
        /// 根据倍率计算钱币距离: 以发现一倍最大可 20*20的振幅距离递增
        /// </summary>
        /// <param name="beiLv">倍率</param>
        /// <param name="xDis">X轴距离</param>
        /// <param name="yDis">Y轴距离</param>
        private void GetDistanceByBeiLv(int beiLv, ref int xDis, ref int yDis)
        {
            // Bands by multiplier: up to 5 → 20×15, 6–10 → 60×40, 11–20 → 100×70, 21–99 → 200×150,
            // 100–200 → 250×180, above 200 → 350×250. Zero and negative values fall in the first
            // band.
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

        public System.Collections.IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList, float waitTime)
        {
            // Waits waitTime, then spawns pooled coins that fly to each point's TargetPos. Five or
            // fewer points use a symmetric line for each point; more points use a random scatter
            // sized by GetDistanceByBeiLv. Points with multiplier 10 or more use the 10 coin
            // prefab and the rest use the 5 coin prefab.
            yield return new WaitForSeconds((waitTime));

            if (moneyPointList.Count <= 5)
            {
                #region 特写死的金币
                for (int i = 0; i < moneyPointList.Count; i++)
                {
                    MoneyPoint moneyPoint = moneyPointList[i];
                    int moneyNum = moneyPoint.FishBeilv;
                    Vector3 beginDirect = Vector3.left;
                    Vector3 newDirect = new Vector3(1f, 0.3f, 1f);
                    #region 以正中为准点，向两边分散开来
                    // Half the multiplier gives the number of mirrored pairs. Multiplier 7 gives 3
                    // pairs, which is 6 coins at offsets 0, 0, ±100 and ±200 along (1, 0.3, 1);
                    // multiplier 1 gives none.
                    moneyNum /= 2;
                    //需要产生的总数
                    for (int j = 0; j < moneyNum; j++)
                    {
                        for (int m = 0; m < 2; m++)
                        {
                            Transform moneyTrans;
                            if (moneyPoint.FishBeilv >= 10)
                            {
                                moneyTrans = GamePoolManager_40000104.Instance.Money10Assets;
                            }
                            else
                            {
                                moneyTrans = GamePoolManager_40000104.Instance.Money5Assets;
                            }
                            Transform moneyGoTrans = GamePoolManager_40000104.Instance.GoldSpawnPool.Spawn(moneyTrans);
                            moneyGoTrans.localScale = Vector3.one;
                            int distance = 100 * j;
                            if (m == 0)
                            {
                                distance = -distance;
                            }
                            moneyGoTrans.localPosition = (newDirect * distance + moneyPoint.FishPos);
                            // The coin keeps its own z and flies to the target's x and y, with 0.1
                            // as the second Init argument.
                            moneyGoTrans.GetComponent<MoneyGold_40000104>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z), 0.1f);
                        }
                    }
                    #endregion
                }
                #endregion 特写死的金币
            }
            else
            {
                #region 通过钱的数量算的金币
                //通过钱的数量算的金币
                for (int i = 0; i < moneyPointList.Count; i++)
                {
                    MoneyPoint moneyPoint = moneyPointList[i];
                    int xDis = 0;
                    int yDis = 0;
                    GetDistanceByBeiLv(moneyPoint.FishBeilv, ref xDis, ref yDis);
                    #region 以正中为准点，向两边分散开来
                    // Scatter mode spawns one coin per multiplier point, capped at 100.
                    int moneyNum = Mathf.Clamp(moneyPoint.FishBeilv, 0, 100);
                    for (int j = 0; j < moneyNum; j++)
                    {
                        Transform moneyTrans;
                        if (moneyPoint.FishBeilv >= 10)
                        {
                            moneyTrans = GamePoolManager_40000104.Instance.Money10Assets;
                        }
                        else
                        {
                            moneyTrans = GamePoolManager_40000104.Instance.Money5Assets;
                        }
                        Transform moneyGoTrans = GamePoolManager_40000104.Instance.GoldSpawnPool.Spawn(moneyTrans);
                        moneyGoTrans.localScale = Vector3.one;
                        // Int Range excludes the upper bound, so offsets run from -xDis to xDis -
                        // 1; z becomes 0 here.
                        moneyGoTrans.localPosition = new Vector3(moneyPoint.FishPos.x + UnityEngine.Random.Range(-xDis, xDis), moneyPoint.FishPos.y + UnityEngine.Random.Range(-yDis, yDis));
                        moneyGoTrans.GetComponent<MoneyGold_40000104>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z), 0.1f);
                    }
                    #endregion
                }
                #endregion 通过钱的数量算的金币
            }
        }

        /// <summary>
        /// 创建金币
        /// </summary>
        /// <param name="moneyPointList"></param>
        /// <param name="waitTime"></param>
        /// <returns></returns>
        public IEnumerator CreateMoneyGameObjectList_LongXiaoJiuTian(List<MoneyPoint> moneyPointList, float waitTime)
        {
            // Variant of the line layout with smaller coins at 0.8 scale, 50-unit spacing, a
            // threshold of 5 for the 10 coin prefab and 0.6 as the second Init argument.
            yield return new WaitForSeconds((waitTime));

            for (int i = 0; i < moneyPointList.Count; i++)
            {
                MoneyPoint moneyPoint = moneyPointList[i];
                // The multiplier is halved twice and clamped to 3–10 pairs. Multiplier 30 gives
                // 15, then 7, so 14 coins; multiplier 4 gives 1, raised to 3 pairs.
                int moneyNum = moneyPoint.FishBeilv / 2;
                Vector3 beginDirect = Vector3.left;
                Vector3 newDirect = new Vector3(1f, 0.3f, 1f);
                #region 以正中为准点，向两边分散开来
                moneyNum /= 2;
                if (moneyNum > 10)
                {
                    moneyNum = 10;
                }
                if (moneyNum < 3)
                {
                    moneyNum = 3;
                }
                //需要产生的总数
                for (int j = 0; j < moneyNum; j++)
                {
                    for (int m = 0; m < 2; m++)
                    {
                        Transform moneyTrans;
                        if (moneyPoint.FishBeilv >= 5)
                        {
                            moneyTrans = GamePoolManager_40000104.Instance.Money10Assets;
                        }
                        else
                        {
                            moneyTrans = GamePoolManager_40000104.Instance.Money5Assets;
                        }
                        Transform moneyGoTrans = GamePoolManager_40000104.Instance.GoldSpawnPool.Spawn(moneyTrans);
                        moneyGoTrans.localScale = Vector3.one * 0.8f;
                        int distance = 50 * j;
                        if (m == 0)
                        {
                            distance = -distance;
                        }
                        moneyGoTrans.localPosition = (newDirect * distance + moneyPoint.FishPos);
                        moneyGoTrans.GetComponent<MoneyGold_40000104>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z), 0.6f);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 通过鱼类型，播放不同的死亡动画
        /// </summary>
        public void PlayDeadAnimation(Fish_40000104 fishItem, UIPlayerGroup_40000104 PlayerGun, int totalMoney, int beiLv, List<MoneyPoint> moneyPointList, ref float destroyTime)
        {
            // Kills one fish visually and schedules its removal. It raises the fish above living
            // ones, overlays the death effect, reparents it, shows a money label sized by kind,
            // settles the destroy time and picks how the fish leaves: flying to the seat, a
            // delayed DestroyFish or a plain Destroy.
            if (!fishItem)
            {
                return;
            }
            fishItem.IsDead = true;
            
            Vector3 targetPos = PlayerGun.Trans_Center.position;
            // Depth 2105 for the fish and 2109 for its group children put dying fish above the
            // rolling range GetFishLayer keeps below 2000, and above the fixed depths of kinds 23,
            // 24, 29, 30 and 101.
            fishItem.SetFishDepth(2105);
            //处理组合鱼的深度 和设置动画

            if (fishItem.FishData.btFishKind == 30)
            {
                // Kind 30 uses its group kind for the overlay check; other fish use their own
                // kind.
                AddFishDeadAnimation(fishItem, true);
            }
            else
            {
                AddFishDeadAnimation(fishItem, false);
            }
            if (fishItem.transform.parent != Parent_Fish)
            {
                fishItem.transform.parent = Parent_Fish;
            }


            for (int i = 0; i < fishItem.GroupFish2s.Length; i++)
            {
                Fish_40000104 aFish = fishItem.GroupFish2s[i].GetComponent<Fish_40000104>();
                // The child is enabled only around SetFishDepth and is left disabled afterwards.
                aFish.enabled = true;
                aFish.SetFishDepth(2109);
                aFish.enabled = false;
                AddFishDeadAnimation(aFish, true);
                if (fishItem.GroupFish2s[i].animation != null)
                {
                    // PlayQueued starts the default clip once any clip already playing ends.
                    fishItem.GroupFish2s[i].animation.PlayQueued(fishItem.GroupFish2s[i].animation.clip.name);
                }
            }
            if (totalMoney > 0)
            {
                Transform moneyTrans = GamePoolManager_40000104.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_MoneyNum);
                Vector3 fishLocalPos = fishItem.GetFishLocalPosition();
                moneyTrans.localPosition = new Vector3(fishLocalPos.x, fishLocalPos.y, -1100);
                // Labels shrink for small fish: kinds up to 9 at 0.5, kinds up to 15 and kind 29
                // at 0.75, larger kinds at full size.
                if (fishItem.FishData.btFishKind <= 9) //小鱼变小
                {
                    moneyTrans.localScale = Vector3.one * 0.5f;
                }
                else if (fishItem.FishData.btFishKind <= 15 || fishItem.FishData.btFishKind == 29)
                {
                    moneyTrans.localScale = Vector3.one * 0.75f;
                }
                else
                {
                    moneyTrans.localScale = Vector3.one;
                }
                moneyTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
                moneyTrans.animation.PlayQueued(moneyTrans.animation.clip.name);

                // The label goes back to the pool once its clip has played through.
                GamePoolManager_40000104.Instance.GoldNumSpawnPool.Despawn(moneyTrans, moneyTrans.animation.clip.length);
            }
            // destroyTime is a ref parameter. A positive value from the caller is kept; otherwise
            // it becomes the fish's clip length plus 0.3 s, or 1.5 s without an Animation. That
            // value flows back to the caller for later fish in the same hit.
            if (destroyTime > 0)
            {
                fishItem.DestroyFishTime = destroyTime;
            }
            else
            {
                if (fishItem.gameObject.animation != null)
                {
                    destroyTime = fishItem.gameObject.animation.clip.length + 0.3f;
                }
                else
                {
                    destroyTime = 1.5f;
                }
                fishItem.DestroyFishTime = destroyTime;
            }

            // Routing by kind: kind 23 flies to the seat during a formation and otherwise uses
            // DestroyFish at 0.8 of the destroy time; kinds 20–22 and 24–26 also use DestroyFish;
            // kind 28 is destroyed directly, without leaving FishList here; the rest fly to the
            // seat. Example: a destroy time of 1.5 s gives DestroyFish a 1.2 s delay.
            if (fishItem.FishData.btFishKind == 23)
            {
                if (GameManager_40000104.Instance.CurrentGameState == GameState.GameState_FishZhen)
                {
                    // The fly-off coroutine gets its own fixed 3 s, not destroyTime.
                    StartCoroutine(PointMoveToPoint(fishItem, PlayerGun, 3));//3
                }
                else
                {
                    DestroyFish(fishItem, destroyTime * 0.8f);
                }
            }
            else if (fishItem.FishData.btFishKind == 28) //龙小九天鱼
            {
                fishItem.enabled = false;
                Destroy(fishItem.gameObject, destroyTime * 0.8f);
            }
            else if (fishItem.FishData.btFishKind == 20 || fishItem.FishData.btFishKind == 24 || fishItem.FishData.btFishKind == 25 || fishItem.FishData.btFishKind == 26 || fishItem.FishData.btFishKind == 21 || fishItem.FishData.btFishKind == 22)
            {
                //处理其他特效
                DestroyFish(fishItem, destroyTime * 0.8f);
            }
            else
            {
                StartCoroutine(PointMoveToPoint(fishItem, PlayerGun, 3));
            }

            if (fishItem.FishData.btFishKind == 30)
            {
                // Recorded so that a following formation message can find this kind-30 fish.
                DeadRedFishList.Add(fishItem);
            }
        }

        /// <summary>
        /// 播放金银炮弹
        /// </summary>
        public void PlayGoldAnimation(Vector3 fishPosition, UIPlayerGroup_40000104 PlayerGun, int totalMoney, int beiLv, List<MoneyPoint> moneyPointList)
        {
            // Shows the amount at the given position and, when beiLv is positive, appends a
            // MoneyPoint for a later coin spawn; no fish is touched.
            Vector3 targetPos = PlayerGun.Trans_Center.position;
            if (totalMoney > 0)
            {
                Transform moneyTrans = GamePoolManager_40000104.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_MoneyNum);
                Vector3 fishLocalPos = fishPosition;
                moneyTrans.localPosition = new Vector3(fishLocalPos.x, fishLocalPos.y, -1100);
                moneyTrans.localScale = Vector3.one;
                moneyTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
                moneyTrans.animation.PlayQueued(moneyTrans.animation.clip.name);
                GamePoolManager_40000104.Instance.GoldNumSpawnPool.Despawn(moneyTrans, moneyTrans.animation.clip.length);
            }
            if (beiLv > 0)
            {
                MoneyPoint moneyPoint = new MoneyPoint();
                moneyPoint.FishPos = fishPosition;
                moneyPoint.TargetPos = targetPos;
                moneyPoint.FishBeilv = beiLv;
                moneyPointList.Add(moneyPoint);
            }
        }

        /// <summary>
        /// 移除鱼
        /// </summary>
        public void DestroyFish(Fish_40000104 fishItem, float time)
        {
            // Kind-24 deaths step the swan counter: at 1 or below the background track restarts
            // and the counter is zeroed; otherwise it is decremented.
            if (fishItem.FishData.btFishKind == 24)//天鹅出现
            {
                if (Instance.WuKon_Num <= 1)
                {
                    StartCoroutine(Instance.PlayBackgroundMusic());
                    Instance.WuKon_Num = 0;
                }
                else
                {
                    Instance.WuKon_Num--;
                }
            }
            // Stops the fish, marks it dead, releases the local lock if it was the target and
            // hands it to AddFishToPool, with non-positive times treated as 0.
            if (fishItem)
            {
                fishItem.IsCanMove = false;
                fishItem.FishStopID = 0;
                fishItem.IsDead = true;
                if (fishItem.Equals(Instance.MyPlayerGroup.FollowTargetFish))
                {
                    Instance.Send_LockFish(false, fishItem.FishData.dwFishID, null);
                }
                if (time > 0)
                {
                    StartCoroutine(AddFishToPool(fishItem, time));
                }
                else
                {
                    StartCoroutine(AddFishToPool(fishItem, 0));
                }
            }
        }

        /// <summary>
        /// Removes the fish from FishList and destroys its GameObject after timeUp seconds; nothing
        /// is returned to a pool.
        /// </summary>
        public IEnumerator AddFishToPool(Fish_40000104 FF, float timeUp)
        {
            // Removal waits one frame, so a caller looping over a FishList list by index in this
            // frame still sees that list unchanged.
            yield return null;
            if (FF)
            {
                bool IsMove = RemoveFishInFishList(FF);
                if (IsMove) //鱼在组中
                {
                    // Listed fish other than kinds 20, 21, 22, 24 and kinds above 30 wait inside
                    // the coroutine and are destroyed only if still alive. The excluded kinds and
                    // unlisted fish use Destroy's own delay. Either way the object goes after
                    // timeUp.
                    if (FF.FishData.btFishKind != 20
                    && FF.FishData.btFishKind != 21
                    && FF.FishData.btFishKind != 22
                    && FF.FishData.btFishKind != 24
                    && FF.FishData.btFishKind <= 30)
                    {
                        if (timeUp > 0)
                        {
                            yield return new WaitForSeconds(timeUp);
                        }
                        if (FF)
                        {
                            Destroy(FF.gameObject);
                        }
                    }
                    else
                    {
                        Destroy(FF.gameObject, timeUp);
                    }
                }
                else //鱼不在组中
                {
                    Destroy(FF.gameObject, timeUp);
                }

            }
        }

        /// <summary>
        /// 普通鱼，炸弹鱼运动
        /// </summary>
        IEnumerator PointMoveToPoint(Fish_40000104 A, UIPlayerGroup_40000104 PlayerGun, float destroyTime)
        {
            // The seat centre is captured once at the start, and the later fly-off heads for this
            // fixed point.
            Vector3 B = PlayerGun.Trans_Center.position;
            A.IsCanMove = false;
            A.FishStopID = 0;
            A.DestroyFishTime = destroyTime;
            // Kinds 28 and 101 skip the fly-off. After one fixed step, kind 28 is removed and
            // destroyed at once, while kind 101 plays its tween and is destroyed after 0.6 of
            // destroyTime.
            if (A.FishData.btFishKind == 28) //龙小九天鱼
            {
                yield return new WaitForFixedUpdate();
                RemoveFishInFishList(A);
                Destroy(A.gameObject, 0);
            }
            else if (A.FishData.btFishKind == 101) //如果是拉闪电的鱼
            {
                yield return new WaitForFixedUpdate();
                RemoveFishInFishList(A);
                StartCoroutine(A.DestryFish_PlayTween());
                Destroy(A.gameObject, destroyTime * 0.6f);
            }
            else
            {
                if (A.Equals(Instance.MyPlayerGroup.FollowTargetFish))
                {
                    Instance.Send_LockFish(false, A.FishData.dwFishID, null);
                }

                if (destroyTime > 0)
                {
                    // Removal is scheduled at twice destroyTime, which is 6 s for the usual 3.
                    StartCoroutine(AddFishToPool(A, destroyTime * 2));//延迟置空
                }
                else
                {
                    StartCoroutine(AddFishToPool(A, destroyTime)); //延迟置空
                }

                //播放鱼的死亡摇摆
                StartCoroutine(A.DestryFish_PlayTween());

                if (A.FishData.btFishKind != 28)
                {
                    // The ring comes from a pool, is parented to the first sprite and is destroyed
                    // after 3 s.
                    Transform go = GamePoolManager_40000104.Instance.zhaoziSpawnPool.Spawn(GamePoolManager_40000104.Instance.ZhaoZi_Objet);
                    Destroy(go.gameObject, 3);
                    if (go)
                    {
                        go.parent = A.UISprite_Fishs[0].transform;
                        //获取下鱼的尺寸 长 宽  最大的值作为围绕动画的直径大小
                        float Length;
                        if (A.UISprite_Fishs[0].height > A.UISprite_Fishs[0].width)
                        {
                            Length = (A.UISprite_Fishs[0].height);
                        }
                        else
                        {
                            Length = (A.UISprite_Fishs[0].width);
                        }
                        // The base scale is the larger sprite side over 500, so a 250-unit side
                        // gives 0.5. The ring then grows to twice that and shrinks back at 3 per
                        // second, one step per fixed update, about 0.67 s in all.
                        Vector3 zhaozi_Vector = new Vector3(Length / 500, Length / 500, 1);
                        go.localPosition = new Vector3(0, 0, 0);
                        float times_zhaozi = 1f;

                        while (go)
                        {
                            if (times_zhaozi > 2)
                            {
                                break;
                            }
                            go.localScale = zhaozi_Vector * times_zhaozi;
                            times_zhaozi += Time.deltaTime * 3;
                            yield return new WaitForFixedUpdate();
                        }
                        while (go)
                        {
                            if (times_zhaozi <= 1)
                            {
                                go.localScale = zhaozi_Vector;
                                break;
                            }
                            go.localScale = zhaozi_Vector * times_zhaozi;
                            times_zhaozi -= Time.deltaTime * 3;
                            yield return new WaitForFixedUpdate();
                        }
                    }
                    else
                    {
                        Debug.LogError("Prefabs/Fishs/zhaozi");
                    }
                }

                // The fly-off starts 0.5 s after the ring finishes.
                yield return new WaitForSeconds(0.5f);

                if (A != null)
                {
                    Vector3 FishScale = A.transform.localScale;
                    float Scaletimes = 1;
                    while (A)
                    {
                        // The flight stops as soon as the fish is no longer marked dead, is
                        // destroyed, or is within 0.1 units of the seat centre.
                        if (!A.IsDead)
                        {
                            break;
                        }
                        if (Vector3.Distance(A.transform.position, B) > 0.1f)
                        {
                            // Each step moves x and y by 2 × deltaTime of the remaining distance,
                            // an easing approach that covers about 1/30 per step at 60 fps. The
                            // scale shrinks by deltaTime per step until it is at or below 0.5 of
                            // the original.
                            A.transform.position = new Vector3(Mathf.Lerp(A.transform.position.x, B.x, Time.deltaTime * 2), Mathf.Lerp(A.transform.position.y, B.y, Time.deltaTime * 2), A.transform.position.z);
                            A.transform.localScale = FishScale * Scaletimes;
                            if (Scaletimes > 0.5f)
                            {
                                Scaletimes -= Time.deltaTime;
                            }
                            yield return new WaitForSeconds(Time.deltaTime);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

        }

        void PlaySplitAnimation(Fish_40000104 fishItem, int effectType)
        {
            // effectType 0 selects the blue name, and any other value the green one.
            if (effectType == 0)
            {
                StartCoroutine(CreateXiao(fishItem.gameObject.transform.position, "Particle_PopoBlue", 0, 5));
            }
            else
            {
                StartCoroutine(CreateXiao(fishItem.gameObject.transform.position, "Particle_PopoGreen", 0, 5));
            }
        }

        /// <summary>
        /// 播放鱼死亡的图片动画
        /// </summary>
        /// <param name="fishItem">鱼</param>
        /// <param name="isGroupFish">是否是组合鱼</param>
        void AddFishDeadAnimation(Fish_40000104 fishItem, bool isGroupFish)
        {
            // Only fish without an Animation component get the overlay, and a kind of 0 skips it.
            if (fishItem.gameObject.animation == null)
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
                    if (Object_Fish_E0101)
                    {
                        GameObject go = Instantiate(Object_Fish_E0101) as GameObject;
                        if (go)
                        {
                            go.transform.parent = fishItem.UISprite_Fishs[0].transform;
                            go.transform.localPosition = new Vector3(0, 0, 0);
                            //获取下鱼的尺寸 长 宽  最小的值作为围绕动画的直径大小
                            float length = (fishItem.UISprite_Fishs[0].width) < (fishItem.UISprite_Fishs[0].height) ? (fishItem.UISprite_Fishs[0].width) : (fishItem.UISprite_Fishs[0].height);
                            // The overlay is scaled in absolute units to the smaller sprite side,
                            // so a 180 × 240 sprite gives scale 180; it is destroyed after 3 s.
                            go.transform.transform.localScale = new Vector3(length, length, 1);
                            Destroy(go, 3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 打死全屏炸弹十字架鱼，打死了小人鱼
        /// </summary>
        private void DestroyRedFishs(CMD_S_HitFish hitFishMsg, UIPlayerGroup_40000104 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime, bool isShandian)
        {
            // Works on every fish stored under the message's FishKindGroup1 kind, disabling each
            // one. Hittable ones receive base-multiple money, the death animation and a bolt or
            // fire line from the source point; the rest are destroyed silently. Removal from
            // FishList waits a frame inside AddFishToPool, so this index loop is not disturbed.
            if (FishList.ContainsKey(hitFishMsg.FishKindGroup1))
            {
                List<Fish_40000104> tempList = FishList[hitFishMsg.FishKindGroup1];
                for (int i = 0; i < tempList.Count; i++)
                {
                    Fish_40000104 tempFish = tempList[i];
                    if (tempFish != null)
                    {
                        tempFish.enabled = false;
                        if (tempFish.IsCanHit)
                        {
                            int totalMoney = 0;
                            int beilv = 0;
                            beilv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                            totalMoney = (beilv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex]);
                            // effectTime is passed by ref, so the value PlayDeadAnimation settles
                            // on for the first fish is reused for the rest.
                            PlayDeadAnimation(tempFish, targetPos, totalMoney, beilv, moneyPointList, ref effectTime);//除掉本身
                            PlayThunder(fishLocalPos, tempFish.GetFishLocalPosition(), effectType, effectTime, isShandian);
                        }
                        else
                        {
                            DestroyFish(tempFish, 0);
                        }
                    }
                }
                // Afterwards the game manager also drops its stored data for that kind.
                GameManager_40000104.Instance.RemoveSaemKindOnFishList(hitFishMsg.FishKindGroup1);
            }
        }

        /// <summary>
        /// 播放闪电
        /// </summary>
        /// <param name="sourceVect">炸弹坐标</param>
        /// <param name="targetVect">闪电鱼坐标</param>
        /// <param name="randInt"></param>
        /// <param name="effectTime"></param>
        /// <param name="shandian">闪电效果</param>
        void PlayThunder(Vector3 sourceVect, Vector3 targetVect, int randInt, float effectTime, bool shandian)
        {
            // Spawns a pooled bolt or fire line at the source and turns it toward the target.
            // Vector3.Angle is unsigned, so the sign comes from whether the target lies above the
            // source. Example: source (0,0) and target (-3,-4) give 126.87°, negated to -126.87°,
            // with length 5.
            Vector3 dirVect = targetVect - sourceVect;
            Transform thunder;
            if (shandian)
            {
                //闪电效果
                thunder = GamePoolManager_40000104.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000104.Instance.Particle_Thunder_DSY);
            }
            else
            {
                //光柱效果
                thunder = GamePoolManager_40000104.Instance.ThunderSpawnPool.Spawn(GamePoolManager_40000104.Instance.Particle_FireLine_DSY);
            }

            thunder.localScale = Vector3.one;
            thunder.localPosition = sourceVect;
            float angle = Vector3.Angle(dirVect, Vector3.right);
            float realAngle = targetVect.y > sourceVect.y ? angle : -angle;
            thunder.localEulerAngles = new Vector3(0, 0, realAngle);
            EffectThunder effectThunder = thunder.GetComponent<EffectThunder>();
            // The length is truncated to an int before StartEffect.
            effectThunder.StartEffect((int)dirVect.magnitude, effectTime);
        }
        #region// 渔场切换########################################
        /// <summary>
        /// 场景切换结束
        /// </summary>
        private void InvokeChangeSceneEnd()
        {
            // Ends a scene change: leaves the transition state, makes the new image the
            // foreground, clears the stop timers and marker effect, removes every fish, resets
            // formation bookkeeping, starts a new track, reloads the fish table and frees unused
            // memory.
            m_GameManager.CurrentGameState = GameState.GameState_FishZhen;
            BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;  //设置前景图
            BackgroundSlider.thumb.gameObject.SetActive(false);
            FishStopID = 0;
            FishStopTime = 0;
            if (Obj_DingEffect != null)
            {
                Destroy(Obj_DingEffect);
            }

            // A shallow copy of the dictionary; the lists inside are the same objects.
            Dictionary<int, List<Fish_40000104>> tempList = new Dictionary<int, List<Fish_40000104>>(FishList);
            foreach (List<Fish_40000104> item in tempList.Values)
            {
                for (int j = 0; j < item.Count; j++)
                {
                    DestroyFish(item[j], 0);
                }
            }
            // Clearing happens in this frame, so when the AddFishToPool coroutines started above
            // resume next frame, their fish are already destroyed and they stop.
            CrearAllFishInFishList();//移除所有的鱼
            Fish_point.Clear();
            DeadRedFishList.Clear();

            StartCoroutine(PlayBackgroundMusic());
            WuKon_Num = 0;
            StartCoroutine(GameManager_40000104.Instance.LoadFishXml());  //鱼信息表重新加载
            // Runs after the fish and bundle references above are dropped, so the unload and
            // GC.Collect can reclaim them.
            Resources.UnloadUnusedAssets();  //清理游戏 缓存中的资源
            System.GC.Collect();             //清理关闭的引用;
        }

        /// <summary>
        /// 替换活动图片
        /// </summary>
        /// <param name="imgIndex"></param>
        /// <returns></returns>
        public IEnumerator ChangeSence(int imgIndex)
        {
            // Starts a scene change. Update's 4 s countdown is set before the download, so those 4
            // s include loading time.
            BackgroundSlider.thumb.gameObject.SetActive(true);

            ChangeSceneTime = 4;//等待背景图片加载时间4s
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Image/BG/Backgroud_" + imgIndex + ".u3d")))
            {
                yield return assets;
                if (assets != null)
                {
                    BackgroundSlider.backgroundWidget.mainTexture = assets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
                    // The slider restarts at 1 with the thumb tween off; Update lowers the value
                    // and replays the tween when the countdown ends.
                    BackgroundSlider.value = 1;
                    BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;
                    assets.assetBundle.Unload(false);
                }
                // GameState_Jiesuan blocks firing, target hotkeys and fish creation until
                // InvokeChangeSceneEnd switches to GameState_FishZhen.
                m_GameManager.CurrentGameState = GameState.GameState_Jiesuan;

                //播放波浪声音
                using (WWW assets2 = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Game/Wave.u3d")))
                {
                    yield return assets2;
                    if (assets2 != null)
                    {
                        AudioClip audioClip = assets2.assetBundle.Load("Wave") as AudioClip;
                        Audio_Wave.volume = GameSet.GameMusicVolume;
                        Audio_Wave.PlayOneShot(audioClip);
                        assets2.assetBundle.Unload(false);
                    }
                }
            }
        }

        /// <summary>
        /// Non-null while DownLoadBackgroundIMG is downloading; a second call during that time
        /// returns at once.
        /// </summary>
        private WWW BGAssets;
        /// <summary>
        /// Loads a background image into backgroundWidget without starting a transition or changing
        /// the game state.
        /// </summary>
        public IEnumerator DownLoadBackgroundIMG(int imgIndex)
        {
            if (BGAssets != null)
            {
                yield break;
            }
            BGAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Image/BG/Backgroud_" + imgIndex + ".u3d"));
            yield return BGAssets;
            if (BGAssets != null)
            {
                if (BGAssets.assetBundle != null)
                {
                    BackgroundSlider.backgroundWidget.mainTexture = BGAssets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
                    BGAssets.assetBundle.Unload(false);
                }
            }
            BGAssets = null;
        }
        #endregion#####################################

        #endregion

        /// <summary>
        /// Counter read by the kind-24 death paths; QuanPingZhaDan and InvokeChangeSceneEnd reset
        /// it to 0.
        /// </summary>
        [HideInInspector]
        public int WuKon_Num = 0; //天鹅出场总数   ---  天鹅死亡针对

        /// <summary>
        /// Hit counter compared with GameManager_40000104.dasiyuNum at the top of HandleHitFish.
        /// </summary>
        public long dasideyu = 0;

        /// <summary>
        /// The death-sound download in progress; PlayFishDeathAudioClip waits while this is
        /// non-null.
        /// </summary>
        private WWW AudioAssets;

        #region 鱼

        public void CreateFish(uint btFishKind)
        {

        }
        /// <summary>
        /// Builds a ring formation from fish IDs supplied by the caller. Each circle places
        /// nFishCountEveryCircle fish at the centre, each heading for a point 10 units out, and the
        /// next circle follows a frame later. FishID must hold at least circles × count entries,
        /// read at index i × count + j.
        /// </summary>
        public IEnumerator CreaterCircleFish_YuZhen(CMD_S_FishSpecialTrace2 msg, int depth, List<uint> FishID)
        {
            Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX, msg.nCenterPY);
            FishPoint fishPoint0 = new FishPoint();
            fishPoint0.MovePoint = centerPoint;
            fishPoint0.MoveSpeed = msg.nSpead * 0.01f;

            for (int i = 0; i < msg.btTotalCircleCount; i++)
            {
                if (msg.nFishCountEveryCircle == 0)
                {
                    continue;
                }

                Vector3 beginDirect = Vector3.left;

                float angle = 360f / msg.nFishCountEveryCircle;

                for (int j = 0; j < msg.nFishCountEveryCircle; j++)
                {
                    List<FishPoint> fishPointList = new List<FishPoint>();
                    fishPointList.Add(fishPoint0);
                    // Rotating (-1, 0) by j steps of 360/N degrees gives (-cos θ, -sin θ); with N
                    // = 4 the fish head left, down, right and up.
                    float degAngle = angle * j * Mathf.Deg2Rad;
                    float sinDegAngle = Mathf.Sin(degAngle);
                    float cosDegAngle = Mathf.Cos(degAngle);

                    Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle, beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle, beginDirect.z);
                    Vector3 newPoint = newDirect * 10 + centerPoint;
                    FishPoint fishPoint1 = new FishPoint();
                    fishPoint1.MovePoint = newPoint;
                    fishPoint1.MoveSpeed = msg.nSpead * 0.01f;
                    fishPointList.Add(fishPoint1);

                    CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                    fishData.dwFishID = FishID[i * msg.nFishCountEveryCircle + j];

                    //鱼阵类型Kind
                    fishData.btFishKind = msg.btFishKind;
                    fishData.FishKindGroup1 = 0;
                    fishData.FishKindGroup2 = 0;
                    fishData.FishKindGroup3 = 0;
                    fishData.FishKindGroup4 = 0;

                    fishData.nInitCount = 2;

                    // CreateFish replaces the depth argument because these fish are added to
                    // FishList.
                    CreateFish(fishData, fishPointList, depth, true, true);
                }
                yield return null;
            }
        }
        /// <summary>
        /// Bumped when a kind-26 bomb dies, so running formations can detect that they are stale.
        /// </summary>
        private int CircleFishGeneration = 0;
        /// <summary>
        /// 杀死了十字架鱼  特定类型生成鱼阵
        /// </summary>
        public IEnumerator CreateCircleFish(CMD_S_FishSpecialTrace2 msg, int depth)
        {
            // Builds the formation that follows a kind-30 kill. If a matching dead kind-30 fish is
            // in DeadRedFishList, it first waits 21 × 0.1 = 2.1 s; otherwise it starts at once.
            // The centre comes from a recorded kind-23 death when the IDs match, and one ring is
            // spawned per circle while the state is GameState_FishZhen.
            int generation = CircleFishGeneration;
            Fish_40000104 redFish = DeadRedFishList.Find(item => item.FishData.dwFishID == msg.dwFishID);
            int temp = 0;
            while (redFish != null)
            {
                if (temp > 20)
                {
                    break;
                }
                temp++;
                yield return new WaitForSeconds(0.1f);
            }
            // The matching entry, if any, is then removed from DeadRedFishList.
            DeadRedFishList.Remove(redFish);


            Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint(msg.nCenterPX, msg.nCenterPY);
            // Pause between rings: 1.2 s for kinds up to 4, 1.5 s for kinds 5–8, 2 s otherwise.
            float waitTime = 2;
            if (msg.btFishKind <= 4)
            {
                waitTime = 1.2f;
            }
            else if (msg.btFishKind > 4 && msg.btFishKind <= 8)
            {
                waitTime = 1.5f;
            }
            //鱼阵坐标发生变化
            for (int i = 0; i < Fish_point.Count; i++)
            {
                if (Fish_point[i].dwFishID == msg.dwFishID)
                {
                    Debug.Log(" 查找到了这条百发百中的鱼！");
                    // A matching kind-23 record replaces the server's centre, and the record is
                    // removed.
                    centerPoint = Fish_point[i].Fish_point;
                    Fish_point.Remove(Fish_point[i]);
                    break;
                }
            }
            //创建鱼阵
            FishPoint fishPoint0 = new FishPoint();//鱼阵中心点位置
            fishPoint0.MovePoint = centerPoint;
            fishPoint0.MoveSpeed = msg.nSpead * 0.01f;

            for (int i = 0; i < msg.btTotalCircleCount; i++)//圆数量
            {
                // A kind-26 bomb since the start ends the formation before its next ring.
                if (generation != CircleFishGeneration)
                {
                    yield break;
                }
                if (msg.nFishCountEveryCircle == 0)
                {
                    continue;
                }

                Vector3 beginDirect = Vector3.left;
                // Outside GameState_FishZhen a ring is skipped, with no pause.
                if (m_GameManager.CurrentGameState == GameState.GameState_FishZhen)
                {
                    // Integer division: N = 7 gives 51° steps, so seven fish cover 0–306°.
                    float angle = 360 / msg.nFishCountEveryCircle;
                    #region 每个圆里执行多次
                    for (int j = 0; j < msg.nFishCountEveryCircle; j++)//每个圆的数量
                    {
                        List<FishPoint> fishPointList = new List<FishPoint>();//生成鱼的两个坐标
                        fishPointList.Add(fishPoint0);
                        float degAngle = angle * j * Mathf.Deg2Rad;
                        float sinDegAngle = Mathf.Sin(degAngle);
                        float cosDegAngle = Mathf.Cos(degAngle);

                        Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle, beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle, beginDirect.z);
                        Vector3 newPoint = newDirect * 10 + centerPoint;
                        FishPoint fishPoint1 = new FishPoint();
                        fishPoint1.MovePoint = newPoint;
                        fishPoint1.MoveSpeed = msg.nSpead * 0.01f;
                        fishPointList.Add(fishPoint1);
                        CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                        // IDs are consecutive from dwStartFishID. The one equal to dwRedFishID
                        // becomes kind 30 and carries the formation kind in FishKindGroup1, which
                        // DestroyRedFishs later uses as the FishList key when that fish is hit.
                        fishData.dwFishID = (uint)(msg.dwStartFishID + i * msg.nFishCountEveryCircle + j);
                        if (fishData.dwFishID == msg.dwRedFishID)//判断当前生成的鱼是否为红色鱼
                        {
                            fishData.btFishKind = 30;//红色鱼编号
                            fishData.FishKindGroup1 = (byte)msg.btFishKind;//当前该鱼为红色鱼组合鱼其中之一,记录红色鱼类型,用以组合后续鱼队播放过度动画
                            fishData.FishKindGroup2 = 0;
                        }
                        else
                        {
                            fishData.btFishKind = msg.btFishKind;
                            fishData.FishKindGroup1 = 0;
                            fishData.FishKindGroup2 = 0;
                        }
                        fishData.nInitCount = 2;
                        CreateFish(fishData, fishPointList, depth, true, true);//组合鱼组创建
                    }
                    #endregion
                    yield return new WaitForSeconds(waitTime);
                }
            }
        }

        /// <summary>
        /// 创建鱼阵
        /// </summary>
        /// <param name="specialTrace"></param>
        /// <param name="pointsList"></param>
        /// <param name="depth"></param>
        public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace, List<FishPoint> pointsList, int depth)
        {
            // Lines up nFishCount fish on one path. Fish 0 uses the path as given; fish i gets an
            // extra first point nFishDistance × i behind point 0, on the side away from point 1,
            // at point 0's speed. Example: points (0,0) and (10,0) with spacing 2 start fish 2 at
            // (-4,0). With fewer than two points it logs and creates nothing.
            if (pointsList.Count < 2)
            {
                Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
                return;
            }

            Vector3 direc = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;

            for (uint i = 0; i < specialTrace.nFishCount; i++)
            {
                CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                fishData.btFishKind = specialTrace.btFishKind;
                // IDs are dwStartFishID plus the fish's position in the line.
                fishData.dwFishID = specialTrace.dwStartFishID + i;
                fishData.nInitCount = (short)pointsList.Count;
                // Each fish gets its own copy of the list, so an inserted point does not reach the
                // other fish.
                List<FishPoint> tempPointList = new List<FishPoint>(pointsList);
                if (i != 0)
                {
                    FishPoint fishPoint = new FishPoint();
                    fishPoint.MovePoint = direc * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
                    fishPoint.MoveSpeed = pointsList[0].MoveSpeed;
                    tempPointList.Insert(0, fishPoint);
                }
                CreateFish(fishData, tempPointList, depth, true, true);
            }
        }
        #region 鱼的深度设置，调整渲染顺序
        /// <summary>
        /// 根据鱼类型获取深度值
        /// </summary>
        /// <param name="fishKind">鱼类型</param>
        /// <returns>鱼的深度值</returns>
        public int GetFishDepthByFishKind(int fishKind)
        {
            // Int Range excludes the top: kinds up to 7 get 49–51, kinds 8–16 and 28 get 47–50,
            // kind 29 gets 40, kind 26 gets 11, and other kinds get 12–13.
            if (fishKind <= 7)
            {
                return UnityEngine.Random.Range(49, 52);
            }
            else if (fishKind > 7 && fishKind <= 16 || fishKind == 28)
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
            return UnityEngine.Random.Range(12, 14);
        }

        /// <summary>
        ///  鱼阵深度计算
        /// </summary>
        /// <param name="fishKind"></param>
        /// <returns></returns>
        public int GetYuZhenFishDepthByFishKind(int fishKind)
        {
            if (fishKind == 23)
            {
                return 10;
            }
            // Formation depth mirrors the normal depth around 60, so a kind-3 fish gets 9–11; kind
            // 23 is fixed at 10.
            return 60 - GetFishDepthByFishKind(fishKind);
        }

        #endregion


        /// <summary>
        /// 创建鱼
        /// </summary>
        /// <param name="fishData">服务器发过来的鱼数据</param>
        /// <param name="pointsList">鱼初始化的坐标数据</param>
        /// <param name="depth">鱼需要锁定的深度值（如果isAddToFishList为true，则depth值不起作用）</param>
        /// <param name="isInitMove">是否直接开始游动</param>
        /// <param name="isAddToFishList">是否需要添加这条鱼到队列中</param>
        public GameObject CreateFish(CMD_S_FishTrace fishData, List<FishPoint> pointsList, int depth, bool isInitMove = true, bool isAddToFishList = true)
        {
            // When the fish joins FishList, the depth argument is discarded for the next
            // GetFishLayer value. That read happens before the state checks below, so the counter
            // advances even when creation is refused. Example: FishLayer 100 gives depth 102, and
            // kinds 20–22 read again to get 104.
            if (isAddToFishList)
            {
                depth = GetFishLayer;
            }

            #region 特殊处理
            // No fish are made during GameState_Jiesuan or before config data arrives; the caller
            // gets null.
            if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan)
            {
                return null;
            }
            if (!m_GameManager.HasReceiveConfigData)
            {
                return null;
            }
            #endregion

            // Instantiates a fresh copy of the kind's prefab, retrying once after a failed first
            // attempt before returning null.
            Fish_40000104 item = CreateFish_Pool(fishData.btFishKind);
            //根据ID不同，创建不同的鱼
            if (item)
            {

            }
            else
            {
                Debug.LogError("对象池获取鱼失败! ");
                item = CreateFish_Pool(fishData.btFishKind);
                if (item == null)
                {
                    return null;
                }
            }

            item.gameObject.SetActive(true);
            item.transform.parent = Parent_Fish;
            // The Fish layer ties the new fish into the collision rules set in Start.
            item.gameObject.layer = LayerMask.NameToLayer("Fish");
            item.transform.localPosition = pointsList[0].MovePoint;
            item.transform.localScale = Vector3.one;
            item.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID;
            item.IsCanHit = true;

            item.FishPointList = pointsList;
            item.FishData = fishData;

            item.enabled = true;

            //根据鱼的类型，设置锁定深度
            switch (fishData.btFishKind)
            {
                case 20:
                case 21:
                case 22:
                    // Triple fish: listed ones take a second counter value for the group and that
                    // value minus 2 for the parent; unlisted ones get fixed 252 and 250.
                    if (isAddToFishList)
                    {
                        depth = GetFishLayer;
                        item.SetFish_sanyuan(fishData.btFishKind, depth); //设置三元组渲染层级
                        item.SetFishDepth(depth - 2); //设置组合父节点的渲染层级
                    }
                    else
                    {
                        item.SetFish_sanyuan(fishData.btFishKind, 252);
                        item.SetFishDepth(250);
                    }
                    
                    break;
                // Kinds 23, 24, 29, 30 and 101 get fixed depths from 2005 to 2020, above the
                // rolling counter's range below 2000.
                case 23:
                    item.SetFishDepth(2005);
                    break;
                case 24:
                    item.SetFishDepth(2020);
                    // Kinds 24 and 27 show the server's iBaseMul on a child label named
                    // Label_Base; kind 24 looks under the fish root, kind 27 under its first
                    // sprite.
                    UILabel temp = item.transform.FindChild("Label_Base").GetComponent<UILabel>();
                    if (temp)
                    {
                        temp.text = fishData.iBaseMul.ToString();
                    }
                    break;
                case 27:
                    item.SetFishDepth(depth);
                    UILabel temp2 = item.UISprite_Fishs[0].transform.FindChild("Label_Base").GetComponent<UILabel>();
                    if (temp2)
                    {
                        temp2.text = fishData.iBaseMul.ToString();
                    }
                    break;
                case 29:
                    item.SetFishDepth(2006);
                    break;
                case 30:
                    item.SetFishDepth(2007);
                    break;
                case 101:
                    item.SetFishDepth(2010);
                    break;
                default:
                    item.SetFishDepth(depth);
                    break;
            }

            // Without initial movement, the fish is left collidable but invisible, still and not
            // hittable.
            if (isInitMove)
            {
                item.InitMoveData();
            }
            else
            {
                item.collider.enabled = true;
                item.WaveGo = false;
                item._IsDead = false;
                item.DestroyFishTime = 0;
                item.IsCanSeen = false;
                item.IsCanMove = false;
                item.IsCanHit = false;
            }

            // Only listed fish can be found by hit messages and cleared on scene change.
            if (isAddToFishList)
            {
                AddFishInFishList(item);
            }
            return item.gameObject;
        }
        /// <summary>
        /// 创建鱼对象
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private Fish_40000104 CreateFish_Pool(int ID)
        {
            // Each listed case reads FishAssets at the same index the default would, except kind
            // 101, which uses the kind-31 prefab. Any other ID must lie within the 32 slots and
            // name a slot that InitAsset has filled.
            GameObject go = null;
            switch (ID)
            {
                case 17:
                    go = Instantiate(FishAssets[17]) as GameObject;
                    break;
                case 18:
                    go = Instantiate(FishAssets[18]) as GameObject;
                    break;
                case 19:
                    go = Instantiate(FishAssets[19]) as GameObject;
                    break;
                case 20:
                    go = Instantiate(FishAssets[20]) as GameObject;
                    break;
                case 21:
                    go = Instantiate(FishAssets[21]) as GameObject;
                    break;
                case 22:
                    go = Instantiate(FishAssets[22]) as GameObject;
                    break;
                case 23:
                    go = Instantiate(FishAssets[23]) as GameObject;
                    break;
                case 24:
                    go = Instantiate(FishAssets[24]) as GameObject;
                    break;
                case 25:
                    go = Instantiate(FishAssets[25]) as GameObject;
                    break;
                case 26:
                    go = Instantiate(FishAssets[26]) as GameObject;
                    break;
                case 27:
                    go = Instantiate(FishAssets[27]) as GameObject;
                    break;
                case 28:
                    go = Instantiate(FishAssets[28]) as GameObject;
                    break;
                case 29:
                    go = Instantiate(FishAssets[29]) as GameObject;
                    break;
                case 30:
                    go = Instantiate(FishAssets[30]) as GameObject;
                    break;
                case 31:
                    go = Instantiate(FishAssets[31]) as GameObject;
                    break;
                case 101:
                    go = Instantiate(FishAssets[31]) as GameObject;
                    break;
                default:
                    go = Instantiate(FishAssets[ID]) as GameObject;
                    break;
            }
            // Returns the clone's Fish_40000104 component; the clone is not yet parented or
            // placed.
            Fish_40000104 item = go.GetComponent<Fish_40000104>();
            return item;
        }
        #endregion

        #region 游戏界面点击事件
        /// <summary>
        /// 设置是否自动射击
        /// </summary>
        private void SetIsAutoShot(bool isSetAutoShot)
        {
            // Shows one button of the pair, hides the other and sets IsAutoShot to match.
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
        /// 处理自动射击事件
        /// </summary>
        private void OnBtnAutoShot()
        {
            // Reached from UIBtn_CancelAutoShot. An open settlement panel or box absorbs the
            // click: it is closed, and auto-shot stays off.
            if (UI_Settlement != null)
            {
                UI_Settlement.OnBtnClose();
                return;
            }

            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
                return;
            }
            SetIsAutoShot(true);
        }

        /// <summary>
        /// 取消自动射击
        /// </summary>
        private void OnBtnCancelAutoShot()
        {
            // Reached from UIBtn_AutoShot, with no panel check.
            SetIsAutoShot(false);
        }

        /// <summary>
        /// 处理结算事件
        /// </summary>
        public void OnBtnJieSuan()
        {
            // Acts as a toggle: an open settlement panel is closed; otherwise any other box is
            // destroyed and a new settlement panel is loaded.
            if (UI_Settlement != null)
            {
                UI_Settlement.OnBtnClose();
                return;
            }

            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }

            Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            StartCoroutine(CreateJieSuan());
        }

        private IEnumerator CreateJieSuan()
        {
            // The request at the end goes out only after the panel has been created and auto-shot
            // switched off.
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_JS.u3d")))
            {
                yield return assets;
                CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
                CurrentBoxObj.transform.parent = Parent_SecondUI;
                CurrentBoxObj.transform.localPosition = Vector3.zero;
                CurrentBoxObj.transform.localScale = Vector3.one;
                UI_Settlement = CurrentBoxObj.GetComponent<UISettlement>();
                SetIsAutoShot(false);
                assets.assetBundle.Unload(false);
            }
            Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // The request carries no body, only the two message identifiers.
            m_GameManager.SendGameData(180, 268435459);
        }

        /// <summary>
        /// 处理游戏设置事件
        /// </summary>
        private void OnBtnGameSet()
        {
            // Toggle: an open settings panel is destroyed; otherwise any other box is removed and
            // a new settings panel loads.
            if (UI_GameSet != null)
            {
                Destroy(UI_GameSet.gameObject);
                return;
            }

            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }

            StartCoroutine(CreateGameSet());
        }

        private IEnumerator CreateGameSet()
        {
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_Set.u3d")))
            {
                yield return assets;
                CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
                CurrentBoxObj.transform.parent = Parent_SecondUI;
                CurrentBoxObj.transform.localPosition = Vector3.zero;
                CurrentBoxObj.transform.localScale = Vector3.one;
                // CurrentBoxObj and UI_GameSet refer to the same object, so destroying the box
                // from another panel's opener also makes this reference compare equal to null in
                // Unity.
                UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();
                assets.assetBundle.Unload(false);
                SetIsAutoShot(false);
            }
        }
        private void OnBtnLockFish_ok()
        {
            OnBtnLockFish(true);
        }

        private void OnBtnCanSelLockFish()
        {
            OnBtnLockFish(false);
        }

        public void OnBtnLockFish(bool IsCanLock)
        {
            // true shows UIBtn_LoackFish and enables locking; false shows the cancel button,
            // disables locking and unlocks the current target.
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
        /// <summary>
        /// Shortens the firing interval in IsPlayShotGun from 0.17 s to 0.095 s.
        /// </summary>
        public bool isSpeed = false;
        /// <summary>
        /// Reached from UIBtn_CancelSpeed.
        /// </summary>
        private void OnBtnSpeed()
        {
            isSpeed = true;
            UIBtn_Speed.gameObject.SetActive(true);
            UIBtn_CancelSpeed.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reached from UIBtn_Speed.
        /// </summary>
        private void OnBtnCancelSpeed()
        {
            isSpeed = false;
            UIBtn_Speed.gameObject.SetActive(false);
            UIBtn_CancelSpeed.gameObject.SetActive(true);
        }

        /// <summary>
        /// 处理倍率帮助事件
        /// </summary>
        private void OnBtnBeilv()
        {
            // Closes the panel through UI_Beilv when that is set; otherwise any open box is
            // replaced by the panel from CreateBeilv.
            if (UI_Beilv != null)
            {
                UI_Beilv.OnBtnClosePress();
                return;
            }

            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }

            StartCoroutine(CreateBeilv());
        }

        private IEnumerator CreateBeilv()
        {
            // Loads the same FishBase_Group bundle as CreateGameHelp and keeps its UIHelp in
            // UI_Help.
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/FishBase_Group.u3d")))
            {
                yield return assets;
                CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
                CurrentBoxObj.transform.parent = Parent_SecondUI;
                CurrentBoxObj.transform.localPosition = Vector3.zero;
                CurrentBoxObj.transform.localScale = Vector3.one;
                UI_Help = CurrentBoxObj.GetComponent<UIHelp>();
                assets.assetBundle.Unload(false);
                SetIsAutoShot(false);
            }
        }

        /// <summary>
        /// 处理游戏帮助事件
        /// </summary>
        public void OnBtnHelp()
        {
            // Toggle: an open help panel closes through its own handler; otherwise any open box is
            // destroyed and the panel loads.
            if (UI_Help != null)
            {
                UI_Help.OnBtnClosePress();
                return;
            }

            if (CurrentBoxObj != null)
            {
                Destroy(CurrentBoxObj);
            }

            StartCoroutine(CreateGameHelp());
        }

        private IEnumerator CreateGameHelp()
        {
            using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/FishBase_Group.u3d")))
            {
                yield return assets;
                CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
                CurrentBoxObj.transform.parent = Parent_SecondUI;
                CurrentBoxObj.transform.localPosition = Vector3.zero;
                CurrentBoxObj.transform.localScale = Vector3.one;
                UI_Help = CurrentBoxObj.GetComponent<UIHelp>();
                assets.assetBundle.Unload(false);
                SetIsAutoShot(false);
            }
        }

        #endregion

        #region 玩家消息处理
        /// <summary>
        /// 开始处理走马灯消息
        /// </summary>
        public void StartMaqMsg()
        {
            // Starts the ticker only while it is hidden; cancelling first leaves a single Invoke
            // chain.
            if (!Obj_ZouMaDeng.activeInHierarchy)
            {
                CancelInvoke("InvokeMaqMsg");
                InvokeMaqMsg();
            }
        }

        public void InvokeMaqMsg()
        {
            // Shows the head of HallManager.MaqMsgList and reschedules itself every 10 s. Entries
            // with iGameID 0 are dropped, and the next entry is tried at once.
            if (HallManager.MaqMsgList.Count > 0)
            {
                MSG_MAQ_MSG maqMsg = HallManager.MaqMsgList[0];
                if (maqMsg.iGameID == 0)
                {
                    //公告类型
                    HallManager.MaqMsgList.RemoveAt(0);
                    InvokeMaqMsg();
                    return;
                }

                try
                {
                    string maqContent = CommonManager.ByteArrayToString(maqMsg.szMsgContent);
                    int int_Index = 0;
                    string str_MsgDetail = string.Empty;
                    while (true)
                    {
                        // Each marker starts with <| followed by one digit, which picks a colour
                        // from HallManager.MaqColors, or white when out of range. The text before
                        // a marker gets that marker's colour and a closing [-], and scanning
                        // resumes 5 characters past the marker's start. Example: Hi, a digit-1
                        // marker, there, a digit-0 marker gives
                        // MaqColors[1]Hi[-]MaqColors[0]there[-]. Text after the last marker is
                        // dropped.
                        int index = maqContent.IndexOf("<|", int_Index);
                        if (index < 0)
                        {
                            break;
                        }
                        // int.Parse throws on a non-digit; the catch below logs it, and the entry
                        // is still removed.
                        int int_ColorIndex = int.Parse(maqContent.Substring(index + 2, 1));
                        string colorContent = string.Empty;
                        if (int_ColorIndex >= 0 && int_ColorIndex < HallManager.MaqColors.Length)
                        {
                            colorContent = HallManager.MaqColors[int_ColorIndex];
                        }
                        else
                        {
                            colorContent = "[ffffff]";
                        }
                        string indexContent = maqContent.Substring(int_Index, index - int_Index);
                        str_MsgDetail += colorContent + indexContent + "[-]";
                        int_Index = index + 5;
                    }
                    // With no markers, the raw text is shown unchanged.
                    if (string.IsNullOrEmpty(str_MsgDetail))
                    {
                        str_MsgDetail = maqContent;
                    }
                    Obj_ZouMaDeng.SetActive(true);

                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().enabled = true;
                    UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                    UILbl_ZouMaDeng.text = str_MsgDetail;
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
                // The entry is removed whether it was shown or failed, so a bad entry is not
                // retried.
                HallManager.MaqMsgList.RemoveAt(0);
            }
            else
            {
                Obj_ZouMaDeng.SetActive(false);
            }

            // Rescheduling happens even with an empty queue, so the ticker keeps polling every 10
            // s.
            Invoke("InvokeMaqMsg", 10);
        }

        /// <summary>
        /// 响应信息提示对话框
        /// </summary>
        /// <param name="msg">显示的消息</param>
        public IEnumerator ShowBoxMsg(string msg)
        {
            // The box prefab is loaded once and reused. It is also stored in CurrentBoxObj, so
            // opening another panel destroys it; Unity then treats UI_ShowBox as null, and the
            // next call loads it again.
            if (UI_ShowBox == null)
            {
                if (IsCreatingShowBox)
                {
                    yield break;
                }
                IsCreatingShowBox = true;
                using (WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/ShowMsgBox.u3d")))
                {
                    yield return assets;
                    CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
                    CurrentBoxObj.transform.parent = Parent_SecondUI;
                    CurrentBoxObj.transform.localPosition = Vector3.zero;
                    CurrentBoxObj.transform.localScale = Vector3.one;
                    UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
                    IsCreatingShowBox = false;
                    assets.assetBundle.Unload(false);
                }
            }

            // An empty callback is passed, so closing the box triggers nothing further here.
            UI_ShowBox.ShowBoxMsg(msg, delegate()
            {

            }, false, false, false);
        }
        #endregion
        [HideInInspector]
        public bool IsLock = true;
        public float TurnGunRate = 3;  //炮旋转速度

        /// <summary>
        /// 百发百中鱼  数据存储列表
        /// </summary>
        public struct BaiFaBaiZhong
        {
            //鱼ID
            public uint dwFishID;
            /// <summary>
            /// 2个线之间的交点
            /// </summary>
            public Vector3 Fish_point;
        }
    }
}
