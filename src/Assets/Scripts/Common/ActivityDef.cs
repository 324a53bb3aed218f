/// <summary>
/// Plain data shapes for activity messages: a roulette info request and reply, the reward from
/// opening the roulette, a per-reward entry, a PaoDian config and per-user tally, a marquee message
/// and an unread-mail notice. TagDWRouletteInfo repeats the last three fields of
/// MSG_S_DW_ROULETTE_OPEN_REWARD but has no user ID.
/// </summary>
public struct MSG_C_DW_ROULETTE_GETINFO
{
    public int iUsreID;
};

public struct MSG_S_DW_ROULETTE_INFO
{
    public int iShowRoulette;
    public int iRewardConfigCnt;
};

public struct MSG_S_DW_ROULETTE_OPEN_REWARD
{
    public int iUserID;
    public int iRewardIndex;
    public int iGameMoeny;
    public int iUIIndex;
};

public struct TagDWRouletteInfo
{
    public int iRewardIndex;
    public int iGameMoeny;
    public int iUIIndex;
};

public struct MSG_PaoDian_Config
{
    public int iEverySendTimes;
    public int iEverySendMoney;
    public int iTotalSendCount;
    public int iMoneyCondation;
    public int iLevelCondation;
};

public struct MSG_PaoDian_UserData
{
    public int iCurAwardMoney;
    public int iTotalAwardMoney;
    public int iCurCount;
    public int iCurLeftTimes;
};

//跑马灯
public struct MSG_MAQ_MSG
{
    public int iSortID;
    public int iShowType;
    public int iMaqShowRange;
    public int iGameID;
    public int iRoomID;
    /// <summary>
    /// szMsgContent and szUserName are byte arrays with sizes of 200 and 20 given only through
    /// MyTypeAttribute. Each field itself holds whatever array is assigned to it.
    /// </summary>
    [MyTypeAttribute(200)]
    public byte[] szMsgContent;
    public int iMaqType;
    [MyTypeAttribute(20)]
    public byte[] szUserName;
    public int iTalkShowStopTimes;
    public int iAreaID;
};

public struct UnReadEmailNotify
{
    public int iUnReadCount;
    public int iFlag;
};
