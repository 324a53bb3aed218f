//登录失败(100/6)的提示，下标为 dwHandleCode，顺序同 LOGIN_ERROR_TYPE
public static class Constant
{
    /// <summary>
    /// Each message's position is its code, so the entries must keep this order and any new code
    /// goes at its own index. The 22 entries cover codes 0 to 21; a code outside that range throws
    /// IndexOutOfRangeException when used as an index. Entries 1, 11 and 12 report success or list
    /// progress rather than errors, but they still fill their slots.
    /// </summary>
    public static readonly string[] ERR_RP_STRING = new string[]
    {
        "未知错误",                                 // 0  ERR_GR_ERROR_UNKNOW
        "登录成功",                                 // 1  ERR_GR_LOGON_SUCCESS
        "查找不到对应用户",                         // 2  ERR_GR_USER_NO_FIND
        "用户密码错误",                             // 3  ERR_GR_USER_PASS_ERROR
        "用户效验失败",                             // 4  ERR_GR_USER_VALIDATA
        "用户IP受限制",                             // 5  ERR_GR_USER_IP_LIMITED
        "不是网吧特惠用户的IP",                     // 6  ERR_GR_IP_NO_ORDER
        "该游戏只允许会员登录",                     // 7  ERR_GR_ONLY_MEMBER
        "用户已处在房间中",                         // 8  ERR_GR_IN_OTHER_ROOM
        "用户正在使用中,用户不允许登录",            // 9  ERR_GR_ACCOUNTS_IN_USE
        "房间已满",                                 // 10 ERR_GR_PEOPLE_FULL
        "游戏部分列表完成",                         // 11 ERR_GR_LIST_PART
        "游戏列表全部完成",                         // 12 ERR_GR_LIST_FINISH
        "游戏已经停止登录",                         // 13 ERR_GR_STOP_LOGON
        "游戏币少于房间的最低限制",                 // 14 ERR_GR_NOMONEY
        "比赛场,非会员",                            // 15 ERR_GR_MATCH_LOGON
        "时间到,不能登录",                          // 16 ERR_GR_TIME_OVER
        "用户被锁定",                               // 17 ERR_GR_USER_LOCK
        "GM 不允许玩家进入游戏",                    // 18 ERR_GR_GM_LOCK
        "违规行为不能登录",                         // 19 ERR_GR_LAWLESS
        "请求登录的玩家多余此房间容纳",             // 20 ERR_GR_MAXMONEY
        "玩家身份低于房间登录要求",                 // 21 ERR_GR_USERLEVEL
    };
}
