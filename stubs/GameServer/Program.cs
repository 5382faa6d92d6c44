// Stand-in of the game's servers (see GameServer.cs): the console program the README starts before the client.
using System;
using System.IO;
using System.Threading;
using System.Xml;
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
        /// <summary>
        /// Listens where the shipped connection.xml points the client: row 1 is the account server, row 101 the map server.
        /// </summary>
        static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine("002_TELRELIN", "Resources", "connection", "connection.xml");
            XmlDocument connection = new XmlDocument();
            connection.Load(file);
            XmlElement account = (XmlElement)connection.SelectSingleNode("//*[@id='1']");
            XmlElement map = (XmlElement)connection.SelectSingleNode("//*[@id='101']");

            Logger.Instance.Initialize(new ConsoleLogTarget());
            GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "player.json"));
            server.Start(account.GetAttribute("ip"), ushort.Parse(account.GetAttribute("port")), ushort.Parse(map.GetAttribute("port")));
            Console.WriteLine("game-server stand-in listening on " + account.GetAttribute("ip") + ":" + account.GetAttribute("port") + " and :" + map.GetAttribute("port"));
            while (true)
            {
                server.Think();
                Thread.Sleep(10);
            }
        }
    }
}
