/*
 * Runs the room/game server connection on the main thread. Raw packets queued by the socket side
 * are drained in Update, up to 10 per frame, split into a 24-byte head and content, and dispatched
 * by main ID. Connect handshake → heartbeat and room logon → desk table built → auto-sit or desk
 * list. User messages keep DicRoomUsers and DicDeskList in step, and the local player's own sit
 * loads the game scene. Game packets are buffered until GameManager is listening, and
 * OnGameStartListen replays them. A heartbeat every 5 s closes and reconnects after repeated
 * silence.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// W(房间/游戏)服务器：连接、消息队列、心跳和重连；登录房间，房间的用户和桌子，坐下后加载房间的游戏，
/// 把游戏消息交给游戏(GameManager)、把房间用户的变化交给桌子列表和游戏
/// </summary>
public class NetWServer : MonoBehaviour
{
    #region 房间消息 ID
    /// <summary>
    /// Assistant IDs repeat across main IDs (1 is both ASS_GR_ONLINE_USER and ASS_GR_USER_UP, and 6
    /// both ASS_GR_USER_LEFT and ASS_GR_USER_POINT). The meaning depends on which handler the main
    /// ID selects.
    /// </summary>
    private const int MDM_GR_LOGON = 100;
    private const int ASS_GR_LOGON_BY_ID = 5;       //ID登陆
    private const int ASS_GR_LOGON_SUCCESS = 2;     //登陆成功
    private const int ASS_GR_LOGON_ERROR = 3;       //登陆失败
    private const int ASS_GR_SEND_FINISH = 4;       //发送完成

    private const int ASS_GR_ONLINE_USER = 1;       //发送在线信息

    private const int ASS_GR_USER_UP = 1;           //玩家起立
    private const int ASS_GR_USER_SIT = 2;          //玩家坐下
    private const int ASS_GR_USER_COME = 5;         //其他玩家进入房间
    private const int ASS_GR_USER_LEFT = 6;         //其他玩家离开房间
    private const int ASS_GR_USER_CUT = 7;          //其他玩家掉线
    private const int ASS_GR_USER_SIT_RESULT = 8;   //坐下失败

    private const int ASS_GR_USER_AGREE = 3;        //用户同意游戏
    private const int ASS_GR_USER_POINT = 6;        //更新玩家金钱
    private const int ASS_GR_JOIN_QUEUE = 11;       //排队组桌
    private const int ASS_GR_NoMoneyTickRoom = 16;
    private const int ASS_GR_NO_MONEY_NOTI_GAME = 17;
    private const int ASS_GR_ACTION_NEED_REQUEUE = 30;
    private const int ASS_GR_BJL_VIRTUAL_DESK = 36;
    #endregion

    /// <summary>
    /// Created in Init, so Init must run before any connect, send or heartbeat.
    /// </summary>
    public NetSocket WServerSocket;
    NetController NetManager;
    [NonSerialized]
    public string WServerIP;
    [NonSerialized]
    public int WServerPort;
    /// <summary>
    /// Incremented per heartbeat sent and reset to 0 by every handled packet. When it is above 4,
    /// the next heartbeat tick closes and reconnects.
    /// </summary>
    [NonSerialized]
    public int WHeartBeatLostCount;
    /// <summary>
    /// 进入的房间
    /// </summary>
    [NonSerialized]
    public RoomInfo CurrentRoomInfo;
    /// <summary>
    /// Stored from each ASS_GR_BJL_VIRTUAL_DESK message, and each new message replaces the previous
    /// one.
    /// </summary>
    [NonSerialized]
    public MSG_GR_GAME_BJL_VIRTUAL_DESK BJLVirtualDeskCfg;
    /// <summary>
    /// 桌子号 -> 桌子上的玩家
    /// </summary>
    [NonSerialized]
    public Dictionary<int, DeskInfo> DicDeskList = new Dictionary<int, DeskInfo>();
    /// <summary>
    /// 房间里的玩家 用户ID -> 玩家
    /// </summary>
    [NonSerialized]
    public Dictionary<int, SUserBaseInfo> DicRoomUsers = new Dictionary<int, SUserBaseInfo>();
    /// <summary>
    /// 正在进行的游戏，null 表示不在游戏中
    /// </summary>
    [NonSerialized]
    public GameBase GameManager;
    [NonSerialized]
    public UIBank UI_GameBank;

    /// <summary>
    /// 游戏开始接收前收到的游戏消息
    /// </summary>
    private List<byte[]> PendingGameMessages = new List<byte[]>();

    #region 存储消息队列方式

    /// <summary>
    /// 套接字线程加入、主线程取出：线程安全的先进先出队列，不丢消息
    /// </summary>
    public System.Collections.Concurrent.BlockingCollection<byte[]> WServerMessageList = new System.Collections.Concurrent.BlockingCollection<byte[]>();
    /// <summary>
    /// Handles at most 10 packets per frame, and any left wait in the queue for later frames.
    /// TryTake does not block, so an empty queue costs nothing.
    /// </summary>
    private void Update()
    {
        byte[] msgData;
        for (int i = 0; i < 10 && WServerMessageList.TryTake(out msgData); i++)
        {
            HandleWServerData(msgData);//每次取出一个数据包处理
        }
        if (IsCloseServerSocket)
        {
            // The static flags are set elsewhere and acted on here on the main thread. Each flag
            // is cleared before its action runs, so a new request raised during the action is kept
            // for the next frame.
            IsCloseServerSocket = false;
            CloseServerSocket();
        }
        if (IsCloseClientSocket)
        {
            IsCloseClientSocket = false;
            UnloadGame();
        }
    }

    #endregion
    private static NetWServer myInstance;
    /// <summary>
    /// 本类的静态实例对象;
    /// </summary>
    public static NetWServer Instance
    {
        // Found lazily with FindObjectOfType. It stays null while no NetWServer exists in the
        // loaded scenes.
        get
        {
            if (null == myInstance)
            {
                myInstance = FindObjectOfType(typeof(NetWServer)) as NetWServer;
            }
            return myInstance;
        }
    }
    /// <summary>
    /// 初始化组件;
    /// </summary>
    public void Init(NetController controller)
    {
        WServerSocket = new NetSocket(controller, ServerTypes.W_SERVER, true, 0);
        NetManager = controller;
    }

    #region 消息处理
    private void HandleWServerData(byte[] msgData)
    {
        // Any received packet counts as proof of life for the heartbeat, even one that is too
        // short to parse.
        WHeartBeatLostCount = 0;
        // Packets shorter than the 24-byte NetMessageHead are dropped before parsing.
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] content;
        byte[] headBuf = DataParse.ReceiveData(msgData, out content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        switch (head.dwMainID)
        {
            case (uint)MAIN_MSG_TYPE.MDM_CONNECT:
                // Assistant 1 is answered with a bare 1/1 message. Assistant 2 or 3 starts the
                // heartbeat and then sends the room logon.
                if (head.dwAssistantID == 1)
                {
                    WServerSocket.SendData(1, 1);
                }
                else if (head.dwAssistantID == 2 || head.dwAssistantID == 3)
                {
                    StartWHeartBeat();
                    SendRoomLogon();
                }
                break;
            case MDM_GR_LOGON:
                Handle_MDM_GR_LOGON(head, content);
                break;
            case (uint)MAIN_MSG_TYPE.MDM_GR_USER_LIST:
                if (head.dwAssistantID == ASS_GR_ONLINE_USER)
                {
                    foreach (UserInfoStruct user in DataParse.ByteListToStructList<UserInfoStruct>(content))
                    {
                        AddUser(user);
                    }
                }
                break;
            case (uint)MAIN_MSG_TYPE.MDM_GR_USER_ACTION:
                Handle_MDM_GR_USER_ACTION(head, content);
                break;
            case (uint)MAIN_MSG_TYPE.MDM_GR_ROOM:
                Handle_MDM_GR_ROOM(head, content);
                break;
            case (uint)MAIN_MSG_TYPE.MDM_GM_GAME_FRAME:
            case (uint)MAIN_MSG_TYPE.MDM_GM_GAME_NOTIFY:
            case (uint)MAIN_MSG_TYPE.MDM_GR_PAO_DIAN:
                // The whole raw packet is buffered, in arrival order, so it can be parsed again
                // when the game starts listening.
                if (GameManager != null && GameManager.IsListenData)
                {
                    HandleGameData(head, content);
                }
                else
                {
                    PendingGameMessages.Add(msgData);
                }
                break;
        }
    }

    private void HandleGameData(NetMessageHead head, byte[] content)
    {
        // Paced-point (MDM_GR_PAO_DIAN) messages go to HandlePaoDian, and frame and notify
        // messages go to HandleData.
        if (head.dwMainID == (uint)MAIN_MSG_TYPE.MDM_GR_PAO_DIAN)
        {
            GameManager.HandlePaoDian(head, content);
        }
        else
        {
            GameManager.HandleData(head, content);
        }
    }

    /// <summary>
    /// 用户ID、密码登录当前房间
    /// </summary>
    private void SendRoomLogon()
    {
        // Needs CurrentRoomInfo and CommonBase._MyUserInfo.szMD5PassWord to be set. uRoomVer is
        // always sent as 4, and the password array is packed at its MyType length of 50.
        MSG_GR_S_RoomLogon logon = new MSG_GR_S_RoomLogon(0);
        logon.uNameID = CurrentRoomInfo.uNameID;
        logon.dwUserID = CommonBase._MyUserInfo.uiUserID;
        logon.uRoomVer = 4;
        logon.uGameVer = CurrentRoomInfo.uVer;
        logon.szMD5Pass = CommonBase._MyUserInfo.szMD5PassWord;
        WServerSocket.SendData<MSG_GR_S_RoomLogon>(logon, MDM_GR_LOGON, ASS_GR_LOGON_BY_ID);
    }

    private void Handle_MDM_GR_LOGON(NetMessageHead head, byte[] content)
    {
        if (head.dwAssistantID == ASS_GR_LOGON_SUCCESS)
        {
            MSG_GR_R_LogonResult result = DataParse.BytesToStruct<MSG_GR_R_LogonResult>(content);
            // Logon success rebuilds the desk table: for example, uDeskCount 20 and uDeskPeople 4
            // give keys 0–19, each with 4 null seats.
            DicRoomUsers.Clear();
            DicDeskList.Clear();
            for (int i = 0; i < CurrentRoomInfo.uDeskCount; i++)
            {
                DicDeskList.Add(i, new DeskInfo { DeskUsers = new SUserBaseInfo[CurrentRoomInfo.uDeskPeople] });
            }
            CurrentRoomInfo.dwRoomRule = result.dwRoomRule;
            // The local player is reset to standing before AddUser, so UserSit runs only if the
            // server reports a seat.
            CommonBase._MyUserInfo.iDeskNO = 255;
            CommonBase._MyUserInfo.iDeskStation = 255;
            AddUser(result.pUserInfoStruct);
        }
        else if (head.dwAssistantID == ASS_GR_LOGON_ERROR)
        {
            Loading.Instance.HideLoadingMsg();
            WServerSocket.CloseSocket(true);
            // dwHandleCode indexes ERR_RP_STRING when it is in range. Otherwise the generic
            // failure text is shown. The socket is closed first.
            Loading.Instance.ShowNoteMsg(head.dwHandleCode < Constant.ERR_RP_STRING.Length ? Constant.ERR_RP_STRING[head.dwHandleCode] : "登录房间失败！");
        }
        else if (head.dwAssistantID == ASS_GR_SEND_FINISH)
        {
            Loading.Instance.HideLoadingMsg();
            if (CommonManager.IsAutoSit(CurrentRoomInfo.dwRoomRule))
            {
                //自动坐下的房间由服务器安排座位
                MSG_GR_S_UserSit userSit = new MSG_GR_S_UserSit(0);
                // 255/255 means no chosen desk, which lets the server assign the seat in auto-sit
                // rooms.
                userSit.bDeskIndex = 255;
                userSit.bDeskStation = 255;
                Loading.Instance.ShowLoadingMsg("正在坐桌中", "坐下超时！");
                WServerSocket.SendData(userSit, (int)MAIN_MSG_TYPE.MDM_GR_USER_ACTION, ASS_GR_USER_SIT);
            }
            else
            {
                HallUIManager.Instance.ShowDeskList();
            }
        }
    }

    private void Handle_MDM_GR_USER_ACTION(NetMessageHead head, byte[] content)
    {
        switch (head.dwAssistantID)
        {
            case ASS_GR_USER_SIT:
                {
                    MSG_GR_R_UserSit sit = DataParse.BytesToStruct<MSG_GR_R_UserSit>(content);
                    SUserBaseInfo user;
                    // Sit and stand messages for user IDs not in DicRoomUsers are ignored.
                    if (DicRoomUsers.TryGetValue(sit.dwUserID, out user))
                    {
                        UserSit(user, sit.bDeskIndex, sit.bDeskStation);
                    }
                }
                break;
            case ASS_GR_USER_UP:
                {
                    MSG_GR_R_UserSit up = DataParse.BytesToStruct<MSG_GR_R_UserSit>(content);
                    SUserBaseInfo user;
                    if (DicRoomUsers.TryGetValue(up.dwUserID, out user))
                    {
                        UserUp(user);
                    }
                }
                break;
            case ASS_GR_USER_COME:
                AddUser(DataParse.BytesToStruct<UserInfoStruct>(content));
                break;
            case ASS_GR_USER_LEFT:
                {
                    MSG_GR_R_UserLeft left = DataParse.BytesToStruct<MSG_GR_R_UserLeft>(content);
                    SUserBaseInfo user;
                    if (DicRoomUsers.TryGetValue(left.dwUserID, out user))
                    {
                        // UserUp runs before the removal, so the seat is cleared and the game is
                        // notified while the user object is still known.
                        UserUp(user);
                        DicRoomUsers.Remove(left.dwUserID);
                    }
                }
                break;
            case ASS_GR_USER_CUT:
                {
                    MSG_GR_R_UserCut cut = DataParse.BytesToStruct<MSG_GR_R_UserCut>(content);
                    // Disconnects are forwarded only for the local player's desk, and only while a
                    // game is loaded. The seat index is passed on.
                    if (GameManager != null && cut.bDeskNO == CommonBase._MyUserInfo.iDeskNO)
                    {
                        GameManager.Action_UserCut(cut.bDeskStation);
                    }
                }
                break;
            case ASS_GR_USER_SIT_RESULT:
                Loading.Instance.HideLoadingMsg();
                Loading.Instance.ShowNoteMsg("坐下失败！");
                break;
        }
    }

    private void Handle_MDM_GR_ROOM(NetMessageHead head, byte[] content)
    {
        switch (head.dwAssistantID)
        {
            case ASS_GR_USER_AGREE:
                if (GameManager != null)
                {
                    GameManager.Action_UserAgree(DataParse.BytesToStruct<MSG_GR_R_UserAgree>(content));
                }
                break;
            case ASS_GR_USER_POINT:
                {
                    MSG_GR_R_UserPoint point = DataParse.BytesToStruct<MSG_GR_R_UserPoint>(content);
                    SUserBaseInfo user;
                    if (DicRoomUsers.TryGetValue((int)point.dwUserID, out user))
                    {
                        // The object check is a reference comparison. It works because AddUser
                        // stores the CommonBase._MyUserInfo object itself for the local player.
                        user.iMoney = point.dwMoney;
                        if (user == CommonBase._MyUserInfo)
                        {
                            HallManager.Instance.FlashUserInfo();
                            FlashUserInfo();
                        }
                    }
                }
                break;
            case ASS_GR_JOIN_QUEUE:
                if (GameManager != null)
                {
                    GameManager.Action_Join_Queue();
                }
                break;
            case ASS_GR_ACTION_NEED_REQUEUE:
                if (GameManager != null)
                {
                    GameManager.Action_Requeue();
                }
                break;
            case ASS_GR_NoMoneyTickRoom:
                if (GameManager != null)
                {
                    GameManager.Action_NoMoneyTickRoom();
                }
                break;
            case ASS_GR_NO_MONEY_NOTI_GAME:
                if (GameManager != null)
                {
                    GameManager.Action_NO_MONEY_NOTI_GAME();
                }
                break;
            case ASS_GR_BJL_VIRTUAL_DESK:
                BJLVirtualDeskCfg = DataParse.BytesToStruct<MSG_GR_GAME_BJL_VIRTUAL_DESK>(content);
                break;
        }
    }
    #endregion

    #region 房间的玩家
    /// <summary>
    /// 房间用户资料转为玩家信息；自己用大厅的玩家信息
    /// </summary>
    private void AddUser(UserInfoStruct info)
    {
        // For the local player, the shared hall object is updated in place, so other holders see
        // the new values. Any other user gets a fresh object that replaces an existing entry with
        // the same ID.
        SUserBaseInfo user = (int)info.uiUserID == CommonBase._MyUserInfo.uiUserID ? CommonBase._MyUserInfo : new SUserBaseInfo();
        user.uiUserID = (int)info.uiUserID;
        user.szNickName = CommonManager.ByteArrayToString(info.szNickName);
        user.bBoy = info.bBoy == 1;
        user.iImageNO = info.iImageNO;
        user.iMoney = info.iMoney;
        user.iBank = info.iBank;
        user.iTreasure = info.iTreasure;
        user.iVipLevel = info.iVipLevel;
        user.iGameLevel = info.iLevel;
        user.iExperience = info.iExpVal;
        DicRoomUsers[user.uiUserID] = user;
        // The user is seated only when both desk and station differ from 255, the standing marker.
        if (info.iDeskNO != 255 && info.iDeskStation != 255)
        {
            UserSit(user, info.iDeskNO, info.iDeskStation);
        }
    }

    /// <summary>
    /// 玩家坐下：自己坐下则加载游戏，别人坐下则显示在桌子上和同桌的游戏中
    /// </summary>
    private void UserSit(SUserBaseInfo user, int deskNO, int deskStation)
    {
        DeskInfo desk;
        // An unknown desk or an out-of-range station is ignored. For example, with 4 seats,
        // station 4 fails the Length check.
        if (!DicDeskList.TryGetValue(deskNO, out desk) || deskStation >= desk.DeskUsers.Length)
        {
            return;
        }
        user.iDeskNO = deskNO;
        user.iDeskStation = deskStation;
        desk.DeskUsers[deskStation] = user;
        if (user == CommonBase._MyUserInfo)
        {
            Loading.Instance.HideLoadingMsg();
            // Loads the scene named "Game_" + uNameID, for example "Game_40000106". UnloadGame
            // looks up this same name.
            StartCoroutine(Loading.Instance.LoadGame("Game_" + CurrentRoomInfo.uNameID));
        }
        else if (GameManager != null && GameManager.IsListenData && deskNO == CommonBase._MyUserInfo.iDeskNO)
        {
            GameManager.Action_UserSit(user);
        }
        // The desk list UI is updated only while it is active in the hierarchy.
        if (HallUIManager.Instance != null && HallUIManager.Instance.UIDeskManager.gameObject.activeInHierarchy)
        {
            HallUIManager.Instance.UIDeskManager.Action_UserSit(user);
        }
    }

    /// <summary>
    /// 玩家起立(离开桌子)
    /// </summary>
    private void UserUp(SUserBaseInfo user)
    {
        DeskInfo desk;
        // A standing user with desk 255 finds no entry when the room has at most 255 desks, so the
        // call does nothing.
        if (!DicDeskList.TryGetValue(user.iDeskNO, out desk) || user.iDeskStation >= desk.DeskUsers.Length)
        {
            return;
        }
        // Desk and station are captured before they are reset to 255, because the desk UI needs
        // the old values.
        int deskNO = user.iDeskNO;
        int deskStation = user.iDeskStation;
        desk.DeskUsers[deskStation] = null;
        // The local player's own departure is not sent to the game as Action_UserLeft.
        if (GameManager != null && GameManager.IsListenData && deskNO == CommonBase._MyUserInfo.iDeskNO && user != CommonBase._MyUserInfo)
        {
            GameManager.Action_UserLeft(user);
        }
        user.iDeskNO = 255;
        user.iDeskStation = 255;
        if (HallUIManager.Instance != null && HallUIManager.Instance.UIDeskManager.gameObject.activeInHierarchy)
        {
            HallUIManager.Instance.UIDeskManager.Action_UserLeave(user.uiUserID, deskNO, deskStation);
        }
    }
    #endregion

    #region 游戏
    /// <summary>
    /// 游戏加载完毕开始接收：同桌的玩家(包括自己)坐下，再交给它之前收到的游戏消息
    /// </summary>
    public void OnGameStartListen()
    {
        // Requires GameManager to be set and the local player's iDeskNO to be a key in
        // DicDeskList. Otherwise the lookup throws.
        foreach (SUserBaseInfo user in DicDeskList[CommonBase._MyUserInfo.iDeskNO].DeskUsers)
        {
            if (user != null)
            {
                GameManager.Action_UserSit(user);
            }
        }
        // The list is swapped out before the replay, so anything buffered during the replay goes
        // to the new list and not to the one being iterated.
        List<byte[]> pending = PendingGameMessages;
        PendingGameMessages = new List<byte[]>();
        foreach (byte[] msgData in pending)
        {
            byte[] content;
            NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(DataParse.ReceiveData(msgData, out content, 24));
            HandleGameData(head, content);
        }
    }

    /// <summary>
    /// 离开游戏：起立，卸载游戏；自动坐下的房间回到房间列表，否则回到桌子列表
    /// </summary>
    public void QuitGame()
    {
        // Sends a stand-up with no body, then unloads. Only auto-sit rooms switch to the room list
        // here.
        WServerSocket.SendData((int)MAIN_MSG_TYPE.MDM_GR_USER_ACTION, ASS_GR_USER_UP);
        UnloadGame();
        if (CommonManager.IsAutoSit(CurrentRoomInfo.dwRoomRule))
        {
            HallUIManager.Instance.ShowRoomList();
        }
    }

    /// <summary>
    /// 卸载正在进行的游戏
    /// </summary>
    private void UnloadGame()
    {
        // Clearing GameManager makes later game packets buffer again. Clearing the pending list
        // drops packets meant for the unloaded game.
        GameObject game = GameObject.Find("Game_" + CurrentRoomInfo.uNameID);
        if (game != null)
        {
            Destroy(game);
        }
        GameManager = null;
        PendingGameMessages.Clear();
        Loading.Instance.HideLoadingGame();
    }

    /// <summary>
    /// 自己的金币等信息有变化：通知游戏和游戏中的银行
    /// </summary>
    public void FlashUserInfo()
    {
        // Each target is notified only if present, so this is a no-op outside a game and outside
        // the game bank UI.
        if (GameManager != null)
        {
            GameManager.Action_RefleshUserInfo(CommonBase._MyUserInfo);
        }
        if (UI_GameBank != null)
        {
            UI_GameBank.ShowBankMoneyInfo();
        }
    }
    #endregion

    #region 连接和心跳
    /// <summary>
    /// 重新连接当前房间的W服务器
    /// </summary>
    public void ConnnectWServer()
    {
        // Does nothing until both WServerIP and WServerPort > 0 are set.
        if (!string.IsNullOrEmpty(WServerIP) && WServerPort > 0)
        {
            NGUIDebug.Log("开始连接W服务器 WServerIP = " + WServerIP + " WServerPort = " + WServerPort);
            WServerSocket.Async_Connect(WServerIP, WServerPort, false);
        }
    }

    public static bool IsCloseServerSocket = false;
    /// <summary>
    /// 返回大厅时置位：卸载正在进行的游戏
    /// </summary>
    public static bool IsCloseClientSocket = false;

    public void CloseServerSocket()
    {
        // Stops the heartbeat and reconnects. The heartbeat restarts only when the connect
        // handshake's assistant 2 or 3 arrives.
        StopWHeartBeat();
        ConnnectWServer();
        WHeartBeatLostCount = 0;
    }

    ////发送心跳包
    public void CS_SEND_WHEART_BEAT()
    {
        if (WServerSocket == null || WServerSocket.ClientSocket == null)
        {
            StopWHeartBeat();
            return;
        }
        // Counting from StartWHeartBeat, sends number 1 to 5 raise the count to 5. The sixth tick,
        // about 25 s after the first send with no packet received, closes and reconnects.
        if (WHeartBeatLostCount > 4 || !WServerSocket.IsConnect)
        {
            WServerSocket.CloseSocket(true);
            CloseServerSocket();
            return;
        }
        WServerSocket.SendData(1, 1);
        WHeartBeatLostCount++;
        // Reschedules itself by method name every 5 s. Renaming the method breaks Invoke,
        // IsInvoking and CancelInvoke.
        this.Invoke("CS_SEND_WHEART_BEAT", 5);
    }

    private void StopWHeartBeat()
    {
        if (this.IsInvoking("CS_SEND_WHEART_BEAT"))
        {
            this.CancelInvoke("CS_SEND_WHEART_BEAT");
        }
    }

    public void StartWHeartBeat()
    {
        // Cancels any pending tick first, so a repeated start does not run two heartbeat chains.
        StopWHeartBeat();
        WHeartBeatLostCount = 0;
        CS_SEND_WHEART_BEAT();
    }
    #endregion
}
