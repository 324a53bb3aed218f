/*
 * Wraps TripleDES for the packet format. Encryption writes a 16-byte EncryptHead followed by the
 * ciphertext, and decryption checks the head before writing the plaintext. Size and padding
 * problems return false.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// 3DES 加解密网络包：EncryptHead + 密文(ECB, PKCS7)，密钥取前 24 字节
/// </summary>
public static class Des3
{
    private const int HeadLength = 16;

    /// <summary>
    /// 加密 plain 的前 plainLen 字节，outBuf 写入 EncryptHead + 密文，cipherLen 返回密文长度
    /// </summary>
    public static bool DataEncrypt(byte[] plain, int plainLen, ref byte[] outBuf, ref int cipherLen, byte[] key, int keyLen)
    {
        // PKCS7 rounds up to the next multiple of 8: 20 bytes give 24, and 16 bytes also give 24.
        byte[] cipher = Create(key, keyLen).EncryptEcb(new ReadOnlySpan<byte>(plain, 0, plainLen), PaddingMode.PKCS7);
        // outBuf is not grown; if it is too small, nothing is written.
        if (outBuf.Length < HeadLength + cipher.Length)
        {
            return false;
        }
        // dwSrcMsgLen keeps the unpadded length; dwReserved stays 0.
        EncryptHead head = new EncryptHead { dwMagic = DataParse.ENCRYPT_MAGIC, dwEncryptMsgLen = cipher.Length, dwSrcMsgLen = plainLen };
        Buffer.BlockCopy(DataParse.StructToBytes(head), 0, outBuf, 0, HeadLength);
        Buffer.BlockCopy(cipher, 0, outBuf, HeadLength, cipher.Length);
        cipherLen = cipher.Length;
        return true;
    }

    /// <summary>
    /// inBuf 以 EncryptHead 开头，解密其后的密文，明文从 outBuf 的 0 位置写入
    /// </summary>
    public static bool DataDecrypt(byte[] inBuf, int inLen, ref byte[] outBuf, ref byte[] key, int keyLen)
    {
        EncryptHead head = DataParse.BytesToStruct<EncryptHead>(inBuf);
        // Rejects a wrong magic, an empty ciphertext, or a ciphertext running past inLen: an inLen
        // of 40 allows at most 24 cipher bytes.
        if (head.dwMagic != DataParse.ENCRYPT_MAGIC || head.dwEncryptMsgLen <= 0 || HeadLength + head.dwEncryptMsgLen > inLen)
        {
            return false;
        }
        try
        {
            // Bad padding throws CryptographicException, which ends in false.
            byte[] plain = Create(key, keyLen).DecryptEcb(new ReadOnlySpan<byte>(inBuf, HeadLength, head.dwEncryptMsgLen), PaddingMode.PKCS7);
            if (plain.Length > outBuf.Length)
            {
                return false;
            }
            Buffer.BlockCopy(plain, 0, outBuf, 0, plain.Length);
            return true;
        }
        catch (CryptographicException)
        {
            return false;
        }
    }

    private static TripleDES Create(byte[] key, int keyLen)
    {
        byte[] desKey = new byte[24];
        // Shorter keys are padded with zeros, and longer ones are cut at 24 bytes.
        Buffer.BlockCopy(key, 0, desKey, 0, Math.Min(keyLen, desKey.Length));
        TripleDES des = TripleDES.Create();
        des.Key = desKey;
        return des;
    }
}
