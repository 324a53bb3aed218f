using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// W(房间/游戏)服务器：连接、消息队列、心跳和重连；房间的用户、桌子和正在进行的游戏
/// </summary>
public class NetWServer : MonoBehaviour
{
    public NetSocket WServerSocket;
    NetController NetManager;
    [NonSerialized]
    public string WServerIP;
    [NonSerialized]
    public int WServerPort;
    [NonSerialized]
    public int WHeartBeatLostCount;
    /// <summary>
    /// 进入的房间
    /// </summary>
    [NonSerialized]
    public RoomInfo CurrentRoomInfo;
    [NonSerialized]
    public MSG_GR_GAME_BJL_VIRTUAL_DESK BJLVirtualDeskCfg;
    /// <summary>
    /// 桌子号 -> 桌子上的玩家
    /// </summary>
    [NonSerialized]
    public Dictionary<int, DeskInfo> DicDeskList = new Dictionary<int, DeskInfo>();
    /// <summary>
    /// 正在进行的游戏，null 表示不在游戏中
    /// </summary>
    [NonSerialized]
    public GameBase GameManager;
    [NonSerialized]
    public UIBank UI_GameBank;

    #region 存储消息队列方式

    public List<byte[]> WServerMessageList = new List<byte[]>();
    private void Update()
    {
        for (int i = 0; i < 10 && WServerMessageList.Count > 0; i++)
        {
            HandleWServerData(WServerMessageList[0]);//每次处理完一个数据包后删除
            WServerMessageList.RemoveAt(0);
        }
        if (IsCloseServerSocket)
        {
            IsCloseServerSocket = false;
            CloseServerSocket();
        }
    }

    #endregion
    private static NetWServer myInstance;
    /// <summary>
    /// 本类的静态实例对象;
    /// </summary>
    public static NetWServer Instance
    {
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
        WHeartBeatLostCount = 0;
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] content;
        byte[] headBuf = DataParse.ReceiveData(msgData, out content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        if (head.dwMainID == (uint)MAIN_MSG_TYPE.MDM_CONNECT)
        {
            if (head.dwAssistantID == 1)
            {
                WServerSocket.SendData(1, 1);
            }
            else if (head.dwAssistantID == 2 || head.dwAssistantID == 3)
            {
                StartWHeartBeat();
            }
        }
    }

    /// <summary>
    /// 自己的金币等信息有变化：通知游戏和游戏中的银行
    /// </summary>
    public void FlashUserInfo()
    {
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
        if (WHeartBeatLostCount > 4 || !WServerSocket.IsConnect)
        {
            WServerSocket.CloseSocket(true);
            CloseServerSocket();
            return;
        }
        WServerSocket.SendData(1, 1);
        WHeartBeatLostCount++;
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
        StopWHeartBeat();
        WHeartBeatLostCount = 0;
        CS_SEND_WHEART_BEAT();
    }
    #endregion
}
