/*
 * Drives fishing game 40000106 end to end in the same way as its sibling's tests. Play enters the
 * game with the help window open. Before puts extra rules ahead of the game script, and Config
 * uses Before to answer the client's W 150 1 with a config of fixed cannon fields plus the values
 * given. Tests act through run.Do and check the UI tree and the messages the scripted server
 * received. The rule class builds managers for seats 0 and 4 and checks the mapping between 1440 x
 * 900 design points and the 1136 x 640 screen centred on zero, which is mirrored for the far seat.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Game_40000106;
using StandIn;
using UnityEngine;
using Xunit;
using static FishingGame;

/// <summary>Game 40000106 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000106Tests
{
    /// <summary>
    /// Seat 0 is the test's own seat, with cannon buttons. Seat 1 is another player's seat.
    /// </summary>
    private const string Me = "Game_40000106/Parent_GameUI/Player_0";
    private const string Other = "Game_40000106/Parent_GameUI/Player_1";
    private const int Shoot = 0x10000001;

    /// <summary>Alice logs in, picks the game in the list, enters its room and sits at the first desk; the game's config
    /// and fish have come, and the help that opens on entry is closed.</summary>
    private static Run Play(string script = "40000106.txt")
    {
        return FishingGame.Enter(script, "捕鱼40000106", "40000106", "Parent_Fish/Fish_15_1003");
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    private static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000106", rules);
    }

    /// <summary>The game's config with these values, before the script's own.</summary>
    private static string Config(string values)
    {
        // Only one cannon level, 10, is configured; the values string adds the idle and least-coin
        // settings the test needs.
        return Before("W 150 1: 180 0x20000006 0 Game_40000106.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 " + values);
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersTheHelpAndTheServersFishSwimAcross()
    {
        using (Run run = Play())
        {
            string screen = run.Show("Game_40000106");

            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Me + "/Parent_Gun/Obj_Gun_Two", screen);
            Assert.Contains(Me + "/rightbutton", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.DoesNotContain(Other + "/rightbutton", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            Assert.DoesNotContain("Player_2", screen);
            // The help window is open on entry with its start toggle on. Fish 1004 is a group fish
            // with child fish under it.
            Assert.Contains("Parent_SecondUI/FishBase(Clone)/UIToggle_IsStartOpen toggle=True", screen);
            Assert.Contains("Parent_Fish/Fish_21_1004/Parent_GroupFish1/Fish_05(Clone)", screen);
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

            // One shot at the first level costs 10: 50000 − 10 = 49990.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49990\"");
            Assert.Contains("BulletSpawnPool/Trans_Bullet_2(Clone)", run.Show());
            CMD_C_UserShoot shot = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            Assert.Equal(0, shot.byCannonLevelIndex);
            Assert.Equal(2887, shot.fAngle);

            run.Do("key Home");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            // 49990 − 5 × 9900 = 490, so the sixth press at level 9900 is refused and exactly six
            // shoot messages arrive, still six after half a second.
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            Assert.True(Coins(run, Me) < 9900);
        }
    }

    [Fact]
    public void BelowTheConfigsLeastCoinsAShotShowsTheGamesMessageBoxAndSendsNothing()
    {
        // The least-coin setting of 100000 is above the starting 50000, so the shot is refused.
        using (Run run = Play(Config("iClientNotOperateTipTimes=60 iClientExitTimes=10 iClientLessMoneyTip=100000")))
        {
            run.Do("key Space");

            run.WaitFor("Parent_SecondUI/ShowMsgBox(Clone)/UILbl_Msg label=\"您的富贵豆低于100000无法进行射击！\"");
            // This game's message box has a confirm button that must be clicked to close it.
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            run.WaitGone("ShowMsgBox(Clone)");
            Assert.Empty(run.Server.Received("W", 180, Shoot));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", run.Show());
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItAndItsCoinsFlyToTheSeat()
    {
        using (Run run = Play())
        {
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("key Space");

            CMD_C_HitFish hit = run.Server.WaitFor("W", 180, 0x10000002, 10000).Parse<CMD_C_HitFish>();
            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            // The kill drops five coin sprites, and the money animation on seat row 2 shows 150:
            // 50000 − 10 + 150 = 50140.
            Assert.Equal(5, Count(run.WaitFor("GoldSpawnPool/Money5Assets(Clone)"), "Money5Assets(Clone)"));
            run.WaitFor("Parent_MoneyAnimations_2/Pre_MoneyAniDown(Clone)/UILbl_Money label=\"150\"");
            run.WaitGone("Fish_15_1003");
            run.WaitGone("Money5Assets(Clone)");
        }
    }

    [Fact]
    public void TheCannonLevelButtonsAndKeysChangeTheLevelThatTheNextShotCarries()
    {
        using (Run run = Play())
        {
            run.Do("click " + Me + "/rightbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            // Period raises the level from 20 to 50 and Minus lowers it back to 20.
            run.Do("key Period");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"50\"");
            run.Do("key Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");

            run.Do("key Space");

            // Index 1 is level 20, so the balance becomes 50000 − 20 = 49980. Two left clicks then
            // go 20 to 10 and wrap to 9900.
            Assert.Equal(1, run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>().byCannonLevelIndex);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49980\"");
            run.Do("click " + Me + "/leftbutton");
            run.Do("click " + Me + "/leftbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
        }
    }

    [Fact]
    public void ClickingAFishLocksItTheLockButtonCancelsAndTheKeysLockTheBigAndTheRedFish()
    {
        using (Run run = Play())
        {
            run.Do("click Parent_Fish/Fish_15_1003");

            CMD_C_LockFish locked = run.Server.WaitFor("W", 180, 0x10000009).Parse<CMD_C_LockFish>();
            Assert.Equal(1003u, locked.dwFishID);
            Assert.Equal(1, locked.btLock);
            // The locked fish also shows in seat 1's target.
            string screen = run.WaitFor(Other + "/Obj_ShotTarget/Fish_15_1003");
            Assert.Contains(Me + "/Trans_Aim sprite=Aim_Green", screen);
            Assert.Contains(Me + "/Obj_ShotTarget/Fish_15_1003", screen);
            // Here the lock button both releases the lock (btLock 0) and turns locking off. A
            // later click on a fish sends nothing, so the count stays at two.
            run.Do("click UIBtn_LoackFish");
            run.WaitGone(Me + "/Trans_Aim");
            Assert.Equal(0, Nth(run, 0x10000009, 2).Parse<CMD_C_LockFish>().btLock);
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("wait 0.5");
            Assert.Equal(2, run.Server.Received("W", 180, 0x10000009).Count);
            run.Do("click UIBtn_CancelLockFish");

            // W locks fish 1003 as the third lock message. S locks the red fish 1004 as the fifth,
            // and the sixth is a release.
            run.Do("key W");
            run.Do("wait 0.2");
            run.Do("key S");

            Assert.Equal(1003u, Nth(run, 0x10000009, 3).Parse<CMD_C_LockFish>().dwFishID);
            CMD_C_LockFish red = Nth(run, 0x10000009, 5).Parse<CMD_C_LockFish>();
            Assert.Equal((1004u, 1), (red.dwFishID, red.btLock));
            Assert.Equal(0, Nth(run, 0x10000009, 6).Parse<CMD_C_LockFish>().btLock);
        }
    }

    [Fact]
    public void AnotherPlayersShotFromTheServerFiresFromTheirSeat()
    {
        using (Run run = Play())
        {
            run.Do("key Space");

            // The script answers the own shot with a shot from seat 1, whose balance drops to
            // 7990. Two bullets fly.
            run.WaitFor(Other + "/UILbl_LeftBullet label=\"7990\"");
            Assert.Equal(2, Count(run.Show("BulletSpawnPool"), "Trans_Bullet_2(Clone)"));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"49990\"", run.Show());
        }
    }

    [Fact]
    public void TheEnergyMessageShowsTheSeatsPowerSpriteAndChangesItsBullets()
    {
        using (Run run = Play())
        {
            Assert.DoesNotContain("UISprite_Power", run.Show());

            Space(run, 5);

            string screen = run.WaitFor(Me + "/UISprite_Power sprite=UI_Game_Nengliangpao");
            // The next own bullet is blue, and a red one flies beside it.
            Assert.Contains(Other + "/UISprite_Power", screen);
            Space(run, 1);
            screen = run.WaitFor("BulletSpawnPool/Trans_BulletBlue_2(Clone)");
            Assert.Contains("BulletSpawnPool/Trans_BulletRed_2(Clone)", screen);
        }
    }

    [Fact]
    public void TheServersCountOfTheOwnCoinsCorrectsTheSeatAndWhatItMayFire()
    {
        // The rule answers the own shot carrying bullet id 2 by setting seat 0's money to 5. Seat
        // 1 starts at 8000.
        using (Run run = Play(Before("W 180 0x10000001 Game_40000106.CMD_C_UserShoot dwBulletID=2: \\\n"
            + "    180 0x20000005 0 Game_40000106.CMD_S_MONEY_NOTIFY wChairID=0 iMoney=5")))
        {
            Assert.Contains(Other + "/UILbl_LeftBullet label=\"8000\"", run.Show());

            run.Do("key Space");

            run.WaitFor(Me + "/UILbl_LeftBullet label=\"5\"");
            // 5 coins are below the level's 10, so the two further presses send nothing and only
            // the first shoot message arrives.
            Space(run, 2);
            Assert.Single(run.Server.Received("W", 180, Shoot));
        }
    }

    [Fact]
    public void ASceneChangePlaysTheWaveThenTheFormationOfTheXmlFileEnters()
    {
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_40000106.CMD_S_ChangeScene \\\n"
            + "    CureSeaSceneKind=1 szTraceFile=Trace_01.xml szFileVersion=1")))
        {
            run.WaitFor("BackgroundSlider/thumb", 15);

            // The wave's slider comes first. The formation's fish then enter, including one inside
            // a circle group, and fish 1003 is gone.
            string screen = run.WaitFor("1_Circle/Fish_3_9024", 15);
            Assert.Contains("Parent_Fish/Fish_1_9003", screen);
            Assert.Contains("Parent_Fish/Fish_2_9013", screen);
            Assert.Contains("Parent_Fish/Fish_9_9031", screen);
            Assert.Contains("Parent_Fish/Fish_5_9043", screen);
            Assert.DoesNotContain("Fish_15_1003", screen);
        }
    }

    [Fact]
    public void TheSettlementShowsTheServersWinAndTheCaughtFishAndItsExitLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_JieSuan");

            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            // The settlement window shows with no help window present.
            Assert.DoesNotContain("FishBase(Clone)", screen);
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_6 label=\"2\"", screen);
            Assert.Contains("UILbl_FishCounts_14 label=\"1\"", screen);
            run.Do("click Game_JS(Clone)/UIBtn_Exit");
            run.WaitGone("Game_40000106");
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
            // After exit, W 102 1 reaches the server and the player sits at desk array 0.
            run.WaitFor("UIDeskSeatArrays_0/UISprite_Player");
        }
    }

    [Fact]
    public void TheSettingsWindowKeepsTheVolumes()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            // Each slider takes the mouse x over the 1136-pixel width: 284 / 1136 = 0.25 and 852 /
            // 1136 = 0.75. Both values are kept when the window is opened again.
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("mouse 852 0");
            run.Do("click Game_Set(Clone)/UISlider_Music");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");

            run.Do("click UIBtn_GameSet");

            string screen = run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");
            Assert.Contains("Game_Set(Clone)/UISlider_Music value=0.75", screen);
        }
    }

    [Fact]
    public void TheHelpClosesFadingItsToggleKeepsItShutAtEntryAndTheMultipliersOpenTheSameWindow()
    {
        using (Run run = Play())
        {
            // Turning the toggle off keeps the help shut at entry. Close fades the window out, so
            // it is still present half a second later and only then goes.
            run.Do("click FishBase(Clone)/UIToggle_IsStartOpen");
            run.WaitFor("UIToggle_IsStartOpen toggle=False");
            run.Do("click FishBase(Clone)/UIBtn_Close");
            run.Do("wait 0.5");
            Assert.Contains("FishBase(Clone)", run.Show());
            run.WaitGone("FishBase(Clone)");

            // The multiplier button opens the same help window, with the toggle still off, and the
            // help button closes it.
            run.Do("click UIBtn_beilv");

            run.WaitFor("Parent_SecondUI/FishBase(Clone)/UIToggle_IsStartOpen toggle=False");
            run.Do("click UIBtn_Help");
            run.WaitGone("FishBase(Clone)");
        }
    }

    [Fact]
    public void AnIdlePlayerIsWarnedWithACountdownAndThenLeavesForTheDesks()
    {
        // With both idle times at 3, the countdown shows 2 and then 1, the game closes, and W 102
        // 1 reaches the server.
        using (Run run = Play(Config("iClientNotOperateTipTimes=3 iClientExitTimes=3")))
        {
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"2\"");
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"1\"");

            run.WaitGone("Game_40000106");
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("sprite=Table6_Girl_0"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}

/// <summary>The rules game 40000106's jobs rest on where it differs from its siblings: its 1136 x 640 coordinates.</summary>
public class Game40000106RuleTests
{
    private static GameManager_40000106 Manager(int deskStation)
    {
        // The seat is held in a static field, so it is set before each manager is made. A later
        // call replaces it.
        CommonBase._MyUserInfo = new SUserBaseInfo { iDeskStation = deskStation };
        return new GameObject("Game_40000106").AddComponent<GameManager_40000106>();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Vectors count as equal within 0.01 in distance.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void DesignPointsBecomeScreenPointsAndBackOnEitherSideOfTheTable()
    {
        GameManager_40000106 near = Manager(0);
        // For seat 0, real = (design − centre) × 1136 / 1440 across and × 640 / 900 up. So (1440,
        // 900) maps to (568, 320) and (360, 225) to (−284, −160), always at depth 500.
        // RealPointToScreenPoint maps back.
        Near(new Vector3(568f, 320f, 500f), near.ScreenPointToRealPoint(1440f, 900f));
        Near(new Vector3(-284f, -160f, 500f), near.ScreenPointToRealPoint(360f, 225f));
        float x = -284f, y = -160f;
        near.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);

        GameManager_40000106 far = Manager(4);
        // Seat 4 mirrors both axes, so (360, 225) maps to (284, 160) and back again.
        Near(new Vector3(284f, 160f, 500f), far.ScreenPointToRealPoint(360f, 225f));
        x = 284f;
        y = 160f;
        far.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);
    }
}
