using System.IO;
using System.Text.RegularExpressions;
using StandIn;

/// <summary>What the fishing games' job tests share: entering a game from the hall, rules before a game's script,
/// and reading the seats and what the server received.</summary>
public static class FishingGame
{
    /// <summary>Alice logs in, picks the game by its name, enters its room and sits at the first desk; the config (her
    /// cannon's value 10) and the fish have come.</summary>
    public static Run Enter(string script, string name, string game, string fish)
    {
        // Each call starts a fresh run, so nothing carries over from another test.
        Run run = new Run(script);
        run.Login("alice", "pass123");
        run.PickGame(name);
        // The room's minimum label shows the room list has loaded, so the enter click below has a
        // target.
        run.WaitFor("UILbl_LessMoneyEnter label=\"100币\"");
        run.Do("click UIBtn_EnterRoom");
        // Seat 4's player sprite shows the desk list has loaded its players before Alice sits at
        // desk 0.
        run.WaitFor("UIDeskSeatArrays_4/UISprite_Player");
        run.Do("click UIDeskSeatArrays_0");
        // The config can take up to 20 s; her cannon showing 10 means it has been applied.
        run.WaitFor("Game_" + game + "/Parent_GameUI/Player_0/UILbl_GunLevel label=\"10\"", 20);
        run.WaitFor(fish);
        run.Do("wait 0.2");
        return run;
    }

    /// <summary>A script whose rules come before the game script's: they answer first, and their timers run beside its own.</summary>
    public static string RulesBefore(string game, string rules)
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory("script-").FullName, game + ".txt");
        // The rules come before the include, so they answer first.
        File.WriteAllText(file, rules + "\ninclude " + Path.Combine(Run.RepoRoot(), "stubs", "Server", "scripts", game + ".txt") + "\n");
        return file;
    }

    public static int Count(string screen, string text)
    {
        // Escaped, so names with parentheses such as "(Clone)" match literally.
        return Regex.Matches(screen, Regex.Escape(text)).Count;
    }

    public static int Coins(Run run, string seat)
    {
        // If the label is missing, the group is empty and int.Parse throws instead of returning 0.
        return int.Parse(Regex.Match(run.Show(seat + "/UILbl_LeftBullet"), "label=\"(\\d+)\"").Groups[1].Value);
    }

    /// <summary>The count-th game message with this assistant id that the server received, once it has.</summary>
    public static Received Nth(Run run, int assistant, int count)
    {
        // Polls at most 50 times at 0.1 s, about 5 s. After that it indexes anyway. count is
        // 1-based.
        for (int i = 0; i < 50 && run.Server.Received("W", 180, assistant).Count < count; i++)
        {
            run.Do("wait 0.1");
        }
        return run.Server.Received("W", 180, assistant)[count - 1];
    }

    public static void Space(Run run, int times)
    {
        for (int i = 0; i < times; i++)
        {
            run.Do("key Space");
            run.Do("wait 0.3");
        }
    }
}
