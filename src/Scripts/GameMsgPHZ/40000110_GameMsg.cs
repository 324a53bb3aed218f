/*
 * Declares a reduced set of types for one more fish-shooting game: the message-code enum, the
 * config struct, the part-bomb upload, the robot hit report and the fish trace. The enum has the
 * same members with the same values as Game_40000108's, only ordered differently. Client codes sit
 * under 0x1000 and server codes under 0x2000, paired by low bits.
 */
namespace Game_40000110
{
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


        //机器人
        SUB_S_ROBOT_SHOOT = 0x20000013, //机器人开炮数据包
        SUB_C_ROBOT_HIT_FISH = 0x10000014, //机器命中鱼数据包,（不管是否命中，发送方向）

    };

    /// <summary>
    /// fishTypeBaseMul is marked 26 here, one fewer than Game_40000108's 27. The fields around it
    /// match, including the trailing iTipBaoJiMoney.
    /// </summary>
    public struct CMD_S_CONFIG_INFO
    {
        public short nCannonLevelValSize;       //炮台等级数量
        [MyType(10)]
        public int[] nCannonLevelValList;       //炮台等级值列表
        [MyType(10)]
        public short[] nCannonShowNumList;      //炮台显示数值列表
        public int nBulletCountInSereen;        //屏幕内子弹数量
        [MyType(26)]
        public Game_Fish.tagFishBaseCfgItem[] fishTypeBaseMul;  //鱼种类基础倍数
        public byte btFixTimes;
        public short iClientNotOperateTipTimes; //客户端未操作提示时间
        public short iClientExitTimes;          //客户端退出时间
        public int iClientLessMoneyTip;         //客户端金币不足提示
        public int iTipBaoJiMoney;
    };

    public struct CMD_C_PartBombKilledList //上传爆鱼列表
    {
        public uint dwBombFishID;        //爆炸鱼ID
        public short nListCount;		//分数列表数量
    };

    /// <summary>
    /// Declared internal, so only the same assembly can use it. btRobotChairID comes first,
    /// followed by the bullet, fish and net position.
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
    /// All five kind fields are single bytes, each 0 to 255, placed ahead of dwFishID.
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
}
