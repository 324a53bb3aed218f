//银行取钱(带安全口令)，Z 服务器 16777218/2
public struct MSG_GR_S_CheckMoneyWithPwd_t
{
    public uint uCount;                 // 取出的游戏币
    public int UserID;                  // 用户 ID
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;            // 安全口令 MD5

    public MSG_GR_S_CheckMoneyWithPwd_t(int a)
    {
        szMD5Pass = new byte[50];
    }
};
