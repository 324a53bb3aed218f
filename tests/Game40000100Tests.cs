/*
 * End-to-end tests drive game 40000100 through a Run from FishingGame.Enter, either against the
 * 40000100.txt script or against rules that Before puts ahead of it. Each test sends mouse, key,
 * click and wait commands through Do. It then checks the screen text returned by Show, WaitFor and
 * WaitGone, and the messages the client sent, read through run.Server. Catch joins locking and
 * firing for the special fish. A second class builds GameManager_40000100 components directly and
 * checks the mapping between design and screen points on both sides of the table.
 */
using System.IO;
using System.Text.RegularExpressions;
using Game_40000100;
using Game_Fish;
using StandIn;
using UnityEngine;
using Xunit;
using static FishingGame;

/// <summary>Game 40000100 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000100Tests
{
    /// <summary>
    /// The object paths below are built from these: Me is Alice's seat, Player_0, and Other is seat
    /// 1.
    /// </summary>
    private const string Game = "Game_40000100";
    private const string Me = Game + "/Parent_GameUI/Player_0";
    private const string Other = Game + "/Parent_GameUI/Player_1";
    /// <summary>
    /// These are the message codes the tests pass with 180 to run.Server to pick out Alice's shots
    /// and hits.
    /// </summary>
    private const int Shoot = 0x10000001;
    private const int Hit = 0x10000002;

    /// <summary>Alice logs in, picks the game by its name, enters its room and sits at the first desk; the config and fish have come.</summary>
    private static Run Play(string script = "40000100.txt")
    {
        return FishingGame.Enter(script, "百发百中捕鱼", "40000100", "Parent_Fish/Fish_29_1005");
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    private static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000100", rules);
    }

    /// <summary>Alice locks the fish and fires at it until the server's hit for it has come.</summary>
    private static void Catch(Run run, uint fish)
    {
        // Fish 1004 is drawn under kind 28 and every other id under 29. So Catch(1004) clicks
        // Fish_28_1004 and Catch(1005) clicks Fish_29_1005, the two fish shown on entry.
        run.Do("click Parent_Fish/Fish_" + (fish == 1004 ? 28 : 29) + "_" + fish);
        run.Do("key Space");
        // The test fails unless the hit message returned here names the fish that was clicked.
        Assert.Equal(fish, run.Server.WaitFor("W", 180, Hit, 10000).Parse<CMD_C_HitFish>().dwFishID);
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersTheirFifthCannonAndTheServersFish()
    {
        using (Run run = Play())
        {
            string screen = run.Show(Game + "/Parent_GameUI");

            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            Assert.DoesNotContain("Player_2", screen);
            // Both counts are 3, so every cannon object shown is Obj_GunTwos_5. The three seated
            // players each show one, while the empty Player_2 seat draws nothing.
            Assert.Equal(3, Count(screen, "/Parent_Gun/Obj_GunTwos_5"));
            Assert.Equal(3, Count(screen, "/Parent_Gun/Obj_GunTwos_"));
            Assert.Contains("Parent_Fish/Fish_3_1001", run.Show("Parent_Fish"));
            Assert.Contains("Parent_Fish/Fish_28_1004", run.Show("Parent_Fish"));
            // On its own Fish_3_1001 swims off within 15; the freeze test relies on this as its
            // baseline.
            run.WaitGone("Fish_3_1001", 15);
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

            // One shot at level index 0 costs 10, taking 50000 to 49990.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49990\"");
            Assert.Contains("BulletSpawnPool/Trans_Bullet_2(Clone)", run.Show());
            CMD_C_UserShoot shot = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            Assert.Equal(0, shot.byCannonLevelIndex);
            Assert.Equal(2877, shot.fAngle);

            // Minus from the lowest level, 10, wraps round to the highest, 9900.
            run.Do("click " + Me + "/UIBtn_Minus");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            // After the first shot 49990 is left, enough for five shots at 9900 (49990 − 49500 =
            // 490). So five of these six presses are sent, and the total stays at six even after
            // the half-second wait.
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            Assert.True(Coins(run, Me) < 9900);
        }
    }

    [Fact]
    public void WithFewerCoinsThanTheConfigsLimitAtEntryTheGunWarnsAndFiresNothing()
    {
        // The rule answers with a config whose only cannon level is 10 and whose
        // iClientLessMoneyTip, 60000, is above Alice's 50000.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_Fish.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=60 iClientExitTimes=10 iClientLessMoneyTip=60000")))
        {
            run.Do("key Space");

            run.WaitFor(Game + "/Parent_SecondUI/ShowMsgBox(Clone)/UILbl_Msg label=\"您的富贵豆低于60000无法进行射击！\"");
            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");
            run.WaitGone("ShowMsgBox(Clone)/UILbl_Msg");
            // Once the box is confirmed, no shot has left the client and the coins are still
            // 50000.
            Assert.Empty(run.Server.Received("W", 180, Shoot));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", run.Show());
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItAndItsCoinsFlyToTheSeat()
    {
        using (Run run = Play())
        {
            // Clicking the fish locks onto it, so the bullet that Space fires goes to
            // Fish_15_1003.
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("key Space");

            CMD_C_HitFish hit = run.Server.WaitFor("W", 180, Hit, 10000).Parse<CMD_C_HitFish>();
            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            // 50140 is 50000, less one 10-coin shot, plus the 150 that the money animation shows;
            // fifteen Money10Assets clones fly for this catch.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            Assert.Equal(15, Count(run.WaitFor("GoldSpawnPool/Money10Assets(Clone)"), "Money10Assets(Clone)"));
            run.WaitGone("Fish_15_1003");
            run.WaitGone("Money10Assets(Clone)");
            run.WaitFor("Parent_MoneyAnimations_0/Pre_MoneyAniDown(Clone)/UILbl_Money label=\"150\"");
        }
    }

    [Fact]
    public void TheSeatsPlusAndMinusButtonsChangeTheLevelThatTheNextShotCarries()
    {
        using (Run run = Play())
        {
            // Add takes the level from 10 to 20 to 50. A shot at 20 carries index 1 and costs 20
            // (50000 to 49980), and two Minus clicks from 20 pass 10 and wrap to 9900.
            run.Do("click " + Me + "/UIBtn_Add");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            run.Do("click " + Me + "/UIBtn_Add");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"50\"");
            run.Do("click " + Me + "/UIBtn_Minus");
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
            // With locking turned off, clicking a fish swaps in UIBtn_Lock and sends no lock
            // message, which the Single check below confirms.
            run.Do("click UIBtn_CancelLock");
            run.Do("click Parent_Fish/Fish_15_1003");
            Assert.Contains("UIBtn_Lock", run.WaitGone("UIBtn_CancelLock"));
            run.Do("click UIBtn_Lock");
            run.WaitFor("UIBtn_CancelLock");

            run.Do("click Parent_Fish/Fish_15_1003");

            // The lock message carries the fish id and btLock 1. Escape later sends a second one
            // with btLock 0 and hides the aim.
            CMD_C_LockFish locked = run.Server.WaitFor("W", 180, 0x10000009).Parse<CMD_C_LockFish>();
            Assert.Equal(1003u, locked.dwFishID);
            Assert.Equal(1, locked.btLock);
            string screen = run.WaitFor(Me + "/Trans_Aim sprite=Aim_Green");
            Assert.Contains(Me + "/Obj_ShotTarget/Fish_15_1003", screen);
            Assert.Single(run.Server.Received("W", 180, 0x10000009));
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
            // Alice fires once. Seat 1's label reaches 8990 and its bullet joins hers in the pool,
            // while Alice pays only her own 10.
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

            // No power sprite shows at first. After five shots Alice's seat and seat 1 show
            // different power sprites, and her next shot is a blue bullet.
            Space(run, 5);

            string screen = run.WaitFor(Me + "/UISprite_Power sprite=UI_Game_Nengliangpao");
            Assert.Contains(Other + "/UISprite_Power sprite=Icon_Zhonglipao", screen);
            Space(run, 1);
            run.WaitFor("BulletSpawnPool/Trans_BulletBlue_2(Clone)");
        }
    }

    [Fact]
    public void AFreezeFishStopsEveryFishForTheConfigsSeconds()
    {
        using (Run run = Play())
        {
            // The freeze particle is gone after six seconds. Fish_3_1001, which otherwise leaves
            // within 15 of entry, is still there at that point and only then swims off.
            Catch(run, 1004);

            run.WaitFor("Parent_FirstUI/Particle_Ding(Clone)");
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50190\"", run.Show());
            run.Do("wait 6");
            Assert.DoesNotContain("Particle_Ding(Clone)", run.Show());
            Assert.Contains("Fish_3_1001", run.Show("Parent_Fish"));
            run.WaitGone("Fish_3_1001", 15);
        }
    }

    [Fact]
    public void ABombFishKillsEveryFishOnTheScreen()
    {
        using (Run run = Play())
        {
            // The bomb catch raises the coins to 50490 and shows thunder and particles, and every
            // Fish_ object must be gone within 5.
            Catch(run, 1005);

            string screen = run.WaitFor(Me + "/UILbl_LeftBullet label=\"50490\"");
            Assert.Contains("ThunderSpawnPool/Trans_Thunder", screen);
            Assert.Contains("Parent_FirstUI/Particle_", screen);
            run.WaitGone("Parent_Fish/Fish_", 5);
        }
    }

    [Fact]
    public void ASceneChangePlaysTheWaveThenTheFormationOfTheXmlFileEnters()
    {
        // This rule keeps sending CMD_S_ChangeScene with Trace_01.xml. The slider thumb marks the
        // wave, and the formation fish with ids in the 9000s replace Fish_15_1003.
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_Fish.CMD_S_ChangeScene \\\n"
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
    public void TheSettlementShowsTheServersWinAndTheCaughtFishByKindAndItsExitLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            // The settlement shows the server's 1200 win beside the 50000 balance and a count per
            // fish kind. Its Exit leaves the game, brings back the desks and sends the same 102 1
            // message as the exit button.
            run.Do("click UIBtn_JieSuan");

            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_27 label=\"1\"", screen);
            Assert.Contains("UILbl_FishCounts_30 label=\"2\"", screen);
            run.Do("click Game_JS(Clone)/UIBtn_Exit");
            run.WaitGone(Game);
            run.WaitFor("UIDeskSeatArrays_0");
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }

    [Fact]
    public void TheSettingsWindowKeepsTheVolumesAndTheMultipliersWindowOpensAndCloses()
    {
        using (Run run = Play())
        {
            // The background slider starts at 1. Clicking it with the mouse at x 284, a quarter of
            // the 1136 used with the mouse earlier, sets 0.25, and reopening the window still
            // shows 0.25.
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");

            // The multipliers window opens in Parent_SecondUI with the settings window closed, and
            // the same button closes it again.
            run.Do("click UIBtn_BeiLV");

            Assert.DoesNotContain("Game_Set(Clone)", run.WaitFor("Parent_SecondUI/Game_Help(Clone)/UIBtn_Close"));
            run.Do("click UIBtn_BeiLV");
            run.WaitGone("Game_Help(Clone)");
        }
    }

    [Fact]
    public void TheShopButtonOpensTheHallsShop()
    {
        using (Run run = Play())
        {
            run.Do("click " + Game + "/Parent_GameUI/UIBtn_Shop");

            run.WaitFor(Game + "/Parent_SecondUI/Hall_Shop(Clone)/Parent_ShopItem/Pre_ShopItem(Clone)");
        }
    }

    [Fact]
    public void TheExitButtonAsksAndOnConfirmLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            // The confirm text shows while the game is still up; only Confirm removes the game and
            // sends 102 1.
            run.Do("click UIBtn_GameExit");
            run.WaitFor("确定要退出游戏吗？");
            Assert.Contains(Game, run.Show());

            run.Do("click ShowMsgBox(Clone)/UIBtn_Confirm");

            run.WaitGone(Game);
            run.WaitFor("UIDeskSeatArrays_0");
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }

    [Fact]
    public void AHitOnAFishNoLongerInTheSeaStillPaysTheSeatAndCastsTheNetWhereTheServerSays()
    {
        // The rule sends a hit on seat 1 for fish 77, with score 300 and net point 720, 450. No
        // such fish is in the sea, yet seat 1's label rises to 9300 and a net is cast, while
        // Alice's coins stay at 50000.
        using (Run run = Play(Before("W every 3 after 180 1 until 102 1: 180 0x20000002 0 Game_Fish.CMD_S_HitFish wChairID=1 \\\n"
            + "    dwFishID=77 btFishKind=5 iFishScore=300 nCaptureNetX=720 nCaptureNetY=450")))
        {
            string screen = run.WaitFor(Other + "/UILbl_LeftBullet label=\"9300\"", 10);

            Assert.Contains("NetSpawnPool/Trans_Net_2(Clone)", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
        }
    }
}

/// <summary>The rule game 40000100's nets and hits rest on: its coordinates, with the depth the net is drawn at.</summary>
public class Game40000100RuleTests
{
    /// <summary>
    /// The shared static user info is written first, so each manager is made for the given desk
    /// station; each call overwrites the one before.
    /// </summary>
    private static GameManager_40000100 Manager(int deskStation)
    {
        CommonBase._MyUserInfo = new SUserBaseInfo { iDeskStation = deskStation };
        return new GameObject("Game_40000100").AddComponent<GameManager_40000100>();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Vectors count as equal within 0.01 units, and a failure message shows both of them.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void DesignPointsBecomeScreenPointsAtTheGivenDepthAndBackOnEitherSideOfTheTable()
    {
        GameManager_40000100 near = Manager(0);
        // At desk station 0, screen point 360, 225 maps to -200, -120 at the given depth, or at
        // depth 500 when no depth is given. RealPointToScreenPoint maps the point back in place
        // through its ref arguments.
        Near(new Vector3(-200f, -120f, -400f), near.ScreenPointToRealPoint(360f, 225f, -400f));
        Near(new Vector3(-200f, -120f, 500f), near.ScreenPointToRealPoint(360f, 225f));
        float x = -200f, y = -120f;
        near.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);

        GameManager_40000100 far = Manager(4);
        // At station 4 the same screen point lands on the mirrored 200, 120, and the way back
        // again gives 360, 225.
        Near(new Vector3(200f, 120f, -400f), far.ScreenPointToRealPoint(360f, 225f, -400f));
        x = 200f;
        y = 120f;
        far.RealPointToScreenPoint(ref x, ref y);
        Assert.Equal(360f, x, 3);
        Assert.Equal(225f, y, 3);
    }
}
