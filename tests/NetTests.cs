/*
 * Checks the transport under the servers. Frame builds a plain message behind a 24-byte
 * NetMessageHead, and Encrypt wraps it with Des3 behind a 16-byte EncryptHead. Receive connects a
 * real NetSocket to a loopback listener, writes raw bytes and returns the frames stored in the Z
 * manager's list. The socket tests check that reads are split, joined and decrypted into whole
 * frames in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>The wire under every server: Des3's frame and NetSocket's framing of what a socket reads.</summary>
public class NetTests
{
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("CRYPT_PASSWORD_PLACEHOLDER");

    private static byte[] Frame(int main, int assistant, params byte[] body)
    {
        // The size counts the 24-byte head and the body, so a five-byte body gives 29.
        NetMessageHead head = new NetMessageHead { dwMessageSize = (uint)(24 + body.Length), dwMainID = (uint)main, dwAssistantID = (uint)assistant };
        return DataParse.StructToBytes(head).Concat(body).ToArray();
    }

    private static byte[] Encrypt(byte[] plain, byte[] key)
    {
        // 30 spare bytes leave room for the head and the padding; only the head and the
        // cipherLength bytes written are kept.
        byte[] output = new byte[plain.Length + 30];
        int cipherLength = 0;
        Assert.True(Des3.DataEncrypt(plain, plain.Length, ref output, ref cipherLength, key, key.Length));
        return output.Take(16 + cipherLength).ToArray();
    }

    [Fact]
    public void Des3FrameRoundTripsBehindItsHead()
    {
        byte[] plain = Frame(100, 1, 1, 2, 3, 4, 5);
        byte[] sent = Encrypt(plain, Key);

        EncryptHead head = DataParse.BytesToStruct<EncryptHead>(sent);
        Assert.Equal(DataParse.ENCRYPT_MAGIC, head.dwMagic);
        // The head's length field counts only the cipher part after the 16-byte head, and it is a
        // whole number of 8-byte blocks.
        Assert.Equal(sent.Length - 16, head.dwEncryptMsgLen);
        Assert.Equal(0, head.dwEncryptMsgLen % 8);

        byte[] output = new byte[sent.Length];
        byte[] key = Key;
        Assert.True(Des3.DataDecrypt(sent, sent.Length, ref output, ref key, key.Length));
        Assert.Equal(plain, output.Take(plain.Length).ToArray());

        // Byte 20 lies in the cipher part, so after it is flipped the decrypt must either fail or
        // give different bytes.
        sent[20] ^= 0xFF;
        Assert.False(Des3.DataDecrypt(sent, sent.Length, ref output, ref key, key.Length) && output.Take(plain.Length).SequenceEqual(plain));
    }

    [Fact]
    public void Des3IsTripleDesWithThreeKeys()
    {
        // NIST SP 800-67 example: three keys, "The qufck brown fox jump"
        byte[] key = Convert.FromHexString("0123456789ABCDEF23456789ABCDEF01456789ABCDEF0123");
        byte[] sent = Encrypt(Encoding.ASCII.GetBytes("The qufck brown fox jump"), key);

        // The 24-byte plain text fills three blocks, and the 24 cipher bytes after the head must
        // match the expected ones.
        Assert.Equal(Convert.FromHexString("A826FD8CE53B855FCCE21C8112256FE668D5C05DD9B6B900"), sent.Skip(16).Take(24).ToArray());
    }

    /// <summary>A Z socket connected to a local listener; what the listener writes arrives in ZServerMessageList.</summary>
    private static List<byte[]> Receive(params byte[][] writes)
    {
        // Port 0 lets the system pick a free port, which is then read from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        NetController controller = new NetController { ZServerManager = new NetZServer(), HasConnectSuccess = true };
        NetSocket socket = new NetSocket(controller, ServerTypes.Z_SERVER, true, 1);
        controller.ZServerManager.ZServerSocket = socket;
        socket.Async_Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, false);
        using (TcpClient server = listener.AcceptTcpClient())
        {
            foreach (byte[] write in writes)
            {
                server.GetStream().Write(write, 0, write.Length);
                // Each 100 ms pause keeps the writes as separate reads. The 200 ms before closing
                // lets the last frame reach the list.
                Thread.Sleep(100);
            }
            Thread.Sleep(200);
            socket.CloseSocket(true);
        }
        listener.Stop();
        return controller.ZServerManager.ZServerMessageList;
    }

    [Fact]
    public void TwoFramesInOneReadAreSplit()
    {
        byte[] first = Frame(1, 3);
        byte[] second = Frame(100, 5, 9, 8, 7);

        List<byte[]> received = Receive(first.Concat(second).ToArray());

        Assert.Equal(new[] { first, second }, received);
    }

    [Fact]
    public void AFrameOverTwoReadsIsJoined()
    {
        byte[] frame = Frame(101, 3, Enumerable.Range(0, 40).Select(i => (byte)i).ToArray());

        // Splitting the 64-byte frame at 30 cuts into the body just after the head, so the socket
        // must keep the part and wait for the rest.
        List<byte[]> received = Receive(frame.Take(30).ToArray(), frame.Skip(30).ToArray());

        Assert.Equal(new[] { frame }, received);
    }

    [Fact]
    public void AnEncryptedFrameIsDecryptedAndAPlainOneAfterItKept()
    {
        byte[] plain = Frame(100, 5, 1, 2, 3);
        byte[] after = Frame(1, 1);

        // The plain frame sent in the same write right after the encrypted one must also come
        // through whole.
        List<byte[]> received = Receive(Encrypt(plain, Key).Concat(after).ToArray());

        Assert.Equal(new[] { plain, after }, received);
    }
}
