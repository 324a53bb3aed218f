/*
 * Drives the phone-number registration panel, where the phone number serves as the login name. The
 * code button asks the web service to text a verification code to a number that matches
 * RegexPhone. OK checks the fields, stores the credentials in HallManager and starts
 * CheckCodeRight. That coroutine confirms the typed code with the web service. Only on success
 * does it send the quick-register message, or start the server connection if the socket is down.
 * SendRegisterMsg reads the inputs again and uses the phone number as both the name and the
 * nickname.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using Britetro.ServiceSDK.Common;
using Britetro.ServiceSDK.Data;
using System.Text.RegularExpressions;

public class UIRegist_Phone : MonoBehaviour
{
    public UIButton UIBtn_Close;
    public UIButton UIBtn_BackClose;
    public UIButton UIBtn_GetCode;
    public UIButton UIBtn_OK;
    public UIInput UIInput_NewLoginName;
    public UIInput UIInput_NewPassword;
    public UIInput UIInput_ConfirmPassword;
    public UIInput UIInput_Code;
    public UIInput UIInput_Agency;
    [NonSerialized]
    public UIHallLogin UILoginManager;
    public UIToggle Toggle_Male;
    public UIToggle Toggle_Female;

    // 账号规则检查
    private string OldLoginName = string.Empty;
    private string OldPass = string.Empty;

    void Start()
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_OK.onClick, OnBtnOKPress);
        EventDelegate.Set(UIBtn_GetCode.onClick, OnBtnGetCodePress);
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

    /// <summary>
    /// An empty field is skipped without updating OldLoginName; a rejected value such as "138#"
    /// typed after "138" restores "138". Letters still pass RegexName, so the phone format is
    /// enforced only by RegexPhone.
    /// </summary>
    void OnInputUserNameChange()
    {
        if (!string.IsNullOrEmpty(UIInput_NewLoginName.value))
        {
            if (RegexName(UIInput_NewLoginName.value))
            {
                OldLoginName = UIInput_NewLoginName.value;
            }
            else
            {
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
        return Regex.IsMatch(str, @"^[A-Za-z0-9_-]+$");
    }

    public bool RegexPhone(string str)
    {
        // Accepts a prefix of 13, 14, 15, 17 or 18 plus one digit, followed by eight digits. For
        // example, "13812345678" matches as "138" then "12345678", while a number starting with 16
        // or 19 is rejected.
        return Regex.IsMatch(str, @"^(((13[0-9]{1})|(15[0-9]{1})|(17[0-9]{1})|(14[0-9]{1})|(18[0-9]{1}))+\d{8})$");
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void OnBtnClosePress()
    {
        UILoginManager.UISprite_Login.spriteName = "UI_Login_Teg";//显示游客登录
        UILoginManager.OnBtn_ID_PhoneLogin();//关闭该界面显示主界面
    }

    /// <summary>
    /// 提交验证码
    /// </summary>
    void OnBtnGetCodePress()
    {
        StartCoroutine(GetCodeClick());
    }

    IEnumerator GetCodeClick()
    {
        string phoneStr = UIInput_NewLoginName.value;

        if (RegexPhone(phoneStr))
        {
            List<Parameter> param = new List<Parameter>(); //业务逻辑页面传入参数

            param.Add(new Parameter("phone", phoneStr));
            // CheckCodeRight sends the same codeType value "9", so the send and check requests
            // match.
            param.Add(new Parameter("codeType", "9"));
            param.Add(new Parameter("msgType", "7"));
            // Timestamp with five fractional-second digits, so repeated requests differ in this
            // parameter.
            param.Add(new Parameter("dt", DateTime.Now.ToString("yyyyMMddHHmmssfffff")));

            string webUrl = ConfigInfo.WEB_SERVICE_URL + "/PhoneSendCode.britetro?" + ParameterUtils.GetParamesQuery(param);
            Debug.Log("手机发送验证码 webUrl:" + webUrl);
            // Spaces are removed after logging, which also removes any space inside a parameter
            // value.
            webUrl = webUrl.Replace(" ", string.Empty);

            WWW www = new WWW(webUrl);

            // The loading message goes up after the request object is created and is hidden once
            // the request completes, on both outcomes.
            Loading.Instance.ShowLoadingMsg("正在操作，请稍候", "操作超时！");

            yield return www;
            Loading.Instance.HideLoadingMsg();
            if (!string.IsNullOrEmpty(www.error))
            {
                Loading.Instance.ShowNoteMsg("获取失败！");
            }
            else
            {
                string dataStr = www.text;
                JsonData jd = JsonMapper.ToObject(dataStr);

                string code = jd["code"].ToString();
                string msg = jd["msg"].ToString();

                Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code);

                // For any code other than "1000", the note shows the response's data field as the
                // reason.
                if (code.Equals("1000"))
                {

                    Loading.Instance.ShowNoteMsg("验证码已经通过短信发送到您的手机,请注意查收");
                }
                else
                {
                    Loading.Instance.ShowNoteMsg("发送失败：" + jd["data"].ToString());
                }
            }
        }
        else
        {
            //手机号错误
            Loading.Instance.ShowNoteMsg("请输入正确的手机号码");
        }
    }

    /// <summary>
    /// Started by OnBtnOKPress after its checks pass and the loading message is up.
    /// </summary>
    IEnumerator CheckCodeRight()
    {
        string phoneStr = UIInput_NewLoginName.value;

        // The phone format is checked here, not in OnBtnOKPress, so a badly formed number passes
        // those checks and is rejected only at this point.
        if (RegexPhone(phoneStr))
        {
            List<Parameter> param = new List<Parameter>(); //业务逻辑页面传入参数

            param.Add(new Parameter("phone", phoneStr));
            param.Add(new Parameter("codeType", "9"));
            // The code is sent as typed, without trimming.
            param.Add(new Parameter("phoneCode", UIInput_Code.value));

            string webUrl = ConfigInfo.WEB_SERVICE_URL + "/PhoneVailCode.britetro?" + ParameterUtils.GetParamesQuery(param);
            Debug.Log("验证手机验证码是否正确 webUrl:" + webUrl);
            webUrl = webUrl.Replace(" ", string.Empty);

            WWW www = new WWW(webUrl);

            Loading.Instance.ShowLoadingMsg("正在操作，请稍候", "操作超时！");

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Loading.Instance.ShowNoteMsg("获取失败！");
            }
            else
            {
                string dataStr = www.text;
                JsonData jd = JsonMapper.ToObject(dataStr);

                string code = jd["code"].ToString();
                string msg = jd["msg"].ToString();

                Debug.Log("  @@@@@@@@@ dataStr:" + dataStr + "code == " + code);

                // On "1000" the loading message stays up while registration is sent or the
                // connection is started; here it is hidden only when the code is refused.
                if (code.Equals("1000"))
                {
                    // 发送注册请求
                    if (NetZServer.Instance.ZServerSocket.IsConnect)
                    {
                        SendRegisterMsg();
                    }
                    else
                    {
                        // If the socket is not connected, this only starts the connection, and
                        // this coroutine does not send afterwards.
                        NetZServer.Instance.ConnnectZServer();
                    }
                    Debug.Log("正在请求手机注册");
                }
                else
                {
                    Loading.Instance.HideLoadingMsg();
                    Loading.Instance.ShowNoteMsg("验证码错误");
                }
            }
        }
        else
        {
            //手机号错误
            Loading.Instance.ShowNoteMsg("请输入正确的手机号码");
        }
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
        string password = UIInput_NewPassword.value.Trim();
        string agency = string.Empty;

        if (UIInput_Agency != null)
        {
            agency = UIInput_Agency.value.Trim();
        }

        // Checks run in order and stop at the first failure with one note; the phone number gets
        // no length or format check here, and there is no nickname field.
        if (string.IsNullOrEmpty(loginName))
        {
            Loading.Instance.ShowNoteMsg("手机号不能为空！");
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            Loading.Instance.ShowNoteMsg("密码不能为空！");
            return;
        }

        // Example: a 5-character password such as "abc12" or a 17-character one is rejected, while
        // 6 to 16 characters pass.
        if (password.Length < 6 || password.Length > 16)
        {
            Loading.Instance.ShowNoteMsg("密码长度不正确，不能小于6位或者大于16位！");
            return;
        }

        // The comparison is exact, so a password equal to the phone number is refused.
        if (loginName.Equals(password))
        {
            Loading.Instance.ShowNoteMsg("用户名和密码不能一致,请重新输入！");
            return;
        }

        //  推荐码
        int agencyNum = 0;

        // An empty code leaves agencyNum at 0; a code that is non-numeric, out of int range or not
        // positive is rejected.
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

        // A non-empty code is already known to be positive, so this rejects only an empty field
        // when the code is required.
        if (ConfigInfo.IsShowRegistAgency && ConfigInfo.IsMustRegistAgency)
        {
            if (string.IsNullOrEmpty(agency) || agencyNum <= 0)
            {
                Loading.Instance.ShowNoteMsg("推荐码不能为空，请填写大于0的整数！");
                return;
            }
        }

        // Credentials are stored before the code is verified, so they are set even if verification
        // later fails.
        HallManager.LoginName = loginName;
        HallManager.Password = password;

        Loading.Instance.ShowLoadingMsg("正在注册中", "注册超时！");
        StartCoroutine(CheckCodeRight()); //先检查手机验证码
    }

    public void SendRegisterMsg()
    {
        string loginName = UIInput_NewLoginName.value.Trim();
        string password = UIInput_NewPassword.value.Trim();
        string agency = string.Empty;

        if (UIInput_Agency != null)
        {
            agency = UIInput_Agency.value.Trim();
        }

        int agencyNum = 0;
        // An empty or non-numeric field leaves 0, which falls back to ConfigInfo.WBFlag below.
        int.TryParse(agency, out agencyNum);

        byte[] username = CommonManager.StringToByteArray(loginName, (int)(PlayerInfo.LoginUserName));
        // The phone number also fills the nickname, converted with the same
        // PlayerInfo.LoginUserName argument as the name.
        byte[] nicknameb = CommonManager.StringToByteArray(loginName, (int)(PlayerInfo.LoginUserName));

        //密码加签
        string encrytPass = string.Empty;
        byte[] pass = CommonManager.EncryptPwd(password);
        // Up to 16 bytes become two lowercase hex digits each, giving 32 characters for a 16-byte
        // result.
        for (int j = 0; j < 16 && j < pass.Length; j++)
        {
            encrytPass += pass[j].ToString("x2");
        }
        // Device identifier joined to the platform name with an underscore.
        string identify = SystemInfo.deviceUniqueIdentifier + "_" + ConfigInfo.Name_Platform;
        Debug.Log("唯一标识   identify:" + identify);

        MSG_C_REG_QUICK msg = new MSG_C_REG_QUICK(0);

        // Only Toggle_Male decides bBoy: 1 when it is on, otherwise 0.
        msg.bBoy = (byte)(Toggle_Male.value ? 1 : 0);
        msg.szName = username;
        msg.nickName = nicknameb;
        msg.szMD5Pass = CommonManager.StringToByteArray(encrytPass, (int)(PlayerInfo.LoginPassWord));
        msg.szToken = CommonManager.StringToByteArray(identify, (int)(PlayerInfo.LoginIdentify));
        msg.iAreaID = ConfigInfo.AreaID;

        // A positive typed code is sent; otherwise the configured WBFlag is used.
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
