/*
 * Drives the client's hall: startup connects to the B server and downloads the login prefab and
 * logo, and when the Z server reports a connection it sends a pending registration or logs in with
 * the stored name and password. A login result fills the shared user info, loads the hall prefab
 * once and saves the remembered credential lists to PlayerPrefs. Server replies enter through
 * HandleData, which routes by main ID to handlers that fill static caches and refresh money
 * displays via FlashUserInfo. OnLoadLoginScene closes sockets, resets caches and rebuilds the
 * login screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Scene object reached through Instance; most of its data sits in static fields, so the caches
/// outlive any one HallManager and are reset only by Init.
/// </summary>
public class HallManager : CommonBase {
    public static UnReadEmailNotify EmaiNotify;
    /// <summary>
    /// Holds the last VIP reply as received; Handle_MDM_GR_VIP overwrites it on assistant 19 and
    /// sets its gold or diamond spree status to 1 when a package is claimed.
    /// </summary>
    public static MSG_S_REFRASH_VIP_INFO_RSP RefrashVIPInfo;
    public static MSG_MONEY_TRANS_CONFIG MONEY_TRANS_CONFIG;
    /// <summary>
    /// The literal 00 is plain zero; Init sets it back to 0.
    /// </summary>
    public static uint CurrentGameID = 00;
    public static int RegisterPrevious = 0;
       
    [NonSerialized]
    public UIHallLogin m_UIHallLogin;
    [NonSerialized]
    public HallUIManager m_HallUIManager;
    /// <summary>
    /// Parent for pop-up windows such as the cut-info panel; OnLoadLoginScene destroys all of its
    /// children when returning to login.
    /// </summary>
    public Transform Parent_SecondUI;
    /// <summary>
    /// Both the login and hall prefabs are parented here with zero local position and unit scale.
    /// </summary>
    public Transform Parent_HallUI;
    public Transform Parent_Root;
    public GameObject Obj_HallUI_Camera;

    public UITexture UITexture_Logo;

    #region 记录用户名和密码相关

    /// <summary>
    /// 大厅的keys
    /// </summary>
    public static readonly string Key_LoginName = "key_loginname";
    public static readonly string Key_Password = "key_password";
    /// <summary>
    /// Stored as an int where 1 means true; Awake reads it with default 0, and CreateHallUIManager
    /// writes it after each successful login.
    /// </summary>
    public static readonly string Key_RememberPass = "key_rememberpass";
    public static readonly string Key_AutoLogin = "key_autologin";
    /// <summary>
    /// 记录所有用户名和密码
    /// </summary>
    public static bool IsRememberPass = false;

    /// <summary>
    /// Handle_MDM_CONNECT logs in with these two values, and CreateHallUIManager uses them as the
    /// key and password of the saved credential entry.
    /// </summary>
    public static string LoginName;
    public static string Password;
    #endregion

    #region 记录用户自动登录的变量

    //自动登录
    public static bool IsAutoLogin = false;
    //key_UserNamePWDList
    public static readonly string Key_UserNamePWDList = "key_usernamepwdlist";
    
    //key_PhonePWDList
    public static readonly string Key_PhonePWDList = "key_phonepwdlist";
    /// <summary>
    /// Maps login name to saved password, which is empty when remember was off; the
    /// Key_UserNamePWDList string mirrors it as name&amp;pwd entries joined by |. DicPhonePwd does
    /// the same for phone logins under Key_PhonePWDList.
    /// </summary>
    public static Dictionary<string, string> DicUserNamePwd = new Dictionary<string, string>();
    public static Dictionary<string, string> DicPhonePwd = new Dictionary<string, string>();
    #endregion

    private bool IsQuitGame = false;

    #region 以下各个界面的变量
    [NonSerialized]
    public UIBank UI_HallBank;
    [NonSerialized]
    public UIPayByInterface UI_PayByInterface;
    [NonSerialized]
    public UICardPay UI_CardPay;
    [NonSerialized]
    public UICZList UI_CZList;
    #endregion
    /// <summary>
    /// Keyed by game ID; OnRequestServerInfo creates an empty list per game before asking for rooms
    /// and Handle_MDM_GP_LIST appends each reply to it, so rooms from repeated requests land in the
    /// same list until Init replaces the dictionary.
    /// </summary>
    public static Dictionary<uint, List<RoomInfo>> DicGameRoomList = new Dictionary<uint, List<RoomInfo>>();
    public static List<GameItemInfo> GameItemInfoList = new List<GameItemInfo>();
    /// <summary>
    /// The three level tables are appended to by Handle_MDM_GR_LEVEL and emptied only by Init;
    /// OnRequestServerInfo asks for levels only while LevelItemList is empty.
    /// </summary>
    public static List<MSG_LEVEL_ITEM> LevelItemList = new List<MSG_LEVEL_ITEM>();
    public static List<MSG_LEVEL_REWARDITEM> LevelRewardItemList = new List<MSG_LEVEL_REWARDITEM>();
    public static List<MSG_LEVEL_RELATE_GRADE_ITEM> LevelGradeItemList = new List<MSG_LEVEL_RELATE_GRADE_ITEM>();


    /// <summary>
    /// 是否已经连接过Bd 服务器
    /// </summary>
    public static bool HasConnectBServer = false;
    /// <summary>
    /// 是否连接过B服务器成功
    /// </summary>
    public static bool HasConnectBServerSuccess = false;

    /// <summary>
    /// Replaced wholesale, not appended to, when VIP assistant 21 arrives; Init also replaces it.
    /// </summary>
    public static List<PRIVILEGE_ITERM> PrivilegeItemList = new List<PRIVILEGE_ITERM>();
    public static List<VIPVirtualPeople> VIPVirtualPeopleList = new List<VIPVirtualPeople>();

    public static int MaxRankNum = 10;
    /// <summary>
    /// Length is fixed at MaxRankNum, 10, when the class is first initialised; changing MaxRankNum
    /// afterwards does not resize the array.
    /// </summary>
    public static MSG_GR_RS_RANKING[] RankInfoArrays = new MSG_GR_RS_RANKING[MaxRankNum]; 

    #region  两条滚动消息 不变公告和变化的公告
    public static List<ImageNotice> ImageNoticeList = new List<ImageNotice>();
    public static List<WordNotice> WordNoticeList = new List<WordNotice>();
    public static List<MSG_MAQ_MSG> MaqMsgList = new List<MSG_MAQ_MSG>();
    /// <summary>
    /// Ten NGUI [rrggbb] colour markup prefixes; "[b4dc82]" and "[ff0000]" each appear twice, so
    /// index and colour are not one-to-one.
    /// </summary>
    public static string[] MaqColors = new string[] { "[ffffff]", "[00ff00]", "[b4dc82]", "[ffff00]", "[408080]", "[ff0000]", "[c0c0c0]", "[800000]", "[b4dc82]", "[ff0000]" };
    #endregion
    
    public delegate void ActionEvent();
    /// <summary>
    /// Currency of the pending purchase, 0, 1 or 2 as named by GetMoneyTypeName; Handle_MDM_GP_PROP
    /// reads it to word the not-enough-money message, and Init resets it to 0.
    /// </summary>
    public static int MoneyType = 0;
   
    private static HallManager myInstance;
    public static HallManager Instance
    {
        get
        {
            // Looked up with FindObjectOfType on first use and then cached; if no HallManager
            // exists yet the result is null and the search repeats on the next access.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(HallManager)) as HallManager;
            }
            return myInstance;
        }
    }

    void Awake()
    {
        // A stored value of 1 means true; a missing key yields the default 0, which reads as
        // false.
        IsAutoLogin = CommonManager.GetIntPlayerPrefs(Key_AutoLogin,0) == 1;
        IsRememberPass = CommonManager.GetIntPlayerPrefs(Key_RememberPass, 0) == 1;
        // The B server connection and the login prefab download start together; CreateLoginGroup
        // gets no callback because there is no hall UI to remove yet.
        ConnectBServer();
        StartCoroutine(CreateLoginGroup(null));
        StartCoroutine(GetLogoTexture());
    }
    public void Init()
    {
        // Caches are replaced with new empty collections rather than cleared, so any reference
        // held elsewhere to an old list keeps its contents. HasConnectBServerSuccess,
        // GameItemInfoList, the notice lists and the saved credential dictionaries are left
        // unchanged.
        DicGameRoomList = new Dictionary<uint, List<RoomInfo>>();
        LevelItemList = new List<MSG_LEVEL_ITEM>();
        LevelRewardItemList = new List<MSG_LEVEL_REWARDITEM>();
        LevelGradeItemList = new List<MSG_LEVEL_RELATE_GRADE_ITEM>();

        HasConnectBServer = false;

        PrivilegeItemList = new List<PRIVILEGE_ITERM>();
        VIPVirtualPeopleList = new List<VIPVirtualPeople>();

        MaqMsgList = new List<MSG_MAQ_MSG>();

        CurrentGameID = 0;
        RegisterPrevious = 0;
        MoneyType = 0;
    }
    public IEnumerator OnLoadLoginScene()
    {
        // Return-to-login sequence: the Z, W and family sockets are each closed only if connected,
        // caches are reset, pop-ups removed, and the login prefab is loaded with DestroyHallUI as
        // the callback.
        Loading.Instance.ShowLoadingMsg("正在操作，请稍等", "操作超时！");

		if(NetZServer.Instance.ZServerSocket.IsConnect)
		{
			NetZServer.Instance.ZServerSocket.CloseSocket(true);
		}
		if(NetWServer.Instance.WServerSocket.IsConnect)
		{
			NetWServer.Instance.WServerSocket.CloseSocket(true);
		}
        if (FamilyServer.Instance.FServerSocket.IsConnect)
        {
            FamilyServer.Instance.FServerSocket.CloseSocket(true);
        }
        Init();
        // Unity defers Destroy to the end of the frame, so childCount stays constant while this
        // loop runs and every child is visited.
        for (int i = 0; i < Parent_SecondUI.childCount; i++)
        {
            Destroy(Parent_SecondUI.GetChild(i).gameObject);
        }
        UIExit exit = FindObjectOfType(typeof(UIExit)) as UIExit;
        if (exit != null)
        {
            Loading.Instance.DestroyGameObject(exit.gameObject);
        }
        UIHallCJ cj = FindObjectOfType(typeof(UIHallCJ)) as UIHallCJ;
        if (cj)
        {
            cj.OnCJClose();
        }
        // Waiting on the nested coroutine keeps this one alive until the new login group is
        // instantiated.
        yield return StartCoroutine(CreateLoginGroup(DestroyHallUI));

    }

    private void DestroyHallUI()
    {
        // After Destroy, Unity's overloaded null check makes m_HallUIManager compare equal to
        // null, which is what Update, FlashUserInfo and CreateHallUIManager test.
        if (m_HallUIManager != null)
            Destroy(m_HallUIManager.gameObject);
        Loading.Instance.HideBoxMsg();
        Loading.Instance.HideLoadingMsg();
    }
    IEnumerator GetLogoTexture()
    {
        string logoUrl = string.Empty;
        // A LogoUrl containing "http:" is used as is; otherwise it is appended to
        // WebAssetbundlePath, so "logo.png" becomes WebAssetbundlePath() + "logo.png".
        if (ConfigInfo.LogoUrl.Contains("http:"))
        {
            logoUrl = ConfigInfo.LogoUrl;
        }
        else
        {
            logoUrl = CommonManager.WebAssetbundlePath() + ConfigInfo.LogoUrl;
        }

        // Nothing is loaded when the texture slot is unassigned or IsShowLogo is false, though the
        // URL is still built and the final log line still runs.
        if (UITexture_Logo != null && ConfigInfo.IsShowLogo)
        {
            NGUIDebug.Log(" 获取动态的LogoUrl:" + ConfigInfo.LogoUrl);

            // .jpg URLs go through AssetBundleManager keyed by the raw LogoUrl rather than the
            // prefixed logoUrl, and are downloaded with LogoVersion only when no cached bundle is
            // found.
            if (ConfigInfo.LogoUrl.Contains(".jpg"))
            {
                AssetBundle bundle = AssetBundleManager.GetAssetBundle(ConfigInfo.LogoUrl);
                if (bundle == null)
                {
                    yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(ConfigInfo.LogoUrl, ConfigInfo.LogoVersion));
                    bundle = AssetBundleManager.GetAssetBundle(ConfigInfo.LogoUrl);
                }
                if (bundle != null)
                {
                    UITexture_Logo.mainTexture = bundle.mainAsset as Texture;
                    UITexture_Logo.MakePixelPerfect();
                    // Unload(false) frees the bundle's file data but keeps the texture already
                    // assigned to the UITexture.
                    bundle.Unload(false);
                }
            }
            else
            {
                WWW www = new WWW(logoUrl);
                yield return www;
                // On a download error the coroutine ends early and the UITexture keeps whatever
                // texture it had.
                if (www.error != null)
                {
                    NGUIDebug.Log("  获取动态的logo出错 error:" + www.error);
                    yield break;
                }
                UITexture_Logo.mainTexture = www.texture;
                UITexture_Logo.MakePixelPerfect();
            }
        }
        
        NGUIDebug.Log("@@@@@@@@@@@@     GameLogoUrl:" + ConfigInfo.GameLogoUrl);
    }

    void Update()
    {
        // Escape acts as back: in the hall with no running game it goes from rooms to games, from
        // desks to rooms, or else asks to confirm quitting; before the hall exists it quits at
        // once; while NetWServer has a GameManager it does nothing here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_HallUIManager != null)
            {
                if (NetWServer.Instance.GameManager == null)
                {
                    if (this.m_HallUIManager.UIRoomManager.gameObject.activeInHierarchy)
                    {
                        this.m_HallUIManager.ShowGameList();

                    }
                    else if (this.m_HallUIManager.UIDeskManager.gameObject.activeInHierarchy)
                    {
                        this.m_HallUIManager.ShowRoomList();

                    }
                    else
                    {
                        Loading.Instance.ShowBoxMsg("您确定要退出游戏吗？", () =>
                        {
                            Application.Quit();
                        }, false, false, false, false);

                    }
                }               

            }
            else
            {
                Application.Quit();
            }
        }
    }

    #region 逻辑方法
    IEnumerator CreateLoginGroup(ActionEvent myAction)
    {
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath((uint)0, false, "/Prefab/Login/Login_Group.u3d"));
        Debug.Log("CreateLoginGroup ");
        yield return assets;
        // The callback runs after the download but before the new login group is instantiated, so
        // on the return path the hall UI and loading messages disappear just as the login screen
        // is created.
        if (myAction != null)
        {
            myAction();
        }
        GameObject go = Instantiate(assets.assetBundle.mainAsset) as GameObject;
        go.transform.parent = this.Parent_HallUI;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        m_UIHallLogin = go.GetComponent<UIHallLogin>();

        // Unload(false) drops the bundle but keeps the instantiated login group alive.
        assets.assetBundle.Unload(false);

        // Set on both the first load and the return-to-login path.
        Loading.Instance.HasLoadHallFinish = true;
    }

    IEnumerator CreateHallUIManager()
    {
        // The hall prefab is downloaded only the first time; later logins in the same session
        // reuse the existing HallUIManager.
        if (m_HallUIManager == null)
        {
            WWW assets = new WWW(CommonManager.GetAssetBundleFilePath((uint)0, false, "/Prefab/Hall/Hall_Group.u3d"));
            yield return assets;

            GameObject go = Instantiate(assets.assetBundle.mainAsset) as GameObject;
            go.transform.parent = this.Parent_HallUI;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            assets.assetBundle.Unload(false);

            this.m_HallUIManager = go.GetComponent<HallUIManager>();

        }

        if (m_UIHallLogin != null)
        {
            // Login_Way 1 takes the remember flag from the ID toggle and saves to the username
            // list, 2 from the phone toggle and the phone list; any other value keeps the previous
            // IsRememberPass and saves neither list.
            if (m_UIHallLogin.Login_Way == 1)
            {
                IsRememberPass = m_UIHallLogin.UIToggle_ID_RememberPass.value;
            }
            else if (m_UIHallLogin.Login_Way == 2)
            {
                IsRememberPass = m_UIHallLogin.UIToggle_Phone_RememberPass.value;
            }
            PlayerPrefs.SetInt(Key_RememberPass, IsRememberPass ? 1 : 0);
            StartCoroutine(m_UIHallLogin.PlayInsertCoinAni());

            // With remember off the entry is still saved, but with an empty password.
            string passWord = string.Empty;
            if (IsRememberPass)
            {
                passWord = Password;
            }
            if (m_UIHallLogin.Login_Way == 1)
            {
                // Removing first lets the Add below succeed for a returning user and keeps the
                // name from being written into the string twice.
                if (DicUserNamePwd.ContainsKey(LoginName))
                {
                    DicUserNamePwd.Remove(LoginName);
                }
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                foreach (KeyValuePair<string, string> entry in DicUserNamePwd)
                {
                    strBuilder.Append(entry.Key + "&" + entry.Value + "|");
                }
                // The current login is appended last with no trailing separator. Example: saved
                // {a:1}, login b with password 2 and remember on gives "a&1|b&2".
                strBuilder.Append(LoginName + "&" + passWord);
                PlayerPrefs.SetString(Key_UserNamePWDList, strBuilder.ToString());
                DicUserNamePwd.Add(LoginName, passWord);
            }
            else if (m_UIHallLogin.Login_Way == 2)
            {
                if (DicPhonePwd.ContainsKey(LoginName))
                {
                    DicPhonePwd.Remove(LoginName);
                }
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                foreach (KeyValuePair<string, string> entry in DicPhonePwd)
                {
                    strBuilder.Append(entry.Key + "&" + entry.Value + "|");
                }
                strBuilder.Append(LoginName + "&" + passWord);
                PlayerPrefs.SetString(Key_PhonePWDList, strBuilder.ToString());
                DicPhonePwd.Add(LoginName, passWord);
            }
        }

        // Runs after the logon result filled MyUserInfo, so the new hall shows the logged-in
        // user's balances.
        FlashUserInfo();
		
		MSG_C_GET_GIVE_MONEY_INFO msg = new MSG_C_GET_GIVE_MONEY_INFO();
        msg.iUserID = _MyUserInfo.uiUserID;
		// Sent with main ID 113 and assistant 3; HandleData has no case for 113, so its reply goes
		// to base.HandleData.
		NetZServer.Instance.ZServerSocket.SendData<MSG_C_GET_GIVE_MONEY_INFO>(msg,113,3);
		
        // Hides the "正在登录账号" message that Handle_MDM_CONNECT showed before sending the login.
        Loading.Instance.HideLoadingMsg();
    }




    #endregion
    void Start()
    {
    }

    public void QuitGame()
    {
        IsQuitGame = true;
        Application.Quit();
    }

    public bool CheckIsLoginBServer()
    {

        // Returns true once ConnectBServerSuccess has run; otherwise it starts a new connection
        // attempt and returns false, so a false result means the caller's action did not proceed.
        if (!HasConnectBServerSuccess)
        {
            ConnectBServer();
            return false;
        }

        return true;
    }



    /// <summary>
    /// 连接B服务器并尝试是否能登录成功 包括进行ping
    /// </summary>
    public void ConnectBServer()
    {
        Loading.Instance.ShowLoadingMsg("正在选择最优服务器", "选择服务器超时，请检查你的网络是否连接或者网络是否良好。");
        NGUIDebug.Log("连接B服务器 BServerAddressList.Count:" + ConfigInfo.BServerAddressList.Count);
        for (int i = 0; i < ConfigInfo.BServerAddressList.Count; i++)
        {
            NGUIDebug.Log("  ServerIPAddress:" + ConfigInfo.BServerAddressList[i].ServerIPAddress.ToString() + "  ServerPort:" + ConfigInfo.BServerAddressList[i].ServerPort);
        }
        // Every configured B server address is passed to NetController at once; the outcome
        // arrives later, and ConnectBServerSuccess is the public entry point that records success.
        NetController.Instance.Test_ConnectServer(ConfigInfo.BServerAddressList, ServerTypes.B_SERVER);
    }
    public void ConnectBServerSuccess()
    {
        NGUIDebug.Log("连接B服务器成功");
        Loading.Instance.HideLoadingMsg();
        // This is the flag CheckIsLoginBServer tests; Init does not clear it, so it stays true
        // across returns to the login screen.
        HasConnectBServerSuccess = true;
        Loading.Instance.DownLoadGameInBackGround();
    }
    public void OnLoginWServerEvent()
    {

    }


    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="loginName"></param>
    /// <param name="pass"></param>
    public void OnAccountLogin(string loginName, string pass)
    {
        MSG_GP_S_LogonByNameStruct s_LogonByName = new MSG_GP_S_LogonByNameStruct();
        // gsqPs carries the configured area ID when IsHunFu is set, otherwise -1.
        if (ConfigInfo.IsHunFu)
        {
            s_LogonByName.gsqPs = ConfigInfo.AreaID;
        }
        else
        {
            s_LogonByName.gsqPs = -1;
        }
        // The login name goes into a byte field sized 61.
        s_LogonByName.szName = CommonManager.StringToByteArray(loginName, 61);
        System.String ResultMD5 = string.Empty;
        // The string is built from the first 16 bytes of EncryptPwd's output, each as two
        // lowercase hex digits, so 16 bytes give 32 characters and a byte 0x0A becomes "0a"; fewer
        // bytes give a shorter string. It then fills a 50-byte field.
        byte[] PwdTemp = CommonManager.EncryptPwd(pass);
        for (int i = 0; i < 16 && i < PwdTemp.Length; i++)
        {
            ResultMD5 += PwdTemp[i].ToString("x2");
        }
        s_LogonByName.szMD5Pass = CommonManager.StringToByteArray(ResultMD5, 50);
        s_LogonByName.uRoomVer = 4;
        s_LogonByName.szMathineCode = CommonManager.StringToByteArray(string.Empty, 64);
        // TML_SN joins the device identifier and platform name with an underscore in a 128-byte
        // field; the machine code field is sent empty at 64 bytes.
        s_LogonByName.TML_SN = CommonManager.StringToByteArray(SystemInfo.deviceUniqueIdentifier + "_" + ConfigInfo.Name_Platform, 128);
        Debug.LogError("发送登陆请求！！");
        // Main ID 100, assistant 1; replies under main ID 100 reach Handle_MDM_GP_LOGON, where
        // assistant 5 is success and 6 is failure.
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_GP_S_LogonByNameStruct>(s_LogonByName, 100, 1);

    }
    /// <summary>
    /// 请求游戏列表
    /// </summary>
    public void OnRequestServerInfo()
    {
        for (int i = 0; i < HallManager.GameItemInfoList.Count; i++)
        {
            uint gameID = HallManager.GameItemInfoList[i].GameID;
            MSG_GP_GETROOMList1 item = new MSG_GP_GETROOMList1(0);
            item.sItem.uKindID = 1;
            item.sItem.uNameID = gameID;
            item.sItem.uSortID = (uint)MoneySortType.MONEY_SORT_ASCEND;
            // The empty list has to exist before the request goes out, because Handle_MDM_GP_LIST
            // reads the game with the dictionary indexer, which throws KeyNotFoundException for a
            // missing key.
            if (!HallManager.DicGameRoomList.ContainsKey(gameID))
            {
                HallManager.DicGameRoomList.Add(gameID, new List<RoomInfo>());
            }
            NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_GP_GETROOMList1>(item, NetUnityLogonMainID.MDM_GP_LIST, NetListAssistantID.ASS_GP_LIST_GET_ROOM);
        }
        // The game list is shown right away; room lists fill in as replies arrive.
        this.m_HallUIManager.ShowGameList();
        //请求等级信息
        if (LevelItemList.Count <= 0)
        {
            // Level tables are requested only while empty, because Handle_MDM_GR_LEVEL appends to
            // them rather than replacing them.
            Msg_LevelReq p = new Msg_LevelReq();
            p.iUserID = MyUserInfo.uiUserID;
            NetController.Instance.ZServerManager.ZServerSocket.SendData<Msg_LevelReq>(p, NetVIPAssistantID.MDM_GR_LEVEL, NetLevelAssistantID.ASS_LEVELLIST_REQ);
        }

        //请求VIP信息       

        MSG_C_REFRASH_VIP_INFO_REQ reqInfo = new MSG_C_REFRASH_VIP_INFO_REQ();
        // VIP info is requested on every call; the reply arrives as VIP assistant 19 and updates
        // MyUserInfo.iVipLevel.
        reqInfo.iUserID = MyUserInfo.uiUserID;
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_C_REFRASH_VIP_INFO_REQ>(reqInfo, NetVIPAssistantID.MSG_VIP_MAIN_ID, NetVIPAssistantID.MSG_C_REFRASH_VIP_INFO);


        //请求断线信息
        MSG_C_GAME_NET_CUT_FINISH_INFO req = new MSG_C_GAME_NET_CUT_FINISH_INFO();
        // The reply is handled in HandleData under main ID 16777266 and may open a cut-info panel.
        req.iUserID = _MyUserInfo.uiUserID;
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_C_GAME_NET_CUT_FINISH_INFO>(req,
            NetConstant.MDM_GolluCut, NetConstant.ASS_Gollu_CutInfo);

        UIHallCJMgr.Instance.ResquestCJConfig();
    }

    #region  //本地消息处理

    public override void HandleData(NetMessageHead headStruct, byte[] mainMsg)
    {
        // Dispatch is on main ID only; each handler then checks the assistant ID and handle code
        // itself, and unmatched main IDs fall through to base.HandleData.
        switch (headStruct.dwMainID)
        {
            case 1:
                Handle_MDM_CONNECT(headStruct, mainMsg); break;
            case 100:
                Handle_MDM_GP_LOGON(headStruct, mainMsg); break;
            case 16777225:
                Handle_MDM_GR_VIP(headStruct, mainMsg); break;
            case 101:
                Handle_MDM_GP_LIST(headStruct, mainMsg); break;
            case 121:
                this.Handle_MDM_GP_PLAYER_2_GM(headStruct, mainMsg); break;
            case 16777266:
                Debug.LogError("  游戏断线信息 dwAssistantID:" + headStruct.dwAssistantID + " dwHandleCode:" + headStruct.dwHandleCode);
                // Only assistant 1 with handle code 0 carries a cut record; an empty game detail
                // picks the Hall_Cut_01 prefab and any text picks Hall_Cut_02.
                if (headStruct.dwAssistantID == 1 && headStruct.dwHandleCode == 0)
                {
                    Debug.LogError("  MSG_S_GAME_NET_CUT_FINISH_INFO.Length:" + DataParse.GetStructLength<MSG_S_GAME_NET_CUT_FINISH_INFO>() + "  mainMsg.Length:" + mainMsg.Length);
                    MSG_S_GAME_NET_CUT_FINISH_INFO cutInfo = DataParse.BytesToStruct<MSG_S_GAME_NET_CUT_FINISH_INFO>(mainMsg);
                    string gameDetail = CommonManager.TrimByteString(CommonManager.ByteArrayToString(cutInfo.szGameDetail));
                    Debug.LogError("   gameDetail:" + gameDetail);
                    string prefabPath = string.Empty;
                    if (string.IsNullOrEmpty(gameDetail))
                    {
                        prefabPath = "Prefab/Hall/Hall_Cut_01";
                    }
                    else
                    {
                        prefabPath = "Prefab/Hall/Hall_Cut_02";
                    }
                    StartCoroutine(CreateHall_Cut(prefabPath, cutInfo));

                } break;
            case 16777224:
                Handle_MDM_GR_LEVEL(headStruct, mainMsg); break;
            case 140:
                Handle_MDM_GP_PROP(headStruct, mainMsg); break;
            case 16777235:
                Debug.LogError("  购买富贵豆返回  dwAssistantID:" + headStruct.dwAssistantID + "  dwHandleCode:" + headStruct.dwHandleCode);
                if (headStruct.dwAssistantID == 1)
                {
                    // On success treasure is reduced by the amount in the reply while money is
                    // overwritten with the server's total, then both the hall and in-game displays
                    // are refreshed; codes 1 to 3 have their own failure texts and any other code
                    // a generic one.
                    if (headStruct.dwHandleCode == 0)
                    {
                        MSG_BuyFuiGuiDou msg = DataParse.BytesToStruct<MSG_BuyFuiGuiDou>(mainMsg);
                        _MyUserInfo.iTreasure -= msg.iTreasure;
                        _MyUserInfo.iMoney = msg.iMoney;
                        Loading.Instance.ShowNoteMsg("兑换成功！");
                        this.FlashUserInfo();
                        NetWServer.Instance.FlashUserInfo();
                    }
                    else if (headStruct.dwHandleCode == 1)
                    {
                        Loading.Instance.ShowNoteMsg("兑换失败，元宝不足！");
                    }
                    else if (headStruct.dwHandleCode == 2)
                    {
                        Loading.Instance.ShowNoteMsg("兑换失败，生成订单失败！");
                    }
                    else if (headStruct.dwHandleCode == 3)
                    {
                        Loading.Instance.ShowNoteMsg("兑换失败，查找订单失败！");
                    }
                    else
                    {
                        Loading.Instance.ShowNoteMsg("兑换失败！");
                    }
                }
                break;
            default:

                base.HandleData(headStruct, mainMsg); break;
        }
    }

    IEnumerator CreateHall_Cut(string prefabPath, MSG_S_GAME_NET_CUT_FINISH_INFO msg)
    {
        // Unlike the login and hall groups this passes true to GetAssetBundleFilePath and parents
        // under Parent_SecondUI; the cut record is handed to UICutInfo after the prefab is placed.
        WWW assets = new WWW(CommonManager.GetAssetBundleFilePath((uint)0, true, "/" + prefabPath + ".u3d"));
        yield return assets;
        GameObject go = Instantiate(assets.assetBundle.mainAsset) as GameObject;
        go.transform.parent = Instance.Parent_SecondUI;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        assets.assetBundle.Unload(false);
        go.GetComponent<UICutInfo>().ShowCutInfo(msg);
    }
    /// <summary>
    /// 处理VIP的消息
    /// </summary>
    /// <param name="headStruct"></param>
    /// <param name="mainMsg"></param>
    void Handle_MDM_GR_VIP(NetMessageHead headStruct, byte[] mainMsg)
    {
        // Assistants 21 and 17 share one layout, a 4-byte count followed by packed structs; the
        // structs are parsed from the bytes after the count, and the count itself is only logged.
        if (headStruct.dwAssistantID == 21)
        {
            //UI消息-VIP用户的特权列表模块 VIP_UserPrivilegeTable
            int amount = BitConverter.ToInt32(mainMsg, 0);
            byte[] giftBytes = new byte[mainMsg.Length - 4];
            for (int i = 4; i < mainMsg.Length; i++)
            {
                giftBytes[i - 4] = mainMsg[i];
            }
            // Replaces the whole privilege list rather than appending to it.
            PrivilegeItemList = DataParse.ByteListToStructList<PRIVILEGE_ITERM>(giftBytes);
            NGUIDebug.Log(" 接收VIP用户的特权列表模块 amount:" + amount + " PrivilegeItemList.Count:" + PrivilegeItemList.Count);
        }
        else if (headStruct.dwAssistantID == 19)
        {
            //查询VIP状态
            RefrashVIPInfo = DataParse.BytesToStruct<MSG_S_REFRASH_VIP_INFO_RSP>(mainMsg);
            // The VIP level is copied into MyUserInfo only when the reply is for the logged-in
            // user; RefrashVIPInfo keeps the reply either way.
            if (RefrashVIPInfo.iUserID == MyUserInfo.uiUserID)
            {
                MyUserInfo.iVipLevel = RefrashVIPInfo.iVipLevel;
            }
            NGUIDebug.Log("获取vip信息  iVipLevel:" + RefrashVIPInfo.iVipLevel + " iLevelTreasure:" + RefrashVIPInfo.iLevelTreasure);
        }
        else if (headStruct.dwAssistantID == 17)
        {
            //响应-VIP虚拟用户名通知
            int amount = BitConverter.ToInt32(mainMsg, 0);
            byte[] virtrualMans = new byte[mainMsg.Length - 4];
            for (int i = 4; i < mainMsg.Length; i++)
            {
                virtrualMans[i - 4] = mainMsg[i];
            }
            // Replaces the whole list, like the privilege list above.
            VIPVirtualPeopleList = DataParse.ByteListToStructList<VIPVirtualPeople>(virtrualMans);
            NGUIDebug.Log("获取虚拟人数列表  amount:" + amount + "  VIPVirtualPeopleList.Count:" + VIPVirtualPeopleList.Count);
        }
        else if (headStruct.dwAssistantID == 15)
        {
            MSG_S_OPEN_VIP_RECIVESPREET_RSP msg = DataParse.BytesToStruct<MSG_S_OPEN_VIP_RECIVESPREET_RSP>(mainMsg);
            if (msg.iResult == 0)
            {
                Loading.Instance.ShowNoteMsg("恭喜你获得了VIP" + msg.iVipLevel + "的全部特权物品！");
            }
            else
            {
                Loading.Instance.ShowNoteMsg("领取" + msg.iVipLevel + "级别的VIP特权失败！");
            }
        }
        else if (headStruct.dwAssistantID == 9)
        {
            // The reply is a fixed header struct followed by reward items and must be strictly
            // longer than the header, so a header-only reply is logged as an error. Example: a
            // 12-byte header in a 36-byte message leaves 24 bytes of items.
            int packCount = DataParse.GetStructLength<MSG_S_OPEN_VIP_GOLDSPREE_RSP>();
            if (mainMsg.Length <= packCount)
            {
                UnityEngine.Debug.LogError("打开黄金礼包返回结果错误！");
                return;
            }
            byte[] msgResByte = new byte[packCount];
            byte[] msgArrayRes = new byte[mainMsg.Length - packCount];
            Array.Copy(mainMsg, msgResByte, packCount);
            Array.Copy(mainMsg, packCount, msgArrayRes, 0, msgArrayRes.Length);
            MSG_S_OPEN_VIP_GOLDSPREE_RSP msgRes = DataParse.BytesToStruct<MSG_S_OPEN_VIP_GOLDSPREE_RSP>(msgResByte);
            if (msgRes.iResult == 0)
            {
                List<REWARD_GOLD_SPRESS_ITERM> msgRewardItems = DataParse.ByteListToStructList<REWARD_GOLD_SPRESS_ITERM>(msgArrayRes);
                // Records in the cached VIP info that the gold package has been claimed.
                RefrashVIPInfo.ucGoldSpreeStatus = 1;
                string getAwardPro = string.Empty;
                for (int i = 0; i < msgRewardItems.Count; i++)
                {
                    getAwardPro += CommonManager.GetRawardByRewardType(msgRewardItems[i].iRewardType, msgRewardItems[i].iRewardAmount, msgRewardItems[i].iPropID) + "，";
                    // Only reward types 1, 2 and 4 change local balances, bank, exchange bill and
                    // treasure; every type, including others, is still listed in the message.
                    if (msgRewardItems[i].iRewardType == 1)
                    {
                        MyUserInfo.iBank += msgRewardItems[i].iRewardAmount;
                    }
                    else if (msgRewardItems[i].iRewardType == 2)
                    {
                        MyUserInfo.iExchangeBill += msgRewardItems[i].iRewardAmount;
                    }
                    else if (msgRewardItems[i].iRewardType == 4)
                    {
                        MyUserInfo.iTreasure += msgRewardItems[i].iRewardAmount;
                    }
                }
                // Drops the full-width comma added after the last reward.
                if (getAwardPro.Length > 0)
                {
                    getAwardPro = getAwardPro.Substring(0, getAwardPro.Length - 1);
                }
                Loading.Instance.ShowNoteMsg("领取黄金礼包成功！获得了" + getAwardPro);
                this.FlashUserInfo();
            }
            else
            {
                Loading.Instance.ShowNoteMsg("领取黄金礼包失败！");
            }
        }
        else if (headStruct.dwAssistantID == 13)
        {

            MSG_S_OPEN_VIP_DIAMONDSPREE_RSP msg = DataParse.BytesToStruct<MSG_S_OPEN_VIP_DIAMONDSPREE_RSP>(mainMsg);
            if (msg.iResult == 0)
            {
                // Money rises by the reward and treasure falls by the deduction, both taken from
                // the reply.
                RefrashVIPInfo.ucDiamonSpreeStatus = 1;
                Loading.Instance.ShowNoteMsg("领取钻石礼包成功！");
                MyUserInfo.iMoney += msg.iRewardMoney;
                MyUserInfo.iTreasure -= msg.iDeductionTrearsure;
                this.FlashUserInfo();
            }
            else
            {
                Loading.Instance.ShowNoteMsg("领取钻石礼包失败！");
            }
        }


    }
    void Handle_MDM_GP_PROP(NetMessageHead headStruct, byte[] mainMsg)
    {
        // Only assistant 3 is handled; codes 80, 20 and 10 get messages and any other code shows
        // nothing.
        if (headStruct.dwAssistantID == 3)
        {
            if (headStruct.dwHandleCode == 80)
            {
                Loading.Instance.ShowNoteMsg("购买成功！");
            }
            else if (headStruct.dwHandleCode == 20)
            {
                // The currency name comes from MoneyType as set before the purchase; with
                // MoneyType 1 the text names 元宝.
                Loading.Instance.ShowNoteMsg("购买失败，" + GetMoneyTypeName(MoneyType) + "不足！");
            }
            else if (headStruct.dwHandleCode == 10)
            {
                Loading.Instance.ShowNoteMsg("购买失败！");
            }
        }
    }
    /// <summary>
    /// Maps 0, 1 and 2 to currency names; any other value returns an empty string, which leaves a
    /// gap in messages built from it.
    /// </summary>
    public string GetMoneyTypeName(int type)
    {
        if (type == 0)
        {
            return "富贵豆";
        }
        else if (type == 1)
        {
            return "元宝";
        }
        else if (type == 2)
        {
            return "奖券";
        }
        return string.Empty;
    }
    void Handle_MDM_GR_LEVEL(NetMessageHead headStruct, byte[] mainMsg)
    {
        if (headStruct.dwAssistantID == 2)
        { //列表响应
            // Each level reply is a 4-byte count followed by exactly that many structs; any other
            // length is logged and dropped. Example: count 3 with a 20-byte struct requires 4 + 60
            // = 64 bytes.
            int levelCount = BitConverter.ToInt32(mainMsg, 0);
            int levelItemStructLength = DataParse.GetStructLength<MSG_LEVEL_ITEM>();
            if (mainMsg.Length - 4 != levelItemStructLength * levelCount)
            {
                UnityEngine.Debug.LogError("receive  ASS_LEVELLIST_RSP Error mainMsg.Length - 4 != levelItemStructLength * levelCount  mainMsg.Length:" + mainMsg.Length + " levelItemStructLength:" + levelItemStructLength + " levelCount:" + levelCount);
                return;
            }
            byte[] msgArray = new byte[mainMsg.Length - 4];
            for (int i = 0; i < (mainMsg.Length - 4); i++)
            {
                msgArray[i] = mainMsg[i + 4];
            }
            List<MSG_LEVEL_ITEM> msgList = DataParse.ByteListToStructList<MSG_LEVEL_ITEM>(msgArray);
            // Appends, so the list only resets through Init.
            LevelItemList.AddRange(msgList);
            NGUIDebug.Log(" 等级列表响应  LevelItemList.Count:" + LevelItemList.Count);
        }
        else if (headStruct.dwAssistantID == 3)
        {
            //奖励列表响应
            int rewardCount = BitConverter.ToInt32(mainMsg, 0);
            int structLength = DataParse.GetStructLength<MSG_LEVEL_REWARDITEM>();
            // Same length rule as the level list: 4 bytes plus rewardCount times the struct size.
            if (mainMsg.Length - 4 != structLength * rewardCount)
            {
                UnityEngine.Debug.LogError("receive  ASS_LEVELREWARD_RSP Error mainMsg.Length - 4 != structLength * rewardCount mainMsg.Length:" + mainMsg.Length + " structLength:" + structLength + " rewardCount:" + rewardCount);
                return;
            }
            byte[] msgArray = new byte[mainMsg.Length - 4];
            for (int i = 0; i < (mainMsg.Length - 4); i++)
            {
                msgArray[i] = mainMsg[i + 4];
            }
            List<MSG_LEVEL_REWARDITEM> msgList = DataParse.ByteListToStructList<MSG_LEVEL_REWARDITEM>(msgArray);
            LevelRewardItemList.AddRange(msgList);
            NGUIDebug.Log(" 等级奖励列表响应  LevelRewardItemList.Count:" + LevelRewardItemList.Count);
        }
        else if (headStruct.dwAssistantID == 5)
        {
            //等级列表响应
            int count = BitConverter.ToInt32(mainMsg, 0);
            int structLength = DataParse.GetStructLength<MSG_LEVEL_RELATE_GRADE_ITEM>();
            // Same length rule again, using this struct's size.
            if (mainMsg.Length - 4 != structLength * count)
            {
                UnityEngine.Debug.LogError("receive  MSG_LEVEL_RELATE_GRADE_ITEM Error mainMsg.Length - 4 != structLength * rewardCount mainMsg.Length:" + mainMsg.Length + " structLength:" + structLength + " count:" + count);
                return;
            }
            byte[] msgArray = new byte[mainMsg.Length - 4];
            for (int i = 0; i < (mainMsg.Length - 4); i++)
            {
                msgArray[i] = mainMsg[i + 4];
            }
            List<MSG_LEVEL_RELATE_GRADE_ITEM> msgList = DataParse.ByteListToStructList<MSG_LEVEL_RELATE_GRADE_ITEM>(msgArray);
            LevelGradeItemList.AddRange(msgList);
            NGUIDebug.Log(" 等级级别名称列表响应  LevelRewardItemList.Count:" + LevelRewardItemList.Count);
        }
    }

    void Handle_MDM_GP_PLAYER_2_GM(NetMessageHead headStruct, byte[] mainMsg)
    {
        // Assistant 8 carries feedback results; handle codes 0 to 3 each have their own text, and
        // other codes show nothing.
        if (headStruct.dwAssistantID == 8)
        {
            if (headStruct.dwHandleCode == 0)
            {
                Loading.Instance.ShowNoteMsg("反馈成功！");
            }
            else if (headStruct.dwHandleCode == 1)
            {
                Loading.Instance.ShowNoteMsg("建议信息太短，字符串长度最少为 10！");
            }
            else if (headStruct.dwHandleCode == 2)
            {
                Loading.Instance.ShowNoteMsg("没有发现此用户！");
            }
            else if (headStruct.dwHandleCode == 3)
            {
                Loading.Instance.ShowNoteMsg("反馈失败！");
            }
        }
    }
    void Handle_MDM_CONNECT(NetMessageHead headStruct, byte[] mainMsg)
    {
        if (headStruct.dwAssistantID == 1)
        {
            // Assistant 1 is answered at once with main and assistant ID 1 to the Z server.
            NetController.Instance.SendData(1, 1, ServerTypes.Z_SERVER);
        }
        else if (headStruct.dwAssistantID == 2 || headStruct.dwAssistantID == 3)
        {
            Debug.LogError("@@@@@  登陆Z服务器成功");
            Loading.Instance.HideLoadingMsg();

            // An open registration window takes priority: UIRegist is checked before
            // UIRegist_Phone, and only when neither exists does it log in with the stored
            // LoginName and Password.
            UIRegist regist = FindObjectOfType(typeof(UIRegist)) as UIRegist;
            UIRegist_Phone registPhone = FindObjectOfType(typeof(UIRegist_Phone)) as UIRegist_Phone;
            if (regist != null)
            {
                regist.SendRegisterMsg();
            }
            else if (registPhone != null)
            {
                registPhone.SendRegisterMsg();
            }
            else
            {
                Loading.Instance.ShowLoadingMsg("正在登录账号", "登陆账号超时！");
                OnAccountLogin(HallManager.LoginName, HallManager.Password);
            }
            // The heartbeat starts after either a registration or a login has been sent.
            NetController.Instance.ZServerManager.StartZHeartBeat();
        }
        else
        {
            Loading.Instance.HideLoadingMsg();

            // Any other assistant ID is a connection failure: handle code 2, then 3, 100 or 101,
            // get specific texts, and the rest a generic one.
            if (headStruct.dwHandleCode == 2)
            {
                base.ShowBoxMsg("用户不存在！");
            }
            else if (headStruct.dwHandleCode == 3 || headStruct.dwHandleCode == 100 || headStruct.dwHandleCode == 101)
            {
                base.ShowBoxMsg("用户密码错误或被锁定！");
            }
            else
            {
                base.ShowBoxMsg("登录服务器失败！");
            }
        }
    }
    void Handle_MDM_GP_LOGON(NetMessageHead headStruct, byte[] mainMsg)
    {
        if (headStruct.dwAssistantID == 12)
        {
            MSG_GP_UserAreaInfo userAreaInfo = DataParse.BytesToStruct<MSG_GP_UserAreaInfo>(mainMsg);
            UnityEngine.Debug.LogWarning("@@@@玩家地区 和代理信息  areaId:" + userAreaInfo.uAreaID + "    userAreaInfo.uAgencyID:" + userAreaInfo.uAgencyID + "    userAreaInfo.uRemain:" + userAreaInfo.uRemain);
            CommonBase._MyUserInfo.uAreaID = userAreaInfo.uAreaID;
            CommonBase._MyUserInfo.uAgencyID = userAreaInfo.uAgencyID;
            CommonBase._MyUserInfo.uRemain = userAreaInfo.uRemain;
            // Area info opens the family server connection only when ShowFamilyType is 1 and that
            // socket is not already connected.
            if (ConfigInfo.ShowFamilyType == 1 && !FamilyServer.Instance.FServerSocket.IsConnect)
            {
                FamilyServer.Instance.ConnnectFServer();
            }
        }
        else if (headStruct.dwAssistantID == 5)
        {
            // Login success copies the result into the shared MyUserInfo, including the password
            // hash bytes from the server, then loads or reuses the hall UI.
            MSG_GP_R_LogonResult msg_LogonResult = DataParse.BytesToStruct<MSG_GP_R_LogonResult>(mainMsg);
            // bBoy is true only for the value 1.
            MyUserInfo.bBoy = msg_LogonResult.bBoy == 1 ? true : false;
            MyUserInfo.iMoney = msg_LogonResult.dwMoney;//账上所带的现金
            MyUserInfo.iBank = msg_LogonResult.dwBank;
            MyUserInfo.TML_SN = CommonManager.ByteArrayToString(msg_LogonResult.TML_SN);
            MyUserInfo.iTreasure = msg_LogonResult.dwTreasure;//账上所带的元宝
            MyUserInfo.uiUserID = msg_LogonResult.dwUserID;
            MyUserInfo.iFascination = msg_LogonResult.dwFascination;
            MyUserInfo.iImageNO = msg_LogonResult.bLogoID;
            MyUserInfo.szNickName = CommonManager.ByteArrayToString(msg_LogonResult.nickName);
            MyUserInfo.szLoginID = CommonManager.ByteArrayToString(msg_LogonResult.szName);
            MyUserInfo.szMD5PassWord = msg_LogonResult.szMD5Pass;
            MyUserInfo.iExperience = msg_LogonResult.iExperience;
            MyUserInfo.iGameLevel = msg_LogonResult.iGameLevel;
            MyUserInfo.iExchangeBill = msg_LogonResult.iExchangeBill;
            MyUserInfo.szTitle = CommonManager.ByteArrayToString(msg_LogonResult.cTitle);
            MyUserInfo.iCutRoomID = msg_LogonResult.iCutRoomID;
            MyUserInfo.iMasterPower = msg_LogonResult.dwMasterPower;
            MyUserInfo.byNeedCertifyCellPhone = msg_LogonResult.byNeedCertifyCellPhone;
            MyUserInfo.iMaxExpVal = msg_LogonResult.iMaxLevelExp;
            MyUserInfo.iVipLevel = msg_LogonResult.iVipLevel;
            MyUserInfo.iVipFace = msg_LogonResult.iVipFace;
            MyUserInfo.iVipAnimation = msg_LogonResult.iVipAnimation;
            MyUserInfo.byCeritfiyFlag = msg_LogonResult.byCeritfiyFlag;
            MyUserInfo.byNeedCertifyCellPhone = msg_LogonResult.byNeedCertifyCellPhone;
            MyUserInfo.iUserCertifyMoney = msg_LogonResult.iUserCertifyMoney;
            MyUserInfo.iSignupMatchID = msg_LogonResult.iSignupMatchID;
            MyUserInfo.iSignupRoomID = msg_LogonResult.iSignupRoomID;
            MyUserInfo.iCurMatchID = msg_LogonResult.iCurMatchID;
            StartCoroutine(CreateHallUIManager());
            NGUIDebug.Log(" Login Accout Success   dwUserID:" + msg_LogonResult.dwUserID + "  nickName:" + CommonManager.ByteArrayToString(msg_LogonResult.nickName));

        }
        else if (headStruct.dwAssistantID == 11)
        {
            // Registration result: 0 shows nothing, each known code maps to its own text, and the
            // rest to a generic failure.
            switch (headStruct.dwHandleCode)
            {

                case 0:
                    break;

                case 1:
                    Loading.Instance.ShowNoteMsg("该用户名已存在，请重新输入！");
                    break;

                case 2:
                    Loading.Instance.ShowNoteMsg("用户名不能为空，请重新输入！");
                    break;

                case 3:
                    Loading.Instance.ShowNoteMsg("密码不能为空，请重新输入！");
                    break;

                case 8:
                    Loading.Instance.ShowNoteMsg("该昵称已存在，请重新输入！");
                    break;
                case 12:
                    Loading.Instance.ShowNoteMsg("您已注册过多帐号，请不要重复注册！");
                    break;
                case 11:
                    Loading.Instance.ShowNoteMsg("请不要重复推广！");
                    break;
                case 10:
                    Loading.Instance.ShowNoteMsg("该身份证号码已被使用！");
                    break;
                case 6:
                    Loading.Instance.ShowNoteMsg("电子邮箱已存在！");
                    break;
                case 7:
                    Loading.Instance.ShowNoteMsg("填入的推荐人账号不存在！");
                    break;
                case 9:
                    Loading.Instance.ShowNoteMsg("该玩家账号已存在！");
                    break;
                default:
                    Loading.Instance.ShowNoteMsg("注册失败！");
                    break;
            }
        }
        else if (headStruct.dwAssistantID == 6)
        {
            // Codes below the ERR_RP_STRING length index that table directly; larger codes go to
            // the switch. Example: with 5 strings, code 3 shows entry 3, while code 101 reads the
            // remaining password chances from the message body.
            if (headStruct.dwHandleCode < (uint)Constant.ERR_RP_STRING.Length)
            {
                Loading.Instance.ShowNoteMsg(Constant.ERR_RP_STRING[headStruct.dwHandleCode]);

            }
            else if ((uint)Constant.ERR_RP_STRING.Length <= headStruct.dwHandleCode)
            {
                switch (headStruct.dwHandleCode)
                {
                    case 100:
                        Loading.Instance.ShowNoteMsg("密码错误次数过多，账号当天被锁定");
                        break;
                    case 101:
                        MSG_GP_R_Logon_Failed pMsg = DataParse.BytesToStruct<MSG_GP_R_Logon_Failed>(mainMsg);
                        Loading.Instance.ShowNoteMsg("密码输入错误,还有" + pMsg.iPwdErrChance + "次机会");
                        break;
                    case 102:
                        Loading.Instance.ShowNoteMsg("同一电脑登入用户数量过多！");
                        break;
                    default:
                        Loading.Instance.ShowNoteMsg("登陆失败！");
                        break;
                }
            }
        }
    }

    void Handle_MDM_GP_LIST(NetMessageHead headStruct, byte[] mainMsg)
    {
        // Assistants 1 and 2 are accepted and ignored.
        if (headStruct.dwAssistantID == 1)
        { }
        else if (headStruct.dwAssistantID == 2)
        { }
        else if (headStruct.dwAssistantID == 3)
        {
            // The room reply is a fixed MSG_GP_SR_GetRoomStruct header followed by packed
            // ComRoomInfo records; a message shorter than the header is dropped.
            int structLength = DataParse.GetStructLength<MSG_GP_SR_GetRoomStruct>();
            if (mainMsg.Length < structLength)
            {
                NGUIDebug.Log("获取游戏房间数据包错误！");
                return;
            }
            byte[] getRoomByteArray = new byte[structLength];
            DataParse.MemCpy(getRoomByteArray, mainMsg, 0, 0, structLength);
            MSG_GP_SR_GetRoomStruct getRoomInfo = DataParse.BytesToStruct<MSG_GP_SR_GetRoomStruct>(getRoomByteArray);

            int comRoomInfoLength = mainMsg.Length - structLength;
            byte[] comRoomInfoByteArray = new byte[comRoomInfoLength];
            DataParse.MemCpy(comRoomInfoByteArray, mainMsg, 0, structLength, comRoomInfoLength);
            List<ComRoomInfo> comRoomInfos = DataParse.ByteListToStructList<ComRoomInfo>(comRoomInfoByteArray);

            List<RoomInfo> gameRooms = new List<RoomInfo>();

            for (int i = 0; i < comRoomInfos.Count; i++)
            {
                RoomInfo rinfo = FormatRoomInfo(comRoomInfos[i]);
                gameRooms.Add(rinfo);
            }
            // All rooms in one reply are filed under the first record's uNameID; an empty reply
            // adds nothing.
            if (comRoomInfos.Count > 0)
            {
                List<RoomInfo> rinfos = DicGameRoomList[comRoomInfos[0].uNameID];
                rinfos.AddRange(gameRooms);
            }
            // Handle code 10 copies the game list into Loading's background list as a new list, so
            // later changes to GameItemInfoList do not reach it.
            if (headStruct.dwHandleCode == 10)
            {
                Loading.Instance.BackGroundGameList = new List<GameItemInfo>(GameItemInfoList);
            }
        }
    }
    RoomInfo FormatRoomInfo(ComRoomInfo comRoom)
    {
        // Field-by-field copy from the wire struct; only the room name is converted from bytes to
        // a string, and bVIPRoom is true only for the value 1.
        RoomInfo gameRoom = new RoomInfo
        {
            uComType = comRoom.uComType,
            uKindID = comRoom.uKindID,
            uNameID = comRoom.uNameID,
            uRoomID = comRoom.uRoomID,
            uPeopleCount = comRoom.uPeopleCount,
            uDeskPeople = comRoom.uDeskPeople,
            uDeskCount = comRoom.uDeskCount,
            uServicePort = comRoom.uServicePort,
            szServiceIP = comRoom.szServiceIP,
            szGameRoomName = CommonManager.ByteArrayToString(comRoom.szGameRoomName),
            uVirtualUser = comRoom.uVirtualUser,
            uVirtualGameTime = comRoom.uVirtualGameTime,
            uVer = comRoom.uVer,
            dwRoomRule = comRoom.dwRoomRule,
            bVIPRoom = comRoom.bVIPRoom == 1,
            iLessPoint = comRoom.iLessPoint,
            iBasePoint = comRoom.iBasePoint,
            iLessMoney2Enter = comRoom.iLessMoney2Enter,
            iMaxMoney2Enter = comRoom.iMaxMoney2Enter,
            uBattleRoomID = comRoom.uBattleRoomID,
            uBattleIndex = comRoom.uBattleIndex,
            iMatchID = comRoom.iMatchID,
            iMatchTpye = comRoom.iMatchTpye,
            iContestType = comRoom.iContestType,
            iContesPropID = comRoom.iContesPropID,
            iContesPropCount = comRoom.iContesPropCount,
            iContesMoney = comRoom.iContesMoney,
            iContestID = comRoom.iContestID,
            iContestMaxPeople = comRoom.iContestMaxPeople,
            iContestStatus = comRoom.iContestStatus,
            szProxySrvIP = comRoom.szProxySrvIP,
            iRoomLevel = comRoom.iRoomLevel
        };
        return gameRoom;
    }
    #endregion

    #region 逻辑相关函数

    /// <summary>
    /// 开始走马灯消息
    /// </summary>
    public void StartMaqMsg()
    {
        // Starts the scrolling messages only when the hall exists and its group is hidden; any
        // pending InvokeMaqMsg is cancelled first so only one schedule runs.
        if (m_HallUIManager != null)
        {
            if (!m_HallUIManager.Obj_ZouMaDengGroup.activeInHierarchy)
            {
                m_HallUIManager.CancelInvoke("InvokeMaqMsg");
                m_HallUIManager.InvokeMaqMsg();
            }
        }
    }

    /// <summary>
    /// 修改钱数发生变化时的事件
    /// </summary>
    public void FlashUserInfo()
    {
        // Pushes current balances to the hall user panel, bank, card pay, recharge list, interface
        // pay and in-game bank windows, skipping each one that is null; the handlers above call it
        // after every balance change.
        if (m_HallUIManager != null)
        {
            m_HallUIManager.UIUserManager.ShowInfo(CommonBase._MyUserInfo);
        }

        if (UI_HallBank != null)
        {
            UI_HallBank.ShowBankMoneyInfo();
        }
        if (UI_CardPay != null)
        {
            UI_CardPay.UpdateMyMoney();
        }
        if (UI_CZList != null)
        {
            UI_CZList.UpdateMyMoney();
        }
        if (UI_PayByInterface != null)
        {
            UI_PayByInterface.UpdateMyMoney();
        }
        if (NetWServer.Instance.UI_GameBank != null)
        {
            NetWServer.Instance.UI_GameBank.ShowBankMoneyInfo();
        }
    }
    #endregion
}
