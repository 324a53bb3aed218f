/*
 * Shows the current room's desks in a paged horizontal strip and keeps seated users on them up to
 * date. ShowInfo chooses a grid layout from the seats per desk, fills DicDeskItem through
 * ShowDeskList and builds one page toggle per page. ShowPage works out a clamped scroll target,
 * and StartMove stores it with a duration and speed, which Update then animates frame by frame.
 * The arrow buttons and a horizontal mouse drag both go through ShowPage. Action_UserSit and
 * Action_UserLeave look up desks in DicDeskItem, so they need ShowInfo to have run first, and
 * InitTableAssets is a coroutine that loads the table textures and then raises the static
 * IsInitAssets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
public class UIDesk : MonoBehaviour
{
    //------------------------------------------------------------------------------/
    //桌子面板
    //------------------------------------------------------------------------------/

    #region Values
    //房间名
    public UILabel UILbl_RoomName;
    public UIButton UIBtn_Return;
    /// <summary>
    /// ShowInfo uses one of these three grids, picked by seats per desk (1, 6 or 8), and reads its
    /// UIGrid cellWidth as the width of one desk.
    /// </summary>
    public Transform Parent_DeskItem1;
    public Transform Parent_DeskItem6;

    public Transform Parent_DeskItem8;
    //桌子滚动列表
    public Transform Trans_UIScroll;
    /// <summary>
    /// Its clipOffset moves by the same amount as Trans_UIScroll but with the opposite sign, so the
    /// visible clip window follows the scrolled content.
    /// </summary>
    public UIPanel UIPanel_Clip;

    public UIButton UIBtn_Left;
    public UIButton UIBtn_Right;

    //换页新增
    public Transform Parent_Page;
    public GameObject Pre_Page;

    //房间的配置信息
    private UIGrid CurrentUIGrid;
    /// <summary>
    /// Scroll speed in local units per second, set in StartMove to distance divided by TimeLeft.
    /// </summary>
    private float MoveSpeed = 0;

    //桌子列表
    private List<int> DeskNumList = new List<int>();
    //房间桌子GameObject列表  key:桌子ID(0-15)   Value:桌子GameObject
    private Dictionary<int, UIDeskItem> DicDeskItem = new Dictionary<int, UIDeskItem>();

    private Vector3 TargetLocalPos = Vector3.zero;
    private Vector2 TargetClipOffset = Vector3.zero;

    /// <summary>
    /// Desks shown per page: 8, 2 or 1 for 1-, 6- or 8-seat desks.
    /// </summary>
    private int DeskNumInScreen = 1;

    [NonSerialized]
    public bool IsBJLVirtualDeskType = false;

    [NonSerialized]
    public bool CanButtonMove = false;
    [NonSerialized]
    public Texture Texture_Table_GameID = null;
    [NonSerialized]
    public Texture Texture_Table_GameID_Me = null;

    //整屏宽度
    private float FullScreenWidth = 0;
    //设置创建按键是否可操作
    private float TimeLeft = 0;

    //用来判断左右拖动
    private bool ISOnClick = false;
    private Vector3 MouseClick = Vector3.zero;
    /// <summary>
    /// Horizontal drag distance multiplied by 0.002, compared against ±80 in Update.
    /// </summary>
    private float MouseDrow_;

    /// <summary>
    /// Static, so any caller can poll it; it is set to false when InitTableAssets starts and to
    /// true only after both texture loads finish.
    /// </summary>
    public static bool IsInitAssets = false;

    //同页索引
    [NonSerialized]
    public List<UIPage> UIPageList = new List<UIPage>();

    private int CurrentPageIndex = 0;

    #endregion

    #region Creator
    void Start()
    {
        // Set replaces any existing onClick delegates, so each button calls only these handlers.
        EventDelegate.Set(UIBtn_Return.onClick, OnBtnReturn);
        EventDelegate.Set(UIBtn_Left.onClick, OnBtnLeft);
        EventDelegate.Set(UIBtn_Right.onClick, OnBtnRight);
    }
    #endregion

    #region Functions
    //展现房间信息
    public void ShowInfo()
    {
        // Resets each arrow sprite's alpha to its TweenAlpha start value, so the arrows start from
        // a known state each time the room is shown.
        UIBtn_Left.tweenTarget.GetComponent<UISprite>().alpha = UIBtn_Left.gameObject.GetComponent<TweenAlpha>().from;
        UIBtn_Right.tweenTarget.GetComponent<UISprite>().alpha = UIBtn_Right.gameObject.GetComponent<TweenAlpha>().from;

        //房间名
        UILbl_RoomName.text = NetWServer.Instance.CurrentRoomInfo.szGameRoomName;

        // These collections are replaced, not cleared. DestroyDeskObjs works on DicDeskItem, so it
        // has to run before this point to reach the previous desks.
        DeskNumList = new List<int>();
        DicDeskItem = new Dictionary<int, UIDeskItem>();

        TargetLocalPos = Vector3.zero;
        TargetClipOffset = Vector3.zero;

        MoveSpeed = 0;
        CanButtonMove = false;

        Transform ParentTrans = null;
        int uDeskPeople = 0;
        IsBJLVirtualDeskType = CommonManager.IsBJLVirtualDeskType(NetWServer.Instance.CurrentRoomInfo.dwRoomRule, NetWServer.Instance.BJLVirtualDeskCfg);

        uDeskPeople = GetDeskPeopleCount();

        if (uDeskPeople == 1)
        {
            ParentTrans = Parent_DeskItem1;
            DeskNumInScreen = 8;
        }
        else if (uDeskPeople == 6)
        {
            ParentTrans = Parent_DeskItem6;
            DeskNumInScreen = 2;
        }
        else if (uDeskPeople == 8)
        {
            ParentTrans = Parent_DeskItem8;
            DeskNumInScreen = 1;
        }
        // Any seat count other than 1, 6 or 8 stops here, with no desks and no pages built.
        if (ParentTrans == null)
        {
            Debug.LogError("房间人数不正确！ uDeskPeople:" + uDeskPeople);
            return;
        }
        CurrentUIGrid = ParentTrans.GetComponent<UIGrid>();
        FullScreenWidth = DeskNumInScreen * CurrentUIGrid.cellWidth;

        Trans_UIScroll.localPosition = new Vector3(0, Trans_UIScroll.localPosition.y, Trans_UIScroll.localPosition.z);
        UIPanel_Clip.clipOffset = new Vector2(0, 0);

        //添加桌子
        ShowDeskList(ParentTrans, uDeskPeople);

        //每几桌一屏
        int iCount = DeskNumList.Count / DeskNumInScreen;
        if (DeskNumList.Count % DeskNumInScreen > 0)
        {
            iCount += 1;
        }
        CurrentPageIndex = 0;

        //新增只能toggle
        for (int i = 0; i < UIPageList.Count; i++)
        {
            Destroy(UIPageList[i].gameObject);
        }
        UIPageList.Clear();

        // Toggles are built only when there is more than one page. With a single page UIPageList
        // stays empty, which is why ShowPage checks Count > 1 before touching it.
        if (iCount > 1)
        {
            for (int i = 0; i < iCount; i++)
            {
                GameObject go = Instantiate(Pre_Page) as GameObject;
                go.name = "item" + i;
                go.transform.parent = Parent_Page;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                UIPage uiPage = go.GetComponent<UIPage>();
                uiPage.PageIndex = i;
                uiPage.ShowPage_CallBack = ShowPage;
                UIPageList.Add(uiPage);
            }
            Parent_Page.GetComponent<UIGrid>().repositionNow = true;
            UIPageList[CurrentPageIndex].MyToggle.value = true;
        }
    }

    //被选中显示某页
    public void ShowPage(int pageIndex)
    {
        // A request that arrives mid-move is rejected, and the current page's toggle is selected
        // again so the toggle group keeps matching the page on screen.
        if (TimeLeft > 0)
        {
            if (UIPageList.Count > 1)
            {
                UIPageList[CurrentPageIndex].MyToggle.value = true;
            }
            return;
        }
        if (pageIndex == CurrentPageIndex)
        {
            return;
        }
        CurrentPageIndex = pageIndex;

        if (UIPageList.Count > 1)
        {
            UIPageList[CurrentPageIndex].MyToggle.value = true;
        }

        // Worked clamp: cellWidth 200 and 8 per screen give a page width of 1600. With 13 desks
        // the content is 2600 wide, so maxOffset is 1000. Page 1's target of -1600 is clamped to
        // -1000, which makes the last page show the final 8 desks, with a clip offset of 1000.
        float targetX = -pageIndex * FullScreenWidth;
        float maxOffset = CurrentUIGrid.cellWidth * DeskNumList.Count - (FullScreenWidth);
        if (maxOffset < 0)
        {
            maxOffset = 0;
        }

        if (targetX < -maxOffset)
        {
            targetX = -maxOffset;
        }
        if (targetX > 0)
        {
            targetX = 0;
        }

        StartMove(new Vector3(targetX, Trans_UIScroll.localPosition.y, Trans_UIScroll.localPosition.z), new Vector2(Mathf.Abs(targetX), 0));
    }


    //得到桌椅总数
    public int GetDeskPeopleCount()
    {
        // In BJL virtual mode the seats per desk come from the virtual desk config, otherwise from
        // the room's uDeskPeople.
        if (CommonManager.IsBJLVirtualDeskType(NetWServer.Instance.CurrentRoomInfo.dwRoomRule, NetWServer.Instance.BJLVirtualDeskCfg))
        {
            return NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
        }
        return (int)NetWServer.Instance.CurrentRoomInfo.uDeskPeople;
    }

    //销毁桌子
    public void DestroyDeskObjs()
    {
        // The values are copied into a list before the game objects are destroyed and the
        // dictionary is cleared.
        List<UIDeskItem> listDesk = new List<UIDeskItem>(DicDeskItem.Values);
        for (int i = 0; i < listDesk.Count; i++)
        {
            Destroy(listDesk[i].gameObject);
        }
        DicDeskItem.Clear();
        Resources.UnloadUnusedAssets();
    }

    //下载图片资源
    public IEnumerator InitTableAssets()
    {
        // Two bundles are loaded one after the other. A texture stays null if its load reports an
        // error or has no bundle. Unload(false) frees the bundle but keeps the texture already
        // taken from it.
        IsInitAssets = false;

        //桌子图片
        Texture_Table_GameID = null;

        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, true, "/Image/Table/Table_" + NetWServer.Instance.CurrentRoomInfo.uNameID + ".u3d"));
        yield return assets;
        if (string.IsNullOrEmpty(assets.error) && assets.assetBundle != null)
        {
            Texture_Table_GameID = assets.assetBundle.mainAsset as Texture;
            assets.assetBundle.Unload(false);
        }

        //桌子图片 自己
        Texture_Table_GameID_Me = null;

        assets = new WWW(CommonManager.GetAssetBundleFilePath(0, true, "/Image/Table/Table_" + NetWServer.Instance.CurrentRoomInfo.uNameID + "_Me.u3d"));
        yield return assets;
        if (string.IsNullOrEmpty(assets.error) && assets.assetBundle != null)
        {
            Texture_Table_GameID_Me = assets.assetBundle.mainAsset as Texture;
            assets.assetBundle.Unload(false);
        }

        IsInitAssets = true;
    }

    void ShowDeskList(Transform parentTrans, int deskPeopleCount)
    {
        if (IsBJLVirtualDeskType)
        {
            int iMaybeCount = 0;
            // Virtual desk count is the room's uDeskPeople divided by seats per virtual desk,
            // capped by iVirtualDeskCount. For example, 100 / 8 = 12, capped at 10, gives desks 0
            // to 9.
            int canMaxDesk = (int)NetWServer.Instance.CurrentRoomInfo.uDeskPeople / NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
            int roomMAXDesk = NetWServer.Instance.BJLVirtualDeskCfg.iVirtualDeskCount;

            if (canMaxDesk < roomMAXDesk)
            {
                iMaybeCount = canMaxDesk;
            }
            else
            {
                iMaybeCount = roomMAXDesk;
            }

            DeskNumList = new List<int>();

            for (int i = 0; i < iMaybeCount; i++)
            {
                DeskNumList.Add(i);
            }
        }
        else
        {
            DeskNumList = new List<int>(NetWServer.Instance.DicDeskList.Keys);
        }

        // Sorting makes the grid order follow the desk number.
        DeskNumList.Sort();

        for (int i = 0; i < DeskNumList.Count; i++)
        {
            GameObject go = null;

            // The prefab path is built from the seat count and the device type, for example
            // DeskItem_6_Pad.
            if (ConfigInfo.IsPad)
            {
                go = Instantiate(Resources.Load("Prefab/Table/DeskItem_" + deskPeopleCount + "_" + "Pad")) as GameObject;
            }
            else
            {
                go = Instantiate(Resources.Load("Prefab/Table/DeskItem_" + deskPeopleCount + "_" + "Phone")) as GameObject;
            }

            go.transform.SetParent(parentTrans);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);

            UIDeskItem uiDesk = go.GetComponent<UIDeskItem>();
            // DeskIndex and UIDeskManager are set before Init and ShowInfo are called on the item.
            uiDesk.DeskIndex = DeskNumList[i];
            uiDesk.UIDeskManager = this;
            uiDesk.Init();

            uiDesk.ShowInfo();

            DeskInfo deskInfo;
            if (IsBJLVirtualDeskType)
            {
                // In virtual mode every user sits at real desk 0. Virtual desk i covers DeskUsers
                // slots i*n to i*n+n-1, so with n = 8, desk 2 reads slots 16 to 23.
                deskInfo = NetWServer.Instance.DicDeskList[0];
                for (int j = 0; j < NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount; j++)
                {
                    if (deskInfo.DeskUsers[i * NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount + j] != null)
                    {
                        uiDesk.Action_UserSit(deskInfo.DeskUsers[i * NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount + j]);
                    }
                }
            }
            else
            {
                deskInfo = NetWServer.Instance.DicDeskList[DeskNumList[i]];
                for (int index = 0; index < deskInfo.DeskUsers.Length; index++)
                {
                    if (deskInfo.DeskUsers[index] != null)
                    {
                        uiDesk.Action_UserSit(deskInfo.DeskUsers[index]);
                    }
                }
            }

            DicDeskItem.Add(DeskNumList[i], uiDesk);
        }
        // Asks the grid to lay the new desk items out on its next update.
        parentTrans.GetComponent<UIGrid>().repositionNow = true;
    }

    #endregion

    #region Action

    public void Action_UserSit(SUserBaseInfo userInfo)
    {
        int _DeskNO = 0;

        if (IsBJLVirtualDeskType)
        {
            // The virtual desk number is the station divided by seats per desk; station 19 with 8
            // seats gives desk 2.
            _DeskNO = userInfo.iDeskStation / NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
        }
        else
        {
            _DeskNO = userInfo.iDeskNO;
        }

        // A user whose desk has no item is logged and ignored.
        if (!DicDeskItem.ContainsKey(_DeskNO))
        {
            Debug.LogError("!DicDeskItem.ContainsKey(" + _DeskNO + ")");
            return;
        }
        DicDeskItem[_DeskNO].Action_UserSit(userInfo);
    }

    //用户离开
    public void Action_UserLeave(int userID, int deskNO, int deskStation)
    {
        if (IsBJLVirtualDeskType)
        {
            // The real station is split into a virtual desk and a seat within it: station 19 with
            // 8 seats becomes desk 2, seat 3.
            deskNO = deskStation / NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
            deskStation = deskStation % NetWServer.Instance.BJLVirtualDeskCfg.iDeskPeopleCount;
        }
        if (!DicDeskItem.ContainsKey(deskNO))
        {
            Debug.LogError("!DicDeskItem.ContainsKey(" + deskNO + ")");
            return;
        }
        DicDeskItem[deskNO].Action_UserLeave(userID, deskStation);
    }
    #endregion


    void Update()
    {
        // While a move is running, Update animates it; otherwise it watches for a drag.
        if (CanButtonMove)
        {
            if (TimeLeft > 0)
            {
                // MoveTowards moves at most speed * deltaTime per frame, so the target is reached
                // near the end of TimeLeft. The snap when TimeLeft runs out removes any leftover
                // gap.
                Trans_UIScroll.localPosition =
                    Vector3.MoveTowards(Trans_UIScroll.localPosition, TargetLocalPos, Time.deltaTime * MoveSpeed);
                UIPanel_Clip.clipOffset = Vector2.MoveTowards(UIPanel_Clip.clipOffset, TargetClipOffset, Time.deltaTime * MoveSpeed);

                TimeLeft -= Time.deltaTime;
                if (TimeLeft <= 0)
                {
                    Trans_UIScroll.localPosition = TargetLocalPos;
                    UIPanel_Clip.clipOffset = TargetClipOffset;

                    // Clearing the flags here lets the buttons and drag detection work again.
                    CanButtonMove = false;
                    //新增
                    ISOnClick = false;
                    MouseDrow_ = 0;
                }
            }
        }
        //header增加左右拖动监听
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                MouseClick = transform.InverseTransformPoint(Input.mousePosition);
                ISOnClick = true;
            }
            if (Input.GetMouseButtonUp(0) && ISOnClick == true)
            {
                ISOnClick = false;
                Vector3 ShowMouseUp = transform.InverseTransformPoint(Input.mousePosition);
                // Because the difference in local x is multiplied by 0.002 and compared with 80, a
                // raw difference of more than 40000 is needed. Dragging right goes to the previous
                // page, and dragging left goes to the next page.
                MouseDrow_ = (ShowMouseUp.x - MouseClick.x) * 0.002f;

                if (MouseDrow_ > 80)
                {
                    OnBtnLeft();
                }
                else if (MouseDrow_ < -80)
                {
                    OnBtnRight();
                }
            }
        }
    }

    //开始移动
    private void StartMove(Vector3 targetLocalPos, Vector2 targetClipOffset)
    {
        TargetLocalPos = targetLocalPos;
        TargetClipOffset = targetClipOffset;

        float dis = (targetLocalPos - Trans_UIScroll.localPosition).magnitude;

        // Move duration is 0.3 s for two desks per page and 0.7 s otherwise.
        if (DeskNumInScreen == 1)
        {
            TimeLeft = 0.7f;
        }
        else if (DeskNumInScreen == 2)
        {
            TimeLeft = 0.3f;
        }
        else
        {
            TimeLeft = 0.7f;
        }

        // Distance divided by time: a move of 1600 over 0.7 s runs at about 2286 units per second.
        MoveSpeed = dis / TimeLeft;

        CanButtonMove = true;
    }

    //向左
    void OnBtnLeft()
    {
        if (CanButtonMove == false)
        {
            // Clicks are ignored during a move, and at page 0 there is no earlier page to go to.
            int newPageIndex = CurrentPageIndex - 1;
            if (newPageIndex < 0)
            {
                return;
            }

            ShowPage(newPageIndex);
        }
    }

    //向右
    void OnBtnRight()
    {
        Debug.LogError("@@@@@@ CanButtonMove " + CanButtonMove + " rand:" + UnityEngine.Random.Range(1, 999));
        if (CanButtonMove == false)
        {
            // The page count uses the same rounding-up division as ShowInfo.
            int ipageCount = DeskNumList.Count / DeskNumInScreen;
            if (DeskNumList.Count % DeskNumInScreen > 0)
            {
                ipageCount += 1;
            }
            int iNewPageIndex = CurrentPageIndex + 1;

            Debug.LogError("@@@@@@  totalPage " + ipageCount + " pageIndex:" + iNewPageIndex);

            // On the last page there is no next page, so nothing happens.
            if (iNewPageIndex >= ipageCount)
            {
                return;
            }

            ShowPage(iNewPageIndex);
        }
    }

    //关闭
    private void OnBtnReturn()
    {
        // Leaves the desk panel by switching the hall UI back to the room list.
        HallUIManager.Instance.ShowRoomList();
    }
}
