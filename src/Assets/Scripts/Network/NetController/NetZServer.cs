/*
 * Keeps the Z server connection alive and dispatches its packets. Received packets wait in
 * ZServerMessageList, and Update drains up to ten per frame into HandleZServerData. That method
 * handles money, refresh and marquee messages here and passes every other main ID to HallManager.
 * A heartbeat that reschedules itself counts unanswered sends; any received packet resets the
 * count, and too many misses or a lost socket start a reconnect through NetController using
 * ZServerAddressList. Init must run before connecting or sending heartbeats, since it creates the
 * socket and stores the controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Z(大厅/登录)服务器：连接、消息队列、心跳和重连；消息交给 HallManager 处理
/// </summary>
public class NetZServer : MonoBehaviour
{
    public NetSocket ZServerSocket;
    NetController NetManager;
    [NonSerialized]
    public string ZServerIP;
    [NonSerialized]
    public int ZServerPort;
    [NonSerialized]
    public int ZHeartBeatLostCount;
    /// <summary>
    /// B 服务器给出的 Z 服务器地址
    /// </summary>
    [NonSerialized]
    public List<ServerAddress> ZServerAddressList = new List<ServerAddress>();

    #region 存储消息队列方式

    public List<byte[]> ZServerMessageList = new List<byte[]>();
    private void Update()
    {
        // Capping at ten packets per frame spreads a burst over several frames; the rest keep
        // their order for the next Update.
        for (int i = 0; i < 10 && ZServerMessageList.Count > 0; i++)
        {
            byte[] msgData = ZServerMessageList[0];
            // Because the packet is removed first, one whose handler throws is already gone and is
            // not retried on the next frame.
            ZServerMessageList.RemoveAt(0);//每次先从队列删除一个数据包再处理
            HandleZServerData(msgData);
        }
        // The static flag lets code elsewhere request a reconnect; it is cleared before
        // CloseServerSocket runs, so one request gives one reconnect.
        if (IsCloseServerSocket)
        {
            IsCloseServerSocket = false;
            CloseServerSocket();
        }
    }

    #endregion
    private static NetZServer myInstance;
    /// <summary>
    /// 本类的静态实例对象;
    /// </summary>
    public static NetZServer Instance
    {
        get
        {
            if (null == myInstance)
            {
                // The scene is searched only while nothing is cached; if no NetZServer exists,
                // null is returned and the search repeats on the next access.
                myInstance = FindObjectOfType(typeof(NetZServer)) as NetZServer;
            }
            return myInstance;
        }
    }
    /// <summary>
    /// 初始化组件;
    /// </summary>
    public void Init(NetController controller)
    {
        ZServerSocket = new NetSocket(controller, ServerTypes.Z_SERVER, true, 0);
        NetManager = controller;
    }

    #region 消息处理
    private void HandleZServerData(byte[] msgData)
    {
        // Any packet, even one too short to parse, shows the link is alive, so the miss count
        // resets before the length check.
        ZHeartBeatLostCount = 0;
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] content;
        byte[] headBuf = DataParse.ReceiveData(msgData, out content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        switch (head.dwMainID)
        {
            case (uint)MAIN_MSG_TYPE.MDM_GP_MONEY:
                Handle_MDM_GP_MONEY(head, content); break;
            case (uint)MAIN_MSG_TYPE.MDM_GP_USERREFLASH:
                Handle_MDM_GP_USERREFLASH(head, content); break;
            case (uint)MAIN_MSG_TYPE.MDM_GP_MAQ_MSG://跑马灯：排队，大厅依次滚动显示；游戏中由游戏(StartMaqMsg)显示
                HallManager.MaqMsgList.Add(DataParse.BytesToStruct<MSG_MAQ_MSG>(content));
                // While a game is loaded, the game object gets StartMaqMsg through SendMessage,
                // which does nothing if it has no such method; otherwise the hall scrolls the
                // queued message itself.
                if (NetWServer.Instance.GameManager != null)
                {
                    NetWServer.Instance.GameManager.SendMessage("StartMaqMsg", null, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    HallManager.Instance.StartMaqMsg();
                }
                break;
            default:
                HallManager.Instance.HandleData(head, content); break;
        }
    }

    /// <summary>
    /// 银行：取钱(2)、存钱(3)、转账配置(20)、转账(21)、提取赠币(23)的结果，之后刷新显示的金币和银行
    /// </summary>
    private void Handle_MDM_GP_MONEY(NetMessageHead head, byte[] msg)
    {
        SUserBaseInfo user = CommonBase._MyUserInfo;
        switch (head.dwAssistantID)
        {
            case 2:
            case 3:
                if (head.dwHandleCode == 2)//ASS_GR_CHECKOUT_SUCCESS / ASS_GR_CHECKIN_SUCCESS
                {
                    MSG_GR_CheckMoney res = DataParse.BytesToStruct<MSG_GR_CheckMoney>(msg);
                    user.iBank = res.dwMoneyInBank;
                    if (res.dwMoneyInRoom != -1)//-1 表示身上的钱不变
                    {
                        user.iMoney = res.dwMoneyInRoom;
                    }
                    Loading.Instance.ShowNoteMsg(head.dwAssistantID == 2 ? "取出成功！" : "存入成功！");
                }
                else
                {
                    Loading.Instance.ShowNoteMsg(GetCheckMoneyError(head.dwAssistantID, head.dwHandleCode));
                }
                break;
            case 20:
                HallManager.MONEY_TRANS_CONFIG = DataParse.BytesToStruct<MSG_MONEY_TRANS_CONFIG>(msg);
                break;
            case 21:
                if (head.dwHandleCode == 0)
                {
                    MSG_TRANS_MONEY_RES res = DataParse.BytesToStruct<MSG_TRANS_MONEY_RES>(msg);
                    // The bank balance is reduced locally by the amount sent instead of being
                    // replaced; e.g. 5000 in the bank and uMoney 1200 leaves 3800.
                    user.iBank -= (int)res.uMoney;
                    Loading.Instance.ShowNoteMsg("转账成功！");
                }
                else
                {
                    Loading.Instance.ShowNoteMsg(GetTransMoneyError(head.dwHandleCode));
                }
                break;
            case 23:
                if (head.dwHandleCode == 0)
                {
                    MSG_S_UNLOCK_GIVE_MONEY res = DataParse.BytesToStruct<MSG_S_UNLOCK_GIVE_MONEY>(msg);
                    user.iTotalGiveMoney = res.iTotalGiveMoney;
                    user.iUnlockGiveMoney = res.iUnlockGiveMoney;
                    user.iMoney = res.iWalletMoney;
                    Loading.Instance.ShowNoteMsg("提取成功！");
                }
                else
                {
                    Loading.Instance.ShowNoteMsg("提取失败！");
                }
                break;
        }
        // This runs for every assistant ID, including ones not matched above, so the hall and any
        // game view both redisplay the money.
        HallManager.Instance.FlashUserInfo();
        NetWServer.Instance.FlashUserInfo();
    }

    private static string GetCheckMoneyError(uint assistantID, uint code)
    {
        // Deposit failures tell apart only the in-game case; withdrawal codes go through the
        // switch, and unknown codes fall to a generic message.
        if (assistantID == 3)
        {
            return code == (uint)PutInMoneyStatusResults.ASS_GR_CHECKIN_ERROR_PLAYING ? "游戏中不能存取款！" : "存入失败！";
        }
        switch ((PutOutMoneyStatusResults)code)
        {
            case PutOutMoneyStatusResults.ASS_GR_PASSWORD_ERROR: return "安全口令错误！";
            case PutOutMoneyStatusResults.ASS_GR_BANK_ACCOUT_LOCKED: return "账户被冻结！";
            case PutOutMoneyStatusResults.ASS_GR_BANK_ERR_IN_GAME: return "游戏中不能存取款！";
            case PutOutMoneyStatusResults.ASS_GR_BANK_NOT_MONEY: return "银行中没有" + CommonManager.GetMoneyName() + "了！";
            default: return "取出失败！";
        }
    }

    //转账的结果码(ASS_ERR_TRANS)
    private static string GetTransMoneyError(uint code)
    {
        switch (code)
        {
            case 3: return "转账失败，对方账号不存在！";
            case 4: return "转账失败，安全口令错误！";
            case 5: return "转账失败，银行余额不足！";
            case 6: return "转账失败，转账金额低于最低限制！";
            case 7: return "转账服务未开启！";
            case 10: return "转账失败，账号已经被锁！";
            case 11: return "转账失败，校验码错误！";
            default: return "转账失败！";
        }
    }

    /// <summary>
    /// 刷新用户信息：登录后请求的赠币信息(3)
    /// </summary>
    private void Handle_MDM_GP_USERREFLASH(NetMessageHead head, byte[] msg)
    {
        // Only assistant ID 3 is handled, and only the hall display is refreshed, not the game's.
        if (head.dwAssistantID == 3)
        {
            MSG_S_GET_GIVE_MOENY_INFO info = DataParse.BytesToStruct<MSG_S_GET_GIVE_MOENY_INFO>(msg);
            CommonBase._MyUserInfo.iTotalGiveMoney = info.iTotalGiveMoney;
            CommonBase._MyUserInfo.iUnlockGiveMoney = info.iUnLockGiveMoney;
            HallManager.Instance.FlashUserInfo();
        }
    }
    #endregion

    #region 连接和心跳
    /// <summary>
    /// 断开当前连接后重新连接Z服务器
    /// </summary>
    public IEnumerator DisAndConnectZServer()
    {
        // Stopping the heartbeat first keeps its scheduled call from starting a second reconnect
        // of its own while this coroutine reconnects.
        StopZHeartBeat();
        if (ZServerSocket.IsConnect)
        {
            ZServerSocket.CloseSocket(true);
        }
        yield return new WaitForEndOfFrame();
        ConnnectZServer();
    }

    /// <summary>
    /// 连接Z服务器，B服务器给出的地址中先连上的一个有效
    /// </summary>
    public void ConnnectZServer()
    {
        NGUIDebug.Log("开始连接Z服务器 ZServerAddressList.Count:" + ZServerAddressList.Count);
        NetManager.Test_ConnectServer(ZServerAddressList, ServerTypes.Z_SERVER);
    }

    public static bool IsCloseServerSocket = false;
    public void CloseServerSocket()
    {
        StopZHeartBeat();
        // This does not close the socket; it stops the heartbeat and starts a new connect, and
        // callers such as CS_SEND_ZHEART_BEAT close the socket first.
        ConnnectZServer();
        ZHeartBeatLostCount = 0;
    }

    ////发送心跳包
    public void CS_SEND_ZHEART_BEAT()
    {
        // With no socket there is nothing to probe, so the chain of scheduled calls ends here.
        if (ZServerSocket == null || ZServerSocket.ClientSocket == null)
        {
            StopZHeartBeat();
            return;
        }
        // Each send adds one and any received packet resets to zero, so after five unanswered
        // sends the sixth call, about 25 seconds in at the 5-second interval, reconnects; a
        // disconnected socket reconnects at once.
        if (ZHeartBeatLostCount > 4 || !ZServerSocket.IsConnect)
        {
            ZServerSocket.CloseSocket(true);
            CloseServerSocket();
            return;
        }
        ZServerSocket.SendData(1, 1);
        ZHeartBeatLostCount++;
        // Invoke reschedules this method, so one call keeps the heartbeat going until
        // StopZHeartBeat cancels it or a check above returns.
        this.Invoke("CS_SEND_ZHEART_BEAT", 5);
    }

    private void StopZHeartBeat()
    {
        if (this.IsInvoking("CS_SEND_ZHEART_BEAT"))
        {
            this.CancelInvoke("CS_SEND_ZHEART_BEAT");
        }
    }

    public void StartZHeartBeat()
    {
        // Cancelling first keeps only one chain of heartbeat invokes running, and the count
        // restarts at zero before the first send.
        StopZHeartBeat();
        ZHeartBeatLostCount = 0;
        CS_SEND_ZHEART_BEAT();
    }
    #endregion
}
