/*
 * Runs game 40000110 end to end against its script. Play enters through FishingGame.Enter with the
 * game's display name and id, and Before prepends rules that answer first. Each test then acts
 * through run.Do and checks the printed scene and the messages the server received. The message
 * ids are constants, so waits and counts share them, and BombList turns a bomb report into the
 * bomb's id and the ids listed after it. In the idle test the program quits instead of returning
 * to the desks. The rule test lays out its own fish with Trace and answers the client's hit with a
 * bomb of kind 23.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Game_Fish;
using StandIn;
using Xunit;
using static FishingGame;

/// <summary>Game 40000110 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000110Tests
{
    /// <summary>
    /// Own and neighbouring seat paths under the game UI, used as prefixes in the checks.
    /// </summary>
    private const string Me = "Game_40000110/Parent_GameUI/Player_0";
    private const string Other = "Game_40000110/Parent_GameUI/Player_1";
    /// <summary>
    /// Message ids under main id 180 for a shot, a hit, a lock and the bomb report.
    /// </summary>
    private const int Shoot = 0x10000001;
    private const int Hit = 0x10000002;
    private const int Lock = 0x10000009;
    private const int Bomb = 0x1000000D;

    /// <summary>Alice logs in, picks the game by its name, enters its room and sits at the first desk; the config and the fish have come.</summary>
    internal static Run Play(string script = "40000110.txt", string fish = "Parent_Fish/Fish_15_1003")
    {
        return FishingGame.Enter(script, "西游捕鱼", "40000110", fish);
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    internal static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000110", rules);
    }

    /// <summary>The bomb fish that the client reported (CMD_C_PartBombKilledList) and the ids of the fish listed after it.</summary>
    private static (uint, List<uint>) BombList(Received received)
    {
        // Parses the fixed start of the body, then reads nListCount ids of 4 bytes each from
        // offset 6. The length check after the loop fails when the body has more or fewer bytes
        // than the count needs, for example exactly 10 for count 1.
        Game_40000110.CMD_C_PartBombKilledList list = received.Parse<Game_40000110.CMD_C_PartBombKilledList>();
        List<uint> ids = new List<uint>();
        for (int i = 0; i < list.nListCount; i++)
        {
            ids.Add(BitConverter.ToUInt32(received.Body, 6 + i * 4));
        }
        Assert.Equal(6 + list.nListCount * 4, received.Body.Length);
        return (list.dwBombFishID, ids);
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersAndTheServersFishSwimAcross()
    {
        using (Run run = Play())
        {
            // Printing only the game UI keeps the fish out of these checks; the fish are waited
            // for separately.
            string screen = run.Show("Game_40000110/Parent_GameUI");

            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Me + "/MoneyTeam/GoldBox sprite=UI_PlayerGoldBox_0", screen);
            Assert.Contains(Me + "/Parent_Gun/Obj_Gun_Two", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            Assert.DoesNotContain("Player_2", screen);
            // Finding 1001 on the screen where 1004 appeared shows both entered. 1001 later swims
            // off while 1007 is still present.
            Assert.Contains("Parent_Fish/Fish_3_1001", run.WaitFor("Parent_Fish/Fish_20_1004"));
            run.WaitGone("Fish_3_1001", 15);
            Assert.Contains("Fish_2_1007", run.Show("Parent_Fish"));
        }
    }

    [Fact]
    public void FiringTowardTheMouseCostsTheCannonsValueAndWithTooFewCoinsNothingIsFired()
    {
        using (Run run = Play())
        {
            // The corner aim and short wait fix the angle sent, which is 2890 in this game.
            run.Do("mouse 1136 640");
            run.Do("wait 0.1");
            run.Do("key Space");

            // 50000 less the 10 of the first cannon value.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49990\"");
            Assert.Contains("BulletSpawnPool/Trans_Bullet_2(Clone)", run.Show());
            CMD_C_UserShoot shot = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            Assert.Equal(0, shot.byCannonLevelIndex);
            Assert.Equal(2890, shot.fAngle);

            // At 9900 a shot, 49990 pays for five shots (49500) and leaves 490, so the sixth press
            // sends nothing. With the first shot the count stays at six.
            run.Do("key Home");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            // 490 in the trace above.
            Assert.True(Coins(run, Me) < 9900);
        }
    }

    [Fact]
    public void BelowTheCoinsTheServerSetsForFiringTheMessageBoxSaysSoAndNothingIsFired()
    {
        // The prepended config sets 60000 as the least coins for firing, more than the 50000 held.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000110.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=60 iClientExitTimes=10 iClientLessMoneyTip=60000")))
        {
            run.Do("key Space");

            run.WaitFor("Game_40000110/Parent_SecondUI/ShowMsgBox(Clone)/UILbl_Msg label=\"您的富贵豆低于60000无法进行射击！\"");
            // The wait gives a late shot time to arrive before checking that none came.
            run.Do("wait 0.5");
            Assert.Empty(run.Server.Received("W", 180, Shoot));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", run.Show());
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItAndItsCoinsFlyToTheSeat()
    {
        using (Run run = Play())
        {
            // A click locks fish 1003. The hit message names it with net X 900 and is waited for
            // with a limit of 10000.
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("key Space");

            CMD_C_HitFish hit = run.Server.WaitFor("W", 180, Hit, 10000).Parse<CMD_C_HitFish>();
            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            // 49990 + 150 = 50140. This game's money animation sits under Parent_MoneyAnimations_2
            // and shows the 150.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            run.WaitFor("Parent_MoneyAnimations_2/MoneyAnimation_2(Clone)/UILbl_Money label=\"150\"");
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
            // The right button takes 10 to 20, Period takes it to 50 and Minus back to 20. The
            // next shot carries index 1 and costs 20, so 50000 - 20 = 49980.
            run.Do("click " + Me + "/rightbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            run.Do("key Period");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"50\"");
            run.Do("key Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");

            run.Do("key Space");

            Assert.Equal(1, run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>().byCannonLevelIndex);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49980\"");
            // Two left clicks go 20 to 10 to 9900, wrapping to the top value.
            run.Do("click " + Me + "/leftbutton");
            run.Do("click " + Me + "/leftbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            // Only the own seat has cannon buttons.
            Assert.DoesNotContain(Other + "/rightbutton", run.Show());
        }
    }

    [Fact]
    public void LockingAFishShowsTheAimOnItAndTheLockButtonReleasesIt()
    {
        using (Run run = Play())
        {
            // Here a plain click locks at once with btLock 1, and the aim's target shows as
            // Fish_15_0 rather than the fish id.
            run.Do("click Parent_Fish/Fish_15_1003");

            CMD_C_LockFish locked = run.Server.WaitFor("W", 180, Lock).Parse<CMD_C_LockFish>();
            Assert.Equal(1003u, locked.dwFishID);
            Assert.Equal(1, locked.btLock);
            string screen = run.WaitFor(Me + "/Trans_Aim sprite=Aim_Green");
            Assert.Contains(Me + "/Obj_ShotTarget/Fish_15_0", screen);

            // The lock button releases the lock: the aim goes, a second lock message carries
            // btLock 0, and the cancel button is shown.
            run.Do("click UIBtn_LoackFish");

            run.WaitGone(Me + "/Trans_Aim");
            Assert.Equal(0, Nth(run, Lock, 2).Parse<CMD_C_LockFish>().btLock);
            Assert.Contains("UIBtn_CancelLockFish", run.Show());
            // A fish click after the release sends no third lock message within half a second.
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("wait 0.5");
            Assert.Equal(2, run.Server.Received("W", 180, Lock).Count);
        }
    }

    [Fact]
    public void AnotherPlayersShotFromTheServerFiresFromTheirSeat()
    {
        using (Run run = Play())
        {
            run.Do("key Space");

            // The next seat's fire arrives from the server: its coins drop to 8990 and its bullet
            // joins the own one.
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

            // The power sprite appears on both seats after five presses, and a sixth shot fires a
            // blue bullet.
            Space(run, 5);

            string screen = run.WaitFor(Me + "/UISprite_Power sprite=UI_Game_Nengliangpao");
            Assert.Contains(Other + "/UISprite_Power", screen);
            Space(run, 1);
            run.WaitFor("BulletSpawnPool/Trans_BulletBlue_2(Clone)");
        }
    }

    [Fact]
    public void ABombFishReportsTheSmallFishAroundItAndTheServersAnswerKillsThem()
    {
        using (Run run = Play())
        {
            // Locking bomb fish 1004 and firing makes the client report it. 1005 is listed, while
            // the bomb, 1006 and 1007 are not.
            run.Do("click Parent_Fish/Fish_20_1004");
            run.Do("key Space");

            (uint bomb, List<uint> ids) = BombList(run.Server.WaitFor("W", 180, Bomb, 10000));
            Assert.Equal(1004u, bomb);
            Assert.Contains(1005u, ids);
            Assert.DoesNotContain(1004u, ids);
            Assert.DoesNotContain(1006u, ids);
            Assert.DoesNotContain(1007u, ids);
            // 49990 + 300 = 50290; the animation shows 300 and nine coin icons fly.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50290\"");
            run.WaitFor("Parent_MoneyAnimations_2/MoneyAnimation_2(Clone)/UILbl_Money label=\"300\"");
            Assert.Equal(9, Count(run.WaitFor("GoldSpawnPool/Money5Assets(Clone)"), "Money5Assets(Clone)"));
            // By the time 1005 leaves the bomb has gone too, while 1006 of kind 16 stays.
            string screen = run.WaitGone("Fish_2_1005");
            Assert.DoesNotContain("Fish_20_1004", screen);
            Assert.Contains("Parent_Fish/Fish_16_1006", screen);
        }
    }

    [Fact]
    public void ASceneChangePlaysTheWaveThenTheFormationOfTheXmlFileEnters()
    {
        // From the entry message until 102 1 is sent, this rule changes the scene every 6 to
        // formation file Trace_01.xml. Here the scene change type comes from Game_Fish.
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_Fish.CMD_S_ChangeScene \\\n"
            + "    CureSeaSceneKind=1 szTraceFile=Trace_01.xml szFileVersion=1")))
        {
            run.WaitFor("BackgroundSlider/thumb", 15);

            // After the wave the circle group and the formation's other fish are on screen, and
            // fish 1003 has been cleared.
            string screen = run.WaitFor("1_Circle/Fish_3_9024", 15);
            Assert.Contains("Parent_Fish/Fish_1_9003", screen);
            Assert.Contains("Parent_Fish/Fish_2_9013", screen);
            Assert.Contains("Parent_Fish/Fish_9_9031", screen);
            Assert.Contains("Parent_Fish/Fish_4_9043", screen);
            Assert.DoesNotContain("Fish_15_1003", screen);
        }
    }

    [Fact]
    public void TheSettlementShowsTheServersWinAndItsExitLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_JieSuan");

            // The window shows the script's win of 1200, the 50000 coins and a count per fish
            // kind.
            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_6 label=\"2\"", screen);
            Assert.Contains("UILbl_FishCounts_19 label=\"1\"", screen);
            run.Do("click Game_JS(Clone)/UIBtn_Close");
            run.WaitGone("Game_JS(Clone)");
            // Escape reopens the settlement window, whose exit button leaves the game and sends
            // 102 1.
            run.Do("key Escape");
            run.WaitFor("Game_JS(Clone)/UIBtn_Exit");
            run.Do("click Game_JS(Clone)/UIBtn_Exit");
            run.WaitGone("Game_40000110");
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
            // By then exactly two messages of id 0x10000003 must have been received.
            Assert.Equal(2, run.Server.Received("W", 180, 0x10000003).Count);
        }
    }

    [Fact]
    public void TheSettingsWindowKeepsTheVolumesAndTheMultipliersWindowOpensAndCloses()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            // 284 is a quarter of the 1136-wide screen, and the reopened window keeps 0.25.
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");

            run.Do("click UIBtn_GameSet");

            run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");
            run.Do("click UIBtn_beilv");
            // The multiplier window replaces the settings window instead of opening over it.
            Assert.DoesNotContain("Game_Set(Clone)", run.WaitFor("Game_FishBase(Clone)/UIBtn_Close"));
            run.Do("click Game_FishBase(Clone)/UIBtn_Close");
            run.WaitGone("Game_FishBase(Clone)");
        }
    }

    [Fact]
    public void TheHallsMarqueeForThisGameRunsInsideTheGame()
    {
        using (Run run = Play())
        {
            // Waits, with a limit of 20, for any marquee line. The line must be this game's
            // message with 10000 and must appear in the in-game marquee, not in the hall's group.
            string screen = run.WaitFor("Obj_ZouMaDeng/UILbl_ZouMaDeng label=", 20);

            Assert.Contains("label=\"[ffffff]恭喜玩家[-][ffff00]Alice[-][ffffff]在西游捕鱼中赢得10000富贵豆！[-]\"", screen);
            Assert.DoesNotContain("Obj_ZouMaDengGroup/UILbl_MaqMsg", screen);
        }
    }

    [Fact]
    public void AnIdlePlayerIsWarnedWithACountdownAndThenTheProgramQuits()
    {
        // The config sets 3 for the idle warning and 3 for the exit, so the countdown shows 2 and
        // 1.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000110.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=3 iClientExitTimes=3")))
        {
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"2\"");
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"1\"");

            // Polls up to 50 times at 100 ms, 5 seconds in all, for the quit screen.
            for (int i = 0; i < 50 && run.Show() != "the program has quit"; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal("the program has quit", run.Show());
            Assert.Contains("Application.Quit", run.Log);
            // Quitting sends neither the leave message 102 1 nor any 0x10000003 message.
            Assert.Empty(run.Server.Received("W", 102, 1));
            Assert.Empty(run.Server.Received("W", 180, 0x10000003));
        }
    }
}

/// <summary>The rule game 40000110's bomb fish rests on: which fish around it the client reports.</summary>
public class Game40000110RuleTests
{
    [Fact]
    public void TheSmallerBombReportsOnlyKindsUpToTenWithin450()
    {
        // One kind 23 bomb at (300, 200) with three fish around it. Kind 2 fish 1005 at (500, 280)
        // is about 215 design units away (about 168 on a 1136 x 640 screen). Kind 12 fish 1006 is
        // near but above kind 10. Kind 2 fish 1007 is 634 away (about 500). The second rule
        // answers the hit on 1004 with kind 23.
        string script = Game40000110Tests.Before("W 180 1: 180 2 0 Game_Fish.CMD_S_GameScene; 180 0x20000008 0 " + Trace(23, 1004, 300, 200)
            + " + " + Trace(2, 1005, 500, 280) + " + " + Trace(12, 1006, 400, 330) + " + " + Trace(2, 1007, 934, 200) + "\n"
            + "W 180 0x10000002 Game_Fish.CMD_C_HitFish dwFishID=1004: 180 0x20000002 0 Game_40000110.CMD_S_HitFish dwFishID=1004 btFishKind=23");
        using (Run run = Game40000110Tests.Play(script, "Parent_Fish/Fish_2_1007"))
        {
            run.Do("click Parent_Fish/Fish_23_1004");
            run.Do("key Space");

            // Waits, with a limit of 10000, for the report; it must list only 1005, at offset 6.
            Received received = run.Server.WaitFor("W", 180, 0x1000000D, 10000);

            Game_40000110.CMD_C_PartBombKilledList list = received.Parse<Game_40000110.CMD_C_PartBombKilledList>();
            Assert.Equal(1004u, list.dwBombFishID);
            Assert.Equal(1, list.nListCount);
            Assert.Equal(1005u, BitConverter.ToUInt32(received.Body, 6));
        }
    }

    /// <summary>A fish of this kind and id at this point of the 1440 x 900 design space, drifting left slowly.</summary>
    private static string Trace(int kind, int id, int x, int y)
    {
        // Both points share y, so each fish moves level from its start toward x = -100 past the
        // left edge.
        return "Game_40000110.CMD_S_FishTrace btFishKind=" + kind + " dwFishID=" + id + " nInitCount=2 + Game_Fish.FishTracePoint nInitX=" + x
            + " nInitY=" + y + " nSpead=1 + Game_Fish.FishTracePoint nInitX=-100 nInitY=" + y + " nSpead=1";
    }
}
