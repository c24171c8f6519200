// Login and game server stand-in: the state held in memory (accounts, sessions, notices) and the game data it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using melrano;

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
		public List<Hero> heroes = new List<Hero>();
		public List<PbItem> items = new List<PbItem>();
		public List<PbGem> gems = new List<PbGem>();
		public List<PbKungfu> kungfus = new List<PbKungfu>();
		// heroId, kungfuId or itemUseId -> how many the account holds
		public Dictionary<int, int> souls = new Dictionary<int, int>();
		public Dictionary<int, int> kungfuSouls = new Dictionary<int, int>();
		public Dictionary<int, int> itemUse = new Dictionary<int, int>();
		// when the daily gift box was last taken (stand-in clock)
		public DateTime lastGift;

		public Hero hero(int heroId)
		{
			return heroes.Find(h => h.heroId == heroId);
		}
	}

	// A hero the account owns; slot is its place in the battle team (0-8), -1 when it is not in the team.
	public class Hero
	{
		public int heroId;
		public int star = 1;
		public int slot = -1;
	}

	public class State
	{
		public Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, Account> sessions = new Dictionary<string, Account>();
		public List<string> listMsgSystem = new List<string> { "Chào mừng đại hiệp đến với võ lâm!" };
		public List<int> listHeroId = new List<int>();
		// the stand-in's clock: time-bound answers read now, and a test may move it with clockOffset
		public TimeSpan clockOffset;
		public DateTime now { get { return DateTime.Now + clockOffset; } }
		public int lastId;

		public string resourcesDir;
		public Dictionary<int, JsonElement> dbHero = new Dictionary<int, JsonElement>();

		public State(string resourcesDir)
		{
			this.resourcesDir = resourcesDir;
			foreach (JsonElement hero in readData(resourcesDir, "db_hero").EnumerateArray())
			{
				listHeroId.Add(hero.GetProperty("id").GetInt32());
				dbHero[hero.GetProperty("id").GetInt32()] = hero;
			}
		}

		// The hero as the client reads it (HeroModel.updateData(PbHero)): db_hero's stats grown with the
		// account's level and the hero's star as HeroModel.getBaseAtk grows them.
		public PbHero pbHero(Account acc, Hero h)
		{
			JsonElement db = dbHero[h.heroId];
			Func<string, string, int> grown = (stat, growth) => db.GetProperty(stat).GetInt32() + (int)Math.Round((acc.level - 1) * db.GetProperty(growth).GetDouble() * h.star);
			return new PbHero { heroId = h.heroId, position = h.slot, star = h.star, hp = grown("hp", "shp"), attack = grown("atk", "satk"), defense = grown("def", "sdef"), anger = db.GetProperty("anger").GetInt32() };
		}

		public static JsonElement readData(string resourcesDir, string name)
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(resourcesDir, "Image/1ResPack/Database", name + ".json"))).RootElement;
		}

		// the accounts of a state file: {"accounts": [ {Account's fields}, ... ]}; ids go on after the largest one
		public void load(string file)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate };
			foreach (Account acc in JsonSerializer.Deserialize<Dictionary<string, List<Account>>>(File.ReadAllText(file), options)["accounts"])
			{
				accounts[acc.username] = acc;
				lastId = Math.Max(lastId, acc.id);
			}
		}

		// Adds a reward to the account and lists it in cv as PopupGif.fillData reads it with isMe (JOBS.md 0.4):
		// 1 consumable, 2 gem, 3 item, 4 silver, 5 gold, 6 hero souls, 7 hornor, 8 kung fu, 9 kung-fu souls, 10 trophy;
		// id is what the type names (itemUseId, gemId, itemId, heroId, kungfuId), count how many.
		public void give(Account acc, CommonVector cv, int type, int id, int count)
		{
			switch (type)
			{
				case 1: acc.itemUse[id] = acc.itemUse.GetValueOrDefault(id) + count; cv.aLong.AddRange(new long[] { 1, id, count }); break;
				case 4: acc.silver += count; cv.aLong.AddRange(new long[] { 4, acc.silver, count }); break;
				case 5: acc.gold += count; cv.aLong.AddRange(new long[] { 5, acc.gold, count }); break;
				case 6: acc.souls[id] = acc.souls.GetValueOrDefault(id) + count; cv.aLong.AddRange(new long[] { 6, id, count }); break;
				case 7: acc.hornor += count; cv.aLong.AddRange(new long[] { 7, acc.hornor, count }); break;
				case 9: acc.kungfuSouls[id] = acc.kungfuSouls.GetValueOrDefault(id) + count; cv.aLong.AddRange(new long[] { 9, id, count }); break;
				case 10: acc.trophy += count; cv.aLong.AddRange(new long[] { 10, acc.trophy, count }); break;
				default:
					for (int n = 0; n < count; n++)
					{
						int userId = nextId();
						if (type == 2) acc.gems.Add(new PbGem { id = userId, gemId = id, level = 1 });
						else if (type == 3) acc.items.Add(new PbItem { id = userId, itemId = id, level = 1 });
						else acc.kungfus.Add(new PbKungfu { id = userId, kungfuId = id, level = 1 });
						cv.aLong.AddRange(new long[] { type, userId, id, 1 });
					}
					break;
			}
		}

		public int nextId()
		{
			return ++lastId;
		}

		public Account addAccount(string username, string password)
		{
			Account acc = new Account { id = nextId(), username = username, password = password };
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

		// the feedback players sent (action 11), "username: text"
		public List<string> feedback = new List<string>();
		// the login config's store-review switch (GGMethod.SubmitApple): in-app purchase in place of cards and SMS
		public bool submitApple;
	}
}
