using System;
using Xunit;

/// <summary>The hall's windows: each job run from scene 0 against the hall script, with a mistake the code catches.</summary>
public class HallWindowTests
{
    private const string Note = "Obj_NoteMsg/NoteBox/Label_Note label=";

    [Fact]
    public void ExchangeTurnsTreasureIntoCoins()
    {
        using (Run run = new Run())
        {
            run.Login("alice", "pass123");
            run.Do("click UIBtn_DuiHuan");
            run.WaitFor("Hall_DH(Clone)/UIInput_YuanBao");
            run.Do("click Hall_DH(Clone)/UIBtn_Confirm");
            run.WaitFor(Note + "\"请输入正确的元宝数量！\"");

            run.Do("type UIInput_YuanBao 100");
            run.Do("click Hall_DH(Clone)/UIBtn_Confirm");

            string screen = run.WaitFor(Note + "\"兑换成功！\"");
            Assert.Contains("UIUserManager/UILbl_YuanBao label=\"200\"", screen);
            Assert.Contains("UIUserManager/UILbl_Money label=\"60000\"", screen);
            Assert.Equal(100, run.Server.WaitFor("Z", 16777235, 1).Parse<MSG_BuyFuiGuiDou>().iTreasure);
        }
    }
}
