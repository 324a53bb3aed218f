/*
 * End-to-end tests drive game 40000102 through a Run from FishingGame.Enter, against the
 * 40000102.txt script or against rules that Before puts ahead of it. Each test sends input through
 * Do and checks the screen text and the messages run.Server has received. Many of the jobs mirror
 * game 40000100's, but the keys, the settlement's close and the idle exit differ. A second class
 * checks GameManager_40000102's coordinate mapping and fish path building, the Spline behind the
 * paths, and the coin changes of a seat.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Game_40000102;
using StandIn;
using UnityEngine;
using Xunit;
using static FishingGame;

/// <summary>Game 40000102 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000102Tests
{
    /// <summary>
    /// Alice's seat is Player_0 and Other is seat 1, both as full object paths under the game's UI.
    /// </summary>
    private const string Me = "Game_40000102/Parent_GameUI/Player_0";
    private const string Other = "Game_40000102/Parent_GameUI/Player_1";
    private const int Shoot = 0x10000001;

    /// <summary>Alice logs in, enters the first room and sits at the first desk; the game's config and fish have come.</summary>
    private static Run Play(string script = "40000102.txt")
    {
        // Unlike 40000100, entry here names Fish_15_1003, the fish that the lock and hit tests
        // click.
        return FishingGame.Enter(script, "金蟾捕鱼", "40000102", "Parent_Fish/Fish_15_1003");
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    private static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000102", rules);
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersAndTheServersFishSwimAcross()
    {
        using (Run run = Play())
        {
            string screen = run.Show("Game_40000102/Parent_GameUI");

            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Me + "/Parent_Gun/Obj_GunTwos_5", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            Assert.DoesNotContain("Player_2", screen);
            // Fish_3_1001 must be up once Fish_7_1002 has come. It leaves within 15 on its own,
            // and Fish_15_1003 is still swimming after it goes.
            Assert.Contains("Parent_Fish/Fish_3_1001", run.WaitFor("Parent_Fish/Fish_7_1002"));
            run.WaitGone("Fish_3_1001", 15);
            Assert.Contains("Fish_15_1003", run.Show("Parent_Fish"));
        }
    }

    [Fact]
    public void FiringTowardTheMouseCostsTheCannonsValueAndWithTooFewCoinsNothingIsFired()
    {
        using (Run run = Play())
        {
            run.Do("mouse 1136 640");
            run.Do("wait 0.1");
            run.Do("key Space");

            // One shot at level index 0 costs 10; the angle expected for this mouse point is 2871
            // here.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49990\"");
            Assert.Contains("BulletSpawnPool/Trans_Bullet_2(Clone)", run.Show());
            CMD_C_UserShoot shot = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            Assert.Equal(0, shot.byCannonLevelIndex);
            Assert.Equal(2871, shot.fAngle);

            // The Home key jumps straight to the 9900 level.
            run.Do("key Home");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            // From 49990, five shots at 9900 fit with 490 left. So five of the six presses are
            // sent, six shots in all, and no further shot follows in the half second.
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            Assert.True(Coins(run, Me) < 9900);
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItAndItsCoinsFlyToTheSeat()
    {
        using (Run run = Play())
        {
            // Clicking Fish_15_1003 locks it, and the hit sent for it carries net X 900.
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("key Space");

            CMD_C_HitFish hit = run.Server.WaitFor("W", 180, 0x10000002, 10000).Parse<CMD_C_HitFish>();
            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            // 50140 is 50000, less one 10-coin shot, plus the 150 that MoneyAnimation_2 shows; six
            // coin clones fly here.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            Assert.Equal(6, Count(run.WaitFor("GoldSpawnPool/Money10Assets(Clone)"), "Money10Assets(Clone)"));
            run.WaitGone("Fish_15_1003");
            run.WaitGone("Money10Assets(Clone)");
            run.WaitFor("Parent_MoneyAnimations_0/MoneyAnimation_2(Clone)/UILbl_Money label=\"150\"");
        }
    }

    [Fact]
    public void TheCannonLevelButtonsAndKeysChangeTheLevelThatTheNextShotCarries()
    {
        using (Run run = Play())
        {
            // Add and the Period key raise the level from 10 to 20 to 50, and the Minus key lowers
            // it to 20. The shot then carries index 1 and costs 20, and two Minus clicks from 20
            // pass 10 and wrap to 9900.
            run.Do("click " + Me + "/UIBtn_Add");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            run.Do("key Period");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"50\"");
            run.Do("key Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");

            run.Do("key Space");

            Assert.Equal(1, run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>().byCannonLevelIndex);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49980\"");
            run.Do("click " + Me + "/UIBtn_Minus");
            run.Do("click " + Me + "/UIBtn_Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
        }
    }

    [Fact]
    public void LockingAFishShowsTheAimOnItAndEscapeReleasesIt()
    {
        using (Run run = Play())
        {
            // Locking starts on. UIBtn_CancelLock turns it off, and a fish click then swaps in
            // UIBtn_Lock and sends nothing, as the Single check on lock messages shows.
            run.Do("click UIBtn_CancelLock");
            run.Do("click Parent_Fish/Fish_15_1003");
            Assert.Contains("UIBtn_Lock", run.WaitGone("UIBtn_CancelLock"));
            run.Do("click UIBtn_Lock");
            run.WaitFor("UIBtn_CancelLock");

            run.Do("click Parent_Fish/Fish_15_1003");

            CMD_C_LockFish locked = run.Server.WaitFor("W", 180, 0x10000009).Parse<CMD_C_LockFish>();
            Assert.Equal(1003u, locked.dwFishID);
            Assert.Equal(1, locked.btLock);
            string screen = run.WaitFor(Me + "/Trans_Aim sprite=Aim_Green");
            Assert.Contains(Me + "/Obj_ShotTarget/Fish_15_1003", screen);
            Assert.Single(run.Server.Received("W", 180, 0x10000009));
            // Escape hides the aim and sends a second lock message, this one with btLock 0.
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
            // Alice's one shot costs her 10, while seat 1's label reaches 8990 and its bullet
            // joins hers in the pool.
            run.Do("key Space");

            run.WaitFor(Other + "/UILbl_LeftBullet label=\"8990\"");
            Assert.Equal(2, Count(run.Show("BulletSpawnPool"), "Trans_Bullet_2(Clone)"));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"49990\"", run.Show());
        }
    }

    [Fact]
    public void TheEnergyMessageChangesTheSeatsPowerSpriteAndItsBullets()
    {
        using (Run run = Play())
        {
            Assert.DoesNotContain("UISprite_Power", run.Show());

            // Five shots bring the power sprites, which differ between Alice's seat and seat 1;
            // the next shot fires a blue bullet.
            Space(run, 5);

            string screen = run.WaitFor(Me + "/UISprite_Power sprite=UI_Game_Nengliangpao");
            Assert.Contains(Other + "/UISprite_Power sprite=Icon_Zhonglipao", screen);
            Space(run, 1);
            run.WaitFor("BulletSpawnPool/Trans_BulletBlue_2(Clone)");
        }
    }

    [Fact]
    public void ASceneChangePlaysTheWaveThenTheFormationOfTheXmlFileEnters()
    {
        // The rule keeps sending this game's CMD_S_ChangeScene with Trace_01.xml. After the wave's
        // slider, formation fish with ids in the 9000s replace Fish_15_1003.
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_40000102.CMD_S_ChangeScene \\\n"
            + "    CureSeaSceneKind=1 szTraceFile=Trace_01.xml szFileVersion=1")))
        {
            run.WaitFor("BackgroundSlider/thumb", 15);

            string screen = run.WaitFor("0_Circle/Fish_3_9024", 15);
            Assert.Contains("Parent_Fish/Fish_1_9003", screen);
            Assert.Contains("Parent_Fish/Fish_2_9013", screen);
            Assert.Contains("Parent_Fish/Fish_9_9031", screen);
            Assert.DoesNotContain("Fish_15_1003", screen);
        }
    }

    [Fact]
    public void TheSettlementShowsTheServersWinAndTheCaughtFishByKind()
    {
        using (Run run = Play())
        {
            // The settlement lists 1200 won, 50000 held and a count per kind, with 0 for kind 0.
            // Its Close, unlike 40000100's Exit, leaves the player in the game.
            run.Do("click UIBtn_JieSuan");

            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_6 label=\"2\"", screen);
            Assert.Contains("UILbl_FishCounts_14 label=\"1\"", screen);
            Assert.Contains("UILbl_FishCounts_0 label=\"0\"", screen);
            run.Do("click Game_JS(Clone)/UIBtn_Close");
            run.WaitGone("Game_JS(Clone)");
            Assert.Contains("Game_40000102/Parent_GameUI", run.Show());
        }
    }

    [Fact]
    public void TheSettingsWindowKeepsTheVolumesAndTheHelpWindowOpensAndCloses()
    {
        using (Run run = Play())
        {
            // Mouse x 284 and 852 are a quarter and three quarters of 1136. The two sliders take
            // 0.25 and 0.75, and both values are kept after the window reopens.
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("mouse 852 0");
            run.Do("click Game_Set(Clone)/UISlider_Music");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");

            run.Do("click UIBtn_GameSet");

            string screen = run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");
            Assert.Contains("Game_Set(Clone)/UISlider_Music value=0.75", screen);
            // The help button here is UIBtn_BeiLv, and the help window is shut by its own close
            // button.
            run.Do("click UIBtn_BeiLv");
            Assert.DoesNotContain("Game_Set(Clone)", run.WaitFor("Game_Help(Clone)/UIBtn_Close"));
            run.Do("click Game_Help(Clone)/UIBtn_Close");
            run.WaitGone("Game_Help(Clone)");
        }
    }

    [Fact]
    public void AnIdlePlayerIsWarnedWithACountdownAndThenLeavesForTheDesks()
    {
        // The config sets iClientNotOperateTipTimes and iClientExitTimes to 3. With no input Alice
        // is warned, counted down from 2 to 1, and sent back to the desks.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000102.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=3 iClientExitTimes=3")))
        {
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"2\"");
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"1\"");

            run.WaitGone("Game_40000102");
            // Leaving takes Alice's sprite off the desk seat and sends the same 102 1 message that
            // the exit button sends.
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("sprite=Table6_Girl_0"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}

/// <summary>The rules game 40000102's jobs rest on: its coordinates, its fish paths and its seat's coins.</summary>
public class Game40000102RuleTests
{
    private static GameManager_40000102 Manager(int deskStation)
    {
        // Each call overwrites the static user info before the component is added, so each manager
        // is built for the desk station given.
        CommonBase._MyUserInfo = new SUserBaseInfo { iDeskStation = deskStation };
        return new GameObject("Game_40000102").AddComponent<GameManager_40000102>();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    private static FishPoint Point(float x, float y, float speed, float stop)
    {
        return new FishPoint { MovePoint = new Vector3(x, y, 0f), MoveSpeed = speed, StopTime = stop };
    }

    [Fact]
    public void DesignPointsBecomeScreenPointsAndBackOnEitherSideOfTheTable()
    {
        GameManager_40000102 near = Manager(0);
        // At station 0, screen points 1440, 900 and 360, 225 give 400, 240 and -200, -120 at depth
        // 500. Both fit x / 1.8 − 400 and y / 1.875 − 240.
        Near(new Vector3(400f, 240f, 500f), near.ScreenPointToRealPoint(1440f, 900f));
        Near(new Vector3(-200f, -120f, 500f), near.ScreenPointToRealPoint(360f, 225f));
        float x = -200f, y = -120f;
        near.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);

        GameManager_40000102 far = Manager(4);
        // Station 4 mirrors the mapping: the same screen point lands on 200, 120, and the way back
        // gives 360, 225.
        Near(new Vector3(200f, 120f, 500f), far.ScreenPointToRealPoint(360f, 225f));
        x = 200f;
        y = 120f;
        far.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);
    }

    [Fact]
    public void TheSplinePassesThroughItsPointsAndKeepsTheLastWhenItIsCut()
    {
        POINT[] points = { new POINT { x = 0, y = 0 }, new POINT { x = 100, y = 100 }, new POINT { x = 200, y = 0 } };
        // Three points are passed with 3 as the second argument, and Generate runs before GetCurve
        // reads the curve.
        Spline spline = new Spline(points, 3);
        spline.Generate();
        float[] x = new float[500], y = new float[500];
        int count = 0;

        // GetCurve fills x and y and sets count through ref. The curve must start at the first
        // point, end at the last and pass exactly through 100, 100.
        spline.GetCurve(x, y, ref count);

        Assert.InRange(count, 20, 500);
        Assert.Equal((0f, 0f), (x[0], y[0]));
        Assert.Equal((200f, 0f), (x[count - 1], y[count - 1]));
        Assert.Contains((100f, 100f), Enumerable(x, y, count));
        float[] fewX = new float[5], fewY = new float[5];
        // With five-slot arrays the count comes back as 5, and the last slot still holds the end
        // point 200, 0.
        spline.GetCurve(fewX, fewY, ref count);
        Assert.Equal(5, count);
        Assert.Equal((200f, 0f), (fewX[4], fewY[4]));
    }

    /// <summary>
    /// Pairs up the first count entries of the two arrays so that Contains can look for a point.
    /// </summary>
    private static IEnumerable<(float, float)> Enumerable(float[] x, float[] y, int count)
    {
        for (int i = 0; i < count; i++)
        {
            yield return (x[i], y[i]);
        }
    }

    [Fact]
    public void ATracesPointsBecomeACurveThatTakesEachPointsSpeedAndStopWhereItPasses()
    {
        GameManager_40000102 manager = Manager(0);
        List<FishPoint> line = new List<FishPoint> { Point(-300f, 0f, 1f, 0f), Point(300f, 0f, 2f, 0f) };
        // A pair of points comes back as the very same list, so no curve is built for two points.
        Assert.Same(line, manager.SetFishMovePointList(line));

        List<FishPoint> curve = manager.SetFishMovePointList(new List<FishPoint>
        {
            Point(-300f, 0f, 1f, 0f), Point(0f, 100f, 2f, 1.5f), Point(300f, 0f, 3f, 0f)
        });

        Assert.True(curve.Count > 10);
        Assert.Equal(new Vector3(-300f, 0f, 0f), curve[0].MovePoint);
        Assert.Equal(1f, curve[0].MoveSpeed);
        // If no point equals the middle one, FindIndex gives -1 and curve[-1] throws, which fails
        // the test.
        int middle = curve.FindIndex(p => p.MovePoint == new Vector3(0f, 100f, 0f));
        // The middle point keeps its own speed 2 and stop 1.5 and is the only point that stops.
        // The point before it carries the first point's speed 1, and the curve ends on the last
        // point with speed 3.
        Assert.Equal(1.5f, curve[middle].StopTime);
        Assert.Equal(2f, curve[middle].MoveSpeed);
        Assert.Single(curve, p => p.StopTime > 0f);
        Assert.Equal(1f, curve[middle - 1].MoveSpeed);
        Assert.Equal(new Vector3(300f, 0f, 0f), curve[curve.Count - 1].MovePoint);
        Assert.Equal(3f, curve[curve.Count - 1].MoveSpeed);
    }

    [Fact]
    public void AHitsScoreAddsToTheSeatsCoinsWhichNeverFallBelowZero()
    {
        // The seat is marked as the player's own group, and the test hooks
        // UISettlement.ReSetMyMoney, a shared static, to capture the value it reports.
        UIPlayerGroup_40000102 seat = new GameObject("Player_0").AddComponent<UIPlayerGroup_40000102>();
        seat.UserInfo = new SUserBaseInfo { iMoney = 100 };
        seat.UILbl_LeftBullet = seat.gameObject.AddComponent<UILabel>();
        seat.IsMyGroup = true;
        int shown = 0;
        Game_Fish.UISettlement.ReSetMyMoney = money => shown = money;

        // 100 plus 150 gives 250, both on the label and through the hook.
        seat.ChangeMoney(150);
        Assert.Equal("250", seat.UILbl_LeftBullet.text);
        Assert.Equal(250, shown);

        // 250 − 1000 would be −750, but the money stops at 0 and the label shows 0.
        seat.ChangeMoney(-1000);
        Assert.Equal(0, seat.UserInfo.iMoney);
        Assert.Equal("0", seat.UILbl_LeftBullet.text);
    }
}
