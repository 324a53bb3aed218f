/*
 * One seat of a table. It shows the seat number and player sprite, shows a join prompt on hover
 * while empty, and on click asks the server to seat the local user there. OnHover and OnClick map
 * the seat to a desk number and station in the same way. They then look that place up in
 * NetWServer.Instance.DicDeskList to see whether it is taken. DeskItem and DeskStation are filled
 * by UIDeskItem.Init, and these methods read DeskItem.UIDeskManager, so the seat only works after
 * that call.
 */
using UnityEngine;
using System;

//桌子
public class UIDeskSeat : MonoBehaviour
{
    public UISprite UISprite_Player;
    public UITexture UITexture_Desk;
    public UITexture UITexture_Me;
    public UITexture UITexture_OverLight;
    public GameObject Obj_JoinTishi;
    public UILabel UILbl_DeskNum;

    public UIDeskSeat.USERSIT_DIRECTION SitDirection = UIDeskSeat.USERSIT_DIRECTION.FRONT;

    [NonSerialized]
    public UIDeskItem DeskItem;
    [NonSerialized]
    public byte DeskStation = 0;

    public enum USERSIT_DIRECTION
    {
        FRONT,
        SIDE,
        BACK,
    }

    void Start()
    {
    }

    public void ShowInfo()
    {
        if (UITexture_Desk != null)
        {
            UITexture_Desk.mainTexture = DeskItem.UIDeskManager.Texture_Table_GameID;
            UITexture_Desk.MakePixelPerfect();
        }
        if (UILbl_DeskNum != null)
        {
            // Seat numbers run on across tables. With 6 people per desk, DeskIndex 2 and
            // DeskStation 3 give 2*6+4, which shows "16h".
            UILbl_DeskNum.text = ((DeskItem.DeskIndex * DeskItem.UIDeskManager.GetDeskPeopleCount()) + (DeskStation + 1)) + "h";
        }
    }
    //鼠标滑过座位高亮显示（没有别人坐下的时候）
    public void OnHover(bool isHover)
    {
        if (UITexture_OverLight != null)
        {
            if (isHover)
            {
                if (DeskItem.UIDeskManager.GetDeskPeopleCount() == 6)
                {
                    UITexture_OverLight.gameObject.SetActive(true);
                }
            }
            else
            {
                if (DeskItem.UIDeskManager.GetDeskPeopleCount() != 6)
                {
                    UITexture_OverLight.mainTexture = null;
                }
                else
                {
                    UITexture_OverLight.gameObject.SetActive(false);
                }
            }
        }

        int _deskNO = 0;
        int _deskStation = 0;

        // In the virtual desk mode every seat is looked up on desk 0 with a station that counts
        // across tables. For example, DeskIndex 3, DeskStation 1 and 6 people per desk give
        // station 19.
        if (DeskItem.UIDeskManager.IsBJLVirtualDeskType)
        {
            _deskNO = 0;
            _deskStation = DeskItem.DeskIndex * NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount + DeskStation;
        }
        else
        {
            _deskNO = DeskItem.DeskIndex;
            _deskStation = DeskStation;
        }

        // The join prompt follows the hover state only while the place is empty, so an occupied
        // seat never shows it.
        if (NetWServer.Instance.DicDeskList[_deskNO].DeskUsers[_deskStation] == null)
        {
            if (Obj_JoinTishi != null)
            {
                Obj_JoinTishi.SetActive(isHover);
            }
        }
    }

    //鼠标按下就坐
    private void OnClick()
    {
        Debug.Log("  玩家坐下");
        // Any station other than 255 is treated as already seated, and the sit request is refused
        // with a note.
        if (CommonBase._MyUserInfo.iDeskStation != 255)
        {
            Loading.Instance.ShowNoteMsg("您在游戏中无法换桌！");
            return;
        }

        //请求坐下
        int _deskNO = 0;
        int _deskStation = 0;

        if (DeskItem.UIDeskManager.IsBJLVirtualDeskType)
        {
            _deskNO = 0;
            _deskStation = DeskItem.DeskIndex * NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount + DeskStation;
        }
        else
        {
            _deskNO = DeskItem.DeskIndex;
            _deskStation = DeskStation;
        }
        Debug.Log("  用户坐下 DeskStation:" + _deskStation + "  deskNO:" + _deskNO);

        // Only an empty place gets a sit request. The loading message with its timeout text is
        // shown first, so it covers the wait for a reply.
        if (NetWServer.Instance.DicDeskList[_deskNO].DeskUsers[_deskStation] == null)
        {
            MSG_GR_S_UserSit userSit = new MSG_GR_S_UserSit(0);
            // Both indexes are cast to byte for the message, so they must stay within 0 to 255.
            userSit.bDeskIndex = (byte)_deskNO;
            userSit.bDeskStation = (byte)_deskStation;
            userSit.szPassword = new byte[61];
            //防止木有回来
            Loading.Instance.ShowLoadingMsg("正在坐桌中", "坐下超时！");
            NetWServer.Instance.WServerSocket.SendData(userSit, 102, 2);
        }
        else
        {
            Loading.Instance.ShowNoteMsg("该位置已经有人了！");
        }
    }
    //别人坐下
    public void Action_UserSit(SUserBaseInfo userInfo)
    {
        UISprite_Player.gameObject.SetActive(true);
        if (Obj_JoinTishi != null)
        {
            Obj_JoinTishi.SetActive(false);
        }

        string sexDiv = ((Boolean)userInfo.bBoy == true ? "Boy" : "Girl");

        //几人桌的样子是不同的
        if (DeskItem.UIDeskManager.GetDeskPeopleCount() == 6)
        {
            // Six-person tables use one sprite per sex and seat; for example, a girl at station 4
            // gets "Table6_Girl_4". Other table sizes share one sprite per sex.
            UISprite_Player.spriteName = "Table6_" + sexDiv + "_" + DeskStation;
        }
        else
        {
            UISprite_Player.spriteName = "UI_Hall_Table_" + sexDiv;
        }
        //自己
        if (userInfo.uiUserID == CommonBase._MyUserInfo.uiUserID)
        {
            if (this.UITexture_Me != null)
            {
                this.UITexture_Me.mainTexture = DeskItem.UIDeskManager.Texture_Table_GameID_Me;
                this.UITexture_Me.MakePixelPerfect();
            }
        }
    }
    //别人离开
    public void Action_UserLeave()
    {
        UISprite_Player.gameObject.SetActive(false);
        if (UITexture_Me != null && UITexture_Me.mainTexture != null)
        {
            UITexture_Me.mainTexture = null;
        }
    }
}
