/*
 * Shows one room level as a clickable item and, on click, enters a room of that level through the
 * owning UIRoom. RoomLevel and RoomManager are assigned from code rather than serialized.
 * ShowRoomInfo must run before a click so tempRoomList holds the level's rooms; OnClick then
 * applies the same choice as UIRoom: busiest room with at most 90 players, rejected as full at
 * 170.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoomItem : MonoBehaviour
{
    [System.NonSerialized]
    public int RoomLevel;
    public UILabel UILbl_LessMoneyEnter;
    public UISprite UISprite_RoomLevel;
    [System.NonSerialized]
    public UIRoom RoomManager;


    List<RoomInfo> tempRoomList = new List<RoomInfo>();
    // Use this for initialization
    void Start()
    {

    }

    public void ShowRoomInfo()
    {
        List<RoomInfo> roomList = HallManager.DicGameRoomList[HallManager.CurrentGameID];
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].iRoomLevel == RoomLevel)
            {
                tempRoomList.Add(roomList[i]);
            }
        }
        UISprite_RoomLevel.spriteName = "UI_Hall_RoomName_" + RoomLevel;
        // The label uses the first matching room's fee; a fee of 1 or less reads as no limit.
        if (tempRoomList.Count > 0)
        {
            if (tempRoomList[0].iLessMoney2Enter > 1)
            {
                UILbl_LessMoneyEnter.text = "入座：" + tempRoomList[0].iLessMoney2Enter + "币";
            }
            else
            {
                UILbl_LessMoneyEnter.text = "没有限制";
            }
        }
    }

    void OnClick()
    {
        Debug.Log("正在进入" + RoomLevel + "级别的房间！");
        if (tempRoomList.Count <= 0)
        {
            Debug.LogError("  房间为空，加入失败！CurrentGameID:" + HallManager.CurrentGameID);
            HallManager.Instance.ShowBoxMsg("房间为空，加入失败！");
            return;
        }

        tempRoomList.Sort(delegate(RoomInfo a, RoomInfo b)
            {
                return (b.uPeopleCount - b.uVirtualUser).CompareTo(a.uPeopleCount - a.uVirtualUser);
            });

        RoomInfo currentRoomInfo = null;
        uint PeopleCount = 0;
        // Stops at the first room with 90 or fewer players after subtracting virtual users;
        // otherwise the least busy room is kept, and it is rejected below when it has 170 or more.
        for (int i = 0; i < tempRoomList.Count; i++)
        {
            currentRoomInfo = tempRoomList[i];
            PeopleCount =currentRoomInfo.uPeopleCount-currentRoomInfo.uVirtualUser;
            if (PeopleCount <= 90)
            {
                break;
            }
        }
        if (PeopleCount >= 170)// 人满 发送进入房间倒未响应，其实房间时满的
        {
            HallManager.Instance.ShowBoxMsg("房间已满！"); 
            return;
        }
        RoomManager.EnterGameRoom(currentRoomInfo);
    }
}
