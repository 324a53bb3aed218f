//注册账号(UIRegist / UIRegist_Phone)，回复 100/11
public struct MSG_C_REG_QUICK
{
    /// <summary>
    /// Packing uses each MyTypeAttribute length, so the array built in the constructor must have
    /// that same length.
    /// </summary>
    [MyTypeAttribute(61)]
    public byte[] szName;               // 登录名
    [MyTypeAttribute(61)]
    public byte[] nickName;             // 昵称
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;            // 密码 MD5
    [MyTypeAttribute(128)]
    public byte[] szToken;              // 设备标识_平台名
    public byte bBoy;                   // 性别 1 男
    public int iAreaID;                 // 区域 ID
    public int iWBFlag;                 // 推荐码(代理号)

    /// <summary>
    /// The argument is unused. Unlike default(MSG_C_REG_QUICK), calling this allocates each array
    /// at its declared length (61, 61, 50, 128) and zeroes the scalar fields.
    /// </summary>
    public MSG_C_REG_QUICK(int a)
    {
        szName = new byte[61];
        nickName = new byte[61];
        szMD5Pass = new byte[50];
        szToken = new byte[128];
        bBoy = 0;
        iAreaID = 0;
        iWBFlag = 0;
    }
};
