/// <summary>
/// VIP request and reply shapes: privilege lookup, opening the diamond, gold and receive sprees,
/// refreshing VIP info, a virtual-people count and per-level privilege and reward entries. Each
/// client request carries the user ID, and the receive-spree request also names a VIP level. The
/// three spree replies lead with iResult, followed by the amounts or items granted or deducted.
/// </summary>
public struct MSG_C_GET_VIP_PRIVILEGE_REQ
{
    public int iUserID;
};

public struct MSG_S_GET_VIP_PRIVILEGE_REQ
{
    /// <summary>
    /// Only a count travels in this reply.
    /// </summary>
    public int iAmount;
};

public struct MSG_C_OPEN_VIP_DIAMONDSPREE_REQ
{
    public int iUserID;
};

public struct MSG_S_OPEN_VIP_DIAMONDSPREE_RSP
{
    public int iResult;
    public int iRewardMoney;
    public int iDeductionTrearsure;
};

public struct MSG_C_OPEN_VIP_GOLDSPREE_REQ
{
    public int iUserID;
};

public struct MSG_S_OPEN_VIP_GOLDSPREE_RSP
{
    public int iResult;
    public int iVipLevel;
    public int iAmount;
};

public struct MSG_C_OPEN_VIP_RECIVESPREE_REQ
{
    public int iUserID;
    public int iVipLevel;
};

public struct MSG_S_OPEN_VIP_RECIVESPREET_RSP
{
    public int iResult;
    public int iVipLevel;
    public int iWeaponPropID;
    public int iWeaponPropNum;
    public int iShowPropID;
    public int iShowPropNum;
};

public struct MSG_C_REFRASH_VIP_INFO_REQ
{
    public int iUserID;
};

public struct MSG_VIP_INFO_DATA_ITEM
{
    /// <summary>
    /// Each entry pairs a one-byte experience-add status with the number of car days left.
    /// </summary>
    public byte ucExpAddStatus;
    public int iCarUseLeftDays;
};

public struct MSG_S_REFRASH_VIP_INFO_RSP
{
    public int iUserID;
    public int iVipLevel;
    public int iLevelTreasure;
    public int iNexVipLevel;
    public int iNextLevelTreasure;
    public int iRechangeNum;
    public int iDiamondRewardMomey;
    public int iDiamondTrearsure;
    /// <summary>
    /// The spree statuses, face and animation are single bytes here (0 to 255), while SUserInfo and
    /// MSG_GP_USER_REFLASH keep iVipFace and iVipAnimation as int.
    /// </summary>
    public byte ucGoldSpreeStatus;
    public byte ucDiamonSpreeStatus;
    public byte ucVipFace;
    public byte ucVipAnimation;
    public int iCurUseCarLevel;
    /// <summary>
    /// vipListData is an array of 15 MSG_VIP_INFO_DATA_ITEM structs, sized through MyTypeAttribute
    /// in the same way as the byte buffers.
    /// </summary>
    [MyTypeAttribute(15)]
    public MSG_VIP_INFO_DATA_ITEM[] vipListData;
};

public struct MSG_S_VIP_VIRTUAL_LIST_RSP
{
    /// <summary>
    /// Like MSG_S_GET_VIP_PRIVILEGE_REQ, this reply carries only a count. VIPVirtualPeople pairs a
    /// VIP level with a head count.
    /// </summary>
    public int iAmount;
};

public struct VIPVirtualPeople
{
    public int iVipLevel;
    public int iPepoleNum;
};

public struct PRIVILEGE_ITERM
{
    public int iVipLevel;
    public int iVipSpreed;
    public int iWeaponPropID;
    public int iShowPropID;
    public int iTreasure;
    public int iDiamondRewardMomey;
    public int iDiamondTrearsure;
    public int iAddExpVal;
    [MyTypeAttribute(120)]
    public byte[] szCarFunDesc;
};

public struct REWARD_GOLD_SPRESS_ITERM
{
    public int iRewardType;
    public int iRewardAmount;
    public int iPropID;
    [MyTypeAttribute(16)]
    public byte[] szRewardDesc;
};

public struct MSG_GR_VipUserGameSettleCtrlWin
{
    public int iUserID;
    public int iRoomID;
    public int iProctype;
    public int iVipChangeMoney;
};
