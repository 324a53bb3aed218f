/// <summary>
/// Ranking and group-list shapes: a ranking row with rank, value, nickname and signature, a ranking
/// request by area, and requests and replies for group lists. The phone variants add iClientType to
/// the request and a chat-number type plus a 32-entry number to each group entry. Otherwise the two
/// group entry types match field for field.
/// </summary>
public struct MSG_GR_RS_RANKING
{
    public uint uUserID;			// 玩家 ID
    public int nRank;				// 排名
    public int nOtherValue;			// 
    /// <summary>
    /// nValue is 64-bit, while nRank and nOtherValue are 32-bit.
    /// </summary>
    public long nValue;				// 过滤加减后的数预
    [MyTypeAttribute(24)]
    public byte[] szNickName;		// 玩家昵称
    [MyTypeAttribute(128)]
    public byte[] szSignature;				//签名
    public int iSex;				//性别
    public int iLevel;		//等级
    public int iWalletMoney;        //钱包
};


public struct MSG_GR_RC_RANKING_REQ	
{
    public int iAreaID;
}

public struct MSG_C_PhoneRequestGroup
{
    public int uAreaID;
    public int iUserID;
    public int iAgencyID;
    public int iClientType;
}

public struct MSG_S_PhoneGroupInfoList
{
    public int iUserID;
    /// <summary>
    /// The reply carries only the user ID and uGroupCount. No field here holds the
    /// sOnePhoneGroupInfo entries.
    /// </summary>
    public int uGroupCount;

};


public struct sOnePhoneGroupInfo
{
    public int uAreaID;
    public int iAgencyID;
    public int uGroupID;
    public int uMasterID;
    public int uGroupPersonNum;
    [MyTypeAttribute(24)]
    public byte[] uMasterNick;
    [MyTypeAttribute(32)]
    public byte[] szGroupName;
    [MyTypeAttribute(128)]
    public byte[] szGroupSign;		//签名
    [MyTypeAttribute(128)]
    public byte[] szGroupNote;		//公告
    /// <summary>
    /// btChatNumType is one byte (0 to 255) and goes with the 32-entry szWeChatNum buffer.
    /// </summary>
    public byte btChatNumType;  //聊天账号类型；
    [MyTypeAttribute(32)]
    public byte[] szWeChatNum; //微信号；
};


public struct MSG_C_RequestGroup
{
    public int uAreaID;
    public int iUserID;
    public int iAgencyID;
};

public struct MSG_S_RequestGroupInfoList
{
    public int iUserID;
    public int uGroupCount;

};

public struct sOneGroupInfo
{
    public int uAreaID;
    public int iAgencyID;
    public int uGroupID;
    public int uMasterID;
    public int uGroupPersonNum;
    [MyTypeAttribute(24)]
    public byte[] uMasterNick;
    [MyTypeAttribute(32)]
    public byte[] szGroupName;
    [MyTypeAttribute(128)]
    public byte[] szGroupSign;		//签名
    [MyTypeAttribute(128)]
    public byte[] szGroupNote;		//公告
};
