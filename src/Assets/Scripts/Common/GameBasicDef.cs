/// <summary>
/// Result codes for room login and quick registration, plus a logger target type. LOGIN_ERROR_TYPE
/// numbers its members implicitly from 0, so inserting a member shifts every later value.
/// QuickRegistResultStatus gives each value explicitly and lists them out of numeric order.
/// </summary>
public enum LOGIN_ERROR_TYPE
{
    ERR_GR_ERROR_UNKNOW = 0,                                //  未知错误
    ERR_GR_LOGON_SUCCESS,                                   //  登录成功
    ERR_GR_USER_NO_FIND,                                    //  查找不到对应用户
    ERR_GR_USER_PASS_ERROR,                                 //  用户密码错误
    ERR_GR_USER_VALIDATA,                                   //  用户效验失败
    ERR_GR_USER_IP_LIMITED,                                 //  用户IP受限制
    ERR_GR_IP_NO_ORDER,                                     //  不是网吧特惠用户的IP
    ERR_GR_ONLY_MEMBER,                                     //  该游戏只允许会员登录
    ERR_GR_IN_OTHER_ROOM,                                   //  用户已处在房间中
    ERR_GR_ACCOUNTS_IN_USE,                                 //  用户正在使用中,用户不允许登录
    ERR_GR_PEOPLE_FULL,                                     //  房间已满
    ERR_GR_LIST_PART,                                       //  游戏部分列表完成
    ERR_GR_LIST_FINISH,                                     //  游戏列表全部完成
    ERR_GR_STOP_LOGON,                                      //  游戏已经停止登录
    /// <summary>
    /// Implicit numbering makes this 14: counting from ERR_GR_ERROR_UNKNOW = 0,
    /// ERR_GR_LOGON_SUCCESS is 1 and the last member, ERR_GR_USERLEVEL, is 21.
    /// </summary>
    ERR_GR_NOMONEY,                                         //  游戏币少于房间的最低限制
    ERR_GR_MATCH_LOGON,                                     //  比赛场,非会员
    ERR_GR_TIME_OVER,                                       //  时间到,不能登录
    ERR_GR_USER_LOCK,                                       //  用户被锁定
    ERR_GR_GM_LOCK,                                          //  GM 不允许玩家进入游戏
    ERR_GR_LAWLESS,                                          //  违规行为不能登录
    ERR_GR_MAXMONEY,                                        //  请求登录的玩家多余此房间容纳
    ERR_GR_USERLEVEL,                                         //  玩家身份低于房间登录要求
}

public enum QuickRegistResultStatus
{
    /// <summary>
    /// No member has value 4 or 5, so those numbers cast to unnamed values. The listed order, for
    /// example 9 after 7 at the end, does not follow the numbers.
    /// </summary>
    ASS_ERR_SUCCESS = 0,
    ASS_ERR_REG_WRONG_USER_NAME = 1,
    ASS_ERR_REG_NAME_IS_NULL = 2,
    ASS_ERR_REG_PWD_IS_NULL = 3,
    ASS_ERR_REG_WRONG_NICK_NAME = 8,
    ASS_ERR_IP_LIMIT_COUNT_FULL = 12,
    ASS_ERR_NOT_EXTERNSION = 11,
    ASS_ERR_ID_CARD_IS_USERD = 10,
    ASS_ERR_EMAIL_HAVE_USED = 6,
    ASS_ERR_RECOMMERDER_NOT_EXIST = 7,
    ASS_ERR_USER_NAME_EXIST = 9,
}

public enum LoggerType
{
    LOG_CLIENT = 0,
    LOG_SERVICE = 1,
}
