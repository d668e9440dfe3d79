// Stands in for the Unity player: the start of the game. `dotnet run --project stubs/Player [script]
// [--login=InnerDebug|LOGIN]` starts the game with its server stand-in and takes commands (see Commands.cs)
// from the script file, or from stdin, while the frames tick. --login sets the boot scene's login type.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Tiny;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            const string loginOption = "--login=";
            string script = args.FirstOrDefault(a => !a.StartsWith(loginOption));
            string login = args.Where(a => a.StartsWith(loginOption)).Select(a => a.Substring(loginOption.Length)).LastOrDefault();
            LoginType loginType = login == null ? LoginType.InnerDebug : (LoginType)Enum.Parse(typeof(LoginType), login);
            TextReader input = script != null ? File.OpenText(script) : Console.In;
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

            using (Game game = new Game(Path.Combine(AppContext.BaseDirectory, "run"), loginType))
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
