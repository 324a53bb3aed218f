/*
 * Job tests for game 11000800, driven through the screen. Enter logs in and sits down, and it is
 * public so the rule tests can reuse it with another script. Label builds the "path label=text"
 * lines that the screen text is searched for. Bet clicks an area and returns the screen once the
 * player's own bet label shows the new amount. The server's received messages are checked by ids:
 * 180/56 for a bet, 180/58 for repeat, 102/1 for leaving.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Game_11000800;
using Xunit;

/// <summary>
/// Game 11000800 (飞禽走兽) from the desk, run against its script: alice holds 50000 coins; the chips are 100, 1000,
/// 10000, 50000, 100000; the others bet 500 on the birds and 1000 on the lion; the draw at 10 s from entering stops on
/// lamp 2, the lion (area 8, x12), and pays alice 1200; the settlement comes at 21 s, the next round at 25 s.
/// </summary>
public class Game11000800Tests
{
    /// <summary>
    /// Prefix of the game's root; Label and the Auto button asserts join names to it.
    /// </summary>
    private const string Game = "Game_11000800/";

    /// <summary>Logs in, picks the game by its name, its room and the first seat, and waits for the betting state.</summary>
    public static Run Enter(string script = "11000800.txt")
    {
        Run run = new Run(script);
        run.Login("alice", "pass123");
        run.PickGame("飞禽走兽");
        run.WaitFor("UILbl_LessMoneyEnter label=\"100币\"");
        run.Do("click UIBtn_EnterRoom");
        run.WaitFor("UIDeskSeatArrays_1/UISprite_Player");
        run.Do("click UIDeskSeatArrays_0");
        // Multiplier label 4 showing 6 marks the server's config as arrived; the loading overlay
        // must also be gone before tests click.
        run.WaitFor(Label("UILb_Bases_4", 6));
        run.WaitGone("Loading/Obj_LoadingGame");
        return run;
    }

    /// <summary>
    /// text is an object so that numbers and strings both work, turned to text by the
    /// concatenation.
    /// </summary>
    private static string Label(string name, object text)
    {
        return Game + name + " label=\"" + text + "\"";
    }

    /// <summary>
    /// mine is the player's expected total on the area after the click, not the size of the chip.
    /// </summary>
    private static string Bet(Run run, int area, int mine)
    {
        run.Do("click Obj_Bets_" + area);
        return run.WaitFor(Label("UILb_MyBets_" + area, mine));
    }

    [Fact]
    public void EnteringShowsTheServersChipsAndMultipliersTheClockTheSeatsAndTheRoadList()
    {
        using (Run run = Enter())
        {
            string screen = run.Show("Game_11000800");

            Assert.Contains(Label("UIBtn_SwitchBet/Label", 100), screen);
            Assert.Contains(Label("UILb_Bases_1", "24+"), screen);
            Assert.Contains(Label("UILb_Bases_8", 12), screen);
            Assert.Matches("Obj_TimeClock/Label_Time label=\"(10|09|08)\"", screen);
            // One clock zero-pads its seconds and the other does not, hence the two patterns.
            Assert.Matches("UICl_XiaZTimeClcok/Label_Time label=\"(10|9|8)\"", screen);
            Assert.Contains("Player_01 sprite=UI_Game_HeadBox_Me", screen);
            Assert.Contains(Label("PlayerTeam/Player_01/Label", "Alice"), screen);
            Assert.Contains(Label("PlayerTeam/Player_02/Label", "渔夫"), screen);
            // An empty seat still shows its label, only blank.
            Assert.Contains(Label("PlayerTeam/Player_03/Label", ""), screen);
            Assert.Contains(Label("PlayerTeam/Player_05/Label", "海鸥"), screen);
            // The 1000 here is the others' bet on the lion, seen before the player has bet.
            Assert.Contains(Label("UILb_TotalBets_8", 1000), screen);
            Assert.Contains(Label("UILb_MyMoney", 50000), screen);
            Assert.Equal(new[] { "LD_Panda", "LD_Yan", "LD_JS", "LD_Kongque", "LD_Monkey" },
                Regex.Matches(screen, @"Record_\d+ texture=(\S+)").Select(m => m.Groups[1].Value));
            Assert.NotNull(run.Server.WaitFor("W", 150, 1));
        }
    }

    [Fact]
    public void ABetGrowsTheAreasOwnAndTotalBetsAndTheCoinsFall()
    {
        using (Run run = Enter())
        {
            string screen = Bet(run, 8, 100);

            // The others' 1000 plus the player's 100 make 1100.
            Assert.Contains(Label("UILb_TotalBets_8", 1100), screen);
            Assert.Contains(Label("UILb_AllNoteMoney", 100), screen);
            Assert.Contains(Label("UILb_MyMoney", 49900), screen);
            NoteMoneyData bet = run.Server.WaitFor("W", 180, 56).Parse<NoteMoneyData>();
            // Station 0, area 8, kind 0, 100 coins.
            Assert.Equal(new[] { 0, 8, 0, 100 }, new[] { bet.nDeskStation, bet.AreaIndex, bet.NoteKind, bet.NoteMoney });
        }
    }

    [Fact]
    public void ABetAboveTheCoinsIsRefusedAndOneOutsideTheBettingPhaseIsNotSent()
    {
        using (Run run = Enter())
        {
            // Four switches step the chip through 1000, 10000 and 50000 to 100000, which is more
            // than the 50000 coins.
            for (int i = 0; i < 4; i++)
            {
                run.Do("click UIBtn_SwitchBet");
            }
            run.Do("click Obj_Bets_3");
            string screen = run.WaitFor("Obj_NoteMsg/NoteBox/Label_Note label=\"身上的钱不足，下注失败！\"");
            Assert.Contains(Label("UILb_MyBets_3", 0), screen);
            Assert.Contains(Label("UILb_MyMoney", 50000), screen);

            run.Do("click UIBtn_SwitchBet");
            // The flashing lamps show the draw has begun, so betting is closed when area 8 is
            // clicked.
            run.WaitFor("Wheel/Obj_Flash_", 15);
            run.Do("click Obj_Bets_8");
            run.Do("wait 0.5");

            Assert.Single(run.Server.Received("W", 180, 56));
            Assert.Contains(Label("UILb_MyBets_8", 0), run.Show());
        }
    }

    [Fact]
    public void SwitchingTheChipBetsTheNextChip()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_SwitchBet");
            // One switch gives 1000 with the sprite for chip index 1. The second control then
            // selects 10000.
            string screen = run.WaitFor(Label("UIBtn_SwitchBet/Label", 1000));
            Assert.Contains("UIBtn_SwitchBet sprite=UI_Game_CM_1", screen);
            run.Do("click UIBtn_Switch");
            run.WaitFor(Label("UILb_Switch", 10000));

            screen = Bet(run, 5, 10000);

            // 50000 less the 10000 bet.
            Assert.Contains(Label("UILb_MyMoney", 40000), screen);
        }
    }

    [Fact]
    public void RepeatBetsLastRoundsBets()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_Continue");

            // The repeated 100 on area 8 comes from the script's last round.
            string screen = run.WaitFor(Label("UILb_MyBets_8", 100));
            Assert.Contains(Label("UILb_MyMoney", 49900), screen);
            Assert.NotNull(run.Server.WaitFor("W", 180, 58));
        }
    }

    [Fact]
    public void CancelTakesBackMyBets()
    {
        using (Run run = Enter())
        {
            Bet(run, 8, 100);

            run.Do("click UIBtn_Cancel");

            string screen = run.WaitFor(Label("UILb_MyBets_8", 0));
            // Cancel takes back only the player's bet, so the area total falls back to the others'
            // 1000.
            Assert.Contains(Label("UILb_TotalBets_8", 1000), screen);
            Assert.Contains(Label("UILb_AllNoteMoney", 0), screen);
            Assert.Contains(Label("UILb_MyMoney", 50000), screen);
        }
    }

    [Fact]
    public void AutoRepeatsTheBetsWhenTheNextRoundStartsUntilItIsTurnedOff()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_Auto");
            // The newline makes the match exact, so Game_11000800/UIBtn_CancelAuto cannot satisfy
            // the check for UIBtn_Auto.
            Assert.DoesNotContain(Game + "UIBtn_Auto\n", run.WaitFor(Game + "UIBtn_CancelAuto") + "\n");

            string screen = run.WaitFor(Label("UILb_MyBets_8", 100), 30);
            // 50000 less the 100 repeated onto the lion, plus the 1200 the draw pays.
            Assert.Contains(Label("UILb_MyMoney", 51100), screen);

            run.Do("click UIBtn_CancelAuto");
            Assert.DoesNotContain(Game + "UIBtn_CancelAuto", run.WaitFor(Game + "UIBtn_Auto\n"));
        }
    }

    [Fact]
    public void TheDrawRunsTheLampsToTheLionAndPlaysItsAnimation()
    {
        using (Run run = Enter())
        {
            string screen = run.WaitFor("AnimationPlayer/Animations_8", 25) + "\n";

            // The newlines pin the exact lamp paths: lamp 2 flashed, and the run stopped before
            // lamp 3.
            Assert.Contains("Wheel/Obj_Flash_2\n", screen);
            Assert.DoesNotContain("Wheel/Obj_Flash_3\n", screen);
            Assert.Contains(Label("UILb_Base", "x12"), screen);
        }
    }

    [Fact]
    public void TheWinCountsIntoTheCoinsAndTheLastWinLabel()
    {
        using (Run run = Enter())
        {
            Bet(run, 8, 100);

            // 1200 is 100 × 12, and 49900 + 1200 gives the 51100 below. Player_01's effect marks
            // the winner's seat.
            string screen = run.WaitFor(Label("UILb_LastWinLose", 1200), 25);

            Assert.Contains(Label("UILb_MyMoney", 51100), screen);
            Assert.Contains("PlayerTeam/Player_01/PlayerEffect01", screen);
        }
    }

    [Fact]
    public void TheRoadListGrowsByTheDrawAtTheSettlement()
    {
        using (Run run = Enter())
        {
            // Five records show on entering; at the settlement the lion is added as the sixth,
            // Record_5.
            string screen = run.WaitFor("Table_Ludan/Record_5 texture=LD_Lion", 30);

            Assert.Equal(6, Regex.Matches(screen, "Table_Ludan/Record_").Count);
        }
    }

    [Fact]
    public void LeavingWaitsForTheDrawWhileBetsStandElseConfirmsAndReturnsToTheDesks()
    {
        using (Run run = Enter())
        {
            Bet(run, 8, 100);
            run.Do("click Game_11000800/UIBtn_Exit");
            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"您已经下注！请等待开奖后再退出！\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            // This game takes bets back with Cancel, not Clear, before the second Exit.
            run.Do("click UIBtn_Cancel");
            run.WaitFor(Label("UILb_AllNoteMoney", 0));

            run.Do("click Game_11000800/UIBtn_Exit");
            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"确定要退出游戏吗？\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");

            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("Game_11000800"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}
