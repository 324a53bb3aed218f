using System;
using Xunit;

/// <summary>The hall's windows: each job run from scene 0 against the hall script, with a mistake the code catches.</summary>
public class HallWindowTests
{
    /// <summary>
    /// Sends the commands in turn with no pause between them, so any pause has to be one of the
    /// commands, such as "wait 0.2".
    /// </summary>
    private static void Do(Run run, params string[] commands)
    {
        foreach (string command in commands)
        {
            run.Do(command);
        }
    }

    /// <summary>
    /// Asserts that each line appears somewhere in the one screen text; the order and position of
    /// the lines are not checked.
    /// </summary>
    private static void Shows(string screen, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Contains(line, screen);
        }
    }

    /// <summary>Types the commands and waits for the note; gives the screen.</summary>
    private static string Note(Run run, string note, params string[] commands)
    {
        Do(run, commands);
        // The note is matched on its whole label text in quotes, so a message that only starts the
        // same way does not count. The returned screen is the one on which the note was found.
        return run.WaitFor("Obj_NoteMsg/NoteBox/Label_Note label=\"" + note + "\"");
    }

    /// <summary>
    /// Logs alice in, waits for what Z answers after the login (the VIP info comes before the last request, the
    /// disconnect info; the gift coins come last in their answer) and opens a window; with its close button,
    /// closes it and opens it again. The window starts in the frame after it shows.
    /// </summary>
    private static Run Open(string button, string shown, string close = null)
    {
        Run run = new Run();
        run.Login("alice", "pass123");
        // Login returns as soon as the hall shows, while the window data may still be arriving, so
        // this waits for that answer from Z before any click.
        run.Server.WaitFor("Z", 16777266, 1);
        // Reaching 5000 on this label means the last value of that answer has been applied.
        run.WaitFor("UIUserManager/UILbl_ZengBi label=\"5000\"");
        run.Do("wait 0.2");
        run.Do("click " + button);
        run.WaitFor(shown);
        // Without a close button the window is opened only once. With one, it must show the
        // awaited text again after being closed, so a window that works only the first time fails
        // here.
        if (close != null)
        {
            run.Do("wait 0.2");
            run.Do("click " + close);
            run.WaitGone(close);
            run.Do("click " + button);
            run.WaitFor(shown);
        }
        run.Do("wait 0.2");
        return run;
    }

    [Fact]
    public void ExchangeTurnsTreasureIntoCoins()
    {
        using (Run run = Open("UIBtn_DuiHuan", "Hall_DH(Clone)/UIInput_YuanBao"))
        {
            // Confirming with the amount field empty gives the client's wrong-amount note, and the
            // same window then takes a real amount.
            Note(run, "请输入正确的元宝数量！", "click Hall_DH(Clone)/UIBtn_Confirm");

            string screen = Note(run, "兑换成功！", "type UIInput_YuanBao 100", "click Hall_DH(Clone)/UIBtn_Confirm");
            // After exchanging 100 the treasure label reads 200 and money reads 60000, up from the
            // 50000 alice has at login.
            Assert.Contains("UIUserManager/UILbl_YuanBao label=\"200\"", screen);
            Assert.Contains("UIUserManager/UILbl_Money label=\"60000\"", screen);
            // WaitFor blocks until Z has received message 16777235/1, and its iTreasure field must
            // be the typed 100.
            Assert.Equal(100, run.Server.WaitFor("Z", 16777235, 1).Parse<MSG_BuyFuiGuiDou>().iTreasure);
        }
    }

    /// <summary>
    /// The bank window's balance label with alice's 20000; tests that open the bank wait for it,
    /// because it shows only once the window has its data.
    /// </summary>
    private const string Bank = "Hall_Bank(Clone)/UILbl_BankMoney label=\"20000\"";

    [Fact]
    public void BankDepositAndWithdrawalShowTheServersBalances()
    {
        using (Run run = Open("UIBtn_Bank", Bank))
        {
            // An empty deposit amount is refused with the deposit form's own note.
            Note(run, "请输入正确的存入数量！", "click UIBtn_PutInOK");
            string screen = Note(run, "存入成功！", "type UIInput_InMoney 10000", "click UIBtn_PutInOK");
            // Depositing 10000 moves it out of money into the bank: 50000 - 10000 = 40000 in the
            // window and 20000 + 10000 = 30000 on the hall's bank label.
            Assert.Contains("Hall_Bank(Clone)/UILbl_Money label=\"40000\"", screen);
            Assert.Contains("UIUserManager/UILbl_Bank label=\"30000\"", screen);

            run.Do("click UIToggle_PutOut");
            // Switching to the withdrawal tab hides the deposit group, so Show of the bank window
            // no longer lists it.
            Assert.DoesNotContain("Obj_PutInTeam", run.Show("Hall_Bank(Clone)"));
            // The amount stays typed after the wrong-password note, so the next step only retypes
            // the password.
            Note(run, "安全口令错误！", "type UIInput_PutOutMoney 5000", "type UIInput_PutOutPass wrong", "click UIBtn_PutOutOK");
            screen = Note(run, "取出成功！", "type UIInput_PutOutPass bank888", "click UIBtn_PutOutOK");
            // Withdrawing 5000 gives money 40000 + 5000 = 45000 and bank 30000 - 5000 = 25000.
            Assert.Contains("UIUserManager/UILbl_Money label=\"45000\"", screen);
            Assert.Contains("Hall_Bank(Clone)/UILbl_BankMoney label=\"25000\"", screen);
        }
    }

    [Fact]
    public void BankTransferChecksTheAccountTwiceThenAsksForConfirmation()
    {
        using (Run run = Open("UIBtn_Bank", Bank))
        {
            run.Do("click UIToggle_ZengSong");
            // The transfer tab is ready once its amount field shows this hint label.
            run.WaitFor("UIInput_ZZMoney/label label=\"转账最低限制5千\"");
            // The account and its repeat differ (bob and bbo), so the client refuses with a note
            // while every other field is filled.
            Note(run, "两次输入的转入账号不相同！", "type UIInput_ZZAcount bob", "type UIInput_ZZReAcount bbo",
                "type UIInput_ZZMoney 6000", "type UIInput_ZZPass bank888", "click UIBtn_ZZConfirm");

            // Only the repeat is retyped and the other fields keep their values. This time a
            // confirmation box naming bob and 6000 comes before the transfer.
            run.Do("type UIInput_ZZReAcount bob");
            run.Do("click UIBtn_ZZConfirm");
            run.WaitFor("UILbl_Msg label=\"您确定要转给bob这个账号的玩家6000富贵豆吗？\"");
            string screen = Note(run, "转账成功！", "click ShowMsgBox(Clone)/UIBtn_Confirm");
            // The bank balance drops from 20000 by the 6000 sent, to 14000.
            Assert.Contains("Hall_Bank(Clone)/UILbl_BankMoney label=\"14000\"", screen);
            // The transfer request Z receives names bob and carries 6000 as an unsigned amount.
            MSG_TRANS_MONEY sent = run.Server.WaitFor("Z", 16777218, 21).Parse<MSG_TRANS_MONEY>();
            Assert.Equal("bob", sent.szDestName.AsText());
            Assert.Equal(6000u, sent.uMoney);
        }
    }

    [Fact]
    public void UnlockingGiftCoinsIsLimitedToTheUnlockableOnes()
    {
        using (Run run = Open("UIBtn_Bank", "UILbl_TotalZB label=\"5000\""))
        {
            run.Do("click UIBtn_ZBOpen");
            // 3000 is more than the unlockable part of the 5000 total, so the client refuses it;
            // the 1000 in the next step fits.
            Note(run, "输入的取出数量不能大于可提取的赠币！", "type UIInput_ZBNum 3000", "click UIBtn_ZBConfirm");

            string screen = Note(run, "提取成功！", "type UIInput_ZBNum 1000", "click UIBtn_ZBConfirm");
            Assert.Contains("UILbl_UnLockZB label=\"1000\"", screen);
            // The 1000 unlocked coins show on the unlocked label and raise money from 50000 to
            // 51000.
            Assert.Contains("UIUserManager/UILbl_Money label=\"51000\"", screen);
        }
    }

    [Fact]
    public void AShopPropIsBoughtAfterConfirmationAndThePayLinkCreditsNothing()
    {
        // The shop is opened, closed with its return button and opened again before the item
        // checks.
        using (Run run = Open("UIBtn_Shop", "Pre_ShopItem(Clone)/UILbl_Price label=\"500元宝\"", "Hall_Shop/UIBtn_Return"))
        {
            Assert.Contains("Pre_ShopItem(Clone)/UILbl_PresentGold label=\"6000富贵豆\"", run.Show("Hall_Shop"));
            run.Do("click Pre_ShopItem(Clone)/UIBtn_Buy");
            run.WaitFor("UILbl_Msg label=\"确定要花60元宝购买吗？\"");
            // Cancelling the confirmation must send nothing: after a short wait Z has received no
            // message 140/3.
            run.Do("click ShowMsgBox(Clone)/UIBtn_Cancel");
            run.Do("wait 0.2");
            Assert.Empty(run.Server.Received("Z", 140, 3));

            // Buying again and confirming sends that message, with prop 201 and a price of 60, the
            // amount the confirmation box names.
            run.Do("click Pre_ShopItem(Clone)/UIBtn_Buy");
            Note(run, "购买成功！", "click ShowMsgBox(Clone)/UIBtn_Confirm");
            TAG_PROP_BUY sent = run.Server.WaitFor("Z", 140, 3).Parse<TAG_PROP_BUY>();
            Assert.Equal(201, sent.nPropID);
            Assert.Equal(60, sent.iPropPayMoney);

            // The pay button only starts a web view through JavaManager, seen in the log. The
            // treasure label stays at 300, so nothing is credited.
            run.Do("click Hall_Shop/UIBtn_Pay");
            Assert.Contains("JavaManager.StartWebView", run.Log);
            Assert.Contains("UIUserManager/UILbl_YuanBao label=\"300\"", run.Show());
        }
    }

    [Fact]
    public void VipGoldGiftPackIsTakenOnceAndAddsItsRewards()
    {
        using (Run run = Open("UIBtn_VIP", "Hall_VIP/UILbl_NextLevelTishi label=\"再充值500元宝，您将享受VIP2特权！\"", "Hall_VIP/UIBtn_Close"))
        {
            Assert.Contains("Hall_VIP/UILbl_Level label=\"vip1\"", run.Show("Hall_VIP"));
            // The gold pack button is clicked twice in a row, yet Z gets message 16777225/8 only
            // once and one reward is added: bank 20000 + 5000 = 25000, treasure 300 + 10 = 310.
            string screen = Note(run, "领取黄金礼包成功！获得了5000富贵豆，10元宝", "click UIBtn_GoldOpen", "click UIBtn_GoldOpen");
            Assert.Contains("UIUserManager/UILbl_Bank label=\"25000\"", screen);
            Assert.Contains("UIUserManager/UILbl_YuanBao label=\"310\"", screen);
            Assert.Single(run.Server.Received("Z", 16777225, 8));
        }
    }

    [Fact]
    public void RechargeEndsUnpaidAndThePrepaidCardIsRefused()
    {
        using (Run run = Open("UIBtn_Recharge", "Hall_ZF/UILb_MyMoney label=\"50000\"", "Hall_ZF/UIBtn_Close"))
        {
            run.Do("click UIBtn_Alipay");
            run.WaitFor("ITemPrefab(Clone)/Label_Name label=\"5500游戏币\"");
            run.Do("click Button_Buy");
            // Choosing the item creates an order through the web service, with payType 2 for the
            // Alipay path.
            Assert.Equal("2", run.Server.WaitForWeb("SGWechatPay_CreateOrder.britetro").Params["payType"]);
            run.Do("wait 0.2");
            // The log shows the Alipay call for order P1001-1 and that it was not paid.
            Assert.Contains("JavaManager.PayByAlipayFromWeb orderId=P1001-1&payType=2: not paid", run.Log);
            // Losing and regaining focus makes the client query the order. The query carries the
            // same order number and ends in the unfinished-payment note.
            run.Do("focus false");
            run.Do("focus true");
            Note(run, "支付未完成");
            Assert.Equal("P1001-1", run.Server.WaitForWeb("Pay_QueryOrder.britetro").Params["orderno"]);

            run.Do("click Hall_CZ(Clone)/UIBtn_Close");
            run.WaitFor("Hall_ZF/UIBtn_Cardpay");
            run.Do("click UIBtn_Cardpay");
            // The card window fills its account field with the logged-in name, alice.
            run.WaitFor("Hall_Card(Clone)/Input_ID input=\"alice\"");
            // Confirming with no card account gives the client's own note before anything is sent.
            Note(run, "请输入充值卡帐号", "click Hall_Card(Clone)/UIBtn_OK");
            // A card the server refuses shows the server's error after the client's prefix, and
            // money stays at the login value of 50000.
            string screen = Note(run, "请求点卡充值错误:卡号或密码错误", "type Input_CardID 1234567890", "type Input_CardPW 999999",
                "click Hall_Card(Clone)/UIBtn_OK");
            Assert.Contains("UIUserManager/UILbl_Money label=\"50000\"", screen);
        }
    }

    [Fact]
    public void ANoticeIsReadFromTheWebServiceAndReturnsToTheList()
    {
        using (Run run = Open("UIBtn_Notice", "Pre_NoteItem(Clone)/UILbl_Time label=\"2016-05-27\"", "Hall_Notice/UIBtn_Close"))
        {
            // Clicking an item asks the web service for its detail with id 101, and the list is
            // hidden while the detail shows.
            run.Do("click Pre_NoteItem(Clone)");

            string screen = run.WaitFor("UILbl_WordNoticeDetail label=\"新版本已上线，“金蟾捕鱼” 欢迎体验！\"");
            Assert.DoesNotContain("Parent_WordNotice", screen);
            Assert.Equal("101", run.Server.WaitForWeb("News_Detailed.britetro").Params["nId"]);
            // Return brings the list back with the item's title.
            run.Do("click Hall_Notice/UIBtn_Return");
            Assert.Contains("Pre_NoteItem(Clone)/UILbl_Title label=\"新版本上线公告\"", run.Show("Hall_Notice"));
            // Clicking the image item opens a URL on the local web service, which is seen in the
            // log.
            run.Do("click Pre_ImageItem(Clone)");
            Assert.Contains("Application.OpenURL http://127.0.0.1:", run.Log);
        }
    }

    [Fact]
    public void SettingsChosenInTheHallAreKeptForTheNextRun()
    {
        string data;
        using (Run run = Open("UIBtn_Set", "Hall_Set/Toggle_BG1 toggle=True", "Hall_Set/UIBtn_Close"))
        {
            // The two background toggles form a group, so clicking BG2 turns BG1 off. Each "mouse
            // x 0" sets the pointer before a slider click, so the click lands at that x.
            Do(run, "click Toggle_BG1", "click Toggle_BG2", "mouse 284 0", "click UISlider_BG", "mouse 852 0", "click UISlider_Music");
            string screen = run.WaitFor("Toggle_BG2 toggle=True");
            Assert.Contains("Toggle_BG1 toggle=False", screen);
            // The data folder outlives this run, so the second Run reads the settings saved into
            // it.
            data = run.DataFolder;
        }
        using (Run run = new Run(dataFolder: data))
        {
            // This run does not go through Open and does not wait for Z's later answers; it only
            // opens the settings window after the hall shows.
            run.Login("alice", "pass123");
            run.Do("click UIBtn_Set");
            string screen = run.WaitFor("Hall_Set/Toggle_BG2 toggle=True");
            Assert.Contains("Hall_Set/Toggle_BG1 toggle=False", screen);
            // The slider clicks at x 284 and x 852 in the first run come back as 0.25 and 0.75.
            Assert.Contains("Hall_Set/UISlider_BG value=0.25", screen);
            Assert.Contains("Hall_Set/UISlider_Music value=0.75", screen);
        }
    }

    [Fact]
    public void FeedbackTooShortIsRefusedThenSentToZ()
    {
        using (Run run = Open("UIBtn_FeedBack", "Hall_FeedBack/UIInput_Content", "Hall_FeedBack/UIBtn_Close"))
        {
            // Text shorter than the stated minimum is refused on the client with a note, and
            // nothing is sent.
            Note(run, "建议信息太短，字符串长度最少为 10！", "type UIInput_Content 太短了", "click UIBtn_Send");

            Note(run, "反馈成功！", "type UIInput_Content 希望增加更多捕鱼游戏", "click UIBtn_Send");
            // Z receives the suggestion with a fixed title set by the client and the typed text as
            // its body.
            C_USER_SUGGESTION sent = run.Server.WaitFor("Z", 121, 8).Parse<C_USER_SUGGESTION>();
            Assert.Equal("手机端建议反馈", sent.szTitle.AsText());
            Assert.Equal("希望增加更多捕鱼游戏", sent.szUserSuggestion.AsText());
        }
    }

    [Fact]
    public void TheFamilyListComesFromTheFamilyServerAndItsChatAppIsNotInstalled()
    {
        using (Run run = Open("UIBtn_Family", "Pre_Item(Clone)/UILbl_FamilyName label=\"快乐家族\"", "Hall_Family/UIBtn_Back"))
        {
            Shows(run.Show("Hall_Family"), "Pre_Item(Clone)/UILbl_ZuzhangName label=\"族长\"",
                "Pre_Item(Clone)/UILbl_PeopleCount label=\"25\"", "FamilyInfo/UILbl_Ad label=\"每晚八点活动\"");

            // The chain runs through three message boxes: a welcome, then a copy with a question
            // about opening WeChat, then the not-installed message.
            run.Do("click UIBtn_ClickItem");
            run.WaitFor("UILbl_Msg label=\"欢迎加入\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            run.WaitFor("UILbl_Msg label=\"复制成功，是否打开微信添加快乐家族家族的微信账号？\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            run.WaitFor("UILbl_Msg label=\"您还没有安装微信！\"");
        }
    }

    [Fact]
    public void ExitChangesAccountThenQuits()
    {
        using (Run run = Open("UIBtn_Exit", "Hall_Exit/UIBtn_ChangeAccount", "Hall_Exit/UIBtn_Close"))
        {
            // Changing account goes back to the welcome screen, and no hall group is left on it.
            run.Do("click UIBtn_ChangeAccount");
            Assert.DoesNotContain("Hall_Group", run.WaitFor("Team_Welcome/UIBtn_Welcome_Login"));

            // A second login in the same run works. Exit then shows its own exit button, and a
            // short pause comes before clicking it.
            run.Login("alice", "pass123");
            run.Do("click UIBtn_Exit");
            run.WaitFor("Hall_Exit/UIBtn_Exit");
            run.Do("wait 0.2");
            run.Do("click Hall_Exit/UIBtn_Exit");
            run.Do("wait 0.1");
            // Once the program has quit, Show returns this fixed text instead of a screen, and the
            // log records Application.Quit.
            Assert.Equal("the program has quit", run.Show());
            Assert.Contains("Application.Quit", run.Log);
        }
    }

    /// <summary>
    /// Starts a run and clicks guest login from the welcome screen, without waiting for the hall.
    /// </summary>
    private static Run GuestLogin()
    {
        Run run = new Run();
        run.WaitFor("UIBtn_Welcome_YoukeLogin");
        // A login before the server-selection note has gone is ignored, so the click waits for the
        // note to disappear.
        run.WaitGone("正在选择最优服务器");
        run.Do("click UIBtn_Welcome_YoukeLogin");
        return run;
    }

    [Fact]
    public void TheDisconnectInfoTellsWhereTheGuestWasCutOff()
    {
        using (Run run = GuestLogin())
        {
            // For the guest, the script sends disconnect info. It shows in a window with the time,
            // room and game, the money afterwards and one row per game with its result.
            string screen = run.WaitFor("Hall_Cut_02(Clone)/UILbl_Note label=\"您于2016-05-20 12:00:00，在\"新手场\"的第12局游戏中断线\"");
            Shows(screen, "Hall_Cut_02(Clone)/UILbl_AfterMoney label=\"1000富贵豆\"",
                "Parent_Table/Pre_Item(Clone) label=\"第11局 -150\"", "Parent_Table/Pre_Item(Clone) label=\"第12局 -50\"");

            run.Do("click Hall_Cut_02(Clone)/UIBtn_Close");
            run.WaitGone("Hall_Cut_02");
        }
    }

    [Fact]
    public void AMarqueeFromZScrollsInColoursThenTheBarHides()
    {
        using (Run run = GuestLogin())
        {
            run.WaitFor("Obj_ZouMaDengGroup/UILbl_MaqMsg label=\"[ffffff]恭喜玩家[-][ffff00]guest[-][ffffff]在金蟾捕鱼中赢得10000富贵豆！[-]\"");
            // After 10 seconds of game time the marquee bar is hidden.
            run.Do("wait 10");
            run.WaitGone("Obj_ZouMaDengGroup");
        }
    }
}
