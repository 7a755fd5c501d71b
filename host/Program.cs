// The start: builds the game scene as the engine would load it, then runs the frame loop and reads
// commands from standard input (see README.md).
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = GameServer.Start(int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int port) ? port : 0);
            Console.WriteLine($"Game server stand-in at {server}");
            Console.WriteLine("Game started. Commands: tap NAME | type NAME TEXT | key KEYCODE | wait SECONDS | screen | quit");
            Session session = new Session(Console.Out);
            session.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!session.Execute(line))
                {
                    break;
                }
            }
            session.Stop();
            GameServer.Stop();
            return 0;
        }
    }
}
