/*
 * Drives the room flow against the 40000102 script. EnterRoom logs in, picks the game, enters the
 * first level and waits for the desks, and Sit takes seat 0 and waits for the game scene. Tests
 * check the room and desk screens and the messages the W server receives when a player logs on to
 * the room, sits and leaves.
 */
using Xunit;

/// <summary>From the game list into a room, a seat and game 40000102, and back: run against the game's script.</summary>
public class RoomTests
{
    private const string Rooms = "Hall_Group(Clone)/UIRoomManager";
    private const string Desks = "Hall_Group(Clone)/UIDeskManager";

    private static Run EnterRoom()
    {
        // This Run uses the game's script, not the hall one.
        Run run = new Run("40000102.txt");
        run.Login("alice", "pass123");
        run.PickGame("金蟾捕鱼");
        // The first level's minimum of 100 coins shows that the room list has loaded.
        run.WaitFor(Rooms + "/UILbl_LessMoneyEnter label=\"100币\"");
        run.Do("click UIBtn_EnterRoom");
        // A player shown at seat 4 means the desk list has arrived.
        run.WaitFor("UIDeskSeatArrays_4/UISprite_Player sprite=Table6_Girl_4");
        return run;
    }

    private static void Sit(Run run)
    {
        run.Do("click UIDeskSeatArrays_0");
        run.WaitFor("Player_0/UILbl_NickName label=\"Alice\"");
        run.WaitFor("Game_40000102/Parent_GameUI");
    }

    [Fact]
    public void PickingAGameShowsItsRoomLevels()
    {
        using (Run run = new Run("40000102.txt"))
        {
            run.Login("alice", "pass123");
            run.PickGame("金蟾捕鱼");

            string rooms = run.WaitFor(Rooms + "/UISprite_BtnRight sprite=UI_Hall_BTRoom_2");
            Assert.Contains("UILbl_GameName label=\"金蟾捕鱼\"", rooms);
            Assert.Contains("UISprite_RoomName sprite=UI_Hall_RoomName_1", rooms);
            // Once a game is picked, the game list is gone from the room screen.
            Assert.DoesNotContain("UIGameManager", rooms);
        }
    }

    [Fact]
    public void ALevelTheCoinsDoNotReachShowsTheClientsMessage()
    {
        using (Run run = new Run("40000102.txt"))
        {
            run.Login("alice", "pass123");
            run.PickGame("金蟾捕鱼");
            run.WaitFor(Rooms + "/UILbl_LessMoneyEnter label=\"100币\"");
            // The right arrow moves to the level needing 100000 coins. Alice's 50000 falls short,
            // so the client refuses, and W never receives the room logon 100/5.
            run.Do("click " + Rooms + "/UIBtn_Right");
            run.WaitFor("UILbl_LessMoneyEnter label=\"100000币\"");

            run.Do("click UIBtn_EnterRoom");

            run.WaitFor("ShowMsgBox(Clone)/UILbl_Msg label=\"富贵豆不足，请您先去兑换\"");
            run.Do("wait 0.5");
            Assert.Empty(run.Server.Received("W", 100, 5));
        }
    }

    [Fact]
    public void EnteringARoomShowsTheDeskListWithOtherPlayersSeated()
    {
        using (Run run = EnterRoom())
        {
            string desks = run.Show(Desks);

            Assert.Contains("UILbl_RoomName label=\"新手场\"", desks);
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player sprite=Table6_Boy_1", desks);
            // The room logon W receives carries user 1001.
            Assert.Equal(1001, run.Server.WaitFor("W", 100, 5).Parse<MSG_GR_S_RoomLogon>().dwUserID);
        }
    }

    [Fact]
    public void SittingLoadsTheRoomsGameAndItsLoadingScreenHidesOnTheScene()
    {
        using (Run run = EnterRoom())
        {
            run.Do("click UIDeskSeatArrays_0");
            // Sitting shows the loading screen first; it goes once the game scene is there.
            run.WaitFor("Loading/Obj_LoadingGame");

            string screen = run.WaitFor("Player_0/UILbl_NickName label=\"Alice\"");
            Assert.Contains("UIDeskSeatArrays_0/UISprite_Player sprite=Table6_Girl_0", screen);
            Assert.Contains("Player_1/UILbl_NickName label=\"渔夫\"", screen);
            Assert.Contains("Game_40000102/Parent_GameUI", run.WaitGone("Loading/Obj_LoadingGame"));
            MSG_GR_S_UserSit sit = run.Server.WaitFor("W", 102, 2).Parse<MSG_GR_S_UserSit>();
            // The sit request W receives names desk 0.
            Assert.Equal(0, sit.bDeskIndex);
            Assert.NotNull(run.Server.WaitFor("W", 180, 1));
        }
    }

    [Fact]
    public void LeavingTheGameReturnsToTheDesks()
    {
        using (Run run = EnterRoom())
        {
            Sit(run);
            // Escape opens the game's exit window. Leaving empties alice's seat, other players
            // stay seated, and W receives 102/1.
            run.Do("key Escape");
            run.WaitFor("Game_JS(Clone)/UIBtn_Exit");

            run.Do("click Game_JS(Clone)/UIBtn_Exit");

            run.WaitGone("Game_40000102");
            string screen = run.WaitGone("sprite=Table6_Girl_0");
            Assert.Contains("UIDeskSeatArrays_1/UISprite_Player", screen);
            Assert.NotNull(run.Server.WaitFor("W", 102, 1));
        }
    }

    [Fact]
    public void BackFromTheDesksToTheRoomsAndToTheGameList()
    {
        using (Run run = EnterRoom())
        {
            // Return goes from the desks to the room levels, and the next button goes from there
            // to the game list.
            run.Do("click " + Desks + "/UIBtn_Return");
            Assert.DoesNotContain(Desks, run.WaitFor(Rooms + "/UIBtn_EnterRoom"));

            run.Do("click UIBtn_ReturnHall");

            string screen = run.WaitFor("UIGameManager/Parent_GameItem/item0");
            Assert.DoesNotContain(Rooms, screen);
        }
    }
}
