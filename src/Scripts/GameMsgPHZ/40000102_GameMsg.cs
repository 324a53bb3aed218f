/*
 * Declares the shared value types for one fish-shooting game: a four-value GameState enum and
 * plain structs for scene state, shots, hits, fish locks, money notices, trace start points and
 * robot shots. No methods are declared. Shots, hits and locks carry chair, bullet and fish
 * identifier fields, and the structs share nothing else. Unlike the namespaces after it, it has no
 * message-code enum.
 */
namespace Game_40000102
{
    /// <summary>
    /// Each value is set explicitly, so GameState_Init stays 3 even though it is declared last. A
    /// default GameState is 0, which is GameState_FishQun, not GameState_Init.
    /// </summary>
    public enum GameState
    {
        GameState_FishQun = 0,    //鱼阵（鱼群）
        GameState_FishZhen = 1,     //鱼阵（鱼阵）
        GameState_Jiesuan = 2,            //结算
        GameState_Init = 3

    };

    public struct CMD_S_GameScene
    {
        public byte btCureSeaSceneKind;  //当前场景

        public byte btStatus;  //当前炮台状态
    };

    //--下列结构是游戏数据相关结构------------------------------------------------------------------------
    //交换用结构
    public struct HitSubFishItem
    {
        public uint dwFishID;     //鱼ID
        public byte btFishKind;     //鱼种类
        public int iFishScore;    //鱼分数
    };

    public struct CMD_S_UserShoot
    {
        public byte wChairID;      //椅子ID
        public short fAngle;       //角度
        public byte byCannonLevelIndex;     //炮台等级
        public ushort dwBulletID;   //子弹ID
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
        public int iFishScore;         //鱼分数
        public short nCaptureNetX;       //捕捉鱼的网的位置X
        public short nCaptureNetY;       //捕捉鱼的网的位置Y
        public byte byCannonLevelIndex;  //子弹类型
        public short nFloatFishCount;    //閃現魚trace2控制
    };
    //锁定
    public struct CMD_S_LockFish
    {
        public byte wChairID;      //椅子ID
        public uint dwFishID;      //锁定的鱼
        public byte btLock;        //0.解锁，其他值锁定
    };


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

    internal struct CMD_S_RobotShoot
    {
        public byte btRobotChairID;                //人物椅子ID
        public short fAngle;           //角度
        public byte btCannonLevelIndex;                 //炮台等级 0--4  5档炮由客户端控制层次
        /// <summary>
        /// A ushort runs from 0 to 65535, so the 9999 limit in the field's comment fits well inside
        /// the type.
        /// </summary>
        public ushort dwBulletID;           //子弹ID，至多9999，9999后只得自己再从0开始计数
        public byte btProcUserChairID;                //后台椅子ID
    };
}
