/*
 * Runs the hall login window. Start rebuilds the saved name and password tables from two
 * PlayerPrefs strings, prefills the ID and phone inputs, binds the buttons and shows either the
 * welcome panel or the ID panel. Panels are switched by hiding all of them in SetTeamDisable and
 * then showing one, which also records Login_Way. Both account logins copy the name and password
 * into HallManager and start a reconnect coroutine. Guest login first calls the quick-register web
 * service and may then call the register service before doing the same. The account dropdowns are
 * built from the same HallManager dictionaries, and PlayInsertCoinAni ends the flow by requesting
 * server info and destroying the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHallLogin : MonoBehaviour 
{
    #region 公有变量
    public UIInput Input_ID_LoginName;
    public UIInput Input_ID_Pass;
    public UIInput Input_Phone_LoginName;
    public UIInput Input_Phone_Pass;

    public UIButton UIBtn_Welcome_Login;
    public UIButton UIBtn_Welcome_YoukeLogin;
    public UIButton UIBtn_ID_Login;
    public UIButton UIBtn_ID_PhoneLogin;
    public UIButton UIBtn_ID_Regist;
    public UIButton UIBtn_ID_ForgetPass;
    public UIButton UIBtn_ID_UserNameList;
    public UIButton UIBtn_Phone_ForgetPass;
    public UIButton UIBtn_Phone_Login;
    public UIButton UIBtn_Phone_IDLogin;
    public UIButton UIBtn_Phone_Regist;
    public UIButton UIBtn_Phone_UserNameList;

	public GameObject Team_Welcome;
    public GameObject Team_IDLogin;
    public GameObject Team_PhoneLogin;
	public GameObject Team_Regist;
	public GameObject Team_PhoneRegist;

    public UISprite UISprite_Login;

    public UIToggle UIToggle_ID_RememberPass;
    public UIToggle UIToggle_Phone_RememberPass;

    /// <summary>
    /// Seconds during which the Enter key does not submit a login; both login handlers set it to 5
    /// and Update counts it down.
    /// </summary>
    private float   LeftTime = 0f;

    //用于存放帐号列表
    public Transform Parent_ID_UserNameList;
    public Transform Parent_Phone_UserNameList;
	public GameObject Obj_ID_UserNameList;
    public GameObject Obj_Phone_UserNameList;

    public GameObject Pre_ID_UserNameItem;
    public GameObject Pre_Phone_UserNameItem;

    /// <summary>
    /// Holds the dropdown items created by both ShowUserNameList and ShowPhoneList; each of them
    /// destroys the listed objects before building its own.
    /// </summary>
    List<GameObject> UserNameItemList = new List<GameObject>();

    public UISpriteAnimation SpriteAni_Coin;

    //是否显示可选择帐号列表
    private bool IsShowUserNameList = false;

    /// <summary>
    /// 1: ID 登录, 2: 手机登录, 3: 游客登录
    /// </summary>
    [System.NonSerialized]
    public int Login_Way;

    #endregion


    #region 系统函数
    //游戏场景已经加载完毕
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        {
            //得到所有记录 账号密码的字符串
            HallManager.DicUserNamePwd.Clear();
            // The stored string holds records separated by '|' with name and password separated by
            // '&', e.g. "a&p1|b&p2" gives {a: p1, b: p2}; every non-empty record must contain an
            // '&', or reading index 1 throws.
            string userNamePwdList = CommonManager.GetStringPlayerPrefs(HallManager.Key_UserNamePWDList, string.Empty);
            if (!string.IsNullOrEmpty(userNamePwdList))
            {
                //得到每个帐号密码记录
                string[] userNamePwds = userNamePwdList.Split('|');

                for (int i = 0; i < userNamePwds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(userNamePwds[i]))
                    {
                        //切出账号密码
                        string[] userNamePwd = userNamePwds[i].Split('&');
                        // A repeated name keeps the first password read, and the repeat is only
                        // logged.
                        if (!HallManager.DicUserNamePwd.ContainsKey(userNamePwd[0]))
                        {
                            HallManager.DicUserNamePwd.Add(userNamePwd[0], userNamePwd[1]);
                        }
                        else { Debug.Log("DicUserNamePwd.ContainsKey(" + userNamePwd[0] + ")"); }
                    }
                }
            }

            HallManager.DicPhonePwd.Clear();
            // Phone records use the same '|' and '&' format; repeated phone numbers are skipped
            // without a log.
            string phonePwdList = CommonManager.GetStringPlayerPrefs(HallManager.Key_PhonePWDList, string.Empty);
            if (!string.IsNullOrEmpty(phonePwdList))
            {
                string[] phoneNamePwds = phonePwdList.Split('|');
                for (int i = 0; i < phoneNamePwds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(phoneNamePwds[i]))
                    {
                        string[] phonePwd = phoneNamePwds[i].Split('&');
                        if (!HallManager.DicPhonePwd.ContainsKey(phonePwd[0]))
                        {
                            HallManager.DicPhonePwd.Add(phonePwd[0], phonePwd[1]);
                        }
                    }
                }
            }

            List<string> userNameList = new List<string>(HallManager.DicUserNamePwd.Keys);
            if (userNameList.Count > 0)
            {
                // Prefills the last key in the dictionary's key list; with no saved accounts, the
                // inputs are left as they are.
                SetIDAcount(userNameList[userNameList.Count - 1]);
            }

            List<string> phoneNameList = new List<string>(HallManager.DicPhonePwd.Keys);
            if (phoneNameList.Count > 0)
            {
                SetPhoneAccout(phoneNameList[phoneNameList.Count - 1]);
            }
        }


        // Both toggles show the same HallManager flag.
        UIToggle_ID_RememberPass.value = HallManager.IsRememberPass;        //登录状态的账号 密码是否记住
        UIToggle_Phone_RememberPass.value = HallManager.IsRememberPass;     //登录状态的账号 密码是否记住


        //事件绑定
        EventDelegate.Set(UIBtn_Welcome_Login.onClick, OnBtn_Welcome_Login);
        EventDelegate.Set(UIBtn_Welcome_YoukeLogin.onClick, OnBtn_Welcome_YouKeLogin);
        EventDelegate.Set(UIBtn_ID_Login.onClick, OnBtn_ID_Login);
        EventDelegate.Set(UIBtn_ID_PhoneLogin.onClick, OnBtn_ID_PhoneLogin);
        EventDelegate.Set(UIBtn_ID_Regist.onClick, OnBtn_ID_Regist);
        EventDelegate.Set(UIBtn_ID_ForgetPass.onClick, OnBtnForgetPass);

        EventDelegate.Set(UIBtn_Phone_Login.onClick, OnBtn_Phone_Login);
        EventDelegate.Set(UIBtn_Phone_IDLogin.onClick, OnBtn_Phone_IDLogin);
        EventDelegate.Set(UIBtn_Phone_Regist.onClick, OnBtn_Phone_Regist);
        EventDelegate.Set(UIBtn_Phone_ForgetPass.onClick, OnBtnForgetPass);

        EventDelegate.Set(UIBtn_ID_UserNameList.onClick, OnBtnShowUserNameList);
        EventDelegate.Set(UIBtn_Phone_UserNameList.onClick, OnBtnShowPhoneList);


        ((Component)SpriteAni_Coin).gameObject.SetActive(false);


        // Configuration decides whether the forgot-password buttons and the remember-password
        // toggles are visible on both panels.
        ShowOrHideForgetPass(ConfigInfo.IsShowFogotPass);
        ShowOrHideRememberPass(ConfigInfo.IsShowRememberPass);

        // 不需要游客登录时,直接显示账号登录界面
        if (ConfigInfo.IsNeedYK == false)
        {
            // Without guest login, the welcome panel is skipped and the ID panel opens with
            // Login_Way set to 1.
            OnBtn_Welcome_Login();
        }

        // Lets HallManager reach this window after a login, for example to run PlayInsertCoinAni.
        HallManager.Instance.m_UIHallLogin=this;
    }

    #endregion

    #region 点击登录界面
    /// <summary>
    /// 欢迎界面点击登陆按钮
    /// </summary>
    public void OnBtn_Welcome_Login()
    {
        // Hides every panel first, so that exactly one panel is visible afterwards.
        SetTeamDisable();
        this.Team_IDLogin.SetActive(true);
        this.Login_Way = 1;
    }

    /// <summary>
    /// 欢迎界面点击游客登陆按钮
    /// </summary>
    private void OnBtn_Welcome_YouKeLogin()
    {
        // The guest button runs the quick-register request rather than a login.
        StartCoroutine(IEOnBtnRegistPress());
    }
    /// <summary>
    /// 欢迎界面点击游客登陆按钮
    /// </summary>
    IEnumerator IEOnBtnRegistPress()
    {
        // Asks the quick-register service for guest credentials; on code 1000 it hands the
        // returned pair to AutoRegUser, and on code -1011 it logs in with the returned pair
        // directly.
        Loading.Instance.ShowLoadingMsg("正在加载中", "加载超时！");
        List<Britetro.ServiceSDK.Data.Parameter> param = new List<Britetro.ServiceSDK.Data.Parameter>();
        // The token is "GUID_" followed by the device identifier; AutoRegUser sends the same
        // token.
        param.Add(new Britetro.ServiceSDK.Data.Parameter("token", "GUID_" + SystemInfo.deviceUniqueIdentifier));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("areaId", ConfigInfo.AreaID + ""));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("agencyId", ConfigInfo.WBFlag + ""));
        // The timestamp goes down to ten-thousandths of a second.
        param.Add(new Britetro.ServiceSDK.Data.Parameter("dt", System.DateTime.Now.ToString("yyyyMMddHHmmssffff")));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/QuickRegUser.britetro?" + Britetro.ServiceSDK.Common.ParameterUtils.GetParamesQuery(param);
        Debug.Log("  请求自动注册账号 webUrl:" + webUrl);
        // Spaces are stripped from the whole URL after it is built, including any inside parameter
        // values.
        webUrl = webUrl.Replace(" ", "");
        WWW www = new WWW(webUrl);
        yield return www;

        Loading.Instance.HideLoadingMsg();
        // On a transport error, only a note is shown and no login is attempted.
        if (!string.IsNullOrEmpty(www.error))
        {
            Loading.Instance.ShowNoteMsg("获取失败！");
        }
        else
        {
            string dataStr = www.text;
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ code:" + code);
            if (code.Equals("1000"))
            {
                // The data field must be "name#password"; anything that does not split into
                // exactly two parts is ignored, and the loading message has already been hidden.
                string[] datas = jd["data"].ToString().Split('#');
                if (datas.Length == 2)
                {
                    StartCoroutine(this.AutoRegUser(datas[0], datas[1]));
                }
            }
            else if (code.Equals("-1011"))
            {
                string[] datas = jd["data"].ToString().Split('#');
                if (datas.Length == 2)
                {
                    // Credentials returned with -1011 are used at once as a guest login (Login_Way
                    // 3), without calling AutoRegUser.
                    Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
                    HallManager.LoginName = datas[0];
                    HallManager.Password = datas[1];
                    this.Login_Way = 3;
                    StartCoroutine(NetZServer.Instance.DisAndConnectZServer());
                }
                // RegisterPrevious is set on every -1011 reply, even when the data field is
                // malformed.
                HallManager.RegisterPrevious = 1;
            }
            else
            {
                Loading.Instance.ShowNoteMsg(jd["msg"].ToString());
            }
        }
    }
    /// <summary>
    /// 快速登录，没有账号则生成账号(无账号下的登录)
    /// </summary>
    IEnumerator AutoRegUser(string loginName, string loginPwd)
    {
        // Registers the guest name and password and then logs in with them; a -1011 reply supplies
        // its own "name#password" pair for the login instead.
        Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
        List<Britetro.ServiceSDK.Data.Parameter> param = new List<Britetro.ServiceSDK.Data.Parameter>();
        param.Add(new Britetro.ServiceSDK.Data.Parameter("token", "GUID_" + SystemInfo.deviceUniqueIdentifier));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("userName", loginName));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("userPwd", loginPwd));
        // The nickname is the first five characters of the name, so loginName must have at least
        // five characters or Substring throws.
        param.Add(new Britetro.ServiceSDK.Data.Parameter("nickName", loginName.Substring(0, 5)));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("areaId", ConfigInfo.AreaID + ""));
        param.Add(new Britetro.ServiceSDK.Data.Parameter("agencyId", ConfigInfo.WBFlag + ""));
        string webUrl = ConfigInfo.WEB_SERVICE_URL + "/RegUser.britetro?" + Britetro.ServiceSDK.Common.ParameterUtils.GetParamesQuery(param);
        // Only the base address is logged here, not the query that carries the password.
        Debug.Log("  请求自动注册 webUrl:" + ConfigInfo.WEB_SERVICE_URL + "/RegUser.britetro");
        webUrl = webUrl.Replace(" ", "");
        WWW www = new WWW(webUrl);
        yield return www;


        Loading.Instance.HideLoadingMsg();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("  获取失败！  error:" + www.error);
            Loading.Instance.ShowNoteMsg("获取失败！");
        }
        else
        {
            string dataStr = www.text;
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(dataStr);
            string code = jd["code"].ToString();
            string msg = jd["msg"].ToString();
            Debug.Log("  @@@@@@@@@ code:" + code);
            if (code.Equals("1000"))
            {
                // On success, the credentials passed in become the HallManager login, marked as a
                // guest login.
                Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
                HallManager.LoginName = loginName;
                HallManager.Password = loginPwd;
                this.Login_Way = 3;
                StartCoroutine(NetZServer.Instance.DisAndConnectZServer());
            }
            else if (code.Equals("-1011"))
            {
                string[] datas = jd["data"].ToString().Split('#');
                if (datas.Length == 2)
                {
                    Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
                    HallManager.LoginName = datas[0];
                    HallManager.Password = datas[1];
                    this.Login_Way = 3;
                    StartCoroutine(NetZServer.Instance.DisAndConnectZServer());
                }
            }
            else
            {
                Loading.Instance.ShowNoteMsg(jd["msg"].ToString());
            }
        }
    }
    /// <summary>
    /// ID登录按钮 登陆游戏  普通模式
    /// </summary>
    private void OnBtn_ID_Login()
    {
        // The login is refused without a message from this window when HallManager's server check
        // fails.
        if (!HallManager.Instance.CheckIsLoginBServer())
        {
            return;
        }

        // The name is trimmed but the password is not, so leading or trailing spaces in a password
        // are sent as typed.
        string loginName = this.Input_ID_LoginName.value.Trim();
        string password = this.Input_ID_Pass.value;

        if (string.IsNullOrEmpty(loginName))
        {
            Loading.Instance.ShowNoteMsg("请输入登陆名");
            return;
        }
        if (string.IsNullOrEmpty(password))
        {
            Loading.Instance.ShowNoteMsg("请输入密码");
            return;
        }

        HallManager.LoginName = loginName;
        HallManager.Password = password;
        // Blocks an Enter press from resubmitting for about five seconds, counted down in Update.
        this.LeftTime = 5f;

        // The reconnect coroutine runs on this component, so it stops if the window is destroyed
        // while it is pending.
        StartCoroutine(NetController.Instance.ZServerManager.DisAndConnectZServer());

        Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
    }

    public void OnBtn_ID_PhoneLogin()
    {
        SetTeamDisable();
        this.Team_PhoneLogin.SetActive(true);
        // Login_Way 2 is recorded here, when the phone panel opens; OnBtn_Phone_Login itself does
        // not set it.
        this.Login_Way = 2;
    }

    private void OnBtn_ID_Regist()
    {
        SetTeamDisable();
        this.Team_Regist.SetActive(true);
        // Gives the register panel a reference back to this window.
        this.Team_Regist.GetComponent<UIRegist>().UILoginManager = this;
    }

    private void OnBtn_Phone_Login()
    {
        // Follows the same steps as OnBtn_ID_Login but reads the phone inputs.
        if (!HallManager.Instance.CheckIsLoginBServer())
        {
            return;
        }

        string phoneName = this.Input_Phone_LoginName.value.Trim();
        string phonePwd = this.Input_Phone_Pass.value;

        if (string.IsNullOrEmpty(phoneName))
        {
            Loading.Instance.ShowNoteMsg("请输入手机号");
            return;
        }
        if (string.IsNullOrEmpty(phonePwd))
        {
            Loading.Instance.ShowNoteMsg("请输入密码");
            return;
        }

        HallManager.LoginName = phoneName;
        HallManager.Password = phonePwd;
        this.LeftTime = 5f;

        StartCoroutine(NetController.Instance.ZServerManager.DisAndConnectZServer());

        Loading.Instance.ShowLoadingMsg("正在登录中", "登陆超时！");
    }

    private void OnBtn_Phone_IDLogin()
    {
        SetTeamDisable();
        this.Team_IDLogin.SetActive(true);
        this.Login_Way = 1;
    }

    private void OnBtn_Phone_Regist()
    {
        SetTeamDisable();
        this.Team_PhoneRegist.SetActive(true);
        this.Team_PhoneRegist.GetComponent<UIRegist_Phone>().UILoginManager = this;
    }
#endregion


#region 辅助函数

    //设置所有的Team禁用
    private void SetTeamDisable()
    {
        // Also resets the dropdown flag, so the next list button press always opens its list.
        this.Team_IDLogin.SetActive(false);
        this.Team_PhoneLogin.SetActive(false);
        this.Team_PhoneRegist.SetActive(false);
        this.Team_Regist.SetActive(false);
		this.Team_Welcome.SetActive(false);

        this.IsShowUserNameList = false;
    }

    //如果输入框的值改变 则用户名列表相应改变
    private void OnInput_ID_LogingNameChange() 
    {
        this.SetIDAcount(this.Input_ID_LoginName.value);
    }

    //显示隐藏忘记密码按钮
    public void ShowOrHideForgetPass(bool isShow)
    {
        if (this.UIBtn_ID_ForgetPass != null)
        {
            this.UIBtn_ID_ForgetPass.gameObject.SetActive(isShow);
        }
        if (this.UIBtn_Phone_ForgetPass != null)
        {
            this.UIBtn_Phone_ForgetPass.gameObject.SetActive(isShow);
        }
    }

    //显示隐藏保存密码选项
    public void ShowOrHideRememberPass(bool isShow)
    {
        if (this.UIToggle_ID_RememberPass != null)
        {
            this.UIToggle_ID_RememberPass.gameObject.SetActive(isShow);
        }
        if (this.UIToggle_Phone_RememberPass != null)
        {
            this.UIToggle_Phone_RememberPass.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 显示隐藏帐号列表
    /// </summary>
    public void OnBtnShowUserNameList()
    {
        // One flag is shared by the ID and phone dropdowns, so each press toggles whichever list
        // is visible.
        this.IsShowUserNameList = !this.IsShowUserNameList;
        if (this.IsShowUserNameList)
        {
			this.Obj_ID_UserNameList.GetComponent<UISprite>().enabled=true;
            this.Parent_ID_UserNameList.gameObject.SetActive(true);
            this.ShowUserNameList();
        }
        else
        {
            this.Parent_ID_UserNameList.gameObject.SetActive(false);
			this.Obj_ID_UserNameList.GetComponent<UISprite>().enabled=false;
		}
    }

    /// <summary>
    /// 显示隐藏手机帐号列表
    /// </summary>
    public void OnBtnShowPhoneList()
    {
        this.IsShowUserNameList = !this.IsShowUserNameList;
        if (this.IsShowUserNameList)
        {
            this.Obj_Phone_UserNameList.GetComponent<UISprite>().enabled = true;
            this.Parent_Phone_UserNameList.gameObject.SetActive(true);
            this.ShowPhoneList();
        }
        else
        {
            this.Parent_Phone_UserNameList.gameObject.SetActive(false);
            this.Obj_Phone_UserNameList.GetComponent<UISprite>().enabled = false;
        }
    }

    /// <summary>
    /// 显示ID帐号的账号列表
    /// </summary>
    public void ShowUserNameList()
    {
        for (int i = 0; i < this.UserNameItemList.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so the old items still exist while the
            // new ones are created below.
            Destroy(UserNameItemList[i]);
        }

        List<string> userNamelist = new List<string>(HallManager.DicUserNamePwd.Keys);
        if (userNamelist.Count <= 0)
        {
            return;
        }

        // Each entry gets 30 units of background height, e.g. 4 saved accounts give a height of
        // 120.
        this.Obj_ID_UserNameList.GetComponent<UISprite>().height = 30 * userNamelist.Count;
        
        // Items are created from the last key back to the first.
        for (int i = userNamelist.Count - 1; i >= 0; i--)
        {
            GameObject item = Instantiate(this.Pre_ID_UserNameItem) as GameObject;
            item.transform.parent = this.Parent_ID_UserNameList;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one; 
            item.SetActive(true);
            item.GetComponent<UIUserNameItem>().HallLoginManager = this;
            item.GetComponent<UIUserNameItem>().UILbl_UserName.text = userNamelist[i];
            this.UserNameItemList.Add(item);
        }
        // Asks the grid to lay out the new children on its next update.
        this.Parent_ID_UserNameList.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 显示手机账号账号列表
    /// </summary>
    public void ShowPhoneList()
    {
        for (int i = 0; i < this.UserNameItemList.Count; i++)
        {
            Destroy(UserNameItemList[i]);
        }

        List<string> phoneNamelist = new List<string>(HallManager.DicPhonePwd.Keys);
        if (phoneNamelist.Count <= 0)
        {
            return;
        }

        this.Obj_Phone_UserNameList.GetComponent<UISprite>().height = 30 * phoneNamelist.Count;

        for (int i = phoneNamelist.Count - 1; i >= 0; i--)
        {
            GameObject item = Instantiate(this.Pre_Phone_UserNameItem) as GameObject;
            item.transform.parent = this.Parent_Phone_UserNameList;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            item.GetComponent<UIUserNameItem>().HallLoginManager = this;
            item.GetComponent<UIUserNameItem>().UILbl_UserName.text = phoneNamelist[i];
            this.UserNameItemList.Add(item);
        }

        this.Parent_Phone_UserNameList.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 设置ID登陆的账号在输入框的值和密码
    /// </summary>
    public void SetIDAcount(string loginName)
    {
        // The name is always shown, and the password is filled only when that name has a stored
        // password; otherwise the field is cleared.
        this.Input_ID_LoginName.value = loginName;
        if (HallManager.DicUserNamePwd.ContainsKey(loginName))
        {
            this.Input_ID_Pass.value = HallManager.DicUserNamePwd[loginName];
        }
        else
        {
            this.Input_ID_Pass.value = string.Empty;
        }
    }

    /// <summary>
    /// 设置手机登陆的账号在输入框的值和密码
    /// </summary>
    public void SetPhoneAccout(string phoneName)
    {
        this.Input_Phone_LoginName.value = phoneName;
        if (HallManager.DicPhonePwd.ContainsKey(phoneName))
        {
            this.Input_Phone_Pass.value = HallManager.DicPhonePwd[phoneName];
        }
        else
        {
            this.Input_Phone_Pass.value = string.Empty;
        }
    }

    /// <summary>
    /// 软登录成功之后，投币动画
    /// </summary>
    public IEnumerator PlayInsertCoinAni()
    {
        ((Component)SpriteAni_Coin).gameObject.SetActive(true);
        // Playback time is frames divided by frames per second, computed in float so that, e.g.,
        // 20 frames at 8 fps give 2.5 s rather than 2.
        SpriteAni_Coin.ResetToBeginning();
        Debug.LogError(" 1111111111 frames:" + SpriteAni_Coin.frames + "  framesPerSecond:" + SpriteAni_Coin.framesPerSecond);
        float time = (float)SpriteAni_Coin.frames / (float)SpriteAni_Coin.framesPerSecond;
        // The coin sound plays halfway through the animation, and the second half is waited out
        // before continuing.
        yield return new WaitForSeconds(time / 2);
        ((Component)SpriteAni_Coin).gameObject.audio.Play();
        yield return new WaitForSeconds(time / 2);
        //进入游戏逻辑放在这里
		HallManager.Instance.OnRequestServerInfo();
		OnBtnClosePress();
    }

#endregion

    void Update()
    {
        // Counts the Enter lock down once per frame; it can drop slightly below zero, which the
        // check below treats as unlocked.
        if (this.LeftTime > 0f)
        {
            LeftTime -= Time.deltaTime;
        }
        if (LeftTime <= 0f)
        { 
            // Return and keypad Enter both submit the ID login once the lock has run out.
            if (Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown("enter"))
	        {
                UIRegist reg=(UIRegist)FindObjectOfType(typeof(UIRegist));
                // Enter is ignored while a UIRegist component is found in the scene.
                if (reg == null)
                {
                    this.OnBtn_ID_Login();
                }
	        }
        }
    }

    //注册界面
    private void OnBtnRegistPress()
    {
        // Returns early when HallManager's server check fails.
        if (!HallManager.Instance.CheckIsLoginBServer())
        {
            return;
        }
    }

    //忘记密码
    private void OnBtnForgetPass()
    {
		// Opens the password-recovery address from configuration in the platform browser.
		Application.OpenURL(ConfigInfo.URL_GETPASS);
    }

	//关闭窗口
	public void OnBtnClosePress(){
		
		// Closing goes through Loading rather than destroying the object directly.
		Loading.Instance.DestroyGameObject(gameObject);
	}

}
