/*
 * Declares the payload structs of game 12201100: per-phase state pushes and full state snapshots,
 * bets and prize results, and lobby, bank, VIP, level and ranking messages. Structs marked
 * StructLayout Sequential with Pack = 1 keep their fields in declaration order with no padding, so
 * each offset is the sum of the sizes before it. The unmarked structs get C#'s default sequential
 * layout, in which Marshal aligns each field to its own size. Most array fields carry a
 * MyTypeAttribute count, and two structs also give a MarshalAs ByValArray size.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Game_12201100
{
    /// <summary>
    /// With Pack = 1, iState is at offset 0 and Tick at offset 1, so the struct is 5 bytes rather
    /// than the 8 that natural alignment would give.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateUpdate
    {
        public byte iState;
        public Int32 Tick;
    }

    /// <summary>
    /// Has the same 5-byte start as GameStateUpdate, followed by the 15-entry Base array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateUpdate_Note
    {
        public byte iState;
        public Int32 Tick;
        [MyTypeAttribute(15)]
        public byte[] Base;
    }

    /// <summary>
    /// Offsets under Pack = 1 are iState 0, Tick 1, PrizeIndex 5, PrizeSpecial 6, PrizeZXH 7,
    /// PrizePoint 8 and WinLoseMoney 12, for 16 bytes in all. PrizeSpecial comes before PrizeZXH
    /// here, the reverse of the snapshot structs below, so each struct's fields must be read in its
    /// own order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateUpdate_OpenPrize
    {
        public byte iState;
        public Int32 Tick;
        public byte PrizeIndex;
        public byte PrizeSpecial;
        public byte PrizeZXH;
        public Int32 PrizePoint;
        public int WinLoseMoney;
    }

    /// <summary>
    /// Four bytes and then two Int32 fields put iLeftTick at offset 4 and iTick at 8, for 12 bytes.
    /// Every GameStateData_ struct begins with these same six fields, so the first 12 bytes of any
    /// snapshot can be read as this head, which gives bStation before the rest is parsed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStation_Head
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateData_Note
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;

        /// <summary>
        /// SelfAreaNotes (15 Int32) and Base (15 bytes) have the same length, so one index
        /// addresses both; Chip has 5 entries and ResultList 20.
        /// </summary>
        [MyTypeAttribute(15)]
        public Int32[] SelfAreaNotes;
        public Int32 SelfTotalNotes;

        [MyTypeAttribute(5)]
        public Int32[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public Int32 ResultCount;
    }

    /// <summary>
    /// Copies the note snapshot field for field and then appends PrizeIndex, PrizeZXH,
    /// PrizeSpecial, PrizeRoadIndex and WinMoney.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateData_OpenPrize
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;

        [MyTypeAttribute(15)]
        public Int32[] SelfAreaNotes;
        public Int32 SelfTotalNotes;

        [MyTypeAttribute(5)]
        public Int32[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public Int32 ResultCount;

        public byte PrizeIndex;
        public byte PrizeZXH;
        public byte PrizeSpecial;
        public byte PrizeRoadIndex;
        public int WinMoney;
    }

    /// <summary>
    /// Same as GameStateData_OpenPrize, with one more byte, PrizeSelect, at the end.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateData_Account
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;

        [MyTypeAttribute(15)]
        public Int32[] SelfAreaNotes;
        public Int32 SelfTotalNotes;

        [MyTypeAttribute(5)]
        public Int32[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public Int32 ResultCount;

        public byte PrizeIndex;
        public byte PrizeZXH;
        public byte PrizeSpecial;
        public byte PrizeRoadIndex;
        public int WinMoney;
        public byte PrizeSelect;
    }

    /// <summary>
    /// Unlike the other snapshots, this one has no SelfAreaNotes or SelfTotalNotes, so Chip follows
    /// the 12-byte head directly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GameStateData_Wait
    {
        public byte bStation;
        public byte iVersion;
        public byte iVersion2;
        public byte bDeskStation;
        public Int32 iLeftTick;
        public Int32 iTick;

        [MyTypeAttribute(5)]
        public Int32[] Chip;
        [MyTypeAttribute(15)]
        public byte[] Base;
        [MyTypeAttribute(20)]
        public byte[] ResultList;
        public Int32 ResultCount;
    }

    public struct FlashUserInfo
    {
        public int dwUserID;
    }

    /// <summary>
    /// Five Int32 fields with no padding make a 20-byte header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IPC_Head_t
    {
        public int wDataSize;
        public int wMainCmdID;
        public int wSubCmdID;
        public int wHandleCode;
        public int wVersion;
    }

    public struct MSG_CHANGE_NICK
    {
        public uint uUserID;
        [MyTypeAttribute(20)]
        public byte[] szNick;
        public int uMoney;
        public int uBank;
        public int dwExperience;
        public int uLevel;
        public byte byBoy;
        public byte bChangeShow;
        [MyTypeAttribute(10)]
        public int[] arrShowID;
        public uint uChangeStyle;
        public int iVipLevel;
    }

    public struct MSG_C_GET_VIP_PRIVILEGE_REQ
    {
        public int iUserID;
    }

    public struct MSG_C_REFRASH_VIP_INFO_REQ
    {
        public int iUserID;
    }

    public struct MSG_GP_GETROOMList
    {
        public int iCount;
        public MSG_GP_SR_GetRoomStruct[] sItem;
    }

    public struct MSG_GP_R_Logon_Failed
    {
        public int iPwdErrChance;
        [MyTypeAttribute(100)]
        public byte[] szErrReason;
    }

    public struct MSG_GP_SR_GetRoomStruct
    {
        public uint uKindID;
        public uint uNameID;
        public uint uSortID;
    }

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

    /// <summary>
    /// Without Pack = 1, Marshal aligns uOwnerUserID to offset 4, which leaves three padding bytes
    /// after bDeskNo and makes the struct 8 bytes, not 5.
    /// </summary>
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
    /// In the default layout the three ints take offsets 0, 4 and 8, and the 8-byte long nValue
    /// aligns to offset 16, which leaves padding at 12-15.
    /// </summary>
    public struct MSG_GR_RS_RANKING
    {
        public uint uUserID;
        public int nRank;
        public int nOtherValue;
        public long nValue;
        [MyTypeAttribute(24)]
        public byte[] szNickName;
        [MyTypeAttribute(128)]
        public byte[] szSignature;
        public int iSex;
        public int iLevel;
        public int iWalletMoney;
    }

    public struct MSG_GR_R_LogonResult
    {
        public int dwGamePower;
        public int dwMasterPower;
        public int dwRoomRule;
        public int uLessPoint;
        public UserInfoStruct pUserInfoStruct;
        public int nVirtualUser;
        public int nPresentCoinNum;
        public uint uTaskAwardType;
        public uint uTaskAwardUnit;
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
        public int dwUserID;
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

    /// <summary>
    /// In the default layout, dwUserID plus five bytes comes to 9 bytes, and Marshal rounds this up
    /// to 12, a multiple of the int's 4-byte alignment.
    /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_LEVEL_ITEM
    {
        public int iLevel;
        public int iMaxExpVal;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_LEVEL_RELATE_GRADE_ITEM
    {
        public int iGradeID;
        public int iMinLevel;
        public int iMaxLevel;
        /// <summary>
        /// MarshalAs fixes szGradeName at 31 inline bytes, and MyTypeAttribute repeats the 31. With
        /// three ints before it and Pack = 1, the struct is 12 + 31 = 43 bytes. The two counts
        /// disagree if only one of them is changed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        [MyTypeAttribute(31)]
        public byte[] szGradeName;
    }

    public struct MSG_MAQ_MSG
    {
        public int iSortID;
        public int iShowType;
        public int iMaqShowRange;
        public int iGameID;
        public int iRoomID;
        [MyTypeAttribute(200)]
        public byte[] szMsgContent;
        public int iMaqType;
        [MyTypeAttribute(20)]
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

    public struct MSG_S_GET_VIP_PRIVILEGE_REQ
    {
        public int iAmount;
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
        public byte ucGoldSpreeStatus;
        public byte ucDiamonSpreeStatus;
        public byte ucVipFace;
        public byte ucVipAnimation;
        public int iCurUseCarLevel;
        [MyTypeAttribute(15)]
        public MSG_VIP_INFO_DATA_ITEM[] vipListData;
    }

    public struct MSG_S_VIP_VIRTUAL_LIST_RSP
    {
        public int iAmount;
    }

    public struct MSG_TRANS_MONEY
    {
        [MyTypeAttribute(61)]
        public byte[] szDestName;
        public uint uMoney;
        [MyTypeAttribute(50)]
        public byte[] szMD5Pass;
        [MyTypeAttribute(50)]
        public byte[] szCertifyCode;
    }

    public struct MSG_TRANS_MONEY_RES
    {
        public int iUserID;
        public int iDestUserID;
        [MyTypeAttribute(61)]
        public byte[] szSrcName;
        [MyTypeAttribute(61)]
        public byte[] szDestName;
        public uint uMoney;
        public int iTranTax;
    }

    /// <summary>
    /// A byte followed by an int, without Pack = 1, puts the int at offset 4 under Marshal, so each
    /// item is 8 bytes.
    /// </summary>
    public struct MSG_VIP_INFO_DATA_ITEM
    {
        public byte ucExpAddStatus;
        public int iCarUseLeftDays;
    }

    public struct MSG_WEB_EXCHANGE
    {
        public int iUserID;
        public int iCostExchangBill;
        public int iAddGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Msg_LevelReq
    {
        public int iUserID;
    }

    /// <summary>
    /// All six fields are 4-byte uints, so the layout is 24 bytes with or without Pack = 1.
    /// </summary>
    public struct NetMessageHead
    {
        public uint dwMessageSize;
        public uint dwMainID;
        public uint dwAssistantID;
        public uint dwHandleCode;
        public uint dwClientIP;
        public uint dwCheck;
    }

    /// <summary>
    /// NoteMoneyData and NoteMoneyDataTag have the same five Int32 fields in the same order, 20
    /// bytes each, so their bytes are interchangeable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoteMoneyData
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
        public int State;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NoteMoneyDataTag
    {
        public int nDeskStation;
        public int AreaIndex;
        public int NoteKind;
        public int NoteMoney;
        public int State;
    }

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
    }

    public struct PlayerMoneytag
    {
        public int nDeskStation;
        public int mUserId;
        public int mMoney;
    }

    public struct REWARD_GOLD_SPRESS_ITERM
    {
        public int iRewardType;
        public int iRewardAmount;
        public int iPropID;
        [MyTypeAttribute(16)]
        public byte[] szRewardDesc;
    }

    /// <summary>
    /// Pack = 1 lets dwBirthday, an 8-byte long, follow the one-byte bBoy with no padding. Every
    /// later field, tmAvoidWar included, sits where the previous one ends, so these offsets would
    /// move under natural alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SUserInfo
    {
        public uint uiUserID;
        public int iImageNO;
        [MyTypeAttribute(122)]
        public byte[] szNickName;
        public uint uiAge;
        public byte bBoy;
        public long dwBirthday;
        public int StarTag;
        public int BornTag;
        public int BloodTag;
        [MyTypeAttribute(64)]
        public byte[] szCountry;
        [MyTypeAttribute(122)]
        public byte[] szProvince;
        [MyTypeAttribute(122)]
        public byte[] szCity;
        [MyTypeAttribute(122)]
        public byte[] szGameSign;
        public int iLevel;
        public int iDeskNO;
        public int iDeskStation;
        public int iRoomID;
        public int iUserState;
        public int iMoney;
        public int iBank;
        public int iTreasure;
        public int iExchangeBill;
        public int iFlag;
        public int iWinCount;
        public int iLostCount;
        public int iDrawCount;
        public int iPoint;
        public int nMedalID;
        [MyTypeAttribute(10)]
        public int[] arrShowID;
        public int iActiveVal;
        public int iSunshineVal;
        [MyTypeAttribute(20)]
        public int[] arrPerformaceInLevel;
        public int iExpVal;
        public int iMaxExpVal;
        [MyTypeAttribute(122)]
        public byte[] szUserName;
        public long tmAvoidWar;
        public int iVipLevel;
        public int iVipFace;
        public int iVipAnimation;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResult
    {
        public byte nDeskStation;
        public byte mIndex;
    }

    /// <summary>
    /// With Pack = 1, winLoseMoney starts at offset 1, straight after the byte nDeskStation, and
    /// nBase follows with 12 Int32 entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelectPrizeResultTag
    {
        public byte nDeskStation;
        public int winLoseMoney;
        [MyTypeAttribute(12)]
        public int[] nBase;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SelfNoteDatatag
    {
        /// <summary>
        /// The 15 Int32 notes are inline, taking 60 bytes, and SelfTotalNotes follows at offset 60,
        /// so Marshal.SizeOf gives 64. The same two fields appear in the snapshot structs after
        /// their 12-byte head.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public int[] SelfAreaNotes;
        public int SelfTotalNotes;
    }

    /// <summary>
    /// Control is a ControlInfo placed first, so the offsets of mDeskStation and mRet depend on
    /// that type's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SupperTag
    {
        public ControlInfo Control;
        public int mDeskStation;
        public int mRet;
    }

    public struct VIPVirtualPeople
    {
        public int iVipLevel;
        public int iPepoleNum;
    }

}
