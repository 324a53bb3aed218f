//购买道具信息
public struct TAG_PROP_BUY
{
    public int dwUserID;		 //玩家 ID
    public int nPropID;          //道具 ID
    public int iPropPayMoney;    //每个道具需要的游戏币	
    public int nPropBuyCount;      //购买个数
    public int iPresentGold;       //赠送游戏币
    public int nIPC;               //是否使用ipc通知游戏中该信息	0-不通知，1-通知
};

public struct MSG_PROP_C_GETSAVED
{
    public int dwUserID;						//玩家 ID
};

public struct MSG_PROP_SELL_PRO_REQ
{
    public int iUserID;
    public int iProID;
};

public struct MSG_PROP_SELL_PRO_RSP
{
    public int iUserID;
    public int iProID;
    public int iTotalSellMoney;
    public int iSellCount;
};
