/*
 * Drives one table in the desk list. Init links every seat in UIDeskSeatArrays back to this table
 * and gives each its index. Sit and leave events are then routed to the matching seat after a
 * bounds check. UIDeskManager supplies the table textures and the virtual-desk flag, and DeskIndex
 * sets the label. Both must be assigned before Init or ShowInfo run, because this class and the
 * seats read them without null checks.
 */
using System;
using UnityEngine;

/// <summary>
/// 桌子
/// </summary>
public class UIDeskItem : MonoBehaviour
{
    public UILabel UILbl_DeskNum;
    public UITexture UITexture_Desk;
    public UITexture UITexture_Me;
    public UITexture UITexture_OverLight;

    [NonSerialized]
    public int DeskIndex;

    [NonSerialized]
    public UIDesk UIDeskManager;

    public UIDeskSeat[] UIDeskSeatArrays;

    public void Init()
    {
        // The byte counter also becomes each seat's DeskStation, so seats are numbered by their
        // order in the array.
        for (byte i = 0; i < UIDeskSeatArrays.Length; i++)
        {
            UIDeskSeatArrays[i].DeskStation = i;
            UIDeskSeatArrays[i].DeskItem = this;
            UIDeskSeatArrays[i].UISprite_Player.gameObject.SetActive(false);
            UIDeskSeatArrays[i].ShowInfo();
        }
    }

    void OnPress(bool isPress)
    { }
    public void OnHover(bool isHover)
    {
        if (UITexture_OverLight != null)
        {
            if (!isHover)
            {
                UITexture_OverLight.mainTexture = null;
            }
        }
    }

    public void ShowInfo()
    {
        if (UILbl_DeskNum != null)
        {
            // The label is one-based, so DeskIndex 0 shows "1h".
            UILbl_DeskNum.text = (DeskIndex + 1) + "h";
        }

        if (UITexture_Desk != null)
        {
            UITexture_Desk.mainTexture = UIDeskManager.Texture_Table_GameID;
            UITexture_Desk.MakePixelPerfect();
        }
    }

    public void Action_UserSit(SUserBaseInfo userInfo)
    {
        int _DeskStation = (int)userInfo.iDeskStation;

        if (UIDeskManager.IsBJLVirtualDeskType)
        {
            // In the virtual desk mode the incoming station is folded into a local seat by the
            // remainder, so with iDeskPeopleCount 6, station 14 becomes seat 2.
            _DeskStation = userInfo.iDeskStation % NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
        }
        if (userInfo.uiUserID == CommonBase._MyUserInfo.uiUserID)
        {
            if (UITexture_Me != null)
            {
                UITexture_Me.mainTexture = UIDeskManager.Texture_Table_GameID_Me;
                UITexture_Me.MakePixelPerfect();
            }
        }

        // An out-of-range station is logged and dropped instead of indexing past the seat array.
        // The own-user texture above has already been set by then.
        if (_DeskStation >= UIDeskSeatArrays.Length || _DeskStation < 0)
        {
            Debug.LogError("坐下错误！ iDeskStation:" + _DeskStation);
            return;
        }
        UIDeskSeatArrays[_DeskStation].Action_UserSit(userInfo);
    }

    public void Action_UserLeave(int userID, int deskStation)
    {
        if (userID == CommonBase._MyUserInfo.uiUserID)
        {
            if (UITexture_Me != null)
            {
                UITexture_Me.mainTexture = null;
            }
        }
        if (deskStation >= UIDeskSeatArrays.Length || deskStation < 0)
        {
            Debug.LogError("离开错误！ deskStation:" + deskStation);
            return;
        }
        UIDeskSeatArrays[deskStation].Action_UserLeave();
    }
}
