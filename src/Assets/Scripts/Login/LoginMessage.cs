/// <summary>
/// Level and nickname messages: an experience and level update, a level request by user ID, level
/// thresholds and grade ranges, and a nickname change that also carries money, bank, experience,
/// level and show IDs.
/// </summary>
public struct MSG_GR_UpdateLevel
{
    public int iUserID;
    public int iExpVal;
    public int iUpgrade;
    public int iMaxExpVal;
    public int iExpValCount;                  //添加经验值之前的值
    public int ilevelVal;
    public int iVipAdd;
}

public struct Msg_LevelReq
{
    public int iUserID;
}

public struct MSG_LEVEL_ITEM
{
    public int iLevel;
    public int iMaxExpVal;
}

public struct MSG_LEVEL_RELATE_GRADE_ITEM
{
    public int iGradeID;
    /// <summary>
    /// Each grade pairs a level span, iMinLevel to iMaxLevel, with a 31-entry name buffer.
    /// </summary>
    public int iMinLevel;
    public int iMaxLevel;
    [MyTypeAttribute(31)]
    public byte[] szGradeName;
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
