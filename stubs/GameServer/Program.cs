// Stand-in of the game's servers (see GameServer.cs): the console program the README starts before the client.
using System;
using System.IO;
using System.Threading;
using TELRELIN.Debug.Loggers;

namespace GameServerStandIn
{
    class ConsoleLogTarget : ILogTarget
    {
        public void Notice(string message) { Console.WriteLine(message); }
        public void Warning(string message) { Console.WriteLine(message); }
        public void Error(string message) { Console.Error.WriteLine(message); }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine("002_TELRELIN", "Resources", "connection", "connection.xml");
            Logger.Instance.Initialize(new ConsoleLogTarget());
            GameServer server = GameServer.StartFromConnection(file, Path.Combine(AppContext.BaseDirectory, "player.json"));
            while (true)
            {
                server.Think();
                Thread.Sleep(10);
            }
        }
    }
}
