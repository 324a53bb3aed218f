/*
 * Keeps one client TCP connection to a game server of a given type. It connects asynchronously,
 * frames outgoing messages with a 24-byte NetMessageHead, encrypts them when asked, and
 * reassembles incoming bytes into whole messages. Received chunks are appended to DataBuff, and
 * DismantleData cuts complete frames off its front. A frame is either encrypted, starting with
 * DataParse.ENCRYPT_MAGIC, or plain, with its first four bytes giving its total length. Each
 * finished message goes to the message list of the manager on the shared NetController that
 * matches ServerType; that controller is also the lock for connect callbacks and closing.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using System.Net;
using System.Text;
using System.IO;
using Utils;


public class NetSocket
{

    /// <summary>
    /// Reassembly buffer for received bytes: only the first CurDataLen bytes are valid, and a
    /// pending frame always starts at index 0. Its length caps both how much can be buffered and
    /// the largest accepted message.
    /// </summary>
    private byte[] DataBuff = new byte[8192];

    /// <summary>
    /// Count of unparsed bytes at the front of DataBuff; reset on each connect, raised by
    /// ReceiveCallback and lowered by DismantleData as frames are removed.
    /// </summary>
    private int CurDataLen;

    /// <summary>
    /// Key text whose UTF-8 bytes the four-argument constructor caches in ByteCryPassDatas for both
    /// encryption and decryption.
    /// </summary>
    private string CryPass = "CRYPT_PASSWORD_PLACEHOLDER";

    private byte[] ByteCryPassDatas;

    private NetController MyNetController;

    public Socket ClientSocket;

    private ServerTypes ServerType;

    /// <summary>
    /// Controls only outgoing encryption; incoming frames are decrypted whenever they start with
    /// the magic value.
    /// </summary>
    private bool IsNeedCrypt;

    /// <summary>
    /// Size of the header in front of an encrypted frame; set to 16 only by the four-argument
    /// constructor, so it stays 0 with the two-argument one.
    /// </summary>
    private int EncryptHeadLength;

    /// <summary>
    /// Compared with the manager's current socket in ConnectCallBack so that a stale connection
    /// does not start receiving.
    /// </summary>
    public int SocketID;

    private IPAddress IP;

    private int Port;

    public NetSocket(NetController netController,ServerTypes serverType,bool isNeedCrypt,int socketID)
    {
        this.IsNeedCrypt = isNeedCrypt;
        this.MyNetController = netController;
        this.ServerType = serverType;
        this.ByteCryPassDatas = System.Text.Encoding.UTF8.GetBytes(CryPass);
        this.EncryptHeadLength = 16;
        this.SocketID = socketID;

    }

    /// <summary>
    /// Leaves crypt flag, key bytes, header length and SocketID at their defaults (false, null, 0).
    /// </summary>
    public NetSocket(NetController netController, ServerTypes serverType)
    {
        this.MyNetController = netController;
        this.ServerType = serverType;
    }

    /// <summary>
    /// Starts a non-blocking IPv4 TCP connect whose result is handled in ConnectCallBack. An
    /// already connected socket is first closed as a hand close, so no server-closed flag is set.
    /// isNeedCheck is not read, and exceptions are logged and rethrown.
    /// </summary>
    public void Async_Connect(IPAddress ipAddress, int port, bool isNeedCheck)
    {
        try
        {
            if (IsConnect)
            {
                CloseSocket(true);
            }
            this.IP = ipAddress;
            this.Port = port;
            // Drops partial data from the previous connection so old bytes are not parsed as the
            // start of the new stream.
            CurDataLen = 0;
            IPEndPoint serverAddress = new IPEndPoint(ipAddress, port);
            ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IAsyncResult result = this.ClientSocket.BeginConnect(serverAddress, ConnectCallBack, ClientSocket);
        }
        catch (Exception ex)
        {
            Debug.Log("连接失败  ex:" + ex.ToString());
            throw ex;
        }
    }

    public void Async_Connect(string ip, int port, bool isNeedCheck)
    {
        // IPAddress.Parse throws on text that is not a valid address, before any socket is
        // touched.
        IPAddress ipAddress = IPAddress.Parse(ip);
        Async_Connect(ipAddress, port, isNeedCheck);
    }

    /// <summary>
    /// 回调函数用来处理服务器的响应
    /// </summary>
    /// <param name="asyncConnect"></param>
    private void ConnectCallBack(IAsyncResult asyncConnect)
    {
        // Runs on a thread-pool thread under the NetController lock, which serialises it with
        // CloseSocket on every socket sharing that controller.
        lock (MyNetController)
        {
            try
            {
                Debug.Log("Beginning connectCallback IP:" + this.IP + " Port:" + this.Port + " SocketID:" + this.SocketID);
                Socket clientSocket = (Socket)asyncConnect.AsyncState;
                // EndConnect throws if the connect failed; that lands in the catch blocks, so a
                // failed connect is only logged and no receive starts.
                clientSocket.EndConnect(asyncConnect);
                if (clientSocket != null && clientSocket.Connected)
                {
                    // Only the first successful connect on the controller is reported; later
                    // reconnects skip the notice.
                    if (!MyNetController.HasConnectSuccess)
                    {
                        MyNetController.HasConnectSuccess = true;
                        MyNetController.Test_ConnectServerSuccess(this.IP, this.Port,this.ServerType,this.SocketID);
                    }
                    NetSocket currentSockect;
                    if (this.ServerType == ServerTypes.B_SERVER)
                    {
                        currentSockect = MyNetController.BServerManager.BServerSocket; //服务式B类型
                    }
                    else if (this.ServerType == ServerTypes.Z_SERVER)
                    {
                        currentSockect = MyNetController.ZServerManager.ZServerSocket;//服务式Z类型
                    }
                    else if (this.ServerType == ServerTypes.F_SERVER)
                    {
                        currentSockect = MyNetController.FServerManager.FServerSocket;//服务式F类型
                    }
                    else
                    {
                        currentSockect = MyNetController.WServerManager.WServerSocket;//服务式W类型
                    }
                   
                    // A manager socket with ID 0 is treated as this socket, so the ID check below
                    // passes for sockets built without an ID.
                    if (currentSockect.SocketID == 0)
                    {
                        currentSockect = this;
                    }
                    // If the manager now holds a different socket (say this has ID 3 and the
                    // manager's has ID 4), this connection stays open but never reads.
                    if (this.SocketID != currentSockect.SocketID)
                    {
                        Debug.LogError("SocketID != currentSockect.SocketID  currentSockect.SocketID:" + currentSockect.SocketID + "  SocketID:" + this.SocketID);
                        return;
                    }
                   
                    Receive();
                }
            }
            catch (SocketException ex)
            {
                Debug.Log(" SocketException ErrorCode:" + ex.ErrorCode + "  SocketErrorCode:" + ex.SocketErrorCode + " ex:" + ex.ToString());
            }
            catch (Exception ex)
            {
                Debug.Log(" Exception ex:" + ex.ToString());
            }
        }
    }

    /// <summary>
    /// Per-read state for BeginReceive: a fresh buffer plus the socket it reads from.
    /// </summary>
    private class StateObject
    {
        internal byte[] sBuffer;
        internal Socket sSocket;
        internal StateObject(int size, Socket sock)
        {
            sBuffer = new byte[size];
            sSocket = sock;

        }
    }


    /// <summary>
    /// Removes every complete frame from the front of DataBuff while more than 4 bytes remain. It
    /// stops at the first incomplete or rejected frame, leaving its bytes for the next receive.
    /// </summary>
    public void DismantleData()
    {
        while (CurDataLen > 4)
        {
            // The first four bytes, read in machine byte order, are either the encryption magic or
            // a plain frame's total length.
            uint head = BitConverter.ToUInt32(DataBuff, 0);
            if (head == DataParse.ENCRYPT_MAGIC)
            {
                if (CurDataLen < EncryptHeadLength)
                {
                    Debug.LogError("接收到的解密数据异常1");
                    return;
                }

                byte[] headDataBytes = null;
                // The header bytes are turned into an EncryptHead whose dwEncryptMsgLen gives the
                // encrypted body length.
                byte[] data = DataParse.ReceiveData(DataBuff, out headDataBytes, EncryptHeadLength);
                EncryptHead head1 = DataParse.BytesToStruct<EncryptHead>(data);

                // Full frame size: a 16-byte header with dwEncryptMsgLen 48 needs 64 buffered
                // bytes, otherwise the method returns and waits for more data.
                int monLen = EncryptHeadLength + head1.dwEncryptMsgLen;
                if (CurDataLen < monLen)
                {
                    return;
                }

                byte[] outStr = new byte[monLen];
                if (!Des3.DataDecrypt(DataBuff, CurDataLen, ref outStr, ref ByteCryPassDatas, ByteCryPassDatas.Length))
                {
                    return;
                }

                // The decrypted output starts with its own message length, which must be 1 to
                // DataBuff.Length; that many bytes form the message.
                int length = BitConverter.ToInt32(outStr, 0);
                if (length <= 0 || length > DataBuff.Length)
                {
                    return;
                }
                byte[] databuf = new byte[length];
                Array.Copy(outStr, databuf, length);

                if (this.ServerType==ServerTypes.B_SERVER)
                {
                    MyNetController.BServerManager.BServerMessageList.Add(databuf);//服务式B类型
                }
                else if(this.ServerType==ServerTypes.Z_SERVER)
                {
                    MyNetController.ZServerManager.ZServerMessageList.Add(databuf);//服务式Z类型
                }
                else if (this.ServerType==ServerTypes.F_SERVER)
                {
                    MyNetController.FServerManager.FServerMessageList.Add(databuf);//服务式F类型
                }
                else
                {
                    MyNetController.WServerManager.WServerMessageList.Add(databuf);//服务式W类型
                }

                //处理粘包，当数据长度大于step 略过数据
                Array.Clear(DataBuff, 0, monLen);
                // Moves the bytes after the consumed frame to index 0 so the next header lines up:
                // with 100 buffered bytes and a 64-byte frame, len2 is 36 and those 36 bytes move
                // to the front.
                int len2 = this.CurDataLen - monLen;
                if (len2 > 0)
                {
                    DataParse.MemCpy(DataBuff, DataBuff, 0, monLen, len2);
                }

                this.CurDataLen = len2;
            }
            else if (CurDataLen >= 24)
            {

                // Plain frame, only tried once at least 24 bytes (one NetMessageHead) are
                // buffered: head is the total length including that header. A negative len2 means
                // the frame is not complete yet.
                int len2 = CurDataLen - (int)head;
                if (len2 < 0)
                {
                    return;
                }
                // A length of 0 or above the buffer size stops parsing with the bytes left in
                // place.
                if (head <= 0 || head > DataBuff.Length)
                {
                    Debug.LogError("数据异常!!!");
                    return;
                }
                // The message handed on includes its 24-byte header. The manager lists are filled
                // from this receive thread.
                byte[] databuf = new byte[head];
                Array.Copy(DataBuff, databuf, head);

                if (this.ServerType == ServerTypes.B_SERVER)
                {
                    MyNetController.BServerManager.BServerMessageList.Add(databuf);//服务式B类型
                }
                else if (this.ServerType == ServerTypes.Z_SERVER)
                {
                    MyNetController.ZServerManager.ZServerMessageList.Add(databuf);//服务式Z类型
                }
                else if (this.ServerType == ServerTypes.F_SERVER)
                {
                    MyNetController.FServerManager.FServerMessageList.Add(databuf);//服务式F类型
                }
                else
                {
                    MyNetController.WServerManager.WServerMessageList.Add(databuf);//服务式W类型
                }

                //处理粘包，当数据长度大于step 略过数据
                Array.Clear(DataBuff, 0, (int)head);
                if (len2 > 0)
                {
                    DataParse.MemCpy(DataBuff, DataBuff, 0, (int)head, len2);
                }

                this.CurDataLen = len2;
            }
            else
            {
                // Fewer than 24 bytes and no magic: wait for more data.
                return;
            }
        }
    }

    /// <summary>
    /// 用来对指定的套接字异步发送数据
    /// </summary>
    /// <param name="sendBuffer">写入套接字的数据缓冲区</param>
    public void Async_Send(byte[] sendBuffer)
    {
        try
        {
            // Without a connected socket the buffer is dropped without notice.
            if (ClientSocket != null && ClientSocket.Connected)
            {
                byte[] sendData;
                int len = 0;
                if (IsNeedCrypt)
                {
                    // The ciphertext buffer gets 30 bytes of slack over the plain length.
                    // DataEncrypt reports the encrypted size in len, and the 16-byte header is
                    // added to get the bytes to send.
                    sendData = new byte[sendBuffer.Length + 30];
                    Des3.DataEncrypt(sendBuffer, sendBuffer.Length, ref sendData, ref len, ByteCryPassDatas, ByteCryPassDatas.Length);
                    len += EncryptHeadLength;
                }
                else
                {
                    len = sendBuffer.Length;
                    sendData = sendBuffer;
                }
                if (sendData.Length < len)
                    len = sendData.Length - 1;
                // Completion goes to SendCallback, which only logs; nothing is queued or retried.
                IAsyncResult result = ClientSocket.BeginSend(sendData, 0, len, SocketFlags.None, SendCallback, ClientSocket);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("发送数据时出现异常 " + ex.ToString());
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    /// <param name="t"></param>
    /// <param name="mainId"></param>
    /// <param name="assistantID"></param>
    public void SendData<T>(T t, int mainId, int assistantID) where T : struct
    {
        // The struct's serialised bytes become the message body behind the header.
        byte[] buffer = DataParse.StructToBytes(t);
        SendData(buffer, mainId, assistantID);
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    /// <param name="mainMsg"></param>
    /// <param name="mainId"></param>
    /// <param name="assistantID"></param>
    public void SendData(byte[] mainMsg, int mainId, int assistantID)
    {
        // 24 is the serialised NetMessageHead size, and dwMessageSize counts header plus body,
        // matching what DismantleData reads back as a plain frame length; a 40-byte body gives 64.
        int length = 24 + mainMsg.Length;
        byte[] databuf = new byte[length];
        NetMessageHead head = new NetMessageHead { dwMessageSize = (uint)(24 + mainMsg.Length), dwMainID = (uint)mainId, dwAssistantID = (uint)assistantID };
        byte[] buffer1 = DataParse.StructToBytes(head);
        // Bytes 0 to 23 come from the header, the rest from the body shifted by 24.
        for (int i = 0; i < length; i++)
        {
            if (i < 24)
            {
                databuf[i] = buffer1[i];
            }
            else
            {
                databuf[i] = mainMsg[i - 24];
            }
        }
        Async_Send(databuf);
    }

    public void SendData(int mainId, int assistantID)
    {
        // Header-only message whose size is exactly 24.
        NetMessageHead head = new NetMessageHead { dwMessageSize = 24, dwMainID = (uint)mainId, dwAssistantID = (uint)assistantID };
        byte[] buffer1 = DataParse.StructToBytes(head);
        // Logging is skipped when either ID is 1.
        if (mainId != 1 && assistantID != 1)
        {
            Debug.Log("Send    mainId:" + mainId + "    assistantID:" + assistantID);
        }
        Async_Send(buffer1);
    }

    private void SendCallback(IAsyncResult asyncSend)
    {
        try
        {
            // Only logs when the socket is gone or disconnected at completion.
            Socket Handler = (Socket)asyncSend.AsyncState;
            if (Handler != null && Handler.Connected)
            {
            }
            else
            {
                Debug.Log("  发送消息出错");
            }
        }
        catch (Exception ex)
        {
            Debug.Log("  发送消息出错 ex:" + ex.ToString());
        }
    }

    public string GetIPByBytes(byte[] byteData)
    {
        // IPAddress accepts 4-byte IPv4 or 16-byte IPv6 arrays and throws for other lengths.
        return new IPAddress(byteData).ToString();
    }

    private void Receive()
    {
        // Posts a single 2048-byte read; ReceiveCallback posts the next, so one read is
        // outstanding at a time.
        if (ClientSocket != null && ClientSocket.Connected)
        {
            StateObject state = new StateObject(2048, ClientSocket);
            ClientSocket.BeginReceive(state.sBuffer, 0, state.sBuffer.Length, SocketFlags.None, ReceiveCallback, state);

        }
    }

    private void ReceiveCallback(IAsyncResult asyncReceive)
    {
        try
        {

            StateObject StateInfo = (StateObject)asyncReceive.AsyncState;
            if (StateInfo.sSocket == null)
            {
                Debug.Log("套接字为空，获得消息失败");
                return;
            }
            if (!StateInfo.sSocket.Connected)
            {
                Debug.Log("连接断开");
                return;
            }
            // A result of 0 means the peer closed the connection, which is handled as a
            // server-side close.
            int length = StateInfo.sSocket.EndReceive(asyncReceive);
            if (length <= 0)
            {
                Debug.LogError("length error  接收到的数据小于0");
                CloseSocket(false);
                return;
            }
            // A chunk that would overflow the 8192-byte buffer closes the connection instead of
            // growing the buffer.
            if (length + CurDataLen > DataBuff.Length)
            {
                Debug.LogError("缓冲太小  length:" + length + "  CurDataLen:" + CurDataLen + "  DataBuff.Length:" + DataBuff.Length);
                CloseSocket(false);
                return;
            }
            byte[] out1 = new byte[length];
            // Appends the new bytes after the pending ones before parsing.
            DataParse.MemCpy(DataBuff, StateInfo.sBuffer, CurDataLen, 0, length);
            CurDataLen += length;

            DismantleData();
        }
        catch (Exception ex)
        {
            CloseSocket(false);
            Debug.Log("   ReceiveCallback:" + ex.ToString());

        }
        // Re-arms reading after every callback; once closed, ClientSocket is null and Receive does
        // nothing.
        Receive();
    }

    public bool IsConnect
    {
        get
        {
            return ClientSocket == null ? false : ClientSocket.Connected;
        }
    }

    /// <summary>
    /// When isHandClose is false the close is treated as not requested by the caller and sets the
    /// matching server's IsCloseServerSocket flag; B servers set none. Shutdown and Close run only
    /// while connected, but ClientSocket is always set to null, so later sends and IsConnect see no
    /// connection.
    /// </summary>
    public void CloseSocket(bool isHandClose)
    {
        lock (MyNetController)
        {
            if (ClientSocket == null)
            {
                return;
            }
            if (isHandClose == false)
            {
                if (this.ServerType == ServerTypes.W_SERVER)
                {
                    NetWServer.IsCloseServerSocket = true;
                }
                else if (this.ServerType == ServerTypes.Z_SERVER)
                {
                    NetZServer.IsCloseServerSocket = true;
                }
                else if (this.ServerType == ServerTypes.F_SERVER)
                {
                    FamilyServer.IsCloseServerSocket = true;
                }
            }

            if (ClientSocket != null && ClientSocket.Connected)
            {
                ClientSocket.Shutdown(SocketShutdown.Both);
                ClientSocket.Close();
            }
            ClientSocket = null;

        }
    }
}
