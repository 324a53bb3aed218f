/*
 * A scene-found singleton kept across scene loads. Start copies the configured game and notice
 * lists into HallManager and clears the update flags. Notes hide themselves after 2 s. The waiting
 * box runs an Invoke timer that, unless HideLoadingMsg cancels it, turns it into a confirm dialog.
 * The dialog is created from Resources on first use and reused until HideBoxMsg destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 平台的加载管理：从加载场景起常驻，检查更新，显示提示、等待框和对话框，播放背景音乐
/// </summary>
public class Loading : MonoBehaviour
{
    /// <summary>
    /// Parent of the dialog created in ShowBoxMsg.
    /// </summary>
    public Transform Parent_SystemBox;
    public GameObject Obj_LoadingMsg;
    public GameObject Obj_NoteMsg;
    public GameObject Obj_LoadingGame;
    public AudioSource Audio_BGMusic;

    [NonSerialized]
    public bool HasLoadHallFinish = false;
    [NonSerialized]
    public bool IsNeedUpdate = true;
    [NonSerialized]
    public bool IsNeedResUpdate = true;
    [NonSerialized]
    public bool IsMustUpdate = true;
    [NonSerialized]
    public List<GameItemInfo> BackGroundGameList = new List<GameItemInfo>();
    [NonSerialized]
    public Dictionary<uint, WWW> DicOtherGameDownLoader = new Dictionary<uint, WWW>();

    /// <summary>
    /// After HideBoxMsg destroys the dialog, this field compares equal to null in Unity, so the
    /// next ShowBoxMsg builds a new one.
    /// </summary>
    private GameObject Obj_BoxMsg;
    private string LoadingOutTimeMsg;
    /// <summary>
    /// Kept so the timeout handler can pass it to the dialog's confirm button.
    /// </summary>
    private NGUIButtonEvent.ButtonEvent LoadingOutTimeEvent;

    private static Loading myInstance;
    public static Loading Instance
    {
        get
        {
            if (myInstance == null)
            {
                // Found on first access; stays null if no Loading exists in the scene.
                myInstance = FindObjectOfType(typeof(Loading)) as Loading;
            }
            return myInstance;
        }
    }

    void Awake()
    {
        // Keeps the object through later scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        //检查更新：大厅的游戏列表及版本、公告来自配置，游戏资源随安装包提供
        HallManager.GameItemInfoList = new List<GameItemInfo>(ConfigInfo.GameList);
        HallManager.ImageNoticeList = new List<ImageNotice>(ConfigInfo.ImageNoticeList);
        HallManager.WordNoticeList = new List<WordNotice>(ConfigInfo.WordNoticeList);
        // No update check runs, so all three flags are cleared here.
        IsNeedUpdate = false;
        IsNeedResUpdate = false;
        IsMustUpdate = false;
    }

    /// <summary>
    /// 后台下载游戏资源：游戏资源随安装包提供，与配置的版本一致，无需下载
    /// </summary>
    public void DownLoadGameInBackGround()
    {
        // Only logs each queued game, then empties the queue.
        foreach (GameItemInfo game in BackGroundGameList)
        {
            Debug.Log("游戏资源已是最新  gameID:" + game.GameID + "  version:" + CommonManager.GetLocalGameVersion(game.GameID));
        }
        BackGroundGameList.Clear();
    }

    /// <summary>
    /// 播放大厅背景音乐 GameSet.BGMusic
    /// </summary>
    public IEnumerator PlayBGMusic(float volume)
    {
        // Example: BGMusic 2 loads "/Audio/BackGround/BG2.u3d" and the asset "BG2" inside it.
        string name = "BG" + GameSet.BGMusic;
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath(0, false, "/Audio/BackGround/" + name + ".u3d"));
        yield return assets;
        if (assets.error != null)
        {
            Debug.LogError("加载背景音乐出错 error:" + assets.error);
            yield break;
        }
        Audio_BGMusic.clip = assets.assetBundle.Load(name, typeof(AudioClip)) as AudioClip;
        Audio_BGMusic.volume = volume;
        Audio_BGMusic.loop = true;
        Audio_BGMusic.Play();
        // Unload(false) frees the bundle but keeps the clip that was already loaded.
        assets.assetBundle.Unload(false);
    }

    /// <summary>
    /// 显示游戏加载界面，加载房间的游戏场景(游戏收到场景信息后关闭加载界面)
    /// </summary>
    public IEnumerator LoadGame(string sceneName)
    {
        Obj_LoadingGame.SetActive(true);
        // Loads the scene additively only when no object named sceneName exists, so the game scene
        // is not loaded twice.
        if (GameObject.Find(sceneName) == null)
        {
            yield return Application.LoadLevelAdditiveAsync(sceneName);
        }
        // Looks up the scene's GameBase once loading is done, if none is set.
        if (NetWServer.Instance.GameManager == null)
        {
            NetWServer.Instance.GameManager = FindObjectOfType(typeof(GameBase)) as GameBase;
        }
    }

    public void HideLoadingGame()
    {
        Obj_LoadingGame.SetActive(false);
    }

    public void DestroyGameObject(GameObject destroyGO)
    {
        Destroy(destroyGO);
        // Also frees assets left unreferenced by the destroyed object.
        Resources.UnloadUnusedAssets();
    }

    public void ShowNoteMsg(string msg)
    {
        HideLoadingMsg();
        Obj_NoteMsg.SetActive(true);
        Obj_NoteMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = msg;
        Obj_NoteMsg.GetComponent<TweenAlpha>().ResetToBeginning();
        // Cancels the pending hide so each new note stays a full 2 s.
        if (IsInvoking("HideNoteMsg"))
        {
            CancelInvoke("HideNoteMsg");
        }
        Invoke("HideNoteMsg", 2f);
    }

    private void HideNoteMsg()
    {
        Obj_NoteMsg.SetActive(false);
    }

    public void ShowLoadingMsg(string tishiMsg, string outTimeMsg)
    {
        // Uses a 12 s timeout, and the dialog's confirm does nothing.
        ShowLoadingMsg(tishiMsg, outTimeMsg, 12, delegate { });
    }

    public void ShowLoadingMsg(string tishiMsg, string outTimeMsg, LoadingTime time, NGUIButtonEvent.ButtonEvent outTimeEvent)
    {
        ShowLoadingMsg(tishiMsg, outTimeMsg, (int)time, outTimeEvent);
    }

    /// <summary>
    /// 显示等待框，超时(秒)后关闭并显示 outTimeMsg 对话框，确认时执行 outTimeEvent
    /// </summary>
    private void ShowLoadingMsg(string tishiMsg, string outTimeMsg, int seconds, NGUIButtonEvent.ButtonEvent outTimeEvent)
    {
        // Restarts the timeout, so a new waiting message replaces the old one's timer.
        if (IsInvoking("OnLoadingOutTimeEvent"))
        {
            CancelInvoke("OnLoadingOutTimeEvent");
        }
        Obj_LoadingMsg.SetActive(true);
        Obj_LoadingMsg.transform.FindChild("NoteBox/Label_Note").GetComponent<UILabel>().text = tishiMsg;
        LoadingOutTimeMsg = outTimeMsg;
        LoadingOutTimeEvent = outTimeEvent;
        Invoke("OnLoadingOutTimeEvent", seconds);
    }

    public void HideLoadingMsg()
    {
        // Cancelling here is what keeps the timeout dialog from appearing after the work finished.
        if (IsInvoking("OnLoadingOutTimeEvent"))
        {
            CancelInvoke("OnLoadingOutTimeEvent");
        }
        Obj_LoadingMsg.GetComponent<TweenAlpha>().ResetToBeginning();
        Obj_LoadingMsg.SetActive(false);
    }

    private void OnLoadingOutTimeEvent()
    {
        // On timeout the waiting box closes and a confirm-only dialog shows the stored message and
        // callback.
        Obj_LoadingMsg.SetActive(false);
        ShowBoxMsg(LoadingOutTimeMsg, LoadingOutTimeEvent, true);
    }

    /// <summary>
    /// 显示对话框；isOnlyConfirm 只有确认按钮。后面的开关是对话框预制体的其他设置，脚本中没有用到
    /// </summary>
    public void ShowBoxMsg(string msg, NGUIButtonEvent.ButtonEvent confirmEvent, bool isOnlyConfirm = false, bool option1 = false, bool option2 = false, bool option3 = false)
    {
        if (Obj_BoxMsg == null)
        {
            Obj_BoxMsg = Instantiate(Resources.Load("Prefabs/Game/ShowMsgBox")) as GameObject;
            Obj_BoxMsg.transform.parent = Parent_SystemBox;
            Obj_BoxMsg.transform.localPosition = Vector3.zero;
            Obj_BoxMsg.transform.localScale = Vector3.one;
        }
        Obj_BoxMsg.GetComponent<UIShowBox>().ShowBoxMsg(msg, confirmEvent, isOnlyConfirm, option1, option2);
    }

    public void HideBoxMsg()
    {
        // Searches the whole scene, so any UIShowBox is destroyed, not only the one in Obj_BoxMsg.
        UIShowBox boxMsg = FindObjectOfType(typeof(UIShowBox)) as UIShowBox;
        if (boxMsg != null)
        {
            DestroyGameObject(boxMsg.gameObject);
        }
    }
}
