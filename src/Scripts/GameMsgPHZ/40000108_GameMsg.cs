/*
 * Declares the message codes and data structs for another fish-shooting game: scene, config,
 * shooting, hits, locks, money notices, fish traces, scene change, capture counts, robot shots and
 * part-bomb lists. Client codes carry the 0x1000 prefix and server codes the 0x2000 prefix, paired
 * by low bits for shoot, hit, lock, capture and part-bomb, while SUB_S_GAME_SCENE is 2. Compared
 * with Game_40000104, the treasure-hunt, treasure-box and swan codes and all platform types are
 * absent.
 */
namespace Game_40000108
{
    /// <summary>
    /// Each value is explicit, so placing the robot codes before the part-bomb codes changes no
    /// value. The decimal server codes follow the 0x2000 pattern; for example, 536870917 is
    /// 0x20000005.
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

        //机器人
        SUB_S_ROBOT_SHOOT = 0x20000013, //机器人开炮数据包
        SUB_C_ROBOT_HIT_FISH = 0x10000014, //机器命中鱼数据包,（不管是否命中，发送方向）

        SUB_C_SEND_PARTBOMB_KILLED_LT = 0x1000000D, //炸鱼	//上传爆鱼列表
        SUB_S_SEND_PARTBOMB_KILLED_LT = 0x2000000D, //炸鱼  //服务器下发炸鱼列表

    };

    public struct CMD_S_GameScene
    {
        public byte btCureSeaSceneKind;  //当前场景

        public byte btStatus;   //当前炮台状态
    };

    /// <summary>
    /// fishTypeBaseMul is marked 27 here, and iTipBaoJiMoney is added after iClientLessMoneyTip.
    /// This layout therefore differs from Game_40000104's, which marks 30 entries and has no
    /// trailing field.
    /// </summary>
    public struct CMD_S_CONFIG_INFO
    {
        public short nCannonLevelValSize;       //炮台等级数量
        [MyType(10)]
        public int[] nCannonLevelValList;       //炮台等级值列表
        [MyType(10)]
        public short[] nCannonShowNumList;      //炮台显示数值列表
        public int nBulletCountInSereen;        //屏幕内子弹数量
        [MyType(27)]
        public Game_Fish.tagFishBaseCfgItem[] fishTypeBaseMul;  //鱼种类基础倍数
        public byte btFixTimes;
        public short iClientNotOperateTipTimes; //客户端未操作提示时间
        public short iClientExitTimes;          //客户端退出时间
        public int iClientLessMoneyTip;         //客户端金币不足提示
        public int iTipBaoJiMoney;
    };

    public struct CMD_S_CannonEnergyAndZhongli
    {
        public byte wChairID;      //椅子ID
        public byte btFlag;
    };

    public struct CMD_S_UserShoot
    {
        public byte wChairID;      //椅子ID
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
    /// The client side of a hit carries only the bullet, the fish and the net position. Chair,
    /// kinds, score and cannon index come back in CMD_S_HitFish.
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

    public struct CMD_C_LockFish
    {
        public uint dwFishID;      //锁定的鱼
        public byte btLock;        //0.解锁，其他值锁定
    }


    //通知分数结构
    public struct CMD_S_MONEY_NOTIFY
    {
        public byte wChairID;      //椅子ID
        public int iMoney;
    };

    public struct FishTracePoint
    {
        public short nInitX;      //初始X
        public short nInitY;              //初始Y
        public short nSpead;              //速度        
    };

    /// <summary>
    /// All five kind bytes come before dwFishID. iBaseMul is a signed 32-bit int and nInitCount a
    /// short.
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

    public struct CMD_S_FishSpecialTrace1                 //特殊鱼组1域活动鱼
    {
        public byte btFishKind;  //鱼种类

        public uint dwStartFishID;               //起始一般鱼ID

        public short nFishCount;			//鱼的数量
        public short nFishDistance;			//鱼间隔
        public short nInitCount;			//一批中的第几个鱼
    };

    /// <summary>
    /// Holds three separate uint fish IDs: dwFishID, dwStartFishID and dwRedFishID.
    /// btTotalCircleCount is a byte, capped at 255.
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
    /// iListCount is a signed int, while each CMD_S_CptrFishItem carries its per-kind count as a
    /// uint.
    /// </summary>
    public struct CMD_S_CptrFishInfo //捕获信息
    {
        public int iWinMoney;	//奖励金额
        public int iListCount;	//列表数量
    };
    public struct CMD_S_CptrFishItem
    {
        public byte btFishKind;
        public uint wFishCount;
    };
    /// <summary>
    /// Declared internal, so only the same assembly can build it. The ushort bullet ID, up to
    /// 65535, covers the 9999 wrap in its comment.
    /// </summary>
    internal struct CMD_C_RobotHitFishFromUser
    {
        public byte btRobotChairID;                //人物椅子ID
        public ushort dwBulletID;           //子弹ID，至多9999，9999后只得自己再从0开始计数
        public uint dwFishID;             //鱼ID
        public short nCaptureNetX;       //捕捉鱼的网的位置
        public short nCaptureNetY;       //捕捉鱼的网的位置
    };

    internal struct CMD_S_RobotShoot
    {
        public byte btRobotChairID;                //人物椅子ID
        public short fAngle;           //角度
        public byte btCannonLevelIndex;                 //炮台等级 0--4  5档炮由客户端控制层次
        public ushort dwBulletID;           //子弹ID，至多9999，9999后只得自己再从0开始计数
        public byte btProcUserChairID;                //后台椅子ID
    };
    /// <summary>
    /// nListCount is a short, so one upload can announce up to 32767 entries.
    /// </summary>
    public struct CMD_C_PartBombKilledList //上传爆鱼列表
    {
        public uint dwBombFishID;        //爆炸鱼ID
        public short nListCount;		//分数列表数量
    };
    /// <summary>
    /// Places btFishKind between dwBulletID and dwBombFishID. That makes it differ field by field
    /// from Game_40000104's CMD_S_PartBombKilledList, which has no kind field.
    /// </summary>
    internal struct CMD_S_PartBombKilledList //服务器下发炸鱼列表
    {
        public byte btChairID;             //椅子ID
        public ushort dwBulletID;        //子弹ID
        public byte btFishKind;          //鱼种类	
        public uint dwBombFishID;        //爆炸鱼ID
        public int iFishScore;         //鱼分数
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型
        public short nListCount;		//分数列表数量
    };
}
