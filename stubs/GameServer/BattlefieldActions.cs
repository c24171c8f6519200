// Game server stand-in: the actions of the battlefield jobs (J42-J47): the arena ladder (Lôi đài), kung-fu fragments (merge, seize) and the nation war.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;
	using static AccountActions;
	using static KingdomActions;

	public class BattlefieldActions
	{
		// arena: free fights a day, then gold a fight; nation war: minutes it lasts from each hour, gold to revive, points a win gives
		const int ARENA_FREE = 5, ARENA_FEE = 10, WAR_MINUTES = 45, REVIVE_FEE = 10, WIN_POINT = 10;
		static readonly string[] kingdoms = { "Ngụy", "Thục", "Ngô" };
		State state;

		public BattlefieldActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			handlers[1800] = arenaStatus;
			handlers[1804] = arenaBattle;
			handlers[317] = kungfuSouls;
			handlers[318] = kungfuMerge;
			handlers[1900] = seizeList;
			handlers[1901] = seize;
			handlers[1850] = warStatus;
			handlers[1851] = warJoin;
			handlers[1852] = (acc, data, reply) => add(reply, 1852, kingdom(acc));
			handlers[1853] = warFind;
			handlers[1854] = warBattle;
			handlers[1856] = warReward;
			handlers[1857] = warRevive;
		}
		// J42: the account takes the bottom of the ladder on its first look; aLong [rank, free fights, fee], then the ladder (1801).
		void arenaStatus(Account acc, byte[] data, List<Action> reply)
		{
			if (acc.arenaRank == 0)
				acc.arenaRank = state.accounts.Values.Count(a => a.arenaRank > 0) + 1;
			add(reply, 1800, longs(acc.arenaRank, arenaFree(acc), ARENA_FEE));
			ladder(acc, reply);
		}

		int arenaFree(Account acc)
		{
			return ARENA_FREE - (acc.day == state.now.Date ? acc.daily.GetValueOrDefault("arena") : 0);
		}

		// 1801: aString [username, name, clan] and aLong [userId, rank, level, cup, cups a win takes, heroId] a row, by rank;
		// a win over a row above the account takes as many cups as the ranks it climbs.
		void ladder(Account acc, List<Action> reply)
		{
			CommonVector cv = new CommonVector();
			foreach (Account a in state.accounts.Values.Where(a => a.arenaRank > 0).OrderBy(a => a.arenaRank))
			{
				cv.aString.AddRange(new[] { a.username, a.screenname, ClanActions.clanOf(state, a)?.name ?? "" });
				cv.aLong.AddRange(new long[] { a.id, a.arenaRank, a.level, a.arenaTrophy, Math.Max(0, acc.arenaRank - a.arenaRank), a.firstHeroId });
			}
			add(reply, 1801, cv);
		}

		// CV aLong [rank, support]: a free fight or one for the fee against the account at that rank above it; a win swaps the ranks.
		// The fight (1804), then aLong [gold, trophy, arena cups, free fights] (1803) and the new ladder.
		void arenaBattle(Account acc, byte[] data, List<Action> reply)
		{
			long rank = parse<CommonVector>(data).aLong[0];
			Account rival = state.accounts.Values.FirstOrDefault(a => a.arenaRank == rank && rank < acc.arenaRank);
			int free = arenaFree(acc);
			string refused = rival == null ? "Chỉ khiêu chiến được người xếp trên bạn" : free <= 0 && acc.gold < ARENA_FEE ? "Bạn đã hết lượt khiêu chiến miễn phí hoặc không đủ vàng để khiêu chiến" : null;
			if (refused != null)
			{
				toast(reply, refused);
				return;
			}
			if (free > 0)
			{
				if (acc.day != state.now.Date)
				{
					acc.day = state.now.Date;
					acc.daily.Clear();
				}
				acc.daily["arena"] = acc.daily.GetValueOrDefault("arena") + 1;
			}
			else
				pay(acc, reply, ARENA_FEE);
			BattleResult result = BattleActions.fight(state, acc.id, BattleActions.battleTeam(state, acc), BattleActions.battleTeam(state, rival));
			if (result.star > 0)
			{
				acc.arenaTrophy += acc.arenaRank - rival.arenaRank;
				rival.arenaRank = acc.arenaRank;
				acc.arenaRank = (int)rank;
				acc.pvpWins++;
				AchievementChatActions.missionComplete(state, acc, reply);
			}
			add(reply, 1804, result);
			add(reply, 1803, longs(acc.gold, acc.trophy, acc.arenaTrophy, arenaFree(acc)));
			ladder(acc, reply);
		}

		// J43: the fragments the account holds, as UserData.aKungfuSoul.
		void kungfuSouls(Account acc, byte[] data, List<Action> reply)
		{
			UserData user = new UserData();
			foreach (KeyValuePair<int, int> soul in acc.kungfuSouls.Where(s => s.Value > 0))
				user.aKungfuSoul.Add(new PbKungfuSoul { userId = acc.id, kungfuId = soul.Key, number = soul.Value });
			add(reply, 317, user);
		}

		// CV aLong [kungfuId]: db_kungfu's "class" fragments become the kung fu; aLong [its user id, fragments left, fragments left].
		void kungfuMerge(Account acc, byte[] data, List<Action> reply)
		{
			int kungfuId = (int)parse<CommonVector>(data).aLong[0];
			int need = (int)State.num(state.dbEntry("db_kungfu", kungfuId), "class");
			if (acc.kungfuSouls.GetValueOrDefault(kungfuId) < need)
			{
				toast(reply, "Bạn chưa đủ tàn chương");
				return;
			}
			CommonVector given = new CommonVector();
			state.give(acc, given, 8, kungfuId, 1);
			int left = acc.kungfuSouls[kungfuId] -= need;
			add(reply, 318, longs(given.aLong[1], left, left));
		}

		// J44: CV aLong [kungfuId]: up to three other accounts holding its fragments; aString their names, aLong [heroId, level, rank] each.
		void seizeList(Account acc, byte[] data, List<Action> reply)
		{
			acc.seizeKungfu = (int)parse<CommonVector>(data).aLong[0];
			acc.seizeList = state.accounts.Values.Where(a => a != acc && a.kungfuSouls.GetValueOrDefault(acc.seizeKungfu) > 0).Take(3).Select(a => a.username).ToList();
			CommonVector cv = new CommonVector();
			foreach (Account a in acc.seizeList.Select(state.getAccount))
			{
				cv.aString.Add(a.screenname);
				cv.aLong.AddRange(new long[] { a.firstHeroId, a.level, PvpActions.rank(state, a) });
			}
			add(reply, 1900, cv);
		}

		// CV aLong [index, support]: a fight for one strength against that account of the list; a win takes one of its fragments
		// when it still holds one (it gets push 1903). The fight (1901), then aLong [taken 1/0, fragments, strength, cdStrength] (1902).
		void seize(Account acc, byte[] data, List<Action> reply)
		{
			int index = (int)parse<CommonVector>(data).aLong[0];
			if (acc.strength <= 0 || index < 0 || index >= acc.seizeList.Count)
			{
				toast(reply, acc.strength <= 0 ? "Bạn không đủ chiến lực" : "Không tìm thấy tàn chương");
				return;
			}
			Account rival = state.getAccount(acc.seizeList[index]);
			int kungfuId = acc.seizeKungfu;
			acc.strength--;
			BattleResult result = BattleActions.fight(state, acc.id, BattleActions.battleTeam(state, acc), BattleActions.battleTeam(state, rival));
			bool taken = result.star > 0 && rival.kungfuSouls.GetValueOrDefault(kungfuId) > 0;
			if (taken)
			{
				rival.kungfuSouls[kungfuId]--;
				acc.kungfuSouls[kungfuId] = acc.kungfuSouls.GetValueOrDefault(kungfuId) + 1;
				CommonVector push = longs(kungfuId);
				push.aString.Add(acc.screenname + " đã cướp của bạn một tàn chương " + state.dbEntry("db_kungfu", kungfuId).GetProperty("name").GetString());
				rival.pushes.Add(new Action { actionId = 1903, data = serialize(push) });
			}
			add(reply, 1901, result);
			add(reply, 1902, longs(taken ? 1 : 0, acc.kungfuSouls.GetValueOrDefault(kungfuId), acc.strength, 0));
		}

		// The nation war: one starts each hour on the hour and lasts WAR_MINUTES. The start of the war running at t, or null.
		static DateTime? warAt(DateTime t)
		{
			DateTime hour = t.Date.AddHours(t.Hour);
			return t < hour.AddMinutes(WAR_MINUTES) ? hour : (DateTime?)null;
		}

		// 0 no war, 1 the account's war has ended and its reward waits, 2 a war runs that it has not joined, 3 it plays, 4 it was beaten
		int warStatus(Account acc)
		{
			DateTime? war = warAt(state.now);
			if (acc.warJoined != default(DateTime) && acc.warJoined != war && acc.warRewarded != acc.warJoined)
				return 1;
			return war == null ? 0 : acc.warJoined != war ? 2 : acc.warDead ? 4 : 3;
		}

		// the members of the account's war (or of the running one), in a kingdom (1-3) or all, by points
		List<Account> members(Account acc, int kingdom)
		{
			DateTime? war = acc.warJoined != default(DateTime) ? acc.warJoined : warAt(state.now);
			return state.accounts.Values.Where(a => a.warJoined == war && a.warJoined != default(DateTime) && (kingdom == 0 || a.warKingdom == kingdom)).OrderByDescending(a => a.warPoint).ToList();
		}

		// seconds until the running war ends, or until the next one starts
		long countdown()
		{
			DateTime? war = warAt(state.now);
			DateTime next = war?.AddMinutes(WAR_MINUTES) ?? state.now.Date.AddHours(state.now.Hour + 1);
			return (long)(next - state.now).TotalSeconds;
		}

		// J45: aLong [status, countdown, revive fee, fee a fight, kingdom (1-3, 0 none), the running or next war (index of its hour), the hours 0-23]; 1852 too when it plays.
		void warStatus(Account acc, byte[] data, List<Action> reply)
		{
			DateTime? war = warAt(state.now);
			CommonVector cv = longs(warStatus(acc), countdown(), REVIVE_FEE, 0, acc.warKingdom, war?.Hour ?? (state.now.Hour + 1) % 24);
			cv.aLong.AddRange(Enumerable.Range(0, 24).Select(h => (long)h));
			add(reply, 1850, cv);
			if (warStatus(acc) >= 3)
				add(reply, 1852, kingdom(acc));
		}

		// J45: the account joins the running war in the kingdom with the fewest members; aLong [kingdom].
		void warJoin(Account acc, byte[] data, List<Action> reply)
		{
			if (warStatus(acc) != 2)
			{
				toast(reply, warStatus(acc) == 0 ? "Quốc chiến chưa bắt đầu" : "Bạn đã tham gia quốc chiến");
				return;
			}
			acc.warJoined = warAt(state.now).Value;
			acc.warKingdom = Enumerable.Range(1, 3).OrderBy(k => members(acc, k).Count).First();
			acc.warPoint = 0;
			acc.warDead = false;
			add(reply, 1851, longs(acc.warKingdom));
		}

		KingdomMember member(Account a, int rankGame)
		{
			return new KingdomMember { userId = a.id, username = a.username, screenname = a.screenname, rankTrophy = PvpActions.rank(state, a), heroId = a.firstHeroId, point = a.warPoint, stealPoint = WIN_POINT, rankGame = rankGame, level = a.level, kingdom = kingdoms[a.warKingdom - 1] };
		}

		// the three kingdoms' points, ranks (by points) and members (by points, rankGame their place in the kingdom)
		Kingdom kingdom(Account acc)
		{
			Kingdom k = new Kingdom();
			for (int i = 1; i <= 3; i++)
			{
				List<Account> list = members(acc, i);
				k.point.Add(list.Sum(a => a.warPoint));
				ListKingdomMember listMember = new ListKingdomMember();
				listMember.aMember.AddRange(list.Select((a, n) => member(a, n + 1)));
				k.member.Add(listMember);
			}
			for (int i = 0; i < 3; i++)
				k.rank.Add(1 + k.point.Count(p => p > k.point[i]));
			return k;
		}

		// J46: up to four members of the other kingdoms, by points.
		void warFind(Account acc, byte[] data, List<Action> reply)
		{
			ListKingdomMember list = new ListKingdomMember();
			foreach (Account a in members(acc, 0).Where(a => a.warKingdom != acc.warKingdom).Take(4))
				list.aMember.Add(member(a, members(acc, a.warKingdom).IndexOf(a) + 1));
			add(reply, 1853, list);
		}

		// CV aLong [userId]: a fight with a member of another kingdom; a win gives WIN_POINT points, a loss leaves the account beaten.
		// The fight (1854), then aLong [its place in its kingdom, points, 0, countdown, gold] (1855).
		void warBattle(Account acc, byte[] data, List<Action> reply)
		{
			long userId = parse<CommonVector>(data).aLong[0];
			Account rival = members(acc, 0).FirstOrDefault(a => a.id == userId && a.warKingdom != acc.warKingdom);
			string refused = warStatus(acc) == 1 ? "Quốc chiến đã kết thúc bạn hãy lĩnh thưởng" : warStatus(acc) == 4 ? "Bạn đã bị hạ gục hãy hồi sinh lại để tiếp tục chiến đấu"
				: warStatus(acc) != 3 || rival == null ? "Không tìm thấy đối thủ" : null;
			if (refused != null)
			{
				toast(reply, refused);
				return;
			}
			BattleResult result = BattleActions.fight(state, acc.id, BattleActions.battleTeam(state, acc), BattleActions.battleTeam(state, rival));
			if (result.star > 0)
				acc.warPoint += WIN_POINT;
			else
				acc.warDead = true;
			add(reply, 1854, result);
			add(reply, 1855, longs(members(acc, acc.warKingdom).IndexOf(acc) + 1, acc.warPoint, 0, countdown(), acc.gold));
		}

		// J46: a beaten account plays again for REVIVE_FEE gold; aLong [gold].
		void warRevive(Account acc, byte[] data, List<Action> reply)
		{
			string refused = warStatus(acc) != 4 ? "Bạn chưa bị hạ gục" : acc.gold < REVIVE_FEE ? "Bạn không đủ vàng" : null;
			if (refused != null)
			{
				toast(reply, refused);
				return;
			}
			pay(acc, reply, REVIVE_FEE);
			acc.warDead = false;
			add(reply, 1857, longs(acc.gold));
		}

		// J47: once the account's war has ended: silver by its kingdom's rank at the war's end (1000 for the third, 3000
		// for the first, kept at the war's first claim while every member is still in it) and uy danh as its points, as the
		// PopupGif reward list; the reward is then taken.
		void warReward(Account acc, byte[] data, List<Action> reply)
		{
			if (warStatus(acc) != 1)
			{
				toast(reply, "Quốc chiến kết thúc mới nhận thưởng được");
				return;
			}
			CommonVector cv = new CommonVector();
			if (!state.warRanks.ContainsKey(acc.warJoined))
				state.warRanks[acc.warJoined] = kingdom(acc).rank;
			state.give(acc, cv, 4, 0, 1000 * (4 - state.warRanks[acc.warJoined][acc.warKingdom - 1]));
			if (acc.warPoint > 0)
				state.give(acc, cv, 7, 0, acc.warPoint);
			acc.warRewarded = acc.warJoined;
			add(reply, 1856, cv);
		}
	}
}
