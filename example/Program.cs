// The start: does the engine's part and no more. Starts the game server stand-in on this machine,
// points the game at it, builds the scene, runs 50 frames a second and takes a person's commands
// from standard input (a file can be piped in). Saved progress goes to --data DIR.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-example");
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
        Application.persistentDataPath = Path.Combine(data, "files");
        Application.dataPath = Path.Combine(data, "Data");
        Directory.CreateDirectory(Application.persistentDataPath);

        string here = AppContext.BaseDirectory;
        using (var server = new Stubs.GameServer(Path.Combine(here, "server-data.json"), Path.Combine(here, "server-pictures")))
        {
            server.Start();
            GameScene.Build(server.BaseUrl);
            Console.WriteLine("game server stand-in at " + server.BaseUrl + ", saved data in " + data);
            Console.WriteLine(Commands.Help);

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (!lines.IsCompleted && !Application.quitRequested)
            {
                try
                {
                    Engine.RunFrame();
                    if (lines.TryTake(out string line, 20))
                    {
                        Console.WriteLine("> " + line);
                        if (!Commands.Run(line, Console.Out)) break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetType().Name + ": " + e.Message);
                }
            }
        }
        return 0;
    }
}
