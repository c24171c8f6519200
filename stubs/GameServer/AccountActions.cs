// Game server stand-in: the actions of the account jobs (J01-J06): 100 log in to the server, 102 choose a screen name and a starting hero.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	using melrano;
	using Action = melrano.Action;

	public class AccountActions
	{
		State state;
		Dictionary<int, Handler> handlers;

		public AccountActions(State state, Dictionary<int, Handler> handlers)
		{
			this.state = state;
			this.handlers = handlers;
			handlers[100] = loginToServer;
			handlers[102] = updateScreenName;
		}

		public static T parse<T>(byte[] data)
		{
			return (T)new PbMethodSerializer().Deserialize(new MemoryStream(data ?? new byte[0]), null, typeof(T));
		}

		public static byte[] serialize(object message)
		{
			MemoryStream output = new MemoryStream();
			new PbMethodSerializer().Serialize(output, message);
			return output.ToArray();
		}

		// A message as a toast (1), or as another push that shows a text (2 popup, 12 top-up)
		public static void toast(List<Action> reply, string message, int actionId = 1)
		{
			CommonVector cv = new CommonVector();
			cv.aString.Add(message);
			add(reply, actionId, cv);
		}

		public static void add(List<Action> reply, int actionId, object message)
		{
			reply.Add(new Action { actionId = actionId, data = serialize(message) });
		}

		public static CommonVector longs(params long[] values)
		{
			CommonVector cv = new CommonVector();
			cv.aLong.AddRange(values);
			return cv;
		}

		// gold spent, and the new total as push 15 (the top bar shows it)
		public static void pay(Account acc, List<Action> reply, int gold)
		{
			acc.gold -= gold;
			answer(reply, 15, acc.gold);
		}

		// a CV of these longs as the answer to actionId
		public static void answer(List<Action> reply, int actionId, params long[] values)
		{
			add(reply, actionId, longs(values));
		}

		// CV aString [username, version, os, cp]; answered with the account's stage and sweep (the 1003 answer), its VIP state (push 122 USER_VIP:
		// gold to the next VIP level, VIP level, max strength, no bonuses), the account as melrano.Login, rank [its place on the trophy leaderboard],
		// then its hero list (the 200 answer) and, while the clan support cooldown runs, the seconds left (push 410).
		void loginToServer(Account acc, byte[] data, List<Action> reply)
		{
			handlers[1003](acc, null, reply);
			CommonVector vip = new CommonVector();
			vip.aLong.AddRange(new long[] { (acc.vipId + 1) * 100, acc.vipId, acc.maxStrength, 0, 0, 0, 0 });
			reply.Add(new Action { actionId = 122, data = serialize(vip) });
			Login login = new Login();
			login.session = acc.session;
			login.user = new User
			{
				id = acc.id, username = acc.username, screenname = acc.screenname, gold = acc.gold, silver = acc.silver,
				strength = acc.strength, trophy = acc.trophy, hornor = acc.hornor, exp = acc.exp, level = acc.level,
				currentMap = acc.currentMap, firstHeroId = acc.firstHeroId, clanId = ClanActions.clanOf(state, acc)?.id ?? 0
			};
			login.user.shieldCountdown = (int)Math.Max(0, (acc.shieldEnd - state.now).TotalSeconds);
			foreach (Hero hero in acc.heroes)
				login.aHeroId.Add(hero.heroId);
			login.user.bonusNumber = ShopActions.giftsLeft(state, acc);
			login.user.rank.Add(PvpActions.rank(state, acc));
			login.aMsg.AddRange(state.listMsgSystem);
			reply.Add(new Action { actionId = 100, data = serialize(login) });
			handlers[200](acc, null, reply);
			if (ClanActions.supportLeft(state, acc) > 0)
				answer(reply, 410, ClanActions.supportLeft(state, acc));
		}

		// CV aString [screenname], aLong [heroId].
		void updateScreenName(Account acc, byte[] data, List<Action> reply)
		{
			CommonVector cv = parse<CommonVector>(data);
			string name = cv.aString.Count > 0 ? cv.aString[0].Trim() : "";
			int heroId = cv.aLong.Count > 0 ? (int)cv.aLong[0] : 0;
			if (name.Length == 0)
			{
				toast(reply, "Chưa chọn tên !!!");
				return;
			}
			if (!state.listHeroId.Contains(heroId))
			{
				toast(reply, "Chưa chọn tướng !!!");
				return;
			}
			foreach (Account a in state.accounts.Values)
				if (a != acc && string.Equals(a.screenname, name, StringComparison.OrdinalIgnoreCase))
				{
					toast(reply, "Tên nhân vật đã có người dùng");
					return;
				}
			acc.screenname = name;
			if (acc.hero(heroId) == null)
				acc.heroes.Add(new Hero { heroId = heroId, slot = acc.heroes.Count == 0 ? 1 : -1 });
			if (acc.firstHeroId == 0)
				acc.firstHeroId = heroId;
			reply.Add(new Action { actionId = 102 });
		}
	}
}

