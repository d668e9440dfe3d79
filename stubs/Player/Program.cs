// Stands in for the Unity player: the start of the game. `dotnet run --project stubs/Player [script]`
// starts the game with its server stand-in and takes commands (see Commands.cs) from the script
// file, or from stdin, while the frames tick.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;

            using (Game game = new Game(Path.Combine(AppContext.BaseDirectory, "run")))
            {
                reader.Start();
                while (!lines.IsCompleted)
                {
                    if (!lines.TryTake(out string line))
                    {
                        game.Tick();
                    }
                    else if (!game.Run(line))
                    {
                        break;
                    }
                }
            }
            return 0;
        }
    }
}
