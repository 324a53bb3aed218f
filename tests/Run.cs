using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

/// <summary>
/// One run of the program as the player does it, in process: the stand-in server with a script on free
/// loopback ports, the program from scene 0 in its own load context (fresh statics), typed commands.
/// </summary>
public sealed class Run : IDisposable
{
    private class ProgramContext : AssemblyLoadContext
    {
        /// <summary>
        /// The context is collectible, so Unload in Dispose can release the program's assemblies.
        /// </summary>
        public ProgramContext() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            // Only these three assemblies get a copy of their own here. Returning null hands every
            // other name to the default context, which the tests share.
            bool own = name.Name == "UnityEngine" || name.Name == "Assembly-CSharp" || name.Name == "Player";
            return own && File.Exists(file) ? LoadFromAssemblyPath(file) : null;
        }
    }

    public readonly StandInServer Server;
    public readonly string DataFolder;
    private readonly string appFolder;
    private readonly ProgramContext context = new ProgramContext();
    private readonly object player;
    private readonly MethodInfo execute;
    private readonly StringBuilder log = new StringBuilder();

    /// <summary>As Unity does (and the player), an exception left unhandled on a thread other than the main one is logged.</summary>
    static Run()
    {
        // The handler can be set only once per process, hence the static constructor; returning
        // true keeps the process running after the exception is logged.
        ExceptionHandling.SetUnhandledExceptionHandler(exception =>
        {
            Console.Error.WriteLine("unhandled on a thread: " + exception);
            return true;
        });
    }

    public Run(string script = "hall.txt", string dataFolder = null)
    {
        // The server starts before the settings are copied, because its ports are known only once
        // it runs.
        Server = StandInServer.FromFile(Path.Combine(RepoRoot(), "stubs", "Server", "scripts", script), true);
        Server.Start();
        appFolder = Directory.CreateTempSubdirectory("app-").FullName;
        DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("data-").FullName;
        CopySettings();
        Type playerType = context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("StandIn.Player");
        Type debug = context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Debug");
        // Output is set before the player is created so startup lines are caught. Lines can come
        // from other threads, hence the lock, which Log takes too.
        debug.GetField("Output").SetValue(null, new Action<string>(line => { lock (log) { log.AppendLine(line); } }));
        player = Activator.CreateInstance(playerType, appFolder, DataFolder);
        execute = playerType.GetMethod("Execute");
        playerType.GetMethod("Start").Invoke(player, null);
    }

    public static string RepoRoot()
    {
        string dir = AppContext.BaseDirectory;
        // The search climbs parent folders until it finds the project file. If none has it,
        // GetDirectoryName reaches null at the root and Path.Combine throws.
        while (!File.Exists(Path.Combine(dir, "Assembly-CSharp.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    /// <summary>The app's Data folder, its settings pointed at this run's server ports.</summary>
    private void CopySettings()
    {
        string source = Path.Combine(AppContext.BaseDirectory, "Data");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(appFolder, "Data", Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // Copy never overwrites; appFolder is new for each run, so no target exists yet.
            File.Copy(file, target);
        }
        string settings = Path.Combine(appFolder, "Data", "StreamingAssets", "ConfigInfo.txt");
        // The addresses must appear in ConfigInfo.txt exactly as written, or they are left as they
        // are and the program dials the fixed ports.
        File.WriteAllText(settings, File.ReadAllText(settings)
            .Replace("127.0.0.1:16100", "127.0.0.1:" + Server.Port("B"))
            .Replace("127.0.0.1:16180", "127.0.0.1:" + Server.Port("web")));
    }

    public string Do(string command)
    {
        return (string)execute.Invoke(player, new object[] { command });
    }

    public string Show(string path = null)
    {
        return Do(path == null ? "show" : "show " + path);
    }

    /// <summary>Runs frames until the screen shows the text; fails with the screen and the log after the timeout.</summary>
    public string WaitFor(string text, double seconds = 10)
    {
        return WaitUntil(screen => screen.Contains(text), "shows " + text, seconds);
    }

    /// <summary>Runs frames until the screen no longer shows the text.</summary>
    public string WaitGone(string text, double seconds = 10)
    {
        return WaitUntil(screen => !screen.Contains(text), "still shows " + text, seconds);
    }

    private string WaitUntil(Func<string, bool> done, string what, double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        string screen;
        // The screen is checked before any frame runs, so text already showing returns at once.
        while (!done(screen = Show()))
        {
            if (clock.Elapsed.TotalSeconds > seconds)
            {
                // On timeout, the last screen and the whole log are reported.
                Assert.Fail("the screen " + what + "\n--- screen\n" + screen + "\n--- log\n" + Log);
            }
            // Each miss advances the program by 0.1 seconds before it looks again.
            Do("wait 0.1");
        }
        return screen;
    }

    public string Log
    {
        get { lock (log) { return log.ToString(); } }
    }

    /// <summary>Waits for the login screen and for B's answer (the loading note goes), before which a login is ignored.</summary>
    public string WaitForLoginScreen()
    {
        WaitFor("UIBtn_Welcome_Login");
        return WaitGone("正在选择最优服务器");
    }

    /// <summary>Logs in with an account from the login screen and waits for the hall's game list.</summary>
    public string Login(string name, string password)
    {
        WaitForLoginScreen();
        Do("click UIBtn_Welcome_Login");
        Do("type Input_ID_LoginName " + name);
        Do("type Input_ID_Pass " + password);
        Do("click UIBtn_ID_Login");
        string hall = WaitFor("UILbl_GameName label=");
        Server.WaitFor("Z", 101, 3);
        Do("wait 0.3");
        return hall;
    }

    /// <summary>
    /// Clicks the game of that name in the hall's game list, turning the list to the right until it shows (it shows
    /// five games at a time; a longer list also has page toggles named item0, item1...).
    /// </summary>
    public void PickGame(string name)
    {
        // There are eleven looks with ten turns between them; after that the test fails with the
        // list as shown.
        for (int turn = 0; turn <= 10; turn++)
        {
            // The game name is escaped, so characters in it are matched literally; group 1 is the
            // item's path to click.
            Match item = Regex.Match(Show("UIGameManager/Parent_GameItem"), @"(Parent_GameItem/item\d+)/UILbl_GameName label=""" + Regex.Escape(name) + @"""");
            if (item.Success)
            {
                Do("click " + item.Groups[1].Value);
                return;
            }
            Do("click UIGameManager/UIBtn_Right");
            // The pause lets the turned page settle before it is read again.
            Do("wait 1");
        }
        Assert.Fail("the hall's game list has no " + name + "\n" + Show("UIGameManager/Parent_GameItem"));
    }

    public void Dispose()
    {
        // Quit runs first while the player is still whole. The context is unloaded last, since the
        // player's types live in it.
        Do("quit");
        ((IDisposable)player).Dispose();
        Server.Dispose();
        context.Unload();
    }
}
