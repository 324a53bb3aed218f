/*
 * Plays the slot game end to end through a Run harness that is loaded with the game's script, then
 * checks the client's own arithmetic by calling GameUIManager_12101100 directly. Enter gets every
 * scene test to the same start: logged in, seated, holding 50000 coins, with loading finished.
 * Each test then clicks through Do and checks the screen text that WaitFor, WaitGone and Show
 * return, which is one "path property" line per node. Server.Received and Server.WaitFor confirm
 * which messages the client sent, such as ("W", 180, 56), which Spin shows is sent once per spin.
 * SlotRuleTests reaches private members by reflection.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Game_12101100;
using Xunit;

/// <summary>
/// Game 12101100, the slot machine with double-up: each job from the hall's game list, its room and a seat, played
/// against the game's script (a bet of 1 a line loses, 2 wins 800, 3 starts two free games).
/// </summary>
public class SlotTests
{
    /// <summary>
    /// The trailing slash lets names be appended to it; TrimEnd gives the game's root node for
    /// Show.
    /// </summary>
    private const string Game = "Game_12101100/";
    private const string Box = "PanelSecond/ShowMsgBox(Clone)";

    /// <summary>Logs alice in, picks the game by its name, enters its room, sits at the first desk and waits for the game.</summary>
    private static Run Enter()
    {
        Run run = new Run("12101100.txt");
        run.Login("alice", "pass123");
        run.PickGame("金龙献宝");
        run.WaitFor("UIRoomManager/Obj_JLXB");
        run.Do("click UIBtn_EnterRoom");
        run.WaitFor("UIDeskSeatArrays_0");
        run.Do("click UIDeskSeatArrays_0");
        // The coin label reaching 50000 and the loading panel going away together mark the game as
        // ready; a test that clicks earlier could hit a half-built screen.
        run.WaitFor(Game + "UILb_MyMoney label=\"50000\"");
        run.WaitGone("Loading/Obj_LoadingGame");
        return run;
    }

    /// <summary>
    /// For example, Label("UILb_LineCount", 25) gives Game_12101100/UILb_LineCount label="25"; text
    /// is an object so both numbers and preformatted strings like "1,000,000" fit.
    /// </summary>
    private static string Label(string name, object text)
    {
        return Game + name + " label=\"" + text + "\"";
    }

    /// <summary>
    /// No Game prefix, so callers put Game between icons to match consecutive screen lines; the
    /// trailing newline keeps UI_Game_Icon_8 from also matching UI_Game_Icon_8_Light.
    /// </summary>
    private static string Icon(int index, int kind, string light = "")
    {
        return "GO_AniGroup/Icon_" + index + " sprite=UI_Game_Icon_" + kind + light + "\n";
    }

    private static int Value(string screen, string label)
    {
        // Captures the signed integer of the first matching label; if the label is absent,
        // int.Parse gets an empty string and throws FormatException.
        return int.Parse(Regex.Match(screen, Regex.Escape(Game + label) + " label=\"(-?[0-9]+)\"").Groups[1].Value);
    }

    /// <summary>Sets the bet a line to bet (from 1) and spins; waits for the reels to stop.</summary>
    private static string Spin(Run run, int bet)
    {
        // The bet starts at 1, so bet 2 needs one Add click and bet 1 none.
        for (int i = 1; i < bet; i++)
        {
            run.Do("click UIBtn_SelectNote_Add");
        }
        // The count is taken before Go so the check after Stop appears proves that exactly one
        // spin request was sent for this click.
        int spins = run.Server.Received("W", 180, 56).Count;
        run.Do("click UIBtn_Go");
        run.WaitFor(Game + "UIBtn_Stop");
        Assert.Equal(spins + 1, run.Server.Received("W", 180, 56).Count);
        return run.WaitFor(Game + "UIBtn_Go");
    }

    [Fact]
    public void EnteringShowsTheCoinsThePoolsTheStakeAndTheFirstSymbols()
    {
        using (Run run = Enter())
        {
            string screen = run.Show(Game.TrimEnd('/'));

            Assert.Contains(Label("mPoolBig", "1,000,000"), screen);
            Assert.Contains(Label("mPoolSmall", "100,000"), screen);
            // Joining the two with a newline also checks that the win label directly follows the
            // line count.
            Assert.Contains(Label("UILb_LineCount", 25) + "\n" + Label("UILb_WinMoney", 0), screen);
            // 25 lines × 1 per line × coin 10 = 250.
            Assert.Contains(Label("UILb_AllNoteMoney", 250), screen);
            Assert.Contains(Label("UIBtn_MoneyUint/Label", 10), screen);
            Assert.Contains(Icon(2, 1) + Game + Icon(3, 2), screen);
            // Icon ends in a newline, and Icon_15 may be the last line, so a newline is appended
            // to the screen.
            Assert.Contains(Icon(15, 0), screen + "\n");
            Assert.DoesNotContain("UIBtn_Stop", screen);
            Assert.NotNull(run.Server.WaitFor("W", 150, 1));
        }
    }

    [Fact]
    public void LinesBetAndCoinSetTheStake()
    {
        using (Run run = Enter())
        {
            // Add from 25 lines wraps to 1: 1 × 1 × 10 = 10.
            run.Do("click UIBtn_SelectLine_Add");
            string screen = run.WaitFor(Label("UILb_LineCount", 1));
            Assert.Contains(Label("UILb_AllNoteMoney", 10), screen);
            Assert.Contains("PrizeLineGroup/Lian_1\n", screen);
            Assert.DoesNotContain("Lian_2", screen);
            Assert.Contains("LineGroup/Line_2 sprite=UI_Game_Line02_U", screen);

            run.Do("click UIBtn_SelectLine_Inc");
            run.WaitFor(Label("UILb_LineCount", 25));
            // Clicking a line sets the count to 5, which is why Lian_5 shows and Lian_6 does not;
            // with bet 2 that makes 5 × 2 × 10 = 100.
            run.Do("click LineGroup/Line_5");
            run.Do("click UIBtn_SelectNote_Add");
            screen = run.WaitFor(Label("UILb_AllNoteMoney", 100));
            Assert.Contains("PrizeLineGroup/Lian_5\n", screen);
            Assert.DoesNotContain("Lian_6", screen);

            run.Do("click UIBtn_MoneyUint");
            Assert.Contains("Drop-down List/1000 label=\"1000\"", run.Show(Game + "UIBtn_MoneyUint"));
            run.Do("click UIBtn_MoneyUint/Drop-down List/100");
            // Coin 100: 5 × 2 × 100 = 1000, and choosing an entry closes the list.
            screen = run.WaitFor(Label("UILb_AllNoteMoney", 1000));
            Assert.Contains(Label("UIBtn_MoneyUint/Label", 100), screen);
            Assert.DoesNotContain("Drop-down List", run.Show(Game + "UIBtn_MoneyUint"));

            run.Do("click UIBtn_MaxLineNote");
            // Max gives bet 10 on all 25 lines: 25 × 10 × 100 = 25000.
            screen = run.WaitFor(Label("UILb_AllNoteMoney", 25000));
            Assert.Contains(Label("UILb_NoteMoney", 10), screen);
            Assert.Contains("Lian_25", screen);
        }
    }

    [Fact]
    public void ASpinStopsOnTheServersSymbolsAndTheWinCountsIntoTheCoins()
    {
        using (Run run = Enter())
        {
            string screen = Spin(run, 2);
            StartAsktag ask = run.Server.WaitFor("W", 180, 56).Parse<StartAsktag>();
            // The request carries the lines, bet per line and coin the screen showed.
            Assert.Equal(new[] { 25, 2, 10, 1 }, new[] { ask.mLineCount, ask.mPoint, ask.mNotePoint, ask.mphone });
            // 50000 − 25 × 2 × 10 = 49500.
            Assert.Contains(Label("UILb_MyMoney", 49500), screen);
            Assert.Contains("Label_LinePrize label=\"第1线 30倍\"", screen);
            Assert.Contains(Icon(5, 2) + Game + Icon(6, 8, "_Light") + Game + Icon(7, 8, "_Light") + Game + Icon(8, 8, "_Light") + Game + Icon(9, 0), screen);
            Assert.Contains(Icon(1, 4), screen);
            screen = run.WaitFor("Label_LinePrize label=\"第2线 10倍\"");
            Assert.Contains(Icon(1, 4, "_Light"), screen);
            Assert.Contains(Icon(6, 8), screen);
            // (30 + 10) × 2 × 10 = 800.
            run.WaitFor(Label("UILb_WinMoney", 800));

            // Go during a shown win collects it and also starts the next spin, so the coins become
            // 49500 + 800 − 500 = 49800 and the request count becomes 2.
            run.Do("click UIBtn_Go");
            screen = run.WaitGone(Label("UILb_WinMoney", 800));
            // While the win counts down, coins plus shown win stay 50300.
            Assert.Equal(49500 + 800, Value(screen, "UILb_MyMoney") + Value(screen, "UILb_WinMoney"));
            run.WaitFor(Label("UILb_MyMoney", 49800));
            Assert.Equal(2, run.Server.Received("W", 180, 56).Count);
            Assert.Contains(Label("UILb_WinMoney", 0), run.Show());
        }
    }

    [Fact]
    public void AStakeAboveTheCoinsIsRefused()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_MoneyUint");
            run.Do("click UIBtn_MoneyUint/Drop-down List/1000");
            run.Do("click UIBtn_MaxLineNoteCheck");
            // 25 × 10 × 1000 = 250000, well above the 50000 coins.
            run.WaitFor(Label("UILb_AllNoteMoney", 250000));

            run.Do("click UIBtn_Go");

            run.WaitFor(Box + "/UILbl_Msg label=\"你的游戏币不足！\"");
            // The pause gives a request time to appear; none must, since the refusal happens on
            // the client.
            run.Do("wait 0.5");
            Assert.Empty(run.Server.Received("W", 180, 56));
        }
    }

    [Fact]
    public void TheReelsStopEarlyAndTheJackpotPoolsGrow()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_Go");
            run.WaitFor(Game + "UIBtn_Stop");
            // Stopping early must still land on the script's symbols, not random ones.
            run.Do("click UIBtn_Stop");
            run.Do("wait 0.1");

            string screen = run.Show(Game.TrimEnd('/'));
            Assert.Contains(Game + "UIBtn_Go", screen);
            Assert.Contains(Icon(2, 3) + Game + Icon(3, 5), screen);
            Assert.Contains(Icon(15, 2), screen);
            Assert.Contains(Label("UILb_MyMoney", 49750), screen);
            // The big pool grows by the full stake of 250 and the middle pool by half, 125.
            Assert.Contains(Label("mPoolBig", "1,000,250"), screen);
            Assert.Contains(Label("mPoolMiddle", "500,125"), screen);
        }
    }

    [Fact]
    public void FastAutoSpinsUntilStopped()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_AutoList");
            run.Do("click 快速自动");
            run.WaitFor(Game + "UIBtn_StopAuto");
            // Each round waits for a full Stop then Go cycle, so at least three complete auto
            // spins are checked, each flagged with mAutoPlay 2.
            while (run.Server.Received("W", 180, 56).Count < 3)
            {
                run.WaitFor(Game + "UIBtn_Stop");
                run.WaitFor(Game + "UIBtn_Go");
            }
            Assert.All(run.Server.Received("W", 180, 56), spin => Assert.Equal(2, spin.Parse<StartAsktag>().mAutoPlay));

            run.Do("click UIBtn_StopAuto");

            // Stopping auto sends ("W", 180, 65) and brings back the auto list button.
            run.Server.WaitFor("W", 180, 65);
            run.WaitFor(Game + "UIBtn_AutoList");
            run.WaitFor(Game + "UIBtn_Go");
            // The first wait lets a spin already under way finish; no request may follow in the
            // next two seconds.
            run.Do("wait 1");
            int spins = run.Server.Received("W", 180, 56).Count;
            run.Do("wait 2");
            Assert.Equal(spins, run.Server.Received("W", 180, 56).Count);
        }
    }

    [Fact]
    public void ThreeEdictsStartFreeGamesThatEndWithTheirTotal()
    {
        using (Run run = Enter())
        {
            // Bet 3 per line is the case the script answers with free games.
            run.Do("click UIBtn_SelectNote_Add");
            run.Do("click UIBtn_SelectNote_Add");
            run.Do("click UIBtn_Go");
            run.WaitFor(Label("UILb_Tip", "剩2次免费游戏，祝你好运!"));
            run.WaitFor("PanelSecond/Ani_Kongque(Clone)/Animation");
            // Only the paid spin costs: 50000 − 25 × 3 × 10 = 49250.
            Assert.Contains(Label("UILb_MyMoney", 49250), run.WaitFor(Game + "UIBtn_Go"));

            run.Do("click UIBtn_Go");
            run.WaitFor(Label("UILb_Tip", "最后一次免费游戏，祝你好运!"));
            run.WaitFor(Label("UILb_WinMoney", 300));
            run.Do("click UIBtn_Go");

            string screen = run.WaitFor(Box + "/UILbl_Msg label=\"免费游戏总赢: 450\"");
            // The free game total is shown before it is added, so the coins are still 49250.
            Assert.Contains(Label("UILb_MyMoney", 49250), screen);
            run.WaitFor(Label("UILb_WinMoney", 450));
            // One paid spin and two free spins, all sent with bet 3.
            Assert.Equal(3, run.Server.Received("W", 180, 56).Count);
            Assert.All(run.Server.Received("W", 180, 56), spin => Assert.Equal(3, spin.Parse<StartAsktag>().mPoint));
        }
    }

    /// <summary>
    /// Wins 800 with a bet-2 spin, opens double-up once its button flashes, and guesses Da to reach
    /// 1600; callers then lose or collect from that state.
    /// </summary>
    private static Run WinAndGuess()
    {
        Run run = Enter();
        Spin(run, 2);
        run.WaitFor(Game + "UIBtn_GuessCardColor/Obj_Flash");
        run.Do("click UIBtn_GuessCardColor");
        run.WaitFor("Game_DaXiao(Clone)/UILb_WinMoney label=\"800\"");
        run.Do("click UIBtn_Da");
        string screen = run.WaitFor("Game_DaXiao(Clone)/UILb_WinMoney label=\"1600\"");
        Assert.Contains("UISprite_Card sprite=UI_Card_2D", screen);
        // The guessed card heads the history.
        Assert.Contains("UISprite_History_0 sprite=UI_Card_2D\n", screen);
        Assert.Contains("UISprite_History_3 sprite=UI_Card_37\n", screen);
        Assert.Contains(Label("UILb_WinMoney", 1600), screen);
        // The guess is sent as ("W", 180, 62) with the chosen type.
        Assert.Equal((byte)CARD_TYPE.CARD_DA, run.Server.WaitFor("W", 180, 62).Parse<GuessColorCard>().mSelectColor);
        return run;
    }

    [Fact]
    public void DoubleUpWonThenLostLeavesNoWin()
    {
        using (Run run = WinAndGuess())
        {
            // A wrong guess empties both the double-up win and the main win and leaves the coins
            // at 49500.
            run.Do("click UIBtn_Xiao");

            string screen = run.WaitFor("Game_DaXiao(Clone)/UILb_WinMoney label=\"0\"");
            Assert.Contains(Label("UILb_WinMoney", 0), screen);
            Assert.Contains(Label("UILb_MyMoney", 49500), screen);
            // The second guess request carries 0.
            Assert.Equal(0, run.Server.Received("W", 180, 62)[1].Parse<GuessColorCard>().mSelectColor);
            run.WaitGone("Game_DaXiao(Clone)");
        }
    }

    [Fact]
    public void CollectingADoubledWinCountsItIntoTheCoins()
    {
        using (Run run = WinAndGuess())
        {
            run.Do("click Game_DaXiao(Clone)/UIBtn_Close");

            // Closing double-up sends ("W", 180, 59) before the total is shown.
            run.Server.WaitFor("W", 180, 59);
            run.WaitFor(Box + "/UILbl_Msg label=\"猜大小总赢: 1600\"");
            run.Do("click " + Box + "/UIBtn_Confirm");
            // 49500 + 1600 = 51100.
            run.WaitFor(Label("UILb_MyMoney", 51100));
            Assert.Contains(Label("UILb_WinMoney", 0), run.Show());
        }
    }

    [Fact]
    public void HelpShowsThePayTableAndMarksTheLastWin()
    {
        using (Run run = Enter())
        {
            Spin(run, 2);
            run.Do("click UIBtn_StartHelp");

            string screen = run.WaitFor("Game_Help(Clone)/UILb_Points_9 label=\"5个1000倍 4个200倍 3个50倍 2个10倍\"");
            Assert.Contains("Game_Help(Clone)/UILb_Points_0 label=\"5个20倍 4个10倍 3个5倍\"", screen);
            Assert.Contains("Game_Help(Clone)/Obj_Wins_4\n", screen);
            Assert.Contains("Game_Help(Clone)/Obj_Wins_8\n", screen);
            Assert.DoesNotContain("Obj_Wins_9", screen);
            run.Do("click Game_Help(Clone)/UIBtn_Close");
            run.WaitGone("Game_Help(Clone)");
        }
    }

    [Fact]
    public void TheBankWindowShowsTheCoinsAndTheBankAndADepositLeavesTheGameFewerCoins()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_StartBank");

            // The deposit moves 10000 from the game's 50000 coins into the bank's 20000.
            string screen = run.WaitFor("Game_Bank(Clone)/UILbl_Money label=\"50000\"");
            Assert.Contains("Game_Bank(Clone)/UILbl_BankMoney label=\"20000\"", screen);
            run.Do("type UIInput_InMoney 10000");
            run.Do("click UIBtn_PutInOK");
            run.WaitFor("Game_Bank(Clone)/UILbl_BankMoney label=\"30000\"");
            run.Do("click Game_Bank(Clone)/UIBtn_Close");
            run.WaitGone("Game_Bank(Clone)");
            Assert.Contains("Game_12101100/UILb_MyMoney label=\"40000\"", run.Show("Game_12101100/UILb_MyMoney"));
        }
    }

    [Fact]
    public void SettingsOpenAndClose()
    {
        using (Run run = Enter())
        {
            run.Do("click UIBtn_GameSet");
            run.WaitFor("PanelSecond/Game_Set(Clone)");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");
        }
    }

    [Fact]
    public void ExitAsksThenReturnsToTheDesks()
    {
        using (Run run = Enter())
        {
            run.Do("click " + Game + "UIBtn_Exit");
            run.WaitFor(Box + "/UILbl_Msg label=\"你正在游戏中，确定要退出来吗？\"");

            run.Do("click " + Box + "/UIBtn_Confirm");

            // Confirming leaves the game for the room's desk list and sends both messages checked
            // below.
            run.WaitGone("Game_12101100");
            run.WaitFor("UIDeskManager/UILbl_RoomName label=\"金龙场\"");
            run.Server.WaitFor("W", 180, 66);
            run.Server.WaitFor("W", 102, 1);
        }
    }
}

/// <summary>The slot client's own arithmetic in GameUIManager_12101100: numbers, the pay table lookup and the win tiers.</summary>
public class SlotRuleTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own component.
    /// </summary>
    private readonly GameUIManager_12101100 ui = new UnityEngine.GameObject("rules").AddComponent<GameUIManager_12101100>();

    private object Call(string method, params object[] args)
    {
        // Finds the method by name whether public or not and invokes it on ui.
        return typeof(GameUIManager_12101100).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(ui, args);
    }

    [Theory]
    [InlineData(0, "0")]
    [InlineData(999, "999")]
    [InlineData(1000, "1,000")]
    [InlineData(-1234567, "-1,234,567")]
    public void NumbersAreGroupedByThousandsWithTheirSign(int number, string text)
    {
        Assert.Equal(text, ui.FormatNumber(number));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(8 + 16 * 3, 100 + 8 * 4 + 1)]
    public void APayCodeIsTheKindPlusSixteenTimesTheCountInThePayTable(int code, int point)
    {
        // Filling the table with 100 + i makes the result reveal which index was read: code 56
        // (kind 8, count 3) reads index 33, which is 8 × 4 + 1, while code 0 returns 0 and not an
        // entry.
        for (int i = 0; i < ui.mAnimationPoint.Length; i++)
        {
            ui.mAnimationPoint[i] = 100 + i;
        }
        Assert.Equal(point, Call("GetAnimationPoint", code));
    }

    [Theory]
    [InlineData(3, 8)]
    [InlineData(4, 2)]
    [InlineData(7, 4)]
    [InlineData(11, 5)]
    public void TheWinAnimationFollowsTheServersWinPoint(int winPoint, byte kind)
    {
        // mWinPoint is private, so it is set by reflection before GetPrizeKind reads it.
        typeof(GameUIManager_12101100).GetField("mWinPoint", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, winPoint);
        Assert.Equal(kind, Call("GetPrizeKind"));
    }
}
