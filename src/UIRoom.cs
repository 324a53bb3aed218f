/*
 * Runs the room-selection screen for the game in HallManager.CurrentGameID. ShowInfo rebuilds
 * RoomLevelIndexInfoList from the distinct room levels below 9 and resets CurrentLevelIndex to 0.
 * After the exit animation, ShowRoomList draws the current level and its two neighbours. The left
 * and right buttons, or a horizontal mouse drag, step CurrentLevelIndex around the list with
 * wrap-around. Entering picks a room of the current level by player count minus virtual users and
 * hands it to EnterGameRoom, which checks the player's money against the room limits and connects
 * to the room's proxy servers; QuickStartGame reaches EnterGameRoom by choosing on entry fee
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRoom : MonoBehaviour
{
    public UIButton UIBtn_ReturnHall;
    public UIButton UIBtn_EnterRoom;
    /// <summary>左右按钮</summary>
    public UIButton UIBtn_Left, UIBtn_Right;
    public UILabel UILbl_GameName, UILbl_LessMoneyEnter;
    public UISprite UISprite_RoomName, UISprite_BtnLeft, UISprite_BtnRight;

    public Transform Parent_RoomItem;
    public GameObject Pre_RoomItem;
    /// <summary>显示左右的贴图</summary>
    public UIRoomJT UIRoomJT_Fish, UIRoomJT_Other;

    // 房间排序后的信息
    public class RoomLevelIndexInfo
    {
        /// <summary>
        /// Equals the entry's position in RoomLevelIndexInfoList, because ShowInfo sets it from the
        /// same loop counter that appends the entry.
        /// </summary>
        public int SortIndex;
        public int RoomLevel;
    }
    /// <summary>
    /// Position in RoomLevelIndexInfoList of the level on screen; ShowInfo resets it to 0, and
    /// OnBtnLeft and OnBtnRight wrap it to the opposite end.
    /// </summary>
    private int CurrentLevelIndex = 0;
    List<GameObject> RoomItemList = new List<GameObject>();
    private List<RoomLevelIndexInfo> RoomLevelIndexInfoList = new List<RoomLevelIndexInfo>();// 房间排序信息

    public AnimationClip Ani_Enter, Ani_Blur, Ani_Exit;

    public GameObject Obj_JLXB;
    /// <summary>
    /// 是否可以左右滑动
    /// </summary>
    public static bool IsCanMove = true;
    /// <summary>
    /// Mouse-down position in this transform's local space, compared with the mouse-up position to
    /// detect a swipe.
    /// </summary>
    private Vector3 MouseClick = Vector3.zero;
    /// <summary>
    /// Set on mouse-down and cleared on the next mouse-up, so a release counts as a swipe only
    /// after a press seen while IsCanMove was true.
    /// </summary>
    private bool ISOnClick;

    void Start()
    {
        // Caches this object so Instance does not search the scene once Start has run.
        myInstance = this;
        EventDelegate.Set(UIBtn_ReturnHall.onClick, OnBtnReturnHall);
        EventDelegate.Set(UIBtn_Left.onClick, OnBtnLeft);
        EventDelegate.Set(UIBtn_Right.onClick, OnBtnRight);
        EventDelegate.Set(UIBtn_EnterRoom.onClick, OnBtnEnterRoom);
    }


    void Update()
    {
        // IsCanMove is static, so setting it anywhere turns swipe paging on or off for every
        // UIRoom.
        if(IsCanMove)
        {
            if(Input.GetMouseButtonDown(0))
            {
                MouseClick=this.transform.InverseTransformPoint(Input.mousePosition);
                ISOnClick=true;
            }

            if(Input.GetMouseButtonUp(0))
            {
                Vector3 MouseUP=this.transform.InverseTransformPoint(Input.mousePosition);
                // The local offset is scaled by 0.002 and compared with 80 and -80, so a page
                // change needs a horizontal drag of more than 40000 local units; an offset of
                // 50000 gives 100 and pages left.
                float MoveX= (MouseUP.x-MouseClick.x)*0.002f;
                
                if(ISOnClick)
                {
                    ISOnClick=false;
                    // A drag to the right shows the previous level, and a drag to the left shows
                    // the next one.
                    if(MoveX>80)
                    {
                        OnBtnLeft();
                    }
                    else if(MoveX<-80)
                    {
                        OnBtnRight();
                    }
                }
            }
        }
    }

    void OnBtnReturnHall()
    {
        HallUIManager.Instance.ShowGameList();
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    void OnBtnEnterRoom()
    {
        // Leaves without entering when ShowInfo found no levels below 9.
        if (CurrentLevelIndex > RoomLevelIndexInfoList.Count || RoomLevelIndexInfoList.Count <= 0)
        {
            Debug.LogError(" CurrentLevelIndex>RoomSortIndexInfoList.Count CurrentLevelIndex:" + CurrentLevelIndex + "  Count:" + RoomLevelIndexInfoList.Count);
            return;
        }
        // Gathers every room of the current game whose level matches the one on screen; the
        // dictionary indexer throws if the game has no entry.
        List<RoomInfo> roomList = HallManager.DicGameRoomList[HallManager.CurrentGameID];
        List<RoomInfo> tempRoomList = new List<RoomInfo>();
        Debug.LogError("  RoomCount:" + tempRoomList.Count);
        for (int i = 0; i < roomList.Count; i++)
        {
            Debug.LogError("  iRoomLevel:" + roomList[i].iRoomLevel + " RoomLevel:" + RoomLevelIndexInfoList[CurrentLevelIndex].RoomLevel + " CurrentLevelIndex:" + CurrentLevelIndex);
            if (roomList[i].iRoomLevel == RoomLevelIndexInfoList[CurrentLevelIndex].RoomLevel)
            {
                tempRoomList.Add(roomList[i]);
            }
        }

        if (tempRoomList.Count <= 0)
        {
            Debug.LogError("  房间为空，加入失败！CurrentGameID:" + HallManager.CurrentGameID);
            HallManager.Instance.ShowBoxMsg("房间为空，加入失败！");
            return;
        }
        // Orders rooms by player count minus virtual users, highest first.
        tempRoomList.Sort(delegate(RoomInfo a, RoomInfo b)
        {
            return (b.uPeopleCount - b.uVirtualUser).CompareTo(a.uPeopleCount - a.uVirtualUser);
        });


        RoomInfo currentRoomInfo = null;
        uint PeopleCount = 0;
        // Walks from the busiest room and stops at the first with 90 or fewer such players; if
        // none qualifies, the last and least busy room stays selected. With counts 150, 120 and
        // 60, the room with 60 is chosen; with 180 and 175, the loop ends on 175.
        for (int i = 0; i < tempRoomList.Count; i++)
        {
            currentRoomInfo = tempRoomList[i];
            PeopleCount = currentRoomInfo.uPeopleCount - currentRoomInfo.uVirtualUser;
            if (PeopleCount <= 90)
            {
                break;
            }
        }
        // Only a selection that ended without the break can reach 170 or more, so in the 180 and
        // 175 case the full message is shown instead of entering.
        if (PeopleCount >= 170)// 人满 发送进入房间倒未响应，其实房间时满的
        {
            HallManager.Instance.ShowBoxMsg("房间已满！");
            return;
        }
        EnterGameRoom(currentRoomInfo);
        // 先获取当前游戏象牌房信息，根据房间类型筛选出特定类型的房间，再根据房间是否也满  
    }

    /// <summary>
    /// 快速进入房间指定游戏房间
    /// </summary>
    public void QuickStartGame(uint gameID)
    {
        // Kept when no room qualifies, and then judged by the uRoomID test below.
        RoomInfo roomInfo = new RoomInfo();
        int RoomMinMoney = 0;
        List<RoomInfo> roomList = HallManager.DicGameRoomList[gameID];
        // Among rooms whose entry fee is below the player's money, keeps the one with the highest
        // fee above zero, but an affordable last room replaces that choice. With money 3000 and
        // fees 0, 1000, 5000, the 1000 room wins; with money 6000 and fees 5000, 1000, 0, the last
        // room with fee 0 wins.
        for (int i = 0; i < roomList.Count; i++)
        {
            RoomInfo tempRoomInfo = roomList[i];
            Debug.Log(" QuickStartGame uRoomID:" + tempRoomInfo.uRoomID + " roomInfo.iLessMoney2Enter:" + tempRoomInfo.iLessMoney2Enter + "  MyUserInfo.iMoney:" + CommonBase._MyUserInfo.iMoney);
            //筛选出符合条件入场费小于本金的房间的大房间
            if (tempRoomInfo.iLessMoney2Enter < CommonBase._MyUserInfo.iMoney)
            {
                if (tempRoomInfo.iLessMoney2Enter > RoomMinMoney)
                {
                    RoomMinMoney = tempRoomInfo.iLessMoney2Enter;
                    roomInfo = tempRoomInfo;
                }
                if (i == roomList.Count - 1)
                {
                    roomInfo = tempRoomInfo;
                }
            }
        }

        if (roomInfo.uRoomID > 0)
        {
            Debug.Log("快速加入 2222222222  uRoomID:" + roomInfo.uRoomID);
            EnterGameRoom(roomInfo);
        }
        else
        {
            Loading.Instance.ShowNoteMsg("快速开始失败！");
        }
    }

    public void EnterGameRoom(RoomInfo roomInfo)
    {

        // When the money on hand is below the entry fee, the message depends on what could cover
        // it: first bank plus hand, then treasure counted at 100 per unit, else a top-up prompt.
        // With money 100, bank 300, treasure 5 and fee 700, only the second sum reaches 700
        // (100+300+500), so the second message shows.
        if (CommonBase._MyUserInfo.iMoney < roomInfo.iLessMoney2Enter)
        {
            if (CommonBase._MyUserInfo.iMoney + CommonBase._MyUserInfo.iBank >= roomInfo.iLessMoney2Enter)
            {
                Loading.Instance.ShowBoxMsg(CommonManager.GetMoneyName() + "不足，请您先去银行提取", delegate { }, true, false, false);
            }
            else if (CommonBase._MyUserInfo.iMoney + CommonBase._MyUserInfo.iBank + CommonBase._MyUserInfo.iTreasure * 100 >= roomInfo.iLessMoney2Enter)
            {
                Loading.Instance.ShowBoxMsg(CommonManager.GetMoneyName() + "不足，请您先去兑换", delegate { }, true, false, false);
            }
            else
            {
                Loading.Instance.ShowBoxMsg(CommonManager.GetMoneyName() + "不足，请您先去充值", delegate { }, true, false, false);
            }
            return;
        }
        // 判断本金是否超出 房间限制 返回大厅
        if (CommonBase._MyUserInfo.iMoney > roomInfo.iMaxMoney2Enter && roomInfo.iMaxMoney2Enter > 1)
        {
            Loading.Instance.ShowBoxMsg("你身上的" + CommonManager.GetMoneyName() + CommonBase._MyUserInfo.iMoney + "超过了房间限制" + roomInfo.iMaxMoney2Enter + "，请去更高级的场次过瘾吧！", delegate { }, true, false, false);
            return;
        }
        List<ServerAddress> lstServerInfo = new List<ServerAddress>();
        // Checks ten slots of szProxySrvIP; each non-zero entry becomes an address from its bytes,
        // and all addresses share the room's uServicePort.
        for (int i = 0; i < 10; i++)
        {
            if (roomInfo.szProxySrvIP[i] != 0)
            {
                string serverIP = NetController.Instance.ZServerManager.ZServerSocket.GetIPByBytes(System.BitConverter.GetBytes(roomInfo.szProxySrvIP[i]));
                int port = (int)roomInfo.uServicePort;
                Debug.Log("w服务器的IP serverIP:=" + serverIP + "  端口 port:=" + port + " uRoomID:" + roomInfo.uRoomID);
                ServerAddress sa = new ServerAddress();
                sa.ServerIPAddress = System.Net.IPAddress.Parse(serverIP); ;
                sa.ServerPort = port;
                lstServerInfo.Add(sa);
            }
        }
        // Stores the room and a fresh MSG_GR_GAME_BJL_VIRTUAL_DESK on NetWServer before the
        // connect call, so both are set before any connection attempt starts.
        if (lstServerInfo.Count > 0)
        {
            Loading.Instance.ShowLoadingMsg("正在登录房间服务器", "登陆房间服务器超时，请检查你的网络是否良好！", LoadingTime.LOADING_TIME_9, delegate { });
            NetWServer.Instance.CurrentRoomInfo = roomInfo;
            NetWServer.Instance.BJLVirtualDeskCfg = new MSG_GR_GAME_BJL_VIRTUAL_DESK();
            NetController.Instance.Test_ConnectServer(lstServerInfo, ServerTypes.W_SERVER);
        }
        else
        {
            Debug.LogError("加入房间失败，没有房间！");
        }
    }

    /// <summary>
    /// 显示游戏信息
    /// </summary>
    public void ShowInfo()
    {
        // gameinfo is used without a null check, so CurrentGameID must also appear in
        // GameItemInfoList.
        GameItemInfo gameinfo = HallManager.GameItemInfoList.Find(delegate(GameItemInfo item) { return item.GameID == HallManager.CurrentGameID; });
        if (!HallManager.DicGameRoomList.ContainsKey(HallManager.CurrentGameID))
        {
            Debug.LogError("没有找到游戏游戏房间 CurrentGameID:" + HallManager.CurrentGameID);
            return;
        }
        // Each refresh starts at the lowest level.
        CurrentLevelIndex = 0;
        // Game IDs whose decimal text begins with 40000 show the fish texture set, and all others
        // show the other set; only the active one loads textures.
        if (gameinfo.GameID.ToString().StartsWith("40000"))
        {
            UIRoomJT_Fish.gameObject.SetActive(true);
            UIRoomJT_Other.gameObject.SetActive(false);
            StartCoroutine(UIRoomJT_Fish.ShowInfo(gameinfo.GameID));
        }
        else
        {
            UIRoomJT_Other.gameObject.SetActive(true);
            UIRoomJT_Fish.gameObject.SetActive(false);
            StartCoroutine(UIRoomJT_Other.ShowInfo(gameinfo.GameID));
        }

        if (gameinfo.GameID == 12101100)
        {
            Obj_JLXB.SetActive(true);
        }
        else
        {
            Obj_JLXB.SetActive(false);
        }
        UILbl_GameName.text = gameinfo.GameName;
        List<RoomInfo> roomList = HallManager.DicGameRoomList[HallManager.CurrentGameID];
        List<int> RoomLeveList = new List<int>();
        // Collects distinct room levels below 9 and then sorts them ascending; levels 1, 3, 3, 9,
        // 2 give the list 1, 2, 3.
        for (int i = 0; i < roomList.Count; i++)
        {
            if (!RoomLeveList.Contains(roomList[i].iRoomLevel))
            {
                if (roomList[i].iRoomLevel < 9)
                {
                    RoomLeveList.Add(roomList[i].iRoomLevel);
                }
            }
        }
        RoomLeveList.Sort();
        RoomLevelIndexInfoList.Clear();

        for (int i = 0; i < RoomLeveList.Count; i++)
        {
            RoomLevelIndexInfo levelIndex = new RoomLevelIndexInfo();
            levelIndex.SortIndex = i;
            levelIndex.RoomLevel = RoomLeveList[i];
            RoomLevelIndexInfoList.Add(levelIndex);
        }
        // Type 3 plays Ani_Exit, and ShowRoomList runs once the clip's length has elapsed.
        StartCoroutine(PlayAnimation(3, ShowRoomList));
    }

    void OnBtnLeft()
    {
        // Ignored while any clip on this object plays, so repeated presses cannot skip levels
        // mid-animation.
        if (animation.isPlaying)
        {
            return;
        }
        CurrentLevelIndex--;
        // Wraps to the last level; with three levels, stepping left from 0 gives 2.
        if (CurrentLevelIndex < 0)
        {
            CurrentLevelIndex = RoomLevelIndexInfoList.Count - 1;
        }
        ShowRoomList();
        // Type 2 plays Ani_Blur with no follow-up, because the list is already redrawn before it
        // starts.
        StartCoroutine(PlayAnimation(2, null));
    }

    void OnBtnRight()
    {
        if (animation.isPlaying)
        {
            return;
        }
        CurrentLevelIndex++;
        // Wraps to the first level after the last one.
        if (CurrentLevelIndex >= RoomLevelIndexInfoList.Count)
        {
            CurrentLevelIndex = 0;
        }
        ShowRoomList();
        StartCoroutine(PlayAnimation(2, null));
    }

    void ShowRoomList()
    {
        if (RoomLevelIndexInfoList.Count <= 0)
        {
            Loading.Instance.ShowNoteMsg("房间为空！");
            Debug.LogError("  Count:" + RoomLevelIndexInfoList.Count);
            return;
        }
        if (CurrentLevelIndex > RoomLevelIndexInfoList.Count)
        {
            Debug.LogError(" CurrentLevelIndex>RoomSortIndexInfoList.Count CurrentLevelIndex:" + CurrentLevelIndex + "  Count:" + RoomLevelIndexInfoList.Count);
            return;
        }
        // Sprite names are built from the level number; for example, level 2 gives
        // UI_Hall_RoomName_2.
        UISprite_RoomName.spriteName = "UI_Hall_RoomName_" + RoomLevelIndexInfoList[CurrentLevelIndex].RoomLevel;
        List<RoomInfo> roomList = HallManager.DicGameRoomList[HallManager.CurrentGameID];
        List<RoomInfo> tempRoomList = new List<RoomInfo>();
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].iRoomLevel == RoomLevelIndexInfoList[CurrentLevelIndex].RoomLevel)
            {
                tempRoomList.Add(roomList[i]);
            }
        }
        // The entry-fee label follows the first matching room, and a fee of 1 or less shows the
        // no-limit text. With no matching rooms, the label keeps its previous text.
        if (tempRoomList.Count > 0)
        {
            if (tempRoomList[0].iLessMoney2Enter > 1)
            {
                UILbl_LessMoneyEnter.text = tempRoomList[0].iLessMoney2Enter + "币";
            }
            else
            {
                UILbl_LessMoneyEnter.text = "没有限制";
            }
        }
        // Neighbour indices wrap the same way the buttons do, so with one level both neighbour
        // sprites show the current level.
        int LeftIndex = CurrentLevelIndex - 1;
        int RightIndex = CurrentLevelIndex + 1;
        if (LeftIndex < 0)
        {
            LeftIndex = RoomLevelIndexInfoList.Count - 1;
        }
        if (RightIndex >= RoomLevelIndexInfoList.Count)
        {
            RightIndex = 0;
        }
        UISprite_BtnLeft.spriteName = "UI_Hall_BTRoom_" + RoomLevelIndexInfoList[LeftIndex].RoomLevel;
        UISprite_BtnRight.spriteName = "UI_Hall_BTRoom_" + RoomLevelIndexInfoList[RightIndex].RoomLevel;
    }

    public delegate void ActionEvent();
    /// <summary>
    /// 播放动画
    /// </summary>
    public IEnumerator PlayAnimation(int type, ActionEvent actionEvent)
    {
        // Type 1 selects Ani_Enter, 2 selects Ani_Blur, and any other value selects Ani_Exit.
        if (type == 1)
        {
            animation.clip = Ani_Enter;
        }
        else if (type == 2)
        {
            animation.clip = Ani_Blur;
        }
        else
        {
            animation.clip = Ani_Exit;
        }
        animation.Play(animation.clip.name);
        yield return new WaitForSeconds(animation.clip.length);
        if (actionEvent != null)
        {
            // Only the enter animation also polls UIDesk.IsInitAssets every 0.1 seconds before the
            // callback; with a null callback, nothing follows the clip.
            if (type == 1)
            {
                while (!UIDesk.IsInitAssets)
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
            actionEvent();
        }
    }


    public void DestroyRoomObjs()
    {
        // Only the active texture set is cleared, so UnloadUnusedAssets can release the textures
        // that are no longer referenced.
        if (UIRoomJT_Fish.gameObject.activeInHierarchy)
        {
            UIRoomJT_Fish.DestroyObjs();
        }
        if (UIRoomJT_Other.gameObject.activeInHierarchy)
        {
            UIRoomJT_Other.DestroyObjs();
        }
        Resources.UnloadUnusedAssets();
    }


    static UIRoom myInstance;
    public static UIRoom Instance
    {
        get
        {
            // Falls back to a scene search when read before Start has run or after the cached
            // object was destroyed.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(UIRoom)) as UIRoom;
            }
            return myInstance;
        }
    }
}
