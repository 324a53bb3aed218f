/*
 * Holds the numeric sub-IDs of this game's messages as plain enum values. A value such as
 * SUB_S_FISHTRACE + 2 is reached by adding to a member, so it has no member of its own.
 */
namespace Game_40000106
{
    /// <summary>
    /// 游戏消息的辅助ID（服务端下发的和客户端请求的）
    /// </summary>
    public enum GameMsg
    {
        /// <summary>
        /// 1 + 1 = 2 is also the value of SUB_S_GAME_SCENE, so the value alone does not tell these
        /// two apart.
        /// </summary>
        SUB_S_PAO_DIAN_POP = 1,                             //跑点弹出计时，+1 领取金币
        SUB_S_GAME_SCENE = 2,                               //场景
        SUB_S_USER_SHOOT = 0x20000001,                      //开炮
        SUB_S_HIT_FISH = 0x20000002,                        //命中鱼
        SUB_S_CPTRFISHINFO = 0x20000003,                    //捕鱼数量
        SUB_S_USER_INFO = 0x20000005,                       //发分调整
        SUB_S_CONFIG_INFO = 0x20000006,                     //生成配置
        SUB_S_CHANGE_SCENCE = 0x20000007,                   //切换场景
        /// <summary>
        /// With the offsets in the note, the values are 0x20000008 + 2 = 0x2000000A and 0x20000008
        /// + 3 = 0x2000000B, and neither is a member here.
        /// </summary>
        SUB_S_FISHTRACE = 0x20000008,                       //轨迹鱼，+2 单条线大鱼，+3 网鱼
        SUB_S_LOCK_FISH = 0x20000009,                       //锁定鱼
        SUB_S_NOTIFY_CANON_ENERGY_AND_ZHONGLI = 0x2000000C, //炮的能量
        SUB_S_ROBOT_SHOOT = 0x20000013,                     //机器人开炮
        SUB_C_REQUEST_GAME_CONFIG = 150,                    //请求游戏信息（主ID）
        SUB_C_HELJIQIREN_SEND = 180,                        //同意开始（主ID）
        SUB_C_REQUEST_FISHTRACE = 0x2000009,                //跑点（主ID）
    }
}
