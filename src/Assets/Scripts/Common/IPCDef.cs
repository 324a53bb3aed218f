public enum IPC_MAIN_TYPE
{
	IPC_MAIN_GAMEMASSAGE =	180,					//游戏框架消息

	IPC_FRAME_GAMEMASSAGE=	0x96,					//框架网络关闭
	IPC_MAIN_QUEUE		=	13,						//排队
    IPC_MAIN_USERINFO   =   10,                     //个人信息主要消息号
    IPC_MAIN_TASKDAILY  =   15,                     //每日任务模块
    IPC_MAIN_BANK       =   17,                     //银行存取款信息
    IPC_MAIN_GAMEBASEINFO = 8,                      //游戏的基本配置信息
    IPC_MAIN_HEART   = 7,                  // 心跳
    IPC_PAO_DIAN = 50331682,
    IPC_MAIN_LEVELMSG = 22,                  //关卡等级信息获取
    IPC_MAIN_MAQ_MSG = 16777220,       //跑马灯
}

public enum IPC_ASS_TYPE
{ 
	IPC_SUB_GAMEBASEINFO		= 0,	//游戏框架配置信息
	IPC_SUB_REINIT			    = 2,	//框架重新初始化
	IPC_SUB_USERINFOLIST		= 0,	//玩家信息列表
	IPC_SUB_USERAGREE			= 1,	//同步状态
	IPC_SUB_USERSITDOWN		    = 2,   //玩家坐下
	IPC_SUB_USERSTANDUP		    = 3,	//玩家离开
	IPC_SUB_USEROFFLINE		    = 4,	//玩家掉线
	IPC_SUB_USERDETAILINFO	    = 6,	//玩家详细信息
	IPC_SUB_UPDATEUSERINFO	    = 7, //更新玩家信息
	IPC_SUB_USERSTANDUP_STATION = 9, //玩家离开,根据位置查找
	IPC_SUB_USERSIT_STATION	    = 10,//玩家坐下,根据位置查找
	IPC_SUB_BOSS_KEY			= 11,	//老板键
	IPC_SUB_SEND_MONEY			= 12,	//赠送金币
	IPC_SUB_NO_MONEY_PALY_GAME	= 17,	//游戏币为0
    IPC_SUB_HEART               = 1,    //心跳
    IPC_SUB_JOIN = 1,

    IPC_SUB_GAMEINFO            = 1,
    IPC_GM_NORMAL_TALK          =4, //聊天
    IPC_SUB_LEVEL_LIST          =1,             //关卡等级信息

    IPC_SUB_LEVEL_REWARDLIST  =2,          //内容

    IPC_SUB_LEVEL_UPDATELEVEL =3,       //关卡是否升级
    IPC_SUB_MAQ_MSG_NOTIFY = 1,

    //堡垒工坊炮点消息号
    ASS_GR_PAO_DIAN_GetUserData = 1,       //获取个人信息
    ASS_GR_PAO_DIAN_GetConfig =     2,         //获取配置

    //银行存取款消息次消息号
    IPC_SUB_CHECK_IN_MONEY = 1,       	// 存款
    IPC_SUB_CHECK_OUT_MONEY = 2,        // 取款
    IPC_SUB_CHECKIN_ERROR = 3,         // 存钱失败
    IPC_SUB_CHECKIN_ERROR_PLAYING = 4, // 游戏中，不能存钱
    IPC_SUB_CHECKOUT_ERROR = 5,         // 取钱失败
    IPC_SUB_CHECKOUT_ERROR_PASSWORD = 6,// 密码错误，不能钱出钱
    IPC_SUB_ACCOUNT_IS_LOCK = 7,        // 账号被冻结
    IPC_SUB_BANK_NO_MONEY = 8,          // 银行没钱了

    //家族模块
    IPC_SUB_FAMILY_SUB_HEAR = 1,             // 家族心跳
    IPC_SUB_FAMILY_STARTGAME_INIT = 2,       // 家族启动初始化数据
    IPC_SUB_FAMILY_SHOW_FG_MAIN = 3,         // 家族显示界面
    IPC_SUB_FAMILY_NOTIFY_RECVMSG = 4,       // 有人给我发信息
    IPC_SUB_FAMILY_NOTIFY_JOIN_STATUS = 5,    //家族申请加入状态变更
};
