using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Game_40000104;
using StandIn;
using Xunit;
using static FishingGame;

/// <summary>Game 40000104 (fishing) from the desk: each job of the game, run against the game's script.</summary>
public class Game40000104Tests
{
    /// <summary>
    /// Seat 0's UI path is the test's own seat: only it carries the cannon buttons. Seat 1's path
    /// is another player's seat, filled by the script.
    /// </summary>
    private const string Me = "Game_40000104/Parent_GameUI/Player_0";
    private const string Other = "Game_40000104/Parent_GameUI/Player_1";
    /// <summary>
    /// Assist ids looked up, together with main id 180, in the list of messages the server
    /// received.
    /// </summary>
    private const int Shoot = 0x10000001;
    private const int Hit = 0x10000002;
    private const int Lock = 0x10000009;

    /// <summary>Alice logs in, picks the game by its name, its room and the first seat; the game's config and the fish have come.</summary>
    internal static Run Play(string script = "40000104.txt", string fish = "Fish_15_1003")
    {
        // The last argument is the fish path that entry is given. Tests built on Still pass one of
        // their own still fish here in place of the default fish 1003.
        return FishingGame.Enter(script, "大海寻宝", "40000104", "Parent_Fish/" + fish);
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    private static string Before(string rules)
    {
        return FishingGame.RulesBefore("40000104", rules);
    }

    /// <summary>A script whose entry sends these fish, standing still at their design points: (kind, id, x, y).</summary>
    internal static string Still(params (int kind, int id, int x, int y)[] fish)
    {
        // The rule answers the client's W 180 1 with a game scene, then one message whose fish
        // traces are joined by " + ". Each fish gets base multiple 50 and only two trace points,
        // 10 apart in x. For example, (25, 2001, 720, 450) runs from 720 to 730 at y 450.
        return Before("W 180 1: 180 2 0 Game_40000104.CMD_S_GameScene; 180 0x20000008 0 " + string.Join(" + ", fish.Select(f =>
            "Game_40000104.CMD_S_FishTrace btFishKind=" + f.kind + " dwFishID=" + f.id + " iBaseMul=50 nInitCount=2 + Game_40000104.FishTracePoint nInitX="
            + f.x + " nInitY=" + f.y + " + Game_40000104.FishTracePoint nInitX=" + (f.x + 10) + " nInitY=" + f.y)));
    }

    /// <summary>Locks the fish by clicking it and fires one bullet at it; returns the hit as the server received it.</summary>
    internal static CMD_C_HitFish Catch(Run run, string fish)
    {
        // The click locks the fish first, so the bullet fired by Space follows it and the hit is
        // for that fish.
        run.Do("click Parent_Fish/" + fish);
        run.Do("key Space");
        // Waits for the hit message on main id 180 with the Hit assist id, giving the wait a limit
        // of 10000.
        return run.Server.WaitFor("W", 180, Hit, 10000).Parse<CMD_C_HitFish>();
    }

    /// <summary>The fish ids after a list's header in a message body.</summary>
    internal static List<uint> Ids(byte[] body, int header, int size)
    {
        List<uint> ids = new List<uint>();
        // Reads each whole entry of size bytes from header onward, taking its first four bytes as
        // the id in BitConverter's machine byte order. A trailing partial entry is skipped. For
        // example, a 16-byte body with header 1 and size 5 yields ids at offsets 1, 6 and 11,
        // since 11 + 5 = 16 still fits.
        for (int i = header; i + size <= body.Length; i += size)
        {
            ids.Add(BitConverter.ToUInt32(body, i));
        }
        return ids;
    }

    [Fact]
    public void EnteringShowsTheSeatedPlayersTheirCannonsAndTheServersFishSwimAcross()
    {
        using (Run run = Play())
        {
            string screen = run.Show("Game_40000104/Parent_GameUI");

            // The own seat shows its balance of 50000 and has the level buttons. Seat 1 has no
            // buttons, and the empty seat 2 is not drawn at all.
            Assert.Contains(Me + "/UILbl_NickName label=\"Alice\"", screen);
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", screen);
            Assert.Contains(Me + "/Parent_Gun/Obj_Gun_Two", screen);
            Assert.Contains(Me + "/rightbutton", screen);
            Assert.Contains(Other + "/UILbl_NickName label=\"渔夫\"", screen);
            Assert.DoesNotContain(Other + "/rightbutton", screen);
            Assert.Contains("Player_4/UILbl_NickName label=\"海鸥\"", screen);
            Assert.DoesNotContain("Player_2", screen);
            // Fish 1001 is still on screen when 1005 arrives. It then swims off within 15, while
            // 1004 is still there.
            Assert.Contains("Parent_Fish/Fish_3_1001", run.WaitFor("Parent_Fish/Fish_30_1005"));
            run.WaitGone("Fish_3_1001", 15);
            Assert.Contains("Fish_17_1004", run.Show("Parent_Fish"));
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

            // Home jumps straight to the top level, 9900.
            run.Do("key Home");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            // 49990 − 5 × 9900 = 490, so five of the six presses fire and the sixth is refused.
            // Counting the first shot, that makes exactly six shoot messages, and the count is
            // checked again after half a second so no late one slips in.
            Space(run, 6);

            Assert.NotNull(Nth(run, Shoot, 6));
            run.Do("wait 0.5");
            Assert.Equal(6, run.Server.Received("W", 180, Shoot).Count);
            Assert.True(Coins(run, Me) < 9900);
        }
    }

    [Fact]
    public void BelowTheTablesLeastCoinsAShotOnlyShowsTheNote()
    {
        // The config rule answers W 150 1 with iClientLessMoneyTip at 100000, above the starting
        // 50000, so the first shot is refused.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000104.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=60 iClientExitTimes=10 iClientLessMoneyTip=100000")))
        {
            run.Do("key Space");

            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"您的富贵豆低于100000无法进行射击！\"");
            run.Do("wait 0.3");
            Assert.Empty(run.Server.Received("W", 180, Shoot));
            Assert.Contains(Me + "/UILbl_LeftBullet label=\"50000\"", run.Show());
        }
    }

    [Fact]
    public void ABulletThatReachesALockedFishKillsItWhichFliesToTheSeatWithItsScore()
    {
        using (Run run = Play())
        {
            // 50000 − 10 for the shot + 150 for the fish = 50140, and the money animation on seat
            // 0's row shows the 150.
            CMD_C_HitFish hit = Catch(run, "Fish_15_1003");

            Assert.Equal(1003u, hit.dwFishID);
            Assert.Equal(900, hit.nCaptureNetX);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50140\"");
            run.WaitFor("Parent_MoneyAnimations_0/MoneyAnimation_2(Clone)/UILbl_Money label=\"150\"");
            run.WaitGone("Fish_15_1003");
        }
    }

    [Fact]
    public void TheCannonButtonsChangeTheLevelAndTheArrowKeysTurnTheGunThatTheNextShotsCarry()
    {
        using (Run run = Play())
        {
            // Levels wrap both ways: 20 down to 10, 10 down to 9900, and up from 9900 to 10 and
            // then 20.
            run.Do("click " + Me + "/rightbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");
            run.Do("click " + Me + "/leftbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"10\"");
            run.Do("click " + Me + "/leftbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"9900\"");
            run.Do("click " + Me + "/rightbutton");
            run.Do("click " + Me + "/rightbutton");
            run.WaitFor(Me + "/UILbl_GunLevel label=\"20\"");

            // Each turn is given time to finish before Space, so the shot carries the turned angle
            // and not the one toward the mouse.
            run.Do("key LeftArrow 1");
            run.Do("wait 1.2");
            run.Do("key Space");
            CMD_C_UserShoot left = run.Server.WaitFor("W", 180, Shoot).Parse<CMD_C_UserShoot>();
            run.Do("key RightArrow 2");
            run.Do("wait 2.2");
            run.Do("key Space");
            CMD_C_UserShoot right = Nth(run, Shoot, 2).Parse<CMD_C_UserShoot>();

            Assert.Equal(1, left.byCannonLevelIndex);
            Assert.InRange(left.fAngle, 390, 410);
            Assert.InRange(right.fAngle, 3190, 3210);
            // Two shots at level 20: 50000 − 20 − 20 = 49960.
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"49960\"");
        }
    }

    [Fact]
    public void AClickedFishIsLockedWTakesTheBiggestAndSTheRedWhileHeldAndLockingCanBeTurnedOff()
    {
        using (Run run = Play())
        {
            // A click sends a lock with btLock 1 for that fish. The green aim and fish kind 15's
            // card then show on the own seat.
            run.Do("click Parent_Fish/Fish_15_1003");
            CMD_C_LockFish clicked = run.Server.WaitFor("W", 180, Lock).Parse<CMD_C_LockFish>();
            Assert.Equal((1003u, (byte)1), (clicked.dwFishID, clicked.btLock));
            string screen = run.WaitFor(Me + "/Trans_Aim sprite=Aim_Green");
            Assert.Contains(Me + "/Obj_ShotTarget/LockFish_card sprite=Fish_Lock15", screen);
            // Escape sends a release (btLock 0) for the same fish and also brings up the
            // settlement window. That window is closed before the keys are tried.
            run.Do("key Escape");
            run.WaitGone(Me + "/Trans_Aim");
            CMD_C_LockFish released = Nth(run, Lock, 2).Parse<CMD_C_LockFish>();
            Assert.Equal((1003u, (byte)0), (released.dwFishID, released.btLock));
            run.WaitFor("Game_JS(Clone)/UIBtn_Close");
            run.Do("click Game_JS(Clone)/UIBtn_Close");

            // Holding W locks fish 1004, the kind-17 fish. Holding S locks the red fish 1005.
            // Letting either key go clears the aim and sends a release, so lock messages three to
            // six run lock, release, lock, release.
            run.Do("key W 2");
            run.WaitFor(Me + "/Obj_ShotTarget/LockFish_card sprite=Fish_Lock17");
            Assert.Equal(1004u, Nth(run, Lock, 3).Parse<CMD_C_LockFish>().dwFishID);
            run.WaitGone(Me + "/Trans_Aim");
            Assert.Equal(0, Nth(run, Lock, 4).Parse<CMD_C_LockFish>().btLock);
            run.Do("key S 2");
            run.WaitFor(Me + "/Obj_ShotTarget/Fish_30_1005");
            CMD_C_LockFish red = Nth(run, Lock, 5).Parse<CMD_C_LockFish>();
            Assert.Equal((1005u, (byte)1), (red.dwFishID, red.btLock));
            run.WaitGone(Me + "/Trans_Aim");
            Assert.Equal(0, Nth(run, Lock, 6).Parse<CMD_C_LockFish>().btLock);

            // The lock button turns locking off: a click on a fish then sends nothing, so the
            // count stays at six. The cancel button turns locking back on.
            run.Do("click UIBtn_LoackFish");
            run.WaitFor("UIBtn_CancelLockFish");
            run.Do("click Parent_Fish/Fish_15_1003");
            run.Do("wait 0.3");
            Assert.Equal(6, run.Server.Received("W", 180, Lock).Count);
            run.Do("click UIBtn_CancelLockFish");
            run.WaitFor("UIBtn_LoackFish");
        }
    }

    [Fact]
    public void AnotherPlayersShotFromTheServerFiresFromTheirSeat()
    {
        using (Run run = Play())
        {
            // The script answers the own shot with a shot from seat 1. That seat's balance drops
            // to 8990 and two bullets fly, while the own balance shows only its own cost.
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

            // After five own shots the energy message arrives. Seat 0 and seat 1 then show
            // different power sprites, and the next own bullet is the blue one.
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
        // The rule repeats every 6 from the first W 180 1 until W 102 1, each time sending scene 1
        // with the trace file Trace_01.xml.
        using (Run run = Play(Before("W every 6 after 180 1 until 102 1: 180 0x20000007 0 Game_40000104.CMD_S_ChangeScene \\\n"
            + "    CureSeaSceneKind=1 szTraceFile=Trace_01.xml szFileVersion=1")))
        {
            // The wave's slider comes first. The formation's fish follow, numbered from 9000
            // upward and including one inside a circle group, and the earlier fish 1003 is gone.
            run.WaitFor("BackgroundSlider/thumb", 15);

            string screen = run.WaitFor("Parent_Fish/Fish_5_9043", 15);
            Assert.Contains("1_Circle/Fish_3_9024", screen);
            Assert.Contains("Parent_Fish/Fish_1_9003", screen);
            Assert.Contains("Parent_Fish/Fish_2_9013", screen);
            Assert.Contains("Parent_Fish/Fish_9_9031", screen);
            Assert.DoesNotContain("Fish_15_1003", screen);
        }
    }

    [Fact]
    public void AFormationsSceneStateShowsItsNoteAndClearsTheSea()
    {
        // A repeated game scene with btStatus=1 brings up the formation note. After a short wait,
        // no fish objects are left under Parent_Fish.
        using (Run run = Play(Before("W every 3 after 180 1 until 102 1: 180 2 0 Game_40000104.CMD_S_GameScene btStatus=1")))
        {
            run.WaitFor("Obj_YuZhenNote", 10);
            run.Do("wait 0.1");

            Assert.DoesNotContain("Parent_Fish/Fish_", run.Show());
        }
    }

    [Fact]
    public void TheSettlementShowsTheServersWinAndTheCaughtFishAndItsExitLeavesForTheDesks()
    {
        using (Run run = Play())
        {
            // The settlement's win and fish counts come from the server. Closing the window and
            // opening it again shows the same 1200.
            run.Do("click UIBtn_JieSuan");

            string screen = run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");
            Assert.Contains("UILbl_Money label=\"50000\"", screen);
            Assert.Contains("UILbl_FishCounts_2 label=\"4\"", screen);
            Assert.Contains("UILbl_FishCounts_6 label=\"2\"", screen);
            Assert.Contains("UILbl_FishCounts_14 label=\"1\"", screen);
            run.Do("click Game_JS(Clone)/UIBtn_Close");
            run.WaitGone("Game_JS(Clone)");
            run.Do("click UIBtn_JieSuan");
            run.WaitFor("Game_JS(Clone)/UILbl_WinMoney label=\"1200\"");

            // Exit closes the game, sends W 102 1 to the server and returns to the desk view,
            // where the player sits at desk array 1.
            run.Do("click Game_JS(Clone)/UIBtn_Exit");

            run.WaitGone("Game_40000104");
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
            run.WaitFor("UIDeskSeatArrays_1/UISprite_Player");
        }
    }

    [Fact]
    public void TheSettingsWindowKeepsTheVolumesAndTheHelpAndMultipliersWindowsOpenAndClose()
    {
        using (Run run = Play())
        {
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=1");
            // The slider takes the mouse x over the 1136-pixel width: 284 / 1136 = 0.25. The value
            // is still 0.25 when the window is opened again.
            run.Do("mouse 284 0");
            run.Do("click Game_Set(Clone)/UISlider_BG");
            run.Do("click Game_Set(Clone)/UIBtn_Close");
            run.WaitGone("Game_Set(Clone)");
            run.Do("click UIBtn_GameSet");
            run.WaitFor("Game_Set(Clone)/UISlider_BG value=0.25");

            // Help replaces the settings window. The help and multiplier buttons both open the
            // same FishBase_Group window.
            run.Do("click UIBtn_Help");
            Assert.DoesNotContain("Game_Set(Clone)", run.WaitFor("FishBase_Group(Clone)/UIBtn_Close"));
            run.Do("click FishBase_Group(Clone)/UIBtn_Close");
            run.WaitGone("FishBase_Group(Clone)");
            run.Do("click UIBtn_beilv");
            run.WaitFor("FishBase_Group(Clone)/UIBtn_Close");
            run.Do("click FishBase_Group(Clone)/UIBtn_Close");
            run.WaitGone("FishBase_Group(Clone)");
        }
    }

    [Fact]
    public void ThePartialBombsHitNamesTheFishAroundItAndTheServersListKillsThemWithIt()
    {
        // The bomb sits at (720, 450). Fish 2002 is 180 to its right and fish 2003 is 250 below;
        // fish 2004, 580 to the right, is the one entry is given.
        using (Run run = Play(Still((25, 2001, 720, 450), (1, 2002, 900, 450), (2, 2003, 720, 700), (3, 2004, 1300, 450)), "Fish_3_2004"))
        {
            Catch(run, "Fish_25_2001");

            // After the hit, the client sends the bomb's list message carrying the bomb's own id.
            Assert.Equal(2001u, run.Server.WaitFor("W", 180, 0x1000000D, 10000).Parse<CMD_C_PartBombKilledList>().dwBombFishID);
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50240\"");
            // The victims vanish together, while fish 2004, out of reach, is still there after the
            // bomb itself has gone.
            string screen = run.WaitGone("Fish_1_2002");
            Assert.DoesNotContain("Fish_2_2003", screen);
            run.WaitGone("Fish_25_2001");
            Assert.Contains("Fish_3_2004", run.Show("Parent_Fish"));
        }
    }

    [Fact]
    public void TheLxjtFishStartsTheWeaponWhoseChosenFishTheServerCatchesAndPays()
    {
        using (Run run = Play(Still((28, 2101, 720, 450), (6, 2111, 200, 200), (6, 2112, 400, 200), (6, 2113, 600, 200), (6, 2114, 800, 200),
            (6, 2115, 1000, 200)), "Fish_6_2115"))
        {
            // Catching the kind-28 fish makes the client choose fish and send them in the message
            // awaited next.
            Catch(run, "Fish_28_2101");

            Received chosen = run.Server.WaitFor("W", 180, 0x1000000E, 10000);
            // The body is a count byte followed by 5-byte entries, each a 4-byte id and a kind
            // byte. Entry i's kind therefore sits at byte 1 + i × 5 + 4, and it must be 6 for
            // every chosen fish.
            List<uint> ids = Ids(chosen.Body, 1, 5);
            Assert.Equal(chosen.Body[0], ids.Count);
            Assert.InRange(ids.Count, 2, 4);
            Assert.All(ids, id => Assert.InRange(id, 2111u, 2115u));
            Assert.All(ids, id => Assert.Equal(6, chosen.Body[1 + ids.IndexOf(id) * 5 + 4]));
            run.WaitFor(Me + "/LongXiaoJiutian_bg/LongXiaoJiutian_Label label=\"40\"");
            run.WaitFor("Parent_MoneyAnimations_0/MoneyAnimation_2(Clone)/UILbl_Money label=\"2000\"", 15);
            string screen = run.Show("Parent_Fish");
            Assert.All(ids, id => Assert.DoesNotContain("_" + id, screen));
            // A path followed directly by a newline is a top-level fish line, so the regex counts
            // the kind-6 fish still swimming: 5 minus those chosen.
            Assert.Equal(5 - ids.Count, Regex.Matches(screen, "Parent_Fish/Fish_6_\\d+\n").Count);
            run.WaitFor(Me + "/GetMoney label=\"2000\"", 15);
        }
    }

    [Fact]
    public void TheChestOpensIntoATreasureFishWhoseBallKillsItsFishAndTheSwanPaysInParts()
    {
        // the script's special fish as they swim: the chest and its two fish of kind 5 come 35 s in, the swan 45 s in;
        // a fish is locked once it has swum into view
        using (Run run = Play())
        {
            // Waits up to 40 for the chest's second companion fish. The 3 seconds after that let
            // the chest swim into view so it can be locked.
            run.WaitFor("Parent_Fish/Fish_5_2203", 40);
            run.Do("wait 3");
            Assert.Equal(2201u, Catch(run, "Fish_27_2201").dwFishID);

            // The caught chest comes back as kind 101 under the same id 2201. The balance reaches
            // 50490, and the two kind-5 fish and the chest leave before the treasure fish itself
            // does.
            run.WaitFor("Parent_Fish/Fish_101_2201");
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50490\"");
            string screen = run.WaitGone("Fish_5_2202");
            Assert.DoesNotContain("Fish_5_2203", screen);
            Assert.DoesNotContain("Fish_27_2201", screen);
            run.WaitGone("Fish_101_2201");

            // The swan is shot the same way as in Catch. Its pay arrives in parts, so the balance
            // is awaited at 50580, then 50780, then 51080.
            run.WaitFor("Parent_Fish/Fish_24_2301", 15);
            run.Do("wait 3");
            run.Do("click Parent_Fish/Fish_24_2301");
            run.Do("key Space");
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50580\"");
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"50780\"");
            run.WaitFor(Me + "/UILbl_LeftBullet label=\"51080\"");
        }
    }

    [Fact]
    public void AnIdlePlayerIsWarnedWithACountdownAndThenLeavesForTheDesks()
    {
        // With both idle times set to 3, the countdown shows 2 and then 1. The game then closes,
        // the own seat's table sprite goes, and W 102 1 reaches the server.
        using (Run run = Play(Before("W 150 1: 180 0x20000006 0 Game_40000104.CMD_S_CONFIG_INFO nCannonLevelValSize=1 nCannonLevelValList=10 \\\n"
            + "    nCannonShowNumList=2 nBulletCountInSereen=30 iClientNotOperateTipTimes=3 iClientExitTimes=3")))
        {
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"2\"");
            run.WaitFor("Obj_ExitNote/UILbl_ExitTime label=\"1\"");

            run.WaitGone("Game_40000104");
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", run.WaitGone("sprite=Table6_Girl_0"));
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }
}

/// <summary>The rules game 40000104's jobs rest on: its message registry's dispatch and the partial bomb's victims.</summary>
public class Game40000104RuleTests
{
    [Fact]
    public void TheRegistryHandsEachWireIdToTheHandlerOfItsNamesCodeOnItsMainIdAlone()
    {
        List<string> calls = new List<string>();
        // Handlers are keyed by the main id and the MsgAssistId code.
        M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_GAME_SCENE, data => calls.Add("scene " + data[0]));
        M.Instance.RegisterM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_HIT_FISH, data => calls.Add("hit " + data[0]));

        // call_M_D takes the wire main id 180 and the ASS_GAME_TYPE code of the same name. Main
        // 150, the client-side SUB_C_HIT_FISH and the raw MsgAssistId value reach no handler, and
        // after RemoveM scene 6 reaches nothing either.
        M.Instance.call_M_D(180, (int)ASS_GAME_TYPE.SUB_S_GAME_SCENE, new byte[] { 1 });
        M.Instance.call_M_D(180, (int)ASS_GAME_TYPE.SUB_S_HIT_FISH, new byte[] { 2 });
        M.Instance.call_M_D(150, (int)ASS_GAME_TYPE.SUB_S_GAME_SCENE, new byte[] { 3 });
        M.Instance.call_M_D(180, (int)ASS_GAME_TYPE.SUB_C_HIT_FISH, new byte[] { 4 });
        M.Instance.call_M_D(180, (ushort)MsgAssistId.SUB_S_HIT_FISH, new byte[] { 5 });
        M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_GAME_SCENE);
        M.Instance.call_M_D(180, (int)ASS_GAME_TYPE.SUB_S_GAME_SCENE, new byte[] { 6 });
        // Both handlers are removed so the shared M.Instance keeps none of them.
        M.Instance.RemoveM((ushort)MsgMainId.MSG_MAIN_BUYU, (ushort)MsgAssistId.SUB_S_HIT_FISH);

        Assert.Equal(new[] { "scene 1", "hit 2" }, calls);
    }

    [Fact]
    public void ThePartialBombNamesEveryOtherFishCloserThanItsReachOfOnePointTwoUnits()
    {
        // the bomb at the screen's middle; 1.2 units are 384 of the 1136 x 640 pixels: 487 design points across, 540 up
        using (Run run = Game40000104Tests.Play(Game40000104Tests.Still((25, 2001, 720, 450), (1, 2002, 1189, 450), (2, 2003, 213, 450),
            (3, 2004, 720, 872), (25, 2005, 1000, 300)), "Fish_25_2005"))
        {
            Game40000104Tests.Catch(run, "Fish_25_2001");

            Received named = run.Server.WaitFor("W", 180, 0x1000000D, 10000);
            Assert.Equal(2001u, named.Parse<CMD_C_PartBombKilledList>().dwBombFishID);
            Assert.Equal(3, named.Parse<CMD_C_PartBombKilledList>().nListCount);
            // Fish 2002 is 469 across, inside the 487 limit, and 2004 is 422 up, inside the 540
            // limit. Fish 2003 is 507 across, outside the limit. Fish 2005, another bomb 280
            // across and 150 up, is named too. The ids follow a 6-byte header in 4-byte entries
            // and are sorted, so their order is not checked.
            Assert.Equal(new uint[] { 2002, 2004, 2005 }, Game40000104Tests.Ids(named.Body, 6, 4).OrderBy(id => id));
        }
    }
}
