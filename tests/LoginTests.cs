using System;
using Xunit;

/// <summary>The jobs from the start to the hall: each one run from scene 0 against the hall script.</summary>
public class LoginTests
{
    /// <summary>
    /// The path of the account login group, used to show only that part of the screen.
    /// </summary>
    private const string IDTeam = "Login_Group(Clone)/Team_IDLogin";

    [Fact]
    public void StartShowsTheLoginScreen()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            string screen = run.Show(IDTeam);

            Assert.Contains("Input_ID_LoginName input=\"\"", screen);
            Assert.Contains("Input_ID_Pass input=\"\"", screen);
            Assert.Contains("UIBtn_ID_Login", screen);
            Assert.Contains("UIBtn_ID_Regist", screen);
            // By the time the login screen is ready, B has received message 102/0.
            Assert.NotNull(run.Server.WaitFor("B", 102, 0));
        }
    }

    [Fact]
    public void AccountLoginShowsTheHallAndTheAccountIsRememberedPickedAndDeleted()
    {
        string data;
        using (Run run = new Run())
        {
            // Login returns the hall screen; alice's nickname and balances come from the hall
            // script.
            string hall = run.Login("alice", "pass123");

            Assert.Contains("UILbl_GameName label=\"金蟾捕鱼\"", hall);
            Assert.Contains("UILbl_NickName label=\"Alice\"", hall);
            Assert.Contains("UILbl_Money label=\"50000\"", hall);
            Assert.Contains("UILbl_Bank label=\"20000\"", hall);
            Assert.Equal("alice", run.Server.WaitFor("Z", 100, 1).Parse<MSG_GP_S_LogonByNameStruct>().szName.AsText());
            // Remembered accounts live in the data folder, so the next two runs reuse it to see
            // them kept and then deleted.
            data = run.DataFolder;
        }
        using (Run run = new Run(dataFolder: data))
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            // A new run with that folder fills the name field with alice.
            Assert.Contains("Input_ID_LoginName input=\"alice\"", run.Show(IDTeam));

            // Another name is typed first, so picking alice from the list is what puts alice back.
            run.Do("type Input_ID_LoginName someone");
            run.Do("click UIBtn_ID_UserNameList");
            run.WaitFor("Pre_ID_UserNameItem(Clone)/UILbl_UserName label=\"alice\"");
            run.Do("click Pre_ID_UserNameItem(Clone)");
            Assert.Contains("Input_ID_LoginName input=\"alice\"", run.Show(IDTeam));

            run.Do("click UIBtn_ID_UserNameList");
            run.WaitFor("Pre_ID_UserNameItem(Clone)/Obj_Delete");
            // Deleting the entry removes alice from the list. The third run starts with an empty
            // name field, which shows the deletion was saved.
            run.Do("click Pre_ID_UserNameItem(Clone)/Obj_Delete");
            run.Do("wait 0.1");
            Assert.DoesNotContain("label=\"alice\"", run.Show(IDTeam));
        }
        using (Run run = new Run(dataFolder: data))
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            Assert.Contains("Input_ID_LoginName input=\"\"", run.Show(IDTeam));
        }
    }

    [Fact]
    public void AWrongPasswordShowsTheServersAnswerAndAnEmptyNameTheClientsOwn()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            run.Do("type Input_ID_Pass pass123");
            run.Do("click UIBtn_ID_Login");
            // With no name, the client shows its own note and does not log in.
            run.WaitFor("Label_Note label=\"请输入登陆名\"");

            run.Do("type Input_ID_LoginName alice");
            run.Do("type Input_ID_Pass wrong");
            run.Do("click UIBtn_ID_Login");
            // The wrong-password note, with the tries left, comes from the server, and the hall
            // does not show.
            run.WaitFor("Label_Note label=\"密码输入错误,还有2次机会\"");
            Assert.DoesNotContain("Hall_Group", run.Show());
        }
    }

    [Fact]
    public void PhoneLoginShowsTheHall()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            run.Do("click UIBtn_ID_PhoneLogin");
            run.Do("type Input_Phone_LoginName 13800000001");
            run.Do("type Input_Phone_Pass pass456");
            run.Do("click UIBtn_Phone_Login");

            string hall = run.WaitFor("UILbl_NickName label=\"手机用户\"");
            Assert.Contains("UILbl_Money label=\"8000\"", hall);
        }
    }

    [Fact]
    public void GuestLoginGetsAnAccountFromTheWebServiceThenLogsIn()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_YoukeLogin");

            run.WaitFor("UILbl_NickName label=\"guest\"");
            // Guest login first gets the name guest1001 from the web RegUser call, then logs on to
            // Z with that name.
            Assert.Equal("guest1001", run.Server.WaitForWeb("RegUser.britetro").Params["userName"]);
            Assert.Equal("guest1001", run.Server.WaitFor("Z", 100, 1).Parse<MSG_GP_S_LogonByNameStruct>().szName.AsText());
        }
    }

    [Fact]
    public void RegisteringAnAccountLogsItIn()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            run.Do("click UIBtn_ID_Regist");
            run.Do("type UIInput_NewLoginName newbie1");
            run.Do("type UIInput_NickName Newbie");
            run.Do("type UIInput_NewPassword reg12345");
            run.Do("click Team_Regist/UIBtn_OK");

            run.WaitFor("UILbl_NickName label=\"Newbie\"");
            MSG_C_REG_QUICK sent = run.Server.WaitFor("Z", 100, 10).Parse<MSG_C_REG_QUICK>();
            Assert.Equal("newbie1", sent.szName.AsText());
            // The password field carries a fixed 32-hex-digit string, not the typed reg12345.
            Assert.Equal("1f0c4f02560fc9d2999f800caecc1bc3", sent.szMD5Pass.AsText());
        }
    }

    [Fact]
    public void RegisteringByPhoneChecksTheSmsCodeThenRegisters()
    {
        using (Run run = new Run())
        {
            run.WaitForLoginScreen();
            run.Do("click UIBtn_Welcome_Login");
            run.Do("click UIBtn_ID_PhoneLogin");
            run.Do("click UIBtn_Phone_Regist");
            run.Do("type Team_PhoneRegist/UIInput_NewLoginName 13900000002");
            run.Do("type Team_PhoneRegist/UIInput_NewPassword phone123");
            run.Do("click UIBtn_GetCode");
            // The web service is asked for a code for that number; code 111111 is then refused,
            // and 123456 lets registration go on with the phone number as the name.
            run.WaitFor("Label_Note label=\"验证码已经通过短信发送到您的手机,请注意查收\"");
            run.Do("type UIInput_Code 111111");
            run.Do("click Team_PhoneRegist/UIBtn_OK");
            run.WaitFor("Label_Note label=\"验证码错误\"");

            run.Do("type UIInput_Code 123456");
            run.Do("click Team_PhoneRegist/UIBtn_OK");

            run.WaitFor("UILbl_NickName label=\"13900000002\"");
            Assert.Equal("13900000002", run.Server.WaitForWeb("PhoneSendCode.britetro").Params["phone"]);
            Assert.Equal("13900000002", run.Server.WaitFor("Z", 100, 10).Parse<MSG_C_REG_QUICK>().szName.AsText());
        }
    }

    [Fact]
    public void ChangingAccountReturnsToTheLoginScreen()
    {
        using (Run run = new Run())
        {
            run.Login("alice", "pass123");
            run.Do("click UIBtn_Account");
            run.WaitFor("Hall_Account/UILbl_NickName label=\"Alice\"");
            // The account window is closed and reopened before changing account.
            run.Do("click Hall_Account/UIBtn_BackClose");
            run.WaitGone("Hall_Account");
            run.Do("click UIBtn_Account");
            run.WaitFor("Hall_Account/UILbl_NickName label=\"Alice\"");

            run.Do("click UIBtn_ChangeID");

            string screen = run.WaitFor("Team_Welcome/UIBtn_Welcome_Login");
            Assert.DoesNotContain("Hall_Group", screen);
        }
    }

    /// <summary>Z sends the heartbeat on a timer; the client's heartbeat and its answers are not answered back.</summary>
    [Fact]
    public void ZTakesTheClientsHeartbeatWithoutAnsweringIt()
    {
        using (Run run = new Run())
        {
            run.Login("alice", "pass123");
            run.Do("wait 1");
            // In one second of waiting, Z receives the client's heartbeat, message 1/1, between
            // one and three times.
            Assert.InRange(run.Server.Received("Z", 1, 1).Count, 1, 3);
        }
    }
}

/// <summary>
/// Reads the fixed-size byte fields of parsed messages as strings through
/// CommonManager.ByteArrayToString.
/// </summary>
public static class Text
{
    public static string AsText(this byte[] bytes)
    {
        return CommonManager.ByteArrayToString(bytes);
    }
}
