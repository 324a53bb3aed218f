/*
 * Lists the sub-command codes of game 40000102. SUB_C_ codes have 0x1 as their top hex digit and
 * SUB_S_ codes 0x2, and a matching pair shares the low digits, as with 0x10000001 and 0x20000001
 * for a shot. SUB_S_GAME_SCENE = 2 stands outside that scheme.
 */
using System;                               // enum
using System.Runtime.InteropServices;       // StructLayout

namespace Game_40000102
{
    public enum ASS_GAME_TYPE
    {
        SUB_S_GAME_SCENE = 2,					///游戏场景
        
        SUB_C_USER_SHOOT = 0x10000001,	    // 用户射击一发子弹
        SUB_S_USER_SHOOT = 0x20000001,
        SUB_C_HIT_FISH = 0x10000002,	    // 击中目标
        SUB_S_HIT_FISH = 0x20000002,
        SUB_S_CONFIG_INFO = 0x20000006,
        SUB_S_CHANGE_SCENE = 0x20000007,	    // 切换场景
        SUB_S_MONEY_NOTIFY = 0x20000005,	    // 通知金币不足
        SUB_S_TRACE_POINT = 0x20000008,	    // 轨迹点定位

        SUB_S_SPECIAL_TRACE1 = 0x2000000A,	// 特殊轨迹头鱼出现通知
        SUB_S_SPECIAL_TRACE2 = 0x2000000B,	// 特殊轨迹头鱼出现通知
        SUB_S_CANNON_EN_ZL  = 0x2000000C,   // 服务器通知收到zhongli/ccanenergy

        SUB_C_LOCK_FISH = 0x10000009,	    // 锁定鱼通知
        SUB_S_LOCK_FISH_NOTIFY = 0x20000009,	    // 锁定鱼通知 可能包含了自动锁定

        SUB_C_GET_CAPTURE_INFO = 0x10000003,	    // 请求开启捕获截图
        SUB_S_FISH_CAPTURED_COUNT = 0x20000003,	    // 捕获鱼类统计

        SUB_S_ROBOT_SHOOT = 0x20000013,
        SUB_C_ROBOT_HIT_FISH = 0x10000014,
    }
}
