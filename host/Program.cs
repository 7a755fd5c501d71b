// The start: builds the game scene as the engine would load it, then runs the frame loop and reads
// commands from standard input (see README.md).
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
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
            return 0;
        }
    }
}
