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

		// the stage the account fights next (db_map's stage id), and its sweep: db_map's stage index, fights, start
		public int currentMission = 1;
		public int autoIndex;
		public int autoCount;
		public DateTime autoStart;

		public Hero hero(int heroId)
		{
			return heroes.Find(h => h.heroId == heroId);
		}

		// the end of the shield (J32); the heroIds and itemIds the catalogue shows unlocked, kept as they leave (J33)
		public DateTime shieldEnd;
		public List<int> heroesSeen = new List<int>();
		public List<int> itemsSeen = new List<int>();
		// achievements (db_achieve 1 and 3): stages cleared for the first time, raised by the stage handler (1000),
		// and PvP or Lôi đài battles won, raised by their handlers; achievementId -> levels whose award is taken
		public int stagesCleared;
		public int pvpWins;
		public Dictionary<int, int> achieveTaken = new Dictionary<int, int>();
		// the account's own inbox messages, oldest first, and its chat with support
		public List<string> inbox = new List<string>();
		public List<ChatMsg> chatGM = new List<ChatMsg>();
		// kingdom hub (J48-J57): the gift codes used; the day the daily counts (wheel spins, defences, raids) are for;
		// when the last meal was taken; the defended city (null when none), when its time is up and whether it was
		// cheered; daily targets done (by PvP battles) and when the last one was; when soul summons x1 and x3 are free
		// again; when the equipment spin's three kinds are free again
		public List<string> usedCodes = new List<string>();
		public DateTime day;
		public Dictionary<string, int> daily = new Dictionary<string, int>();
		public DateTime mealTime;
		public Tower tower;
		public DateTime towerEnd;
		public bool cheered;
		public int targets;
		public DateTime targetTime;
		public DateTime[] soulFree = new DateTime[2];
		public DateTime[] kingItemFree = new DateTime[3];
		// the slot (0-5) on its hero of each equipped item, gem or kung fu, by its user id; huyết tế (attack, defence, hp): level and points towards the next
		public Dictionary<int, int> equipSlot = new Dictionary<int, int>();
		public int[] huyetTeLevel = new int[3];
		public int[] huyetTePoint = new int[3];
		// pushes (419, 417, 410, 115) waiting for the account's next request; the support hero lent to it by lender, when it last asked
		// for one, and how many heroes it has received and lent
		public List<melrano.Action> pushes = new List<melrano.Action>();
		public int supportHeroId;
		public string supportLender = "";
		public DateTime supportAsked;
		public int receiveTroop;
		public int sendTroop;
		// PvP (J10, J36-J40): the username of the opponent found (or to avenge, then revengeLog is that defence log's id),
		// the attack (type 0) and defence (type 1) logs, newest first, and when the rank silver was last collected
		public string opponent;
		public int revengeLog;
		public List<ActivityLog> logs = new List<ActivityLog>();
		public DateTime rankSilverTime;
		// battlefield (J42-J47): the arena rank (0 off the ladder) and cups; the fragment sought and the accounts listed
		// holding it (by username); the nation war joined (its start), kingdom (1-3), points and whether beaten, and the war
		// whose reward was taken
		public int arenaRank;
		public int arenaTrophy;
		public int seizeKungfu;
		public List<string> seizeList = new List<string>();
		public DateTime warJoined;
		public int warKingdom;
		public int warPoint;
		public bool warDead;
		public DateTime warRewarded;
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
			PbHero pb = new PbHero { heroId = h.heroId, position = h.slot, star = h.star, hp = grown("hp", "shp"), attack = grown("atk", "satk"), defense = grown("def", "sdef"), anger = db.GetProperty("anger").GetInt32() };
			// Then what the hero wears, one entry per slot (id -1 when empty), adds its points as the client shows them:
			// an item point + rate per level, a gem point * level, a kung fu (point + rate per level) % of the stat;
			// huyết tế adds its points to the heroes of the team.
			int[] stat = { 0, pb.attack, pb.defense, pb.hp, 0, 0, 0, 0, pb.anger };
			int[] grownStat = (int[])stat.Clone();
			Action<JsonElement, string, Func<JsonElement, double>> add = (d, type, points) => stat[(int)num(d, type)] += (int)Math.Round(points(d));
			for (int slot = 0; slot < 6; slot++)
			{
				Predicate<int> worn = id => acc.equipSlot.GetValueOrDefault(id, -1) == slot;
				PbItem item = acc.items.Find(o => o.heroId == h.heroId && worn(o.id));
				PbGem gem = acc.gems.Find(o => o.heroId == h.heroId && worn(o.id));
				PbKungfu kungfu = acc.kungfus.Find(o => o.heroId == h.heroId && worn(o.id));
				pb.aItem.Add(item ?? new PbItem { id = -1, heroId = h.heroId });
				pb.aGem.Add(gem ?? new PbGem { id = -1, heroId = h.heroId });
				pb.aKungfu.Add(kungfu ?? new PbKungfu { id = -1, heroId = h.heroId });
				if (item != null)
					add(dbEntry("db_item", item.itemId), "point_type", d => num(d, "point") + num(d, "rate") * (item.level - 1));
				if (gem != null)
					add(dbEntry("db_gem", gem.gemId), "effect", d => num(d, "point") * gem.level);
				if (kungfu != null)
					add(dbEntry("db_kungfu", kungfu.kungfuId), "point_type", d => grownStat[(int)num(d, "point_type")] * (num(d, "point") + num(d, "rate") * (kungfu.level - 1)) / 100);
			}
			for (int type = 1; type <= 3 && h.slot >= 0; type++)
				stat[type] += EquipActions.POINT_PER_LEVEL[type - 1] * acc.huyetTeLevel[type - 1];
			pb.attack = stat[1];
			pb.defense = stat[2];
			pb.hp = stat[3];
			pb.anger = stat[8];
			return pb;
		}

		public static JsonElement readData(string resourcesDir, string name)
		{
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(resourcesDir, "Image/1ResPack/Database", name + ".json"))).RootElement;
		}

		// the accounts of a state file: {"accounts": [ {Account's fields}, ... ], "submitApple": true (may be left out)}; ids go on after the largest one
		public void load(string file)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate };
			JsonElement root = JsonDocument.Parse(File.ReadAllText(file)).RootElement, apple;
			foreach (Account acc in root.GetProperty("accounts").Deserialize<List<Account>>(options))
			{
				accounts[acc.username] = acc;
				lastId = Math.Max(lastId, acc.id);
			}
			submitApple = root.TryGetProperty("submitApple", out apple) && apple.GetBoolean();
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

		// the world chat, oldest first
		public List<ChatMsg> worldChat = new List<ChatMsg>();
		// J48 the event texts, oldest first; J49 the gift codes: code -> rewards as (type, id, count) for give
		public List<string> listEvent = new List<string> { "Khai mở máy chủ: quay thưởng miễn phí 3 lần mỗi ngày", "Sự kiện ăn cơm: nhận chiến lực lúc 12h00 và 18h00" };
		public Dictionary<string, int[]> giftCodes = new Dictionary<string, int[]> { { "TANTHU", new[] { 4, 0, 5000, 1, 8, 2 } } };
		// db_item, db_gem and db_kungfu entries by id, read once; num(entry, field) reads a number of one
		public Dictionary<string, JsonElement> dbs = new Dictionary<string, JsonElement>();

		public JsonElement dbEntry(string name, int id)
		{
			if (!dbs.ContainsKey(name))
				dbs[name] = readData(resourcesDir, name);
			foreach (JsonElement e in (name == "db_gem" ? dbs[name].GetProperty("gem") : dbs[name]).EnumerateArray())
				if (e.GetProperty("id").GetInt32() == id)
					return e;
			throw new KeyNotFoundException(name + " " + id);
		}

		public static double num(JsonElement e, string field)
		{
			return e.GetProperty(field).GetDouble();
		}
		public List<Clan> clans = new List<Clan>();

		// the feedback players sent (action 11), "username: text"
		public List<string> feedback = new List<string>();
		// the login config's store-review switch (GGMethod.SubmitApple): in-app purchase in place of cards and SMS
		public bool submitApple;
		// the nation wars' kingdom ranks (J47) by the war's start, kept at its first claim
		public Dictionary<DateTime, List<int>> warRanks = new Dictionary<DateTime, List<int>>();
		// the PvP fights by their logs' id, for the replay (J40)
		public Dictionary<int, BattleResult> replays = new Dictionary<int, BattleResult>();
	}
}
