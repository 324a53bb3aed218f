/*
 * Runs the client side of a 25-line slot game on Unity and NGUI. Bet settings are read from labels
 * and popup lists, and spin requests go out through GameManager_12101100. Each server reply
 * becomes reel motion, win counting, prize-line replays, jackpot animations and free-spin
 * handling. A spin moves mGameState to PLAY_STATE_SHOWACCTOUN when the request is sent, to
 * PLAY_STATE_ROLL when SetRunData accepts the reply, back to PLAY_STATE_SHOWACCTOUN in RollOver,
 * and to PLAY_STATE_SELECTLINE when counting or animation ends. Later steps are chained with
 * Invoke by method name, so any CancelInvoke can cut a chain short; panels and prefabs load
 * asynchronously on first use and are cached in fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Game_12101100;
using Object = UnityEngine.Object;

namespace Game_12101100
{

	/// <summary>
	/// Singleton MonoBehaviour reached through Instance. Its public Set* and Update* methods take
	/// raw message bytes, convert them with DataParse after checking the length, and then update
	/// the UI and the spin state.
	/// </summary>
	public class GameUIManager_12101100 : MonoBehaviour
	{

		public AudioSource Audio_GameBG;
		public UILabel mSelfMoney;
		public UILabel mPoolBig;
		public UILabel mPoolMiddle;
		public UILabel mPoolSmall;
		public UISpriteAnimation UI_PoolBigAni;
		public UISpriteAnimation UI_PoolMiddleAni;
		public UISpriteAnimation UI_PoolSmallAni;
		private UISpriteAnimation UI_FireworksAni;
		/// <summary>
		/// True while the jackpot tip and pool animation play after a spin reply. During that time
		/// Update neither advances the reels nor reads keys. StopPoolPartcile or OverPoolAnimation
		/// clears it.
		/// </summary>
		private bool mPlayPoolAni=false;

		private AnimationRollLogic mRollLogic=new AnimationRollLogic();
		/// <summary>
		/// Eight slots indexed by animation kind, filled lazily by LoadSpriteObjectAni. Kind 8,
		/// which GetPrizeKind returns for small wins, is outside the array, so GetAnimationObject
		/// yields null for it and no prize animation plays.
		/// </summary>
		private GameObject[] mSpriteAniObject=new GameObject[8];
		/// <summary>
		/// Pool note textures. Slot 0 is loaded from Note_Small, slot 1 from Note_Big and slot 2
		/// from Note_Super. ShowPoolTip fills them on first use and picks one by the highest pool
		/// hit.
		/// </summary>
		private UnityEngine.Texture[] mSpriteAniTexture=new UnityEngine.Texture[3];
		
		public GameObject PanelSecond;
		private UIShowBox UI_ShowBox;
		private UIGameBank UI_Bank;
		public GameObject GO_Note_Tip;
		private GameObject GO_GameSet;
		private GameObject GO_PoolParticle;


		public GameObject Obj_IconBox;
	    public UILabel UILb_MyName;
		public UILabel UILb_MyMoney;
		public UILabel UILb_AllNoteMoney;
		public UILabel UILb_NoteMoney;
		public UILabel UILb_LineCount;
		public UILabel UILb_WinMoney;
		public UILabel UILbl_Level;
		public UISprite UISprite_LevelGradeName;
		//开始
		public UIButton UIBtn_Go;
		//停止
		public UIButton UIBtn_Stop;
		public UIButton UIBtn_Exit;
		public UIButton UIBtn_AutoList;
		public UIButton UIBtn_FastAuto;
		
		public UIButton UIBtn_StopAuto;
		public UIButton UIBtn_SelectNote_Add;
		public UIButton UIBtn_SelectNote_Inc;
		public UIButton UIBtn_SelectLine_Add;
		public UIButton UIBtn_SelectLine_Inc;
		//最大线
		public UIButton UIBtn_MaxLineNote;
		public UIButton UIBtn_MaxLineNoteCheck;
		public UIButton UIBtn_GuessCardColor;
		public UIButton UIBtn_MoneyUint;
		public UIButton UIBtn_GameSet;
        [HideInInspector]
        public UIGameHelp UI_Help;
		public UIButton UIBtn_StartHelp;
		//线组
		public GameObject LineGroup;
		public GameObject PrizeLineGroup;
		//动画播放组
		public GameObject GO_AniGroup;
		[HideInInspector]
		public UIColorCard UI_ColorCard;
		[HideInInspector]
		public UIPlayMusic m_MusicPlay;

		//提示label
		public UILabel UILb_Tip;

		//银行
		public UIButton UIBtn_StartBank;

		public CameraShake mShakeCamera;

		private AutoMode mAutoMode;
		/// <summary>
		/// Taken from each spin reply. A positive value is a win not yet moved into the balance,
		/// and it makes a start press collect the win before any new spin.
		/// </summary>
		private int mWinMoney=0;//赢了多少钱
		/// <summary>
		/// Free-spin total from the server. When mFreeGame is above 1 it is shown instead of
		/// mWinMoney, and when mFreeGame is 4 it is the amount offered to the card-guess panel.
		/// </summary>
		private int mFreeMoney=0;
		/// <summary>
		/// 48 odds entries copied from GameInfo.mPoint in SetGameInfo. They are read only through
		/// the index formula in GetAnimationPoint.
		/// </summary>
		[HideInInspector]
		public int[] mAnimationPoint=new int[48];

		/// <summary>
		/// Balance as last reported by the server. The balance label can lag behind it while win
		/// counting runs; RollNumber_Dec snaps the label back to this value when it finishes.
		/// </summary>
		[NonSerialized]
		public int mMoney;//当前玩家金币的余额

		private int mLoopMaxCount=0;//自动转动到次数，默认为0
		private int mCurLoopCount=0;//当前循环的次数，为0是不自动，负数一直转动


		//动画数组
		private byte[] mLinePrizeAni   = new byte[5*25];
		//线的3种状态
		private byte[] mPrizeLines      = new byte[25];
		/// <summary>
		/// 15 reel symbols from the reply. mLinePrizeAni above keeps five entries per line, so the
		/// data for line n starts at index n*5.
		/// </summary>
		private byte[] mAnimation       = new byte[15];
		private byte[] mLineAniMoney    = new byte[25];//赔率值
		private byte[] mLineAniPoint    = new byte[25];//图标动画ID

		/// <summary>
		/// Counts sends of the current spin request, retries included. DelaySendAskToServer
		/// reconnects once the count passes 3, and a successful SetRunData zeroes it.
		/// </summary>
		private int mSendAskToSerFlag=0;
		private int mRoomLimit = 0;
		private int mRollWinMoneyTime = 1;//转完后赢钱的时间
		private int mRollMoneyTime = 2;//转的时间
		private float mRollTimeUint = 0.1f;//0.1秒
		private int mWinMoneyLoopCount = 0;//Timer循环次数
		private int mWinMoneyLoopUint = 0;//Timer Int++
		/// <summary>
		/// DateTime ticks stamped when win counting ends. AddMoneyToSelf waits until 2,000,000
		/// ticks have passed from this stamp before moving the win into the balance. A value of 0
		/// skips the wait.
		/// </summary>
		private long mWinStayTick = 0;//back分数停留tick
		/// <summary>
		/// Set when the player pressed start while a win was still pending. This makes
		/// RollNumber_Dec start a spin after collecting, even when auto mode is off.
		/// </summary>
		private bool mClickStartRun=false;
		private byte mPrizeLineCount=0;//中奖多少条线
		private byte mLiveTongQian=0;
		private byte mFreeGame=0;//免费游戏中，1免费开始游戏，2免费结束,3非免费开始游戏，4非免费游戏结束
		private byte mFreeGameCount=0;//还能免费进行多少次
		private byte mFreeGameLineIndex=0;
		private byte mPoolIndex=0;

		/// <summary>
		/// Index into the prize-line arrays of the line being replayed; 255 means none. The field
		/// is a byte, so the 0&lt;= half of the range tests on it always holds and only the &lt;25
		/// half decides.
		/// </summary>
		private byte mCurPlayLineIndex=0;
		/// <summary>
		/// Number of full passes over the winning lines. ShowSinglePrizeInfoOver lets auto play
		/// continue after the first pass.
		/// </summary>
		private byte mLoopPlayLineCount=0;
		private byte mStartState = 0;//0手动开始,3手动结束 1自动开始 2自动结束，其他值，不在游戏状态中
		private byte mCurTipIndex=0;
		private int mRollMusicId = -1;//音乐ID
		private int mPoolMusicId=-1;
		private bool bClickSpace=false;
		private int mWinPoint=0;


		/// <summary>
		/// CanOperate and CanRun block input in ROLL and SHOWACCTOUN. SHOWACCTOUN covers two waits:
		/// the wait for a spin reply and the win counting after the reels stop.
		/// </summary>
		private enum GameState
		{
			PLAY_STATE_SELECTLINE = 0, 
			PLAY_STATE_ROLL = 1, 
			PLAY_STATE_SHOWACCTOUN = 2, 
			PLAY_STATE_SHOW_PRIZELINE=3,
		}

		private GameState mGameState = GameState.PLAY_STATE_SELECTLINE;
		
		// 全局静态实例
		private static GameUIManager_12101100 myInstance;

		[HideInInspector]
		public System.Collections.Generic.List<byte> mColorHistory=new System.Collections.Generic.List<byte>();

		/// <summary>
		/// Resume data stored by SetGameInfo_1. The next SetGameInfo reads it and then zeroes it,
		/// so SetGameInfo_1 must arrive first to have any effect.
		/// </summary>
		private GameInfo_1 mGameInfo1=new GameInfo_1();

		//game specific functions

		public void UpdateSelfMoney(int Money)
		{
			// Free-spin states 2 to 4 leave the balance label alone, so the counted-up win display
			// is not overwritten. Reaching the room limit re-enables Go here; falling below it is
			// handled by the overload without arguments.
			if(mFreeGame<=1)
			{
				UILb_MyMoney.text=Money.ToString();
			}
			if( mRoomLimit <= Money )
			{
				StartUpGoBtn(true);
			}
		}

		//goal:universal functions

		public void UpdateSelfMoney()
		{
			UpdateSelfMoney(mMoney);
			// Go is disabled only outside free-spin states 2 and 3. A player whose balance has
			// dropped below the room limit can therefore still finish the free spins.
			if(mFreeGame<=1||mFreeGame==4)
			{
				if (mMoney < mRoomLimit) 
					StartUpGoBtn(false);
			}
		}

		/// <summary>
		/// Writes digits least significant first into a 20-char buffer, adds commas and the sign,
		/// then reverses the buffer. Trace for 1234567: the buffer becomes "765,432,1", which
		/// reverses to "1,234,567". A minus sign, ten digits and three commas need only 14 chars.
		/// </summary>
		public string FormatNumber(int Number)
		{
			// Handled separately because the digit loop would not run for 0 and would return an
			// empty string.
			if (Number == 0)
				return new string ('0', 1);

			char[] format_number = new char[20];
			int i = 0;
			int j = 3;
			bool ignore=false;


			if(Number < 0)
			{
				ignore=true;
				Number=Math.Abs(Number);
			}

			while (Number > 0)
			{
				format_number[i++] = (char)(Number % 10 + '0');
				j--;
				// Number still holds the current digit here, so Number>=10 means more digits
				// follow. This avoids a leading comma: 123 yields "123", not ",123".
				if (j == 0 && Number >= 10)
				{
					format_number[i++] = ',';
					j = 3;
				}
				Number = Number / 10;
			}

			if(ignore==true)
			{
				format_number[i++] = '-';
			}
			
			// Swaps from both ends of the buffer. The sign was written last, so after the swap it
			// comes first.
			for (int k = 0; k < i / 2; k++)
			{
				char Tmp = format_number[k];
				format_number[k] = format_number[i - 1 - k];
				format_number[i - 1 - k] = Tmp;
			}

			return new string (format_number, 0, i);
		}
		#region 初始化
		/// <summary>
		/// Caps the window at 1440x900 on large screens. Otherwise it sizes the window from the
		/// screen height at a 1.6 ratio. For a 1366x768 screen: offset (int)(768*0.037037037)=28,
		/// height 768-28-60=680, width 1088. That fits, so the window is 1088x680, not fullscreen.
		/// </summary>
		private void  SetResolution()
		{
			int width, height;
			if (Screen.currentResolution.width > 1440 && Screen.currentResolution.height > 900) 
			{
				width = 1440;
				height = 900;
			} 
			else 
			{
				int video_w, video_h;
				height = Screen.currentResolution.height;
				int offset = (int)(Screen.currentResolution.height * 0.037037037f);
				height = height - offset - 60;
				width = (int)(1.6 * height);
				// If the 1.6 width overflows the screen, width is taken from the screen instead.
				// Example: a 1024-wide screen gives width 964 and height 602.
				if (width > Screen.currentResolution.width) 
				{
					width = Screen.currentResolution.width - 60;
					height = (int)((0.625) * width);
				}
				video_w = width;
				video_h = height;
				width = video_w;
				height = video_h;
			}
			
			Screen.SetResolution (width, height, false);
		}
		
		// Use this for initialization
		private void Start()
		{

			// Button handlers are wired first. InitInterface then resets the state flags before
			// the reels are set up on GO_AniGroup.
			InitEvent();
			InitInterface ();

			Debug.Log ("GameUIManager  Start  1");
			mRollLogic.Start(GO_AniGroup);

			mGameState = GameState.PLAY_STATE_SELECTLINE;
			UIBtn_MaxLineNote.gameObject.SetActive(true);
			UIBtn_MaxLineNoteCheck.gameObject.SetActive(false);
			// Sets the label to 25 before ShowSelectLine runs, because ShowSelectLine reads the
			// current count from the label. ShowSelectLine(25) then finds Lian_25 inactive and
			// turns on every line overlay.
			int LineCount=25;
			UILb_LineCount.text=LineCount.ToString();
			ShowSelectLine(LineCount);
			ShowLine(LineCount);
		}

		/// <summary>
		/// bBase chooses between the base-game clip and the free-game clip. Loading is
		/// asynchronous, so the clip changes only when the callback runs.
		/// </summary>
		public void PlayBackgroundMusic(bool bBase=true)
		{
			AudioClip myAudioClip = null;
			
			if(bBase)
			{
				LoadingUI("/Music/GameBg.u3d",true,
				          delegate(object obj)
				          {
				myAudioClip = obj as AudioClip;
				PlayBackgroundClip(myAudioClip);
				}
				);
			}
			else
			{
				LoadingUI("/Music/fg.u3d",true,
				          delegate(object obj)
				          {
				myAudioClip = obj as AudioClip;
				PlayBackgroundClip(myAudioClip);
				}
				);
			}
		}

		private void PlayBackgroundClip(AudioClip myAudioClip)
		{
			// Volume comes from GameSet.BGMusicVolume each time a clip starts. A settings change
			// affects only the next clip played.
			Audio_GameBG.clip = myAudioClip;
			Audio_GameBG.volume = GameSet.BGMusicVolume;
			Audio_GameBG.loop=true;
			Audio_GameBG.Play ();
		}

		private void SetToggleEvent()
		{

		}
		
		/// <summary>
		/// Enabling or disabling the UIPopupList component is how chip selection is locked during
		/// spins and free games. A null button, or a button without a list, is ignored.
		/// </summary>
		private void SetPopupListEvent(UIButton Btn,bool bEnable=true)
		{
			if(Btn==null)
			{
				return;
			}
			UIPopupList pList = Btn.gameObject.GetComponent<UIPopupList> ();
			if(pList!=null)
			{
				pList.enabled = bEnable;
			}
		}
		
		private bool IsActiveForPopupList(UIButton Btn)
		{
			if(Btn==null)
			{
				return false;
			}
			UIPopupList pList = Btn.gameObject.GetComponent<UIPopupList> ();
			if(pList!=null)
			{
				return pList.enabled;
			}
			return false;
		}
		
		/// <summary>
		/// EventDelegate.Set replaces a button's handler list. The guess-card button therefore ends
		/// up on OnBtnCommon from the last line. Go and Stop share OnBtnGo, which tells them apart
		/// through UIButton.current.
		/// </summary>
		private void InitEvent()
		{
		
			EventDelegate.Set (UIBtn_Go.onClick, OnBtnGo);
			EventDelegate.Set (UIBtn_Stop.onClick, OnBtnGo);
			EventDelegate.Set (UIBtn_Exit.onClick, OnBtnGameExit);
			
			EventDelegate.Set (UIBtn_SelectLine_Add.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_SelectLine_Inc.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_SelectNote_Add.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_SelectNote_Inc.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_MaxLineNote.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_MaxLineNoteCheck.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_GuessCardColor.onClick, OnGuessCardColor);
			EventDelegate.Set (UIBtn_StopAuto.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_MoneyUint.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_StartBank.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_GameSet.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_StartHelp.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_AutoList.onClick, OnBtnCommon);
			EventDelegate.Set (UIBtn_FastAuto.onClick, OnBtnCommon);
			
			UIPopupList pList = UIBtn_MoneyUint.gameObject.GetComponent<UIPopupList> ();
			EventDelegate.Set (pList.onChange, OnPopupList);
			
			pList = UIBtn_AutoList.gameObject.GetComponent<UIPopupList> ();
			EventDelegate.Set (pList.onChange, OnPopupList);
			
			// Line buttons are found by the names Line_1 to Line_25. OnBtnLine later reads the
			// number back from the name.
			for(int i=1;i<=25;i++)
			{
				UIButton Btn= LineGroup.transform.FindChild("Line_"+i).gameObject.GetComponent<UIButton>();
				EventDelegate.Set (Btn.onClick, OnBtnLine);
			}
			EventDelegate.Set (UIBtn_GuessCardColor.onClick, OnBtnCommon);
		}
		
		/// <summary>
		/// Clears every per-spin counter and flag and turns auto play off. SetGameInfo calls it as
		/// well, so a new or resumed session always starts from these values.
		/// </summary>
		private void InitInterface()
		{
			UIBtn_GuessCardColor.isEnabled = false;
			UILb_LineCount.text = "0";
			mFreeGame = 0;
			mLiveTongQian=0;
			mWinMoney = 0;
			mStartState = 0;
			mCurTipIndex=0;
			UILb_Tip.text=string.Empty;
			mPrizeLineCount = 0;
			SwitchStartOrStopAuto (false);
			mRollMusicId=-1;
			m_MusicPlay=gameObject.GetComponent<UIPlayMusic>();
			mSendAskToSerFlag=0;
			mWinMoney=0;
			mFreeMoney=0;
			mClickStartRun=false;
			mFreeGameCount=0;
			bClickSpace=false;
			mWinPoint=0;
			mGameState = GameState.PLAY_STATE_SELECTLINE;
		}
		
		/// <summary>
		/// Space or Return acts like the Go and Stop buttons. Keys are ignored while the card-guess
		/// panel is visible, so a key press cannot start a spin behind it.
		/// </summary>
		private void KeyEvent () 
		{
			if(UI_ColorCard!= null && UI_ColorCard.gameObject.activeSelf)
			{
				return;
			}
			
			if (Event.current != null && Event.current.type == EventType.KeyUp) 
			{
				if (Event.current.keyCode == KeyCode.Space || Event.current.keyCode == KeyCode.Return) 
				{
					Debug.Log ("KeyEvent: ");
					if(mGameState==GameState.PLAY_STATE_ROLL)//按下停止键
					{
						mRollLogic.StopRun();
						SwitchStartOrStop(false);
						// bClickSpace limits the stop sound to once per spin. It is reset whenever
						// a new start is accepted.
						if(!bClickSpace)
						{
							m_MusicPlay.PlayGameSound(MusicKind.MUSIC_STOP);//停止转动
							bClickSpace=true;
						}
					}
					else
					{
						if(CanRun(true))//按下开始键
						{
							bClickSpace=false;
							// A win still on the win label is collected first. mClickStartRun
							// makes the collection end in a spin request, and mWinStayTick=0 skips
							// the hold delay.
							if(0<mWinMoney)
							{
								mClickStartRun=true;
								mWinStayTick=0;
								AddMoneyToSelf();
							}
							else
								SendAskToServer();
							m_MusicPlay.PlayGameSound(MusicKind.MUSIC_START);
						}
					}
				}
			}
		}
		
		// Update is called once per frame
		private void Update()
		{
			// The reels are driven only in the ROLL state and not during the jackpot animation.
			// When mRollLogic stops, the Stop button swaps back to Go and RollOver runs once,
			// because RollOver moves the state out of ROLL.
			if (mGameState == GameState.PLAY_STATE_ROLL && !mPlayPoolAni ) 
			{
				if (mRollLogic.IsRunning ()) 
				{
					mRollLogic.Update ();
				} 
				else 
				{
					SwitchStartOrStop (false);
					RollOver ();
				}
			}

			if(!mPlayPoolAni)
			{
				KeyEvent();//空格键盘按下
			}
			
			//退出游戏
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
                // Escape asks for confirmation. Quitting happens only in the confirm callback
                // through CheckQuitGame.
                ShowBoxMsg( "你正在游戏中，确定要退出来吗？", new NGUIButtonEvent.ButtonEvent(() =>
				           {
					CheckQuitGame();
				})
                , -1);
			}
		}

        /// <summary>
        /// Both overloads pass 180 as the main message id and the enum value as the assist id to
        /// GameManager_12101100.SendGameData.
        /// </summary>
        public void SendMessageToServer<T>(T t, ASS_MSG_TYPE assitID) where T : struct
        {
            m_GameManager.SendGameData<T>(t, 180, (int)assitID);
        }

        public void SendMessageToServer(ASS_MSG_TYPE assitID)
        {
            m_GameManager.SendGameData(180, (int)assitID);
        }
		
		#endregion
		private GameManager_12101100 m_GameManager
		{
			get { return GameManager_12101100.Instance; }
		}

		#region private
		//game specific functions
		public bool IsFreeGame()
		{
			if(1<mFreeGame && mFreeGame <=4)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Chip multiplier from the chip popup list. Text that is not an integer counts as 0, which
		/// makes every stake 0.
		/// </summary>
		private int  GetBaseChouma()
		{
			UIPopupList PList=UIBtn_MoneyUint.GetComponent<UIPopupList>();
			int A=0;
			if(int.TryParse(PList.value,out A) == false)
			{
				A=0;
			}
			
			return A;
		}

		private int  GetBasePoint()
		{
			int A=0;
			int.TryParse(UILb_NoteMoney.text,out A);
			return A;
		}

		private int GetLineCount()
		{
			int A=0;
			int.TryParse(UILb_LineCount.text,out A);
			return A;
		}

		/// <summary>
		/// Points per line times selected lines. Example: 10 points on 25 lines gives 250.
		/// </summary>
		private int GetNoteMoney()
		{
			return GetBasePoint()*GetLineCount();
		}

		/// <summary>
		/// Like CheckMoney, but the winnings still shown on the win label are counted as spendable.
		/// </summary>
		private bool CheckMoneyEx()
		{		
			//winning money
			int winning_money=0;
			if(int.TryParse(UILb_WinMoney.text,out winning_money) == false)
			{
				winning_money=0;
			}
			return (GetNoteMoney()*GetBaseChouma() <=  (mMoney+winning_money));
		}

		/// <summary>
		/// The stake is note points times lines times chip multiplier. Example: 10 x 25 x 2 = 500
		/// must not exceed mMoney, and mMoney must also meet the room limit.
		/// </summary>
		private bool CheckMoney()
		{		
			return ((GetNoteMoney()*GetBaseChouma() <=  mMoney) && (mMoney>=mRoomLimit));
		}

		private bool CanOperate()
		{
			//转动过程中不允许操作
			if (mGameState == GameState.PLAY_STATE_ROLL || mGameState == GameState.PLAY_STATE_SHOWACCTOUN)
			{
				return false;
			}
			return true;
		}

		private void OnBtnGo()
		{
			
			// The pool animation blocks stopping the reels, but the stop sound plays anyway.
			if (UIButton.current == UIBtn_Stop)//按下停止键
			{
				if(!mPlayPoolAni)
				{
					if(mRollLogic.IsRunning())
					{
						mRollLogic.StopRun();
					}
					SwitchStartOrStop (false);
				}
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_STOP);
			}
			else if(UIButton.current == UIBtn_Go)//Run
			{
				bClickSpace=false;
				if(CanRun(true))
				{		
					Debug.Log("CanRun");


					if(0<mWinMoney )
					{
						mClickStartRun=true;
						mWinStayTick=0;
						AddMoneyToSelf();
					}
					else
					{
						SendAskToServer();
					}
				}
				else
				{
					Debug.Log("no CanRun");
				}
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_START);
			}
		}

		/// <summary>
		/// Adds to CanOperate a block on bet changes during free-spin states 1 to 3, since those
		/// spins reuse the bet the server already holds.
		/// </summary>
		private bool CanClick_1()
		{
			//转动过程中不允许操作
			if (mGameState == GameState.PLAY_STATE_ROLL || mGameState == GameState.PLAY_STATE_SHOWACCTOUN)
			{
				return false;
			}
			
			//免费游戏中，不允许操作
			if(1<=mFreeGame && mFreeGame<4)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Bet and line changes pass CanClick_1 first. Help, bank, settings and stop-auto are
		/// handled after that block, so they work regardless of the free-spin state.
		/// </summary>
		private void OnBtnCommon()
		{
			
			if(CanClick_1())
			{
				bool BChange=false;
				if(UIButton.current==UIBtn_SelectLine_Add)
				{
					// NextIndex with size 26 wraps 25 to 0, which is replaced by 1, so the count
					// cycles 1..25. ShowSelectLine must run before ShowLine because it compares
					// against the old label value that ShowLine overwrites.
					int SelectLineCount = int.Parse(UILb_LineCount.text);
					SelectLineCount = NextIndex(SelectLineCount,25+1);
					if(SelectLineCount ==0)
						SelectLineCount = 1;
					ShowSelectLine(SelectLineCount);
					ShowLine(SelectLineCount);
					
					BChange=true;
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_INC);
				}
				else if(UIButton.current==UIBtn_SelectLine_Inc)
				{
					int SelectLineCount = int.Parse(UILb_LineCount.text);
					// PreIndex with size 25 maps 1 to 0, which is replaced by 25; every other
					// count just drops by one.
					SelectLineCount = PreIndex(SelectLineCount,25);
					if(SelectLineCount ==0)
						SelectLineCount = 25;
					ShowSelectLine(SelectLineCount);
					ShowLine(SelectLineCount);
					
					BChange=true;
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_DEC);
				}
				else if(UIButton.current==UIBtn_SelectNote_Add)
				{
					int CurPoint=GetBasePoint();

					// Same wrap on the range 1..10: 10 plus one becomes 0, which is replaced by 1.
					CurPoint=NextIndex(CurPoint,10+1);
					if(0 == CurPoint)
						CurPoint=1;

					UILb_NoteMoney.text=CurPoint.ToString();
					UpdateAllNoteMoney();
					BChange=true;
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_INC);
				}
				else if(UIButton.current == UIBtn_SelectNote_Inc)
				{
					int CurPoint=GetBasePoint();
					CurPoint=PreIndex(CurPoint,10+1);
					if(0 == CurPoint)
						CurPoint=10;
					UILb_NoteMoney.text=CurPoint.ToString();
					UpdateAllNoteMoney();
					BChange=true;
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_DEC);
				}
				else if(UIButton.current==UIBtn_MaxLineNote ||UIButton.current==UIBtn_MaxLineNoteCheck)
				{
					// Jumps straight to the maximum bet of 10 points on 25 lines. Both the plain
					// and the checked max button share this path.
					int BasePoint=10;
					UILb_NoteMoney.text= BasePoint.ToString();
					ShowSelectLine(25);
					ShowLine(25);
					BChange=true;
					UpdateAllNoteMoney();
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_START);
				}
				else if(UIButton.current==UIBtn_GuessCardColor)
				{
					// The guess panel opens only if something can be gambled: a free-spin total
					// after free spins end (state 4), or a pending win. CancelInvoke stops the
					// running prize replay and tip timers first.
					if((mFreeGame==4 && 0<mFreeMoney) || 0<mWinMoney)
					{
						CancelInvoke();
						ShowColorCard(true);
						SwitchStartOrStopAuto(false);
					}
					
					PlayMusic(MusicKind.MUSIC_CARDCOLOR_CLICK);
				}
				
				// Any bet change ends a running prize-line replay and marks no line as playing. If
				// auto mode is on and money allows, the next spin is requested at once.
				if(BChange)
				{
					if(0<=mCurPlayLineIndex && mCurPlayLineIndex<25)
					{
						PlayLineAnimationAni(mCurPlayLineIndex,0);
						ShowPrizeLine(mPrizeLines[mCurPlayLineIndex],false);
						mRollLogic.StopAnimations();
						mCurPlayLineIndex=255;
						
						if(CanRun() && IsAutoRun())
						{
							SendAskToServer();
						}
					}
				}
			}
			//帮助
			if(UIButton.current==UIBtn_StartHelp)
			{
				ShowHelp();
			}//银行
			else if(UIButton.current==UIBtn_StartBank)
			{
				// The bank toggles only outside spinning and counting, so the balance cannot
				// change in the middle of a spin.
				if(CanOperate())
				{
					if(UI_Bank==null)
					{
						ShowBank(true);
					}
					else
					{
						ShowBank(!UI_Bank.gameObject.activeSelf);
					}
				}
			}//设置
			else if(UIButton.current==UIBtn_GameSet)
			{
				if(GO_GameSet==null)
				{
					ShowGameSet(true);
				}
				else
				{
					ShowGameSet(!GO_GameSet.activeSelf);
				}
			}
			else if(UIButton.current==UIBtn_MoneyUint)
			{
				if(IsActiveForPopupList(UIBtn_MoneyUint))
				{
					m_MusicPlay.PlayGameSound(MusicKind.MUSIC_POPUP);
				}
			}
			else if(UIButton.current==UIBtn_AutoList)
			{
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_POPUP);
			}
			else if(UIButton.current==UIBtn_FastAuto)
			{
			}
			//停止自动运行
			if(UIButton.current==UIBtn_StopAuto)
			{
				// Turns auto mode off on the client and tells the server to stop auto play.
				SwitchStartOrStopAuto (false);
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_CANCEL);
				SendMessageToServer(ASS_MSG_TYPE.ASS_STOPAUTO);
			}
		}
		//显示银行
		private void ShowBank(bool bShow=true)
		{
			// The prefab is loaded and parented under PanelSecond the first time. Later calls only
			// toggle it; bank info is refreshed whenever it is shown.
			if(UI_Bank==null)
			{
				LoadingObject("/Prefab/NGUI/Game_Bank.u3d",true,
				              delegate(UnityEngine.Object asset)
				              {
					GameObject CurrentBoxObj = Object.Instantiate (asset) as GameObject;
					UI_Bank=CurrentBoxObj.GetComponent<UIGameBank>();
					UI_Bank.transform.parent=PanelSecond.transform;
					UI_Bank.transform.localPosition=Vector3.zero;
					UI_Bank.transform.localScale=Vector3.one;
					UI_Bank.gameObject.SetActive(bShow);
					if(bShow)
					{
						UI_Bank.ShowBankMoneyInfo();
					}
				},
				"Game_Bank"
				);
			}
			else
			{
				UI_Bank.gameObject.SetActive(bShow);
				if(bShow)
				{
					UI_Bank.ShowBankMoneyInfo();
				}
			}
		}
		//显示
		private void ShowGameSet(bool bShow=true)
		{
			// Creates the settings panel through CreateGameSet on first use; later calls only
			// toggle it.
			if(GO_GameSet!=null)
			{
				GO_GameSet.SetActive(bShow);
				return;
			}
			StartCoroutine(CreateGameSet());
		}
		
		/// <summary>
		/// Downloads the Game_Set bundle with WWW, instantiates its main asset under PanelSecond,
		/// then unloads the bundle with false so the created panel stays.
		/// </summary>
		private IEnumerator CreateGameSet()
		{
			WWW assets =null;

			assets = new WWW (CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true,"/Prefab/NGUI/Game_Set.u3d"));

			yield return assets;
			GameObject CurrentBoxObj = Object.Instantiate (assets.assetBundle.mainAsset) as GameObject;
			CurrentBoxObj.transform.parent=PanelSecond.transform;
			CurrentBoxObj.transform.localPosition=Vector3.zero;
			CurrentBoxObj.transform.localScale=Vector3.one;
			GO_GameSet=CurrentBoxObj;
			assets.assetBundle.Unload (false);
		}
		
		/// <summary>
		/// Shows a message with an empty confirm action. A positive Delat hides the box after that
		/// many seconds through HideBoxMsg; -1 keeps it open.
		/// </summary>
		public void ShowBoxMsg(string msg, float Delat = -1, bool bHaveBlackCollider = true)
		{
			if(UI_ShowBox==null)
			{
				LoadingObject("/Prefab/NGUI/ShowMsgBox.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GameObject CurrentBoxObj = Object.Instantiate (obj) as GameObject;
					UI_ShowBox=CurrentBoxObj.GetComponent<UIShowBox>();
					UI_ShowBox.transform.parent=PanelSecond.transform;
					UI_ShowBox.transform.localPosition=Vector3.zero;
					UI_ShowBox.transform.localScale=Vector3.one;
					UI_ShowBox.ShowBoxMsg(msg, new NGUIButtonEvent.ButtonEvent(() =>
				                      {
					}), false, false, false);
					UI_ShowBox.gameObject.SetActive(true);
					
					if (Delat > 0)
					{
						Invoke ("HideBoxMsg", Delat);
					}
				},
				"ShowMsgBox"
				);
			}
			else
			{
				UI_ShowBox.ShowBoxMsg(msg, new NGUIButtonEvent.ButtonEvent(() =>
				                      {
				}), false, false, false);
				UI_ShowBox.gameObject.SetActive(true);
				
				if (Delat > 0)
				{
					Invoke ("HideBoxMsg", Delat);
				}
			}
		}

		/// <summary>
		/// Same as the overload above but runs confirmEvent on confirmation. Escape, exit and the
		/// guess-result total use it to act on the player's answer.
		/// </summary>
		public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, float Delat = -1)
		{
			if(UI_ShowBox==null)
			{
				LoadingObject("/Prefab/NGUI/ShowMsgBox.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GameObject CurrentBoxObj = Object.Instantiate (obj) as GameObject;
					UI_ShowBox=CurrentBoxObj.GetComponent<UIShowBox>();
					UI_ShowBox.transform.parent=PanelSecond.transform;
					UI_ShowBox.transform.localPosition=Vector3.zero;
					UI_ShowBox.transform.localScale=Vector3.one;
					UI_ShowBox.ShowBoxMsg(msg, confirmEvent, false, false, false);
					UI_ShowBox.gameObject.SetActive(true);
					
					if (Delat > 0)
					{
						Invoke ("HideBoxMsg", Delat);
					}
				},
				"ShowMsgBox"
				);
			}
			else
			{
				UI_ShowBox.ShowBoxMsg(msg, confirmEvent, false, false, false);
				UI_ShowBox.gameObject.SetActive(true);
				
				if (Delat > 0)
				{
					Invoke ("HideBoxMsg", Delat);
				}
			}
		}

		/// <summary>
		/// Also hides the short note tip. SendAskToServer calls this after its CancelInvoke,
		/// because that call would otherwise drop a pending auto-hide.
		/// </summary>
		private void HideBoxMsg()
		{
			if(UI_ShowBox!=null)
			{
				UI_ShowBox.gameObject.SetActive(false);
				GO_Note_Tip.SetActive(false);
			}
		}
		//显示帮助
		public void ShowHelp(bool bShow=true)
		{
			// Whenever the help panel is shown, the prize points of the last spin are passed to it
			// so it can mark them.
			if(UI_Help==null)
			{
				LoadingObject("/Prefab/NGUI/Game_Help.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GameObject CacheObj = Object.Instantiate (obj) as GameObject;
					CacheObj.transform.parent=PanelSecond.transform;
					CacheObj.transform.localPosition=Vector3.zero;
					CacheObj.transform.localScale=Vector3.one;
					UI_Help =CacheObj.GetComponent<UIGameHelp>();
					UI_Help.ShowHelp(bShow);
					if(bShow)
					{
						UI_Help.ShowPrizePoint(mLineAniPoint,mPrizeLineCount);
					}
				},
				"Game_Help"
				);
			}
			else
			{
				UI_Help.ShowHelp(bShow);
				if(bShow)
				{
					UI_Help.ShowPrizePoint(mLineAniPoint,mPrizeLineCount);
				}
			}
		}
		//显示猜大小界面
		public void ShowColorCard(bool bShow=true)
		{
			// The amount offered is the free-spin total when mFreeGame is 4, otherwise the pending
			// win. Opening the panel disables and stops flashing the guess button.
			if(UI_ColorCard==null)
			{
				LoadingObject("/Prefab/NGUI/Game_DaXiao.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GameObject CacheObj = Object.Instantiate (obj) as GameObject;
					
					CacheObj.transform.parent=PanelSecond.transform;
					CacheObj.transform.localPosition=Vector3.zero;
					CacheObj.transform.localScale=Vector3.one;
					UI_ColorCard=CacheObj.GetComponent<UIColorCard>();
					UpdateGuessCardColor(false);
					if(mFreeGame==4)
					{

						UI_ColorCard.ShowColorCard(mFreeMoney,bShow);
					}
					else
					{
						UI_ColorCard.ShowColorCard(mWinMoney,bShow);
					}
					if(bShow)
					{
						HideBoxMsg();
					}
				},
				"Game_DaXiao"
				);
			}
			else
			{
				UpdateGuessCardColor(false);
				if(mFreeGame==4)
				{
					
					UI_ColorCard.ShowColorCard(mFreeMoney,bShow);
				}
				else
				{
					UI_ColorCard.ShowColorCard(mWinMoney,bShow);
				}
				if(bShow)
				{
					HideBoxMsg();
				}
			}
		}

		/// <summary>
		/// Restarting the timer means repeated tips each stay visible for a full Delay.
		/// </summary>
		public void ShowNoteTip(string msg, float Delay =2)
		{
			CancelInvoke("NoteTipInvoke");
			UILabel Label_Note=GO_Note_Tip.transform.FindChild("Label_Note").gameObject.GetComponent<UILabel>();

			Label_Note.text=msg;
			GO_Note_Tip.SetActive(true);
			Invoke("NoteTipInvoke",Delay);
		}

		/// <summary>
		/// Alternates the first message with a random other one every 3 seconds. Random.Range(1,6)
		/// excludes 6, so the index stays between 1 and 5. During free-spin states 1 to 3 the first
		/// message is replaced with a free-game prompt.
		/// </summary>
		private void ShowOdleTip()
		{
			string[] TipMsg=new string[]{"请点击开始！","五个金龙赢取1000倍！","金龙是百搭，可以代替除铜钱和金凤凰以外的任何图标","3个金凤凰出现时赢取10个免费游戏","免费游戏可以重复赢取","3个“累积彩金”发发发！"};
			if(mCurTipIndex==0)
			{
				mCurTipIndex=(byte)UnityEngine.Random.Range(1,TipMsg.Length);
			}
			else
			{
				mCurTipIndex=0;
			}
			
			if(mCurTipIndex==0 && mFreeGame>0 && mFreeGame<4)
			{
				UILb_Tip.text="免费游戏中，请点击开始！";
			}
			else
			{
				UILb_Tip.text=TipMsg[mCurTipIndex];
			}
			
			Invoke("ShowOdleTip",3);
		}

		/// <summary>
		/// Alternates like ShowOdleTip during a spin, rescheduling itself every 3 seconds until a
		/// CancelInvoke stops it.
		/// </summary>
		private void ShowRollTip()
		{
			string[] TipMsg=new string[]{"祝你好运！","五个金龙赢取1000倍！","金龙是百搭，可以代替除铜钱和金凤凰以外的任何图标","3个金凤凰出现时赢取10个免费游戏","免费游戏可以重复赢取","3个“累积彩金”发发发！"};
			if(mCurTipIndex==0)
			{
				mCurTipIndex=(byte)UnityEngine.Random.Range(1,TipMsg.Length);
			}
			else
			{
				mCurTipIndex=0;
			}
			UILb_Tip.text=TipMsg[mCurTipIndex];
			Invoke("ShowRollTip",3);
		}

		private void NoteTipInvoke()
		{
			GO_Note_Tip.SetActive(false);
		}

		public void ShowBankMoneyInfo(bool bSucess=true)
		{
			Debug.Log("ShowBankMoneyInfo  " + bSucess);
		}

		//处理下拉菜单
		private void OnPopupList()
		{

			// A chip change updates the chip label and the total stake, but only when bets may
			// change.
			UIPopupList CurPList = UIPopupList.current;

			if(UIPopupList.current == UIBtn_MoneyUint.gameObject.GetComponent<UIPopupList>())
			{
				if(CanClick_1())
				{
					Debug.Log("PList.value: " + CurPList.value);
					UIBtn_MoneyUint.gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text=CurPList.value;
					UpdateAllNoteMoney();
				}
			}
			else if(UIPopupList.current == UIBtn_AutoList.gameObject.GetComponent<UIPopupList>( ))
			{
					// The auto list acts only while a popup list is open. Values assigned from
					// code while it is closed, as in SetGameInfo, do not start a spin from here.
					if(UIPopupList.isOpen)
					{
						string Str=CurPList.value;
						mAutoMode=AutoMode.AUTO_MODE_NORMAL;
						//1自动，2快速自动，3挂机自动
						if(Str=="自动")
						{
							mAutoMode=AutoMode.AUTO_MODE_AUTO;
						}
						else if(Str=="快速自动")
						{
							mAutoMode=AutoMode.AUTO_MODE_FASTAUTO;
							mRollLogic.SetAutoStop(true, false);
						}
						else if(Str=="挂机自动")//挂机自动
						{
							mAutoMode=AutoMode.AUTO_MODE_HANDUP_AUTO;
							mRollLogic.SetAutoStop(true, false);
						}
						
						// Choosing an auto mode shows the stop-auto button. If play is allowed, it
						// then either collects a pending win, which leads into a spin, or requests
						// a spin directly.
						if(AutoMode.AUTO_MODE_NORMAL != mAutoMode)
						{
							SwitchStartOrStopAuto(true);
							if(CanOperate() &&  CheckMoney() && IsAutoRun())
							{
								if(0<mWinMoney)
								{
									mClickStartRun=true;
									mWinStayTick=0;
									AddMoneyToSelf();
								}
								else
								{
									IsAutoRun();
									SendAskToServer();
								}
							}
						}
					}
			}
			if(UIPopupList.isOpen)
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_SELECT);
		}
		
		private void OnGuessCardColor()
		{

		}

		private void OnSwitchMoneyUint()
		{
		}

		private void OnAutoRun()
		{
		}

		
		private void OnBtnLine()
		{		
			if(!CanClick_1())
			{
				return;
			}
			string mName=UIButton.current.name;
			// Takes the text after the last underscore, so "Line_7" gives 7. A name that does not
			// parse gives 0 selected lines.
			mName=mName.Substring (mName.LastIndexOf ('_') + 1);
			int mLineCount = 0;
			
			if(int.TryParse(mName,out mLineCount) == false)
			{
				mLineCount = 0;
			}

			ShowSelectLine(mLineCount);
			ShowLine(mLineCount);
			
			if(0<=mCurPlayLineIndex && mCurPlayLineIndex<25)
			{
				mRollLogic.StopAnimations();
				mCurPlayLineIndex=255;
			}
		}
		
		private void OnBtnGameExit ()
		{
					ShowBoxMsg("你正在游戏中，确定要退出来吗？", 
					new NGUIButtonEvent.ButtonEvent(() => {
						CheckQuitGame();
					}), 
					-1);
		}
		
		/// <summary>
		/// Tells the server the player is leaving before the game manager quits.
		/// </summary>
		public void CheckQuitGame()
		{
            SendMessageToServer(ASS_MSG_TYPE.ASS_PLAYER_LEFT);
            m_GameManager.GameBase_QuitGame();
		}

		private void OnBtnGameSet ()
		{
		}
		//universal

		private  int NextIndex(int CurIndex,int nSize)
		{
			// Wraps CurIndex+1 into 0..nSize-1; a size of 0 returns 0. PreIndex adds nSize before
			// the modulo so that 0 goes to nSize-1 and not to -1.
			if(0 != nSize)
				return (CurIndex+1) % nSize;

			Debug.Log("NextIndex  Index=" +CurIndex);
			return 0;
		}

		private  int PreIndex(int CurIndex,int nSize)
		{
			if(0 != nSize)
				return (CurIndex - 1+ nSize) % nSize;

			Debug.Log("NextIndex  Index=" +CurIndex);
			return 0;
		}
		
		/// <summary>
		/// Ignores data of the wrong size. Only the four resume fields are kept until SetGameInfo
		/// uses them.
		/// </summary>
		public void SetGameInfo_1(byte[] Data)
		{
			if(Data.Length!=DataParse.GetStructLength<GameInfo_1>())
				return;
			GameInfo_1 info=DataParse.BytesToStruct<GameInfo_1>(Data);
			mGameInfo1.mReset=info.mReset;
			mGameInfo1.mFreeGameCount=info.mFreeGameCount;
			mGameInfo1.mWinMoney=info.mWinMoney;
			mGameInfo1.mAutoKind=info.mAutoKind;
		}

		/// <summary>
		/// Applies the full game setup after a size check: room limit, bet points, balance, pool
		/// amounts, counting times, odds table, starting reels and chip list. It then restores any
		/// interrupted free-spin or auto session from mGameInfo1.
		/// </summary>
		public void SetGameInfo(byte[] Data)
		{
			if(Data.Length!=DataParse.GetStructLength<GameInfo>())
			{
				Debug.LogError("SetGameInfo Not Same Size");
				return;
			}
			GameInfo info=DataParse.BytesToStruct<GameInfo>(Data);

			InitInterface();

			mGameState = GameState.PLAY_STATE_SELECTLINE;

			mRoomLimit=info.mRoomLessMoney;
			UILb_NoteMoney.text=info.mNotePoint.ToString();
			UpdateSelfMoney(info.mMoney);
			mMoney=info.mMoney;
			
			mPoolBig.text=FormatNumber(info.mPoolMoney[0]);
			mPoolMiddle.text=FormatNumber(info.mPoolMoney[1]);
			mPoolSmall.text=FormatNumber(info.mPoolMoney[2]);
			
			mRollMoneyTime=info.mRollMoneyTime;
			mRollWinMoneyTime=info.mRollWinMoneyTime;
		
			// Copies exactly 48 entries, so info.mPoint must hold at least that many.
			Array.Copy(info.mPoint,mAnimationPoint,mAnimationPoint.Length);
			
			mRollLogic.InitAnimation(info.mInitPrize);

			// The chip list is rebuilt from the positive NoteMoney entries, and the server's base
			// chip is preselected.
			UIPopupList pList = UIBtn_MoneyUint.gameObject.GetComponent<UIPopupList> ();
			pList.Clear();
			pList.value = info.mBaseChouma.ToString();

			for (int i = 0; i < info.NoteMoney.Length; i++)
			{
				if (0 < info.NoteMoney[i])
					pList.AddItem(info.NoteMoney[i].ToString());
			}


			CancelInvoke ();
			Invoke("ShowOdleTip",1);
			ShowLine(info.mLineCount);

			if(mGameInfo1.mFreeGameCount>0)//免费游戏中进入这个界面
			{
				Debug.LogError("Money="+info.mMoney + ",WinMoney=" + mGameInfo1.mWinMoney + ",mFreeGameCount=" + mGameInfo1.mFreeGameCount);
			}

			// A non-zero mReset means a session is being resumed. The free-spin total goes back on
			// the win label, and a saved auto kind starts a spin right away if money allows.
			// mFreeGame is set to 2 while free spins remain.
			if(0 < mGameInfo1.mReset)
			{
				UILb_WinMoney.text=mGameInfo1.mWinMoney.ToString();
				mFreeMoney=mGameInfo1.mWinMoney;
				mFreeGameCount=mGameInfo1.mFreeGameCount;
				mAutoMode=(AutoMode)mGameInfo1.mAutoKind;
				if(0 < mGameInfo1.mAutoKind && CanOperate() &&  CheckMoney())
				{
					IsAutoRun();
					SendAskToServer();
				}
				if(mFreeGameCount>0)
				{
					mFreeGame=2;
				}
				UIPopupList pAutoList = UIBtn_AutoList.gameObject.GetComponent<UIPopupList> ();
				if(pAutoList!=null)
				{
					if(mAutoMode==AutoMode.AUTO_MODE_AUTO)
					{
						pAutoList.value="自动";
					}
					else if(mAutoMode==AutoMode.AUTO_MODE_FASTAUTO)
					{
						pAutoList.value="快速自动";
						mRollLogic.SetAutoStop(true, false);
					}
					else if(mAutoMode==AutoMode.AUTO_MODE_HANDUP_AUTO)
					{
						pAutoList.value="挂机自动";
						mRollLogic.SetAutoStop(true, false);
					}
					if(AutoMode.AUTO_MODE_NORMAL != mAutoMode)
					{
						SwitchStartOrStopAuto (true);
					}
				}
			}
			else
			{ 
				UILb_WinMoney.text = "0";
			}

			// Cleared so that a later SetGameInfo without a new SetGameInfo_1 does not resume
			// again.
			mGameInfo1.mReset=0;
			mGameInfo1.mFreeGameCount=0;
			mGameInfo1.mWinMoney=0;
			mGameInfo1.mAutoKind=0;

		}

		
		public void UpdatePool(byte[] MainData)
		{
			// Big, middle and small pool amounts are shown with thousands separators from
			// FormatNumber.
			PoolInfo Info=DataParse.BytesToStruct<PoolInfo>(MainData);
			
			mPoolBig.text=FormatNumber(Info.Money[0]);
			mPoolMiddle.text=FormatNumber(Info.Money[1]);
			mPoolSmall.text=FormatNumber(Info.Money[2]);
		}

		/// <summary>
		/// The message is a UserCard header followed by nCount history bytes. Example: a header of
		/// L bytes, a total length of L+5 and nCount 3 store the first three bytes after the
		/// header.
		/// </summary>
		public void UpdateUserCard(byte[] MainData)
		{
			int len=DataParse.GetStructLength<UserCard>();

			if(MainData.Length<len)
			{
				Debug.Log("UpdateUserCard error "+len + " " + MainData.Length);
				return;
			}

			byte[] T_Data=new byte[len];
			Array.Copy(MainData,0,T_Data,0,len);
			UserCard mUserCard=DataParse.BytesToStruct<UserCard>(T_Data);

			int len_=MainData.Length-len;
			// The history is left unchanged when the count is not positive or more bytes are
			// claimed than were sent.
			if(mUserCard.nCount<=0 || len_<mUserCard.nCount)
			{
				Debug.Log("UpdateUserCard error "+len_ + " " + mUserCard.nCount);
				return;
			}
			
			byte[] T_Data_=new byte[len_];
			Array.Copy(MainData,len,T_Data_,0,len_);

			mColorHistory.Clear();
			for(int i=0;i<mUserCard.nCount;i++)
			{
				mColorHistory.Add(T_Data_[i]);
			}
		}

		/// <summary>
		/// Only one of Go and Stop is visible at a time; true shows Stop.
		/// </summary>
		public void SwitchStartOrStop(bool bStop)
		{
			UIBtn_Stop.gameObject.SetActive(bStop);
			UIBtn_Go.gameObject.SetActive(!bStop);
		}

		/// <summary>
		/// When Go becomes usable again after being disabled, auto play is also cleared, so a
		/// session stopped for lack of money does not resume by itself.
		/// </summary>
		public void StartUpGoBtn(bool bFlag = true)
		{
			if(bFlag)
			{
				if(!UIBtn_Go.isEnabled)
				{
					SwitchStartOrStopAuto (false);
				}
			}
			UIBtn_Go.isEnabled=bFlag;
			UIBtn_AutoList.isEnabled = bFlag;
		}

		/// <summary>
		/// Turning auto off also zeroes the loop counters, resets mRollLogic's auto stop, hides the
		/// fast-auto button and sets mAutoMode to normal. Every path that ends auto play goes
		/// through here.
		/// </summary>
		private void SwitchStartOrStopAuto(bool bStop)
		{
			Debug.Log("SwitchStartOrStopAuto bStop="+bStop);
			UIBtn_StopAuto.gameObject.SetActive(bStop);
			UIBtn_AutoList.gameObject.SetActive(!bStop);
			if(!bStop)
			{
				mCurLoopCount=0;
				mLoopMaxCount=0;
				mRollLogic.SetAutoStop(false, true);
				UIBtn_FastAuto.gameObject.SetActive(false);
				mAutoMode=AutoMode.AUTO_MODE_NORMAL;
			}
		}
		
		public int GetUserNotMoney()
		{
			int A=0;
			int.TryParse(UILb_AllNoteMoney.text,out A );
			return A;
		}
		
		//goal: 根据网络返回值更新用户金额信息，这个消息后续可以支持银行
		public void UpdateUserInfo()
		{
			// With the bank open, the balance is refreshed at once. Otherwise it is taken only
			// when no spin is running, and the label is refreshed only when no win is waiting to
			// be counted into it.
			if(UI_Bank!=null && UI_Bank.gameObject.activeSelf)
			{
				ShowBankMoneyInfo(true);
				mMoney=m_GameManager.MyUserInfo.iMoney;
				UpdateSelfMoney();
			}
			else
			{
				if(CanOperate())
				{
					mMoney=m_GameManager.MyUserInfo.iMoney;
					if(mWinMoney<=0)
					{
						UpdateSelfMoney();
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Handles the spin reply. States 1 and 2 are rejections; any other state starts the roll.
		/// Calls from here go to the reels, pool animation and tips, and lock the chip list until
		/// RollOver or RollNumber unlocks it.
		/// </summary>
		public void SetRunData(byte[] Data)
		{
			if(Data.Length!=DataParse.GetStructLength<StartAskResulttag>())
			{
				return;
			}
			// A reply has arrived, so the pending resend from SendAskToServer is cancelled.
			if(IsInvoking("DelaySendAskToServer"))
			{
				CancelInvoke("DelaySendAskToServer");
			}
			StartAskResulttag info=DataParse.BytesToStruct<StartAskResulttag>(Data);

			if(1==info.mState || 2==info.mState)//state=1，余额不足，state=2，投注线号无效
			{
				NGUIDebug.Log("游戏获取数据 失败! mState=" + info.mState);
				// Insufficient funds disables Go only when the balance is also below the room
				// limit. An invalid-line reply is resent while a request is counted as pending.
				// Every other failure returns to line selection with auto play off.
				if(1==info.mState && mMoney < mRoomLimit)
				{
					StartUpGoBtn(false);
					mGameState = GameState.PLAY_STATE_SELECTLINE;
				}
				else if(2==info.mState && mSendAskToSerFlag>0)
				{
					SendAskToServer();
				}
				else
				{
					mGameState = GameState.PLAY_STATE_SELECTLINE;
					SwitchStartOrStopAuto(false);

				}
				return;
			}
			NGUIDebug.Log("游戏获取数据 成功! mState=" + info.mState);
			mSendAskToSerFlag=0;
			mPoolMusicId=-1;
			mRollMusicId = -1;
			mWinMoneyLoopCount = 0;
			mWinMoneyLoopUint = 0;
			mClickStartRun=false;
			mWinStayTick=0;
			// The balance shown first is the old balance minus the stake plus any pool win. mMoney
			// is then replaced by info.mMoney a few steps later, and later label updates use that
			// value.
			mMoney-=info.mNotePoint;
			mMoney+=info.mWinPool;
			mFreeGame=info.mFreeGame;
			UpdateSelfMoney();
			mWinPoint=info.mWinPoint;

			
			// The copies fix the layout of each array: 5 animation entries for each of 25 lines,
			// 25 prize-line ids, 15 reel symbols and 25 odds values.
			Array.Copy(info.mLineAniCount, this.mLinePrizeAni, 5 * 25);
			//动画图标

			Array.Copy(info.mPrizeLine, this.mPrizeLines, 25);	//得奖线

			Array.Copy(info.mAnimation, this.mAnimation, 15);
			
			Array.Copy(info.mLineAniMoney, this.mLineAniMoney, 25);
			//线有几条，如果为0，没有奖励
			mPrizeLineCount = info.mPrizeLineCount;
			Debug.Log("mPrizeLines="+info.mPrizeLine[0]);

			mWinMoney = info.mWinMoney;
			mMoney = info.mMoney;
			mFreeMoney=info.mFreeWinMoney;
			mFreeGameCount=info.mFreeGameCount;
			mLiveTongQian=info.mExitTongQian;
			mFreeGameLineIndex=info.mEdictLineIndex;
			if (mFreeGame == 0 )
			{
				UILb_WinMoney.text = "0";
			}
			HideCeterWinMoney();
			SwitchStartOrStop (true);
			

			
			Array.Copy(info.mLineAniPoint,mLineAniPoint,mLineAniPoint.Length);
			if(null != UI_Help && mPrizeLineCount>0)
				UI_Help.ShowPrizePoint(mLineAniPoint,mPrizeLineCount);

			CancelInvoke ("ShowOdleTip");
			mGameState = GameState.PLAY_STATE_ROLL;
			// The third argument is true for free-spin states 2 to 4 and false for states 0 and 1.
			mRollLogic.SetPrize(info.mAnimation,info.mEdictState,(1==mFreeGame ||  mFreeGame == 0)?false:true);
			mRollLogic.StartRun ();
			mPlayPoolAni=false;
			// A pool win pauses the reels through mPlayPoolAni until the jackpot animation ends.
			// Without one, roll tips and roll music start at once.
			if(0<info.mWinPool)
			{
				ShowPoolTip(info.mWinPool,info.mGetBigPool,info.mGetMiddlePool,info.mGetSmallPool);
				mPlayPoolAni=true;
			}
			else
			{
				StartShowRollTip();
				mRollLogic.PlayRollMusic();
			}

			SetPopupListEvent (UIBtn_MoneyUint,false);
			// When free spins end, auto play stops unless hang-up auto is active. A positive
			// mMultipleStop from the server has the same effect.
			if(mFreeGame==4 && mAutoMode !=AutoMode.AUTO_MODE_HANDUP_AUTO)//非免费的就会播不完
			{
				SwitchStartOrStopAuto(false);
			}

			if(0<info.mMultipleStop && mAutoMode !=AutoMode.AUTO_MODE_HANDUP_AUTO)
			{
				SwitchStartOrStopAuto(false);
			}

		}

		//请充值,如果不能玩游戏
		public void NoMoneyNoteGame()
		{
			// Only outside free spins. The game quits after 2 seconds whether or not the box is
			// confirmed.
			if(mFreeGame <= 0)
			{
			ShowBoxMsg("对不起，您的游戏的游戏币不足！", new NGUIButtonEvent.ButtonEvent(() =>
			                                                          {  
				QuitGame();
			}), 2);


			Invoke("QuitGame",2);
			}

		}

		public void QuitGame()
		{
			GameManager_12101100.Instance.GameBase_QuitGame ();
		}

		/// <summary>
		/// During free spins the tip shows the spins left, then rotates every 3 seconds. Otherwise
		/// setting the index to 1 makes ShowRollTip begin with its first message.
		/// </summary>
		private void StartShowRollTip()
		{
			if(0<mFreeGameCount)
			{
				mCurTipIndex=0;
				if(1==mFreeGameCount)
				{
					UILb_Tip.text="最后一次免费游戏，祝你好运!";
				}
				else
				{
					UILb_Tip.text="剩"+mFreeGameCount+"次免费游戏，祝你好运!";
				}
				Invoke("ShowRollTip",3);
			}
			else
			{
				mCurTipIndex=1;
				ShowRollTip();
			}
		}

		//显示猜大小结果
		public void SetColorCardData(byte[] Data)
		{
			// Forwards the guess result to the panel. A state above 1 marks a finished round: the
			// balance is updated, and any win is re-read from the win label and collected after
			// the total message is confirmed.
			GuessColorCard info=DataParse.BytesToStruct<GuessColorCard>(Data);
			UI_ColorCard.SetColorCardData(info);

			if(1 < info.mState)
			{
				mMoney=info.mMoney;
				if(0<info.mWinMoney)
				{
					int.TryParse(UILb_WinMoney.text,out mWinMoney);

					ShowBoxMsg("猜大小总赢: " + info.mWinMoney, 
					           new NGUIButtonEvent.ButtonEvent(() => {
						AddMoneyToSelf();
					}), 
					2);
				}
				else
				{
					mWinMoney=0;
					UpdateSelfMoney();
				}
			}
		}

		public void SetGuessColorError(byte[] Data)
		{
			GuessColorError info=DataParse.BytesToStruct<GuessColorError>(Data);
			// A non-zero error state re-enables guessing, but only while the panel is visible.
			if(null != UI_ColorCard && 0 < info.mState && UI_ColorCard.gameObject.activeSelf)
			{
				UI_ColorCard.ActiveGuessColor();
			}
		}
		//update something ui and other data
		private void UpdateAllNoteMoney()
		{
			// Total stake is note points times lines times chip multiplier. int.Parse is used, so
			// both labels must hold integers or a FormatException is thrown.
			UILb_AllNoteMoney.text= (int.Parse(UILb_NoteMoney.text)*int.Parse(UILb_LineCount.text)*GetBaseChouma()).ToString();
		}

		/// <summary>
		/// True for any auto mode other than normal; bInc does not affect the result.
		/// </summary>
		private bool IsAutoRun(bool bInc=true)
		{
			bool Flag=false;
			if(AutoMode.AUTO_MODE_NORMAL != mAutoMode)
			{
				Flag=true;
			}
			return Flag;
		}
		
		private void SwitchLineBtnState(int Index,bool bSelect)
		{
			if(Index <0 || Index >25)
				return;

			GameObject L_Light=LineGroup.transform.FindChild("Line_"+Index).gameObject;
			UIButton btn =L_Light.GetComponent<UIButton>();
			string UIDefault=System.String.Concat("UI_Game_Line",Index.ToString().PadLeft(2,'0'),bSelect?"_N":"_U");
			btn.normalSprite=UIDefault;
			btn.hoverSprite=UIDefault;
		}
		
		//显示线
		private void ShowLine(int LineCount,bool bUpdateLine=true)
		{
			Debug.Log("ShowLine "+LineCount);
			// Counts outside 0..25 are ignored. Buttons 1 to LineCount are drawn selected and the
			// rest unselected.
			if(LineCount<0 || 25<LineCount)
				return;
			
			int MaxLineCount=25;
			for(int i=1;i<=MaxLineCount;i++)
			{
				SwitchLineBtnState(i,(i<=LineCount));
			}

			if(bUpdateLine)
			{
				UILb_LineCount.text=LineCount.ToString();
				UpdateAllNoteMoney();
			}
			// At 25 lines the checked max button is shown in place of the plain one.
			bool BShowAdd=(LineCount==25);//开始选择的是25条线，则设置为可以按下状态
			UIBtn_MaxLineNote.gameObject.SetActive(!BShowAdd);
			UIBtn_MaxLineNoteCheck.gameObject.SetActive(BShowAdd);
		}

		/// <summary>
		/// Free-spin states 1 to 3 may always spin. Otherwise the stake must be covered, and a
		/// failed check can show why and ends any looped auto run.
		/// </summary>
		private bool CanRun(bool bShow=true)
		{
			if(!CanOperate())
			{
				return false;
			}
			//免费游戏中可以运行啊
			if(1<=mFreeGame && mFreeGame <4)
			{
				return true;
			}

			//不是免费游戏，使用余额金币来判断
			
			if(!CheckMoney())//金币要充足
			{
				if(bShow)
				{

					if(mMoney >= mRoomLimit)
					{
						ShowBoxMsg("你的游戏币不足！");
					}
					else
					{
						ShowBoxMsg("你的游戏币低于房间限制！");
					}

				}
				if(0<mCurLoopCount)
				{
					mLoopMaxCount=0;
					mCurLoopCount=0;
					SwitchStartOrStopAuto (false);
				}
				return false;
			}


			return true;
		}

		/// <summary>
		/// Clears prize displays, sets SHOWACCTOUN to block input, cancels every Invoke and sends
		/// the bet. If the socket is down it reconnects instead. A send that succeeds schedules a
		/// resend check after 3 seconds, which SetRunData cancels.
		/// </summary>
		private void SendAskToServer()
		{
			mCurPlayLineIndex=255;
			mRollLogic.StopAnimations();
			ShowPrizeLine(-1);
			ShowSelectLine(-1);
			mGameState = GameState.PLAY_STATE_SHOWACCTOUN;
			CancelInvoke();
			HideBoxMsg();

			StartAsktag mAsktag;
			mAsktag=new StartAsktag();

			mAsktag.mDeskStation=(byte)(m_GameManager.MyUserInfo.iDeskStation);
			mAsktag.mLineCount=(byte)int.Parse(UILb_LineCount.text);
			mAsktag.mNotePoint=GetBaseChouma();//倍率
			mAsktag.mPoint=GetBasePoint();//押注
			// The cast writes the AutoMode value into the request, so the server receives the
			// client's current auto kind.
			mAsktag.mAutoPlay=(byte)mAutoMode;//0不自动，1开机自动，2快速自动，3挂机自动
			//H5添加,1为手机端,0为PC端
			mAsktag.mphone=1;

			mSendAskToSerFlag++;
			UpdateGuessCardColor(false);
			PlayFreeGameAni(false);
			if(null==NetWServer.Instance.WServerSocket.ClientSocket || !NetWServer.Instance.WServerSocket.IsConnect)
			{
				NGUIDebug.Log ("SendAskToServer  网络断开");
				m_GameManager.IsReceiveData=false;
				NetWServer.Instance.ConnnectWServer ();
				return;
			}
			try 
			{
                this.SendMessageToServer<StartAsktag>(mAsktag, ASS_MSG_TYPE.ASS_PLAYER_ASK);
			} 
			catch 
			{
				m_GameManager.IsReceiveData=false;
				NetWServer.Instance.ConnnectWServer ();
				NGUIDebug.Log ("SendAskToServer  发送数据失败！");
				return;
			}
			NGUIDebug.Log ("发送滚轮数据请求！");
			Invoke ("DelaySendAskToServer", 3);
		}

		/// <summary>
		/// Each timeout adds to the send count. First send 1, timeout 2 and resend 3, next timeout
		/// 4 &gt; 3: so one resend happens before the client gives up and reconnects, about 6
		/// seconds after the first send.
		/// </summary>
		private void DelaySendAskToServer()
		{
			mSendAskToSerFlag++;
			if(mSendAskToSerFlag>3)
			{
				mSendAskToSerFlag=0;
				m_GameManager.IsReceiveData=false;
				NetWServer.Instance.ConnnectWServer();
				return;
			}
			else
			{
				SendAskToServer();
				
			}
		}
		
		
		/// <summary>
		/// True if any winning line id is below the selected line count.
		/// </summary>
		private bool CheckPrize()
		{
			int Lines = int.Parse(UILb_LineCount.text);
			
			for (int i = 0; i < mPrizeLineCount; i++)
			{
				if (mPrizeLines[i] < Lines)
					return true;
			}
			
			return false;
		}

		/// <summary>
		/// Winning lines that carry coin or free-game effects are played with PlayCoinAnimation.
		/// The last line uses 0 points in states 1 and 3, and with coins in other states it uses
		/// the line's points. All other lines use PlayLineAnimation with points from
		/// GetAnimationPoint.
		/// </summary>
		private void PlayLineAnimationAni(byte LineIndex, int PlayCount)
		{
			if(0< mLiveTongQian)
			{
				if(mFreeGame == 1 || mFreeGame == 3)
				{
					if(LineIndex==mPrizeLineCount-2)
					{
						mRollLogic.PlayCoinAnimation(mLinePrizeAni, LineIndex * 5,GetAnimationPoint(mLineAniPoint[LineIndex]),PlayCount>0?true:false,PlayCount>1 || PlayCount==0 ?true:false);
						return;
					}
					else if(LineIndex==mPrizeLineCount-1)
					{
						mRollLogic.PlayCoinAnimation(mLinePrizeAni, LineIndex * 5,0,PlayCount>0?true:false,PlayCount>1 || PlayCount==0 ?true:false);
						return;
					}
				}
				else
				{
					if(LineIndex==mPrizeLineCount-1)
					{
						mRollLogic.PlayCoinAnimation(mLinePrizeAni, LineIndex * 5,GetAnimationPoint(mLineAniPoint[LineIndex]),PlayCount>0?true:false,PlayCount>1 || PlayCount==0 ?true:false);
						return;
					}
				}
			}
			else	
			{
				if(mFreeGame == 1 || mFreeGame == 3)
				{
					if(LineIndex==mPrizeLineCount-1)
					{
						mRollLogic.PlayCoinAnimation(mLinePrizeAni, LineIndex * 5,0,PlayCount>0?true:false,PlayCount>1 || PlayCount==0 ?true:false);
						return;
					}
				}
			}
			// PlayCount 1 passes (true,false) for one replay pass, PlayCount 0 passes (false,true)
			// to end a line, and 2 or more passes (true,true).
			mRollLogic.PlayLineAnimation(mLinePrizeAni,LineIndex * 5,mPrizeLines[LineIndex],
			                             GetAnimationPoint(mLineAniPoint[LineIndex]),PlayCount>0?true:false,PlayCount>1 || PlayCount==0 ?true:false);
		}
		
		private void PlayLineAnimationAniBackCall()
		{
		}

		/// <summary>
		/// Returns the sound id from UIPlayMusic, or -1 when there is no player. Callers keep the
		/// id so they can stop looped sounds.
		/// </summary>
		public int PlayMusic(MusicKind Kind,bool bLoop=false)
		{
			if(null!=m_MusicPlay)
				return m_MusicPlay.PlayGameSound(Kind,bLoop);
			return -1;
		}

		private void ShowPrizeLine(int PrizeIndex,bool bShow=true)
		{
		}


		//显示选择的线
		private void ShowSelectLine(int LineCount,bool bShow = true)
		{
			if(LineCount == -1)//隐藏所有线
			{
				for(int i=1;i<=25;i++)
					 PrizeLineGroup.transform.FindChild("Lian_"+i).gameObject.SetActive(false);
				return;
			}
			else
			{
				int CurLineCount = int.Parse(UILb_LineCount.text);
				if (!PrizeLineGroup.transform.FindChild("Lian_"+CurLineCount).gameObject.activeSelf)
				{
					for(int i = 1;i <= CurLineCount;i++)
					{
						PrizeLineGroup.transform.FindChild("Lian_"+i).gameObject.SetActive(true);
					}
				}
				Debug.Log("ShowSelectLine  LineCount="+LineCount+" CurLineCount=" + CurLineCount); 


				if(CurLineCount < LineCount)
				{
					for(int i = CurLineCount+1;i <= LineCount;i++)
					{
						PrizeLineGroup.transform.FindChild("Lian_"+i).gameObject.SetActive(true);
					}
				}
				else if(CurLineCount > LineCount)
				{
					for(int i = CurLineCount;i > LineCount;i--)
					{
						PrizeLineGroup.transform.FindChild("Lian_"+i).gameObject.SetActive(false);
					}
				}
			}
		}

		private int GetAnimationPoint(int AniPoint)
		{
			// A zero or negative id earns nothing. Otherwise the low 4 bits give a group of four
			// and the high bits an offset. Example: 53 gives (5*4)+3-2 = 21.
			if(AniPoint<=0)
				return 0;

			return mAnimationPoint[(AniPoint%16)*4+AniPoint/16-2];
		}

		private int GetPrizePoint()
		{
			// Sum of odds over all winning lines. It chooses the prize sound and decides whether
			// the big-win display and the auto stop run.
			int PPoint=0;

			for (int i = 0; i < mPrizeLineCount; i++)
			{
				PPoint+=GetAnimationPoint(mLineAniPoint[i]);
			}
			return PPoint;
		}
		
		/// <summary>
		/// Runs once when the reels stop. With winning lines, it counts the win up on the label and
		/// plays prize animations or line replays. Without them, it returns to line selection,
		/// shows free-game totals and schedules the next auto spin.
		/// </summary>
		private void RollOver()
		{
			mGameState=GameState.PLAY_STATE_SHOWACCTOUN;//回算余额阶段
			CancelInvoke ();

			// State 4 switches back to base music; states 1 to 3 switch to free-game music.
			if(4 == mFreeGame)
			{
				//免费游戏结束播放免费游戏音乐
				PlayBackgroundMusic(true);
			}
			else if(0<mFreeGame)
			{
				//游戏进入免费游戏播放免费游戏音乐
				PlayBackgroundMusic(false);
			}
			if(0 < mPrizeLineCount)
			{


				mRollLogic.CheckPrize();
				mWinMoneyLoopUint = mWinMoney;

				// The count-up takes mRollWinMoneyTime/0.1 steps, but never more steps than coins.
				// Example: time 1 and win 253 give 10 steps of 25, and RollNumber snaps to 253 at
				// the end; a win of 6 gives 6 steps of 1.
				float TimerNum=(mRollWinMoneyTime*1.0f / mRollTimeUint);

				mWinMoneyLoopCount =(int)(TimerNum);//定时转换总的时间 /0.1S
				
				if(0 < mWinMoney && mWinMoney < mWinMoneyLoopCount)
					mWinMoneyLoopCount = mWinMoney;

				mWinMoneyLoopUint = mWinMoney / mWinMoneyLoopCount;//每一个loop要增加的值
				UILb_Tip.text = (UnityEngine.Random.Range(0,100)<50)? "恭喜中奖":"你真幸运";
				m_MusicPlay.PlayGameSound(MusicKind.MUSIC_WIN);

				// Odds above zero play the big-prize animation first, and line replay starts when
				// it ends. Otherwise line replay starts at once.
				int Point = GetPrizePoint();
				if(0<Point)
				{
					//播放中奖声音
					if(!PlayPrizeAnimation())
					{
						OverPlayPrizeAnimation();
						Debug.Log ("PlayPrizeAnimation() = false");
					}
					PlayPrizeMusic();
				}
				else
				{
					StartShowSinglePrize();
				}

				// Scheduled after StartShowSinglePrize on purpose, because that method cancels
				// every pending Invoke on this component.
				Invoke("RollNumber",mRollTimeUint);

			}
			else
			{
				Debug.Log (" RollOver  Prize Fail! ");
				UpdateSelfMoney(mMoney);

				if(4 == mFreeGame && 0 < mFreeMoney)
				{
					UpdateGuessCardColor(true);// 免费游戏没有赢得奖励，但是有免费金额，//普通游戏也需要可以点击
				}
				
				mGameState = GameState.PLAY_STATE_SELECTLINE;
				
				//有奖励会延后显示不能执行AUTO，自动停止
				bool BDelayShow=false;

				// A losing auto spin leads to the next spin in 0.35 seconds. Hang-up auto at the
				// end of free spins waits 3 seconds instead, so the free-game total can be read.
				if(IsAutoRun())
				{
					if(mFreeGame != 4 || mAutoMode != AutoMode.AUTO_MODE_HANDUP_AUTO)//免费游戏结束时候会延迟3妙
					{
						Invoke ("AutoRun", 0.35f);//转动到下一个线
						BDelayShow=true;
						
					}
				}

				if(!BDelayShow)
				{
					mCurTipIndex=1;
					Invoke("ShowOdleTip",1);
				}
				
				if(4 == mFreeGame)
				{
					if(0 < mFreeMoney)
					{
						
						ShowBoxMsg("免费游戏总赢: " + mFreeMoney, BDelayShow?3:5, false); 
					}
					else
					{
						ShowBoxMsg("免费游戏总赢: " + mFreeMoney, BDelayShow?3:5, false);
					}	
					
					if(mAutoMode == AutoMode.AUTO_MODE_HANDUP_AUTO)
					{
						Invoke("AutoRun",3);
					}
					
				}

				
				// Chip selection stays locked during free-spin states 1 to 3 and unlocks
				// otherwise.
				if(0 < mFreeGame && mFreeGame<4)
				{
					SetPopupListEvent (UIBtn_MoneyUint,false);
				}
				else
				{
					SetPopupListEvent (UIBtn_MoneyUint,true);
				}
				
			}
			if(0<=mRollMusicId)
			{
				m_MusicPlay.StopGameSound(mRollMusicId);
				mRollMusicId=-1;
			}
		}

		/// <summary>
		/// Turns hang-up auto back on; StartShowSinglePrize switched it off 3 seconds before when
		/// free spins ended.
		/// </summary>
		private void ShowFreeGameMoneyDelay()
		{
			mAutoMode=AutoMode.AUTO_MODE_HANDUP_AUTO;//2秒之后 立刻开始游戏
			mRollLogic.SetAutoStop(true, false);
			SwitchStartOrStopAuto (true);
		}

		private void UpdateGuessCardColor(bool bEnable)
		{
			// The guess button flashes only while it is enabled, if it has a UIFlashBtn.
			UIBtn_GuessCardColor.isEnabled = bEnable;
			UIFlashBtn mFlashAni=UIBtn_GuessCardColor.gameObject.GetComponent<UIFlashBtn>();
			if(null != mFlashAni)
			{
				if(bEnable)
				{
					mFlashAni.StartFlash();
				}
				else
				{
					mFlashAni.StopFlash();
				}
			}
		}

		private void AddMoneyToSelf() 
		{
			// While a count-down is running the step is negative, so a second call returns instead
			// of starting another.
			if(mWinMoneyLoopUint < 0 || mWinMoney==0)
				return;

			// During free-spin states 2 and 3 the win is not moved; the next free spin is
			// requested straight away.
			if(1<mFreeGame && mFreeGame<4)
			{
				mClickStartRun=false;
				IsAutoRun();
				SendAskToServer();
			}
			else
			{
				if(mWinStayTick!=0)
				{
					// Holds the win on screen. If 500,000 ticks have passed, the call is
					// re-invoked after (2,000,000-500,000)/1,000,000 = 1.5 seconds with the stamp
					// cleared, so the retry runs through.
					if((DateTime.Now.Ticks - mWinStayTick) < 2000000)
					{
						Invoke ("AddMoneyToSelf",(2000000-(DateTime.Now.Ticks-mWinStayTick))/1000000.0f);

						mWinStayTick = 0;
						return;
					}
				}

				UpdateGuessCardColor(false);
				
				// The amount moved is re-read from the label. The step is negative: win 253 with
				// mRollMoneyTime 2 gives 20 steps of -12.
				mWinMoney=int.Parse(UILb_WinMoney.text);
				float TimerNum=(mRollMoneyTime*1.0f / mRollTimeUint);
				mWinMoneyLoopCount =(int)(TimerNum);
				
				if(0 < mWinMoney && mWinMoney < mWinMoneyLoopCount)
					mWinMoneyLoopCount = mWinMoney;
				mWinMoneyLoopUint = mWinMoney / mWinMoneyLoopCount * (-1);//每一个loop要增加的值
				Invoke("RollNumber_Dec", mRollTimeUint);
			}
		}

		/// <summary>
		/// Each 0.1 s tick moves one step from the win label to the balance label. On the last step
		/// both labels snap to exact values: win 0 and balance mMoney.
		/// </summary>
		private void RollNumber_Dec()
		{
			int i=int.Parse(UILb_WinMoney.text);
			i+=mWinMoneyLoopUint;
			UILb_WinMoney.text=i.ToString();
			
			i=int.Parse(UILb_MyMoney.text);
			i-=mWinMoneyLoopUint;
			UILb_MyMoney.text=i.ToString();
			
			mWinMoneyLoopCount--;
			if(mWinMoneyLoopCount<=0)
			{
				UILb_WinMoney.text="0";
				UILb_MyMoney.text=mMoney.ToString();
				mWinMoney=0;
				mWinMoneyLoopUint=0;

				// After collecting, a spin follows only in auto mode or when the player's start
				// press caused the collection.
				if(CanRun())
				{
					if(IsAutoRun() || mClickStartRun)
					{
						mClickStartRun=false;
						SendAskToServer();
					}
				}
			}
			else
			{
				Invoke("RollNumber_Dec",mRollTimeUint);
			}
		}
		
		/// <summary>
		/// Adds one step per tick. The final values come from the server totals, not from the
		/// summed steps, so rounding from integer division never shows.
		/// </summary>
		private void RollNumber() 
		{
			int ValueInt = 0;
			if(int.TryParse(UILb_WinMoney.text, out ValueInt) == false)
			{
				ValueInt = 0;
			}
			ValueInt += mWinMoneyLoopUint;

			UILb_WinMoney.text= ValueInt.ToString();
			mWinMoneyLoopCount--;
			//goal 滚动字体

			if(mWinMoneyLoopCount <= 0||(mWinMoney <= 0))
			{
				// In free spins the label ends on the running free total instead of this spin's
				// win.
				if(mFreeGame<=1)
					UILb_WinMoney.text=mWinMoney.ToString();
				else
					UILb_WinMoney.text=mFreeMoney.ToString();

				int TempWin=0;

				if(int.TryParse(UILb_WinMoney.text, out TempWin) == false)
				{
					TempWin = 0;
				}

				// The guess offer is enabled only for a positive amount in normal play (state 0)
				// or when free spins end (state 4).
				if( 0 < TempWin && (mFreeGame == 0 || mFreeGame == 4))//普通游戏没有奖励除非赢得免费游戏的奖励
				{
					UpdateGuessCardColor(true);
				}
				else
				{
					UpdateGuessCardColor(false);
				}
				// With odds above zero, the big-prize animation is still running and will reset
				// the state itself. Otherwise line selection resumes here.
				if(0 < GetPrizePoint())
					SetCenterWinMoney();
				else
				{
					mGameState = GameState.PLAY_STATE_SELECTLINE;
					if(4 == mFreeGame)
					{
						Debug.Log(" mWinMoney: "  + mWinMoney);
						if(IsAutoRun( false))
						{
							if(0 < mFreeMoney)
								ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false); 
							else
								ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false);
						}
						else 
						{
							ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false);
						}
					}
				}
				
				if(0 == mFreeGame || mFreeGame == 4)
					SetPopupListEvent ( UIBtn_MoneyUint,true);
				else
					SetPopupListEvent ( UIBtn_MoneyUint,false);
				
				//当赢分100倍同时自动模式切换为非自动，赢免费游戏自动游戏，直到免费游戏结束
				mWinStayTick=DateTime.Now.Ticks;
				// A normal-game win worth 100 odds or more ends auto play, except in hang-up auto.
				if(0 == mFreeGame && 100 <= GetPrizePoint() && mAutoMode != AutoMode.AUTO_MODE_HANDUP_AUTO && IsAutoRun (false))
				{
					SwitchStartOrStopAuto (false);
				}
			}
			else
			{
				Invoke("RollNumber",mRollTimeUint);
			}
		}


		private void StartShowSinglePrize()
		{
			CancelInvoke();

			mLoopPlayLineCount = 0;

			if(mFreeGameLineIndex!= 255 && mFreeGameLineIndex<25)
			{
				mCurPlayLineIndex=mFreeGameLineIndex;
			}
			else 
			{
				mCurPlayLineIndex = 0;
			}
			ShowSinglePrize();

			//免费游戏结束自动结束
			if(mFreeGame == 4 && mAutoMode == AutoMode.AUTO_MODE_HANDUP_AUTO)
			{
				// When free spins end under hang-up auto, auto play pauses and
				// ShowFreeGameMoneyDelay restores it after 3 seconds.
				mAutoMode=AutoMode.AUTO_MODE_NORMAL;
				Invoke("ShowFreeGameMoneyDelay",3);
			}
		}

		private void ShowSinglePrize()
		{
			// Outside states 1 and 3, an auto run skips the replay and collects or spins at once.
			// In states 1 and 3 the lines are always shown.
			if(25<=mCurPlayLineIndex)
				return;

			if(mFreeGame != 1 && mFreeGame != 3)
			{
				if (CanRun(false) && IsAutoRun(false))
				{
					if(0<mWinMoney)
					{
						AddMoneyToSelf();
					}
					else
					{
						IsAutoRun();
						SendAskToServer();
					}
					return;
				}
			}
			ShowSinglePrizeAni();
		}


		private void ShowSinglePrizeAni()
		{
			PlayLineAnimationAni (mCurPlayLineIndex,1);

			ShowPrizeLine (mPrizeLines[mCurPlayLineIndex],true);
			
			
			//单条线有可能是免费游戏开始，量条线就可能免费游戏与铜钱一起
			float TimerDelta = mRollLogic.GetLightAnimationDelta(1) + 0.1f;//金币动画时间 0.1保证动画显示完了，在执行这个函数

			// The next step waits for the line animation length plus 0.1 seconds. The free-game
			// tip fires a third of the way in, and only once, because the stored free-game line
			// index is then set to 255.
			Invoke("ShowSinglePrizeInfoOver", TimerDelta);

			if(mFreeGameLineIndex==mCurPlayLineIndex)
			{
				Invoke("ShowFreeGameTip", TimerDelta/3);
				mFreeGameLineIndex=255;
			}
		}

		/// <summary>
		/// Plays the free-game animation and flashes Go. Hang-up auto is paused for 1.5 seconds so
		/// the tip can be seen; any other auto mode is ended.
		/// </summary>
		private void ShowFreeGameTip()
		{
			PlayFreeGameAni(true,1);
			UIFlashBtn mFlashAni=UIBtn_Go.gameObject.GetComponent<UIFlashBtn>();
			if(null != mFlashAni)
			{
				mFlashAni.StartFlash();
			}

			if(AutoMode.AUTO_MODE_HANDUP_AUTO == mAutoMode)
			{
				mAutoMode=AutoMode.AUTO_MODE_NORMAL;
				Invoke("FreeGameDelay",1.5f);
			}
			else
			{
				SwitchStartOrStopAuto(false);
			}

			PlayMusic(MusicKind.MUSIC_BELL);//播放进入的钟声
		}

		/// <summary>
		/// Restores hang-up auto after the pause set in ShowFreeGameTip.
		/// </summary>
		private void FreeGameDelay()
		{
			mRollLogic.SetAutoStop (true, false);
			mAutoMode=AutoMode.AUTO_MODE_HANDUP_AUTO;
		}

		private bool IsAutoPlay()
		{
			 return IsAutoRun();
		}

		//播放下一个线
		private void ShowSinglePrizeInfoOver()
		{
				PlayLineAnimationAni (mCurPlayLineIndex,0);
				ShowPrizeLine (mPrizeLines[mCurPlayLineIndex],false);

				mCurPlayLineIndex++;
				//每个点只获取一次信息会导致CurPlayLineIndex可能在MaxLoopCount=2的时候超出界限Assert
				//那么需要对这个界限进行检测
				if(mCurPlayLineIndex >= 25 || mCurPlayLineIndex >= mPrizeLineCount )
				{
					mCurPlayLineIndex=0;
					mLoopPlayLineCount++;
					if(1<=mLoopPlayLineCount && CanOperate() && IsAutoRun (false)) //两个线循环回来 自动时候执行
					{
						if(0<mWinMoney)
						{
							AddMoneyToSelf();
						}
						else
						{
							IsAutoRun();
							SendAskToServer();
						}
					}
					else
					{
						Invoke("ShowSinglePrize",1);
					}
				}
				else
				{
					Invoke("ShowSinglePrize",1);
				}
		}

		//单机自动转动
		private void AutoRun()
		{
			// Spins only if CanRun passes; it also clears looped auto when money is short.
			if (CanRun()) 
			{
				SendAskToServer();
			}
		}

		#region//PoolAni
		//播放单个动画，包括大中小奖池
		private void PlaySinglePoolAni(UISpriteAnimation UISpriteObj, bool bPlay = true)
		{
			// Shows the pool sprite and restarts both the sprite animation and its TweenScale, so
			// a repeated hit plays from the first frame.
			UISpriteObj.gameObject.SetActive(bPlay);
			TweenScale mTweenScale=UISpriteObj.gameObject.GetComponent<TweenScale>();
			if(bPlay)
			{
				UISpriteObj.ResetToBeginning();
				mTweenScale.ResetToBeginning();
			}
		}
		
		private void StopPoolAni()
		{
			this.UI_PoolBigAni.gameObject.SetActive(false);
			this.UI_PoolMiddleAni.gameObject.SetActive(false);
			this.UI_PoolSmallAni.gameObject.SetActive(false);
		}
		
		
		//参数说明：1大中小奖池
		private void PlayPoolAni(byte BigPool,byte MiddlePool,byte SmallPool)
		{
			// Plays the sprite for each pool whose flag is non-zero, then the coin particles.
			if(0<BigPool)
				PlaySinglePoolAni(UI_PoolBigAni);
			if(0<MiddlePool)
				PlaySinglePoolAni(UI_PoolMiddleAni);
			if(0<SmallPool)
				PlaySinglePoolAni(UI_PoolSmallAni);
			PlayPoolPartcile();
		}
		
		private void PlayPoolPartcile(string FuncName="StopPoolPartcile")
		{
			// Loads the coin particle once. Each play schedules FuncName, by default
			// StopPoolPartcile, for when the particles have finished: duration plus start
			// lifetime.
			if(GO_PoolParticle==null)
			{
				LoadingObject("/Prefab/Game/Particle_Coin.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GO_PoolParticle = Object.Instantiate (obj) as GameObject;
					GO_PoolParticle.transform.parent=PanelSecond.transform;
					GO_PoolParticle.transform.localPosition=new Vector3(0.0f,-154.0f,-42.0f);
					GO_PoolParticle.transform.localScale=new Vector3(450.0f,450.0f,450.0f);
					GO_PoolParticle.particleSystem.Play();
					Invoke(FuncName,GO_PoolParticle.particleSystem.duration + GO_PoolParticle.particleSystem.startLifetime);
				},
				"Particle_Coin"
				);
			}
			else
			{
				GO_PoolParticle.particleSystem.Play();
				Invoke(FuncName,GO_PoolParticle.particleSystem.duration + GO_PoolParticle.particleSystem.startLifetime);
			}
		}
		
		//播放礼花效果
		private void PlayFirewordAni(bool bShow=true)
		{
			// Loads the firework prefab once and keeps its Firework child; later calls only toggle
			// it.
			if(UI_FireworksAni==null)
			{
				LoadingObject("/Prefab/Game/Partical_Firework.u3d",true,
				              delegate(UnityEngine.Object obj)
				              {
					GameObject CacheObj = Object.Instantiate (obj) as GameObject;
					CacheObj.transform.parent=PanelSecond.transform;
					CacheObj.transform.localPosition=Vector3.zero;
					CacheObj.transform.localScale=Vector3.one;
					UI_FireworksAni=CacheObj.transform.FindChild("Firework").GetComponent<UISpriteAnimation>();
					UI_FireworksAni.gameObject.SetActive(bShow);
				},
				"Partical_Firework"
				);

			}
			else
			{
				UI_FireworksAni.gameObject.SetActive(bShow);
			}
		}
		#endregion
		
		private void StopPoolPartcile()
		{
			// Ends the jackpot pause: roll tips and roll music resume, mPlayPoolAni clears so
			// Update moves the reels again, and the looped pool sound stops.
			StartShowRollTip();
			mPlayPoolAni=false;
			StopPoolAni();
			mRollLogic.PlayRollMusic();
			if(mPoolMusicId!=-1)
			{
				if(null!=m_MusicPlay)
				{
					m_MusicPlay.StopGameSound(mPoolMusicId);
				}
				mPoolMusicId=-1;
			}
		}

		private void LoadSpriteObjectAni(byte Kind)
		{
			// Kind 8 means no animation. A slot that is already filled is not loaded again. Kinds
			// 0 to 7 map to the prefab names below in order.
			if(Kind == (byte)8 || mSpriteAniObject[Kind] != null)
			{
				return;
			}
			//0小，1大
			string[] TempPrefabName=new string[]{"Ani_Coin_Small","Ani_Coin_Big",
				"Ani_Tongqian","Ani_Wealth_Small","Ani_Wealth","Ani_Long","Ani_Kongque"
				,"Game_CaiJinNote"
				};
			string mPath = "/Prefab/NGUI/" + TempPrefabName [Kind]+".u3d";
			LoadingObject(mPath,true,
			              delegate(UnityEngine.Object obj_)
			              {
				GameObject CacheObj = Object.Instantiate (obj_) as GameObject;
				if(null==CacheObj)
				{
					return ;
				}
				CacheObj.transform.parent=PanelSecond.transform;
				CacheObj.transform.localPosition=Vector3.zero;
				CacheObj.transform.localScale=Vector3.one;

				mSpriteAniObject[Kind]=CacheObj;
				CacheObj.SetActive(false);
			},
			TempPrefabName[Kind]
			);
		}

		private GameObject GetAnimationObject(byte Index)
		{
			// Returns null for kinds past the 8 slots. An empty slot starts a load, and the value
			// stays null until the load callback has stored the instance.
			if(mSpriteAniObject.Length <= Index)
			{
				return null;
			}
			if(mSpriteAniObject[Index]== null)
			{
				LoadSpriteObjectAni(Index);
			}
			return mSpriteAniObject[Index];
		}
		
		private void PlayFreeGameAni(bool bPlay=true,int PlayCount=1)
		{
			// Slot 6 holds the free-game animation. SendAskToServer hides it at each new spin.
			GameObject SpriteObject=GetAnimationObject(6);
			if(SpriteObject==null)
			{
				return;
			}
			SpriteObject.SetActive(bPlay);

			PlaySpriteAnimation spriteAnimation =SpriteObject.transform.FindChild("Animation").gameObject.GetComponent<PlaySpriteAnimation>();
			spriteAnimation.Play(PlayCount, bPlay);
		}

		private void SetCenterWinMoney()
		{
			// Writes the spin's win onto the label of the current prize-kind animation. Nothing
			// happens when there is no win or no object.
			if (mWinMoney <= 0)
			{
				return;
			}
			GameObject SpriteObject=GetAnimationObject(GetPrizeKind());
			if(SpriteObject==null)
			{
				return;
			}
			Transform mT = SpriteObject.transform.FindChild("Label");
			if(null==mT)
			{
				Debug.Log("SetCenterWinMoney");
			}
			mT.gameObject.GetComponent<UILabel>().text = mWinMoney.ToString ();
			mT.gameObject.SetActive(true);
		}
		
		private void HideCeterWinMoney()
		{
			// Hides that label at each spin reply and before a prize animation starts.
			GameObject SpriteObject=GetAnimationObject(GetPrizeKind());
			if(SpriteObject==null)
			{
				return;
			}
			Transform mT = SpriteObject.transform.FindChild("Label");

			if(mT!=null)
			{
				mT.gameObject.SetActive(false);
			}
		}
		#region PrizeAni
		private byte GetPrizeKind()
		{
			// Chooses the prize animation by total odds: below 4 gives 8 (none), 4 to 6 gives slot
			// 2, 7 to 10 gives slot 4, above 10 gives slot 5.
			byte PrizeKind=8;

			Debug.Log("GetPrizeKind mWinPoint="+mWinPoint);
			if(mWinPoint < 4)
			{
				return PrizeKind;
			}

			if(mWinPoint <= 6)
			{
				PrizeKind=2;
			}
			else if(mWinPoint <= 10)
			{
				PrizeKind=4;
			}
			else
			{
				PrizeKind=5;
			}
			return PrizeKind;
		}

		
		private float PlayPrizeParticle(GameObject Obj,bool bFlag=false)
		{
			// Plays the child Particle_Coin and any nested Particle_Star. Returns duration plus
			// start lifetime, or -1 if the coin child is missing.
			Transform T;
			float PlayTime=0;
			T = Obj.transform.FindChild("Particle_Coin");
			if (null == T)
			{
				return -1;
			}

			PlayTime=T.particleSystem.duration + T.particleSystem.startLifetime;
			T.gameObject.particleSystem.Play();
			
			T = T.FindChild("Particle_Star");
			if (null != T)
			{
				T.gameObject.particleSystem.Play();
			}
			
			return PlayTime;
		}

		private void PlayPrizeMusic()
		{
			//播放声音
			int PrizePoint = GetPrizePoint ();
			// Four sound levels by total odds: up to 10, up to 30, up to 50, and above 50.
			if (PrizePoint <= 0) {
					return;		
			}
			if (PrizePoint <= 10) {
					PlayMusic(MusicKind.MUSIC_PRIZE_1);
			} else if (PrizePoint <= 30) {
					PlayMusic(MusicKind.MUSIC_PRIZE_2);
			} else if (PrizePoint <= 50) {
					PlayMusic(MusicKind.MUSIC_PRIZE_3);
			} else {
					PlayMusic(MusicKind.MUSIC_PRIZE_4);
			}
		}
		
		private bool PlayPrizeAnimation(bool bPlay=true)
		{
			// Starts the prize animation and schedules OverPlayPrizeAnimation_Sucess after its
			// length. Returns false when nothing can be played, and the caller then moves on at
			// once.
			byte PrizeIndex=GetPrizeKind();
			Debug.Log("PlayPrizeAnimation  PrizeKind=" + PrizeIndex);
			if(PrizeIndex>5)
			{
				return false;
			}
			
			GameObject Obj=GetAnimationObject(PrizeIndex);
			if(Obj == null)
			{
				return false;
			}
			Obj.SetActive(bPlay);
			if(!bPlay)
			{
				return false;
			}

			HideCeterWinMoney();
			float PlayTime=0;
			//针对不同的动画设置，获取动画时间，开始播放动画，动画完成后，执行 OverPlayPrizeAnimation函数
			if(PrizeIndex <= 1)
			{
				//播放粒子特效
				PlayTime=PlayPrizeParticle(Obj);
				if(PlayTime<0.0001f)
				{
					return false;
				}
			}
			else if(PrizeIndex == 2)
			{

				// Slot 2 plays particles but always waits a fixed 4.5 seconds, whatever the
				// particle length. Slots 3 and 4 take 3 seconds and slot 5 takes 4.3.
				PlayTime=PlayPrizeParticle(Obj);
				PlayTime=4.5f;
				if(PlayTime<0)
				{
					return false;
				}
			}
			else if(PrizeIndex <= 4)
			{
				UISpriteAnimation mUISpriteAni =Obj.transform.FindChild("Animation").gameObject.GetComponent<UISpriteAnimation>();
				mUISpriteAni.ResetToBeginning();
				//播放纹理特效
				Obj.animation.Play();
				PlayTime=3.0f;
			}
			else if(PrizeIndex == 5)
			{
				//播放纹理特效
				Obj.animation.Play();
				PlayTime=4.3f;
			}
			else
			{
				return false;
			}

			Debug.Log("PlayPrizeAnimation  1  DelayTime="+PlayTime);
			Invoke("OverPlayPrizeAnimation_Sucess",PlayTime);

			return true;
		}


		/// <summary>
		/// Replays the prize particles and continues after their length.
		/// </summary>
		private void DelayPlayPrizeParticle()
		{
			byte PrizeIndex=GetPrizeKind();
			if(PrizeIndex>5)
			{
				return;
			}

			GameObject Obj=GetAnimationObject(PrizeIndex);
			if(Obj == null)
			{
				return;
			}
			float PlayTime=PlayPrizeParticle(Obj,true);
			if(PlayTime<0)
			{
				Debug.Log("DelayPlayPrizeParticle");
			}
			Invoke("OverPlayPrizeAnimation",PlayTime);
		}

		//设置为结束动画 播放完毕动画执行PlayTime时间后执行
		private void OverPlayPrizeAnimation_Sucess()
		{
			// Hides the prize animation, then starts the line replay through
			// OverPlayPrizeAnimation.
			GameObject Obj=GetAnimationObject(GetPrizeKind());
			if(Obj == null)
			{
				Debug.Log("OverPlayPrizeAnimation");
				return;
			}
			Obj.SetActive(false);

			OverPlayPrizeAnimation();
		}
		
		
		/// <summary>
		/// Starts the line replay, returns to line selection and, when free spins end, shows the
		/// free-game total until it is closed.
		/// </summary>
		private void OverPlayPrizeAnimation()
		{

			StartShowSinglePrize();
			
			mGameState = GameState.PLAY_STATE_SELECTLINE;
			if(4 == mFreeGame)
			{
				Debug.Log(" mWinMoney: "  + mWinMoney);
				if(IsAutoRun (false))
				{
					if(0 < mFreeMoney)
						ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false);
					else 
						ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false);
				}
				else
				{
					ShowBoxMsg("免费游戏总赢: " + mFreeMoney, -1, false);
				}
				
			}
		}
		
		#endregion

		private void ShowPoolTip(int Money,byte BigPool,byte MidPool,byte SmallPool)
		{
			// Shows the pool note (slot 7) with the amount, then switches to the pool animation
			// after 2 seconds. If the note cannot be found, the pause ends at once through
			// StopPoolPartcile.
			if(Money<=0)
			{
				Debug.Log("ShowPoolTip  1");
				return;
			}

			GameObject Tobj=GetAnimationObject(7);
			if(Tobj == null)
			{
				Debug.Log("ShowPoolTip  1");
				Invoke("StopPoolPartcile",0);
				return;
			}
			Tobj.SetActive(true);

			Transform mT = Tobj.transform.FindChild("Note");
			if(null==mT)
			{
				Debug.Log("ShowPoolTip  2");
			}

			// All three textures are requested together the first time slot 0 is empty.
			if(mSpriteAniTexture[0]==null)
			{
				LoadingUI("/Texture/Game/Note_Small.u3d",true,
				          delegate(object obj_)
				          {
					mSpriteAniTexture[0] = obj_ as Texture;
				}
				);
				LoadingUI("/Texture/Game/Note_Big.u3d",true,
				          delegate(object obj_)
				          {
					mSpriteAniTexture[1] = obj_ as Texture;
					
				}
				);
				LoadingUI("/Texture/Game/Note_Super.u3d",true,
				          delegate(object obj_)
				          {
					mSpriteAniTexture[2] = obj_ as Texture;
				}
				);
			}
			UITexture mTexture=mT.gameObject.GetComponent<UITexture>();
			mTexture.alpha = 255;
			// The largest pool hit chooses both the texture and mPoolIndex, which later selects
			// animation slot 3, 4 or 5.
			if(0<BigPool)
			{
				mTexture.mainTexture=mSpriteAniTexture[2];
				mPoolIndex=2;
			}
			else if(0<MidPool)
			{
				mTexture.mainTexture=mSpriteAniTexture[1];
				mPoolIndex=1;
			}
			else if(0<SmallPool)
			{
				mTexture.mainTexture=mSpriteAniTexture[0];
				mPoolIndex=0;
			}
			else
			{
				Debug.Log("ShowPoolTip  3");
				return;
			}

			mT=mT.FindChild("Label");
			if(null==mT)
			{
				Debug.Log("ShowPoolTip  4");
			}
			mT.gameObject.GetComponent<UILabel>().text=Money.ToString();
			// The looped pool sound id is kept, so the pause can stop that sound when it ends.
			Invoke("PlayPoolAnimation",2);

			//播放中奖动画
			if(0<BigPool)
				PlaySinglePoolAni(UI_PoolBigAni);
			if(0<MidPool)
				PlaySinglePoolAni(UI_PoolMiddleAni);
			if(0<SmallPool)
				PlaySinglePoolAni(UI_PoolSmallAni);

			//播放中奖声音连续播放
			mPoolMusicId=PlayMusic(MusicKind.MUSIC_POOL);
		}

		private void PlayPoolAnimation()
		{
			// Hides the note and plays the pool animation in slot 3+mPoolIndex. Slots 3 and 4 also
			// restart a sprite animation. The pause ends after 4.3 seconds for the big pool,
			// otherwise after 3.
			GameObject Obj=null;
				Obj=GetAnimationObject(7);
				if(Obj == null)
				{
					Debug.Log("PlayPoolAnimation  1");
					return;
				}
				Obj.SetActive(false);
		
			Obj=GetAnimationObject ((byte)(3+mPoolIndex));
			if(Obj == null)
			{
				Debug.Log("PlayPoolAnimation  2");
				StopPoolPartcile();
				return;
			}
			Obj.SetActive(true);

			if(mPoolIndex < 2)
			{

				UISpriteAnimation mUISpriteAni =Obj.transform.FindChild("Animation").gameObject.GetComponent<UISpriteAnimation>();
				mUISpriteAni.ResetToBeginning();
			}

			Animation mAnimation = Obj.GetComponent<Animation>();
			mAnimation.Play();
			if(mPoolIndex == 2)
			{
				Invoke("OverPoolAnimation",4.3f);
			}
			else
			{
				Invoke("OverPoolAnimation",3f);
			}
			
		}

		private void OverPoolAnimation()
		{
				// Hides the pool animation and ends the jackpot pause just as StopPoolPartcile
				// does.
				GameObject Obj=GetAnimationObject ((byte)(3+mPoolIndex));
				if(Obj == null)
				{
					Debug.Log("PlayPoolAnimation  2");
					return;
				}
				Obj.SetActive(false);
			StopPoolAni();

			StartShowRollTip();

			mPlayPoolAni=false;
			mRollLogic.PlayRollMusic();
			if(mPoolMusicId!=-1)
			{
				if(null!=m_MusicPlay)
				{
					m_MusicPlay.StopGameSound(mPoolMusicId);
				}
				mPoolMusicId=-1;
			}
		}
		
		//加载动画
		private void LoadingUI(string path,bool isCommon,Myevents envents)
		{
			// Every clip and texture in this class is loaded through this method. The asset
			// reaches the callback when the download coroutine finishes.
			StartCoroutine(VALVIVO_Dwnload.DownLoadAsset(path, isCommon, envents));
		}
		
		//加载动画
		private void LoadingObject(string path,bool isCommon,Myevents2 envents,string Objectname)
		{
			// Every prefab in this class is loaded through this method. The callback runs when the
			// coroutine finishes, and callers cache what it creates.
			StartCoroutine(VALVIVO_Dwnload.LoadAsset(path, isCommon, envents,Objectname));
		}
		
		#region override
		/// <summary>
		/// Finds the scene's instance on first access and caches it in the static field.
		/// </summary>
		public static GameUIManager_12101100 Instance
		{
			get
			{
				if (myInstance == null) 
				{
					myInstance = FindObjectOfType(typeof(GameUIManager_12101100)) as GameUIManager_12101100;
				}
				return myInstance;
			}
		}
		#endregion
	}

}
