/*
 * Coordinates the hall's main screens: the game list, the room list and the desk list. To switch,
 * it hides the visible panel, destroys the objects that panel spawned, and activates the next
 * panel, which rebuilds itself through ShowInfo. Moving to the game or room list also closes any
 * open connection to the game server. A self-rescheduling loop shows queued marquee messages one
 * at a time and turns their inline colour tags into label colour markup.
 */
using System;
using UnityEngine;


public class HallUIManager : MonoBehaviour
{
    /// <summary>
    /// NonSerialized applies only to UIVIPManager, so Unity neither saves nor shows it in the
    /// Inspector and it stays null until code assigns it; the fields below stay serializable.
    /// </summary>
    [NonSerialized]
    public UIVIP UIVIPManager;
    public UIGame UIGameManager;
    public UIRoom UIRoomManager;
    public UIUserInfo UIUserManager;
    public UIDesk UIDeskManager;
    public GameObject Obj_ZouMaDengGroup;
    public UILabel UILbl_MaqMsg;

    private HallManager m_HallManager { get { return HallManager.Instance; } }
    private static HallUIManager myInstance;
    /// <summary>
    /// Looks up the first HallUIManager in the scene on first use and caches it; once that object
    /// is destroyed, Unity's null comparison succeeds and the next access searches again.
    /// </summary>
    public static HallUIManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(HallUIManager)) as HallUIManager;
            }
            return myInstance;
        }
    }
    void Start()
    {

    }

    /// <summary>
    /// The desk list is only reached from the room list. Table assets load in one coroutine while
    /// the room panel animates in another, and the room panel is handed ShowDeskListAction to call
    /// back.
    /// </summary>
    public void ShowDeskList()
    {
        if (UIRoomManager.gameObject.activeInHierarchy)
        {
            StartCoroutine(UIDeskManager.InitTableAssets());
            StartCoroutine(UIRoomManager.PlayAnimation(1, ShowDeskListAction));

        }
    }

    /// <summary>
    /// Rechecks the room panel because this runs later than ShowDeskList, when the room panel may
    /// already be gone; the desk panel is shown either way.
    /// </summary>
    private void ShowDeskListAction()
    {
        if (UIRoomManager.gameObject.activeInHierarchy)
        {
            UIRoomManager.DestroyRoomObjs();
            UIRoomManager.gameObject.SetActive(false);
        }
        UIDeskManager.gameObject.SetActive(true);
        UIDeskManager.ShowInfo();
    }


    /// <summary>
    /// Tears down both the desk and the game panels, so only the room list remains whichever screen
    /// the call came from.
    /// </summary>
    public void ShowRoomList()
    {
        if (UIDeskManager.gameObject.activeInHierarchy)
        {
            UIDeskManager.DestroyDeskObjs();
            UIDeskManager.gameObject.SetActive(false);
        }

        if (UIGameManager.gameObject.activeInHierarchy)
        {
            UIGameManager.DestroyGameObjs();
            UIGameManager.gameObject.SetActive(false);
        }

        //主大厅连着子游戏
        if (NetWServer.Instance.WServerSocket.IsConnect)
        {
            NetWServer.Instance.WServerSocket.CloseSocket(true);
        }
        // Checked independently of the socket above: the flag is raised whenever a GameManager
        // exists, connected or not.
        if (NetWServer.Instance.GameManager != null)
        {
            NetWServer.IsCloseClientSocket = true;
        }

        UIRoomManager.gameObject.SetActive(true);
        UIRoomManager.ShowInfo();
    }

    /// <summary>
    /// Mirrors ShowRoomList: the room and desk panels are torn down and the same game-server
    /// disconnect steps run before the game panel is shown.
    /// </summary>
    public void ShowGameList()
    {
        if (UIRoomManager.gameObject.activeInHierarchy)
        {
            UIRoomManager.DestroyRoomObjs();
            UIRoomManager.gameObject.SetActive(false);
        }


        if (UIDeskManager.gameObject.activeInHierarchy)
        {
            UIDeskManager.DestroyDeskObjs();
            UIDeskManager.gameObject.SetActive(false);
        }

        if (NetWServer.Instance.WServerSocket.IsConnect)
        {
            NetWServer.Instance.WServerSocket.CloseSocket(true);
        }
        if (NetWServer.Instance.GameManager != null)
        {
            NetWServer.IsCloseClientSocket = true;
        }

        UIGameManager.gameObject.SetActive(true);
        UIGameManager.ShowInfo();
    }
    public void ShowEmailNotify()
    {

    }

    //是否检测游戏更新
    public bool CheckIsNeedUpdateGame(uint gameID, uint gameVer)
    {
        // The high 16 bits become the first part and the low 16 bits the second, so 0x00010002
        // gives "1.2"; any string difference from the local version, older or newer, reports an
        // update as needed.
        string localVersion = CommonManager.GetLocalGameVersion(gameID);
        string dllVersion = (gameVer >> 16) + "." + (gameVer & 0x000FFFF);
        if (localVersion.Equals(dllVersion))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows at most one queued message per call, taking the oldest, and re-arms itself through
    /// Invoke every 10 seconds whether or not the queue was empty, so one first call starts an
    /// endless loop; an empty queue hides the marquee.
    /// </summary>
    public void InvokeMaqMsg()
    {

        if (HallManager.MaqMsgList.Count > 0)
        {
            MSG_MAQ_MSG msg = HallManager.MaqMsgList[0];

            try
            {
                string MsgContent = CommonManager.ByteArrayToString(msg.szMsgContent);
                int startIndex = 0;
                string lastMsg = string.Empty;
                while (true)
                {
                    // The single character after "<|" is read as the colour digit, and parsing
                    // resumes five characters past the tag start. The text before a tag takes that
                    // tag's colour, so "Hi<|1|>Yo<|2|>" becomes
                    // MaqColors[1]+"Hi[-]"+MaqColors[2]+"Yo[-]".
                    int firstIndex = MsgContent.IndexOf("<|", startIndex);

                    if (firstIndex < 0)
                        break;

                    //取出颜色索引
                    int colorIndex = int.Parse(MsgContent.Substring(firstIndex + 2, 1));

                    string color = string.Empty;
                    // A digit outside MaqColors falls back to white; a non-digit makes int.Parse
                    // throw, which the catch below logs.
                    if (colorIndex >= 0 && colorIndex < HallManager.MaqColors.Length)
                    {
                        color = HallManager.MaqColors[colorIndex];
                    }
                    else
                    {
                        color = "[ffffff]";
                    }
                    //取出<|c:???|>之间的字符串
                    string content = MsgContent.Substring(startIndex, firstIndex - startIndex);
                    lastMsg += color + content + "[-]";

                    startIndex = firstIndex + 5;
                }

                // With no tags, lastMsg stays empty and the raw text is shown uncoloured.
                if (string.IsNullOrEmpty(lastMsg))
                {
                    lastMsg = MsgContent;
                }
                Obj_ZouMaDengGroup.SetActive(true);
                // Enabling and rewinding the tween makes each new message scroll from its start
                // position.
                UILbl_MaqMsg.gameObject.GetComponent<TweenPosition>().enabled = true;

                UILbl_MaqMsg.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                UILbl_MaqMsg.text = lastMsg;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
            // Removed after the try/catch, so a message that fails to parse is logged and dropped
            // rather than retried every cycle.
            HallManager.MaqMsgList.RemoveAt(0);
        }
        else
        {
            Obj_ZouMaDengGroup.SetActive(false);
        }

        Invoke("InvokeMaqMsg", 10);
    }
}
