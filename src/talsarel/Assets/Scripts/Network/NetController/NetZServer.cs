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
        for (int i = 0; i < 10 && ZServerMessageList.Count > 0; i++)
        {
            HandleZServerData(ZServerMessageList[0]);//每次处理完一个数据包后删除
            ZServerMessageList.RemoveAt(0);
        }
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
        ZHeartBeatLostCount = 0;
        if (msgData == null || msgData.Length < 24)
            return;
        byte[] content;
        byte[] headBuf = DataParse.ReceiveData(msgData, out content, 24);
        NetMessageHead head = DataParse.BytesToStruct<NetMessageHead>(headBuf);
        HallManager.Instance.HandleData(head, content);
    }
    #endregion

    #region 连接和心跳
    /// <summary>
    /// 断开当前连接后重新连接Z服务器
    /// </summary>
    public IEnumerator DisAndConnectZServer()
    {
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
        ConnnectZServer();
        ZHeartBeatLostCount = 0;
    }

    ////发送心跳包
    public void CS_SEND_ZHEART_BEAT()
    {
        if (ZServerSocket == null || ZServerSocket.ClientSocket == null)
        {
            StopZHeartBeat();
            return;
        }
        if (ZHeartBeatLostCount > 4 || !ZServerSocket.IsConnect)
        {
            ZServerSocket.CloseSocket(true);
            CloseServerSocket();
            return;
        }
        ZServerSocket.SendData(1, 1);
        ZHeartBeatLostCount++;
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
        StopZHeartBeat();
        ZHeartBeatLostCount = 0;
        CS_SEND_ZHEART_BEAT();
    }
    #endregion
}
