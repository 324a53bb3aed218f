/*
 * Holds only numeric message IDs, grouped by role: server assistant IDs, paodian IDs, the main ID,
 * client assistant IDs, entry requests, the ready ID and the lock flag.
 */
namespace Game_40000110
{
    /// <summary>
    /// 服务器发来的游戏消息的辅助ID(场景、配置、切场景、鱼的轨迹、开炮、打中鱼、能量炮、结算、锁定、机器人开炮、局部炸弹)
    /// </summary>
    public enum GameAssistantDefine : uint
    {
        ASS_GAME_PUBLIC = 2,
        /// <summary>
        /// Server assistant IDs are 0x20000000 plus a small number, and replies share that number
        /// with the matching SubGameCMD entry: fire 1, lock 9, bomb 0x0D.
        /// </summary>
        ASS_CONFIG = 0x20000006,
        ASS_CHANGE_SCENE = 0x20000007,
        ASS_SC_MONEY_NOTIFY = 0x20000005,
        ASS_SC_FISH_TRACE_MSG = 0x20000008,
        ASS_SC_FISH_INFOARRAY = 0x2000000A,
        ASS_SC_FISH_CIRCLETRACE = 0x2000000B,
        ASS_SC_BULLET_SHOOT = 0x20000001,
        ASS_SC_FISH_HIT_FISH = 0x20000002,
        ASS_SC_POWER = 0x2000000C,
        ASS_FISH_INFO = 0x20000003,
        ASS_SC_LOCK_FISH = 0x20000009,
        ASS_HANDLE_CODE_ROBOT_BULLET_SHOT = 0x20000013,
        ASS_RESPONE_BOMB_KILL_FISH_LT = 0x2000000D,
    }

    /// <summary>
    /// 跑点消息(主ID 0x2000009)的辅助ID
    /// </summary>
    public enum PaoDianAssistantDef : uint
    {
        ASS_PAODIAN_USERDATA = 1,
        ASS_PAODIAN_OPEN = 2,
    }

    /// <summary>
    /// 游戏消息的主ID
    /// </summary>
    public enum MdmFish
    {
        MDM_GF_GAME = 180,
    }

    /// <summary>
    /// 发给服务器的游戏消息的辅助ID：开炮、锁定鱼、请求结算、上传局部炸弹炸到的鱼
    /// </summary>
    public enum SubGameCMD
    {
        SUB_C_USER_FIRE = 0x10000001,
        SUB_C_LOCK_FISH = 0x10000009,
        SUB_C_QURAY_ACCOUNTS = 0x10000003,
        SUB_C_PART_BOMB_KILLED = 0x1000000D,
    }

    /// <summary>
    /// 进入游戏时的请求：场景信息(150, 1)、配置收到后的跑点请求(0x2000009, 1)、准备(180, 1)
    /// </summary>
    public enum FishMessageResponseType
    {
        ASS_GET_SCENE_INFO = 150,
        ASS_GET_GAME_INFO = 1,
        /// <summary>
        /// 0x2000009 has one zero fewer than ASS_SC_LOCK_FISH (0x20000009), so the two values
        /// differ; this one matches the paodian main ID.
        /// </summary>
        ASS_CONFIG_BASE = 0x2000009,
        /// <summary>
        /// 180 is the same value as MdmFish.MDM_GF_GAME.
        /// </summary>
        ASS_CONFIG_USER_READY = 180,
    }

    /// <summary>
    /// 准备(同意游戏)消息的辅助ID
    /// </summary>
    public enum GameDefine
    {
        MDM_GM_GAME_NOTIFY = 1,
    }

    /// <summary>
    /// 锁定鱼消息的锁定标志
    /// </summary>
    public enum LockState
    {
        Lock = 1,
    }
}
