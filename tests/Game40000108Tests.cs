/*
 * Drives game 40000108 through scripted sessions and checks both what the client shows and what it
 * sends. Each test enters through Play, which hands the script, the game's display name, its id
 * and a fish path to FishingGame.Enter. The test then acts through run.Do with mouse moves, keys,
 * clicks and waits. It checks the printed scene tree and the messages the server received. Before
 * prepends extra rules, so a test can change the config, schedule scene changes or lay out its own
 * sea without editing the shared script. The rule tests build such a sea from still fish, and Ids
 * reads the bomb report's trailing id list for both classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Game_40000108;
using StandIn;
using Xunit;
using static FishingGame;

/// <summary>Game 40000108 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000108Tests
{
    /// <summary>
    /// Scene paths of the own seat and the next seat. Assertions append a child path and a property
    /// text such as label="…" and search the printed tree for the result.
    /// </summary>
    private const string Me = "Game_40000108/Parent_GameUI/Player_0";
    private const string Other = "Game_40000108/Parent_GameUI/Player_1";
    /// <summary>
    /// Message id of a shot under main id 180, parsed below as CMD_C_UserShoot.
    /// </summary>
    private const int Shoot = 0x10000001;
    /// <summary>
    /// Message id of the client's bomb report. It is internal so the rule tests wait for the same
    /// message.
    /// </summary>
    internal const int PartBomb = 0x1000000D;

    /// <summary>Alice logs in, picks the game by its name, its room and the first seat; the game's config and the fish have come.</summary>
    internal static Run Play(string script = "40000108.txt", string fish = "Parent_Fish/Fish_15_1003")
    {
        // Callers that lay out their own sea pass one of their fish as the fish argument instead
        // of the default.
        return FishingGame.Enter(script, "大闹天宫", "40000108", fish);
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    internal static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000108", rules);
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersTheHelpAndTheServersFish()
    {
        using (Run run = Play())
        {
            // The checks below match substrings of this printed tree, so paths and property texts
            // must match exactly.
            string screen = run.Show("Game_40000108");

            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Me + "/GoldBox sprite=UI_PlayerGoldBox_0", screen);
            Assert.Contains(Me + "/Parent_Gun/Obj_Gun_Two", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            // No one sits in the third seat, so nothing under its path may be printed.
            Assert.DoesNotContain("Player_2", screen);
            Assert.Contains("Parent_SecondUI/Game_Help(Clone)", screen);
            Assert.Contains("Parent_Fish/Fish_21_1004", screen);
            // Waits, with a limit of 15, for the first fish to swim off; the default fish must
            // still be present afterwards.
            run.WaitGone("Fish_3_1001", 15);
            Assert.Contains("Fish_15_1003", run.Show("Parent_Fish"));
        }
    }

    [Fact]
    public void FiringTowardTheMouseCostsTheCannonsValueAndWithTooFewCoinsNothingIsFired()
    {
        using (Run run = Play())
        {
            // Aiming at the bottom-right corner fixes the angle the shot carries, so it can be
            // compared exactly. The short wait lets the mouse position take effect before firing.
            run.Do("mouse 1136 640");
            run.Do("wait 0.1");
            run.Do("key Space");

            // One shot at the first cannon value costs 10: 50000 - 10 = 49990.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49990\"");
            Assert.Contains("BulletSpawnPool/Trans_Bullet_2(Clone)", run.Show());
            CMD_C_UserShoot shot = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            Assert.Equal(0, shot.byCannonLevelIndex);
            Assert.Equal(2887, shot.fAngle);

            // Home jumps to the top cannon value, 9900. The 49990 left pays for five shots (49500)
            // and leaves 490, so only five of the six presses fire. With the first shot that makes
            // six shot messages, still six after half a second.
            run.Do("key Home");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            // Reads the number out of the label text; it is 490 in the trace above.
            Assert.True(int.Parse(Regex.Match(run.Show(Me + "/UILbl_LeftBullet"), "label=\"(\\d+)\"").Groups[1].Value) < 9900);
        }
    }

    [Fact]
    public void BelowTheConfigsLeastCoinsNoShotIsFiredAndABoxSaysWhy()
    {
        // The prepended config answers first and raises the least coins for firing to 60000, above
        // the 50000 the seat holds.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000108.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=60 iClientExitTimes=10 iClientLessMoneyTip=60000")))
        {
            run.Do("key Space");

            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"您的富贵豆低于60000无法进行射击！\"");
            // Nothing was spent and nothing was sent: the label keeps 50000 and the server saw no
            // shot.
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", run.Show());
            Assert.Empty(run.Server.Received("W", 180, Shoot));
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItAndItsCoinsFlyToTheSeat()
    {
        using (Run run = Play())
        {
            // The click locks the fish so the bullet reaches it; the hit message is waited for
            // with a limit of 10000.
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("key Space");

            CMD_C_HitFish hit = run.Server.WaitFor("W", 180, 0x10000002, 10000).Parse<CMD_C_HitFish>();
            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            // 49990 after the shot plus the 150 the fish pays gives 50140. The money animation
            // shows the same 150.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            run.WaitFor("Pre_MoneyAniDown(Clone)/UILbl_Money label=\"150\"");
            // The test expects five coin icons for this catch. They and the fish are gone once the
            // animations end.
            Assert.Equal(5, Count(run.WaitFor("GoldSpawnPool/Money5Assets(Clone)"), "Money5Assets(Clone)"));
            run.WaitGone("Fish_15_1003");
            run.WaitGone("Money5Assets(Clone)");
        }
    }

    [Fact]
    public void TheCannonButtonsAndKeysChangeTheLevelThatTheNextShotCarries()
    {
        using (Run run = Play())
        {
            // The right button steps 10 to 20, Period goes to 50, and Minus returns to 20. The
            // next shot then carries index 1 and costs 20: 50000 - 20 = 49980.
            run.Do("click " + Me + "/rightbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            run.Do("key Period");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"50\"");
            run.Do("key Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");

            run.Do("key Space");

            Assert.Equal(1, run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>().byCannonLevelIndex);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49980\"");
            // The first left click goes back to 10; the second wraps round to the top value, 9900.
            run.Do("click " + Me + "/leftbutton");
            run.Do("click " + Me + "/leftbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
        }
    }

    [Fact]
    public void LockingAFishShowsTheAimOnItAndEscapeReleasesIt()
    {
        using (Run run = Play())
        {
            // In lock mode a fish click swaps the lock button for the cancel button, and
            // cancelling brings the lock button back. The Single check below shows that this round
            // sent no lock message.
            run.Do("click UIBtn_LoackFish");
            run.Do("click Parent_Fish/Fish_15_1003");
            Assert.Contains("UIBtn_CancelLockFish", run.WaitGone("UIBtn_LoackFish"));
            run.Do("click UIBtn_CancelLockFish");
            run.WaitFor("UIBtn_LoackFish");

            // A plain click on a fish sends a lock with btLock 1. It also puts the green aim and
            // the fish under the seat's target object.
            run.Do("click Parent_Fish/Fish_15_1003");

            CMD_C_LockFish locked = run.Server.WaitFor("W", 180, 0x10000009).Parse<CMD_C_LockFish>();
            Assert.Equal(1003u, locked.dwFishID);
            Assert.Equal(1, locked.btLock);
            string screen = run.WaitFor(Me + "/Trans_Aim sprite=Aim_Green");
            Assert.Contains(Me + "/Obj_ShotTarget/Fish_15_1003", screen);
            Assert.Single(run.Server.Received("W", 180, 0x10000009));
            // Escape removes the aim and sends a second lock message, this time with btLock 0.
            run.Do("key Escape");
            run.WaitGone(Me + "/Trans_Aim");
            Assert.Equal(0, Nth(run, 0x10000009, 2).Parse<CMD_C_LockFish>().btLock);
        }
    }

    [Fact]
    public void AnotherPlayersShotFromTheServerFiresFromTheirSeat()
    {
        using (Run run = Play())
        {
            // Fire from the next seat arrives from the server. Its coins fall to 8990 and two
            // bullets fly, one per seat, while the own seat pays only its 10.
            run.Do("key Space");

            run.WaitFor(Other + "/UILbl_LeftBullet label=\"8990\"");
            Assert.Equal(2, Count(run.Show("BulletSpawnPool"), "Trans_Bullet_2(Clone)"));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"49990\"", run.Show());
        }
    }

    [Fact]
    public void TheEnergyMessageShowsTheSeatsPowerAndTurnsItsBulletsBlue()
    {
        using (Run run = Play())
        {
            // No seat shows the power sprite yet; the test expects it on both seats after five
            // presses.
            Assert.DoesNotContain("UISprite_Power", run.Show());

            Space(run, 5);

            string screen = run.WaitFor(Me + "/UISprite_Power sprite=UI_Game_Nengliangpao");
            Assert.Contains(Other + "/UISprite_Power", screen);
            // One further shot while powered leaves a blue net.
            Space(run, 1);
            run.WaitFor("Trans_NetBlue_2(Clone)");
        }
    }

    [Fact]
    public void ABombFishsHitMakesTheClientReportTheFishAroundItAndTheServersListKillsThem()
    {
        using (Run run = Play())
        {
            // Waits for fish 1006 to enter, so it is on screen when the report is built.
            run.WaitFor("Parent_Fish/Fish_4_1006");
            run.Do("click Parent_Fish/Fish_21_1004");
            run.Do("key Space");

            // The report names bomb 1004 and lists 1005 and 1006 around it, never the bomb itself.
            Received report = run.Server.WaitFor("W", 180, PartBomb, 10000);
            Assert.Equal(1004u, report.Parse<CMD_C_PartBombKilledList>().dwBombFishID);
            uint[] ids = Game40000108RuleTests.Ids(report);
            Assert.Contains(1005u, ids);
            Assert.Contains(1006u, ids);
            Assert.DoesNotContain(1004u, ids);
            // 49990 after the shot plus 300 gives 50290, and all three fish then leave.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50290\"");
            run.WaitGone("Fish_21_1004");
            run.WaitGone("Fish_2_1005");
            run.WaitGone("Fish_4_1006");
        }
    }

    [Fact]
    public void ASceneChangePlaysTheWaveThenTheFormationOfTheXmlFileEnters()
    {
        // From the entry message until the client sends 102 1, this rule changes the scene every
        // 6. It names formation file Trace_01.xml. 102 1 is the message the exit tests wait for.
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_40000108.CMD_S_ChangeScene \\\n"
            + "    CureSeaSceneKind=1 szTraceFile=Trace_01.xml szFileVersion=1")))
        {
            // The slider thumb is the wave sweeping in. The formation's fish, including the circle
            // group, then replace fish 1003.
            run.WaitFor("BackgroundSlider/thumb", 15);

            string screen = run.WaitFor("Parent_Fish/Fish_9_9031", 15);
            Assert.Contains("1_Circle/Fish_3_9024", screen);
            Assert.Contains("Parent_Fish/Fish_1_9003", screen);
            Assert.Contains("Parent_Fish/Fish_2_9013", screen);
            Assert.Contains("Parent_Fish/Fish_5_9041", screen);
            Assert.DoesNotContain("Fish_15_1003", screen);
        }
    }

    [Fact]
    public void TheSettlementShowsTheServersWinAndTheCaughtFishAndItsExitLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_JieSuan");

            // The settlement window shows the script's numbers: a win of 1200, 50000 coins and a
            // count per fish kind.
            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_6 label=\"2\"", screen);
            Assert.Contains("UILbl_FishCounts_20 label=\"1\"", screen);
            // After closing, a second click reopens the window with its exit button.
            run.Do("click Game_JS(Clone)/UIBtn_Close");
            run.WaitGone("Game_JS(Clone)");
            run.Do("click UIBtn_JieSuan");
            run.WaitFor("Game_JS(Clone)/UIBtn_Exit");

            run.Do("click Game_JS(Clone)/UIBtn_Exit");

            // Exit leaves the game for the desk seats and sends 102 1.
            run.WaitGone("Game_40000108");
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("sprite=Table6_Girl_0"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }

    [Fact]
    public void TheSettingsKeepTheVolumesAndTheHelpAndMultiplierWindowsOpenAndClose()
    {
        using (Run run = Play())
        {
            // The help window is open on entry and is closed first.
            run.Do("click Game_Help(Clone)/UIBtn_Close");
            run.WaitGone("Game_Help(Clone)");
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            // 284 is a quarter of the 1136-wide screen. Clicking the slider there sets it to 0.25,
            // and the reopened window must still show that value.
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");

            run.Do("click UIBtn_GameSet");

            run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");
            // The multiplier window replaces the settings window instead of opening over it.
            run.Do("click UIBtn_beilv");
            Assert.DoesNotContain("Game_Set(Clone)", run.WaitFor("FishBase_Group(Clone)/UIBtn_Close"));
            run.Do("click FishBase_Group(Clone)/UIBtn_Close");
            run.WaitGone("FishBase_Group(Clone)");
            // The help window reopens with its open-on-start toggle on.
            run.Do("click UIBtn_Help");
            run.WaitFor("Game_Help(Clone)/UIToggle_IsStartOpen toggle=True");
        }
    }

    [Fact]
    public void TheHallsMarqueeRunsAcrossTheGame()
    {
        using (Run run = Play())
        {
            // Waits, with a limit of 15, for the hall's marquee line to appear inside the game.
            run.WaitFor("Obj_ZouMaDeng/UILbl_ZouMaDeng label=\"[ffffff]恭喜玩家[-][ffff00]渔夫[-][ffffff]在大闹天宫中打中炸弹鱼，赢得3000富贵豆！[-]\"", 15);
        }
    }

    [Fact]
    public void AnIdlePlayerIsWarnedWithACountdownAndThenLeavesForTheDesks()
    {
        // The config sets 3 for the idle warning and 3 for the exit. The countdown shows 2 and 1,
        // then the client leaves for the desks and sends 102 1.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000108.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=3 iClientExitTimes=3")))
        {
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"2\"");
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"1\"");

            run.WaitGone("Game_40000108");
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("sprite=Table6_Girl_0"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}

/// <summary>The rule the bomb fish rests on: which fish the client reports around it.</summary>
public class Game40000108RuleTests
{
    /// <summary>A fish that stays where it is put: its kind, id and place in the 1440 x 900 design space.</summary>
    private static string Still(int kind, int id, int x, int y)
    {
        // Two trace points 10 apart at the same height keep the fish almost still, so distances to
        // the bombs stay fixed while the hits arrive.
        return "Game_40000108.CMD_S_FishTrace btFishKind=" + kind + " dwFishID=" + id + " nInitCount=2 + Game_40000108.FishTracePoint nInitX="
            + x + " nInitY=" + y + " + Game_40000108.FishTracePoint nInitX=" + (x + 10) + " nInitY=" + y;
    }

    private static string Hit(int kind, int id)
    {
        // A server hit for seat 0 on the given fish. A bomb kind makes the client send its report.
        return "180 0x20000002 0 Game_40000108.CMD_S_HitFish wChairID=0 dwFishID=" + id + " btFishKind=" + kind;
    }

    [Fact]
    public void ABombOfKind21ReportsSmallFishWithin500AndOneOfKind22FishUpToKind15Within650NeverABombOfKind21()
    {
        // on the screen (1136 x 640, x y from the design space): the bombs at (0, 100) and (0, -100); a kind 5 at (300, 100)
        // and at (560, 100), a kind 12 at (-300, 100), a kind 16 at (0, 250), a kind 5 at (-544, 284), far from both
        string sea = string.Join(" + ", Still(21, 5001, 720, 590), Still(22, 5002, 720, 310), Still(5, 5003, 1100, 590),
            Still(12, 5004, 340, 590), Still(5, 5005, 1430, 590), Still(16, 5006, 720, 800), Still(5, 5007, 30, 850));
        // Answers the entry message with the game scene and the whole sea at once. The kind 21 hit
        // is timed before the kind 22 hit, so the first report is bomb 5001's.
        string rules = "W 180 1: 180 2 0 Game_40000108.CMD_S_GameScene; 180 0x20000008 0 " + sea + "\n"
            + "W every 30 at 4 after 180 1 until 102 1: " + Hit(21, 5001) + "\n"
            + "W every 30 at 5 after 180 1 until 102 1: " + Hit(22, 5002);
        using (Run run = Game40000108Tests.Play(Game40000108Tests.Before(rules), "Parent_Fish/Fish_5_5007"))
        {
            // Waits until both reports have arrived, then takes the earlier one by index.
            Received second = Nth(run, Game40000108Tests.PartBomb, 2);
            Received first = run.Server.Received("W", 180, Game40000108Tests.PartBomb)[0];
            CMD_C_PartBombKilledList small = first.Parse<CMD_C_PartBombKilledList>();

            // Screen x is (x - 720) * 1136 / 1440 and screen y is (y - 450) * 640 / 900, so 5003
            // at (1100, 590) lands near (300, 100), 300 from bomb 5001. Kind 12 fish 5004 is as
            // close but not reported, and neither is kind 16 fish 5006 at 150.
            Assert.Equal(5001u, small.dwBombFishID);
            Assert.Equal(new uint[] { 5003 }, Ids(first));
            Assert.Equal(5002u, second.Parse<CMD_C_PartBombKilledList>().dwBombFishID);
            // From bomb 5002 at (0, -100), 5003 and 5004 are about 361 away and 5005 about 595,
            // all under 650. Kind 16 fish 5006 and bomb 5001 stay out, and 5007, about 666 away,
            // is out of range.
            Assert.Equal(new uint[] { 5003, 5004, 5005 }, Ids(second).OrderBy(id => id).ToArray());
            // The report alone does not remove fish 5003; it is still on screen.
            Assert.Contains("Parent_Fish/Fish_5_5003", run.Show());
        }
    }

    /// <summary>The fish ids that follow the bomb's report.</summary>
    internal static uint[] Ids(Received report)
    {
        // The first 6 bytes parse as the report, and one 4-byte id follows for each count. With
        // count 2 the body is 14 bytes and the ids sit at offsets 6 and 10.
        int count = report.Parse<CMD_C_PartBombKilledList>().nListCount;
        // A body longer or shorter than the count says fails the test here.
        Assert.Equal(6 + count * 4, report.Body.Length);
        return Enumerable.Range(0, count).Select(i => BitConverter.ToUInt32(report.Body, 6 + i * 4)).ToArray();
    }
}
