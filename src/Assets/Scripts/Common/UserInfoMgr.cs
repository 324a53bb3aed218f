/*
 * Gives one lazily created instance whose UserList turns the room users held in
 * NetWServer.Instance.DicRoomUsers into GameUser objects.
 */
using System.Collections.Generic;

/// <summary>
/// 房间里的玩家列表(NetWServer 收到的房间玩家)
/// </summary>
public class UserInfoMgr
{
    private static UserInfoMgr instance;

    public static UserInfoMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserInfoMgr();
            }
            return instance;
        }
    }

    public List<GameUser> UserList
    {
        get
        {
            List<GameUser> list = new List<GameUser>();
            // A new list is built on every read, so changes to it never reach DicRoomUsers. bBoy
            // becomes byte 1 for true and 0 for false.
            foreach (SUserBaseInfo user in NetWServer.Instance.DicRoomUsers.Values)
            {
                list.Add(new GameUser { uiUserID = (uint)user.uiUserID, szNickName = user.szNickName, bBoy = (byte)(user.bBoy ? 1 : 0), iDeskNO = user.iDeskNO, iDeskStation = user.iDeskStation });
            }
            return list;
        }
    }
}
