/*
 * Keeps the client's link to the family server: a socket that sends login, logout and group-list
 * requests, and a queue of raw reply packets drained on the main thread by Update. Each packet
 * starts with a 24-byte header whose main and assistant IDs choose the handler. Handlers answer
 * keep-alives, log in again when the server asks, and collect group-list replies into
 * GroupInfoList. A self-rescheduling heartbeat counts beats sent since the last packet arrived.
 * Too many unanswered beats or a dropped socket leads to CloseServerSocket, which reconnects and
 * keeps retrying every 6 seconds. Init must run before any send, because it creates FServerSocket.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

public class FamilyServer : MonoBehaviour
{
    public NetSocket FServerSocket;
    NetController NetManager;
    [NonSerialized]
    public string FServerIP;
    [NonSerialized]
    public int FServerPort;
    [NonSerialized]
    public int FHeartBeatLostCount;
    #region 存储消息队列方式

    /// <summary>
    /// Raw packets waiting for Update; each is taken from the front, so packets are handled in the
    /// order they were queued.
    /// </summary>
    public List<byte[]> FServerMessageList = new List<byte[]>();
    /// <summary>
    /// Groups gathered from list replies. It is cleared on logout and on each login reply, and it
    /// never holds two entries with the same uGroupID, because GroupInfo.Equals compares only that
    /// field.
    /// </summary>
    public List<GroupInfo> GroupInfoList = new List<GroupInfo>();
    /// <summary>
    /// The number handled per frame grows with the backlog: more than 10 queued means 10, more than
    /// 5 means 5, otherwise 1. For example, with 7 queued, 5 are handled this frame, and the
    /// remaining 2 go one per frame after that.
    /// </summary>
    private void Update()
    {
        if (FServerMessageList.Count > 10)
        {
            for (int i = 0; i < 10; i++)
            {
                byte[] msgData = FServerMessageList[0];
                FServerMessageList.RemoveAt(0);//每次先从队列删除一个数据包再处理
                HandleZServerData(msgData);
            }
        }
        else if (FServerMessageList.Count > 5)
        {
            for (int i = 0; i < 5; i++)
            {
                byte[] msgData = FServerMessageList[0];
                FServerMessageList.RemoveAt(0);//每次先从队列删除一个数据包再处理
                HandleZServerData(msgData);
            }
        }
        else if (FServerMessageList.Count > 0)
        {
            byte[] msgData = FServerMessageList[0];
            FServerMessageList.RemoveAt(0);//每次先从队列删除一个数据包再处理
            HandleZServerData(msgData);
        }
        // The flag is static, so any code can request a reconnect, but the reconnect itself always
        // runs here on the main thread, where Invoke and CancelInvoke can be used.
        if (IsCloseServerSocket)
        {
            IsCloseServerSocket = false;
            CloseServerSocket();
        }
    }

    #endregion
    private static FamilyServer myInstance;
    /// <summary>
    /// 本类的静态实例对象;
    /// </summary>
    public static FamilyServer Instance
    {
        get
        {
            // Found lazily with FindObjectOfType on first use; this returns null while no
            // FamilyServer exists in the loaded scenes.
            if (null == myInstance)
            {
                myInstance = FindObjectOfType(typeof(FamilyServer)) as FamilyServer;
            }
            return myInstance;
        }
    }
    /// <summary>
    /// 初始化组件;
    /// </summary>
    public void Init(NetController controller)
    {
        // NetController.Awake calls this. Until it runs, FServerSocket is null, and the heartbeat
        // will simply stop.
        FServerSocket = new NetSocket(controller, ServerTypes.F_SERVER, true, 0);
        NetManager = controller;
    }

    /// <summary>
    /// All family requests share main ID 16777264; the assistant ID selects the request: 12 is
    /// login, 13 is logout and 60 is group list.
    /// </summary>
    public void LoginIn_Family()
    {
        MSG_C_LOGIN_FAMILY_SVR_REQ requestLoginFaimilyMessage = new MSG_C_LOGIN_FAMILY_SVR_REQ();
        requestLoginFaimilyMessage.iSourceID = HallManager.Instance.MyUserInfo.uiUserID;
        byte[] bContentBuf = DataParse.StructToBytes(requestLoginFaimilyMessage);
        FServerSocket.SendData(bContentBuf, 16777264, 12);
    }

    public void LoginOut_Family()
    {
        MSG_C_QUTI_FAMILY_SVR_REQ requestLoginFaimilyMessage = new MSG_C_QUTI_FAMILY_SVR_REQ();
        requestLoginFaimilyMessage.iSourceID = HallManager.Instance.MyUserInfo.uiUserID;
        byte[] bContentBuf = DataParse.StructToBytes(requestLoginFaimilyMessage);
        FServerSocket.SendData(bContentBuf, 16777264, 13);
        // Emptied right after the logout request is queued, so stale groups do not survive into
        // the next login.
        GroupInfoList.Clear();

    }

    public void GetFamily_Group()
    {
        MSG_C_PhoneRequestGroup mcp = new MSG_C_PhoneRequestGroup();
        mcp.iUserID = HallManager.Instance.MyUserInfo.uiUserID;
        mcp.uAreaID = CommonBase._MyUserInfo.uAreaID;
        mcp.iAgencyID = CommonBase._MyUserInfo.uAgencyID;
        mcp.iClientType = 0;
        Debug.LogWarning("receiv.iUserID:" + mcp.iUserID + "receiv.uAreaID" + mcp.uAreaID + "receiv.iAgencyID:" + mcp.iAgencyID);
        byte[] bContentBuf = DataParse.StructToBytes(mcp);
        FServerSocket.SendData(bContentBuf, 16777264, 60);
    }

    #region 消息处理
    /// <summary>
    /// Splits off the 24-byte header and routes on its main and assistant IDs; any other ID pair is
    /// ignored.
    /// </summary>
    private void HandleZServerData(byte[] msgData)
    {
        // Reset before the length check, so every received packet, even a malformed one, counts as
        // proof that the link is alive for the heartbeat.
        FHeartBeatLostCount = 0;
        byte[] content;
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] headBuf = DataParse.ReceiveData(msgData, out content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        switch (head.dwMainID)
        {
            case 1:
                if (head.dwAssistantID == 1)
                {
                    // Main 1 with assistant 1 is answered with the same empty packet, so the
                    // server's keep-alive gets a reply.
                    FServerSocket.SendData(1, 1);
                }
                else if (head.dwAssistantID == 2 || head.dwAssistantID == 3)
                {
                    // Assistant 2 or 3 makes the client send its login again.
                    LoginIn_Family();
                }
                break;
            case 16777264:
                if (head.dwAssistantID == 12)
                {
                    NGUIDebug.Log("登入成功 服务器响应消息");
                    // The group request goes out before the list is cleared. This is safe because
                    // replies are only handled in later Update calls on this same thread.
                    FamilyServer.Instance.GetFamily_Group();
                    GroupInfoList.Clear();
                }
                else if (head.dwAssistantID == 2)
                {
                    int MSG_SIZE = DataParse.GetStructLength<MSG_S_PhoneGroupInfoList>();
                    // A content body shorter than the fixed header struct is dropped whole, and
                    // nothing is added.
                    if (content.Length < MSG_SIZE)
                    {
                        Debug.Log("获取家族列表数据包错误！");
                        return;
                    }
                    byte[] temp_byte = new byte[MSG_SIZE];
                    DataParse.MemCpy(temp_byte, content, 0, 0, MSG_SIZE);
                    MSG_S_RequestGroupInfoList m_RequestGroupInfoList = DataParse.BytesToStruct<MSG_S_RequestGroupInfoList>(temp_byte);

                    // The bytes after the fixed header are the group records; a body exactly
                    // MSG_SIZE long yields an empty array and no groups.
                    int tempMemCpyLength = content.Length - MSG_SIZE;
                    byte[] tempMemCpy_byte = new byte[tempMemCpyLength];
                    DataParse.MemCpy(tempMemCpy_byte, content, 0, MSG_SIZE, tempMemCpyLength);

                    //摘出用户数据
                    List<sOneGroupInfo> sOneGroupInfoList = DataParse.ByteListToStructList<sOneGroupInfo>(tempMemCpy_byte);

                    Debug.LogWarning(m_RequestGroupInfoList.iUserID + " | " + m_RequestGroupInfoList.uGroupCount);
                    // The loop is bounded by both the count the server states and the records
                    // actually parsed. If uGroupCount is 3 but only 2 records fit, 2 are read; if
                    // uGroupCount is 0, none are.
                    for (int i = 0; i < m_RequestGroupInfoList.uGroupCount && i < sOneGroupInfoList.Count; i++)
                    {
                        GroupInfo g = new GroupInfo();
                        g.szGroupName = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupName);
                        g.szGroupNote = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupNote);
                        g.szGroupSign = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupSign);
                        g.uAreaID = sOneGroupInfoList[i].uAreaID;
                        g.uGroupID = sOneGroupInfoList[i].uMasterID;
                        g.uGroupPersonNum = sOneGroupInfoList[i].uGroupPersonNum;
                        Debug.Log("  szGroupName:" + g.szGroupName + "  uGroupPersonNum:" + g.uGroupPersonNum);
                        g.uMasterID = sOneGroupInfoList[i].uMasterID;
                        g.uMasterNick = CommonManager.ByteArrayToString(sOneGroupInfoList[i].uMasterNick);
                        // Duplicates are judged by uGroupID, so a group repeated across several
                        // partial replies is added only once.
                        if (!GroupInfoList.Contains(g))
                        {
                            GroupInfoList.Add(g);
                        }
                    }
                    Debug.LogWarning("服务器家族列表部分数据响应包:数量" + sOneGroupInfoList.Count);
                }
                else if (head.dwAssistantID == 61)
                {
                    // The phone variant has the same layout, with the fixed header first and then
                    // a record array, but each record also carries the invite type and chat
                    // number.
                    int MSG_SIZE = DataParse.GetStructLength<MSG_S_PhoneGroupInfoList>();
                    if (content.Length < MSG_SIZE)
                    {
                        Debug.Log("获取家族列表数据包错误！");
                        return;
                    }
                    byte[] temp_byte = new byte[MSG_SIZE];
                    DataParse.MemCpy(temp_byte, content, 0, 0, MSG_SIZE);
                    MSG_S_PhoneGroupInfoList m_RequestGroupInfoList = DataParse.BytesToStruct<MSG_S_PhoneGroupInfoList>(temp_byte);

                    int tempMemCpyLength = content.Length - MSG_SIZE;
                    byte[] tempMemCpy_byte = new byte[tempMemCpyLength];
                    DataParse.MemCpy(tempMemCpy_byte, content, 0, MSG_SIZE, tempMemCpyLength);

                    //摘出用户数据
                    List<sOnePhoneGroupInfo> sOneGroupInfoList = DataParse.ByteListToStructList<sOnePhoneGroupInfo>(tempMemCpy_byte);

                    Debug.LogWarning(m_RequestGroupInfoList.iUserID + " | " + m_RequestGroupInfoList.uGroupCount);
                    for (int i = 0; i < m_RequestGroupInfoList.uGroupCount && i < sOneGroupInfoList.Count; i++)
                    {
                        GroupInfo g = new GroupInfo();
                        g.szGroupName = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupName);
                        g.szGroupNote = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupNote);
                        g.szGroupSign = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szGroupSign);
                        g.uAreaID = sOneGroupInfoList[i].uAreaID;
                        g.uGroupID = sOneGroupInfoList[i].uMasterID;
                        g.uGroupPersonNum = sOneGroupInfoList[i].uGroupPersonNum;
                        g.btChatNumType = sOneGroupInfoList[i].btChatNumType;
                        g.szWebChatNum = CommonManager.ByteArrayToString(sOneGroupInfoList[i].szWeChatNum);
                        Debug.Log("  szGroupName:" + g.szGroupName + "  uGroupPersonNum:" + g.uGroupPersonNum);
                        g.uMasterID = sOneGroupInfoList[i].uMasterID;
                        g.uMasterNick = CommonManager.ByteArrayToString(sOneGroupInfoList[i].uMasterNick);
                        if (!GroupInfoList.Contains(g))
                        {
                            GroupInfoList.Add(g);
                        }
                    }
                    Debug.LogWarning("服务器家族列表部分数据响应包:数量" + sOneGroupInfoList.Count);
                }
                break;
        }
    }

    #endregion

    #region 心跳检测功能
    /// <summary>
    /// 连接F服务器
    /// </summary>
    public void ConnnectFServer()
    {
        // A connected socket is disconnected first, so the new async connect starts from a closed
        // state.
        if (FServerSocket.IsConnect)
        {
            FServerSocket.ClientSocket.Disconnect(true);
        }
        if (!string.IsNullOrEmpty(FServerIP) && FServerPort > 0)
        {
            NGUIDebug.Log("开始连接F服务器FServerIP = " + FServerIP + "FServerPort = " + FServerPort);
            FServerSocket.Async_Connect(FServerIP, FServerPort, false);
            // Any pending check is cancelled first, so repeated calls leave only one retry timer.
            // The check fires 6 seconds after this connect attempt.
            if (this.IsInvoking("InvokeCheckReconnect"))
            {
                this.CancelInvoke("InvokeCheckReconnect");
            }
            this.Invoke("InvokeCheckReconnect", 6);
        }
        else
        {
            // Without an address, nothing is scheduled and no retry happens, so the user sees a
            // failure note instead.
            Loading.Instance.ShowNoteMsg("连接家族服务器失败！");
        }

    }

    //重连machine
    void InvokeCheckReconnect()
    {
        // Each failed check calls ConnnectFServer, which schedules another check, so retries
        // continue every 6 seconds until the socket reports connected.
        if (!FServerSocket.IsConnect)
        {
            ConnnectFServer();
        }
    }

    /// <summary>
    /// Read and reset by Update, which then calls CloseServerSocket once per time it is set.
    /// </summary>
    public static bool IsCloseServerSocket = false;
    public void CloseServerSocket()
    {
        // Timers are stopped before reconnecting because ConnnectFServer schedules a fresh
        // InvokeCheckReconnect; stopping afterwards would cancel it.
        StopFHeartBeat();
        ConnnectFServer();
        FHeartBeatLostCount = 0;
    }

    ////发送心跳包
    public void CS_SEND_FHEART_BEAT()
    {
        // Without a socket the heartbeat chain ends here and is not rescheduled.
        if (FServerSocket == null || FServerSocket.ClientSocket == null)
        {
            StopFHeartBeat();
            return;
        }
        // The count goes up by one per beat sent and back to 0 on any received packet. From a
        // fresh start, five beats with no reply raise it to 5, so the next call, about 25 seconds
        // in, closes the socket and reconnects.
        if (FHeartBeatLostCount > 4 || !FServerSocket.IsConnect)
        {
            FServerSocket.CloseSocket(true);
            CloseServerSocket();
            return;
        }
        FServerSocket.SendData(1, 1);
        FHeartBeatLostCount++;
        // Each call schedules the next one 5 seconds later, which forms the heartbeat loop.
        this.Invoke("CS_SEND_FHEART_BEAT", 5);
    }

    private void StopFHeartBeat()
    {
        if (this.IsInvoking("CS_SEND_FHEART_BEAT"))
        {
            this.CancelInvoke("CS_SEND_FHEART_BEAT");
        }
        if (this.IsInvoking("InvokeCheckReconnect"))
        {
            this.CancelInvoke("InvokeCheckReconnect");
        }
    }


    public void StartFHeartBeat()
    {
        // A running chain is cancelled first, so starting twice does not create two beat loops
        // that both raise the count.
        if (this.IsInvoking("CS_SEND_FHEART_BEAT"))
        {
            this.CancelInvoke("CS_SEND_FHEART_BEAT");
        }
        FHeartBeatLostCount = 0;
        CS_SEND_FHEART_BEAT();
    }
    #endregion
}
