/*
 * Client request codes share this enum with server message codes, so a name lookup from M finds
 * either kind. A value alone is not unique: two members are 1.
 */
namespace Game_40000104
{
    /// <summary>
    /// 游戏消息的辅助 ID。客户端的请求按这些值发出；服务器的消息在线上是 ASS_GAME_TYPE 里同名的 32 位 ID，
    /// 登记时用这里 16 位的编码 (0x20NN 对应线上的 0x200000NN)，M 收到消息时按名字换过来
    /// </summary>
    public enum MsgAssistId
    {
        /// <summary>
        /// Has the same value, 1, as SUB_C_GET_SCENE; only the main ID in the comments separates
        /// the two requests.
        /// </summary>
        SUB_C_GET_BASE_INFO = 1,                    //取游戏基本信息 (MSG_MAIN_GAME)
        SUB_C_GET_SCENE = 1,                        //取场景，准备游戏 (MSG_MAIN_BUYU)
        SUB_C_RESET_SYS_TIME = 0x1004,              //收到配置后重设系统时间
        SUB_C_QUIT_GAME = 0x1005,                   //退出游戏 (MSG_MAIN_GAME)
        SUB_C_LXJT_SetCaptureFishList = 0x1000000E, //龙啸九天：上传捕获的鱼

        /// <summary>
        /// Breaks the 0x20NN pattern of the server codes below, so its registration code is plain
        /// 2.
        /// </summary>
        SUB_S_GAME_SCENE = 2,
        SUB_S_USER_SHOOT = 0x2001,
        SUB_S_HIT_FISH = 0x2002,
        SUB_S_FISH_CAPTURED_COUNT = 0x2003,
        SUB_S_MONEY_NOTIFY = 0x2005,
        SUB_S_CONFIG_INFO = 0x2006,
        SUB_S_CHANGE_SCENE = 0x2007,
        SUB_S_TRACE_POINT = 0x2008,
        SUB_S_LOCK_FISH_NOTIFY = 0x2009,
        SUB_S_SPECIAL_TRACE1 = 0x200A,
        SUB_S_SPECIAL_TRACE2 = 0x200B,
        SUB_S_CANNON_EN_ZL = 0x200C,
        SUB_S_SEND_PARTBOMB_KILLED_LT = 0x200D,
        SUB_S_LXJT_GET_CAPTURE_FISH_LIST = 0x200E,
        SUB_S_LXJT_DO_CAPTURE_FISH = 0x200F,
        SUB_S_BAOXIANG_HIT_FISH = 0x2010,
        SUB_S_BAOXIANG_BALL_BAOZHA = 0x2011,
        SUB_S_TIANE_HIT_FISH = 0x2012,
        SUB_S_ROBOT_SHOOT = 0x2013,
    }
}
