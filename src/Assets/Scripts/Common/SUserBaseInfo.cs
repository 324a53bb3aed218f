/// <summary>
/// 玩家信息：CommonBase._MyUserInfo(自己)、游戏中的 UserInfos、桌子上的 DeskInfo.DeskUsers(null 为空位)
/// </summary>
public class SUserBaseInfo : SUserDetailInfo
{
    public int uiUserID;                // 用户 ID
    public string szLoginID;            // 登录名
    public string TML_SN;               // 数字签名(机器码)
    public string szTitle;              // 称号
    public byte[] szMD5PassWord;        // MD5 密码
    public int iImageNO;                // 头像
    public int iUnlockGiveMoney;        // 已解锁的赠币
    public int iExchangeBill;           // 话费(奖券)
    public int iFascination;            // 魅力
    public int iMasterPower;            // 管理权限
    public int iExperience;             // 经验值
    public int iGameLevel;              // 等级
    public int iMaxExpVal;              // 本级最大经验值
    public int iVipLevel;               // VIP 等级
    public int iVipFace;
    public int iVipAnimation;
    public int iDeskNO = 255;           // 桌子号 255 未坐下
    public int iDeskStation = 255;      // 座位号 255 未坐下
    public int iCutRoomID;              // 断线所在房间
    public byte byNeedCertifyCellPhone; // 是否需要验证手机
    public byte byCeritfiyFlag;         // 验证标志
    public int iUserCertifyMoney;
    public int iSignupMatchID;          // 报名的比赛
    public int iSignupRoomID;           // 报名的比赛房间
    public int iCurMatchID;             // 当前比赛
    public int uAreaID;                 // 区域ID   0 普通  1 试玩 2 清场 3 优惠场
    public int uAgencyID;               // 代理号
    public int uRemain;                 // 余额
}
