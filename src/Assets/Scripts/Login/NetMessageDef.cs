/// <summary>
/// Login-side list and refresh shapes: a room list with its count, area and agency info, a user
/// balance refresh, a room entry, and a failed-logon reason with the remaining password tries.
/// </summary>
public struct MSG_GP_GETROOMList
{
	public int iCount;
	
	/// <summary>
	/// sItem has no MyTypeAttribute size, unlike the other arrays here. Its length is simply that
	/// of the assigned array, and this type does not tie it to iCount.
	/// </summary>
	public MSG_GP_SR_GetRoomStruct[] sItem;
};

public struct MSG_GP_UserAreaInfo
{
	public int uAreaID;				// 区域ID   0 普通  1 试玩 2 清场 3 优惠场
	
	public int uAgencyID;			// 代理号
	public int uRemain;				// 余额
};

public struct MSG_GP_USER_REFLASH
{
	public int dwUserID;					// 用户 ID
	public int dwMoney;						// 用户游戏币
	public int dwBank;						// 用户银行游戏币
	public int dwTreasure;					// 用户点卷
	public int iExperience;					// 用户经验值
	public int iExchangeBill;				// 用户话费
	public int iLevel;
	public int iMaxExpVal;
	public int iVipLevel;
	public int iVipFace;
	public int iVipAnimation;
	public int iCurUseCarLevel;
};

public struct MSG_GP_SR_GetRoomStruct
{
	public uint uKindID;					// 游戏类型
	public uint uNameID;					// 游戏名称ID
	public uint uSortID;					// 游戏排序ID
};

public struct MSG_GP_R_Logon_Failed
{
    public int iPwdErrChance;
    
    [MyTypeAttribute(100)]
    public byte[] szErrReason;
};
