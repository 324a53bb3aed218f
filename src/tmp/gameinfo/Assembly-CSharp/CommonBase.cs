/*
 * Base MonoBehaviour that keeps the player's own info and the current room info in static fields,
 * so every instance shares them through its instance properties. Dialog requests and destruction
 * are forwarded to Loading.Instance. Subclasses override HandleData to receive network messages,
 * and can override OnApplicationQuit.
 */
using UnityEngine;

public class CommonBase : MonoBehaviour
{
    public static SUserBaseInfo _MyUserInfo = new SUserBaseInfo();//自己的信息
    public static RoomInfo _CurrentRoomInfo = new RoomInfo();//房间信息

    public static int AreaID = 0;//游戏区域
    public static uint GameID = 12201100;//游戏识别

    //房间信息
    public RoomInfo CurrentRoomInfo
    {
        // Both the getter and the setter use the static field, so assigning through any subclass
        // replaces the room object for all of them.
        get { return _CurrentRoomInfo; }
        set { _CurrentRoomInfo = value; }
    }
    //玩家自己信息
    public SUserBaseInfo MyUserInfo
    {
        get { return _MyUserInfo; }
        set { _MyUserInfo = value; }
    }
    public virtual void HandleData(NetMessageHead headStruct, byte[] dataMsg)
    { }
    static public void InitGameSet()
    {
    }

    public void DestroyGameObject(GameObject destroyGO)
    {
        // When Loading.Instance is null, the request is silently dropped; the same holds for each
        // ShowBoxMsg overload.
        if (Loading.Instance != null)
        {
            Loading.Instance.DestroyGameObject(destroyGO);
        }
    }

    public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent)
    {
        if (Loading.Instance != null)
        {
            Loading.Instance.ShowBoxMsg(msg, confirmEvent, false);
        }
    }

    public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm)
    {
        if (Loading.Instance != null)
        {
            Loading.Instance.ShowBoxMsg(msg, confirmEvent, isOnlyConfirm);
        }
    }

    public void ShowBoxMsg(string msg)
    {
        if (Loading.Instance != null)
        {
            // The empty delegate gives the box a confirm handler that runs no code of its own.
            Loading.Instance.ShowBoxMsg(msg, delegate
            {

            }, false);
        }
    }
    public virtual void OnApplicationQuit()
    {
        if (Application.isEditor)
        {

            // The connection is closed here only when running in the editor.
            NetController.Instance.Disconnect();
        }
    }
}
