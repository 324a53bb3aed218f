// The player's console: `dotnet run --project stubs/Player [-- --data DIR]` starts the program from scene 0
// and reads typed commands from standard input (see Player.cs); Debug.Log lines go to standard output.
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        // As Unity does, an exception that a script's own thread leaves unhandled is logged and the program goes on.
        ExceptionHandling.SetUnhandledExceptionHandler(exception =>
        {
            UnityEngine.Debug.LogException(exception);
            return true;
        });
        int data = Array.IndexOf(args, "--data");
        string dataFolder = data >= 0 && data + 1 < args.Length
            ? args[data + 1]
            : Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        Console.WriteLine("data folder: " + dataFolder);
        using (Player player = new Player(AppContext.BaseDirectory, dataFolder))
        {
            player.Start();
            string line;
            while (!player.HasQuit && (line = Console.ReadLine()) != null)
            {
                string result = player.Execute(line);
                if (result.Length > 0)
                {
                    Console.WriteLine(result);
                }
            }
        }
        return 0;
    }
}
