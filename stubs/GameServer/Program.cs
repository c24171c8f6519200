// Login and game server stand-in: the console start (dotnet run --project stubs/GameServer -- [PORT] [RESOURCES_DIR] [--state FILE]).
using System;
using System.Threading;

namespace GameServer
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int at = Array.IndexOf(args, "--state");
			string stateFile = at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
			if (at >= 0)
				args = args[..at];
			int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
			Server server = new Server(args.Length > 1 ? args[1] : null);
			if (stateFile != null)
				server.state.load(stateFile);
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
