// Login and game server stand-in: the state held in memory (accounts, sessions, notices) and the game data it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class Account
	{
		public int id;
		public string username;
		public string password;
		public string udid;
		public string session;
		public string screenname = "";
		public int gold = 50;
		public long silver = 10000;
		public int strength = 100;
		public int maxStrength = 100;
		public int vipId;
		public int trophy;
		public int hornor;
		public int exp;
		public int level = 1;
		public int currentMap = 1;
		public int firstHeroId;
		public List<int> listHeroId = new List<int>();
	}

	public class State
	{
		public Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, Account> sessions = new Dictionary<string, Account>();
		public List<string> listMsgSystem = new List<string> { "Chào mừng đại hiệp đến với võ lâm!" };
		public List<int> listHeroId = new List<int>();
		int lastId;

		public State(string resourcesDir)
		{
			foreach (JsonElement hero in readData(resourcesDir, "db_hero").EnumerateArray())
				listHeroId.Add(hero.GetProperty("id").GetInt32());
		}

		public static JsonElement readData(string resourcesDir, string name)
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(resourcesDir, "Image/1ResPack/Database", name + ".json"))).RootElement;
		}

		public Account addAccount(string username, string password)
		{
			Account acc = new Account { id = ++lastId, username = username, password = password };
			accounts[username] = acc;
			return acc;
		}

		public Account getAccount(string username)
		{
			Account acc;
			accounts.TryGetValue(username, out acc);
			return acc;
		}

		public string newSession(Account acc)
		{
			string session = Guid.NewGuid().ToString("N");
			sessions[session] = acc;
			acc.session = session;
			return session;
		}
	}
}
