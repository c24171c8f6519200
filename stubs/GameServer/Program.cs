// Login and game server stand-in: the console start (dotnet run --project stubs/GameServer -- [PORT] [RESOURCES_DIR]).
using System;
using System.Threading;

namespace GameServer
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
			Server server = new Server(args.Length > 1 ? args[1] : null);
			server.Start(port);
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
			Console.WriteLine("listening on " + server.url);
			new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
			done.WaitOne();
			server.Stop();
		}
	}
}
