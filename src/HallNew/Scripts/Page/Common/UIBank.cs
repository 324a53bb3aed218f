/*
 * Bank panel with tabs for depositing carried money, withdrawing, transferring to another account
 * and unlocking gift coins, each toggle showing or hiding its own group. Balances come from
 * CommonBase._MyUserInfo; ShowBankMoneyInfo copies them into labels, and Start registers this
 * panel on HallManager.Instance.UI_HallBank. Amount inputs accept only digits and revert an
 * invalid edit to the last accepted text. Each confirm handler checks the amount against the
 * matching balance, shows a loading message and sends one request through the ZServer socket; no
 * balance is changed here.
 */
using UnityEngine;
using System.Security.Cryptography;

using System.Text.RegularExpressions;

public class UIBank : MonoBehaviour
{
    //切换到存钱选项
    public UIToggle UIToggle_PutIn;
    //切换到取钱选项
    public UIToggle UIToggle_PutOut;
    //切换到赠送选项
    public UIToggle UIToggle_ZengSong;
    //切换到赠币选项
    public UIToggle UIToggle_ZengBi;

    //持有金额
    public UILabel UILbl_Money;
    //银行金额
    public UILabel UILbl_BankMoney;
    //累计赠币
    public UILabel UILbl_TotalZB;
    //可提赠币
    public UILabel UILbl_UnLockZB;
    //关闭
    public UIButton UIBtn_Close;
    public UIButton UIBtn_BackClose;
    //取钱全部
    public UIButton UIBtn_PutOutAll;
    //取钱按钮
    public UIButton UIBtn_PutOutOK;
    //存钱全部
    public UIButton UIBtn_PutInAll;
    //存钱按钮
    public UIButton UIBtn_PutInOK;

    //ZZAllBtn
    public UIButton UIBtn_ZZAll;
    //ZZConfirmBtn
    public UIButton UIBtn_ZZConfirm;

    //ZBAllBtn
    public UIButton UIBtn_ZBAll;
    //ZBConfrimBtn;
    public UIButton UIBtn_ZBConfirm;

    //存钱框
    public UIInput UIInput_InMoney;
    //取钱框
    public UIInput UIInput_PutOutMoney;
    //取钱安全口令
    public UIInput UIInput_PutOutPass;
    //转账帐户
    public UIInput UIInput_ZZAcount;
    //再次输入转账帐户
    public UIInput UIInput_ZZReAcount;
    //转账金额
    public UIInput UIInput_ZZMoney;
    //转账安全口令
    public UIInput UIInput_ZZPass;
    //赠币数量
    public UIInput UIInput_ZBNum;

    //存钱Team
    public GameObject Obj_PutInTeam;
    //取钱Team
    public GameObject Obj_PutOutTeam;
    //赠送Team
    public GameObject Obj_ZengSongTeam;
    //赠币Team
    public GameObject Obj_ZBTeam;

    /// <summary>
    /// Last accepted digit-only text of each amount input, restored when an edit brings in a
    /// non-digit.
    /// </summary>
    private string OldInMoney = string.Empty;
    private string OldOutMoney = string.Empty;
    private string OldZZMoney = string.Empty;

    void Start()
    {
        // The gift-coin tab and group are hidden unconditionally, so that section starts hidden
        // even though InitEvent wires its buttons.
        InitEvent();
        UIToggle_ZengBi.gameObject.SetActive(false);
        Obj_ZBTeam.gameObject.SetActive(false);
        ShowBankMoneyInfo();
        HallManager.Instance.UI_HallBank = this;
    }

    /// <summary>
    /// Can be called again to refresh the four labels after balances change. The transfer tab is
    /// hidden when iTransFlag is 0, and nothing here shows it again for a non-zero flag.
    /// </summary>
    public void ShowBankMoneyInfo()
    {
        UILbl_Money.text = CommonBase._MyUserInfo.iMoney.ToString();
        UILbl_BankMoney.text = CommonBase._MyUserInfo.iBank.ToString();
        UILbl_TotalZB.text = CommonBase._MyUserInfo.iTotalGiveMoney.ToString();
        UILbl_UnLockZB.text = CommonBase._MyUserInfo.iUnlockGiveMoney.ToString();
        if (HallManager.MONEY_TRANS_CONFIG.iTransFlag == 0)
        {
            UIToggle_ZengSong.gameObject.SetActive(false);
            Obj_ZengSongTeam.SetActive(false);
        }
    }

    /// <summary>
    /// EventDelegate.Set replaces existing handlers rather than adding one. The two close buttons
    /// and both withdraw buttons are used without a null check and must be assigned; every other
    /// control is optional.
    /// </summary>
    private void InitEvent()
    {
        EventDelegate.Set(UIBtn_Close.onClick, OnBtnClosePress);
        EventDelegate.Set(UIBtn_BackClose.onClick, OnBtnClosePress);

        EventDelegate.Set(UIBtn_PutOutAll.onClick, OnBtnPutOutAllPress);
        EventDelegate.Set(UIBtn_PutOutOK.onClick, OnBtnPutOutPress);

        if (UIBtn_PutInAll != null)
        {
            EventDelegate.Set(UIBtn_PutInAll.onClick, OnBtnPutInAllPress);
        }

        if (UIBtn_PutInOK != null)
        {
            EventDelegate.Set(UIBtn_PutInOK.onClick, OnBtnPutInPress);
        }

        if (UIToggle_PutIn != null)
        {
            EventDelegate.Set(UIToggle_PutIn.onChange, OnTogglePutInChange);
        }

        if (UIToggle_PutOut != null)
        {
            EventDelegate.Set(UIToggle_PutOut.onChange, OnTogglePutOutChange);
        }

        if (UIToggle_ZengSong != null)
        {
            EventDelegate.Set(UIToggle_ZengSong.onChange, OnToggleZengSongChange);
        }

        if (UIToggle_ZengBi != null)
        {
            EventDelegate.Set(UIToggle_ZengBi.onChange, OnToggleZengBiChange);
        }

        if (UIBtn_ZZAll != null)
        {
            EventDelegate.Set(UIBtn_ZZAll.onClick, OnBtnZZAllPress);
        }

        if(UIBtn_ZZConfirm != null)
        {
            EventDelegate.Set(UIBtn_ZZConfirm.onClick, OnBtnZZConfirmPress);
        }

        if (UIBtn_ZBConfirm != null)
        {
            EventDelegate.Set(UIBtn_ZBConfirm.onClick, OnBtnZBConfirm);
        }

        if (UIBtn_ZBAll != null)
        {
            EventDelegate.Set(UIBtn_ZBAll.onClick, OnBtnZBAll);
        }
        if (UIInput_InMoney!=null)
        {
            EventDelegate.Set(UIInput_InMoney.onChange, OnInputInMoneyChange);
        }
        if (UIInput_PutOutMoney != null)
        {
            EventDelegate.Set(UIInput_PutOutMoney.onChange, OnInputOutMoneyChange);
        }
        if (UIInput_ZZMoney != null)
        {
            EventDelegate.Set(UIInput_ZZMoney.onChange, OnInputZZMoneyChange);
        }
    }
    #region 事件

    /// <summary>
    /// Shows the deposit group while its toggle is on and hides it otherwise; the withdraw,
    /// gift-coin and transfer handlers do the same for their own groups.
    /// </summary>
    private void OnTogglePutInChange()
    {
        if (UIToggle_PutIn.value)
        {
            Obj_PutInTeam.SetActive(true);
        }
        else
        {
            Obj_PutInTeam.SetActive(false);
        }
    }
    private void OnTogglePutOutChange()
    {
        if (UIToggle_PutOut.value)
        {
            Obj_PutOutTeam.SetActive(true);
        }
        else
        {
            Obj_PutOutTeam.SetActive(false);
        }
    }
    private void OnToggleZengBiChange()
    {
        if (UIToggle_ZengBi.value)
        {
            Obj_ZBTeam.SetActive(true);
        }
        else
        {
            Obj_ZBTeam.SetActive(false);
        }
    }
    /// <summary>
    /// Besides showing the group, writes the minimum transfer into the amount input's label:
    /// iTransMin 50000 gives "5万" and 5000 gives "5千". Exactly 10000 fails the first test and gives
    /// "10千", and 1000 or below adds no number.
    /// </summary>
    private void OnToggleZengSongChange()
    {
        if (UIToggle_ZengSong.value)
        {
            Obj_ZengSongTeam.SetActive(true);
            string ZZLimit = string.Empty;
            if (HallManager.MONEY_TRANS_CONFIG.iTransMin > 10000)
            {
                ZZLimit = (HallManager.MONEY_TRANS_CONFIG.iTransMin / 10000) + "万";
            }
            else if (HallManager.MONEY_TRANS_CONFIG.iTransMin > 1000)
            {
                ZZLimit = (HallManager.MONEY_TRANS_CONFIG.iTransMin / 1000) + "千";
            }
            UIInput_ZZMoney.label.text = "转账最低限制" + ZZLimit;
        }
        else
        {
            Obj_ZengSongTeam.SetActive(false);
        }
    }
    /// <summary>
    /// True only for one or more digits 0-9, so "" fails and "007" passes, while signs, spaces and
    /// decimal points fail.
    /// </summary>
    public bool RegexName(string str)
    {
        //只能输入数字
        return Regex.IsMatch(str, @"^[0-9]+$");
    }

    /// <summary>
    /// An edit that leaves non-digits is undone: "12" followed by typing "a" gives "12a", which
    /// fails and is set back to "12". Clearing the box resets the stored text, so a later bad edit
    /// restores to empty; the withdraw and transfer handlers below work the same way.
    /// </summary>
    private void OnInputInMoneyChange()
    {
        if (!string.IsNullOrEmpty(UIInput_InMoney.value))
        {
            if (RegexName(UIInput_InMoney.value))
            {
                OldInMoney = UIInput_InMoney.value;
            }
            else
            {
                UIInput_InMoney.value = OldInMoney;
            }
        }
        else
        {
            OldInMoney = string.Empty;
            UIInput_InMoney.value = OldInMoney;
        }
    }
    private void OnInputOutMoneyChange()
    {
        if (!string.IsNullOrEmpty(UIInput_PutOutMoney.value))
        {
            if (RegexName(UIInput_PutOutMoney.value))
            {
                OldOutMoney = UIInput_PutOutMoney.value;
            }
            else
            {
                UIInput_PutOutMoney.value = OldOutMoney;
            }
        }
        else
        {
            OldOutMoney = string.Empty;
            UIInput_PutOutMoney.value = OldOutMoney;
        }
    }
    private void OnInputZZMoneyChange()
    {
        if (!string.IsNullOrEmpty(UIInput_ZZMoney.value))
        {
            if (RegexName(UIInput_ZZMoney.value))
            {
                OldZZMoney = UIInput_ZZMoney.value;
            }
            else
            {
                UIInput_ZZMoney.value = OldZZMoney;
            }
        }
        else
        {
            OldZZMoney = string.Empty;
            UIInput_ZZMoney.value = OldZZMoney;
        }
    }
    /// <summary>
    /// 取钱全部按钮按下
    /// </summary>
    private void OnBtnPutOutAllPress()
    {
        UIInput_PutOutMoney.value = CommonBase._MyUserInfo.iBank.ToString();
    }

    /// <summary>
    /// 取钱按钮按下
    /// </summary>
    private void OnBtnPutOutPress()
    {
        // uint.TryParse rejects negatives, decimals and values above uint.MaxValue, the <= 0 test
        // only catches 0, and the amount may not exceed the bank balance iBank.
        string pMoneyStr = UIInput_PutOutMoney.value.Trim();
        uint pMoney = 0;
        if (!uint.TryParse(pMoneyStr, out pMoney)
            || pMoney <= 0)
        {
            Loading.Instance.ShowNoteMsg("请输入正确的取出数量！");
            return;
        }
        else if (pMoney > (uint)CommonBase._MyUserInfo.iBank)
        {
            Loading.Instance.ShowNoteMsg("输入的取出数量不能大于银行中的" + CommonManager.GetMoneyName() + "！");
            return;
        }
        PutOutMoney(pMoney);
    }

    /// <summary>
    /// Withdraw and transfer require the safety password; deposit sends only the amount and user
    /// ID.
    /// </summary>
    private void PutOutMoney(uint money)
    {
        string pwd = UIInput_PutOutPass.value;
        if (string.IsNullOrEmpty(pwd))
        {
            Loading.Instance.ShowNoteMsg("请输入安全口令！");
            return;
        }

        string MD5Pwd = string.Empty;
        byte[] tmpByteArr = CommonManager.EncryptPwd(pwd);
        // Turns at most the first 16 bytes from EncryptPwd into lowercase hex, two characters per
        // byte, so 0x0A 0xFF gives "0aff" and 16 bytes give 32 characters; StringToByteArray then
        // places them in a 50-byte field.
        for (int i = 0; i < 16 && i < tmpByteArr.Length; i++)
        {
            MD5Pwd += tmpByteArr[i].ToString("x2");
        }

        // The loading message goes up before sending, so the panel waits on the server reply; its
        // second text is the timeout note.
        Loading.Instance.ShowLoadingMsg("正在取出！", "操作超时！");

        MSG_GR_S_CheckMoneyWithPwd_t sendData = new MSG_GR_S_CheckMoneyWithPwd_t(0);
        sendData.uCount = money;
        sendData.UserID = CommonBase._MyUserInfo.uiUserID;
        sendData.szMD5Pass = CommonManager.StringToByteArray(MD5Pwd, 50);
        // Every bank request here uses the same first number, 16777218, and differs in the second:
        // 2 withdraw, 3 deposit, 21 transfer, 23 gift-coin unlock.
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_GR_S_CheckMoneyWithPwd_t>(sendData, 16777218, 2);
    }

    /// <summary>
    /// 存钱全部按钮按下
    /// </summary>
    private void OnBtnPutInAllPress()
    {
        UIInput_InMoney.value = CommonBase._MyUserInfo.iMoney.ToString();
    }

    /// <summary>
    /// 存钱按钮按下
    /// </summary>
    private void OnBtnPutInPress()
    {
        // Same checks as withdrawal, but the limit is the carried money iMoney rather than the
        // bank balance.
        Debug.Log("存钱");
        string pMoneyStr = UIInput_InMoney.value.Trim();
        uint pMoney = 0;
        if (!uint.TryParse(pMoneyStr, out pMoney)
            || pMoney <= 0)
        {
            Loading.Instance.ShowNoteMsg("请输入正确的存入数量！");
            return;
        }
        else if (pMoney > (uint)CommonBase._MyUserInfo.iMoney)
        {
            Loading.Instance.ShowNoteMsg("输入的存入数量不能大于身上的" + CommonManager.GetMoneyName() + "！");
            return;
        }
        PutInMoney(pMoney);
    }
    /// <summary>
    /// 转账全部按钮按下
    /// </summary>
    private void OnBtnZZAllPress()
    {
        // Transfers draw from the bank, so "all" means iBank.
        UIInput_ZZMoney.value = CommonBase._MyUserInfo.iBank.ToString();
    }
    /// <summary>
    /// 转账
    /// </summary>
    private void OnBtnZZConfirmPress()
    {
        // Checks run in order and stop at the first failure: the account is present and not the
        // player's own login ID, the re-entered account is present and equal, the amount is a
        // positive uint no larger than iBank, and the password is non-empty. Only when all pass
        // does the confirmation box appear.
        string account = UIInput_ZZAcount.value.Trim();
        string reAccount = UIInput_ZZReAcount.value.Trim();
        string money = UIInput_ZZMoney.value.Trim();
        string pwd = UIInput_ZZPass.value;

        if (string.IsNullOrEmpty(account))
        {
            Loading.Instance.ShowNoteMsg("转入账号不能为空！");
            return;
        }
        else if (account.Equals(CommonBase._MyUserInfo.szLoginID.Trim()))
        {
            Loading.Instance.ShowNoteMsg("赠送的账号不能是自己账号！");
            return;
        }

        if (string.IsNullOrEmpty(reAccount))
        {
            Loading.Instance.ShowNoteMsg("再次输入转入账号不能为空！");
            return;
        }
        else if (!account.Equals(reAccount))
        {
            Loading.Instance.ShowNoteMsg("两次输入的转入账号不相同！");
            return;
        }

        uint zzMoney = 0;
        if (!uint.TryParse(money, out zzMoney)
            || zzMoney <= 0)
        {
            Loading.Instance.ShowNoteMsg("请输入正确的赠送数量！");
            return;
        }
        else if (zzMoney > (uint)CommonBase._MyUserInfo.iBank)
        {
            Loading.Instance.ShowNoteMsg("输入的赠送数量不能大于银行中的" + CommonManager.GetMoneyName() + "！");
            return;
        }

        if (string.IsNullOrEmpty(pwd))
        {
            Loading.Instance.ShowNoteMsg("请输入安全口令！");
            return;
        }

        // The password is hashed before the box opens; the lambda captures account, money and
        // MD5Pwd, and nothing is sent unless the player confirms.
        string MD5Pwd = string.Empty;
        byte[] tmpByteArr = CommonManager.EncryptPwd(pwd);
        for (int i = 0; i < 16 && i < tmpByteArr.Length; i++)
        {
            MD5Pwd += tmpByteArr[i].ToString("x2");
        }

        Loading.Instance.ShowBoxMsg("您确定要转给" + account + "这个账号的玩家" + money + CommonManager.GetMoneyName() + "吗？", () =>
        {
            Loading.Instance.ShowLoadingMsg("正在转账！", "操作超时！");
            MSG_TRANS_MONEY sendData = new MSG_TRANS_MONEY();
            // The destination account is packed into a 61-byte field.
            sendData.szDestName = CommonManager.StringToByteArray(account, 61);
            // Re-parses the captured text, which already passed uint.TryParse above, so it yields
            // the same value as zzMoney.
            sendData.uMoney = uint.Parse(money);
            sendData.szMD5Pass = CommonManager.StringToByteArray(MD5Pwd, 50);
            sendData.szCertifyCode = new byte[50];
            NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_TRANS_MONEY>(sendData, 16777218, 21);
        }, false, false, false, false);
    }

    #region 赠币

    /// <summary>
    /// 赠币全部按钮按下
    /// </summary>
    private void OnBtnZBAll()
    {
        // Copies the displayed unlockable amount, so it reflects the last ShowBankMoneyInfo call.
        UIInput_ZBNum.value = UILbl_UnLockZB.text;
    }
    /// <summary>
    /// 提取赠币
    /// </summary>
    private void OnBtnZBConfirm()
    {
        // Uses int rather than uint; the upper bound is parsed back from UILbl_UnLockZB, which
        // ShowBankMoneyInfo fills from iUnlockGiveMoney, so the limit is whatever the label last
        // showed.
        string ZBNumStr = UIInput_ZBNum.value.Trim();

        int ZBNum = 0;
        if (!int.TryParse(ZBNumStr, out ZBNum)
            || ZBNum <= 0)
        {
            Loading.Instance.ShowNoteMsg("请输入正确的取出数量！");
            return;
        }
        else if (ZBNum > int.Parse(UILbl_UnLockZB.text))
        {
            Loading.Instance.ShowNoteMsg("输入的取出数量不能大于可提取的赠币！");
            return;
        }

        Loading.Instance.ShowLoadingMsg("正在提取！", "操作超时！");
        MSG_C_UNLOCK_GIVE_MONEY sendData = new MSG_C_UNLOCK_GIVE_MONEY();
        sendData.iUserID = CommonBase._MyUserInfo.uiUserID;
        sendData.iUnlockMoneyCnt = ZBNum;
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_C_UNLOCK_GIVE_MONEY>(sendData, 16777218, 23);
    }
    #endregion

    #endregion

    #region
    /// <summary>
    /// Shows the loading note first, then sends only the amount and user ID.
    /// </summary>
    private void PutInMoney(uint money)
    {
        Loading.Instance.ShowLoadingMsg("正在存入！", "操作超时！");
        MSG_GR_S_CheckMoney sendData = new MSG_GR_S_CheckMoney();
        sendData.uCount = money;
        sendData.UserID = CommonBase._MyUserInfo.uiUserID;
        NetController.Instance.ZServerManager.ZServerSocket.SendData<MSG_GR_S_CheckMoney>(sendData, 16777218, 3);
    }
    #endregion

    /// <summary>
    /// Both close buttons route here, and the panel is removed through Loading.
    /// </summary>
    public void OnBtnClosePress()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
