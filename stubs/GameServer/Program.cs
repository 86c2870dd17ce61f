// The game server's stand-in (console): `dotnet run --project stubs/GameServer -- <port>` listens on
// 127.0.0.1:<port> until Ctrl+C. See LoopbackServer for what it answers.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            LoopbackServer server = new LoopbackServer();
            int port = server.Start(int.Parse(args[0]));
            Console.WriteLine("GameServer stand-in listening on 127.0.0.1:" + port);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
        }
    }
}
