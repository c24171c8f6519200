// Login and game server stand-in: one HttpListener on 127.0.0.1 serving the login endpoints (GET) and the game server (POST /game).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	public delegate void Handler(Account acc, byte[] data, List<Action> reply);

	public class Server
	{
		public string url;
		public State state;
		public Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
		LoginServer login;
		HttpListener listener;

		// resourcesDir is the folder holding Image/1ResPack/Database; null looks for Weldarel/Resources above the working and program folders.
		public Server(string resourcesDir)
		{
			state = new State(resourcesDir ?? findResources());
			new AccountActions(state, handlers);
			new BattleActions(state, handlers);
			new BagActions(state, handlers);
			new AchievementChatActions(state, handlers);
			new KingdomActions(state, handlers);
			new HeroActions(state, handlers);
			new EquipActions(state, handlers);
			new ClanActions(state, handlers);
			new ShopActions(state, handlers);
			new PvpActions(state, handlers);
			new BattlefieldActions(state, handlers);
		}

		static string findResources()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "Weldarel/Resources")))
						return Path.Combine(dir.FullName, "Weldarel/Resources");
			throw new DirectoryNotFoundException("Weldarel/Resources");
		}

		// Port 0 picks a free port; url is then "http://127.0.0.1:PORT/".
		public void Start(int port)
		{
			if (port == 0)
			{
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			url = "http://127.0.0.1:" + port + "/";
			login = new LoginServer(state, url + "game");
			listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(run) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void run()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					byte[] body;
					string path = ctx.Request.Url.AbsolutePath.Trim('/');
					lock (state)
					{
						if (path == "game" && ctx.Request.HttpMethod == "POST")
						{
							MemoryStream input = new MemoryStream();
							ctx.Request.InputStream.CopyTo(input);
							body = game(input.ToArray());
							ctx.Response.ContentType = "application/octet-stream";
						}
						else
						{
							string raw = ctx.Request.RawUrl;
							int i = raw.IndexOf('?');
							body = Encoding.UTF8.GetBytes(login.answer(path, i < 0 ? "" : raw.Substring(i + 1)));
							ctx.Response.ContentType = "application/json; charset=utf-8";
						}
					}
					ctx.Response.OutputStream.Write(body, 0, body.Length);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
					ctx.Response.StatusCode = 500;
				}
				ctx.Response.Close();
			}
		}

		// Each action of the request is handed to the handler of its id, in order; an unknown id adds nothing.
		byte[] game(byte[] data)
		{
			PbMethodSerializer pb = new PbMethodSerializer();
			RequestData request = (RequestData)pb.Deserialize(new MemoryStream(data), null, typeof(RequestData));
			ResponseData response = new ResponseData();
			Account acc;
			if (request.session == null || !state.sessions.TryGetValue(request.session, out acc))
			{
				response.aAction.Add(new Action { actionId = 4 });
			}
			else
			{
				List<Action> actions = new List<Action>(request.newAction);
				if (request.action != null)
					actions.Insert(0, request.action);
				// the pushes waiting for the account come first with its next request after the login
				if (!actions.Exists(a => a.actionId == 100))
				{
					response.aAction.AddRange(acc.pushes);
					acc.pushes.Clear();
				}
				foreach (Action action in actions)
				{
					Handler handler;
					if (handlers.TryGetValue(action.actionId, out handler))
						handler(acc, action.data, response.aAction);
				}
			}
			MemoryStream output = new MemoryStream();
			pb.Serialize(output, response);
			return output.ToArray();
		}
	}
}
