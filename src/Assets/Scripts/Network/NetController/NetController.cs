/*
 * Hub that owns the four server managers: B, Z, W and family. Awake initialises them and keeps the
 * object alive across scene loads. Send calls go to the B, Z or W socket according to ServerTypes.
 * Test_ConnectServer starts parallel connects to every usable address of one server type. The
 * first socket whose success is reported through Test_ConnectServerSuccess becomes that manager's
 * socket, and the others are closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System;

/// <summary>
/// 游戏所有组件都会使用的socket链接
/// </summary>

public class NetController : MonoBehaviour
{
    #region 属性
    public NetBServer BServerManager;
    public NetZServer ZServerManager;
    public NetWServer WServerManager;
    public FamilyServer FServerManager;
    [NonSerialized]
    public bool HasConnectSuccess = false;
    /// <summary>
    /// Sockets of the race currently running; emptied when a winner is reported and at the start of
    /// each new race.
    /// </summary>
    public List<NetSocket> NetSocketList = new List<NetSocket>();
    #endregion

    #region 初始化
    /// <summary>
    /// Every manager's Init runs here, so their sockets exist before any send or connect goes
    /// through this controller.
    /// </summary>
    void Awake()
    {
        BServerManager.Init(this);
        ZServerManager.Init(this);
        WServerManager.Init(this);
        FServerManager.Init(this);
        DontDestroyOnLoad(gameObject);//场景切换不销毁
    }
    #endregion

    #region 发送数据包
    /// <summary>
    /// B_SERVER and Z_SERVER go to their own sockets; any other value goes to the W socket. Family
    /// traffic is sent through FamilyServer.FServerSocket directly.
    /// </summary>
    public void SendData(int mainID, int assitID, ServerTypes serverType)
    {
        if (serverType == ServerTypes.B_SERVER)
        {
            BServerManager.BServerSocket.SendData(mainID, assitID);
        }
        else if (serverType == ServerTypes.Z_SERVER)
        {
            ZServerManager.ZServerSocket.SendData(mainID, assitID);
        }
        else
        {
            WServerManager.WServerSocket.SendData(mainID, assitID);
        }
    }

    public void SendData(byte[] data, int mainID, int assitID, ServerTypes serverType)
    {
        if (serverType == ServerTypes.B_SERVER)
        {
            BServerManager.BServerSocket.SendData(data, mainID, assitID);
        }
        else if (serverType == ServerTypes.Z_SERVER)
        {
            ZServerManager.ZServerSocket.SendData(data, mainID, assitID);
        }
        else
        {
            WServerManager.WServerSocket.SendData(data, mainID, assitID);
        }
    }
    /// <summary>
    /// 发送数据包
    /// </summary>
    /// <param name="t">数据包结构体对象</param>
    public void SendData<T>(T t, int mainID, int assitID, ServerTypes serverType) where T : struct
    {
        if (serverType == ServerTypes.B_SERVER)
        {
            BServerManager.BServerSocket.SendData<T>(t, mainID, assitID);
        }
        else if (serverType == ServerTypes.Z_SERVER)
        {
            ZServerManager.ZServerSocket.SendData<T>(t, mainID, assitID);
        }
        else
        {
            WServerManager.WServerSocket.SendData<T>(t, mainID, assitID);
        }
    }

    #endregion

    #region 链接服务器
    /// <summary>
    /// Entries whose address is null or empty are skipped, and every other entry gets its own
    /// socket, all connecting at once.
    /// </summary>
    public void Test_ConnectServer(List<ServerAddress> ipAddressList, ServerTypes serverType)
    {
        NetSocketList.Clear();
        HasConnectSuccess = false;
        for (int i = 0; i < ipAddressList.Count; i++)
        {
            if (ipAddressList[i].ServerIPAddress != null && !string.IsNullOrEmpty(ipAddressList[i].ServerIPAddress.ToString()))
            {
                // The flag is false only for B server sockets, matching NetBServer.Init.
                bool isbserver = serverType == ServerTypes.B_SERVER ? false : true;
                // IDs are the list index plus 1, so they stay unique even when entries are
                // skipped, and they never collide with the ID 0 that Init gives the managers' own
                // sockets.
                NetSocket socket = new NetSocket(this, serverType, isbserver, (i + 1));
                NetSocketList.Add(socket);
                socket.Async_Connect(ipAddressList[i].ServerIPAddress, ipAddressList[i].ServerPort, true);
            }
        }
    }

    /// <summary>
    /// Called with the ID of the socket that connected. That socket is kept and every other racing
    /// socket is closed.
    /// </summary>
    public void Test_ConnectServerSuccess(IPAddress ipAddress, int ipPort, ServerTypes serverType, int socketID)
    {
        Debug.Log("@@@@@@   ipAddress:" + ipAddress.ToString() + " ipPort:" + ipPort);
        NetSocket newSocket = null;
        for (int i = 0; i < NetSocketList.Count; i++)
        {
            // If two sockets succeed, only the first report finds a list. The list is then
            // cleared, so the second report loops over nothing, leaves newSocket null and changes
            // nothing.
            if (NetSocketList[i].SocketID != socketID)
            {
                NetSocketList[i].CloseSocket(true);
            }
            else
            {
                newSocket = NetSocketList[i];
            }
        }
        if (newSocket != null)
        {
            if (serverType == ServerTypes.B_SERVER)
            {
                BServerManager.BServerSocket = newSocket;

            }
            else if (serverType == ServerTypes.Z_SERVER)
            {
                // Z and W record the winning address and port; for B only the socket is replaced.
                ZServerManager.ZServerIP = ipAddress.ToString();
                ZServerManager.ZServerPort = ipPort;
                ZServerManager.ZServerSocket = newSocket;

            }
            else if (serverType == ServerTypes.W_SERVER)
            {
                WServerManager.WServerIP = ipAddress.ToString();
                WServerManager.WServerPort = ipPort;
                WServerManager.WServerSocket = newSocket;
            }
        }
        NetSocketList.Clear();
    }


    /// <summary>
    /// Reuses the B manager's existing socket with a host string, with no race.
    /// </summary>
    public void ConnectBServer(string ip, int port)
    {
        BServerManager.BServerSocket.Async_Connect(ip, port, false);
    }



    #endregion

    #region 断开连接
    /// <summary>
    /// Only sockets that report a connection are closed; the family socket is not touched here.
    /// </summary>
    public void Disconnect()
    {
        if (BServerManager.BServerSocket.IsConnect)
        {
            BServerManager.BServerSocket.CloseSocket(true);
        }

        if (ZServerManager.ZServerSocket.IsConnect)
        {
            ZServerManager.ZServerSocket.CloseSocket(true);
        }

        if (WServerManager.WServerSocket.IsConnect)
        {
            WServerManager.WServerSocket.CloseSocket(true);
        }
    }
    #endregion

    #region 属性
    private static NetController myInstance;
    public static NetController Instance
    {
        get
        {
            // Found lazily on first access; this returns null if no NetController is in the loaded
            // scenes.
            if (null == myInstance)
            {
                myInstance = FindObjectOfType(typeof(NetController)) as NetController;
            }
            return myInstance;
        }
    }
    #endregion
}
