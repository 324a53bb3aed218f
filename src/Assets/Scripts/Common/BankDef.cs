/// <summary>
/// Bank messages and result codes: deposits and withdrawals through SBankOperate and
/// MSG_GR_CheckMoney, transfers to a named player and their result, and transfer settings. A gift
/// balance is read as a total plus an unlocked part, and can then be unlocked. The two result enums
/// share 1 for failure and 2 for success, and after that their values differ.
/// </summary>
public enum PutOutMoneyStatusResults
{
    ASS_GR_CHECKOUT_ERROR = 1,  // 取币失败
    ASS_GR_CHECKOUT_SUCCESS = 2, // 取币成功
    /// <summary>
    /// Values skip 3 and 5 to 9. Casting any of those numbers yields an unnamed enum value, which
    /// ToString prints as the bare number.
    /// </summary>
    ASS_GR_PASSWORD_ERROR = 4,  // 密码错误
    ASS_GR_BANK_ACCOUT_LOCKED = 10,	//账户被冻结
    ASS_GR_BANK_ERR_IN_GAME = 11,	//游戏中不能存取款
    ASS_GR_BANK_NOT_MONEY = 12,		//银行钱已经空啦
}

public enum PutInMoneyStatusResults
{
    ASS_GR_CHECKIN_ERROR = 1, // 存币失败
    ASS_GR_CHECKIN_SUCCESS = 2,// 存币成功
    ASS_GR_CHECKIN_ERROR_PLAYING = 3, // 不让它操作银行
}

/// <summary>
/// 银行操作
/// </summary>
public struct SBankOperate
{
    public int nType;                       // 存取款
    public int nMoney;                      // 操作金额
    [MyTypeAttribute(32)]
    public byte[] szPass;                   // 银行密码
    /// <summary>
    /// The password length travels as its own field, apart from the 32-entry szPass buffer sized
    /// through MyTypeAttribute.
    /// </summary>
    public int nPassBit;                        // 密码长度
    public int nResMoney;                       // 银行钱
};

//银行操作返回结果
public struct MSG_GR_CheckMoney
{
    public int dwUserID;                               // 玩家 ID 标识
    public int dwCheckOut;                             // 存取款
    public int dwMoneyInBank;                          // 银行里面现有的现金
    public int dwMoneyInRoom;                          // 存取款后身上剩余金钱，为 -1 表示不执行该操作
};

public struct MSG_GR_S_CheckMoney
{
    public uint uCount;	// 数量
    public int UserID;	// ID
};

public struct MSG_TRANS_MONEY
{
    [MyTypeAttribute(61)]
    public byte[] szDestName;
    /// <summary>
    /// uMoney is unsigned, while iTranTax in the result is a signed int. A uMoney above
    /// int.MaxValue (2147483647) does not fit an int without overflow.
    /// </summary>
    public uint uMoney;
    [MyTypeAttribute(50)]
    public byte[] szMD5Pass;
    [MyTypeAttribute(50)]
    public byte[] szCertifyCode;
};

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
};

public struct MSG_MONEY_TRANS_CONFIG
{
    public int iTransFlag;
    public int iTransMin;
    public int iTransTax;
};

public struct MSG_C_GET_GIVE_MONEY_INFO
{
    public int iUserID;
};

public struct MSG_S_GET_GIVE_MOENY_INFO
{
    public int iUserID;
    /// <summary>
    /// The total and the unlocked amount are separate fields. The unlock request names a count, and
    /// the unlock reply returns both totals again along with iWalletMoney.
    /// </summary>
    public int iTotalGiveMoney;
    public int iUnLockGiveMoney;
};

public struct MSG_C_UNLOCK_GIVE_MONEY
{
    public int iUserID;
    public int iUnlockMoneyCnt;
};

public struct MSG_S_UNLOCK_GIVE_MONEY
{
    public int iUserID;
    public int iTotalGiveMoney;
    public int iUnlockGiveMoney;
    public int iWalletMoney;
};

public struct MSG_GR_SEND_MONEY_NOTFIY
{
    public int iUserID;
    public int iSendAmount;
    public int iSendTimes;
    public int iTotalTimes;
};
