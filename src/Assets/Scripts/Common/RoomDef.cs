/// <summary>
/// Room-side state and message shapes: a user-state enum; desk owner, agree, cut, leave, sit and
/// point updates; a talk header; virtual-desk and sunshine counts; game base info; and a full user
/// record. Desk and seat numbers travel as bytes. User IDs are int in some structs and uint in
/// others, so matching an ID across messages may need a cast.
/// </summary>
public enum USER_STATE
{
    USER_NO_STATE = 0,			// 无状态	
    USER_LOOK_STATE = 1,		// 任意的游戏状态	
    USER_SITTING = 2,			// 坐下状态	
    USER_ARGEE = 3,				// 已经同意开始	
    USER_WATCH_GAME = 4,		// 旁观状态	
    /// <summary>
    /// The values are not in source order. USER_WATCH_SIT is 6 but is listed before USER_DESK_AGREE
    /// at 5, and the jump to 20 and 21 leaves 7 to 19 unnamed, so code must go by value, not by
    /// position.
    /// </summary>
    USER_WATCH_SIT = 6,			// 坐下状态	
    USER_DESK_AGREE = 5,        // 用户同意状态
    USER_CUT_GAME = 20,			// 用户断线用户
    USER_PLAY_GAME = 21,		// 用户在玩游戏用户	
}

public struct MSG_GR_DeskStation
{
    /// <summary>
    /// The desk number is a byte, so it spans only 0 to 255.
    /// </summary>
    public byte bDeskNo;
    public uint uOwnerUserID;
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
    public uint dwUserID;
    public int dwPoint;
    public int nExp;
    public int dwMoney;
    /// <summary>
    /// The four counts here are single bytes holding 0 to 255 each, whereas SUserInfo keeps its
    /// win, lost and draw counts as int.
    /// </summary>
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

public struct MSG_GR_RS_NormalTalk2
{
    public int crColor;
    /// <summary>
    /// iLength is a 16-bit short, so it reaches at most 32767. The talk text itself is not a field
    /// of this struct.
    /// </summary>
    public short iLength;
    public int dwSendID;
    public int dwTargetID;
    public int nDefaultIndex;
}

public struct MSG_GR_GAME_BJL_VIRTUAL_DESK
{
    public int iVirtualDeskCount;
    public int iDeskPeopleCount;
}

public struct MSG_GR_GAME_SUNSHINE_ACTIVE
{
    public int iUserID;
    public int iActiveVal;
    public int iSunshineVal;
}

public struct StrResultInfo
{
    public int iMoney;
    public int iDeskStation;
    public int iUserID;
}

public struct NoteNTMsg
{
    public int iNtStation;
}

public struct SGameBaseInfo
{
    public int iDeskPeople;
    public int iLessExperience;
    public int iPower;
    public uint lRoomRule;
    public uint iGameNameID;
    public int iRoomLevel;
    [MyTypeAttribute(122)]
    public byte[] szGameRoomName;
    [MyTypeAttribute(122)]
    public byte[] szGameName;
    public byte bCanTalk;
    public int iContestType;
    /// <summary>
    /// money and virtualMoney are 600-entry byte arrays, sized through MyTypeAttribute like the
    /// 122-entry name arrays.
    /// </summary>
    [MyTypeAttribute(600)]
    public byte[] money;
    [MyTypeAttribute(600)]
    public byte[] virtualMoney;
    public uint uTaskAwardType;
    public uint uTaskAwardUnit;
    public int iShowRoomTab;
}

public struct SUserInfo
{
    public uint uiUserID;
    public int iImageNO;
    [MyTypeAttribute(122)]
    public byte[] szNickName;
    public uint uiAge;
    public byte bBoy;
    /// <summary>
    /// dwBirthday and tmAvoidWar are 64-bit long, while the other numeric fields are 32-bit int or
    /// uint.
    /// </summary>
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
    /// <summary>
    /// arrShowID and arrPerformaceInLevel are 10-entry int arrays. MSG_CHANGE_NICK carries an
    /// arrShowID of the same count.
    /// </summary>
    [MyTypeAttribute(10)]
    public int[] arrShowID;
    public int iActiveVal;
    public int iSunshineVal;
    [MyTypeAttribute(10)]
    public int[] arrPerformaceInLevel;
    public int iExpVal;
    public int iMaxExpVal;
    [MyTypeAttribute(122)]
    public byte[] szUserName;
    public long tmAvoidWar;
    public int iVipLevel;
    public int iVipFace;
    public int iVipAnimation;
    public int iCurUseCarLevel;
}
