/*
 * Runs the client side of the fishing table scene. It builds six player seats, loads fish,
 * particle, sound and panel prefabs from asset bundles, and reads keyboard and mouse each frame to
 * aim, lock, change cannon level and fire. It also turns server hit results into death animations,
 * score labels and flying coins. FishList is the shared register of live fish: locking, bombs,
 * scene changes and depth renumbering all read it, and DestroyFish removes a fish from it and
 * drops a lock on it. InitAsset fills FishAssets before it lets the game manager start listening
 * for data, because CreateFish instantiates prefabs by fish kind. A scene change runs ChangeSence,
 * then the countdown in Update, then InvokeChangeSceneEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Game_Fish;

namespace Game_40000110 {
public class GameUIManager_40000110 : MonoBehaviour {
    public GameManager_40000110 m_GameManager {
        get { return GameManager_40000110.Instance; }
    }

    /// <summary>
    /// Live fish created with isAddToFishList set; fish made by DaSiHaiDan are not put here, so
    /// locking, bombs and scene clearing never see them.
    /// </summary>
    public List<Fish_40000110> FishList = new List<Fish_40000110>();
    public GameObject Pre_PlayerGroup_Up;
    public GameObject Pre_PlayerGroup_Down;
    public GameObject Obj_YuZhenNote;
    public GameObject Obj_ExitNote;
    public GameObject Obj_SceneWave;
    public GameObject Obj_ZouMaDeng;
    public UILabel UILbl_ExitTime;
    public UILabel UILbl_ZouMaDeng;

    public UIButton UIBtn_AutoShot;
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
    [HideInInspector]
    public Texture Texture_AimBlue;
    [HideInInspector]
    public Texture Texture_AimGreen;

    /// <summary>
    /// Fish prefabs indexed directly by fish kind, so slot N holds the prefab for kind N. InitAsset
    /// fills slots 1 to 26 plus 28 and 29; the other slots stay null, and CreateGroupFish returns
    /// null for them.
    /// </summary>
    private Object[] FishAssets = new Object[32];
    /// <summary>
    /// Particle prefabs keyed by name; playtexiao looks effects up here and only logs when a name
    /// is absent.
    /// </summary>
    private Dictionary<string, Object> Dic_Assets_FishDead = new Dictionary<string, Object>();
    private Dictionary<string, Object> Dic_Assets_Particle = new Dictionary<string, Object>();

    /// <summary>
    /// Seat views indexed by direction 0 to 5, the same index HandleHitFish gets from
    /// GetFishPlayerDirection. Indices 0 to 2 are the lower row and 3 to 5 the rotated upper row.
    /// </summary>
    public UIPlayerGroup_40000110[] PlayerGroups;

    public Transform Parent_GameUI;
    public Transform Parent_FirstUI;
    public Transform Parent_SecondUI;
    public Transform Parent_Fish;
    public Transform Trans_WaterWave;

    public UISlider BackgroundSlider;
    public UILabel UILbl_RoomName;
    /// <summary>
    /// Seconds left in the background slide; ChangeSence sets it to 4 and Update counts it down.
    /// </summary>
    float ChangeSceneTime = 0f;
    public GameObject MoneyAnimation_1;
    public GameObject MoneyAnimation_2;

    /// <summary>
    /// Countdown Update lowers each frame; InvokeChangeSceneEnd sets it and FishStopID back to
    /// zero.
    /// </summary>
    [HideInInspector]
    public float FishStopTime = 0f;
    [HideInInspector]
    public uint FishStopID = 0;

    [HideInInspector]
    public bool IsLock = true;
    public float TurnGunRate = 3f;
    [HideInInspector]
    public UIPlayerGroup_40000110 MyPlayerGroup;

    Vector3 MouseDiretion = Vector3.zero;

    public Camera UICamera;
    public Camera FishCamera;

    public bool IsAutoShot = false;
    public bool IsShotAction = false;
    public CameraShake ShakeControl;

    [HideInInspector]
    public UISettlement UI_Settlement;
    [HideInInspector]
    public UIChat UI_Chat;
    [HideInInspector]
    public UIGameSet UI_GameSet;
    [HideInInspector]
    public UIHelp UI_Help;
    public UIHelp UI_Beilv;

    /// <summary>
    /// The one panel (settlement, settings, help, fish base or message box) currently open; opening
    /// another panel destroys this one first.
    /// </summary>
    GameObject CurrentBoxObj;
    [HideInInspector]
    public bool IsYuZhenNote = false;

    [HideInInspector]
    public bool IsPressMouse = false;

    [HideInInspector]
    public bool IsCanShoop = true;

    /// <summary>
    /// Seconds until the next shot is allowed; IsPlayShotGun sets it to 0.095 or 0.17 and Update
    /// counts it down.
    /// </summary>
    float ShotGunIntervalTime = 0f;

    /// <summary>
    /// Seconds since the last shot action; once it reaches iClientNotOperateTipTimes, the exit
    /// countdown starts.
    /// </summary>
    float ShotTimeOut = 0f;
    /// <summary>
    /// Seconds the exit warning has been shown; zero means the warning is not up.
    /// </summary>
    float ExitTimeOut = 0f;

    GameObject Obj_DingEffect = null;
    /// <summary>
    /// ID of the fish last locked with W or Up, used to step to the next large fish in FishList
    /// order.
    /// </summary>
    uint BigFishID = 0;
    /// <summary>
    /// ID of the fish last locked with S or Down, used the same way for kind 21 fish.
    /// </summary>
    uint RedFishID = 0;

    /// <summary>
    /// Last mouse position used for aiming, so the gun is only re-aimed when the pointer moves.
    /// </summary>
    Vector3 OldMouseVect;
    Vector3 NewMouseVect;

    private bool IsJiaSuShot;

    public AudioClip AudioClip_HitCoin;
    public AudioClip AudioClip_Shot;
    public AudioClip AudioClip_Shot2;
    public AudioClip AudioClip_SwitchSilo;
    public AudioClip AudioClip_BigEffect;
    UIShowBox UI_ShowBox;
    bool IsCreatingShowBox = false;

    /// <summary>
    /// Index of the last background track, starting at -1 so the first pick always counts as new.
    /// </summary>
    private int OldBGAudioIndex = -1;

    /// <summary>
    /// Searched by CreateCircleFish before it spawns a ring, and cleared on scene change.
    /// </summary>
    List<Fish_40000110> DeadRedFishList = new List<Fish_40000110>();

    public bool IsCanLockFish = true;

    private Object JS_GroupObject;
    private Object Help_GroupObject;
    private Object GameSet_GroupObject;
    private Object FishBase_GroupObject;
    private AudioClip audioClip;
    /// <summary>
    /// Non-null while a death sound bundle is loading; GetFishAudioPathByFishKind polls it so only
    /// one such load runs at a time.
    /// </summary>
    private WWW AudioAssets;
    /// <summary>
    /// Busy flag for DownLoadBackgroundIMG; a call made while it is set returns without loading.
    /// </summary>
    private WWW BGAssets;
    /// <summary>
    /// Cache of death sound clips by bundle name, so each clip is loaded from its bundle once.
    /// </summary>
    private Dictionary<string, AudioClip> FishAudio = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Running depth counter for fish, advanced by GetFishLayer in steps of 2 from 30.
    /// </summary>
    int FishLayer = 30;
    /// <summary>
    /// Each read adds 2 and returns the result, so each fish gets its own depth. Example: 1996
    /// returns 1998, then 2000. The read after that resets to 30 and renumbers every fish in
    /// FishList through recursive reads, so the first plain fish gets 32, the next 34, and so on;
    /// the last value handed out is returned. In a group fish with a GroupFish1 child, the child
    /// takes the new depth and the parent takes 3 less. A fish with GroupFish2s takes a depth first
    /// and its children take the following ones.
    /// </summary>
    public int GetFishLayer {
        get {
            if (FishLayer >= 2000) {
                FishLayer = 30;
                foreach (Fish_40000110 tempItem in FishList) {
                    if (tempItem.GroupFish1 != null) {
                        int tempDepth = GetFishLayer;
                        tempItem.GroupFish1.GetComponent<Fish_40000110>().SetFishDepth(tempDepth);
                        tempItem.SetFishDepth(tempDepth - 3);
                    }
                    else if (tempItem.GroupFish2s.Length > 0) {
                        tempItem.SetFishDepth(GetFishLayer);
                        foreach (GameObject tempChildComponent in tempItem.GroupFish2s) {
                            Fish_40000110 tempCompt = tempChildComponent.transform.GetComponent<Fish_40000110>();
                            if (tempCompt) {
                                int tempDepth = GetFishLayer;
                                tempCompt.SetFishDepth(tempDepth);
                            }
                        }
                    }
                    else {
                        tempItem.SetFishDepth(GetFishLayer);
                    }
                }
            }
            else {
                FishLayer += 2;
            }
            return FishLayer;
        }
    }
    public bool isSpeed = false;
    [HideInInspector]
    public int WuKon_Num = 0;
    /// <summary>
    /// Screen aspect relative to 1440x900, with y fixed at 1. Example: on 1920x1080 the ratio 1.333
    /// to 1.2 gives (1.111, 1, 0); on 1440x900 it gives (1, 1, 0).
    /// </summary>
    public Vector3 Speed;
    /// <summary>
    /// Builds all six seats before any Start runs. The lower row uses x = -360, 0, 300 and the
    /// upper row uses the reverse order, rotated 180 degrees, so each upper seat sits across from a
    /// lower one.
    /// </summary>
    void Awake() {
        Speed = new Vector3(Screen.width / 1440f, Screen.height / 900f, 0).normalized;
        Speed = new Vector3(Speed.x / Speed.y, 1, 0);
        PlayerGroups = new UIPlayerGroup_40000110[6];

        for (int i = 0; i < 3; i++) {
            float tempX = 0;
            if (i == 0) {
                tempX = -360f;
            }
            else if (i == 1) {
                tempX = 0;
            }
            else if (i == 2) {
                tempX = 300f;
            }
            GameObject tempGO = Instantiate(Pre_PlayerGroup_Down) as GameObject;
            tempGO.transform.parent = Parent_GameUI;
            tempGO.transform.localPosition = new Vector3(tempX, 0, 0);
            tempGO.transform.localScale = Vector3.one;
            tempGO.transform.localEulerAngles = Vector3.zero;
            tempGO.name = "Player_" + i;
            PlayerGroups[i] = tempGO.GetComponent<UIPlayerGroup_40000110>();
            PlayerGroups[i].Init(i);
            PlayerGroups[i].Direction = i;
        }

        for (int i = 0; i < 3; i++) {
            float tempX = 0;
            if (i == 0) {
                tempX = 300f;
            }
            else if (i == 1) {
                tempX = 0f;
            }
            else if (i == 2) {
                tempX = -360;
            }
            GameObject tempGO = Instantiate(Pre_PlayerGroup_Up) as GameObject;
            tempGO.transform.parent = Parent_GameUI;
            tempGO.transform.localPosition = new Vector3(tempX, 0, 0);
            tempGO.transform.localScale = Vector3.one;
            // The 180 degree turn makes guns in the upper row point down toward the centre;
            // AddMoneyAnimation is later told about this through the direction > 2 flag.
            tempGO.transform.localEulerAngles = new Vector3(0, 0, 180);
            tempGO.name = "Player_" + (i + 3);
            PlayerGroups[i + 3] = tempGO.GetComponent<UIPlayerGroup_40000110>();
            PlayerGroups[i + 3].Init(i + 3);
            PlayerGroups[i + 3].Direction = i + 3;
        }

    }

    /// <summary>
    /// Lock mode is switched on first; the true branch of OnBtnLockFish only swaps buttons and sets
    /// IsCanLockFish, and does not read MyPlayerGroup.
    /// </summary>
    void Start() {
        OnBtnLockFish_ok();
        InitEvent();
        // Fish never collide with fish, and bullets never collide with bullets; only cross-layer
        // contacts count.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Fish"), LayerMask.NameToLayer("Fish"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("Bullet"));

        Obj_ZouMaDeng.SetActive(false);

        BackgroundSlider.thumb.gameObject.SetActive(false);
        Obj_YuZhenNote.SetActive(false);
        Obj_ExitNote.SetActive(false);
        // Both coroutines start loading at once, while the pool setup below runs this frame.
        StartCoroutine(PlayBackgroundMusic());
        StartCoroutine(InitAsset());
        GamePoolManager_40000110.Instance.InitAsset();
        GamePoolManager_40000110.Instance.InitBulletPool();
        GamePoolManager_40000110.Instance.InitNetPool();
        GamePoolManager_40000110.Instance.InitMoneyGoldPool();
        GamePoolManager_40000110.Instance.InitMoneyNumPool();
    }
    /// <summary>
    /// Makes up to five random picks among tracks 0 to 2, keeping the first that differs from the
    /// last one. If all five match, the same track plays again. It then loads that track's bundle
    /// and plays it at the music volume.
    /// </summary>
    public IEnumerator PlayBackgroundMusic() {
        for (int i = 0; i < 5; i++) {
            int indexAudio = UnityEngine.Random.Range(0, 3);
            if (indexAudio != OldBGAudioIndex) {
                OldBGAudioIndex = indexAudio;
                break;
            }
        }
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/BackGround/BG" + OldBGAudioIndex + ".u3d"));
        yield return assets;
        AudioClip audioClip = assets.assetBundle.mainAsset as AudioClip;
        Audio_GameBG.clip = audioClip;
        Audio_GameBG.volume = GameSet.BGMusicVolume;
        Audio_GameBG.Play();
        // Unload(false) frees the bundle but keeps the clip just assigned.
        assets.assetBundle.Unload(false);
    }


    /// <summary>
    /// Loads the fish prefabs bundle by bundle into FishAssets, then the particle prefabs, and only
    /// then calls GameBase_StartListenData. Fish messages therefore arrive only after every prefab
    /// is in place.
    /// </summary>
    IEnumerator InitAsset() {
        Debug.Log("开始初始化鱼 111111");
        WWW aa = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishA.u3d"));
        yield return aa;
        for (int i = 1; i <= 16; i++) {
            // The first bundle uses two-digit names, so kind 3 loads "Fish_03".
            FishAssets[i] = aa.assetBundle.Load("Fish_" + string.Format("{0:D2}", i));
        }
        aa.assetBundle.Unload(false);

        aa = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishB.u3d"));
        yield return aa;
        for (int i = 17; i <= 23; i++) {
            FishAssets[i] = aa.assetBundle.Load("Fish_" + i);
        }
        FishAssets[25] = aa.assetBundle.Load("Fish_25");
        FishAssets[26] = aa.assetBundle.Load("Fish_26");
        // Slots 28 and 29 hold variant prefabs; CreateFish treats these kinds as group fish like
        // 21 and 22.
        FishAssets[28] = aa.assetBundle.Load("Fish_21_1");
        FishAssets[29] = aa.assetBundle.Load("Fish_22_1");
        aa.assetBundle.Unload(false);

        aa = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/FishC.u3d"));
        yield return aa;
        FishAssets[24] = aa.assetBundle.Load("Fish_24");
        aa.assetBundle.Unload(false);

        aa = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/Particles.u3d"));
        yield return aa;
        List<string> particleNameList = new List<string>();
        particleNameList.Add("Particle_Fire");
        particleNameList.Add("Particle_Ice");
        for (int i = 0; i < particleNameList.Count; i++) {
            Object obj_Particle = null;
            // Yielding the loaded object waits one frame per particle before it is stored.
            yield return obj_Particle = aa.assetBundle.Load(particleNameList[i], typeof(GameObject));
            Dic_Assets_Particle.Add(particleNameList[i], obj_Particle);
        }
        aa.assetBundle.Unload(false);

        m_GameManager.GameBase_StartListenData();
    }



    /// <summary>
    /// Each button calls the handler for the opposite state. The auto-shot button, visible while
    /// auto shot is on, turns it off; the cancel button turns it on. The lock and speed pairs work
    /// the same way.
    /// </summary>
    void InitEvent() {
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
    /// Counts down the timers, handles the quit key, lock keys and idle exit, then aims, fires and
    /// changes cannon level. Input is only handled once the own seat is known and config data has
    /// arrived.
    /// </summary>
    void Update() {

        if (ChangeSceneTime > 0) {
            ChangeSceneTime -= Time.deltaTime;
            // Slides the old background away at 0.25 per second, so the 4-second timer moves the
            // value from 1 to 0.
            BackgroundSlider.value -= 0.25f * Time.deltaTime;
            if (ChangeSceneTime <= 0) {
                BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = true;
                BackgroundSlider.thumb.GetComponent<TweenPosition>().ResetToBeginning();
                BackgroundSlider.thumb.GetComponent<TweenPosition>().PlayForward();
                // The thumb tween plays first; the scene is rebuilt one second later in
                // InvokeChangeSceneEnd.
                Invoke("InvokeChangeSceneEnd", 1f);
            }
        }

        if (FishStopTime > 0) {
            FishStopTime -= Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)) {
            IsPressMouse = false;
        }

        if (m_GameManager.PaoDianLeftTime > 0) {
            m_GameManager.PaoDianLeftTime -= Time.deltaTime;
        }

        if (ShotGunIntervalTime > 0) {
            ShotGunIntervalTime -= Time.deltaTime;
        }

        if (MyPlayerGroup != null && m_GameManager.HasReceiveConfigData) {
            // Escape drops any lock, then opens the settlement panel or closes it if it is already
            // open.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (MyPlayerGroup.FollowTargetFish != null) {
                    Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                }
                OnBtnJieSuan();
            }
            if ((m_GameManager.CurrentGameState != GameState.GameState_Jiesuan) && (UI_Chat == null)) {
                // Cycles through fish of kinds 14 to 20 in FishList order. It picks the first one
                // whose ID is above BigFishID, or wraps to the first one. Example: IDs 5, 9, 7
                // with BigFishID 5 give 9; the next press finds nothing above 9 and goes back to
                // 5. Fish 7 is skipped because it comes after 9.
                if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)) {
                    List<Fish_40000110> tempList = new List<Fish_40000110>();
                    for (int i = 0; i < FishList.Count; i++) {
                        if (FishList[i].FishData.btFishKind >= 14 && FishList[i].FishData.btFishKind <= 20) {
                            tempList.Add(FishList[i]);
                        }
                    }
                    bool hasValue = false;
                    for (int i = 0; i < tempList.Count; i++) {
                        if (tempList[i].FishData.dwFishID > BigFishID) {
                            hasValue = true;
                            BigFishID = tempList[i].FishData.dwFishID;
                            Send_LockFish(true, tempList[i].FishData.dwFishID, tempList[i]);
                            break;
                        }
                    }
                    if (!hasValue && tempList.Count > 0) {
                        BigFishID = tempList[0].FishData.dwFishID;
                        Send_LockFish(true, tempList[0].FishData.dwFishID, tempList[0]);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)) {
                    List<Fish_40000110> tempList = new List<Fish_40000110>();
                    for (int i = 0; i < FishList.Count; i++) {
                        if (FishList[i].FishData.btFishKind == 21) {
                            tempList.Add(FishList[i]);
                        }
                    }
                    bool hasValue = false;
                    for (int i = 0; i < tempList.Count; i++) {
                        if (tempList[i].FishData.dwFishID > RedFishID) {
                            hasValue = true;
                            RedFishID = tempList[i].FishData.dwFishID;
                            Send_LockFish(true, tempList[i].FishData.dwFishID, tempList[i]);
                            break;
                        }
                    }
                    if (!hasValue && tempList.Count > 0) {
                        RedFishID = tempList[0].FishData.dwFishID;
                        Send_LockFish(true, tempList[0].FishData.dwFishID, tempList[0]);
                    }
                }
            }
            if (UI_Chat == null) {
                // Releasing any lock key drops the lock, so a key-based lock holds only while the
                // key is down.
                if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow)) {
                    if (MyPlayerGroup.FollowTargetFish != null) {
                        Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
                    }
                }
            }
            // Space is ignored while the chat panel is open; a held mouse button or auto shot
            // still fire.
            IsShotAction = (UI_Chat == null && Input.GetKey(KeyCode.Space)) || IsPressMouse || IsAutoShot;
            ShotTimeOut += Time.deltaTime;
            if (IsShotAction) {
                ShotTimeOut = 0;
                if (ExitTimeOut > 0) {
                    Obj_ExitNote.SetActive(false);
                }
                ExitTimeOut = 0;
            }
            // Idle warning. Example: with iClientExitTimes 10 and 3.6 seconds of warning so far,
            // the label shows 7. At zero the game quits and the rest of this frame's input is
            // skipped.
            if (ShotTimeOut >= m_GameManager.ConfigData.iClientNotOperateTipTimes) {
                if (ExitTimeOut <= 0) {
                    ExitTimeOut = 0;
                    Obj_ExitNote.SetActive(true);
                }
                ExitTimeOut += Time.deltaTime;
                int TempSeconds = m_GameManager.ConfigData.iClientExitTimes - (int)ExitTimeOut;
                if (TempSeconds <= 0) {
                    m_GameManager.QuitGame();
                    return;
                }
                else {
                    UILbl_ExitTime.text = TempSeconds.ToString();
                }
            }

            // Aiming runs every frame, even when not firing, so the gun follows the pointer.
            RotationGun();

            if (IsShotAction) {
                IsPlayShotGun();
            }
            if (UI_Chat == null) {


                // Scroll down or comma, minus or PageDown lowers the level; the opposite keys
                // raise it. Both wrap around.
                if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma) || Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.PageDown)) {
                    ChangGunCode(true);
                }
                else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period) || Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.PageUp)) {
                    ChangGunCode(false);
                }
            }
            // Home jumps to the highest cannon level and End to level 0, with no switch sound.
            if (Input.GetKeyDown(KeyCode.Home)) {
                m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
                MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
            }
            else if (Input.GetKeyDown(KeyCode.End)) {
                m_GameManager.MyGunLevel = 0;
                MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
            }
        }
    }

    /// <summary>
    /// Aims the own gun unless a fish is locked. The arrow keys turn it at 40 degrees per second;
    /// otherwise it points at the pointer.
    /// </summary>
    public void RotationGun() {
        Ray ray;
        ray = UICamera.camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // When the pointer is over an object tagged paozuo, the gun keeps its current angle.
        if (Physics.Raycast(ray, out hit, 100) && hit.transform.tag == "paozuo") {
            return;
        }
        if (MyPlayerGroup.FollowTargetFish == null) {
            if (Input.GetKey(KeyCode.LeftArrow)) {
                float angle = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
                angle += Time.deltaTime * 40f;
                // Only angles up to 90 degrees either side of straight up are applied; a step past
                // the limit is dropped and the gun stays where it was.
                if ((angle >= -5 && angle <= 90) || (angle >= 270 && angle <= 365)) {
                    MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle);
                }
            }
            else if (Input.GetKey(KeyCode.RightArrow)) {
                float angle = MyPlayerGroup.Parent_Gun.localEulerAngles.z;
                angle -= Time.deltaTime * 40f;
                if ((angle >= -5 && angle <= 90) || (angle >= 270 && angle <= 365)) {
                    MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, angle);
                }
            }
            else {
                NewMouseVect = Input.mousePosition;
                if (NewMouseVect.x >= 0 && NewMouseVect.x <= Screen.width && NewMouseVect.y >= 0 && NewMouseVect.y <= Screen.height && !NewMouseVect.Equals(OldMouseVect)) {
                    OldMouseVect = NewMouseVect;
                    Vector3 TargeVect = m_GameManager.ScreenPointToRealPoint2(Input.mousePosition.x, Input.mousePosition.y, 0);
                    MouseDiretion = (TargeVect - new Vector3(MyPlayerGroup.LocalTransCenterPos.x, MyPlayerGroup.LocalTransCenterPos.y, TargeVect.z)).normalized;
                    // Vector3.Angle has no sign, so the result is 0 to 180, and subtracting 90
                    // gives a z of -90 to 90. Example: pointer straight above the seat centre
                    // gives 90, so z is 0; pointer to the right gives 0, so z is -90. A point
                    // below the centre aims the same as its mirror above.
                    float tempAngle = Vector3.Angle(MouseDiretion, Vector3.right);
                    MyPlayerGroup.Parent_Gun.localEulerAngles = new Vector3(0, 0, tempAngle - 90);
                }
            }
        }
    }

    /// <summary>
    /// true lowers the level and false raises it, wrapping at both ends. Example: with 5 levels,
    /// lowering from 0 gives 4 and raising from 4 gives 0. The seat is then updated with the
    /// level's value and its size-2 flag.
    /// </summary>
    public void ChangGunCode(bool UpOrDown) {
        PlayerChangGunCodeAudio();
        if (UpOrDown) {
            if (m_GameManager.MyGunLevel > 0) {
                m_GameManager.MyGunLevel--;
            }
            else {
                m_GameManager.MyGunLevel = (byte)(m_GameManager.ConfigData.nCannonLevelValSize - 1);
            }
            MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
        }
        else {
            if (m_GameManager.MyGunLevel < m_GameManager.ConfigData.nCannonLevelValSize - 1) {
                m_GameManager.MyGunLevel++;
            }
            else {
                m_GameManager.MyGunLevel = 0;
            }
            MyPlayerGroup.ChangeGunLevel(m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2);
        }
    }

    void PlayerChangGunCodeAudio() {
        Audio_Gun.volume = GameSet.GameMusicVolume;
        Audio_Gun.PlayOneShot(AudioClip_SwitchSilo);
    }

    /// <summary>
    /// Fires one shot if all checks pass. Shooting must be allowed, the game must not be in
    /// settlement state, no formation note may be up, and the interval must have elapsed. Below the
    /// starting money threshold it shows a message box instead. The balance must cover the cannon
    /// value, and the seat must have fewer bullets on screen than nBulletCountInSereen.
    /// </summary>
    public void IsPlayShotGun() {
        if (IsCanShoop && m_GameManager.CurrentGameState != GameState.GameState_Jiesuan && !IsYuZhenNote && ShotGunIntervalTime <= 0) {
            if (m_GameManager.IsEnoughMoneyOnStart) {
                if (m_GameManager.MyUserInfo.iMoney >= m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel]) {
                    if (MyPlayerGroup.DicBullets.Count < m_GameManager.ConfigData.nBulletCountInSereen) {
                        // Bullet IDs wrap: past 60000 the counter resets and is then incremented,
                        // so IDs run from 1 to 60001.
                        if (GameManager_40000110.Instance.BulletIDControl > 60000) {
                            GameManager_40000110.Instance.BulletIDControl = 0;
                        }
                        GameManager_40000110.Instance.BulletIDControl++;
                        if (MyPlayerGroup.PowerFlag == 1) {
                            Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                            Audio_ShotAudio.PlayOneShot(AudioClip_Shot2);
                        }
                        else {
                            Audio_ShotAudio.volume = GameSet.GameMusicVolume;
                            Audio_ShotAudio.PlayOneShot(AudioClip_Shot);
                        }
                        // The bullet is fired locally before the shot message is sent, using the
                        // same ID and angle.
                        MyPlayerGroup.ShotGun(m_GameManager.ConfigData.nCannonShowNumList[m_GameManager.MyGunLevel] == 2, GameManager_40000110.Instance.BulletIDControl, m_GameManager.ConfigData.nCannonLevelValList[m_GameManager.MyGunLevel], MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z, false, 0);
                        // Holding D or the speed toggle shortens the interval from 0.17 to 0.095
                        // seconds, nearly doubling the rate of fire.
                        if (UI_Chat == null && (Input.GetKey(KeyCode.D) || isSpeed)) {
                            ShotGunIntervalTime = 0.095f;
                        }
                        else
                            ShotGunIntervalTime = 0.17f;
                        CMD_C_UserShoot tempShot = new CMD_C_UserShoot();
                        tempShot.byCannonLevelIndex = m_GameManager.MyGunLevel;
                        tempShot.dwBulletID = GameManager_40000110.Instance.BulletIDControl;
                        // The angle is sent in tenths of a degree. Example: z of 45.67 is sent as
                        // 457.
                        tempShot.fAngle = (short)Mathf.RoundToInt(MyPlayerGroup.Parent_Gun.localRotation.eulerAngles.z * 10);
                        m_GameManager.SendGameData<CMD_C_UserShoot>(tempShot, (int)MdmFish.MDM_GF_GAME, (int)SubGameCMD.SUB_C_USER_FIRE);
                    }
                }
            }
            else {
                StartCoroutine(ShowBoxMsg("您的富贵豆低于" + m_GameManager.ConfigData.iClientLessMoneyTip + "无法进行射击！"));
            }
        }
    }


    /// <summary>
    /// Sets the local lock target first (null when unlocking), then tells the server the lock state
    /// for fishID.
    /// </summary>
    public void Send_LockFish(bool isLock, uint fishID, Fish_40000110 lockFish) {
        MyPlayerGroup.SetLockFish(lockFish);
        CMD_C_LockFish LockFish = new CMD_C_LockFish();
        LockFish.btLock = (byte)(isLock ? 1 : 0);
        LockFish.dwFishID = fishID;
        m_GameManager.SendGameData<CMD_C_LockFish>(LockFish, (int)MdmFish.MDM_GF_GAME, (int)SubGameCMD.SUB_C_LOCK_FISH);
    }

    /// <summary>
    /// Applies one server hit result. It credits the seat's score, finds the fish by ID, plays the
    /// effect for its kind and schedules coins toward the seat. For unknown fish it drops pending
    /// spawn data and shows a net at the capture point. It ends with the score label and, for large
    /// kinds, the reward effect.
    /// </summary>
    public void HandleHitFish(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList) {
        Fish_40000110 tempFind_Fish = null;
        //钱进玩家容器
        int tempDirection = m_GameManager.GetFishPlayerDirection(hitFishMsg.wChairID);
        // Chairs that map outside the six seats are ignored entirely, including the score.
        if (tempDirection < 0 || tempDirection > 5) {
            return;
        }
        if (PlayerGroups[tempDirection].gameObject.activeInHierarchy) {
            PlayerGroups[tempDirection].ChangeMoney(hitFishMsg.iFishScore);
        }


        // The hit sound is played only for the own seat and only when game volume is above zero.
        if (GameSet.GameMusicVolume > 0 && hitFishMsg.wChairID == m_GameManager.MyUserInfo.iDeskStation) {
            StartCoroutine(GetFishAudioPathByFishKind(hitFishMsg.btFishKind));
        }
        Vector3 TargetPos = PlayerGroups[tempDirection].Trans_Center.position;
        List<MoneyPoint> moneyPointList = new List<MoneyPoint>();
        float effectTime = 2f;
        // Random.Range with ints excludes the upper bound, so this is 0 or 1.
        int effectType = UnityEngine.Random.Range(0, 2);

        int fishMoveCount = FishList.Count;
        for (int i = 0; i < fishMoveCount; i++) {
            if (FishList[i] == null) {
                continue;
            }
            if (FishList[i].FishData.dwFishID == hitFishMsg.dwFishID) {
                tempFind_Fish = FishList[i];
                #region 金额处理
                switch (hitFishMsg.btFishKind) {
                    case 25:
                        // Kind 25 uses the configured base multiple of the fish's own kind; the
                        // table is indexed from 0, hence kind - 1.
                        int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFind_Fish.FishData.btFishKind - 1].nBaseMultiple;
                        effectTime = 2f;
                        PlayDeadAnimation(tempFind_Fish, TargetPos, hitFishMsg.iFishScore, fishBeiLv, moneyPointList, ref effectTime);
                        StartCoroutine(playtexiao(tempFind_Fish.gameObject.transform.position, "Particle_Ice", 0, 5));
                        bool isYellowThunder = false;
                        // Coins from the other fish of kind FishKindGroup1 also go into
                        // moneyPointList, and their removal is timed 0.1 seconds before this
                        // fish's death.
                        DestroyRedFishs(hitFishMsg, TargetPos, tempFind_Fish.GetFishLocalPosition(), moneyPointList, effectType, effectTime - 0.1f, isYellowThunder);
                        break;
                    case 21:
                    case 22:
                        effectTime = 2.5f;
                        // Multiple is score divided by the cannon value. Example: score 500 at
                        // cannon value 10 gives 50.
                        int tempHasMoney = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        PlayDeadAnimation(tempFind_Fish, TargetPos, hitFishMsg.iFishScore, tempHasMoney, moneyPointList, ref effectTime);
                        StartCoroutine(playtexiao(tempFind_Fish.gameObject.transform.position, "Particle_Ice", 0, 5));
                        break;
                    case 20:
                    case 23:
                        // Bombs do not animate here. Kind 20 collects fish of kind 15 or lower
                        // within 550 local units; kind 23 uses kind 10 and 450. Since the bomb's
                        // own kind is above these limits, it is not included.
                        int killedCount = hitFishMsg.btFishKind == 20 ? 15 : 10;
                        float killedRadius = hitFishMsg.btFishKind == 20 ? 550f : 450f;

                        List<uint> tempByBomb = new List<uint>();
                        CMD_C_PartBombKilledList tempKillList = new CMD_C_PartBombKilledList();
                        tempKillList.dwBombFishID = tempFind_Fish.FishData.dwFishID;

                        foreach (Fish_40000110 tempBomb in FishList) {
                            if (tempBomb && tempBomb.FishData.btFishKind <= killedCount
                                && Vector3.Distance(tempBomb.transform.localPosition, tempFind_Fish.transform.localPosition) < killedRadius) {
                                tempByBomb.Add(tempBomb.FishData.dwFishID);
                            }
                        }

                        tempKillList.nListCount = (short)tempByBomb.Count;
                        // The message is the struct bytes followed by 4 bytes per fish ID, in the
                        // platform's byte order; nListCount tells the server how many IDs follow.
                        byte[] tempKillBytes_Kind = new byte[tempByBomb.Count * 4];
                        int tempCountList = 0;
                        foreach (uint tempKindData in tempByBomb) {
                            byte[] tempKindBytes_4 = System.BitConverter.GetBytes(tempKindData);
                            System.Array.Copy(tempKindBytes_4, 0, tempKillBytes_Kind, tempCountList * 4, 4);
                            tempCountList++;
                        }
                        byte[] tempFishBytes = DataParse.StructToBytes(tempKillList);
                        byte[] tempToFishBytes = new byte[tempFishBytes.Length + tempKillBytes_Kind.Length];
                        System.Array.Copy(tempFishBytes, 0, tempToFishBytes, 0, tempFishBytes.Length);
                        System.Array.Copy(tempKillBytes_Kind, 0, tempToFishBytes, tempFishBytes.Length, tempKillBytes_Kind.Length);
                        m_GameManager.SendGameData(tempToFishBytes, (int)MdmFish.MDM_GF_GAME, (int)SubGameCMD.SUB_C_PART_BOMB_KILLED);
                        // Returns right after sending, so a bomb hit gets no shake, net, score
                        // label or reward effect here; only the ChangeMoney above has run.
                        return;
                    case 26://敲山震虎
                        effectTime = 0.2f;
                        int tempFishMoney = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        CMD_S_FishTrace youDuiTypeData = new CMD_S_FishTrace();
                        youDuiTypeData.btFishKind = hitFishMsg.FishKindGroup1;
                        // Kind 26 swaps the fish for one of kind FishKindGroup1 after 0.2 seconds
                        // and kills that fish instead.
                        StartCoroutine(DaSiHaiDan(tempFind_Fish, TargetPos, hitFishMsg.iFishScore, tempFishMoney, moneyPointList, youDuiTypeData, tempFind_Fish.GetFishLocalPosition(), effectTime));
                        break;
                    case 99://炸弹
                        int tempFishMoney1 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        effectTime = 1f;
                        PlayDeadAnimation(tempFind_Fish, TargetPos, hitFishMsg.iFishScore, tempFishMoney1, moneyPointList, ref effectTime);
                        StartCoroutine(playtexiao(tempFind_Fish.gameObject.transform.position, "Particle_Fire", 0, 5));
                        break;
                    default:
                        // Other kinds keep the default effectTime of 2; kinds above 16 also get a
                        // fire particle.
                        if (hitFishMsg.btFishKind > 16) {
                            StartCoroutine(playtexiao(tempFind_Fish.gameObject.transform.position, "Particle_Fire", 0, 5));
                        }
                        int totalMoney1 = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                        PlayDeadAnimation(tempFind_Fish, TargetPos, hitFishMsg.iFishScore, totalMoney1, moneyPointList, ref effectTime);
                        break;
                }
                #endregion
                break;
            }
        }

        if (tempFind_Fish != null) {
            if (tempFind_Fish.IsShake) {
                ShakeControl.Shake();
            }
        }
        else {
            // The fish may exist only as pending spawn data in the game manager, so that entry is
            // removed to stop it from appearing.
            for (int i = 0; i < m_GameManager.FishByteDataList.Count; i++) {
                GameManager_40000110.FishDataS tempFishBytes = m_GameManager.FishByteDataList[i];
                if (tempFishBytes.tempMsg.dwFishID == hitFishMsg.dwFishID) {
                    m_GameManager.FishByteDataList.Remove(m_GameManager.FishByteDataList[i]);
                }
            }
        }

        // After the main fish, kind 99 also kills every fish named in hitFishItemList one second
        // later. They disappear after 3 seconds if the bomb fish was not on screen, or after 2 if
        // it was.
        if (hitFishMsg.btFishKind == 99) {
            if (tempFind_Fish == null) {
                ShakeControl.Shake();
                effectTime = 3;
            }
            else {
                effectTime = 2;
            }
            foreach (HitSubFishItem tempItem in hitFishItemList) {
                // Iterates over a copy because the delayed kills remove fish from FishList.
                List<Fish_40000110> tempFishs = new List<Fish_40000110>(FishList);
                foreach (Fish_40000110 tempFindItem in tempFishs) {
                    if (tempFindItem != null) {
                        if (tempItem.dwFishID == tempFindItem.FishData.dwFishID) {
                            StartCoroutine(waitorforkillfish(tempFindItem, TargetPos, hitFishMsg.byCannonLevelIndex, effectTime, 1f));
                        }
                    }
                    else {
                        for (int i = 0; i < m_GameManager.FishByteDataList.Count; i++) {
                            GameManager_40000110.FishDataS tempFishBytes = m_GameManager.FishByteDataList[i];
                            if (tempFishBytes.tempMsg.dwFishID == tempItem.dwFishID) {
                                m_GameManager.FishByteDataList.Remove(m_GameManager.FishByteDataList[i]);
                            }
                        }
                    }
                }
            }
        }
        else if (hitFishMsg.btFishKind == 21 && tempFind_Fish == null) {
            Vector3 tempEffectPos = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY);
            effectTime = 2;
            bool isYellowEffect = true;
            DestroyRedFishs(hitFishMsg, TargetPos, tempEffectPos, moneyPointList, effectType, effectTime, isYellowEffect);
        }

        if (moneyPointList.Count > 0) {
            // A zero time would make the coins appear at once, so it is raised to 2 seconds.
            if (effectTime == 0) {
                effectTime = 2;
            }
            if (tempFind_Fish != null) {
                StartCoroutine(CreateMoneyGameObjectList(moneyPointList, effectTime - 0.1f, tempFind_Fish.FishData.btFishKind));
            }
        }

        //添加点击特效
        if (tempFind_Fish == null) {
            Transform tempNet = null;
            // A size-2 cannon level uses the Trans_Net_2 net and every other level uses
            // Trans_Net_3; the net returns to the pool after 0.75 seconds.
            if (m_GameManager.ConfigData.nCannonShowNumList[hitFishMsg.byCannonLevelIndex] == 2) {//网的大小需要改变的
                tempNet = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Net_2);
            }
            else {
                tempNet = GamePoolManager_40000110.Instance.NetSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Net_3);
            }
            tempNet.localPosition = m_GameManager.ScreenPointToRealPoint(hitFishMsg.nCaptureNetX, hitFishMsg.nCaptureNetY, -400f, false);
            tempNet.localScale = Vector3.one;
            GamePoolManager_40000110.Instance.NetSpawnPool.Despawn(tempNet, 0.75f);
        }

        int beilv = hitFishMsg.iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
        // Seats 3 to 5 are the rotated upper row, so the label animation is told to flip.
        PlayerGroups[tempDirection].AddMoneyAnimation(hitFishMsg.iFishScore, beilv, (tempDirection <= 2 ? false : true));
        // Kinds 17 and above, except 26, get the large reward effect after the death effect time.
        if (hitFishMsg.btFishKind >= 17) {
            if (hitFishMsg.btFishKind != 26) {
                StartCoroutine(ShowMoneyRewardEffect(tempDirection, hitFishMsg.iFishScore, effectTime));
            }
        }
    }

    /// <summary>
    /// Waits timeout seconds, then spawns the named particle at a world position under
    /// Parent_FirstUI or the given parent, and destroys it after timeOver seconds.
    /// </summary>
    public IEnumerator playtexiao(Vector3 ParticleVector, string ParticlePath, float timeout, float timeOver = 5, Transform panrent = null) {
        yield return new WaitForSeconds(timeout);
        if (Dic_Assets_Particle.ContainsKey(ParticlePath)) {
            GameObject obj = Instantiate(Dic_Assets_Particle[ParticlePath]) as GameObject;
            if (panrent == null) {
                obj.transform.parent = Parent_FirstUI;
            }
            else {
                obj.transform.parent = panrent;
            }
            obj.transform.position = ParticleVector;
            obj.transform.localScale = Vector3.one;
            Destroy(obj, timeOver);
            Debug.Log("------------------------------特效------------------");
        }
        else {
            Debug.Log("------------------------------没有特效------------------");
        }

    }

    private IEnumerator ShowMoneyRewardEffect(int direction, int iFishScore, float times) {
        yield return new WaitForSeconds(times);
        Audio_BigEffect.volume = GameSet.GameMusicVolume;
        Audio_BigEffect.PlayOneShot(AudioClip_BigEffect);
        PlayerGroups[direction].ShowMoneyRewardEffect(iFishScore, false);
    }

    /// <summary>
    /// Disables the hit fish and destroys it after waitimer. Then a fish of newFishData's kind is
    /// spawned at Vect, outside FishList and without movement, shown in its dead sprite, and given
    /// a 2.5-second death with coins. Only btFishKind is set in newFishData, so the spawned fish's
    /// other data keeps default values.
    /// </summary>
    private IEnumerator DaSiHaiDan(Fish_40000110 fishItem, Vector3 targetPos, int totalMoney, int beiLv, List<MoneyPoint> moneyPointList, 
        CMD_S_FishTrace newFishData, Vector3 Vect, float waitimer) {
        fishItem.enabled = false;
        DestroyFish(fishItem, waitimer);
        yield return new WaitForSeconds(waitimer);
        waitimer = 2.5f;
        List<FishPoint> Fish_Poin = new List<FishPoint>();
        Fish_Poin.Add(new FishPoint { MovePoint = Vect });
        GameObject FishGone = CreateFish(newFishData, Fish_Poin, 215, false, false);
        Fish_40000110 FishGone_fish = FishGone.GetComponent<Fish_40000110>();
        if (FishGone_fish) {
            FishGone_fish.UISprite_Fishs[0].enabled = false;
            FishGone_fish.UISprite_FishDead.gameObject.SetActive(true);
        }
        PlayDeadAnimation(FishGone_fish, targetPos, totalMoney, beiLv, moneyPointList, ref waitimer);
        if (moneyPointList.Count > 0) {
            StartCoroutine(CreateMoneyGameObjectList(moneyPointList, waitimer - 0.1f, fishItem.FishData.btFishKind));
        }
    }

    /// <summary>
    /// Delayed kill for fish caught by a kind 99 bomb. Money is the kind's base multiple times the
    /// cannon value. Example: multiple 20 at cannon value 10 shows 200. Coins start after the death
    /// time.
    /// </summary>
    IEnumerator waitorforkillfish(Fish_40000110 fish_List, Vector3 targetPos, byte byCannonLevelIndex, float fishDeadTime, float timeswait) {
        yield return new WaitForSeconds(timeswait);
        int fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[fish_List.FishData.btFishKind - 1].nBaseMultiple;
        int totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[byCannonLevelIndex];
        List<MoneyPoint> moneyPointList_ = new List<MoneyPoint>();
        PlayDeadAnimation(fish_List, targetPos, totalMoney, fishBeiLv, moneyPointList_, ref fishDeadTime);
        float fishDeadTime_ = fishDeadTime;
        StartCoroutine(CreateMoneyGameObjectList(moneyPointList_, fishDeadTime_, fish_List.FishData.btFishKind));
    }

    /// <summary>
    /// Always plays the coin hit sound. Kinds 10 and up also play one of twelve random death clips,
    /// loaded once and cached. If another clip is loading, it waits in 0.1-second steps until
    /// AudioAssets is cleared. The clip plays on the first idle death source; if all are busy, it
    /// does not play.
    /// </summary>
    public IEnumerator GetFishAudioPathByFishKind(byte fishKind) {
        Audio_HitAudio.volume = GameSet.GameMusicVolume;
        Audio_HitAudio.PlayOneShot(AudioClip_HitCoin);
        string deadFishAudioPath = string.Empty;
        if (fishKind >= 10) {
            deadFishAudioPath = "Fish" + UnityEngine.Random.Range(0, 12);
        }
        if (!string.IsNullOrEmpty(deadFishAudioPath)) {
            if (AudioAssets != null) {
                while (true) {
                    yield return new WaitForSeconds(0.1f);
                    if (AudioAssets == null)
                        break;
                }
            }
            AudioClip audioClip_Fish = null;
            if (FishAudio.ContainsKey(deadFishAudioPath)) {
                audioClip_Fish = FishAudio[deadFishAudioPath];
            }
            else {
                AudioAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Dead/" + deadFishAudioPath + ".u3d"));
                yield return AudioAssets;
                AssetBundle bundle = AudioAssets.assetBundle;
                audioClip_Fish = bundle.Load(deadFishAudioPath) as AudioClip;
                FishAudio.Add(deadFishAudioPath, audioClip_Fish);
                bundle.Unload(false);
                AudioAssets = null;
            }
            for (int i = 0; i < Audio_DeadFishs.Length; i++) {
                if (!Audio_DeadFishs[i].isPlaying) {
                    if (audioClip_Fish) {
                        Audio_DeadFishs[i].volume = GameSet.GameMusicVolume;
                        Audio_DeadFishs[i].PlayOneShot(audioClip_Fish);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Kills every live fish whose kind equals the hit's FishKindGroup1. Visible ones get a death
    /// animation worth their base multiple times the cannon value; off-screen ones are destroyed at
    /// once. Pending spawn data of that kind is then dropped.
    /// </summary>
    private void DestroyRedFishs(CMD_S_HitFish hitFishMsg, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime, bool isYellowThunder) {
        List<Fish_40000110> tempFishs = new List<Fish_40000110>(FishList);
        for (int i = 0; i < tempFishs.Count; i++) {
            Fish_40000110 itemFish = tempFishs[i];
            if (itemFish.FishData.btFishKind == hitFishMsg.FishKindGroup1) { // 红鱼
                itemFish.enabled = false;
                if (itemFish.IsCanSeen) {
                    int p_TotalMoney = 0;
                    int tempBeiLv = 0;

                    tempBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[itemFish.FishData.btFishKind - 1].nBaseMultiple;
                    p_TotalMoney = tempBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                    // effectTime is passed by reference, so if it starts at zero, the first
                    // animation's computed time is reused for the later fish.
                    PlayDeadAnimation(itemFish, targetPos, p_TotalMoney, tempBeiLv, moneyPointList, ref effectTime);
                }
                else {
                    DestroyFish(itemFish, 0);
                }
            }
        }
        for (int i = 0; i < GameManager_40000110.Instance.FishByteDataList.Count; i++) {
            GameManager_40000110.FishDataS tempFishBytes = GameManager_40000110.Instance.FishByteDataList[i];
            if (tempFishBytes.tempMsg.btFishKind == hitFishMsg.FishKindGroup1) {
                GameManager_40000110.Instance.FishByteDataList.Remove(GameManager_40000110.Instance.FishByteDataList[i]);
                // Stepping back keeps the loop from skipping the entry that moved into the removed
                // slot.
                i--;
            }
        }
    }

    /// <summary>
    /// Clears the whole screen after a tooth particle shown for 5 seconds. Fish named in
    /// hitFishItemList use the server score divided by the cannon value. Other visible fish use the
    /// base multiple of their kind, or of their group kind for 21 and 22. Off-screen fish are
    /// destroyed now. All fish registers and WuKon_Num are then reset.
    /// </summary>
    private IEnumerator DestroyBombFishs(CMD_S_HitFish hitFishMsg, List<HitSubFishItem> hitFishItemList, Vector3 targetPos, Vector3 fishLocalPos, List<MoneyPoint> moneyPointList, int effectType, float effectTime) {
        yield return new WaitForSeconds(0.02f);
        GameObject swordObj = Instantiate(Resources.Load("Prefabs/Particles/Particle_Tooth")) as GameObject;
        swordObj.transform.parent = Parent_FirstUI;
        swordObj.transform.position = Vector3.zero;
        swordObj.transform.localScale = Vector3.one;
        Destroy(swordObj, 5);
        List<Fish_40000110> tempFishList = new List<Fish_40000110>(FishList);
        for (int i = 0; i < tempFishList.Count; i++) {
            Fish_40000110 tempFish = tempFishList[i];
            if (tempFish.IsCanSeen) {
                bool hasValue = false;
                int tempBeilv = 0;
                for (int j = 0; j < hitFishItemList.Count; j++) {
                    if (hitFishItemList[j].dwFishID == tempFish.FishData.dwFishID) {
                        hasValue = true;
                        tempBeilv = hitFishItemList[j].iFishScore / m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];

                        if (tempFish.FishData.btFishKind == 22) {
                            CMD_S_FishTrace newFishData = new CMD_S_FishTrace();
                            newFishData.btFishKind = tempFish.FishData.FishKindGroup1;
                            StartCoroutine(DaSiHaiDan(tempFish, targetPos, hitFishMsg.iFishScore, tempBeilv, moneyPointList, newFishData, tempFish.GetFishLocalPosition(), 0.2f));
                        }
                        else {
                            PlayDeadAnimation(tempFish, targetPos, hitFishItemList[j].iFishScore, tempBeilv, moneyPointList, ref effectTime);
                        }

                    }
                }

                if (!hasValue) {
                    //计算金额
                    int totalMoney = 0;
                    int fishBeiLv = 0;
                    if (tempFish.FishData.btFishKind == 21 || tempFish.FishData.btFishKind == 22) {
                        fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.FishKindGroup1 - 1].nBaseMultiple;
                        totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                    }
                    else {
                        fishBeiLv = m_GameManager.ConfigData.fishTypeBaseMul[tempFish.FishData.btFishKind - 1].nBaseMultiple;
                        totalMoney = fishBeiLv * m_GameManager.ConfigData.nCannonLevelValList[hitFishMsg.byCannonLevelIndex];
                    }

                    if (tempFish.FishData.btFishKind == 22) {
                        CMD_S_FishTrace newFishData = new CMD_S_FishTrace();
                        newFishData.btFishKind = tempFish.FishData.FishKindGroup1;
                        StartCoroutine(DaSiHaiDan(tempFish, targetPos, hitFishMsg.iFishScore, fishBeiLv, moneyPointList, newFishData, tempFish.GetFishLocalPosition(), 0.2f));
                        float timerHD = 0.2f;
                        PlayDeadAnimation(tempFish, targetPos, totalMoney, fishBeiLv, moneyPointList, ref timerHD);
                    }
                    else {
                        PlayDeadAnimation(tempFish, targetPos, totalMoney, fishBeiLv, moneyPointList, ref effectTime);
                    }

                }
            }
            else {
                DestroyFish(tempFish, 0);
            }
        }

        //清空客户端当前人屏幕上的所有鱼
        m_GameManager.FishByteDataList.Clear();
        m_GameManager.SpecailFishByteDataList.Clear();
        FishList.Clear();
        WuKon_Num = 0;
    }

    /// <summary>
    /// Hides every live sprite and shows the dead sprite; fish without a dead sprite are left
    /// unchanged.
    /// </summary>
    private void AddFishDeadAnimation(Fish_40000110 fishItem, bool isGroupFish) {
        if (fishItem.UISprite_FishDead != null) {
            foreach (UISprite iSprite in fishItem.UISprite_Fishs) {
                if (iSprite) {
                    iSprite.enabled = false;
                }
            }
            fishItem.UISprite_FishDead.gameObject.SetActive(true);
        }
    }

    #region 打死鱼的动画
    /// <summary>
    /// Puts a fish into its death state. The fish is raised above the normal depth range (2300,
    /// group children 2500, while GetFishLayer stays below 2000). It shows a pooled money label
    /// when totalMoney &gt; 0, adds a coin source when beiLv &gt; 0, and schedules removal. A
    /// destroyTime of zero or less is replaced by the clip length plus 0.3, or 1.5 without an
    /// animation, and written back to the caller. Example: a 1.2-second clip gives 1.5.
    /// </summary>
    private void PlayDeadAnimation(Fish_40000110 fishItem, Vector3 targetPos, int totalMoney, int beiLv, List<MoneyPoint> moneyPointList, ref float destroyTime) {
        fishItem.SetFishDepth(2300);
        AddFishDeadAnimation(fishItem, false);
        if (fishItem == null)
            return;
        if (!fishItem.transform.parent.Equals(Parent_Fish)) {
            fishItem.transform.parent = Parent_Fish;
        }
        if (fishItem.GroupFish1 != null || fishItem.GroupFish2s.Length > 0) {
            if (fishItem.GroupFish1) {
                Fish_40000110 tempFish = fishItem.GroupFish1.GetComponent<Fish_40000110>();
                if (tempFish) {
                    // Group children are briefly enabled for the depth change and then left
                    // disabled.
                    tempFish.enabled = true;
                    tempFish.SetFishDepth(2500);
                    tempFish.enabled = false;
                    AddFishDeadAnimation(tempFish, true);
                }
            }
            for (int i = 0; i < fishItem.GroupFish2s.Length; i++) {
                if (fishItem.GroupFish2s[i]) {
                    Fish_40000110 tempFish = fishItem.GroupFish2s[i].GetComponent<Fish_40000110>();
                    if (tempFish) {
                        tempFish.enabled = true;
                        tempFish.SetFishDepth(2500);
                        tempFish.enabled = false;
                        AddFishDeadAnimation(tempFish, true);
                    }
                }
            }
        }
        //添加一个金额显示
        if (totalMoney > 0) {
            Transform showTrans = GamePoolManager_40000110.Instance.GoldNumSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_MoneyNum);
            Vector3 fishPos = fishItem.GetFishLocalPosition();
            showTrans.localPosition = new Vector3(fishPos.x, fishPos.y, -1100);
            // Label scale grows with kind: 0.45 up to kind 6, 0.6 up to 10, 0.8 up to 14, and full
            // size above.
            if (fishItem.FishData.btFishKind <= 6) {
                showTrans.localScale = Vector3.one * 0.45f;
            }
            else if (fishItem.FishData.btFishKind <= 10) {
                showTrans.localScale = Vector3.one * 0.6f;
            }
            else if (fishItem.FishData.btFishKind <= 14) {
                showTrans.localScale = Vector3.one * 0.8f;
            }
            else {
                showTrans.localScale = Vector3.one;
            }
            showTrans.GetChild(0).GetComponent<UILabel>().text = totalMoney.ToString();
            showTrans.GetComponent<Animation>().PlayQueued(showTrans.GetComponent<Animation>().clip.name);
            GamePoolManager_40000110.Instance.GoldNumSpawnPool.Despawn(showTrans, showTrans.GetComponent<Animation>().clip.length);
        }
        if (beiLv > 0) {
            MoneyPoint tempPoint = new MoneyPoint();
            tempPoint.FishPos = fishItem.GetFishLocalPosition();
            tempPoint.TargetPos = targetPos;
            tempPoint.FishBeilv = beiLv;
            moneyPointList.Add(tempPoint);
        }

        if (destroyTime > 0) {
            DestroyFish(fishItem, destroyTime);
            fishItem.DestroyFishTime = destroyTime;
        }
        else {
            if (fishItem.gameObject.animation != null) {
                destroyTime = fishItem.gameObject.animation.clip.length + 0.3f;
            }
            else {
                destroyTime = 1.5f;
            }
            DestroyFish(fishItem, destroyTime);
            fishItem.DestroyFishTime = destroyTime;
        }

    }

    /// <summary>
    /// Marks the fish as dead and still, removes it from FishList, releases the lock if it is the
    /// own target, then destroys it after time seconds (at once when time is 0 or less).
    /// </summary>
    public void DestroyFish(Fish_40000110 fishItem, float time) {
        if (fishItem) {
            fishItem.IsCanMove = false;
            fishItem.FishStopID = 0;
            fishItem.IsDead = true;
            FishList.Remove(fishItem);
            if (fishItem.Equals(Instance.MyPlayerGroup.FollowTargetFish)) {
                Instance.Send_LockFish(false, fishItem.FishData.dwFishID, null);
            }

            if (time > 0) {
                Destroy(fishItem.gameObject, time);
            }
            else {
                Destroy(fishItem.gameObject);
            }
        }
    }

    /// <summary>
    /// After waitTime, spawns pooled coins for each point that fly to its seat. Below a multiple of
    /// 10, the coin count equals the multiple and small coins are used. From 10 up, big coins are
    /// used and the count comes from the table by fish kind, 3 for kinds not listed.
    /// </summary>
    private IEnumerator CreateMoneyGameObjectList(List<MoneyPoint> moneyPointList, float waitTime, int FishID) {
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < moneyPointList.Count; i++) {
            MoneyPoint moneyPoint = moneyPointList[i];
            int moneyNum = moneyPoint.FishBeilv;
            if (moneyNum >= 10) {
                moneyNum = 3;
                switch (FishID) {
                    case 10: moneyNum = 2; break;
                    case 11: moneyNum = 3; break;
                    case 12: moneyNum = 3; break;
                    case 13: moneyNum = 4; break;
                    case 14: moneyNum = 5; break;
                    case 15: moneyNum = 5; break;
                    case 16: moneyNum = 6; break;
                    case 17: moneyNum = 8; break;
                    case 18: moneyNum = 11; break;
                    case 19: moneyNum = 11; break;
                    case 20: moneyNum = 9; break;
                    case 21: moneyNum = 7; break;
                    case 22: moneyNum = 7; break;
                    case 23: moneyNum = 9; break;
                    case 24: moneyNum = 12; break;
                    case 25: moneyNum = 7; break;
                }
            }
            Vector3 newDirect = new Vector3(1, 0.3f, 1);
            for (int j = 0; j < moneyNum; j++) {
                int distance = 0;
                Transform moneyTrans;
                if (moneyPoint.FishBeilv >= 10) {
                    moneyTrans = GamePoolManager_40000110.Instance.Money5Assets;
                    // Coins are spread along (1, 0.3, 1) and centred with integer maths. Example:
                    // 4 small coins give distances -100, -50, 0 and 50; 5 big coins give 70j -
                    // 175.
                    distance = 70 * j - moneyNum * 70 / 2;
                }
                else {
                    moneyTrans = GamePoolManager_40000110.Instance.Money1Assets;
                    distance = 50 * j - moneyNum * 50 / 2;
                }

                Transform moneyGoTrans = GamePoolManager_40000110.Instance.GoldSpawnPool.Spawn(moneyTrans);
                moneyGoTrans.localScale = Vector3.one;
                moneyGoTrans.localPosition = newDirect * distance + moneyPoint.FishPos;
                moneyGoTrans.GetComponent<MoneyGold_40000110>().Init(new Vector3(moneyPoint.TargetPos.x, moneyPoint.TargetPos.y, moneyGoTrans.position.z));
            }
        }
    }
    #endregion

    /// <summary>
    /// Finishes a scene change: enters formation state, keeps the new background, resets the thumb
    /// and fish stop, destroys every fish, starts new music and fish data, then frees unused
    /// assets.
    /// </summary>
    private void InvokeChangeSceneEnd() {
        m_GameManager.CurrentGameState = GameState.GameState_FishZhen;
        BackgroundSlider.foregroundWidget.mainTexture = BackgroundSlider.backgroundWidget.mainTexture;
        BackgroundSlider.thumb.gameObject.SetActive(false);
        BackgroundSlider.thumb.gameObject.transform.localPosition = new Vector3(720, 0, 0);
        FishStopID = 0;
        FishStopTime = 0;
        if (Obj_DingEffect != null) {
            Destroy(Obj_DingEffect);
        }

        List<Fish_40000110> TempFishList = new List<Fish_40000110>(FishList);
        for (int i = 0; i < TempFishList.Count; i++) {
            DestroyFish(TempFishList[i], 0f);
        }
        FishList.Clear();

        WuKon_Num = 0;

        DeadRedFishList.Clear();

        StartCoroutine(PlayBackgroundMusic());
        StartCoroutine(m_GameManager.LoadFishXml());

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Starts a scene change. The thumb is shown and the 4-second slide timer starts at once. After
    /// the new background loads, the slider is reset to 1. Settlement state is set next, which
    /// makes CreateFish and IsPlayShotGun refuse work until InvokeChangeSceneEnd. Then the wave
    /// sound plays.
    /// </summary>
    public IEnumerator ChangeSence(int imgIndex) {
        BackgroundSlider.thumb.gameObject.SetActive(true);
        ChangeSceneTime = 4;

        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Image/BG/Backgroud_" + imgIndex + ".u3d"));
        yield return assets;
        if (assets != null) {
            BackgroundSlider.backgroundWidget.mainTexture = assets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
            BackgroundSlider.value = 1;
            BackgroundSlider.thumb.GetComponent<TweenPosition>().enabled = false;
            assets.assetBundle.Unload(false);
        }
        m_GameManager.CurrentGameState = GameState.GameState_Jiesuan;
        assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Game/Wave.u3d"));
        yield return assets;
        if (assets != null) {
            AudioClip audioClip = assets.assetBundle.Load("Wave") as AudioClip;
            Audio_Wave.volume = GameSet.GameMusicVolume;
            Audio_Wave.PlayOneShot(audioClip);
            assets.assetBundle.Unload(false);
        }
    }

    /// <summary>
    /// Loads a background into the slider's back widget with no slide or state change; a call made
    /// while one is loading is ignored.
    /// </summary>
    public IEnumerator DownLoadBackgroundIMG(int imgIndex) {
        if (BGAssets != null) {
            yield break;
        }
        BGAssets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Image/BG/Backgroud_" + imgIndex + ".u3d"));
        yield return BGAssets;
        if (BGAssets != null && BGAssets.assetBundle != null) {
            BackgroundSlider.backgroundWidget.mainTexture = BGAssets.assetBundle.Load("Backgroud_" + imgIndex) as Texture;
            BGAssets.assetBundle.Unload(false);
        }
        BGAssets = null;
    }
    /// <summary>
    /// Spawns formation rings around a screen-space centre, one ring per frame. Each fish moves
    /// from the centre to a point 10 units out. The first fish heads left and each next one turns
    /// by 360 / n degrees. IDs come from FishID at i * n + j, so 3 rings of 12 need 36 IDs.
    /// </summary>
    public IEnumerator CreaterCircleFish_YuZhen(CMD_S_FishSpecialTrace2 msg, int depth, List<uint> FishID) {
        Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint((float)msg.nCenterPX, msg.nCenterPY);
        FishPoint firstFishPoint = new FishPoint();
        firstFishPoint.MovePoint = centerPoint;
        // Speed arrives in hundredths. Example: 250 becomes 2.5.
        firstFishPoint.MoveSpeed = (float)(msg.nSpead * 0.01);
        for (int i = 0; i < msg.btTotalCircleCount; i++) {
            if (msg.nFishCountEveryCircle == 0) {
                continue;
            }
            Vector3 beginDirect = Vector3.left; //左边
            float angle = 360f / msg.nFishCountEveryCircle;
            for (int j = 0; j < msg.nFishCountEveryCircle; j++) {
                List<FishPoint> fishPointList = new List<FishPoint>();
                fishPointList.Add(firstFishPoint);
                float degAngle = angle * j * Mathf.Deg2Rad;
                float sinDegAngle = Mathf.Sin(degAngle);
                float cosDegAngle = Mathf.Cos(degAngle);
                // Rotates (-1, 0) by the angle. Example: with 4 fish, j = 1 gives 90 degrees and
                // the direction (0, -1).
                Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle,
                    beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle, beginDirect.z);
                Vector3 newPoint = newDirect * 10 + centerPoint;
                FishPoint endFishPoint = new FishPoint();
                endFishPoint.MovePoint = newPoint;
                endFishPoint.MoveSpeed = (float)(msg.nSpead * 0.01);
                fishPointList.Add(endFishPoint);
                CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                fishData.dwFishID = FishID[i * msg.nFishCountEveryCircle + j];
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
    /// <summary>
    /// Spawns rings of consecutive IDs around the live fish with msg.dwFishID, or around the
    /// message centre if that fish is not live. The ID equal to dwRedFishID becomes a kind 21 fish
    /// holding the ring kind. Rings are spaced 1.2 seconds apart for kinds up to 4, 1.5 for kinds 5
    /// to 8, and 2 otherwise. Rings come out only while in formation state.
    /// </summary>
    public IEnumerator CreateCircleFish(CMD_S_FishSpecialTrace2 msg, int depth) {
        Fish_40000110 redFish = DeadRedFishList.Find(item => { return item.FishData.dwFishID == msg.dwFishID; });
        int tempCount = 0;
        // redFish is not updated in the loop, so a match waits 21 steps of 0.1 seconds, about 2.1
        // seconds, before going on.
        while (redFish != null) {
            if (tempCount > 20) {
                break;
            }
            tempCount++;
            yield return new WaitForSeconds(0.1f);
        }
        DeadRedFishList.Remove(redFish);
        Vector3 centerPoint = m_GameManager.ScreenPointToRealPoint((float)msg.nCenterPX, msg.nCenterPY);
        float waitTime = 2f;
        if (msg.btFishKind <= 4) {
            waitTime = 1.2f;
        }
        else if (msg.btFishKind > 4 && msg.btFishKind <= 8) {
            waitTime = 1.5f;
        }
        for (int i = 0; i < FishList.Count; i++) {
            if (FishList[i].FishData.dwFishID == msg.dwFishID) {
                UnityEngine.Debug.LogError(" 查找到了这条百发百中的鱼！");
                centerPoint = FishList[i].gameObject.transform.localPosition;
            }
        }
        FishPoint firstFishPoint = new FishPoint();
        firstFishPoint.MovePoint = centerPoint;
        firstFishPoint.MoveSpeed = (float)(msg.nSpead * 0.01);
        for (int i = 0; i < msg.btTotalCircleCount; i++) {
            if (msg.nFishCountEveryCircle == 0) {
                continue;
            }
            Vector3 beginDirect = Vector3.left; //左边
            if (m_GameManager.CurrentGameState == GameState.GameState_FishZhen) {
                float angle = 360f / msg.nFishCountEveryCircle;
                for (int j = 0; j < msg.nFishCountEveryCircle; j++) {
                    List<FishPoint> fishPointList = new List<FishPoint>();
                    fishPointList.Add(firstFishPoint);
                    float degAngle = angle * j * Mathf.Deg2Rad;
                    float sinDegAngle = Mathf.Sin(degAngle);
                    float cosDegAngle = Mathf.Cos(degAngle);
                    Vector3 newDirect = new Vector3(beginDirect.x * cosDegAngle - beginDirect.y * sinDegAngle,
                        beginDirect.x * sinDegAngle + beginDirect.y * cosDegAngle, beginDirect.z);
                    Vector3 newPoint = newDirect * 10 + centerPoint;
                    FishPoint endFishPoint = new FishPoint();
                    endFishPoint.MovePoint = newPoint;
                    endFishPoint.MoveSpeed = (float)(msg.nSpead * 0.01);
                    fishPointList.Add(endFishPoint);
                    CMD_S_FishTrace fishData = new CMD_S_FishTrace();
                    fishData.dwFishID = (uint)(msg.dwStartFishID + i * msg.nFishCountEveryCircle + j);
                    if (fishData.dwFishID == msg.dwRedFishID) {
                        fishData.btFishKind = (byte)21;
                        fishData.FishKindGroup1 = msg.btFishKind;
                        fishData.FishKindGroup2 = 0;
                    }
                    else {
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
    /// Spawns nFishCount fish in a line along one path. Fish i gets an extra first point
    /// nFishDistance * i behind the first path point, opposite the first leg, so the fish enter one
    /// after another. Example: distance 80 starts the third fish 160 units back.
    /// </summary>
    public void CreateSpecialFish(CMD_S_FishSpecialTrace1 specialTrace, List<FishPoint> pointsList, int depth) {
        if (pointsList.Count < 2) {
            Debug.LogError("CreateSpecialFish  pointsList.Count:" + pointsList.Count);
            return;
        }
        Vector3 normalizedVector = (pointsList[0].MovePoint - pointsList[1].MovePoint).normalized;
        for (uint i = 0; i < specialTrace.nFishCount; i++) {
            CMD_S_FishTrace fishData = new CMD_S_FishTrace();
            fishData.btFishKind = specialTrace.btFishKind;
            fishData.dwFishID = specialTrace.dwStartFishID + i;
            // Keeps the count of the shared points, without the inserted lead point.
            fishData.nInitCount = (short)pointsList.Count;
            List<FishPoint> newFishPointList = new List<FishPoint>(pointsList);
            if (i != 0) {
                FishPoint fishPoint = new FishPoint();
                fishPoint.MovePoint = normalizedVector * specialTrace.nFishDistance * i + pointsList[0].MovePoint;
                fishPoint.MoveSpeed = pointsList[0].MoveSpeed;
                newFishPointList.Insert(0, fishPoint);
            }
            CreateFish(fishData, newFishPointList, depth, true, true);
        }
    }

    /// <summary>
    /// 获取当前鱼对应的层级
    /// </summary>
    public int GetFishDepthByFishKind(int fishKind) {
        if (fishKind <= 7) {
            return UnityEngine.Random.Range(49, 52);
        }
        else if ((fishKind > 7 && fishKind <= 16) || fishKind == 28/*21_1*/) {
            return UnityEngine.Random.Range(47, 51);
        }
        else if (fishKind == 29) {
            return 40;
        }
        else if (fishKind == 26) {
            return 11;
        }
        else {
            return UnityEngine.Random.Range(12, 14);
        }
    }

    public int GetYuZhenFishDepthByFishKind(int fishKind) {
        if (fishKind == 23) {
            return 10;
        }
        // Reverses the order for formations. Example: a kind 5 fish drawing 50 gets 10. Kind 23 is
        // fixed at 10.
        return 60 - GetFishDepthByFishKind(fishKind);
    }

    /// <summary>
    /// Instantiates a fish of fishData's kind at its first path point and builds group children for
    /// kinds 21, 22, 28, 29 and 25. It sets depth and movement, and registers the fish when asked.
    /// It returns null in settlement state or before config has arrived.
    /// </summary>
    public GameObject CreateFish(CMD_S_FishTrace fishData, List<FishPoint> pointsList, int depth, bool isInitMove, bool isAddToFishList) {
        if (isAddToFishList) {
            // The counter is advanced before the state checks, so a refused fish still uses up a
            // depth value.
            depth = GetFishLayer;
        }
        if (m_GameManager.CurrentGameState == GameState.GameState_Jiesuan) {
            return null;
        }
        if (!m_GameManager.HasReceiveConfigData) {
            return null;
        }
        GameObject fishObject = Instantiate(FishAssets[fishData.btFishKind]) as GameObject;
        fishObject.transform.parent = Parent_Fish;
        fishObject.layer = LayerMask.NameToLayer("Fish");
        fishObject.transform.localPosition = pointsList[0].MovePoint;
        fishObject.transform.localScale = Vector3.one;
        fishObject.name = "Fish_" + fishData.btFishKind + "_" + fishData.dwFishID.ToString();
        Fish_40000110 FishItemComponent = fishObject.GetComponent<Fish_40000110>();
        FishItemComponent.FishPointList = pointsList;
        FishItemComponent.FishData = fishData;
        bool isGroupFish = false;
        if (fishData.btFishKind == 21
            || fishData.btFishKind == 22
            || fishData.btFishKind == 28
            || fishData.btFishKind == 29) {
            isGroupFish = true;
            // One child of kind FishKindGroup1 goes into each group slot the prefab defines.
            FishItemComponent.GroupFish2s = new GameObject[FishItemComponent.Parent_GroupFish2s.Length];
            for (int i = 0; i < FishItemComponent.Parent_GroupFish2s.Length; i++) {
                FishItemComponent.GroupFish2s[i] = CreateGroupFish(fishData.FishKindGroup1, FishItemComponent.Parent_GroupFish2s[i], false, depth);
            }
        }
        else if (fishData.btFishKind == 25) {
            isGroupFish = true;
            if (isAddToFishList) {
                depth = GetFishLayer;
            }
            FishItemComponent.GroupFish1 = CreateGroupFish(fishData.FishKindGroup1, FishItemComponent.Parent_GroupFish1, true, depth);
        }

        if (!isGroupFish) {
            FishItemComponent.SetFishDepth(depth);
        }
        else {
            // Group parents sit 3 depth steps below the value their children were given.
            FishItemComponent.SetFishDepth(depth - 3);
        }

        if (isInitMove) {
            FishItemComponent.InitMoveData();
        }
        if (isAddToFishList) {
            FishList.Add(FishItemComponent);
        }
        return fishObject;
    }

    /// <summary>
    /// Attaches a disabled, collider-less child of the given kind, so hits land on the parent.
    /// Returns null if that kind has no prefab.
    /// </summary>
    private GameObject CreateGroupFish(byte groupKind, Transform parentTrans, bool isRed, int depth) {
        if (FishAssets[groupKind]) {
            GameObject tempGroupFish = Instantiate(FishAssets[groupKind]) as GameObject;
            tempGroupFish.transform.parent = parentTrans;
            tempGroupFish.transform.localPosition = Vector3.zero;
            tempGroupFish.transform.localEulerAngles = Vector3.zero;
            tempGroupFish.collider.enabled = false;

            Fish_40000110 tempFish = tempGroupFish.GetComponent<Fish_40000110>();
            tempFish.SetFishDepth(depth);
            tempFish.GroupFishKind = groupKind;
            tempFish.SetGroupFishScale();
            tempFish.enabled = false;
            return tempGroupFish;
        }
        return null;
    }

    #region 功能栏功能
    /// <summary>
    /// Starts the marquee only if it is not already showing, cancelling a pending call so only one
    /// 10-second cycle runs.
    /// </summary>
    public void StartMaqMsg() {
        if (!Obj_ZouMaDeng.activeInHierarchy) {
            CancelInvoke("InvokeMaqMsg");
            InvokeMaqMsg();
        }
    }
    #region 跑马灯
    /// <summary>
    /// Shows the next hall marquee message and schedules itself again in 10 seconds; with no
    /// messages it hides the bar. Messages with iGameID 0 are skipped at once. A message is removed
    /// after display even if parsing threw.
    /// </summary>
    public void InvokeMaqMsg() {
        if (HallManager.MaqMsgList.Count > 0) {
            MSG_MAQ_MSG msg = HallManager.MaqMsgList[0];
            if (msg.iGameID == 0) {
                HallManager.MaqMsgList.RemoveAt(0);
                InvokeMaqMsg();
                return;
            }
        
            try {
                string tempContent = CommonManager.ByteArrayToString(msg.szMsgContent);
                int tempState = 0;
                string tempFinishContent = string.Empty;
                while (true) {
                    // Each marker is 5 characters, starting with "<|" followed by a colour index
                    // digit. The text before it is wrapped in that colour (white if the index is
                    // out of range) and closed with "[-]". Text after the last marker is not
                    // added. With no markers, the raw text is used.
                    int index_01 = tempContent.IndexOf("<|", tempState);
                    if (index_01 < 0) {
                        break;
                    }
                    int tempIndex = int.Parse(tempContent.Substring(index_01 + 2, 1));
                    string tempColorString = string.Empty;
                    if (tempIndex >= 0 && tempIndex < HallManager.MaqColors.Length) {
                        tempColorString = HallManager.MaqColors[tempIndex];
                    }
                    else {
                        tempColorString = "[ffffff]";
                    }
                    string tempGetString = tempContent.Substring(tempState, index_01 - tempState);
                    tempFinishContent += tempColorString + tempGetString + "[-]";
                    tempState = index_01 + 5;
                }
                if (string.IsNullOrEmpty(tempFinishContent)) {
                    tempFinishContent = tempContent;
                }
                Obj_ZouMaDeng.SetActive(true);
                UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().enabled = true;
                UILbl_ZouMaDeng.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
    
                UILbl_ZouMaDeng.text = tempFinishContent;
            }
            catch (System.Exception e) {
                UnityEngine.Debug.LogError(e.ToString());
            }
            HallManager.MaqMsgList.RemoveAt(0);
        }
        else {
            Obj_ZouMaDeng.SetActive(false);
        }
        Invoke("InvokeMaqMsg", 10);
    }
    #endregion

    /// <summary>
    /// true shows the auto-shot button, which turns shooting off when pressed; false shows the
    /// cancel button, which turns it on.
    /// </summary>
    void SetIsAutoShot(bool isSetAutoShot) {
        if (isSetAutoShot) {
            UIBtn_AutoShot.gameObject.SetActive(true);
            UIBtn_CancelAutoShot.gameObject.SetActive(false);
            IsAutoShot = true;
        }
        else {
            UIBtn_AutoShot.gameObject.SetActive(false);
            UIBtn_CancelAutoShot.gameObject.SetActive(true);
            IsAutoShot = false;
        }
    }
    /// <summary>
    /// If a settlement panel or other panel is open, the first click only closes it and auto shot
    /// stays off.
    /// </summary>
    void OnBtnAutoShot() {
        if (UI_Settlement != null) {
            UI_Settlement.OnBtnClose();
            return;
        }
        if (CurrentBoxObj != null) {
            Destroy(CurrentBoxObj);
            return;
        }
        SetIsAutoShot(true);
    }

    void OnBtnCancelAutoShot() {
        SetIsAutoShot(false);
    }

    /// <summary>
    /// Toggles the settlement panel. If it is open, it closes; otherwise any other panel is
    /// destroyed and the panel is loaded.
    /// </summary>
    public void OnBtnJieSuan() {
        if (UI_Settlement != null) {
            UI_Settlement.OnBtnClose();
            return;
        }
        if (CurrentBoxObj != null) {
            Destroy(CurrentBoxObj);
        }

        UnityEngine.Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        StartCoroutine(JieSuanLoad());
    }

    /// <summary>
    /// Loads and opens the settlement panel, turns auto shot off, then asks the server for the
    /// account summary.
    /// </summary>
    IEnumerator JieSuanLoad() {
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_JS.u3d"));
        yield return assets;

        CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
        CurrentBoxObj.transform.parent = Parent_SecondUI;
        CurrentBoxObj.transform.localPosition = Vector3.zero;
        CurrentBoxObj.transform.localScale = Vector3.one;
        UI_Settlement = CurrentBoxObj.GetComponent<UISettlement>();
        SetIsAutoShot(false);
        assets.assetBundle.Unload(false);

        UnityEngine.Debug.Log("请求结算信息 time:" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        m_GameManager.SendGameData((int)MdmFish.MDM_GF_GAME, (int)SubGameCMD.SUB_C_QURAY_ACCOUNTS);
    }

    /// <summary>
    /// Toggles the settings panel the same way as the settlement panel.
    /// </summary>
    void OnBtnGameSet() {
  
        if (UI_GameSet != null) {
            UI_GameSet.OnClosePress();
            return;
        }
        if (CurrentBoxObj != null) {
            Destroy(CurrentBoxObj);
        }
        StartCoroutine(GameSetLoad());
    }
    IEnumerator GameSetLoad() {

        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_Set.u3d"));
        yield return assets;

        CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
        CurrentBoxObj.transform.parent = Parent_SecondUI;
        CurrentBoxObj.transform.localPosition = Vector3.zero;
        CurrentBoxObj.transform.localScale = Vector3.one;
        UI_GameSet = CurrentBoxObj.GetComponent<UIGameSet>();
        assets.assetBundle.Unload(false);

        SetIsAutoShot(false);
    }
    // 选鱼开关
    #region 选鱼

    void OnBtnLockFish_ok() { OnBtnLockFish(true); }
    void OnBtnCanSelLockFish() { OnBtnLockFish(false); }


    /// <summary>
    /// true allows locking. false disallows it and also drops the current lock on the server.
    /// </summary>
    public void OnBtnLockFish(bool IsCanLock) {
        if (IsCanLock) {
            UIBtn_LoackFish.gameObject.SetActive(true);
            UIBtn_CancelLockFish.gameObject.SetActive(false);
            IsCanLockFish = true;
        }
        else {
            UIBtn_LoackFish.gameObject.SetActive(false);
            UIBtn_CancelLockFish.gameObject.SetActive(true);
            IsCanLockFish = false;
            if (MyPlayerGroup.FollowTargetFish != null) {
                Send_LockFish(false, MyPlayerGroup.FollowTargetFish.FishData.dwFishID, null);
            }
        }
    }
    #endregion

    #region 按键加速
    void OnBtnSpeed() {
        isSpeed = true;
        UIBtn_Speed.gameObject.SetActive(true);
        UIBtn_CancelSpeed.gameObject.SetActive(false);
    }
    void OnBtnCancelSpeed() {
        isSpeed = false;
        UIBtn_Speed.gameObject.SetActive(false);
        UIBtn_CancelSpeed.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Toggles the fish base panel. BeilvLoad stores the loaded panel's UIHelp in UI_Help, the
    /// field OnBtnHelp checks.
    /// </summary>
    void OnBtnBeilv() {
        if (UI_Beilv != null) {

            UI_Beilv.OnBtnClosePress();
            return;
        }
        if (CurrentBoxObj != null) {
            Destroy(CurrentBoxObj);
        }

        StartCoroutine(BeilvLoad());
    }

    IEnumerator BeilvLoad() {
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/Game_FishBase.u3d"));
        yield return assets;

        CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
        CurrentBoxObj.transform.parent = Parent_SecondUI;
        CurrentBoxObj.transform.localPosition = Vector3.zero;
        CurrentBoxObj.transform.localScale = Vector3.one;
        UI_Help = CurrentBoxObj.GetComponent<UIHelp>();
        assets.assetBundle.Unload(false);
        SetIsAutoShot(false);
    }

    public void OnBtnHelp() {

        if (UI_Help != null) {

            UI_Help.OnBtnClosePress();
            return;
        }
        if (CurrentBoxObj != null) {
            Destroy(CurrentBoxObj);
        }
        StartCoroutine(HelpLoad());
    }

    IEnumerator HelpLoad() {
        // Instantiates the help prefab held in Help_GroupObject instead of loading a bundle, and
        // turns auto shot off.
        yield return CurrentBoxObj = Instantiate(Help_GroupObject) as GameObject;
        CurrentBoxObj.transform.parent = Parent_SecondUI;
        CurrentBoxObj.transform.localPosition = Vector3.zero;
        CurrentBoxObj.transform.localScale = Vector3.one;
        UI_Help = CurrentBoxObj.GetComponent<UIHelp>();
        SetIsAutoShot(false);
    }

    #endregion


    /// <summary>
    /// Loads the message box once and reuses it. A call made while the first load is running exits,
    /// and its message is not shown. The box is also stored in CurrentBoxObj, so opening another
    /// panel destroys it.
    /// </summary>
    public IEnumerator ShowBoxMsg(string msg) {
        if (UI_ShowBox == null) {
            if (IsCreatingShowBox) {
                yield break;
            }
            IsCreatingShowBox = true;
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Prefab/NGUI/ShowMsgBox.u3d"));
            yield return assets;

            CurrentBoxObj = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            CurrentBoxObj.transform.parent = Parent_SecondUI;
            CurrentBoxObj.transform.localPosition = Vector3.zero;
            CurrentBoxObj.transform.localScale = Vector3.one;
            UI_ShowBox = CurrentBoxObj.GetComponent<UIShowBox>();
            IsCreatingShowBox = false;
            assets.assetBundle.Unload(false);
        }
        UI_ShowBox.ShowBoxMsg(msg, () => { }, false, false, false);
    }
    private static GameUIManager_40000110 myInstance;
    /// <summary>
    /// Found in the scene on first use and cached; DestroyFish uses it to reach the own seat.
    /// </summary>
    public static GameUIManager_40000110 Instance {
        get {
            if (myInstance == null) {
                myInstance = FindObjectOfType(typeof(GameUIManager_40000110)) as GameUIManager_40000110;
            }
            return myInstance;
        }
    }
}
}
