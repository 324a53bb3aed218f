/*
 * Job tests shared by the two car betting games. Each subclass supplies its game id, its name in
 * the hall, the prize lamp's path and the settlement's car text. Every test enters through Enter,
 * clicks screen objects by name with Run.Do, and asserts on the screen text that Run.Show and
 * Run.WaitFor return. Bets and take-backs reach the server as main id 180, assistant 56, and
 * repeat reaches it as assistant 57. All timings rest on the round that the game's script plays.
 */
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

/// <summary>
/// The jobs of the car betting games from the desk (12200100 and its twin 12201100, one subclass each), each run
/// against its game's script: alice holds 50000 coins; the chips are 100, 1000, 10000, 50000, 100000; the round
/// draws the Benz red (area 0) at 10 s from entering and settles at 15 s.
/// </summary>
public abstract class CarBettingGameTests
{
    /// <summary>
    /// Prefix of every bet-panel path; Enter, Bet and the assertions join object names to it.
    /// </summary>
    private const string Panel = "Xiazhu_Control/";

    /// <summary>
    /// The constructor sets these once; game names both the script file and the "Game_" root of the
    /// game's screen.
    /// </summary>
    private readonly string game;
    private readonly string name;
    private readonly string prizeLamp;
    private readonly string settledCar;

    /// <summary>The game's id and name in the hall's list, the lamp lit on the prize, the settlement's car.</summary>
    protected CarBettingGameTests(string game, string name, string prizeLamp, string settledCar)
    {
        this.game = game;
        this.name = name;
        this.prizeLamp = prizeLamp;
        this.settledCar = settledCar;
    }

    /// <summary>Logs in, picks the game by its name, its room and the first seat, and waits for the betting clock.</summary>
    private Run Enter()
    {
        // The script is named after the game id, so each subclass plays against its own game's
        // script.
        Run run = new Run(game + ".txt");
        run.Login("alice", "pass123");
        run.PickGame(name);
        run.WaitFor("UILbl_LessMoneyEnter label=\"100币\"");
        run.Do("click UIBtn_EnterRoom");
        // Waiting for another seat's player means the desk list has loaded before seat 0 is
        // clicked.
        run.WaitFor("UIDeskSeatArrays_1/UISprite_Player");
        run.Do("click UIDeskSeatArrays_0");
        // The chip label showing 100, the lowest chip, marks the bet panel as ready.
        run.WaitFor(Panel + "CM/Label_CM label=\"100\"");
        return run;
    }

    /// <summary>
    /// Clicks the area with the current chip, then waits until the area's chip label reads the
    /// given total. It returns that wait's screen text so callers can assert on the same moment.
    /// </summary>
    private static string Bet(Run run, string area, string chips)
    {
        run.Do("click XiaZhuBtnList_" + area);
        return run.WaitFor(Panel + "XiaZhuChipList_" + area + " label=\"" + chips + "\"");
    }

    [Fact]
    public void EnteringShowsTheChipTheOddsTheHistoryAndTheClock()
    {
        using (Run run = Enter())
        {
            // Reads only the game's own subtree, so the asserts below cannot match text elsewhere
            // on the screen.
            string screen = run.Show("Game_" + game);

            // Area 0 pays 40 and area 13 pays 8.
            Assert.Contains(Panel + "XiaZhuBaseList_0 label=\"40\"", screen);
            Assert.Contains(Panel + "XiaZhuBaseList_13 label=\"8\"", screen);
            // The clock counts down from 10, and the pattern accepts 08 to 10 because time passes
            // between entering and reading.
            Assert.Matches("Game_Group/UI_Clock/Label_Time label=\"(10|09|08)\"", screen);
            Assert.Contains("Sprite_CarType sprite=UI_BT_History_Audi_Green", screen);
            Assert.Contains("Sprite_Specail sprite=UI_BT_JS_Plane", screen);
            Assert.Contains("Game_Group/Label_Money label=\"50000\"", screen);
            // Show with no argument reads the whole screen, so the loading overlay must be gone
            // everywhere.
            Assert.DoesNotContain("Loading/Obj_LoadingGame", run.Show());
        }
    }

    [Fact]
    public void TheChipButtonGoesUpWithTheLeftButtonAndDownWithTheRight()
    {
        using (Run run = Enter())
        {
            // Two left clicks step the chip from 100 to 1000 to 10000, which the label shows as
            // 1万.
            run.Do("click CM");
            run.Do("click CM");
            Assert.Contains("CM/Label_CM label=\"1万\"", run.Show(Panel + "CM"));

            // One right click steps back to 1000, and the sprite shows chip index 1.
            run.Do("rclick CM");

            Assert.Contains("CM sprite=UI_Game_CM_1", run.WaitFor("CM/Label_CM label=\"1000\""));
        }
    }

    [Fact]
    public void TheLeftButtonBetsTheChipOnAnAreaAndTheRightTakesOneBack()
    {
        using (Run run = Enter())
        {
            string screen = Bet(run, "0", "100");
            // 50000 coins less the 100 chip leaves 49900.
            Assert.Contains("Game_Group/Label_Money label=\"49900\"", screen);
            Assert.Contains("Total_Team/Label_All label=\"100\"", screen);

            run.Do("rclick XiaZhuBtnList_0");

            Assert.Contains("Game_Group/Label_Money label=\"50000\"", run.WaitFor(Panel + "XiaZhuChipList_0 label=\"0\""));
            // Index 1 is the second 180/56 message, the take-back after the bet. It is parsed
            // through the type's name because each game has its own NoteMoneyData.
            Received takeBack = run.Server.Received("W", 180, 56)[1];
            object note = takeBack.Parse("Game_" + game + ".NoteMoneyData");
            Assert.Equal(0, note.GetType().GetField("AreaIndex").GetValue(note));
            // Area 0 with NoteMoney -1 marks one chip taken back.
            Assert.Equal(-1, note.GetType().GetField("NoteMoney").GetValue(note));
        }
    }

    [Fact]
    public void AChipAboveTheCoinsIsRefusedBeforeItIsSent()
    {
        using (Run run = Enter())
        {
            // Four left clicks step the chip through 1000, 10000 and 50000 to 100000, which is
            // more than the 50000 coins.
            for (int i = 0; i < 4; i++)
            {
                run.Do("click CM");
            }
            run.Do("click XiaZhuBtnList_3");

            run.WaitFor("Obj_NoteMsg/NoteBox/Label_Note label=\"身上金币不足！\"");
            // The refusal happens on the client, so the server gets no bet message.
            Assert.Empty(run.Server.Received("W", 180, 56));
        }
    }

    [Fact]
    public void RepeatBetsLastRoundsBets()
    {
        using (Run run = Enter())
        {
            // Nothing has been bet this round; the repeated 100 on area 0 comes from the script's
            // last round.
            run.Do("click Button_Xuya");

            Assert.Contains("Game_Group/Label_Money label=\"49900\"", run.WaitFor(Panel + "XiaZhuChipList_0 label=\"100\""));
            Assert.NotNull(run.Server.WaitFor("W", 180, 57));
        }
    }

    [Fact]
    public void AutoRepeatsTheBetsWhenTheNextRoundStartsUntilItIsTurnedOff()
    {
        using (Run run = Enter())
        {
            run.Do("click Button_Auto");
            // Appending a newline makes "Button_Auto\n" match only the exact path, not the longer
            // Button_AutoCancel.
            Assert.DoesNotContain(Panel + "Button_Auto\n", run.WaitFor(Panel + "Button_AutoCancel") + "\n");

            // 53800 is 50000, less the 100 bet, plus the 4000 won, less the 100 repeated again
            // once the next round starts.
            run.WaitFor("Game_Group/Label_Money label=\"53800\"", 25);
            Assert.Contains(Panel + "XiaZhuChipList_0 label=\"100\"", run.Show());

            run.Do("click Button_AutoCancel");
            Assert.DoesNotContain(Panel + "Button_AutoCancel", run.WaitFor(Panel + "Button_Auto"));
        }
    }

    [Fact]
    public void ClearTakesBackAllMyBets()
    {
        using (Run run = Enter())
        {
            // Bets on two areas make Clear take back more than one bet.
            Bet(run, "0", "100");
            Bet(run, "12", "100");

            run.Do("click Button_Clear");

            string screen = run.WaitFor("Total_Team/Label_All label=\"0\"");
            Assert.Contains(Panel + "XiaZhuChipList_12 label=\"0\"", screen);
            Assert.Contains("Game_Group/Label_Money label=\"50000\"", screen);
        }
    }

    [Fact]
    public void TheDrawRunsTheLampToThePrizeAndTheHistoryGrows()
    {
        using (Run run = Enter())
        {
            // X40 is area 0's multiplier. The draw comes at 10 s, so a 15 s limit leaves time for
            // it.
            string screen = run.WaitFor("ResultList/ItemObj_0/Label_CB_BS label=\"X40\"", 15);

            Assert.Contains(prizeLamp, screen);
            // Each history item is cloned twice, which gives the doubled (Clone) in its path.
            Assert.Equal(5, Regex.Matches(screen, "Grid/Item_History\\(Clone\\)\\(Clone\\)/Sprite_CarType").Count);
            // The fifth car-type sprite in screen order is the new entry, the Benz red just drawn.
            Assert.EndsWith("UI_BT_History_Benz_Red", Regex.Matches(screen, "Sprite_CarType sprite=\\S+")[4].Value);
        }
    }

    [Fact]
    public void TheSettlementCountsTheWinIntoTheCoins()
    {
        using (Run run = Enter())
        {
            Bet(run, "0", "100");

            // 4000 is 100 × 40; 49900 + 4000 gives the 53900 checked below.
            string screen = run.WaitFor("SprizeResult/Label_DF label=\"4000\"", 20);

            Assert.Contains(settledCar, screen);
            Assert.Contains("Game_Group/Label_Money label=\"53900\"", screen);
        }
    }

    [Fact]
    public void TheHistoryStripScrollsLeftAndBack()
    {
        using (Run run = Enter())
        {
            // The strip rests at offset 20. A left click moves it to 80, and a right click brings
            // it back.
            run.WaitFor("Scroll View offset=20,0");

            run.Do("click UIButton_Left");
            run.WaitFor("Scroll View offset=80,0");
            run.Do("click UIButton_Right");

            run.WaitFor("Scroll View offset=20,0");
        }
    }

    [Fact]
    public void TheBetPanelFoldsAndUnfolds()
    {
        using (Run run = Enter())
        {
            run.WaitFor("Game_Group/Button_Shouqi");

            run.Do("click Button_Shouqi");
            Assert.DoesNotContain("Game_Group/Button_Shouqi", run.WaitFor("Game_Group/Button_Zhankai"));
            run.Do("click Button_Zhankai");

            Assert.DoesNotContain("Game_Group/Button_Zhankai", run.WaitFor("Game_Group/Button_Shouqi"));
        }
    }

    [Fact]
    public void LeavingWaitsForTheDrawWhileBetsStandElseConfirmsAndReturnsToTheDesks()
    {
        using (Run run = Enter())
        {
            // With a bet standing, Exit only shows the wait message. After Clear, Exit asks for
            // confirmation and leaves.
            Bet(run, "0", "100");
            run.Do("click Button_Exit");
            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"您已经下注！请等待开奖后再退出！\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            run.Do("click Button_Clear");
            run.WaitFor("Total_Team/Label_All label=\"0\"");

            run.Do("click Button_Exit");
            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"是否退出游戏？\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");

            // WaitGone returns the screen once the game root is gone, which must be the desk list
            // again.
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("Game_" + game));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}
