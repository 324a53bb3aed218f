/*
 * A subclass registers itself as NetWServer's current game manager, sends messages through
 * NetWServer's W socket and overrides the empty virtual hooks that NetWServer calls on room
 * events. GameBase_StartListenData must run after the game's assets load: it registers the
 * manager, sets IsListenData and then notifies NetWServer. UserInfos and IsListenData are
 * NonSerialized, so Unity does not save them with the component.
 */
using System;

/// <summary>
/// 所有游戏管理类的基类：在房间(W 服务器)中收发游戏消息；房间里的用户变化由 NetWServer 调用下面的 Action_* 通知游戏
/// </summary>
public class GameBase : CommonBase
{
    /// <summary>
    /// 一张桌子最多的人数
    /// </summary>
    public const int MAX_DESK_PEOPLE = 8;

    /// <summary>
    /// 同桌的玩家，按方位(GetFishPlayerDirection)或座位号索引，null 为空位
    /// </summary>
    [NonSerialized]
    public SUserBaseInfo[] UserInfos = new SUserBaseInfo[MAX_DESK_PEOPLE];

    /// <summary>
    /// 游戏加载完成，开始接收游戏消息
    /// </summary>
    [NonSerialized]
    public bool IsListenData = false;

    #region 游戏调用
    /// <summary>
    /// 登记为正在进行的游戏
    /// </summary>
    public void GameBase_Init()
    {
        // Overwrites any earlier manager, so the last game to call this is the one registered.
        NetWServer.Instance.GameManager = this;
    }

    /// <summary>
    /// 游戏资源加载完毕：开始接收同桌玩家和游戏消息
    /// </summary>
    public void GameBase_StartListenData()
    {
        // Registers first, so NetWServer.GameManager already points here when OnGameStartListen
        // runs.
        GameBase_Init();
        IsListenData = true;
        NetWServer.Instance.OnGameStartListen();
    }

    /// <summary>
    /// 收到游戏场景，关闭游戏加载界面
    /// </summary>
    public void GameBase_HideGameLoadingScene()
    {
        Loading.Instance.HideLoadingGame();
    }

    /// <summary>
    /// 离开游戏：起立，回到桌子列表
    /// </summary>
    public void GameBase_QuitGame()
    {
        NetWServer.Instance.QuitGame();
    }

    /// <summary>
    /// Sends a message that carries only the main and assistant IDs.
    /// </summary>
    public void SendGameData(int mainID, int assistantID)
    {
        NetWServer.Instance.WServerSocket.SendData(mainID, assistantID);
    }

    public void SendGameData(byte[] data, int mainID, int assistantID)
    {
        NetWServer.Instance.WServerSocket.SendData(data, mainID, assistantID);
    }

    public void SendGameData<T>(T t, int mainID, int assistantID) where T : struct
    {
        NetWServer.Instance.WServerSocket.SendData<T>(t, mainID, assistantID);
    }

    /// <summary>
    /// 座位号对应的方位：自己坐在对面(后一半座位)时，画面旋转半圈
    /// </summary>
    public int GetFishPlayerDirection(int deskStation)
    {
        // Example: with 4 seats half is 2, and if you sit at seat 2, seat 0 maps to (0+2)%4 = 2,
        // seat 3 maps to 1 and your own seat maps to 0. From seat 1, every seat maps unchanged.
        int deskPeople = (int)NetWServer.Instance.CurrentRoomInfo.uDeskPeople;
        int half = deskPeople / 2;
        // The half > 0 check skips the modulo when the room reports 0 or 1 seats, which avoids a
        // division by zero when there are 0 seats.
        if (half > 0 && MyUserInfo.iDeskStation >= half)
        {
            return (deskStation + half) % deskPeople;
        }
        return deskStation;
    }
    #endregion

    #region 房间通知
    /// <summary>
    /// 游戏的平台消息(跑点)
    /// </summary>
    public virtual void HandlePaoDian(NetMessageHead headStruct, byte[] mainData)
    {
    }

    /// <summary>
    /// 同桌玩家坐下(包括自己)
    /// </summary>
    public virtual void Action_UserSit(SUserBaseInfo userInfo)
    {
    }

    /// <summary>
    /// 同桌玩家离开
    /// </summary>
    public virtual void Action_UserLeft(SUserBaseInfo userInfo)
    {
    }

    public virtual void Action_UserCut(int deskStation)
    {
    }

    public virtual void Action_UserAgree(MSG_GR_R_UserAgree msg)
    {
    }

    /// <summary>
    /// 自己的金币等信息有变化
    /// </summary>
    public virtual void Action_RefleshUserInfo(SUserBaseInfo userInfo)
    {
    }

    public virtual void Action_ShowUserInfo()
    {
    }

    public virtual void Action_UpateExpLevel(MSG_GR_UpdateLevel updateExpLevelInfo)
    {
    }

    /// <summary>
    /// 钱不够，被踢出房间
    /// </summary>
    public virtual void Action_NoMoneyTickRoom()
    {
    }

    /// <summary>
    /// 钱不够的提示
    /// </summary>
    public virtual void Action_NO_MONEY_NOTI_GAME()
    {
    }

    /// <summary>
    /// 被服务器请出游戏
    /// </summary>
    public virtual void Action_LeftGame()
    {
    }

    public virtual void Action_Requeue()
    {
    }

    public virtual void Action_Join_Queue()
    {
    }

    public virtual void Action_ResetBGVolume()
    {
    }

    /// <summary>
    /// 游戏中从银行取出 money
    /// </summary>
    public virtual void CheckBankMoney(int money)
    {
    }
    #endregion

    /// <summary>
    /// 辅助ID 写成 uint 的游戏消息(捕鱼的 SubGameId)
    /// </summary>
    public void SendGameData<T>(T t, int mainID, uint assistantID) where T : struct
    {
        // The explicit cast picks the int overload; in the default unchecked context it keeps the
        // bit pattern, so IDs such as 0x10000014 pass through unchanged.
        SendGameData<T>(t, mainID, (int)assistantID);
    }
}
