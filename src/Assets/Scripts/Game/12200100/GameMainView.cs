/*
 * Runs the client side of a round-based betting game. It loads audio and UI prefabs from asset
 * bundles, binds the bet controls, and then receives server messages through HandleData. The
 * initial snapshot goes to OnSetGameStation and each phase change goes to OnUpdateGameStation.
 * Parsed values are stored in the GameMainMgr_12200100 singleton (Station, Base, ChipTypes,
 * MyXiaChip, ResultList, AllNoteMoney, WinLoseMoney), and the labels are rebuilt from there. Other
 * panels are driven by string notifications sent through gameFacade. ResLoadAndInit must finish
 * first: it sets gameFacade, xiaZhuController and the clip arrays, and it calls
 * GameBase_StartListenData only at its end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game_12200100;
/// <summary>
/// One scene object serves as the view. Static callers reach it through the Instance property,
/// which finds it lazily and caches it in myInstance.
/// </summary>
public class GameMainView_12200100 : GameBase {
    public Transform Icon_Team;
    /// <summary>
    /// Assigned in ResLoadAndInit from the scene object named Icon_Team. It runs the prize lamp
    /// animations, resets the car icons through InitCarTeam, and supplies the prize points used for
    /// the settlement display.
    /// </summary>
    [HideInInspector]
	public BlinkController Blink_Controll; //闪动控制思绪
	
    /// <summary>
    /// These four buttons and UIChange_Chip are overwritten in ResLoadAndInit by children found
    /// under the pad or phone bet-control node, so any inspector assignment is replaced.
    /// </summary>
    public UIButton UIBtn_Auto;
    public UIButton UIBtn_AutoCancel;
    public UIButton UIBtn_Xuya;
    public UIButton UIBtn_Clear;

    public UIChangeChip UIChange_Chip;

    //外部变量
    public GameObject Xiazhu_Collider; 
    public GameObject History_Team;
    public GameObject Pre_Game_KJ;
  
	//BaseXiaZhuList，
	public List<UIButton> XiaZhuBtnList; //下注总按钮列表
	/// <summary>
	/// Each list is aligned with XiaZhuBtnList by index. Base labels show Base[i] and chip labels
	/// show MyXiaChip[i]. The three areas after the first twelve are addressed as 12 plus the ZXH
	/// result value.
	/// </summary>
	public List<UILabel> XiaZhuBaseList; //下注按钮显示的底分
	public List<UILabel> XiaZhuChipList; //下注按钮显示的筹码

	public UILabel Total_Chips;
	public UILabel Win_Chips;
    public UISprite Win_Chips_Bg;

    /// <summary>
    /// Rebuilt from GameMainMgr_12200100.Instance.ResultList whenever history is parsed or an
    /// opening animation completes.
    /// </summary>
    public UIResult UI_Result; //游戏历史结果

    /// <summary>
    /// StartClock always starts both clocks together with the same timeout.
    /// </summary>
    public UIClock UI_Clock;
    public UIClock UI_Clock_Controller;

    public GameObject GO_CenterPrize;

    public GameObject Obj_Head;

    [HideInInspector]
    public GameObject Panel_Second;

    private UIRewardSelect UI_Select = null; //开奖之后的 选择

    /// <summary>
    /// Holds only the amount from the latest ASS_SECOND_PRIZE reply. ShowSelectPrize reads it two
    /// seconds later; the running total is kept separately in the manager's WinLoseMoney.
    /// </summary>
    private int WinLoseMoney; //选择的时候赢了多少
	public UIButton UIBtn_Zhankai;

	public UIButton UIBtn_shouqi;

	 private UIXiaZhuController xiaZhuController;

	/// <summary>
	/// Each name is both the asset bundle file name and the lookup key. Its position must match the
	/// slot that LoadingAudioList fills in BGMList, so adding a name requires a matching bundle
	/// under /Audio/BGM/.
	/// </summary>
	private string[] BGMListStr = new string[] { "bg","CAIJIN_BG","DSYDSX_BG","FanBei_BG","loading"};
	/// <summary>
	/// Card_0 through Card_11 are chosen by PlayCardPrizeEffectAudio from a result index in the
	/// range 0 to 11.
	/// </summary>
	private string[] EffectListStr = new string[] { "auto","bank1","bank2","bet","bomb","bonus1_00_10","bonus2","Card_0","Card_1","Card_2","Card_3","Card_4","Card_5","Card_6","Card_7","Card_8","Card_9","Card_10","Card_11","click","countdown","empty","end","loopbw","repeat","result","start","switch","win","yanhua","ZHX0","ZHX1","ZHX2"};
	public GameObject Pannel;
	/// <summary>
	/// Loop clips are loaded from /Audio/Game/Loop/ into LoopList at the same positions as these
	/// names.
	/// </summary>
	private string[] LoopStr = new string[] { "loop","loopbw"};

    private GameFacade gameFacade;
    /// <summary>
    /// Receives four bytes copied from the mSpecial array of an opening-phase message, in both the
    /// snapshot and the update paths.
    /// </summary>
    public byte[] mSpecialList;
    /// <summary>
    /// Set true once, when the first betting-phase message hides the loading scene. Until then
    /// PlayEffect is silent, and the opening phase does not activate Pannel.
    /// </summary>
    private bool isDestroyLoadingFlag;
    /// <summary>
    /// Taken from the ShowHead byte of the station header. When false, the three seat handlers
    /// return without sending any notification.
    /// </summary>
    private bool mShowHead;
    /// <summary>
    /// Filled by the prefab-loading callback in ResLoadAndInit and destroyed in OnDestroy.
    /// </summary>
    public GameObject History_pre;
    private UIButton UIBtn_Exit;
    public Transform PannelFirst_Game_Group;
    public Transform PannelSecond_Game_Group;
    public Transform PannelFirst_Xiazhu_Control;

	public AudioClip[] BGMList;
	public AudioClip[] EffectList;
	public AudioClip[] LoopList;

	/// <summary>
	/// Linear search that returns the first matching position, or -1 if the name is absent. The
	/// Play methods index their clip arrays directly with the result, so an unknown name causes an
	/// IndexOutOfRangeException rather than silence.
	/// </summary>
	public int GetAudioIndex(string name, string[] Strlist)
	{
		for (int i = 0; i < Strlist.Length; i++)
		{
			if (name.Equals(Strlist[i]))
			{
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// The clip found at the name's position in BGMListStr is passed to AudioManager together with
	/// the name itself.
	/// </summary>
	public void PlayBGM(string name)
	{
		AudioClip mAudioClip = BGMList[GetAudioIndex(name, BGMListStr)];
		AudioManager.PlayBGM(name, mAudioClip);
	}

	public void PlayEffect(string name)
	{
		// Effects are dropped, not queued, while the loading scene is still up, so button sounds
		// during loading play nothing.
		if(!isDestroyLoadingFlag)
		{
			return;
		}
		AudioClip mAudioClip = EffectList[GetAudioIndex(name, EffectListStr)];

		AudioManager.PlayEffectAudio(name, mAudioClip);
	}

	/// <summary>
	/// Same lookup as PlayBGM, but against LoopStr and LoopList.
	/// </summary>
	public void PlayLoopAudio(string name)
	{
		AudioClip mAudioClip = LoopList[GetAudioIndex(name, LoopStr)];
		AudioManager.PlayLoopAudio(name, mAudioClip);
	}
	private static GameMainView_12200100 myInstance;

	#region GameBase接口
	/// <summary>
	/// Runs before Start, so the GameBase setup is in place before anything else on this object
	/// executes.
	/// </summary>
	void Awake()
	{
		GameBase_Init();
	}

    private void Update()
    {
        // In Unity, Escape also fires for the Android back key, so both routes lead to the same
        // exit confirmation.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnBtn_Exit();
        }
    }
 

    /// <summary>
    /// Adds the bank transfer amount (negative when withdrawing from the game balance) to the
    /// displayed temporary balance, then redraws the user panel.
    /// </summary>
    public override void CheckBankMoney(int money)
    {
        UseInfoView.Instance.GameTempMoney += money;
        UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);
    }

    public override void Action_ResetBGVolume()
    {
        AudioManager.ChangeMusicVolume();
    }

    // 加载资源
    public IEnumerator LoadingAudioList()
    {
        // Sizing each clip array from its name list keeps index i in both arrays referring to the
        // same sound.
        BGMList  = new AudioClip[BGMListStr.Length];
        EffectList = new AudioClip[EffectListStr.Length];
        LoopList = new AudioClip[LoopStr.Length];
        // 加载背景音乐
        for (int i = 0; i < BGMListStr.Length; i++)
        {
            // Bundles load one at a time, each waiting on its own request, so total load time is
            // the sum over all files. For example, "bg" resolves to the room's path plus
            // "/Audio/BGM/bg.u3d".
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/BGM/" + BGMListStr[i] + ".u3d"));
            yield return assets;
            // Unload(false) frees the bundle's compressed data but keeps the clip already
            // extracted from mainAsset, so the array entry stays usable.
            BGMList[i] = assets.assetBundle.mainAsset as AudioClip;
            assets.assetBundle.Unload(false);
        }

        // 加载音效
        for (int i = 0; i < EffectListStr.Length; i++)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Game/Effect/" + EffectListStr[i] + ".u3d"));
            yield return assets;
            EffectList[i] = assets.assetBundle.mainAsset as AudioClip;
            assets.assetBundle.Unload(false);
        }

        // 加载循环播放音效
        for (int i = 0; i < LoopStr.Length; i++)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID, true, "/Audio/Game/Loop/" + LoopStr[i] + ".u3d"));
            yield return assets;
            LoopList[i] = assets.assetBundle.mainAsset as AudioClip;
            assets.assetBundle.Unload(false);
        }
    }

    //加载资源，初始化
    public IEnumerator ResLoadAndInit()
    {
        // The mediator must be registered and gameFacade assigned before data listening starts at
        // the end of this coroutine, because every state handler sends notifications through
        // gameFacade.
        gameFacade = GameFacade.Instance as GameFacade;
        gameFacade.RegisterMediator(new GameMainViewMediator(this));

        // Pad devices use a separate bet-control hierarchy. Every FindChild path below and the
        // GameObject.Find for the controller depend on this name.
        string Str_Xiazhu_Control = ConfigInfo.IsPad ? "Xiazhu_Control_Pad" : "Xiazhu_Control";

        //下注控制界面 绑定对象
        UIBtn_Auto = PannelSecond_Game_Group.FindChild( Str_Xiazhu_Control + "/Button_Auto").gameObject.GetComponent<UIButton>();
        UIBtn_AutoCancel = this.PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_AutoCancel").gameObject.GetComponent<UIButton>();
        UIBtn_Xuya = this.PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_Xuya").gameObject.GetComponent<UIButton>();
        UIBtn_Clear = this.PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_Clear").gameObject.GetComponent<UIButton>();

        UIChange_Chip = this.PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/CM").gameObject.GetComponent<UIChangeChip>();

        //下注按钮区域
        var xiazhu = (PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control).gameObject.GetComponent<Game_12200100.UIXiaZhuController>());

        // If the node has no UIXiaZhuController, the three lists keep whatever the inspector
        // assigned, and the loops below still iterate over them.
        if (xiazhu != null)
        {
            XiaZhuBtnList = xiazhu.XiaZhuBtnList;
            XiaZhuBaseList = xiazhu.XiaZhuBaseList;
            XiaZhuChipList = xiazhu.XiaZhuChipList;
        }

        UIBtn_Zhankai = PannelFirst_Game_Group.FindChild("Game_Group/Button_Zhankai").gameObject.GetComponent<UIButton>();

        if (UIBtn_Zhankai == null)
        {
            Debug.LogError("加载Button_Zhankai资源失败");         
        }

        if (UIBtn_shouqi == null)
        {
            Debug.LogError("加载Shouqi_btn资源失败");
        }


        // GameObject.Find searches the whole scene for an active object with this name, unlike the
        // FindChild lookups above, which are relative to PannelSecond_Game_Group.
        xiaZhuController = GameObject.Find(Str_Xiazhu_Control).GetComponent<UIXiaZhuController>();

        if (xiaZhuController == null)
        {
            Debug.LogError("初始化UIXiaZhuController资源失败");
        }

        Total_Chips = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Total_Team/Label_All").gameObject.GetComponent<UILabel>();

        GameObject GO = new GameObject("Win_Chips");
        GO.transform.parent = this.transform;
        
        Blink_Controll = GameObject.Find("Icon_Team").GetComponent<BlinkController>();

        Panel_Second = GameObject.Find("PanelSecond").gameObject;

        UIBtn_Exit = PannelFirst_Game_Group.FindChild("Game_Group/Button_Exit").gameObject.GetComponent<UIButton>();
        if (UIBtn_Exit != null)
        {
            EventDelegate.Set(UIBtn_Exit.onClick, OnBtn_Exit);
        }


        // Blink components are added to every icon first, so that the lights can then be switched
        // off and later blinks have a target.
        CommonTool.AddBlinkAllIcon(Icon_Team);

        CommonTool.CloseAllIconLight(Icon_Team,0);

		

		EventDelegate.Set(UIBtn_Auto.onClick, OnAutoBetBtnPress);
		EventDelegate.Set(UIBtn_AutoCancel.onClick, OnAutoCancelBtnPress);
		EventDelegate.Set(UIBtn_Xuya.onClick, OnContinueBetBtnPress);
		EventDelegate.Set(UIBtn_Clear.onClick, OnCancelBetBtnPress);

		EventDelegate.Set(UIBtn_Zhankai.onClick, OnZhankaiPress);
		EventDelegate.Set(UIBtn_shouqi.onClick, OnShouqiPress);
        
        // Each bet button gets a UIXiaZhu that knows its area index, this view, and its two
        // labels. The base and chip lists must be at least as long as the button list.
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            UIXiaZhu script = XiaZhuBtnList[i].gameObject.AddComponent<UIXiaZhu>();
            script.Index = i;
            script.MainVeiw = this;
            script.LabelBase = XiaZhuBaseList[i];
            script.LabelChip = XiaZhuChipList[i];
        }

        // Starting every chip label at "0" matters because OnAnimationComplete and
        // PlayAccountAnimation read these labels back with int.Parse to decide whether the player
        // bet on a winning area.
        for (int index = 0; index < XiaZhuChipList.Count; index++)
        {
            XiaZhuChipList[index].text = "0";
        }

		for (int index = 0; index < XiaZhuBaseList.Count; index++)
		{
			XiaZhuBaseList[index].text = "0";
		}

        UIChange_Chip.initNoteChip();

        //加载游戏历史记录
        yield return StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(false, "/Prefab/Game/Item_History.u3d", (go_) =>
        {
            // The history item prefab is kept inactive as a template, and OnDestroy destroys it.
            History_pre = go_;
			go_.SetActive(false);
            Debug.LogError("实例化资源  "+go_.name);
        }, NetWServer.Instance.CurrentRoomInfo.uNameID));
        

        //加载 音频
        yield return StartCoroutine(LoadingAudioList());

        // This runs only after the prefab and audio coroutines complete. Listening starts after
        // it, so the first state message that calls PlayBGM finds loaded clips.
        UseInfoView infoView = (Instance.PannelFirst_Game_Group.FindChild("Game_Group").GetComponent<UseInfoView>());
        infoView.ResLoad();

        //等等数据监听 有事件过了
        GameBase_StartListenData();
    }


    /// <summary>
    /// Used as the OK callback when quitting is refused, so the box only closes.
    /// </summary>
    void OnBtn_NULL()
    {
    }

    /// <summary>
    /// Quitting is refused while the manager shows any bet placed this round. Otherwise the
    /// confirmation box calls GameBase_QuitGame on OK.
    /// </summary>
    void OnBtn_Exit()
    {
        if (GameMainMgr_12200100.Instance.AllNoteMoney > 0)
        {
            Loading.Instance.ShowBoxMsg("您已经下注！请等待开奖后再退出！", OnBtn_NULL, false, false, false, false);
        }
        else
        {
            Loading.Instance.ShowBoxMsg("是否退出游戏？", GameBase_QuitGame, false, false, false, false);

        }
    }



    /// <summary>
    /// mShowHead is still false here unless a station message arrived earlier; OnSetGameStation
    /// reactivates Obj_Head when the server enables heads.
    /// </summary>
    IEnumerator Start()
    {
        Obj_Head.SetActive(mShowHead);

			Singleton<GameStart>.Instance.FuckStart(this);

        yield return new WaitForSeconds(1.0f);
       
    }

    /// <summary>
    /// Sends a header-only request with the given main and assistant IDs to the W_SERVER
    /// connection.
    /// </summary>
    public void SendGameData(int mainID, int assitID)
    {
        NetController.Instance.SendData(mainID, assitID, ServerTypes.W_SERVER);
    }

    IEnumerator UserSitDown()
    {
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForEndOfFrame();



        Debug.LogError("暂时注释，需要修复");

        DeskInfo myDeskInfo = null;
        for (int i = 0; i < myDeskInfo.DeskUsers.Length; i++)
        {
            if (myDeskInfo.DeskUsers[i] != null)
            {
                this.UserInfoMgr_OnUserSitDown(myDeskInfo.DeskUsers[i]);
            }
        }
    }

    public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
        base.Action_RefleshUserInfo(userInfo);
    }

    /// <summary>
    /// Stations above 7 are rejected before any notification. When the seated user is the local
    /// player, two requests follow: main ID 150 with assistant 1, then the game-message main ID
    /// with assistant 1.
    /// </summary>
    public override void Action_UserSit(SUserBaseInfo userInfo)
    {
        Debug.LogError("Action_UserSit" + userInfo.szNickName);
        PlayerTable playerInfo = new PlayerTable();
        playerInfo.bBoy = userInfo.bBoy;
        playerInfo.iNick = userInfo.szNickName;
        playerInfo.Index = userInfo.iDeskStation;

        if(playerInfo.Index>7)
        {
            Debug.LogError("错误：table.Index== "+playerInfo.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);

        if (userInfo.uiUserID == CommonBase._MyUserInfo.uiUserID)
        {
            Debug.Log("玩家坐下！！！！ 2222222222");
            this.SendGameData(150, 1);
            this.SendGameData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, 1);
        }
    }

    /// <summary>
    /// Mirrors Action_UserSit but hides the seat, and sends no requests.
    /// </summary>
    public override void Action_UserLeft(SUserBaseInfo userInfo)
    {
        base.Action_UserLeft(userInfo);

        PlayerTable playerInfo = new PlayerTable();
        playerInfo.bBoy = userInfo.bBoy;
        playerInfo.iNick = userInfo.szNickName;
        playerInfo.Index = userInfo.iDeskStation;

        if (playerInfo.Index > 7)
        {
            Debug.LogError("错误：table.Index== " + playerInfo.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", playerInfo);

    }

    #endregion GameBase接口

    #region 玩家博弈

    /// <summary>
    /// Hides every seat, then re-shows users by the same rules as UserInfoMgr_OnUserSitDown.
    /// Example: if my station is 10 and another user's is 13, both give 1 when divided by 8. If the
    /// desk-number test does not match first, that user is shown in slot 13 % 8 = 5.
    /// </summary>
    void UserInfoMgr_OnRefreshUser(List<GameUser> obj)
    {
        if (!mShowHead)
        {
            return;
        }

        // A user ID of zero means no local identity yet, so nothing is hidden or shown.
        uint iUserID = (uint)CommonBase._MyUserInfo.uiUserID;

        if (iUserID <= 0)
            return;
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE", null); //隐藏所有的桌子


        int no = CommonBase._MyUserInfo.iDeskNO;
        int seat = CommonBase._MyUserInfo.iDeskStation;

        foreach (var user in obj)
        {
            // A desk or station of 255 marks a standing user; such entries are skipped instead of
            // drawn.
            if (user.iDeskNO == 255 || user.iDeskStation == 255) //站起不显示
                continue;
            PlayerTable playerInfo = new PlayerTable();
            playerInfo.bBoy = user.bBoy == 1;
            playerInfo.iNick = user.szNickName;
            // Stations are folded onto eight slots, e.g. 13 becomes 5.
            playerInfo.Index = user.iDeskStation % 8;

            if (iUserID == user.uiUserID)
            {
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
            }
            else if (seat < 8 && user.iDeskStation < 8)
            {
                //百人游戏桌子
                //将玩家显示出来
                if (no == user.iDeskNO)
                {
                    gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
                }
            }
            else if (0 < no && no == user.iDeskNO)
            {
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
            }
            else if (seat / 8 == user.iDeskStation / 8) //手机横向 竖向
            {
                //将玩家显示出来
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
            }
        }
    }

    /// <summary>
    /// Branches are checked in order: the local player is always shown; in a low-station desk (both
    /// stations below 8) only users at my desk; otherwise users at my desk when my desk number is
    /// positive; otherwise users in the same block of eight stations.
    /// </summary>
    void UserInfoMgr_OnUserSitDown(SUserBaseInfo obj)
    {
        //头像状态
        if (!mShowHead)
        {
            return;
        }

        //显示玩家基本信息
        if (obj.iDeskNO == 255 || obj.iDeskStation == 255)
        {
            // A seating event with a 255 desk or station is logged and ignored rather than mapped
            // to a slot.
            Debug.LogError("用户坐下错误：  " + obj.szNickName + " 坐位 (" + obj.iDeskNO + "," + obj.iDeskStation + ")");
            return;
        }

        PlayerTable playerInfo = new PlayerTable();
        playerInfo.bBoy = obj.bBoy;
        playerInfo.iNick = obj.szNickName;
        playerInfo.Index = obj.iDeskStation % 8;

        if(7<playerInfo.Index)
        {
            Debug.LogError("错误：table.Index== " + playerInfo.Index);
            return;
        }


        uint iUserID = (uint)CommonBase._MyUserInfo.uiUserID;
        int no = CommonBase._MyUserInfo.iDeskNO;
        int seat = CommonBase._MyUserInfo.iDeskStation;
        if (iUserID == obj.uiUserID)
        {
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
        }
        else if (seat < 8 && obj.iDeskStation < 8)
        {
            //百人游戏桌子
            //将玩家显示出来
            if (no == obj.iDeskNO)
            {
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
            }
        }
        else if (0 < no && no == obj.iDeskNO)
        {
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
        }
        else if (seat / 8 == obj.iDeskStation / 8) //手机横向 竖向
        {
            //将玩家显示出来
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", playerInfo);
        }
    }

    /// <summary>
    /// Uses the same branch order as the sit-down handler but sends HIDETABLE, and it has no 255
    /// check because the slot index is still derived with % 8.
    /// </summary>
    void UserInfoMgr_OnUserStandUp(SUserBaseInfo obj)
    {
        //头像状态
        if (!mShowHead)
        {
            return;
        }

        //显示玩家基本信息
        PlayerTable playerInfo = new PlayerTable();
        playerInfo.bBoy = obj.bBoy;
        playerInfo.iNick = obj.szNickName;
        playerInfo.Index = obj.iDeskStation % 8;

        uint iUserID = (uint)CommonBase._MyUserInfo.uiUserID;
        int no = CommonBase._MyUserInfo.iDeskNO;
        int seat = CommonBase._MyUserInfo.iDeskStation;
        if (iUserID == obj.uiUserID)
        {
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", playerInfo);
        }
        else if (seat < 8 && obj.iDeskStation < 8)
        {
            //百人游戏桌子
            if (no == obj.iDeskNO)
            {
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", playerInfo);
            }
        }
        else if (0 < no && no == obj.iDeskNO)
        {
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", playerInfo);
        }
        else if (seat / 8 == obj.iDeskStation / 8) //手机横向 竖向
        {
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", playerInfo);
        }
    }
    #endregion 玩家博弈

    #region 游戏管理

    //拉取游戏数据
    public void OnSetGameStation(object data)
    {
        // Handles the full snapshot sent on joining or reconnecting. The header is parsed first to
        // read the station, and the same bytes are then parsed again as the larger struct for that
        // phase.
        byte[] mainData = data as byte[];
        if (mainData == null || mainData.Length <= 0)
            return;

        GameStation_Head headMsg = DataParse.BytesToStruct<GameStation_Head>(mainData);

        // Station is written before branching, so AutoContinueNote and OnCancelBetBtnPress see the
        // new phase.
        GameMainMgr_12200100.Instance.Station = headMsg.bStation;

        NGUIDebug.Log("[" + System.DateTime.Now + "]" + "初始状态" + GameMainMgr_12200100.Instance.Station);
        //基础数据
      
        mShowHead = headMsg.ShowHead == 1;
        if(mShowHead)
        {
            Obj_Head.SetActive(mShowHead);
            UserInfoMgr_OnRefreshUser(UserInfoMgr.Instance.UserList);
        }

        GameMainMgr_12200100.Instance.IsReceiveData = true;

        Logger.Info(LoggerType.LOG_CLIENT, "开始游戏 Station = " + GameMainMgr_12200100.Instance.Station);

        GameMainMgr_12200100.Instance.WinLoseMoney = 0;
        // The displayed balance is reset to the server value and, in the betting branch, reduced
        // by the bets already placed. For example, 1000 with 200 already bet shows 800.
        UseInfoView.Instance.GameTempMoney = CommonBase._MyUserInfo.iMoney;
        UseInfoView.Instance.OnUpdateUserInfo(null);
        if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_XIAZHU)
        {
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE", null);

            xiaZhuController.ShowCollider(false);
            xiaZhuController.OnZhanKai();//小喇叭隐藏 展开界面显示

            PlayBGM("bg");
            GameStateData_Note msg = DataParse.BytesToStruct<GameStateData_Note>(mainData);
            // Array.Copy uses the manager's array length as the count, so each message array must
            // be at least that long. In this branch a short array throws out of the handler, while
            // the account and wait branches catch and log the exception.
            Array.Copy(msg.Base, 0, GameMainMgr_12200100.Instance.Base, 0, GameMainMgr_12200100.Instance.Base.Length);
            Array.Copy(msg.Chip, 0, GameMainMgr_12200100.Instance.ChipTypes, 0, GameMainMgr_12200100.Instance.ChipTypes.Length);
            Array.Copy(msg.SelfAreaNotes, 0, GameMainMgr_12200100.Instance.MyXiaChip, 0, GameMainMgr_12200100.Instance.MyXiaChip.Length);

            // Ticks are milliseconds. For example, 15400 becomes 15.4 and rounds to 15 seconds.
            int leftTime = Mathf.RoundToInt(msg.iLeftTick * 0.001f); //ms to s
            StartClock(leftTime, delegate()
            {
            }, true);

            // Auto-repeat is scheduled for when about 18 seconds remain. For example, 25 s left
            // fires after 7 s; 15 s left fires after 0.1 s.
            float invokeTime = (leftTime - 18 < 0) ? 0.1f : (leftTime - 18);

            Invoke("AutoContinueNote", invokeTime);

            GameMainMgr_12200100.Instance.AllNoteMoney = msg.SelfTotalNotes;
            UseInfoView.Instance.GameTempMoney -= msg.SelfTotalNotes;
            UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo.iMoney);

            AddResultList(msg.ResultCount, msg.ResultList);
            UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");
           
            // The first betting snapshot ends the loading screen and enables sound effects.
            if (!isDestroyLoadingFlag)
            {
                isDestroyLoadingFlag = true;
                GameBase_HideGameLoadingScene();
            }

            gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE", null); //隐藏所有的桌子
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE", null); //隐藏奖励
            gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST", null); //清除香车走势
            gameFacade.GameFacade_SendNotification("GAMEEFFECT_SHOWFISH", null); //鱼 灯光 效果
        }
        else if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_OPENPRIZE)
        {
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE", null); //隐藏奖励

            GameStateData_OpenPrize msg = DataParse.BytesToStruct<GameStateData_OpenPrize>(mainData);

            // For special types 1 and 3, the prize index is replaced by the first mSpecial byte,
            // exactly as OnUpdateGameStation does for live updates.
            if(msg.PrizeSpecial==1 || msg.PrizeSpecial==3)
            {
                msg.PrizeIndex = msg.mSpecial[0];
            }

            Debug.LogWarning("GAME_STATE.STATE_OPENPRIZE");

                xiaZhuController.ShowCollider(true);
            Debug.LogError("GameMainMgr.Instance.Base.Length:" + GameMainMgr_12200100.Instance.Base.Length +  "      msg.Base:"+ msg.Base.Length + "data.legth:"+mainData.Length);
                Array.Copy(msg.Base, 0, GameMainMgr_12200100.Instance.Base, 0, GameMainMgr_12200100.Instance.Base.Length);
                Array.Copy(msg.Chip, 0, GameMainMgr_12200100.Instance.ChipTypes, 0, GameMainMgr_12200100.Instance.ChipTypes.Length);
                Array.Copy(msg.SelfAreaNotes, 0, GameMainMgr_12200100.Instance.MyXiaChip, 0, GameMainMgr_12200100.Instance.MyXiaChip.Length);
             
                GameMainMgr_12200100.Instance.AllNoteMoney = msg.SelfTotalNotes;
                GameMainMgr_12200100.Instance.WinLoseMoney = msg.WinMoney;

                Debug.LogWarning("开奖索引：" + msg.PrizeIndex);
                Debug.LogWarning("庄闲和：" + msg.PrizeZXH);
                Debug.LogWarning("特殊奖：" + msg.PrizeSpecial);
                Debug.LogWarning("车子路点索引：" + msg.PrizeRoadIndex);
                // A fresh four-byte buffer is allocated each time, so earlier values never leak
                // into a new round.
                mSpecialList = new byte[4];
                Array.Copy(msg.mSpecial, 0, mSpecialList, 0, 4);

                AddResultList(msg.ResultCount, msg.ResultList);

            if (UI_Result != null)
            {
                UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
            }
            Debug.LogWarning("游戏启动 更新历史记录");
            Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + msg.ResultCount);
        }
        else if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_ACCOUNT) //走账舞台
        {
            GameStateData_Account msg = DataParse.BytesToStruct<GameStateData_Account>(mainData);

            // Copy failures here are logged and swallowed, so the totals, history and labels are
            // still applied from this message.
            try
            {

                Array.Copy(msg.Base, 0, GameMainMgr_12200100.Instance.Base, 0, GameMainMgr_12200100.Instance.Base.Length);
                Array.Copy(msg.Chip, 0, GameMainMgr_12200100.Instance.ChipTypes, 0, GameMainMgr_12200100.Instance.ChipTypes.Length);
                Array.Copy(msg.SelfAreaNotes, 0, GameMainMgr_12200100.Instance.MyXiaChip, 0, GameMainMgr_12200100.Instance.MyXiaChip.Length);
            }
            catch (Exception ee)
            {
                Debug.LogError(ee.Message);
            }

            GameMainMgr_12200100.Instance.AllNoteMoney = msg.SelfTotalNotes;
            GameMainMgr_12200100.Instance.WinLoseMoney = msg.WinMoney;

            Debug.LogWarning("开奖索引：" + msg.PrizeIndex);
            Debug.LogWarning("庄闲和：" + msg.PrizeZXH);
            Debug.LogWarning("特殊奖：" + msg.PrizeSpecial);
            Debug.LogWarning("车子路点索引：" + msg.PrizeRoadIndex);
            AddResultList(msg.ResultCount, msg.ResultList);

              if (UI_Result != null)
              {
                  UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
              }
              Debug.LogWarning("更新历史记录");
              Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + msg.ResultCount);
        }
        else
        {
            // Any station that is not betting, opening or settlement is treated as waiting: music
            // stops, the clock is set to zero, and only Base, Chip and history are taken.
            AudioManager.StopBGM();
            GameStateData_Wait msg = DataParse.BytesToStruct<GameStateData_Wait>(mainData);

            try
            {
                Array.Copy(msg.Base, 0, GameMainMgr_12200100.Instance.Base, 0, GameMainMgr_12200100.Instance.Base.Length);
                Array.Copy(msg.Chip, 0, GameMainMgr_12200100.Instance.ChipTypes, 0, GameMainMgr_12200100.Instance.ChipTypes.Length);

            }
            catch (Exception ee)
            {
                Debug.LogError(ee.Message);
            }

            StartClock(0, delegate()
            {
            }, true);

            

            AddResultList(msg.ResultCount, msg.ResultList);
            UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");
    
            Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + msg.ResultCount);
        }

        // Runs for every branch, so the labels always reflect whatever the manager now holds,
        // including data left from a branch whose copies failed.
        RefreshBase();
        UpdateBet();
        UpdateTotalChips();
        UpdateWinLoseMoney();

        //清空下注区域和状态
        if (UIChange_Chip != null)
        {
            UIChange_Chip.initNoteChip();
        }
    }

    public void Action_NO_MONEY_NOTI_GAME()
    {
    }



    public void OnQuitGame()
    {

        Debug.LogError("暂时注释，需要修复");
    }

    /// <summary>
    /// After the base handler, messages are dispatched on dwAssistantID. IDs not listed below get
    /// no game-specific handling here.
    /// </summary>
    public override void HandleData(NetMessageHead headStruct, byte[] dataMsg)
    {
        base.HandleData(headStruct, dataMsg);

        Debug.LogWarning("   "+headStruct + "   " + headStruct.dwAssistantID);
        switch (headStruct.dwAssistantID)
        {
            case (int)ASS_GAME_MSG_TYPE.ASS_GM_GAME_STATION://开始游戏
                {
                    Debug.Log("开始游戏"+ (int)ASS_GAME_MSG_TYPE.ASS_GM_GAME_STATION);
                    OnSetGameStation(dataMsg);
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_GM_GAME_STATION  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_GAMESTATE_UPDATE: // 游戏状态更新
                {
                    Debug.Log("!!!!!!!!!!游戏状态更新");
                    // An exception from a state update is logged with its stack trace and does not
                    // propagate out of HandleData.
                    try
                    {
                        OnUpdateGameStation(dataMsg);

                    }
                    catch(Exception ee)
                    {
                        Debug.Log("fuck!  " + ee.Message + "  :" + ee.StackTrace);
                    }
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_GAMESTATE_UPDATE  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE://下注一个区域
                {
                    // Single-area bet replies are parsed and applied by the manager, not by this
                    // view.
                    GameMainMgr_12200100.Instance.NoteMoney(dataMsg);
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_NOTE  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CONTINUE_NOTE://续押
                {

                  GameMainMgr_12200100.Instance.ContinueNote(dataMsg);
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_CONTINUE_NOTE  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CANCEL_NOTE://取消注码
                {
                    GameMainMgr_12200100.Instance.CancelAllNote(dataMsg);
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_CANCEL_NOTE  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_SECOND_PRIZE://选择某个奖励
                {
                    if (Instance != null)
                    {
                        Instance.OnSelectPrize(dataMsg);
                    }
                    Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_SECOND_PRIZE  ID= " + headStruct.dwAssistantID);
                }
                break;

            case (int)ASS_GAME_MSG_TYPE.ASS_SEND_ALL_NOTEINFO://获取所有人的 下注区域金额
                {
                   if (Instance != null)
                    {
                        // dwHandleCode is forwarded as uCode. Zero starts a new table-bet list and
                        // any other value appends to it, so the packets of one transfer must
                        // arrive in order.
                        Instance.OnUpdateTableInfo(dataMsg, headStruct.dwHandleCode);
                    }
                }
                break;
        }

    }

    #endregion 游戏管理


    #region 游戏音效 
    
	/// <summary>
	/// Index values 0 to 11 map to the clips Card_0 through Card_11; anything from 12 up is
	/// ignored.
	/// </summary>
	public void PlayCardPrizeEffectAudio(byte Index) //播放效果音乐
    {
        if(Index>=12)
        {
            return;
        }
        Instance.PlayEffect("Card_"+Index);
    }

    #endregion 游戏音效

    #region 游戏动画

    /// <summary>
    /// Applies live phase changes. The header gives iState, and the same bytes are parsed again as
    /// the struct for the new phase.
    /// </summary>
    public void OnUpdateGameStation(byte[] mainData)
    {
        if (mainData == null || mainData.Length <= 0)
            return;

        Debug.LogError(" sensen  GameStateUpdate.Length:" + DataParse.GetStructLength<GameStateUpdate>()+ "     mainData.Length:"+ mainData.Length);
        GameStateUpdate updateMsg = DataParse.BytesToStruct<GameStateUpdate>(mainData);

        GameMainMgr_12200100.Instance.Station = updateMsg.iState;
        Debug.Log("[" + System.DateTime.Now + "]" + "状态切换" + GameMainMgr_12200100.Instance.Station);

        if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_XIAZHU)
        {
            // A new betting round resets the displayed balance to the server value before any new
            // bets are subtracted.
            UseInfoView.Instance.GameTempMoney = CommonBase._MyUserInfo.iMoney;
            PlayBGM("bg");
            StopAllAnimation(true);
            xiaZhuController.ShowCollider(false);

            // Since Station was just set to betting, this sends a cancel request to the server in
            // addition to playing the "empty" effect. The request is not sent if the right mouse
            // button was released this frame.
            OnCancelBetBtnPress();

            GameStateUpdate_Note msg = DataParse.BytesToStruct<GameStateUpdate_Note>(mainData);
            Array.Copy(msg.Base, 0, GameMainMgr_12200100.Instance.Base, 0, GameMainMgr_12200100.Instance.Base.Length);
            RefreshBase();

            int leftTime = Mathf.RoundToInt(msg.Tick * 0.001f); //ms to s

            StartClock(leftTime, delegate()
            {
            }, true);
            

            // In live updates, auto-repeat fires after 0.5 s, unlike the time-based delay used in
            // the snapshot path.
            Invoke("AutoContinueNote", 0.5f);

            // Own chips and the bet total are cleared locally, so the labels show zero before any
            // server reply.
            System.Array.Clear(GameMainMgr_12200100.Instance.MyXiaChip, 0, GameMainMgr_12200100.Instance.MyXiaChip.Length);
            UpdateBet();
            GameMainMgr_12200100.Instance.AllNoteMoney = 0;
            UpdateTotalChips();

            GameMainMgr_12200100.Instance.WinLoseMoney = 0;
            ShowWinMoneyBg(false);
            UpdateWinLoseMoney();

            if (!isDestroyLoadingFlag)
            {
                isDestroyLoadingFlag = true;
			    GameBase_HideGameLoadingScene();
            }

          
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE", null); //隐藏所有的桌子
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE", null); //隐藏奖励
            gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST", null); //清除香车走势
            gameFacade.GameFacade_SendNotification("GAMEEFFECT_SHOWFISH", null); //鱼 灯光 效果


            xiaZhuController.OnZhanKai();//小喇叭隐藏 展开界面显示
        }
        else if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_OPENPRIZE)
        {
            // Forcing the controller clock to time over ends any remaining betting countdown the
            // moment opening begins.
            if (UI_Clock_Controller!=null)
            {
                UI_Clock_Controller.SetTimeOver();
            }

            AudioManager.StopBGM();
            GameStateUpdate_OpenPrize msg = DataParse.BytesToStruct<GameStateUpdate_OpenPrize>(mainData);
            
            // Pannel is only activated once loading has been hidden; before that, opening proceeds
            // without it.
            if (isDestroyLoadingFlag)
            {
                Pannel.SetActive(true);
            }
            xiaZhuController.ShowCollider(true);
            xiaZhuController.OnShouqi();
            mSpecialList = new byte[4];
            Blink_Controll.InitCarTeam();
            Array.Copy(msg.mSpecial, 0, mSpecialList, 0, 4);

            if(msg.PrizeSpecial==1 || msg.PrizeSpecial==3)
            {
                msg.PrizeIndex = msg.mSpecial[0];
            }

            // The history is redrawn before this round's result is added below; the new entry
            // appears when OnAnimationComplete redraws it.
            UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");

            // If the special type is not one of the three that wait ten seconds, the coroutine
            // runs up to the Blink_Controll call before StartCoroutine returns. That means the
            // animation starts before WinLoseMoney and ResultList are updated on the next lines.
            StartCoroutine(PlayOpenPrizeAnimation(msg.PrizeIndex, msg.PrizeZXH, msg.PrizeSpecial,msg.PrizePoint));
            GameMainMgr_12200100.Instance.WinLoseMoney = msg.WinLoseMoney;

            // The lamp index from the server is converted by CommonTool to the area index that
            // ResultList and the bet arrays use.
            int iii = CommonTool.GetResultIndexBySprizeIndex(msg.PrizeIndex);

            GameMainMgr_12200100.Instance.ResultList.Add(new Game_12200100.ResultIterm(msg.PrizeZXH, iii, msg.PrizeSpecial));
         
            Debug.LogWarning("开奖路点索引：" + msg.PrizeIndex);
            Debug.LogWarning("庄闲和：" + msg.PrizeZXH);
            Debug.LogWarning("特殊奖：" + msg.PrizeSpecial);
            Debug.LogWarning("彩金：" + msg.PrizePoint);
            Debug.LogWarning("玩家输赢钱：" + msg.WinLoseMoney);
            // Each special type posts its own effect notification. The prize type also carries
            // PrizePoint, and the MAX type posts nothing.
            switch ((PRIZE_SPECIAL_TYPE)msg.PrizeSpecial)
            {
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_CAIJIN", msg.PrizePoint);
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DSY", null);
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DOUBLE", null);
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DSX", null);
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX:
                    break;
            }


            gameFacade.GameFacade_SendNotification("GAMEEFFECT_HIDEFISH", null); //隐藏鱼 灯光 效果

            //开奖的时候隐藏弹出框
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE", null); //隐藏奖励

            //开奖的时候隐藏 设置界面
            GameObject goSetting = GameObject.Find("Game_Set");
            if (goSetting != null)
            {
                goSetting.GetComponent<UIGameSet>().OnClosePress();
            }

            //开奖的时候隐藏 银行界面
            GameObject goBank = GameObject.Find("Game_Bank");
            if (goBank != null)
            {
                goBank.GetComponent<UIBank>().OnBtnClosePress();
            }

            //开奖的时候隐藏 帮助界面
            GameObject goHelp = GameObject.Find("Game_Help");

            if (goHelp != null)
            {
                goHelp.GetComponent<UIGameHelp>().OnBtnCancelPress();
            }

            //提示框
            GameObject goMsgBox = GameObject.Find("ShowMsgBox");

            if (goMsgBox != null)
            {
                goMsgBox.GetComponent<UIShowBox>().OnBtnClosePress();
            }

        }
        else if (GameMainMgr_12200100.Instance.Station == (int)GAME_STATE.STATE_ACCOUNT) //走账舞台
        {

            // Settlement shows the prize summary built from the last history entry, which is the
            // one OnUpdateGameStation appended in the opening phase.
            if(gameFacade!=null)
            {
                gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST", null); //清除香车走势
            }
            

            ResultIterm resultJieDuan = null;
            if (GameMainMgr_12200100.Instance.ResultList.Count > 0)
            {
                resultJieDuan = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1];
            }
            
            SprizeResult showResult = new SprizeResult();
            int ii = 0;
            switch(resultJieDuan.bySpecailIndex)
            {
                case (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE:
                    // The prize type adds the lamp prize points to the area's base multiplier. For
                    // example, a base of 10 with 5 points shows 15.
                    showResult.BetCar1 = GameMainMgr_12200100.Instance.Base[resultJieDuan.byResultIndex] + Blink_Controll.GetPrizePoints();
                    showResult.type1 = (CAR_TYPE)(resultJieDuan.byResultIndex%12);
                    break;
                case (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE:
                    // Three consecutive areas from the start of the result's group of three win.
                    // For example, result 7 gives group start 6, so areas 6, 7 and 8 with their
                    // Base values.
                    ii = GetDaSanYuan(resultJieDuan.byResultIndex);
                    showResult.type1 = (CAR_TYPE)(ii); 
                    showResult.type2 = (CAR_TYPE)(ii+1);
                    showResult.type3 = (CAR_TYPE)(ii + 2);
                    showResult.BetCar1 = GameMainMgr_12200100.Instance.Base[(int)(showResult.type1)];
                    showResult.BetCar2 = GameMainMgr_12200100.Instance.Base[(int)(showResult.type2)];
                    showResult.BetCar3 = GameMainMgr_12200100.Instance.Base[(int)(showResult.type3)];
                    break;
                case (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE:
                    // Double shows twice the winning area's base. For example, a base of 12 shows
                    // 24.
                    showResult.BetCar1 = GameMainMgr_12200100.Instance.Base[resultJieDuan.byResultIndex] * 2;
                    showResult.type1 = (CAR_TYPE)(resultJieDuan.byResultIndex%12);
                
                    break;
                case (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB:
                    // Four areas spaced by three win. For example, result 7 gives 7 % 3 = 1, so
                    // areas 1, 4, 7 and 10.
                    ii = resultJieDuan.byResultIndex % 3;
                    showResult.type1 = (CAR_TYPE)ii ; 
                    showResult.type2 = (CAR_TYPE)(ii+3);
                    showResult.type3 = (CAR_TYPE)(ii + 6);
                    showResult.type4 = (CAR_TYPE)(ii + 9);
                    showResult.BetCar1 = GameMainMgr_12200100.Instance.Base[ii];
                    showResult.BetCar2 = GameMainMgr_12200100.Instance.Base[ii+3];
                    showResult.BetCar3 = GameMainMgr_12200100.Instance.Base[ii+6];
                    showResult.BetCar4 = GameMainMgr_12200100.Instance.Base[ii+9];
                    break;
                case (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX:
                default:
                    showResult.BetCar1 = GameMainMgr_12200100.Instance.Base[resultJieDuan.byResultIndex];
                    showResult.type1 = (CAR_TYPE)(resultJieDuan.byResultIndex%12);
                    break;
            }
            showResult.PrizeSpecial = resultJieDuan.bySpecailIndex;

            showResult.rrp = (RRP_TYPE)resultJieDuan.byZXHType;

            // A ZXH result of 0 or 2 is shown with multiplier 2; any other value is shown with 8.
            if (resultJieDuan.byZXHType == 0 || resultJieDuan.byZXHType==2)
            {
                showResult.BetRRp = 2;
            }
            else
            {
                showResult.BetRRp = 8;
            }


             showResult.PlayerScore = GameMainMgr_12200100.Instance.WinLoseMoney;
            
            // Winnings settle into the displayed balance only here, once per settlement message.
            UseInfoView.Instance.GameTempMoney += GameMainMgr_12200100.Instance.WinLoseMoney;
            UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);



            // Seat win effects are driven by userNoteInfoList, which must have been filled by
            // ASS_SEND_ALL_NOTEINFO messages before settlement.
            CheckEffect();
            gameFacade.GameFacade_SendNotification("UI_SHOW_SPRIZE", showResult);// 显示奖励
                Pannel.SetActive(false);

                StartClock(0, delegate () {
                
                }, true);

        }
    }



    /// <summary>
    /// Returns the start of the result's group of three: 0–2 give 0, 3–5 give 3, 6–8 give 6, 9–11
    /// give 9. For example, 7 / 3 = 2, which returns 6. Indices of 12 or more fall through to 0.
    /// </summary>
    public int GetDaSanYuan(int byResultIndex)
    {
        int ii = 0;
        int iii = byResultIndex/3;
        if(iii == 0)
        {
            ii = 0;
        }
        if (iii == 1)
        {
            ii = 3;
        }
        if (iii == 2)
        {
            ii = 6;
        }
        if (iii == 3)
        {
            ii = 9;
        }
        return ii;
    }



    /// <summary>
    /// Handles the server reply to a second-prize choice. The amount is added to both the displayed
    /// balance and the round total, and the chosen slot on the Game_KJ panel shows the returned
    /// multiplier. Display and panel closing are deferred two seconds.
    /// </summary>
    public void OnSelectPrize(object data)
    {
        byte[] mainData = data as byte[];
        if (mainData == null || mainData.Length <= 0)
            return;

        SelectPrizeResultTag msg = DataParse.BytesToStruct<SelectPrizeResultTag>(mainData);

        UseInfoView.Instance.GameTempMoney += msg.winLoseMoney;

        GameMainMgr_12200100.Instance.WinLoseMoney += msg.winLoseMoney;

        UIRewardSelect ss = GameObject.Find("Game_KJ").GetComponent<Game_12200100.UIRewardSelect>();

        if (ss)
        {
            // SelectPrizeIndex was stored by SelectPrizeReward when the request was sent, so the
            // reply updates the slot the player picked.
            ss.UpdateRewardBase(GameMainMgr_12200100.Instance.SelectPrizeIndex, msg.nBase);
        }

        WinLoseMoney = msg.winLoseMoney;
        Invoke("ShowSelectPrize", 2.0f);

      
    }

    /// <summary>
    /// Runs from the Invoke in OnSelectPrize. It shows the win box only for a positive amount, and
    /// it always destroys the selection panel.
    /// </summary>
    void ShowSelectPrize()
    {
        Instance.PlayEffect("bonus2");
        UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);

        if (WinLoseMoney > 0)
        {
            CommonMonoMgr.Instance.ShowBoxMsg(string.Format("恭喜你中了{0}游戏币", WinLoseMoney), null, false, 2f);
        }
        UpdateWinLoseMoney();
        CloseSelectPrizePanel();
    }

    //玩家下注信息显示
    public List<UserBetIterm> userNoteInfoList = new List<UserBetIterm>();


    //玩家下注信息显示
    public void OnUpdateTableInfo(object data ,uint uCode)
    {
        // The payload is a UserBetInfo header followed by packed UserBetIterm records. Anything
        // shorter than the header is logged and dropped.
        byte[] mainData = data as byte[];
        if (mainData == null || mainData.Length <= 0)
            return;
      
        int dataLength = DataParse.GetStructLength<UserBetInfo>();


        if (mainData.Length < dataLength)
        {
            Debug.Log("获取游戏房间数据包错误！");
            return;
        }

        byte[] headData = new byte[dataLength];
        DataParse.MemCpy(headData, mainData, 0, 0, dataLength);

        UserBetInfo userBetInfo = DataParse.BytesToStruct<UserBetInfo>(headData);

        // The record block is whatever follows the header. For example, a 100-byte message with a
        // 4-byte header leaves 96 bytes of records.
        int msgDataLength = mainData.Length - dataLength;

        byte[] msgData = new byte[msgDataLength];

        DataParse.MemCpy(msgData, mainData, 0, dataLength, msgDataLength);
        // A zero code replaces the list and checks the record count against the header's nCount; a
        // mismatch is only logged. Any other code appends records to the existing list.
        if (uCode <= 0)
        {
            userNoteInfoList.Clear();


            userNoteInfoList = DataParse.ByteListToStructList<UserBetIterm>(msgData);
           if(userNoteInfoList.Count!= userBetInfo.nCount)
            {
                Debug.LogError("解析的数据包不对");
            }
        }
        else
        {
            List<UserBetIterm> temp = DataParse.ByteListToStructList<UserBetIterm>(msgData);
            userNoteInfoList.AddRange(temp);
        }
    }

    /// <summary>
    /// For each bettor, the bet array is compared with the latest result: the ZXH area at 12 plus
    /// the ZXH value (with seat filters), the plain winning area, and for airplane or bomb their
    /// extra areas. Each positive bet on a winning area sends one seat effect.
    /// </summary>
    void CheckEffect()
    {
        int iUserID = CommonBase._MyUserInfo.uiUserID;
       int seat = CommonBase._MyUserInfo.iDeskStation;
		if (userNoteInfoList.Count == 0)
		{
			Debug.LogError("userNoteInfoList 数据为空");
			return;
		}
       for (int i = 0; i < userNoteInfoList.Count; i++)
       {
                //玩家下注信息显示
                int resultIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byResultIndex;

                int resultZXHIbdex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byZXHType;

                int specialIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].bySpecailIndex;


                //庄闲和
                if (userNoteInfoList[i].mUserBet[12 + resultZXHIbdex] > 0)
                {
                Debug.LogError("中庄和闲");
                    PlayerTable pt = new PlayerTable();
                    // Only the ZXH effect folds the station with % 8 and applies seat filters; the
                    // animal and special effects below use the raw station.
                    pt.Index = userNoteInfoList[i].mDeskStation % 8;


                 
                    if (iUserID == (int)userNoteInfoList[i].mUserID)
                    {
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                    else if (seat < 8 && userNoteInfoList[i].mDeskStation < 8)
                    {
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                    else if (seat / 8 == userNoteInfoList[i].mDeskStation / 8)
                    {
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                   
                }


                //动物
                if (userNoteInfoList[i].mUserBet[resultIndex] > 0)
                {
                Debug.LogError("中普通动物");
                    PlayerTable pt = new PlayerTable();
                    pt.Index = userNoteInfoList[i].mDeskStation ;

                    gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                }

                switch ((PRIZE_SPECIAL_TYPE)specialIndex)
                {
                    case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE:
                        break;
                    case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE:
                        // For airplane, areas (result / 3) * 3 through that value plus 2 are
                        // checked. For example, result 7 checks 6, 7 and 8.
                        if (userNoteInfoList[i].mUserBet[(resultIndex / 3) * 3] > 0)
                        {
                        Debug.LogError("中大三元");
                            PlayerTable pt = new PlayerTable();
                            pt.Index =userNoteInfoList[i].mDeskStation;

                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        if (userNoteInfoList[i].mUserBet[(resultIndex / 3) * 3 + 1] > 0)
                        {
                        Debug.LogError("中大三元");
                            PlayerTable pt = new PlayerTable();
                            pt.Index = userNoteInfoList[i].mDeskStation;

                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        if (userNoteInfoList[i].mUserBet[(resultIndex / 3) * 3 + 2] > 0)
                        {
                        Debug.LogError("中大三元");
                            PlayerTable pt = new PlayerTable();
                            pt.Index = userNoteInfoList[i].mDeskStation;
                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        break;
                    case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE:
                        break;
                    case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB:
                        // For bomb, areas result % 3 plus 0, 3, 6 and 9 are checked. For example,
                        // result 7 checks 1, 4, 7 and 10.
                        if (userNoteInfoList[i].mUserBet[(resultIndex) % 3] > 0)
                        {
                        Debug.LogError("中大四喜");
                            PlayerTable pt = new PlayerTable();
                            pt.Index = userNoteInfoList[i].mDeskStation;
                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 3] > 0)
                        {
                        Debug.LogError("中大四喜");
                            PlayerTable pt = new PlayerTable();
                            pt.Index = userNoteInfoList[i].mDeskStation;
                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 6] > 0)
                        {
                        Debug.LogError("中大四喜");
                            PlayerTable pt = new PlayerTable();
                            pt.Index = userNoteInfoList[i].mDeskStation;
                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 9] > 0)
                        {
                        Debug.LogError("中大四喜");
                            PlayerTable pt = new PlayerTable();
                            pt.Index =userNoteInfoList[i].mDeskStation;

                            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", pt);
                    }
                        break;

                    case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX:
                        break;
                    
                
            }
           }
	}

    #endregion 游戏动画

    #region 游戏主体


    //播放icon灯珠闪烁

    public void PlayIconBlinksByIndex(int index, int count = -1, float time = 0.1f)
    {
        // The icon is looked up by area index under Icon_Team. The count (default -1) and interval
        // (default 0.1 s) are passed straight to its BlinkCarIcon.
        Transform Icon = CommonTool.GetIconByIndex(Icon_Team, index);
        BlinkCarIcon ss = Icon.GetComponent<BlinkCarIcon>();
        ss.PlayIconBlink(count, time);
    }

    //播放icon灯珠闪烁
    public void PlayIconBlinksByIndex(int[] indexs, int count = -1, float time = 0.1f)
    {
        // Starts each listed icon independently, with the same count and interval.
        foreach (int i in indexs)
        {
            Transform Icon = CommonTool.GetIconByIndex(Icon_Team, i);
            BlinkCarIcon ss = Icon.GetComponent<BlinkCarIcon>();
            ss.PlayIconBlink(count, time);
        }
    }

    //停止icon灯珠闪烁
    public void StopIconBlinksByIndex(int index)
    {
        Transform Icon = CommonTool.GetIconByIndex(Icon_Team, index);
        BlinkCarIcon ss = Icon.GetComponent<BlinkCarIcon>();
        ss.StopIconBlink();
    }


    /// <summary>
    /// The two clocks receive isAddZero in different argument positions: the main clock gets
    /// (isAddZero, false) and the controller clock gets (false, isAddZero).
    /// </summary>
    public void StartClock(int timeOut, UIClock.TimeOutEvent timeOutEvent, bool isAddZero = true)
    {
        UI_Clock.StartClock(timeOut, timeOutEvent, isAddZero, false);
        UI_Clock_Controller.StartClock(timeOut, timeOutEvent, false, isAddZero);
    }

    
    //刷新倍率
    public void RefreshBase()
    {
        // Label i shows Base[i], so Base must have at least as many entries as there are base
        // labels; null labels are skipped.
        for (int i = 0; i < XiaZhuBaseList.Count; i++ )
        {
            if (XiaZhuBaseList[i] != null)
            {
                XiaZhuBaseList[i].text = GameMainMgr_12200100.Instance.Base[i].ToString();
            }
        }

    }

    //更新玩家下注信息 ，玩家下注信息发生变化的时候调用
    public void UpdateBet(object data = null)
    {
       
        // Label i shows MyXiaChip[i]. The data argument is ignored, which lets the method serve as
        // a notification handler.
        for (int i = 0; i < XiaZhuChipList.Count; i++)
        {
            if (XiaZhuChipList[i] != null)
            {
                XiaZhuChipList[i].text = GameMainMgr_12200100.Instance.MyXiaChip[i].ToString();
            }
        }
    }

    /// <summary>
    /// Rebuilds history from packed bytes: low nibble is the area index and high nibble the ZXH
    /// value. A high nibble of 3 or more adds no entry but sets the special type of the previous
    /// entry to high minus 3. For example, 0x27 followed by 0x40 gives area 7, ZXH 2, special 1. A
    /// marker in first position is dropped.
    /// </summary>
    private void AddResultList(int count, byte[] results)
    {
        GameMainMgr_12200100.Instance.ResultList.Clear();

        for (int i = 0; i < count; i++)
        {
            int prizeIndex = results[i] & 0x0F;
            int prizeZXH = (results[i] & 0xF0) >> 4;
            if(prizeZXH>=3)
            {
                if (GameMainMgr_12200100.Instance.ResultList.Count > 0)
                {
                    GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].bySpecailIndex = prizeZXH - 3;
                }
                continue;
            }
            GameMainMgr_12200100.Instance.ResultList.Add(new Game_12200100.ResultIterm(prizeZXH, prizeIndex, -1));
        }
    }

    //获取输赢

    public void UpdateWinLoseMoney()
    {
        
    }

    /// <summary>
    /// The data argument is ignored, so the method works both as a direct call and as a
    /// notification handler.
    /// </summary>
    public void UpdateTotalChips(object data = null)
    {
        if (Total_Chips != null)
        {
            Total_Chips.text = GameMainMgr_12200100.Instance.AllNoteMoney.ToString();
        }
    }

    //停止所有的动画，和高亮
    public void StopAllAnimation(bool isBlink = false)
    {
        // Turns off all lamps. With isBlink true, the last prize is shown blinking again. The
        // selection panel is then destroyed and area blinks are stopped.
        CommonTool.StopAllIconLight(Icon_Team,0);
        if (isBlink)
        {
            Blink_Controll.BinkLastPrize();
        }

        CloseSelectPrizePanel();

        //关闭开奖闪动
        StopAllNoteAreaBlink();
    }

    /// <summary>
    /// The reconnect variant: with 10 or more seconds left the full animation plays, otherwise the
    /// final result is drawn and the completion handler runs at once. For example, 12 s left
    /// animates and 6 s left jumps to the result. An invalid ZXH of 3 or more is replaced with 0.
    /// </summary>
    private void FirstPlayOpenPrizeAnimation(int PrizeIndex,int PrizeZXH ,int PrizeSpecial, int leftTime)
    {
        Logger.Info(LoggerType.LOG_CLIENT, "断线重连开奖结果PrizeIndex=  " + PrizeIndex + "PrizeZXH= " + PrizeZXH + "PrizeSpecial= " + PrizeSpecial + "leftTime=" + leftTime);

        StartClock(0, delegate()
        {
        }, true);

        if (PrizeZXH >= 3)
        {
            Debug.Log("庄闲和开奖结果错误PrizeZXH = " + PrizeZXH);
            PrizeZXH = 0;
        }

        if (leftTime >= 10)
        {
            //动画 演示10秒
            Blink_Controll.PlayOpenPrizeAnimation(PrizeIndex, PrizeSpecial, PrizeZXH, OnAnimationComplete);
        }
        else
        {
            //直接显示结果
            Blink_Controll.PlayOpenPrizeResult(PrizeIndex, PrizeSpecial, PrizeZXH);
            OnAnimationComplete(PrizeSpecial);

        }
    }



    /// <summary>
    /// Draws the settled result without animation and moves the history panel to y = 0. If the last
    /// entry carries a ZXH of 3 or more, the previous entry is used instead, which needs at least
    /// two entries. The selection panel opens after 0.5 s only when PrizeSelect is 1 and the player
    /// has chips on a winning area.
    /// </summary>
    private void PlayAccountAnimation(int PrizeIndex,int PrizeZXH ,int PrizeSpecial,int PrizeSelect)
    {
        StartClock(0, delegate()
        {
        }, true);

        Blink_Controll.PlayOpenPrizeResult(PrizeIndex, PrizeSpecial, PrizeZXH);
        History_Team.transform.localPosition = new Vector3(History_Team.transform.localPosition.x,0, History_Team.transform.localPosition.z);
        if (GameMainMgr_12200100.Instance.ResultList.Count < 1)
        {
            return;
        }
        int resultIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byResultIndex;

        int resultZXHIbdex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byZXHType;

        if(resultZXHIbdex>=3)
        {
            resultIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 2].byResultIndex;

            resultZXHIbdex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 2].byZXHType;
        }

        List<int> blinkList = CommonTool.GetBlinkListBySpecialIndex(PrizeSpecial, resultIndex);
        bool playSelect = false;
        for (int i = 0; i < blinkList.Count; i++) 
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[blinkList[i]].GetComponent<UIXiaZhu>();
			Debug.LogWarning("已注释：if (xiaZhuCar) xiaZhuCar.PlayNoteAreaBlink();");
            // The chip label text must parse as an integer; ResLoadAndInit and UpdateBet keep it
            // numeric.
            if (int.Parse(xiaZhuCar.LabelChip.text) > 0)
            {
                playSelect = true;
            }
        }
        if (PrizeSelect == 1 && playSelect)
        {
            CancelInvoke("ShowSelectPrizePanel");
            Invoke("ShowSelectPrizePanel", 0.5f);
        }

        UIXiaZhu xiaZhuCar1 = XiaZhuBtnList[resultZXHIbdex+12].GetComponent<UIXiaZhu>();
        Debug.LogWarning("已注释：if (xiaZhuCar) xiaZhuCar.PlayNoteAreaBlink();");
    }

    /// <summary>
    /// Prize, airplane and bomb results wait ten seconds before the lamp animation starts. Other
    /// types animate immediately. OnAnimationComplete is passed as the completion callback,
    /// together with the prize points.
    /// </summary>
    private IEnumerator PlayOpenPrizeAnimation(int PrizeIndex, int PrizeZXH, int PrizeSpecial,int prizePoints)
    {
        Logger.Info(LoggerType.LOG_CLIENT, "开奖结果PrizeIndex=  " + PrizeIndex + "PrizeZXH= " + PrizeZXH + "PrizeSpecial= " + PrizeSpecial);

        StartClock(0, delegate()
        {
        }, true);

        Debug.Log("开奖结果PrizeIndex="+PrizeIndex + "PrizeZXH="+PrizeZXH+ "PrizeSpecial="+PrizeSpecial);


        if (PrizeSpecial == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE || PrizeSpecial == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE || PrizeSpecial == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB)
        {
            yield return new WaitForSeconds(10);
        }

        Blink_Controll.InitCarTeam();
            //动画
        Blink_Controll.PlayOpenPrizeAnimation(PrizeIndex, PrizeSpecial, PrizeZXH, OnAnimationComplete, prizePoints);
            if (PrizeZXH >= 3)
            {
                Debug.Log("庄闲和开奖结果错误PrizeZXH = " + PrizeZXH);
            }
        
    }

    /// <summary>
    /// Runs when the lamp animation ends. It redraws history, schedules the win count-up after one
    /// second, blinks every winning area and the ZXH area, posts UI_ADDRESULT, and plays the card
    /// sound for the result index.
    /// </summary>
    void OnAnimationComplete(int PrizeSpecial,int PrizePoint =0)
    {
        //播放开奖结果 四周闪动 字体闪动
        StopAllNoteAreaBlink();

        UI_Result.UpdateResultList(GameMainMgr_12200100.Instance.ResultList);
        History_Team.transform.localPosition = new Vector3(History_Team.transform.localPosition.x, 0, History_Team.transform.localPosition.z);
        Invoke("DelayUpdateWinLoseMoney", 1.0f);

        //播放开奖动画完成后 显示开奖历史 并播放 “开奖历史”的字体闪烁动画
        if (GameMainMgr_12200100.Instance.ResultList.Count < 1)
        {
            return;
        }
        int resultIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byResultIndex;

        int resultZXHIbdex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 1].byZXHType;
        // Uses the same fallback as PlayAccountAnimation: when the last entry's ZXH is 3 or more,
        // the entry before it supplies the index and ZXH.
        if (resultZXHIbdex >= 3)
        {
            resultIndex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 2].byResultIndex;
            resultZXHIbdex = GameMainMgr_12200100.Instance.ResultList[GameMainMgr_12200100.Instance.ResultList.Count - 2].byZXHType;
        }

        List<int> blinkList = CommonTool.GetBlinkListBySpecialIndex(PrizeSpecial, resultIndex);
        bool playSelect = false;
        for (int i = 0; i < blinkList.Count; i++)
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[blinkList[i]].GetComponent<UIXiaZhu>();
            if (xiaZhuCar)
            {
                xiaZhuCar.PlayNoteAreaBlink();

                if (int.Parse(xiaZhuCar.LabelChip.text) > 0)
                {
                    playSelect = true;
                }
            }
        }
        if (PrizeSpecial == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE && playSelect)
        {
            // Cancelling first ensures that repeated completions leave only one pending panel
            // call.
            CancelInvoke("ShowSelectPrizePanel");
            Invoke("ShowSelectPrizePanel", 0.5f);
        }

        Debug.Log("OnAnimationComplete resultZXHIbdex=" + resultZXHIbdex);
        UIXiaZhu xiaZhuCar1 = XiaZhuBtnList[resultZXHIbdex + 12].GetComponent<UIXiaZhu>();
        if (xiaZhuCar1)
        {
            xiaZhuCar1.PlayNoteAreaBlink();
        }

        Debug.LogWarning("resultIndex" + resultIndex);
        gameFacade.GameFacade_SendNotification("UI_ADDRESULT", resultIndex);
        // The cast to byte, followed by the range check in PlayCardPrizeEffectAudio, means only
        // results 0 to 11 make a sound.
        Instance.PlayCardPrizeEffectAudio((byte)resultIndex);
    }

    //play all area blink
    public void PlayAllNoteAreaBlink()
    {
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            UIXiaZhu xiaZhuCar1 = XiaZhuBtnList[i].GetComponent<UIXiaZhu>();
            if (xiaZhuCar1)
            {
                xiaZhuCar1.PlayNoteAreaBlink();
            }
        }
    }

    //stop all area blink
    public void StopAllNoteAreaBlink()
    {
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            UIXiaZhu xiaZhuCar1 = XiaZhuBtnList[i].GetComponent<UIXiaZhu>();
            if (xiaZhuCar1)
            {
                xiaZhuCar1.StopNoteAreaBlink();
            }
        }
    }

    //播放中奖金额增加动画
    private void DelayUpdateWinLoseMoney()
    {
        // The "win" effect and the count-up run only for a positive total; a loss or zero leaves
        // the label as it is.
        if (GameMainMgr_12200100.Instance.WinLoseMoney > 0)
        {
            Instance.PlayEffect("win");
            Invoke("UpdateWinMoneyByInc", 0.1f);
            ShowWinMoneyBg();
        }
    }

    /// <summary>
    /// Counts Win_Chips up from its current text in steps of max(1, total / 10) every 0.1 s, and
    /// stops at the first value not below the total. For example, 250 rises by 25 and reaches 250
    /// after ten steps; 5 rises by 1. If the text does not parse, TryParse leaves 0 and counting
    /// starts from zero.
    /// </summary>
    private void UpdateWinMoneyByInc() //动画增长
    {
        int currentMoney = 0;
        if (!Int32.TryParse(Win_Chips.text, out currentMoney))
        {
            Debug.LogError("UpdateWinMoneyByInc()  转换字符串为int失败：" + Win_Chips.text);

        }
        int inc_money = Mathf.Max(1, GameMainMgr_12200100.Instance.WinLoseMoney / 10);
        currentMoney += inc_money;
        Win_Chips.text = currentMoney.ToString();

        if (currentMoney >= GameMainMgr_12200100.Instance.WinLoseMoney)
        {
        }
        else
        {
            Invoke("UpdateWinMoneyByInc", 0.1f);
        }
    }

    private void ShowWinMoneyBg(bool bShow = true)
    {
    }

    /// <summary>
    /// Fills one half of the center prize display. Points above zero show as "*N". Special prizes
    /// use fixed sprite pairs. A normal area uses strCarType[Prize / 3] and strColor[Prize % 3];
    /// for example, 7 gives type 2 and color 1.
    /// </summary>
    private void ShowPrize(GameObject ObjVar, byte Prize, int Points, bool bSpecial = false)
    {
        UILabel LabelBase = ObjVar.transform.FindChild("Label_Base").gameObject.GetComponent<UILabel>();
        if (Points > 0)
        {
            LabelBase.gameObject.SetActive(true);
            LabelBase.text = "*" + Points.ToString();
        }
        else
        {
            LabelBase.gameObject.SetActive(false);
        }
        UISprite CarCenter = ObjVar.transform.FindChild("Icon_Left").transform.FindChild("Benz").gameObject.GetComponent<UISprite>();
        UISprite Bg = ObjVar.transform.FindChild("Icon_Left").gameObject.GetComponent<UISprite>();

        if (bSpecial)
        {
            if (Prize == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE)
            {
                CarCenter.spriteName = "UI_Game_Font_CJ";
                Bg.spriteName = "";
            }
            else if (Prize == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE)
            {
                CarCenter.spriteName = "UI_Game_Icon_Plane";
                Bg.spriteName = "UI_Game_IconBox_GoldGreen_O";
            }
            else if (Prize == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE)
            {
                CarCenter.spriteName = "UI_Game_Icon_Coin2";
                Bg.spriteName = "UI_Game_IconBox_GoldRed";
            }
            else if (Prize == (int)PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB)
            {
                CarCenter.spriteName = "UI_Game_Icon_Boom";
                Bg.spriteName = "UI_Game_IconBox_GoldPink_O";
            }
        }
        else
        {
            CarCenter.spriteName = "UI_Game_Icon_" + GameMainMgr_12200100.Instance.strCarType[((int)Prize) / 3];
            Bg.spriteName = "UI_Game_IconBox_" + GameMainMgr_12200100.Instance.strColor[((int)Prize) % 3] + "_O";
        }

        CarCenter.MakePixelPerfect();

        // The prize special leaves the frame sprite empty, so resizing is skipped for it.
        if (Bg.spriteName.Length > 0)
        {
            Bg.MakePixelPerfect();
        }
    }

    //中间显示
    public void ShowPrizeInCenter(byte Prize, int Points, bool bSpecial)
    {
        // The same range check applies to special and normal displays, so any value of 12 or more
        // is logged and nothing is shown.
        if(Prize>= 12)
        {
            Debug.LogError("ShowPrizeInCenter  Prize=" + Prize);
            return;
        }
        GameObject LeftObjVar = GO_CenterPrize.transform.FindChild("Left").gameObject;

        ShowPrize(LeftObjVar, Prize, Points, bSpecial);

        GameObject RightObjVar = GO_CenterPrize.transform.FindChild("Right").gameObject;
        ShowPrize(RightObjVar, Prize, Points, bSpecial);


        GO_CenterPrize.SetActive(true);
    }

    //显示奖励界面
    private void ShowSelectPrizePanel()
    {
    }

    /// <summary>
    /// Destroying the panel object and then unloading unused assets lets its textures be released.
    /// Nothing happens if no Game_KJ object is active.
    /// </summary>
    private void CloseSelectPrizePanel()
    {
        GameObject go = GameObject.Find("Game_KJ");
        if (go != null)
        {
            UnityEngine.Object.Destroy(go);
            Resources.UnloadUnusedAssets();
        }
    }

    //自己的按钮事件处理
    public void OnAutoBetBtnPress()
    {

        // A press that arrives in the frame the right mouse button is released is ignored.
        if (Input.GetMouseButtonUp(1))
        {
            return;
        }

        Instance.PlayEffect("auto");

        // Swaps the visible button so only one of the Auto and Cancel buttons is active at a time;
        // a second press while already auto does nothing.
        if (!GameMainMgr_12200100.Instance.IsAuto)
        {
            GameMainMgr_12200100.Instance.IsAuto = true;
            UIBtn_Auto.gameObject.SetActive(false);
            UIBtn_AutoCancel.gameObject.SetActive(true);
        }
    }

    public void OnAutoCancelBtnPress()
    {
        if (Input.GetMouseButtonUp(1))
        {
            return;
        }

        Instance.PlayEffect("auto");

        // Reverses OnAutoBetBtnPress. Turning auto off also stops AutoContinueNote from sending,
        // because that method checks IsAuto when it fires.
        if (GameMainMgr_12200100.Instance.IsAuto)
        {
            GameMainMgr_12200100.Instance.IsAuto = false;
            UIBtn_Auto.gameObject.SetActive(true);
            UIBtn_AutoCancel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs from a delayed Invoke. The phase is checked again at that moment, so a repeat request
    /// is sent only if auto is still on and betting is still open.
    /// </summary>
    private void AutoContinueNote()
    {


        if (GameMainMgr_12200100.Instance.IsAuto)
        {
            if (GameMainMgr_12200100.Instance.Station != (int)GAME_STATE.STATE_XIAZHU)
            {
                return;
            }
            NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CONTINUE_NOTE, ServerTypes.W_SERVER);
        }
    }

    /// <summary>
    /// Unlike the cancel and auto buttons, this sends the repeat request with no phase,
    /// right-button or sound check.
    /// </summary>
    private void OnContinueBetBtnPress()
    {
        NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CONTINUE_NOTE, ServerTypes.W_SERVER);
    }

    private void OnCancelBetBtnPress()
    {
        if (Input.GetMouseButtonUp(1))
        {
            return;
        }
        Instance.PlayEffect("empty");

        if (GameMainMgr_12200100.Instance.Station != (int)GAME_STATE.STATE_XIAZHU)
        {
            return;
        }
        NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CANCEL_NOTE, ServerTypes.W_SERVER);

    }

    //flag 1 +  2 -
    public void RequestXiaZhu(int index, int flag = 1)
    {
        // Adding a chip needs a displayed balance of at least the current chip value. For example,
        // with 80 left and a 100 chip, only the warning shows. Removal is never blocked here.
        int curChip = CommonTool.GetCurXiaZhuChip();

			if (flag == (int)XIAZHU_FLAG.XIAZHU_ADD && UseInfoView.Instance.GameTempMoney < curChip)
			{
                Loading.Instance.ShowNoteMsg("身上金币不足！");

                return;
			}

        //essage ＋ 下注
        NoteMoneyData noteData;
        noteData = new NoteMoneyData();
        noteData.nDeskStation = CommonBase._MyUserInfo.iDeskStation;
		noteData.AreaIndex = (byte)index;
        noteData.NoteKind = (byte)(CommonTool.GetCurXiaZhuChipIndex());
        // The area, the chip kind index and a signed step of +1 or -1 are sent; the server reply
        // arrives as ASS_PLAYER_NOTE.
        noteData.NoteMoney = (flag == (int)XIAZHU_FLAG.XIAZHU_ADD)? (sbyte)1 : (sbyte)(-1);
        SendGameData<NoteMoneyData>(noteData, (int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE);

        Debug.LogWarning("下注按钮触发并且发送消息  noteData.AreaIndex:" + noteData.AreaIndex + "   MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE:" + (int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE + "  (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE:" + (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE);
    }

	public void OnZhankaiPress()
	{
		xiaZhuController.OnZhanKai();
	}

	public void OnShouqiPress()
	{
		xiaZhuController.OnShouqi();
	}

    //客户端发送倒计时选择最大的赔率
    public void SelectPrizeReward(object data)
    {
        // The argument must box an int; any other type throws on the cast. The index is stored so
        // OnSelectPrize can update that slot when the reply arrives.
        int index = (int)data;

        SelectPrizeResult noteData;
        noteData = new SelectPrizeResult();
        noteData.nDeskStation =(byte)CommonBase._MyUserInfo.iDeskStation;
        noteData.mIndex = (byte)index;
        GameMainMgr_12200100.Instance.SelectPrizeIndex = index;
        NetController.Instance.SendData<SelectPrizeResult>(noteData, (int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_SECOND_PRIZE, ServerTypes.W_SERVER);

        GameObject go = GameObject.Find("Label_TimeConut");
        if (go)
        {
            go.SetActive(false);
        }
    }

    #endregion 游戏主体

    #region 游戏对象及其关键处理
    /// <summary>
    /// The first access searches the scene once. Later accesses return the cached reference until
    /// the object is destroyed, because a destroyed Unity object compares equal to null.
    /// </summary>
    public static GameMainView_12200100 Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameMainView_12200100)) as GameMainView_12200100;
            }

            return myInstance;
        }
    }

    /// <summary>
    /// Removes the mediator, stops all sounds and coroutines, and destroys the GameStart object and
    /// the history prefab template, so nothing keeps running after the view is gone.
    /// </summary>
    void OnDestroy()
    {
        gameFacade.RemoveMediator("GameMainViewMediator");
        Game_12200100._AudioManager.StopAllSound();
        AudioManager.StopBGM();
        this.StopAllCoroutines();
        GameObject go = GameObject.Find("Game_12200100.GameStart");
     
        if (go != null)
        {
            GameObject.DestroyObject(go);
        }
        GameObject.Destroy(this.History_pre);
    }
    #endregion 游戏对象及其关键处理
}
