/*
 * Talks to the B server, the first server contacted. Queued reply packets are handled one per
 * frame, and the server is asked for its parameters once it signals readiness. The reply addresses
 * are stored on the other managers: Z server addresses are added to NetZServer.ZServerAddressList,
 * and the friend gateway address goes to FamilyServer's IP and port. After the center reply, the B
 * socket is closed and HallManager is told to continue.
 */
using UnityEngine;
using System.Net;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

public class NetBServer : MonoBehaviour
{
    public NetSocket BServerSocket;
    /// <summary>
    /// The last center reply, kept after the socket closes so other code can read its fields.
    /// </summary>
    public BCenterMsg BCenterMsg;

    #region 存储消息队列方式

    public List<byte[]> BServerMessageList = new List<byte[]>();

    /// <summary>
    /// Exactly one packet per frame, whatever the backlog.
    /// </summary>
    private void Update()
    {
        if (BServerMessageList.Count > 0)
        {
            byte[] msgData = BServerMessageList[0];
            BServerMessageList.RemoveAt(0);//每次先从队列删除一个数据包再处理
            HandleBServerData(msgData);
        }
    }


    #endregion

    NetController NetManager;
    private static NetBServer myInstance;
    /// <summary>
    /// 本类的静态实例对象;
    /// </summary>
    public static NetBServer Instance
    {
        get
        {
            if (null == myInstance)
            {
                myInstance = FindObjectOfType(typeof(NetBServer)) as NetBServer;
            }
            return myInstance;
        }
    }
    /// <summary>
    /// 初始化组件;
    /// </summary>
    public void Init(NetController controller)
    {
        BServerSocket = new NetSocket(controller, ServerTypes.B_SERVER, false, 0);
        NetManager = controller;
    }

    #region 消息处理

    /// <summary>
    /// Packets shorter than the 24-byte header are ignored. Otherwise the header's main and
    /// assistant IDs pick the step.
    /// </summary>
    private void HandleBServerData(byte[] msgData)
    {
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] m_Content;
        byte[] headBuf = DataParse.ReceiveData(msgData, out m_Content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        switch (head.dwMainID)
        {
            case 1:
                if (head.dwAssistantID == 2 || head.dwAssistantID == 3)
                {
                    // Both branches use main ID 102. With ConfigInfo.IsHunFu set, an empty request
                    // struct is sent with assistant 1; otherwise a bare header is sent with
                    // assistant 0.
                    if (ConfigInfo.IsHunFu)
                    {
                        MSG_C_RGAME_PARA_REQ request = new MSG_C_RGAME_PARA_REQ();
                        BServerSocket.SendData<MSG_C_RGAME_PARA_REQ>(request, 102, 1);
                    }
                    else
                    {
                        BServerSocket.SendData(102, 0);
                    }
                }
                break;
            case 16777251:
                if (head.dwAssistantID == 1)
                {
                    Debug.Log("获取z服务器地址列表");
                    // The body is a 4-byte count followed by GwAddrInfo records; a body of 4 bytes
                    // or fewer holds no records and is skipped.
                    if (m_Content.Length <= 4)
                        return;
                    int addr_num = BitConverter.ToInt32(m_Content, 0);
                    //摘出数据包
                    byte[] msg_Content = new byte[m_Content.Length - 4];
                    Array.Copy(m_Content, 4, msg_Content, 0, msg_Content.Length);
                    List<GwAddrInfo> tList = DataParse.ByteListToStructList<GwAddrInfo>(msg_Content);
                    // Bounded by both the stated count and the records parsed. A count of 5 with 3
                    // records adds 3 addresses.
                    for (int i = 0; i < tList.Count && i < addr_num; i++)
                    {
                        string ipaddrStr = CommonManager.ByteArrayToString(tList[i].szGwIP);
                        ServerAddress serverAddress = new ServerAddress();
                        if (CommonManager.IsIPString(ipaddrStr))
                        {
                            Debug.Log(" mainServer:" + CommonManager.GetIPStr(ipaddrStr));
                            serverAddress.ServerIPAddress = null;
                            char[] strIP = ipaddrStr.ToCharArray();
                            string IPStr = string.Empty;
                            // Characters are copied up to the first NUL, because a char's hash
                            // code is 0 only for '\0'; trailing padding from the fixed-size field
                            // is dropped before parsing.
                            for (int j = 0; j < strIP.Length; j++)
                            {
                                if (strIP[j].GetHashCode() == 0)
                                    break;
                                IPStr += strIP[j].ToString();
                            }

                            // If the trimmed text does not parse, the address is set to null.
                            // Test_ConnectServer later skips null entries, but the entry is still
                            // added here with its port.
                            bool isIPString = IPAddress.TryParse(IPStr, out serverAddress.ServerIPAddress);
                            if (!isIPString)
                            {
                                Debug.LogError("转化IP出错");
                                serverAddress.ServerIPAddress = null;
                            }
                        }
                        else
                        {
                            // Host names go through DNS and the first result is used; any
                            // exception, including an empty result, is swallowed and the entry is
                            // added anyway.
                            try
                            {
                                IPAddress[] ad = Dns.GetHostAddresses(ipaddrStr);
                                serverAddress.ServerIPAddress = ad[0];
                            }
                            catch { }
                        }
                        serverAddress.ServerPort = tList[i].iPort;
                        NetManager.ZServerManager.ZServerAddressList.Add(serverAddress);
                    }
                }
                break;
            case 102:
                if (head.dwAssistantID == 0)
                {
                    // The whole body is read as one BCenterMsg.
                    BCenterMsg = DataParse.BytesToStruct<BCenterMsg>(m_Content);
                    Debug.Log("  m_is_haveZhuanZhang:" + BCenterMsg.m_is_haveZhuanZhang +
                       "  m_strGameSerialNO:" + CommonManager.ByteArrayToString(BCenterMsg.m_strGameSerialNO) +
                       "  m_strMainserverIPAddr:" + CommonManager.ByteArrayToString(BCenterMsg.m_strMainserverIPAddr) +
                       "  m_iMainserverPort:" + BCenterMsg.m_iMainserverPort +
                       "  m_strMainserverIPAddrCnc:" + CommonManager.ByteArrayToString(BCenterMsg.m_strMainserverIPAddrCnc) +
                       "  m_iMainserverPortCnc:" + BCenterMsg.m_iMainserverPortCnc +
                       "   m_strFriendGwIPAddr:" + CommonManager.ByteArrayToString(BCenterMsg.m_strFriendGwIPAddr) +
                       "  m_iFriendGwPort:" + BCenterMsg.m_iFriendGwPort);
                    string ipaddrStr = CommonManager.ByteArrayToString(BCenterMsg.m_strMainserverIPAddr);
                    ServerAddress mainServer = new ServerAddress();
                    // A numeric address is parsed directly; otherwise it is resolved by DNS, and a
                    // lookup failure is swallowed as in the list handler.
                    if (CommonManager.IsIPString(ipaddrStr))
                    {
                        IPAddress tempAdress = IPAddress.Parse(ipaddrStr);
                        mainServer.ServerIPAddress = tempAdress;
                    }
                    else
                    {
                        try
                        {
                            IPAddress[] ad = Dns.GetHostAddresses(ipaddrStr);
                            mainServer.ServerIPAddress = ad[0];
                        }
                        catch { }
                    }
                    mainServer.ServerPort = BCenterMsg.m_iMainserverPort;
                    // The main server joins the same address list as the gateway entries. The
                    // friend gateway is stored for FamilyServer.ConnnectFServer to use later.
                    NetManager.ZServerManager.ZServerAddressList.Add(mainServer);
                    NetManager.FServerManager.FServerIP = CommonManager.ByteArrayToString(BCenterMsg.m_strFriendGwIPAddr);
                    NetManager.FServerManager.FServerPort = BCenterMsg.m_iFriendGwPort;

                    // Addresses are stored before HallManager is notified, so the next step can
                    // already use them.
                    BServerSocket.CloseSocket(true);
                    HallManager.Instance.ConnectBServerSuccess();//请求获取大厅列表
                }
                break;

        }

    }

    #endregion
}
