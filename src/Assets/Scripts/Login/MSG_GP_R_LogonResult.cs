//登录成功，Z 服务器 100/5
public struct MSG_GP_R_LogonResult
{
    public int dwUserID;                        // 用户 ID
    [MyTypeAttribute(61)]
    public byte[] szName;                       // 登录名
    [MyTypeAttribute(61)]
    public byte[] nickName;                     // 昵称
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;                    // 密码 MD5
    [MyTypeAttribute(128)]
    public byte[] TML_SN;                       // 数字签名
    [MyTypeAttribute(61)]
    public byte[] cTitle;                       // 称号
    public byte bBoy;                           // 性别 1 男
    public int bLogoID;                         // 头像
    public int dwMasterPower;                   // 管理权限
    public int dwMoney;                         // 身上的游戏币
    public int dwBank;                          // 银行的游戏币
    public int dwTreasure;                      // 元宝
    public int dwFascination;                   // 魅力
    public int iExchangeBill;                   // 话费
    public int iExperience;                     // 经验值
    public int iGameLevel;                      // 等级
    public int iMaxLevelExp;                    // 本级最大经验值
    public int iVipLevel;                       // VIP 等级
    public int iVipFace;
    public int iVipAnimation;
    public int iCutRoomID;                      // 断线所在房间
    public byte byNeedCertifyCellPhone;         // 是否需要验证手机
    public byte byCeritfiyFlag;                 // 验证标志
    public int iUserCertifyMoney;
    public int iSignupMatchID;                  // 报名的比赛
    public int iSignupRoomID;                   // 报名的比赛房间
    public int iCurMatchID;                     // 当前比赛
};
