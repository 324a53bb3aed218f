/*
 * Declares plain value-type records with no methods, each a fixed run of integer, byte and array
 * fields whose order and width make up the record. A few structs request sequential one-byte
 * packing for interop marshalling, and the rest use the default layout and alignment. Most array
 * fields carry the MyType attribute from Assets.Script.Common with a number, and one uses
 * MarshalAs with SizeConst instead. Nothing in these types reads or writes bytes; they only hold
 * values for the code that fills and consumes them.
 */
using System.Runtime.InteropServices;
using Assets.Script.Common;

namespace Game_12101100
{
    public struct ASS_WEB_RECHARGE
    {
        public int iUserID;
        public int iTreasureChange;
    }

    public struct CMD_C_HitFish
    {
        /// <summary>
        /// A ushort, so bullet IDs run from 0 to 65535; CMD_S_HitFish and both shoot records use
        /// the same width, so a bullet ID passes between them without a cast.
        /// </summary>
        public ushort dwBulletID;
        public uint dwFishID;
        /// <summary>
        /// Capture coordinates are signed 16-bit values, limited to -32768 through 32767.
        /// </summary>
        public short nCaptureNetX;
        public short nCaptureNetY;
    }

    public struct CMD_C_LockFish
    {
        public uint dwFishID;
        public byte btLock;
    }

    /// <summary>
    /// Field order differs from CMD_S_UserShoot, where dwBulletID comes last after wChairID. Under
    /// sequential layout, reordering either struct moves every later offset, so each must keep its
    /// own order.
    /// </summary>
    public struct CMD_C_UserShoot
    {
        public ushort dwBulletID;
        /// <summary>
        /// fAngle is a 16-bit integer, not a floating-point value, so a fractional angle must be
        /// scaled or rounded before it is stored here.
        /// </summary>
        public short fAngle;
        public byte byCannonLevelIndex;
    }

    public struct CMD_S_CONFIG_INFO
    {
        public short nCannonLevelValSize;
        /// <summary>
        /// Both lists are tagged with 10, but in default(CMD_S_CONFIG_INFO) the array fields are
        /// null, so they must be allocated before any element is written.
        /// </summary>
        [MyType(10)]
        public int[] nCannonLevelValList;
        [MyType(10)]
        public short[] nCannonShowNumList;
        public int nBulletCountInSereen;
        public byte btFixTimes;
        public short iClientNotOperateTipTimes;
        public short iClientExitTimes;
        public int iClientLessMoneyTip;
    }

    public struct CMD_S_CannonEnergyAndZhongli
    {
        /// <summary>
        /// Chair indexes are single bytes here and in the other server records, giving a range of 0
        /// to 255.
        /// </summary>
        public byte wChairID;
        public byte btFlag;
    }

    public struct CMD_S_CptrFishInfo
    {
        public int iWinMoney;
        public int iListCount;
    }

    public struct CMD_S_CptrFishItem
    {
        public byte btFishKind;
        public uint wFishCount;
    }

    public struct CMD_S_HitFish
    {
        public byte wChairID;
        public ushort dwBulletID;
        public uint dwFishID;
        public byte btFishKind;
        public byte FishKindGroup1;
        public byte FishKindGroup2;
        public int iFishScore;
        public short nCaptureNetX;
        public short nCaptureNetY;
        public byte byCannonLevelIndex;
        public short nFloatFishCount;
    }

    public struct CMD_S_LockFish
    {
        public byte wChairID;
        public uint dwFishID;
        public byte btLock;
    }

    /// <summary>
    /// Pack = 1 removes alignment padding: the byte and int marshal to 5 bytes, whereas default
    /// alignment would place iMoney at offset 4 and give 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_MONEY_NOTIFY
    {
        public byte wChairID;
        public int iMoney;
    }

    public struct CMD_S_UserShoot
    {
        public byte wChairID;
        public short fAngle;
        public byte byCannonLevelIndex;
        public ushort dwBulletID;
    }

    public struct FlashUserInfo
    {
        public int dwUserID;
    }

    public struct GameInfo
    {
        public int mLineCount;
        public int mBaseChouma;
        public int mNotePoint;
        public int mMoney;
        public int mRollWinMoneyTime;
        public int mRollMoneyTime;
        public int mRoomLessMoney;
        /// <summary>
        /// GameInfo holds four arrays tagged 3, 48, 15 and 5, and all four are null in a default
        /// instance.
        /// </summary>
        [MyType(3)]
        public int[] mPoolMoney;
        [MyType(48)]
        public int[] mPoint;
        [MyType(15)]
        public byte[] mInitPrize;
        [MyType(5)]
        public int[] NoteMoney;
    }

    public struct GuessColorCard
    {
        public byte mSelectColor;
        public byte mCard;
        public byte mState;
        public int mWinMoney;
        public int mMoney;
    }

    /// <summary>
    /// With a single int there is no padding to remove, so the marshalled size is 4 bytes with or
    /// without Pack = 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GuessColorError
    {
        public int mState;
    }

    public struct GwAddrInfo
    {
        /// <summary>
        /// Address text is kept as a byte array tagged 50 rather than a string, so converting it
        /// needs an explicit text encoding.
        /// </summary>
        [MyType(50)]
        public byte[] szGwIP;
        public int iPort;
    }

    /// <summary>
    /// Without a Pack setting, uint, byte and int marshal to 12 bytes with three padding bytes
    /// after btFishKind; packing them tightly would give 9.
    /// </summary>
    public struct HitSubFishItem
    {
        public uint dwFishID;
        public byte btFishKind;
        public int iFishScore;
    }

    public struct MSG_CHANGE_NICK
    {
        /// <summary>
        /// The user ID is a uint here, while several other records use int for the same kind of ID,
        /// so copying between them needs a cast.
        /// </summary>
        public uint uUserID;
        [MyType(20)]
        public byte[] szNick;
        public int uMoney;
        public int uBank;
        public int dwExperience;
        public int uLevel;
        public byte byBoy;
        public byte bChangeShow;
        /// <summary>
        /// arrShowID is an int array tagged 10 that sits between byte and uint fields.
        /// </summary>
        [MyType(10)]
        public int[] arrShowID;
        public uint uChangeStyle;
        public int iVipLevel;
    }

    public struct MSG_C_OPEN_VIP_DIAMONDSPREE_REQ
    {
        public int iUserID;
    }

    public struct MSG_C_OPEN_VIP_GOLDSPREE_REQ
    {
        public int iUserID;
    }

    public struct MSG_C_OPEN_VIP_RECIVESPREE_REQ
    {
        public int iUserID;
        public int iVipLevel;
    }

    public struct MSG_C_REFRASH_VIP_INFO_REQ
    {
        public int iUserID;
    }

    public struct MSG_GP_R_Logon_Failed
    {
        public int iPwdErrChance;
        /// <summary>
        /// The failure reason is a byte array tagged 100, paired with a signed count in
        /// iPwdErrChance.
        /// </summary>
        [MyType(100)]
        public byte[] szErrReason;
    }

    public struct MSG_GP_SR_GetRoomStruct
    {
        public uint uKindID;
        public uint uNameID;
        public uint uSortID;
    }

    /// <summary>
    /// Its twelve int fields, 48 bytes in all, match MSG_GR_S_PHONE_REFLASH_USER_INFO name for name
    /// and in order, so the two records can be copied field by field.
    /// </summary>
    public struct MSG_GP_USER_REFLASH
    {
        public int dwUserID;
        public int dwMoney;
        public int dwBank;
        public int dwTreasure;
        public int iExperience;
        public int iExchangeBill;
        public int iLevel;
        public int iMaxExpVal;
        public int iVipLevel;
        public int iVipFace;
        public int iVipAnimation;
        public int iCurUseCarLevel;
    }

    public struct MSG_GR_CheckMoney
    {
        public int dwUserID;
        public int dwCheckOut;
        public int dwMoneyInBank;
        public int dwMoneyInRoom;
    }

    public struct MSG_GR_DeskStation
    {
        public byte bDeskNo;
        public uint uOwnerUserID;
    }

    public struct MSG_GR_GAME_BJL_VIRTUAL_DESK
    {
        public int iVirtualDeskCount;
        public int iDeskPeopleCount;
    }

    public struct MSG_GR_RC_RANKING_REQ
    {
        public int iAreaID;
    }

    /// <summary>
    /// Packed, the fields sit at offsets 0, 4, 6, 10 and 14 for 18 bytes; default alignment would
    /// pad two bytes after iLength and give 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GR_RS_NormalTalk2
    {
        public int crColor;
        /// <summary>
        /// iLength is a short, so it can hold at most 32767.
        /// </summary>
        public short iLength;
        public uint dwSendID;
        public uint dwTargetID;
        public int nDefaultIndex;
    }

    public struct MSG_GR_RS_RANKING
    {
        public uint uUserID;
        public int nRank;
        public int nOtherValue;
        /// <summary>
        /// nValue is a long, the only 64-bit field in these records, so storing it in an int can
        /// overflow.
        /// </summary>
        public long nValue;
        [MyType(24)]
        public byte[] szNickName;
        [MyType(128)]
        public byte[] szSignature;
        public int iSex;
        public int iLevel;
        public int iWalletMoney;
    }

    public struct MSG_GR_R_UserAgree
    {
        public byte bDeskNO;
        public byte bDeskStation;
        public byte bAgreeGame;
    }

    public struct MSG_GR_R_UserCut
    {
        public int dwUserID;
        public byte bDeskNO;
        public byte bDeskStation;
    }

    public struct MSG_GR_R_UserLeft
    {
        public int dwUserID;
    }

    public struct MSG_GR_R_UserPoint
    {
        /// <summary>
        /// dwUserID is unsigned here but signed in MSG_GR_R_UserSit and MSG_GR_R_UserCut.
        /// </summary>
        public uint dwUserID;
        public int dwPoint;
        public int nExp;
        public int dwMoney;
        public byte bWinCount;
        public byte bLostCount;
        public byte bMidCount;
        public byte bCutCount;
        public int iTaxCom;
        public int iState;
        public int iTaskIndex;
        public int iTaskAwardUnit;
        public int iPerformLevel;
        public int iPlayerPlayCnt;
    }

    public struct MSG_GR_R_UserSit
    {
        public int dwUserID;
        public byte bLock;
        public byte bDeskIndex;
        public byte bDeskStation;
        public byte bUserState;
        public byte bIsDeskOwner;
    }

    public struct MSG_GR_S_CheckMoney
    {
        public uint uCount;
        public int UserID;
    }

    public struct MSG_GR_S_PHONE_REFLASH_USER_INFO
    {
        public int dwUserID;
        public int dwMoney;
        public int dwBank;
        public int dwTreasure;
        public int iExperience;
        public int iExchangeBill;
        public int iLevel;
        public int iMaxExpVal;
        public int iVipLevel;
        public int iVipFace;
        public int iVipAnimation;
        public int iCurUseCarLevel;
    }

    /// <summary>
    /// Seven 4-byte ints need no padding, so Pack = 1 leaves the size at 28 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GR_UpdateLevel
    {
        public int iUserID;
        public int iExpVal;
        public int iUpgrade;
        public int iMaxExpVal;
        public int iExpValCount;
        public int ilevelVal;
        public int iVipAdd;
    }

    public struct MSG_GR_VipUserGameSettleCtrlWin
    {
        public int iUserID;
        public int iRoomID;
        public int iProctype;
        public int iVipChangeMoney;
    }

    public struct MSG_LEVEL_ITEM
    {
        public int iLevel;
        public int iMaxExpVal;
    }

    public struct MSG_LEVEL_RELATE_GRADE_ITEM
    {
        public int iGradeID;
        public int iMinLevel;
        public int iMaxLevel;
        [MyType(31)]
        public byte[] szGradeName;
    }

    /// <summary>
    /// Four ints take 16 bytes, and szPropName adds 16 more through MarshalAs, for 32 bytes when
    /// marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_LEVEL_REWARDITEM
    {
        public int iLevel;
        public int iRewardType;
        public int iProID;
        public int iRewardCount;
        /// <summary>
        /// SizeConst fixes the marshalled array at 16 bytes, so names longer than 16 bytes cannot
        /// be carried in this field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szPropName;
    }

    public struct MSG_MAQ_MSG
    {
        public int iSortID;
        public int iShowType;
        public int iMaqShowRange;
        public int iGameID;
        public int iRoomID;
        /// <summary>
        /// The message text is tagged 200 and the user name 20, with integer fields between and
        /// after them, so the array positions fix the offsets of everything that follows.
        /// </summary>
        [MyType(200)]
        public byte[] szMsgContent;
        public int iMaqType;
        [MyType(20)]
        public byte[] szUserName;
        public int iTalkShowStopTimes;
        public int iAreaID;
    }

    public struct MSG_MONEY_TRANS_CONFIG
    {
        public int iTransFlag;
        public int iTransMin;
        public int iTransTax;
    }

    public struct MSG_PROP_C_GETSAVED
    {
        public int dwUserID;
    }

    public struct MSG_PROP_SELL_PRO_REQ
    {
        public int iUserID;
        public int iProID;
    }

    public struct MSG_PROP_SELL_PRO_RSP
    {
        public int iUserID;
        public int iProID;
        public int iTotalSellMoney;
        public int iSellCount;
    }

    /// <summary>
    /// All five fields are ints, so Pack = 1 changes nothing and the size stays 20 bytes; the same
    /// holds for the four ints of MSG_PaoDian_UserData, which take 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_PaoDian_Config
    {
        public int iEverySendTimes;
        public int iEverySendMoney;
        public int iTotalSendCount;
        public int iMoneyCondation;
        public int iLevelCondation;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_PaoDian_UserData
    {
        public int iCurAwardMoney;
        public int iTotalAwardMoney;
        public int iCurCount;
        public int iCurLeftTimes;
    }

    public struct MSG_S_OPEN_VIP_DIAMONDSPREE_RSP
    {
        public int iResult;
        public int iRewardMoney;
        public int iDeductionTrearsure;
    }

    public struct MSG_S_OPEN_VIP_GOLDSPREE_RSP
    {
        public int iResult;
        public int iVipLevel;
        public int iAmount;
    }

    public struct MSG_S_OPEN_VIP_RECIVESPREET_RSP
    {
        public int iResult;
        public int iVipLevel;
        public int iWeaponPropID;
        public int iWeaponPropNum;
        public int iShowPropID;
        public int iShowPropNum;
    }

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
        /// In field order the eight ints end at offset 32, and these four bytes fill exactly one
        /// 4-byte slot, so iCurUseCarLevel lands 4-aligned at offset 36 with no padding.
        /// </summary>
        public byte ucGoldSpreeStatus;
        public byte ucDiamonSpreeStatus;
        public byte ucVipFace;
        public byte ucVipAnimation;
        public int iCurUseCarLevel;
        /// <summary>
        /// A nested array of MSG_VIP_INFO_DATA_ITEM records tagged 15. It is null by default and
        /// must be allocated before its elements are set.
        /// </summary>
        [MyType(15)]
        public MSG_VIP_INFO_DATA_ITEM[] vipListData;
    }

    public struct MSG_S_VIP_VIRTUAL_LIST_RSP
    {
        public int iAmount;
    }

    /// <summary>
    /// Three byte arrays tagged 61, 50 and 50 surround an unsigned uMoney, so negative amounts
    /// cannot be represented in this record.
    /// </summary>
    public struct MSG_TRANS_MONEY
    {
        [MyType(61)]
        public byte[] szDestName;
        public uint uMoney;
        [MyType(50)]
        public byte[] szMD5Pass;
        [MyType(50)]
        public byte[] szCertifyCode;
    }
}
