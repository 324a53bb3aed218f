/*
 * 所有游戏通用的常量定义
 * **/

using System;
using System.Runtime.InteropServices;

namespace Game_12201100
{
    /******登陆消息类型********/
    public enum LOGIN_ERROR_TYPE
    {
        ERR_GR_ERROR_UNKNOW = 0,
        ERR_GR_LOGON_SUCCESS = 1,       //加载成功
        ERR_GR_USER_NO_FIND,            //用户名称没有发现
        ERR_GR_USER_PASS_ERROR,         //用户名称密码错误
        ERR_GR_USER_VALIDATA,           //用户需要验证
        ERR_GR_USER_IP_LIMITED,         //用户IP受限制
        ERR_GR_IP_NO_ORDER,             //IP不受限（没有预约）
        ERR_GR_ONLY_MEMBER,             //只有会员才能进该游戏室
        ERR_GR_IN_OTHER_ROOM,           //玩家已经在早前游戏室
        ERR_GR_ACCOUNTS_IN_USE,         //此应用中的账户正在使用中
        ERR_GR_PEOPLE_FULL,             //<登陆事件>游戏桌旁人数已满
        ERR_GR_LIST_PART,               //数据包到达，仍有数据未发来
        ERR_GR_LIST_FINISH,             //数据表全部发完
        ERR_GR_STOP_LOGON,              //游戏结束
        ERR_GR_NOMONEY,                 //身上金币钱不足
        ERR_GR_MATCH_LOGON,				// 比赛场
        ERR_GR_TIME_OVER,				// 房间服务已经结束服务
        ERR_GR_USER_LOCK,				//个人帐号冻结
        ERR_GR_GM_LOCK,					//GM管理员帐号冻结
        ERR_GR_LAWLESS,					// 管理员不能多手登陆
        ERR_GR_MAXMONEY,               //金币大于房间指定值
        ERR_GR_USERLEVEL                //用户等级不符合条件

    };

    public enum GameState1
    {
        GameState_FishQun,
        GameState_FishZhen,
        GameState_Jiesuan,
        GameState_Init
    }

    /******游戏完成效果********/
    public enum ERR_GR_SIT_RESULTS
    {
        Success = 50,   //成功进入游戏	
        GameIsBegin,	//游戏已开始，不可逃跑/不可坐下
        HasPeople,		//该座位已有人就座
        PassError,		//桌子密码错误
        SameIP,			//不同的IP（开启了防作弊）
        HighNetCut,		//高连断率
        LowerExp,		//经验低于限制
        HigherExp,		//经验高于限制
        NotWelcome,		//该桌拒绝该玩家进入
        NotEnoughExp,	//该玩家经验不足，禁止玩家退出（GW程序用）
        CannotLeave,	//某种原因导致禁止离桌-少年
        NotThisPosition,//某种原因导致禁止入桌－元老
        GameIsEnd,		//游戏已经结束，又没有逃跑，故不提示结算
        LowerWalletMoney, //钱包的钱低于要求
        JoinLoading,	//正在加载数据
        SameIP3,		//玩家IP地址有和桌子相同
        SameIP4,		//3个区域中有2个区域IP地址相同
        NotWatch,		// 不能观战，只能旁观
        DeskIsFull		// 桌子已满,不给开局
    };

    //GameID=12201100

    #region Struct

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct UserBetInfo
    {
        public Int32 nCount;
    }
    #endregion
}
