/*
 * Drives the account registration panel. The login name and password are filtered as they are
 * typed, and every field is checked when OK is pressed. A valid form sends a quick-register
 * message over the socket held by NetController. OnBtnOKPress stores the credentials in
 * HallManager, then either calls SendRegisterMsg at once or only starts a connection when the
 * socket is down. SendRegisterMsg reads the inputs again rather than taking them from
 * OnBtnOKPress. Depending on ConfigInfo, the referral-code field is shown as required, shown as
 * optional, or hidden.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Britetro.ServiceSDK.Data;
using Britetro.ServiceSDK.Common;


public class UIRegist : MonoBehaviour
{
    public UIButton UIBtn_Close;
    public UIButton UIBtn_BackClose;
    public UIButton UIBtn_OK;
    public UIInput UIInput_NewLoginName;
    public UIInput UIInput_NewPassword;
    public UIInput UIInput_NickName;
    public UIInput UIInput_Agency;
    [NonSerialized]
    public UIHallLogin UILoginManager;
    public UIToggle Toggle_Male;
    public UIToggle Toggle_Female;

    /// <summary>
    /// Last accepted value of each field, used to roll back a keystroke that breaks RegexName.
    /// </summary>
    private string OldLoginName = string.Empty;
    private string OldPass = string.Empty;

    void Start()
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_OK.onClick, OnBtnOKPress);
        EventDelegate.Set(this.UIInput_NewLoginName.onChange, OnInputUserNameChange);
        EventDelegate.Set(this.UIInput_NewPassword.onChange, OnInputPassWordChange);

        if (ConfigInfo.IsShowRegistAgency)
        {
            if (ConfigInfo.IsMustRegistAgency)
            {
                UIInput_Agency.transform.FindChild("Label").GetComponent<UILabel>().text = "推荐码为正整数（必填）";
            }
            else
            {
                UIInput_Agency.transform.FindChild("Label").GetComponent<UILabel>().text = "推荐码为正整数（非必填）";
            }
        }
        else
        {
            UIInput_Agency.gameObject.SetActive(false);
        }
    }

    void OnInputUserNameChange()
    {
        // An empty field is skipped and does not update OldLoginName, so after clearing the field
        // a bad keystroke restores the value from before it was cleared.
        if (!string.IsNullOrEmpty(UIInput_NewLoginName.value))
        {
            if (RegexName(UIInput_NewLoginName.value))
            {
                OldLoginName = UIInput_NewLoginName.value;
            }
            else
            {
                // Example: with "abc" accepted, typing "abc!" fails the pattern and the field is
                // set back to "abc".
                UIInput_NewLoginName.value = OldLoginName;
            }
        }
    }

    void OnInputPassWordChange()
    {
        if (!string.IsNullOrEmpty(UIInput_NewPassword.value))
        {
            if (RegexName(UIInput_NewPassword.value))
            {
                OldPass = UIInput_NewPassword.value;
            }
            else
            {
                UIInput_NewPassword.value = OldPass;
            }
        }
    }

    public bool RegexName(string str)
    {
        // Matches one or more ASCII letters, digits, underscores or hyphens and nothing else; it
        // is used for both the login name and the password.
        return Regex.IsMatch(str, @"^[A-Za-z0-9_-]+$");
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void OnBtnClosePress()
    {
        UILoginManager.UISprite_Login.spriteName = "UI_Login_Teg";//显示游客登录
        UILoginManager.OnBtn_Welcome_Login();//关闭该界面显示主界面
    }

    //销毁注册界面
    public void DestroyRegisterObject()
    {
        Loading.Instance.DestroyGameObject(this.gameObject);
    }

    /// <summary>
    /// 点击注册按钮
    /// </summary>
    public void OnBtnOKPress()
    {
        string loginName = UIInput_NewLoginName.value.Trim();
        string nickName = UIInput_NickName.value.Trim();
        string password = UIInput_NewPassword.value.Trim();
        string agency = string.Empty;

        if (UIInput_Agency != null)
        {
            agency = UIInput_Agency.value.Trim();
        }

        // Checks run in a fixed order, and the first failure shows one note and stops; e.g. a
        // 5-character name such as "abc12" fails the length check before the nickname is looked
        // at.
        if (string.IsNullOrEmpty(loginName))
        {
            Loading.Instance.ShowNoteMsg("账号不能为空！");
            return;
        }

        if (loginName.Length < 6 || loginName.Length > 15)
        {
            Loading.Instance.ShowNoteMsg("账号长度不正确，不能小于6位或者大于15位！");
            return;
        }

        // The nickname has no separate empty check: an empty value has length 0 and fails here.
        if (nickName.Length < 2 || nickName.Length > 12)
        {
            Loading.Instance.ShowNoteMsg("昵称长度不正确，不能小于2位或者大于12位！");
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            Loading.Instance.ShowNoteMsg("密码不能为空！");
            return;
        }

        if (password.Length < 6 || password.Length > 16)
        {
            Loading.Instance.ShowNoteMsg("密码长度不正确，不能小于6位或者大于16位！");
            return;
        }

        // The comparison is case-sensitive, so "Abcdef" and "abcdef" pass.
        if (loginName.Equals(password))
        {
            Loading.Instance.ShowNoteMsg("用户名和密码不能一致,请重新输入！");
            return;
        }

        //  推荐码
        int agencyNum = 0;

        // An empty code skips parsing and leaves agencyNum at 0. A code that is non-numeric, out
        // of int range, or 0 or less is rejected.
        if (!string.IsNullOrEmpty(agency))
        {
            if (!int.TryParse(agency, out agencyNum))
            {
                Loading.Instance.ShowNoteMsg("请输入正确的推荐码（大于0的整数）！");
                return;
            }

            if (agencyNum <= 0)
            {
                Loading.Instance.ShowNoteMsg("推荐码要大于0！");
                return;
            }
        }

        // A non-empty code has already been proven positive above, so in required mode this
        // rejects only an empty field.
        if (ConfigInfo.IsShowRegistAgency && ConfigInfo.IsMustRegistAgency)
        {
            if (string.IsNullOrEmpty(agency) || agencyNum <= 0)
            {
                Loading.Instance.ShowNoteMsg("推荐码不能为空，请填写大于0的整数！");
                return;
            }
        }

        // The trimmed credentials are stored on HallManager before any network step.
        HallManager.LoginName = loginName;
        HallManager.Password = password;

        Loading.Instance.ShowLoadingMsg("正在注册中", "注册超时！");

        // When the socket is not connected, this method only starts the connection and does not
        // send; the loading message stays up.
        if (NetController.Instance.ZServerManager.ZServerSocket.IsConnect)
        {
            SendRegisterMsg();
        }
        else
        {
            NetController.Instance.ZServerManager.ConnnectZServer();
        }
    }

    public void SendRegisterMsg()
    {
        string loginName = UIInput_NewLoginName.value.Trim();
        string nickName = UIInput_NickName.value.Trim();//昵称
        string password = UIInput_NewPassword.value.Trim();
        string agency = string.Empty;

        if (UIInput_Agency != null)
        {
            agency = UIInput_Agency.value.Trim();
        }

        // TryParse leaves 0 for an empty or non-numeric field, which selects ConfigInfo.WBFlag
        // below.
        int agencyNum = 0;
        int.TryParse(agency, out agencyNum);

        byte[] username = CommonManager.StringToByteArray(loginName, (int)(PlayerInfo.LoginUserName));
        byte[] nicknameb = CommonManager.StringToByteArray(nickName, (int)(PlayerInfo.LoginUserName));

        //密码加签
        string encrytPass = string.Empty;
        byte[] pass = CommonManager.EncryptPwd(password);
        // Each of up to 16 bytes becomes two lowercase hex digits, so a 16-byte result gives a
        // 32-character string; bytes past the 16th are dropped.
        for (int j = 0; j < 16 && j < pass.Length; j++)
        {
            encrytPass += pass[j].ToString("x2");
        }
        // Joins this device's identifier to the platform name with an underscore.
        string identify = SystemInfo.deviceUniqueIdentifier + "_" + ConfigInfo.Name_Platform;
        Debug.Log("唯一标识   identify:" + identify);

        MSG_C_REG_QUICK msg = new MSG_C_REG_QUICK(0);

        // bBoy is 1 only when Toggle_Male is on; Toggle_Female is not read.
        msg.bBoy = (byte)(Toggle_Male.value ? 1 : 0);
        msg.szName = username;
        msg.nickName = nicknameb;
        msg.szMD5Pass = CommonManager.StringToByteArray(encrytPass, (int)(PlayerInfo.LoginPassWord));
        msg.szToken = CommonManager.StringToByteArray(identify, (int)(PlayerInfo.LoginIdentify));
        msg.iAreaID = ConfigInfo.AreaID;

        if (agencyNum > 0)
        {
            msg.iWBFlag = agencyNum;//得到的推荐码写到这里
        }
        else
        {
            msg.iWBFlag = ConfigInfo.WBFlag;//推荐码
        }

        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_C_REG_QUICK>(msg, (int)CommonManager.OPCodeModule.OPCODE_ACCOUNT_INFO, (int)CommonManager.SUBOPCode_Account.SUB_C_REG_QUICK);
    }
}
