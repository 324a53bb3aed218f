/// <summary>
/// 加密包头(16字节)，后面跟 dwEncryptMsgLen 字节的密文，密文解密后是一个完整的明文包
/// </summary>
public struct EncryptHead
{
    public uint dwMagic;                //DataParse.ENCRYPT_MAGIC
    public int dwEncryptMsgLen;         //密文长度
    public int dwSrcMsgLen;             //明文长度
    public uint dwReserved;
}
