/*
 * Declares the payloads for game 40000102's shot, hit, lock, scene change, fish path, capture
 * count and config messages. None of them carries a StructLayout attribute, so each uses C#'s
 * default sequential layout, in which Marshal aligns every field to its own size and pads the end.
 * In CMD_C_UserShoot, for example, two 16-bit fields and a Byte take 5 bytes, which Marshal rounds
 * up to a 6-byte struct.
 */
using System;                               // enum
using System.Runtime.InteropServices;       // StructLayout

namespace Game_40000102
{
    // 用户射击一发子弹
    public struct CMD_C_UserShoot
    {
        public UInt16 dwBulletID;
        public Int16 fAngle;
        public Byte byCannonLevelIndex;        // 炮台级别    
    };

    // 击中目标
    public struct CMD_C_HitFish			//需要同步
    {
        public UInt16 dwBulletID;           // 子弹的ID
        public UInt32 dwFishID;
        public Int16 nCaptureNetX;
        public Int16 nCaptureNetY;
    };
    /// <summary>
    /// Has the same fields as CMD_C_HitFish with btRobotChairID in front. Under default alignment
    /// dwBulletID moves from offset 0 to offset 2, while dwFishID stays at 4 and both structs are
    /// 12 bytes.
    /// </summary>
    internal struct CMD_C_RobotHitFishFromUser			//需要同步
    {
        public Byte btRobotChairID;						//机器人ID
        public UInt16 dwBulletID;           // 子弹的ID
        public UInt32 dwFishID;
        public Int16 nCaptureNetX;
        public Int16 nCaptureNetY;
    };
    public struct CMD_S_CannonEnergyAndZhongli		//发给用户的volte充电／重力消息
    {
        public Byte wChairID;//p物理编号
        public Byte btFlag;//1:
    };

    public struct CMD_S_ChangeScene
    {
        public Byte CureSeaSceneKind;				// 当前场景类别
        public Byte bLToR;							//游戏场景方向
        [MyTypeAttribute(30)]
        public Byte[] szTraceFile;					//轨迹配置文件名
        public Int32 szFileVersion;				// 鱼群文件的版本号
    };

    // 通知轨迹定位
    public struct CMD_S_FishTrace
    {
        public Byte btFishKind;
        public Byte FishKindGroup1;
        public Byte FishKindGroup2;
        public UInt32 dwFishID;
        public Int16 nInitCount;
    };

    public struct CMD_S_FishSpecialTrace1
    {
        public Byte btFishKind;
        public UInt32 dwStartFishID;						// StartFishID
        public Int16 nFishCount;						// 生成鱼群数量
        public Int16 nFishDistance;						// 鱼群间隔时间
        public Int16 nInitCount;		// nInitCount兼容客户端
    };

    public struct CMD_S_FishSpecialTrace2
    {
        public UInt32 dwFishID;
        public Byte btFishKind;
        public UInt32 dwStartFishID;						// StartFishID
        public Int16 nFishCountEveryCircle;
        public Byte btTotalCircleCount;//转了几圈
        public UInt32 dwRedFishID;
        public Int16 nCenterPX;//位置
        public Int16 nCenterPY;
        public Int16 nSpead;//转的速度

    };

    public struct CMD_S_CptrFishInfo
    {
        public int iWinMoney;			//捕鱼赢金币数
        public int iListCount;//为last，当前最后一个数据前，在加几个item。为0，数据包里一个item都没有。
    };

    // 单种鱼死亡数量
    public struct CMD_S_CptrFishItem
    {
        public Byte btFishKind;		//鱼种类
        public UInt32 wFishCount;	//该种鱼的死亡数
    };

    //　玩家配置消息包
    public struct CMD_S_CONFIG_INFO
    {
        /// <summary>
        /// The two lists have room for 10 cannon levels, and fishTypeBaseMul has room for 30
        /// entries of Game_Fish.tagFishBaseCfgItem.
        /// </summary>
        public Int16 nCannonLevelValSize;		//各个等级炮台对应的价值
        [MyTypeAttribute(10)]
        public Int32[] nCannonLevelValList;		//各个等级炮台对应的价值列表
        [MyTypeAttribute(10)]
        public Int16[] nCannonShowNumList;		//各个等级炮台对应的价值列表
        public Int32 nBulletCountInSereen;
        [MyTypeAttribute(30)]
        public Game_Fish.tagFishBaseCfgItem[] fishTypeBaseMul; //鱼种类对应配置参数列表
        public Byte btFixTimes;						//捕获倍数
        public Int16 iClientNotOperateTipTimes;
        public Int16 iClientExitTimes;
        public Int32 iClientLessMoneyTip;
    };

    /// <summary>
    /// A Byte after the UInt32 gives 8 bytes under default alignment, 5 of them used.
    /// </summary>
    public struct CMD_C_LockFish
    {
        public UInt32 dwFishID;
        public Byte btLock;
    };
}
