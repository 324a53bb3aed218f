public enum MAIN_MSG_TYPE	  // 主消息枚举
{
    MDM_BSRV_GW_ADDR_LIST = 16777251,		   //广场的主消息类型
    MDM_CONNECT = 1,		  // 连接消息类型  
    MDM_GP_REQURE_GAME_PARA = 102, 		   //请求游戏参数
    MDM_GP_LOGON = 100,		  // 登录消息类型	
    MDM_GP_LIST = 101,
    MDM_GR_USER_LIST = 101,			       //游戏玩家列表
    MDM_GR_USER_ACTION = 102,			   //用户相关消息
    MDM_GP_RANK = 117,

    MDM_GR_TASKDAILY = 118,                //每日任务
    MDM_GR_LEVEL = 16777224,
    MDM_GR_ROOM = 103,			  // 房间消息类型	
    MDM_GP_PLAYER_2_GM = 121,			   //客户与gm通信
    MDM_GM_GAME_FRAME = 150,			// 游戏框架
    MDM_GM_GAME_NOTIFY = 180,			//游戏内部通知消息
    MDM_GR_PROP = 160,                    // 道具相关
    MDM_GP_USER_INFOR = 149,			// 玩家资料		
    MDM_GP_MONEY = 16777218,			// 钱取出存入
    MDM_GR_MONEY = 107,
    MDM_GP_USERREFLASH = 113,              // 刷新更新用户		
    MDM_GP_PROP = 140,			// 道具相关	
    MDM_WEB_MAIN_ID = 300,			//主版本ID
    MDM_GR_VIP = 16777225,
    MDM_GP_MAQ_MSG = 16777220,       //广播跑马灯消息
    MDM_GR_SOCKET_CLOSE = 120,           //关闭socker通信
    MDM_GR_PLAYMATE_MSG = 33554437,         // 我遇到的人主消息
    MDM_GR_PAO_DIAN = 33554441,
    MDM_GP_Buy_FuGuiDou = 16777235,
    MDM_GR_ACTIVE = 16777223,               //游戏中的 生存 阳光 活力值	
    MDM_GP_GAME_NET_CUT_INFO = 16777266,        //游戏异常断线网络消息
    MDM_GP_PHONE_SPECIAL = 16777267,                    //手机消息；
    MDM_GP_FAMILY_GROUP_MSG = 16777264,                    //家族消息；
    IPC_MAIN_GAMEMASSAGE = MDM_GM_GAME_NOTIFY,          //游戏消息
};

/// <summary>
/// 京东换话费的充值方式(暂时只有京东的钱冲话费了，以后做继续添加，1：充值全额话费 2：充值部分话费, 0:充值话费清零)
/// </summary>
public enum PAYBYWAY
{
    /// <summary>
    /// CardPay = 0 卡充
    /// </summary>
    CardPay,

    /// <summary>
    /// SMSPay = 1 普通短信充值
    /// </summary>
    SMSPay,

    /// <summary>
    /// FixedLinePay = 2 固话短信充值
    /// </summary>
    FixedLinePay,

    /// <summary>
    /// FGLYCardPay = 卡充 3
    /// </summary>
    FGLYCardPay,

    /// <summary>
    /// ALIPAY = 支付宝充值 4
    /// </summary>
    ALIPAY,

    /// <summary>
    /// YeePay = 9 易宝支付
    /// </summary>
    YeePay = 9,

    /// <summary>
    /// 微信充值
    /// </summary>
    WEIXIN = 17,


    /// <summary>
    /// 苹果IAP
    /// </summary>
    APPSTOREPAY = 40,
}

public enum ServerTypes
{
    B_SERVER = 1,
    Z_SERVER = 2,
    W_SERVER = 3,
    F_SERVER = 4,
}

public struct MSG_C_RGAME_PARA_REQ
{
    public int iAreaID;
};

public struct MSG_WEB_EXCHANGE
{
    public int iUserID;
    public int iCostExchangBill;
    public int iAddGold;
};

public struct MSG_BuyFuiGuiDou
{
    public int iUserID;
    public int iTreasure;
    public int iMoney;
};

public struct MSG_C_GAME_NET_CUT_FINISH_INFO
{
    public int iUserID;
};

public struct MSG_S_GAME_NET_CUT_FINISH_INFO
{
    public int iUserID;
    public int iGameID;
    public long tmNetCut;
    [MyTypeAttribute(31)]
    public byte[] szGameName;
    [MyTypeAttribute(31)]
    public byte[] szRoomName;
    public int iGameRoundCnt;
    public int iPreMoney;
    public int iAfterMoney;
    public int iWinLoseMoney;
    [MyTypeAttribute(64)]
    public byte[] szGameResult;
    [MyTypeAttribute(1024)]
    public byte[] szGameDetail;
};

public struct MSG_C_PHONE_GET_ROOM_INFO
{
    public int iUserID;
    [MyTypeAttribute(64)]
    public byte[] szPhoneToken;
    public int iWillEnterRoomID;
};

public struct MSG_S_PHONE_GET_ROOM_INFO
{
    public int iUserID;
    public int iWillEnterRoomID;
    public int iUserMoney;
    public int iUserBank;
};
