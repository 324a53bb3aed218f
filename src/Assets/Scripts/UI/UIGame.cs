/*
 * Runs a carousel of game entries laid out in up to five fixed slots, with page toggles for
 * jumping when there are more than five games. Awake records each slot's position, scale and depth
 * and wraps HallManager's game list into GameInfo records. ShowInfo then picks the slots to use
 * and creates one UIGameItem per slot. A move destroys the item at one end and tweens the rest one
 * slot over; halfway through, Update shifts the array and creates the next wrapped-around game at
 * the freed end. Static helpers download a game's APK, save it and pass it to the installer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;

public class UIGame : MonoBehaviour
{
    /// <summary>
    /// Placeholder objects whose transforms define the slot layouts. Each name must end in
    /// _&lt;depth&gt; for its depth to be read.
    /// </summary>
    public GameObject[] Objs_OldPos = new GameObject[5];

    public Transform Parent_GameItem;
    public UIButton UIBtn_Left;
    public UIButton UIBtn_Right; 
    public UIButton UIBtn_Back;

    public MoveGameInfo[] Src_MoveInfos;
    /// <summary>
    /// The slots actually in use, cloned from Src_MoveInfos in ShowInfo. Its length equals the
    /// number of visible items.
    /// </summary>
    public MoveGameInfo[] New_MoveInfos;

    enum MOVEDIRECTION
    {
        MOVE_LEFT,
        MOVE_RIGHT,
    }
    [System.NonSerialized]
    public float FastMoveTime = 0.1f;
    [System.NonSerialized]
    public float SlowMoveTime = 0.25f;

    public List<GameInfo> GameInfoList = new List<GameInfo>();
    [System.NonSerialized]
    public UIGameItem[] UIGameItem_GameList;
    public GameObject Pre_GameItem;

    [System.NonSerialized]
    public int MiddleIndex;

    /// <summary>
    /// Countdown for the running move. While it is positive, MoveLeft and MoveRight refuse to start
    /// another.
    /// </summary>
    private float MoveTimeLeft;
    /// <summary>
    /// Countdown to the midpoint of a move, when Update shifts the item array and creates the
    /// incoming item.
    /// </summary>
    private float MoveTimeHalfLeft;
    private MOVEDIRECTION MoveDirection;

    public Transform Parent_Page;
    public GameObject Pre_Page;
    [System.NonSerialized]
    public List<UIPage> UIPageList = new List<UIPage>();

    [System.NonSerialized]
    public int CurrentPageIndex ;
    private MOVEDIRECTION PageMoveDirection;
    /// <summary>
    /// Remaining single-slot steps of a page jump. While it is positive, CreateGameItem leaves the
    /// page toggles alone.
    /// </summary>
    private int MoveNum;
    private int CurrentGameIndex;
    //是否按钮移动
    [System.NonSerialized]
    public bool IsMoveByButton;

    /// <summary>
    /// Static gate for swipe input; when it is false, Update ignores the mouse.
    /// </summary>
    static public bool IsCanMove = true;

    void Awake()
    {
        myInstance = this;
        Src_MoveInfos = new MoveGameInfo[Objs_OldPos.Length];
        for (int i = 0; i < Objs_OldPos.Length; i++)
        {
            MoveGameInfo moveInfo = new MoveGameInfo();
            moveInfo.Position = Objs_OldPos[i].transform.localPosition;
            moveInfo.Scale = Objs_OldPos[i].transform.localScale;
            try
            {

                // The depth is the text after the last underscore. With no underscore the whole
                // name is parsed, and TryParse leaves Depth at 0 when parsing fails.
                string objName = Objs_OldPos[i].gameObject.name; string strDepth = string.Empty; strDepth = objName.Substring(objName.LastIndexOf("_") + 1);
                int.TryParse(strDepth, out moveInfo.Depth);
            }
            catch { }
            Src_MoveInfos[i] = moveInfo;
        }

        // SortIndex is the position in HallManager.GameItemInfoList, and the wrap-around and
        // paging arithmetic both use it.
        for (int i = 0; i < HallManager.GameItemInfoList.Count; i++)
        {
            GameInfo gameInfo = new GameInfo();
            gameInfo.SortIndex = i;
            gameInfo.GameStruct = HallManager.GameItemInfoList[i];
            GameInfoList.Add(gameInfo);
        }
        EventDelegate.Set(UIBtn_Left.onClick, OnBtnMoveLeft);
        EventDelegate.Set(UIBtn_Right.onClick, OnBtnMoveRight);
        EventDelegate.Set(UIBtn_Back.onClick, OnBtnExit);
    }

    private Vector3 MouseClick=Vector3.zero;

    public void DestroyGameObjs()
    {
        // Only clears the hover state of each non-null item; no objects are destroyed here.
        for(int i = 0; i < UIGameItem_GameList.Length; i++)
        {
            if(UIGameItem_GameList[i]!=null)
                UIGameItem_GameList[i].OnItemHover(false);
        }
    }

    public void ShowInfo()
    {

        // The arrow alphas reset to their tween start on every call, even when the items already
        // exist and the method returns below.
        UIBtn_Left.tweenTarget.GetComponent<UISprite>().alpha = UIBtn_Left.gameObject.GetComponent<TweenAlpha>().from;
        UIBtn_Right.tweenTarget.GetComponent<UISprite>().alpha = UIBtn_Right.gameObject.GetComponent<TweenAlpha>().from;

        if (UIGameItem_GameList != null)
        {
            return;
        }
        // With fewer than five games, the slots used sit around the centre: one game uses slot 2,
        // two use 2–3, three use 1–3 and four use 1–4. An empty list yields no items.
        if (GameInfoList.Count < 5)
        {
            New_MoveInfos = new MoveGameInfo[GameInfoList.Count];
            if (GameInfoList.Count == 1)
            {
                New_MoveInfos[0] = (MoveGameInfo)Src_MoveInfos[2].Clone();
                MiddleIndex = 0;
            }
            else if (GameInfoList.Count == 2)
            {
                New_MoveInfos[0] = (MoveGameInfo)Src_MoveInfos[2].Clone();
                New_MoveInfos[1] = (MoveGameInfo)Src_MoveInfos[3].Clone();
                MiddleIndex = 0;
            }
            else if (GameInfoList.Count == 3)
            {
                New_MoveInfos[0] = (MoveGameInfo)Src_MoveInfos[1].Clone();
                New_MoveInfos[1] = (MoveGameInfo)Src_MoveInfos[2].Clone();
                New_MoveInfos[2] = (MoveGameInfo)Src_MoveInfos[3].Clone();
                MiddleIndex = 1;
            }
            else if (GameInfoList.Count == 4)
            {
                New_MoveInfos[0] = (MoveGameInfo)Src_MoveInfos[1].Clone();
                New_MoveInfos[1] = (MoveGameInfo)Src_MoveInfos[2].Clone();
                New_MoveInfos[2] = (MoveGameInfo)Src_MoveInfos[3].Clone();
                New_MoveInfos[3] = (MoveGameInfo)Src_MoveInfos[4].Clone();
                MiddleIndex = 1;
            }
        }
        else
        {
            New_MoveInfos = new MoveGameInfo[5];
            for (int i = 0; i < 5; i++)
            {
                New_MoveInfos[i] = (MoveGameInfo)Src_MoveInfos[i].Clone();
            }
            MiddleIndex = 2;
        }
        if (GameInfoList.Count > 5)
        {
            // Page count is the ceiling of games / 5; for example, 12 games give 2 + 1 = 3 pages.
            // Pages are built only for more than five games.
            int pageNums = GameInfoList.Count / 5;
            if (GameInfoList.Count % 5 > 0)
            {
                pageNums++;
            }
            for (int i = 0; i < pageNums; i++)
            {
                GameObject objPage = Instantiate(Pre_Page) as GameObject;
                objPage.name = "item" + i;
                objPage.transform.parent = Parent_Page;
                objPage.transform.localPosition = Vector3.zero;
                objPage.transform.localScale = Vector3.one;
                objPage.SetActive(true);
                UIPage Page = objPage.GetComponent<UIPage>();
                Page.PageIndex = i;
                Page.ShowPage_CallBack = ShowPage;
                UIPageList.Add(Page);
            }
            Parent_Page.GetComponent<UIGrid>().repositionNow = true;
        }
        // The first New_MoveInfos.Length games fill the slots in order, so slot 0 starts with
        // SortIndex 0.
        UIGameItem_GameList = new UIGameItem[New_MoveInfos.Length];
        for (int i = 0; i < New_MoveInfos.Length; i++)
        {
            CreateGameItem(GameInfoList[i], i);
        }
    }

    public void DownLoadComplete(uint gameID)
    {
        if (UIGameItem_GameList == null)
        {
            Debug.LogError("UIGameItem_GameList==null");
            return;
        }
        Debug.Log("下载完成操作，重新刷新界面"+gameID);
        for (int i = 0; i < UIGameItem_GameList.Length; i++)
        {
            // Each item showing the finished game reloads its display. The null checks skip empty
            // or destroyed entries.
            if (UIGameItem_GameList[i] != null && UIGameItem_GameList[i].GameInfo != null && UIGameItem_GameList[i].GameInfo.GameStruct.GameID == gameID)
            {
                StartCoroutine(UIGameItem_GameList[i].ShowInfo());
            }
        }
    }


    private void CreateGameItem(GameInfo gameInfo, int index)
    {
        // index is the slot, and the new item takes that slot's position, scale and depth.
        MoveGameInfo info = New_MoveInfos[index];
        GameObject objGameItem = Instantiate(Pre_GameItem) as GameObject;
        objGameItem.transform.parent = Parent_GameItem;
        objGameItem.transform.localPosition = info.Position;
        objGameItem.transform.localScale = info.Scale;
        objGameItem.name = "item" + gameInfo.SortIndex;
        UIGameItem gameItem = objGameItem.GetComponent<UIGameItem>();
        gameItem.GameInfo = gameInfo;
        gameItem.Index = index;
        gameItem.UIGameManager = this;
        gameItem.UITexture_Game.depth = info.Depth;
        StartCoroutine(gameItem.ShowInfo());
        if (index == MiddleIndex)
        {
            gameItem.OnItemHover(true);
        }
        UIGameItem_GameList[index] = gameItem;
        // Outside a page jump, the toggle of the page holding the new item is switched on. The
        // page is ceil((SortIndex + 1) / 5); for example, SortIndex 7 gives 8 / 5 = 1, plus 1 for
        // the remainder, so UIPageList[1].
        if (MoveNum <= 0 && UIPageList.Count > 0)
        {
            int temp = (gameInfo.SortIndex + 1) / 5;
            if ((gameInfo.SortIndex + 1) % 5 > 0)
            {
                temp++;
            }
            UIPageList[temp - 1].MyToggle.value = true;
        }
    }

    private void OnBtnMoveLeft()
    {
        // The flag blocks further button moves until the coroutine finishes. The left button runs
        // IEOnBtnMoveRight, which calls MoveRight.
        if (!IsMoveByButton)
        {
            IsMoveByButton = true;
            StartCoroutine(IEOnBtnMoveRight());
        }

    }
    IEnumerator IEOnBtnMoveLeft()
    {
        yield return StartCoroutine(MoveLeft(SlowMoveTime));
        IsMoveByButton = false;
    }
    private void OnBtnMoveRight()
    {
        // The right button likewise runs IEOnBtnMoveLeft, which calls MoveLeft.
        if (!IsMoveByButton)
        {
            IsMoveByButton = true;
            StartCoroutine(IEOnBtnMoveLeft());
        }
    }

    IEnumerator IEOnBtnMoveRight()
    {
        yield return StartCoroutine(MoveRight(SlowMoveTime));
        IsMoveByButton = false;
    }

    private void OnBtnExit()
    {
        Loading.Instance.ShowBoxMsg("您确定要退出游戏吗？", () =>
        {
           Application.Quit();
        },
                    false, false, false, false);
    }

    /// <summary>
    /// 获取目标文件地址
    /// </summary>
    public static string GetDesFile(GameItemInfo gameItem)
    {
        // The file name is the URL's last segment, <GameID>_<GameVersion>.apk, appended directly
        // to persistentDataPath.
        string sourceFile = ConfigInfo.WEB_DOWNLOAD_URL + "/Phone/Apk/" + gameItem.GameID + "_" + gameItem.GameVersion + ".apk";
        string desFile = sourceFile.Substring(sourceFile.LastIndexOf('/') + 1);
        return Application.persistentDataPath + desFile;
    }

    public static void DownLoadDone(GameItemInfo gameItem)
    {
        FileStream fs = null;
        try
        {
            // DownLoadFile must have finished for this GameID, because the bytes come from the WWW
            // it registered. A missing key or any I/O failure lands in the catch, which logs it
            // and shows an error note.
            fs = new FileStream(GetDesFile(gameItem), FileMode.Create, FileAccess.Write);
            fs.Write(Loading.Instance.DicOtherGameDownLoader[gameItem.GameID].bytes, 0, Loading.Instance.DicOtherGameDownLoader[gameItem.GameID].bytes.Length);
            fs.Flush();
            fs.Close();
            JavaManager.Instance.InstallApk(gameItem.PackageName, GetDesFile(gameItem));
        }
        catch (Exception ex)
        {
            Debug.LogError(" ex:" + ex.ToString());
            Loading.Instance.ShowNoteMsg("安装错误！");
        }
    }
    public static IEnumerator DownLoadFile(GameItemInfo gameItem)
    {
        string sourceFile = ConfigInfo.WEB_DOWNLOAD_URL + "/Phone/Apk/" + gameItem.GameID + "_" + gameItem.GameVersion + ".apk";

        // Any earlier copy of the file is removed before downloading.
        if (File.Exists(GetDesFile(gameItem)))
        {
            File.Delete(GetDesFile(gameItem));
        }
        if (sourceFile != null)
        {
            WWW www = new WWW(sourceFile);
            // The WWW is registered before yielding so that DownLoadDone can read it by GameID.
            // Dictionary.Add throws if this GameID is already tracked. On success the entry stays;
            // on error it is removed, so a retry can add it again.
            Loading.Instance.DicOtherGameDownLoader.Add(gameItem.GameID, www);
            yield return www;
            if (www.error != null)
            {
                Debug.Log(www.error);
                Loading.Instance.ShowNoteMsg("下载出错！请检查网络是否连接。");
                www = null;
                 Loading.Instance.DicOtherGameDownLoader.Remove(gameItem.GameID);
            }
        }
    }

    public IEnumerator MoveLeft(float moveTime)
    {
        // No move starts while another runs, with a zero time, or with fewer than two items.
        if (MoveTimeLeft <= 0 && moveTime > 0 && UIGameItem_GameList.Length > 1)
        {
            // The slot-0 item leaves and every other item tweens one slot down; Update refills the
            // last slot at the halfway point.
            Destroy(UIGameItem_GameList[0].gameObject);
            MoveTimeLeft = moveTime;
            MoveTimeHalfLeft = MoveTimeLeft / 2f;
            MoveDirection = MOVEDIRECTION.MOVE_LEFT;
            for (int i = 1; i < UIGameItem_GameList.Length; i++)
            {
                UIGameItem_GameList[i].StartMove(New_MoveInfos[i - 1], moveTime);
            }
            // The coroutine ends only once Update has counted MoveTimeLeft down, so callers that
            // yield on it wait for the whole move.
            while (MoveTimeLeft > 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public IEnumerator MoveRight(float moveTime)
    {
        if (MoveTimeLeft <= 0 && moveTime > 0 && UIGameItem_GameList.Length > 1)
        {
            // Mirror of MoveLeft: the last slot's item leaves and the rest tween one slot up. The
            // midpoint fires at moveTime / 1.6; for example, 0.25 s gives about 0.156 s.
            Destroy(UIGameItem_GameList[UIGameItem_GameList.Length - 1].gameObject);
            MoveTimeLeft = moveTime;
            MoveTimeHalfLeft = MoveTimeLeft / 1.6f;
            MoveDirection = MOVEDIRECTION.MOVE_RIGHT;
            for (int i = 0; i < UIGameItem_GameList.Length - 1; i++)
            {
                UIGameItem_GameList[i].StartMove(New_MoveInfos[i + 1], moveTime);
            }
            while (MoveTimeLeft > 0)
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }
    bool ISOnClick = false;

    void Update()
    {
        if (MoveTimeLeft > 0)
        {
            MoveTimeLeft -= Time.deltaTime;
        }
        if (MoveTimeHalfLeft > 0)
        {
            MoveTimeHalfLeft -= Time.deltaTime;
            if (MoveTimeHalfLeft <= 0)
            {
                // Shift left: each reference moves down one index, so the destroyed slot-0 item
                // drops out. The last slot then gets the game after the previous last one,
                // wrapping to SortIndex 0 past the end.
                if (MoveDirection == MOVEDIRECTION.MOVE_LEFT)
                {
                    for (int i = 1; i < UIGameItem_GameList.Length; i++)
                    {
                        UIGameItem_GameList[i - 1] = UIGameItem_GameList[i];
                        UIGameItem_GameList[i - 1].Index = i - 1;
                    }
                    GameInfo gameInfo;
                    if (UIGameItem_GameList[New_MoveInfos.Length - 1].GameInfo.SortIndex + 1 < GameInfoList.Count)
                    {
                        gameInfo = GameInfoList[UIGameItem_GameList[New_MoveInfos.Length - 1].GameInfo.SortIndex + 1];
                    }
                    else
                    {
                        gameInfo = GameInfoList[0];
                    }
                    CreateGameItem(gameInfo, New_MoveInfos.Length - 1);
                }
                else
                {
                    // Shift right: references move up one index, and slot 0 gets the game before
                    // the first one, wrapping to the last game before index 0.
                    for (int i = UIGameItem_GameList.Length - 1; i > 0; i--)
                    {
                        UIGameItem_GameList[i] = UIGameItem_GameList[i - 1];
                        UIGameItem_GameList[i].Index = i;
                    }
                    GameInfo gameInfo;
                    if (UIGameItem_GameList[0].GameInfo.SortIndex - 1 >= 0)
                    {
                        gameInfo = GameInfoList[UIGameItem_GameList[0].GameInfo.SortIndex - 1];
                    }
                    else
                    {
                        gameInfo = GameInfoList[GameInfoList.Count - 1];
                    }
                    CreateGameItem(gameInfo, 0);
                }
            }
        }
        else if (IsCanMove)
        {
            // Swipes are read only when no move midpoint is pending and IsCanMove is set.
            // ISOnClick requires that the press was seen before the release.
            if (Input.GetMouseButtonDown(0))
            {
                MouseClick = transform.InverseTransformPoint(Input.mousePosition);
                ISOnClick = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 temp = transform.InverseTransformPoint(Input.mousePosition);
                // The horizontal drag is scaled by 0.002, so crossing ±80 takes a local-space drag
                // of more than 40000 units. Positive drags call OnBtnMoveLeft and negative ones
                // call OnBtnMoveRight.
                float mouseDis = (temp.x - MouseClick.x) * 0.002f;
                if (ISOnClick)
                {
                    ISOnClick = false;
                    if (mouseDis > 80)
                    {
                        OnBtnMoveLeft();
                    }
                    else if (mouseDis < -80)
                    {
                        OnBtnMoveRight();
                    }
                }
            }
        }
    }

    static UIGame myInstance;

    public static UIGame Instance
    {
        get
        {
            // Falls back to a scene search if Awake has not yet set the instance.
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(UIGame)) as UIGame;
            return myInstance;
        }
    }

    public void ShowPage(int pageIndex)
    {

        // CurrentPageIndex is updated even while a button move runs, in which case no scrolling
        // happens.
        int stepCount = pageIndex - CurrentPageIndex;
        if (stepCount == 0)
        {
            return;
        }
        CurrentPageIndex = pageIndex;

        if (IsMoveByButton)
        {
            return;
        }

        List<int> NewPos = new List<int>();

        // The target window is the page's five SortIndices, clamped to the last five games on a
        // short final page; for example, 12 games on page 2 give 7–11.
        if (pageIndex * 5 + 5 > GameInfoList.Count)
        {

            for (int i = 5; i > 0; i--)
            {
                NewPos.Add(GameInfoList.Count - i);
            }
        }
        else
        {
            for (int i = pageIndex * 5; i < pageIndex * 5 + 5; i++)
            {
                NewPos.Add(i);
            }
        }
        // found counts the visible items already inside the target window; all five means there is
        // nothing to do.
        int found = 0;
        for (int i = 0; i < UIGameItem_GameList.Length; i++)
        {
            for (int j = 0; j < NewPos.Count; j++)
            {
                if (UIGameItem_GameList[i].GameInfo.SortIndex == NewPos[j])
                {
                    found++;
                }
            }
        }
        if (found == 5)
        {
            return;
        }

        // Overlap is kept only if it lies at the edge in the direction of travel: the last slot
        // when moving forward, slot 0 when moving back. Otherwise the whole window is scrolled in.
        if (found > 0)
        {
            if (stepCount > 0)
            {
                if (!NewPos.Contains(UIGameItem_GameList[UIGameItem_GameList.Length - 1].GameInfo.SortIndex))
                {
                    found = 0;
                }
            }
            else
            {
                if (!NewPos.Contains(UIGameItem_GameList[0].GameInfo.SortIndex))
                {
                    found = 0;
                }
            }

        }

        // Steps needed: for example, showing 0–4 and picking page 1 (5–9) gives found 0 and
        // MoveNum 5.
        MoveNum = NewPos.Count - found;
        // A forward jump scrolls with MoveLeft and a backward one with MoveRight, through
        // PageMoveDirection in MovePage.
        if (stepCount > 0)
        {
            PageMoveDirection = MOVEDIRECTION.MOVE_RIGHT;
            CurrentGameIndex = NewPos[0 + found];
        }
        else
        {
            PageMoveDirection = MOVEDIRECTION.MOVE_LEFT;
            CurrentGameIndex = NewPos[NewPos.Count - 1 - found];
        }
        StartCoroutine(MovePage());
    }

    IEnumerator MovePage()
    {
        // The total step count is fixed at the start so each step gets an equal share of
        // SlowMoveTime; for example, 0.25 / 5 = 0.05 s per step.
        int moveSteps = MoveNum;
        while (MoveNum > 0)
        {
            if (PageMoveDirection == MOVEDIRECTION.MOVE_LEFT)
            {
                yield return StartCoroutine(MoveRight(SlowMoveTime / moveSteps));
                CurrentGameIndex--;
            }
            else
            {
                yield return StartCoroutine(MoveLeft(SlowMoveTime / moveSteps));
                CurrentGameIndex++;
            }
            MoveNum--;
        }
    }
}
