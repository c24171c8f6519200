// Game server stand-in: the PvP group (J10, J36-J41): 206 find, 207 fight (then 208), 210 revenge, 211 replay, 111 logs, 119 and 10 a player's heroes, 9 leaderboards, 20 and 19 rank silver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;
	using static AccountActions;

	public class PvpActions
	{
		// trophies a fight moves; the attacker's win takes a tenth of the defender's silver
		const int TROPHY = 10, SILVER_PART = 10;
		State state;
		List<int> findCost;

		public PvpActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			findCost = BattleActions.ids(State.readData(state.resourcesDir, "db_level").GetProperty("find_opp"));
			handlers[206] = find;
			handlers[207] = battle;
			handlers[210] = revenge;
			handlers[211] = replay;
			handlers[111] = (acc, data, reply) => add(reply, 111, logs(acc.logs));
			handlers[119] = logUser;
			handlers[10] = (acc, data, reply) => userData(reply, 10, state.getAccount(parse<CommonVector>(data).aString.FirstOrDefault() ?? ""));
			handlers[9] = top;
			handlers[20] = (acc, data, reply) => answer(reply, 20, rankSilver(acc));
			handlers[19] = receiveSilver;
		}
		static ListActivity logs(IEnumerable<ActivityLog> list)
		{
			ListActivity la = new ListActivity();
			la.aLog.AddRange(list);
			return la;
		}

		// the players (accounts with a screen name), most first by what the leaderboard counts
		static List<Account> players(State state, Func<Account, long> by)
		{
			return state.accounts.Values.Where(a => a.screenname.Length > 0).OrderByDescending(by).ThenBy(a => a.id).ToList();
		}

		// the place on the trophy leaderboard, from 1
		public static int rank(State state, Account acc)
		{
			return players(state, a => a.trophy).IndexOf(acc) + 1;
		}

		static List<int> heroIds(State state, Account acc)
		{
			return BattleActions.battleTeam(state, acc).Select(h => h.heroId).ToList();
		}

		// PvpModel's layout: aLong [rank, trophies won, silver won, trophies lost, hero ids], aString [username, name, clan]
		void opponent(Account acc, Account opp, int actionId, List<Action> reply)
		{
			acc.opponent = opp.username;
			CommonVector cv = new CommonVector();
			cv.aLong.AddRange(new long[] { rank(state, opp), TROPHY, opp.silver / SILVER_PART, Math.Min(TROPHY, acc.trophy) });
			cv.aLong.AddRange(heroIds(state, opp).Select(id => (long)id));
			cv.aString.AddRange(new[] { opp.username, opp.screenname, ClanActions.clanOf(state, opp)?.name ?? "" });
			add(reply, actionId, cv);
		}

		// the next player of level 5 or more with a team and no shield, after the one found last; costs find_opp silver
		void find(Account acc, byte[] data, List<Action> reply)
		{
			int cost = findCost[Math.Min(acc.level, findCost.Count) - 1];
			List<Account> found = state.accounts.Values.Where(a => a != acc && a.level >= 5 && a.screenname.Length > 0 && a.shieldEnd <= state.now && heroIds(state, a).Count > 0).OrderBy(a => a.id).ToList();
			int last = state.getAccount(acc.opponent ?? "")?.id ?? 0;
			Account opp = found.Find(a => a.id > last) ?? found.FirstOrDefault();
			string refused = acc.level < 5 ? "Bạn cần đạt cấp độ 5" : acc.silver < cost ? "Bạn không đủ bạc để khiêu chiến" : opp == null ? "Không tìm thấy đối thủ" : null;
			if (refused != null)
			{
				toast(reply, refused);
				return;
			}
			acc.silver -= cost;
			acc.revengeLog = 0;
			answer(reply, 16, acc.silver);
			opponent(acc, opp, 206, reply);
		}

		// CV aLong [logId]: the attacker of a defence log not yet avenged becomes the opponent
		void revenge(Account acc, byte[] data, List<Action> reply)
		{
			long id = parse<CommonVector>(data).aLong.FirstOrDefault();
			ActivityLog log = acc.logs.Find(l => l.id == id && l.revenge == 1);
			Account opp = log == null ? null : state.accounts.Values.FirstOrDefault(a => a.id == log.oppId);
			if (opp == null)
			{
				toast(reply, "Không thể đánh trả");
				return;
			}
			acc.revengeLog = log.id;
			opponent(acc, opp, 210, reply);
		}

		ActivityLog log(int id, Account opp, int type, int trophy, long silver, bool isWin)
		{
			ActivityLog log = new ActivityLog { id = id, oppId = opp.id, oppName = opp.screenname, clanName = ClanActions.clanOf(state, opp)?.name ?? "", trophy = trophy, silver = (int)silver,
				type = type, time = new DateTimeOffset(state.now).ToUnixTimeMilliseconds(), replay = true, isWin = isWin, revenge = type == 1 && !isWin ? 1 : 0 };
			log.hero.AddRange(heroIds(state, opp));
			return log;
		}

		// CV aLong [1, useSupport]: the fight with the opponent found (the lent support hero joins team 1 and is used up),
		// then 208 aLong [silver, trophy, hornor, strength, cdStrength, level, exp, +silver, +trophy, +hornor, +exp];
		// both sides get a log (attack 0, defence 1), the defender push 115 on its next request; it counts today's daily target (J55)
		void battle(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			Account opp = state.getAccount(acc.opponent ?? "");
			string refused = opp == null ? "Bạn chưa tìm đối thủ" : acc.strength <= 0 ? "Bạn đã hết chiến lực" : opp.shieldEnd > state.now ? "Đối thủ đang có khiên bảo vệ" : null;
			if (refused != null)
			{
				toast(reply, refused);
				return;
			}
			List<PbHero> team1 = BattleActions.battleTeam(state, acc), team2 = BattleActions.battleTeam(state, opp);
			int support = cv.aLong.Count > 1 && cv.aLong[1] == 1 ? BattleActions.addSupport(state, acc, team1) : 0;
			BattleResult result = BattleActions.fight(state, acc.id, team1, team2);
			result.heroSppTeam1 = support;
			bool win = result.star > 0;
			int cup = win ? TROPHY : -Math.Min(TROPHY, acc.trophy), oppCup = win ? -Math.Min(TROPHY, opp.trophy) : -cup;
			long silver = win ? opp.silver / SILVER_PART : 0;
			acc.trophy += cup;
			acc.silver += silver;
			opp.trophy += oppCup;
			opp.silver -= silver;
			int id = state.nextId();
			acc.logs.Insert(0, log(id, opp, 0, cup, silver, win));
			ActivityLog defence = log(id, acc, 1, oppCup, -silver, !win);
			opp.logs.Insert(0, defence);
			opp.pushes.Add(new Action { actionId = 115, data = serialize(logs(new[] { defence })) });
			state.replays[id] = result;
			foreach (ActivityLog avenged in acc.logs.Where(l => l.id == acc.revengeLog))
				avenged.revenge = 0;
			acc.opponent = null;
			acc.revengeLog = 0;
			acc.strength--;
			acc.shieldEnd = default;
			if (KingdomActions.toDo(state, acc))
			{
				acc.targets++;
				acc.targetTime = state.now;
			}
			add(reply, 207, result);
			if (win)
			{
				acc.pvpWins++;
				AchievementChatActions.missionComplete(state, acc, reply);
			}
			answer(reply, 208, acc.silver, acc.trophy, acc.hornor, acc.strength, 0, acc.level, acc.exp, silver, cup, 0, 0);
		}

		// CV aLong [logId]: the stored fight of one of the account's logs
		void replay(Account acc, byte[] data, List<Action> reply)
		{
			long id = parse<CommonVector>(data).aLong.FirstOrDefault();
			ActivityLog log = acc.logs.Find(l => l.id == id);
			if (log != null)
				add(reply, 211, state.replays[log.id]);
		}

		// CV aLong [logId]: the opponent of that log, 0 the one found last
		void logUser(Account acc, byte[] data, List<Action> reply)
		{
			long id = parse<CommonVector>(data).aLong.FirstOrDefault();
			ActivityLog log = acc.logs.Find(l => l.id == id);
			userData(reply, 119, log == null ? state.getAccount(acc.opponent ?? "") : state.accounts.Values.FirstOrDefault(a => a.id == log.oppId));
		}

		// a player as others see it: its team with their stats and its huyết tế levels
		void userData(List<Action> reply, int actionId, Account a)
		{
			if (a == null)
				return;
			UserData user = new UserData { name = a.screenname, level = a.level, trophy = a.trophy, hornor = a.hornor, silver = a.silver, gold = a.gold, rankTrophy = rank(state, a) };
			user.aHero.AddRange(BattleActions.battleTeam(state, a));
			user.teamUpgrade.AddRange(a.huyetTeLevel);
			add(reply, actionId, user);
		}

		// CV aLong [1 trophy | 2 level | 3 gold | 4 silver]: one list of every player, most first
		void top(Account acc, byte[] data, List<Action> reply)
		{
			long type = parse<CommonVector>(data).aLong.FirstOrDefault();
			Func<Account, long> by = type == 2 ? a => a.level : type == 3 ? a => a.gold : type == 4 ? a => a.silver : a => a.trophy;
			ListUser list = new ListUser { name = "Toàn máy chủ" };
			foreach (Account a in players(state, by))
				list.aUser.Add(new User { id = a.id, username = a.username, screenname = a.screenname, firstHeroId = a.firstHeroId, trophy = a.trophy, hornor = a.hornor, silver = a.silver, level = a.level, gold = a.gold });
			ListTopUser answer = new ListTopUser();
			answer.aTop.Add(list);
			add(reply, 9, answer);
		}

		// [silver an hour: 1001 less the trophy rank, silver gathered since the last collection, a day's worth at most]
		long[] rankSilver(Account acc)
		{
			long perHour = Math.Max(0, 1001 - rank(state, acc));
			return new[] { perHour, Math.Min(24 * perHour, (long)((state.now - acc.rankSilverTime).TotalHours * perHour)), 24 * perHour };
		}

		// aLong [silver, silver received]
		void receiveSilver(Account acc, byte[] data, List<Action> reply)
		{
			long added = rankSilver(acc)[1];
			acc.silver += added;
			acc.rankSilverTime = state.now;
			answer(reply, 19, acc.silver, added);
		}
	}
}
