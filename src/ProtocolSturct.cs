/*
 * Declares the client's side of a binary message protocol: fixed-shape structs that mirror wire
 * payloads, and enums that name main command IDs, sub command IDs, states and result codes.
 * Structs with StructLayout Sequential and Pack = 1 lay fields out in declaration order with no
 * padding, so each byte offset is the running sum of the field sizes before it. Array fields are
 * sized either by MarshalAs ByValArray SizeConst or by a MyType argument. Many enums give several
 * names the same number, so a value received from the wire cannot be mapped back to one unique
 * name.
 */
using System;
using System.Runtime.InteropServices;

/* 消息结构体声明 */
namespace Game_12101100
{
	/// <summary>
	/// Source and destination users appear both as IDs and as name buffers; MyType(61) is applied
	/// to both name arrays, so they carry the same size tag.
	/// </summary>
	public struct MSG_TRANS_MONEY_RES
	{
		public int iUserID;
		public int iDestUserID;
		/// <summary>
		/// As in every struct here, array fields start out null in default(MSG_TRANS_MONEY_RES) and
		/// stay null until the code that fills the struct assigns them.
		/// </summary>
		[MyType( 61 )]
		public byte[] szSrcName;
		[MyType( 61 )]
		public byte[] szDestName;
		public uint uMoney;
		public int iTranTax;
	}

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

	public struct Msg_LevelReq
	{
		public int iUserID;
	}

	/// <summary>
	/// Values run 0 to 23 with no gaps or repeats, so each number maps to exactly one member.
	/// </summary>
	public enum MusicKind
	{
		MUSIC_POPUP = 0,
		MUSIC_SELECT = 1,
		MUSIC_INC = 2,
		MUSIC_DEC = 3,
		MUSIC_START = 4,
		MUSIC_SPIN_1 = 5,
		MUSIC_SPIN_2 = 6,
		MUSIC_SPIN_3 = 7,
		MUSIC_STOP = 8,
		MUSIC_CANCEL = 9,
		MUSIC_FREESPIN_1 = 10,
		MUSIC_FREESPIN_2 = 11,
		MUSIC_FREESPIN_3 = 12,
		MUSIC_TRIGGER = 13,
		MUSIC_WIN = 14,
		MUSIC_BELL = 15,
		MUSIC_POOL = 16,
		MUSIC_PRIZE_1 = 17,
		MUSIC_PRIZE_2 = 18,
		MUSIC_PRIZE_3 = 19,
		MUSIC_PRIZE_4 = 20,
		MUSIC_CARDCOLOR_CLICK = 21,
		MUSIC_CARDCOLOR_WIN = 22,
		MUSIC_CARDCOLOR_LOSE = 23,
	}

	/// <summary>
	/// The parameter is the C# keyword object, which is System.Object; Myevents2 below names
	/// UnityEngine.Object in full, a different type that must not be confused with it.
	/// </summary>
	public delegate void Myevents(object obj);
	public delegate void Myevents2( UnityEngine.Object obj );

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
		[MyType( 120 )]
		public byte[] szCarFunDesc;
	}

	/// <summary>
	/// The single array field carries MyType(3), so it is tagged for three pool amounts.
	/// </summary>
	public struct PoolInfo
	{
		[MyType( 3 )]
		public int[] Money;//注池
	}

	public struct REWARD_GOLD_SPRESS_ITERM
	{
		public int iRewardType;
		public int iRewardAmount;
		public int iPropID;
		[MyType( 16 )]
		public byte[] szRewardDesc;
	}

	/// <summary>
	/// With Pack = 1 this struct lays out as 927 bytes: 4+4+122+4+1 reaches 135, so dwBirthday
	/// starts at the odd offset 135, and the remaining fields bring the total to 927.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct SUserInfo
	{
		public uint uiUserID;
		public int iImageNO;
		/// <summary>
		/// ByValArray with SizeConst 122 marshals a fixed 122-byte inline block rather than a
		/// pointer, so the array needs that length when written.
		/// </summary>
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 122 )]
		public byte[] szNickName;
		public uint uiAge;
		public byte bBoy;
		public Int64 dwBirthday;
		public int StarTag;
		public int BornTag;
		public int BloodTag;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 64 )]
		public byte[] szCountry;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 122 )]
		public byte[] szProvince;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 122 )]
		public byte[] szCity;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 122 )]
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
		/// An int array with SizeConst 10 takes 40 bytes; arrPerformaceInLevel below, at 20
		/// elements, takes 80.
		/// </summary>
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 10 )]
		public int[] arrShowID;
		public int iActiveVal;
		public int iSunshineVal;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 20 )]
		public int[] arrPerformaceInLevel;
		public int iExpVal;
		public int iMaxExpVal;
		[MarshalAs( UnmanagedType.ByValArray, SizeConst = 122 )]
		public byte[] szUserName;
		public Int64 tmAvoidWar;
		public int iVipLevel;
		public int iVipFace;
		public int iVipAnimation;
		/// <summary>
		/// Having no access modifier makes this field private, yet it still holds the last 4 bytes
		/// of the layout, so removing it would change the struct's size.
		/// </summary>
		int iCurUseCarLevel;
	}

	/// <summary>
	/// Implicit numbering gives PRIZE_1 to PRIZE_6 the values 0 to 5 and KONGQU 6. The pool names
	/// reuse 3, 4 and 5, POOLTIP is 7 and MAX follows at 8, so MAX is one more than the highest
	/// value.
	/// </summary>
	public enum SpriteAniObject
	{
		SPRIATE_ANIMATIONOBJECT_PRIZE_1 = 0,
		SPRIATE_ANIMATIONOBJECT_PRIZE_2,
		SPRIATE_ANIMATIONOBJECT_PRIZE_3,
		SPRIATE_ANIMATIONOBJECT_PRIZE_4,
		SPRIATE_ANIMATIONOBJECT_PRIZE_5,
		SPRIATE_ANIMATIONOBJECT_PRIZE_6,
		SPRIATE_ANIMATIONOBJECT_KONGQU,

		/// <summary>
		/// These aliases add no new values: SMALLPOOL equals PRIZE_4 (3), BIGPOOL equals PRIZE_5
		/// (4) and SUPPERPOOL equals PRIZE_6 (5).
		/// </summary>
		SPRIATE_ANIMATIONOBJECT_SMALLPOOL = SPRIATE_ANIMATIONOBJECT_PRIZE_4,
		SPRIATE_ANIMATIONOBJECT_BIGPOOL = SPRIATE_ANIMATIONOBJECT_PRIZE_5,
		SPRIATE_ANIMATIONOBJECT_SUPPERPOOL = SPRIATE_ANIMATIONOBJECT_PRIZE_6,
		SPRIATE_ANIMATIONOBJECT_POOLTIP = 7,

		SPRIATE_ANIMATIONOBJECT_MAX
	}

	/// <summary>
	/// Having no access modifier makes this struct internal, unlike its public request partner
	/// StartAsktag, which begins with the same four bytes and two ints.
	/// </summary>
	struct StartAskResulttag
	{
		public byte mDeskStation;
		public byte mLineCount;
		public byte mState;
		public byte mAutoPlay;
		public int mNotePoint;
		public int mPoint;
		public int mWinPoint;
		/// <summary>
		/// The MyType arguments are constant expressions: 3 * 5 gives 15, 5 * 5 * 5 gives 125 and 5
		/// * 5 gives 25.
		/// </summary>
		[MyType( 3 * 5 )]
		public byte[] mAnimation;
		[MyType( 5 * 5 * 5 )]
		public byte[] mLineAniCount;
		[MyType( 5 * 5 )]
		public byte[] mPrizeLine;
		[MyType( 5 * 5 )]
		public byte[] mLineAniMoney;
		[MyType( 5 * 5 )]
		public byte[] mLineAniPoint;
		public byte mPrizeLineCount;
		public byte mExitTongQian;
		public byte mFreeGame;
		public byte mFreeGameCount;//免费游戏次数

		public byte mEdictState;
		public byte mEdictLineIndex;

		public byte mGetBigPool;
		public byte mGetMiddlePool;
		public byte mGetSmallPool;
		public int mWinMoney;
		public int mFreeWinMoney;
		public int mMoney;
		public int mWinPool; //赢取彩池
		public int mMultipleStop;
	}

	/// <summary>
	/// The first six fields match the opening of StartAskResulttag in order and type; the final
	/// field, mphone, appears only in this struct.
	/// </summary>
	public struct StartAsktag
	{
		public byte mDeskStation;
		public byte mLineCount;
		public byte mState;
		public byte mAutoPlay;
		public int mNotePoint;
		public int mPoint;
		public int mphone;
	}

	public struct TAG_PROP_BUY
	{
		/// <summary>
		/// int and Int32 are the same type, so all six fields here are 4-byte signed integers.
		/// </summary>
		public int dwUserID;					//用户ID
		public Int32 nPropID;					//道具编号
		public Int32 iPropPayMoney;				//本次道具总花费
		public Int32 nPropBuyCount;				//道具购买数量
		public Int32 iPresentGold;				//赠送的RMB
		public Int32 nIPC;						//道具购买方式
	}

	/// <summary>
	/// The values are not in declaration order: WATCH_SIT (6) is declared before DESK_AGREE (5),
	/// and no member has the value 7 to 19.
	/// </summary>
	public enum USER_STATE
	{
		USER_NO_STATE = 0,			// 玩家没下状态
		USER_LOOK_STATE = 1,		// 旁观状态
		USER_SITTING = 2,			// 坐下
		USER_ARGEE = 3,				// 玩家坐下并且同意游戏
		USER_WATCH_GAME = 4,		// 旁观游戏
		USER_WATCH_SIT = 6,			// 旁边的请求坐下他同意了
		USER_DESK_AGREE = 5,		// 玩家在该桌已同意
		USER_CUT_GAME = 20,			// 用户断线
		USER_PLAY_GAME = 21,		// 玩家正在游戏中
	}

	public struct UnReadEmailNotify
	{
		public int iUnReadCount;
		public int iFlag;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct UserCard
	{
		public int nUserID;
		public int nDeskStation;
		public int nCount;
	}

	public struct VIPVirtualPeople
	{
		public int iVipLevel;
		public int iPepoleNum;
	}
}

/* 消息结构体声明 */
namespace Game_12200100
{
	/// <summary>
	/// Only the first member is numbered, so the rest follow from 1 through 8: CHECK_OUT_MONEY is 2
	/// and BANK_NO_MONEY is 8.
	/// </summary>
	public enum ASS_BANK_MSG
	{
		IPC_SUB_CHECK_IN_MONEY = 1,
		IPC_SUB_CHECK_OUT_MONEY,
		IPC_SUB_CHECKIN_ERROR,
		IPC_SUB_CHECKIN_ERROR_PLAYING,
		IPC_SUB_CHECKOUT_ERROR,
		IPC_SUB_CHECKOUT_ERROR_PASSWORD,
		IPC_SUB_ACCOUNT_IS_LOCK,
		IPC_SUB_BANK_NO_MONEY,
	}

	/// <summary>
	/// Codes 1, 2, 8 and 9 have no member; casting such a number gives an unnamed value for which
	/// Enum.IsDefined returns false.
	/// </summary>
	public enum ASS_ERR_TRANS
	{
		ASS_ERR_TRANS_SUC = 0,//转账成功
		ASS_ERR_TRANS_NO_DEST = 3,//对方不存在
		ASS_ERR_TRANS_WRONG_PWD = 4,//密码错误
		ASS_ERR_TRANS_NOT_ENOUGH_MONEY = 5,//银行余额不足
		ASS_ERR_TRANS_TOO_LESS = 6,//转账金额不足
		ASS_ERR_TRANS_CLOSED = 7,//服务未开启
		ASS_BANK_ERR_TRANS_ACCOUNT_IS_LOCKED = 10,//账号已经被锁
		ASS_ERR_TRANS_CERTIFY_CODE_ERR = 11,//校验码错误
	}

	public enum ASS_GAME_MSG_TYPE
	{
		ASS_GM_GAME_STATION = 2,

		ASS_USER_NOTEINFO = 61,
		ASS_GAMESTATE_UPDATE = 53,

		ASS_PLAYER_NOTE = 56,		// 玩家下注
		/// <summary>
		/// This member is unnumbered, so it takes 57, one past ASS_PLAYER_NOTE.
		/// </summary>
		ASS_PLAYER_CONTINUE_NOTE,	// 续押
		ASS_PLAYER_CANCEL_NOTE = 59,// 取消下注
		ASS_SUPPER_APPLY = 60, //神秘奖：大小玛利
		ASS_SECOND_PRIZE = 62, //开奖号码
		/// <summary>
		/// This is an alias with the value 61, so it cannot be told apart from ASS_USER_NOTEINFO
		/// once converted to a number.
		/// </summary>
		ASS_SEND_ALL_NOTEINFO = ASS_USER_NOTEINFO, //所有人的下注

	}

	public enum ASS_GAME_TYPE
	{
		ASS_GM_AGREE_GAME = 1,
		/// <summary>
		/// Implicitly 2. The LHDB members below repeat 1 and 2, so AGREE_GAME and GM_GAME_STATION
		/// share their numbers.
		/// </summary>
		ASS_GM_GAME_STATION,

		ASS_GAME_BEGIN = 51,
		ASS_Game_SetDataInfo = 52, // 设置下注和游戏状态
		ASS_GAME_AUTOCAOZUO = 53, //自动操作
		ASS_Get_DataInfo = 54,			// 获取游戏状态
		ASS_Send_PlayInfo = 55, //服务器向客户端发完玩家信息
		ASS_ClearStone_End = 56,	// 游戏清理完桌面
		ASS_SEND_RewardInfo = 57,//派发玩家信息
		ASS_GetReward_End = 58,		// 获取当前玩家的输赢及金钱
		ASS_GR_LHDB_UserRewardMsg = 1,// 龙虎多宝开奖信息
		/// <summary>
		/// Numbering continues from the preceding member, so this is 2, the same as
		/// ASS_GM_GAME_STATION; the explicit 59 on the next member restarts the sequence.
		/// </summary>
		ASS_GR_LHDB_UpdateReward,	// 龙虎多宝中奖的玩家信息

		ASS_KeepState_Exit = 59,	// 游戏中断线状态处理（走人）

		ASS_USERMONEY_NOTENOUGH = 60,//玩家不足押注金额
		ASS_GAMEUPDATEINFO = 61,//游戏状态发生变化
		ASS_CONTINUE_END = 62,	//续押结束
	}

	public enum ASS_MSG_ERROR_TYPE
	{
		NOTE_ERROR_NONE = 0,
		NOTE_ERROR_KIND = 1,	// 区域错误
		NOTE_ERROR_DESKSTATION = 2,	// 玩家坐下位置错误
		NOTE_ERROR_ACTIVE = 3,	// 玩家离开或未坐下
		NOTE_ERROR_NOTENOUNGH_MONEY = 4,  // 玩家下注金额不够
		NOTE_ERROR_NOTELIMIT = 5,	// 玩家下注限制
		NOTE_ERROR_UNKNOWN = 6,
	}

	/// <summary>
	/// Most values here are reused by many names, for example IPC_SUB_HEART, IPC_SUB_JOIN and
	/// ASS_LEVEL_REQ are all 1. A switch cannot list two of them as separate cases, and
	/// Enum.ToString on such a value may return any one of the names that share it.
	/// </summary>
	public enum ASS_MSG_TYPE
	{
		IPC_SUB_GAMEBASEINFO = 0,
		ASS_NET_TEST = 1,
		IPC_SUB_REINIT = 2,

		IPC_SUB_USERINFOLIST = 0,
		IPC_SUB_USERSITDOWN = 2,
		IPC_SUB_USERSTANDUP = 3,
		IPC_SUB_USERDETAILINFO = 6,
		IPC_SUB_UPDATEUSERINFO = 7,
		IPC_SUB_USERSTANDUP_STATION = 9,
		IPC_SUB_USERSIT_STATION = 10,
		IPC_SUB_BOSS_KEY = 11,
		IPC_SUB_SEND_MONEY = 12,
		IPC_SUB_NO_MONEY_PALY_GAME = 17,

		IPC_SUB_HEART = 1,

		IPC_SUB_JOIN = 1,
		IPC_SUB_GAMEINFO = 1,
		IPC_GM_NORMAL_TALK = 4,
		IPC_SUB_LEVEL_LIST = 1,
		IPC_SUB_LEVEL_REWARDLIST = 2,
		IPC_SUB_LEVEL_UPDATELEVEL = 3,
		IPC_SUB_LEVEL_RELATE_GRADELIST = 5,
		IPC_SUB_LEVEL_END = 6,

		ASS_LEVEL_REQ = 1,
		ASS_LEVELLIST_RSP = 2,
		ASS_LEVELREWARD_RSP = 3,
		ASS_LEVELUPGRADELOG_RSP = 4,
		ASS_LEVEL_RELATE_GRADE_RSP = 5,

		ASS_GR_UPDATELEVEL_MSG = 205,

		ASS_WEB_RECHARGE = 21,
		ASS_WEB_EXCHANGE = 20,
		ASS_WEB_USER_INFO_CHANGE = 21,
		ASS_GP_MONEY_TRANS_CONFIG = 20,
		ASS_GP_TRANS_MONEY = 21,

		ASS_GR_RANK_GETTREASURE = 4,

		ASS_GP_MAQ_MSG_NOTIFY = 1,

		ASS_GR_ZSERVER_RELOG_KICK = 1,

		ASS_PROP_BUY = 3,

		ASS_GR_CHECK_OUT = 2,
		ASS_GR_CHECK_IN = 3,

		/// <summary>
		/// 03 is a decimal literal with a leading zero, so it is 3; C# has no octal literals. The
		/// same holds for 01 and 02 at the end of this enum.
		/// </summary>
		ASS_GP_LIST_ROOM = 03,

		//快速登陆
		ASS_GR_LOGON_BY_ID = 5,			//ID登陆
		ASS_GR_LOGON_SUCCESS = 2,		//登陆成功
		ASS_GR_LOGON_ERROR = 3,			//登陆失败
		ASS_GR_SEND_FINISH = 4,			//发送完成

		ASS_GR_PHONE_GET_ROOM_INFO = 30,
		ASS_GR_PHONE_REFLASH_USER_INFO = 31,

		ASS_GR_JOIN_QUEUE = 11,// 合并桌子，用户统一排队组桌
		ASS_GR_USER_AGREE = 3,	// 用户同意游戏
		ASS_GR_GAME_BEGIN = 4,	// 游戏开始
		ASS_GR_GAME_END = 5,	// 游戏结束
		ASS_GR_SUNSHINE_ACTIVE_REFREASH = 9,

		ASS_GR_SEND_MONEY_NOTFIY = 30,
		ASS_GR_USER_POINT = 6,	// 更新坐下玩家金钱

		ASS_GR_BJL_VIRTUAL_DESK = 36,

		ASS_GM_NORMAL_TALK = 4,	// 常规信息

		ASS_GR_VIP_GAME_SETTLE_CTRL_WIN = 203,

		ASS_GR_ONLINE_USER = 1,	// 发送在线信息
		ASS_GR_NETCUT_USER = 2,	// 发送掉线信息

		ASS_GR_DESK_STATION = 3,// 玩家桌子位置信息

		ASS_GR_USER_COME = 5,	// 其他玩家进入游戏信息
		ASS_GR_USER_LEFT = 6,	// 其他玩家离开游戏信息
		ASS_GR_USER_CUT = 7,	// 其他玩家掉线

		ASS_GP_USERREFLASH = 1,	// 刷新玩家基本资料

		ASS_GR_CHANGE_NICK = 1,	// 玩家改昵称

		ASS_GR_USER_STATE = 23,	// 玩家状态

		ASS_GR_USER_UP = 1,		// 玩家起立
		ASS_GR_USER_SIT = 2,		// 玩家坐下
		ASS_GR_LEFT_DESKSTATION = 26,
		ASS_GR_WATCH_UP = 3,		// 旁边起立
		ASS_GR_WATCH_SIT = 4,		// 旁边坐下
		ASS_GR_USER_SIT_RESULT = 8,
		ASS_GR_QUIT_QUEUE = 12,
		ASS_GR_QUEUE_USER_SIT = 13,	// 坐下
		ASS_GR_ACTION_NEED_REQUEUE = 30,
		ASS_GR_NO_MONEY_NOTI_GAME = 17,
		ASS_GR_NoMoneyTickRoom = 16,
		ASS_GP_LOGON_BY_NAME = 1,		//ID登陆
		/// <summary>
		/// 0x1000009 (16777225) is far above the small sub values around it and equals
		/// MAIN_MSG_TYPE.MDM_GR_VIP.
		/// </summary>
		MDM_GR_VIP = 0x1000009,
		ASS_GET_VIP_PRIVILEGE_LIST_RSP = 21,//请求VIP特权列表
		ASS_REFRASH_VIP_INFO_RSP = 19,//刷新用户VIP信息应答
		ASS_GET_VIP_VIRTUAL_LIST_RSP = 17, //请求VIP虚拟列表应答
		ASS_OPEN_VIP_RECIVESPREE_REQ = 14, //请求开启VIP领奖

		ASS_OPEN_VIP_RECIVESPREE_RSP = 15,  //领奖结果

		ASS_OPEN_VIP_GOLDSPREE_REQ = 8, //请求免费赠送金币

		ASS_OPEN_VIP_GOLDSPREE_RSP = 9,//免费赠送金币

		ASS_OPEN_VIP_DIAMONDSPREE_REQ = 12,	//请求免费赠送钻石

		ASS_OPEN_VIP_DIAMONDSPREE_RSP = 13, //钻石赠送结果

		ASS_GP_USER_SUGGESTION = 8, //用户建议

		ASS_GP_LOGON_SUCCESS = 5,		//登陆成功
		ASS_GP_LOGON_ERROR = 6,		//登陆失败
		ASS_GP_LOGON_REG = 11,

		ASS_REFRASH_VIP_INFO_REQ = 18,
		ASS_GP_LIST_KIND = 01,
		ASS_GP_LIST_NAME = 02,
	}

	public struct ASS_WEB_RECHARGE
	{
		public int iUserID;
		public int iTreasureChange;
	}

	/// <summary>
	/// Pack = 1 makes this 5 bytes, a byte followed by an int at offset 1, where default packing
	/// would pad it to 8. GameStateUpdate has the same shape.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct Accounttag
	{
		public byte iState;
		public int Tick;
	}

	public enum BuyPropResults
	{
		DTK_GP_PROP_BUY_ERROR = 10,				//道具购买失败
		DTK_GP_PROP_BUY_NOMONEY = 20,			//道具购买失败， 没钱
		DTK_GP_PROP_BUY_SUCCEED = 80,			//购买成功
	}

	/// <summary>
	/// VOLKSWAGEN_1 to 3 take 9, 10 and 11. Numbering then restarts at 0, so BENZ takes 0 to 2,
	/// TREASURE 3 to 5 and AUDI 6 to 8, and CARD_MAX is set to 12 explicitly.
	/// </summary>
	public enum CAR_TYPE
	{
		CARD_VOLKSWAGEN_1 = 9, // 大众1
		CARD_VOLKSWAGEN_2, // 大众2
		CARD_VOLKSWAGEN_3, // 大众3

		CARD_BENZ_1 = 0, // 奔驰1
		CARD_BENZ_2, // 奔驰2
		CARD_BENZ_3, // 奔驰3
		CARD_TREASURE_1, // 宝马1
		CARD_TREASURE_2, // 宝马2
		CARD_TREASURE_3, // 宝马3

		CARD_AUDI_1, // 奥迪1
		CARD_AUDI_2, // 奥迪2
		CARD_AUDI_3, // 奥迪3
		CARD_MAX = 12,
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct CanSelectNotetag
	{
		/// <summary>
		/// Five chip values and fifteen base bytes; 15 is also the size tag used for every per-area
		/// note array in this namespace.
		/// </summary>
		[MyType( 5 )]
		public int[] Chip;
		[MyType( 15 )]
		public byte[] Base;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct CancelAllNoteTag
	{
		/// <summary>
		/// Two single bytes come before the int array, so with Pack = 1 the array data starts at
		/// offset 2.
		/// </summary>
		public byte nDeskStation;
		public byte mIndex;
		[MyType( 15 )]
		public int[] NoteMoney;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct ContinueNoteReq
	{
		public int nDeskStation;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct ContinueNoteTag
	{
		public int nDeskStation;
		public int mState;
		[MyType( 15 )]
		public int[] AreaNoteMoney;
	}

	/// <summary>
	/// Codes 0 to 22 and 100 to 102 match ERR_FG_LOGON_Z_RESULTS by name and value; only this enum
	/// defines 30 to 34 and 801 to 805.
	/// </summary>
	public enum ERROR_CODE
	{
		ERR_GP_ERROR_UNKNOW = 0,// 未知错误

		ERR_GP_LOGON_SUCCESS = 1,// 登录成功
		ERR_GP_USER_NO_FIND = 2,// 该用户不存在
		ERR_GP_USER_PASS_ERROR = 3,// 输入的密码错误
		ERR_GP_USER_VALIDATA = 4,// 该用户已经被管理员冻结
		ERR_GP_USER_IP_LIMITED = 5,// 该用户被限制在特定IP段
		ERR_GP_USER_EXIST = 6,// 该用户已经登陆
		ERR_GP_PASS_LIMITED = 7,// 该类型用户不可登陆游戏

		ERR_GP_IP_NO_ORDER = 8,// 因为IP限制不能登陆

		ERR_GP_LIST_PART = 9,// 正在发送用户信息
		ERR_GP_LIST_FINISH = 10,// 发送用户信息完毕

		ERR_GP_USER_LOGON = 11,		// 用户已经登陆
		ERR_GP_USERNICK_EXIST = 12,	// 昵称已经存在
		ERR_GP_USER_BAD = 13,		// 账号密码形式不正确

		ERR_GP_IP_FULL = 14,		// IP地址连接已满

		ERR_GP_LOCK_SUCCESS = 15,	// 锁定账号成功
		ERR_GP_ACCOUNT_HAS_LOCK = 16,// 账号已经被该玩家锁定
		ERR_GP_UNLOCK_SUCCESS = 17,	// 解锁成功
		ERR_GP_NO_LOCK = 18,		// 该账户没被锁定
		ERR_GP_CODE_DISMATCH = 19,	// 验证码不匹配
		ERR_GP_ACCOUNT_LOCKED = 20,	// 账号已经被锁定
		ERR_GP_ERROR_DUOKAI = 21,	// 多开分数异常
		ERR_GP_AREA_CANNOT_LOGON = 22,// 地区受限不能登陆

		ERR_GP_USER_NOT_EXIST = 30,		// 该玩家尚未注册游戏
		ERR_GP_USER_OVERDATE = 31,		// 该玩家账号被保留

		ERR_GP_DATABASE_FUNC_ERROR = 32,// 数据库异常，请联系管理员
		ERR_GP_DATABASE_RETURN_ERROR = 33,// 数据库异常，请联系管理员
		ERR_GP_LIST_BEGIN = 34,

		ERR_GP_USER_LOCKED_BY_PWD = 100,// 用户因为密码错误过多被锁定
		ERR_GP_PWD_ERR_WITH_CHANCE_CNT = 101,// 密码错误，还有n次机会
		ERR_GP_TOO_MANY_USER_IN_ONE_COM = 102,// 一台机器登录过多用户

		ERR_GP_NOT_CONN_CENTER_SRV = 801,// 无法连接中心数据库
		ERR_GP_DB_IN_PACEKT_ERR = 802,// 数据库输入包错误
		ERR_GP_DB_EXEC_SP_FAILED = 803,// 执行存储过程失败
		ERR_GP_DB_DIS_HANDLE_FAILED = 804,// 该连接句柄已经断开
		ERR_GP_DB_NOT_FIND_CONFIG_INFO = 805,// 无法找到数据库配置信息
	}

	public enum ERR_FG_LOGON_Z_RESULTS
	{
		ERR_GP_ERROR_UNKNOW = 0,// 未知错误
		ERR_GP_LOGON_SUCCESS = 1,// 登录成功
		ERR_GP_USER_NO_FIND = 2,// 该用户不存在
		ERR_GP_USER_PASS_ERROR = 3,// 输入的密码错误
		ERR_GP_USER_VALIDATA = 4,// 该用户已经被管理员冻结
		ERR_GP_USER_IP_LIMITED = 5,// 该用户被限制在特定IP段
		ERR_GP_USER_EXIST = 6,// 该用户已经登陆
		ERR_GP_PASS_LIMITED = 7,// 该类型用户不可登陆游戏

		ERR_GP_IP_NO_ORDER = 8,// 因为IP限制不能登陆

		ERR_GP_LIST_PART = 9,// 正在发送用户信息
		ERR_GP_LIST_FINISH = 10,// 发送用户信息完毕

		ERR_GP_USER_LOGON = 11,		// 用户已经登陆
		ERR_GP_USERNICK_EXIST = 12,	// 昵称已经存在
		ERR_GP_USER_BAD = 13,		// 账号密码形式不正确

		ERR_GP_IP_FULL = 14,		// IP地址连接已满

		ERR_GP_LOCK_SUCCESS = 15,// 锁定账号成功
		ERR_GP_ACCOUNT_HAS_LOCK = 16,// 账号已经被该玩家锁定
		ERR_GP_UNLOCK_SUCCESS = 17,// 解锁成功
		ERR_GP_NO_LOCK = 18,// 该账户没被锁定
		ERR_GP_CODE_DISMATCH = 19,// 验证码不匹配
		ERR_GP_ACCOUNT_LOCKED = 20,	// 账号已经被锁定
		ERR_GP_ERROR_DUOKAI = 21,	// 多开分数异常
		ERR_GP_AREA_CANNOT_LOGON = 22,// 地区受限不能登陆

		/// <summary>
		/// ERR_GP_PWD_EMPTY (23) exists only in this enum, not in ERROR_CODE.
		/// </summary>
		ERR_GP_PWD_EMPTY = 23,
		ERR_GP_USER_LOCKED_BY_PWD = 100,// 用户因为密码错误过多被锁定
		ERR_GP_PWD_ERR_WITH_CHANCE_CNT = 101,// 密码错误，还有n次机会
		ERR_GP_TOO_MANY_USER_IN_ONE_COM = 102,// 一台机器登录过多用户
	}


	/// <summary>
	/// Only Success is numbered, so the rest count up from 50, ending with DeskIsFull at 68 (for
	/// example, SameIP is 54).
	/// </summary>
	public enum ERR_GR_SIT_RESULTS
	{
		Success = 50,				// 坐下成功
		GameIsBegin,				// 该位置游戏已经开始
		HasPeople,					// 已经有玩家
		PassError,					// 密码错误
		SameIP,						// 有相同IP地址
		HighNetCut,					// 用户网络质量和系统比太差
		LowerExp,					// 用户经验小于桌子最小经验
		HigherExp,					// 用户经验大于桌子最大经验
		NotWelcome,					// 游戏等级对用户不欢迎
		NotEnoughExp,				// 不具有该游戏等级需要的经验值
		CannotLeave,				// 不能离开游戏
		NotThisPosition,			// 不是由该位置去的游戏等级
		GameIsEnd,					// 游戏已经结束
		LowerWalletMoney,			// 钱包金币数量不够
		JoinLoading,				// 因为他处于异步处理状态需要延迟进入用户
		SameIP3,					// 三个人相同的IP除外地址
		SameIP4,					// 四个人相同的IP除外地址
		NotWatch,					// 不允许围观
		DeskIsFull,					// 桌子已满，没有多余的位置可以坐下
	}

	public struct FlashUserInfo
	{
		public int dwUserID;
	}

	/// <summary>
	/// Implicit numbering gives NONE 0, NOTE 1, OPENPRIZE 2, ACCONT 3, WAIT 4 and MAX 5. XIAZHU and
	/// ACCOUNT are aliases for 1 and 3, so MAX still counts only five distinct states.
	/// </summary>
	public enum GAME_STATE
	{
		STATE_NONE = 0,				// 无状态
		STATE_NOTE,					// 下注状态
		STATE_OPENPRIZE,			// 开奖状态
		STATE_ACCONT,				// 结算状态
		STATE_WAIT,					// 等待
		STATE_MAX,
		STATE_XIAZHU = STATE_NOTE,	// 下注状态
		STATE_ACCOUNT = STATE_ACCONT,	// 结算状态
	}

	/// <summary>
	/// No member has an initializer, so the values run 0 to 3 in declaration order; GameState_Init
	/// is 3, not 0.
	/// </summary>
	public enum GameState1
	{
		GameState_FishQun,		//游戏空群
		GameState_FishZhen,		//游戏报阵
		GameState_Jiesuan,		//游戏结算
		GameState_Init,			//游戏初始状态
	}

	/// <summary>
	/// The first seven fields repeat GameStation_Head exactly, 13 bytes under Pack = 1, so that
	/// head can be read from the front of any GameStateData struct. Compared with OpenPrize, this
	/// struct adds PrizeSelect and drops mSpecial.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateData_Account
	{
		public byte bStation;
		public byte iVersion;
		public byte iVersion2;
		public byte bDeskStation;
		public int iLeftTick;
		public int iTick;
		public byte ShowHead;
		[MyType( 15 )]
		public int[] SelfAreaNotes;
		public int SelfTotalNotes;
		[MyType( 5 )]
		public int[] Chip;
		[MyType( 15 )]
		public byte[] Base;

		[MyType( 20 )]
		public byte[] ResultList;
		public int ResultCount;
		public byte PrizeIndex;
		public byte PrizeZXH;
		public byte PrizeSpecial;
		public byte PrizeRoadIndex;
		public int WinMoney;
		public byte PrizeSelect;
		public int mPrizePoint;
	}

	/// <summary>
	/// After the shared 13-byte head, this struct holds the player's per-area notes and total, then
	/// the chip, base and result-list fields that the Account and OpenPrize structs also have.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateData_Note
	{
		public byte bStation;
		public byte iVersion;
		public byte iVersion2;
		public byte bDeskStation;
		public int iLeftTick;
		public int iTick;
		public byte ShowHead;
		[MyType( 15 )]
		public int[] SelfAreaNotes;
		public int SelfTotalNotes;
		[MyType( 5 )]
		public int[] Chip;
		[MyType( 15 )]
		public byte[] Base;

		[MyType( 20 )]
		public byte[] ResultList;
		public int ResultCount;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateData_OpenPrize
	{
		public byte bStation;
		public byte iVersion;
		public byte iVersion2;
		public byte bDeskStation;
		public int iLeftTick;
		public int iTick;
		public byte ShowHead;
		[MyType( 15 )]
		public int[] SelfAreaNotes;
		public int SelfTotalNotes;
		[MyType( 5 )]
		public int[] Chip;
		[MyType( 15 )]
		public byte[] Base;

		[MyType( 20 )]
		public byte[] ResultList;
		public int ResultCount;
		public byte PrizeIndex;
		public byte PrizeZXH;
		public byte PrizeSpecial;
		[MyType( 4 )]
		public byte[] mSpecial;
		public byte PrizeRoadIndex;
		public int WinMoney;
		public int mPrizePoint;
	}

	/// <summary>
	/// Unlike the other three GameStateData structs, this one has no SelfAreaNotes or
	/// SelfTotalNotes, so Chip directly follows the 13-byte head.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateData_Wait
	{
		public byte bStation;
		public byte iVersion;
		public byte iVersion2;
		public byte bDeskStation;
		public int iLeftTick;
		public int iTick;
		public byte ShowHead;
		[MyType( 5 )]
		public int[] Chip;
		[MyType( 15 )]
		public byte[] Base;

		[MyType( 20 )]
		public byte[] ResultList;
		public int ResultCount;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateUpdate
	{
		/// <summary>
		/// A byte followed by an int packs to 5 bytes, with Tick at offset 1.
		/// </summary>
		public byte iState;
		public int Tick;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateUpdate_Note
	{
		public byte iState;
		public int Tick;

		[MyType( 15 )]
		public byte[] Base;
	}

	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStateUpdate_OpenPrize
	{
		public byte iState;
		public int Tick;
		public byte PrizeIndex;
		public byte PrizeSpecial;
		/// <summary>
		/// Four special bytes fall between PrizeSpecial and PrizeZXH, so a reader expecting
		/// GameStateData_Account's field order would mis-align from here on.
		/// </summary>
		[MyType( 4 )]
		public byte[] mSpecial;
		public byte PrizeZXH;
		public int PrizePoint;
		public int WinLoseMoney;

	}

	/// <summary>
	/// Layout is four bytes, two ints and one byte: 4 + 8 + 1 = 13 bytes under Pack = 1.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct GameStation_Head
	{
		public byte bStation;
		public byte iVersion;
		public byte iVersion2;
		public byte bDeskStation;
		public int iLeftTick;
		public int iTick;
		public byte ShowHead;
	}

	/// <summary>
	/// Numbering starts at 1, so the members run 1 to 5 and 0 is not a named task type.
	/// </summary>
	public enum GameTaskTypes
	{
		_task_type_playtimes = 1,//玩牌次数
		_task_type_win_times,//赢牌次数
		_task_type_special_card,//大必赔牌型成就
		_task_type_nt_super,//超级坐庄成就
		_task_type_base_crazy,//庄闲 尾随成就
	}

	/// <summary>
	/// Five Int32 fields give a fixed 20-byte header with no padding.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	public struct IPC_Head_t
	{
		public Int32 wDataSize;
		public Int32 wMainCmdID;
		public Int32 wSubCmdID;
		public Int32 wHandleCode;
		public Int32 wVersion;
	}

	/// <summary>
	/// Values are numbered one by one from 0 to 21 with no gaps or repeats.
	/// </summary>
	public enum LOGIN_ERROR_TYPE
	{
		ERR_GR_ERROR_UNKNOW = 0,//未知错误
		ERR_GR_LOGON_SUCCESS = 1,// 登录成功
		ERR_GR_USER_NO_FIND = 2,// 该用户不存在
		ERR_GR_USER_PASS_ERROR = 3,// 输入的密码错误
		ERR_GR_USER_VALIDATA = 4,// 该用户已经被管理员冻结
		ERR_GR_USER_IP_LIMITED = 5,// 该用户被限制在特定IP段
		ERR_GR_IP_NO_ORDER = 6, //相同IP地址的登陆序号不对应
		ERR_GR_ONLY_MEMBER = 7,//本房间需要会员
		ERR_GR_IN_OTHER_ROOM = 8,//有游戏在进行
		ERR_GR_ACCOUNTS_IN_USE = 9,//帐号相同的用户已在房间
		ERR_GR_PEOPLE_FULL = 10,//房间满了
		ERR_GR_LIST_PART = 11,//列表
		ERR_GR_LIST_FINISH = 12,
		ERR_GR_STOP_LOGON = 13,//本房间暂停登陆
		ERR_GR_NOMONEY = 14,//少于最小进入金额
		ERR_GR_MATCH_LOGON = 15, //比赛已经开始
		ERR_GR_TIME_OVER = 16,//不在用户允许服务时间内
		ERR_GR_USER_LOCK = 17,//锁定错误
		ERR_GR_GM_LOCK = 18,//锁定错误
		ERR_GR_LAWLESS = 19,//不正常的IP
		ERR_GR_MAXMONEY = 20,//超出房间最大限制
		ERR_GR_USERLEVEL= 21, //您的vip等级不够 
	}

	public enum MAIN_MSG_TYPE
	{
		/// <summary>
		/// Several main IDs share numbers: 180 is also MDM_GM_GAME_NOTIFY, 150 is also
		/// MDM_GM_GAME_FRAME, and 101 is used by both MDM_GR_USER_LIST and MDM_GP_LIST.
		/// </summary>
		IPC_MAIN_GAMEMASSAGE = 180,
		IPC_FRAME_GAMEMASSAGE = 150,
		MDM_CONNECT = 1,
		IPC_MAIN_QUEUE = 13,
		IPC_MAIN_USERINFO = 10,
		IPC_MAIN_GAMEBASEINFO = 8,
		IPC_MAIN_HEART = 7,
		/// <summary>
		/// In hex, 50331655 is 0x3000007, alongside the other large IDs here written as 0x1000002,
		/// 0x2000005 and similar.
		/// </summary>
		IPC_MAIN_ACTIVE_CHONGZHI = 50331655,

		IPC_MAIN_LEVELMSG = 22,
		IPC_MAIN_BANK = 17,


		// 免费储值
		MDM_WEB_MAIN_ID = 300, // Web服务器mainID // 配对消息
		MDM_GR_MONEY = 107, // 大厅与游戏房间之间钱交换 //配对消息
		MDM_GP_MONEY = 0x1000002,	// 大厅与大厅之间钱交换		//配对消息

		MDM_GP_RANK = 117, // 排行榜			//配对消息
		MDM_GP_PROP = 140, // 道具			//配对消息
		MDM_GP_MAQ_MSG = 0x1000004, // 系统广播消息	//配对消息

		MDM_GR_SOCKET_CLOSE = 120, // 用户切断网络把客户端关闭
		MDM_GP_LOGON = 100, // 登录消息			//配对消息
		MDM_GR_USER_ACTION = 102, // 用户动作		//配对消息
		MDM_GR_ROOM = 103,	//房间消息				//配对消息
		MDM_GM_GAME_FRAME = 150, // 游戏架子消息
		MDM_GR_PROP = 160, // 道具				//配对消息
		MDM_GR_USER_LIST = 101, // 用户列表		//配对消息
		MDM_GP_USERREFLASH	= 113,	// 更新用户基本信息		//配对消息
		MDM_GM_GAME_NOTIFY = 180,	// 游戏消息			//配对消息

		MDM_GR_LEVEL = 0x1000008,//等级系统消息

		MDM_GR_TASKDAILY = 118,	// 每日任务					//配对消息


		MDM_GR_PAO_DIAN = 0x2000009,
		MDM_GR_PLAYMATE_MSG = 0x2000005,

		MDM_GR_VIP = 0x1000009,		//VIP相关消息

		MDM_GP_LIST = 101,

		MDM_GP_PLAYER_2_GM = 121, //玩家发送到控制端消息 
	}

	/// <summary>
	/// Values 0 to 3 run in the order speed up, constant speed, slow down, stop.
	/// </summary>
	public enum MOVE_CAR_STATE
	{
		CAR_SPEEDUP = 0, // 加速				// 代号0
		CAR_SPEEDCN = 1, // 匀速				// 代号1
		CAR_SPEEDDOWN = 2, // 减速			// 代号2
		CAR_STOP = 3, //停止				// 代号3
	}
}
