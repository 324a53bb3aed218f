/*
 * Declares the message codes and data structs for one fish-shooting game, followed by
 * platform-level types for login errors, user state, seating, banking, transfers, rankings and VIP
 * rewards. In ASS_GAME_TYPE every SUB_C_ code starts 0x1000 and every SUB_S_ code except
 * SUB_S_GAME_SCENE starts 0x2000. Shoot, hit, lock, capture-info, part-bomb and treasure-hunt
 * pairs share their low bits. The structs hold fields only, with no methods. Every array field is
 * null in a default-constructed instance until something assigns it.
 */
namespace Game_40000104
{
    /// <summary>
    /// Every member has an explicit value, so declaration order does not matter: SUB_S_MONEY_NOTIFY
    /// is 536870917, which is 0x20000005, yet it follows 536870919, which is 0x20000007. The
    /// decimal-only server codes follow the same 0x2000 pattern; for example, 536870918 is
    /// 0x20000006.
    /// </summary>
    public enum ASS_GAME_TYPE
    {
        SUB_S_GAME_SCENE = 2,  //场景
        SUB_S_CONFIG_INFO = 536870918, //生成配置
        SUB_S_CHANGE_SCENE = 536870919,  // 大小地图调整消息
        SUB_S_MONEY_NOTIFY = 536870917,  //发分调整
        //轨迹鱼
        SUB_S_TRACE_POINT = 536870920,
        //开炮
        SUB_C_USER_SHOOT = 0x10000001, //268435457开炮数据包->//--配置工具生成的发射类型值
        SUB_S_USER_SHOOT = 0x20000001, //536870913开炮数据包->//--配置工具生成的反回类型值
        //命中鱼
        SUB_C_HIT_FISH = 0x10000002, //268435458命中鱼数据包->//--配置工具生成的发射类型值
        SUB_S_HIT_FISH = 0x20000002, //536870914命中鱼数据包->//--配置工具生成的反回类型值
        //命中鱼活动鱼
        SUB_S_SPECIAL_TRACE1 = 0x2000000A, //536870922域活动鱼
        SUB_S_SPECIAL_TRACE2 = 0x2000000B, //含鳄鱼王 (只有鳄鱼王)
        SUB_S_CANNON_EN_ZL = 0x2000000C,
        SUB_C_LOCK_FISH = 0x10000009,
        SUB_S_LOCK_FISH_NOTIFY = 0x20000009, //锁定鱼类

        SUB_C_GET_CAPTURE_INFO = 0x10000003,    //获得玩家捕捉鱼记录
        SUB_S_FISH_CAPTURED_COUNT = 0x20000003,    //鱼捕捉数量

        SUB_C_SEND_PARTBOMB_KILLED_LT = 0x1000000D, //炸鱼	//上传爆鱼列表
        SUB_S_SEND_PARTBOMB_KILLED_LT = 0x2000000D, //炸鱼  //服务器下发炸鱼列表

        SUB_S_LXJT_GET_CAPTURE_FISH_LIST = 0x2000000E, //大海寻宝	//服务器下发捕获鱼信息
        SUB_C_LXJT_SET_CAPTURE_FISH_LIST = 0x1000000E, //大海寻宝	//上传捕获的鱼信息
        SUB_S_LXJT_DO_CAPTURE_FISH = 0x2000000F,      //大海寻宝	//服务器下发实际捕获信息

        SUB_S_BAOXIANG_HIT_FISH = 0x20000010,       //宝藏鱼被击中	//发送击中鱼的消息
        SUB_S_BAOXIANG_BALL_BAOZHA = 0x20000011,      //宝球爆炸消息	//发送爆炸宝球的位置和宝球获得的金币数
        //天鹅
        SUB_S_TIANE_HIT_FISH = 0x20000012,      //天鹅被击中  	//发送被击中的天鹅后获得的金币
        //机器人
        SUB_S_ROBOT_SHOOT = 0x20000013, //机器人开炮数据包
        /// <summary>
        /// The robot codes do not pair by low bits the way the other requests and replies do:
        /// SUB_S_ROBOT_SHOOT ends in 0x13, while this client code ends in 0x14.
        /// </summary>
        SUB_C_ROBOT_HIT_FISH = 0x10000014, //机器命中鱼数据包,（不管是否命中，发送方向）
    };

    /// <summary>
    /// Both fields are unsigned 32-bit. Every ASS_GAME_TYPE value is positive and below 2^31, up to
    /// 0x20000013, so any of them fits in bDataType.
    /// </summary>
    public struct AssistantHead
    {
        public uint uSize;
        public uint bDataType;
    };

    public struct CMD_S_GameScene
    {
        public byte btCureSeaSceneKind;  //当前场景

        public byte btStatus;   //当前炮台状态
    };

    /// <summary>
    /// nCannonLevelValSize is a field of its own. Nothing in the struct ties it to the count of 10
    /// marked on the two cannon lists below.
    /// </summary>
    public struct CMD_S_CONFIG_INFO
    {
        public short nCannonLevelValSize;       //炮台等级数量
        [MyType(10)]
        public int[] nCannonLevelValList;       //炮台等级值列表
        [MyType(10)]
        public short[] nCannonShowNumList;      //炮台显示数值列表
        public int nBulletCountInSereen;        //屏幕内子弹数量
        /// <summary>
        /// This mark is 30 here. The struct of the same name is marked 27 under Game_40000108 and
        /// 26 under Game_40000110, so a config body has to be read with the struct from its own
        /// game's namespace.
        /// </summary>
        [MyType(30)]
        public Game_Fish.tagFishBaseCfgItem[] fishTypeBaseMul;  //鱼种类基础倍数
        public byte btFixTimes;
        /// <summary>
        /// Both client timing fields are 16-bit signed, so each holds at most 32767. This struct
        /// gives no unit for them.
        /// </summary>
        public short iClientNotOperateTipTimes; //客户端未操作提示时间
        public short iClientExitTimes;          //客户端退出时间
        public int iClientLessMoneyTip;         //客户端金币不足提示
    };

    public struct CMD_S_CannonEnergyAndZhongli
    {
        public byte wChairID;      //椅子ID
        public byte btFlag;
    };

    /// <summary>
    /// Compared with CMD_C_UserShoot, the server form adds wChairID at the front and moves
    /// dwBulletID to the end. The client puts dwBulletID first, then fAngle and byCannonLevelIndex.
    /// </summary>
    public struct CMD_S_UserShoot
    {
        public byte wChairID;      //椅子ID
        /// <summary>
        /// fAngle is a 16-bit integer, not a floating-point value, so a fractional angle has to be
        /// converted before it is stored. Its range is -32768 to 32767.
        /// </summary>
        public short fAngle;       //角度
        public byte byCannonLevelIndex;     //炮台等级
        public ushort dwBulletID;   //子弹ID
    };

    public struct CMD_C_UserShoot
    {
        public ushort dwBulletID;   //子弹ID
        public short fAngle;       //角度
        public byte byCannonLevelIndex;     //炮台等级
    };

    //--下列结构是游戏数据相关结构------------------------------------------------------------------------
    //交换用结构
    public struct HitSubFishItem
    {
        public uint dwFishID;     //鱼ID
        public byte btFishKind;     //鱼种类
        public int iFishScore;    //鱼分数
    };
    //服务器命中鱼
    public struct CMD_S_HitFish
    {
        public byte wChairID;      //椅子ID
        public ushort dwBulletID;        //子弹ID
        public uint dwFishID;            //一般鱼ID
        public byte btFishKind;          //一般鱼种类
        public byte FishKindGroup1;      //组鱼种类1
        public byte FishKindGroup2;      //组鱼种类2
        public byte FishKindGroup3;      //组鱼种类3
        public byte FishKindGroup4;      //组鱼种类4
        public int iFishScore;         //鱼分数
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型
        public short nFloatFishCount;    //閃現魚trace2控制
    };

    /// <summary>
    /// The client hit report holds only the bullet, the fish and the net position. Chair, fish
    /// kinds, score and cannon index appear only in CMD_S_HitFish.
    /// </summary>
    public struct CMD_C_HitFish
    {
        public ushort dwBulletID;        //子弹ID
        public uint dwFishID;            //一般鱼ID
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
    };
    //锁定
    public struct CMD_S_LockFish
    {
        public byte wChairID;      //椅子ID
        public uint dwFishID;      //锁定的鱼
        public byte btLock;        //0.解锁，其他值锁定
    };

    /// <summary>
    /// This is CMD_S_LockFish without wChairID. It matches the SUB_C_LOCK_FISH and
    /// SUB_S_LOCK_FISH_NOTIFY codes, which share low bits 0x09.
    /// </summary>
    public struct CMD_C_LockFish
    {
        public uint dwFishID;      //锁定的鱼
        public byte btLock;        //0.解锁，其他值锁定
    }


    public struct ASS_WEB_RECHARGE
    {
        public int iUserID;
        public int iTreasureChange;
    };


    //通知分数结构
    public struct CMD_S_MONEY_NOTIFY
    {
        public byte wChairID;      //椅子ID
        public int iMoney;
    };

    /// <summary>
    /// All three fields are 16-bit signed, so the start coordinates and the speed each stay within
    /// -32768 to 32767.
    /// </summary>
    public struct FishTracePoint
    {
        public short nInitX;      //初始X
        public short nInitY;              //初始Y
        public short nSpead;              //速度        
    };

    /// <summary>
    /// Here the kind bytes come before dwFishID, while CMD_S_HitFish puts dwFishID before its
    /// kinds. The two layouts cannot be read with one field order.
    /// </summary>
    public struct CMD_S_FishTrace
    {
        public byte btFishKind;  //鱼种类

        public byte FishKindGroup1;      //组鱼种类1
        public byte FishKindGroup2;      //组鱼种类2
        public byte FishKindGroup3;      //组鱼种类3
        public byte FishKindGroup4;      //组鱼种类4

        public uint dwFishID;     //鱼ID

        public int iBaseMul;      //基础倍数
        public short nInitCount;			//一批中的第几个鱼
    };

    /// <summary>
    /// The struct has a single btFishKind, so every one of the nFishCount fish it describes shares
    /// that one kind.
    /// </summary>
    public struct CMD_S_FishSpecialTrace1                 //特殊鱼组1域活动鱼
    {
        public byte btFishKind;  //鱼种类

        public uint dwStartFishID;               //起始一般鱼ID

        public short nFishCount;			//鱼的数量
        public short nFishDistance;			//鱼间隔
        public short nInitCount;			//一批中的第几个鱼
    };

    /// <summary>
    /// Carries three separate uint fish IDs: dwFishID, dwStartFishID and dwRedFishID.
    /// btTotalCircleCount is a byte, capped at 255, while nFishCountEveryCircle is a short.
    /// </summary>
    public struct CMD_S_FishSpecialTrace2				//特殊鱼组2 含鳄鱼王 (只有鳄鱼王)
    {
        public uint dwFishID;         //鱼的ID
        public byte btFishKind;				//起始一般鱼种类
        public uint dwStartFishID;			//起始一般鱼ID
        public short nFishCountEveryCircle;		//每加速围一围的鱼数量
        public byte btTotalCircleCount;			//总共加速了几个围
        public uint dwRedFishID;					//红鳄鱼1ID
        public short nCenterPX;			//中心点X
        public short nCenterPY;			//中心点Y
        public short nSpead;				//速度
    };


    //---------------------
    public struct CMD_S_ChangeScene
    {
        public byte CureSeaSceneKind;      //场景类型
        public byte bLToR;                //备用  0表示从左到右 1表示从右到左    
        [MyType(30)]
        public byte[] szTraceFile;        //场景轨迹文件
        public int szFileVersion;

    };

    /// <summary>
    /// The upload names only the bomb fish and a short count, which goes up to 32767. The server
    /// form below adds chair, bullet, score, net position and cannon index.
    /// </summary>
    public struct CMD_C_PartBombKilledList //上传爆鱼列表
    {
        public uint dwBombFishID;        //爆炸鱼ID
        public short nListCount;		//分数列表数量
    };
    /// <summary>
    /// Declared internal, so only code in the same assembly can use it, unlike the public upload
    /// struct above.
    /// </summary>
    internal struct CMD_S_PartBombKilledList //服务器下发炸鱼列表
    {
        public byte btChairID;             //椅子ID
        public ushort dwBulletID;        //子弹ID
        public uint dwBombFishID;        //爆炸鱼ID
        public int iFishScore;         //鱼分数
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型
        public short nListCount;		//分数列表数量
    };
    //大海寻宝鱼

    public struct CMD_S_LXJT_GetCaptureFishList//服务器下发捕获鱼信息
    {
        public short nLeftFishRate;	//剩余鱼捕获几率(万分比)
        public byte btKindCount;	//种类数量
    };
    /// <summary>
    /// Because btFishCount is a byte, one upload can announce at most 255 sLxjtCatchFishInfo items.
    /// </summary>
    public struct CMD_C_LXJT_SetCaptureFishList //上传捕获的鱼信息
    {
        public byte btFishCount;	//种类数量，在btFishCount后联合发送所有结构体为sLxjtCatchFishInfo的listItem信息
    };
    /// <summary>
    /// Like the upload count, btFishCount here is a byte, so at most 255 CMD_S_CptrFishItem entries
    /// can be announced. The running money total is an int, while nCurTotalCaptureRate is only a
    /// short.
    /// </summary>
    public struct CMD_S_LXJT_DO_CAPTURE_FISH//服务器下发实际捕获信息
    {
        public byte btChairID;
        public short nCurTotalCaptureRate;//当前总中奖率
        public int iCurTotalCaptureMoney;//当前已获总收益
        public byte btIsEnd;//是否结束(1:结束,0:未结束)
        public byte btFishCount;	//种类数量，在btFishCount后联合发送所有结构体为CMD_S_CptrFishItem的listItem信息
    };

    /// <summary>
    /// iListCount is a 32-bit int, unlike the byte counts in the treasure-hunt structs above.
    /// </summary>
    public struct CMD_S_CptrFishInfo //捕获信息
    {
        public int iWinMoney;	//奖励金额
        public int iListCount;	//列表数量
    };
    public struct sLxjtCatchFishInfo //捕获信息
    {
        public uint dwFishIDList;        //批次编号
        public byte btFishKind;   //鱼种类
    };
    public struct CMD_S_CptrFishItem
    {
        public byte btFishKind;
        public uint wFishCount;
    };

    public struct UnReadEmailNotify
    {
        public int iUnReadCount;
        public int iFlag;
    };

    /// <summary>
    /// Carries two chair bytes, btRobotChairID and btProcUserChairID, around the shot fields. The
    /// ushort bullet ID, 0 to 65535, covers the 9999 wrap its comment describes.
    /// </summary>
    internal struct CMD_S_RobotShoot
    {
        public byte btRobotChairID;                //人物椅子ID
        public short fAngle;           //角度
        public byte btCannonLevelIndex;                 //炮台等级 0--4  5档炮由客户端控制层次
        public ushort dwBulletID;           //子弹ID，至多9999，9999后只得自己再从0开始计数
        public byte btProcUserChairID;                //后台椅子ID

    };

    /// <summary>
    /// Has the same bullet, fish and net-position fields as CMD_C_HitFish, with btRobotChairID in
    /// front. Like the robot shot, it is internal to the assembly.
    /// </summary>
    internal struct CMD_C_RobotHitFishFromUser
    {
        public byte btRobotChairID;                //人物椅子ID
        public ushort dwBulletID;           //子弹ID，至多9999，9999后只得自己再从0开始计数
        public uint dwFishID;             //鱼ID
        public short nCaptureNetX;       //捕捉鱼的网的位置
        public short nCaptureNetY;       //捕捉鱼的网的位置
    };

    /// <summary>
    /// Wraps a single byte array marked 5. In a default instance, data is null rather than five
    /// zero bytes.
    /// </summary>
    public struct BYTE_5
    {
        [MyType(5)]
        public byte[] data;
    }
    //打死的天鹅
    public struct CMD_S_TianEHitFish
    {
        public byte wChairID;      //椅子ID
        public ushort dwBulletID;        //子弹ID
        public uint dwFishID;            //一般鱼ID
        public byte btFishKind;          //一般鱼种类	
        public int iFishScore;         //鱼分数

        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型

        public byte btEveryShowCount;					//每次显示炮弹的数量
        [MyType(10)]
        public int[] iEveryShowScore;					//每个数量炮台的上显示的分数，超过10个只显示10个
    }

    //宝藏鱼被击中
    public struct CMD_S_BaoXiangHitFish
    {
        public byte wChairID;      //椅子ID
        public ushort dwBulletID;        //子弹ID
        public uint dwFishID;            //一般鱼ID
        public byte btFishKind;          //一般鱼种类	
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型
        public short nInitCount;		 //一批中的第几个鱼
    };

    //结算消息（宝球爆炸）
    public struct CMD_S_BaoXiangBallBaoZha
    {
        public byte wChairID;		//椅子ID
        public uint dwFishID;		//一般鱼ID
        public int iFishScore;		//鱼分数
        public byte byCannonLevelIndex;  //子弹类型
        public short nFishCount;		//用来标示的鱼ID
    };
    //上传充金币信息
    public struct MSG_WEB_EXCHANGE
    {
        public int iUserID;   //玩家ID
        public int iCostExchangBill;
        public int iAddGold;
    };
    /// <summary>
    /// szGwIP is kept as 50 raw bytes, not a string, so it has to be converted before it can be
    /// used as an address.
    /// </summary>
    public struct GwAddrInfo
    {
        [MyType(50)]
        public byte[] szGwIP;
        public int iPort;
    }

    #region 系统消息
    /// <summary>
    /// 系统消息
    /// </summary>
    public enum ERROR_CODE
    {
        ERR_GP_ERROR_UNKNOW = 0,
        ERR_GP_LOGON_SUCCESS = 1,     //《登陆》
        ERR_GP_USER_NO_FIND = 2,       //《登陆》用户不存在
        ERR_GP_USER_PASS_ERROR = 3,   //《登陆》用户密码错
        ERR_GP_USER_VALIDATA = 4,     //《登陆》用户不能登陆(第二次重复登陆)
        ERR_GP_USER_IP_LIMITED = 5,   //《登陆》IP限制
        ERR_GP_USER_EXIST = 6,        //《登陆》用户已存在
        ERR_GP_PASS_LIMITED = 7,      //《登陆》密码错数目限制
        ERR_GP_IP_NO_ORDER = 8,       //《登陆》这个IP没有登录次序！
        ERR_GP_LIST_PART = 9,	//《登陆》列表分发数据包
        ERR_GP_LIST_FINISH = 10,		//《登陆》列表传递完成
        ERR_GP_USER_LOGON = 11,	//《登陆》用户正在游戏中
        ERR_GP_USERNICK_EXIST = 12,	//《登陆》昵称已经被注册
        ERR_GP_USER_BAD = 13,	//《登陆》此帐号异常，请联系客服
        ERR_GP_IP_FULL = 14, //IP在线人数达到上限
        ERR_GP_LOCK_SUCCESS = 15,//帐号加锁成功。
        ERR_GP_ACCOUNT_HAS_LOCK = 16, //帐号已加锁
        ERR_GP_UNLOCK_SUCCESS = 17,   //帐号解锁成功
        ERR_GP_NO_LOCK = 18,//帐号未加锁
        ERR_GP_CODE_DISMATCH = 19, //锁码错误
        ERR_GP_ACCOUNT_LOCKED = 20, //帐号已加锁，请输入锁码解锁
        ERR_GP_ERROR_DUOKAI = 21,	//警告：您可能使用了多开功能，进行了同时游戏！你的游戏账户已经被锁定，请联系客服进行处理
        ERR_GP_AREA_CANNOT_LOGON = 22,   //地域禁止进入 

        //数据库操作
        ERR_GP_USER_NOT_EXIST = 30, //《数据操作》没有找到指定的项
        ERR_GP_USER_OVERDATE = 31,    //《数据操作》已经过期
        ERR_GP_DATABASE_FUNC_ERROR = 32, //《数据操作》调用失败
        ERR_GP_DATABASE_RETURN_ERROR = 33, //《数据操作》存储过程返回了一个错误

        ERR_GP_LIST_BEGIN = 34, //《数据操作》列表信息

        ERR_GP_USER_LOCKED_BY_PWD = 100, //5次输入昵称错误，帐号被密码加锁
        ERR_GP_PWD_ERR_WITH_CHANCE_CNT = 101, //输入昵称错误，还有εcount}次机会
        ERR_GP_TOO_MANY_USER_IN_ONE_COM = 102, //同一台电脑上登录的用户不能超过3个

        ERR_GP_NOT_CONN_CENTER_SRV = 801, //服务器未连接
        ERR_GP_DB_IN_PACEKT_ERR = 802, //数据库操作包数据发送失败
        ERR_GP_DB_EXEC_SP_FAILED = 803, //执行数据库存储过程失败
        ERR_GP_DB_DIS_HANDLE_FAILED = 804, //返回处理函数地址失败
        ERR_GP_DB_NOT_FIND_CONFIG_INFO = 805, //未找到配置文件
    };
    #endregion


    //---------------------
    public struct FlashUserInfo
    {
        //用户ID
        public int dwUserID;
    }

    /// <summary>
    /// USER_WATCH_SIT, 6, is declared before USER_DESK_AGREE, 5, and nothing has 7 to 19. Because
    /// the values are explicit, only the numbers count. Code that compares states numerically sees
    /// 20 and 21 above all the others.
    /// </summary>
    public enum USER_STATE
    {
        USER_NO_STATE = 0,   //没有状态
        USER_LOOK_STATE = 1,   //游戏中旁观状态，这时该值只存储在数据库里面
        USER_SITTING = 2,   //坐着状态,玩家坐在位置上
        USER_ARGEE = 3,   //已经同意游戏
        USER_WATCH_GAME = 4,   //旁观游戏
        USER_WATCH_SIT = 6,   //速玩模式玩家坐着旁观
        USER_DESK_AGREE = 5, 	//游戏桌可以开始游戏
        USER_CUT_GAME = 20,  //断线状态
        USER_PLAY_GAME = 21  //玩家开始游戏状态
    }

    //VIP进入房间VIRTUAL桌子消息

    public struct VIPVirtualPeople
    {
        public int iVipLevel;
        public int iPepoleNum;
    }
    public struct MSG_GR_GAME_BJL_VIRTUAL_DESK
    {
        public int iVirtualDeskCount;//报文头中的成员iVirtualDeskCount保存随后的结构体的个数 
        public int iDeskPeopleCount;//统计VIP房的人数 
    };
    //游戏状态信息
    public struct MSG_GR_DeskStation
    {
        public byte bDeskNo;          //桌子号码
        public uint uOwnerUserID;             //玩家拥有者ID
    };
    public struct MSG_GR_R_UserCut
    {
        public int dwUserID;                    //玩家I D
        public byte bDeskNO;							//游戏桌号
        public byte bDeskStation;						//游戏桌位置
    };

    public struct MSG_GR_R_UserSit
    {
        public int dwUserID;                    //玩家I D
        public byte bLock;							//是否锁定
        public byte bDeskIndex;						//桌子位置号
        public byte bDeskStation;						//游戏桌位置
        public byte bUserState;                     //玩家状态
        public byte bIsDeskOwner;					//是否是房间创建者
    };
    //刷新余额
    public struct MSG_GR_CheckMoney
    {
        public int dwUserID;             //用户ＩＤ
        public int dwCheckOut;           //取出金币
        public int dwMoneyInBank;                    //银行金币
        public int dwMoneyInRoom;                     //房间金币
    };


    //小区排行？
    public struct MSG_GR_RC_RANKING_REQ
    {
        public int iAreaID;    //小区id
    };

    //小区排行？
    public struct MSG_GR_RS_RANKING
    {
        public uint uUserID;			//用户ID
        public int nRank;				//排名
        public int nOtherValue;         //其他数值,附属
        public long nValue;				//排名数值
        [MyType(24)]
        public byte[] szNickName;        //昵称
        [MyType(128)]
        public byte[] szSignature;       //个性签名
        public int iSex;             //性别 0:保密	1:男	2:女
        public int iLevel;           //等级      
        public int iWalletMoney;                 //钱包数
    };

    //用户同意游戏
    public struct MSG_GR_R_UserAgree
    {
        public byte bDeskNO;							//游戏桌号
        public byte bDeskStation;						//游戏桌位置
        public byte bAgreeGame;							//同意标志 1:同意，0:不同意
    };

    public struct Msg_LevelReq
    {
        public int iUserID;   //玩家ID
    }
    //从大厅收到金币
    public struct MSG_GR_S_PHONE_REFLASH_USER_INFO
    {
        public int dwUserID;
        public int dwMoney;
        public int dwBank;
        public int dwTreasure;
        public int iExperience;            //经验值
        public int iExchangeBill;
        public int iLevel;
        public int iMaxExpVal;
        public int iVipLevel;
        public int iVipFace;
        public int iVipAnimation;
        public int iCurUseCarLevel;
    };
    /// <summary>
    /// Has the same twelve int fields, in the same order, as MSG_GR_S_PHONE_REFLASH_USER_INFO. As
    /// distinct struct types, one cannot be assigned to the other; a copy has to go field by field.
    /// </summary>
    public struct MSG_GP_USER_REFLASH
    {
        public int dwUserID;
        public int dwMoney;
        public int dwBank;
        public int dwTreasure;
        public int iExperience;            //经验值
        public int iExchangeBill;
        public int iLevel;
        public int iMaxExpVal;
        public int iVipLevel;
        public int iVipFace;
        public int iVipAnimation;
        public int iCurUseCarLevel;
    };
    //改变昵称成功广播
    public struct MSG_CHANGE_NICK
    {
        public uint uUserID;                //用户ID
        [MyType(20)]
        public byte[] szNick;                   //用户昵称
        public int uMoney;                 //用户金币
        public int uBank;					//银行金币
        public int dwExperience;            //经验值
        public int uLevel;                  //用户等级
        public byte byBoy;                   //用户性别
        public byte bChangeShow;              //是否改变展示物品
        [MyType(10)]
        public int[] arrShowID;                 //展示物品ID
        public uint uChangeStyle;          //展示类型 0.道具 1.其他物品 
        public int iVipLevel;                   //Vip等级
    };



    public struct MSG_GP_SR_GetRoomStruct
    {
        public uint uKindID;			//游戏类型ID
        public uint uNameID;			//房间名称ID
        public uint uSortID;			//房间类型ID
    };
    //检测金额回应(必须与MSG_GR_S_CheckMoney_Plus区分开来
    public struct MSG_GR_S_CheckMoney
    {
        public uint uCount;              //人数
        public int UserID;        //用户ID(列表)
    };

    //金流转账结构
    public struct MSG_TRANS_MONEY
    {
        [MyType(61)]
        public byte[] szDestName;                  //转账对象名称
        public uint uMoney;                //转账金额 
        [MyType(50)]
        public byte[] szMD5Pass;                  //加密密码
        [MyType(50)]
        public byte[] szCertifyCode;              //认证码
    };

    //转账返回结构
    public struct MSG_TRANS_MONEY_RES
    {
        public int iUserID;            //用户ID
        public int iDestUserID;        //目的用户ID
        [MyType(61)]
        public byte[] szSrcName;               //用户名称
        [MyType(61)]
        public byte[] szDestName;              //目的用户名称
        public uint uMoney;              //转账金额
        public int iTranTax;             //转账税收
    };
    //转账配置
    public struct MSG_MONEY_TRANS_CONFIG
    {
        public int iTransFlag;
        public int iTransMin;      //小额转账最小
        public int iTransTax;      //税率
    };

    //充值包，用于上传信息
    public struct TAG_PROP_BUY
    {
        public int dwUserID;     //玩家ID
        public int nPropID;        //道具ID
        public int iPropPayMoney;      //道具价格
        public int nPropBuyCount;     //道具购买数量 
        public int iPresentGold;       //赠送的金币数
        public int nIPC;           //是否IPC赠送 0为不是
    };
    public struct MSG_VIP_INFO_DATA_ITEM
    {
        public byte ucExpAddStatus;//经验增幅状态
        public int iCarUseLeftDays;//座驾剩余日期
    }
    /// <summary>
    /// vipListData is marked for 15 MSG_VIP_INFO_DATA_ITEM entries and is null until assigned.
    /// ucVipFace and ucVipAnimation are single bytes, 0 to 255.
    /// </summary>
    public struct MSG_S_REFRASH_VIP_INFO_RSP
    {
        public int iUserID;						//用户ID
        public int iVipLevel;					//vip等级
        public int iLevelTreasure;			//当前等级需要的累积经历
        public int iNexVipLevel;				//下一等级
        public int iNextLevelTreasure;		//下一等级需要的累积经历
        public int iRechangeNum;
        public int iDiamondRewardMomey;		//上次钻石的奖励
        public int iDiamondTrearsure;			//上次消费点数
        public byte ucGoldSpreeStatus;				//领金福利每日领取上限
        public byte ucDiamonSpreeStatus;			//领钻福利每日领取上限
        public byte ucVipFace;					//vip脸谱0不显示
        public byte ucVipAnimation;				//vip射速等级值，(0表示不显示
        public int iCurUseCarLevel;			//1表示二轮跑车，2表示皇家跑车，以后会更改为道具表中车辆道具ID
        [MyType(15)]
        public MSG_VIP_INFO_DATA_ITEM[] vipListData;	//vip列表
    }
    public struct MSG_C_REFRASH_VIP_INFO_REQ
    {
        public int iUserID;   //玩家ID
    }


    public struct MSG_GP_R_Logon_Failed
    {
        public int iPwdErrChance;
        [MyType(100)]
        public byte[] szErrReason;
    }
    //VIP,无尽金币连抽
    public struct MSG_C_OPEN_VIP_GOLDSPREE_REQ
    {
        public int iUserID;	//用户ID
    }
    public struct MSG_S_OPEN_VIP_GOLDSPREE_RSP
    {
        public int iResult;		//结果
        public int iVipLevel;	//vip等级
        public int iAmount;		//抽中数量0表示空奖
    }

    public struct MSG_S_OPEN_VIP_DIAMONDSPREE_RSP
    {
        public int iResult;	//结果
        public int iRewardMoney;	//奖励金额
        public int iDeductionTrearsure;
    }

    //领取无尽金币连抽奖励
    public struct MSG_S_OPEN_VIP_RECIVESPREET_RSP
    {
        public int iResult;		//结果
        public int iVipLevel;		//vip等级
        public int iWeaponPropID;	//炮弹ID，有炮弹类型就传32005
        public int iWeaponPropNum;	//炮弹数
        public int iShowPropID;
        public int iShowPropNum;
    }





    //全服玩家vip信息和vip1－10等级特权比较信息。
    public struct PRIVILEGE_ITERM
    {
        public int iVipLevel;      //vip等级，全服玩家vip信息，要包含0级vip信息。
        public int iVipSpreed;     //抽中可能的vip连抽次数
        public int iWeaponPropID;	//炮弹ID，有炮弹类型就传32005
        public int iShowPropID;
        public int iTreasure; //vip等级享受特权值
        public int iDiamondRewardMomey;//上次钻石的奖励
        public int iDiamondTrearsure;	//上次消费点数
        public int iAddExpVal;
        [MyType(120)]
        public byte[] szCarFunDesc;	//车辆特权描述
    }
    //VIP，领取无尽钻石连抽奖励，奖励1炮弹，2金币，3抽中
    public struct REWARD_GOLD_SPRESS_ITERM
    {
        public int iRewardType;	//奖励类型(1炮弹,2金币,3抽中)及车辆抽奖2
        public int iRewardAmount;	//奖励数量，若为1则表示连抽，奖励数量就=领取连抽的次数，iRewardType为2也为三个xml表配置
        public int iPropID;	//当iRewardType为1时，只有两个值32005表示炮弹,37000车辆钥匙==arrRewardType[iRewardType - 1]iRewardType为2则该字段废弃
        [MyType(16)]
        public byte[] szRewardDesc;	//奖励的描述
    }

    public struct MSG_GR_VipUserGameSettleCtrlWin
    {
        public int iUserID;	//用户ID
        public int iRoomID;	//房间ID
        public int iProctype;	//奖励类型
        public int iVipChangeMoney;	//该用户vip2获得的金币数
    }
}
