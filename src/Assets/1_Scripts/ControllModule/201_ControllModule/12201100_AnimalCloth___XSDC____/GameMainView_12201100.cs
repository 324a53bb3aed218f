/*
 * Runs the main table screen of a round-based betting game. It wires scene buttons and bet areas,
 * loads audio clips and prefabs from asset bundles, and turns server messages into UI changes.
 * ResLoadAndInit prepares every reference, clip array and prefab before it starts data listening,
 * and incoming messages then reach HandleData. HandleData sends the full snapshot to
 * OnSetGameStation and each state change to OnUpdateGameStation; these move the view through the
 * free state (where bets are sent), the open-prize state, the account state and any other waiting
 * state. Round data such as multipliers, own bets, totals, win money and result history lives in
 * the GameMainMgr_12201100 singleton. Most visual feedback goes out as named notifications through
 * the game facade.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game_12201100;
using ProtoBuf; //序列化
using enUMG2;

/// <summary>
/// 游戏主界面控制器
/// </summary>
public class GameMainView_12201100 : GameBase
{
    #region 公开字段
    ///转盘图标
    public Transform Icon_Team;

    [HideInInspector]
    public ZhuangBoxScroll Box_Scroll;

    /// <summary>
    /// Lamp and icon animation driver. ResLoadAndInit looks it up on the scene object named
    /// Icon_Team. The open-prize, account and reset paths call it to play or clear prize lights.
    /// </summary>
    [HideInInspector]
    public Game_12200100.BlinkController Blink_Controll;

    /// <summary>
    /// 开始游戏
    /// </summary>
    public UIButton UIBtn_Auto;

    /// <summary>
    /// 取消自动游戏
    /// </summary>
    public UIButton UIBtn_AutoCancel;

    /// <summary>
    /// 续压按钮
    /// </summary>
    public UIButton UIBtn_Xuya;

    /// <summary>
    /// 清空
    /// </summary>
    public UIButton UIBtn_Clear;

    /// <summary>
    /// 筹码控制器
    /// </summary>
    public UIChangeChip UIChange_Chip;

    /// <summary>
    /// 储存 下注碰撞区物体
    /// </summary>
    public GameObject Xiazhu_Collider;

    /// <summary>
    /// 开奖记录
    /// </summary>
    public GameObject History_Team;

    /// <summary>
    /// 开奖记录单项
    /// </summary>
    public GameObject Pre_Game_KJ;

    /// <summary>
    /// 各个注区按钮控制器列表
    /// </summary>
    public List<UIButton> XiaZhuBtnList;

    /// <summary>
    /// 各个注区倍率显示标签list
    /// </summary>
    public List<UILabel> XiaZhuBaseList;

    /// <summary>
    /// 各个注区下注金币显示标签list
    /// </summary>
    public List<UILabel> XiaZhuChipList;

    /// <summary>
    /// 总下注金币
    /// </summary>
    public UILabel Total_Chips;

    /// <summary>
    /// 赢得金币
    /// </summary>
    public UILabel Win_Chips;

    /// <summary>
    /// 赢得金币背景
    /// </summary>
    public UISprite Win_Chips_Bg;

    /// <summary>
    /// 游戏结果显示
    /// </summary>
    public UIResult UI_Result;

    /// <summary>
    /// 开奖时间
    /// </summary>
    public Game_12200100.UIClock UI_Clock;

    /// <summary>
    /// 开奖时间
    /// </summary>
    public Game_12200100.UIClock UI_Clock_Controller;

    /// <summary>
    /// 开奖中奖金额预制体
    /// </summary>
    public GameObject GO_CenterPrize;

    /// <summary>
    /// Found by the name PanelSecond during ResLoadAndInit and used as the parent of the firework
    /// effect, so it must be set before that prefab's callback runs.
    /// </summary>
    [HideInInspector]
    public GameObject Panel_Second;
    private UIRewardSelect UI_Select;
    /// <summary>
    /// Amount from the last prize-selection reply. It is kept here because ShowSelectPrize reads it
    /// two seconds later through Invoke, and announces it only when it is above zero.
    /// </summary>
    private int WinLoseMoney;

    /// <summary>
    /// 展开
    /// </summary>
    public UIButton UIBtn_Zhankai;

    /// <summary>
    /// 嗖起
    /// </summary>
    public UIButton UIBtn_shouqi;

    /// <summary>
    /// Bet panel controller, looked up by the same pad or normal panel name as the bet buttons. The
    /// state handlers use it to show or hide the bet colliders and to expand or collapse the panel.
    /// </summary>
    private Game_12200100.UIXiaZhuController xiaZhuController;

    /// <summary>
    /// Activated when an open-prize update arrives, but only once the loading scene has been
    /// hidden.
    /// </summary>
    public GameObject Pannel;

    /// <summary>
    /// Set from GameFacade.Instance at the start of ResLoadAndInit. Every notification in this
    /// class goes through it, so it must exist before any network handler runs.
    /// </summary>
    private GameFacade gameFacade;
    #endregion

    /// <summary>
    /// Replaced with a new four-byte array whenever an open-prize state arrives, whether in the
    /// snapshot or in an update.
    /// </summary>
    public byte[] mSpecialList;

    /// <summary>
    /// Set the first time a free state is processed, which is also when the loading scene is
    /// hidden. Until then PlayEffect returns without playing, and the open-prize update leaves
    /// Pannel inactive.
    /// </summary>
    bool isDestroyLoadingFlag;

    //客户端音乐列表
    string[] BGMListStr = { "bg", "CAIJIN_BG", "DSYDSX_BG", "FanBei_BG", "loading" };

    /// <summary>
    /// Each effect name is also the bundle file name under the effect folder. Its position is the
    /// index of its clip in EffectList after loading. Card_0 to Card_11 are the names
    /// PlayCardPrizeEffectAudio builds from a result index.
    /// </summary>
    string[] EffectListStr = {    "auto","bank1","bank2","bet","bomb","bonus1_00_10","bonus2",
                                  "Card_0","Card_1","Card_2","Card_3","Card_4","Card_5",
                                  "Card_6","Card_7","Card_8","Card_9","Card_10","Card_11",
                                  "click","countdown","empty","end","loopbw","repeat","result",
                                  "start","switch","win","yanhua","ZHX0","ZHX1","ZHX2"
                                };
    /// <summary>
    /// Loop clip names, matched to LoopList by position in the same way.
    /// </summary>
    string[] LoopStr = { "loop", "loopbw" };

    /// <summary>
    /// LoadingAudioList allocates and fills these three arrays in the same order as their name
    /// arrays. Because of that, GetAudioIndex on a name gives the index of its clip.
    /// </summary>
    public AudioClip[] BGMList;
    public AudioClip[] EffectList;
    public AudioClip[] LoopList;

    public GameObject History_pre;
    public GameObject AniFire;

    private UIButton UIBtn_Exit;

    //第一层ui组
    public Transform PannelFirst_Game_Group;

    //第二层ui组
    public Transform PannelSecond_Game_Group;

    public Transform PannelFirst_Xiazhu_Control;

    /// <summary>
    /// Cache behind the Instance property, filled on first access.
    /// </summary>
    private static GameMainView_12201100 myInstance;

    /// <summary>
    /// Every player's bets for the current round. It is replaced on each table-info message and
    /// read by CheckEffect at account time to mark winning seats.
    /// </summary>
    public List<Game_12201100.UserBetIterm> userNoteInfoList = new List<Game_12201100.UserBetIterm>();

    #region Unity回调
    void Awake()
    {
        // Base class setup runs in Awake, so it finishes before Start and before ResLoadAndInit
        // touch the scene.
        GameBase_Init();
    }

    /// <summary>
    /// 每局开始时，检查玩家身上银行是否有金币
    /// </summary>
    /// <param name="money"></param>
    public override void CheckBankMoney(int money)
    {
        // The bank amount is added to the displayed in-game balance only, not to the account
        // balance, and the user panel is redrawn from the local user info.
        UseInfoView.Instance.GameTempMoney += money;
        UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);
    }



    /// <summary>
    /// Linear search that returns the first position whose string equals name, or -1 when none
    /// matches. The Play methods index clip arrays with the result, so the name must be in the
    /// list.
    /// </summary>
    public int GetAudioIndex(String name, String[] Strlist)
    {
        for (int i = 0; i < Strlist.Length; i++)
        {
            if (name.Equals(Strlist[i]))
                return i;
        }
        return -1;
    }

    void Update()
    {
        // Pressing Escape opens the same exit prompt as the exit button, including its check for
        // bets already placed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBtn_Exit();
        }
    }

    public override void Action_ResetBGVolume()
    {
        AudioManager.ChangeMusicVolume();
    }

    /// <summary>
    /// Loads every clip one at a time. Each yield waits for that bundle download to finish before
    /// its main asset is taken, so the arrays are complete only when the coroutine ends.
    /// </summary>
    public IEnumerator LoadingAudioList()
    {
        BGMList = new AudioClip[BGMListStr.Length];
        EffectList = new AudioClip[EffectListStr.Length];
        LoopList = new AudioClip[LoopStr.Length];

        for (int i = 0; i < BGMListStr.Length; i++)
        {
            // The path is built from the current room's name ID and a relative path, e.g. "bg"
            // becomes /Audio/BGM/bg.u3d.
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true ,"/Audio/BGM/" + BGMListStr[i] + ".u3d"));
             yield return assets;
             BGMList[i] = assets.assetBundle.mainAsset as AudioClip;		             
             // Unload(false) releases the bundle but keeps the clip already taken from it, so the
             // array entry stays usable after the bundle is gone.
             assets.assetBundle.Unload(false);
        }
        for (int i = 0; i < EffectListStr.Length; i++)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true , "/Audio/Game/Effect/" + EffectListStr[i] + ".u3d"));
            yield return assets;
            EffectList[i] = assets.assetBundle.mainAsset as AudioClip;		
            assets.assetBundle.Unload(false);
        }

        for (int i = 0; i < LoopStr.Length; i++)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(NetWServer.Instance.CurrentRoomInfo.uNameID,true , "/Audio/Game/Loop/" + LoopStr[i] + ".u3d"));
            yield return assets;
            LoopList[i] = assets.assetBundle.mainAsset as AudioClip;		
            assets.assetBundle.Unload(false);
        }
    }




    /// <summary>
    /// 资源加载并赋值
    /// </summary>
    /// <returns></returns>
    public IEnumerator ResLoadAndInit()
    {
        gameFacade = GameFacade.Instance as GameFacade;
        // The mediator is registered first, so notifications sent later in this method and by the
        // network handlers have a receiver.
        gameFacade.RegisterMediator(new GameMainViewMediator(this));
                
        // Pad builds use a differently named bet panel. Every bet-control path below is prefixed
        // with this name, so both layouts must contain the same child names.
        string Str_Xiazhu_Control = (ConfigInfo.IsPad) ? "Xiazhu_Control_Pad" : "Xiazhu_Control"; //判断是否IPAD拿父物体类型区分

        UIBtn_Auto = PannelSecond_Game_Group.FindChild(Str_Xiazhu_Control + "/Button_Auto").gameObject.GetComponent<UIButton>(); //现在依赖于上面的父物体内容区分
        UIBtn_AutoCancel = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_AutoCancel").gameObject.GetComponent<UIButton>();
        UIBtn_Xuya = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_Xuya").gameObject.GetComponent<UIButton>();
        UIBtn_Clear = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Button_Clear").gameObject.GetComponent<UIButton>();
        UIChange_Chip = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/CM").gameObject.GetComponent<UIChangeChip>();
        // The bet-area buttons and their multiplier and chip labels come from the panel
        // controller. The three lists are used in parallel by index, so they must be the same
        // length. If the controller is missing, the lists keep their inspector values.
        Game_12200100.UIXiaZhuController xiazhu = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control).gameObject.GetComponent<Game_12200100.UIXiaZhuController>();
        if (xiazhu != null)
        {
            XiaZhuBtnList = xiazhu.XiaZhuBtnList;
            XiaZhuBaseList = xiazhu.XiaZhuBaseList;
            XiaZhuChipList = xiazhu.XiaZhuChipList;
        }
        //展开
        UIBtn_Zhankai = PannelFirst_Game_Group.FindChild("Game_Group/Button_Zhankai").gameObject. GetComponent<UIButton>();
        if (UIBtn_Zhankai == null)
        {
            Debug.LogError("加载Button_Zhankai资源失败");
        }
 
        // UIBtn_shouqi is not searched for here, so it has to be assigned in the inspector. A
        // click handler is bound to it further down.
        if (UIBtn_shouqi == null)
        {
            Debug.LogError("加载Shouqi_btn资源失败");
        }
        // Found with GameObject.Find, which searches the whole active scene by name rather than
        // only under PannelSecond_Game_Group.
        xiaZhuController = GameObject.Find(Str_Xiazhu_Control).GetComponent<Game_12200100.UIXiaZhuController>();
        if (xiaZhuController == null)
        {
            Debug.LogError("初始化UIXiaZhuController资源失败");
        }
        Total_Chips = PannelSecond_Game_Group.transform.FindChild(Str_Xiazhu_Control + "/Total_Team/Label_All").gameObject.GetComponent<UILabel>();
        GameObject GO = new GameObject("Win_Chips");
        GO.transform.parent = this.transform;
        // This looks up a scene object named Icon_Team globally; it is separate from the Icon_Team
        // field used for the icon helpers.
        Blink_Controll = GameObject.Find("Icon_Team").GetComponent<Game_12200100.BlinkController>();
        
        Panel_Second = GameObject.Find("PanelSecond").gameObject;

        //第一框动画界面组
        UIBtn_Exit = PannelFirst_Game_Group.FindChild("Game_Group/Button_Exit").gameObject.GetComponent<UIButton>();
        if (UIBtn_Exit != null)
        {
            // EventDelegate.Set replaces any click handlers already on the list instead of adding
            // to them, so running this setup twice does not double the calls.
            EventDelegate.Set(UIBtn_Exit.onClick, OnBtn_Exit);
        }		
        //初始化图标
        CommonTool.AddBlinkAllIcon(Icon_Team);
        CommonTool.CloseAllIconLight(Icon_Team);

        //注册事件
        EventDelegate.Set(UIBtn_Auto.onClick, OnAutoBetBtnPress);
        EventDelegate.Set(UIBtn_AutoCancel.onClick, OnAutoCancelBtnPress);
        EventDelegate.Set(UIBtn_Xuya.onClick, OnContinueBetBtnPress);
        EventDelegate.Set(UIBtn_Clear.onClick, OnCancelBetBtnPress);
        EventDelegate.Set(UIBtn_Zhankai.onClick, OnZhankaiPress);
        EventDelegate.Set(UIBtn_shouqi.onClick, OnShouqiPress);
        //给每个下注区添加行为
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            // Each bet area gets a UIXiaZhu carrying its index, this view and its two labels.
            // Later code finds it again with GetComponent and reads bet amounts through LabelChip,
            // so it must be added exactly once per area.
            UIXiaZhu uiXiaZhu = XiaZhuBtnList[i].gameObject.AddComponent<UIXiaZhu>();
            uiXiaZhu.Index = i;
            uiXiaZhu.MainVeiw = this;
            uiXiaZhu.LabelBase = XiaZhuBaseList[i];
            uiXiaZhu.LabelChip = XiaZhuChipList[i];
        }
        //清零注区筹码数额
        for (int i = 0; i < XiaZhuChipList.Count; i++)
        {
            // Labels start at "0" because RequestXiaZhu and the prize paths read these texts with
            // int.Parse, which throws on empty text.
            XiaZhuChipList[i].text = "0";
        }
        //清零注区倍率
        for (int i = 0; i < XiaZhuBaseList.Count; i++)
        {
            XiaZhuBaseList[i].text = "0";
        }

        //初始化筹码数据
        UIChange_Chip.initNoteChip();


        // Each bundle prefab is created in turn and left hidden. The yield makes the callback
        // store the object before the next load begins.
        yield return StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(false, "/Prefab/Game/Item_History.u3d",
        delegate (GameObject go_)
        {
            History_pre = go_;
            go_.SetActive(false);
            Debug.LogError("实例化资源  " + go_.name);
        }, NetWServer.Instance.CurrentRoomInfo.uNameID));
        //游戏效果提前加载，只进行静默加载
        yield return StartCoroutine(CommonManager.CreateGameObjectFromAssetBundle(false, "/Prefab/Game/Ani_Firework.u3d",
        delegate (GameObject go_)
        {
            AniFire = go_;
            // The firework is parented to Panel_Second, so the PanelSecond lookup above has to
            // succeed first. It is reset to zero position and unit scale under that parent.
            AniFire.transform.parent = Panel_Second.transform;
            AniFire.transform.position = Vector3.zero;
            AniFire.transform.localScale = Vector3.one;
            go_.SetActive(false);
            Debug.LogError("实例化资源  " + go_.name);
        }, NetWServer.Instance.CurrentRoomInfo.uNameID));

        // Audio is loaded before listening starts, because the state handlers call PlayBGM and
        // PlayEffect on the clip arrays.
        yield return StartCoroutine(LoadingAudioList());




		//其他信息模块UI
		UseInfoView infoView = Instance.PannelFirst_Game_Group.FindChild ("Game_Group").GetComponent<UseInfoView>();
		// The user information panel under Game_Group loads its own resources.
		infoView.ResLoad ();
        //启动监听游戏数据
        GameBase_StartListenData();
    }



    /// <summary>
    /// 退出游戏
    /// </summary>
    void OnBtn_NULL() { }
    void OnBtn_Exit()
    {
        //下注后不能退出

        if (GameMainMgr_12201100.Instance.AllNoteMoney > 0)
        {
            // Leaving is refused while any money is bet this round. The message box callback here
            // does nothing; otherwise a confirmation box calls GameBase_QuitGame.
            Loading.Instance.ShowBoxMsg("您已经下注！请等待开奖后再退出！", () => OnBtn_NULL());
            return;
        }

        Loading.Instance.ShowBoxMsg("是否退出游戏？", () => GameBase_QuitGame());
    }

    /// <summary>
    /// 开始执行业务
    /// </summary>
    /// <returns></returns>
    IEnumerator Start()
    {

        // Hands this view to the GameStart singleton through FuckStart, then waits one second.
        Singleton<GameStart>.Instance.FuckStart(this);
        yield return new WaitForSeconds(1f);
     



    }

    //发送数据
    public void SendGameData(int mainID, int assitID)
    {
        // Sends a message to the game server with only main and assistant IDs and no body.
        NetController.Instance.SendData(mainID, assitID, ServerTypes.W_SERVER);
    }



    /// <summary>
    /// 用户坐下
    /// </summary>
    IEnumerator UserSitDown()
    {
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForEndOfFrame();

        //获取本地桌子数据
		DeskInfo myDeskInfo = null;
		Debug.LogError ("暂时注释，需要修复");
        for (int i = 0; i < myDeskInfo.DeskUsers.Length; i++)
        {
            if (myDeskInfo.DeskUsers[i] != null)
            {
                UserInfoMgr_OnUserSitDown(myDeskInfo.DeskUsers[i]);
            }
        }
    }

    public override void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
        base.Action_RefleshUserInfo(userInfo);
    }

    public override void Action_UserSit(SUserBaseInfo userInfo)
    {
      UnityEngine.Debug.LogError("Action_UserSit" + userInfo.szNickName);

        // Builds the seat record from the user info and shows it on the table. Seat numbers above
        // 7 are logged and ignored.
        PlayerTable table = new PlayerTable();
        table.bBoy = userInfo.bBoy;
        table.iNick = userInfo.szNickName;
        table.Index = userInfo.iDeskStation;

        if (table.Index > 7)
        {
            Debug.LogError("错误：table.Index== " +table.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", table);

        // Only when the seated user is the local player are the two requests below sent.
        if (userInfo.uiUserID == CommonBase._MyUserInfo.uiUserID)//判断是否自己坐下
        {
            Debug.Log("玩家坐下！！！！ 2222222222");
            SendGameData(150, 1);
            SendGameData(180, 1);
        }
    }



    public override void Action_UserLeft(SUserBaseInfo userInfo)
    {
        // Base handling runs first, then the seat is hidden under the same seat limit as sitting
        // down.
        base.Action_UserLeft(userInfo);
        PlayerTable table = new PlayerTable();
        table.bBoy = userInfo.bBoy;
        table.iNick = userInfo.szNickName;
        table.Index = userInfo.iDeskStation;
        if (table.Index > 7)
        {
            Debug.LogError("错误：table.Index== " + table.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", table);
    }

    //刷新玩家混沌函数
    void UserInfoMgr_OnRefreshUser(List<GameUser> obj)
    {
        // Hides every seat, then shows one per user in the list. bBoy arrives as a byte, where 1
        // means true.
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE");
        foreach (var item in obj)
        {
            PlayerTable table = new PlayerTable();
            table.bBoy = item.bBoy == 1 ? true : false;
            table.iNick = item.szNickName;
            table.Index = item.iDeskStation;
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", table);
        }
    }


    void UserInfoMgr_OnUserSitDown(SUserBaseInfo obj)
    {
        PlayerTable table = new PlayerTable();
        table.bBoy = obj.bBoy;
        table.iNick = obj.szNickName;
        table.Index = obj.iDeskStation;
        // Users from other desks are skipped before the seat number is checked.
        if (obj.iDeskNO != CommonBase._MyUserInfo.iDeskNO)
        {
            Debug.LogError("错误：该玩家不在本桌，跳过");
            return;
        }
        if (table.Index > 7)
        {
            Debug.LogError("错误：table.Index== " + table.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWTABLE", table);
    }

    void UserInfoMgr_OnUserStandUp(SUserBaseInfo obj)
    {
        PlayerTable table = new PlayerTable();
        table.bBoy = obj.bBoy;
        table.iNick = obj.szNickName;
        table.Index = obj.iDeskStation;
        if (obj.iDeskNO != CommonBase._MyUserInfo.iDeskNO)
        {
            Debug.LogError("错误：该玩家不在本桌，跳过");
            return;
        }
        if (table.Index > 7)
        {
            Debug.LogError("错误：table.Index== " + table.Index);
            return;
        }
        gameFacade.GameFacade_SendNotification("PLAYER_INFO_HIDETABLE", table);
    }
    #endregion


    #region 网络部分

    //游戏场景一发送的初始化数据
    public void OnSetGameStation(object data)
    {
        // Applies the full state snapshot. A small header gives the station, and then the same
        // bytes are parsed again as the struct for that station. Null or empty data is ignored.
        byte[] main = data as byte[];
        if (null == main || main.Length <= 0)
        {
            return;
        }

        GameStation_Head mainHead = DataParse.BytesToStruct<GameStation_Head>(main);
        GameMainMgr_12201100.Instance.Station = mainHead.bStation;
        NGUIDebug.Log("[" + DateTime.Now + "]初始状态" + GameMainMgr_12201100.Instance.Station);

        GameMainMgr_12201100.Instance.IsReceiveData = true;
        Logger.Info(LoggerType.LOG_CLIENT, "开始游戏 Station = " + GameMainMgr_12201100.Instance.Station);
        // Win money is cleared, and the displayed balance is taken from the account balance before
        // the bets in the snapshot are subtracted below.
        GameMainMgr_12201100.Instance.WinLoseMoney = 0;
        UseInfoView.Instance.GameTempMoney = CommonBase._MyUserInfo.iMoney;
        UseInfoView.Instance.OnUpdateUserInfo();
        if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_FREE)
        {
            // Free state: restore this round's bets and start the betting clock.
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE");
            xiaZhuController.ShowCollider(false);
            xiaZhuController.OnZhanKai();
            PlayBGM("bg");
            GameStateData_Note stateData = DataParse.BytesToStruct<GameStateData_Note>(main);

            // Array.Copy copies exactly as many entries as each manager array holds, so the
            // snapshot arrays must be at least that long or Array.Copy throws. Unlike the account
            // and wait branches, these copies are not wrapped in a catch.
            Array.Copy(stateData.Base, 0, GameMainMgr_12201100.Instance.Base, 0, GameMainMgr_12201100.Instance.Base.Length);
            Array.Copy(stateData.Chip, 0, GameMainMgr_12201100.Instance.ChipTypes, 0, GameMainMgr_12201100.Instance.ChipTypes.Length);
            Array.Copy(stateData.SelfAreaNotes, 0, GameMainMgr_12201100.Instance.MyXiaChip, 0, GameMainMgr_12201100.Instance.MyXiaChip.Length);

            // The remaining tick is scaled by 1/1000 and rounded, e.g. 25400 becomes 25.
            int timeOut = Mathf.RoundToInt(stateData.iLeftTick * 0.001f);
            StartClock(timeOut, delegate { }, true);
            // Sets the delay before an automatic repeat bet, e.g. a timeout of 25 gives 7 seconds,
            // while a timeout of 15 gives 15 - 18 < 0 and falls back to 0.1 seconds.
            float startNoteTime = timeOut - 18 < 0 ? 0.1f : timeOut - 18;

            Invoke("AutoContinueNote", startNoteTime);

            GameMainMgr_12201100.Instance.AllNoteMoney = stateData.SelfTotalNotes;
            // Bets already placed this round are taken off the displayed balance, e.g. a balance
            // of 1000 with 300 bet shows 700.
            UseInfoView.Instance.GameTempMoney -= stateData.SelfTotalNotes;
            UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo.iMoney);
            // The history is rebuilt from the packed result bytes and redrawn.
            AddResultList(stateData.ResultCount, stateData.ResultList);
            UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");
            GO_CenterPrize.SetActive(false);

            // The first free state hides the loading scene. From then on effects can play.
            if (!isDestroyLoadingFlag)
            {
                isDestroyLoadingFlag = true;
                GameBase_HideGameLoadingScene();
            }

            // These notifications reset the seat display, hide the prize result, clear the result
            // list view and show the fish effect.
            gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE");
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE");
            gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST");
            gameFacade.GameFacade_SendNotification("GAMEEFFECT_SHOWFISH");
        }
        else if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_OPENPRIZE)
        {
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE");
            GameStateData_OpenPrize msg = DataParse.BytesToStruct<GameStateData_OpenPrize>(main);

            Debug.LogWarning("GAME_STATE.STATE_OPENPRIZE");
            // Joining during the draw restores bets, totals, win money and history and shows the
            // bet colliders, but no clock or animation is started here.
            xiaZhuController.ShowCollider(true);
            Debug.LogError("GameMainMgr.Instance.Base.Length:" + GameMainMgr_12201100.Instance.Base.Length + "      msg.Base:" +
                msg.Base.Length + "data.legth:" + main.Length);
            Array.Copy(msg.Base, 0, GameMainMgr_12201100.Instance.Base, 0, GameMainMgr_12201100.Instance.Base.Length);
            Array.Copy(msg.Chip, 0, GameMainMgr_12201100.Instance.ChipTypes, 0, GameMainMgr_12201100.Instance.ChipTypes.Length);
            Array.Copy(msg.SelfAreaNotes, 0, GameMainMgr_12201100.Instance.MyXiaChip, 0, GameMainMgr_12201100.Instance.MyXiaChip.Length);
            GameMainMgr_12201100.Instance.AllNoteMoney = msg.SelfTotalNotes;
            GameMainMgr_12201100.Instance.WinLoseMoney = msg.WinMoney;

            Debug.LogWarning("开奖索引：" + msg.PrizeIndex);
            Debug.LogWarning("庄闲和：" + msg.PrizeZXH);
            Debug.LogWarning("特殊奖：" + msg.PrizeSpecial);
            Debug.LogWarning("车子路点索引：" + msg.PrizeRoadIndex);
            mSpecialList = new byte[4];

            AddResultList(msg.ResultCount, msg.ResultList);
            if (UI_Result != null)
            {
                UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
            }
            Debug.LogWarning("游戏启动 更新历史记录");

            int zxh = msg.PrizeZXH;
            Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + msg.ResultCount);
        }
        else if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_ACCOUNT)
        {
            GameStateData_Account stateData = DataParse.BytesToStruct<GameStateData_Account>(main);
            try
            {
                // The copies are wrapped, so a snapshot array that is too short is only logged and
                // the rest of the snapshot still applies.
                Array.Copy(stateData.Base, 0, GameMainMgr_12201100.Instance.Base, 0, GameMainMgr_12201100.Instance.Base.Length);
                Array.Copy(stateData.Chip, 0, GameMainMgr_12201100.Instance.ChipTypes, 0, GameMainMgr_12201100.Instance.ChipTypes.Length);
                Array.Copy(stateData.SelfAreaNotes, 0, GameMainMgr_12201100.Instance.MyXiaChip, 0, GameMainMgr_12201100.Instance.MyXiaChip.Length);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
            GameMainMgr_12201100.Instance.AllNoteMoney = stateData.SelfTotalNotes;
            GameMainMgr_12201100.Instance.WinLoseMoney = stateData.WinMoney;


            Debug.LogWarning("开奖索引：" + stateData.PrizeIndex);
            Debug.LogWarning("庄闲和：" + stateData.PrizeZXH);
            Debug.LogWarning("特殊奖：" + stateData.PrizeSpecial);
            Debug.LogWarning("车子路点索引：" + stateData.PrizeRoadIndex);


            AddResultList(stateData.ResultCount, stateData.ResultList);
            if (UI_Result != null)
            {
                UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
            }
            Debug.LogWarning("更新历史记录");
            Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + stateData.ResultCount);
        }
        else
        {
            // Any other station stops the music, restores only multipliers and chip types, and
            // shows a zero clock.
            AudioManager.StopBGM();
            GameStateData_Wait stateData = DataParse.BytesToStruct<GameStateData_Wait>(main);
            try
            {
                Array.Copy(stateData.Base, 0, GameMainMgr_12201100.Instance.Base, 0, GameMainMgr_12201100.Instance.Base.Length);
                Array.Copy(stateData.Chip, 0, GameMainMgr_12201100.Instance.ChipTypes, 0, GameMainMgr_12201100.Instance.ChipTypes.Length);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            StartClock(0, delegate { }, true);
            AddResultList(stateData.ResultCount, stateData.ResultList);
            UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");
            Logger.Info(LoggerType.LOG_CLIENT, "收到历史记录长度 =  " + stateData.ResultCount);
        }

        // Every branch ends by redrawing multipliers, own bets and the total from the manager, and
        // by setting up the chip selector again.
        RefreshBase();
        UpdateBet();
        UpdateTotalChips();
        UpdateWinLoseMoney();
        if (UIChange_Chip != null)
            UIChange_Chip.initNoteChip();
    }

    /// <summary>
    /// 游戏场景一不允许下注处理
    /// </summary>
    public void Action_NO_MONEY_NOTI_GAME()
    {
    }


    public void OnQuitGame()
    {
		Debug.LogError ("暂时注释，需要修复");

    }
    public override void HandleData(NetMessageHead headStruct, byte[] dataMsg)
    {
        // Base handling runs first, then the message is routed by assistant ID alone. Unknown IDs
        // do nothing.
        base.HandleData(headStruct, dataMsg);
        Debug.LogWarning("   " + headStruct + "   " + headStruct.dwAssistantID);
        switch (headStruct.dwAssistantID)
        {
            case (int)ASS_GM_MSG.ASS_GM_GAME_STATION:
                Debug.Log("开始游戏" + headStruct.dwAssistantID);
                OnSetGameStation(dataMsg);
                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_GM_GAME_STATION  ID= " + headStruct.dwAssistantID);
                break;
            case (int)ASS_GM_MSG.ASS_GAMESTATE_UPDATE:
                Debug.Log("!!!!!!!!!!游戏状态更新");
                try
                {
                    // A failure while parsing or applying a state update is caught and logged, so
                    // it does not stop message handling.
                    OnUpdateGameStation(dataMsg);
                }
                catch (Exception e)
                {
                    Debug.Log("fuck!  " + e.Message+"  :"+e.StackTrace);
                }
                
                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_GAMESTATE_UPDATE  ID= " + headStruct.dwAssistantID);
              
                break;
            case (int)_EnumTypeGB.ASS_PLAYER_NOTE:
                // Bet, repeat-bet and cancel replies are parsed and applied by the manager, not by
                // this view.
                GameMainMgr_12201100.Instance.NoteMoney(dataMsg);
               
                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_NOTE  ID= " + headStruct.dwAssistantID);
                break;
            case (int)_EnumTypeGB.ASS_PLAYER_CONTINUE_NOTE:
                GameMainMgr_12201100.Instance.ContinueNote(dataMsg);
              
                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_CONTINUE_NOTE  ID= " + headStruct.dwAssistantID);
                break;
            case (int)_EnumTypeGB.ASS_PLAYER_CANCEL_NOTE:
                GameMainMgr_12201100.Instance.CancelAllNote(dataMsg);
                
                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_PLAYER_CANCEL_NOTE  ID= " + headStruct.dwAssistantID);
                break;
            case (int)_EnumTypeGB.ASS_SECOND_PRIZE:
                // These two replies go through the Instance property, which finds the view by type
                // if the cache is empty.
                if (Instance != null)
                    Instance.OnSelectPrize(dataMsg);

                Logger.Info(LoggerType.LOG_CLIENT, "收到服务器协议ASS_SECOND_PRIZE  ID= " + headStruct.dwAssistantID);
                break;
            case (int)GB_MAIN_CODE.ASS_GAME_INFO:
                if (Instance != null)
                    Instance.OnUpdateTableInfo(dataMsg);
                break;
            default:
                break;
        }
    }




    public void PlayBGM(string name)
    {
        // The name must be one of the BGM names; GetAudioIndex returns -1 otherwise, and indexing
        // with -1 throws.
        AudioClip music = BGMList[GetAudioIndex(name, BGMListStr)];
        AudioManager.PlayBGM(name, music);
    }

    public void PlayEffect(string name)
    {
        // Effects stay silent until the first free state has hidden the loading scene.
        if (isDestroyLoadingFlag == false)
            return;
        AudioClip music = EffectList[GetAudioIndex(name, EffectListStr)];
        AudioManager.PlayEffectAudio(name, music);
    }

    public void PlayLoopAudio(string name)
    {
        AudioClip music = LoopList[GetAudioIndex(name, LoopStr)];
        AudioManager.PlayLoopAudio(name, music);
    }

    /// <summary>
    /// 翻牌动画播
    /// </summary>
    /// <param name="Index"></param>
    public void PlayCardPrizeEffectAudio(byte Index)
    {
        // Only indexes 0 to 11 have a card clip, e.g. 5 plays Card_5 and 12 plays nothing.
        if (Index >= 12)
            return;
        Instance.PlayEffect("Card_" + Index);
    }
    //游戏状态更新
    public void OnUpdateGameStation(byte[] mainData)
    {
        // Handles a state change. The common header gives the new state, which is stored before
        // the state-specific struct is parsed from the same bytes. Null or empty data is ignored.
        if (mainData == null || mainData.Length <= 0)
        {
            return;
        }

        UnityEngine.Debug.LogError(" tester  GameStateUpdate.Length:" + DataParse.GetStructLength<GameStateUpdate>() + "     mainData.Length:" + mainData.Length
            );

        GameStateUpdate main = DataParse.BytesToStruct<GameStateUpdate>(mainData);
        GameMainMgr_12201100.Instance.Station = main.iState;
        Debug.Log("[" + DateTime.Now + "]状态切换" + GameMainMgr_12201100.Instance.Station);
        if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_FREE)
        {
            // New round: the displayed balance is reset to the account balance.
            UseInfoView.Instance.GameTempMoney = CommonBase._MyUserInfo.iMoney;
            PlayBGM("bg");
            // The previous round's lights stop, and the last prize keeps blinking.
            StopAllAnimation(true);

            xiaZhuController.ShowCollider(false);
            // The station was just set to free, so this call passes its station check, sends a
            // cancel-bet request and plays the empty sound.
            OnCancelBetBtnPress();

            GameStateUpdate_Note update = DataParse.BytesToStruct<GameStateUpdate_Note>(mainData);

            // New multipliers are copied in and written to the labels at once.
            Array.Copy(update.Base, 0, GameMainMgr_12201100.Instance.Base, 0, GameMainMgr_12201100.Instance.Base.Length);
            RefreshBase();

            //开始记时等待下注
            int timeOut = Mathf.RoundToInt(update.Tick * 0.001f);
            // The tick is scaled by 1/1000 and rounded, e.g. 20000 becomes 20.
            StartClock(timeOut, delegate { }, true);
            // An automatic repeat bet is tried half a second into the round; AutoContinueNote
            // checks the auto flag and station itself.
            Invoke("AutoContinueNote", 0.5f);

            // Own bets, the total and the win money are zeroed, and each label is redrawn right
            // after its value changes.
            Array.Clear(GameMainMgr_12201100.Instance.MyXiaChip, 0, GameMainMgr_12201100.Instance.MyXiaChip.Length);
            UpdateBet();
            GameMainMgr_12201100.Instance.AllNoteMoney = 0;
            UpdateTotalChips();
            GameMainMgr_12201100.Instance.WinLoseMoney = 0;
            ShowWinMoneyBg(false);
            UpdateWinLoseMoney();
            GO_CenterPrize.SetActive(false);

            if (!isDestroyLoadingFlag)
            {
                isDestroyLoadingFlag = true;
                GameBase_HideGameLoadingScene();
            }

            gameFacade.GameFacade_SendNotification("PLAYER_INFO_ALLHIDE");
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE");
            gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST");
            gameFacade.GameFacade_SendNotification("GAMEEFFECT_SHOWFISH");

            xiaZhuController.OnZhanKai();
        }
        else if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_OPENPRIZE)
        {
            if (UI_Clock_Controller != null)
            {
                // The bet countdown is forced to end when the draw starts, and the music stops.
                UI_Clock_Controller.SetTimeOver();
            }
            AudioManager.StopBGM();
            GameStateUpdate_OpenPrize msg = DataParse.BytesToStruct<GameStateUpdate_OpenPrize>(mainData);
            if (isDestroyLoadingFlag)
            {
                // Pannel is shown only after the loading scene is gone.
                Pannel.SetActive(true);
            }
            xiaZhuController.ShowCollider(true);
            xiaZhuController.OnShouqi();

            mSpecialList = new byte[4];
            for (int i = 0; i < mSpecialList.Length; i++)
            {

            }
            // The history is redrawn before the new result is appended below, so it still shows
            // only the previous rounds at this point.
            UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
            Debug.LogWarning("更新历史记录");
            // The animation gets the raw prize index, while the history entry stores the index
            // mapped by GetResultIndexBySprizeIndex.
            PlayOpenPrizeAnimation(msg.PrizeIndex, msg.PrizeZXH, msg.PrizeSpecial, msg.PrizePoint);

            GameMainMgr_12201100.Instance.WinLoseMoney = msg.WinLoseMoney;
            int resultIndex = CommonTool.GetResultIndexBySprizeIndex(msg.PrizeIndex);
            GameMainMgr_12201100.Instance.ResultList.Add(new Game_12200100.ResultIterm(msg.PrizeZXH, resultIndex, msg.PrizeSpecial));


            Debug.LogWarning("开奖路点索引：" + msg.PrizeIndex);
            Debug.LogWarning("庄闲和：" + msg.PrizeZXH);
            Debug.LogWarning("特殊奖：" + msg.PrizeSpecial);
            Debug.LogWarning("彩金：" + msg.PrizePoint);
            Debug.LogWarning("玩家输赢钱：" + msg.WinLoseMoney);

            // Each special prize kind sends its own effect notification. The jackpot kind also
            // passes the prize points; MAX and unknown kinds send nothing.
            switch ((PRIZE_SPECIAL_TYPE)msg.PrizeSpecial)
            {
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_CAIJIN", msg.PrizePoint);
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DSY");
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DOUBLE");
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB:
                    gameFacade.GameFacade_SendNotification("GAMEEFFECT_DSX");
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX:
                    break;
                default:
                    break;
            }
            gameFacade.GameFacade_SendNotification("GAMEEFFECT_HIDEFISH");
            gameFacade.GameFacade_SendNotification("UI_HIDE_SPRIZE");
            // Any open settings, bank, help or message window, found by object name, is closed
            // through its own close handler.
            GameObject Game_Set = GameObject.Find("Game_Set");
            if (Game_Set != null)
            {
                Game_Set.GetComponent<UIGameSet>().OnClosePress();
            }
            GameObject Game_Bank = GameObject.Find("Game_Bank");
            if (Game_Bank != null)
            {
                Game_Bank.GetComponent<UIBank>().OnBtnClosePress();
            }
            GameObject Game_Help = GameObject.Find("Game_Help");
            if (Game_Help != null)
            {
                Game_Help.GetComponent<UIGameHelp>().OnBtnCancelPress();
            }
            GameObject show_msg = GameObject.Find("ShowMsgBox");
            if (show_msg != null)
            {
                show_msg.GetComponent<UIShowBox>().OnBtnClosePress();
            }
        }
        else if (GameMainMgr_12201100.Instance.Station == (int)GAME_STATE.STATE_ACCOUNT)
        {
            // Account state: build the settlement panel from the newest history entry, which the
            // open-prize update appended.
            if (gameFacade != null)
            {
                gameFacade.GameFacade_SendNotification("UI_CLREARESULTLIST");
            }
            Game_12200100.ResultIterm ri = null;
            if (GameMainMgr_12201100.Instance.ResultList.Count > 0)
            {
                ri = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1];
            }

            SprizeResult sr = new SprizeResult();
            int index = 0;
            // The special kind chooses which areas paid out and at what multiplier.
            switch (ri.bySpecailIndex)
            {
                case 0:
                    // Jackpot: the area multiplier plus the points from the blink controller, e.g.
                    // a multiplier of 24 and 100 points give 124.
                    sr.BetCar1 = GameMainMgr_12201100.Instance.Base[ri.byResultIndex] + Blink_Controll.GetPrizePoints();
                    // The modulo folds the result index into 0..11, e.g. 14 becomes 2.
                    sr.type1 = (CAR_TYPE)(ri.byResultIndex % 12);
                    break;
                case 1:
                    // Three consecutive types starting at the index GetDaSanYuan returns, e.g. a
                    // start of 3 gives types 3, 4 and 5, each with its own multiplier.
                    index = GetDaSanYuan(ri.byResultIndex);
                    sr.type1 = (CAR_TYPE)(index);
                    sr.type2 = (CAR_TYPE)(index + 1);
                    sr.type3 = (CAR_TYPE)(index + 2);
                    sr.BetCar1 = GameMainMgr_12201100.Instance.Base[(int)sr.type1];
                    sr.BetCar2 = GameMainMgr_12201100.Instance.Base[(int)sr.type2];
                    sr.BetCar3 = GameMainMgr_12201100.Instance.Base[(int)sr.type3];
                    break;
                case 2:
                    // Double prize: twice the area multiplier.
                    sr.BetCar1 = GameMainMgr_12201100.Instance.Base[ri.byResultIndex] * 2;
                    sr.type1 = (CAR_TYPE)(ri.byResultIndex % 12);
                    break;
                case 3:
                    // Four types spaced three apart, starting at index % 3, e.g. result index 7
                    // gives 1, 4, 7 and 10.
                    index = ri.byResultIndex % 3;
                    sr.type1 = (CAR_TYPE)index;
                    sr.type2 = (CAR_TYPE)(index + 3);
                    sr.type3 = (CAR_TYPE)(index + 6);
                    sr.type4 = (CAR_TYPE)(index + 9);
                    sr.BetCar1 = GameMainMgr_12201100.Instance.Base[index];
                    sr.BetCar2 = GameMainMgr_12201100.Instance.Base[index + 3];
                    sr.BetCar3 = GameMainMgr_12201100.Instance.Base[index + 6];
                    sr.BetCar4 = GameMainMgr_12201100.Instance.Base[index + 9];
                    break;
                case 4:
                default:
                    sr.BetCar1 = GameMainMgr_12201100.Instance.Base[ri.byResultIndex];
                    sr.type1 = (CAR_TYPE)(ri.byResultIndex % 12);
                    break;
            }

            sr.PrizeSpecial = ri.bySpecailIndex;
            sr.rrp = (RRP_TYPE)ri.byZXHType;
            // Result kinds 0 and 2 pay a rate of 2, and any other kind pays 8.
            if (ri.byZXHType == 0 || ri.byZXHType == 2)
                sr.BetRRp = 2;
            else
			{
                sr.BetRRp = 8;
			}
            // The player's score on the panel is the round's win or loss from the manager.
            sr.PlayerScore = GameMainMgr_12201100.Instance.WinLoseMoney;

            // The round's win or loss is added to the displayed balance before the panel is shown.
            UseInfoView.Instance.GameTempMoney += GameMainMgr_12201100.Instance.WinLoseMoney;
            UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);

            // Seats with winning bets are marked before the settlement panel appears.
            CheckEffect();

            gameFacade.GameFacade_SendNotification("UI_SHOW_SPRIZE", sr);
            // 开始计时等待开奖
            StartClock(0, delegate { }, true);
        }
    }

    //获取大三元开奖类型
    public int GetDaSanYuan(int byResultIndex)
    {
        // Divides the result index by three and compares the quotient with four CAR_TYPE values to
        // pick a start index of 0, 3, 6 or 9. A quotient matching none of them gives 0. E.g. index
        // 7 gives quotient 2, so the start is 6 only if (int)CAR_TYPE.CAR_BUSI is 2.
        int DaSanYuanIndex = 0;
        int DaSanYuanType = byResultIndex / 3;
        if (DaSanYuanType == (int)CAR_TYPE.CAR_BABICHARIDAI)
        {
            DaSanYuanIndex = 0;
        }
        if (DaSanYuanType == (int)CAR_TYPE.CAR_BMW_X8)
        {
            DaSanYuanIndex = 3;
        }
        if (DaSanYuanType == (int)CAR_TYPE.CAR_BUSI)
        {
            DaSanYuanIndex = 6;
        }
        if (DaSanYuanType == (int)CAR_TYPE.CAR_JAGUAR)
        {
            DaSanYuanIndex = 9;
        }
        return DaSanYuanIndex;
    }

    #region BelT第二个界面领取彩金部分
    //彩金领取
    public void OnSelectPrize(object data)
    {
        // Applies the server's reply to a prize selection. Null or empty data is ignored.
        byte[] main = data as byte[];
        if (null == main || main.Length <= 0)
        {
            return;
        }
        SelectPrizeResultTag result = DataParse.BytesToStruct<SelectPrizeResultTag>(main);
        // The won amount is added both to the displayed balance and to the round's win money.
        UseInfoView.Instance.GameTempMoney += result.winLoseMoney;
        GameMainMgr_12201100.Instance.WinLoseMoney += result.winLoseMoney;
        UIRewardSelect ui_reward = GameObject.Find("Game_KJ").GetComponent<UIRewardSelect>();
        if (ui_reward)
        {
            // The reward panel shows the multiplier returned for the choice recorded by
            // SelectPrizeReward.
            ui_reward.UpdateRewardBase(GameMainMgr_12201100.Instance.SelectPrizeIndex, result.nBase);
        }
        WinLoseMoney = result.winLoseMoney;
        // The result is stored, and the announcement runs two seconds later.
        Invoke("ShowSelectPrize", 2f);
    }
    private void ShowSelectPrize()
    {
        // Plays the bonus sound, refreshes the balance, announces any positive win and then
        // removes the reward panel.
        Instance.PlayEffect("bonus2");
        UseInfoView.Instance.OnUpdateUserInfo(CommonBase._MyUserInfo);
        if (WinLoseMoney > 0)
        {
            CommonMonoMgr.Instance.ShowBoxMsg(string.Format("恭喜你中了{0}游戏币", WinLoseMoney));
        }
        UpdateWinLoseMoney();
        CloseSelectPrizePanel();
    }
    #endregion


    #region 玩家下注信息
    //玩家下注信息
    public void OnUpdateTableInfo(object data)
    {
        byte[] main = data as byte[];
        if (null == main || main.Length <= 0)
        {
            return;
        }

        // The message is a fixed header struct followed by a packed list of per-player bets. E.g.
        // with a 100-byte message and an 8-byte header, the remaining 92 bytes are parsed as the
        // list. Messages shorter than the header are logged and dropped.
        int length = DataParse.GetStructLength<UserBetInfo>();
        if (main.Length < length)
        {
            Debug.Log("获取游戏房间数据包错误！");
            return;
        }

        byte[] userbetInfo = new byte[length];
        DataParse.MemCpy(userbetInfo, main, 0, 0, length);
        UserBetInfo result = DataParse.BytesToStruct<UserBetInfo>(userbetInfo);

        int userlength = main.Length - length;
        byte[] useriterm = new byte[userlength];
        DataParse.MemCpy(useriterm, main, 0, length, userlength);
        // The old list is cleared, then replaced by the newly parsed list.
        userNoteInfoList.Clear();
        userNoteInfoList = DataParse.ByteListToStructList<UserBetIterm>(useriterm);

        // A count that differs from the header is only logged; the parsed list is kept.
        if (userNoteInfoList.Count != result.nCount)
        {
            Debug.LogError("解析的数据包不对");
        }
    }

    //检查中奖玩家，并做出效果特效标记
    void CheckEffect()
    {
        // Without table info there is nothing to check, so no seat effects play.
        if (userNoteInfoList.Count == 0)
        {
            Debug.LogError("userNoteInfoList 数据为空");
            return;
        }
        for (int i = 0; i < userNoteInfoList.Count; i++)
        {
            // Reads the newest history entry each pass. It gives the winning area, the result kind
            // and the special prize kind.
            int resultIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byResultIndex;
            int resultZXHIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byZXHType;
            int resultspecialIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].bySpecailIndex;
            // Result-kind areas start at slot 12, so result kind 1 checks slot 13. A player can
            // get several effect notifications in one round, one per matching area.
            if (userNoteInfoList[i].mUserBet[12 + resultZXHIndex] > 0)//庄盒
            {
                PlayerTable table = new PlayerTable();
                table.Index = userNoteInfoList[i].mDeskStation;
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
            }
            if (userNoteInfoList[i].mUserBet[resultIndex] > 0)
            {
                Debug.LogError("中普通动物");
                PlayerTable table = new PlayerTable();
                table.Index = userNoteInfoList[i].mDeskStation;
                gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
            }
            switch ((PRIZE_SPECIAL_TYPE)resultspecialIndex)
            {
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_PRIZE:
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_AIRPLANE://中大三元
                    // The three winning areas are the block of three containing the result, e.g.
                    // index 7 checks 6, 7 and 8.
                    if (userNoteInfoList[i].mUserBet[resultIndex / 3 * 3] > 0)
                    {
                        Debug.LogError("中大三元");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    if (userNoteInfoList[i].mUserBet[resultIndex / 3 * 3 + 1] > 0)
                    {
                        Debug.LogError("中大三元");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    if (userNoteInfoList[i].mUserBet[resultIndex / 3 * 3 + 2] > 0)
                    {
                        Debug.LogError("中大三元");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_DOUBLE:
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_BOMB:
                    // The four winning areas share index % 3, e.g. index 7 checks 1, 4, 7 and 10.
                    if (userNoteInfoList[i].mUserBet[resultIndex % 3] > 0)
                    {
                        Debug.LogError("中大四喜");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 3] > 0)
                    {
                        Debug.LogError("中大四喜");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 6] > 0)
                    {
                        Debug.LogError("中大四喜");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    if (userNoteInfoList[i].mUserBet[resultIndex % 3 + 9] > 0)
                    {
                        Debug.LogError("中大四喜");
                        PlayerTable table = new PlayerTable();
                        table.Index = userNoteInfoList[i].mDeskStation;
                        gameFacade.GameFacade_SendNotification("PLAYER_INFO_SHOWEFFECT", table);
                    }
                    break;
                case PRIZE_SPECIAL_TYPE.CARD_SPECIAL_MAX:
                    break;
                default:
                    break;
            }
        }
    }

    //界面index的图标闪烁
    public void PlayIconBlinksByIndex(int index, int count = -1, float time = 0.1f)
    {
        // Finds the icon by its index in the ring and makes it blink. A count of -1 and a 0.1
        // interval are passed on as given.
        Transform trans = CommonTool.GetIconByIndex(Icon_Team, index);
        Game_12200100.BlinkCarIcon carIcon = trans.GetComponent<Game_12200100.BlinkCarIcon>();
        carIcon.PlayIconBlink(count, time);
    }

    public void PlayIconBlinksByIndex(int[] indexs, int count = -1, float time = 0.1f)
    {
        // Same as the single-index version, for each index in turn.
        for (int i = 0; i < indexs.Length; i++)
        {
            Transform trans = CommonTool.GetIconByIndex(Icon_Team, indexs[i]);
            Game_12200100.BlinkCarIcon carIcon = trans.GetComponent<Game_12200100.BlinkCarIcon>();
            carIcon.PlayIconBlink(count, time);
        }
    }

    //界面index的图标关闭
    public void StopIconBlinksByIndex(int index)
    {
        // Stops the blink on the icon at this index.
        Transform trans = CommonTool.GetIconByIndex(Icon_Team, index);
        Game_12200100.BlinkCarIcon carIcon = trans.GetComponent<Game_12200100.BlinkCarIcon>();
        carIcon.StopIconBlink();
    }
    #endregion




    #endregion


    #region UI界面设置
    public void StartClock(int timeOut, Game_12200100.UIClock.TimeOutEvent timeOutEvent, bool isAddZero = true)
    {
        // Both clocks get the same timeout and callback. The controller clock gets an extra false
        // argument before the zero-padding flag.
        UI_Clock.StartClock(timeOut, timeOutEvent, isAddZero);
        UI_Clock_Controller.StartClock(timeOut, timeOutEvent, false, isAddZero);

    }

    /// <summary>
    /// 根据gamemanagermgr中属性刷新注区倍率
    /// </summary>
    public void RefreshBase()
    {
        // Label i shows Base[i], so Base must be at least as long as the label list.
        for (int i = 0; i < XiaZhuBaseList.Count; i++)
        {
            if (XiaZhuBaseList[i] != null)
            {
                XiaZhuBaseList[i].text = GameMainMgr_12201100.Instance.Base[i].ToString();
            }
        }
    }

    /// <summary>
    /// 根据gamemanagermgr中属性刷新注区筹码
    /// </summary>
    public void UpdateBet(object data = null)
    {
        // Label i shows MyXiaChip[i], so that array must be at least as long as the label list.
        // The data argument is not read.
        for (int i = 0; i < XiaZhuChipList.Count; i++)
        {
            if (XiaZhuChipList[i] != null)
            {
                XiaZhuChipList[i].text = GameMainMgr_12201100.Instance.MyXiaChip[i].ToString();
            }
        }
    }

    /// <summary>
    /// 刷新大图标和开奖历史
    /// </summary>
    private void AddResultList(int count, byte[] results)
    {
        // Rebuilds the history from packed bytes. The low four bits hold the result index and the
        // high four bits the result kind, e.g. 0x25 gives index 5 and kind 2.
        GameMainMgr_12201100.Instance.ResultList.Clear();

        string str = String.Empty;
        int startIndex = 0;
        if (count > 15)
        {
            startIndex = count - 15;
        }
        for (int i = 0; i < count; i++)
        {
            int resultIndex = results[i]&0x0f;
            int resultZXHIndex = results[i] >> 4;
            str += "|----";
            // A kind of 3 or more is not a result of its own. It sets the special kind of the
            // entry before it to kind - 3, e.g. 0x41 marks the previous entry as special 1. If no
            // entry exists yet, the byte is dropped.
            if (resultZXHIndex >= 3)
            {
                if (GameMainMgr_12201100.Instance.ResultList.Count > 0)
                {
                    GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].bySpecailIndex = resultZXHIndex - 3;
                }
            }
            else
            {
                // Ordinary results are added with -1 as the special kind until a following byte
                // marks them.
                GameMainMgr_12201100.Instance.ResultList.Add(new Game_12200100.ResultIterm(resultZXHIndex, resultIndex, -1));
            }
            str += "prizeZXH:" + resultZXHIndex + "-prizeIndex:" + resultIndex;
        }
    }
    /// <summary>
    /// 更新玩家赢钱数目显示
    /// </summary>
    public void UpdateWinLoseMoney()
    {


    }
    /// <summary>
    /// 更新玩家每一轮总下注
    /// </summary>
    public void UpdateTotalChips(object data = null)
    {
        if (Total_Chips != null)
        {
            // Shows the round's total bet from the manager.
            Total_Chips.text = GameMainMgr_12201100.Instance.AllNoteMoney.ToString();
        }
    }



    /// <summary>
    /// 停止所有动画
    /// </summary>
    public void StopAllAnimation(bool isBlink = false)
    {
        // Turns off every icon light. When asked, it blinks the last prize, then returns the
        // lights to normal, closes the reward panel and stops all bet-area blinking.
        CommonTool.StopAllIconLight(Icon_Team);

        if (isBlink)
        {
            Blink_Controll.BinkLastPrize();
        }
        Blink_Controll.LightTeamNormal();
        CloseSelectPrizePanel();
        StopAllNoteAreaBlink();
    }


    void FirstPlayOpenPrizeAnimation(int PrizeIndex, int PrizeZXH, int PrizeSpecial, int leftTime)
    {
        // Draw animation used when joining mid-round. A result kind of 3 or more is logged and
        // replaced by 0.
        Logger.Info(LoggerType.LOG_CLIENT, "断线重连开奖结果PrizeIndex=  " + PrizeIndex + "PrizeZXH= " + PrizeZXH + "PrizeSpecial= " + PrizeSpecial + "leftTime=" + leftTime);
        StartClock(0, delegate { }, true);
        if (PrizeZXH >= 3)
        {
            Debug.Log("庄闲和开奖结果错误PrizeZXH = " + PrizeZXH);
            PrizeZXH = 0;
        }

        // With 10 or more seconds left the full animation plays and calls OnAnimationComplete when
        // it ends. With less, the result is shown at once and the completion step runs
        // immediately.
        if (leftTime >= 10)
        {
            Blink_Controll.PlayOpenPrizeAnimation(PrizeIndex, PrizeSpecial, PrizeZXH, OnAnimationComplete);
        }
        else
        {
            Blink_Controll.PlayOpenPrizeResult(PrizeIndex, PrizeSpecial, PrizeZXH);
            OnAnimationComplete(PrizeSpecial);
        }
    }

    private void PlayAccountAnimation(int PrizeIndex, int PrizeZXH, int PrizeSpecial, int PrizeSelect)
    {
        // Shows the final result lights without animation, then blinks the winning bet areas.
        StartClock(0, delegate { }, true);
        Blink_Controll.PlayOpenPrizeResult(PrizeIndex, PrizeSpecial, PrizeZXH);
        if (GameMainMgr_12201100.Instance.ResultList.Count < 1)
        {
            return;
        }
        int resultIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byResultIndex;
        int resultZXHIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byZXHType;
        // When the newest entry's kind is 3 or more, the entry before it holds the actual winning
        // area and kind.
        if (resultZXHIndex >= 3)//中彩金
        {
            resultIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 2].byResultIndex;
            resultZXHIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 2].byZXHType;
        }

        // The helper turns the special kind and result index into the list of winning areas to
        // blink.
        List<int> lstIndex = CommonTool.GetBlinkListBySpecialIndex(PrizeSpecial, resultIndex);

        bool canShow = false;
        for (int i = 0; i < lstIndex.Count; i++)
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[lstIndex[i]].GetComponent<UIXiaZhu>();
            if (xiaZhuCar)
            {
                xiaZhuCar.PlayNoteAreaBlink();
            }
            Debug.LogWarning("已注释：if (xiaZhuCar) xiaZhuCar.PlayNoteAreaBlink();");
            if (int.Parse(xiaZhuCar.LabelChip.text) > 0)
            {
                canShow = true;
            }
        }
        // The prize panel is scheduled only when PrizeSelect is 1 and some winning area holds a
        // bet. CancelInvoke keeps it from being scheduled twice.
        if (PrizeSelect == 1 && canShow)
        {
            CancelInvoke("ShowSelectPrizePanel");
            Invoke("ShowSelectPrizePanel", 0.5f);
        }
        //庄闲和、
        UIXiaZhu zxhCar = XiaZhuBtnList[resultZXHIndex + 12].GetComponent<UIXiaZhu>();
        if (zxhCar)
        {
            zxhCar.PlayNoteAreaBlink();
        }
        Debug.LogWarning("已注释：if (xiaZhuCar) xiaZhuCar.PlayNoteAreaBlink();");
    }

    /// <summary>
    /// 播放开奖动画
    /// </summary>
    /// <param name="PrizeIndex"></param>
    /// <param name="PrizeZXH"></param>
    /// <param name="PrizeSpecial"></param>
    /// <param name="prizePoints"></param>
    void PlayOpenPrizeAnimation(int PrizeIndex, int PrizeZXH, int PrizeSpecial, int prizePoints)
    {
        Logger.Info(LoggerType.LOG_CLIENT, "开奖结果PrizeIndex=  " + PrizeIndex + "PrizeZXH= " + PrizeZXH + "PrizeSpecial= " + PrizeSpecial + "prizePoints=" + prizePoints);
        StartClock(0, delegate { }, true);
        Debug.Log("开奖结果PrizeIndex="+PrizeIndex + "PrizeZXH="+PrizeZXH+"PrizeSpecial=" +PrizeSpecial);
        // Zeroes the clock and starts the draw animation with OnAnimationComplete as its
        // completion callback.
        Blink_Controll.PlayOpenPrizeAnimation(PrizeIndex, PrizeSpecial, PrizeZXH, OnAnimationComplete, prizePoints);
        if (PrizeZXH >= 3)
        {
            Debug.Log("庄闲和开奖结果错误PrizeZXH = " + PrizeZXH);
            return;
        }
    }

    /// <summary>
    /// 开奖动画完成需要做的事
    /// 1.加路珠
    /// 2.显示获奖情况按钮
    /// </summary>
    /// <param name="PrizeSpecial"></param>
    /// <param name="PrizePoint"></param>
    void OnAnimationComplete(int PrizeSpecial, int PrizePoint = 0)
    {
        // Runs when the draw animation ends. It clears earlier blinking, redraws the history and
        // then works from the newest history entry.
        StopAllNoteAreaBlink();
        UI_Result.UpdateResultList(GameMainMgr_12201100.Instance.ResultList);
        //自己特殊获奖金
        if (GameMainMgr_12201100.Instance.ResultList.Count < 1)
        {
            return;
        }
        int resultIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byResultIndex;
        int resultZXHIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 1].byZXHType;
        // When the newest entry's kind is 3 or more, the entry before it holds the actual winning
        // area and kind.
        if (resultZXHIndex >= 3)//中彩金
        {
            resultIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 2].byResultIndex;
            resultZXHIndex = GameMainMgr_12201100.Instance.ResultList[GameMainMgr_12201100.Instance.ResultList.Count - 2].byZXHType;
        }

        List<int> lstIndex = CommonTool.GetBlinkListBySpecialIndex(PrizeSpecial, resultIndex);

        bool canShow = false;
        for (int i = 0; i < lstIndex.Count; i++)
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[lstIndex[i]].GetComponent<UIXiaZhu>();
            if (xiaZhuCar)
            {
                xiaZhuCar.PlayNoteAreaBlink();
                // A winning area counts as bet on when its chip label parses to more than zero.
                if (int.Parse(xiaZhuCar.LabelChip.text) > 0)
                {
                    canShow = true;
                }
            }
        }
        //计算赢的奖金,
        if (PrizeSpecial == 0 && canShow)
        {
            CancelInvoke("ShowSelectPrizePanel");
            Invoke("ShowSelectPrizePanel", 0.5f);
        }
        //庄闲和、
        Debug.Log("OnAnimationComplete resultZXHIbdex=" + resultZXHIndex);

        // Result-kind areas start at button 12, so that area blinks as well.
        UIXiaZhu zxhCar = XiaZhuBtnList[resultZXHIndex + 12].GetComponent<UIXiaZhu>();
        if (zxhCar)
        {
            zxhCar.PlayNoteAreaBlink();
        }
        //计算赢的奖金,

        Debug.LogWarning("resultIndex" + resultIndex);
        int needMoney = GameMainMgr_12201100.Instance.Base[resultIndex];
        if (PrizeSpecial == 2)
        {
            needMoney = GameMainMgr_12201100.Instance.Base[resultIndex] * 2;
            // Each winning type is sent as a separate UI_ADDRESULT notification. The big-three and
            // big-four kinds send three and four types, built the same way as in the account
            // state.
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", resultIndex);
        }
        else if (PrizeSpecial == 0)
        {
            needMoney = GameMainMgr_12201100.Instance.Base[resultIndex] + PrizePoint;
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", resultIndex);
        }
        else if (PrizeSpecial == 1)//大三元
        {
            int daSanyuan = GetDaSanYuan(resultIndex );
            CAR_TYPE type1 = (CAR_TYPE)(daSanyuan);
            CAR_TYPE type2 = (CAR_TYPE)(daSanyuan +1);
            CAR_TYPE type3 = (CAR_TYPE)(daSanyuan +2);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type1);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type2);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type3);
        }
        else if (PrizeSpecial == 3)//大四喜
        {
            int daSixi = resultIndex % 3;
            CAR_TYPE type1 = (CAR_TYPE)(daSixi);
            CAR_TYPE type2 = (CAR_TYPE)(daSixi + 3);
            CAR_TYPE type3 = (CAR_TYPE)(daSixi + 6);
            CAR_TYPE type4 = (CAR_TYPE)(daSixi + 9);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type1);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type2);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type3);
            gameFacade.GameFacade_SendNotification("UI_ADDRESULT", type4);
        }
        else
        {
                gameFacade.GameFacade_SendNotification("UI_ADDRESULT", resultIndex);
        }

        // The result index is cast to a byte for the card sound; indexes of 12 or more play
        // nothing.
        Instance.PlayCardPrizeEffectAudio((byte)resultIndex);

    }

    //播放全部闪烁
    public void PlayAllNoteAreaBlink()
    {
        // Makes every bet area that has a UIXiaZhu blink.
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[i].GetComponent<UIXiaZhu>();
            if (xiaZhuCar)
            {
                xiaZhuCar.PlayNoteAreaBlink();
            }
        }

    }
    public void StopAllNoteAreaBlink()
    {
        // Stops the blinking on every bet area.
        for (int i = 0; i < XiaZhuBtnList.Count; i++)
        {
            UIXiaZhu xiaZhuCar = XiaZhuBtnList[i].GetComponent<UIXiaZhu>();
            if (xiaZhuCar)
            {
                xiaZhuCar.StopNoteAreaBlink();
            }
        }

    }

    void DelayUpdateWinLoseMoney()
    {
        // Only a positive win plays the win sound and starts the counting display.
        if (GameMainMgr_12201100.Instance.WinLoseMoney > 0)
        {
            Instance.PlayEffect("win");

            Invoke("UpdateWinMoneyByInc", 0.1f);
            ShowWinMoneyBg();
        }
    }

    /// <summary>
    /// Counts the win label up every 0.1 seconds until it reaches the round's win. If the label
    /// text does not parse, counting starts from 0.
    /// </summary>
    private void UpdateWinMoneyByInc()
    {
        int count = 0;
        if (!int.TryParse(Win_Chips.text, out count))
        {
            Debug.LogError("UpdateWinMoneyByInc()  转换字符串为int失败：" + Win_Chips.text);
        }
        // The step is a tenth of the win but at least 1, e.g. a win of 250 rises by 25 per tick
        // and is reached in ten ticks, while a win of 5 rises by 1.
        int val = Mathf.Max(1, GameMainMgr_12201100.Instance.WinLoseMoney / 10);
        count += val;
        Win_Chips.text = count.ToString();
        if (count >= GameMainMgr_12201100.Instance.WinLoseMoney)
        {
            return;
        }
        Invoke("UpdateWinMoneyByInc", 0.1f);
    }


    void ShowWinMoneyBg(bool bShow = true)
    {

    }




    void ShowPrize(GameObject ObjVar, byte Prize, int Points, bool bSpecial = false)
    {
        UILabel lableBase = ObjVar.transform.FindChild("Label_Base").gameObject.GetComponent<UILabel>();
        // Positive points show as "*" plus the number, e.g. "*100"; otherwise the points label is
        // hidden.
        if (Points > 0)
        {
            lableBase.gameObject.SetActive(true);
            lableBase.text = "*" + Points.ToString();
        }
        else
        {
            lableBase.gameObject.SetActive(false);
        }

        UISprite spriteUI = ObjVar.transform.FindChild("Icon_Left").gameObject.GetComponent<UISprite>();
        // Special prizes 0 to 3 each have their own sprite. Any other value leaves the sprite name
        // unchanged.
        if (bSpecial)
        {
            if (Prize == 0)
            {//彩金
                spriteUI.spriteName = "UI_JS_CJ";
            }
            else if (Prize == 1)
            {//大三元
                spriteUI.spriteName = "UI_JS_DSY";
            }
            else if (Prize == 2)
            {//翻倍
                spriteUI.spriteName = "UI_JS_FB";
            }
            else if (Prize == 3)
            {//大四喜
                spriteUI.spriteName = "UI_JS_DSX";
            }
        }
        else
        {
            string[] strColor = new string[3] { "R", "G", "Y" };
            // Normal prizes combine a type name and a colour, e.g. prize 7 uses strCarType[2] and
            // G.
            spriteUI.spriteName = "UI_JS_" + GameMainMgr_12201100.Instance.strCarType[Prize / 3] + "_" + strColor[Prize % 3];
        }

        // The sprite is resized to its pixel size only when it has a name.
        if (spriteUI.spriteName.Length > 0)
        {
            spriteUI.MakePixelPerfect();
        }

    }



    /// <summary>
    /// 在中心显示开奖信息
    /// </summary>
    /// <param name="Prize"></param>
    /// <param name="Points"></param>
    /// <param name="bSpecial"></param>
    public void ShowPrizeInCenter(byte Prize, int Points, bool bSpecial)
    {
        // Only prizes 0 to 11 are shown; larger values are logged and ignored. The same content is
        // filled into both the Left and Right halves before the panel is shown.
        if (Prize >= 12)
        {
            Debug.LogError("ShowPrizeInCenter  Prize=" + Prize);
            return;
        }
        GameObject lefttPrize = GO_CenterPrize.transform.FindChild("Left").gameObject;
        ShowPrize(lefttPrize, Prize, Points, bSpecial);
        lefttPrize = GO_CenterPrize.transform.FindChild("Right").gameObject;
        ShowPrize(lefttPrize, Prize, Points, bSpecial);

        GO_CenterPrize.SetActive(true);
    }


    private void ShowSelectPrizePanel()
    {
    }

    private void CloseSelectPrizePanel()
    {
        // Removes the reward panel if one exists and frees assets that are no longer used.
        GameObject obj = GameObject.Find("Game_KJ");
        if (obj != null)
        {
            Destroy(obj);
            Resources.UnloadUnusedAssets();
        }
    }

    //NGUI按钮点击事件 自动游戏开始
    public void OnAutoBetBtnPress()
    {
       // A release of the right mouse button is ignored, so only other clicks toggle auto play.
       if ( Input.GetMouseButtonUp(1) )
        return;
        Instance.PlayEffect("auto");
        
        // Turning auto on swaps the start button for the cancel button; pressing it again while
        // auto is already on changes nothing.
        if (!GameMainMgr_12201100.Instance.IsAuto)
        {
            GameMainMgr_12201100.Instance.IsAuto = true;
            UIBtn_Auto.gameObject.SetActive(false);
            UIBtn_AutoCancel.gameObject.SetActive(true);
        }
    }

    //NGUI按钮点击事件 自动游戏取消
    public void OnAutoCancelBtnPress()
    {
        if (Input.GetMouseButtonUp(1))
            return;
        Instance.PlayEffect("auto");
        // Turning auto off shows the start button again and hides the cancel button.
        if (GameMainMgr_12201100.Instance.IsAuto)
        {
            GameMainMgr_12201100.Instance.IsAuto = false;
            UIBtn_Auto.gameObject.SetActive(true);
            UIBtn_AutoCancel.gameObject.SetActive(false);
        }
    }

    void AutoContinueNote()
    {
        // Runs through a delayed Invoke, so it checks both the auto flag and the free state again
        // when it fires before requesting a repeat bet.
        if (GameMainMgr_12201100.Instance.IsAuto)
        {
            if (GameMainMgr_12201100.Instance.Station != (int)GAME_STATE.STATE_FREE)
                return;
            NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CONTINUE_NOTE, ServerTypes.W_SERVER);
        }
    }

    /// <summary>
    /// 续压
    /// </summary>
    void OnContinueBetBtnPress()
    {
        // The repeat-bet request is sent whatever the current state, leaving the decision to the
        // server reply.
        NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CONTINUE_NOTE, ServerTypes.W_SERVER);
    }

    /// <summary>
    /// 取消
    /// </summary>
    void OnCancelBetBtnPress()
    {
       if (Input.GetMouseButtonUp(1))
                return;
        Instance.PlayEffect("empty");
        // A cancel request goes out only during the free state, though the sound always plays.
        if (GameMainMgr_12201100.Instance.Station != (int)GAME_STATE.STATE_FREE)
            return;
        NetController.Instance.SendData((int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_CANCEL_NOTE, ServerTypes.W_SERVER);
    }

    /// <summary>
    /// 请求服务器下注
    /// </summary>
    /// <param name="index"></param>
    public void RequestXiaZhu(int index, int flag = 1)
    {
        // Reads the area's current chip label with int.Parse and gets the selected chip value. A
        // flag of 1 adds and any other value removes.
        int tempChip = int.Parse(XiaZhuChipList[index].text);
        int curChip = CommonTool.GetCurXiaZhuChip();


        tempChip = flag == 1 ? tempChip + curChip : tempChip - curChip;
        tempChip = Mathf.Max(0, tempChip);
        // Only adding is checked against the displayed balance, e.g. 50 left with a 100 chip shows
        // the shortage message and sends nothing.
        if (flag == 1 && UseInfoView.Instance.GameTempMoney < curChip)
        {
            Loading.Instance.ShowNoteMsg("身上金币不足！");
            return;
        }

        // The packet carries the seat, the area, the selected chip kind and a sign of +1 or -1,
        // not an amount.
        NoteMoneyData noteData = new NoteMoneyData();
        noteData.nDeskStation = CommonBase._MyUserInfo.iDeskStation;
        noteData.AreaIndex = index;
        noteData.NoteKind = CommonTool.GetCurXiaZhuChipIndex();
        noteData.NoteMoney = flag == 1 ? 1 : -1;

        SendGameData(noteData, (int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE);
        Debug.LogWarning("下注按钮触发并且发送消息  noteData.AreaIndex:" + noteData.AreaIndex + "   MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE:" + MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE + "  (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE:" + (int)ASS_GAME_MSG_TYPE.ASS_PLAYER_NOTE);
    }
    #endregion




    #region 游戏窗口打开关闭
    public void OnZhankaiPress()
    {
        // Expands the bet panel through its controller.
        xiaZhuController.OnZhanKai();
    }
    public void OnShouqiPress()
    {
        // Collapses the bet panel through its controller.
        xiaZhuController.OnShouqi();
    }
    /// <summary>
    /// 选择彩金奖励
    /// </summary>
    public void SelectPrizeReward(object data)
    {
        // Sends the chosen reward index for this seat. It also stores the index so OnSelectPrize
        // can update that reward when the reply arrives, then hides the countdown label if it is
        // found.
        int index = (int)data;
        SelectPrizeResult result = new SelectPrizeResult();
        result.nDeskStation = (byte)CommonBase._MyUserInfo.iDeskStation;
        result.mIndex = (byte)index;
        GameMainMgr_12201100.Instance.SelectPrizeIndex = index;
        NetController.Instance.SendData<SelectPrizeResult>(result, (int)MAIN_MSG_TYPE.IPC_MAIN_GAMEMASSAGE, (int)ASS_GAME_MSG_TYPE.ASS_SECOND_PRIZE, ServerTypes.W_SERVER);
        GameObject ObjVar = GameObject.Find("Label_TimeConut");
        if (ObjVar)
        {
            ObjVar.SetActive(false);
        }
    }
    #endregion

    #region 游戏级别相关，公开字段，方法
    public static GameMainView_12201100 Instance
    {
        get
        {
            // On first use, or after the cached object is gone, the view is found by type in the
            // scene and cached.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameMainView_12201100)) as GameMainView_12201100;
            }

            return myInstance;
        }
    }
    #endregion


    void OnDestroy()
    {
        // Stops all sound and music, removes the mediator named GameMainViewMediator and stops
        // every coroutine. It then destroys the start object, if found, and the history prefab.
        Game_12201100._AudioManager.StopAllSound();
        AudioManager.StopBGM();
        gameFacade.RemoveMediator("GameMainViewMediator");
        StopAllCoroutines();
        //回收游戏启动对象
        GameObject go = GameObject.Find("Game_12201100.GameStart");
        if (go != null)
        {
            DestroyObject(go);
        }
        Destroy(History_pre);

    }
}
