/*
 * Drives the client screen of a wheel betting game with 28 lamp positions and 12 bet areas,
 * linking each lamp position to a bet area through the viewIndex table. Server messages enter
 * through HandleGameData: station snapshots and state updates switch between betting (1), opening
 * (2) and settling (3), while bet echoes adjust per-area stakes and the balance. An opening update
 * queues prize positions and calls StartGame, which chains intro animation, lamp spin, lamp flash,
 * animal celebration and payout through callbacks and Invoke. mLastPrizeIndex, mListPrize,
 * mLastIndex and CurrentPrize carry that chain's state between steps. Awake loads textures and the
 * spin clip before asking the game manager to start listening.
 */
using Game_12200100;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_11000800
{
    /// <summary>
    /// MonoBehaviour reached through Instance; it owns every widget reference of the game screen
    /// and all round state, so the server handlers and the animation callbacks below all read and
    /// write the same fields.
    /// </summary>
    public class GameUIManager_11000800 : MonoBehaviour
    {
        /// <summary>
        /// Channel 0 is reserved for PlayGameMusic, which replaces its clip each time; channels
        /// from 1 up form a pool that PlayMusic fills with the first idle source. The state
        /// handlers enable entries 0, 1 and 2 by index, so the array needs at least three sources.
        /// </summary>
        public AudioSource[] Audio_Game; //游戏音效
        public AudioSource Audio_GameBG; //游戏背景音乐
        public AudioSource ZhuanDengSound; //转灯音效
        public AudioSource BtnSound; //按钮音效
        public AudioSource TimeSound; //控制下注时间的音

        public GameObject Game_Group;
        public GameObject PanelSecond;

        public UILabel UILb_MyName;
        public UILabel UILb_MyMoney;
        public UILabel UILb_AllNoteMoney;
        public UILabel UILb_LastWinLose;
        public UILabel UILb_Base;

        public UIButton UIBtn_PD;
        public UIButton UIBtn_Set;
        public UIButton UIBtn_Help;
        public UIButton UIBtn_Exit;
        public UIButton UIBtn_Bank;

        public UIButton UIBtn_Switch;
        public UIButton UIBtn_SwitchBet;


        public UIButton UIBtn_Continue;
        public UIButton UIBtn_Cancel;
        public UIButton UIBtn_Auto;
        public UIButton UIBtn_CancelAuto;

        public UIButton UIBtn_BetUp;
        public UIButton UIBtn_BetDown;

        /// <summary>
        /// Sliding bet panel; OnBetUpPress and OnBetDownPress read the sign of its world y position
        /// to tell whether it is down or up before playing the Up or Down clip.
        /// </summary>
        public GameObject Obj_Bet;
        /// <summary>
        /// One button per bet area, indexed 0 to 11 like mMyBets; InitEvent wires all twelve, and
        /// each carries an Animation with a Fresh clip that flashes the area when it wins.
        /// </summary>
        public GameObject[] Obj_Bets;

        /// <summary>
        /// Per-area labels filled by UpdateBet and RefreshBase: table-wide stakes, own stakes and
        /// payout multipliers from mBase; entries of UILb_TotalBets may be left empty in the
        /// inspector.
        /// </summary>
        public UILabel[] UILb_TotalBets;
        public UILabel[] UILb_MyBets;
        public UILabel[] UILb_Bases;

        /// <summary>
        /// Bonus display, fed with handsel data from the station snapshot and from the betting and
        /// opening updates.
        /// </summary>
        public UICaijing UI_Caijin; //财金

        public UILabel UILb_Switch; //切换筹码

        /// <summary>
        /// StartClock always starts this clock and UICl_XiaZTimeClcok together with the same
        /// timeout and callback.
        /// </summary>
        public GameObject Obj_TimeClock;
        public UIClock UICl_XiaZTimeClcok;

        /// <summary>
        /// The 28 lamps of the wheel, indexed by lamp position; the spin coroutines wrap positions
        /// with % 28, and lamps in the first half of the array map to areas 8 to 11 while the
        /// second half maps to areas 4 to 7.
        /// </summary>
        public GameObject[] Obj_Flash;
        /// <summary>
        /// Animal pictures, indexed by the same lamp position; each holds a static UISprite and a
        /// child UISpriteAnimation that is swapped in while that position is celebrated.
        /// </summary>
        public GameObject[] Obj_Animal;

        /// <summary>
        /// Own main winnings of the round, set by the opening update or snapshot and added to the
        /// balance when the celebration starts, then reset to 0 so it is paid once.
        /// </summary>
        private int mWinLose;
        /// <summary>
        /// Further winnings from the same opening message; StartAnimalAnimation adds them only when
        /// mWinLose is not positive.
        /// </summary>
        private int mSecondWinLose;
        /// <summary>
        /// Bonus multiplier from the opening update, shown by StopJsAnimation.
        /// </summary>
        private int mCaiJinPoint;

        private int mCurMoney;
        /// <summary>
        /// Balance shown to the player; every write through this setter refreshes UILb_MyMoney, so
        /// money changes go through it rather than through mCurMoney.
        /// </summary>
        public int SetMoney
        {
            get
            {
                return mCurMoney;
            }
            set
            {
                mCurMoney = value;
                UILb_MyMoney.text = mCurMoney.ToString();
            }
        }

        /// <summary>
        /// Own stake of the current round; while above 0 the exit button only shows a wait message,
        /// and each new betting phase resets it to 0.
        /// </summary>
        private int mAllNoteMoney;

        /// <summary>
        /// Bets of the eight seats, each with 12 area amounts; ASS_GAME_SEND fills it and
        /// Check2PlayEffect reads it to pick seats for win effects.
        /// </summary>
        public UserNoteInfo[] AllPlayerInfoTag = new UserNoteInfo[8];

        /// <summary>
        /// Gives every seat a fresh record with a zeroed 12-entry note array, so seats not filled
        /// by the next ASS_GAME_SEND message read as having no bets and Check2PlayEffect never
        /// meets a null array.
        /// </summary>
        private void InitAllPlayInfoTag()
        {
            for (int i = 0; i < 8; i++)
            {
                AllPlayerInfoTag[i] = new UserNoteInfo();
                AllPlayerInfoTag[i].mNote = new int[12];
            }
        }

        private int mCurPrizeIndex;
        /// <summary>
        /// Lamp position where the last spin stopped; each new spin starts from it, and PlayFlash
        /// and StartAnimalAnimation use its lamp and animal.
        /// </summary>
        private int mLastPrizeIndex;

        /// <summary>
        /// 当前开奖位置
        /// </summary>
        public List<int> CurrentPrize = new List<int>();

        /// <summary>
        /// 待开奖列表+已开奖位置
        /// </summary>
        private List<int> mListPrize = new List<int>();

        /// <summary>
        /// 已开奖位置列
        /// </summary>
        private List<int> mLastIndex = new List<int>();

        /// <summary>
        /// Own and table-wide stakes per bet area, indexed by the AreaIndex the server sends;
        /// replaced from snapshots, incremented by bet echoes and cleared when betting starts.
        /// </summary>
        private int[] mMyBets = new int[12];
        private int[] mTotalBets = new int[12];

        /// <summary>
        /// Index of the selected chip in mChips; both switch buttons advance it, and bet requests
        /// send it as NoteKind.
        /// </summary>
        private int mCheckIndex;

        bool isShowAllUI = false; //防止这个界面隐藏了，又显示游戏的背景音乐

        /// <summary>
        /// Per-desk bet records from the user-info message; bet, continue and cancel echoes add to
        /// the record whose mDeskStation matches the sender.
        /// </summary>
        private List<UserNoteInfo> mListBetInfo = new List<UserNoteInfo>();

        /// <summary>
        /// Shared sound sequence; PlayGameMusic(List) walks it while re-reading Count on each step,
        /// so clearing it elsewhere, as StopAnimalAnimation does, ends a running sequence early.
        /// </summary>
        private List<AudioInfo> listAudio = new List<AudioInfo>();

        /// <summary>
        /// Tick sound for each spin step, set near the end of the loading coroutine started in
        /// Awake.
        /// </summary>
        private UnityEngine.AudioClip ZhuandengClip;

        /// <summary>
        /// Celebration sounds indexed by bet area 0 to 11, in the same order as PeopleAudio; areas
        /// 1 and 2 share one file.
        /// </summary>
        string[] AnimationAudio ={
                "/Audio/Game/OpenPrize_FeiQin.u3d",
                "/Audio/Game/Animation_JinYinSa.u3d",
                "/Audio/Game/Animation_JinYinSa.u3d",
                "/Audio/Game/OpenPrize_ZouShou.u3d",//走兽动画音效
                "/Audio/Game/Animation_YanZi.u3d",
                "/Audio/Game/Animation_GeZi.u3d",
                "/Audio/Game/Animation_KongQue.u3d",
                "/Audio/Game/Animation_LaoYin.u3d",
                "/Audio/Game/Animation_ShiZi.u3d",
                "/Audio/Game/Animation_XiongMao.u3d",
                "/Audio/Game/Animation_HouZi.u3d",
                "/Audio/Game/Animation_TuZi.u3d"};

        /// <summary>
        /// Prize sounds: entries 0 to 3 follow bet areas, StartAnimalAnimation picks 0 or 6 for
        /// second-half animals and 3 or 7 for first-half animals at random, and StartGame uses
        /// entry 5 for the area 1 and 2 intro.
        /// </summary>
        string[] PrizeAudio ={
                "/Audio/Game/OpenPrize_FeiQin.u3d", //飞禽奖励音效
                "/Audio/Game/OpenPrize_JinShaYinSha.u3d",
                "/Audio/Game/OpenPrize_JinShaYinSha.u3d",
                "/Audio/Game/OpenPrize_ZouShou.u3d", //走兽奖励音效
             "/Audio/Game/OpenPrize_YinXiao.u3d",
             "/Audio/Game/OpenPrize_YinXiao_1.u3d",
             "/Audio/Game/OpenPrize_FeiQin1.u3d",
             "/Audio/Game/OpenPrize_ZouShou1.u3d"};

        /// <summary>
        /// Voice lines indexed by bet area 0 to 11; the group voices at entries 0 and 3 are played
        /// together with the animal's own voice.
        /// </summary>
        string[] PeopleAudio= {
             "/Audio/Game/People_FeiQin.u3d",
             "/Audio/Game/People_JinSa.u3d",
             "/Audio/Game/People_YinSa.u3d",
             "/Audio/Game/People_ZouShou.u3d",
             "/Audio/Game/People_YanZi.u3d",
             "/Audio/Game/People_GeZi.u3d",
             "/Audio/Game/People_KongQue.u3d",
             "/Audio/Game/People_LaoYin.u3d",
             "/Audio/Game/People_ShiZi.u3d",
             "/Audio/Game/People_XiongMao.u3d",
             "/Audio/Game/People_HouZi.u3d",
             "/Audio/Game/People_TuZi.u3d" };

        /// <summary>
        /// Plays numbered full-screen animations for a given number of seconds and calls back when
        /// done; the number passed is usually a bet area.
        /// </summary>
        public UIAnimation AnimationPlayer;
        public GameObject Obj_Light;

        private int mBetTime = 15;
        private int mLockTime = 6;

        public UITexture UITxt_BG;
        public GameObject Obj_BG;

        /// <summary>
        /// Game phase from the server: 1 betting, 2 opening, 3 settling, other values waiting; bet
        /// requests need 1 and the bank button is refused in 2.
        /// </summary>
        public int mStation;
        public UIRecord Table_Ludan;

        /// <summary>
        /// History of bet areas for the record table, oldest first, capped at 40 entries by
        /// InsertRecordIterm.
        /// </summary>
        private List<byte> mListRecord = new List<byte>();

        /// <summary>
        /// Record icons per bet area; slots 0 and 3 stay null because the loader skips them and
        /// clears them again.
        /// </summary>
        public Texture[] strIcon = new Texture[12];

        /// <summary>
        /// Step delays for the end of a normal spin: a1 near 19 steps before the target, rising to
        /// a2 at 3 steps, then a3 for the last three.
        /// </summary>
        public float a1 = 0.017f, a2 = 0.2f, a3 = 0.5f;
        /// <summary>
        /// Jisu is the shortest step delay, JiasuSpeed the amount taken off per step while speeding
        /// up, tep the remaining distance where slowing begins and jiansuTep the final zone; with
        /// the defaults a normal spin waits 0.3, 0.25, 0.2, 0.15, 0.1 and 0.05 s, then the delay
        /// clamps to 0.016 s.
        /// </summary>
        public float Jisu = 0.016f, JiasuSpeed = 0.05f, tep = 20.0f, jiansuTep = 3.0f;

        private Texture2D UI_Fish_BG;

        /// <summary>
        /// Fish background, filled by the loading coroutine.
        /// </summary>
        public UITexture uiTex_FishBG;

        /// <summary>
        /// Backgrounds swapped into UITxt_BG by StartAnimalAnimation: ZS for first-half lamps, FQ
        /// for second-half lamps.
        /// </summary>
        private Texture UI_Game_ZS_BG;
        private Texture UI_Game_FQ_BG;

        public GameObject PlayerTeam;
        /// <summary>
        /// Eight seat widgets built by InitUIPlayerObj; callers use 1-based seat numbers, so seat n
        /// lives at index n - 1.
        /// </summary>
        UIPlayer[] UIPlayer;

        /// <summary>
        /// Only starts the asset loading; the last step of that coroutine asks the game manager to
        /// start listening for game data, so that request follows every texture and the spin clip.
        /// </summary>
        private void Awake()
        {
            StartCoroutine(LoadFuckAssets());
        }

        /// <summary>
        /// Applies the saved volumes: the background source uses BGMusicVolume and every effect
        /// source GameMusicVolume.
        /// </summary>
        public void ChangeMusicVolome()
        {
            for (int i = 0; i < Audio_Game.Length; i++)
            {
                Audio_Game[i].volume = GameSet.GameMusicVolume;
            }
            Audio_GameBG.volume = GameSet.BGMusicVolume;
            ZhuanDengSound.volume = GameSet.GameMusicVolume;
            BtnSound.volume = GameSet.GameMusicVolume;
            TimeSound.volume = GameSet.GameMusicVolume;
        }

        /// <summary>
        /// Each load is awaited with yield return StartCoroutine, so assets arrive one after
        /// another and the final listen request runs only once all of them are done.
        /// </summary>
        private IEnumerator LoadFuckAssets()
        {
            // Head textures for seats: InitUIPlayerObj starts every head with Head1_0, and
            // UpdateUIPlayer picks Head1_0 when bBoy is 1 and Head0_0 otherwise.
            yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, "/Images/Head/0_0.u3d", (tex_) => { Head0_0 = tex_; }));
            yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, "/Images/Head/1_0.u3d", (tex_) => { Head1_0 = tex_; }));

            //路单图标，飞禽和走兽没有图标
            string[] iconPaths = {
                null,
                "/Images/LD/LD_JS.u3d",
                "/Images/LD/LD_YS.u3d",
                null,
                "/Images/LD/LD_Yan.u3d",
                "/Images/LD/LD_Ge.u3d",
                "/Images/LD/LD_Kongque.u3d",
                "/Images/LD/LD_Ying.u3d",
                "/Images/LD/LD_Lion.u3d",
                "/Images/LD/LD_Panda.u3d",
                "/Images/LD/LD_Monkey.u3d",
                "/Images/LD/LD_Rabit.u3d" };

            // Null entries mark areas without an icon and are skipped.
            for (int i = 0; i < iconPaths.Length; i++)
            {
                if (null == iconPaths[i])
                    continue;

                // The for-loop variable is shared by all iterations and the callback runs later,
                // so it is copied first to make each callback write the slot of its own path.
                int iconIndex = i;
                yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, iconPaths[i], (tex_) => { strIcon[iconIndex] = tex_; }));
            }

            yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, "/Images/BG/UI_Fish_BG.u3d", (tex_) => { uiTex_FishBG.mainTexture = tex_; }));
            yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, "/Images/BG/UI_Game_ZS_BG.u3d", (tex_) => { UI_Game_ZS_BG = tex_; }));
            yield return StartCoroutine(CommonManager.CreateTextureFromAssetsBundle(true, "/Images/BG/UI_Game_FQ_BG.u3d", (tex_) => { UI_Game_FQ_BG = tex_; }));

            // Clears slots 0 and 3 again, so a texture assigned to them in the inspector is
            // dropped as well.
            strIcon[0] = null;
            strIcon[3] = null;

            //转灯音效
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Sound/zhuandeng.u3d"));
            // Waits for the bundle download to finish before reading its main asset.
            yield return assets;
            ZhuandengClip = assets.assetBundle.mainAsset as AudioClip;
            // Unload(false) frees the bundle but keeps the already loaded clip alive for the
            // spins.
            assets.assetBundle.Unload(false);

            GameManager_11000800.Instance.GameBase_StartListenData();
        }

        /// <summary>
        /// Escape opens the same exit dialog as the exit button, including its refusal while own
        /// bets are placed.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBtnGameExit();
            }
        }

        /// <summary>
        /// Counts down from lamp a to lamp b, lighting each position and hiding the one six steps
        /// behind. a is first raised by 28 when it is below b, then again when fewer than 14 steps
        /// separate them, so the run covers at least 15 lamps. Example: a = 5, b = 10 gives a = 33
        /// and lights 33 down to 10, i.e. 24 lamps ending on position 10.
        /// </summary>
        private IEnumerator RunBigPrizeListAnimation(int a, int b, CBDelegate OnComplete)//大的转盘 
        {
            bool isLoop = true;

            //解决从开奖位置跑到大奖上
            if (a < b)
            {
                a += 28;
            }

            //预防大奖位置离开奖位置太近，跑空
            if (a - b < 14)
            {
                a += 28;
            }

            float t = 0.3f; //尽量设长些，如果所以设小，游戏运行时间过长

            while (isLoop)
            {
                // The exit flag is set before the step runs, so the step with a == b still happens
                // and b is the last lamp lit.
                if (a < (b + 1))
                    isLoop = false;

                yield return new WaitForSeconds(t);

                // Start deactivates every lamp, so each visited lamp is activated before its
                // flash.
                Obj_Flash[a % 28].SetActive(true);

                UIEntity entity = Obj_Flash[a % 28].GetComponent<UIEntity>();
                entity.Flash_Show(true);

                // (a + 28 + 6) % 28 is the lamp six positions back along this downward run, lit
                // six steps earlier.
                entity = Obj_Flash[(a + 28 + 6) % 28].GetComponent<UIEntity>();
                entity.Flash_Show(false);

                // Plays the tick only after the previous one has finished, so the fast steps do
                // not stack sounds.
                if (!ZhuanDengSound.isPlaying) //播放转灯的音效
                {
                    ZhuanDengSound.PlayOneShot(ZhuandengClip);
                }

                // Only the first step waits 0.3 s; every later step uses Jisu.
                t = Jisu;

                a--;
            }

            if (OnComplete != null)
                OnComplete();

            yield return null;
        }

        /// <summary>
        /// Counts up from lamp a to an end value b that is the target plus whole laps: the target
        /// is moved at least 14 steps ahead of a, then 5 laps of 28 are added. Examples: a = 3, b =
        /// 20 ends at 160 and lights 158 lamps; a = 20, b = 3 becomes 31, then 59 because 11 &lt;
        /// 14, then 199.
        /// </summary>
        private IEnumerator RunNormalPrizeListAnimation(int a, int b, CBDelegate OnComplete)//小的转盘 
        {
            bool isLoop = true;

            //解决开奖位置反方向跑(因为是顺时针方向跑，开奖位置在大奖位置的后面) 
            if (b >= a)
            {
                //防止开奖位置和大奖位置相同
                if (b - a < 14)
                {
                    // Same position, or fewer than 14 steps ahead: one extra lap so the run does
                    // not stop almost at once.
                    b += 28;
                }
            }
            else
            {
                // Target behind the start: move it one lap ahead.
                b += 28;

                //防止开奖位置和大奖位置相同
                if (b - a < 14)
                {
                    b += 28;
                }
            }

            b += 28 * 5;
            float t = 0.3f; //尽量设长些，如果所以设小，游戏运行时间过长

            while (isLoop)
            {
                // As in the big spin, the last iteration runs with a == b, so the last lamp lit is
                // the target position b % 28.
                if (a > (b - 1))
                    isLoop = false;

                yield return new WaitForSeconds(t);

                Obj_Flash[a % 28].SetActive(true);
                UIEntity entity = Obj_Flash[a % 28].GetComponent<UIEntity>();
                entity.Flash_Show(true);
                // (a + 28 - 6) % 28 is the lamp six positions behind on this upward run.
                entity = Obj_Flash[(a + 28 - 6) % 28].GetComponent<UIEntity>();
                entity.Flash_Show(false);

                // Slowing down once fewer than tep steps remain: from 19 to 3 remaining the delay
                // moves from a1 toward a2, e.g. 19 remaining gives about 0.028 s and 3 remaining
                // exactly 0.2 s. For the last three the fraction is at least 6 with the defaults,
                // and Mathf.Lerp clamps it to 1, so each of them waits a3 = 0.5 s.
                if (b - a < tep)
                {
                    if (b - a < jiansuTep)
                    {
                        t = Mathf.Lerp(a2, a3, (tep - (b - a)) / (jiansuTep));
                    }
                    else
                    {
                        t = Mathf.Lerp(a1, a2, (tep - (b - a)) / (tep - jiansuTep));
                    }
                    // On each of the last four steps the tick is played without the isPlaying
                    // check used in the big spin, so these ticks can overlap.
                    if (b - a < 4)
                    {
                        ZhuanDengSound.PlayOneShot(ZhuandengClip);
                    }

                }
                else
                {
                    // Speeding-up phase: the delay shrinks by JiasuSpeed per step down to the Jisu
                    // floor.
                    t -= JiasuSpeed;
                    if (t <= Jisu)
                    {
                        t = Jisu;
                    }
                } 

                a++;
            }


            // Short pause on the final lamp before the callback continues the prize sequence.
            yield return new WaitForSeconds(0.2f);

            if (OnComplete != null)
                OnComplete();

            yield return null;
        }

        /// <summary>
        /// The seat bet records are zeroed before any effect check can read them, buttons are wired
        /// and disabled, and every lamp and animal picture is reset before the first server state
        /// arrives.
        /// </summary>
        void Start()
        {
            PlayBackgroundMusic("/Audio/BGM/BGM.u3d");
            InitAllPlayInfoTag();
            InitEvent();
            InitUIPlayerObj();
            UILb_Switch.text = "0";

            for (int i = 0; i < Obj_Flash.Length; i++) //单个灯关闭
            {
                Obj_Flash[i].SetActive(false);
            }

            for (int i = 0; i < Obj_Animal.Length; i++) //单个动画关闭
            {
                // GetComponentInChildren also returns a component on the object itself.
                UISpriteAnimation anima = Obj_Animal[i].GetComponentInChildren<UISpriteAnimation>();
                if (null != anima)
                {
                    anima.enabled = false;
                    UISprite sprite = anima.gameObject.GetComponent<UISprite>();
                    if (null != sprite)
                    {
                        sprite.enabled = false;
                    }
                }
                // Runs after the animated sprite is switched off, so the static picture is visible
                // even when the animated sprite sits on this same object.
                Obj_Animal[i].GetComponent<UISprite>().enabled = true;
            }

            // The multiplier label stays hidden until a prize is shown.
            UILb_Base.gameObject.SetActive(false);

            mAllNoteMoney = 0;

            UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
            UILb_LastWinLose.text = string.Empty;

            RefreshBase();
            UpdateBet();

            // Starts both clocks at zero with an empty callback until a snapshot or update
            // supplies the real remaining time.
            StartClock(0, () =>
            {
            });

            RefreshUserInfo();


        }

        /// <summary>
        /// Registers every click handler through EventDelegate.Set, which replaces the button's
        /// current handler list instead of adding to it.
        /// </summary>
        void InitEvent()
        {
            EventDelegate.Set(UIBtn_Switch.onClick, OnBtnSwitchPress);
            EventDelegate.Set(UIBtn_SwitchBet.onClick, OnBtnSwitchBetPress);
            EventDelegate.Set(UIBtn_Exit.onClick, OnBtnGameExit);
            EventDelegate.Set(UIBtn_Set.onClick, OnBtnGameSet);
            EventDelegate.Set(UIBtn_Help.onClick, OnBtnGameHelp);
            EventDelegate.Set(UIBtn_Bank.onClick, OnBtnBankPress);

            EventDelegate.Set(Obj_Bets[0].GetComponent<UIButton>().onClick, OnBtnBet0Press);
            EventDelegate.Set(UIBtn_BetUp.onClick, OnBetUpPress);
            EventDelegate.Set(UIBtn_BetDown.onClick, OnBetDownPress);
            // Each area button calls its Auto2Bet wrapper, which places one chip of the selected
            // size on that area.
            EventDelegate.Set(Obj_Bets[0].GetComponent<UIButton>().onClick, Auto2Bet);
            EventDelegate.Set(Obj_Bets[1].GetComponent<UIButton>().onClick, Auto2Bet1);
            EventDelegate.Set(Obj_Bets[2].GetComponent<UIButton>().onClick, Auto2Bet2);
            EventDelegate.Set(Obj_Bets[3].GetComponent<UIButton>().onClick, Auto2Bet3);
            EventDelegate.Set(Obj_Bets[4].GetComponent<UIButton>().onClick, Auto2Bet4);
            EventDelegate.Set(Obj_Bets[5].GetComponent<UIButton>().onClick, Auto2Bet5);
            EventDelegate.Set(Obj_Bets[6].GetComponent<UIButton>().onClick, Auto2Bet6);
            EventDelegate.Set(Obj_Bets[7].GetComponent<UIButton>().onClick, Auto2Bet7);
            EventDelegate.Set(Obj_Bets[8].GetComponent<UIButton>().onClick, Auto2Bet8);
            EventDelegate.Set(Obj_Bets[9].GetComponent<UIButton>().onClick, Auto2Bet9);
            EventDelegate.Set(Obj_Bets[10].GetComponent<UIButton>().onClick, Auto2Bet10);
            EventDelegate.Set(Obj_Bets[11].GetComponent<UIButton>().onClick, Auto2Bet11);
            EventDelegate.Set(UIBtn_Continue.onClick, OnBtnContinuePress);
            EventDelegate.Set(UIBtn_Cancel.onClick, OnBtnCancelPress);
            EventDelegate.Set(UIBtn_Super.onClick, OnSuperBtnPress);
            // The super button stays hidden until a user-info message arrives.
            UIBtn_Super.gameObject.SetActive(false);
            // Betting buttons start disabled; the betting phase enables them.
            EnabledBtn(false);

            EventDelegate.Set(UIBtn_Auto.onClick, OnBtnAutoPress);
            EventDelegate.Set(UIBtn_CancelAuto.onClick, OnBtnAutoCancelPress);
            // Calling the cancel handler once shows the auto button and hides the cancel-auto
            // button, so auto betting starts off.
            OnBtnAutoCancelPress();
        }

        /// <summary>
        /// True when any own area stake is positive; all zeros, as after a new betting phase clears
        /// them, gives false.
        /// </summary>
        public bool IsBet
        {
            get
            {
                for (int i = 0; i < mMyBets.Length; i++)
                {
                    if (mMyBets[i] > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        public UIButton UIBtn_Super;





        /// <summary>
        /// Starts the forward spin from mLastPrizeIndex to CurrentPrize[0]; its callback decides
        /// what follows. With one prize the landed lamp flashes and leads into the animal
        /// celebration. With two prizes, when the first lands on area 1 or 2, that area is
        /// celebrated with animations and sounds, the main win is paid, and after the animation a
        /// backward spin runs to mListPrize[0], the second prize, ending in StopLightAnimation.
        /// </summary>
        private void OpenPrizeLogic()
        {
            UISpriteAnimation anima = Obj_Flash[mLastPrizeIndex].GetComponent<UISpriteAnimation>();
            // Positions with index % 7 == 0, i.e. 0, 7, 14 and 21, are exactly the area 1 lamps in
            // viewIndex; every other lamp gets the Green or Red prefix by its half of the wheel.
            if (mLastPrizeIndex % 7 != 0) //放置跟上一位置的开中动画相连，设置动画的前缀名
            {
                anima.namePrefix = mLastPrizeIndex < Obj_Flash.Length / 2 ? "GreenBig_" : "RedBig_";
                anima.ResetToBeginning();
            }

            anima.enabled = true;


            // The caller has already removed the first prize from mListPrize, so inside the
            // callback mListPrize[0] is the second prize, if any.
            StartCoroutine(RunNormalPrizeListAnimation(mLastPrizeIndex, CurrentPrize[0],
                () =>
                {
                    Debug.LogWarning("从" + mLastPrizeIndex + "到" + CurrentPrize[0] + "跑圈完毕!!!!!!!!!!!!!!!!!!!!");
                    // The landed position becomes the start of any following spin and joins
                    // mLastIndex so StopAnimalAnimation can reset it later.
                    mLastPrizeIndex = CurrentPrize[0];

                    mLastIndex.Add(mLastPrizeIndex);

                    if (CurrentPrize.Count == 1)
                    {

                        Debug.LogWarning("CurrentPrize.Count==1");

                        // PlayFlash defaults to mLastPrizeIndex, which now holds this landed
                        // position.
                        PlayFlash();
                    }
                    else if (CurrentPrize.Count == 2) //开奖位为大奖
                    {
                        // Bet area of the landed position; only areas 1 and 2 get a follow-up
                        // here.
                        int index = View2BetIndex(CurrentPrize[0]);

                        if (CurrentPrize.Count > 0)
                        {
                            Check2PlayEffect(CurrentPrize[0]);
                        }

                        UIEntity entity = Obj_Flash[CurrentPrize[0]].gameObject.GetComponent<UIEntity>(); //播放灯的动画
                        entity.PlayLoop();


                        if (index == 1) //开中金鲨
                        {
                            Debug.LogWarning(mLastPrizeIndex + "金鲨闪动画" + index);

                            anima.enabled = true;

                            anima.ResetToBeginning();

                            PlayBetBtnFlash(1);

                            // Multiplier of the landed area; with the default table area 1 shows
                            // x24.
                            UILb_Base.text = "x" + mBase[index].ToString();
                            UILb_Base.gameObject.SetActive(true);


                            // Pays the main win here and resets it, so when the second prize is
                            // celebrated StartAnimalAnimation takes its other branch and adds
                            // mSecondWinLose instead.
                            if (0 < mWinLose)
                            {
                                UILb_LastWinLose.text = mWinLose.ToString();
                                SetMoney = mCurMoney + mWinLose;
                                mWinLose = 0;
                            }

                            // Sound sequence: voice, the animation sound 0.5 s later, then the
                            // prize sound 1 s after that; each entry's time is the wait after it
                            // starts.
                            listAudio.Clear();
                            AudioInfo audioInfo;

                            audioInfo = new AudioInfo();
                            audioInfo.strAudio = PeopleAudio[index];
                            audioInfo.time = 0.5f;
                            listAudio.Add(audioInfo);
                            audioInfo.strAudio = AnimationAudio[index];
                            audioInfo.time = 1f;
                            listAudio.Add(audioInfo);
                            Debug.LogError("mLastPrizeIndex" + mLastPrizeIndex);
                            audioInfo.strAudio = PrizeAudio[index];
                            audioInfo.time = 0.6f;
                            listAudio.Add(audioInfo);

                            StartCoroutine(PlayGameMusic(listAudio)); //播音效

                            AnimationPlayer.StartAnimation(3, 6.0f, () =>//开金鲨银鲨的时候，让亮球1动画停止执行 
                            {
                            });

                            Obj_Light.animation.Play("Light_2");

                            // The backward spin begins only after animation 1 completes, starting
                            // from mLastPrizeIndex, the area 1 lamp just landed on.
                            AnimationPlayer.StartAnimation(1, 6.0f, () =>
                            {
                            StartCoroutine(RunBigPrizeListAnimation(mLastPrizeIndex, mListPrize[0],
                                () =>
                                {
                                    // Writes the label from the game manager's iMoney directly,
                                    // without going through SetMoney.
                                    UILb_MyMoney.text = GameManager_11000800.Instance.MyUserInfo.iMoney.ToString();
                                        // StopLightAnimation then takes the second prize from
                                        // mListPrize and starts its flash and celebration.
                                        StopLightAnimation();
                                }
                                ));

                            }

                            );

                        }
                        // Area 2 follows the area 1 steps with button 2 and animation 2.
                        if (index == 2) //开中银鲨
                        {
                            PlayBetBtnFlash(2);

                            entity = Obj_Flash[CurrentPrize[0]].gameObject.GetComponent<UIEntity>();
                            entity.PlayLoop();

                            UILb_Base.text = "x" + mBase[index].ToString();
                            UILb_Base.gameObject.SetActive(true);

                            if (0 < mWinLose)
                            {
                                UILb_LastWinLose.text = mWinLose.ToString();
                                SetMoney = mCurMoney + mWinLose;
                                mWinLose = 0;
                            }

                            listAudio.Clear();
                            AudioInfo audioInfo;

                            audioInfo = new AudioInfo();
                            audioInfo.strAudio = PeopleAudio[index];
                            audioInfo.time = 0.5f;
                            listAudio.Add(audioInfo);
                            audioInfo.strAudio = AnimationAudio[index];
                            audioInfo.time = 1f;
                            listAudio.Add(audioInfo);
                            audioInfo.strAudio = PrizeAudio[index];
                            audioInfo.time = 0.6f;
                            listAudio.Add(audioInfo);

                            StartCoroutine(PlayGameMusic(listAudio)); //播音效

                            AnimationPlayer.StartAnimation(3, 6.0f, () =>//开金鲨银鲨的时候，让亮球1动画停止执行 
                            {
                            });

                            Obj_Light.animation.Play("Light_2");

                            AnimationPlayer.StartAnimation(2, 6.0f, () =>
                            {
                            StartCoroutine(RunBigPrizeListAnimation(mLastPrizeIndex, mListPrize[0],
                                () =>
                                {
                                    UILb_MyMoney.text = GameManager_11000800.Instance.MyUserInfo.iMoney.ToString();
                                    StopLightAnimation();
                                }
                                ));

                            }
                                );

                        }
                    }
                }
               )
            );


        }

        /// <summary>
        /// Begins the opening sequence from the first queued prize. If that position belongs to
        /// area 1 or 2 (valid positions never map to 0), a 10 s intro plays with every area button
        /// flashing, and StopJsYsAnimation dequeues the prize and starts the spin afterward.
        /// Otherwise the prize is dequeued and the spin starts at once. An empty queue does
        /// nothing.
        /// </summary>
        public void StartGame()
        {

            if (0 < mListPrize.Count)
            {
                int index = mListPrize[0];
                int betIndex = View2BetIndex(index);

                if (betIndex <= 2)
                {
                    PlayGameMusic(PrizeAudio[5]);
                    AnimationPlayer.StartAnimation(0, 10f, () =>
                    {
                        StopJsYsAnimation();
                    });

                    for (int i = 0; i < Obj_Bets.Length; i++)
                    {
                        PlayBetBtnFlash(i);
                    }
                }
                else
                {
                    // Dequeued before OpenPrizeLogic so that mListPrize[0] inside its callback
                    // refers to the next prize.
                    mListPrize.RemoveAt(0);
                    Debug.LogWarning("开始跑圈!!!!!!!!!!!!!!!!!!!!");
                    OpenPrizeLogic();
                    // Once a betting phase has shown the screen, background music and channel 0
                    // stop so the spin sound plays alone.
                    if (isShowAllUI)
                    {
                        Audio_GameBG.Stop();
                        Audio_Game[0].Stop();
                    }
                    PlayMusic("/Audio/Game/OpenPrize_YinXiao.u3d");
                }
            }
        }

        /// <summary>
        /// Switches the twelve area buttons plus continue, cancel and auto together; the betting
        /// phase turns them on and the opening update turns them off.
        /// </summary>
        public void EnabledBtn(bool bEnabled)
        {
            for (int i = 0; i < Obj_Bets.Length; i++)
            {
                Obj_Bets[i].GetComponent<UIButton>().isEnabled = bEnabled;
            }
            UIBtn_Continue.isEnabled = bEnabled;
            UIBtn_Cancel.isEnabled = bEnabled;
            UIBtn_Auto.isEnabled = bEnabled;
        }

        /// <summary>
        /// Flashes a lamp in ping-pong mode, by default the last landed one, then schedules
        /// StartAnimalAnimation after three plays of the Shan clip, e.g. a 0.5 s clip gives 1.5 s.
        /// Invoke finds the method by its name, so renaming StartAnimalAnimation breaks the chain.
        /// </summary>
        public void PlayFlash(int ViewIndex = -1)
        {
            int index = ViewIndex;

            if (index < 0)
            {
                index = mLastPrizeIndex;
            }

            Obj_Flash[index].animation.wrapMode = WrapMode.PingPong;
            Obj_Flash[index].animation.Play("Shan");

            var length = Obj_Flash[index].animation.GetClip("Shan").length * 3;

            Invoke("StartAnimalAnimation", length);  //动画持续时间
        }

        /// <summary>
        /// Celebrates the last landed position: seat effects for the final prize, the animal
        /// animation, a 12 s full-screen animation, the multiplier label, button flashes, sounds
        /// and payout, then StopAnimalAnimation after 12 s. Areas above 3 also get a group
        /// background and group button: first-half lamps use the ZS background and button 3,
        /// second-half lamps the FQ background and button 0.
        /// </summary>
        public void StartAnimalAnimation() //点亮后，启动小动物的动画
        {

            int index = mLastPrizeIndex;

            Debug.LogWarning("播放普通动物动画");

            if (0 < CurrentPrize.Count)
            {
                if (CurrentPrize.Count == 1)
                {
                    // The last entry of CurrentPrize is the prize being celebrated; with two
                    // prizes the first one's seat effects already ran in OpenPrizeLogic.
                    Check2PlayEffect(CurrentPrize[0]);
                }
                if (CurrentPrize.Count == 2)
                {
                    Check2PlayEffect(CurrentPrize[1]);
                }
            }

            // Switches the lamp from ping-pong to looping for the celebration.
            Obj_Flash[index].animation.wrapMode = WrapMode.Loop;

            // Hides the static picture and shows the animated sprite instead; StopAnimalAnimation
            // reverses this.
            Obj_Animal[index].GetComponent<UISprite>().enabled = false;

            UISpriteAnimation anima = Obj_Animal[index].GetComponentInChildren<UISpriteAnimation>();

            if (null != anima)
            {
                UISprite sprite = anima.gameObject.GetComponent<UISprite>();

                if (null != sprite)
                {
                    sprite.enabled = true;
                }

                anima.enabled = true;
                anima.ResetToBeginning();
            }

            int viewIndex = View2BetIndex(index);
            AnimationPlayer.StartAnimation(viewIndex, 12.0f, () =>
            {
            });
            //进行中奖提示
            UILb_Base.text = "x" + mBase[viewIndex].ToString();
            UILb_Base.gameObject.SetActive(true);

            PlayBetBtnFlash(viewIndex);

            // Areas 4 to 11 are single animals; valid positions otherwise map only to areas 1 and
            // 2.
            if (3 < viewIndex)
            {
                if (index < ((Obj_Flash.Length) / 2))
                {
                    UITxt_BG.mainTexture = null;
                    UITxt_BG.mainTexture = UI_Game_ZS_BG;

                    PlayBetBtnFlash(3);

                    listAudio.Clear();
                    AudioInfo audioInfo;

                    //飞禽牌动画与走兽牌动画同时播放
                    audioInfo = new AudioInfo();
                    audioInfo.strAudio = PeopleAudio[viewIndex];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);
                    audioInfo.strAudio = PeopleAudio[3];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);

                    audioInfo.strAudio = AnimationAudio[viewIndex];
                    audioInfo.time = 1;
                    listAudio.Add(audioInfo);

                    // Random.Range(0, 10) returns 0 to 9, so either prize sound is picked with
                    // equal chance.
                    audioInfo.strAudio = UnityEngine.Random.Range(0, 10) < 5 ? PrizeAudio[3] : PrizeAudio[7];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);

                    StartCoroutine(PlayGameMusic(listAudio)); //播音效
                }
                else
                {
                    UITxt_BG.mainTexture = null;
                    UITxt_BG.mainTexture = UI_Game_FQ_BG;

                    PlayBetBtnFlash(0);

                    listAudio.Clear();
                    AudioInfo audioInfo;

                    //飞禽牌动画与走兽牌动画同时播放

                    audioInfo = new AudioInfo();
                    audioInfo.strAudio = PeopleAudio[viewIndex];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);
                    audioInfo.strAudio = PeopleAudio[0];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);

                    audioInfo.strAudio = AnimationAudio[viewIndex];
                    audioInfo.time = 1;
                    listAudio.Add(audioInfo);

                    audioInfo.strAudio = UnityEngine.Random.Range(0, 10) < 5 ? PrizeAudio[0] : PrizeAudio[6];
                    audioInfo.time = 0.8f;
                    listAudio.Add(audioInfo);

                    StartCoroutine(PlayGameMusic(listAudio)); //播音效
                }
                UITxt_BG.gameObject.SetActive(true);
                if (Obj_BG)
                    Obj_BG.SetActive(false);

            }
            else
            {
                UITxt_BG.gameObject.SetActive(false);

                listAudio.Clear();
                AudioInfo audioInfo;

                audioInfo = new AudioInfo();
                audioInfo.strAudio = PeopleAudio[viewIndex];
                audioInfo.time = 0.5f;
                listAudio.Add(audioInfo);
                audioInfo.strAudio = AnimationAudio[viewIndex];
                audioInfo.time = 1;
                listAudio.Add(audioInfo);
                audioInfo.strAudio = PrizeAudio[viewIndex];
                audioInfo.time = 0.6f;
                listAudio.Add(audioInfo);

                StartCoroutine(PlayGameMusic(listAudio)); //播音效
            }

            // Also flashes the area of the first landed position, which differs from viewIndex
            // when two prizes landed.
            if (0 < mLastIndex.Count)
            {
                viewIndex = View2BetIndex(mLastIndex[0]);
                //播放按钮动画
                PlayBetBtnFlash(viewIndex);
            }

            // Payout: a positive main win is added once and reset; otherwise the second win is
            // added to the number already on the label, e.g. label 300 and mSecondWinLose 200 show
            // 500, and the balance grows by 200 when it is positive. A label that does not parse
            // counts as 0.
            if (0 < mWinLose)
            {
                UILb_LastWinLose.text = mWinLose.ToString();
                SetMoney = mCurMoney + mWinLose;

                // Raises the bet panel again once the win is shown.
                OnBetUpPress();

                mWinLose = 0;
            }
            else
            {
                int temp = 0;
                int.TryParse(UILb_LastWinLose.text, out temp);
                UILb_LastWinLose.text = (temp + mSecondWinLose).ToString();
                if (0 < mSecondWinLose)
                {
                    SetMoney = mCurMoney + mSecondWinLose;
                    mSecondWinLose = 0;
                }

                OnBetUpPress();
            }

            // Matches the 12 s full-screen animation started above; the method is again found by
            // name.
            Invoke("StopAnimalAnimation", 12f);

        }

        /// <summary>
        /// Undoes every celebration queued in mLastIndex: animal pictures back to static, lamps
        /// back to background only, and area and group buttons back to Loop mode; then clears the
        /// queue and hides the multiplier. With mLastIndex empty it returns at once, so a second
        /// call after the clear changes nothing.
        /// </summary>
        public void StopAnimalAnimation()
        {

            if (mLastIndex.Count <= 0)
                return;

            // Ends any sound sequence still running through the shared list.
            if (0 < listAudio.Count)
            {
                listAudio.Clear();
            }
            UITxt_BG.gameObject.SetActive(false);
            if (Obj_BG)
                Obj_BG.SetActive(true);

            for (int i = 0; i < mLastIndex.Count; i++)
            {
                int index = mLastIndex[i];

                Obj_Animal[index].GetComponent<UISprite>().enabled = true;

                UISpriteAnimation anima = Obj_Animal[index].GetComponentInChildren<UISpriteAnimation>();
                if (null != anima)
                {
                    UISprite sprite = anima.gameObject.GetComponentInChildren<UISprite>();
                    if (null != sprite)
                    {
                        sprite.enabled = false;
                    }
                    anima.enabled = false;
                }

                Obj_Animal[index].GetComponent<UISprite>().enabled = true;

                UIEntity entity = Obj_Flash[index].gameObject.GetComponent<UIEntity>();
                entity.OnlyShowBG();

                int viewIndex = View2BetIndex(index);
                StartCoroutine(StopBetBtnFlash(viewIndex));

                if (3 < viewIndex)
                {
                    // For areas above 3 the group button is released too: 3 for first-half lamps,
                    // 0 for second-half ones.
                    StartCoroutine(StopBetBtnFlash(((index < ((Obj_Flash.Length) / 2)) ? 3 : 0)));
                }
            }

            mLastIndex.Clear();

            UILb_Base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Restarts the area's Fresh clip in ping-pong mode; stopping it first makes a repeated
        /// call start over instead of continuing.
        /// </summary>
        public void PlayBetBtnFlash(int nBetIndex)
        {
            if (Obj_Bets[nBetIndex].animation.IsPlaying("Fresh"))
            {
                Obj_Bets[nBetIndex].animation.Stop("Fresh");
            }

            Obj_Bets[nBetIndex].animation.wrapMode = WrapMode.PingPong;
            Obj_Bets[nBetIndex].animation.Play("Fresh");
        }

        /// <summary>
        /// Puts the button's clip back in Loop mode; the clip itself is not stopped.
        /// </summary>
        public IEnumerator StopBetBtnFlash(int nBetIndex)
        {
            Obj_Bets[nBetIndex].animation.wrapMode = WrapMode.Loop;
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Callback of the 10 s intro from StartGame: releases every button, then dequeues the
        /// first prize and starts its spin with the opening sound.
        /// </summary>
        public void StopJsYsAnimation()
        {
            for (int i = 0; i < Obj_Bets.Length; i++)
            {
                StartCoroutine(StopBetBtnFlash(i));
            }

            if (0 < mListPrize.Count)
            {
                mListPrize.RemoveAt(0);

                Debug.LogWarning("开始跑圈!!!!!!!!!!!!!!!!!!!!");
                OpenPrizeLogic();

                PlayMusic("/Audio/Game/OpenPrize_YinXiao.u3d");
            }
        }

        /// <summary>
        /// Shows the bonus multiplier, plays Light_1 and animation 12 for 8 s, then continues with
        /// StopCaiJinAnimation.
        /// </summary>
        public void StopJsAnimation()
        {
            UILb_Base.text = "x" + mCaiJinPoint.ToString();
            UILb_Base.gameObject.SetActive(true);

            Obj_Light.animation.Play("Light_1");
            AnimationPlayer.StartAnimation(12, 8, () =>
            {
                StopCaiJinAnimation();
            });
        }

        /// <summary>
        /// Hides the multiplier, plays animations 3 and 1 for 6 s, and after animation 1 moves on
        /// to StopLightAnimation.
        /// </summary>
        public void StopCaiJinAnimation()
        {
            UILb_Base.gameObject.SetActive(false);

            AnimationPlayer.StartAnimation(3, 6.0f, () =>//开金鲨的时候，让亮球1动画停止执行 
            {
            });

            AnimationPlayer.StartAnimation(1, 6.0f, () =>
            {
                StopLightAnimation();
            });
        }

        /// <summary>
        /// Takes the next queued prize without spinning: it becomes mLastPrizeIndex and joins
        /// mLastIndex, its lamp's TweenAlpha is reset and stopped, the animal at the first entry of
        /// mLastIndex starts animating, and PlayFlash leads into StartAnimalAnimation for the new
        /// position. Does nothing when the queue is empty.
        /// </summary>
        public void StopLightAnimation()
        {

            if (mListPrize.Count > 0)
            {
                int i = mListPrize[0];
                mListPrize.RemoveAt(0);
                mLastPrizeIndex = i;
                mLastIndex.Add(mLastPrizeIndex);

                TweenAlpha ta = Obj_Flash[i].GetComponent<TweenAlpha>();
                ta.ResetToBeginning();
                ta.enabled = false;

                if (0 < mLastIndex.Count)
                {
                    Debug.LogWarning(i + "----播金鲨 跳动画:" + mLastIndex.Count);
                    Obj_Animal[mLastIndex[0]].GetComponent<UISprite>().enabled = false;

                    UISpriteAnimation anima = Obj_Animal[mLastIndex[0]].GetComponentInChildren<UISpriteAnimation>();
                    if (null != anima)
                    {
                        UISprite sprite = anima.gameObject.GetComponent<UISprite>();
                        if (null != sprite)
                        {
                            sprite.enabled = true;
                        }
                        anima.enabled = true;
                        anima.ResetToBeginning();
                    }
                }

                PlayFlash();//蹦跳动画
            }
        }

        public void SecondPrize(SecondPrizeData msg) { }

        /// <summary>
        /// Chip values per chip index; defaults until a station snapshot copies the first five
        /// values of iCanSelectNotes over them, so that array must hold at least five entries.
        /// </summary>
        static int[] mChips = new int[] { 100, 500, 1000, 15000, 20000 };

        /// <summary>
        /// Maps a lamp position to its bet area through viewIndex, e.g. 5 gives 9 and 14 gives 1;
        /// positions 28 and above give 0, and a negative position is outside the table and throws.
        /// </summary>
        public int View2BetIndex(int nViewIndex)
        {
            return nViewIndex >= viewIndex.Length ? 0 : viewIndex[nViewIndex];
        }
        /// <summary>
        /// Bet area of each of the 28 lamps: area 1 sits at 0, 7, 14 and 21, area 2 at 4, 10, 18
        /// and 24, areas 8 to 11 fill the rest of the first half and 4 to 7 the rest of the second;
        /// 0 and 3 never appear.
        /// </summary>
        static int[] viewIndex = new int[] { 1, 8, 8, 8, 2, 9, 9, 1, 10, 10, 2, 11, 11, 11, 1, 4, 4, 4, 2, 5, 5, 1, 6, 6, 2, 7, 7, 7 };
        /// <summary>
        /// Payout multiplier per bet area, shown by RefreshBase and the prize label; station and
        /// update messages overwrite all twelve.
        /// </summary>
        static byte[] mBase = new byte[] { 2, 24, 24, 2, 4, 8, 8, 12, 12, 8, 8, 4 };

        /// <summary>
        /// Loads the clip asynchronously and starts it looping on the background source when the
        /// callback fires.
        /// </summary>
        public void PlayBackgroundMusic(string audioPath)
        {
            StartCoroutine(CommonManager.CreateAudioFromAssetsBundle(true, audioPath, (audioClip_) =>
                {
                    Audio_GameBG.clip = audioClip_;
                    Audio_GameBG.volume = GameSet.BGMusicVolume;
                    Audio_GameBG.loop = true;
                    Audio_GameBG.Play();
                }));
        }

        //播放短音效
        public void PlayMusic(string audioPath)
        {
            // Plays a short effect on the first idle source from index 1 up; when all of them are
            // busy the clip is dropped, and a failed load only logs.
            StartCoroutine(CommonManager.CreateAudioFromAssetsBundle(true, audioPath, (audioClip) =>
            {
                if (null == audioClip)
                {
                    Debug.LogError(audioPath + " error!");
                    return;
                }

                for (int i = 1; i < Audio_Game.Length; i++)
                {
                    if (!Audio_Game[i].isPlaying)
                    {
                        Audio_Game[i].Stop();
                        Audio_Game[i].clip = audioClip;
                        Audio_Game[i].loop = false;
                        Audio_Game[i].Play();
                        break;
                    }
                }
            }));
        }

        public void PlayGameMusic(string audioPath)
        {
            // Replaces whatever plays on channel 0; clips longer than 15 s loop, e.g. a 20 s clip
            // repeats until stopped while a 3 s clip plays once.
            StartCoroutine(CommonManager.CreateAudioFromAssetsBundle(true, audioPath, (audioClip) =>
            {
                if (null == audioClip)
                {
                    Debug.LogError(audioPath + " error!");
                    return;
                }

                Audio_Game[0].Stop();
                Audio_Game[0].clip = audioClip;
                Audio_Game[0].loop = false;
                if (audioClip.length > 15f)
                {
                    Audio_Game[0].loop = true;
                }
                Audio_Game[0].Play();
            }));
        }

        public void StopGameMusic()
        {

            // Only channel 0 is stopped; sources started by PlayMusic finish on their own.
            if (Audio_Game[0].isPlaying)
            {
                Audio_Game[0].Stop();
            }
        }
        /// <summary>
        /// Starts each entry and then waits its time, counted from the load request since loading
        /// is asynchronous; each new entry replaces the previous one on channel 0 once loaded. The
        /// parameter shadows the field and callers pass the field, so the final Clear empties the
        /// shared list.
        /// </summary>
        public IEnumerator PlayGameMusic(List<AudioInfo> listAudio)
        {

            for (int i = 0; i < listAudio.Count; i++)
            {
                PlayGameMusic(listAudio[i].strAudio);
                yield return new WaitForSeconds(listAudio[i].time);
            }
            listAudio.Clear();
        }

        /// <summary>
        /// Both clocks get the same timeout in seconds and callback; only the two flags differ per
        /// clock.
        /// </summary>
        public void StartClock(int timeOut, UIClock.TimeOutEvent timeOutEvent)
        {
            Obj_TimeClock.GetComponent<UIClock>().StartClock(timeOut, timeOutEvent, true, false);
            UICl_XiaZTimeClcok.StartClock(timeOut, timeOutEvent, false, false);

        }

        public void StopClock()
        {
            if (Obj_TimeClock.activeInHierarchy)
            {
                Debug.LogError("暂时注释，需要修复");
            }
        }

        #region 消息相关接口
        /// <summary>
        /// Parses a 4-byte desk station followed by a packed UserNoteInfo array; messages of 4
        /// bytes or fewer are ignored. The array replaces mListBetInfo, which later bet echoes
        /// update, and the super button becomes visible.
        /// </summary>
        public void OnUserNotInfo(object data)
        {
            byte[] dt = data as byte[];

            if (null == dt || dt.Length <= 4)
            {
                return;
            }

            // BitConverter reads the integer in the machine's byte order.
            int nDeskStation = BitConverter.ToInt32(dt, 0);

            int nLength = dt.Length - 4;
            byte[] datas = new byte[nLength];
            Array.Copy(dt, 4, datas, 0, nLength);

            mListBetInfo.Clear();
            mListBetInfo = DataParse.ByteListToStructList<UserNoteInfo>(datas);


            UIBtn_Super.gameObject.SetActive(true);

            //刷新下注信息面板

            Debug.LogError("暂时注释，需要修复");



        }

        private void OnSuperBtnPress()
        {
            Debug.LogError("暂时注释，需要修复");

        }

        #region 发送消息

        private void OnBtn_NULL()
        {
        }

        /// <summary>
        /// Exit is refused while any own stake is on the table this round; otherwise a confirmation
        /// dialog quits the game when accepted.
        /// </summary>
        private void OnBtnGameExit()
        {
            if (mAllNoteMoney > 0)
            {
                // OnBtn_NULL is an empty callback for the dialog.
                m_GameManager.ShowBoxMsg("您已经下注！请等待开奖后再退出！", () => { OnBtn_NULL(); }, false);
                return;
            }

            m_GameManager.ShowBoxMsg("确定要退出游戏吗？", () =>
            {
                GameManager_11000800.Instance.GameBase_QuitGame();
            }, false);


        }

        private void OnBtnGameSet()
        {
            CommonMonoMgr.Instance.ShowSetPanel();
        }

        private void OnBtnGameHelp()
        {
            CommonMonoMgr.Instance.ShowHelpPanel();
        }

        /// <summary>
        /// Cycles the chip index and wraps after the last of the five chips, so index 4 goes back
        /// to 0.
        /// </summary>
        private void OnBtnSwitchPress()
        {
            mCheckIndex = (mCheckIndex + 1) % mChips.Length;

            UILb_Switch.text = mChips[mCheckIndex].ToString();
        }

        /// <summary>
        /// Also cycles mCheckIndex and shows the chip's value plus sprite UI_Game_CM_ followed by
        /// the index, so the atlas needs one sprite per chip index.
        /// </summary>
        private void OnBtnSwitchBetPress()
        {
            mCheckIndex = (mCheckIndex + 1) % mChips.Length;
            UILabel label = UIBtn_SwitchBet.GetComponentInChildren<UILabel>();
            if (null != label)
            {
                label.text = mChips[mCheckIndex].ToString();
            }

            String imgName = "UI_Game_CM_" + mCheckIndex;
            UISprite img = UIBtn_SwitchBet.GetComponentInChildren<UISprite>();
            img.spriteName = imgName;
            UIBtn_SwitchBet.normalSprite = imgName;
        }

        /// <summary>
        /// The bank is refused during the opening phase.
        /// </summary>
        private void OnBtnBankPress()
        {
            if (mStation != 2)
            {
                CommonMonoMgr.Instance.ShowBankPanel();
            }
        }
        #region 自动押分
        /// <summary>
        /// When set, AutoContinueNote repeats the previous bets at the start of every betting
        /// phase.
        /// </summary>
        bool IsAuto = false;
        /// <summary>
        /// Cleared when a betting phase starts and set when settling starts.
        /// </summary>
        public bool isLockZXZFlag;
        /// <summary>
        /// Set when a snapshot arrives during the opening phase and cleared by the opening update;
        /// the settling update redraws the record table only while it is false.
        /// </summary>
        private bool isReshowrecord;
        private void OnBtnAutoPress()
        {
            // Swaps the auto and cancel-auto buttons so only the one that changes the state is
            // visible.
            IsAuto = true;
            UIBtn_Auto.gameObject.SetActive(!IsAuto);
            UIBtn_CancelAuto.gameObject.SetActive(IsAuto);
        }
        private void OnBtnAutoCancelPress()
        {
            IsAuto = false;
            UIBtn_Auto.gameObject.SetActive(!IsAuto);
            UIBtn_CancelAuto.gameObject.SetActive(IsAuto);
        }

        /// <summary>
        /// The twelve Auto2Bet wrappers pass their area index and flag 1, placing one chip.
        /// </summary>
        private void Auto2Bet()
        {
            OnBtnBetPress(0, 1);
        }
        private void Auto2Bet1()
        {
            OnBtnBetPress(1, 1);
        }
        private void Auto2Bet2()
        {
            OnBtnBetPress(2, 1);
        }
        private void Auto2Bet3()
        {
            OnBtnBetPress(3, 1);
        }
        private void Auto2Bet4()
        {
            OnBtnBetPress(4, 1);
        }
        private void Auto2Bet5()
        {
            OnBtnBetPress(5, 1);
        }
        private void Auto2Bet6()
        {
            OnBtnBetPress(6, 1);
        }
        private void Auto2Bet7()
        {
            OnBtnBetPress(7, 1);
        }
        private void Auto2Bet8()
        {
            OnBtnBetPress(8, 1);
        }
        private void Auto2Bet9()
        {
            OnBtnBetPress(9, 1);
        }
        private void Auto2Bet10()
        {
            OnBtnBetPress(10, 1);
        }
        private void Auto2Bet11()
        {
            OnBtnBetPress(11, 1);
        }

        /// <summary>
        /// Sends a bet of nFlag chips of the selected size on the given area, e.g. flag 1 with chip
        /// index 2 and the default chips sends 1000. Only allowed while betting; a flag of 0 or
        /// less is also refused when the own stake on that area is below one chip. Balance and
        /// labels change only when the server echoes the bet.
        /// </summary>
        private void OnBtnBetPress(int index, int nFlag)
        {
            Debug.LogError("下注: " + index);
            if (mStation != 1)
            {
                return;
            }

            if (0 >= nFlag && mMyBets[index] < mChips[mCheckIndex])
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = index;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = nFlag * mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        /// <summary>
        /// Plays Up only while the panel sits below y = 0, so repeated calls do not replay it;
        /// OnBetDownPress mirrors this for y at or above 0.
        /// </summary>
        private void OnBetUpPress()
        {
            if (Obj_Bet.transform.position.y < 0)
            {
                Obj_Bet.animation.Play("Up");
            }
        }
        private void OnBetDownPress()
        {
            if (0 <= Obj_Bet.transform.position.y)
            {
                Obj_Bet.animation.Play("Down");
            }
        }

        private void OnBtnBet0Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 0;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        private void OnBtnBet1Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 1;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        private void OnBtnBet2Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 2;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        private void OnBtnBet3Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 3;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        private void OnBtnBet4Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 4;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet5Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 5;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet6Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 6;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet7Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 7;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet8Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 8;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet9Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 9;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet10Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 10;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }
        private void OnBtnBet11Press()
        {
            if (mStation != 1)
            {
                return;
            }

            NoteMoneyData msg2;
            msg2 = new NoteMoneyData();
            msg2.AreaIndex = 11;
            msg2.nDeskStation = (int)GameManager_11000800.Instance.MyUserInfo.iDeskStation;
            msg2.NoteKind = mCheckIndex;
            msg2.NoteMoney = mChips[mCheckIndex];
            GameManager_11000800.Instance.SendGameData(msg2, (int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_XIAZHU);
        }

        /// <summary>
        /// Asks the server to repeat the previous bets; the result returns as
        /// ASS_GAME_CONTINUE_XIAZHU.
        /// </summary>
        private void OnBtnContinuePress()
        {
            GameManager_11000800.Instance.SendGameData((int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_CONTINUE_XIAZHU);
        }
        /// <summary>
        /// Asks the server to withdraw own bets; the result returns as ASS_GAME_CANCEL_XIAZHU.
        /// </summary>
        private void OnBtnCancelPress()
        {
            GameManager_11000800.Instance.SendGameData((int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_CANCEL_XIAZHU);
        }

        /// <summary>
        /// Repeats bets only when auto mode is on and the phase is betting.
        /// </summary>
        private void AutoContinueNote()
        {
            if (IsAuto && mStation == 1) GameManager_11000800.Instance.SendGameData((int)C_ASSID_GAME.ASS_XIAZHU, (int)EnumGameCmd.ASS_GAME_CONTINUE_XIAZHU);
        }
        #endregion

        /// <summary>
        /// Applies a full snapshot for the current phase: the header gives the phase, then the same
        /// bytes are parsed as that phase's struct. Every phase restores multipliers and chips;
        /// betting, opening and settling also restore stakes and the record history, and opening
        /// and settling celebrate the previous prize directly without a spin.
        /// </summary>
        public void UpdateGameStation(byte[] mainMsg)
        {

            GameStation_Head gameStation_Head = DataParse.BytesToStruct<GameStation_Head>(mainMsg);
            mStation = (int)gameStation_Head.bStation;

            this.SetMoney = (int)GameManager_11000800.Instance.MyUserInfo.iMoney;

            Debug.LogError("mStation::::::::" + mStation);
            switch (mStation)
            {

                case 1://投注状态
                    GameManager_11000800.Instance.HasReceiveConfigData = true;
                    {
                        #region 游戏数据 进去的处理
                        this.SetMoney = (int)GameManager_11000800.Instance.MyUserInfo.iMoney;
                        GameStateData_Note msg = DataParse.BytesToStruct<GameStateData_Note>(mainMsg);
                        AnimationPlayer.StopAnimation();

                        // Copies twelve multipliers over mBase and redraws their labels.
                        Array.Copy(msg.iNotePoint, mBase, mBase.Length);
                        RefreshBase();


                        Array.Copy(msg.iCanSelectNotes, mChips, mChips.Length);
                        UILabel label = UIBtn_SwitchBet.GetComponentInChildren<UILabel>();
                        if (null != label)
                        {
                            label.text = mChips[mCheckIndex].ToString();
                        }

                        Array.Copy(msg.SelfAreaNotes, mMyBets, mMyBets.Length);
                        Array.Copy(msg.AreaNotes, mTotalBets, mTotalBets.Length);
                        UpdateBet();

                        mListRecord.Clear();

                        int tempi = 0xFF;
                        // Walks the record ring buffer from the slot after mCurRecordIndex round
                        // to it, oldest first, skipping 0xFF slots, then adds the current slot.
                        // Length 5 with index 2 visits 3, 4, 0, 1 and then 2; an index of -1 gives
                        // start 0 and is moved to 4, so slots 0 to 4 are read in order.
                        int start = (msg.mCurRecordIndex + 1) % msg.mRecordData.Length;
                        if (msg.mCurRecordIndex < 0)
                        {
                            msg.mCurRecordIndex = msg.mRecordData.Length - 1;
                        }
                        while (start != msg.mCurRecordIndex) //只记录已经开奖的动物,且不等于255
                        {
                            tempi = msg.mRecordData[start];
                            if (tempi != 0xFF)
                            {
                                mListRecord.Add((byte)View2BetIndex(tempi));
                            }

                            start = ((start = start + 1) % (msg.mRecordData.Length));
                        }

                        tempi = msg.mRecordData[msg.mCurRecordIndex];

                        if (tempi != 0xFF)
                        {
                            mListRecord.Add((byte)View2BetIndex(tempi));
                        }
                        Table_Ludan.ReSet(mListRecord);

                        // The server tick is in milliseconds, e.g. 12500 leaves 12 s on the
                        // clocks.
                        StartClock(msg.iLeftTick / 1000, () =>
                        {
                        });

                        if (0 < msg.SelfTotalNotes)
                        {
                            // The own stake is taken off the displayed balance only when it is
                            // below the game manager's money, e.g. 5000 and 1200 show 3800.
                            if (msg.SelfTotalNotes < (int)GameManager_11000800.Instance.MyUserInfo.iMoney)
                            {
                                SetMoney = mCurMoney - msg.SelfTotalNotes;

                                RefreshUserInfo();
                            }

                            mAllNoteMoney = msg.SelfTotalNotes;
                            UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                        }

                        UI_Caijin.StatUpdate(msg.mHandselData, msg.mHandselCount, msg.mLastHandsel, msg.iLeftTick);
                        #endregion

                        GameManager_11000800.Instance.GameBase_HideGameLoadingScene();

                        //播放背景音乐
                        Audio_GameBG.enabled = true;
                        Audio_Game[0].enabled = true;
                        Audio_Game[1].enabled = true;
                        Audio_Game[2].enabled = true;
                        ZhuanDengSound.enabled = true;

                        isShowAllUI = true;


                        // Background music restarts only when neither it nor channel 0 is already
                        // playing.
                        if (!Audio_GameBG.isPlaying && !Audio_Game[0].isPlaying)
                            Audio_GameBG.Play();

                        EnabledBtn(true);

                        OnBetUpPress();
                    }
                    break;
                case 2://开奖状态
                    {
                        GameStateData_OpenPrize msg = DataParse.BytesToStruct<GameStateData_OpenPrize>(mainMsg);

                        Array.Copy(msg.iNotePoint, mBase, mBase.Length);
                        RefreshBase();

                        Array.Copy(msg.iCanSelectNotes, mChips, mChips.Length);
                        UILabel label = UIBtn_SwitchBet.GetComponentInChildren<UILabel>();
                        if (null != label)
                        {
                            label.text = mChips[mCheckIndex].ToString();
                        }

                        Array.Copy(msg.SelfAreaNotes, mMyBets, mMyBets.Length);
                        Array.Copy(msg.AreaNotes, mTotalBets, mTotalBets.Length);
                        UpdateBet();

                        mListRecord.Clear();

                        int tempi = 0xFF;
                        int start = (msg.mCurRecordIndex + 1) % msg.mRecordData.Length;
                        if (msg.mCurRecordIndex < 0)
                        {
                            msg.mCurRecordIndex = msg.mRecordData.Length - 1;
                        }
                        while (start != msg.mCurRecordIndex) //只记录已经开奖的动物,且不等于255
                        {
                            tempi = msg.mRecordData[start];
                            if (tempi != 0xFF)
                            {
                                mListRecord.Add((byte)View2BetIndex(tempi));
                            }

                            start = ((start = start + 1) % (msg.mRecordData.Length));
                        }

                        tempi = msg.mRecordData[msg.mCurRecordIndex];

                        if (tempi != 0xFF)
                        {
                            mListRecord.Add((byte)View2BetIndex(tempi));
                        }
                        Table_Ludan.ReSet(mListRecord);
                        // Marks that the record table was rebuilt here, so the settling update
                        // does not redraw it.
                        isReshowrecord = true;

                        // The previous prize is appended to the list after the table was drawn.
                        InsertRecordIterm((byte)View2BetIndex(msg.PrePrizeIndex));

                        // Joined during the opening: the previous prize's lamp is lit directly and
                        // celebrated by StartAnimalAnimation, which also pays mWinLose.
                        mLastPrizeIndex = msg.PrePrizeIndex;
                        mLastIndex.Add(mLastPrizeIndex);

                        Debug.LogWarning(mLastPrizeIndex);
                        Obj_Flash[mLastPrizeIndex].SetActive(true);
                        TweenAlpha ta = Obj_Flash[mLastPrizeIndex].GetComponent<TweenAlpha>();
                        ta.enabled = false;

                        mWinLose = msg.iWinLose;

                        StartAnimalAnimation();

                        StartClock(0, () =>
                        {
                        });

                        if (0 < msg.SelfTotalNotes)
                        {
                            if (msg.SelfTotalNotes < (int)GameManager_11000800.Instance.MyUserInfo.iMoney)
                            {
                                SetMoney = mCurMoney - msg.SelfTotalNotes;

                                RefreshUserInfo();
                            }

                            mAllNoteMoney = msg.SelfTotalNotes;
                            UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                        }

                        UI_Caijin.EndUpdate(msg.mLastHandsel);
                    }
                    break;
                case 3://结算状态
                    {
                        GameStateData_Account msg = DataParse.BytesToStruct<GameStateData_Account>(mainMsg);
                        Debug.LogWarning("结算结算结算结算");

                        Array.Copy(msg.iNotePoint, mBase, mBase.Length);
                        RefreshBase();

                        Array.Copy(msg.iCanSelectNotes, mChips, mChips.Length);
                        UILabel label = UIBtn_SwitchBet.GetComponentInChildren<UILabel>();
                        if (null != label)
                        {
                            label.text = mChips[mCheckIndex].ToString();
                        }

                        Array.Copy(msg.SelfAreaNotes, mMyBets, mMyBets.Length);
                        Array.Copy(msg.AreaNotes, mTotalBets, mTotalBets.Length);
                        UpdateBet();
                        mListRecord.Clear();

                        int tempi = 0xFF;
                        int start = (msg.mCurRecordIndex + 1) % msg.mRecordData.Length;
                        if (msg.mCurRecordIndex < 0)
                        {
                            msg.mCurRecordIndex = msg.mRecordData.Length - 1;
                        }
                        while (start != msg.mCurRecordIndex) //只记录已经开奖的动物,且不等于255
                        {
                            tempi = msg.mRecordData[start];
                            if (tempi != 0xFF)
                            {
                                mListRecord.Add((byte)View2BetIndex(tempi));
                            }

                            start = ((start = start + 1) % (msg.mRecordData.Length));
                        }

                        tempi = msg.mRecordData[msg.mCurRecordIndex];

                        if (tempi != 0xFF)
                        {
                            mListRecord.Add((byte)View2BetIndex(tempi));
                        }
                        Table_Ludan.ReSet(mListRecord);

                        mLastPrizeIndex = msg.PrePrizeIndex;
                        mLastIndex.Add(mLastPrizeIndex);

                        Obj_Flash[mLastPrizeIndex].SetActive(true);
                        TweenAlpha ta = Obj_Flash[mLastPrizeIndex].GetComponent<TweenAlpha>();
                        ta.enabled = false;

                        mWinLose = msg.iWinLose;

                        StartAnimalAnimation();

                        StartClock(0, () =>
                        {
                        });

                        if (0 < msg.SelfTotalNotes)
                        {
                            mAllNoteMoney = msg.SelfTotalNotes;
                            UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                        }

                        UI_Caijin.EndUpdate(msg.mLastHandsel);
                    }
                    break;
                default://除游戏数据外，还有本局游戏信息数据; //游戏等待状态
                    {
                        // An empty message carries no wait data.
                        if (0 >= mainMsg.Length) break;
                        GameStateData_Wait msg = DataParse.BytesToStruct<GameStateData_Wait>(mainMsg);
                        Debug.LogWarning("下一局下一局下一局下一局");
                        Array.Copy(msg.iNotePoint, mBase, mBase.Length);
                        RefreshBase();

                        Array.Copy(msg.iCanSelectNotes, mChips, mChips.Length);
                        UILabel label = UIBtn_SwitchBet.GetComponentInChildren<UILabel>();
                        if (null != label)
                        {
                            label.text = mChips[mCheckIndex].ToString();
                        }

                        StartClock(0, () =>
                        {
                        });
                    }
                    break;
            }

            //关闭等待加载Loading
            if (mStation != 1)
            {
                if (Loading.Instance != null)
                {
                    Debug.LogError("暂时注释，需要修复");
                }
            }
        }

        /// <summary>
        /// Writes own and total stakes per area; a total label left empty is skipped.
        /// </summary>
        public void UpdateBet()//更新玩家的
        {
            for (int i = 0; i < UILb_MyBets.Length; i++)
            {
                UILb_MyBets[i].text = mMyBets[i].ToString();
                if (UILb_TotalBets[i])
                    UILb_TotalBets[i].text = mTotalBets[i].ToString();
            }
        }



        /// <summary>
        /// Area 1's label is overwritten with 24+ whatever its multiplier.
        /// </summary>
        public void RefreshBase()
        {
            for (int i = 0; i < UILb_Bases.Length; i++)
            {
                UILb_Bases[i].text = mBase[i].ToString();
            }
            UILb_Bases[1].text = "24+";
        }


        /// <summary>
        /// Drops the oldest entries until fewer than 40 remain, then appends, so the list never
        /// exceeds 40; with 40 entries one is removed before the add.
        /// </summary>
        public void InsertRecordIterm(byte iterm)
        {
            while (40 <= mListRecord.Count)
            {
                mListRecord.RemoveAt(0);
            }
            mListRecord.Add(iterm);
        }

        /// <summary>
        /// Handles phase changes. Betting (1) tears down the previous celebration, clears stakes
        /// and winnings, restores multipliers, clock and bonus data, enables betting and may repeat
        /// bets. Opening (2) queues the prize positions and calls StartGame. Settling (3) redraws
        /// the record table when needed and resets the clock. Each branch parses the payload again
        /// as its own struct.
        /// </summary>
        public void UpdateGameState(byte[] mainMsg)
        {
            GameStateUpdate gameStateUpdate = DataParse.BytesToStruct<GameStateUpdate>(mainMsg);
            mStation = (int)gameStateUpdate.iState;

            if (mStation == 1)
            {
                //退款
                GameManager_11000800.Instance.HasReceiveConfigData = true;
                isLockZXZFlag = false;
                // Sends a cancel request for own bets at the start of each betting phase; the
                // local stake arrays are cleared further down.
                OnBtnCancelPress();
                AnimationPlayer.StopAnimation();

                GameManager_11000800.Instance.GameBase_HideGameLoadingScene();
                for (int i = 0; i < Obj_Animal.Length; i++)//单个动画关闭
                {
                    UISpriteAnimation anima = Obj_Animal[i].GetComponentInChildren<UISpriteAnimation>();
                    if (null != anima)
                    {
                        anima.enabled = false;
                        UISprite sprite = anima.gameObject.GetComponent<UISprite>();
                        if (null != sprite)
                        {
                            sprite.enabled = false;
                        }
                    }
                    Obj_Animal[i].GetComponent<UISprite>().enabled = true;
                }

                //清理动画的表现
                StopAnimalAnimation();

                AnimationPlayer.StopAnimation();

                Debug.LogWarning("停止所有的动画");

                Audio_GameBG.enabled = true;
                Audio_Game[0].enabled = true;
                Audio_Game[1].enabled = true;
                Audio_Game[2].enabled = true;
                ZhuanDengSound.enabled = true;

                isShowAllUI = true;

                if (!Audio_GameBG.isPlaying && !Audio_Game[0].isPlaying)
                    Audio_GameBG.Play();



                //隐藏玩家动画
                for (int i = 0; i < UIPlayer.Length; i++)
                {
                    // Seat effects are hidden by 1-based seat number.
                    if (UIPlayer[i].playerEffect0.gameObject.activeSelf || UIPlayer[i].playerEffect1.gameObject.activeSelf)
                    {
                        HidePlayerEffect(i + 1);
                    }
                }

                // Resets the lamps of the last round's prizes: the final one shows its background
                // only, and the one before it has its light turned off.
                if (CurrentPrize.Count != 0)
                {
                    //关闭上一次的动画

                    UIEntity entity = Obj_Flash[CurrentPrize[CurrentPrize.Count - 1]].gameObject.GetComponent<UIEntity>();
                    entity.OnlyShowBG();

                    if (CurrentPrize.Count > 1)
                    {
                        entity = Obj_Flash[CurrentPrize[CurrentPrize.Count - 2]].gameObject.GetComponent<UIEntity>();
                        entity.Flash_Show(false);//隐藏灯光
                    }
                }

                GameStateUpdate_Note noteMsg = DataParse.BytesToStruct<GameStateUpdate_Note>(mainMsg);
                Array.Copy(noteMsg.BasePoint, mBase, mBase.Length);
                RefreshBase();

                // The record history is rebuilt from this message only when the list is empty;
                // otherwise the list kept by InsertRecordIterm stays.
                if (0 >= mListRecord.Count)
                {
                    int tempi = 0xFF;
                    int start = (noteMsg.mCurRecord + 1) % noteMsg.RecordData.Length;
                    if (noteMsg.mCurRecord < 0)
                    {
                        noteMsg.mCurRecord = noteMsg.RecordData.Length - 1;
                    }

                    while (start != noteMsg.mCurRecord) //只记录已经开奖的动物,且不等于255
                    {
                        tempi = noteMsg.RecordData[start];
                        if (tempi != 0xFF)
                        {
                            mListRecord.Add((byte)View2BetIndex(tempi));
                        }

                        start = ((start = start + 1) % (noteMsg.RecordData.Length));
                    }

                    tempi = noteMsg.RecordData[noteMsg.mCurRecord];

                    if (tempi != 0xFF)
                    {
                        mListRecord.Add((byte)View2BetIndex(tempi));
                    }
                    Table_Ludan.ReSet(mListRecord);
                }
                UI_Caijin.StatUpdate(noteMsg);

                // Tick is in milliseconds, converted to whole seconds for the clocks.
                StartClock(noteMsg.Tick / 1000, () =>
                {
                });


                System.Array.Clear(mMyBets, 0, mMyBets.Length);
                System.Array.Clear(mTotalBets, 0, mTotalBets.Length);

                UpdateBet();

                mAllNoteMoney = 0;
                UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                mWinLose = 0;
                mSecondWinLose = 0;
                mCaiJinPoint = 0;
                UILb_LastWinLose.text = "0";

                // Per-desk records keep their entries but lose all area amounts.
                for (int i = 0; i < mListBetInfo.Count; i++)
                {
                    Array.Clear(mListBetInfo[i].mNote, 0, mListBetInfo[i].mNote.Length);
                }
                //刷新下注信息面板
                Debug.LogError("暂时注释，需要修复");

                EnabledBtn(true);
                OnBetUpPress();

                // Runs after the phase is set to 1 and the buttons are enabled, which
                // AutoContinueNote requires.
                AutoContinueNote();
                // Any area button still in ping-pong mode is returned to Loop.
                for (int i = 0; i < Obj_Bets.Length; i++)
                {
                    if (Obj_Bets[i].animation.wrapMode != WrapMode.Loop)
                    {
                        Obj_Bets[i].animation.wrapMode = WrapMode.Loop;
                    }
                }
            }
            else if (mStation == 2) //开奖
            {
                GameStateUpdate_OpenPrize msg2 = DataParse.BytesToStruct<GameStateUpdate_OpenPrize>(mainMsg);


                //关闭银行
                UnityEngine.GameObject bankObj = GameObject.Find("UI_Game/PanelSecond/UIStretch/Group/Game_Bank");
                if (bankObj != null)
                {
                    UIBank bank = bankObj.GetComponent<UIBank>();
                    if (bank != null)
                    {
                        bank.OnBtnClosePress();
                    }
                }

                Debug.LogWarning(" 开奖 开奖 开奖");
                mWinLose = msg2.WinLoseMoney;
                mSecondWinLose = msg2.SecondWinLoseMoney;
                mCaiJinPoint = msg2.mCaiJinPoint;
                UI_Caijin.EndUpdate();

                // A new list object, so references taken earlier keep the previous round's prizes.
                CurrentPrize = new List<int>();

                for (int i = 0; i < msg2.PrizeIndex.Length; i++)
                {
                    // Negative entries mark unused prize slots; each valid position is queued for
                    // the spins, kept in CurrentPrize and appended to the record history.
                    if (0 <= msg2.PrizeIndex[i])
                    {
                        mListPrize.Add(msg2.PrizeIndex[i]);
                        Debug.LogWarning(msg2.PrizeIndex[i] + "test:" + CurrentPrize.Count);
                        CurrentPrize.Add(msg2.PrizeIndex[i]);
                        InsertRecordIterm((byte)View2BetIndex(msg2.PrizeIndex[i]));
                    }
                }
                isReshowrecord = false;
                StartClock(0, () =>
                {
                });

                // Cleared before StartGame so this round's celebrations start from an empty queue.
                mLastIndex.Clear();

                StartGame();

                EnabledBtn(false);
                OnBetDownPress();

            }
            else if (mStation == 3) //结算
            {
                // Redraws the record table with this round's prizes unless a snapshot in the
                // opening phase already drew it.
                if (!isReshowrecord)
                {
                    Table_Ludan.ReSet(mListRecord);
                }
                isLockZXZFlag = true;

                Accounttag msg2 = DataParse.BytesToStruct<Accounttag>(mainMsg);
                Debug.LogError("结算(这里要处理)");

                StartClock(0, () =>
                {
                });
            }
        }





        /// <summary>
        /// Dispatches one game message by its assistant id; ids without a case are ignored.
        /// </summary>
        public void HandleGameData(NetMessageHead headStruct, byte[] mainMsg)
        {
            switch (headStruct.dwAssistantID)
            {
                case (int)EnumGameCmd.ASS_GAME_STATION://游戏场景数据
                    {
                        UpdateGameStation(mainMsg);
                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_UPDATE:
                    {
                        UpdateGameState(mainMsg);
                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_XIAZHU:
                    {
                        NoteMoneyData msg = DataParse.BytesToStruct<NoteMoneyData>(mainMsg);
                        // NoteMoney of -1 or 0 is a refusal: -1 means over the limit and 0 not
                        // enough money, and only the bettor sees the message. Any other value is
                        // applied.
                        if (-1 <= msg.NoteMoney && 0 >= msg.NoteMoney)
                        {
                            if (GameManager_11000800.Instance.MyUserInfo.iDeskStation == msg.nDeskStation)
                            {
                                if (-1 == msg.NoteMoney)
                                {
                                    Loading.Instance.ShowNoteMsg("超过下注额度限制！");
                                }
                                else
                                {
                                    Loading.Instance.ShowNoteMsg("身上的钱不足，下注失败！");
                                }
                            }
                            break;
                        }

                        // mTotalBets counts every seat; only the own desk also changes mMyBets,
                        // the round total and the balance.
                        mTotalBets[msg.AreaIndex] += msg.NoteMoney;
                        if (GameManager_11000800.Instance.MyUserInfo.iDeskStation == msg.nDeskStation)
                        {
                            mMyBets[msg.AreaIndex] += msg.NoteMoney;
                            mAllNoteMoney += msg.NoteMoney;
                            // A bet larger than the balance sets it to 0 instead of going
                            // negative, e.g. 800 and 1000 give 0. A negative amount passes the
                            // check and raises the balance, e.g. -500 adds 500.
                            if (mCurMoney < msg.NoteMoney)
                            {
                                SetMoney = 0;
                                Debug.LogError("异常，身上的钱为负数！");
                            }
                            else
                            {
                                SetMoney = mCurMoney - msg.NoteMoney;
                            }
                            RefreshUserInfo();
                        }
                        UpdateBet();
                        UILb_AllNoteMoney.text = mAllNoteMoney.ToString();

                        for (int i = 0; i < mListBetInfo.Count; i++)
                        {
                            if (msg.nDeskStation == mListBetInfo[i].mDeskStation)
                            {

                                mListBetInfo[i].mNote[msg.AreaIndex] += msg.NoteMoney;

                                break;
                            }
                        }

                        //刷新下注信息面板
                        Debug.LogError("暂时注释，需要修复");

                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_SHANGZHUANG:
                    break;
                case (int)EnumGameCmd.ASS_GAME_CONTINUE_XIAZHU:
                    {
                        // Repeated bets arrive as one amount per area and are applied area by area
                        // like single bets, including the clamp at 0.
                        ContinueNotetag msg = DataParse.BytesToStruct<ContinueNotetag>(mainMsg);

                        for (int i = 0; i < msg.AreaNoteMoney.Length; i++)
                        {
                            mTotalBets[i] += msg.AreaNoteMoney[i];
                            if (msg.nDeskStation == GameManager_11000800.Instance.MyUserInfo.iDeskStation)
                            {
                                mMyBets[i] += msg.AreaNoteMoney[i];
                                mAllNoteMoney += msg.AreaNoteMoney[i];

                                if (mCurMoney < msg.AreaNoteMoney[i])
                                {
                                    SetMoney = 0;
                                    Debug.LogError("异常，身上的钱为负数！");
                                }
                                else
                                {
                                    SetMoney = mCurMoney - msg.AreaNoteMoney[i];
                                }
                            }


                        }

                        UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                        UpdateBet();
                        Debug.LogError("自动或继押更新身上的钱！");
                        RefreshUserInfo();

                        for (int i = 0; i < mListBetInfo.Count; i++)
                        {
                            if (msg.nDeskStation == mListBetInfo[i].mDeskStation)
                            {
                                for (int j = 0; j < msg.AreaNoteMoney.Length; j++)
                                {
                                    mListBetInfo[i].mNote[j] += msg.AreaNoteMoney[j];
                                }
                                break;
                            }
                        }

                        //刷新下注信息面板
                        Debug.LogError("暂时注释，需要修复");

                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_CANCEL_XIAZHU:
                    {
                        // Cancel amounts are added as sent, so negative amounts lower the stakes
                        // and, through the subtraction, raise the balance; zero areas are skipped
                        // for the own desk.
                        CancelNotetag msg = DataParse.BytesToStruct<CancelNotetag>(mainMsg);

                        for (int i = 0; i < msg.NoteMoney.Length; i++)
                        {
                            mTotalBets[i] += msg.NoteMoney[i];
                            if (msg.nDeskStation == GameManager_11000800.Instance.MyUserInfo.iDeskStation && msg.NoteMoney[i] != 0)
                            {
                                mMyBets[i] += msg.NoteMoney[i];
                                mAllNoteMoney += msg.NoteMoney[i];
                                if (mCurMoney < msg.NoteMoney[i])
                                {
                                    SetMoney = 0;
                                    Debug.LogError("异常，身上的钱为负数！");
                                }
                                else
                                {
                                    SetMoney = mCurMoney - msg.NoteMoney[i];
                                }
                            }
                        }

                        UILb_AllNoteMoney.text = mAllNoteMoney.ToString();
                        UpdateBet();
                        RefreshUserInfo();


                        for (int i = 0; i < mListBetInfo.Count; i++)
                        {
                            if (msg.nDeskStation == mListBetInfo[i].mDeskStation)
                            {
                                for (int j = 0; j < msg.NoteMoney.Length; j++)
                                {
                                    mListBetInfo[i].mNote[j] += msg.NoteMoney[j];
                                }
                                break;
                            }
                        }

                        //刷新下注信息面板
                        Debug.LogError("暂时注释，需要修复");


                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_CANCEL_SHANGZHUANG:
                    break;
                case (int)EnumGameCmd.ASS_GAME_SUPERCTRL:
                    {   //超级密码
                        Suppertag msg = DataParse.BytesToStruct<Suppertag>(mainMsg);
                        // A state of 0 or less reports failure.
                        Loading.Instance.ShowNoteMsg(msg.State <= 0 ? "控制失败！" : "控制成功！");
                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_USER_INFO:
                    {
                        OnUserNotInfo(mainMsg);
                    }
                    break;
                case (int)EnumGameCmd.ASS_GAME_SEND:
                    {//玩家信息
                        Debug.Log("[" + DateTime.Now.ToString("hh-mm-ss") + "]: 处理75消息");
                        // The message is a UserNoteInfotag header followed by packed UserNoteInfo
                        // records; a message shorter than the header is ignored.
                        int head_len = DataParse.GetStructLength<UserNoteInfotag>();   //获取结构体长度

                        if (mainMsg.Length < head_len)
                        {
                            return;
                        }

                        var arrHead = new byte[head_len];

                        DataParse.MemCpy(arrHead, mainMsg, 0, 0, head_len);
                        var userNoteInfotag = DataParse.BytesToStruct<UserNoteInfotag>(arrHead);

                        int allplayer_len = mainMsg.Length - head_len;
                        var arrAllPlayer = new byte[allplayer_len];
                        DataParse.MemCpy(arrAllPlayer, mainMsg, 0, head_len, allplayer_len);
                        var listAllplayer = DataParse.ByteListToStructList<UserNoteInfo>(arrAllPlayer);
                        // Seats are reset first so those beyond mUserCount read as having no bets.
                        InitAllPlayInfoTag();
                        for (int i = 0; i < userNoteInfotag.mUserCount; i++)
                        {
                            AllPlayerInfoTag[i] = listAllplayer[i];
                        }

                    }
                    break;
            }
        }
        public void RefreshUserInfo(object data = null)
        {
        }
        #endregion
        #endregion
        #region Property
        /// <summary>
        /// Shortcut to the game manager singleton, used by the exit dialogs.
        /// </summary>
        GameManager_11000800 m_GameManager { get { return GameManager_11000800.Instance; } }

        static GameUIManager_11000800 myInstance;
        /// <summary>
        /// Lazily finds the instance in the loaded scene and caches it; while none exists it
        /// returns null and searches again on the next access.
        /// </summary>
        public static GameUIManager_11000800 Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = FindObjectOfType(typeof(GameUIManager_11000800)) as GameUIManager_11000800;
                }

                return myInstance;
            }
        }

        #endregion

        #region 游戏投注区域头像


        /// <summary>
        /// Builds the eight seat widgets from children Player_01 to Player_08 of PlayerTeam, each
        /// needing Num, Head, Label, PlayerEffect01 and PlayerEffect02. A missing child logs an
        /// error and stops, leaving that seat and the later ones null. Heads start with Head1_0,
        /// and heads and names start hidden.
        /// </summary>
        void InitUIPlayerObj()
        {
            if (PlayerTeam == null)
            {
                Debug.LogError("PlayerTeam Obj is null");
                return;
            }
            UISprite m_spriteIndex = null;
            UITexture m_textureHead = null;
            UILabel m_labelName = null;
            UISpriteAnimation m_SAnimation1 = null;
            UISpriteAnimation m_SAnimation2 = null;

            UIPlayer = new UIPlayer[8];

            for (int i = 0; i < 8; i++)
            {
                Transform TempT = PlayerTeam.transform.FindChild("Player_0" + (i + 1) + "/Num");
                if (TempT != null)
                {
                    m_spriteIndex = TempT.GetComponent<UISprite>();
                    // Seat 1 uses sprite UI_Game_Num_1, seat 2 UI_Game_Num_2, and so on.
                    m_spriteIndex.spriteName = "UI_Game_Num_" + (i + 1);
                }
                else
                {
                    Debug.LogError("Player_0" + (i + 1) + "/Num不存在");
                    return;
                }
                TempT = PlayerTeam.transform.FindChild("Player_0" + (i + 1) + "/Head");
                if (TempT != null)
                {
                    m_textureHead = TempT.GetComponent<UITexture>();
                    m_textureHead.mainTexture = Head1_0;
                    m_textureHead.enabled = false;
                }
                else
                {
                    Debug.LogError("Player_0" + (i + 1) + "/Head不存在");
                    return;
                }
                TempT = PlayerTeam.transform.FindChild("Player_0" + (i + 1) + "/Label");
                if (TempT != null)
                {
                    m_labelName = TempT.GetComponent<UILabel>();
                    m_labelName.enabled = false;
                }
                else
                {
                    Debug.LogError("Player_0" + (i + 1) + "/Label不存在");
                    return;
                }
                TempT = PlayerTeam.transform.FindChild("Player_0" + (i + 1) + "/PlayerEffect01");
                if (TempT != null)
                {
                    m_SAnimation1 = TempT.GetComponent<UISpriteAnimation>();
                    m_labelName.enabled = false;
                }
                else
                {
                    Debug.LogError("Player_0" + (i + 1) + "/PlayerEffect01不存在");
                    return;
                }
                TempT = PlayerTeam.transform.FindChild("Player_0" + (i + 1) + "/PlayerEffect02");
                if (TempT != null)
                {
                    m_SAnimation2 = TempT.GetComponent<UISpriteAnimation>();
                    m_labelName.enabled = false;
                }
                else
                {
                    Debug.LogError("Player_0" + (i + 1) + "/PlayerEffect02不存在");
                    return;
                }

                UIPlayer[i] = new UIPlayer(i + 1, m_spriteIndex, m_textureHead, m_labelName, m_SAnimation1, m_SAnimation2);
            }
        }
        /// <summary>
        /// Shows or hides a seat's name and head by 1-based seat number; ids above 8 are skipped.
        /// Names longer than five characters are cut, e.g. abcdefg becomes abcde..., and bBoy 1
        /// selects Head1_0 while anything else selects Head0_0.
        /// </summary>
        public void UpdateUIPlayer(int id, bool isAlive, string name, byte bBoy)
        {
            if (id > 8)
            {
                Debug.Log("桌位号:" + id + "  大于8 ------跳过执行");
                return;
            }

            UIPlayer[id - 1].Name.enabled = isAlive;
            UIPlayer[id - 1].Head.enabled = isAlive;
            if (name != null && name.Length > 5)
                name = name.Substring(0, 5) + "...";

            UIPlayer[id - 1].Name.text = name;
            UIPlayer[id - 1].Head.mainTexture = (bBoy == 1) ? Head1_0 : Head0_0;
        }

        /// <summary>
        /// 用于标记该哪个位置放TAG
        /// </summary>
        /// <param name="id"></param>
        public void ShowOwner(int id)
        {
            // Gives the 1-based seat the UI_Game_HeadBox_Me frame on its head's parent and resets
            // the other seven to UI_Game_HeadBox; ids above 8 are skipped.
            if (id > 8)
            {
                Debug.Log("桌位号:" + id + "  大于8 ------跳过执行");
                return;
            }

            Debug.LogError("ShowOwner,id:" + id);
            for (int i = 0; i < 8; i++)
            {
                if (i == id - 1)
                {
                    ((UIPlayer[i].Head).transform.parent).GetComponent<UISprite>().spriteName = "UI_Game_HeadBox_Me";
                }
                else
                {
                    ((UIPlayer[i].Head).transform.parent).GetComponent<UISprite>().spriteName = "UI_Game_HeadBox";
                }
            }
        }

        public Texture Head0_0;
        public Texture Head1_0;

        /// <summary>
        /// Plays a seat effect for a UserNoteInfo whose mDeskStation is 0-based, so desk 0 is seat
        /// 1. It plays only when a user with the same id is in the game manager's list and the seat
        /// shows a name and head; type 0 plays effect 0 with prefix b_, any other type effect 1
        /// with prefix gx, both at 14 frames per second. The first matching user ends the search.
        /// </summary>
        private void ShowPlayerEffect(UserNoteInfo info, byte type)
        {
            Debug.LogError("显示玩家特效");
            int id = info.mDeskStation + 1;
            if (id > 8)
            {
                Debug.Log("桌位号:" + id + "  大于8 ------跳过执行");
                return;
            }

            foreach (SUserBaseInfo item in GameManager_11000800.Instance.UserInfos)
            {
                if (null == item) continue;
                Debug.LogError("item.uiUserID:" + item.uiUserID + " |info.mUserID: " + info.mUserID);
                if (item.uiUserID == info.mUserID)
                {
                    if (UIPlayer[id - 1].Name.text.Length <= 0 || null == UIPlayer[id - 1].Head.mainTexture)
                    {
                        return;
                    }
                    Debug.LogError(UIPlayer[id - 1].Name.text + " " + UIPlayer[id - 1].Name.text.Length);
                    if (type == 0)
                    {
                        UIPlayer[id - 1].playerEffect1.gameObject.SetActive(false);
                        UIPlayer[id - 1].playerEffect0.gameObject.SetActive(true);
                        UIPlayer[id - 1].playerEffect0.namePrefix = "b_";
                        UIPlayer[id - 1].playerEffect0.framesPerSecond = 14;
                        UIPlayer[id - 1].playerEffect0.Play();
                    }
                    else
                    {
                        UIPlayer[id - 1].playerEffect0.gameObject.SetActive(false);
                        UIPlayer[id - 1].playerEffect1.gameObject.SetActive(true);
                        UIPlayer[id - 1].playerEffect1.namePrefix = "gx";
                        UIPlayer[id - 1].playerEffect1.framesPerSecond = 14;
                        UIPlayer[id - 1].playerEffect1.Play();
                    }

                    return;
                }
            }
            Debug.LogError("暂时注释，需要修复");
        }

        /// <summary>
        /// Hides the effects of the user's seat, derived from the 0-based desk station; only active
        /// effects are paused and hidden.
        /// </summary>
        public void HidePlayerEffect(GameUser userinfo)
        {
            int id = userinfo.iDeskStation + 1;
            if (id > 8)
            {
                Debug.Log("桌位号:" + id + "  大于8 ------跳过执行");
                return;
            }
            if (UIPlayer[id - 1].playerEffect0.gameObject.activeInHierarchy)
            {
                UIPlayer[id - 1].playerEffect0.Pause();
                UIPlayer[id - 1].playerEffect0.gameObject.SetActive(false);
            }
            if (UIPlayer[id - 1].playerEffect1.gameObject.activeInHierarchy)
            {
                UIPlayer[id - 1].playerEffect1.Pause();
                UIPlayer[id - 1].playerEffect1.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Takes a 1-based seat and pauses and hides both effects whether active or not.
        /// </summary>
        private void HidePlayerEffect(int id)
        {
            if (id > 8)
            {
                Debug.Log("桌位号:" + id + "  大于8 ------跳过执行");
                return;
            }
            UIPlayer[id - 1].playerEffect0.Pause();
            UIPlayer[id - 1].playerEffect0.gameObject.SetActive(false);
            UIPlayer[id - 1].playerEffect1.Pause();
            UIPlayer[id - 1].playerEffect1.gameObject.SetActive(false);
        }

        /// <summary>
        /// Picks seats whose bets win on a prize position. Areas 1 and 2 win for stakes on that
        /// same area and use effect 1; areas up to 7 win for stakes on area 0 or the animal's own
        /// area, and areas 8 to 11 for area 3 or their own, both with effect 0. Example: position
        /// 16 maps to area 4, so any seat with mNote[0] or mNote[4] above 0 is shown.
        /// </summary>
        private void Check2PlayEffect(int prizeIndex)
        {
            int index = View2BetIndex(prizeIndex);

            for (int i = 0; i < AllPlayerInfoTag.Length; i++)
            {
                if (index == 1 || index == 2)
                {
                    if ((index == 1 && AllPlayerInfoTag[i].mNote[1] > 0)
            || (index == 2 && AllPlayerInfoTag[i].mNote[2] > 0))
                    {
                        ShowPlayerEffect(AllPlayerInfoTag[i], 1);
                    }
                }
                else if (index <= 7)
                {
                    if (AllPlayerInfoTag[i].mNote[0] > 0
                        || (index == 4 && AllPlayerInfoTag[i].mNote[4] > 0)
                        || (index == 5 && AllPlayerInfoTag[i].mNote[5] > 0)
                        || (index == 6 && AllPlayerInfoTag[i].mNote[6] > 0)
                        || (index == 7 && AllPlayerInfoTag[i].mNote[7] > 0))
                    {
                        ShowPlayerEffect(AllPlayerInfoTag[i], 0);
                    }
                }
                else
                {
                    if (AllPlayerInfoTag[i].mNote[3] > 0
                        || (index == 8 && AllPlayerInfoTag[i].mNote[8] > 0)
                        || (index == 9 && AllPlayerInfoTag[i].mNote[9] > 0)
                        || (index == 10 && AllPlayerInfoTag[i].mNote[10] > 0)
                        || (index == 11 && AllPlayerInfoTag[i].mNote[11] > 0))
                    {
                        ShowPlayerEffect(AllPlayerInfoTag[i], 0);
                    }
                }
            }
        }


        #endregion


        /// <summary>
        /// Stops the spin, loading and sound coroutines of this component when the screen is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
